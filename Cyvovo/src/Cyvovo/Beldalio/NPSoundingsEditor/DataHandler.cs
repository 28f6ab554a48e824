/*
 * Central hub of the soundings editor. The constructor keeps the main form in a static field and
 * publishes itself through the static dh. It then builds the helper objects, passing each the form
 * and this handler, and finally loads the base infos. The tree-level methods read the depth of the
 * main tree's selected node.
 */
using System.Windows.Forms;
using GARNOTRO.Base.Drawing;
using Cyvovo.Beldalio.NPSoundings.Common;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class DataHandler
	{
		public delegate void SimpleDelegate (); 

		public VDrawDataHandler vDrawPoints = new VDrawDataHandler();

		public Load load;
		public Add add;
		public Delete delete;
		public Handling handling;
		public Enable enable;
		public Check check;
		public GuiOp guiOp;
		public BackImageHandler backImage;
		public GetData getData;
		public DbAction dbAction;
		public Select select;
		public Search search;
		public TopMostDisabler topMostDisabler;
		public CurrentSoundingHandler currentSoundingHandler;
		public MainTreeHandler mainTreeHandler;
		public SoundingTypeSelector soundingTypeSelector;

		/// <summary>
		/// Static, so a second DataHandler replaces the form for every instance.
		/// </summary>
		private static MainForm mForm;

		public static DataHandler dh;

		public SoundingTypeSelector baseInfos;

		public DataHandler (MainForm mf)
		{
			mForm = mf;
			// Assigned before the helpers are built, so code reached through dh during
			// construction sees this instance.
			dh = this;
			load             = new Load(mf, this);
			add              = new Add(mf, this);
			delete           = new Delete(mf, this);
			getData          = new GetData(mf, this);
			handling         = new Handling(mf, this);
			enable           = new Enable(mf, this);
			check            = new Check(mf, this);
			guiOp            = new GuiOp(mf, this);
			backImage        = new BackImageHandler(mf, this);
			select           = new Select(mf, this);
			dbAction         = new DbAction(mf, this);
			search           = new Search(mf, this);
			currentSoundingHandler = new CurrentSoundingHandler (mf, this);
			mainTreeHandler  = new MainTreeHandler(mf.mainTree, mf, this);

			// Runs last, after the helpers it may use exist.
			dh.load.AddBaseInfosToArrayList();
		}

		public bool TreeLevelIs (int level)
		{
			if (GetTreeLevel() == level)
				return true;

			return false;
		}

		/// <summary>
		/// Returns 0 for no selection, 1 for a root, 2 for its child and 3 for a grandchild. Deeper
		/// nodes also return 0, so TreeLevelIs(0) is true in both of those cases.
		/// </summary>
		public int GetTreeLevel ()
		{
			if (mForm.mainTree.SelectedNode == null)
				return 0;

			if (mForm.mainTree.SelectedNode != null && mForm.mainTree.SelectedNode.Parent == null)
				return 1;

			if (mForm.mainTree.SelectedNode.Parent != null && mForm.mainTree.SelectedNode.Parent.Parent == null)
				return 2;

			if (mForm.mainTree.SelectedNode.Parent.Parent != null && mForm.mainTree.SelectedNode.Parent.Parent.Parent == null)
				return 3;

			return 0;	// Found nothing
		}
		public MainForm GetMainForm ()
		{
			return mForm;
		}

	}
}
