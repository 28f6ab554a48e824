/*
 * Wraps an ActiveX VectorDraw control with drawing commands: saving, opening and creating
 * drawings, zooming and panning, print preview, and dispatching toolbar clicks by button tag. The
 * constructor hooks the coordinate-change event, freezes draw events, sets the clip image size and
 * gives the control to an Options instance, which later supplies the status-bar precision. Open
 * and New both go through AskSaveDrawingChanges first, and its dialog can call back into
 * SaveDrawingAs. Successful saves and opens are added to the recent-files list only when one was
 * supplied.
 */
using System;
using System.Windows.Forms;
using AxVDrawLib5;
using VDrawI5;
using VectorDraw.Professional.vdObjects;
using vdPropertyGrid;
using GARNOTRO.Base.Drawing.UI;
using System.Globalization;

namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    public partial class VectorCadCommands
    {
        private AxVDraw axVDPro;
        private Options drawingOptions;

        /// <summary>
        /// Null when the one-argument constructor is used, so every use checks it first.
        /// </summary>
        private MruFiles mru;

        public VectorCadCommands(AxVDraw axVDPro) :
            this(axVDPro, null)
        {}

        public VectorCadCommands(AxVDraw axVDPro, MruFiles mru)
        {
            this.axVDPro = axVDPro;
            this.mru = mru;

            // The handler reads drawingOptions, which is only assigned further down in this
            // constructor.
            axVDPro.ChangeCoord += axVDPro_ChangeCoord;

            axVDPro.FreezeDrawEvents(1);
            axVDPro.FreezeDrawEntityEvents = true;

            axVDPro.WriteUserValue("ClipImageWidth", "1024");
            axVDPro.WriteUserValue("ClipImageHeight", "1024");

            drawingOptions = new Options();
            drawingOptions.VDPro = axVDPro; // so we can dynamically change linetype scale, text style, etc.
        }

        public string SelectionName
        {
            get
            {
                return axVDPro.ActiveDocument.ActiveLayOut.Name.ToString() + "_GRIPS"; // or else layout 2 could mess with layout 1, etc.
            }
        }

        public vdSelection GripSelSet
        {
            get
            {
                // Finds the selection for the active layout by name and creates it on first use,
                // so repeated calls return the same set for that layout.
                vdSelection sel = axVDPro.ActiveDocument.Selections.FindName(SelectionName);
                if (sel == null)
                    return axVDPro.ActiveDocument.Selections.Add(SelectionName);
                else
                    return sel;
            }
        }
        
        public void SaveDrawing()
        {
            // A document with no file name goes through Save As instead; SaveDrawingAs records the
            // recent file itself, so this method returns right after.
            if (axVDPro.ActiveDocument.FileName == "")
            {
                SaveDrawingAs();
                return;
            }

            // On failure only a message is shown and the recent-files list is left unchanged.
            if (!axVDPro.ActiveDocument.Save())
            {
                MessageBox.Show("Saving failed.");
                return;
            }

            if (mru != null)
                mru.AddRecentFile(axVDPro.ActiveDocument.FileName);
        }

        public bool SaveDrawingAs()
        {
            // A document with no file name is given a default one before SaveAs is called.
            if (axVDPro.ActiveDocument.FileName == "")
                axVDPro.ActiveDocument.FileName = "Document1.vdf";
            // The result is returned both to direct callers and to form_SaveAsClicked, which turns
            // a false result into a cancelled dialog.
            bool retVal = axVDPro.ActiveDocument.SaveAs("", VdConstFileVer.DefaultVersion);

            if (retVal && mru != null)
                mru.AddRecentFile(axVDPro.ActiveDocument.FileName);

            return retVal;
        }

        public void ZoomExtends()
        {
            // The first Zoom argument selects the mode; extents, previous and all pass zero for
            // the other two.
            axVDPro.CommandAction.Zoom("E", (object)0, (object)0);
        }

        public void ZoomWindow()
        {
            axVDPro.CommandAction.Zoom("W", "USER", "USER");
        }

        public void ZoomPrevious()
        {
            axVDPro.CommandAction.Zoom("P", (object)0, (object)0);
        }
        
        public void ZoomAll()
        {
            axVDPro.CommandAction.Zoom("A", (object)0, (object)0);
        }

        public void ZoomIn()
        {
            // Scale factor 1.25 enlarges and 0.75 reduces, so zoom in followed by zoom out leaves
            // 1.25 × 0.75 = 0.9375 of the starting scale, not the original view.
            axVDPro.CommandAction.Zoom("S", 1.25, (object)0);
        }

        public void ZoomOut()
        {
            axVDPro.CommandAction.Zoom("S", 0.75, (object)0);
        }

        public void ZoomPan()
        {
            axVDPro.CommandAction.Pan();
        }

        public void ToolBarZoom_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Buttons without a string tag are ignored; the tags are all different, so at most one
            // branch below runs.
            string tag = e.Button.Tag as string;
            if (tag == null) return;

            if( tag == "toolBarZoomWindow" )
                ZoomWindow();

            if (tag == "toolBarZoomExtends")
                ZoomExtends();

            if (tag == "toolBarZoomAll")
                ZoomAll();

            if (tag == "toolBarZoomIn")
                ZoomIn();

            if (tag == "toolBarZoomOut")
                ZoomOut();

            if (tag == "toolBarZoomPan")
                ZoomPan();

            if (tag == "toolBarZoomPrevious")
                ZoomPrevious();
        }

        public void ToolBarMain_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            string tag = e.Button.Tag as string;
            if (tag == null) return;

            if (tag == "toolBarMainSave")
                SaveDrawing();

            if (tag == "toolBarMainNew")
            {
                NewDrawing();
                // Reloads the options configuration after the new-drawing step.
                DrawingOptions.LoadConfig();
            }

            if (tag == "toolBarMainOpen")
                OpenDrawing(null);

            if (tag == "toolBarMainCopy")
                EditCopy("USER");

            if (tag == "toolBarMainHelp")
                MessageBox.Show("Help not implemented.");

            if (tag == "toolBarMainPrint")
                PrintPreview();
        }

       

        void axVDPro_ChangeCoord(object sender, _DVdrawEvents_ChangeCoordEvent e)
        {
            //show x,y,z in status bar as they move the mouse around the drawing
            int precision = drawingOptions.P.StatusBarCoordPrecision;

            // The current culture's format is cloned before being changed, because the shared
            // culture object's NumberFormat can be read-only.
            CultureInfo culture = CultureInfo.CurrentCulture;
            NumberFormatInfo numberFormatInfo = (NumberFormatInfo)culture.NumberFormat.Clone();
            // Only the decimal separator is forced, so 12.3456 at precision 2 shows as "12.35"
            // even in a culture that writes "12,35", keeping the commas between x, y and z
            // unambiguous.
            numberFormatInfo.NumberDecimalSeparator = ".";

            // Assigning newString replaces the text the control shows for the current coordinate.
            e.newString = string.Format(numberFormatInfo,
                                          "{0}, {1}, {2}",
                                          Math.Round(e.x, precision),
                                          Math.Round(e.y, precision),
                                          Math.Round(e.z, precision));
        }

        public bool AskSaveDrawingChanges()
        {
            // An unmodified document returns true at once without showing any dialog.
            if (axVDPro.ActiveDocument.IsModified())
            {
                FormSaveExit form = new FormSaveExit("GeoCalc - Save Drawing?",
                                                     "Do you want to save changes to the drawing?");

                form.SaveAsClicked += new FormSaveExit.SaveAsClickedHandler(form_SaveAsClicked);
                form.MarkCalculationAsSaved += new FormSaveExit.MarkCalculationAsSavedHandler(form_MarkCalculationAsSaved);

                // Both handlers above run while this dialog is open; only Cancel makes callers
                // abort, any other result lets them continue.
                DialogResult res = form.ShowDialog();
                form.Dispose();
                if (res == DialogResult.Cancel) return false;
            }

            return true;
        }

        void form_MarkCalculationAsSaved()
        {
            // Clears the modified flag so the document is no longer reported as changed.
            axVDPro.ActiveDocument.SetModifiedFlag(false);
        }

        void form_SaveAsClicked(ref bool cancelled)
        {
            // Tells the dialog the save did not happen when Save As fails or is declined.
            cancelled = !SaveDrawingAs();
        }

        public void ShowDrawingOptions(Form owner)
        {
            drawingOptions.ShowDialog(owner);
        }

        public void OpenDrawing(string filename)
        {
            if (!AskSaveDrawingChanges())
                return;

            short backupKind = 0; //no backup
            if (axVDPro.ActiveDocument.Open(filename, 0, backupKind))
            {
                // Printer settings are reset only when the open succeeds; a failed open leaves the
                // previous document's settings alone.
                InitializePrinterSettings();

                if (mru != null)
                    mru.AddRecentFile(axVDPro.ActiveDocument.FileName);
            }
        }

        private void InitializePrinterSettings()
        {

            //initialize these cached settings in vdPrint class
            VectorDraw.Professional.vdObjects.vdPrint print = axVDPro.ActiveDocument.Printer.WrapperObject as VectorDraw.Professional.vdObjects.vdPrint;

            // Runs after every successful open and every new drawing so the cached preview
            // settings match the document now loaded.
            print.InitializePreviewFormProperties(true, true, false, false);
        }

       
        // returns True if the new drawing was initiated
        public bool NewDrawing()
        {
            if (!AskSaveDrawingChanges())
                return false;

           
            // The new document is created, then the document's GarbageCollector is run, then the
            // printer settings are reset, in that order.
            axVDPro.ActiveDocument.New();
            axVDPro.ActiveDocument.GarbageCollector();
            InitializePrinterSettings();
            return true;
        }


        public void PrintPreview()
        {
            axVDPro.ActiveDocument.Printer.Preview();
        }


        internal Options DrawingOptions
        {
            get { return drawingOptions; }
        }


        public string CadDrawingOptionsFilePath
        {
            get { return drawingOptions.OptionsFile; }
            set
            {
                // Setting the path reloads the configuration from the new file immediately.
                drawingOptions.OptionsFile = value;
                drawingOptions.LoadConfig();
            }
        }

        public void SetCadDrawingDefaultsRegistryKey(string path, string key)
        {
            // Only stores the registry location; nothing is reloaded here.
            drawingOptions.DefaultsRegistryPath = path;
            drawingOptions.DefaultsRegistryKey = key;
        }
    }
}
