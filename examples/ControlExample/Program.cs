/*
 * Example: hosts the drawing control in a form. The control validates its licence when it is built; without a
 * licence it refuses, and the form shows the refusal instead of a drawing. Usage: ControlExample [seconds to show]
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Professional.Control;

static class Program
{
	[STAThread]
	static int Main(string[] args)
	{
		int seconds = args.Length > 0 ? int.Parse(args[0]) : 2;
		Form form = new Form { Text = "Drawing", ClientSize = new Size(640, 480) };
		int exitCode = 0;
		try
		{
			VectorDrawBaseControl control = new VectorDrawBaseControl { Dock = DockStyle.Fill };
			form.Controls.Add(control);
			Console.WriteLine("control created");
		}
		catch (LicenseException ex)
		{
			Console.WriteLine("licence refused: " + ex.Message);
			form.Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "The drawing control has no licence:\n" + ex.Message });
			exitCode = 1;
		}
		Timer close = new Timer { Interval = seconds * 1000 };
		close.Tick += (s, e) => form.Close();
		close.Start();
		Application.Run(form);
		return exitCode;
	}
}
