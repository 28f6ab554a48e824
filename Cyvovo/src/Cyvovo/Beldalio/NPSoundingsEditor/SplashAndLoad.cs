/*
 * A borderless splash form that starts the editor. Its constructor detects command-line mode,
 * registers error outputs to suit that mode, and checks the license, throwing if the check fails.
 * When the form is first shown it builds the database link, then passes three checks in order:
 * command-line parameters, an optional command-line login, and the VectorDraw major version. If
 * all three pass it creates and initialises MainForm. Otherwise it sets the static exit status to
 * Error and closes. In command-line mode the splash stays hidden, and the main form runs a
 * transfer-file export and then closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Beldalio.NPSoundings.Common;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class SplashAndLoad : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
        
		/// <summary>
		/// tmd, eh and ol are passed to MainForm; eh is also shared by the link and the
		/// command-line handler.
		/// </summary>
		private TopMostDisabler tmd;
		private ErrorHandler eh;
		private OracleLink ol;

		private SelectDataBase sdb;
        private MainForm mForm;

        private CommandLineOperationHandler cliOp;
        private Boolean cliMode;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SplashAndLoad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Cyvovo.Beldalio.NPSoundingsEditor.Properties.Resources.Splash_Soundings_Editor;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(640, 450);
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashAndLoad";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Beldalio Soundings Editor";
            this.TopMost = false;
            this.Shown += new System.EventHandler(this.SplashAndLoad_Shown);
            this.ResumeLayout(false);

        }
        #endregion
		
        /// <summary>
        /// Filled by CheckLicense and appended to the main form's title when it is not empty.
        /// </summary>
        private string timeBombString = "";
        public SplashAndLoad()
		{
			InitializeComponent();
			tmd = new TopMostDisabler(new List<Form>());
            // cliMode has to be set before CreateErrorHandler, which picks its outputs from it. eh
            // has to exist before CheckLicense, which reports through it.
            cliMode = CommandLineOperationHandler.IsCommandLineModeEnabled();
            CreateErrorHandler();
            // A failed check throws out of the constructor, so no splash form is created.
            CheckLicense();
		}
		
		
		public void Start()
		{
			ol = new OracleLink(eh);
			sdb = new SelectDataBase(ref ol,Config.Values_LastUser,Config.Values_LastDataBase);

            cliOp = new CommandLineOperationHandler(eh);

            // && stops at the first failing check; for example, missing command-line parameters
            // skip both the login and the VectorDraw test.
            if (CheckRequiredCommandLineParameters() && ConnectToDatabaseIfNeeded() && TestVectorDrawVersion())
            {
                InitMainForm();
            }
            else
            {
                MainForm.exitStatus = MainForm.ExitStatus.Error;
                Close();
            }
		}

        private void CheckLicense()
        {
            License license = new License();
            if (!license.LicenceIsValid)
            {
                eh.ShowMessage("Lisenssiä ei voitu hakea. Tarkista lisenssi ja yritä uudelleen");
                MainForm.exitStatus = MainForm.ExitStatus.Error;
                throw new Exception("LicenseMissing");
            }
            if (!license.VersionIsValid)
            {
                eh.ShowMessage("Tämä ohjelman versio on vanhentunut.\nOta yhteys Cyvovo Systems Finlandiin saadaksesi uuden version");
                MainForm.exitStatus = MainForm.ExitStatus.Error;
                throw new Exception("VersionExpired");
            }
            // The time-bomb text is read before the license object is disposed.
            this.timeBombString = license.TimeBombString;
            license.Dispose();
        }

        private bool TestVectorDrawVersion()
        {
            string versionError = VersionInfo.AppName + " " + VersionInfo.AppVersion + " ei saanut ladattua VectorDraw:n versiota " +
                6023 + ". Ota yhteyttä ohjelmistotoimittajaan.";
            try
            {
                string fullName = System.Reflection.Assembly.LoadWithPartialName("AxVDrawLib5").FullName;
                fullName = fullName.Split(',')[1].Trim();
                fullName = fullName.Split('=')[1];
                string[] versionParts = fullName.Split('.');
                // Only the major part is compared.
                if (Int32.Parse(versionParts[0]) != 6)
                {
                    eh.ShowMessage(versionError);
                    return false;
                }
            }
            catch (Exception exp)
            {
                eh.ShowMessage(versionError + Environment.NewLine + exp.ToString());
                return false;
            }
            return true;
        }

        private bool CheckRequiredCommandLineParameters()
        {
            if (!cliMode)
                return true;

            return cliOp.CheckRequiredCommandLineParameters();
        }

        private bool ConnectToDatabaseIfNeeded()
        {
            // Without the command-line login switch this succeeds without connecting.
            if (!CommandLineOperationHandler.IsCommandLineLoginEnabled())
                return true;

            return cliOp.ConnectToDatabase(ol);
        }

		private void InitMainForm()
		{
			// MainForm gets its back-reference to the splash before Init, and the title suffix is
			// added after Init and before AfterInit.
			Cursor.Current = Cursors.WaitCursor;
			mForm = new MainForm(ol,tmd,eh);
            mForm.splashAndLoadForm = this;
			mForm.Init();
			
            if (!String.IsNullOrEmpty(timeBombString))
                mForm.Text = mForm.Text + timeBombString;
			
            mForm.selectDataBase = sdb;
			mForm.AfterInit();
			mForm.AddFormsToDisable();
            mForm.dh.guiOp.DoAfterConnectDialog();
			
            if (cliMode)
            {
                // In command-line mode the cursor is not reset, because the main form closes right
                // after the export.
                cliOp.StartTransferFileExport(mForm);
                mForm.Close();
            }
            else
            {
                // The splash is hidden rather than closed while MainForm holds a reference to it.
                this.Hide();
                mForm.Show();

                Cursor.Current = Cursors.Default;
            }
		}

        private void CreateErrorHandler()
        {
            if (cliMode)
            {
                // The log file path comes from the "logfile" switch when one is given. The outputs
                // are registered statically before eh is constructed.
                ErrorHandler.LogFileOutput lfo = new ErrorHandler.LogFileOutput();
                if (CommandLine.IsOneValueCommandLineSwitchDefined("logfile"))
                {
                    lfo.LogFile = CommandLine.GetOneValueCommandLineSwitch("logfile");
                }
                ErrorHandler.AddOutput(lfo);
                ErrorHandler.AddOutput(new ErrorHandler.ConsoleOutput());
            }
            else
            {
                ErrorHandler.AddOutput(new ErrorHandler.MessageBoxOutput());
            }
            eh = new ErrorHandler();
        }

        private void SplashAndLoad_Shown(object sender, EventArgs e)
        {
            // Lets the splash image paint before the long-running Start blocks the UI thread.
            Application.DoEvents();
            Start();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (cliMode)
            {
                // Any attempt to show the form in command-line mode is reversed at once.
                this.Visible = false;
            }
        }
    }
}
