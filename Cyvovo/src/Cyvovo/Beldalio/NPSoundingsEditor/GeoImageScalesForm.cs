/*
 * Dialog for the sounding diagrams' scale, grid step and shown items (soil types, remark, vertical lines, soil
 * borders); OK stores them in the options and saves the options file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cyvovo.Beldalio.NPSoundings.Common;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    /// <summary>
    /// Holds the options data set and the globals passed in. The dialog changes them only when OK
    /// is clicked; Cancel closes through its DialogResult and writes nothing.
    /// </summary>
    public class GeoImageScalesForm : Form
    {
        /// <summary>
        /// Only row 0 of this data set's Section and Diagram tables is read and written here.
        /// </summary>
        private NpSOptionsDs npsods;
        private Globals g;
        private NumericUpDown numericScale;
        private NumericUpDown numericGridStep;
        private CheckBox checkBoxEstimated;
        private CheckBox checkBoxInterpreted;
        private CheckBox checkBoxRemark;
        private CheckBox checkBoxVerticalLines;
        private CheckBox checkBoxSoilTypeBorder;

        /// <summary>
        /// Writes the options to the user's options file.
        /// </summary>
        public static void SaveNpSOptions(NpSOptionsDs npsods)
        {
            // CreateDirectory creates any missing folders and does nothing when they exist, so
            // WriteXml can write the file on the first save.
            Directory.CreateDirectory(Path.GetDirectoryName(Config.NpSOptionsFile));
            npsods.WriteXml(Config.NpSOptionsFile);
        }

        /// <summary>
        /// The ref parameters are only read, and the fields keep the same objects the caller holds.
        /// </summary>
        public GeoImageScalesForm(ref NpSOptionsDs npsods, ref Globals g)
        {
            this.npsods = npsods;
            this.g = g;

            Name = "GeoImageScalesForm";
            Text = "Diagrammien mittakaavat";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            // The controls are placed at fixed pixel positions: the number rows at tops 12 and 40,
            // the check boxes every 24 pixels from 70 to 166, and the buttons at 202.
            ClientSize = new Size(300, 238);

            // The scale has the range 1–1000. AddNumber clamps a stored value outside it, so 0.5
            // shows as 1.
            numericScale = AddNumber("Vaakamittakaava", 12, 1, 1000, (decimal)g.PlineDiagramsScaleX);
            // The grid step comes from the first Section row, or 1.0 when there is none. A stored
            // step of zero or less also becomes 1.0 before it is clamped to 0.1–100.
            double step = npsods.Section.Count > 0 ? npsods.Section[0].HorLinesDistance : 1.0;
            numericGridStep = AddNumber("Tasoviivojen väli (m)", 40, 0.1m, 100, (decimal)(step > 0 ? step : 1.0));
            // Each flag is false when the Diagram table has no row, so a new options file starts
            // with every box cleared.
            bool estimated = npsods.Diagram.Count > 0 && npsods.Diagram[0].EstimatedSoilTypes;
            bool interpreted = npsods.Diagram.Count > 0 && npsods.Diagram[0].InterpretatedSoilTypes;
            bool remark = npsods.Diagram.Count > 0 && npsods.Diagram[0].RemarkText;
            checkBoxEstimated = AddCheck("Arvioidut maalajit", 70, estimated);
            checkBoxInterpreted = AddCheck("Tulkitut maalajit", 94, interpreted);
            checkBoxRemark = AddCheck("Huomautusteksti", 118, remark);
            checkBoxVerticalLines = AddCheck("Pystyviivat", 142, npsods.Section.Count > 0 && npsods.Section[0].VerticalLines);
            checkBoxSoilTypeBorder = AddCheck("Maalajirajat", 166, npsods.Diagram.Count > 0 && npsods.Diagram[0].SoilTypeBorder);

            Button buttonOk = new Button();
            buttonOk.Text = "OK";
            buttonOk.SetBounds(132, 202, 75, 24);
            // OK uses a click handler rather than a DialogResult so that the values are stored and
            // saved before the form closes.
            buttonOk.Click += new EventHandler(buttonOk_Click);
            Button buttonCancel = new Button();
            buttonCancel.Text = "Peruuta";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.SetBounds(213, 202, 75, 24);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        private NumericUpDown AddNumber(string label, int top, decimal min, decimal max, decimal value)
        {
            Label l = new Label();
            l.Text = label;
            l.SetBounds(12, top + 3, 160, 20);
            NumericUpDown n = new NumericUpDown();
            // With one decimal place the grid step can go down to its 0.1 minimum.
            n.DecimalPlaces = 1;
            n.Minimum = min;
            n.Maximum = max;
            // Setting Value outside Minimum..Maximum throws, so the value is clamped first; for
            // example, 1500 with a maximum of 1000 shows as 1000.
            n.Value = Math.Max(min, Math.Min(max, value));
            n.SetBounds(180, top, 108, 20);
            Controls.Add(l);
            Controls.Add(n);
            return n;
        }

        private CheckBox AddCheck(string label, int top, bool value)
        {
            CheckBox c = new CheckBox();
            c.Text = label;
            c.Checked = value;
            c.SetBounds(12, top, 276, 20);
            Controls.Add(c);
            return c;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            g.PlineDiagramsScaleX = (double)numericScale.Value;
            // The row is created when missing so that indexing row 0 below works. Its other
            // columns get the table's defaults.
            if (npsods.Section.Count == 0)
            {
                npsods.Section.Rows.Add(npsods.Section.NewSectionRow());
            }
            npsods.Section[0].HorLinesDistance = (double)numericGridStep.Value;
            npsods.Section[0].VerticalLines = checkBoxVerticalLines.Checked;
            if (npsods.Diagram.Count == 0)
            {
                npsods.Diagram.AddDiagramRow(npsods.Diagram.NewDiagramRow());
            }
            npsods.Diagram[0].EstimatedSoilTypes = checkBoxEstimated.Checked;
            npsods.Diagram[0].InterpretatedSoilTypes = checkBoxInterpreted.Checked;
            npsods.Diagram[0].RemarkText = checkBoxRemark.Checked;
            npsods.Diagram[0].SoilTypeBorder = checkBoxSoilTypeBorder.Checked;
            // The scale went only to g, which this save does not write. The file gets the Section
            // and Diagram values together with the rest of the data set.
            SaveNpSOptions(npsods);
            // The caller's ShowDialog returns OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
