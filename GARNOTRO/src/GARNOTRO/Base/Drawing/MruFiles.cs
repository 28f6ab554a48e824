/*
 * Keeps a list of recently used file paths, newest first, stores it as XML through XmlSerializer
 * and shows it as Windows Forms menu items. Create instances through LoadFromXml(String) so that
 * RecentFilesXml is set, because AddRecentFile, RemoveRecentFile and menu clicks save at once
 * through SaveToXml(). Each save raises the static RecentFilesUpdatedEvent, which is shared by all
 * instances. A click on a menu item runs menuItem_Click, whose MenuClickEvent handler decides
 * through its bool result whether the path moves to the top or leaves the list.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace GARNOTRO.Base.Drawing
{
    /// <summary>
    /// Inmplements a list of Most Recently Used Files and a menu showing them
    /// </summary>
    [XmlRoot("MruFiles")]
    public class MruFiles
    {
        /// <summary>
        /// XmlSerializer calls this parameterless constructor before it applies saved values, so a
        /// loaded history starts with a limit of 4 and an empty list until the XML overrides them.
        /// </summary>
        public MruFiles()
        {
            this.nrRecentFilesToShow = 4;
            this.recentFiles = new System.Collections.ArrayList();
        }
        /// <summary>
        /// Load XML file with recent file history from the specified file
        /// </summary>
        /// <param name="recentFilesXml"></param>
        /// <returns></returns>
        public static MruFiles LoadFromXml(String recentFilesXml)
        {
            if (File.Exists(recentFilesXml))
            {
                // The Stream overload closes this stream itself, and the using block then disposes
                // it again, which Stream allows; malformed XML makes Deserialize throw
                // InvalidOperationException, which reaches the caller.
                using (System.IO.FileStream fs = new System.IO.FileStream(recentFilesXml, System.IO.FileMode.Open))
                {
                    MruFiles mru = LoadFromXml(fs);
                    // RecentFilesXml is a public read-write property, so it is also written to the
                    // XML; assigning it here makes the instance save back to the path it was read
                    // from, whatever value was stored.
                    mru.recentFilesXml = recentFilesXml;
                    return mru;
                }
            }
            else
            {
                // A missing file gives an empty history bound to that path; the file is first
                // created by the next save.
                MruFiles mru = new MruFiles();
                mru.recentFilesXml = recentFilesXml;
                return mru;
            }
        }
        public static MruFiles LoadFromXml(Stream recentFilesXml)
        {
            // This fresh instance is returned only for a null or unreadable stream; otherwise the
            // deserialized one replaces it.
            MruFiles mru = new MruFiles();

            // Return new history if no stream was given
            if (recentFilesXml == null || !recentFilesXml.CanRead) return mru;

            // Deserialize xml file to MruFiles object
            XmlSerializer xser = new XmlSerializer(typeof(MruFiles));
            TextReader textReader = new StreamReader(recentFilesXml);
            // The cast holds because the serializer was built for typeof(MruFiles); the
            // RecentFilesXml stored in the XML is kept as read.
            mru = (MruFiles)xser.Deserialize(textReader);

            // Closes the caller's stream, so the caller cannot read from it after this call.
            recentFilesXml.Close();

            return mru;
        }

        /** Save Recent Files History to the Stream in this.recentFilesXml*/
        public void SaveToXml(String recentFilesXml)
        {
            // Check if directory exists and attempt to create it if needed
            String dir = System.IO.Path.GetDirectoryName(recentFilesXml);
            // The folder is created first because a FileStream opened with Create makes the file
            // but not missing folders.
            if (!String.IsNullOrEmpty(dir) && !System.IO.Directory.Exists(dir)) System.IO.Directory.CreateDirectory(dir);

            // Open File for writing
            using (System.IO.FileStream fs = new System.IO.FileStream(recentFilesXml, System.IO.FileMode.Create))
            {
                // FileMode.Create truncates, so every save rewrites the whole history; the update
                // event fires only after this block completes, and not at all if writing throws.
                SaveToXml(fs);
            }

            // Indicate to someone that the file history was updated
            if (RecentFilesUpdatedEvent != null) RecentFilesUpdatedEvent();
        }
        private void SaveToXml(Stream recentFilesXml)
        {
            // Create Serializer for File History Object
            XmlSerializer xser = new XmlSerializer(typeof(MruFiles));
            // The writer is not disposed here; the FileStream beneath it is closed by the caller's
            // using block.
            TextWriter textWriter = new StreamWriter(recentFilesXml);
            xser.Serialize(textWriter, this);
        }
        /// <summary>
        /// Save Recent Files History to the Stream in this.recentFilesXml*/
        /// </summary>
        public void SaveToXml()
        {
            // Only the empty string is rejected here; a path that was never assigned is null and
            // passes this check.
            if (recentFilesXml == "") throw new Exception("recentFilesXml not specified");
            SaveToXml(recentFilesXml);
        }
        /// <summary>
        /// Adds a file name to the history of recently used
        /// files and move it to the top of the list
        /// </summary>
        /// <param name="file"></param>
        public void AddRecentFile(String file)
        {
            // Check if file is in the list of recently items
            int foundIndex = recentFiles.IndexOf(file);

            // ArrayList.IndexOf uses string equality, which is ordinal and case-sensitive, so
            // paths that differ only in case are separate entries; a path already at the top
            // leaves without a save or an event.
            if (foundIndex == 0) return;// The item found is already at the top. Do nothing.

            // The finally block saves whatever state the list reached, which also raises
            // RecentFilesUpdatedEvent; a failed save propagates out of AddRecentFile.
            try
            {
                if (foundIndex != -1)
                {
                    // If it is in the list, remove it and insert it at the top
                    recentFiles.RemoveAt(foundIndex);
                    // Moving an existing entry keeps the count, so no trimming is needed:
                    // [a,b,c,d] with c added gives [c,a,b,d].
                    recentFiles.Insert(0, file);
                }
                else
                {
                    // Prepend new item to the top
                    recentFiles.Insert(0, file);
                    // With a limit of 4, [a,b,c,d] with e added gives [e,a,b,c,d], then d is
                    // dropped to leave [e,a,b,c]; only one entry is dropped per insert.
                    if (recentFiles.Count > nrRecentFilesToShow)
                    {
                        recentFiles.RemoveAt(recentFiles.Count - 1);
                    }
                }
            }
            finally
            {
                // Write updates to recent files history to file
                SaveToXml();
            }
        }
        /// <summary>
        /// Remove the item from the list of recently used items.
        /// This can be used for example to remove files that DO NO LONGER EXIST.
        /// </summary>
        /// <param name="file">Name of the file (with path)</param>
        public void RemoveRecentFile(String file)
        {
            int foundIndex = recentFiles.IndexOf(file);
            // A path that is not in the list returns before the save, so no event is raised.
            if (foundIndex == -1) return;
            try
            {
                // Only the first occurrence is removed.
                recentFiles.RemoveAt(foundIndex);
            }
            finally
            {
                SaveToXml();
            }
        }
        /// <summary>
        /// List of recently used files
        /// </summary>
        [XmlElement("RecentFile")]
        public String[] Files
        {
            get
            {
                // Returns a copy, so changing the returned array does not change the history; the
                // serializer reads this to write one RecentFile element per path.
                String[] files = new String[recentFiles.Count];
                recentFiles.CopyTo(files);
                return files;
            }
            set
            {   // When deserializing this property will be called.
                // A null value leaves the current list in place.
                if (value == null) return;
                String[] files = (String[])value;
                // Clearing first makes loading replace the list rather than merge into it;
                // duplicates in the XML are kept as they are.
                recentFiles.Clear();
                foreach (String file in files) recentFiles.Add(file);
            }
        }
        /// <summary>
        /// Given a windows menu object it will add MenuItem items with the names of each 
        /// recent file. (This method is only available for Windows C# applications. If you need to use it
        /// in another language you might need to redefine the signature of this method as to be
        /// agaist VidLibNet generic interface, perhaps defining a Menu class to be understood by
        /// that API)
        /// </summary>
        /// <param name="mnuRecentFiles">The menu that will contain the list of recent files.</param>
        public void AddRecentFilesToMenu(ref MenuItem mnuRecentFiles)
        {
            // An empty history shows one disabled placeholder that is not wired to the click
            // handler.
            if (recentFiles.Count == 0)
            {
                MenuItem noRecentFiles = new MenuItem("No recent files");
                noRecentFiles.Enabled = false;

                mnuRecentFiles.MenuItems.Add(noRecentFiles);
                return;
            }
            // Items are appended to whatever mnuRecentFiles already holds; nothing is cleared
            // here, so a second call lists the files again.
            foreach (String recentFile in recentFiles)
            {
                // The item text is the full path, which menuItem_Click later uses to find the
                // entry in the list.
                mnuRecentFiles.MenuItems.Add(recentFile, new EventHandler(menuItem_Click));
            }
        }
        /** Name of the file containing the history of recent files. This is also the file with
         * which the object can serialize itself via LoadFromXml. */
        public String RecentFilesXml
        {
            get { return this.recentFilesXml; }
            set { this.recentFilesXml = value; }
        }
        /// <summary>
        /// Null after the constructor; LoadFromXml(String) or the RecentFilesXml setter must set it
        /// before any save.
        /// </summary>
        private String recentFilesXml;

        //----ARRAY LIST OF RECENTLY USED FILES ---
        private System.Collections.ArrayList recentFiles;
        /// <summary>
        /// Number of files in the history that need to be shown in the file menu
        /// item.
        /// </summary>
        [XmlElement("NrRecentFilesToShow")]
        public int NrRecentFilesToShow
        {
            get { return nrRecentFilesToShow; }
            set
            {
                // The list is trimmed only when the limit is lowered below its old value and below
                // the current count: with 4 entries and a limit of 4, setting 2 calls
                // RemoveRange(2, 2) and keeps the first two. Trimming here neither saves nor
                // raises an event, and negative values are stored untrimmed.
                if (value < nrRecentFilesToShow && value >= 0 && value < recentFiles.Count)
                {
                    recentFiles.RemoveRange(value, recentFiles.Count - value);
                }
                nrRecentFilesToShow = value;
            }
        }
        /// <summary>
        /// Starts at 4 from the constructor.
        /// </summary>
        private int nrRecentFilesToShow;

        /// <summary>
        /// A Delegate that is triggered internally whenever the file menu content was modified (adding or removing a file name to
        /// the file menu). This event is also triggered by SaveToXML whenever there are updates on the menu content.
        /// </summary>
        /// <returns>void</returns>
        public delegate void RecentFilesUpdatedHandler();
        /// <summary>
        /// A static event that is triggered when a files menu content is update.
        /// The delegate should return void.
        /// Example:
        /// MruFiles.RecentFilesUpdatedEvent += new MruFiles.RecentFilesUpdatedHandler(UpdateMenu);
        /// private void UpdateMenu()
        /// {
        ///     //...
        /// }
        /// </summary>
        public static event RecentFilesUpdatedHandler RecentFilesUpdatedEvent;

        // Defines a user-event that occurs whenever a recent file is clicked
        //  The menu item counterpart is shown in the "name" attribtue.
        public delegate bool MenuClickEventHandler(String filename);
        /// <summary>
        /// With several handlers attached, only the bool returned by the last handler is used.
        /// </summary>
        public event MenuClickEventHandler MenuClickEvent;
        private void menuItem_Click(Object sender, EventArgs e)
        {
            // Without a handler a click does nothing and the list stays unchanged.
            if (MenuClickEvent == null) return;
            MenuItem mnuSender = sender as MenuItem;
            if (mnuSender == null) return;
            bool removeFile = this.MenuClickEvent(mnuSender.Text); 
            if (removeFile == false)
            {
                // A false result removes the first matching entry, saves the history and raises
                // RecentFilesUpdatedEvent.
                recentFiles.Remove(mnuSender.Text);
                SaveToXml();
                if (RecentFilesUpdatedEvent != null) RecentFilesUpdatedEvent();
            }
            else
            {
                // A true result moves the path to the top through AddRecentFile, which saves only
                // if the path was not already first.
                AddRecentFile(mnuSender.Text);
            }
        }
    }
}
