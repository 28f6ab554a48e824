namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    using System.Collections;
    using System.Windows.Forms;

    /// <summary>
    /// This class is meant for saving ToolStripMenuItem and ToolStripSeparator objects that are currently attached 
    /// in the list of items in a specific ToolStripMenuItem object.
    /// Before the constructor is called, all items in RightfulOwner.DropDownItems must be of type ToolStripMenuItem (or maybe ToolStripSeparator too)
    /// </summary>
    public class MenuPersistenceObject
    {
        private bool itemsHaveBeenCopied = false;
        private ToolStripMenuItem rightfulOwner;
        private ArrayList items = new ArrayList();

        public MenuPersistenceObject(ToolStripMenuItem RightfulOwner)
        {
            rightfulOwner = RightfulOwner;
            foreach (object o in rightfulOwner.DropDownItems)
            {
                if (o is ToolStripMenuItem)
                {
                    items.Add((ToolStripMenuItem)o);
                }

                if (o is ToolStripSeparator)
                {
                    items.Add((ToolStripSeparator)o);
                }
            }
        }

        /// <summary>
        /// If the items in RightfulOwner.DropDownItems have been modified, this function
        /// calls RestoreItemsToRightfulOwner to clear the list first.
        /// This function can be used as a generic RestoreItemsIfCopied.
        /// </summary>
        /// <returns>True if items were restored, false otherwise</returns>
        public bool CheckAndRestore()
        {
            if (ItemsHaveBeenCopied)
            {
                RestoreItemsToRightfulOwner();
                return true;
            }

            return false;
        }

        public bool CheckIfOk()
        {
            int tlsCount= 0;
            foreach (object o in rightfulOwner.DropDownItems)
            {
                if (o is ToolStripMenuItem)
                {
                    tlsCount++;
                }

                if (o is ToolStripSeparator)
                {
                    tlsCount++;
                }
            }

            if (items.Count != tlsCount)
            {
                itemsHaveBeenCopied = true;
                return false;
            }
            
            int j = 0;
            {
                foreach (object o in rightfulOwner.DropDownItems)
                {
                    if (o is ToolStripMenuItem)
                    {
                        ToolStripMenuItem a = (ToolStripMenuItem)o;
                        if ((object)a != items[j])
                        {
                            itemsHaveBeenCopied = true;
                            return false;
                        }

                        j++;
                    }

                    if (o is ToolStripSeparator)
                    {
                        ToolStripSeparator a = (ToolStripSeparator)o;
                        if ((object)a != items[j])
                        {
                            itemsHaveBeenCopied = true;
                            return false;
                        }

                        j++;
                    }
                }
            }

            return true;
        }

        public void RestoreItemsToRightfulOwner()
        {
            rightfulOwner.DropDownItems.Clear();

            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] is ToolStripMenuItem)
                {
                    ToolStripMenuItem t = (ToolStripMenuItem)(items[i]);
                    rightfulOwner.DropDownItems.Add(t);
                }

                if (items[i] is ToolStripSeparator)
                {
                    ToolStripSeparator t = (ToolStripSeparator)(items[i]);
                    rightfulOwner.DropDownItems.Add(t);
                }
            }

            itemsHaveBeenCopied = false;
        }

        public bool ItemsHaveBeenCopied
        {
            get
            {
                return !CheckIfOk();
            }
            set
            {
                if (value)
                {
                    itemsHaveBeenCopied = value;
                }
            }
        }
    }
}
