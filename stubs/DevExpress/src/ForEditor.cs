// Stands in for DevExpress.XtraEditors members that the soundings editor uses beyond the first set: the lookup editor's hover hint (ToolTip).
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
	public partial class LookUpEdit
	{
		public string ToolTip { get { return Hints.Get(this); } set { Hints.Set(this, value); } }
	}
}
