/*
 * Carries a wizard page index and its page collection. Page reads null for an index outside the
 * collection. Setting Page to a page in the collection moves the index to it, and any other page
 * throws ArgumentOutOfRangeException.
 */
using System;

namespace Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard
{
    /// <summary>
    ///		PageChange event arguments
    /// </summary>
    public class PageEventArgs : EventArgs
    {
        int		vPage;
        PageCollection	vPages;

        /// <summary>
        ///		Constructor
        /// </summary>
        public PageEventArgs(int index, PageCollection pages)
        {
            vPage = index;
            vPages = pages;
        }

        public WizardPage Page
        {
            get 
            {
                if (vPage >= 0 && vPage < vPages.Count)
                    return (WizardPage) vPages[vPage];
                else
                    return null;
            }

            set 
            {
                if (vPages.Contains(value)) vPage = vPages.IndexOf(value); else
                    throw new ArgumentOutOfRangeException("NextPage",value,"The page you tried to set was not found in the wizard.");
            }
        }

        public int PageIndex
        {
            get { return this.vPage; }
        }
    }
}
