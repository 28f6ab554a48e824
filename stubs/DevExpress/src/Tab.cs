// Stands in for DevExpress.XtraTab: a WinForms TabControl whose pages can be hidden (PageVisible) and disabled (PageEnabled).
using System;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
	public class TabPageChangedEventArgs : EventArgs
	{
		public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
		public XtraTabPage PrevPage { get; private set; }
		public XtraTabPage Page { get; private set; }
	}
	public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

	public class XtraTabPage : TabPage
	{
		bool visible = true, enabled = true;
		internal XtraTabControl Owner;

		public bool PageVisible
		{
			get { return visible; }
			set { visible = value; if (Owner != null) Owner.ShowPages(); }
		}

		public bool PageEnabled
		{
			get { return enabled; }
			set { enabled = value; Enabled = value; }
		}
	}

	// Every page, shown or hidden; the TabControl shows those with PageVisible.
	public class XtraTabPageCollection : DevExpress.Utils.Collections.ChangeList<XtraTabPage> { }

	/// <summary>
	/// This control derives from the WinForms TabControl, which has no hidden pages, so ShowPages
	/// takes pages whose PageVisible is false out of base.TabPages and puts the others back in
	/// order; DevExpress's XtraTabControl is not a TabControl.
	/// </summary>
	public class XtraTabControl : TabControl, System.ComponentModel.ISupportInitialize
	{
		XtraTabPage wanted, shown;
		bool bySetter;

		public XtraTabControl()
		{
			TabPages.Changed += delegate { foreach (XtraTabPage p in TabPages) p.Owner = this; ShowPages(); };
		}

		public new XtraTabPageCollection TabPages { get; } = new XtraTabPageCollection();
		public new AppearanceObject Appearance { get; } = new AppearanceObject();
		public DefaultBoolean MultiLine { get { return Multiline ? DefaultBoolean.True : DefaultBoolean.False; } set { Multiline = value == DefaultBoolean.True; } }
		public event TabPageChangedEventHandler SelectedPageChanged;

		public XtraTabPage SelectedTabPage
		{
			get { return SelectedTab as XtraTabPage ?? wanted; }
			set
			{
				wanted = value;
				if (value != null && base.TabPages.Contains(value))
				{
					bySetter = true;
					SelectedTab = value;
					bySetter = false;
					RaiseChanged();
				}
			}
		}

		public void BeginInit() { }
		public void EndInit() { }

		internal void ShowPages()
		{
			if (wanted != null && TabPages.Contains(wanted) && !wanted.PageVisible) wanted = null;
			XtraTabPage keep = wanted ?? SelectedTab as XtraTabPage;
			SuspendLayout();
			bySetter = true;
			int at = 0;
			foreach (XtraTabPage p in TabPages)
			{
				if (p.PageVisible)
				{
					if (base.TabPages.IndexOf(p) != at)
					{
						if (base.TabPages.Contains(p)) base.TabPages.Remove(p);
						base.TabPages.Insert(at, p);
					}
					at++;
				}
				else if (base.TabPages.Contains(p)) base.TabPages.Remove(p);
			}
			if (keep != null && base.TabPages.Contains(keep)) SelectedTab = keep;
			bySetter = false;
			ResumeLayout();
			RaiseChanged();
		}

		void RaiseChanged()
		{
			XtraTabPage now = SelectedTab as XtraTabPage;
			if (now == shown) return;
			XtraTabPage prev = shown;
			shown = now;
			SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, now));
		}

		// The user cannot open a disabled page.
		protected override void OnSelecting(TabControlCancelEventArgs e)
		{
			XtraTabPage p = e.TabPage as XtraTabPage;
			if (!bySetter && p != null && !p.PageEnabled) e.Cancel = true;
			base.OnSelecting(e);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (!bySetter && SelectedTab is XtraTabPage) wanted = (XtraTabPage)SelectedTab;
			RaiseChanged();
		}
	}
}
