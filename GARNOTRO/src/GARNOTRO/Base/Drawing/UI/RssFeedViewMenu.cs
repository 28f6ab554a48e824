/*
 * Shows an RSS feed as the children of a classic MenuItem. It creates the controller, subscribes
 * to its events and rebuilds the submenu when the controller hands over the item list. A check
 * mark means an item is unread, and clicking an entry asks the controller to open it. Loading
 * starts only when Controller.Fetch is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.XPath;
using System.Windows.Forms;

namespace GARNOTRO.Base.Drawing.UI
{
    public class RssFeedViewMenu
    {
        private RssFeedController controller;
        private MenuItem menuItemRoot;
        /// <summary>
        /// Click lookup: maps each created menu entry back to its feed item.
        /// </summary>
        private Dictionary<MenuItem, RssItem> menuLinks = new Dictionary<MenuItem, RssItem>();
        /// <summary>
        /// Reverse lookup that the mark events use to find the entry whose check state must change.
        /// </summary>
        private Dictionary<RssItem, MenuItem> rssLinks = new Dictionary<RssItem, MenuItem>();

        public RssFeedController Controller
        {
            get { return controller; }
        }
        public bool UseFeedChannelTitleInsideMenuForTopHeader { get; set; }
        public bool UseFeedChannelTitleForMenuRoot { get; set; }
        public RssFeedViewMenu(string feedURL, MenuItem menuItemRoot, string cacheDirectory)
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
        /// On error the whole submenu is replaced by the message. On success the placeholder stays
        /// until the show handler clears the submenu.
        /// </summary>
        private void controller_EndUpdateEvent(RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                menuItemRoot.MenuItems.Clear();
                menuItemRoot.MenuItems.Add(e.Error.Message);
            }
        }

        /// <summary>
        /// The placeholder is appended after the existing entries and removed when either later
        /// handler clears the submenu.
        /// </summary>
        private void controller_BeginUpdateEvent()
        {
            menuItemRoot.MenuItems.Add("Updating...");
        }

        /// <summary>
        /// The indexer needs the item to have been added by the show handler; the controller raises
        /// mark events only after a list has been shown.
        /// </summary>
        private void controller_MarkAsUnreadEvent(RssItem ri)
        {
            MenuItem mi = rssLinks[ri];
            mi.Checked = true;
        }

        private void controller_MarkAsReadEvent(RssItem ri)
        {
            MenuItem mi = rssLinks[ri];
            mi.Checked = false;
        }

        /// <summary>
        /// Rebuilds the submenu from scratch. With a title, it can rename the root and add a
        /// disabled header followed by a "-" entry, which WinForms draws as a separator. RadioCheck
        /// makes the unread mark a dot instead of a tick.
        /// </summary>
        private void controller_ShowFeedItemsEvent(List<RssItem> rssItems, string channelTitle)
        {
            menuItemRoot.MenuItems.Clear();

            if (!string.IsNullOrEmpty(channelTitle))
            {
                if (UseFeedChannelTitleForMenuRoot)
                    menuItemRoot.Text = channelTitle;

                if (UseFeedChannelTitleInsideMenuForTopHeader)
                {
                    MenuItem titleMenu = new MenuItem(channelTitle);
                    titleMenu.Enabled = false;
                    menuItemRoot.MenuItems.Add(titleMenu);
                    menuItemRoot.MenuItems.Add(new MenuItem("-"));
                }

            }

            foreach(RssItem ri in rssItems)
            {
                if (!ri.IsSeparator)
                {
                    MenuItem mi = new MenuItem(ri.Title);
                    mi.RadioCheck = true;
                    mi.Checked = ri.Unread;
                    mi.Click += new EventHandler(mi_Click);

                    menuItemRoot.MenuItems.Add(mi);
                    menuLinks[mi] = ri;
                    rssLinks[ri] = mi;
                }
                else
                {
                    MenuItem mi = new MenuItem("-");
                    menuItemRoot.MenuItems.Add(mi);
                }
            }
        }

        /// <summary>
        /// The sender is always a menu entry created in the show handler, so it has a matching feed
        /// item.
        /// </summary>
        private void mi_Click(object sender, EventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            controller.OpenLink(menuLinks[mi]);
        }
    }
}
