/*
 * Hosts a sounding diagram viewer in a floating window, with a toolbar for zooming, drawing
 * options, scales, opacity, sheet display, printing and PDF export. Most zoom and option buttons
 * pass the viewer's command, control and drawing objects to the main form's shared handling
 * object. When the user closes the window it is hidden instead of disposed, so the same instance
 * and diagram are reused, and each time it becomes visible the diagram is initialized again. PDF
 * export keeps a base file name and a counter between calls, so only the first export asks for a
 * path.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Generics;
using VectorDraw.Geometry;
using VectorDraw.Professional.ActionCollection;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Render;
using VectorDraw.Serialize;
using Cyvovo.Beldalio.NPSoundings.Common;
using VectorDraw.Professional.vdObjects;
using System.Drawing.Printing;
using System.IO;
using AcadCommunication;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class GeoImageForm : XtraForm
	{
		private System.ComponentModel.IContainer components = null;	

		private DevExpress.XtraEditors.PanelControl panelControlGeoImage;
		public System.Windows.Forms.ToolStrip toolBarProjectVDraw;
		private System.Windows.Forms.ToolStripButton toolBarButtonZoomAll;
		private System.Windows.Forms.ToolStripButton toolBarButtonZoomExtends;
		private System.Windows.Forms.ToolStripButton toolBarButtonZoomWindow;
		private System.Windows.Forms.ToolStripButton toolBarButtonZoomIn;
		private System.Windows.Forms.ToolStripButton toolBarButtonZoomOut;
		private System.Windows.Forms.ToolStripButton toolBarButtonZoomPan;
		private System.Windows.Forms.ToolStripButton toolBarButtonOptions;
		public System.Windows.Forms.ImageList imageListGeoImage;
		private System.Windows.Forms.ToolStripButton toolBarButtonGeoImageScales;
		private System.Windows.Forms.ToolStripButton toolStripButtonOpacity;
		private System.Windows.Forms.TrackBar trackBarOpacity;
		public SoundingDiagramViewer Diagram;
		private System.Windows.Forms.ToolStripButton toolStripButtonSheetShow;
        private System.Windows.Forms.ToolStripButton toolStripButtonSheetPrint;
        private System.Windows.Forms.ToolStripButton toolStripButtonSheetPDF;
		
		/// <summary>
		/// Owning main form, which supplies dh (handling, soundingTypeSelector, guiOp,
		/// topMostDisabler) and the toolbar buttons that mirror this window's visibility; the
		/// constructor dereferences it, so it cannot be null.
		/// </summary>
		MainForm mForm;

		//----------------------------------------------------

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows-lomakkeen suunnittelijan luoma koodi
		/// <summary>
		/// Suunnittelijan tarvitsema metodi - älä poista tai muuta sen sisällön koodin
		/// manuaalisella editorilla.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeoImageForm));
            this.panelControlGeoImage = new DevExpress.XtraEditors.PanelControl();
            this.Diagram = new Cyvovo.Beldalio.NPSoundingsEditor.SoundingDiagramViewer();
            this.toolBarProjectVDraw = new System.Windows.Forms.ToolStrip();
            this.imageListGeoImage = new System.Windows.Forms.ImageList(this.components);
            this.toolBarButtonZoomAll = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonZoomExtends = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonZoomWindow = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonZoomPan = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonOptions = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonGeoImageScales = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOpacity = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSheetShow = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSheetPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSheetPDF = new System.Windows.Forms.ToolStripButton();
            this.trackBarOpacity = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlGeoImage)).BeginInit();
            this.panelControlGeoImage.SuspendLayout();
            this.toolBarProjectVDraw.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarOpacity)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControlGeoImage
            // 
            this.panelControlGeoImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControlGeoImage.Controls.Add(this.Diagram);
            this.panelControlGeoImage.Controls.Add(this.toolBarProjectVDraw);
            this.panelControlGeoImage.Controls.Add(this.trackBarOpacity);
            this.panelControlGeoImage.Location = new System.Drawing.Point(5, 3);
            this.panelControlGeoImage.Name = "panelControlGeoImage";
            this.panelControlGeoImage.Size = new System.Drawing.Size(448, 680);
            this.panelControlGeoImage.TabIndex = 0;
            // 
            // Diagram
            // 
            this.Diagram.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Diagram.Location = new System.Drawing.Point(2, 30);
            this.Diagram.Name = "Diagram";
            this.Diagram.Size = new System.Drawing.Size(444, 650);
            this.Diagram.TabIndex = 3;
            // 
            // toolBarProjectVDraw
            // 
            this.toolBarProjectVDraw.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBarProjectVDraw.ImageList = this.imageListGeoImage;
            this.toolBarProjectVDraw.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarButtonZoomAll,
            this.toolBarButtonZoomExtends,
            this.toolBarButtonZoomWindow,
            this.toolBarButtonZoomIn,
            this.toolBarButtonZoomOut,
            this.toolBarButtonZoomPan,
            this.toolBarButtonOptions,
            this.toolBarButtonGeoImageScales,
            this.toolStripButtonOpacity,
            this.toolStripButtonSheetShow,
            this.toolStripButtonSheetPrint,
            this.toolStripButtonSheetPDF});
            this.toolBarProjectVDraw.Location = new System.Drawing.Point(4, 4);
            this.toolBarProjectVDraw.Name = "toolBarProjectVDraw";
            this.toolBarProjectVDraw.Size = new System.Drawing.Size(440, 25);
            this.toolBarProjectVDraw.TabIndex = 0;
            // 
            // imageListGeoImage
            // 
            this.imageListGeoImage.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListGeoImage.ImageStream")));
            this.imageListGeoImage.TransparentColor = System.Drawing.Color.Silver;
            this.imageListGeoImage.Images.SetKeyName(0, "editMode.bmp");
            this.imageListGeoImage.Images.SetKeyName(1, "saveToDataBase.bmp");
            this.imageListGeoImage.Images.SetKeyName(2, "discardChanges.bmp");
            this.imageListGeoImage.Images.SetKeyName(3, "zoomAll.bmp");
            this.imageListGeoImage.Images.SetKeyName(4, "zoomExtends.bmp");
            this.imageListGeoImage.Images.SetKeyName(5, "");
            this.imageListGeoImage.Images.SetKeyName(6, "zoomOut.bmp");
            this.imageListGeoImage.Images.SetKeyName(7, "zoomPan.bmp");
            this.imageListGeoImage.Images.SetKeyName(8, "");
            this.imageListGeoImage.Images.SetKeyName(9, "zoomWindow.bmp");
            this.imageListGeoImage.Images.SetKeyName(10, "drawingOptions.bmp");
            this.imageListGeoImage.Images.SetKeyName(11, "dotType.bmp");
            this.imageListGeoImage.Images.SetKeyName(12, "geoImage.bmp");
            // 
            // toolBarButtonZoomAll
            // 
            this.toolBarButtonZoomAll.Image = global::Cyvovo.Beldalio.NPSoundingsEditor.Properties.Resources.zoomAll;
            this.toolBarButtonZoomAll.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonZoomAll.Name = "toolBarButtonZoomAll";
            this.toolBarButtonZoomAll.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonZoomAll.Tag = "toolBarButtonZoomAll";
            this.toolBarButtonZoomAll.ToolTipText = "Kohdista kaikkiin";
            this.toolBarButtonZoomAll.Click += new System.EventHandler(this.toolBarButton_Click);
            // 
            // toolBarButtonZoomExtends
            // 
            this.toolBarButtonZoomExtends.Image = global::Cyvovo.Beldalio.NPSoundingsEditor.Properties.Resources.zoomExtends;
            this.toolBarButtonZoomExtends.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonZoomExtends.Name = "toolBarButtonZoomExtends";
            this.toolBarButtonZoomExtends.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonZoomExtends.Tag = "toolBarButtonZoomExtends";
            this.toolBarButtonZoomExtends.ToolTipText = "Kohdista ulkoreunoihin";
            this.toolBarButtonZoomExtends.Click += new System.EventHandler(this.toolBarButton_Click);
            // 
            // toolBarButtonZoomWindow
            // 
            this.toolBarButtonZoomWindow.Image = global::Cyvovo.Beldalio.NPSoundingsEditor.Properties.Resources.zoomWindow;
            this.toolBarButtonZoomWindow.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonZoomWindow.Name = "toolBarButtonZoomWindow";
            this.toolBarButtonZoomWindow.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonZoomWindow.Tag = "toolBarButtonZoomWindow";
            this.toolBarButtonZoomWindow.ToolTipText = "Kohdista alueeseen";
            this.toolBarButtonZoomWindow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandleToolBarZoomModeClick);
            // 
            // toolBarButtonZoomIn
            // 
            this.toolBarButtonZoomIn.Image = global::Cyvovo.Beldalio.NPSoundingsEditor.Properties.Resources.zoomIn;
            this.toolBarButtonZoomIn.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonZoomIn.Name = "toolBarButtonZoomIn";
            this.toolBarButtonZoomIn.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonZoomIn.Tag = "toolBarButtonZoomIn";
            this.toolBarButtonZoomIn.ToolTipText = "Kohdista lähemmäksi";
            this.toolBarButtonZoomIn.Click += new System.EventHandler(this.toolBarButton_Click);
            // 
            // toolBarButtonZoomOut
            // 
            this.toolBarButtonZoomOut.Image = global::Cyvovo.Beldalio.NPSoundingsEditor.Properties.Resources.zoomOut;
            this.toolBarButtonZoomOut.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonZoomOut.Name = "toolBarButtonZoomOut";
            this.toolBarButtonZoomOut.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonZoomOut.Tag = "toolBarButtonZoomOut";
            this.toolBarButtonZoomOut.ToolTipText = "Kohdista kauemmaksi";
            this.toolBarButtonZoomOut.Click += new System.EventHandler(this.toolBarButton_Click);
            // 
            // toolBarButtonZoomPan
            // 
            this.toolBarButtonZoomPan.Image = global::Cyvovo.Beldalio.NPSoundingsEditor.Properties.Resources.zoomPan;
            this.toolBarButtonZoomPan.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonZoomPan.Name = "toolBarButtonZoomPan";
            this.toolBarButtonZoomPan.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonZoomPan.Tag = "toolBarButtonZoomPan";
            this.toolBarButtonZoomPan.ToolTipText = "Liikuta";
            this.toolBarButtonZoomPan.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandleToolBarZoomModeClick);
            // 
            // toolBarButtonOptions
            // 
            this.toolBarButtonOptions.Image = global::Cyvovo.Beldalio.NPSoundingsEditor.Properties.Resources.drawingOptions;
            this.toolBarButtonOptions.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonOptions.Name = "toolBarButtonOptions";
            this.toolBarButtonOptions.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonOptions.Tag = "toolBarButtonOptions";
            this.toolBarButtonOptions.ToolTipText = "Diagrammi-ikkunan asetukset";
            this.toolBarButtonOptions.Click += new System.EventHandler(this.toolBarButton_Click);
            // 
            // toolBarButtonGeoImageScales
            // 
            this.toolBarButtonGeoImageScales.BackColor = System.Drawing.SystemColors.Control;
            this.toolBarButtonGeoImageScales.Image = global::Cyvovo.Beldalio.NPSoundingsEditor.Properties.Resources.geoImageScales;
            this.toolBarButtonGeoImageScales.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonGeoImageScales.Name = "toolBarButtonGeoImageScales";
            this.toolBarButtonGeoImageScales.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonGeoImageScales.Tag = "toolBarButtonGeoImageScales";
            this.toolBarButtonGeoImageScales.ToolTipText = "Diagrammin piirtoasetukset";
            this.toolBarButtonGeoImageScales.Click += new System.EventHandler(this.toolBarButtonGeoImageScales_Click);
            // 
            // toolStripButtonOpacity
            // 
            this.toolStripButtonOpacity.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOpacity.Image = global::Cyvovo.Beldalio.NPSoundingsEditor.Properties.Resources.Opacity;
            this.toolStripButtonOpacity.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.toolStripButtonOpacity.Name = "toolStripButtonOpacity";
            this.toolStripButtonOpacity.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonOpacity.ToolTipText = "Muuta ikkunan läpinäkyvyyttä";
            this.toolStripButtonOpacity.Click += new System.EventHandler(this.toolStripButtonOpacity_Click);
            // 
            // toolStripButtonSheetShow
            // 
            this.toolStripButtonSheetShow.CheckOnClick = true;
            this.toolStripButtonSheetShow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSheetShow.Image = global::Cyvovo.Beldalio.NPSoundingsEditor.Properties.Resources.show_sheet_form;
            this.toolStripButtonSheetShow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSheetShow.Name = "toolStripButtonSheetShow";
            this.toolStripButtonSheetShow.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSheetShow.Text = "Lomake";
            this.toolStripButtonSheetShow.ToolTipText = "Näytä lomake";
            this.toolStripButtonSheetShow.CheckedChanged += new System.EventHandler(this.toolStripButtonSheetShow_CheckedChanged);
            // 
            // toolStripButtonSheetPrint
            // 
            this.toolStripButtonSheetPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSheetPrint.Image = global::Cyvovo.Beldalio.NPSoundingsEditor.Properties.Resources.print;
            this.toolStripButtonSheetPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSheetPrint.Name = "toolStripButtonSheetPrint";
            this.toolStripButtonSheetPrint.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSheetPrint.Text = "Tulosta";
            this.toolStripButtonSheetPrint.ToolTipText = "Tulosta lomake...";
            this.toolStripButtonSheetPrint.Click += new System.EventHandler(this.toolStripButtonSheetPrint_Click);
            // 
            // toolStripButtonSheetPDF
            // 
            this.toolStripButtonSheetPDF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSheetPDF.Image = global::Cyvovo.Beldalio.NPSoundingsEditor.Properties.Resources.export_to_PDF;
            this.toolStripButtonSheetPDF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSheetPDF.Name = "toolStripButtonSheetPDF";
            this.toolStripButtonSheetPDF.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSheetPDF.Text = "PDF";
            this.toolStripButtonSheetPDF.ToolTipText = "Vie PDF...";
            this.toolStripButtonSheetPDF.Click += new System.EventHandler(this.toolStripButtonSheetPDF_Click);
            // 
            // trackBarOpacity
            // 
            this.trackBarOpacity.Location = new System.Drawing.Point(207, 31);
            this.trackBarOpacity.Maximum = 100;
            this.trackBarOpacity.Minimum = 10;
            this.trackBarOpacity.Name = "trackBarOpacity";
            this.trackBarOpacity.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarOpacity.Size = new System.Drawing.Size(45, 104);
            this.trackBarOpacity.TabIndex = 2;
            this.trackBarOpacity.TickFrequency = 10;
            this.trackBarOpacity.Value = 100;
            this.trackBarOpacity.Visible = false;
            this.trackBarOpacity.ValueChanged += new System.EventHandler(this.trackBarOpacity_ValueChanged);
            this.trackBarOpacity.Leave += new System.EventHandler(this.trackBarOpacity_Leave);
            // 
            // GeoImageForm
            // 
            this.ClientSize = new System.Drawing.Size(454, 684);
            this.Controls.Add(this.panelControlGeoImage);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GeoImageForm";
            this.ShowInTaskbar = false;
            this.Text = "Diagrammi";
            this.Activated += new System.EventHandler(this.GeoImageForm_Activated);
            this.Deactivate += new System.EventHandler(this.GeoImageForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GeoImageForm_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.GeoImageForm_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlGeoImage)).EndInit();
            this.panelControlGeoImage.ResumeLayout(false);
            this.panelControlGeoImage.PerformLayout();
            this.toolBarProjectVDraw.ResumeLayout(false);
            this.toolBarProjectVDraw.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarOpacity)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		public GeoImageForm( MainForm mForm )
		{
			InitializeComponent();
            this.mForm = mForm;
            // Diagram only exists after InitializeComponent, and FirstInit reads from mForm, so
            // these three steps must stay in this order.
            this.Diagram.FirstInit(mForm.dh.soundingTypeSelector);
		}

		private void GeoImageForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Only closes started by the user are intercepted; any other close reason lets the
			// form close normally.
			if (e.CloseReason != CloseReason.UserClosing) return;
			mForm.toolBarButtonDrawGeoImage.Checked = false;
            mForm.toolBarButtonDrawGeoImageAtCad.Checked = false;
            this.Visible = false;
			// Cancelling keeps the form and its diagram alive, and the main form's two toggle
			// buttons are unchecked so they match the hidden state.
			e.Cancel = true;
		}

		private void toolBarButton_Click(object sender, System.EventArgs e)
		{
			mForm.dh.handling.HandleVDrawToolBarButtonClick( sender, e, Diagram.vCadCmdGeo, Diagram.axVDGeoImage, Diagram.vDrawGeo, this );
			// After the shared handler has run, the options button also initializes the main
			// form's own viewer again with the same selector and shows it.
			if( sender is System.Windows.Forms.ToolStripButton && ( sender as ToolStripButton ).Name == "toolBarButtonOptions" )
			{
				mForm.soundingDiagramViewer1.FirstInit(mForm.dh.soundingTypeSelector);
				mForm.dh.guiOp.ShowDiagram();
			}
		}

		private void toolStripButtonOpacity_Click(object sender, EventArgs e)
		{
			if (!this.toolStripButtonOpacity.Checked)
			{
				this.toolStripButtonOpacity.Checked = true;
				this.trackBarOpacity.Visible = true;
				// Focusing the slider means its Leave event fires when focus moves away, which
				// hides it again.
				trackBarOpacity.Focus();
			}
			else
			{
				this.toolStripButtonOpacity.Checked = false;
				this.trackBarOpacity.Visible = false;
			}
		}

		private void trackBarOpacity_Leave(object sender, EventArgs e)
		{
			this.toolStripButtonOpacity.Checked = false;
			this.trackBarOpacity.Visible = false;
		}

		private void trackBarOpacity_ValueChanged(object sender, EventArgs e)
		{
			// The slider range of 10 to 100 maps to an opacity of 0.1 to 1.0; for example, 35
			// gives 0.35, and the minimum keeps the window from becoming fully transparent.
			this.Opacity = (double)(trackBarOpacity.Value) / 100;
		}

		private void GeoImageForm_Deactivate(object sender, EventArgs e)
		{
			this.toolStripButtonOpacity.Checked = false;
			this.trackBarOpacity.Visible = false;
		}

		/// <summary>
		/// Base path without extension, set on the first export; a counter of zero means no path
		/// has been chosen yet.
		/// </summary>
		private string pdfFileName = "";
		private int pdfFileCounter = 0;

		private void HandleToolBarZoomModeClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mForm.dh.handling.HandleToolBarZoomModeClick(sender, e, Diagram.axVDGeoImage, Diagram.vCadCmdGeo);
		}

		private void toolBarButtonGeoImageScales_Click(object sender, System.EventArgs e)
		{
			// The dialog receives the viewer's npsods and g fields by reference, so on OK the
			// drawing is cleared and rebuilt from whatever the dialog left in them.
			GeoImageScalesForm gf = new GeoImageScalesForm(ref Diagram.npsods, ref Diagram.g);
			mForm.dh.topMostDisabler.ShowDialog(gf);

			if(gf.DialogResult == DialogResult.OK)
			{
				Output.ClearVDraw(Diagram.vDrawGeo);
				Diagram.ReAddLastGeoImages();
				Diagram.Draw();
				Diagram.RefreshCad();
			}
		}

		private void GeoImageForm_VisibleChanged(object sender, EventArgs e)
		{
			// Initialization runs on every show, but not when the form is hidden.
			if (this.Visible) Diagram.Init(mForm.dh.soundingTypeSelector);
		}

		private void GeoImageForm_Activated(object sender, EventArgs e)
		{
			if (this.Visible &&
				Diagram != null && Diagram.vDrawGeo != null && Diagram.vDrawGeo.Utility != null) Diagram.vDrawGeo.Utility.Redraw();
		}

		private void ExportToPrinter()
		{
			// Zooming to extents first makes the preview cover the whole drawing.
			Diagram.vDrawGeo.Utility.ZoomExtends();
			Diagram.vCadCmdGeo.PrintPreview();
			return;
		}

		private void ExportPDF(string unNeeded)
		{
			Diagram.vDrawGeo.Utility.ZoomExtends();

			SaveFileDialog dlg = new SaveFileDialog();
			if(pdfFileCounter == 0)
			{
				dlg.Filter = "PDF-tiedosto (*.pdf) | *.pdf";
				// If the user cancels, the counter stays at zero, so the next export asks for a
				// path again.
				if(dlg.ShowDialog(this) != DialogResult.OK) return;

				this.pdfFileName = Path.Combine(Path.GetDirectoryName(dlg.FileName), Path.GetFileNameWithoutExtension(dlg.FileName));
			}

			pdfFileCounter++;

			// Choosing report.pdf gives the base report, so the first file is report_1.pdf and the
			// next click writes report_2.pdf without asking.
			string fileName = pdfFileName + "_" + pdfFileCounter.ToString() + ".pdf";

			// A separate vdPrint is built from the active document's printer, and its properties
			// are initialized before the A4 portrait settings below are applied.
			vdPrint vdp_ = new vdPrint(Diagram.axVDGeoImage.ActiveDocument.Printer.WrapperObject as vdPrint);
			vdp_.InitializeProperties();

			try
			{
				vdp_.PrinterName = fileName;
				vdp_.SetLayout((Diagram.axVDGeoImage.ActiveDocument.WrapperObject as vdDocument).ActiveLayOut);
				vdp_.SelectPaper("A4");
				vdp_.LandScape = false;
				vdp_.PrintExtents();
				vdp_.CenterDrawingToPaper();
				vdp_.PrintOut();
			}
			catch(Exception exc)
			{
				// The counter has already been incremented, so after a failure the next export
				// moves on to the next number.
				MessageBox.Show("Virhe tallennettaessa tiedostoa:\n" + fileName + "\n\nLisätiedot:" + exc.Message);
			}		
			
			return;
		}

        private void toolStripButtonSheetPrint_Click(object sender, EventArgs e)
        {
            ExportToPrinter();
            return;
        }

        private void toolStripButtonSheetPDF_Click(object sender, EventArgs e)
        {
            ExportPDF("");
            return;
        }

        private void toolStripButtonSheetShow_CheckedChanged(object sender, EventArgs e)
        {
            Diagram.DrawSheet = toolStripButtonSheetShow.Checked;

            // After the sheet flag changes, the drawing is rebuilt and zoomed to its extents, so
            // the view fits the drawing with or without the sheet.
            Diagram.ReDraw();
            Diagram.RefreshCad();
            Diagram.vDrawGeo.Utility.ZoomExtends();
        }

    }
}
