/*
 * Paints a wizard page header: the title in bold at the top left, the description wrapped below it
 * and indented, an optional image centred vertically at the right edge, and a dark line along the
 * bottom. Each property setter invalidates the control, so the next paint shows the new value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard
{
	/// <summary>
	/// Page header: a bold title, a description below it and an image on the right.
	/// </summary>
	[Designer(typeof(HeaderDesigner))]
	public class Header : UserControl
	{
		private string vTitle = "";
		private string vDescription = "";
		private Image vImage;

		public Header()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			BackColor = SystemColors.Window;
		}

		public string Title
		{
			get { return vTitle; }
			set { vTitle = value; Invalidate(); }
		}

		public string Description
		{
			get { return vDescription; }
			set { vDescription = value; Invalidate(); }
		}

		public Image Image
		{
			get { return vImage; }
			set { vImage = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int textRight = Width - 8;
			if (vImage != null)
			{
				e.Graphics.DrawImage(vImage, Width - vImage.Width - 8, (Height - vImage.Height) / 2, vImage.Width, vImage.Height);
				textRight -= vImage.Width + 8;
			}
			using (Font bold = new Font(Font, FontStyle.Bold))
			{
				e.Graphics.DrawString(vTitle, bold, SystemBrushes.WindowText, 8, 8);
				// The description box starts 4 pixels under the bold title and ends 8 pixels left
				// of the image; e.g. width 400 with a 48-pixel image gives textRight 336 and a box
				// width of 312.
				RectangleF rect = new RectangleF(24, 8 + bold.Height + 4, Math.Max(0, textRight - 24), Height);
				e.Graphics.DrawString(vDescription, Font, SystemBrushes.WindowText, rect);
			}
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
		}
	}
}
