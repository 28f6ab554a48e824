/*
 * Exercises the plugin's LISP-callable functions end to end: Run passes a command line to
 * Host.Execute with the plugin DLL from the test assembly's folder, and each test checks the
 * printed lines. Last keeps only the final non-empty line, which is the function's result.
 * WithDialogs answers login forms from the WinForms idle loop while a call blocks. Open and Append
 * read entities from, and add them to, the active drawing. Tests share process-wide state
 * (environment variables, current directory, stored logins, active document), so the assembly
 * attribute turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Host = AcadHost.Host;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of GARNOTROBase, called through the host example (AcadHost) with the AutoCAD stand-in.
// The database tests need the MariaDB server of stubs/OracleClient/mariadb.sh (TNS_ADMIN, else out/mariadb).
public class GARNOTROBaseTests
{
	/// <summary>
	/// Both the plugin path and the default TNS_ADMIN folder are resolved from the folder the test
	/// assembly was loaded from.
	/// </summary>
	static readonly string Dir = Path.GetDirectoryName(typeof(GARNOTROBaseTests).Assembly.Location);
	static readonly string Plugin = Path.Combine(Dir, "GARNOTROBase.dll");
	/// <summary>
	/// The quotes are part of the value so the host reads it as a LISP string argument.
	/// </summary>
	const string Login = "\"cyvovo\"";

	public GARNOTROBaseTests()
	{
		// Runs before every test but only fills TNS_ADMIN when it is unset, so a value from the
		// environment wins; the default is the sibling folder "mariadb".
		if (Environment.GetEnvironmentVariable("TNS_ADMIN") == null)
			Environment.SetEnvironmentVariable("TNS_ADMIN", Path.GetFullPath(Path.Combine(Dir, "..", "mariadb")));
	}

	static string[] Run(params string[] args)
	{
		int options = 0;
		while (options + 1 < args.Length && new[] { "-e", "-s", "-hover" }.Contains(args[options])) options += 2;
		var line = args.Take(options).Concat(new[] { Plugin }).Concat(args.Skip(options)).ToArray();
		// Empty lines are dropped, so expected arrays list only non-empty output lines, with the
		// function's result last.
		return Host.Execute(line).Split(new[] { Environment.NewLine }, StringSplitOptions.None).Where(l => l != "").ToArray();
	}

	/// <summary>
	/// Throws if the call printed nothing, since Enumerable.Last needs at least one line.
	/// </summary>
	static string Last(params string[] args) { return Run(args).Last(); }

	// Answers the login dialogs opened during call: each answer fills user, password and database and presses
	// Connect, or Cancel when it is null. Message boxes are closed. Returns the number of dialogs shown.
	static int WithDialogs(Action call, params string[][] answers)
	{
		// Counts login dialogs only, not message boxes, and also selects which answer is used
		// next.
		int shown = 0;
		EventHandler idle = (s, e) =>
		{
			// Takes a snapshot because clicking a button can close a form and change OpenForms
			// during the loop.
			foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
			{
				bool box = f.GetType().Name.Contains("MessageBox");
				// Idle fires repeatedly while a modal form is up, so the "answered" tag keeps a
				// form from being handled twice; forms other than message boxes and DbConnectDia
				// are left alone.
				if (!f.Visible || f.Tag as string == "answered" || (!box && f.Name != "DbConnectDia")) continue;
				f.Tag = "answered";
				if (box) { f.DialogResult = DialogResult.OK; continue; }
				// Once the answers run out, every further dialog is cancelled, just as with an
				// explicit null answer.
				string[] a = shown < answers.Length ? answers[shown] : null;
				shown++;
				if (a == null) { ((Button)f.Controls["buttonCancel"]).PerformClick(); continue; }
				f.Controls["textBoxUser"].Text = a[0];
				f.Controls["textBoxPasswd"].Text = a[1];
				f.Controls["textBoxDatasource"].Text = a[2];
				((Button)f.Controls["buttonConnect"]).PerformClick();
			}
		};
		// The handler is attached only for the duration of the call, and the finally removes it
		// even if the call throws, so later tests see no auto-answered dialogs.
		Application.Idle += idle;
		try { call(); }
		finally { Application.Idle -= idle; }
		return shown;
	}

	/// <summary>
	/// Reads the object in its own transaction on the database that owns the id.
	/// </summary>
	static T Open<T>(ObjectId id) where T : DBObject
	{
		using (Transaction tr = id.Database.TransactionManager.StartTransaction())
			return (T)tr.GetObject(id, OpenMode.ForRead);
	}

	static ObjectId Append(Entity e)
	{
		Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
		using (Transaction tr = db.TransactionManager.StartTransaction())
		{
			var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
			// Adds the entity to model space of the active document and returns its new id after
			// the commit.
			ObjectId id = ((BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite)).AppendEntity(e);
			tr.AddNewlyCreatedDBObject(e, true);
			tr.Commit();
			return id;
		}
	}

	[Fact]
	public void VnnpCheckdbsLogsInThroughTheDialogAndReusesTheId()
	{
		string id = null;
		// No id is stored yet, so exactly one dialog opens; its answer logs in, and the returned
		// id is an integer of at least 2.
		Assert.Equal(1, WithDialogs(() => id = Last("vnnp_checkdbs"), new[] { "cyvovo", "cyvovo", "CYVOVO" }));
		Assert.True(int.Parse(id) >= 2);
		// A stored id that still opens is returned without a dialog; an unknown one asks again.
		Assert.Equal(0, WithDialogs(() => Assert.Equal(id, Last("vnnp_checkdbs", id))));
		// The cast makes the params array hold one null answer, so the dialog for the unknown id
		// is cancelled and the result is nil.
		Assert.Equal(1, WithDialogs(() => Assert.Equal("nil", Last("vnnp_checkdbs", "999")), (string[])null));
		// A refused login shows the dialog again, three times at most.
		string[] wrong = { "cyvovo", "wrong", "CYVOVO" };
		// Three refused logins give three dialogs and nil; below, a refusal followed by a good
		// answer takes two dialogs.
		Assert.Equal(3, WithDialogs(() => Assert.Equal("nil", Last("vnnp_checkdbs")), wrong, wrong, wrong));
		Assert.Equal(2, WithDialogs(() => Assert.NotEqual("nil", Last("vnnp_checkdbs")), wrong, new[] { "cyvovo", "cyvovo", "CYVOVO" }));
	}

	[Fact]
	public void VnnpParamdbsGivesTheStoredLogin()
	{
		string id = null;
		WithDialogs(() => id = Last("vnnp_checkdbs"), new[] { "cyvovo", "cyvovo", "CYVOVO" });
		// The stored login comes back as a list of user, password and database; a quoted id, an
		// unknown id or no argument gives nil.
		Assert.Equal("(\"cyvovo\" \"cyvovo\" \"CYVOVO\")", Last("vnnp_paramdbs", id));
		Assert.Equal("nil", Last("vnnp_paramdbs", "999"));
		Assert.Equal("nil", Last("vnnp_paramdbs", "\"" + id + "\""));
		Assert.Equal("nil", Last("vnnp_paramdbs"));
	}

	[Fact]
	public void VnnpClosedbsForgetsTheLogin()
	{
		string id = null;
		WithDialogs(() => id = Last("vnnp_checkdbs"), new[] { "cyvovo", "cyvovo", "CYVOVO" });
		// Closing returns nil whether or not a login existed, so the following paramdbs call is
		// what confirms that the login is gone.
		Assert.Equal("nil", Last("vnnp_closedbs", id));
		Assert.Equal("nil", Last("vnnp_paramdbs", id));
		Assert.Equal("nil", Last("vnnp_closedbs", id));
	}

	[Fact]
	public void CheckdbsKeepsTheLastWorkingLogin()
	{
		// Three arguments log in and give 1; no argument reports 1 while connected; "1" returns
		// user and password.
		Assert.Equal("1", Last("checkdbs", Login, Login, "\"CYVOVO\""));
		Assert.Equal("1", Last("checkdbs"));
		Assert.Equal("(\"cyvovo\" \"cyvovo\")", Last("checkdbs", "1"));
		// A refused login prints the server error as the first line and nil last, and the earlier
		// login stays in use, as the next assertion shows.
		string[] refused = Run("checkdbs", Login, "\"wrong\"", "\"CYVOVO\"");
		Assert.Equal("nil", refused.Last());
		Assert.Contains("ORA-01017", refused[0]);
		Assert.Equal("(\"cyvovo\" \"cyvovo\")", Last("checkdbs", "1"));
		// A single login argument gives nil; "0" disconnects, after which both "1" and no argument
		// give nil.
		Assert.Equal("nil", Last("checkdbs", Login));
		Assert.Equal("nil", Last("checkdbs", "0"));
		Assert.Equal("nil", Last("checkdbs", "1"));
		Assert.Equal("nil", Last("checkdbs"));
	}

	[Fact]
	public void SetSqlDbgEchoesTheStatements()
	{
		Last("checkdbs", Login, Login, "\"CYVOVO\"");
		string[] on = Run("set_sql_dbg_on", ";", "vid_sql", "0", "(", "\"1001 select 1 from dual\"", ")");
		// With debugging on, each statement is printed with its code before it runs, including the
		// session statement issued on connect; the result list comes last.
		Assert.Equal(new[] { "SQL_DBG ON ", "1", "2000 ALTER SESSION SET NLS_NUMERIC_CHARACTERS = '. '", "1001 select 1 from dual", "(((\"1\")))" }, on);
		Assert.Equal(new[] { "SQL_DBG OFF ", "0", "(((\"1\")))" }, Run("set_sql_dbg_off", ";", "vid_sql", "0", "(", "\"1001 select 1 from dual\"", ")"));
	}

	[Fact]
	public void VidSqlRunsACodedScript()
	{
		// "0" drops any connection, so vid_sql prints "No connection." and gives nil.
		Last("checkdbs", "0");
		Assert.Equal(new[] { "No connection.", "nil" }, Run("vid_sql", "0", "(", "\"1001 select 1 from dual\"", ")"));
		Last("checkdbs", Login, Login, "\"CYVOVO\"");
		Assert.Equal("1", Last("vid_sql", "0", "(", "\"2000 drop table if exists acad_t\"", ")",
			"(", "\"2000 create table acad_t (id number(10), name varchar2(20))\"", ")"));
		// Capture into #1, branch on rows, statement with #1, skip, stop.
		string[] script = {
			"(", "\"1100 select count(*) + 7 from acad_t\"", ")",
			"(", "\"1200 select id from acad_t where id = 7\"", ")",
			"(", "\"1000 0 2\"", ")",
			"(", "\"2000 insert into acad_t values (#1, 'seven')\"", ")",
			"(", "\"-2 1\"", ")",
			"(", "\"-1 already there\"", ")",
			"(", "\"1001 select id, name, 2.5 from acad_t\"", ")" };
		// First run on an empty table: 1100 captures count+7 = 7 as #1, 1200 finds no row and
		// gives (nil), the insert uses #1, and 1001 returns the row. Only the 1100, 1200 and 1001
		// lines add result groups.
		Assert.Equal("(((\"7\")) (nil) ((\"7\" \"seven\" \"2.5\")))", Last(new[] { "vid_sql", "0" }.Concat(script).ToArray()));
		// On a second run a row with id 7 exists, so the run ends at the -1 line: its text is
		// printed before the failure message and the result is nil.
		Assert.Equal(new[] { " already thereDatabase actions failed.", "nil" }, Run(new[] { "vid_sql", "0" }.Concat(script).ToArray()));
		// Mode 2 turns numbers into reals; a failing statement rolls the batch back.
		Assert.Equal("(((7.0 \"seven\")))", Last("vid_sql", "2", "(", "\"1001 select id, name from acad_t\"", ")"));
		// The second insert fails, and the count of 1 that follows shows the first insert of 8 was
		// undone too.
		Assert.Equal("nil", Last("vid_sql", "0", "(", "\"2000 insert into acad_t values (8, 'eight')\"", ")", "(", "\"2000 insert into nosuch values (1)\"", ")"));
		Assert.Equal("(((\"1\")))", Last("vid_sql", "0", "(", "\"1001 select count(*) from acad_t\"", ")"));
		// The mode must be an integer; a string gives nil.
		Assert.Equal("nil", Last("vid_sql", "\"0\"", "(", "\"1001 select 1 from dual\"", ")"));
	}

	[Fact]
	public void AdsfwritelAndAdsfreadlMoveListsThroughACp1252File()
	{
		string file = Path.Combine(Path.GetTempPath(), "acad_list_" + Guid.NewGuid().ToString("N") + ".txt");
		try
		{
			// Mode 4 writes each inner list as a line of quoted, comma-separated fields; the mode
			// 128 call appends a line of unquoted, space-separated fields to the same file.
			Assert.Equal("1", Last("adsfwritel", "\"" + file + "\"", "4", "(", "(", "\"äö\"", "1.5", "3", ")", "(", "\"k2\"", "\"#\"", ")", ")"));
			Assert.Equal("1", Last("adsfwritel", "\"" + file + "\"", "128", "(", "(", "\"k3\"", "4", ")", ")"));
			byte[] bytes = File.ReadAllBytes(file);
			Assert.Equal("\"äö\",\"1.5\",\"3\"\r\n\"k2\",\"#\"\r\nk3 4\r\n", Encoding.GetEncoding(1252).GetString(bytes));
			// Byte 1, after the opening quote, is ä as a single code page 1252 byte, which shows
			// the file is not written as UTF-8.
			Assert.Equal(0xE4, bytes[1]);
			// Mode 7 reads the quoted lines, turning numbers into reals and "#" into an empty
			// string; mode 8 with key "k3" splits the matching line, and mode 40 returns it whole.
			Assert.Equal("((\"äö\" 1.5 3.0) (\"k2\" \"\"))", Last("adsfreadl", "\"" + file + "\"", "7"));
			Assert.Equal("((\"k3\" \"4\"))", Last("adsfreadl", "\"" + file + "\"", "8", "\"k3\""));
			Assert.Equal("(\"k3 4\")", Last("adsfreadl", "\"" + file + "\"", "40", "\"k3\""));
			Assert.Equal("nil", Last("adsfreadl", "\"" + file + "\"", "8"));
			Assert.Equal("nil", Last("adsfreadl", "\"" + file + ".none\""));
			// A mode given as a string gives nil.
			Assert.Equal("nil", Last("adsfwritel", "\"" + file + "\"", "\"4\"", "(", "\"x\"", ")"));
		}
		finally { File.Delete(file); }
	}

	[Fact]
	public void VidSsprintfFormatsStrings()
	{
		// %4s pads on the left to width 4 and %-3s on the right to width 3; the list supplies
		// values for two placeholders, and the trailing 5 is left unused.
		Assert.Equal("\"<a>[   b][c  ]\"", Last("vid_ssprintf", "\"<%s>[%4s][%-3s]\"", "\"a\"", "(", "\"b\"", "\"c\"", ")", "5"));
		// When an argument is missing, the placeholder's text stays in the result without its
		// percent sign, giving "a-s".
		Assert.Equal("\"a-s\"", Last("vid_ssprintf", "\"%s-%s\"", "\"a\""));
		// A non-string argument gives nil, and so does a lone percent sign.
		Assert.Equal("nil", Last("vid_ssprintf", "\"%s\"", "5"));
		Assert.Equal("nil", Last("vid_ssprintf", "\"%\"", "\"a\""));
	}

	[Fact]
	public void TestiMatchesARegularExpression()
	{
		// Prints the text and the pattern joined by a comma, then gives 1 for a match and 0 for no
		// match.
		Assert.Equal(new[] { "abc,^a.c$", "1" }, Run("testi", "\"abc\"", "\"^a.c$\""));
		Assert.Equal("0", Last("testi", "\"abc\"", "\"^b\""));
		Assert.Equal("nil", Last("testi", "\"abc\"", "5"));
	}

	static string WriteConfig(string dir)
	{
		// Writes a comment line, keyed entries and a short line, then points ACAD at the folder;
		// callers must clear ACAD and delete the folder afterwards.
		Directory.CreateDirectory(dir);
		File.WriteAllLines(Path.Combine(dir, "vidpath.cfg"), new[] {
			"; paths", "LISPV 1 abc", "FINVP finvp/", "VIATE viate/", "VIDDB Y", "DBSDR x ORACLE CYVOVO", "AUTOL someone", "short" });
		Environment.SetEnvironmentVariable("ACAD", dir);
		return dir;
	}

	[Fact]
	public void VidVarsSetsPathsButItsLicenceCheckRefuses()
	{
		string dir = WriteConfig(Path.Combine(Path.GetTempPath(), "acad_cfg_" + Guid.NewGuid().ToString("N")));
		try
		{
			// Each -s option makes the host print that symbol's value after the call.
			string[] lines = Run("-s", "vid_lvar1", "-s", "polku", "-s", "dpolku", "-s", "vid_autologon", "-s", "vpolku", "-s", "#asidbname",
				"vid_vars", "\"finvp\"");
			Assert.Equal(new[] { "AutoCad: eFileNotFound", "Application finvp has not been installed..", "1", "vid_lvar1 = \"abc\"",
				"polku = \"finvp/\"", "dpolku = \"finvp/sym/\"", "vid_autologon = \"someone\"", "vpolku = nil", "#asidbname = nil" }, lines);
			Assert.Equal("nil", Last("vid_vars", "5"));
			Environment.SetEnvironmentVariable("ACAD", null);
			// Without ACAD the config file is not found, and the result is -5001.
			Assert.Equal(new[] { "AutoCad: eFileNotFound", "CFG file vidpath.cfg not found.", "-5001" }, Run("vid_vars", "\"finvp\""));
		}
		finally { Environment.SetEnvironmentVariable("ACAD", null); Directory.Delete(dir, true); }
	}

	[Fact]
	public void Adsvpl2ReadsTheConfiguredPaths()
	{
		string dir = WriteConfig(Path.Combine(Path.GetTempPath(), "acad_cfg_" + Guid.NewGuid().ToString("N")));
		try
		{
			// Gives the FINVP path, its sym subfolder, the VIATE path, two empty strings and 1 1;
			// an unknown key empties only the first two.
			Assert.Equal("(\"finvp/\" \"finvp/sym/\" \"viate/\" \"\" \"\" 1 1)", Last("adsvpl2", "\"FINVP\""));
			Assert.Equal("(\"\" \"\" \"viate/\" \"\" \"\" 1 1)", Last("adsvpl2", "\"none\""));
			Assert.Equal("nil", Last("adsvpl2", "1"));
			File.WriteAllText(Path.Combine(dir, "vidpath.cfg"), "");
			// An empty config file prints a message and gives -5001.
			Assert.Equal(new[] { "CFG file is empty.", "-5001" }, Run("adsvpl2", "\"FINVP\""));
		}
		finally { Environment.SetEnvironmentVariable("ACAD", null); Directory.Delete(dir, true); }
	}

	[Fact]
	public void VidSetcurdirtobasedirGoesToTheFolderVidVarsStartedIn()
	{
		string dir = WriteConfig(Path.Combine(Path.GetTempPath(), "acad_cfg_" + Guid.NewGuid().ToString("N")));
		// The current directory is process-wide, so it is restored in the finally.
		string start = Directory.GetCurrentDirectory();
		try
		{
			// The folder is read after vid_vars runs, since that call changes the current
			// directory.
			Last("vid_vars", "\"finvp\"");
			string basedir = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(dir);
			Assert.Equal("T", Last("vid_setcurdirtobasedir"));
			Assert.Equal(basedir, Directory.GetCurrentDirectory());
		}
		finally { Directory.SetCurrentDirectory(start); Environment.SetEnvironmentVariable("ACAD", null); Directory.Delete(dir, true); }
	}

	[Fact]
	public void AdsGlrevpReversesALightweightPolyline()
	{
		// In a PLINE vertex, the third number is the bulge of the segment that starts there.
		ObjectId pl = Host.Draw("PLINE 0,0,0.5 10,0 10,10,0.25 20,10");
		ObjectId line = Host.Draw("LINE 0,0 1,1");
		// An old-style Polyline2d and an erased polyline are the cases that must be refused.
		var old = Append(new Polyline2d());
		var erased = Host.Draw("PLINE 0,0 1,1");
		using (Transaction tr = erased.Database.TransactionManager.StartTransaction())
		{
			tr.GetObject(erased, OpenMode.ForWrite).Erase();
			tr.Commit();
		}
		Host.Load(Plugin);
		var ids = new[] { pl, line, old, erased };
		// "@1" refers to the first id in the array passed to Host.Call.
		Assert.Equal("1", Host.Call("ads_glrevp", new[] { "@1" }, ids));
		var p = Open<Polyline>(pl);
		// Order is reversed, and each bulge moves to the opposite end of its segment with its sign
		// flipped: 0.25 at (10,10) becomes -0.25 at (20,10), and 0.5 at (0,0) becomes -0.5 at
		// (10,0).
		Assert.Equal(new[] { "20,10,-0.25", "10,10,0", "10,0,-0.5", "0,0,0" },
			Enumerable.Range(0, p.NumberOfVertices).Select(i => p.GetPoint2dAt(i).X + "," + p.GetPoint2dAt(i).Y + "," + p.GetBulgeAt(i)));
		TextWriter console = Console.Out;
		var messages = new StringWriter();
		// Refusal messages go to the console, so output is captured and the writer restored in the
		// finally.
		Console.SetOut(messages);
		try
		{
			Assert.Equal("nil", Host.Call("ads_glrevp", new[] { "@2" }, ids));
			Assert.Equal("nil", Host.Call("ads_glrevp", new[] { "@3" }, ids));
			Assert.Equal("nil", Host.Call("ads_glrevp", new[] { "@4" }, ids));
			Assert.Equal("nil", Host.Call("ads_glrevp", new[] { "\"@1\"" }, ids));
		}
		finally { Console.SetOut(console); }
		// The expected text is the combined output of the four refused calls, with no trailing
		// newline.
		Assert.Equal("Entity is not polyline.\nOnly LWPOLYLINE can be reversed.\n\nEntity is null or not valid.", messages.ToString());
	}

	[Fact]
	public void AdsGlintIntersectsTwoEntities()
	{
		// Crossing lines meet at 105,5.
		Assert.Equal("((105.0 5.0 0.0))", Last("-e", "LINE 100,0 110,10", "-e", "LINE 100,10 110,0", "ads_glint", "@1", "@2"));
		// Two lines that do not meet: extended by default, not with method 1.
		Assert.Equal("((125.0 5.0 0.0))", Last("-e", "LINE 120,0 121,1", "-e", "LINE 120,10 121,9", "ads_glint", "@1", "@2"));
		// Method 1 turns extension off, so the lines, which would meet at 125,5, give nil.
		Assert.Equal("nil", Last("-e", "LINE 120,0 121,1", "-e", "LINE 120,10 121,9", "ads_glint", "@1", "@2", "1"));
		// A line through two points against a circle: the line is extended, not the circle.
		Assert.Equal("((148.0 0.0 0.0) (152.0 0.0 0.0))", Last("-e", "CIRCLE 150,0 2", "ads_glint", "140,0", "141,0", "@1"));
		Assert.Equal("nil", Last("-e", "CIRCLE 150,0 2", "ads_glint", "140,0", "141,0", "@1", "1"));
		// Projection onto z = 0 (method 32) with a bulged polyline segment.
		Assert.Equal("((165.0 -5.0 0.0))", Last("-e", "PLINE 160,0,1 170,0", "-e", "LINE 165,-10,7 165,10,7", "ads_glint", "@1", "@2", "33"));
		// When the first argument is a point, the second must be a point too; an entity there
		// gives the message and nil.
		Assert.Equal(new[] { "Second parameter was not a point.", "nil" }, Run("-e", "LINE 0,0 1,1", "ads_glint", "1,1", "@1", "@1"));
		Assert.Equal("nil", Last("ads_glint", "\"a\"", "\"b\""));
	}

	[Fact]
	public void PutSymSetsTheNamedLispVariable()
	{
		// Prompts for a symbol name; a given name gets the list, and with no name the printed
		// symbol stays nil.
		Assert.Equal(new[] { "Name of lisp-variable: ", "mysym = (\"New String\")" }, Run("-s", "mysym", "PutSym", "mysym"));
		Assert.Equal(new[] { "Name of lisp-variable: ", "other = nil" }, Run("-s", "other", "PutSym"));
	}

	[Fact]
	public void TooltipsShowTheLayerOfTheEntityUnderTheCursor()
	{
		Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
		using (Transaction tr = db.TransactionManager.StartTransaction())
		{
			var lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
			// The layer is added only once, since the drawing is shared by all tests.
			if (!lt.Has("Roads")) lt.Add(new LayerTableRecord { Name = "Roads", Description = "Main roads" });
			tr.Commit();
		}
		var road = new Line(new Point3d(1000, 0, 0), new Point3d(1010, 0, 0));
		road.Layer = "Roads";
		Append(road);
		Append(new Line(new Point3d(1000, 50, 0), new Point3d(1010, 50, 0)));
		// A hover 0.2 away from the road still finds it and shows its layer's description; the
		// line at y = 50 is on layer 0 and shows "0".
		Assert.Equal(new[] { "tooltip: Main roads", "tooltip: 0" }, Run("-hover", "1005,0.2", "-hover", "1005,50", "VNNPFVP_TOOLTIPS_ENABLE"));
		// No entity is near 1005,30, so nothing is printed; after disabling, nothing is printed
		// even over the road.
		Assert.Empty(Run("-hover", "1005,30", "VNNPFVP_TOOLTIPS_ENABLE"));
		Assert.Empty(Run("-hover", "1005,0", "VNNPFVP_TOOLTIPS_DISABLE"));
		// A drawing opened later gets the tooltips too.
		var first = AcadApp.DocumentManager.MdiActiveDocument;
		// The new document becomes active; the finally makes the first one active again.
		AcadApp.DocumentManager.Add("");
		try { Assert.Equal(new[] { "tooltip: 0" }, Run("-e", "LINE 0,0 10,0", "-hover", "5,0", "VNNPFVP_TOOLTIPS_ENABLE")); }
		finally { AcadApp.DocumentManager.MdiActiveDocument = first; }
		// Disabling afterwards keeps later tests from printing tooltips.
		Run("VNNPFVP_TOOLTIPS_DISABLE");
	}

	[Fact]
	public void VidSqlFillsEveryCapturedValueAndKeepsNullsInMode8()
	{
		Last("checkdbs", Login, Login, "\"CYVOVO\"");
		// Both captured values are filled in, #2 even inside quotes.
		Assert.Equal("(((\"7\")) ((\"x\")) ((\"7\" \"x\")))", Last("vid_sql", "0", "(", "\"1100 select 7 from dual\"", ")",
			"(", "\"1200 select 'x' from dual\"", ")", "(", "\"1001 select #1, '#2' from dual\"", ")"));
		// Mode 8 gives SQL nulls as nil in their columns.
		Assert.Equal("(((nil nil \"1\")))", Last("vid_sql", "8", "(", "\"1001 select cast(null as decimal(5)), null, 1 from dual\"", ")"));
	}

	[Fact]
	public void VidSsprintfKeepsAPercentSignThatIsNoPlaceholder()
	{
		// A percent sign not followed by s is copied as it stands.
		Assert.Equal("\"100% a\"", Last("vid_ssprintf", "\"100% %s\"", "\"a\""));
		Assert.Equal("\"%d: a and b\"", Last("vid_ssprintf", "\"%d: %s and %s\"", "\"a\"", "\"b\""));
	}

	[Fact]
	public void AdsGlrevpKeepsTheClosingArcAndTheWidths()
	{
		var pl = new Polyline();
		// The arguments are index, point, bulge, start width and end width.
		pl.AddVertexAt(0, new Point2d(0, 0), 0, 1, 2);
		pl.AddVertexAt(1, new Point2d(10, 0), 0, 0, 0);
		pl.AddVertexAt(2, new Point2d(10, 10), 0.5, 3, 4);
		pl.Closed = true;
		ObjectId id = Append(pl);
		Host.Load(Plugin);
		Assert.Equal("1", Host.Call("ads_glrevp", new[] { "@1" }, new[] { id }));
		var p = Open<Polyline>(id);
		// On reversal, widths are swapped and move with their segment; the closing segment from
		// (10,10) to (0,0) with bulge 0.5 becomes (0,0) back to (10,10) with -0.5 and widths 4,3.
		Assert.Equal(new[] { "10,10,0,0,0", "10,0,0,2,1", "0,0,-0.5,4,3" }, Enumerable.Range(0, p.NumberOfVertices)
			.Select(i => p.GetPoint2dAt(i).X + "," + p.GetPoint2dAt(i).Y + "," + p.GetBulgeAt(i) + "," + p.GetStartWidthAt(i) + "," + p.GetEndWidthAt(i)));
	}
}
