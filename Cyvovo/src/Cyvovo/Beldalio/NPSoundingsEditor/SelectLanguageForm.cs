/*
 * Dialog that selects the user interface language and translates the main window into it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Beldalio.NPTranslator;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class SelectLanguageForm : Form
	{
		/// <summary>
		/// These arrays run in parallel: the combo box shows languageNames, and the selected index
		/// picks the key at the same position in languages. Both must keep the same order and
		/// length.
		/// </summary>
		private static readonly string[] languages = new string[] { "Finnish", "English", "Norwegian" };
		private static readonly string[] languageNames = new string[] { "Suomi", "English", "Norsk" };

		private MainForm mForm;
		private NpTranslator translator;
		/// <summary>
		/// This is what the dialog takes to be the main window's current language. It starts as
		/// Finnish and changes only after a translation, so the same instance remembers it between
		/// openings.
		/// </summary>
		private string currentLanguage = "Finnish";
		private ComboBox comboBoxLanguage;
		private Button buttonOk;
		private Button buttonCancel;

		public SelectLanguageForm(MainForm mf, NpTranslator translator)
		{
			mForm = mf;
			this.translator = translator;

			Name = "SelectLanguageForm";
			Text = "Kieli";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(260, 84);

			comboBoxLanguage = new ComboBox();
			comboBoxLanguage.Name = "comboBoxLanguage";
			comboBoxLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxLanguage.Items.AddRange(languageNames);
			// Index 0 is preselected and the list is drop-down only, so SelectedIndex is a valid
			// index when OK is pressed.
			comboBoxLanguage.SelectedIndex = 0;
			comboBoxLanguage.SetBounds(12, 12, 236, 21);

			buttonOk = new Button();
			buttonOk.Name = "buttonOk";
			buttonOk.Text = "OK";
			buttonOk.SetBounds(92, 48, 75, 24);
			buttonOk.Click += new EventHandler(buttonOk_Click);

			buttonCancel = new Button();
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Text = "Peruuta";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(173, 48, 75, 24);

			Controls.Add(comboBoxLanguage);
			Controls.Add(buttonOk);
			Controls.Add(buttonCancel);
			AcceptButton = buttonOk;
			CancelButton = buttonCancel;
		}

		/// <summary>
		/// Translation runs only when the choice differs from the current language and a translator
		/// was given. Example: current Finnish, choice Norsk gives Translate2(mForm, "Norwegian",
		/// "Finnish"), and current becomes Norwegian. Without a translator the choice is not
		/// remembered.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			string language = languages[comboBoxLanguage.SelectedIndex];
			if (language != currentLanguage && translator != null)
			{
				translator.Translate2(mForm, language, currentLanguage);
				currentLanguage = language;
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
