/*
 * Message box that grows with its text: long messages (stack traces) scroll in a read-only text
 * area instead of running off the screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FlexibleMessageBoxNS
{
	public static class FlexibleMessageBox
	{
		public static DialogResult Show(string text)
		{
			return Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.None);
		}

		/// <summary>
		/// A new form is built on each call and disposed once ShowDialog returns. The result is the
		/// DialogResult of the button pressed.
		/// </summary>
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			using (Form form = new Form())
			{
				form.Text = caption;
				form.StartPosition = FormStartPosition.CenterScreen;
				form.MinimizeBox = false;
				form.MaximizeBox = false;
				form.ShowIcon = false;

				Size screen = Screen.PrimaryScreen.WorkingArea.Size;
				Size textSize = TextRenderer.MeasureText(text ?? "", form.Font);
				// Size is the text plus padding, at least 300 by 60 and at most 70% of the primary
				// screen's working area. Larger text scrolls in the box. Example: on a 1920x1040
				// area, text 2000 wide gives min(max(2040,300),1344) = 1344.
				int width = Math.Min(Math.Max(textSize.Width + 40, 300), screen.Width * 7 / 10);
				int height = Math.Min(Math.Max(textSize.Height + 30, 60), screen.Height * 7 / 10);
				// The extra 44 pixels below the text box leave room for the 36-pixel button panel
				// docked at the bottom.
				form.ClientSize = new Size(width, height + 44);

				TextBox box = new TextBox();
				box.Multiline = true;
				box.ReadOnly = true;
				box.ScrollBars = ScrollBars.Both;
				box.WordWrap = false;
				box.BorderStyle = BorderStyle.None;
				box.BackColor = form.BackColor;
				// "\r\n" is first reduced to "\n", then every "\n" becomes Environment.NewLine.
				// Mixed and bare line endings all break lines in the multiline box. The reverse
				// order would double the carriage returns.
				box.Text = (text ?? "").Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
				box.SetBounds(10, 10, width - 20, height);
				box.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				form.Controls.Add(box);

				FlowLayoutPanel panel = new FlowLayoutPanel();
				// With right-to-left flow, the first button added sits at the right edge.
				panel.FlowDirection = FlowDirection.RightToLeft;
				panel.Dock = DockStyle.Bottom;
				panel.Height = 36;
				form.Controls.Add(panel);

				foreach (DialogResult r in ButtonResults(buttons))
				{
					Button b = new Button();
					b.Text = r.ToString();
					b.DialogResult = r;
					panel.Controls.Add(b);
					// AcceptButton is reassigned on every pass, so the last entry from
					// ButtonResults becomes the Enter button. CancelButton goes to Cancel or No,
					// or to the single OK button. With YesNoCancel, Cancel is set first and then
					// No overwrites it, so Esc returns No.
					form.AcceptButton = b;
					if (r == DialogResult.Cancel || r == DialogResult.No || buttons == MessageBoxButtons.OK)
					{
						form.CancelButton = b;
					}
				}
				return form.ShowDialog();
			}
		}

		// The buttons from right to left; the last is the default one.
		private static DialogResult[] ButtonResults(MessageBoxButtons buttons)
		{
			// AbortRetryIgnore contains neither Cancel nor No, so for it no Esc button is set.
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel: return new DialogResult[] { DialogResult.Cancel, DialogResult.OK };
				case MessageBoxButtons.YesNo: return new DialogResult[] { DialogResult.No, DialogResult.Yes };
				case MessageBoxButtons.YesNoCancel: return new DialogResult[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes };
				case MessageBoxButtons.RetryCancel: return new DialogResult[] { DialogResult.Cancel, DialogResult.Retry };
				case MessageBoxButtons.AbortRetryIgnore: return new DialogResult[] { DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort };
				// MessageBoxButtons.OK and any other value fall here and get a single OK button.
				default: return new DialogResult[] { DialogResult.OK };
			}
		}
	}
}
