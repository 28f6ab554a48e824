/*
 * Gathers the .NET drawing document's implementations of the abstract drawing services: utility,
 * renderer, entity reactor and GUI. The constructor builds all four over one vdDocument, and the
 * base class's overrides hand them out. VDNetUtility also returns the utility as its concrete type
 * for callers that need its specific members.
 */
using VectorDraw.Professional.vdObjects;

using GARNOTRO.Base.Drawing.VDNetSpecific;
using GARNOTRO.Base.Drawing.UI.VDNetSpecific;
using GARNOTRO.Base.Drawing.Reactor;
using GARNOTRO.Base.Drawing.Reactor.VDNetSpecific;

namespace GARNOTRO.Base.Drawing
{
    public class VDNetInterface : DrawingInterface
    {
        private VDNetUtility utility;
        private VDNetRenderer renderer;
        private VDNetEntityReactor reactor;
        private VDNetGui gui;
        private vdDocument vdDoc;

        /// <summary>
        /// vcad is optional and only passed on to the utility; the other services are built from
        /// the document alone.
        /// </summary>
        public VDNetInterface(vdDocument vdDoc, VDNetCad vcad = null)
        {
            this.vdDoc = vdDoc;
            this.renderer = new VDNetRenderer(vdDoc);
            this.utility = new VDNetUtility(vdDoc, vcad);
            this.reactor = new VDNetEntityReactor(vdDoc);
            this.gui = new VDNetGui(vdDoc);
        }

        public override Utility Utility
        {
            get { return utility; }
        }
        public VDNetUtility VDNetUtility
        {
            get { return utility; }
        }
        public override Renderer Renderer
        {
            get { return renderer; }
        }
        public override EntityReactor EntityReactor
        {
            get { return reactor; }
        }
        public override UI.GUIInterface Gui
        {
            get { return gui; }
        }
        public vdDocument VdDoc { get { return vdDoc; } }
    }
}
