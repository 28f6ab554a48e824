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
			ol.ExecuteUpdateQuery("delete from SO_PROJECT where PROJTUNNUS = 'TST_DEL'");
		}
	}

	// issue 17: the diagram window prints a PDF, a DXF base map shows on the map, picked points snap to locations

	// Answers the next file dialog with the path once it shows, as the user would type it and press its button. The
	// dialog starts in the desktop folder when the folder it last showed is gone: a desktop folder is made for it
	// when there is none (and the returned action removes it again).
	static Action AnswerFileDialog(string path)
	{
		string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
		bool made = !Directory.Exists(desktop);
		if (made)
			Directory.CreateDirectory(desktop);
		System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
		t.Tick += delegate
		{
			Form f = Application.OpenForms.OfType<Form>().FirstOrDefault(x => x.Visible && x.Controls.OfType<Control>().Any(c => c is ComboBox && c.Visible && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown));
			if (f == null)
				return;
			t.Stop();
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
}
