using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard
{
	/// <summary>
	/// Container for a start or finish page: an image down the left side and a page title beside it.
	/// </summary>
	[Designer(typeof(InfoPageDesigner))]
	public class InfoContainer : UserControl
	{
		private string vPageTitle = "";
		private Image vImage;

		public InfoContainer()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public string PageTitle
		{
			get { return vPageTitle; }
			set { vPageTitle = value; Invalidate(); }
		}

		public Image Image
		{
			get { return vImage; }
			set { vImage = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int left = 8;
			if (vImage != null)
			{
				e.Graphics.DrawImage(vImage, 0, 0, vImage.Width, Math.Min(vImage.Height, Height));
				left = vImage.Width + 8;
			}
			using (Font title = new Font(Font.FontFamily, 12f, FontStyle.Bold))
			{
				e.Graphics.DrawString(vPageTitle, title, SystemBrushes.WindowText, left, 8);
			}
		}
	}
}
