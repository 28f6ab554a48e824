using System;

namespace Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard
{
	/// <summary>
	/// Collection of wizard pages.
	/// </summary>
	public class PageCollection : System.Collections.CollectionBase
	{
		private Wizard vParent;

		public PageCollection(Wizard parent)
		{
			// Save the parent control.
			vParent = parent;
		}

		public Wizard Parent 
			// Return reference to parent control
		{
			get { return vParent; }
		}
		
		// Used to simplify access to pages.
		public WizardPage this[int index]
		{
			get { return (WizardPage) List[index]; }
			set { List[index] = value; }
		}

		// Add a wizard page to this collection.
		public int Add (WizardPage value)
		{
			int index = List.Add(value);
			return index;
		}
		
		// Add range of pages.
		public void AddRange(WizardPage[] pages)
		{
			// Add all pages.
			foreach (WizardPage page in pages)
			{
				//Add page.
				this.Add(page);
			}
		}

		// Find the index of requested page.
		public int IndexOf(WizardPage value)
		{
			return List.IndexOf(value);
		}
		
		// Insert a wizard page into collection.
		public void Insert(int index, WizardPage value)
		{
			List.Insert(index, value);
		}
		
		// Remove a wizard page from the collection.
		public void Remove(WizardPage value)
		{
			List.Remove(value);
		}
		
		// Check if wizard collection contains a specific item.
		public bool Contains(WizardPage value)
		{
			return List.Contains(value);
		}

		// Do some operations when some page is inserted
		protected override void OnInsertComplete(int index, object value)
		{
			// Default actions
			base.OnInsertComplete (index, value);
			
			// Make the inserted page the active one
			Parent.PageIndex = index;
		}

		// Overide the remove complete method for the collection
		protected override void OnRemoveComplete(int index, object value)
		{
			// Perform default
			base.OnRemoveComplete (index, value);

			// Removed page is on active page
			if (Parent.PageIndex == index)
			{
				if (index < this.InnerList.Count)
				{
					// Keep the index, which now points to the following page
					Parent.PageIndex = index;
				}
				else
				{
					// Select last page on removing
					Parent.PageIndex = InnerList.Count - 1;
				}
			}
		}
	}
}
