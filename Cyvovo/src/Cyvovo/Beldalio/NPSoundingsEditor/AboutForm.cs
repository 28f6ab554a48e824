/*
 * About box: the program's name, its version and the CAD engine's version.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class AboutForm : Form
	{
		/// <summary>
		/// Delegates to VersionInfo.AppVersion, so other code can read the version without building
		/// the form.
		/// </summary>
		public static string AssemblyVersion
		{
			get { return VersionInfo.AppVersion; }
		}

		public AboutForm()
		{
			Name = "AboutForm";
			Text = "Tietoja";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(320, 120);

			Label labelInfo = new Label();
			labelInfo.Name = "labelInfo";
			labelInfo.SetBounds(12, 12, 296, 64);
			// The label puts name and version on separate lines, and adds a VectorDraw line only
			// when VersionInfo.VectorDrawVersion is not empty.
			labelInfo.Text = VersionInfo.AppName + "\nVersio " + AssemblyVersion
				+ (VersionInfo.VectorDrawVersion != "" ? "\nVectorDraw " + VersionInfo.VectorDrawVersion : "");

			Button buttonOk = new Button();
			buttonOk.Name = "buttonOk";
			buttonOk.Text = "OK";
			buttonOk.DialogResult = DialogResult.OK;
			buttonOk.SetBounds(233, 84, 75, 24);

			Controls.Add(labelInfo);
			Controls.Add(buttonOk);
			// Enter and Esc both press the OK button, and its DialogResult closes a modal dialog
			// with OK.
			AcceptButton = buttonOk;
			CancelButton = buttonOk;
		}
	}
}
