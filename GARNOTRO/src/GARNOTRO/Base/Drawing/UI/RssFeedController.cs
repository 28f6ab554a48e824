/*
 * Downloads an RSS feed on a background worker, falls back to a cached copy on disk, and turns the
 * channel's items into RssItem objects for a view. The flow is fixed: Fetch starts bwFeed, whose
 * DoWork fills xpathDoc. The completion handler then parses the items, raises ShowFeedItemsEvent
 * and starts bwCacheFiles, which downloads the files of items flagged for local caching. Read or
 * unread state lives on disk as empty marker files named by the MD5 of each link, and OpenLink
 * marks an item read before opening it. The workers share xpathDoc, rssItems, pdfCached,
 * refreshCache and initialPopulation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace GARNOTRO.Base.Drawing.UI
{
    public class RssFeedController
    {
        private XPathDocument xpathDoc;
        private string feedURL;
        /// <summary>
        /// Set once ShowFeedItemsEvent has been raised. Mark events are only forwarded after that,
        /// because the views can only find menu entries for items they have been shown.
        /// </summary>
        private bool shownFeedItems;
        private System.Text.Encoding forceEncoding;
        private string cacheDirectory;
        /// <summary>
        /// Set when freshly downloaded feed text differs from the cached copy; it makes the cache
        /// worker download files again even if they already exist.
        /// </summary>
        private bool refreshCache;
        private BackgroundWorker bwFeed = new BackgroundWorker();
        private BackgroundWorker bwCacheFiles = new BackgroundWorker();
        /// <summary>
        /// Set when no cached feed file existed yet. On that first population every parsed item is
        /// marked read instead of unread.
        /// </summary>
        private bool initialPopulation;
        /// <summary>
        /// Holds only items flagged cacheLocally. The value stays null until the cache worker
        /// stores the local file path, and OpenLink reads it under a lock on the item.
        /// </summary>
        private Dictionary<RssItem, string> pdfCached = new Dictionary<RssItem, string>();
        private List<RssItem> rssItems = new List<RssItem>();
        /// <summary>
        /// Counts feed items only, not the separators inserted after them.
        /// </summary>
        private int maximumNumberOfEntries = 100;

        public string ChannelTitle { get; set; }

        public int MaximumNumberOfEntries
        {
            get { return maximumNumberOfEntries; }
            set { maximumNumberOfEntries = value; }
        }
        public RssFeedController(string feedURL, string cacheDirectory)
        {
            this.feedURL = feedURL;
            this.cacheDirectory = cacheDirectory;
        }
        /// <summary>
        /// Returns at once while a fetch is still running. Removing each handler before adding it
        /// keeps repeated calls from attaching it twice, because removing a delegate that is not
        /// attached does nothing.
        /// </summary>
        public void Fetch()
        {
            if (bwFeed.IsBusy)
                return;

            if (BeginUpdateEvent != null)
                BeginUpdateEvent();

            bwFeed.DoWork -= new DoWorkEventHandler(bwFeed_DoWork);
            bwFeed.DoWork += new DoWorkEventHandler(bwFeed_DoWork);
            bwFeed.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bwFeed_RunWorkerCompleted);
            bwFeed.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwFeed_RunWorkerCompleted);
            bwFeed.RunWorkerAsync();
        }

        /// <summary>
        /// EndUpdateEvent is raised first, even on error, so a view can replace its placeholder
        /// with the error text. Parsing happens only on success.
        /// </summary>
        private void bwFeed_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (EndUpdateEvent != null)
                EndUpdateEvent(e);

            if (e.Error != null)
                return;

            if (xpathDoc == null)
                return;

            bwCacheFiles.DoWork -= new DoWorkEventHandler(bwCacheFiles_DoWork);
            bwCacheFiles.DoWork += new DoWorkEventHandler(bwCacheFiles_DoWork);
            bwCacheFiles.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bwCacheFiles_RunWorkerCompleted);
            bwCacheFiles.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwCacheFiles_RunWorkerCompleted);

            XPathNavigator navigator = xpathDoc.CreateNavigator();
            // The prefix lets the XPath queries below reach the feed's extension elements in that
            // namespace.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(navigator.NameTable);
            nsmgr.AddNamespace("cyvovo", "http://www.cyvovo.fi/");

            XPathNavigator titleNavigator = navigator.SelectSingleNode("/rss/channel/title");

            if (titleNavigator != null)
                this.ChannelTitle = titleNavigator.Value;

            XPathNodeIterator menuItems = navigator.Select("/rss/channel/item");

            rssItems = new List<RssItem>();

            int i = 0;
            while (menuItems.MoveNext())
            {
                try
                {
                    // An item without a title or link element makes Value throw on null, and the
                    // catch below skips that item without counting it.
                    string title = menuItems.Current.SelectSingleNode("title").Value;
                    string link = menuItems.Current.SelectSingleNode("link").Value;
                    bool menuSeparator = menuItems.Current.SelectSingleNode("cyvovo:menuSeparator", nsmgr) != null;
                    bool cacheFile = menuItems.Current.SelectSingleNode("cyvovo:cacheLocally", nsmgr) != null;

                    RssItem ri = new RssItem();
                    ri.Title = title;
                    ri.CacheFile = cacheFile;
                    ri.URL = link;

                    if (cacheFile)
                        pdfCached[ri] = null;

                    // On a later fetch, an item whose .read marker file is missing is marked
                    // unread; an item that already has one keeps the state RssItem was created
                    // with.
                    if (initialPopulation)
                        OnMarkAsRead(ri);
                    else if (!File.Exists(GetReadfile(link)))
                        OnMarkAsUnread(ri);

                    rssItems.Add(ri);

                    // The separator goes directly after its item, so the view shows a dividing
                    // line below that entry.
                    if(menuSeparator)
                    {
                        RssItem riSeparator = new RssItem();
                        riSeparator.IsSeparator = true;
                        rssItems.Add(riSeparator);
                    }

                    i++;

                    // With the default of 100, the loop stops right after the 100th counted item,
                    // including any separator that follows it.
                    if (i >= MaximumNumberOfEntries)
                        break;
                }catch
                {
                    //Ignore
                }
            }

            if (!bwCacheFiles.IsBusy)
                bwCacheFiles.RunWorkerAsync();

            // The list is only handed over, and mark events only enabled, when some view listens.
            if (ShowFeedItemsEvent != null)
            {
                shownFeedItems = true;
                ShowFeedItemsEvent(rssItems, this.ChannelTitle);
            }

        }

        private void bwCacheFiles_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            
        }
        /// <summary>
        /// Runs on the cache worker thread after the list is built. Each flagged web link is
        /// downloaded to a temporary file, moved over the cached file, and compared by hash with
        /// the previous copy.
        /// </summary>
        private void bwCacheFiles_DoWork(object sender, DoWorkEventArgs e)
        {
            foreach (RssItem ri in rssItems)
            {
                if (pdfCached.ContainsKey(ri))
                {
                    try
                    {
                        if (!IsWebLink(ri.URL))
                            continue;

                        Uri uri = new Uri(ri.URL);
                        string filename = Path.Combine(this.CacheDirectory, uri.Segments[uri.Segments.Length - 1]);
                        // Downloading to a separate temporary name keeps an interrupted download
                        // from replacing the existing cached file.
                        string tempfilename = filename + ".temp";

                        bool fileExists = File.Exists(filename);

                        if (File.Exists(tempfilename))
                            File.Delete(tempfilename);

                        //If we have a local cache then don't download the actual file.
                        if (fileExists && !refreshCache)
                        {
                            // Locks on the same item as OpenLink, so the path is not changed while
                            // a link is being opened.
                            lock (ri)
                            {
                                pdfCached[ri] = filename;
                            }
                            continue;
                        }

                        //Refresh cache
                        string hash1 = GetMD5HashFromFile(filename);
                        using (WebClient wc = new WebClient())
                            wc.DownloadFile(ri.URL, tempfilename);

                        //if file not equals then send refresh event
                        if (File.Exists(filename))
                            File.Delete(filename);
                        File.Move(tempfilename, filename);
                            

                        lock (ri)
                        {
                            pdfCached[ri] = filename;
                        }

                        string hash2 = GetMD5HashFromFile(filename);

                        // Only a file that existed before and whose content hash changed marks its
                        // item unread again.
                        if (hash1 != null && hash1 != hash2)
                        {
                            //Mark as unread
                            OnMarkAsUnread(ri);
                        }
                    }catch
                    {
                        //Ignore
                    }
                }
            }
        }
        /// <summary>
        /// Returns null for a missing or unreadable file. FileShare.ReadWrite lets the hash be read
        /// while another process has the file open.
        /// </summary>
        private string GetMD5HashFromFile(string fileName)
        {
            if (!File.Exists(fileName))
                return null;

            try
            {
                using (var file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    return CalculateMD5Hash(file);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Hashes the UTF-16 bytes of the string; the result gives stable file names for feed URLs
        /// and links across runs.
        /// </summary>
        private string GetMD5HashFromString(string s)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] ba = Encoding.Unicode.GetBytes(s);
                ms.Write(ba, 0, ba.Length);

                ms.Seek(0, SeekOrigin.Begin);

                return CalculateMD5Hash(ms);
            }
        }

        /// <summary>
        /// Returns the 16-byte MD5 as 32 lowercase hex characters, or null if hashing fails.
        /// </summary>
        private string CalculateMD5Hash(Stream s)
        {
            try
            {
                MD5 md5 = new MD5CryptoServiceProvider();
                var hash = md5.ComputeHash(s);

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                    sb.Append(hash[i].ToString("x2"));

                return sb.ToString();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Each feed URL maps to its own file in the rss subfolder, named by the URL's hash plus
        /// .xml.
        /// </summary>
        private string FeedCacheFile
        {
            get
            {
                string filename = GetMD5HashFromString(feedURL.ToString()) + ".xml";

                return Path.Combine(this.RssCacheDirectory, filename);
            }
        }
        /// <summary>
        /// Throwing here turns the failure into e.Error in the completion handler. Clearing
        /// xpathDoc first drops any document left from an earlier fetch.
        /// </summary>
        private void bwFeed_DoWork(object sender, DoWorkEventArgs e)
        {
            string error = "";
            string feedText = LoadFeedDataFromWeb(ref error);

            if (feedText == null)
            {
                if (!File.Exists(FeedCacheFile))
                {
                    //No feed or cache available
                    xpathDoc = null;
                    throw new WebException(error);
                }
                else
                {
                    //We have a local cache
                    using (var sr = new StreamReader(FeedCacheFile))
                        feedText = sr.ReadToEnd();
                }
            }

            //Ok, load the feed data to the XPath document
            xpathDoc = new XPathDocument(new StringReader(feedText));
        }
        /// <summary>
        /// Compares the downloaded text with the cached copy to set refreshCache, or sets
        /// initialPopulation if no cache exists, then overwrites the cache. Any exception,
        /// including a cache write error, yields null plus a message, so the caller falls back to
        /// the cache.
        /// </summary>
        private string LoadFeedDataFromWeb(ref string error)
        {
            try
            {
                Uri uri = new Uri(feedURL);
                string feedText;
                using (WebClient wc = new WebClient())
                {
                    if (ForceEncoding != null)
                        wc.Encoding = ForceEncoding;

                    feedText = wc.DownloadString(uri);
                }

                //If feed entry was updated we want to force a file refresh
                if (File.Exists(FeedCacheFile))
                {
                    using (var sr = new StreamReader(FeedCacheFile))
                    {
                        string currentCache = sr.ReadToEnd();

                        if (currentCache != feedText)
                            refreshCache = true;
                    }
                }
                else
                {
                    initialPopulation = true;
                }

                using (var sw = new StreamWriter(FeedCacheFile))
                    sw.Write(feedText);

                return feedText;
            }
            catch (Exception ex)
            {
                error = "Error: Could not download URL '" + feedURL + "':\n" + ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Marks the item read first, then opens the cached PDF from disk if it exists. Otherwise
        /// the URL is passed to the shell, but only for http or https links. Every failure ends in
        /// a message box and nothing is rethrown.
        /// </summary>
        public void OpenLink(RssItem ri)
        {
            lock (ri)
            {
                try
                {
                    string filename = null;

                    OnMarkAsRead(ri);

                    if (pdfCached.TryGetValue(ri, out filename))
                    {
                        if (filename != null)
                        {
                            //Only a cached PDF is opened from the disk; anything else, or a file we can't find, is opened online.
                            if (File.Exists(filename) && Path.GetExtension(filename).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                            {
                                Process.Start(filename);
                                return;
                            }                              
                        }
                    }

                    if (!IsWebLink(ri.URL))
                        throw new InvalidOperationException("Unsupported link: " + ri.URL);

                    Process.Start(ri.URL);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Failed to open link." + "\n\n" + "Detailed error:" + e.Message);
                }
            }
        }
        /// <summary>
        /// True only for absolute http or https URIs; a relative path or a file: URI returns false.
        /// </summary>
        private static bool IsWebLink(string link)
        {
            Uri uri;
            return Uri.TryCreate(link, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
        /// <summary>
        /// Read state is a pair of marker files: the .unread file is deleted and an empty .read
        /// file created. The using block releases the new file's handle at once. File errors are
        /// swallowed, but Unread is already set.
        /// </summary>
        private void OnMarkAsRead(RssItem ri)
        {
            try
            {
                ri.Unread = false;
                string unread = GetUnreadfile(ri.URL);
                string read = GetReadfile(ri.URL);

                if (File.Exists(unread))
                    File.Delete(unread);
                if(!File.Exists(read))
                    using(File.Create(read)){};

                if (shownFeedItems && MarkAsReadEvent != null)
                    MarkAsReadEvent(ri);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Mirrors OnMarkAsRead: it deletes the .read marker, creates an empty .unread marker and
        /// raises the unread event only after a list has been shown.
        /// </summary>
        private void OnMarkAsUnread(RssItem ri)
        {
            try
            {
                ri.Unread = true;
                string unread = GetUnreadfile(ri.URL);
                string read = GetReadfile(ri.URL);

                if (File.Exists(read))
                    File.Delete(read);
                if (!File.Exists(unread))
                    using (File.Create(unread)) { };

                if (shownFeedItems && MarkAsUnreadEvent != null)
                        MarkAsUnreadEvent(ri);

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// The same link always maps to the same marker file, which keeps its read state across
        /// runs.
        /// </summary>
        private string GetUnreadfile(string link)
        {
            return Path.Combine(RssCacheDirectory,
                GetMD5HashFromString(link) + ".unread");
        }
        private string GetReadfile(string link)
        {
            return Path.Combine(RssCacheDirectory,
                GetMD5HashFromString(link) + ".read");
        }
        /// <summary>
        /// Creates the directory on first access, so every path built from it exists.
        /// </summary>
        private string CacheDirectory
        {
            get
            {
                if (!Directory.Exists(cacheDirectory))
                    Directory.CreateDirectory(cacheDirectory);

                return cacheDirectory;
            }
        }
        private string RssCacheDirectory
        {
            get
            {
                var path = Path.Combine(this.CacheDirectory, "rss");

                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                return path;
            }
        }

        /// <summary>
        /// When null, WebClient decodes the feed with its default encoding.
        /// </summary>
        public Encoding ForceEncoding
        {
            get { return forceEncoding; }
            set { forceEncoding = value; }
        }

        #region Events

        /// <summary>
        /// Raised by Fetch just before the feed worker starts.
        /// </summary>
        public delegate void BeginUpdateHandler();
        public event BeginUpdateHandler BeginUpdateEvent;

        /// <summary>
        /// Raised when the feed worker ends; Error is set if neither a download nor a cached copy
        /// was available.
        /// </summary>
        public delegate void EndUpdateHandler(RunWorkerCompletedEventArgs e);
        public event EndUpdateHandler EndUpdateEvent;

        public delegate void ShowFeedItemsHandler(List<RssItem> rssItems, string channelTitle);
        public event ShowFeedItemsHandler ShowFeedItemsEvent;

        public delegate void MarkAsReadHandler(RssItem ri);
        public event MarkAsReadHandler MarkAsReadEvent;

        public delegate void MarkAsUnreadHandler(RssItem ri);
        public event MarkAsUnreadHandler MarkAsUnreadEvent;

        #endregion
    }
}
