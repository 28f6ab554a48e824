/*
 * Checks the text of text boxes when they lose focus: a box whose text is not of its type keeps
 * the focus and shows its error message next to it until the text is mended.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace GARNOTRO.Base.Drawing.UI
{
    public class InputValidator
    {
        public enum ValidationType
        {
            DOUBLE,
            INTEGER
        }

        public class ErrorInfo
        {
            public ValidationType Type;
            public string Message;

            public ErrorInfo(ValidationType type, string message)
            {
                this.Type = type;
                this.Message = message;
            }
        }

        private ErrorProvider errorProvider;
        private Dictionary<TextBox, ErrorInfo> boxes = new Dictionary<TextBox, ErrorInfo>();

        public InputValidator(ContainerControl owner)
        {
            this.errorProvider = new ErrorProvider(owner);
        }

        public void AddTextBox(TextBox textBox, ValidationType type, string errorMessage)
        {
            boxes[textBox] = new ErrorInfo(type, errorMessage);
            textBox.Validating += new CancelEventHandler(textBox_Validating);
        }

        public static bool IsValid(string text, ValidationType type)
        {
            switch (type)
            {
                case ValidationType.DOUBLE:
                    double d;
                    return double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d);
                case ValidationType.INTEGER:
                    int i;
                    return int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out i);
            }
            return false;
        }

        private void textBox_Validating(object sender, CancelEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            ErrorInfo info = boxes[textBox];
            if (IsValid(textBox.Text, info.Type))
            {
                errorProvider.SetError(textBox, "");
            }
            else
            {
                errorProvider.SetError(textBox, info.Message);
                e.Cancel = true;
            }
        }
    }
}
