/*
 * Hosts the editor's main window and its program entry point. Main attaches to the parent console,
 * then either runs the splash-and-load form or brings an instance already running in the same
 * session to the front. The form reacts to clicks, keys and selections in the project tree and in
 * the embedded VectorDraw view, and passes the real work to the shared DataHandler (dh) and its
 * helpers. Tree selection is gated by flags: the input handlers set shouldSelectTree, BeforeSelect
 * cancels any change made without it, and AfterSelect dispatches on tree level and then clears it.
 * Map clicks grip a drawn point and select the matching tree node.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Resources;

using DevExpress.XtraEditors;
using DevExpress.XtraTab;

using VDrawI5;

using Cyvovo.Beldalio.NPSoundings.Common;
using GARNOTRO.Base.Drawing;
using GARNOTRO.Base.Drawing.UI;
using DevExpress.XtraGrid.Views.Base;
using Cyvovo.Beldalio.NPTranslator;
using GARNOTRO.Base.Drawing.VectorDrawSpecific;


namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Show command passed to ShowWindowAsync when another running instance is brought back; 1
        /// is the Win32 ShowWindow value that restores a window to its normal size and position.
        /// </summary>
        private const int WS_SHOWNORMAL = 1;

        /// <summary>
        /// Win32 imports: console attachment for command-line use, window activation for the
        /// single-instance check, and a device-capabilities query.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern bool AttachConsole(int dwProcessId);
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hdc, DeviceCaps nIndex);

        // These fields are very global...
        public OracleLink ol;
        /// <summary>
        /// Database operations object; it is not assigned anywhere in this form.
        /// </summary>
        public DataBaseOperations dbOps;
        /// <summary>
        /// Central handler that the event handlers here delegate to; it holds the load, select,
        /// enable, search, getData and guiOp helpers and the tree handler.
        /// </summary>
        public DataHandler dh;
        /// <summary>
        /// Project context passed together with a point's mapped value when a map click selects the
        /// matching node in the tree.
        /// </summary>
        public string lastProject;
        public string lastSnr;
        public string lastMetaData;
        public VectorCadCommands vCadCmd;
        public VectorDrawInterface vDraw;
        public RenderSettings renderSettings;
        public SplashAndLoad splashAndLoadForm;
        public SelectDataBase selectDataBase;
        public AddSnr addSnr;
        public AddProjectForm addProject;
        public AreaSearch areaSearch;
        public GeoImageForm geoImageForm;
        public SelectLanguageForm selectLanguageForm;
        public MeasureDistanceForm measureDistanceForm;
        /// <summary>
        /// While true, TreeSelectEvent ignores input and BeforeSelect cancels every selection
        /// change.
        /// </summary>
        public bool threadLocked = false;
        /// <summary>
        /// Set to true when keyboard or mouse input on the tree arms a selection, and reset to
        /// false when AfterSelect finishes.
        /// </summary>
        public bool userTreeSelectEvent = false;
        public object synchronizeTreeSelectInProcess = "locking variable";
        /// <summary>
        /// Gate for tree selection: BeforeSelect cancels any change while it is false, and
        /// AfterSelect does its work only while it is true, then clears it.
        /// </summary>
        public bool shouldSelectTree = false;
        public bool shouldSelectMainTab = false;
        public bool shouldSelectDrillingTab = false;
        /// <summary>
        /// While editing is on, tree input does not arm a selection, BeforeSelect cancels any
        /// change and map clicks do not grip points.
        /// </summary>
        public bool editingActive = false;
        public bool dummyDrillingJustCreated = false;
        public bool dummyProjectJustCreated = false;
        public bool initialized = false;
        public ErrorHandler eh;

        /// <summary>
        /// Main data set, loaded on demand by dh.load.LoadMainDs the first time a tree selection or
        /// the drilling-type dialog needs it while it is still null.
        /// </summary>
        public DataSet mainDs;

        public NpTranslator translator;
        public MenuPersistenceObject addMenuPersistenceObject;
        public MenuPersistenceObject deleteMenuPersistenceObject;
        public InputValidatorDevExpress validator;
        private string shortcutSoundingTypeToAdd;
        /// <summary>
        /// Node that was selected just before the latest allowed selection change, stored by
        /// BeforeSelect.
        /// </summary>
        public TreeNode lastSelectedNode;
        /// <summary>
        /// Shared search criteria; passed by ref to the drilling-type dialog, so that dialog may
        /// replace the instance.
        /// </summary>
        public static SearchState SearchState;
        /// <summary>
        /// Command-line arguments, kept by Main so other code can read them after startup.
        /// </summary>
        public static string[] args;
        public bool updateTreeOnSearchPropertyChanged = true;
        public TopMostDisabler topMostDisabler;
        private MWA.Progress.ProgressWindow progress;
        /// <summary>
        /// Open/save dialog filter in "description|pattern" form, limited to *.npsrch search-state
        /// files.
        /// </summary>
        private string fileFilter = "Hakurajaustiedostot (*.npsrch)|*.npsrch";

        /// <summary>
        /// Designer-managed container for components that need disposing with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.TreeView mainTree;
        public DevExpress.XtraEditors.TextEdit textBoxProjectDate;
        public DevExpress.XtraEditors.TextEdit textBoxProjectHeightSystem;
        public DevExpress.XtraEditors.TextEdit textBoxProjectDescription;
        public DevExpress.XtraEditors.TextEdit textBoxProjectName;
        public DevExpress.XtraEditors.TextEdit textBoxProjectId;
        public System.Windows.Forms.Label labelProjectDate;
        public System.Windows.Forms.Label labelProjectHeightSystem;
        public System.Windows.Forms.Label labelProjectCoodinateSystem;
        public System.Windows.Forms.Label labelProjectDescription;
        public System.Windows.Forms.Label labelProjectName;
        public System.Windows.Forms.Label labelProjectId;
        public DevExpress.XtraTab.XtraTabPage tabProject;
        public DevExpress.XtraTab.XtraTabPage tabDrillings;
        public DevExpress.XtraTab.XtraTabControl mainTabControl;
        public System.Windows.Forms.TextBox textBoxMainSearchReferenceWork;
        public System.Windows.Forms.Label labelMainSearchReferenceWork;
        public System.Windows.Forms.TextBox textBoxMainSearchLocationId;
        public System.Windows.Forms.TextBox textBoxMainSearchSnr;
        public System.Windows.Forms.ToolStrip toolBarProjectVDraw;
        private System.Windows.Forms.ToolStripButton toolBarButtonZoomIn;
        private System.Windows.Forms.ToolStripButton toolBarButtonZoomOut;
        private System.Windows.Forms.ToolStripButton toolBarButtonOptions;
        private System.Windows.Forms.ToolStripButton toolBarButtonZoomPan;
        private System.Windows.Forms.ToolStripButton toolBarButtonZoomAll;
        private System.Windows.Forms.ToolStripButton toolBarButtonZoomWindow;
        private System.Windows.Forms.ToolStripButton toolBarButtonZoomExtends;
        private System.Windows.Forms.ToolStripMenuItem menuItemFile;
        private System.Windows.Forms.ToolStripMenuItem menuItemExit;
        public System.Windows.Forms.ToolStripMenuItem menuItemConnect;
        private System.Windows.Forms.Label labelSnrZ;
        private System.Windows.Forms.Label labelSnrDate;
        private System.Windows.Forms.Label labelSnrY;
        private System.Windows.Forms.Label labelSnrX;
        private System.Windows.Forms.Label labelSnrSnr;
        public DevExpress.XtraEditors.TextEdit textBoxSnrSnr;
        public DevExpress.XtraEditors.TextEdit textBoxSnrDate;
        public DevExpress.XtraEditors.TextEdit textBoxSnrZ;
        public DevExpress.XtraEditors.TextEdit textBoxSnrY;
        public DevExpress.XtraEditors.TextEdit textBoxSnrX;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private System.Windows.Forms.ToolStripButton toolBarButtonSetDotType;
        private System.Windows.Forms.ToolStripMenuItem menuItemEdit;
        public System.Windows.Forms.ToolStripMenuItem menuItemView;
        private System.Windows.Forms.ToolStripMenuItem menuItemHelp;
        public System.Windows.Forms.Label labelMainSearchLocationId;
        public System.Windows.Forms.Label labelMainSearchSnr;
        public System.Windows.Forms.ToolStrip toolBarMain1;
        public System.Windows.Forms.ToolStripButton toolBarButtonEditingToggle;
        public System.Windows.Forms.ContextMenuStrip contextMenuGridRow;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeleteRow;
        public System.Windows.Forms.ToolStripButton toolBarButtonSaveToDataBase;
        public System.Windows.Forms.ImageList imageListMain1;
        public System.Windows.Forms.ToolStripButton toolBarButtonDiscardChanges;
        public System.Windows.Forms.ToolStripMenuItem menuItemAddProject;
        public System.Windows.Forms.ToolStripMenuItem menuItemAddSnr;
        public System.Windows.Forms.ToolStripMenuItem menuItemAddDrilling;
        public System.Windows.Forms.ToolStripMenuItem menuItemCommitChanges;
        public System.Windows.Forms.ToolStripMenuItem menuItemDiscardChanges;
        public System.Windows.Forms.ToolStripMenuItem menuItemDeleteProject;
        public System.Windows.Forms.ToolStripMenuItem menuItemDeleteSnr;
        public System.Windows.Forms.ToolStripMenuItem menuItemDeleteDrilling;
        private System.Windows.Forms.Label labelSnrMetaData;
        public DevExpress.XtraEditors.LookUpEdit comboBoxSnrMetaData;
        public System.Windows.Forms.ToolStripMenuItem menuItemRefreshTree;
        public DevExpress.XtraTab.XtraTabPage tabBaseInfo;
        public DevExpress.XtraTab.XtraTabPage tabDataBase;
        public DevExpress.XtraGrid.Views.Grid.GridView gridViewDataBase;
        private System.Windows.Forms.GroupBox groupBoxMainSearches;
        public System.Windows.Forms.ToolStripMenuItem menuItemBackImage;
        private System.Windows.Forms.Label labelDataBaseStatus;
        private System.Windows.Forms.Label labelDataBaseCurrent;
        private System.Windows.Forms.Label labelDataBaseUser;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label labelEditableDataBaseUpdated;
        public System.Windows.Forms.Label labelEditableDataBaseUser;
        public System.Windows.Forms.Label labelEditableDataBaseName;
        public System.Windows.Forms.ToolStripMenuItem menuItemTools;
        public System.Windows.Forms.ToolStripMenuItem menuItemEditProject;
        public System.Windows.Forms.ToolStripMenuItem menuItemEditSnr;
        public System.Windows.Forms.ToolStripMenuItem menuItemEditSelectedDrilling;
        public System.Windows.Forms.ToolStripMenuItem menuItemBackImageClear;
        public System.Windows.Forms.ToolStripMenuItem menuItemConnectionClose;
        public System.Windows.Forms.ToolStripMenuItem menuItemBackImageSaveAsDefault;
        public System.Windows.Forms.ToolStripMenuItem menuItemBackImageDeleteDefault;
        public System.Windows.Forms.ToolStripMenuItem menuItemEditing;
        public System.Windows.Forms.ToolStripMenuItem menuItemDataBaseRefresh;
        public System.Windows.Forms.ToolStripMenuItem menuItemViewClearSearches;
        public System.Windows.Forms.ToolStripMenuItem menuItemViewProjectStatistics;
        private System.Windows.Forms.ToolStripMenuItem menuItemHelpHelp;
        private System.Windows.Forms.ToolStripMenuItem menuItemHelpAbout;
        private System.Windows.Forms.ToolStripMenuItem menuItemEditCopy;
        private System.Windows.Forms.ToolStripMenuItem menuItemToolsOptions;
        public System.Windows.Forms.ToolStripMenuItem menuItemViewClearAreaSearch;
        public System.Windows.Forms.ToolStripMenuItem menuItemDataTransfer;
        public DevExpress.XtraEditors.SimpleButton buttonSelectDrillingTypes;
        public DevExpress.XtraEditors.SimpleButton buttonMainSearchSelectArea;
        public DevExpress.XtraEditors.SimpleButton buttonClearSearches;
        public DevExpress.XtraEditors.SimpleButton buttonSnrCoordinatesFromMap;
        public AxVDrawLib5.AxVDraw axVDProProject;
        public System.Windows.Forms.ToolStripMenuItem menuItemBackImageDeleteProject;
        public System.Windows.Forms.ToolStripMenuItem menuItemDelete;
        public System.Windows.Forms.ToolStripMenuItem menuItemAdd;
        public System.Windows.Forms.ToolStripMenuItem menuItemDeleteMenuRow;
        public System.Windows.Forms.ToolStripMenuItem menuItemBackImageSaveAsProject;
        public System.Windows.Forms.Label labelMainSearchProject;
        public System.Windows.Forms.TextBox textBoxMainSearchProject;
        public System.Windows.Forms.ToolStripMenuItem menuItemToolsCheckProjectTable;
        public System.Windows.Forms.ToolStripMenuItem menuItemEditBaseInfo;
        public System.Windows.Forms.ContextMenuStrip contextMenuProjectTree;
        public System.Windows.Forms.ToolStripButton toolBarButtonDrawGeoImage;
        public System.Windows.Forms.ToolStripButton toolBarButtonDrawGeoImageAtCad;
        public System.Windows.Forms.ToolStripMenuItem menuItemSelectLanguage;
        private System.Windows.Forms.MenuStrip mainMenu1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorFile1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorFile2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorFile3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorEdit4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorEdit5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorDelete6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorTools7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorTools8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorTools9;
        public System.Windows.Forms.ToolStripMenuItem menuItemDeleteProjectSnrs;
        public DevExpress.XtraEditors.SimpleButton buttonDataBaseUpdate;
        public System.Windows.Forms.Label labelEditableDataBaseVersion;
        private System.Windows.Forms.Label labelDataBaseVersion;
        public System.Windows.Forms.ToolStripButton toolStripButtonEditModeToggle;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEditMode;
        public DevExpress.XtraEditors.ComboBoxEdit comboBoxProjectCoordinateSystem;
        private System.Windows.Forms.GroupBox groupBoxProject;
        public System.Windows.Forms.GroupBox groupBoxSnr;
        public System.Windows.Forms.Label labelStatistics;
        private System.Windows.Forms.ToolStripButton toolStripButtonOsnap;
        public DevExpress.XtraGrid.GridControl gridControlMeasure;
        public DevExpress.XtraGrid.Views.Grid.GridView gridViewMeasure;
        public System.Windows.Forms.SplitContainer splitContainerSoundingHorizontal;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        public DevExpress.XtraGrid.GridControl gridControlDataBase;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView5;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView6;
        public DevExpress.XtraTab.XtraTabControl tabControlBaseInfo;
        public DevExpress.XtraTab.XtraTabPage tabPageBaseInfoMetaData;
        public DevExpress.XtraTab.XtraTabPage tabPageBaseInfoPersons;
        public DevExpress.XtraTab.XtraTabPage tabPageBaseInfoSoilTypes;
        public DevExpress.XtraTab.XtraTabPage tabPageBaseInfoInterpretationSoilTypes;
        public DevExpress.XtraTab.XtraTabPage tabPageBaseInfoInterpretationLitofasies;
        public DevExpress.XtraTab.XtraTabPage tabPageBaseInfoInterpretationWaterConductivity;
        public DevExpress.XtraTab.XtraTabPage tabPageBaseInfoInterpretationParameter;
        public DevExpress.XtraTab.XtraTabPage tabPageBaseInfoCoordinateSystems;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView12;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView13;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView14;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView15;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView16;
        public System.Windows.Forms.ToolStripMenuItem menuItemDataTransferExport;
        public System.Windows.Forms.ToolStripMenuItem menuItemDataTransferRead2;
        private System.Windows.Forms.SplitContainer splitContainerSoundingVertical;
        public System.Windows.Forms.Label labelDrillingLastUpdated;
        public System.Windows.Forms.Label labelDrillingsBreadcrumb;
        public DevExpress.XtraGrid.GridControl gridControlSoundingRow;
        public DevExpress.XtraGrid.Views.Card.CardView cardViewSoundingRow;
        public DevExpress.XtraGrid.GridControl gridControlSoundingCommon;
        public DevExpress.XtraGrid.Views.Card.CardView cardViewSoundingCommon;
        public SoundingDiagramViewer soundingDiagramViewer1;
        private System.Windows.Forms.Timer timerFixDiagramViewer;
        public DevExpress.XtraTab.XtraTabPage soundingSubTabDiagram;
        public DevExpress.XtraTab.XtraTabPage soundingSubTabGrainity;
        public EditGrainity editGrainity1;
        public DevExpress.XtraTab.XtraTabControl soundingSubTabControl;
        public WaterGraphControl waterGraphControl1;
        public DevExpress.XtraTab.XtraTabPage soundingSubTabWaterGraph;
        public DevExpress.XtraTab.XtraTabPage soundingsSubTabTx;
        public SoundingTxControl soundingTxControl1;
        public System.Windows.Forms.SplitContainer splitContainerMain;
        public DevExpress.XtraGrid.GridControl gridControlSoundingCommon2;
        public DevExpress.XtraGrid.Views.Card.CardView cardViewSoundingCommon2;
        public DevExpress.XtraGrid.GridControl gridControlBaseInfo;
        public DevExpress.XtraGrid.Views.Grid.GridView gridViewBaseInfo;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView10;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView20;
        public System.Windows.Forms.ToolStripMenuItem menuItemDataTransferWebPublish;
        public System.Windows.Forms.ToolStripMenuItem menuItemDataTransferWebPublishAdmin;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorDataTransfer;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItemHelpSeparator;
        public System.Windows.Forms.ToolStripButton toolStripButtonMeasureDistance;
        public System.Windows.Forms.Panel panelProjectVDHolder;
        public System.Windows.Forms.ToolStripMenuItem menuItemMeasureDistance;
        private System.Windows.Forms.BindingSource SearchStateBindingSource;
        public System.Windows.Forms.TextBox textBoxSearchMeta;
        private System.Windows.Forms.Label labelSearchMeta;
        private System.Windows.Forms.SplitContainer sidebarsplit;
        private System.Windows.Forms.GroupBox groupBox1;
        public DevExpress.XtraEditors.SimpleButton simpleButtonDate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        public System.Windows.Forms.ToolStripMenuItem menuItemSearchFileSave;
        public System.Windows.Forms.ToolStripMenuItem menuItemSearchFileLoad;

        [STAThread]
        static int Main(string[] _args)
        {
            // -1 is ATTACH_PARENT_PROCESS, so console output goes to the console the program was
            // started from, if there is one.
            AttachConsole(-1);
            args = _args;


            try
            {
                // Every startup path, including the hand-off to an existing instance, runs inside
                // this DebugHelper scope.
                using (new DebugHelper())
                {
                    // A non-null result means an instance of this executable is already running in
                    // the same session, so this process only activates it and ends.
                    Process instance = RunningInstance();
                    if (instance == null)
                    {
                        Application.EnableVisualStyles();
                        Application.DoEvents();
                        // SplashAndLoad becomes the application's main form; the message loop runs
                        // until that form closes.
                        Application.Run(new SplashAndLoad());
                    }
                    else
                    {
                        HandleRunningInstance(instance);
                    }
                }
            }
            catch (Exception ex)
            {
                //don't reshow license exceptions, as they have privately been shown in the Load-method
                if (ex.Message != "LicenseMissing" && ex.Message != "VersionExpired" && ex.Message != "LicenseDllMissing")
                    FlexibleMessageBoxNS.FlexibleMessageBox.Show("The following error caused the program to close unexpectedly:\n" + ex.ToString());
            }
            // The process exit code is the static exitStatus value converted to int; it is
            // returned even after an exception has been shown.
            return (int)exitStatus;
        }

        /// <summary>
        /// Stores the database link, top-most handler and error handler before building the
        /// controls, so they are set when InitializeComponent and the RSS setup run.
        /// </summary>
        public MainForm(OracleLink ol, TopMostDisabler topMostDisabler, ErrorHandler eh)
        {
            this.ol = ol;
            this.topMostDisabler = topMostDisabler; 
            this.eh = eh;
            using (DebugHelper debugHelper = new DebugHelper())
            {
                InitializeComponent();
                debugHelper.Here();
                InitializeRssFeeds();
            }
        }

        /// <summary>
        /// Adds two RSS-backed help menus right after the existing help item and starts fetching
        /// both feeds. Each menu keeps a local document folder under Config.UserNpSoEdir ("Docs"
        /// and "Docs\Infra"), and the first feed address includes InternalDatabase.ProgramVersion,
        /// so each program version reads its own help feed.
        /// </summary>
        private void InitializeRssFeeds()
        {
            var helpMenuItem = new ToolStripMenuItem("Soundings Editor ohjeet");
            var rssMenu = new RssFeedViewToolStripMenu(
                "http://docs.example/SoundingsEditor/" + InternalDatabase.ProgramVersion +
                "/feed.xml", helpMenuItem, Path.Combine(Config.UserNpSoEdir, "Docs"));
            // With ++sepIx on each insert, the two new items go at positions index+1 and index+2,
            // right after menuItemHelpHelp. For example, if it sits at index 3, they go to 4 and
            // 5. If it is missing, IndexOf returns -1 and they go to 0 and 1.
            int sepIx = menuItemHelp.DropDownItems.IndexOf(menuItemHelpHelp);
            rssMenu.UseFeedChannelTitleForMenuRoot = true;
            rssMenu.UseFeedChannelTitleInsideMenuForTopHeader = false;
            menuItemHelp.DropDownItems.Insert(++sepIx, helpMenuItem);
            // The fetch starts only after the menu item is placed in the Help menu.
            rssMenu.Controller.Fetch();
            // Create guidance RSS feed for infra format
            var guidanceMenuItem = new ToolStripMenuItem("Infra-pohjatutkimusformaatti");
            var guidanceMenu = new RssFeedViewToolStripMenu(
                "http://docs.example/SoundingsEditor/infra/" + "feed.xml", guidanceMenuItem, Path.Combine(Config.UserNpSoEdir, @"Docs\Infra"));
            guidanceMenu.UseFeedChannelTitleForMenuRoot = true;
            guidanceMenu.UseFeedChannelTitleInsideMenuForTopHeader = false;
            menuItemHelp.DropDownItems.Insert(++sepIx, guidanceMenuItem);
            guidanceMenu.Controller.Fetch();
        }
        /// <summary>
        /// Reports design mode by checking whether the current process is named "devenv", the
        /// Visual Studio host, and not by asking the component's site. It hides the inherited
        /// Form.DesignMode for code that uses the MainForm type.
        /// </summary>
        public bool DesignMode
        {
            get
            {
                return (Process.GetCurrentProcess().ProcessName == "devenv");
            }
        }

        /// <summary>
        /// Returns another process of this same executable in the current user session, or null if
        /// there is none. In command-line mode it always returns null, so batch runs never hand
        /// over to an open window.
        /// </summary>
        public static Process RunningInstance()
        {
            if (CommandLineOperationHandler.IsCommandLineModeEnabled())
                return null;

            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);
            foreach (Process process in processes)
            {
                // A match must be a different process, in the same session, with the same
                // executable path compared without regard to case. The first such process in the
                // list is returned.
                if (process.Id != current.Id &&
                    process.SessionId == current.SessionId &&
                    process.MainModule.FileName.ToLower() == current.MainModule.FileName.ToLower())
                {
                    return process;
                }
            }
            return null; // No running instances found
        }

        /// <summary>
        /// Restores the other instance's main window and then brings it to the foreground.
        /// ShowWindowAsync posts the request and does not wait for that window's thread.
        /// </summary>
        public static void HandleRunningInstance(Process instance)
        {
            ShowWindowAsync(instance.MainWindowHandle, WS_SHOWNORMAL);
            SetForegroundWindow(instance.MainWindowHandle);
        }

        /// <summary>
        /// Runs only for selection changes that tree input armed through shouldSelectTree. It
        /// checks the database connection, loads mainDs if needed, highlights the new node and then
        /// picks the select routine by tree depth: level 1 is a project, level 2 is an SNR row with
        /// its clicked sounding, level 3 is a sounding. It clears both selection flags at the end
        /// of the try block, so an exception in a select routine leaves them set, while the finally
        /// block always restores the cursor.
        /// </summary>
        public void mainTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!shouldSelectTree)
                return;

            if (!ol.Connected)
            {
                // Without a connection, the error is shown and dh.enable switches the UI to
                // offline state. The flags stay set for a later attempt.
                eh.Show("B0000");       // Not connected to a database
                dh.enable.ConnectionOnline(false);
                return;
            }
            if (mainDs == null) dh.load.LoadMainDs();


            if (mainTree.SelectedNode != null)
                Output.HilightNode(mainTree.SelectedNode);

            // Both tab flags are reset before dispatch, so only the select routine that runs now
            // can ask for a tab switch.
            shouldSelectMainTab = false;
            shouldSelectDrillingTab = false;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (mainTree.SelectedNode == null)
                {
                    dh.select.MainTreeUnselected();
                }
                if (dh.TreeLevelIs(1))
                {
                    dh.select.MainTreeProjectSelected();
                }
                else if (dh.TreeLevelIs(2))
                {
                    dh.select.MainTreeSnrSelected(dh.getData.GetClickedSoundingOfSnrTreeRow());
                }
                else if (dh.TreeLevelIs(3))
                {
                    dh.select.MainTreeSoundingSelected();
                }
                userTreeSelectEvent = false;
                shouldSelectTree = false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Sets the selection from code and then disarms the gate. Because BeforeSelect cancels
        /// changes while shouldSelectTree is false, the new node takes effect only if the flag was
        /// already true at the time of the call.
        /// </summary>
        public void SetSelectedNode(TreeNode tn)
        {
            mainTree.SelectedNode = tn;
            shouldSelectTree = false;
        }
        /// <summary>
        /// Opens the drilling-type filter dialog with the shared SearchState. After it closes, the
        /// form clears the point layer in the drawing, rebuilds the tree and reselects the last
        /// project node, so the map and the tree show the new filter. It does nothing while
        /// disconnected.
        /// </summary>
        private void buttonSelectDrillingTypes_Click(object sender, EventArgs e)
        {
            if (!ol.Connected) return;
            if (mainDs == null) dh.load.LoadMainDs();
            SelectDrillingTypesForm frm = new SelectDrillingTypesForm();
            frm.LoadSoundingTypes(dh.soundingTypeSelector, ref SearchState);
            dh.topMostDisabler.ShowDialog(frm);
            Output.ClearVDrawLayer(vDraw, Config.Layers_Point);
            dh.mainTreeHandler.InitTree();
            dh.guiOp.SelectLastProjectNodeIfExists();
        }
        private void menuItemConnect_Click(object sender, EventArgs e)
        {
            dh.guiOp.ConnectDialog();
        }

        #region | EditMode -related

        /// <summary>
        /// Selection name (vd I5)
        /// </summary>
        public string SelectionName
        {
            // Name of the grip selection set: the active layout's name with "_GRIPS" added, e.g.
            // layout "Model" gives "Model_GRIPS".
            get { return ((VDrawI5.vdDocument)axVDProProject.ActiveDocument).ActiveLayOut.Name.ToString() + "_GRIPS"; }
        }

        /// <summary>
        /// Gets selecdtion...
        /// </summary>
        public vdSelection GripSelSet
        {
            get
            {
                return vCadCmd.GripSelSet;
            }
        }

        /// <summary>
        /// Clear grip point -set, does not erase any path point, but clears other row
        /// </summary>
        public void ClearGripSet()
        {
            // Invalidating before and after the reset repaints both the old highlighted state and
            // the cleared one. Unlike EraseGripSet, the figures stay in the drawing and only leave
            // the selection set.
            GripSelSet.Invalidate();
            GripSelSet.ShowGrips(false);
            GripSelSet.HighLight = VdConstHighLight.VdHightLightShowNormal;
            GripSelSet.RemoveAll();
            GripSelSet.Invalidate();
            GripSelSet.Update();
        }

        /// <summary>
        /// Erases all points from the selection set
        /// </summary>
        public void EraseGripSet()
        {
            // Each figure is erased from the drawing before RemoveAll empties the set; doing
            // RemoveAll first would leave the loop nothing to erase.
            GripSelSet.Invalidate();
            GripSelSet.ShowGrips(false);
            GripSelSet.HighLight = VdConstHighLight.VdHightLightShowNormal;
            foreach (vdFigure el in GripSelSet)
            {
                el.Invalidate();
                el.Erase();
            }
            GripSelSet.RemoveAll();
        }

        /// <summary>
        /// Adds grip selection to the entity
        /// </summary>
        public void AddGripPoint(vdFigure ent)
        {
            // Only entities whose handle is a key in Output.handleSnrDict, the drawn points, can
            // be gripped. The previous grip set is cleared first, so at most one point is gripped
            // at a time.
            if (Output.handleSnrDict.ContainsKey(ent.Handle))
            {
                ClearGripSet();
                GripSelSet.AddItem(ent);
                ent.Invalidate();
                ent.HighLight = VdConstHighLight.VdHightLightDot;
                ent.ShowGrips = true;
                ent.DrawGrips();
            }
        }

        /// <summary>
        /// Mouse has been pressed 
        /// </summary>
        private void axVDProProject_MouseDownEvent(object sender, AxVDrawLib5._DVdrawEvents_MouseDownEvent e)
        {
            // Map clicks are ignored while points are being picked from the map for a search, or
            // while editing is on.
            if (dh.search.SelectingPointsFromMap || editingActive) return;
            vdDocument doc = axVDProProject.ActiveDocument;
            vdCommand cmd = (vdCommand)axVDProProject.CommandAction;
            // A count of open loops above zero means a drawing command is still in progress, so
            // the click belongs to that command.
            if ((cmd.OpenLoops > 0) || doc == null) return;
            if (doc.ActiveLayOut.SpaceMode != ESpaceMode.VdPaperSpace)
            {
                // Only button value 1 is handled in model space; other buttons and paper-space
                // layouts do nothing.
                if (e.button == 1)
                {
                    vdFigure ent = doc.GetEntityFromPOINT(axVDProProject.CursorPos);
                    if (ent != null)
                    {
                        AddGripPoint(ent);
                        // Calls the selection event
                        if (Output.handleSnrDict.ContainsKey(ent.Handle))
                        {
                            // The value stored for the clicked handle is passed with lastProject
                            // to select the matching node in the tree, so a map click and a tree
                            // click lead to the same selection.
                            string proExt = Output.handleSnrDict[ent.Handle];
                            dh.guiOp.SelectSnrInTree(lastProject, proExt);
                        }
                    }
                }
            }
        }

        #endregion | EditMode -related

        private void axVDProProject_KeyDownEvent(object sender, AxVDrawLib5._DVdrawEvents_KeyDownEvent e)
        {
            Keys keyCode = (Keys)e.keyCode;

            // Key state value 2 with the 1 key returns before any shortcut is checked.
            if (e.shift == 2 && keyCode == Keys.D1)
                return;

            switch (keyCode)
            {
                // Save-as needs key state 6, a different modifier mix than undo and redo, which
                // need state 2.
                case Keys.S: if (e.shift == 6) vCadCmd.SaveDrawingAs(); break;
                // Escape cancels the running drawing command and also drops the current grip, with
                // no modifier check.
                case Keys.Escape: ((vdCommand)axVDProProject.CommandAction).Cancel(); ClearGripSet(); break;
                case Keys.Z: if (e.shift == 2) ((vdCommand)axVDProProject.CommandAction).Undo(""); break;
                case Keys.Y: if (e.shift == 2) ((vdCommand)axVDProProject.CommandAction).Redo(); break;
            }
        }

        /// <summary>
        /// Approves a tree selection change only if the tree is not locked, input has armed the
        /// change through shouldSelectTree, and editing is off; otherwise it cancels. An allowed
        /// change stores the outgoing node in lastSelectedNode and removes its highlight, and
        /// AfterSelect then highlights the new node.
        /// </summary>
        public void mainTree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (threadLocked)
            {
                e.Cancel = true;
                return;
            }

            if (!shouldSelectTree)
            {
                e.Cancel = true;
                return;
            }
            
            if (editingActive)
            {
                e.Cancel = true;
                return;
            }

            if (mainTree != null && mainTree.SelectedNode != null)
            {
                lastSelectedNode = mainTree.SelectedNode;
                Output.UnHilightNode(mainTree.SelectedNode);
            }
        }

        private void mainTree_Click(object sender, EventArgs e)
        {
            TreeSelectEvent();
        }


        private void mainTree_DoubleClick(object sender, EventArgs e)
        {
            TreeSelectEvent();
        }

        private void mainTree_KeyDown(object sender, KeyEventArgs e)
        {
            // Insert and the Apps key open the tree context menu at the selected node's
            // bottom-right corner, or with null arguments if no node is selected. The third menu
            // entry gets keyboard focus if the menu has more than two items.
            if (e.KeyCode == Keys.Insert || e.KeyCode == Keys.Apps)
            {
                MouseEventArgs mouseEventArgs = null;
                if (mainTree.SelectedNode != null)
                {
                    mouseEventArgs = new MouseEventArgs(MouseButtons.Right, 1, mainTree.SelectedNode.Bounds.Right, mainTree.SelectedNode.Bounds.Bottom, 0);
                }
                ShowContextMenuStripProjectTree(mouseEventArgs);
                if (contextMenuProjectTree.Items.Count > 2)
                {
                    contextMenuProjectTree.Items[2].Select();
                }
            }
            else
            {
                // Any other key arms selection, so arrow-key moves in the tree pass BeforeSelect.
                TreeSelectEvent();
            }
        }

        private void mainTree_KeyPress(object sender, KeyPressEventArgs e)
        {
            TreeSelectEvent();
        }

        /// <summary>
        /// Shared by click, double-click and key handlers. It arms the next selection change by
        /// setting shouldSelectTree and marks it as user-driven. It has no effect while the tree is
        /// locked, while editing is on, or when a selection is already armed.
        /// </summary>
        private void TreeSelectEvent()
        {
            if (threadLocked)
                return;

            if (shouldSelectTree == false && !editingActive)
            {
                userTreeSelectEvent = true;
                shouldSelectTree = true;
            }
        }

        private void menuItemExit_Click(object sender, EventArgs e)
        {
            // Will raise the closing event.
            Close();
        }
    }
}
