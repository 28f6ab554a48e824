/*
 * Dialog for a new metadata id with its supplier and responsible person; OK needs an id.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class AddMetaData : Form
    {
        /// <summary>
        /// These fields are public so the caller can read them after ShowDialog returns OK; only
        /// the id is trimmed and checked.
        /// </summary>
        public TextBox textBoxMetaDataId;
        public TextBox textBoxSupplier;
        public TextBox textBoxResponsible;

        public AddMetaData()
        {
            Name = "AddMetaData";
            Text = "Uusi metatunnus";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(320, 130);

            // Each row sits 28 pixels below the one before it, and the label is set 3 pixels lower
            // so it lines up with its text box.
            textBoxMetaDataId = AddBox("Metatunnus", 12);
            textBoxSupplier = AddBox("Toimittaja", 40);
            textBoxResponsible = AddBox("Vastuuhenkilö", 68);

            // OK has no DialogResult of its own, so Enter or a click runs buttonOk_Click, which
            // may keep the dialog open.
            Button buttonOk = new Button();
            buttonOk.Text = "OK";
            buttonOk.SetBounds(152, 98, 75, 24);
            buttonOk.Click += new EventHandler(buttonOk_Click);
            Button buttonCancel = new Button();
            buttonCancel.Text = "Peruuta";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.SetBounds(233, 98, 75, 24);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Adds a 100-pixel label at x 12 and a 190-pixel text box at x 118 on the same row, and
        /// returns the box.
        /// </summary>
        private TextBox AddBox(string label, int top)
        {
            Label l = new Label();
            l.Text = label;
            l.SetBounds(12, top + 3, 100, 20);
            TextBox t = new TextBox();
            t.SetBounds(118, top, 190, 20);
            Controls.Add(l);
            Controls.Add(t);
            return t;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only id shows a message and leaves the dialog open; "  " is
            // rejected, while " A1 " is kept as "A1".
            if (textBoxMetaDataId.Text.Trim() == "")
            {
                MessageBox.Show(this, "Metatunnus ei voi olla tyhjä");
                return;
            }
            textBoxMetaDataId.Text = textBoxMetaDataId.Text.Trim();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
