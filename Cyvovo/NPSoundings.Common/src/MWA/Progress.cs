/*
 * A progress dialog: a Form that implements the callback interface, so a long operation can set a
 * range, a position and a text, show message boxes and poll for cancellation. Each change to a
 * control goes through Run, so a worker thread may call any callback method. Begin clears the
 * abort flag and enables Cancel again. End closes the window. The operation itself has to check
 * IsAborting; nothing here stops it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MWA.Progress
{
	/// <summary>
	/// Receives the progress of a long operation.
	/// </summary>
	public interface IProgressCallback
	{
		void Begin(int minimum, int maximum);
		void Begin();
		DialogResult MsgBox(string text, string title, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Asterisk, MessageBoxDefaultButton defbtn = MessageBoxDefaultButton.Button1);
		void SetRange(int minimum, int maximum);
		void SetText(string text);
		void StepTo(int val);
		void Increment(int val);
		bool IsAborting { get; }
		void End();
	}

	/// <summary>
	/// Progress bar control of the progress window.
	/// </summary>
	public class ProgressBar : System.Windows.Forms.ProgressBar
	{
	}

	/// <summary>
	/// Small window that shows a text, a progress bar and a Cancel button; Cancel sets IsAborting.
	/// </summary>
	public class ProgressWindow : Form, IProgressCallback
	{
		private Label label;
		private ProgressBar bar;
		private Button cancelButton;
		private bool aborting;

		public ProgressWindow()
		{
			Text = "";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(360, 96);
			ControlBox = false;
			label = new Label();
			label.SetBounds(8, 8, 344, 20);
			bar = new ProgressBar();
			bar.SetBounds(8, 32, 344, 20);
			cancelButton = new Button();
			cancelButton.Text = "Peruuta";
			cancelButton.SetBounds(277, 62, 75, 26);
			// Disabling the button keeps a second click from doing anything. Only Begin enables it
			// again.
			cancelButton.Click += delegate { aborting = true; cancelButton.Enabled = false; };
			Controls.Add(label);
			Controls.Add(bar);
			Controls.Add(cancelButton);
		}

		/// <summary>
		/// Invoke waits until the delegate has run on the window's thread. MsgBox relies on this,
		/// because it reads result right after Run returns.
		/// </summary>
		private void Run(MethodInvoker m)
		{
			if (InvokeRequired)
			{
				Invoke(m);
			}
			else
			{
				m();
			}
		}

		public void Begin(int minimum, int maximum)
		{
			Begin();
			SetRange(minimum, maximum);
		}

		public void Begin()
		{
			// A plain field write, so it needs no marshalling; only the button goes through Run.
			aborting = false;
			Run(delegate { cancelButton.Enabled = true; });
		}

		public DialogResult MsgBox(string text, string title, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Asterisk, MessageBoxDefaultButton defbtn = MessageBoxDefaultButton.Button1)
		{
			DialogResult result = DialogResult.None;
			Run(delegate { result = MessageBox.Show(this, text, title, buttons, icon, defbtn); });
			return result;
		}

		public void SetRange(int minimum, int maximum)
		{
			Run(delegate
			{
				bar.Minimum = minimum;
				// The maximum is raised to at least the minimum. For example, SetRange(10, 5)
				// gives the range 10..10 with the value 10.
				bar.Maximum = Math.Max(minimum, maximum);
				bar.Value = minimum;
			});
		}

		public void SetText(string text)
		{
			Run(delegate { label.Text = text; });
		}

		public void StepTo(int val)
		{
			// The value is clamped into the range, because ProgressBar throws when Value lies
			// outside Minimum..Maximum. With 0..100, StepTo(150) gives 100 and StepTo(-3) gives 0.
			Run(delegate { bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, val)); });
		}

		public void Increment(int val)
		{
			// Relative to the current value and clamped the same way. At 95 of 0..100,
			// Increment(10) gives 100.
			Run(delegate { bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, bar.Value + val)); });
		}

		public bool IsAborting
		{
			get { return aborting; }
		}

		public void End()
		{
			Run(delegate { Close(); });
		}
	}
}
