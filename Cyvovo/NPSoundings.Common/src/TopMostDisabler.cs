/*
 * Runs a message box or modal dialog while the registered always-on-top forms are lowered. Run
 * clears TopMost on each live form that has it, remembers only those forms, calls the show
 * delegate, and in a finally block sets TopMost again on the remembered forms that are not
 * disposed, so a dialog that throws still restores them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// Shows message boxes and dialogs above the editor's always-on-top forms: while a dialog is
    /// open, the registered forms that are TopMost lose that flag, and get it back afterwards.
    /// </summary>
    public class TopMostDisabler
    {
        private List<Form> forms;

        public TopMostDisabler(List<Form> forms)
        {
            // The given list is kept, not copied, so AddFormsToDisable also adds to the caller's
            // list, and forms the caller adds later are lowered too.
            this.forms = forms ?? new List<Form>();
        }

        public void AddFormsToDisable(List<Form> more)
        {
            forms.AddRange(more);
        }

        private T Run<T>(Func<T> show)
        {
            List<Form> lowered = new List<Form>();
            foreach (Form f in forms)
            {
                // Forms that were not TopMost are not remembered, so they are never raised
                // afterwards.
                if (f != null && !f.IsDisposed && f.TopMost)
                {
                    f.TopMost = false;
                    lowered.Add(f);
                }
            }
            try
            {
                return show();
            }
            finally
            {
                foreach (Form f in lowered)
                {
                    // A form closed while the dialog was open is skipped.
                    if (!f.IsDisposed)
                    {
                        f.TopMost = true;
                    }
                }
            }
        }

        public DialogResult Show(string text)
        {
            return Run(() => MessageBox.Show(text));
        }

        public DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Run(() => MessageBox.Show(text, caption, buttons));
        }

        public DialogResult ShowDialog(Form dialog)
        {
            return Run(() => dialog.ShowDialog());
        }

        public DialogResult ShowDialog(CommonDialog dialog)
        {
            return Run(() => dialog.ShowDialog());
        }
    }
}
