/*
 * Shows an RSS feed as the drop-down of a ToolStripMenuItem and works the same way as the
 * classic-menu view. It creates the controller and subscribes to its begin, end, show and mark
 * events. It rebuilds the drop-down when the item list arrives and keeps two dictionaries that
 * link entries and feed items both ways. A checked entry means the item is unread, a click opens
 * it through the controller, and nothing loads until Controller.Fetch is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.XPath;
using System.Windows.Forms;

namespace GARNOTRO.Base.Drawing.UI
{
    public class RssFeedViewToolStripMenu
    {
        private RssFeedController controller;
        private ToolStripMenuItem menuItemRoot;
        /// <summary>
        /// Click lookup: maps each created entry back to the feed item it opens.
        /// </summary>
        private Dictionary<ToolStripMenuItem, RssItem> menuLinks = new Dictionary<ToolStripMenuItem, RssItem>();
        /// <summary>
        /// Reverse lookup that the mark events use to reach the entry whose check state must
        /// change.
        /// </summary>
        private Dictionary<RssItem, ToolStripMenuItem> rssLinks = new Dictionary<RssItem, ToolStripMenuItem>();
        public RssFeedController Controller
        {
            get { return controller; }
        }
        public bool UseFeedChannelTitleInsideMenuForTopHeader { get; set; }
        public bool UseFeedChannelTitleForMenuRoot { get; set; }

        public RssFeedViewToolStripMenu(string feedURL, ToolStripMenuItem menuItemRoot, string cacheDirectory)
        {
            controller = new RssFeedController(feedURL, cacheDirectory);

            controller.ShowFeedItemsEvent += new RssFeedController.ShowFeedItemsHandler(controller_ShowFeedItemsEvent);
            controller.MarkAsReadEvent += new RssFeedController.MarkAsReadHandler(controller_MarkAsReadEvent);
            controller.MarkAsUnreadEvent += new RssFeedController.MarkAsUnreadHandler(controller_MarkAsUnreadEvent);
            controller.BeginUpdateEvent += new RssFeedController.BeginUpdateHandler(controller_BeginUpdateEvent);
            controller.EndUpdateEvent += new RssFeedController.EndUpdateHandler(controller_EndUpdateEvent);

            this.menuItemRoot = menuItemRoot;
        }

        /// <summary>
        /// On error the drop-down shows only the message. On success the "Updating..." entry stays
        /// until the show handler clears the list.
        /// </summary>
        private void controller_EndUpdateEvent(RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                menuItemRoot.DropDownItems.Clear();
                menuItemRoot.DropDownItems.Add(e.Error.Message);
            }
        }

        /// <summary>
        /// Appended after the current entries; either the show handler or the error handler removes
        /// it.
        /// </summary>
        private void controller_BeginUpdateEvent()
        {
            menuItemRoot.DropDownItems.Add("Updating...");
        }

        /// <summary>
        /// Needs the item to be in rssLinks already. The controller sends mark events only after
        /// the list has been shown, which is when these entries exist.
        /// </summary>
        private void controller_MarkAsUnreadEvent(RssItem ri)
        {
            ToolStripMenuItem mi = rssLinks[ri];
            mi.Checked = true;
        }

        private void controller_MarkAsReadEvent(RssItem ri)
        {
            ToolStripMenuItem mi = rssLinks[ri];
            mi.Checked = false;
        }

        /// <summary>
        /// Clears the drop-down and rebuilds it. A non-empty channel title can rename the root and
        /// add a disabled header with a ToolStripSeparator below it. Separator items become
        /// ToolStripSeparators, and every other item becomes a checkable entry wired to the click
        /// handler.
        /// </summary>
        private void controller_ShowFeedItemsEvent(List<RssItem> rssItems, string channelTitle)
        {
            menuItemRoot.DropDownItems.Clear();

            if(!string.IsNullOrEmpty(channelTitle))
            {
                if (UseFeedChannelTitleForMenuRoot)
                    menuItemRoot.Text = channelTitle;

                if (UseFeedChannelTitleInsideMenuForTopHeader)
                {
                    ToolStripMenuItem titleMenu = new ToolStripMenuItem(channelTitle);
                    titleMenu.Enabled = false;
                    menuItemRoot.DropDownItems.Add(titleMenu);
                    menuItemRoot.DropDownItems.Add(new ToolStripSeparator());
                }

            }

            foreach(RssItem ri in rssItems)
            {
                if (!ri.IsSeparator)
                {
                    ToolStripMenuItem mi = new ToolStripMenuItem(ri.Title);
                    mi.Checked = ri.Unread;
                    mi.Click += new EventHandler(mi_Click);

                    menuItemRoot.DropDownItems.Add(mi);
                    menuLinks[mi] = ri;
                    rssLinks[ri] = mi;
                }
                else
                {
                    ToolStripSeparator mi = new ToolStripSeparator();
                    menuItemRoot.DropDownItems.Add(mi);
                }
            }
        }

        /// <summary>
        /// Only entries created in the show handler get this handler, so the lookup always finds
        /// their feed item.
        /// </summary>
        private void mi_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mi = sender as ToolStripMenuItem;
            controller.OpenLink(menuLinks[mi]);
        }
    }
}
