using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Beldalio.NPSoundings.Common;
using Cyvovo.Beldalio.NPSoundingsEditor;
using Xunit;

public class CyvovoTests
{
	static readonly string Exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(CyvovoTests).Assembly.Location),
		"..", "Cyvovo", "Cyvovo.Beldalio.NPSoundingsEditor.exe"));

	[DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(string name);
	[DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr d);
	[DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr d);
	[DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr d, string name, bool onlyIfExists);
	[DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr d, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int n);
	[DllImport("libX11.so.6")] static extern int XGetWindowProperty(IntPtr d, IntPtr w, IntPtr prop, IntPtr offset, IntPtr length, bool delete,
		IntPtr type, out IntPtr actualType, out int format, out IntPtr n, out IntPtr after, out IntPtr data);
	[DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr d, IntPtr w, bool propagate, IntPtr mask, byte[] ev);
	[DllImport("libX11.so.6")] static extern int XFlush(IntPtr d);
	[DllImport("libX11.so.6")] static extern int XFree(IntPtr p);

	// The top-level windows of the display that ask to be modal (_NET_WM_STATE_MODAL): the message boxes.
	static List<IntPtr> ModalWindows(IntPtr d)
	{
		List<IntPtr> found = new List<IntPtr>();
		IntPtr state = XInternAtom(d, "_NET_WM_STATE", false), modal = XInternAtom(d, "_NET_WM_STATE_MODAL", false);
		XQueryTree(d, XDefaultRootWindow(d), out _, out _, out IntPtr children, out int n);
		for (int i = 0; i < n; i++)
		{
			IntPtr w = Marshal.ReadIntPtr(children, i * IntPtr.Size);
			if (XGetWindowProperty(d, w, state, IntPtr.Zero, (IntPtr)16, false, IntPtr.Zero, out _, out _, out IntPtr count, out _, out IntPtr data) != 0)
				continue;
			for (int k = 0; k < (int)count; k++)
				if (Marshal.ReadIntPtr(data, k * IntPtr.Size) == modal)
					found.Add(w);
			if (data != IntPtr.Zero)
				XFree(data);
		}
		if (children != IntPtr.Zero)
			XFree(children);
		return found;
	}

	// Closes a window as its close box does: a WM_PROTOCOLS client message carrying WM_DELETE_WINDOW.
	static void Close(IntPtr d, IntPtr w)
	{
		byte[] ev = new byte[192];
		BitConverter.GetBytes(33).CopyTo(ev, 0);                                  // ClientMessage
		BitConverter.GetBytes((long)w).CopyTo(ev, 32);                            // window
		BitConverter.GetBytes((long)XInternAtom(d, "WM_PROTOCOLS", false)).CopyTo(ev, 40);
		BitConverter.GetBytes(32).CopyTo(ev, 48);                                 // format
		BitConverter.GetBytes((long)XInternAtom(d, "WM_DELETE_WINDOW", false)).CopyTo(ev, 56);
		XSendEvent(d, w, false, IntPtr.Zero, ev);
		XFlush(d);
	}

	// Started as the README starts it (on the display the tests run on), the editor stops at its licence check:
	// the refusal comes as a message box (seen through Mono's call trace), and once it is closed the editor ends with 1.
	[Fact]
	public void StartStopsAtTheLicenceCheck()
	{
		IntPtr d = XOpenDisplay(null);
		Assert.NotEqual(IntPtr.Zero, d);
		List<IntPtr> before = ModalWindows(d);
		ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Exe + "\"")
		{
			UseShellExecute = false,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			StandardOutputEncoding = Encoding.UTF8,
		};
		psi.EnvironmentVariables["MONO_ENV_OPTIONS"] = "--trace=M:System.Windows.Forms.MessageBox:Show";
		using (Process p = Process.Start(psi))
		{
			try
			{
				Task<string> output = p.StandardOutput.ReadToEndAsync();
				Task<string> errors = p.StandardError.ReadToEndAsync();
				List<IntPtr> boxes = new List<IntPtr>();
				for (int i = 0; i < 600 && boxes.Count == 0 && !p.HasExited; i++)
				{
					Thread.Sleep(100);
					boxes = ModalWindows(d).FindAll(w => !before.Contains(w));
				}
				Assert.True(boxes.Count == 1, "no message box; the editor " + (p.HasExited ? "ended with " + p.ExitCode + ": " + errors.Result : "still runs"));
				Close(d, boxes[0]);
				Assert.True(p.WaitForExit(30000), "the editor goes on after its message box");
				Assert.Equal(1, p.ExitCode);
				Assert.Contains("MessageBox:Show (string)([STRING:", output.Result);
				Assert.Contains(":Lisenssiä ei voitu hakea. Tarkista lisenssi ja yritä uudelleen])", output.Result);
			}
			finally
			{
				if (!p.HasExited)
					p.Kill();
				XCloseDisplay(d);
			}
		}
	}

	static OracleLink Link(ErrorHandler eh)
	{
		if (Environment.GetEnvironmentVariable("TNS_ADMIN") == null)
			Environment.SetEnvironmentVariable("TNS_ADMIN", Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Exe), "..", "mariadb")));
		OracleLink ol = new OracleLink(eh);
		ol.SetUser("cyvovo");
		ol.SetPassword("cyvovo");
		ol.SetDatasource("CYVOVO");
		Assert.True(ol.Connect());
		return ol;
	}

	// The editor as SplashAndLoad joins it after a login to the test database (stubs/OracleClient/mariadb.sh).
	static MainForm Editor()
	{
		ErrorHandler eh = new ErrorHandler();
		OracleLink ol = Link(eh);
		MainForm mf = new MainForm(ol, new TopMostDisabler(null), eh);
		mf.Init();
		mf.selectDataBase = new SelectDataBase(ref ol, "cyvovo", "CYVOVO");
		mf.AfterInit();
		mf.dh.guiOp.DoAfterConnectDialog();
		mf.Show();
		return mf;
	}

	static T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

	static TreeNode Node(TreeNodeCollection nodes, string text)
	{
		foreach (TreeNode n in nodes)
			if (n.Text.StartsWith(text))
				return n;
		return null;
	}

	// DateIntervalForm: the limits and search field picked in its editors come back in Interval.
	[Fact]
	public void DateIntervalFormReturnsPickedLimits()
	{
		DateTime start = new DateTime(2020, 1, 2), end = new DateTime(2021, 3, 4);
		using (DateIntervalForm f = new DateIntervalForm(new DateInterval(start, DateTime.MinValue, false, true, "ldate")))
		{
			Assert.False(F<Control>(f, "dateEdit2").Enabled);
			Assert.Equal(1, F<DevExpress.XtraEditors.RadioGroup>(f, "radioGroupSearchField").SelectedIndex);
			F<CheckBox>(f, "checkEditLimitStart").Checked = false;
			Assert.False(F<Control>(f, "dateEdit1").Enabled);
			F<CheckBox>(f, "checkEditLimitEnd").Checked = true;
			Assert.True(F<Control>(f, "dateEdit2").Enabled);
			F<DevExpress.XtraEditors.DateEdit>(f, "dateEdit2").DateTime = end;
			F<DevExpress.XtraEditors.RadioGroup>(f, "radioGroupSearchField").SelectedIndex = 0;
			f.Show();
			F<Button>(f, "simpleButtonOk").PerformClick();
			Assert.Equal(DialogResult.OK, f.DialogResult);
			Assert.Equal(new object[] { true, false, end.Date, "TUTKPVM" }, new object[] { f.Interval.dt1Null, f.Interval.dt2Null, ((DateTime)f.Interval.dt2).Date, f.Interval.searchField });
		}
	}

	// Online, the editor enables its main tab pages; locking to the current page disables the others until released.
	[Fact]
	public void ConnectionEnablesTabPagesAndLockKeepsCurrentPage()
	{
		using (MainForm mf = Editor())
		{
			Assert.True(mf.tabDataBase.PageEnabled && mf.tabBaseInfo.PageEnabled && mf.tabProject.PageEnabled && mf.tabDrillings.PageEnabled);
			Assert.Same(mf.tabDataBase, mf.mainTabControl.SelectedTabPage);
			mf.dh.enable.LockToCurrentPage(true);
			Assert.True(mf.tabDataBase.PageEnabled);
			Assert.False(mf.tabProject.PageEnabled || mf.tabDrillings.PageEnabled);
			mf.dh.enable.LockToCurrentPage(false);
			Assert.True(mf.tabProject.PageEnabled);
			mf.dh.enable.ConnectionOnline(false);
			Assert.False(mf.tabDataBase.PageEnabled || mf.tabDrillings.PageEnabled);
		}
	}

	// A sounding picked in the tree fills the grids from its column definitions: captions, read-only key, order,
	// the end type through its code lookup; a changed depth in the measurement grid moves the sounding's end depth.
	[Fact]
	public void SelectedSoundingFillsGridsFromColumnDefinitions()
	{
		using (MainForm mf = Editor())
		{
			TreeNode p = Node(mf.mainTree.Nodes, "P1");
			mf.dh.guiOp.SelectSnrInTree(p);
			TreeNode l = Node(p.Nodes, "1");
			mf.dh.guiOp.SelectSnrInTree(l);
			mf.dh.guiOp.SelectSnrInTree(l.Nodes[0]);
			DevExpress.XtraGrid.Views.Grid.GridView gv = mf.gridViewMeasure;
			Assert.Equal(4, gv.RowCount);
			Assert.Equal("Syvyys", gv.Columns["SYVYYS"].Caption);
			Assert.True(gv.Columns["KEYID"].OptionsColumn.ReadOnly);
			Assert.Equal(6.00m, gv.GetRowCellValue(3, "SYVYYS"));
			Assert.Equal("Kivi tai lohkare", mf.cardViewSoundingRow.GetFocusedRowCellDisplayText("PAATTYMISTAPA"));
			gv.SetRowCellValue(3, gv.Columns["SYVYYS"], 7.5m);
			Assert.Equal(7.5m, Convert.ToDecimal(mf.cardViewSoundingRow.GetRowCellValue(0, "PAATTYMISSYV")));
		}
	}

	// AddProjectForm adds the typed project id to the database and makes it the editor's last project.
	[Fact]
	public void AddProjectFormAddsTypedProject()
	{
		using (MainForm mf = Editor())
		{
			DataHandler dh = mf.dh;
			try
			{
				using (AddProjectForm f = new AddProjectForm(ref dh, true))
				{
					f.Show();
					F<TextBox>(f, "textBoxAddProjectProjectId").Text = "TST_ADD";
					F<Button>(f, "buttonAddProjectAdd").PerformClick();
					Assert.Equal("TST_ADD", f.addedProject);
				}
				Assert.Equal("TST_ADD", mf.lastProject);
				Assert.Equal("TST_ADD", mf.ol.SelectSingleValue("select nimi from so_project where projtunnus = 'TST_ADD'"));
				Assert.True(dh.add.CheckIfProjectExists("TST_ADD"));
			}
			finally
			{
				mf.ol.ExecuteUpdateQuery("delete from so_project where projtunnus = 'TST_ADD'");
			}
		}
	}

	// DeleteProjectSnrsForm, opened for the selected project, deletes the locations ticked in its list once confirmed.
	[Fact]
	public void DeleteProjectSnrsFormDeletesTickedLocations()
	{
		OracleLink ol = Link(new ErrorHandler());
		Assert.True(ol.ExecuteUpdateQuery(new List<string> { "insert into SO_PROJECT (PROJTUNNUS, NIMI) values ('TST_DEL', 'x')",
			"insert into SO_LOCATION (PROJEKTI, SNR, XKOORD, YKOORD, ZKOORD) values ('TST_DEL', '1', 10, 20, 1)",
			"insert into SO_LOCATION (PROJEKTI, SNR, XKOORD, YKOORD, ZKOORD) values ('TST_DEL', '2', 30, 40, 2)" }));
		try
		{
			using (MainForm mf = Editor())
			{
				mf.lastProject = "TST_DEL";
				mf.dh.guiOp.SelectSnrInTree(Node(mf.mainTree.Nodes, "TST_DEL"));
				List<string> seen = new List<string>();
				// the user's part, on the form's own thread while the dialogs run: tick location 2, OK, then Yes and OK
				System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 };
				int ticks = 0;
				user.Tick += delegate
				{
					if (++ticks > 150)   // 30 s: something went wrong; close the dialogs rather than hang
						seen.Add("timeout");
					foreach (Form f in new List<Form>(Application.OpenForms.OfType<Form>()))
						if (f is DeleteProjectSnrsForm d && d.Visible && !seen.Contains("list"))
						{
							seen.Add("list");
							var list = F<DevExpress.XtraEditors.CheckedListBoxControl>(d, "checkedListBoxControlSnrs");
							seen.Add(((DeleteSnrPacket)list.Items[1].Value).Snr);
							list.Items[1].CheckState = CheckState.Checked;
							seen.Add(F<Label>(d, "labelSelectedCount").Text);
							d.BeginInvoke((Action)F<Button>(d, "simpleButtonOK").PerformClick);
						}
						else if (f.GetType().Name.Contains("MessageBox") && f.Visible)
							f.BeginInvoke((Action)((Button)f.Controls[0]).PerformClick);   // Yes, or OK: the box's first button
						else if (ticks > 150 && !(f is MainForm))
							f.Close();
				};
				user.Start();
				Assert.Equal(2, mf.dh.delete.DeleteProjectSnrs());
				user.Stop();
				Assert.Equal(new[] { "list", "2", "Valittu 1/2" }, seen);
			}
			Assert.Equal("1/1", ol.SelectSingleValue("select min(SNR) || '/' || count(*) from SO_LOCATION where PROJEKTI = 'TST_DEL'"));
		}
		finally
		{
			ol.ExecuteUpdateQuery(new List<string> { "delete from SO_LOCATION where PROJEKTI = 'TST_DEL'", "delete from SO_PROJECT where PROJTUNNUS = 'TST_DEL'" });
		}
	}

	// the editor's data jobs through its menus, dialogs and handlers on the test database

	// The user's part while the editor runs job: each message box is answered with its first button (Yes, OK)
	// and its text kept; each other window that shows is handed to dialog once per showing.
	static List<string> User(Action job, Action<Form> dialog = null)
	{
		List<string> boxes = new List<string>();
		HashSet<Form> seen = new HashSet<Form>();
		System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 };
		user.Tick += delegate
		{
			seen.RemoveWhere(f => !f.Visible);
			foreach (Form f in Application.OpenForms.OfType<Form>().ToList())
				if (f.Visible && !(f is MainForm) && seen.Add(f))
				{
					if (f.GetType().Name == "MessageBoxForm")
					{
						boxes.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
						f.BeginInvoke((Action)((Button)f.Controls[0]).PerformClick);
					}
					else if (dialog != null)
						f.BeginInvoke((Action)delegate
						{
							try
							{
								dialog(f);
							}
							catch (Exception e)
							{
								boxes.Add(e.ToString());
								f.Close();
							}
						});
				}
		};
		user.Start();
		try
		{
			job();
		}
		finally
		{
			user.Stop();
		}
		return boxes;
	}

	// A click on a node of the project tree: the tree's Click, then its selection.
	static TreeNode Pick(MainForm mf, TreeNode node)
	{
		typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mf.mainTree, new object[] { EventArgs.Empty });
		mf.mainTree.SelectedNode = node;
		return node;
	}

	static ToolStripItem Item(ToolStripMenuItem menu, string name)
	{
		foreach (ToolStripItem i in menu.DropDownItems)
		{
			ToolStripItem found = i.Name == name || (i.Name == "" && i.Text == name) ? i : i is ToolStripMenuItem m ? Item(m, name) : null;
			if (found != null)
				return found;
		}
		return null;
	}

	// Opens a main menu (which sets its items' state) and clicks its item named name (or, unnamed, so labelled).
	static void Menu(ToolStripMenuItem menu, string name)
	{
		menu.ShowDropDown();
		ToolStripItem item = Item(menu, name);
		menu.HideDropDown();
		for (ToolStripItem i = item; i != menu; i = i.OwnerItem)
			Assert.True(i.Enabled, i.Name + " is disabled");
		item.PerformClick();
	}

	// Deleting a project that has locations is refused in the editor's own words (its select of the project's
	// locations keys no rows on a part of their key); once Delete > locations of the project has removed them, it goes.
	[Fact]
	public void ProjectWithLocationsIsDeletedAfterItsLocations()
	{
		OracleLink ol = Link(new ErrorHandler());
		Assert.True(ol.ExecuteUpdateQuery(new List<string> { "insert into SO_PROJECT (PROJTUNNUS, NIMI) values ('TST_P6', 'x')",
			"insert into SO_LOCATION (PROJEKTI, SNR, XKOORD, YKOORD, ZKOORD) values ('TST_P6', '1', 10, 20, 1)",
			"insert into SO_LOCATION (PROJEKTI, SNR, XKOORD, YKOORD, ZKOORD) values ('TST_P6', '2', 30, 40, 2)" }));
		try
		{
			using (MainForm mf = Editor())
			{
				Pick(mf, Node(mf.mainTree.Nodes, "TST_P6"));
				User(mf.toolStripButtonEditModeToggle.PerformClick);
				List<string> boxes = User(() => Menu(mf.menuItemDelete, "menuItemDeleteProject"));
				Assert.Equal(2, boxes.Count);
				Assert.Equal("Poista kaikki sijaintinumerot ennen projektin poistamista.", boxes[1]);
				User(() => Menu(mf.menuItemDelete, "menuItemDeleteProjectSnrs"), f =>
				{
					if (f is DeleteProjectSnrsForm d)
					{
						foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem i in F<DevExpress.XtraEditors.CheckedListBoxControl>(d, "checkedListBoxControlSnrs").Items)
							i.CheckState = CheckState.Checked;
						F<Button>(d, "simpleButtonOK").PerformClick();
					}
				});
				Assert.Equal("0", ol.SelectSingleValue("select count(*) from SO_LOCATION where PROJEKTI = 'TST_P6'"));
				Pick(mf, Node(mf.mainTree.Nodes, "TST_P6"));
				Assert.Single(User(() => Menu(mf.menuItemDelete, "menuItemDeleteProject")));
				Assert.Null(Node(mf.mainTree.Nodes, "TST_P6"));
			}
			Assert.Equal("0", ol.SelectSingleValue("select count(*) from SO_PROJECT where PROJTUNNUS = 'TST_P6'"));
		}
		finally
		{
			ol.ExecuteUpdateQuery(new List<string> { "delete from SO_LOCATION where PROJEKTI = 'TST_P6'", "delete from SO_PROJECT where PROJTUNNUS = 'TST_P6'" });
		}
	}

	// Types text into field's cell of a new row of the grid and leaves the edit open, as a user who goes on to
	// save; a row typed before is ended as the Down key ends it, going to the new-item row.
	static void Type(DevExpress.XtraGrid.Views.Grid.GridView gv, string field, string text)
	{
		DataGridView t = gv.GridControl.Controls.OfType<DataGridView>().First();
		if (gv.RowCount > 0)
		{
			Assert.True(t.EndEdit());
			gv.FocusedRowHandle = DevExpress.XtraGrid.GridControl.NewItemRowHandle;
		}
		gv.AddNewRow();
		t.CurrentCell = t.Rows[gv.FocusedRowHandle].Cells[t.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == field).Index];
		Assert.True(t.BeginEdit(true));
		t.EditingControl.Text = text;
	}

	// Edit > Save (F5) asks whether to save and saves.
	static List<string> Save(MainForm mf)
	{
		return User(() => Menu(F<ToolStripMenuItem>(mf, "menuItemEdit"), "menuItemCommitChanges"));
	}

	// Add > sounding at two locations of one type and at one of them of another type: the database keys each
	// sounding and gives it its SO_ALLCOMMON row; rows typed into the measurement grid, the last edit still open,
	// are saved numbered within their sounding; deleting a sounding deletes its common row.
	[Fact]
	public void SoundingsOfTwoTypesAreAddedWithRowsAndDeleted()
	{
		OracleLink ol = Link(new ErrorHandler());
		Assert.True(ol.ExecuteUpdateQuery(new List<string> { "insert into SO_PROJECT (PROJTUNNUS, NIMI) values ('TST_S5', 'x')",
			"insert into SO_LOCATION (PROJEKTI, SNR, XKOORD, YKOORD, ZKOORD) values ('TST_S5', '1', 10, 20, 1)",
			"insert into SO_LOCATION (PROJEKTI, SNR, XKOORD, YKOORD, ZKOORD) values ('TST_S5', '2', 30, 40, 2)" }));
		try
		{
			using (MainForm mf = Editor())
			{
				User(mf.toolStripButtonEditModeToggle.PerformClick);
				TreeNode p = Pick(mf, Node(mf.mainTree.Nodes, "TST_S5"));
				foreach (string[] added in new[] { new[] { "1", "pa" }, new[] { "2", "pa" }, new[] { "2", "ne" } })
				{
					Pick(mf, Node(p.Nodes, added[0]));
					Assert.Empty(User(() => Menu(mf.menuItemAdd, added[1])));
					foreach (string depth in new[] { "1.5", "2.5" })
						Type(mf.gridViewMeasure, "SYVYYS", depth);
					Assert.Equal(new[] { "Haluatko varmasti tallentaa tekemäsi muutokset tietokantaan?" }, Save(mf));
				}
				Assert.Equal("PA,PA,NE", ol.SelectSingleValue("select group_concat(TTLAJI order by KEYID) from SO_ALLCOMMON where PROJEKTI = 'TST_S5'"));
				Assert.Equal("1:1.50 2:2.50 1:1.50 2:2.50", ol.SelectSingleValue("select group_concat(M.KEYID || ':' || M.SYVYYS order by S.SNR, M.KEYID separator ' ') "
					+ "from PA_MEASURE M join PA_SOUNDING S on S.TTKEYID = M.TTKEYID where S.PROJEKTI = 'TST_S5'"));
				Assert.Equal("2", ol.SelectSingleValue("select count(*) from NE_MEASURE M join NE_SOUNDING S on S.TTKEYID = M.TTKEYID where S.PROJEKTI = 'TST_S5'"));
				Pick(mf, Node(p.Nodes, "1").Nodes["pa"]);
				Assert.StartsWith("Haluatko varmasti poistaa valitun tutkimuksen", Assert.Single(User(() => Menu(mf.menuItemDelete, "menuItemDeleteDrilling"))));
			}
			Assert.Equal("PA:2,NE:2", ol.SelectSingleValue("select group_concat(TTLAJI || ':' || SNR order by KEYID) from SO_ALLCOMMON where PROJEKTI = 'TST_S5'"));
		}
		finally
		{
			ol.ExecuteUpdateQuery(new List<string> { "delete from SO_LOCATION where PROJEKTI = 'TST_S5'", "delete from SO_PROJECT where PROJTUNNUS = 'TST_S5'" });
		}
	}

	// Edit > base info > Persons opens the persons page (SO_PERSONNEL) for editing; a person typed in is saved.
	[Fact]
	public void PersonsPageAddsPerson()
	{
		using (MainForm mf = Editor())
		{
			try
			{
				User(mf.toolStripButtonEditModeToggle.PerformClick);
				Assert.Empty(User(() => Menu(F<ToolStripMenuItem>(mf, "menuItemEdit"), "Henkilöt")));
				Assert.Same(mf.tabPageBaseInfoPersons, mf.tabControlBaseInfo.SelectedTabPage);
				Assert.Equal("Matti Mittaaja", mf.gridViewBaseInfo.GetRowCellValue(0, "NIMI"));
				Type(mf.gridViewBaseInfo, "NIMI", "Maija Mittaaja");
				Assert.Single(Save(mf));
				Assert.Equal("2", mf.ol.SelectSingleValue("select count(*) from SO_PERSONNEL"));
				Assert.Equal("Maija Mittaaja", mf.ol.SelectSingleValue("select NIMI from SO_PERSONNEL where NIMI like 'Maija%'"));
			}
			finally
			{
				mf.ol.ExecuteUpdateQuery("delete from SO_PERSONNEL where NIMI = 'Maija Mittaaja'");
			}
		}
	}

	// Started without a login, as SplashAndLoad's ordinary start builds it, the editor shows offline; File > Connect
	// opens its login dialog, which stays after a wrong password and connects with the right one.
	[Fact]
	public void StartsOfflineAndConnectsThroughItsDialog()
	{
		Link(new ErrorHandler()).Disconnect();
		ErrorHandler.MessageBoxOutput boxOutput = new ErrorHandler.MessageBoxOutput();
		ErrorHandler.AddOutput(boxOutput);
		ErrorHandler eh = new ErrorHandler();
		OracleLink ol = new OracleLink(eh);
		using (MainForm mf = new MainForm(ol, new TopMostDisabler(null), eh))
		try
		{
			mf.Init();
			mf.selectDataBase = new SelectDataBase(ref ol, "", "");
			mf.AfterInit();
			mf.dh.guiOp.DoAfterConnectDialog();
			mf.Show();
			Assert.False(mf.ol.Connected || mf.tabDataBase.PageEnabled || mf.tabDrillings.PageEnabled);
			List<string> passwords = new List<string>();
			List<string> boxes = User(() => Menu(F<ToolStripMenuItem>(mf, "menuItemFile"), "menuItemConnect"), f =>
			{
				if (f is SelectDataBase d)
					foreach (string password in new[] { "wrong", "cyvovo" })
					{
						d.textBoxSelectDataBaseUser.Text = "cyvovo";
						d.textBoxSelectDataBasePassword.Text = password;
						d.textBoxSelectDataBaseDb.Text = "CYVOVO";
						passwords.Add(password + (d.Visible ? "" : " (closed)"));
						((Button)d.AcceptButton).PerformClick();
					}
			});
			Assert.Equal(new[] { "wrong", "cyvovo" }, passwords);
			Assert.Contains("ORA-01017", Assert.Single(boxes));
			Assert.True(mf.ol.Connected && mf.tabDataBase.PageEnabled && mf.tabDrillings.PageEnabled);
			Assert.NotNull(Node(mf.mainTree.Nodes, "P1"));
		}
		finally
		{
			ErrorHandler.RemoveOutput(boxOutput);
			mf.selectDataBase.Dispose();
		}
	}

	// A location picked in the tree shows its coordinates and metadata (the project node carries its name); being
	// edited, an invalid coordinate stops the save before its question, changed ones and metadata are saved;
	// Delete > location removes it.
	[Fact]
	public void LocationShowsChangesSavesAndIsDeleted()
	{
		OracleLink ol = Link(new ErrorHandler());
		Assert.True(ol.ExecuteUpdateQuery(new List<string> { "insert into SO_PROJECT (PROJTUNNUS, NIMI) values ('TST_L2', 'x')",
			"insert into SO_METADATA (METATUNNUS) values ('TST_META')",
			"insert into SO_LOCATION (PROJEKTI, SNR, XKOORD, YKOORD, ZKOORD) values ('TST_L2', '1', 6672000.5, 385000.25, 1.5)",
			"insert into SO_METADATA2LOCATION (METATUNNUS, PROJTUNNUS, SNR) values ('META1', 'TST_L2', '1')" }));
		try
		{
			using (MainForm mf = Editor())
			{
				User(mf.toolStripButtonEditModeToggle.PerformClick);
				Pick(mf, Node(Pick(mf, Node(mf.mainTree.Nodes, "TST_L2")).Nodes, "1"));
				Assert.Equal(6672000.5, NpConverter.DoubleInStringToDouble(mf.textBoxSnrX.Text));
				Assert.Equal("META1", mf.comboBoxSnrMetaData.Text);
				User(mf.toolBarButtonEditingToggle.PerformClick);
				mf.ActiveControl = mf.textBoxSnrX;
				mf.textBoxSnrX.Text = "x";
				Assert.Empty(Save(mf));
				mf.textBoxSnrX.Text = NpConverter.DoubleToUserString(6672001.25, 3);
				mf.comboBoxSnrMetaData.EditValue = "TST_META";
				Assert.Single(Save(mf));
				Assert.Equal("6672001.250 TST_META", ol.SelectSingleValue("select L.XKOORD || ' ' || M.METATUNNUS from SO_LOCATION L join SO_METADATA2LOCATION M "
					+ "on M.PROJTUNNUS = L.PROJEKTI and M.SNR = L.SNR where L.PROJEKTI = 'TST_L2'"));
				Assert.Single(User(() => Menu(mf.menuItemDelete, "menuItemDeleteSnr")));
				Assert.Equal("0", ol.SelectSingleValue("select count(*) from SO_LOCATION where PROJEKTI = 'TST_L2'"));
			}
		}
		finally
		{
			ol.ExecuteUpdateQuery(new List<string> { "delete from SO_LOCATION where PROJEKTI = 'TST_L2'", "delete from SO_PROJECT where PROJTUNNUS = 'TST_L2'",
				"delete from SO_METADATA where METATUNNUS = 'TST_META'" });
		}
	}

	// Web publishing and its administration
	// Tiedonsiirto > Soundings Web -julkaisu publishes the ticked projects (one without coordinates is logged as an
	// error instead); the administration window opens on that error, clears the log and removes a selected project.
	[Fact]
	public void PublishWindowPublishesAndAdminRemoves()
	{
		OracleLink ol = Link(new ErrorHandler());
		Assert.True(ol.ExecuteUpdateQuery(new List<string> { "insert into SO_PROJECT (PROJTUNNUS, NIMI, KOORDJARJ) values ('TST_PUB', 'x', 'KKJ3')",
			"insert into SO_LOCATION (PROJEKTI, SNR, XKOORD, YKOORD) values ('TST_PUB', '1', 6671500, 3385400)",
			"insert into SO_LOCATION (PROJEKTI, SNR, XKOORD, YKOORD) values ('TST_PUB', '2', 6671540, 3385460)" }));
		using (MainForm mf = Editor())
		{
			List<string> boxes = new List<string>();
			System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 };
			user.Tick += delegate
			{
				foreach (Form f in new List<Form>(Application.OpenForms.OfType<Form>()))
					if (f.GetType().Name.Contains("MessageBox") && f.Visible && !boxes.Contains(f.GetHashCode() + f.Text))
					{
						boxes.Add(f.GetHashCode() + f.Text);
						f.BeginInvoke((Action)((Button)f.Controls[0]).PerformClick);   // Yes, or OK: the box's first button
					}
			};
			user.Start();
			try
			{
				mf.menuItemDataTransferWebPublish.PerformClick();
				Form pub = Application.OpenForms.OfType<Cyvovo.Beldalio.NPSoundingsEditor.Publish.SoundingsPublisher>().Single();
				CheckedListBox list = F<CheckedListBox>(pub, "listProjects");
				Assert.Equal(new[] { "P1", "P2", "TST_PUB" }, list.Items.Cast<object>().Select(o => o.ToString()).OrderBy(s => s));
				Assert.Empty(list.CheckedItems);
				foreach (string p in new[] { "P1", "P2", "TST_PUB" })
					list.SetItemChecked(list.Items.IndexOf(p), true);
				F<Button>(pub, "buttonPublish").PerformClick();
				Assert.Equal(new[] { "P1", "TST_PUB" }, list.CheckedItems.Cast<object>().Select(o => o.ToString()).OrderBy(s => s));
				pub.Close();
				Assert.Equal("P1/TST_PUB/2", mf.ol.SelectSingleValue("select min(PROJEKTI) || '/' || max(PROJEKTI) || '/' || count(*) from SO_PUB_PROJECT"));

				mf.menuItemDataTransferWebPublishAdmin.PerformClick();
				Form admin = Application.OpenForms.OfType<Cyvovo.Beldalio.NPSoundingsEditor.Publish.SoundingsPublisherAdmin>().Single();
				Assert.Empty(boxes);
				var tabs = F<DevExpress.XtraTab.XtraTabControl>(admin, "xtraTabControl1");
				Assert.Same(F<object>(admin, "xtraTabPageErrorLog"), tabs.SelectedTabPage);
				var errors = F<DevExpress.XtraGrid.Views.Grid.GridView>(admin, "gridViewErrorLog");
				Assert.Equal(1, errors.RowCount);
				Assert.Equal(new object[] { "P2", -3m }, new[] { errors.GetRowCellValue(0, "FROM_PROJ"), errors.GetRowCellValue(0, "ERRCODE") });
				Assert.Equal("Projekteja julkaistu 2 kpl, tutkimuksia yhteensä 5 kpl.", F<Label>(admin, "labelPublishStats").Text);
				var projects = F<DevExpress.XtraGrid.Views.Grid.GridView>(admin, "gridViewProjectLocations");
				Func<string, int> row = p => Enumerable.Range(0, projects.RowCount).Single(h => (string)projects.GetRowCellValue(h, "FROM_PROJ") == p);
				Assert.Equal(new object[] { "Julkaistu", 2m, 6671500m, 3385460m, 20m },
					new[] { projects.Columns["STATUS"].ColumnEdit.GetDisplayText(projects.GetRowCellValue(row("TST_PUB"), "STATUS")),
						projects.GetRowCellValue(row("TST_PUB"), "SNR_COUNT"), projects.GetRowCellValue(row("TST_PUB"), "MIN_X"),
						projects.GetRowCellValue(row("TST_PUB"), "MAX_Y"), projects.GetRowCellValue(row("TST_PUB"), "STDDEV_X") });
				Assert.Equal("Ei julkaistu", projects.Columns["STATUS"].ColumnEdit.GetDisplayText(projects.GetRowCellValue(row("P2"), "STATUS")));

				F<Button>(admin, "btnClearLog").PerformClick();
				Assert.Equal(0, errors.RowCount);
				Assert.Equal("0", mf.ol.SelectSingleValue("select count(*) from SO_PUB_ERRORLOG"));

				tabs.SelectedTabPage = F<DevExpress.XtraTab.XtraTabPage>(admin, "xtraTabPageProjects");
				projects.SelectRow(row("TST_PUB"));
				F<Button>(admin, "btnRemoveFromPublish").PerformClick();
				Assert.Equal(2, boxes.Count);   // the two confirmations
				Assert.Equal(0m, projects.GetRowCellValue(row("TST_PUB"), "STATUS"));
				Assert.Equal("P1/P1/1", mf.ol.SelectSingleValue("select min(PROJEKTI) || '/' || max(PROJEKTI) || '/' || count(*) from SO_PUB_PROJECT"));
				admin.Close();
			}
			finally
			{
				user.Stop();
				foreach (Form f in Application.OpenForms.OfType<Form>().Where(f => f.GetType().Namespace.EndsWith("Publish")).ToList())
					f.Close();
				ol.ExecuteUpdateQuery(new List<string> { "delete from SO_PUB_PROJECT", "delete from SO_PUB_ERRORLOG", "delete from SO_LOCATION where PROJEKTI = 'TST_PUB'",
					"delete from SO_PROJECT where PROJTUNNUS = 'TST_PUB'" });
			}
		}
	}

	// the editor's search and its map

	// Alue...: a rectangle picked on the map (two clicks) and OK limit the project tree at once to the locations inside it.
	[Fact]
	public void AreaSearchOkRefreshesTreeToTheAreasLocations()
	{
		using (MainForm mf = Editor())
		{
			mf.userTreeSelectEvent = true;   // a click on the project, as mainTree_Click marks it
			mf.dh.guiOp.SelectSnrInTree(Node(mf.mainTree.Nodes, "P1"));
			Assert.Equal(3, Node(mf.mainTree.Nodes, "P1").Nodes.Count);
			AxVDrawLib5.AxVDraw map = mf.axVDProProject;
			MethodInfo toScreen = typeof(AxVDrawLib5.AxVDraw).GetMethod("ToScreen", BindingFlags.NonPublic | BindingFlags.Instance);
			PropertyInfo waiting = typeof(AxVDrawLib5.AxVDraw).GetProperty("WaitingForInput", BindingFlags.NonPublic | BindingFlags.Instance);
			MethodInfo mouseDown = typeof(AxVDrawLib5.AxVDraw).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
			// map x is YKOORD, map y XKOORD: the rectangle holds locations 1 and 2, not 3
			Queue<double[]> corners = new Queue<double[]>(new[] { new[] { 384990.0, 6671990.0 }, new[] { 385030.0, 6672015.0 } });
			List<string> seen = new List<string>();
			System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 };
			user.Tick += delegate
			{
				AreaSearch a = Application.OpenForms.OfType<AreaSearch>().FirstOrDefault(f => f.Visible);
				if (seen.Count > 100)
					a?.Close();
				else if (a != null && a.TemporarySelection.Area == null)
					a.BeginInvoke((Action)F<Button>(a, "buttonCoordinatesFromMap").PerformClick);
				else if (a != null)
					a.BeginInvoke((Action)F<Button>(a, "buttonOK").PerformClick);
				else if ((bool)waiting.GetValue(map) && corners.Count > 0)
				{
					double[] c = corners.Dequeue();
					System.Drawing.PointF p = (System.Drawing.PointF)toScreen.Invoke(map, new object[] { c[0], c[1] });
					mouseDown.Invoke(map, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(p.X), (int)Math.Round(p.Y), 0) });
				}
				seen.Add("tick");
			};
			user.Start();
			mf.buttonMainSearchSelectArea.PerformClick();
			user.Stop();
			Assert.NotNull(MainForm.SearchState.AreaSelection.Area);
			// the tree holds the projects with locations in the area, the selected project its locations there
			Assert.Equal(new[] { "P1" }, mf.mainTree.Nodes.Cast<TreeNode>().Select(n => n.Text.Split(' ')[0]).ToArray());
			Assert.Equal(new[] { "1", "2" }, mf.mainTree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text.Split(' ')[0]).ToArray());
		}
	}

	// The map toolbar's point style button: the dialog shows the map's point display and OK sets the chosen one on it.
	[Fact]
	public void PointStyleDialogSetsTheMapsPointDisplay()
	{
		using (MainForm mf = Editor())
		{
			List<string> seen = new List<string>();
			System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 };
			user.Tick += delegate
			{
				PointStyle d = Application.OpenForms.OfType<PointStyle>().FirstOrDefault(f => f.Visible);
				if (d == null || seen.Count > 0)
					return;
				List<RadioButton> radios = d.Controls.OfType<RadioButton>().ToList();
				seen.Add(radios.Single(r => r.Checked).Text);
				radios.Single(r => r.Text == "Ympyrä ja x").Checked = true;
				d.Controls.OfType<NumericUpDown>().Single().Value = 2.5m;
				d.BeginInvoke((Action)d.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick);
			};
			user.Start();
			F<ToolStripButton>(mf, "toolBarButtonSetDotType").PerformClick();
			user.Stop();
			Assert.Equal(new[] { "Risti x" }, seen);
			Assert.Equal(35, mf.axVDProProject.ActiveDocument.PtMode);
			Assert.Equal(2.5, mf.axVDProProject.ActiveDocument.PtSize);
		}
	}

	// Näytä > Projektin statistiikka lists each location of the project with its deepest end depth and that sounding's end type.
	[Fact]
	public void ProjectStatisticsListEndDepthAndEndTypePerLocation()
	{
		using (MainForm mf = Editor())
		{
			mf.dh.guiOp.SelectSnrInTree(Node(mf.mainTree.Nodes, "P1"));
			mf.menuItemViewProjectStatistics.PerformClick();
			using (ProjectStatisticsForm f = Application.OpenForms.OfType<ProjectStatisticsForm>().Single())
			{
				var rows = F<ProjectStatisticsDataSet>(f, "projectStatisticsDataSet").LocationId.Rows.Cast<ProjectStatisticsDataSet.LocationIdRow>();
				// location 1: PA to 6.00 on a stone, NO to 3.00; 2: VP to 5.00 with no end type; 3: TU to 4.00 on rock
				Assert.Equal(new[] { "6.00 Kivi tai lohkare", "5.00 MS", "4.00 Kallio" },
					rows.Select(r => r.EndDepth.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + " " + r.EndType).ToArray());
			}
		}
	}

	// sounding diagrams, grain size and water graphs
	static TreeNode Sounding(MainForm mf, string snr, string type)
	{
		TreeNode p = Node(mf.mainTree.Nodes, "P1");
		mf.dh.guiOp.SelectSnrInTree(p);
		TreeNode l = Node(p.Nodes, snr);
		mf.dh.guiOp.SelectSnrInTree(l);
		TreeNode s = l.Nodes[l.Nodes.IndexOfKey(type)];
		mf.dh.guiOp.SelectSnrInTree(s);
		return l;
	}

	// Runs a save as the user does it: its question is answered with the box's first button (Yes).
	static void Confirmed(Action save)
	{
		System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 };
		user.Tick += delegate
		{
			foreach (Form f in new List<Form>(Application.OpenForms.OfType<Form>()))
				if (f.GetType().Name.Contains("MessageBox") && f.Visible)
					f.BeginInvoke((Action)((Button)f.Controls[0]).PerformClick);
		};
		user.Start();
		try { save(); } finally { user.Stop(); }
	}

	// A VP location's water graph draws its readings against time; a reading added in the measurement grid in edit
	// mode is saved and drawn.
	[Fact]
	public void WaterGraphShowsReadingsAndSavesAnAddedOne()
	{
		OracleLink ol = Link(new ErrorHandler());
		try
		{
			using (MainForm mf = Editor())
			{
				Sounding(mf, "2", "VP");
				ZedGraph.GraphPane pane = F<GARNOTRO.Base.Drawing.UI.ZedGraphControlEx>(mf.waterGraphControl1, "zedGraphControlWaterGraph").Graph.GraphPane;
				Assert.Equal(new[] { 10.40, 10.15, 9.90 }, Enumerable.Range(0, 3).Select(i => pane.CurveList[0].Points[i].Y));
				Assert.Equal(new ZedGraph.XDate(2020, 5, 10).XLDate, pane.CurveList[0].Points[0].X);
				mf.mainTabControl.SelectedTabPage = mf.tabDrillings;
				mf.toolBarButtonEditingToggle.PerformClick();
				DevExpress.XtraGrid.Views.Grid.GridView gv = mf.gridViewMeasure;
				gv.AddNewRow();
				gv.SetRowCellValue(gv.FocusedRowHandle, gv.Columns["PVM"], new DateTime(2020, 8, 1));
				gv.SetRowCellValue(gv.FocusedRowHandle, gv.Columns["VEDENPINTA"], 9.75m);
				gv.FocusedRowHandle = 0;
				Confirmed(mf.toolBarButtonSaveToDataBase.PerformClick);
				Assert.Equal(9.75m, Convert.ToDecimal(ol.SelectSingleValue("select VEDENPINTA from VP_MEASURE where TTKEYID = 3 and PVM = DATE '2020-08-01'")));
				Assert.Equal(5.00m, Convert.ToDecimal(ol.SelectSingleValue("select PAATTYMISSYV from VP_SOUNDING where TTKEYID = 3")));
				Sounding(mf, "2", "VP");
				pane = F<GARNOTRO.Base.Drawing.UI.ZedGraphControlEx>(mf.waterGraphControl1, "zedGraphControlWaterGraph").Graph.GraphPane;
				Assert.Equal(4, pane.CurveList[0].Points.Count);
				Assert.Equal(9.75, pane.CurveList[0].Points[3].Y);
			}
		}
		finally
		{
			ol.ExecuteUpdateQuery(new List<string> { "delete from VP_MEASURE where TTKEYID = 3 and PVM = DATE '2020-08-01'", "update VP_SOUNDING set PAATTYMISSYV = 5 where TTKEYID = 3" });
		}
	}

	// A sample's grain-size curve shows in its tab; a passing percentage changed in edit mode is saved.
	[Fact]
	public void GrainSizeCurveShowsAndSavesAChangedPoint()
	{
		OracleLink ol = Link(new ErrorHandler());
		try
		{
			using (MainForm mf = Editor())
			{
				Sounding(mf, "1", "NO");
				Assert.True(mf.soundingSubTabGrainity.PageVisible);
				Assert.Same(mf.soundingSubTabGrainity, mf.soundingSubTabControl.SelectedTabPage);
				ZedGraph.GraphPane pane = F<GARNOTRO.Base.Drawing.UI.ZedGraphControlEx>(mf.editGrainity1, "zedGraphControlEditGrainity").Graph.GraphPane;
				Assert.Equal(new[] { 35.0, 70.0, 98.0 }, Enumerable.Range(0, 3).Select(i => pane.CurveList[0].Points[i].Y));
				mf.mainTabControl.SelectedTabPage = mf.tabDrillings;
				mf.toolBarButtonEditingToggle.PerformClick();
				DevExpress.XtraGrid.Views.Grid.GridView gv = F<DevExpress.XtraGrid.Views.Grid.GridView>(mf.editGrainity1, "gridViewEditGrainity");
				gv.SetRowCellValue(1, gv.Columns["LAPAISY"], 65.5m);
				Assert.Equal(65.5, pane.CurveList[0].Points[1].Y);
				Confirmed(mf.toolBarButtonSaveToDataBase.PerformClick);
				Assert.Equal(65.5m, Convert.ToDecimal(ol.SelectSingleValue("select LAPAISY from SO_GRANULARITY where ID = 2")));
			}
		}
		finally
		{
			ol.ExecuteUpdateQuery("update SO_GRANULARITY set LAPAISY = 70 where ID = 2");
		}
	}

	// The diagram window of a location with a weight sounding (PA), a pressure sounding (PM) and samples (NO) draws each
	// type's value columns against depth on their axes, the soil layers, the samples and the end symbols; the scales
	// dialog switches the vertical lines and the soil borders off.
	[Fact]
	public void DiagramWindowDrawsTypeValuesAndOptionsSwitchWhatIsDrawn()
	{
		string options = Config.NpSOptionsFile;
		byte[] saved = File.Exists(options) ? File.ReadAllBytes(options) : null;
		try
		{
			using (MainForm mf = Editor())
			{
				mf.dh.guiOp.SelectSnrInTree(Sounding(mf, "1", "PA"));
				mf.toolBarButtonDrawGeoImage.PerformClick();
				VDrawI5.vdEntities entities = mf.geoImageForm.Diagram.axVDGeoImage.ActiveDocument.Entities;
				Func<string, List<VDrawI5.vdFigure>> on = layer => entities.Cast<VDrawI5.vdFigure>().Where(f => f.LayerName == layer).ToList();
				List<string> texts = on("GEOIMAGE_TEXT").Cast<VDrawI5.vdText>().Select(t => t.TextString).ToList();
				Assert.Subset(new HashSet<string>(texts), new HashSet<string> { "Paino", "Puolikierrokset", "200", "Karkivastus", "Vaippakitka", "100", "Sa", "Hk", "NO1001  #0.063 35 %", "KI", "TI" });
				Assert.Equal(3, texts.Count(t => t == "A1"));		// the location's point id above each type's diagram
				// the half-turns: 10 ... 200 at 0.2 ... 6.0 m on a 4-unit axis to 200, 2 units a metre
				double[][] halfTurns = on("GEOIMAGE_CURVE").Cast<VDrawI5.vdPolyline>().Select(c => (double[,])c.VertexList)
					.Select(v => new[] { v[3, 0] - v[0, 0], v[0, 1] - v[3, 1] }).ToArray();
				Assert.Equal(4, halfTurns.Length);
				Assert.Contains(halfTurns, d => Math.Abs(d[0] - 3.8) < 1e-9 && Math.Abs(d[1] - 11.6) < 1e-9);
				Assert.Equal(2, on("GEOIMAGE_SOIL").Count);
				Assert.Equal(2, on("GEOIMAGE_SAMPLE").Count);
				Assert.Single(on("GEOIMAGE_SYMBOL").OfType<VDrawI5.vdCircle>());
				Assert.NotEmpty(on("GEOIMAGE_VERTLINES"));
				Assert.NotEmpty(on("GEOIMAGE_SOILBORDER"));

				System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 };
				user.Tick += delegate
				{
					foreach (GeoImageScalesForm f in Application.OpenForms.OfType<GeoImageScalesForm>().ToList())
						if (f.Visible)
						{
							foreach (CheckBox c in f.Controls.OfType<CheckBox>().Where(c => c.Text == "Pystyviivat" || c.Text == "Maalajirajat"))
								c.Checked = false;
							f.BeginInvoke((Action)f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick);
						}
				};
				user.Start();
				F<ToolStripButton>(mf.geoImageForm, "toolBarButtonGeoImageScales").PerformClick();
				user.Stop();
				entities = mf.geoImageForm.Diagram.axVDGeoImage.ActiveDocument.Entities;
				Assert.Empty(on("GEOIMAGE_VERTLINES"));
				Assert.Empty(on("GEOIMAGE_SOILBORDER"));
				Assert.Equal(4, on("GEOIMAGE_CURVE").Count);
			}
		}
		finally
		{
			if (saved != null)
				File.WriteAllBytes(options, saved);
			else
				File.Delete(options);
		}
	}

	// Infra transfer files through the import and export wizards and the command-line export.
	static readonly string Kolme = Path.Combine(Path.GetDirectoryName(typeof(CyvovoTests).Assembly.Location), "data", "cyvovo", "kolme.npinf");

	// The user's part in a wizard that open shows modally: on the form's own thread, one step a tick on the shown wizard;
	// each step tells what it saw.
	static List<string> Wizard<T>(Action open, params Func<T, string>[] steps) where T : Form
	{
		List<string> seen = new List<string>();
		int next = 0, ticks = 0;
		bool busy = false;
		System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 300 };
		user.Tick += delegate
		{
			if (busy)
				return;
			busy = true;
			T w = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
			try
			{
				if (++ticks > 200 && w != null)   // 60 s: something went wrong; close rather than hang
					w.Close();
				else if (w != null && next < steps.Length)
					seen.Add(steps[next++](w));
			}
			catch (Exception e)
			{
				seen.Add(e.ToString());
				w.Close();
			}
			busy = false;
		};
		user.Start();
		open();
		user.Stop();
		return seen;
	}

	static Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Wizard Pages(Form f) => F<Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Wizard>(f, "wizard1");

	static string Rows(System.Data.DataTable t, params string[] cols) =>
		string.Join("; ", t.Rows.Cast<System.Data.DataRow>().Select(r => string.Join(" ", cols.Select(c => r[c].ToString()))));

	// Tiedonsiirto > sisäänluku: the file of three locations goes into the project whole, the line the check drops shown with its reason.
	static List<string> Import(MainForm mf, string file, string project)
	{
		return Wizard<TransferFileReaderWizard>(() => mf.menuItemDataTransferRead2.PerformClick(),
			w =>
			{
				F<DevExpress.XtraEditors.TextEdit>(w, "teMissingWorkNumber").Text = "W0";
				w.GetType().GetMethod("Setfilename", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(w, new object[] { file, false });
				Pages(w).Next();
				string dropped = "";
				if (Pages(w).Page.Name == "wpInputFileCheckResults")   // shown only when the check dropped lines
				{
					dropped = Rows((System.Data.DataTable)F<DevExpress.XtraGrid.GridControl>(w, "gridControlDroppedLines").DataSource, "ORDER", "REASON", "LINE") + " > ";
					Pages(w).Next();
				}
				return dropped + Pages(w).Page.Name + ": " + Rows((System.Data.DataTable)F<DevExpress.XtraGrid.GridControl>(w, "gcDrillings").DataSource, "PTUNNUS", "InspectionType", "TUTKPVM", "LAHDETYO", "EndType");
			},
			w =>
			{
				Pages(w).Next();
				F<DevExpress.XtraEditors.ComboBoxEdit>(w, "cbTargetProject").SelectedItem = project;
				F<DevExpress.XtraEditors.LookUpEdit>(w, "luMetadata").EditValue = "META1";
				Pages(w).Next();
				return Pages(w).Page.Name + ": " + F<Label>(w, "labelNrDrillingsToDb").Text.Trim();
			},
			w =>
			{
				Pages(w).Next();
				return Pages(w).Page.Name + ": " + F<Label>(w, "labelDrillingCount").Text.Trim();
			},
			w =>
			{
				Pages(w).Next();
				return w.Visible ? "open" : "closed";
			});
	}

	[Fact]
	public void ImportWizardReadsWholeSoundings()
	{
		OracleLink ol = Link(new ErrorHandler());
		Assert.True(ol.ExecuteUpdateQuery("insert into SO_PROJECT (PROJTUNNUS, NIMI) values ('TST_INF', 'x')"));
		try
		{
			using (MainForm mf = Editor())
			{
				Assert.Equal(new[] {
					"19 Tuntematon rivikoodi QQ tuntematon rivi > wpTransferFileCheck: T1 pa 12.05.2021 W-21 KI; T1 no 12.05.2021 W-21 ; T2 ne 13.05.2021 W-22 KA; T3 vp 14.05.2021 W-23 ",
					"wpDbConfirm: Valmiina siirtämään 4 tutkimusta tietokantaan.",
					"wpFinish: 4 tutkimusta lisätty.",
					"closed" }, Import(mf, Kolme, "TST_INF"));
				// the editor shows the sounding as read: its rows, its end code
				TreeNode p = Node(mf.mainTree.Nodes, "TST_INF");
				mf.dh.guiOp.SelectSnrInTree(p);
				TreeNode l = p.Nodes.Cast<TreeNode>().First(n => n.Text.EndsWith("(PA, NO)"));
				mf.dh.guiOp.SelectSnrInTree(l);
				mf.dh.guiOp.SelectSnrInTree(l.Nodes[0]);
				Assert.Equal(3, mf.gridViewMeasure.RowCount);
				Assert.Equal("Kivi tai lohkare", mf.cardViewSoundingRow.GetFocusedRowCellDisplayText("PAATTYMISTAPA"));
			}
			Assert.Equal("T1 T2 T3", ol.SelectSingleValue("select group_concat(PTUNNUS order by PTUNNUS separator ' ') from SO_LOCATION where PROJEKTI = 'TST_INF'"));
			Assert.Equal("KI 2.40 W-21 2021-05-12", ol.SelectSingleValue("select S.PAATTYMISTAPA || ' ' || S.PAATTYMISSYV || ' ' || A.TYONUMERO || ' ' || to_char(A.TUTKPVM, 'YYYY-MM-DD') "
				+ "from PA_SOUNDING S, SO_ALLCOMMON A where A.KEYID = S.TTKEYID and S.PROJEKTI = 'TST_INF'"));
			Assert.Equal("0.20/0.00/10 1.00/0.50/20 2.40/1.00/60", ol.SelectSingleValue("select group_concat(M.SYVYYS || '/' || M.PAINO || '/' || M.PUOLIKIERROKSET order by M.SYVYYS separator ' ') "
				+ "from PA_MEASURE M, PA_SOUNDING S where M.TTKEYID = S.TTKEYID and S.PROJEKTI = 'TST_INF'"));
			Assert.Equal("1.TX Kairaus kivikossa|2.TX Toinen rivi", ol.SelectSingleValue("select group_concat(T.SORDER || '.' || T.KEYTXT || ' ' || T.TEXTROW order by T.SORDER separator '|') "
				+ "from SO_ALLCOMMON2 T, PA_SOUNDING S where T.KEYID = S.TTKEYID and S.PROJEKTI = 'TST_INF'"));
			Assert.Equal("1.00 1.50 Sa N1", ol.SelectSingleValue("select M.SYVYYS || ' ' || M.SYVYYS2 || ' ' || M.MAALAJI || ' ' || M.NAYTENR from NO_MEASURE M, NO_SOUNDING S "
				+ "where M.TTKEYID = S.TTKEYID and S.PROJEKTI = 'TST_INF'"));
			Assert.Equal("KA 2", ol.SelectSingleValue("select min(S.PAATTYMISTAPA) || ' ' || count(*) from NE_MEASURE M, NE_SOUNDING S where M.TTKEYID = S.TTKEYID and S.PROJEKTI = 'TST_INF'"));
			Assert.Equal("2021-05-14 9.10", ol.SelectSingleValue("select to_char(M.PVM, 'YYYY-MM-DD') || ' ' || M.VEDENPINTA from VP_MEASURE M, VP_SOUNDING S where M.TTKEYID = S.TTKEYID and S.PROJEKTI = 'TST_INF'"));
			Assert.Equal("3", ol.SelectSingleValue("select count(*) from SO_METADATA2LOCATION where PROJTUNNUS = 'TST_INF' and METATUNNUS = 'META1'"));
		}
		finally
		{
			ol.ExecuteUpdateQuery(new List<string> { "delete from SO_LOCATION where PROJEKTI = 'TST_INF'", "delete from SO_PROJECT where PROJTUNNUS = 'TST_INF'" });
		}
	}

	// With "allow adding readings", a VP the location has already takes the readings of the file's VP there.
	[Fact]
	public void ImportWizardAddsReadingsToExistingVp()
	{
		OracleLink ol = Link(new ErrorHandler());
		Assert.True(ol.ExecuteUpdateQuery("insert into SO_PROJECT (PROJTUNNUS, NIMI) values ('TST_VP', 'x')"));
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, new[] { "FO 2.1 Testi", "XY 6673020.000 386020.000 9.800 T3", "TT VP 14.06.2021 W-23", "14.06.2021 9.00 0.80", "-1" });
		try
		{
			using (MainForm mf = Editor())
			{
				Assert.Equal("closed", Import(mf, Kolme, "TST_VP").Last());
				Assert.Equal(new[] { "wpDbCheck: T3 vp Sijainnissa on ennestään sama tutkimuslaji", "wpFinish: 1 tutkimus lisätty tai päivitetty.", "closed" },
					Wizard<TransferFileReaderWizard>(() => mf.menuItemDataTransferRead2.PerformClick(),
					w =>
					{
						F<DevExpress.XtraEditors.TextEdit>(w, "teMissingWorkNumber").Text = "W0";
						w.GetType().GetMethod("Setfilename", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(w, new object[] { file, false });
						Pages(w).Next();
						Pages(w).Next();
						F<DevExpress.XtraEditors.ComboBoxEdit>(w, "cbTargetProject").SelectedItem = "TST_VP";
						F<DevExpress.XtraEditors.LookUpEdit>(w, "luMetadata").EditValue = "META1";
						Pages(w).Next();
						return Pages(w).Page.Name + ": " + Rows((System.Data.DataTable)F<DevExpress.XtraGrid.GridControl>(w, "gcDbCheck").DataSource, "PTUNNUS", "InspectionType", "CheckReason");
					},
					w =>
					{
						F<CheckBox>(w, "checkEditAllowInsertingMeasuresForVp").Checked = true;
						Pages(w).Next();
						Pages(w).Next();
						return Pages(w).Page.Name + ": " + F<Label>(w, "labelDrillingCount").Text.Trim();
					},
					w =>
					{
						Action done = AnswerFileDialog(file + ".csv");		// the log names the VP whose readings were saved
						F<DevExpress.XtraEditors.SimpleButton>(w, "simpleButtonSaveLogFile").PerformClick();
						done();
						Pages(w).Next();
						return w.Visible ? "open" : "closed";
					}));
			}
			Assert.Contains("\"T3\";\"Pohjavesiputki\";\"Siirretty\"", File.ReadAllText(file + ".csv"));
			Assert.Equal("1 2021-05-14/9.10 2021-06-14/9.00", ol.SelectSingleValue("select count(distinct S.TTKEYID) || ' ' || group_concat(to_char(M.PVM, 'YYYY-MM-DD') || '/' || M.VEDENPINTA "
				+ "order by M.PVM separator ' ') from VP_MEASURE M, VP_SOUNDING S where M.TTKEYID = S.TTKEYID and S.PROJEKTI = 'TST_VP'"));
		}
		finally
		{
			File.Delete(file);
			File.Delete(file + ".csv");
			ol.ExecuteUpdateQuery(new List<string> { "delete from SO_LOCATION where PROJEKTI = 'TST_VP'", "delete from SO_PROJECT where PROJTUNNUS = 'TST_VP'" });
		}
	}

	// Tiedonsiirto > kirjoitus for the project picked in the tree: the soundings it lists go into the file chosen.
	static List<string> Export(MainForm mf, string project, string file)
	{
		mf.lastProject = project;
		mf.dh.guiOp.SelectSnrInTree(Node(mf.mainTree.Nodes, project));
		return Wizard<TranferFileWriterWizard>(() => mf.menuItemDataTransferExport.PerformClick(),
			w =>
			{
				Pages(w).Next();
				return Pages(w).Page.Name + ": " + Rows((System.Data.DataTable)F<DevExpress.XtraGrid.GridControl>(w, "gcDrillings").DataSource, "PTUNNUS", "InspectionType", "EndType");
			},
			w =>
			{
				Pages(w).Next();
				w.GetType().GetMethod("SetFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(w, new object[] { file });
				Pages(w).Next();
				return Pages(w).Page.Name + ": " + F<Label>(w, "label1").Text;
			},
			w =>
			{
				Pages(w).Next();
				return w.Visible ? "open" : "closed";
			});
	}

	// The project imported from the file is written back by the export wizard; that file, imported into another project
	// and written again, is the same.
	[Fact]
	public void ExportWizardWritesProjectThatReimportsEqual()
	{
		OracleLink ol = Link(new ErrorHandler());
		Assert.True(ol.ExecuteUpdateQuery(new List<string> { "insert into SO_PROJECT (PROJTUNNUS, NIMI, KOORDJARJ, KORKEUSJARJ) values ('TST_EX1', 'x', 'ETRS-TM35FIN', 'N2000')",
			"insert into SO_PROJECT (PROJTUNNUS, NIMI, KOORDJARJ, KORKEUSJARJ) values ('TST_EX2', 'x', 'ETRS-TM35FIN', 'N2000')" }));
		string first = Path.GetTempFileName(), second = Path.GetTempFileName();
		try
		{
			using (MainForm mf = Editor())
			{
				Assert.Equal("closed", Import(mf, Kolme, "TST_EX1").Last());
				Assert.Equal(new[] {
					"wpCheckDrillings: T1 pa KI; T1 no ; T2 ne KA; T3 vp ",
					"wpFinish: Siirretty 4 tutkimusta tiedostoon.",
					"closed" }, Export(mf, "TST_EX1", first));
				Assert.Equal("closed", Import(mf, first, "TST_EX2").Last());
				Assert.Equal("closed", Export(mf, "TST_EX2", second).Last());
			}
			byte[] bytes = File.ReadAllBytes(first);
			Assert.Equal((byte)'F', bytes[0]);
			Assert.Equal(string.Join(Environment.NewLine, new[] {
				"FO 2.2 " + VersionInfo.AppName.Replace(" ", "_"),
				"KJ ETRS-TM35FIN N2000",
				"XY 6673000.000 386000.000 10.500 T1", "TT PA 12.05.2021 W-21", "TX Kairaus kivikossa", "TX Toinen rivi",
				"0.20 0.00 10", "1.00 0.50 20", "2.40 1.00 60", "-1 KI",
				"XY 6673000.000 386000.000 10.500 T1", "TT NO 12.05.2021 W-21", "1.00 1.50 Sa N1", "-1",
				"XY 6673010.000 386010.000 11.000 T2", "TT NE 13.05.2021 W-22", "1.00 12.50 3.10", "2.00 14.00 4.20", "-1 KA",
				"XY 6673020.000 386020.000 9.800 T3", "TT VP 14.05.2021 W-23", "14.05.2021 9.10 0.70", "-1", "" }), File.ReadAllText(first));
			Assert.Equal(File.ReadAllText(first), File.ReadAllText(second));
		}
		finally
		{
			File.Delete(first);
			File.Delete(second);
			ol.ExecuteUpdateQuery(new List<string> { "delete from SO_LOCATION where PROJEKTI in ('TST_EX1', 'TST_EX2')", "delete from SO_PROJECT where PROJTUNNUS in ('TST_EX1', 'TST_EX2')" });
		}
	}

	[DllImport("__Internal")] static extern void mono_runtime_set_main_args(int argc, string[] argv);

	// The export mode's connection to the database and its export, in the editor's window built past the licence check.
	static void StartTransferFileExport(Type t, object cli, ErrorHandler eh)
	{
		OracleLink ol = new OracleLink(eh);
		Assert.True((bool)t.GetMethod("ConnectToDatabase").Invoke(cli, new object[] { ol }));
		using (MainForm mf = new MainForm(ol, new TopMostDisabler(null), eh))
		{
			mf.Init();
			mf.selectDataBase = new SelectDataBase(ref ol, "cyvovo", "CYVOVO");
			mf.AfterInit();
			mf.dh.guiOp.DoAfterConnectDialog();
			t.GetMethod("StartTransferFileExport").Invoke(cli, new object[] { mf });
		}
	}

	// The export mode as SplashAndLoad runs it once past its licence check, with the program's arguments as given:
	// a missing parameter is reported; with all of them the soundings the search file selects are written and counted.
	[Fact]
	public void CommandLineExportWritesSearchedSoundings()
	{
		string dir = Path.Combine(Path.GetTempPath(), "cyvovo-export-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		string search = Path.Combine(dir, "p1.npsrch"), output = Path.Combine(dir, "p1.npinf"), log = Path.Combine(dir, "log.txt"), before = Path.Combine(dir, "before.npsrch");
		SearchState ss = new SearchState();
		ss.Project = "P1";
		ss.SearchSoundingTypes = new System.ComponentModel.BindingList<string> { "pa", "vp" };
		ss.SaveToFile(search);
		MainForm.SearchState.SaveToFile(before);
		string[] own = Environment.GetCommandLineArgs();
		ErrorHandler.LogFileOutput lfo = new ErrorHandler.LogFileOutput { LogFile = log };
		ErrorHandler.AddOutput(lfo);
		try
		{
			ErrorHandler eh = new ErrorHandler();
			Type t = typeof(MainForm).Assembly.GetType("Cyvovo.Beldalio.NPSoundingsEditor.CommandLineOperationHandler");
			object cli = Activator.CreateInstance(t, eh);
			Func<string, object[], object> call = (name, args) => t.GetMethod(name).Invoke(cli, args);
			string[] given = { own[0], "-export", output, "-database", "cyvovo/cyvovo@CYVOVO", "-search", search };
			mono_runtime_set_main_args(given.Length, given);
			Assert.False((bool)call("CheckRequiredCommandLineParameters", new object[0]));
			Assert.Contains("Parametri export vaatii parametrin format toimiakseen.", File.ReadAllText(log));
			given = given.Concat(new[] { "-format", "2.1" }).ToArray();
			mono_runtime_set_main_args(given.Length, given);
			Assert.True((bool)call("CheckRequiredCommandLineParameters", new object[0]));
			if (Environment.GetEnvironmentVariable("TNS_ADMIN") == null)
				Environment.SetEnvironmentVariable("TNS_ADMIN", Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Exe), "..", "mariadb")));
			StartTransferFileExport(t, cli, eh);
			Assert.Equal(MainForm.ExitStatus.Success, MainForm.exitStatus);
			Assert.Contains("Siirtotiedoston kirjoitus onnistui. Siirretty 2 tutkimusta tiedostoon.", File.ReadAllText(log));
			Assert.Equal(new[] { "FO 2.1 " + VersionInfo.AppName.Replace(" ", "_"), "KJ ETRS-TM35FIN N2000",
				"XY 6672000.000 385000.000 12.300 A1", "TT PA 04.05.2020 T-2020-1", "TX Kivi 6 m syvyydessä",
				"0.20 0.00 10", "1.00 0.50 24", "2.00 1.00 48", "6.00 1.00 200", "-1 KI",
				"XY 6672010.000 385020.000 12.100 A2", "TT VP 10.05.2020 T-2020-3",
				"10.05.2020 10.40 1.90", "01.06.2020 10.15 2.15", "01.07.2020 9.90 2.40", "-1" }, File.ReadAllLines(output));
		}
		finally
		{
			mono_runtime_set_main_args(own.Length, own);
			ErrorHandler.RemoveOutput(lfo);
			MainForm.SearchState.LoadFromFile(before, false);
			MainForm.exitStatus = MainForm.ExitStatus.Success;
			Directory.Delete(dir, true);
		}
	}

	// grain size of a new sample, text rows of two soundings
	// A sample whose LABOR has no curve yet gets one in edit mode: the rows the grid adds for the mesh sizes are
	// keyed by the database to the sample's sounding, saved, and shown again after the sounding is picked anew.
	[Fact]
	public void GrainSizeCurveOfANewSampleIsSavedAndShownAgain()
	{
		OracleLink ol = Link(new ErrorHandler());
		Assert.True(ol.ExecuteUpdateQuery("update NO_MEASURE set LABOR = 'TST_LAB2' where TTKEYID = 2 and KEYID = 6"));
		try
		{
			using (MainForm mf = Editor())
			{
				Sounding(mf, "1", "NO");
				mf.mainTabControl.SelectedTabPage = mf.tabDrillings;
				mf.toolBarButtonEditingToggle.PerformClick();
				mf.gridViewMeasure.FocusedRowHandle = 1;
				DevExpress.XtraGrid.Views.Grid.GridView gv = F<DevExpress.XtraGrid.Views.Grid.GridView>(mf.editGrainity1, "gridViewEditGrainity");
				Assert.Equal(3, gv.RowCount);
				for (int i = 0; i < 3; i++)
					gv.SetRowCellValue(i, gv.Columns["LAPAISY"], 20m + 30 * i);
				Confirmed(mf.toolBarButtonSaveToDataBase.PerformClick);
				Assert.Equal("2:20.00 2:50.00 2:80.00", ol.SelectSingleValue("select group_concat(KEYID || ':' || LAPAISY order by SEULAKOKO separator ' ') from SO_GRANULARITY where LABOR = 'TST_LAB2'"));
				Sounding(mf, "1", "NO");
				mf.gridViewMeasure.FocusedRowHandle = 1;
				ZedGraph.GraphPane pane = F<GARNOTRO.Base.Drawing.UI.ZedGraphControlEx>(mf.editGrainity1, "zedGraphControlEditGrainity").Graph.GraphPane;
				Assert.Equal(new[] { 20.0, 50.0, 80.0 }, Enumerable.Range(0, 3).Select(i => pane.CurveList[0].Points[i].Y));
			}
		}
		finally
		{
			ol.ExecuteUpdateQuery(new List<string> { "delete from SO_GRANULARITY where LABOR = 'TST_LAB2'", "update NO_MEASURE set LABOR = NULL where TTKEYID = 2 and KEYID = 6" });
		}
	}

	// A text row typed into the text-row grid of two soundings without text rows is saved for each.
	[Fact]
	public void TextRowsOfTwoSoundingsAreSaved()
	{
		OracleLink ol = Link(new ErrorHandler());
		try
		{
			using (MainForm mf = Editor())
			{
				foreach (string[] s in new[] { new[] { "1", "NO" }, new[] { "2", "VP" } })
				{
					Sounding(mf, s[0], s[1]);
					mf.mainTabControl.SelectedTabPage = mf.tabDrillings;
					mf.toolBarButtonEditingToggle.PerformClick();
					mf.soundingSubTabControl.SelectedTabPage = mf.soundingsSubTabTx;
					Type(mf.soundingTxControl1.gridViewSoundingTx, "TEXTROW", "TST_TX " + s[1]);
					Assert.Equal(new[] { "Haluatko varmasti tallentaa tekemäsi muutokset tietokantaan?" }, Save(mf));
				}
				Assert.Equal("2:TST_TX NO 3:TST_TX VP", ol.SelectSingleValue("select group_concat(KEYID || ':' || TEXTROW order by KEYID separator ' ') from SO_ALLCOMMON2 where TEXTROW like 'TST_TX%'"));
			}
		}
		finally
		{
			ol.ExecuteUpdateQuery("delete from SO_ALLCOMMON2 where TEXTROW like 'TST_TX%'");
		}
	}

	// the diagram window prints a PDF, a DXF base map shows on the map, picked points snap to locations

	// Answers the next file dialog with the path once it shows, as the user would type it and press its button, and
	// again while it stays open (the dialog may clear the name while it still fills its file list). The
	// dialog starts in the desktop folder when the folder it last showed is gone: a desktop folder is made for it
	// when there is none (and the returned action removes it again).
	internal static Action AnswerFileDialog(string path)
	{
		string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
		bool made = !Directory.Exists(desktop);
		if (made)
			Directory.CreateDirectory(desktop);
		System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
		Form dialog = null;
		t.Tick += delegate
		{
			Form f = dialog ?? Application.OpenForms.OfType<Form>().FirstOrDefault(x => x.Visible && x.Controls.OfType<Control>().Any(c => c is ComboBox && c.Visible && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown));
			if (f == null)
				return;
			if (!f.Visible)
			{
				t.Stop();
				return;
			}
			dialog = f;
			f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
			f.BeginInvoke((Action)f.Controls.OfType<Button>().First(b => b.Text.Contains("Save") || b.Text.Contains("Open")).PerformClick);
		};
		t.Start();
		return () => { if (made && Directory.Exists(desktop) && !Directory.EnumerateFileSystemEntries(desktop).Any()) Directory.Delete(desktop); };
	}

	static string Run(string exe, string args)
	{
		ProcessStartInfo psi = new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true };
		using (Process p = Process.Start(psi))
		{
			string o = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return o;
		}
	}

	// The dark pixels of the PDF's first page at 50 dpi (pdftoppm).
	static int DarkPixels(string pdf)
	{
		string png = Path.ChangeExtension(pdf, null) + "-page";
		Run("pdftoppm", "-r 50 -png -singlefile \"" + pdf + "\" \"" + png + "\"");
		int n = 0;
		using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(png + ".png"))
			for (int y = 0; y < b.Height; y++)
				for (int x = 0; x < b.Width; x++)
					if (b.GetPixel(x, y).GetBrightness() < 0.5f)
						n++;
		return n;
	}

	// The diagram window's PDF button writes the diagram of the picked location as a PDF page that shows it.
	[Fact]
	public void DiagramWindowPrintsPdf()
	{
		string dir = Path.Combine(Path.GetTempPath(), "cyvovo-pdf-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		try
		{
			using (MainForm mf = Editor())
			{
				TreeNode p = Node(mf.mainTree.Nodes, "P1");
				mf.dh.guiOp.SelectSnrInTree(p);
				mf.dh.guiOp.SelectSnrInTree(Node(p.Nodes, "1"));
				mf.toolBarButtonDrawGeoImage.PerformClick();
				Action done = AnswerFileDialog(Path.Combine(dir, "diagram.pdf"));
				F<ToolStripButton>(mf.geoImageForm, "toolStripButtonSheetPDF").PerformClick();
				done();
			}
			string pdf = Path.Combine(dir, "diagram_1.pdf");
			Assert.True(File.Exists(pdf));
			Assert.True(DarkPixels(pdf) > 100, "the page shows no diagram");
			Assert.Equal(3, Run("pdftotext", "\"" + pdf + "\" -").Split(new[] { "A1" }, StringSplitOptions.None).Length - 1);		// the location's point id on each diagram
		}
		finally
		{
			Directory.Delete(dir, true);
		}
	}

	// Työkalut > Lisää pohjakartta with a DXF file: the base map's figures show on the map as a block on the base map
	// layer, and zoom-extents frames the base map and the project's locations, not the block's insertion point 0,0.
	[Fact]
	public void DxfBaseMapShowsOnMap()
	{
		string dxf = Path.Combine(Path.GetTempPath(), "cyvovo-basemap-" + Guid.NewGuid().ToString("N") + ".dxf");
		File.WriteAllText(dxf, string.Join("\n", new[] { "0", "SECTION", "2", "ENTITIES",
			"0", "LINE", "8", "ROADS", "10", "384990", "20", "6671990", "11", "385040", "21", "6672040",
			"0", "CIRCLE", "8", "ROADS", "10", "385010", "20", "6672010", "40", "5",
			"0", "ENDSEC", "0", "EOF", "" }));
		try
		{
			using (MainForm mf = Editor())
			{
				mf.dh.guiOp.SelectSnrInTree(Node(mf.mainTree.Nodes, "P1"));
				Action done = AnswerFileDialog(dxf);
				mf.menuItemBackImage.PerformClick();
				done();
				VDrawI5.vdInsert map = mf.axVDProProject.ActiveDocument.Entities.Cast<VDrawI5.vdFigure>().OfType<VDrawI5.vdInsert>()
					.Single(f => f.LayerName == Config.Layers_BackImage);
				Assert.Equal(new[] { "VDCIRCLE", "VDLINE" }, mf.axVDProProject.ActiveDocument.Blocks.FindName(map.BlockName).Cast<VDrawI5.vdFigure>().Select(f => f.Type).OrderBy(x => x));
				F<ToolStripButton>(mf, "toolBarButtonZoomExtends").PerformClick();
				double[] v = mf.axVDProProject.ViewWindow;
				Assert.True(v[0] < 384990 && v[2] > 385040 && v[1] < 6671990 && v[3] > 6672040, string.Join(" ", v));
				Assert.True(v[2] - v[0] < 1000 && v[3] - v[1] < 1000, string.Join(" ", v));
			}
		}
		finally
		{
			File.Delete(dxf);
		}
	}

	// P1 written by the export wizard and read into another project by the import wizard keeps each sounding's
	// end depth as the editor gives it: a sample's or layer's lower end where the last row is a range.
	[Fact]
	public void ImportWizardKeepsEndDepthOfRangeSoundings()
	{
		OracleLink ol = Link(new ErrorHandler());
		Assert.True(ol.ExecuteUpdateQuery("insert into SO_PROJECT (PROJTUNNUS, NIMI, KOORDJARJ, KORKEUSJARJ) values ('TST_END', 'x', 'ETRS-TM35FIN', 'N2000')"));
		string file = Path.GetTempFileName();
		try
		{
			using (MainForm mf = Editor())
			{
				Assert.Equal("closed", Export(mf, "P1", file).Last());
				Assert.Equal("closed", Import(mf, file, "TST_END").Last());
			}
			Func<string, string> end = p => ol.SelectSingleValue("select group_concat(T || ' ' || D order by T separator ', ') from ("
				+ string.Join(" union all ", new[] { "NO", "PA", "PM", "TU" }.Select(x => "select '" + x + "' T, PAATTYMISSYV D from " + x + "_SOUNDING where PROJEKTI = '" + p + "'")) + ") X");
			Assert.Equal("NO 3.00, PA 6.00, PM 5.00, TU 4.00", end("P1"));
			Assert.Equal(end("P1"), end("TST_END"));
		}
		finally
		{
			File.Delete(file);
			ol.ExecuteUpdateQuery(new List<string> { "delete from SO_LOCATION where PROJEKTI = 'TST_END'", "delete from SO_PROJECT where PROJTUNNUS = 'TST_END'" });
		}
	}

	// the command-line export with -singlefiles writes a second PA of a point into a file of its own, and counts
	// what it wrote.
	[Fact]
	public void CommandLineSingleFilesKeepEverySounding()
	{
		OracleLink db = Link(new ErrorHandler());
		Assert.True(db.ExecuteUpdateQuery("insert into PA_SOUNDING (PROJEKTI, SNR, TUTKPVM, LAHDETYO, PAATTYMISSYV) values ('P1', '1', DATE '2020-06-02', 'T-2020-9', 1.00)"));
		string dir = Path.Combine(Path.GetTempPath(), "cyvovo-single-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		string search = Path.Combine(dir, "p1.npsrch"), log = Path.Combine(dir, "log.txt");
		SearchState ss = new SearchState();
		ss.Project = "P1";
		ss.SearchSoundingTypes = new System.ComponentModel.BindingList<string> { "pa", "no", "vp", "tu", "pm" };
		ss.SaveToFile(search);
		string[] own = Environment.GetCommandLineArgs();
		ErrorHandler.LogFileOutput lfo = new ErrorHandler.LogFileOutput { LogFile = log };
		ErrorHandler.AddOutput(lfo);
		try
		{
			ErrorHandler eh = new ErrorHandler();
			Type t = typeof(MainForm).Assembly.GetType("Cyvovo.Beldalio.NPSoundingsEditor.CommandLineOperationHandler");
			object cli = Activator.CreateInstance(t, eh);
			string[] given = { own[0], "-export", dir, "-database", "cyvovo/cyvovo@CYVOVO", "-format", "2.1", "-search", search, "-singlefiles" };
			mono_runtime_set_main_args(given.Length, given);
			StartTransferFileExport(t, cli, eh);
			Assert.Contains("Siirtotiedoston kirjoitus onnistui. Siirretty 6 tutkimusta tiedostoon.", File.ReadAllText(log));
			Assert.Equal(new[] { "A1_NO", "A1_PA", "A1_PA_2", "A1_PM", "A2_VP", "A3_TU" },
				Directory.GetFiles(dir, "*.npinf").Select(Path.GetFileNameWithoutExtension).OrderBy(x => x, StringComparer.Ordinal));
			Assert.Equal(new[] { "TT PA 04.05.2020 T-2020-1", "TT PA 02.06.2020 T-2020-9" },
				new[] { "A1_PA", "A1_PA_2" }.Select(f => File.ReadAllLines(Path.Combine(dir, f + ".npinf"))[3]));
		}
		finally
		{
			db.ExecuteUpdateQuery("delete from PA_SOUNDING where LAHDETYO = 'T-2020-9'");
			mono_runtime_set_main_args(own.Length, own);
			ErrorHandler.RemoveOutput(lfo);
			MainForm.exitStatus = MainForm.ExitStatus.Success;
			Directory.Delete(dir, true);
		}
	}

	// Add with an id that is taken keeps the dialog open with the editor's word on it; a free id then adds and closes it.
	[Fact]
	public void AddProjectFormStaysOpenOnTakenId()
	{
		using (MainForm mf = Editor())
		{
			DataHandler dh = mf.dh;
			List<string> seen = new List<string>();
			try
			{
				using (AddProjectForm f = new AddProjectForm(ref dh, true))
				{
					string[] ids = { "P1", "TST_ADD2" };
					int step = 0, ticks = 0;
					System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 };
					user.Tick += delegate
					{
						Form box = Application.OpenForms.OfType<Form>().FirstOrDefault(b => b.GetType().Name == "MessageBoxForm" && b.Visible);
						if (++ticks > 150)   // 30 s: something went wrong; close rather than hang
							(box ?? f).Close();
						else if (box != null)
						{
							seen.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
							box.BeginInvoke((Action)((Button)box.Controls[0]).PerformClick);
						}
						else if (f.Visible && step < ids.Length)
						{
							seen.Add("open");
							F<TextBox>(f, "textBoxAddProjectProjectId").Text = ids[step++];
							f.BeginInvoke((Action)F<Button>(f, "buttonAddProjectAdd").PerformClick);
						}
					};
					user.Start();
					Assert.Equal(DialogResult.OK, dh.topMostDisabler.ShowDialog(f));
					user.Stop();
					Assert.Equal(new[] { "open", "Projekti tunnuksella P1 on jo olemassa. Valise jokin muu tunnus.", "open" }, seen);
					Assert.Equal("TST_ADD2", f.addedProject);
				}
				Assert.True(dh.add.CheckIfProjectExists("TST_ADD2"));
			}
			finally
			{
				mf.ol.ExecuteUpdateQuery("delete from so_project where projtunnus = 'TST_ADD2'");
			}
		}
	}

	// Deleting every measurement row of the shown sounding sets its end depth to 0.
	[Fact]
	public void DeletingAllMeasurementRowsZeroesEndDepth()
	{
		using (MainForm mf = Editor())
		{
			TreeNode p = Node(mf.mainTree.Nodes, "P1");
			mf.dh.guiOp.SelectSnrInTree(p);
			TreeNode l = Node(p.Nodes, "1");
			mf.dh.guiOp.SelectSnrInTree(l);
			mf.dh.guiOp.SelectSnrInTree(l.Nodes[0]);
			System.Data.DataSet ds = mf.dh.currentSoundingHandler.SelectedSounding.SoundingDataSet;
			foreach (System.Data.DataRow r in ds.Tables[mf.dh.currentSoundingHandler.SelectedMeasurementTable].Rows.Cast<System.Data.DataRow>().ToList())
				r.Delete();
			Assert.Equal(0m, Convert.ToDecimal(mf.cardViewSoundingRow.GetRowCellValue(0, "PAATTYMISSYV")));
		}
	}

	// A location whose number is no number goes when it is ticked for deletion.
	[Fact]
	public void LocationWithATextNumberIsDeleted()
	{
		OracleLink ol = Link(new ErrorHandler());
		Assert.True(ol.ExecuteUpdateQuery(new List<string> { "insert into SO_PROJECT (PROJTUNNUS, NIMI) values ('TST_DLT', 'x')",
			"insert into SO_LOCATION (PROJEKTI, SNR, XKOORD, YKOORD, ZKOORD) values ('TST_DLT', 'K1', 10, 20, 1)" }));
		try
		{
			using (MainForm mf = Editor())
			{
				TreeNode p = Node(mf.mainTree.Nodes, "TST_DLT");
				mf.dh.guiOp.SelectSnrInTree(p);
				LocationTreeTagObject l = (LocationTreeTagObject)Node(p.Nodes, "K1").Tag;
				Assert.True(ol.ExecuteUpdateQuery(new DeleteSnrPacket("TST_DLT", l.LocationName, l.DataRow, mf.dh.soundingTypeSelector).DeleteCommand));
			}
			Assert.Equal("0", ol.SelectSingleValue("select count(*) from SO_LOCATION where PROJEKTI = 'TST_DLT'"));
		}
		finally
		{
			ol.ExecuteUpdateQuery(new List<string> { "delete from SO_LOCATION where PROJEKTI = 'TST_DLT'", "delete from SO_PROJECT where PROJTUNNUS = 'TST_DLT'" });
		}
	}

	// A screen resistance typed in kN/m is stored once in N/m, also when the first commit is refused by the database
	// and the user commits again.
	[Fact]
	public void ScreenResistanceIsStoredOnceAfterARefusedCommit()
	{
		OracleLink ol = Link(new ErrorHandler());
		Assert.True(ol.ExecuteUpdateQuery(new List<string> { "insert into SO_PROJECT (PROJTUNNUS, NIMI) values ('TST_PMR', 'x')",
			"insert into SO_LOCATION (PROJEKTI, SNR, XKOORD, YKOORD, ZKOORD) values ('TST_PMR', '1', 10, 20, 1)" }));
		string log = Path.GetTempFileName();
		ErrorHandler.LogFileOutput lfo = new ErrorHandler.LogFileOutput { LogFile = log };
		ErrorHandler.AddOutput(lfo);
		try
		{
			using (MainForm mf = Editor())
			{
				User(mf.toolStripButtonEditModeToggle.PerformClick);
				Pick(mf, Node(Pick(mf, Node(mf.mainTree.Nodes, "TST_PMR")).Nodes, "1"));
				Assert.Empty(User(() => Menu(mf.menuItemAdd, "pm")));
				Type(mf.gridViewMeasure, "KARKIVASTUS", "0.8");
				Assert.True(ol.ExecuteUpdateQuery("create trigger TST_PMR_REFUSE before insert on PM_MEASURE for each row begin signal sqlstate '45000'; end"));
				Assert.Equal(new[] { "Haluatko varmasti tallentaa tekemäsi muutokset tietokantaan?", "Kaikkia muutoksia ei voitu tallentaa tietokantaan." }, Save(mf));
				Assert.True(ol.ExecuteUpdateQuery("drop trigger TST_PMR_REFUSE"));
				Assert.Single(Save(mf));
			}
			Assert.Equal("800.000", ol.SelectSingleValue("select M.KARKIVASTUS from PM_MEASURE M join PM_SOUNDING S on S.TTKEYID = M.TTKEYID where S.PROJEKTI = 'TST_PMR'"));
		}
		finally
		{
			ErrorHandler.RemoveOutput(lfo);
			File.Delete(log);
			ol.ExecuteUpdateQuery(new List<string> { "drop trigger if exists TST_PMR_REFUSE", "delete from SO_LOCATION where PROJEKTI = 'TST_PMR'", "delete from SO_PROJECT where PROJTUNNUS = 'TST_PMR'" });
		}
	}

	// Going back from the soundings' list to pick an Infra version that carries them all puts back those that the
	// version picked before leaves out; the file gets them all.
	[Fact]
	public void ExportWizardTakesBackSoundingsOfTheVersionPickedAgain()
	{
		string file = Path.GetTempFileName();
		try
		{
			using (MainForm mf = Editor())
			{
				mf.lastProject = "P1";
				mf.dh.guiOp.SelectSnrInTree(Node(mf.mainTree.Nodes, "P1"));
				Func<TranferFileWriterWizard, int, string> pick = (w, version) =>
				{
					F<DevExpress.XtraEditors.ComboBoxEdit>(w, "comboBoxEditInfraVersion").SelectedIndex = version;
					Pages(w).Next();
					return Pages(w).Page.Name + ": " + Rows((System.Data.DataTable)F<DevExpress.XtraGrid.GridControl>(w, "gcDrillings").DataSource, "InspectionType", "Selected");
				};
				List<string> seen = null;
				User(() => seen = Wizard<TranferFileWriterWizard>(() => mf.menuItemDataTransferExport.PerformClick(),
					w => pick(w, 0),
					w =>
					{
						Pages(w).Back();
						return pick(w, 3);
					},
					w =>
					{
						Pages(w).Next();
						w.GetType().GetMethod("SetFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(w, new object[] { file });
						Pages(w).Next();
						return Pages(w).Page.Name + ": " + F<Label>(w, "label1").Text;
					},
					w =>
					{
						Pages(w).Next();
						return w.Visible ? "open" : "closed";
					}));
				Assert.Equal(new[] {
					"wpCheckDrillings: pa True; no True; pm False; vp False; tu False",
					"wpCheckDrillings: pa True; no True; pm True; vp True; tu True",
					"wpFinish: Siirretty 5 tutkimusta tiedostoon.",
					"closed" }, seen);
			}
			Assert.Equal(5, File.ReadAllLines(file).Count(l => l.StartsWith("TT ")));
		}
		finally
		{
			File.Delete(file);
		}
	}

	// A transfer kept as the data set's XML (.npx) goes into the project as it is.
	[Fact]
	public void ImportWizardReadsTransferKeptAsXml()
	{
		OracleLink ol = Link(new ErrorHandler());
		Assert.True(ol.ExecuteUpdateQuery("insert into SO_PROJECT (PROJTUNNUS, NIMI) values ('TST_NPX', 'x')"));
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".npx");
		try
		{
			using (MainForm mf = Editor())
			{
				new TransferFileReader("FO 2.1 Testi\nXY 6673020.000 386020.000 9.800 T3\nTT VP 14.06.2021 W-23\n14.06.2021 9.00 0.80\n-1\n", DateTime.MinValue, "W0",
					Config.Transfer_ShowDuplicateErrorMode, mf.dh.soundingTypeSelector, "").ReadEverything().WriteXml(file, System.Data.XmlWriteMode.WriteSchema);
				Assert.Equal(new[] {
					"wpTransferFileCheck: T3 vp 14.06.2021 W-23 ",
					"wpDbConfirm: Valmiina siirtämään 1 tutkimusta tietokantaan.",
					"wpFinish: 1 tutkimus lisätty.",
					"closed" }, Import(mf, file, "TST_NPX"));
			}
			Assert.Equal("2021-06-14/9.00", ol.SelectSingleValue("select to_char(M.PVM, 'YYYY-MM-DD') || '/' || M.VEDENPINTA from VP_MEASURE M, VP_SOUNDING S "
				+ "where M.TTKEYID = S.TTKEYID and S.PROJEKTI = 'TST_NPX'"));
		}
		finally
		{
			File.Delete(file);
			ol.ExecuteUpdateQuery(new List<string> { "delete from SO_LOCATION where PROJEKTI = 'TST_NPX'", "delete from SO_PROJECT where PROJTUNNUS = 'TST_NPX'" });
		}
	}

	// A metadata search with no sounding type ticked lists the projects whose locations have that metadata.
	[Fact]
	public void MetadataSearchWithNoSoundingTypeListsProjects()
	{
		using (MainForm mf = Editor())
		{
			MainForm.SearchState.SearchSoundingTypes = new System.ComponentModel.BindingList<string>();
			MainForm.SearchState.Meta = "META1";
			Assert.Empty(User(mf.dh.load.RefreshTree));
			Assert.Equal(new[] { "P1" }, mf.mainTree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
		}
	}
}
