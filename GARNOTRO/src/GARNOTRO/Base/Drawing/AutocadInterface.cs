/*
 * Bundles one AutoCAD-specific implementation of each drawing service (utility, renderer, entity
 * reactor, GUI) behind the DrawingInterface abstraction. The constructor creates all four, and
 * each overridden property returns that same instance on every call, so every caller holding one
 * AutocadInterface shares the same reactor registrations.
 */
using GARNOTRO.Base.Drawing.AutocadSpecific;
using GARNOTRO.Base.Drawing.UI.AutocadSpecific;
using GARNOTRO.Base.Drawing.Reactor.AutocadSpecific;
using GARNOTRO.Base.Drawing.Reactor;
using GARNOTRO.Base.Drawing.UI;

namespace GARNOTRO.Base.Drawing
{
	public class AutocadInterface:DrawingInterface
	{
		AutocadUtility utility;
		AutocadRenderer renderer;
		AutocadEntityReactor entityReactor;
		AutocadGui gui;

		/// <summary>
		/// The fields are set only here and have no setters, so they are never replaced for the
		/// life of the interface.
		/// </summary>
		public AutocadInterface()
		{
			this.utility = new AutocadUtility();
			this.renderer = new AutocadRenderer();
			this.entityReactor = new AutocadEntityReactor();
			this.gui = new AutocadGui();
		} //*** PUBLIC Constructor AutocadInterface ***//
		
		public override Utility Utility
		{
			get { return this.utility; }
		} //*** PUBLIC PROPERTY Utility ***//
		
		public override Renderer Renderer
		{
			get { return this.renderer; }
		} //*** PUBLIC PROPERTY Renderer ***//
		
		public override GARNOTRO.Base.Drawing.Reactor.EntityReactor EntityReactor
		{
			get { return this.entityReactor; }
		} //*** PUBLIC PROPERTY EntityReactor ***//
		
		public override GUIInterface Gui
		{
			get { return this.gui; }
		} //*** PUBLIC PROPERTY Gui ***//

	} //*** PUBLIC Class AutocadInterface ***//

} //*** NAMESPACE GARNOTRO.Base.Drawing ***//
