/*
 * Maps error codes to Finnish message texts and sends each message to every registered output,
 * such as a message box, a log file or the console. An instance carries its own code table, filled
 * in the constructor, and a list of silent messages that are collected instead of shown. The
 * static methods build a fresh table of the output, database link and converter codes on each
 * call. All writing goes through ShowError into WriteErrorToOutputs, which uses the static output
 * list shared by every instance. Outputs must therefore be registered with AddOutput before the
 * first message is written.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class ErrorHandler : NPSoundings.Common.IErrorHandler
    {
        private string lastError = "";
        /// <summary>
        /// Code-to-text table used by Show. Keys must be unique, because Dictionary.Add throws on a
        /// duplicate code.
        /// </summary>
        private Dictionary<string, string> et = new Dictionary<string, string>();
        /// <summary>
        /// Silent messages in the order they were reported; read them back with GetSilentMessages.
        /// </summary>
        private List<string> errors;
        public NPSoundings.Common.TopMostDisabler topMostDisabler;
        
        /// <summary>
        /// Fills the table with every group: data handler (D), database link (B), output and
        /// drawing (O, G) and converter (C) codes.
        /// </summary>
        public ErrorHandler()
        {
            AddErrorsToTable();
            errors = new List<string>();
        }

        /// <summary>
        /// Only "Output" or "OracleLink" fill the table, each with that one group. Any other value
        /// leaves the table empty, so Show then reports every code as unknown.
        /// </summary>
        public ErrorHandler(string specific)
        {
            if (specific == "Output")
            {
                AddOutputErrors();
            }
            if (specific == "OracleLink")
            {
                AddOracleLinkErrors(ref et);
            }
            errors = new List<string>();
        }
        #region Interface methods
        /// <summary>
        /// Writes "code: text", or "code: unknown error." when this instance's table lacks the
        /// code.
        /// </summary>
        public void Show(string errno)
        {
            ShowError(errno, ref et);
        }

        public virtual void ShowMessage(string error)
        {
            ShowError(error);
        }

        /// <summary>
        /// Adds a "silent" message.
        /// A "silent" message will be pushed to an array of "silently" reported error messages,
        /// but no immediate message will be output.
        /// All silent messages are to be queried manually, by calling GetSilentMessages.
        /// </summary>
        /// <param name="error"></param>
        public void SilentMessage(string error)
        {
            errors.Add(error);
        }

        /// <summary>
        /// Clear all silenetly reported error messages.
        /// </summary>
        public void ClearSilentMessages()
        {
            errors.Clear();
        }

        public List<string> GetSilentMessages()
        {
            return GetSilentMessages(false);
        }

        public List<string> GetSilentMessages(bool ClearSilentMessages)
        {
            // Copies the list first, so clearing afterwards doesn't empty the returned list and
            // later silent messages don't change it.
            List<string> PrivateSilentMessages = new List<string>(errors.ToArray());
            if (ClearSilentMessages)
                this.ClearSilentMessages();
            return PrivateSilentMessages;
        }
        #endregion

        #region Interface static methods

        /// <summary>
        /// The static table has no D codes, so data handler codes print as unknown here. The table
        /// is rebuilt on every call.
        /// </summary>
        public static void ShowStatic(string errno)
        {
            Dictionary<string, string> errTable = new Dictionary<string, string>();
            AddOutputErrors(ref errTable);
            AddOracleLinkErrors(ref errTable);
            AddNpConverterErrors(ref errTable);
            ShowError(errno, ref errTable);
        }

        /// <summary>
        /// Same as ShowStatic, with "\nObject: " and the data appended to the message, whether the
        /// code is known or not.
        /// </summary>
        public static void ShowStatic(string errno, string data)
        {
            Dictionary<string, string> errTable = new Dictionary<string, string>();
            AddOutputErrors(ref errTable);
            AddOracleLinkErrors(ref errTable);
            AddNpConverterErrors(ref errTable);
            ShowError(errno, ref errTable, data);
        }

        public static string GetStatic(string errno)
        {
            Dictionary<string, string> errTable = new Dictionary<string, string>();
            AddOutputErrors(ref errTable);
            AddOracleLinkErrors(ref errTable);
            AddNpConverterErrors(ref errTable);
            // Returns "" for an unknown code instead of an unknown-error text.
            if (errTable.ContainsKey(errno))
            {
                return errTable[errno];
            }
            return "";
        }

        public static void ShowStaticMessage(string error)
        {
            ShowError(error);
        }

        #endregion

        #region Get
        public string LastError
        {
            get
            {
                return lastError;
            }
        }

        public Dictionary<string, string> ErrorDefinitions
        {
            get
            {
                // The instance's own dictionary is returned, so a caller's changes alter what Show
                // prints.
                return et;
            }
        }

        #endregion

        /// <summary>
        /// Each group is added once, which keeps the keys distinct. Returns the number of codes: 4
        /// D + 5 B + 5 O/G + 2 C = 16.
        /// </summary>
        private int AddErrorsToTable()
        {
            AddMainFormErrors();
            AddDataHandlerErrors();
            AddOracleLinkErrors(ref et);
            AddOutputErrors();
            AddNpConverterErrors();
            return et.Count;
        }

        private void AddMainFormErrors()
        {
        }

        private void AddDataHandlerErrors()
        {
            et.Add("D0000", "Ohjelman sisäinen virhe: GridControl oliota ei löytynyt.\nMuutoksia ei voitu tallentaa.");
            et.Add("D0001", "Virhe: kairausta ei voitu lisätä tietokantaan");
            et.Add("D0002", "Ohjelman sisäinen virhe: GridControl oliota ei löytynyt.");
            et.Add("D0003", "Ohjelman sisäinen virhe: GridView oliota ei löytynyt.");
        }

        private void AddOutputErrors()
        {
            AddOutputErrors(ref et);
        }

        private void AddNpConverterErrors()
        {
            AddNpConverterErrors(ref et);
        }

        private static void AddOutputErrors(ref Dictionary<string, string> et)
        {
            et.Add("O0000", "Sisäinen virhe: koordinaatteja ei voitu muuttaa oikeaan muotoon.");
            et.Add("G0000", "Sisäinen virhe: virhe tyhjennettäessä piirtoikkunaa.");
            et.Add("G0001", "Sisäinen virhe: piirtoikkunaan piirtäminen epäonnistui.");
            et.Add("O0002", "Virhe: asetuksia ei voitu kirjoittaa käyttäjäkohtaiseen hakemistoon.");
            et.Add("O0003", "Sisäinen virhe: oletusasetuksia ei voitu hakea.");
        }
        private static void AddOracleLinkErrors(ref Dictionary<string, string> et)
        {
            et.Add("B0000", "Virhe: tietokantayhteys ei ole päällä.");
            et.Add("B0001", "Virhe: kairauksen olemassaoloa ei voitu varmistaa.");
            et.Add("B0002", "Virhe: taulua ei löytynyt tietokannasta.");
            et.Add("B0003", "Virhe: taulun muutoksia ei voitu hakea.");
            et.Add("B0004", "Virhe: tietokannasta puuttuu perustietotauluja.\nTarkista tietokanta. Tietokantayhteys suljetaan.");
        }
        private static void AddNpConverterErrors(ref Dictionary<string, string> et)
        {
            et.Add("C0000", "Virhe: numeroa ei voitu muuttaa merkkijonoksi.");
            et.Add("C0001", "Virhe: merkkijonoa ei voitu muuttaa numeroksi.");
        }

        private static void ShowError(string errno, ref Dictionary<string, string> et)
        {
            // A null code, or a code whose text is null, falls to the unknown branch. A null code
            // prints as ": unknown error." because concatenating null adds nothing.
            if (et != null && errno != null && et.ContainsKey(errno) && et[errno] != null)
            {
                WriteErrorToOutputs(errno + ": " + et[errno]);
            }
            else
            {
                WriteErrorToOutputs(errno + ": unknown error.");
            }
        }
        private static void ShowError(string errno, ref Dictionary<string, string> et, string data)
        {
            if (et != null && errno != null && et.ContainsKey(errno) && et[errno] != null)
            {
                WriteErrorToOutputs(errno + ": " + et[errno] + "\nObject: " + data);
            }
            else
            {
                WriteErrorToOutputs(errno + ": unknown error." + "\nObject: " + data);
            }
        }
        private static void ShowError(string error)
        {
            // Null or empty text becomes "Unknown error.", so outputs never receive an empty
            // message from here.
            if (error != null && error != "")
            {
                WriteErrorToOutputs(error);
            }
            else
            {
                WriteErrorToOutputs("Unknown error.");
            }
        }
        private static void WriteErrorToOutputs(string error)
        {
            // Iterates over a copy because a failing LogFileOutput removes itself and adds a
            // replacement during this loop, which would break enumeration of the live list.
            // Building the copy throws if no output was ever added.
            foreach (IOutputType output in new List<IOutputType>(outputs))
            {
                output.Write(error);
            }
        }

        #region Output type management

        /// <summary>
        /// Interface for output types which the error handler writes its messages to.
        /// 
        /// The error handler can have an unlimited amount of output types.
        /// </summary>
        public interface IOutputType
        {
            void Write(string message);
        }

        public class MessageBoxOutput : IOutputType
        {
            #region IOutputType Members

            public void Write(string message)
            {
                if (string.IsNullOrEmpty(message))
                {
                    return;
                }

                MessageBox.Show(message);
            }

            #endregion
        }

        public class LogFileOutput : IOutputType
        {
            /// <summary>
            /// Path written to. Set it after construction to log elsewhere; writing falls back to
            /// DEFAULT_LOG_FILE when this path fails.
            /// </summary>
            public string LogFile = DEFAULT_LOG_FILE;

            /// <summary>
            /// NPSoundingsEditor_log.txt in the user's Personal (Documents) folder.
            /// </summary>
            public static readonly string DEFAULT_LOG_FILE =
                Environment.GetFolderPath(Environment.SpecialFolder.Personal) +
                Path.DirectorySeparatorChar + "NPSoundingsEditor_log.txt";

            #region IOutputType Members

            public void Write(string message)
            {
                if (string.IsNullOrEmpty(message))
                {
                    return;
                }
                try
                {
                    // AppendText creates the file when it is missing, and the using block closes
                    // it after each message, so every write opens the file anew.
                    using (StreamWriter w = File.AppendText(LogFile))
                    {
                        // Timestamp in the current culture's default date and time format.
                        string timestamp = DateTime.Now.ToString();
                        w.WriteLine(string.Format("[{0}]: {1}", timestamp, message));
                    }
                }
                catch (Exception)
                {
                    // A failure at the default path is swallowed and that message is lost. For any
                    // other path, this output is swapped for one at the default path.
                    if (LogFile != DEFAULT_LOG_FILE)
                    {
                        //Remove this output type; it's not functioning.
                        RemoveOutput(this);
                        LogFileOutput defaultLogFileOutput = new LogFileOutput();
                        AddOutput(defaultLogFileOutput);
                        // This notice goes through all registered outputs, the new default log
                        // included, before the original message is written.
                        ShowStaticMessage("Määritettyyn lokitiedostoon ei voi kirjoittaa. Käytetään vakiosijaintia.");
                        // The replacement isn't in the copy that WriteErrorToOutputs is iterating,
                        // so the original message is written to it here, once.
                        defaultLogFileOutput.Write(message);
                    }
                }
            }

            #endregion
        }

        public class ConsoleOutput : IOutputType
        {
            #region IOutputType Members

            /// <summary>
            /// Writes message to the console using Console.WriteLine.
            /// </summary>
            /// <param name="message">Message to be written.</param>
            public void Write(string message)
            {
                // Unlike the other outputs, this one also writes empty messages, as blank lines.
                Console.WriteLine(message);
            }

            #endregion
        }
        
        /// <summary>
        /// Shared by all instances and the static methods. Stays null until the first AddOutput.
        /// </summary>
        private static List<IOutputType> outputs;

        /// <summary>
        /// Adds an output type.
        /// 
        /// Add an object implementing <see cref="ErrorHandler.IOutputType"/> to enable
        /// writing error output to that type.
        /// 
        /// For an example, check <see cref="ErrorHandler.ConsoleOutput"/> and <see cref="ErrorHandler.LogFileOutput"/>.
        /// </summary>
        /// <example>
        /// <code>
        /// ErrorHandler.AddOutput(new ErrorHandler.ConsoleOutput());
        /// ErrorHandler.AddOutput(new ErrorHandler.LogFileOutput());
        /// ErrorHandler.ShowStaticMessage("Hello World!");
        /// </code>
        /// </example>
        /// <param name="output">Output type.</param>
        public static void AddOutput(IOutputType output)
        {
            if (outputs == null)
            {
                outputs = new List<IOutputType>();
            }
            // The same output can be added twice and will then write each message twice.
            outputs.Add(output);
        }
        
        /// <summary>
        /// Removes an output type.
        /// </summary>
        /// <param name="output">Output type.</param>
        public static void RemoveOutput(IOutputType output)
        {
            // Removes only the first matching entry. Throws when no output was ever added, since
            // the list is still null.
            outputs.Remove(output);
        }
        
        public static List<IOutputType> GetOutputs()
        {
            // Returns the live list, or null before any AddOutput. Changes made by the caller
            // affect where messages go.
            return outputs;
        }
        

        #endregion
    }
}
