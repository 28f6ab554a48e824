/*
 * Shows progress on the console instead of in a window. Begin, StepTo and Increment each rewrite a
 * single console line with the current text and the value as a percentage of the maximum, and End
 * moves to a new line. Message boxes are never shown and always answer Cancel, and IsAborting
 * never reports an abort.
 */
using System;
using System.Windows.Forms;

using MWA.Progress;
using ProgressBar = MWA.Progress.ProgressBar;

namespace Cyvovo.Beldalio.NPSoundingsEditor {
    class CommandLineProgressBar : IProgressCallback {
        private int minimum;
        private int maximum;
        private int value;
        private string text;

        public void Begin(int minimum, int maximum) {
            this.minimum = minimum;
            this.maximum = maximum;
            WriteStatus();
        }

        public void Begin() {
            WriteStatus();
        }

        public DialogResult MsgBox(string text, string title, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Asterisk, MessageBoxDefaultButton defbtn = MessageBoxDefaultButton.Button1) {
            return DialogResult.Cancel;
        }

        public void SetRange(int minimum, int maximum) {
            this.minimum = minimum;
            this.maximum = maximum;
        }

        /// <summary>
        /// The stored text only appears at the next write, and SetRange likewise writes nothing.
        /// </summary>
        public void SetText(string text) {
            this.text = text;
        }

        public void StepTo(int val) {
            value = val;
            WriteStatus();
        }

        public void Increment(int val) {
            value += val;
            WriteStatus();
        }

        public bool IsAborting {
            get { return false; }
        }

        public void End() {
            Console.WriteLine();
        }

        private void WriteStatus() {
            // The leading carriage return puts the cursor back at the start of the line, so each
            // update overwrites the previous one. For example, value 25 and maximum 200 print the
            // text followed by 12.50 percent, formatted by the current culture.
            Console.Write("\r{0} [{1} %]", text, ((((float)value) / ((float)maximum)) * 100).ToString("F"));
        }
    }
}
