/*
 * Extends the form validator to DevExpress TextEdit boxes. Each added box is stored in
 * validatedCtrls together with an ErrorInfo that holds its check. On the box's Validating event
 * that check runs against the box text and either clears or sets the error state.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using GARNOTRO.Base.Drawing.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using GARNOTRO.Base.Drawing.Database;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class InputValidatorDevExpress : InputValidator
    {
        public InputValidatorDevExpress(Form form) : base(form) { }

        /// <summary>
        /// Hides the base overload so TextEdit boxes get the DevExpress handler, and rejects empty
        /// input by default.
        /// </summary>
        new public void AddTextEdit(TextEdit box, ValidationType type, String errorStr)
        {
            AddTextEdit(box, type, errorStr, false);
        }

        public void AddTextEdit(TextEdit box, ValidationType type, String errorStr, Boolean allowEmpty)
        {
            ErrorInfo info = new ErrorInfo(type, allowEmpty, errorStr);
            // The handler is kept in the ErrorInfo next to the rule, so it can be reached later
            // through the entry in validatedCtrls.
            info.handler = new CancelEventHandler(TextEditValidating);

            box.TextChanged += new EventHandler(TextChanged);
            box.Validating += info.handler;

            validatedCtrls.Add(box, info);
        }

        private void TextEditValidating(object sender, CancelEventArgs e)
        {
            ErrorInfo info = (ErrorInfo)validatedCtrls[sender];
            TextEdit box = (TextEdit)sender;
            // Boxes in disabledCtrls pass without any check and keep whatever error state they
            // already show.
            if (disabledCtrls.Contains(box))
            {
                return;
            }

            if (info.validator(box.Text, info.allowEmpty, out String msg))
            {
                ClearErrorState(box);
                return;
            }

            SetErrorState(box, msg);
            // Cancelling Validating keeps focus in the invalid box until its text passes the
            // check.
            e.Cancel = true;
        }
    }
}
