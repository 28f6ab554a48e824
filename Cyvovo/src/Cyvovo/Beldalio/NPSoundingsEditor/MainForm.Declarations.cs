using System.Windows.Forms;
using Cyvovo.Beldalio.NPSoundings.Common.Classes.DataTransfer;
namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public partial class MainForm : Form
    {
        private enum DeviceCaps
        {
            LOGPIXELSX = 88,
            HORZRES = 8,
            DESKTOPHORZRES = 118,
        }

        #region Delegates

        public delegate void ShowWizardDelegate(TranferFileWriterWizard wiz);

        #endregion // Delegates
        #region Variables

        public static ExitStatus exitStatus = ExitStatus.Success;

        #endregion // Variables

        #region Enumerations

        /// <summary>
        /// This is the possible exit statuses of the application.
        /// This is an enumeration for the exitStatus. 
        /// </summary>
        public enum ExitStatus
        {
            /// <summary>
            /// The exit status is successful, no errors.
            /// </summary>
            Success = 0,

            /// <summary>
            /// The exit status is error with GUI shut down.
            /// </summary>
            Error = 1
        }
        #endregion // Enumerations
    }
}
