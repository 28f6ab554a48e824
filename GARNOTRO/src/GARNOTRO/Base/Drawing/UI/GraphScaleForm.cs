/*
 * Asks the limits of a graph pane's X and Y axes. OK writes them to the pane's scales; a limit
 * left empty goes back to automatic. Text that is not a number keeps the dialog open.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ZedGraph;

namespace GARNOTRO.Base.Drawing.UI
{
    public class GraphScaleForm : Form
    {
        /// <summary>
        /// The pane whose axes are edited; its scales are changed in place on OK, and Cancel leaves
        /// them untouched.
        /// </summary>
        private GraphPane pane;
        private TextBox tbXMin;
        private TextBox tbXMax;
        private TextBox tbYMin;
        private TextBox tbYMax;
        private Button btnOk;
        private Button btnCancel;

        public GraphScaleForm(GraphPane pane)
        {
            this.pane = pane;
            InitializeComponent();
            // An automatic limit shows as an empty box, which Parse reads back as automatic when
            // OK is pressed.
            tbXMin.Text = Format(pane.XAxis.Scale.MinAuto, pane.XAxis.Scale.Min);
            tbXMax.Text = Format(pane.XAxis.Scale.MaxAuto, pane.XAxis.Scale.Max);
            tbYMin.Text = Format(pane.YAxis.Scale.MinAuto, pane.YAxis.Scale.Min);
            tbYMax.Text = Format(pane.YAxis.Scale.MaxAuto, pane.YAxis.Scale.Max);
        }

        private void InitializeComponent()
        {
            this.tbXMin = new TextBox();
            this.tbXMax = new TextBox();
            this.tbYMin = new TextBox();
            this.tbYMax = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            AddRow("X min", tbXMin, 0);
            AddRow("X max", tbXMax, 1);
            AddRow("Y min", tbYMin, 2);
            AddRow("Y max", tbYMax, 3);
            this.btnOk.Text = "OK";
            this.btnOk.Location = new System.Drawing.Point(60, 124);
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Location = new System.Drawing.Point(140, 124);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(230, 160);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Set Scale";
        }

        private void AddRow(string caption, TextBox box, int row)
        {
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.Text = caption;
            label.Location = new System.Drawing.Point(8, 12 + row * 28);
            label.AutoSize = true;
            // Rows are 28 pixels apart and each label sits 4 pixels below its box's top, so row
            // 3's box starts at y 92, above the buttons at y 124.
            box.Location = new System.Drawing.Point(80, 8 + row * 28);
            box.Width = 140;
            this.Controls.Add(label);
            this.Controls.Add(box);
        }

        private static string Format(bool auto, double value)
        {
            return auto ? "" : value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// True for blank text (auto set, value 0) or text that parses as a number in the current
        /// culture; e.g. "1,5" parses only where the comma is the decimal separator, since Float
        /// allows no group separators.
        /// </summary>
        private static bool Parse(string text, out double value, out bool auto)
        {
            value = 0;
            auto = text.Trim().Length == 0;
            return auto || double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            double xMin, xMax, yMin, yMax;
            bool xMinAuto, xMaxAuto, yMinAuto, yMaxAuto;
            // All four boxes are checked before either axis is changed, so one bad entry leaves
            // the pane as it was and the dialog open.
            if (!Parse(tbXMin.Text, out xMin, out xMinAuto) || !Parse(tbXMax.Text, out xMax, out xMaxAuto) ||
                !Parse(tbYMin.Text, out yMin, out yMinAuto) || !Parse(tbYMax.Text, out yMax, out yMaxAuto))
            {
                MessageBox.Show(this, "Invalid number.");
                return;
            }
            Set(pane.XAxis.Scale, xMin, xMinAuto, xMax, xMaxAuto);
            Set(pane.YAxis.Scale, yMin, yMinAuto, yMax, yMaxAuto);
            DialogResult = DialogResult.OK;
            Close();
        }

        private static void Set(Scale scale, double min, bool minAuto, double max, bool maxAuto)
        {
            // The Auto flag is set first and a limit only for a manual bound, so an automatic
            // bound keeps its old Min or Max value.
            scale.MinAuto = minAuto;
            if (!minAuto)
                scale.Min = min;
            scale.MaxAuto = maxAuto;
            if (!maxAuto)
                scale.Max = max;
        }
    }
}
