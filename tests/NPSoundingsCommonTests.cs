/*
 * Integration tests for the NPSoundings common layer. Each database test opens an OracleLink
 * through Link, runs queries, updates, dialogs or sounding edits against the sample data, and then
 * checks both the results and the messages collected by Errors. Tests that insert rows delete them
 * again so that later runs see the same sample counts. The last three tests cover the search-state
 * file, the number and SQL converters, and a round trip of a transfer file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Cyvovo.Beldalio.NPSoundings.Common;
using Xunit;

// The data layer against the MariaDB server of stubs/OracleClient/mariadb.sh (TNS_ADMIN, else
// out/mariadb) with the schema and sample data of Cyvovo/db. SQL strings marked "009" are
// the editor's own.
public class NPSoundingsCommonTests
{
	/// <summary>
	/// Collects every message or code the data layer reports instead of showing it. Show and
	/// ShowMessage both append to Got in call order, so tests can assert how many messages arrived
	/// and what each one holds.
	/// </summary>
	class Errors : IErrorHandler
	{
		public List<string> Got = new List<string>();
		public void Show(string errno) { Got.Add(errno); }
		public void ShowMessage(string error) { Got.Add(error); }
	}

	/// <summary>
	/// Folder of the built test assembly; Link resolves the default TNS_ADMIN path relative to it.
	/// </summary>
	static string Dir => Path.GetDirectoryName(typeof(NPSoundingsCommonTests).Assembly.Location);

	static OracleLink Link(Errors eh, string password = "cyvovo")
	{
		// The default is set only when TNS_ADMIN is missing, so an existing setting wins; the
		// process-wide variable then stays set for every later test.
		if (Environment.GetEnvironmentVariable("TNS_ADMIN") == null)
			Environment.SetEnvironmentVariable("TNS_ADMIN", Path.GetFullPath(Path.Combine(Dir, "..", "mariadb")));
		OracleLink ol = new OracleLink(eh);
		ol.SetUser("cyvovo");
		ol.SetPassword(password);
		ol.SetDatasource("CYVOVO");
		// The result of Connect is not checked here: a refused login leaves Connected false with
		// the message in eh, which the wrong-login tests rely on.
		ol.Connect();
		return ol;
	}

	[Fact]
	public void ProjectTreeQueryListsProjectWithoutLocations()
	{
		Errors eh = new Errors();
		OracleLink ol = Link(eh);
		Assert.True(ol.Connected);
		// 009 Load.GetProjectDataSet
		string query = "select B.PROJTUNNUS as PROJEKTI, B.KUVAUS, B.KOORDJARJ, count(A.SNR) as TOTAL from SO_LOCATION A, SO_PROJECT B "
			+ "where A.PROJEKTI(+) = B.PROJTUNNUS group by B.PROJTUNNUS, B.KUVAUS, B.KOORDJARJ "
			+ "order by B.PROJTUNNUS";
		DataTable t = ol.Select(query, "so_project").Tables["so_project"];
		// The outer join keeps P2 in the result with a count of 0. The lookup of "total" still
		// finds TOTAL because DataRow name lookup falls back to a case-insensitive match.
		Assert.Equal(new object[] { "P1", 3m, "P2", 0m }, new[] { t.Rows[0]["PROJEKTI"], t.Rows[0]["TOTAL"], t.Rows[1]["PROJEKTI"], t.Rows[1]["total"] });
		// 009 Load.CheckDataBaseDecimalSeparator: read, switch the session, read again
		string nls = "select value from nls_session_parameters where parameter = 'NLS_NUMERIC_CHARACTERS'";
		Assert.Equal(".,", ol.SelectSingleValue(nls));
		// The second read shows the new pair, so all calls on the link share one session.
		Assert.True(ol.ExecuteUpdateQuery("ALTER SESSION SET NLS_NUMERIC_CHARACTERS = '. '"));
		Assert.Equal(". ", ol.SelectSingleValue(nls));
		// Each dictionary key names its own table in the returned DataSet, so two entries give two
		// tables.
		Assert.Equal(2, ol.SelectMany(new Dictionary<string, string> {
			{ "so_location", "select xkoord,ykoord,zkoord,to_char(ldate,'DD.MM.YYYY HH24.MI.SS') || ' / ' || loper as ldateuser from so_location where projekti = 'P1' and snr = '1'" },
			{ "SO_METADATA2LOCATION", "select metatunnus from SO_METADATA2LOCATION where projtunnus = 'P1' and snr = '1'" } }).Tables.Count);
		// The order clause is passed apart from the query, and the limit of 2 caps the result at
		// two rows.
		Assert.Equal(2, ol.SelectFirstN("select * from so_wlocation where projekti = 'P1'", " order by snr", "so_wlocation", 2).Tables[0].Rows.Count);
		ol.Disconnect();
		Assert.False(ol.Connected);
		// No message may have been reported anywhere in the sequence, including the session
		// change.
		Assert.Empty(eh.Got);
	}

	[Fact]
	public void WrongLoginAndClosedLinkReportErrors()
	{
		Errors eh = new Errors();
		OracleLink ol = Link(eh, "wrong");
		Assert.False(ol.Connected);
		// The first message must be the server's refusal of the login.
		Assert.Contains("ORA-01017", eh.Got[0]);
		// On an unconnected link Select gives an empty DataSet, SelectSingleValue gives null and
		// ExecuteUpdateQuery gives false; none of them throws.
		Assert.Empty(ol.Select("select * from so_project", "so_project").Tables);
		Assert.Null(ol.SelectSingleValue("select count(*) from so_project"));
		Assert.False(ol.ExecuteUpdateQuery("delete from so_project"));
		// These calls add B0000 as the second collected entry.
		Assert.Equal("B0000", eh.Got[1]);
		// The same link is reused for a new Connect after its settings change.
		ol.SetDatasource("NOSUCHDB");
		ol.SetPassword("cyvovo");
		Assert.False(ol.Connect());
		// The newest entry is checked rather than a fixed index, because the count of earlier
		// messages is not pinned down.
		Assert.Contains("ORA-12154", eh.Got[eh.Got.Count - 1]);
	}

	[Fact]
	public void LoginDialogConnectsOnlyWithRightPassword()
	{
		Errors eh = new Errors();
		OracleLink ol = Link(eh, "wrong");
		// The dialog takes the link by ref and prefills the user and datasource, so only the
		// password is typed.
		using (SelectDataBase f = new SelectDataBase(ref ol, "cyvovo", "CYVOVO"))
		{
			bool loaded = false;
			f.FormLoadEvent += form => loaded = true;
			f.Show();
			f.textBoxSelectDataBasePassword.Text = "bad";
			((IButtonControl)f.AcceptButton).PerformClick();
			Assert.False(ol.Connected);
			// A refused password leaves the link unconnected and clears the password box.
			Assert.Equal("", f.textBoxSelectDataBasePassword.Text);
			f.textBoxSelectDataBasePassword.Text = "cyvovo";
			((IButtonControl)f.AcceptButton).PerformClick();
			// loaded is checked only together with the successful connect.
			Assert.True(loaded && ol.Connected);
			Assert.Equal(DialogResult.OK, f.DialogResult);
		}
		// The link outlives the disposed dialog, so it is closed here.
		ol.Disconnect();
	}

	[Fact]
	public void FailedUpdateIsRolledBackAsAWhole()
	{
		Errors eh = new Errors();
		OracleLink ol = Link(eh);
		List<string> queries = new List<string> {
			"insert into SO_PERSONNEL (NIMI, ORGANISAATIO) values ('Rollback Test', 'X')",
			"insert into SO_PERSONNEL (NIMI, ORGANISAATIO) values ('Matti Mittaaja', 'duplicate key')" };
		// The second insert fails, so UpdateDataSet returns false with exactly one message, and
		// the first insert is rolled back with it, leaving the count at 0.
		Assert.False(ol.UpdateDataSet(queries, new List<string>(), new List<string>()));
		Assert.Single(eh.Got);
		Assert.Equal("0", ol.SelectSingleValue("select count(*) from SO_PERSONNEL where NIMI = 'Rollback Test'"));
		// a statement of its own is committed even when the next one fails
		Assert.True(ol.ExecuteNonQueryWithoutTransaction(queries[0]));
		Assert.False(ol.ExecuteNonQueryWithoutTransaction(queries[1]));
		// A count of 1 shows the single committed insert is the only row, with nothing left over
		// from the rollback.
		Assert.Equal("1", ol.SelectSingleValue("select count(*) from SO_PERSONNEL where NIMI = 'Rollback Test'"));
		// Removes the test row so the test can run again; this runs only if every earlier
		// assertion passed.
		Assert.True(ol.ExecuteUpdateQuery("delete from SO_PERSONNEL where NIMI = 'Rollback Test'"));
		ol.Disconnect();
	}

	[Fact]
	public void SoundingTypesAndDefinitionsComeFromTheDatabase()
	{
		Errors eh = new Errors();
		OracleLink ol = Link(eh);
		// The selector reads its type tables through the link when it is built, keyed by
		// lower-case type codes such as pa.
		SoundingTypeSelector sts = new SoundingTypeSelector(ol);
		Assert.Equal(new[] { "Painokairaus", "PA", "PA_SOUNDING", "PA_MEASURE", "pa_symbol" },
			new[] { sts.Labels["pa"], sts.ShortLabels["pa"], sts.Soundings["pa"], sts.Measurements["pa"], sts.Symbols["pa"] });
		Assert.Equal(10, sts.AllAvailableSearchSoundingTypes.Count);
		Assert.Equal("Kallio", sts.GetEndTypeString("KA"));
		// An unknown end code comes back unchanged.
		Assert.Equal("XX", sts.GetEndTypeString("XX"));
		Assert.Equal("PVM", sts.GetOrderByColumn("VP_MEASURE"));
		// A table with no ordering column gives an empty string.
		Assert.Equal("", sts.GetOrderByColumn("SO_PROJECT"));
		InspectionType it = sts.GetInspectionTypeForSymbolName("PA", "pa_symbol");
		Assert.Equal(new[] { "PA", "pa_symbol", "PA", "PA_TY" }, new[] { it.type, it.sym1, it.tun1, it.columns[0][1] });
		// 009 GetData.GetDataBaseStatistics
		DataTable stat = ol.Select("select " + sts.BuildQueryColumns("SO_PROJECT_STATISTICS", "") + " from SO_PROJECT_STATISTICS", "SO_PROJECT_STATISTICS").Tables[0];
		Assert.Equal(11, stat.Columns.Count);
		Assert.Equal(new object[] { 3m, 1m }, new[] { stat.Rows[0]["TOTAL"], stat.Rows[0]["VP"] });
		// date search: open start, end before the water pipe's sounding date
		DateInterval di = new DateInterval { dt2Null = false, dt2 = new DateTime(2020, 5, 9) };
		// With only an end date set, the condition keeps the two P1 water locations sounded before
		// 9 May 2020.
		Assert.Equal(2, ol.Select("select * from so_wlocation where projekti = 'P1' and " + sts.DateSubQuery(di, DateTime.MinValue), "w").Tables[0].Rows.Count);
		// An empty interval with DateTime.MinValue produces no condition at all.
		Assert.Equal("", sts.DateSubQuery(new DateInterval(), DateTime.MinValue));
		// An empty interval with a real date still builds a condition, which matches one water
		// location.
		Assert.Single(ol.Select("select * from so_wlocation where " + sts.DateSubQuery(new DateInterval(), new DateTime(2020, 5, 20)), "w").Tables[0].Rows);
		DataBaseOperations dbo = new DataBaseOperations(ol, null, null, new Globals());
		bool updateNeeded;
		// Equal program and stored versions return that version without an update; the different
		// version 18.1 below sets updateNeeded.
		Assert.Equal("18.00.06", dbo.CheckDataBaseVersion("NPSOUNDINGSEDITOR", "18.00.06", "Editor", out updateNeeded));
		Assert.False(updateNeeded);
		dbo.CheckDataBaseVersion("NPSOUNDINGSEDITOR", "18.1", "Editor", out updateNeeded);
		Assert.True(updateNeeded);
		Assert.Equal(2, DataBaseOperations.GetDataTableUsingSoColsDef("TU_LITOFASIES", sts).Columns.Count - 1);
		Assert.True(DataBaseOperations.ReadSoCodes(ol).Tables["SO_COLS_DATA"].Rows.Count > 10);
		// Exactly one message is expected across all of the calls above.
		Assert.Single(eh.Got);
		ol.Disconnect();
	}

	[Fact]
	public void AddLocationAndEditSoundingThroughDataSetChanges()
	{
		Errors eh = new Errors();
		OracleLink ol = Link(eh);
		SoundingTypeSelector sts = new SoundingTypeSelector(ol);
		// Creates the throwaway project TST; the finally block removes its links, locations and
		// the project even when an assertion fails.
		Assert.True(ol.ExecuteUpdateQuery("insert into SO_PROJECT (PROJTUNNUS, NIMI) values ('TST', 'Test')"));
		try
		{
			// 009 AddSnr: a new location, then the same place again is refused
			Assert.Equal("1", ol.ExecuteFunction("so_inssnr('TST','META1',100.5,200,3,0.5)", "so_givesnr('TST',100.5,200,3,0.5)"));
			// A point 0.2 away in x counts as the same place and yields 0.
			Assert.Equal("0", ol.SelectSingleValue("select so_inssnr('TST','META1',100.7,200,3,0.5) from DUAL"));
			// An unknown metadata key yields an empty string.
			Assert.Equal("", ol.ExecuteFunction("so_inssnr('TST','NOMETA',500,500,3,0.5)", "so_givesnr('TST',500,500,3,0.5)"));
			// The sequence value is fetched once so the same key ties the common row to the
			// sounding row.
			string key = ol.SelectSingleValue("select TTKEYID_SEQ.nextval from DUAL", true);
			Assert.True(ol.ExecuteUpdateQuery(new List<string> {
				"insert into SO_ALLCOMMON (KEYID, PROJEKTI, SNR, TTLAJI) values (" + key + ", 'TST', '1', 'PA')",
				"insert into PA_SOUNDING (TTKEYID, PROJEKTI, SNR) values (" + key + ", 'TST', '1')" }));
			// edit the sounding as the editor does: grid rows added, changed and deleted
			DataSet ds = DataBaseOperations.GetSoundingDataSet("TST", "1", "pa", sts);
			DataTable m = ds.Tables["PA_MEASURE"];
			foreach (double d in new[] { 1.0, 2.0, 3.0 })
				m.Rows.Add(DBNull.Value, DBNull.Value, d, 0.5, 10);
			// The apostrophe checks that the generated SQL quotes strings correctly.
			ds.Tables["PA_SOUNDING"].Rows[0]["KOMMENTTI"] = "it's new";
			List<string> q = new List<string>();
			DataBaseOperations.CheckDataAndAddQueries(ds, "TST", "1", "PA_SOUNDING", "TTKEYID", ref q);
			DataBaseOperations.CheckDataAndAddQueries2(ds, "TST", "1", m, "PA_MEASURE", "KEYID", ref q, true);
			Assert.True(ol.UpdateDataSet(q, new List<string>(), new List<string>()));
			ds = DataBaseOperations.GetSoundingDataSet("TST", "1", "pa", sts);
			m = ds.Tables["PA_MEASURE"];
			// Read back, there are three rows, the comment keeps its apostrophe and the third
			// depth is the decimal 3.00.
			Assert.Equal(new object[] { 3, "it's new", 3.00m }, new[] { m.Rows.Count, ds.Tables["PA_SOUNDING"].Rows[0]["KOMMENTTI"], m.Rows[2]["SYVYYS"] });
			m.Rows[0]["PAINO"] = 0.75m;
			// Delete only marks the row as Deleted, so the next pass can emit a delete for it.
			m.Rows[2].Delete();
			q.Clear();
			DataBaseOperations.CheckDataAndAddQueries2(ds, "TST", "1", m, "PA_MEASURE", "KEYID", ref q, true);
			// One changed row and one deleted row give exactly two queries; untouched rows add
			// none.
			Assert.Equal(2, q.Count);
			Assert.True(ol.UpdateDataSet(q, new List<string>(), new List<string>()));
			// 009 DbAction: the end depth follows the deepest measurement
			Assert.True(ol.ExecuteNonQueryWithoutTransaction("CALL SO_CHECKDEPTH('PA_MEASURE', 'TST','1')"));
			ds = DataBaseOperations.GetSoundingDataSet("TST", "1", "pa", sts);
			// With depth 3 deleted, the deepest remaining measurement is 2, so the end depth reads
			// 2.00.
			Assert.Equal(new object[] { 2, 0.75m, 2.00m }, new[] { ds.Tables["PA_MEASURE"].Rows.Count, ds.Tables["PA_MEASURE"].Rows[0]["PAINO"], ds.Tables["PA_SOUNDING"].Rows[0]["PAATTYMISSYV"] });
			// Exactly one message is expected over the whole edit.
			Assert.Single(eh.Got);
		}
		finally
		{
			// Link rows go first, then locations, then the project, so child rows are removed
			// before the rows they point to.
			ol.ExecuteUpdateQuery(new List<string> { "delete from SO_METADATA2LOCATION where PROJTUNNUS = 'TST'", "delete from SO_LOCATION where PROJEKTI = 'TST'", "delete from SO_PROJECT where PROJTUNNUS = 'TST'" });
			ol.Disconnect();
		}
	}

	[Fact]
	public void SearchStateFileKeepsTheSearch()
	{
		SearchState s = new SearchState();
		int changes = 0;
		// Only s has a handler, so the five property assignments on s are the changes counted at
		// the end.
		s.PropertyChanged += (o, e) => changes++;
		Assert.True(s.SearchesClear && s.CoordinateSearchesClear);
		s.Project = "P1";
		s.Meta = "META1";
		s.Interval = new DateInterval { dt1Null = false, dt1 = new DateTime(2020, 5, 1), searchField = "LDATE" };
		s.LastExport = new DateTime(2021, 2, 3, 4, 5, 6);
		s.SearchSoundingTypes = new BindingList<string> { "pa", "vp" };
		Assert.False(s.SearchesClear);
		string file = Path.Combine(Path.GetTempPath(), "npsoundings-test.npsrch");
		s.SaveToFile(file);
		SearchState r = new SearchState();
		r.LoadFromFile(file, false);
		File.Delete(file);
		// dt2Null stays true because only the start date was set before saving.
		Assert.Equal(new object[] { "P1", "META1", "LDATE", false, true, new DateTime(2020, 5, 1), new DateTime(2021, 2, 3, 4, 5, 6), "pa,vp" },
			new object[] { r.Project, r.Meta, r.Interval.searchField, r.Interval.dt1Null, r.Interval.dt2Null, r.Interval.dt1, r.LastExport, string.Join(",", r.SearchSoundingTypes) });
		r.Clear();
		Assert.True(r.SearchesClear);
		// Clear on r raises nothing here, since r has no handler.
		Assert.Equal(5, changes);
	}

	[Fact]
	public void ConvertersReadBothDecimalMarksAndQuoteSql()
	{
		// Both comma and point are read as the decimal mark, and leading spaces are allowed.
		Assert.Equal(1.5, NpConverter.DoubleInStringToDouble(" 1,5"));
		Assert.Throws<FormatException>(() => NpConverter.DoubleInStringToDouble("x"));
		// Where DoubleInStringToDouble throws, StringToDouble returns 0, or NaN when its flag is
		// true.
		Assert.Equal(0, NpConverter.StringToDouble("x"));
		Assert.True(double.IsNaN(NpConverter.StringToDouble("x", true)));
		double d = 7;
		Assert.False(NpConverter.StringToDouble2("", ref d));
		// On failure the ref value keeps its old 7.
		Assert.Equal(7, d);
		Assert.Equal(2.25m, NpConverter.StringToDecimal("2,25"));
		Assert.Equal(4, NpConverter.CheckDoubleAndConvert(DBNull.Value, 4));
		// Eq takes 1.0004 as equal to 1 but not 1.002, so its tolerance lies between those two
		// gaps.
		Assert.True(NpConverter.Eq(1.0004m, 1m) && !NpConverter.Eq(1.002m, 1m));
		// The output always uses a point and no digit grouping, whatever the culture.
		Assert.Equal("1234567.125", NpConverter.DoubleToOracleString(1234567.125));
		Assert.Equal("TIMESTAMP '2020-01-02 03:04:05'", NpConverter.ObjectToOracleString(new DateTime(2020, 1, 2, 3, 4, 5)));
		// Strings are wrapped in single quotes, and inner quotes are doubled.
		Assert.Equal("'O''Brien'", NpConverter.ObjectToOracleString("O'Brien"));
		Assert.Equal("NULL", NpConverter.ObjectToOracleString(DBNull.Value));
		// All matches of the pattern are joined: 12 and 03 give 1203.
		Assert.Equal("1203", Common.RemoveEverythingButMatching("NO-12/03", "[0-9]+"));
	}

	// an Infra transfer file read into an InternalDatabase and written back holds the same lines: a TT after
	// -1 is a sounding of its own at the same location, text lines and end codes stay with their sounding, measurement
	// lines fill the value columns; the file has no byte-order mark, and a progress answer false stops the write.
	[Fact]
	public void TransferFileReadAndWrittenBackIsTheSame()
	{
		OracleLink ol = Link(new Errors());
		SoundingTypeSelector sts = new SoundingTypeSelector(ol);
		string[] lines = { "FO 2.1 Testi", "KJ ETRS-TM35FIN N2000",
			"XY 6673000.000 386000.000 10.500 T1", "TT PA 12.05.2021 W-21", "TX Kairaus kivikossa", "HM Huomautus", "0.20 0.00 10", "1.00 - 20", "-1 KI",
			"TT NO 12.05.2021 W-21", "1.00 1.50 Sa N1", "-1",
			"XY 6673020.000 386020.000 9.800 T3", "TT VP 14.05.2021 W-23", "14.05.2021 9.10 0.70", "-1" };
		InternalDatabase idb = new TransferFileReader(string.Join("\n", lines), DateTime.MinValue, "W0", 0, sts, "P").ReadEverything();
		// TX and HM give the PA sounding its 2 text rows, and KI fills its end type; the NO
		// sounding after -1 keeps location T1.
		Assert.Equal(new[] { "pa T1 KI 2", "no T1  0", "vp T3  0" }, idb.LocationRowPackets.ConvertAll(p =>
			p.InspectionType + " " + p.AllCommonRow["PTUNNUS"] + " " + p.AllCommonRow["ENDTYPE"] + " " + p.TextRows.Count).ToArray());
		// Items 1 to 4 of the row, skipping the first column, rebuild the measurement line of the
		// NO sounding.
		Assert.Equal("1.00 1.50 Sa N1", string.Join(" ", Array.ConvertAll(idb.LocationRowPackets[1].MeasurementRows[0].ItemArray, Convert.ToString), 1, 4));
		// The dash in "1.00 - 20" is read as a null PAINO.
		Assert.True(idb.LocationRowPackets[0].MeasurementRows[1].IsNull("PAINO"));
		idb.ProgramName = "Testi";
		idb.CoordinateSystemName = "ETRS-TM35FIN";
		sts.InfraTransferMap.CurrentInfraVersion = TransferFileDataLink.InfraVersion.inf21;
		string file = Path.GetTempFileName();
		try
		{
			// The call returns the number of soundings written, here 3.
			Assert.Equal(3, TransferFileWriter.WriteInfraFile(idb, idb.LocationRowPackets, file, sts, (cur, total) => true));
			List<string> expected = new List<string>(lines);
			// The writer repeats the XY line before the NO sounding, so the expected lines gain a
			// copy of lines[2] at index 9, right after "-1 KI".
			expected.Insert(9, lines[2]);
			Assert.Equal(expected.ToArray(), File.ReadAllLines(file));
			// The first byte is F, so no byte-order mark precedes the text.
			Assert.Equal((byte)'F', File.ReadAllBytes(file)[0]);
			// The answer turns false once cur reaches 1, so only the PA sounding is written: FO,
			// KJ, XY, TT and its five lines make 9.
			Assert.Equal(1, TransferFileWriter.WriteInfraFile(idb, idb.LocationRowPackets, file, sts, (cur, total) => cur < 1));
			Assert.Equal(9, File.ReadAllLines(file).Length);
		}
		finally
		{
			// The temp file is removed even when an assertion fails.
			File.Delete(file);
		}
	}
}
