/*
 * Runs the unattended export: it checks that the export switch comes with database, format and
 * search switches, logs in from a user/password@database string, then writes soundings to transfer
 * files. The export loads a saved search, takes its project, sets the transfer format version and
 * selects that project in the main form's tree before writing. Messages go through the
 * ErrorHandler, and failures set MainForm's exit status to Error. ConnectToDatabase has to succeed
 * before StartTransferFileExport, whose steps stop at the first failure.
 */
namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;
    using MWA.Progress;
    using System.Data;
    using Cyvovo.Beldalio.NPSoundings.Common;

    class CommandLineOperationHandler
    {
        /// <summary>
        /// Tarkistaa, onko komentoriviparametrit asetettu käynnistystä varten.
        /// </summary>
        public static bool IsCommandLineModeEnabled()
        {
            return CommandLine.IsOneValueCommandLineSwitchDefined("export");
        }

        public static bool IsCommandLineLoginEnabled()
        {
            return CommandLine.IsOneValueCommandLineSwitchDefined("database");
        }

        private ErrorHandler eh;

        public CommandLineOperationHandler(ErrorHandler eh)
        {
            this.eh = eh;
        }

        public bool CheckRequiredCommandLineParameters()
        {
            // With no export switch nothing else is required and the check passes.
            if (CommandLine.IsOneValueCommandLineSwitchDefined("export"))
            {
                string[] requiredForExport = { "database", "format", "search" };
                return RequireOneValueCommandLineParameters(requiredForExport, "export");
            }
            return true;
        }

        /// <summary>
        /// Yrittää kirjautua komentoriviparametrien määrittelemiin oracle-tietokantoihin.
        /// </summary>
        /// <returns>palauttaa onnistuiko kirjautuminen ja asettaa tarvittaessa virheilmoitusteksti
        /// ohjelmatason virheenkorjausolioon</returns>
        public bool ConnectToDatabase(OracleLink ol)
        {
            string database = CommandLine.GetOneValueCommandLineSwitch("database");
            // The greedy groups split at the last '/' and '@' that still leave text after them:
            // "a/b/c@d" gives user "a/b", password "c" and database "d", while "u/p@x@db" gives
            // password "p@x".
            Regex databaseRegex = new Regex(@"^(.+)\/(.+)@(.+)$");
            Match match = databaseRegex.Match(database);
            if (!match.Success)
            {
                eh.ShowMessage("Tietokantamerkkijonon on oltava muotoa tunnus/salasana@tietokanta");
                return false;
            }
            ol.SetUser(match.Groups[1].Value);
            ol.SetPassword(match.Groups[2].Value);
            ol.SetDatasource(match.Groups[3].Value);
            return ol.Connect();
        }

        public void StartTransferFileExport(MainForm mForm)
        {
            Console.WriteLine("Aloitetaan siirtotiedoston kirjoitus...");
            // The main form is shown invisibly first so it is loaded before its tree and data
            // handler are used.
            ActivateForm(mForm);
            TransferFileWriter tfw = new TransferFileWriter();
            DataHandler dh = mForm.dh;
            SoundingTypeSelector sts = dh.soundingTypeSelector;
            string project;
            string outputFilename = CommandLine.GetOneValueCommandLineSwitch("export");
            string searchFilename = CommandLine.GetOneValueCommandLineSwitch("search");
            string formatVersion = CommandLine.GetOneValueCommandLineSwitch("format");
            bool singleFiles = CommandLine.IsCommandLineSwitchEnabled("singlefiles");
            bool updateSearchDate = CommandLine.IsCommandLineSwitchEnabled("updatesearchdate");
            // && runs the steps in order and stops at the first false; the search file must load
            // before GetProject reads the project from it.
            if (LoadSearchState(searchFilename) &&
                GetProject(out project) &&
                SetInfraVersion(formatVersion, sts.InfraTransferMap) &&
                SelectProjectFromTree(mForm, project))
            {
                // Taken before the export starts, so the saved date marks the start of the run,
                // not its end.
                DateTime exportBeginDate = DateTime.Now;
                bool result = this.DoTransferFileExport(tfw, dh, sts, project, outputFilename, singleFiles);
                if (result)
                {
                    if (updateSearchDate)
                    {
                        UpdateLastExportDate(searchFilename, exportBeginDate);
                    }
                }
            }
            else
            {
                // A failed step above has already shown its own message; this adds the general
                // failure note. Failures inside DoTransferFileExport set the exit status
                // themselves and don't reach this branch.
                this.eh.ShowMessage("Siirtotiedoston kirjoitus epäonnistui.");
                MainForm.exitStatus = MainForm.ExitStatus.Error;
            }
        }

        private bool DoTransferFileExport(TransferFileWriter tfw, DataHandler dh, SoundingTypeSelector sts, string project, string outputFilename, bool singleFiles)
        {
            List<string> snrList = TranferFileWriterWizard.GetSnrList(dh, true);
            CommandLineProgressBar cmp = new CommandLineProgressBar();
            // The sounding types come from the loaded search and are passed as a new list.
            InternalDatabase idb = tfw.StartTransfer(project, snrList, new List<string>(MainForm.SearchState.SearchSoundingTypes), sts, cmp);
            cmp.End();
            // The project is looked up in the selector's SO_PROJECT table after the transfer is
            // started; a missing project ends the export with an error.
            if (sts.DataSet.Tables["SO_PROJECT"].Select("projtunnus = '" + project.Replace("'", "''") + "'").Length == 0)
            {
                this.eh.ShowMessage("Projektia " + project + " ei löydy tietokannasta.");
                this.eh.ShowMessage("Siirtotiedoston kirjoitus epäonnistui.");
                MainForm.exitStatus = MainForm.ExitStatus.Error;
                return false;
            }
            else
            {
                TranferFileWriterWizard.PrepareIdbForTransfer(idb, sts, project);
                try
                {
                    int written;
                    if (singleFiles)
                    {
                        // The singlefiles switch picks WriteSingleInfraFiles, otherwise
                        // WriteInfraFile; both report progress through
                        // PrintTransferFileWriterProgress.
                        written = TransferFileWriter.WriteSingleInfraFiles(idb, idb.GetIdbLocationRowPacketsToBeTransferred(), outputFilename, sts, PrintTransferFileWriterProgress);
                    }
                    else
                    {
                        written = TransferFileWriter.WriteInfraFile(idb, idb.GetIdbLocationRowPacketsToBeTransferred(), outputFilename, sts, PrintTransferFileWriterProgress);
                    }
                    // Ends the progress line that '\r' kept rewriting.
                    Console.WriteLine();
                    this.eh.ShowMessage("Siirtotiedoston kirjoitus onnistui. Siirretty " + written + " tutkimusta tiedostoon.");
                    return true;
                }
                catch (Exception ex)
                {
                    // A write error is reported and becomes a false result with the error exit
                    // status instead of propagating.
                    this.eh.ShowMessage("Siirtotiedoston kirjoituksessa tapahtui virhe: " + ex.Message);
                    MainForm.exitStatus = MainForm.ExitStatus.Error;
                    return false;
                }
            }
        }

        private bool PrintTransferFileWriterProgress(int cur, int total)
        {
            // cur is shown one-based: cur 0 with total 5 prints [1 / 5]. '\r' returns to the line
            // start, so each update overwrites the previous one.
            Console.Write(String.Format("\rKirjoitetaan tiedostoon... [{0} / {1}]", cur + 1, total));
            return true;
        }

        private bool SelectProjectFromTree(MainForm mForm, string project)
        {
            // Always reports success; the selection's outcome is not checked.
            mForm.dh.guiOp.SelectProject(project);
            return true;
        }

        private bool SetInfraVersion(string formatVersion, InfraTransferMap itm)
        {
            try
            {
                // Any exception from the version parse counts as an invalid format version.
                itm.CurrentInfraVersion = TransferFileDataLink.StringToVersion(formatVersion);
                return true;
            }
            catch
            {
                this.eh.ShowMessage("Virheellinen formaatin versio.");
                return false;
            }
        }

        private bool GetProject(out string project)
        {
            // Read from the search state, so LoadSearchState must have run first; null or empty
            // means the search named no project.
            project = MainForm.SearchState.Project;
            if (String.IsNullOrEmpty(project))
            {
                this.eh.ShowMessage("Hakurajaus ei määritellyt projektia.");
                return false;
            }
            return true;
        }

        private bool LoadSearchState(string searchFilename)
        {
            try
            {
                MainForm.SearchState.LoadFromFile(searchFilename, false);
                return true;
            }
            catch (Exception ex)
            {
                this.eh.ShowMessage("Hakurajausta ei voitu ladata: " + ex.Message);
                return false;
            }
        }

        private void UpdateLastExportDate(string searchFilename, DateTime dateTime)
        {
            try
            {
                // The date is set in memory before saving; a failed save is only reported and does
                // not mark the export as failed.
                MainForm.SearchState.LastExport = dateTime;
                MainForm.SearchState.SaveToFile(searchFilename);
            }
            catch (Exception ex)
            {
                this.eh.ShowMessage("Hakurajauksen päivämäärän päivitys ei onnistunut: " + ex.Message);
            }
        }

        /// <summary>
        /// Tarkistaa, että kaikki ne parametrit, jotka annetaan taulukkoparametrina, on asetettu.
        /// Virheilmoitus asetetaan virheenkorjausolion kautta ohjelmatasolle.
        /// </summary>
        /// <param name="required">Vaadittavat parametrit</param>
        /// <param name="requiredBy">Parametri, joka vaatii muut parametrit</param>
        /// <returns>Tarkistuksen tulos: true, jos kaikki parametrit on asetettu, muutoin false</returns>
        private bool RequireOneValueCommandLineParameters(string[] required, string requiredBy)
        {
            // Checks every parameter instead of stopping at the first, so all missing ones are
            // reported in one run.
            bool success = true;
            foreach (string param in required)
            {
                if (!CommandLine.IsOneValueCommandLineSwitchDefined(param))
                {
                    this.eh.ShowMessage("Parametri " + requiredBy + " vaatii parametrin " + param + " toimiakseen.");
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// ikkuna aktivoidaan näkymättömänä, jotta se varmasti on käytössä ja ehtii latautumaan
        /// </summary>
        private void ActivateForm(Form form)
        {
            // Taskbar flag and opacity are saved and restored so the brief Show and Hide leave the
            // form as it was, with opacity 0 keeping it invisible meanwhile.
            bool showInTaskbar = form.ShowInTaskbar;
            double opacity = form.Opacity;
            form.ShowInTaskbar = false;
            form.Opacity = 0;
            form.Show();
            form.Hide();
            form.Opacity = opacity;
            form.ShowInTaskbar = showInTaskbar;
            // Processes pending window messages so the Load handling triggered by Show runs before
            // the export continues.
            Application.DoEvents();
        }
    }
}
