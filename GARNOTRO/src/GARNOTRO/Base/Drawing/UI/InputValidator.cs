/*
 * Checks the text of input controls when they lose focus: a control whose text is not of its type
 * keeps the focus and shows its error message next to it until the text is mended. Validation of a
 * control can be switched off and on again; a control switched off keeps no error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace GARNOTRO.Base.Drawing.UI
{
    public class InputValidator
    {
        /// <summary>
        /// The kinds of text IsValid checks; Decimal and PositiveDecimalNumber accept either a
        /// comma or a point as the decimal separator.
        /// </summary>
        public enum ValidationType
        {
            DOUBLE,
            INTEGER,
            Decimal,
            PositiveDecimalNumber
        }

        /// <summary>Checks text; false with the message to show when it is not valid.</summary>
        public delegate bool Validator(string text, bool allowEmpty, out string msg);

        /// <summary>
        /// Per-control setup: the type, the message, whether blank text is accepted, the Validating
        /// handler attached to the control, and the check itself.
        /// </summary>
        public class ErrorInfo
        {
            public ValidationType Type;
            public string Message;
            public bool allowEmpty;
            public CancelEventHandler handler;
            public Validator validator;

            public ErrorInfo(ValidationType type, string message) : this(type, false, message)
            {
            }

            public ErrorInfo(ValidationType type, bool allowEmpty, string message)
            {
                this.Type = type;
                this.Message = message;
                this.allowEmpty = allowEmpty;
                // The check captures the type and message given to this constructor, so later
                // changes to the Type or Message fields do not affect it; it uses its empty
                // argument, which callers fill from allowEmpty.
                this.validator = delegate(string text, bool empty, out string msg)
                {
                    msg = message;
                    // With empty true, "   " is valid; with empty false it goes to IsValid and
                    // fails for every type.
                    return (empty && text.Trim().Length == 0) || IsValid(text, type);
                };
            }
        }

        private ErrorProvider errorProvider;
        /// <summary>The validated controls and their ErrorInfo.</summary>
        protected Hashtable validatedCtrls = new Hashtable();
        /// <summary>Controls whose validation is switched off.</summary>
        protected List<Control> disabledCtrls = new List<Control>();

        public InputValidator(ContainerControl owner)
        {
            this.errorProvider = new ErrorProvider(owner);
        }

        public void AddTextBox(TextBox textBox, ValidationType type, string errorMessage)
        {
            // The two-argument constructor sets allowEmpty to false, so blank text is rejected in
            // boxes added here.
            ErrorInfo info = new ErrorInfo(type, errorMessage);
            info.handler = new CancelEventHandler(textBox_Validating);
            // A box added again gets the new ErrorInfo here, and another pair of handlers is
            // attached below.
            validatedCtrls[textBox] = info;
            textBox.TextChanged += new EventHandler(TextChanged);
            textBox.Validating += info.handler;
        }

        public static bool IsValid(string text, ValidationType type)
        {
            switch (type)
            {
                case ValidationType.DOUBLE:
                    double d;
                    // DOUBLE and INTEGER follow the current culture; AllowThousands lets group
                    // separators pass, e.g. "1,234.5" under en-US.
                    return double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d);
                case ValidationType.INTEGER:
                    int i;
                    return int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out i);
                case ValidationType.Decimal:
                case ValidationType.PositiveDecimalNumber:
                    decimal m;
                    // Commas become points and parsing uses the invariant culture, so "3,5" and
                    // "3.5" both give 3.5; "1,234.5" becomes "1.234.5" and fails.
                    if (!decimal.TryParse(text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out m))
                    {
                        return false;
                    }
                    // Zero counts here: "0" passes PositiveDecimalNumber, "-0,1" does not.
                    return type == ValidationType.Decimal || m >= 0;
            }
            // Reached only for a value outside the four named types.
            return false;
        }

        /// <summary>A control whose text changes loses its error once the text is valid.</summary>
        protected void TextChanged(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            ErrorInfo info = validatedCtrls[c] as ErrorInfo;
            string msg;
            // Only a control that currently shows an error is rechecked, so typing can clear an
            // error but never raises one; errors appear only on Validating.
            if (info != null && errorProvider.GetError(c) != "" && info.validator(c.Text, info.allowEmpty, out msg))
            {
                ClearErrorState(c);
            }
        }

        protected void ClearErrorState(Control c)
        {
            errorProvider.SetError(c, "");
        }

        protected void SetErrorState(Control c, string msg)
        {
            errorProvider.SetError(c, msg);
        }

        public void DisableValidationForControl(Control c)
        {
            if (!disabledCtrls.Contains(c))
            {
                disabledCtrls.Add(c);
            }
            // The error is cleared at once, since the Validating handler sets none while the
            // control is in the list.
            ClearErrorState(c);
        }

        public void ReEnableValidationForControl(Control c)
        {
            // The text is not rechecked here; the control is checked again at its next Validating.
            disabledCtrls.Remove(c);
        }

        private void textBox_Validating(object sender, CancelEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            ErrorInfo info = (ErrorInfo)validatedCtrls[textBox];
            string msg;
            // A disabled control passes whatever its text holds; msg is read only in the else
            // branch, where the validator has run and set it.
            if (disabledCtrls.Contains(textBox) || info.validator(textBox.Text, info.allowEmpty, out msg))
            {
                ClearErrorState(textBox);
            }
            else
            {
                SetErrorState(textBox, msg);
                e.Cancel = true;
            }
        }
    }
}
