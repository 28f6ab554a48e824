using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Windows.Forms.Design;

using System.IO;

using ZedGraph;


using VidLibNet;

namespace GARNOTRO.Base.Drawing.UI
{
	/// <summary>
	/// This class was created to add a bit more functionality to the ZedGraphControl class.
	/// This is a user control that has the ZedGraphControl in the middle with a toolbar at
	/// the top (which can be turned off/on).
	/// </summary>
	public class ZedGraphControlEx : System.Windows.Forms.UserControl
	{
		private ZedGraph.ZedGraphControl zedGraphControl1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ImageList toolbarImages;
		private System.Windows.Forms.ToolBarButton toolBarButtonSaveAs;
		private System.Windows.Forms.ToolBarButton toolBarButtonCopy;
		private System.Windows.Forms.ToolBarButton toolBarButtonInsert;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBarButton toolBarButtonPrint;

		private static bool evaluationMode = false;

		/// <summary>
		/// Members used in ZedGraphControlEx
		/// </summary>
		private DrawingInterface cad;
		private GraphPane pane;
		private double insertXScale = 8.0;
		private double insertYScale = 8.0;
		private bool toolBarVisible = true;
		#region Constructors, Initialization, and Disposition

		/// <summary>
		/// Default constructor which inializes the component array.
		/// </summary>
		public ZedGraphControlEx()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			//register the delegate for display pop-up windows
			zedGraphControl1.ContextMenuBuilder +=new ZedGraphControl.ContextMenuBuilderEventHandler(zedGraphControl1_ContextMenuBuilder);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ZedGraphControlEx));
			this.zedGraphControl1 = new ZedGraph.ZedGraphControl();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButtonSaveAs = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonCopy = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonInsert = new System.Windows.Forms.ToolBarButton();
			this.toolbarImages = new System.Windows.Forms.ImageList(this.components);
			this.toolBarButtonPrint = new System.Windows.Forms.ToolBarButton();
			this.SuspendLayout();
			// 
			// zedGraphControl1
			// 
			this.zedGraphControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.zedGraphControl1.IsAutoScrollRange = false;
			this.zedGraphControl1.IsEnableHPan = true;
			this.zedGraphControl1.IsEnableHZoom = true;
			this.zedGraphControl1.IsEnableVPan = true;
			this.zedGraphControl1.IsEnableVZoom = true;
			this.zedGraphControl1.IsPrintFillPage = true;
			this.zedGraphControl1.IsPrintKeepAspectRatio = true;
			this.zedGraphControl1.IsScrollY2 = false;
			this.zedGraphControl1.IsShowContextMenu = true;
			this.zedGraphControl1.IsShowCopyMessage = true;
			this.zedGraphControl1.IsShowCursorValues = false;
			this.zedGraphControl1.IsShowHScrollBar = false;
			this.zedGraphControl1.IsShowPointValues = false;
			this.zedGraphControl1.IsShowVScrollBar = false;
			this.zedGraphControl1.IsZoomOnMouseCenter = false;
			this.zedGraphControl1.Location = new System.Drawing.Point(0, 24);
			this.zedGraphControl1.Name = "zedGraphControl1";
			this.zedGraphControl1.PanButtons = System.Windows.Forms.MouseButtons.Left;
			this.zedGraphControl1.PanButtons2 = System.Windows.Forms.MouseButtons.Middle;
			this.zedGraphControl1.PanModifierKeys2 = System.Windows.Forms.Keys.None;
			this.zedGraphControl1.PointDateFormat = "g";
			this.zedGraphControl1.PointValueFormat = "G";
			this.zedGraphControl1.ScrollMaxX = 0;
			this.zedGraphControl1.ScrollMaxY = 0;
			this.zedGraphControl1.ScrollMaxY2 = 0;
			this.zedGraphControl1.ScrollMinX = 0;
			this.zedGraphControl1.ScrollMinY = 0;
			this.zedGraphControl1.ScrollMinY2 = 0;
			this.zedGraphControl1.Size = new System.Drawing.Size(440, 320);
			this.zedGraphControl1.TabIndex = 0;
			this.zedGraphControl1.ZoomButtons = System.Windows.Forms.MouseButtons.Left;
			this.zedGraphControl1.ZoomButtons2 = System.Windows.Forms.MouseButtons.None;
			this.zedGraphControl1.ZoomModifierKeys = System.Windows.Forms.Keys.None;
			this.zedGraphControl1.ZoomModifierKeys2 = System.Windows.Forms.Keys.None;
			this.zedGraphControl1.ZoomStepFraction = 0.1;
			// 
			// toolBar1
			// 
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.AutoSize = false;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.toolBarButtonSaveAs,
																						this.toolBarButtonCopy,
																						this.toolBarButtonInsert,
																						this.toolBarButtonPrint});
			this.toolBar1.ButtonSize = new System.Drawing.Size(16, 16);
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.toolbarImages;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(440, 24);
			this.toolBar1.TabIndex = 1;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButtonSaveAs
			// 
			this.toolBarButtonSaveAs.ImageIndex = 0;
			this.toolBarButtonSaveAs.ToolTipText = "Save as";
			// 
			// toolBarButtonCopy
			// 
			this.toolBarButtonCopy.ImageIndex = 1;
			this.toolBarButtonCopy.ToolTipText = "Copy";
			// 
			// toolBarButtonInsert
			// 
			this.toolBarButtonInsert.ImageIndex = 2;
			this.toolBarButtonInsert.ToolTipText = "Insert into drawing";
			// 
			// toolbarImages
			// 
			this.toolbarImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.toolbarImages.ImageSize = new System.Drawing.Size(16, 16);
			this.toolbarImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolbarImages.ImageStream")));
			this.toolbarImages.TransparentColor = System.Drawing.Color.Silver;
			// 
			// toolBarButtonPrint
			// 
			this.toolBarButtonPrint.ImageIndex = 3;
			this.toolBarButtonPrint.ToolTipText = "Print";
			// 
			// ZedGraphControlEx
			// 
			this.Controls.Add(this.zedGraphControl1);
			this.Controls.Add(this.toolBar1);
			this.Name = "ZedGraphControlEx";
			this.Size = new System.Drawing.Size(440, 344);
			this.Load += new System.EventHandler(this.ZedGraphControlEx_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region Form Base Methods

		/// <summary>
		/// Sets whether the code is in "evaluation" mode or not.  If in 
		/// evaluation mode, the print, copy, and save buttons or submenu items
		/// are disabled so the user cannot export the chart in any way.
		/// </summary>
		public static bool EvaluationMode { get { return evaluationMode; } set { evaluationMode = value; } }

		/// <summary>
		/// Public member to get/set the Insert into drawing X scale
		/// </summary>
		public double InsertXScale { get { return insertXScale; } set { insertXScale = value; } }
		/// <summary>
		/// Public member to get/set the Insert into drawing Y scale
		/// </summary>
		public double InsertYScale { get { return insertYScale; } set { insertYScale = value; } }

		/// <summary>
		/// Public member to get/set the drawing interface of the instance
		/// </summary>
		public DrawingInterface Cad
		{
			get
			{
				return cad;
			}
			set
			{
				cad = value;

				// Set the insert button to visible if the Cad member has been set
				this.toolBarButtonInsert.Visible = true;
			}
		}

		/// <summary>
		/// Public method to get the reference to the ZedGraphControl on the control
		/// </summary>
		public ZedGraphControl Graph
		{
			get
			{
				return zedGraphControl1;
			}
		}

		/// <summary>
		/// Show/hide the toolbar
		/// </summary>
		[ Category("Appearance"),
		  Description("Controls if the toolbar is visible"),
		  DefaultValue( true ) ]
		public bool ToolBarVisible
		{
			get
			{
				return toolBarVisible;
			}
			set
			{
				this.toolBarVisible = value;
				ShowToolBar( toolBarVisible );
			}
		}

		private void ShowToolBar( bool visible )
		{
			if ( ( this.zedGraphControl1.Top == 24 ) == visible )
				return;
			this.toolBar1.Visible = visible;
			if ( visible )
			{
				this.zedGraphControl1.Top = 24;
				this.zedGraphControl1.Height -= 24;
			}
			else
			{
				this.zedGraphControl1.Top = 0;
				this.zedGraphControl1.Height += 24;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		///  Define a method to create a full-windows-sized graph in memory
		///  for printing
		/// </summary>
		/// <param name="mp">A reference to the MasterPane object for the
		///  MasterPane to be displayed</param>
		public static System.Drawing.Bitmap CreateBitmap(MasterPane mp)
		{
			return CreateBitmap(mp, 1600);
		}

		/// <summary>
		///  Define a method to create a graph in memory at a larger scale
		///  so that it can be saved to a larger image file
		/// </summary>
		/// <param name="mp">A reference to the MasterPane object for the
		///  MasterPane to be displayed</param>
		/// <param name="minDimension"> The minimum image dimension (width or height)
		/// in pixels </param>
		public static System.Drawing.Bitmap CreateBitmap(MasterPane mp, 
			double minDimension)
		{
			// start from the current pane size in whole pixels
			double width;
			double height;
			width = (int)mp.Rect.Width;
			height = (int)mp.Rect.Height;

			double scaleF = System.Math.Min(minDimension / width, minDimension / height);

			// Only scale it up, never down
			if (scaleF > 1)
			{
				width *= scaleF;
				height *= scaleF;
			}
			return mp.GetImage((int)width, (int)height, 96);
			
		}

		/// <summary>
		/// Private event handler to handle the button clicks on the tool bar.  This
		/// method handles the copy, save, insert and print buttons.
		/// </summary>
		/// <param name="sender">A reference to the toolbar object</param>
		/// <param name="e">The event arguments</param>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// See what button was clicked
			ToolBarButton button = e.Button;

			// Copy button?
			if ( button == toolBarButtonCopy && !EvaluationMode )
			{
				// Copy to the clipboard
				Clipboard.SetDataObject(CreateBitmap( (MasterPane) zedGraphControl1.MasterPane));
				System.Windows.Forms.MessageBox.Show( "Image copied to clipboard." );
			}
			// Save As?
			if ( button == toolBarButtonSaveAs && !EvaluationMode )
			{
				// Save to a file
				SaveFileDialog dlg = new SaveFileDialog();
				dlg.Filter = "PNG Format (*.png)|*.png|Gif Format (*.gif)|*.gif|" + 
					"Jpeg Format (*.jpg)|*.jpg|Tiff Format (*.tif)|*.tif" + 
					"|Bmp Format (*.bmp)|*.bmp";
				if ( dlg.ShowDialog() == DialogResult.OK )
				{
					ImageFormat format = ImageFormat.Png;
					if ( dlg.FilterIndex == 2)
						format = ImageFormat.Gif;
					else if ( dlg.FilterIndex == 3)
						format = ImageFormat.Jpeg;
					else if ( dlg.FilterIndex == 4)
						format = ImageFormat.Tiff;
					else if ( dlg.FilterIndex == 5)
						format = ImageFormat.Bmp;
					Stream filename = dlg.OpenFile();
					if ( filename != null )
					{
						try
						{
							using ( Bitmap bmp = CreateBitmap((MasterPane) zedGraphControl1.MasterPane) )
								bmp.Save( filename, format );
						}
						finally
						{
							filename.Close();
						}
					}
					return;
				}
			}
			// Insert in drawing?
			if ( button == toolBarButtonInsert )
			{
				Point3d paneXY = null;
				GARNOTRO.Base.Drawing.VectorDrawSpecific.WindowHideHelper hideDlgs = new GARNOTRO.Base.Drawing.VectorDrawSpecific.WindowHideHelper((Form)this.TopLevelControl);
				try
				{
					paneXY = cad.Utility.GetPoint( "Insertion point:" );
					if ( paneXY == null )
						return;
					cad.Utility.InsertZedGraphAsBitmap(zedGraphControl1.MasterPane, paneXY, "Graph", insertXScale, insertYScale);
					cad.Utility.Redraw();
				}
				finally
				{
					if (hideDlgs != null) hideDlgs.Dispose();
				}
			}
			// Print?
			if ( button == toolBarButtonPrint )
			{
				zedGraphControl1.DoPrint();
			}
		}

		
		#endregion

		#region Event Handler Methods

		/// <summary>
		/// Build the Chart popup menu that is displayed on right mouse click
		/// </summary>
		private void zedGraphControl1_ContextMenuBuilder( ZedGraphControl sender,
					ContextMenuStrip menuStrip, Point mousePt, 
					ZedGraphControl.ContextMenuObjectState objState)
		{
		

			// include Copy and Save As functions
			ToolStripMenuItem miCopy =  FindMenuItem(menuStrip.Items,"Copy");
			ToolStripMenuItem miSaveAs = FindMenuItem(menuStrip.Items,"Save Image As..."); 
			int copyIndex = menuStrip.Items.IndexOf(miCopy);
			int saveIndex = menuStrip.Items.IndexOf(miSaveAs);


			ToolStripMenuItem miCopyCustom = new ToolStripMenuItem("Copy");
			miCopyCustom.Click += this.miCopyCustom_Click;
			ToolStripMenuItem miSaveAsCustom = new ToolStripMenuItem("Save Image As...");
			miSaveAsCustom.Click +=this.miSaveAsCustom_Click;

			menuStrip.Items.Remove(miCopy);
			menuStrip.Items.Insert(copyIndex, miCopyCustom);
			menuStrip.Items.Remove(miSaveAs);
			menuStrip.Items.Insert(saveIndex,miSaveAsCustom);
			if (EvaluationMode)
				DisableMenuItemsForEval(menuStrip);

			pane = sender.MasterPane.FindPane(mousePt);
			if (pane == null)
				return;

			// Add a new menu item with an event handler
			ToolStripMenuItem item = new ToolStripMenuItem();
			item.Text = "Set Scale ..";
			item.Click +=new EventHandler(this.menuItem_Click);
			menuStrip.Items.Add(item);

		
		}

		void miSaveAsCustom_Click(object sender, EventArgs e)
		{
			this.toolBar1_ButtonClick(sender, new System.Windows.Forms.ToolBarButtonClickEventArgs(toolBarButtonSaveAs));
		}

		void miCopyCustom_Click(object sender, EventArgs e)
		{
			this.toolBar1_ButtonClick(sender, new System.Windows.Forms.ToolBarButtonClickEventArgs(toolBarButtonCopy));
		}

		
		private void DisableMenuItemsForEval(ContextMenuStrip menu)
		{
			ToolStripMenuItem miCopy = FindMenuItem(menu.Items, "Copy");
			ToolStripMenuItem miSave = FindMenuItem(menu.Items, "Save Image As...");
			ToolStripMenuItem miPageSetup = FindMenuItem(menu.Items, "Page Setup...");
			ToolStripMenuItem miPrint = FindMenuItem(menu.Items, "Print...");
			if (miCopy != null)
				miCopy.Enabled = false;
			if (miSave != null)
				miSave.Enabled = false;
			if (miPageSetup != null)
				miPageSetup.Enabled = false;
			if (miPrint != null)
				miPrint.Enabled = false;
		}
		private ToolStripMenuItem FindMenuItem(ToolStripItemCollection menuItems, string name)
		{
			foreach (ToolStripMenuItem item in menuItems)
			{
				if (item.Text == name)
					return item;
			}
			return null;
		}

		private void menuItem_Click(object sender,
			EventArgs e)
		{
			using (GraphScaleForm dlg = new GraphScaleForm(pane))
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return;
			}
			zedGraphControl1.AxisChange();
			zedGraphControl1.Invalidate(); 

		}

		#endregion

		
		private void ZedGraphControlEx_Load(object sender, System.EventArgs e)
		{
			// set XP Style on the form
			if ( (Form)TopLevelControl != null)
				WindowXPThemeHelper.FormLoad( (Form)TopLevelControl );
			// hide the insert button until an external DrawingInterface appies the object
			if ( cad == null )
				this.toolBarButtonInsert.Visible = false;

			// If in "Evaluation Mode", disable the copy, save, and print buttons/submenus
			if ( EvaluationMode )
			{
				this.toolBarButtonCopy.Enabled = false;
				this.toolBarButtonSaveAs.Enabled = false;
				this.toolBarButtonPrint.Enabled = false;
			}
			
		}

	}


}
