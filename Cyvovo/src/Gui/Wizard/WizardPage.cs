using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard
{
	/// <summary>
	/// One page of a wizard.
	/// </summary>
	[Designer(typeof(WizardPageDesigner))]
	public class WizardPage : Panel
	{
		private bool vIsFinishPage;

		public event PageEventHandler CloseFromNext;
		public event PageEventHandler CloseFromBack;
		public event EventHandler ShowFromNext;
		public event EventHandler ShowFromBack;

		public bool IsFinishPage
		{
			get { return vIsFinishPage; }
			set { vIsFinishPage = value; }
		}

		// true when the wizard may leave the page; a handler keeps it by setting e.Page to this page
		internal bool OnCloseFromNext(PageEventArgs e)
		{
			if (CloseFromNext != null)
			{
				CloseFromNext(this, e);
			}
			return e.Page != this;
		}

		internal bool OnCloseFromBack(PageEventArgs e)
		{
			if (CloseFromBack != null)
			{
				CloseFromBack(this, e);
			}
			return e.Page != this;
		}

		internal void OnShowFromNext(object sender)
		{
			if (ShowFromNext != null)
			{
				ShowFromNext(sender, EventArgs.Empty);
			}
		}

		internal void OnShowFromBack(object sender)
		{
			if (ShowFromBack != null)
			{
				ShowFromBack(sender, EventArgs.Empty);
			}
		}
	}
}
