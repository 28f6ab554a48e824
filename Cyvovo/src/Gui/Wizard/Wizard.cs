/*
 * Steps through a list of WizardPage controls, showing one page at a time above a bottom bar with
 * Back, Next/Finish and Cancel buttons. Pages are added to the control the first time an index is
 * set, and they are shown and hidden by toggling Visible. Moving between pages goes through
 * ActivatePage, which first lets the current page veto or redirect the move and then notifies the
 * new page. The finish page and Cancel close the parent form with a DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard
{
	/// <summary>
	/// Wizard control: shows one page of its collection at a time, with Back, Next/Finish and Cancel buttons.
	/// </summary>
	public class Wizard : UserControl
	{
		private PageCollection vPages;
		/// <summary>
		/// -1 means no page is shown; PageIndex resets it to this for any index out of range.
		/// </summary>
		private int vPageIndex = -1;
		private Panel pnlButtons;
		private Button btnBack;
		private Button btnNext;
		private Button btnCancel;

		public event CancelEventHandler CloseFromCancel;

		public Wizard()
		{
			vPages = new PageCollection(this);
			pnlButtons = new Panel();
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.Height = 40;
			btnBack = new Button();
			btnBack.Text = "< Edellinen";
			btnNext = new Button();
			btnNext.Text = "Seuraava >";
			btnCancel = new Button();
			btnCancel.Text = "Peruuta";
			btnBack.Click += delegate { Back(); };
			btnNext.Click += delegate { Next(); };
			btnCancel.Click += new EventHandler(btnCancel_Click);
			pnlButtons.Controls.Add(btnBack);
			pnlButtons.Controls.Add(btnNext);
			pnlButtons.Controls.Add(btnCancel);
			pnlButtons.Resize += delegate { LayoutButtons(); };
			Controls.Add(pnlButtons);
			LayoutButtons();
		}

		private void LayoutButtons()
		{
			int right = pnlButtons.Width - 8;
			btnCancel.Location = new Point(right - btnCancel.Width, 8);
			btnNext.Location = new Point(btnCancel.Left - 8 - btnNext.Width, 8);
			// Buttons are right-aligned with an 8 px margin, Next sits 8 px left of Cancel, and
			// Back touches Next; with a 400 px panel and 75 px buttons, Cancel is at 317, Next at
			// 234 and Back at 159.
			btnBack.Location = new Point(btnNext.Left - btnBack.Width, 8);
		}

		public PageCollection Pages
		{
			get { return vPages; }
		}

		public bool BackEnabled
		{
			get { return btnBack.Enabled; }
			set { btnBack.Enabled = value; }
		}

		public bool NextEnabled
		{
			get { return btnNext.Enabled; }
			set { btnNext.Enabled = value; }
		}

		public bool CancelEnabled
		{
			get { return btnCancel.Enabled; }
			set { btnCancel.Enabled = value; }
		}

		/// <summary>
		/// Index of the page shown; setting it shows that page and hides the others.
		/// </summary>
		public int PageIndex
		{
			get { return vPageIndex; }
			set
			{
				// An out-of-range value clears the index but leaves the pages' visibility and the
				// buttons unchanged.
				if (value < 0 || value >= vPages.Count)
				{
					vPageIndex = -1;
					return;
				}
				vPageIndex = value;
				for (int i = 0; i < vPages.Count; i++)
				{
					WizardPage p = vPages[i];
					if (p.Parent != this)
					{
						// Pages join the control tree lazily here, the first time any index is
						// set.
						Controls.Add(p);
					}
					p.Dock = DockStyle.Fill;
					p.Visible = i == value;
				}
				vPages[value].BringToFront();
				// Sending the panel to the back makes it dock first, so the filled page takes only
				// the space above the button bar.
				pnlButtons.SendToBack();
				// the form's scaling may have resized the panel after its last layout
				LayoutButtons();
				btnBack.Enabled = value > 0;
				// Next is always re-enabled, and its text shows "Valmis" on the finish page.
				btnNext.Enabled = true;
				btnNext.Text = vPages[value].IsFinishPage ? "Valmis" : "Seuraava >";
			}
		}

		public WizardPage Page
		{
			get { return vPageIndex >= 0 ? vPages[vPageIndex] : null; }
		}

		/// <summary>
		/// Leaves the current page forward: the page may redirect (e.Page) or stay (e.Cancel).
		/// On the finish page the parent form closes.
		/// </summary>
		public void Next()
		{
			WizardPage current = Page;
			if (current != null && current.IsFinishPage)
			{
				Form form = FindForm();
				if (form != null)
				{
					form.DialogResult = DialogResult.OK;
					form.Close();
				}
				return;
			}
			// Proposes the following index; from -1 that is 0, and the page's handler may change
			// e.PageIndex or refuse the move.
			PageEventArgs e = new PageEventArgs(vPageIndex + 1, vPages);
			if (current != null && !current.OnCloseFromNext(e))
			{
				return;
			}
			// An index past the last page is ignored by ActivatePage, so Next on the last page
			// that is not a finish page does nothing.
			ActivatePage(e.PageIndex, true);
		}

		/// <summary>
		/// Leaves the current page backwards.
		/// </summary>
		public void Back()
		{
			WizardPage current = Page;
			// From the first page this proposes -1, which ActivatePage ignores.
			PageEventArgs e = new PageEventArgs(vPageIndex - 1, vPages);
			if (current != null && !current.OnCloseFromBack(e))
			{
				return;
			}
			ActivatePage(e.PageIndex, false);
		}

		/// <summary>
		/// Goes forward straight to the given page.
		/// </summary>
		public void NextTo(WizardPage page)
		{
			int index = vPages.IndexOf(page);
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException("page", page, "The page you tried to set was not found in the wizard.");
			}
			// Skips the current page's OnCloseFromNext, so that page cannot refuse or redirect
			// this move.
			ActivatePage(index, true);
		}

		private void ActivatePage(int index, bool forward)
		{
			if (index < 0 || index >= vPages.Count)
			{
				return;
			}
			// The index is set before the show callback runs, so the page is already visible and
			// Page returns it during the callback.
			PageIndex = index;
			if (forward)
			{
				vPages[index].OnShowFromNext(this);
			}
			else
			{
				vPages[index].OnShowFromBack(this);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			CancelEventArgs ce = new CancelEventArgs();
			// With no subscriber, Cancel closes the form at once; a subscriber can keep it open by
			// setting Cancel.
			if (CloseFromCancel != null)
			{
				CloseFromCancel(this, ce);
			}
			if (!ce.Cancel)
			{
				Form form = FindForm();
				if (form != null)
				{
					form.DialogResult = DialogResult.Cancel;
					form.Close();
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (vPages.Count > 0)
			{
				// The first page is shown as a forward move, so it gets OnShowFromNext.
				ActivatePage(0, true);
			}
		}
	}
}
