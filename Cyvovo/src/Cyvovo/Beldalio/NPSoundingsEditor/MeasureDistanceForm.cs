/*
 * Side panel of the map that measures the distance between two points picked from the map: the
 * horizontal distance, the height difference and the running total of the measurements.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using AxVDrawLib5;
using GARNOTRO.Base.Drawing;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class MeasureDistanceForm : Form
	{
		private VectorDrawInterface vDraw;
		private AxVDraw axVDraw;
		private DataHandler dh;
		private double total;
		private Button buttonMeasure;
		private Button buttonClear;
		private Label labelResult;

		public MeasureDistanceForm(VectorDrawInterface vDraw, AxVDraw axVDraw, ref DataHandler dh)
		{
			this.vDraw = vDraw;
			this.axVDraw = axVDraw;
			this.dh = dh;

			Name = "MeasureDistanceForm";
			Text = "Mittaa etäisyys";
			FormBorderStyle = FormBorderStyle.None;
			Width = 180;

			buttonMeasure = new Button();
			buttonMeasure.Name = "buttonMeasure";
			buttonMeasure.Text = "Mittaa";
			buttonMeasure.SetBounds(8, 8, 80, 24);
			buttonMeasure.Click += new EventHandler(buttonMeasure_Click);

			buttonClear = new Button();
			buttonClear.Name = "buttonClear";
			buttonClear.Text = "Nollaa";
			buttonClear.SetBounds(92, 8, 80, 24);
			buttonClear.Click += delegate { total = 0; labelResult.Text = ""; };

			labelResult = new Label();
			labelResult.Name = "labelResult";
			labelResult.SetBounds(8, 40, 164, 80);

			Controls.Add(buttonMeasure);
			Controls.Add(buttonClear);
			Controls.Add(labelResult);
		}

		/// <summary>
		/// Asks two points from the map and shows their distance; Esc or a right click cancels.
		/// </summary>
		private void buttonMeasure_Click(object sender, EventArgs e)
		{
			axVDraw.Prompt("Ensimmäinen piste:");
			double[] p1 = axVDraw.Utility.GetPoint(null) as double[];
			if (p1 == null)
			{
				axVDraw.Prompt("");
				return;
			}
			axVDraw.Prompt("Toinen piste:");
			double[] p2 = axVDraw.Utility.GetPoint(p1) as double[];
			axVDraw.Prompt("");
			if (p2 == null)
			{
				return;
			}
			double dx = p2[0] - p1[0];
			double dy = p2[1] - p1[1];
			double dz = (p2.Length > 2 && p1.Length > 2) ? p2[2] - p1[2] : 0.0;
			double d = Math.Sqrt(dx * dx + dy * dy);
			total += d;
			labelResult.Text = "Etäisyys: " + d.ToString("F3", CultureInfo.CurrentCulture)
				+ "\nKorkeusero: " + dz.ToString("F3", CultureInfo.CurrentCulture)
				+ "\nYhteensä: " + total.ToString("F3", CultureInfo.CurrentCulture);
		}
	}
}
