using GARNOTRO.Base.Drawing.VectorDrawSpecific;
using AxVDrawLib5;
using GARNOTRO.Base.Drawing.UI.VectorDrawSpecific;

using GARNOTRO.Base.Drawing.Reactor;
using GARNOTRO.Base.Drawing.Reactor.VectorDrawSpecific;

namespace GARNOTRO.Base.Drawing
{
	/// <summary>
	/// Summary description for VectorDrawInterface.
	/// </summary>
	public class VectorDrawInterface : DrawingInterface
	{
		#region Class Members

		private VDrawUtility utility;
		private VDrawRenderer renderer;
		private VDrawEntityReactor reactor;
		private VDrawGui gui;
		private AxVDraw vdpro;
		
		#endregion

		#region Constructor(s), Initialization, and Disposition

		/// <summary>
		/// Constructor for the drawing interface class.  This class isn't intended to be
		/// created independently since it will be created/destroyed by the cad object
		/// </summary>
		/// <param name="vdpro">The VectorDraw control the interface works on</param>
		/// <param name="vcad">The VectorCad object that is creating this class</param>
		public VectorDrawInterface(AxVDraw vdpro, VectorCad vcad)
		{
			this.vdpro = vdpro;
			utility = new VDrawUtility(vdpro, vcad);
			renderer = new VDrawRenderer(vdpro);
			reactor = new VDrawEntityReactor(vdpro);
			gui = new VDrawGui(vdpro);
		}

		#endregion

		/// <summary>
		/// Public property to provide access to the interface's Utility member
		/// </summary>
		public GARNOTRO.Base.Drawing.VectorDrawSpecific.VDrawUtility VDrawUtility { get { return utility; } }
		/// <summary>
		/// Public property to provide access to the interface's Utility member
		/// </summary>
		public override Utility Utility { get { return utility; } }

		/// <summary>
		/// Public property to provide access to the interface's Renderer member
		/// </summary>
		public override Renderer Renderer { get { return renderer; } }
		

		/// <summary>
		/// Public property to provide access to the interface's EntityReactor member
		/// </summary>
		public override EntityReactor EntityReactor { get { return reactor; } }

		/// <summary>
		/// Public property to provide access to the interface's Gui member
		/// </summary>
		public override GARNOTRO.Base.Drawing.UI.GUIInterface Gui { get { return gui; } }
		
	}

}
