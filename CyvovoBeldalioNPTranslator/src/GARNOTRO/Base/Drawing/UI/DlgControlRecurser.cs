using System.Windows.Forms;
using System.Collections;

namespace Cyvovo.Beldalio.NPTranslator.GARNOTRO.Base.Drawing.UI
{
	/// <summary>
	/// A utility class for recursing/collecting dialog controls
	/// and menu items.
	/// </summary>
	public class DlgControlRecurser
	{
		private Control control;
		private Hashtable ignoredControls;
		private int recursedCount;

		public DlgControlRecurser (Control control)
		{
			this.control = control;
			this.ignoredControls = new Hashtable();
		}

		/// <summary>
		/// Recurses the dialog control specified in the constructor.
		/// </summary>
		/// <returns>
		/// The number of recursed controls.
		/// </returns>
		public int Recurse ()
		{
			return Recurse (null);
		}

		/// <summary>
		/// Recurses the dialog control specified in the constructor.
		/// </summary>
		/// <param name="payload">
		/// An optional payload that is passed to the event when it is fired.
		/// </param>
		/// <returns>
		/// The number of recursed controls.
		/// </returns>
		public int Recurse (
			object payload)
		{
			this.recursedCount = 0;
			RecurseControl (this.control, payload);
			return this.recursedCount;
		}

		/// <summary>
		/// Recurses all controls of the control specified in the constructor,
		/// and sets the 'Enabled' property to the specified value.
		/// 
		/// Example: Toggle 'hour glass' to indicate computation is in progress:
		/// 
		/// if (counter % 10 == 0) {
		///		drc.RecurseAndSetEnabled (false);
		///	}
		/// else {
		///		drc.RecurseAndSetEnabled (true);
		/// }
		/// 
		/// </summary>
		public int RecurseAndSetEnabled (bool enabled)
		{
			// Temporary event to capture disabling control event...
			RecursedControlHandler tempEventHandler =
				new RecursedControlHandler (Enable_RecursedControlEvent);
			RecursedControlEvent += tempEventHandler;
			int returnValue = Recurse (enabled);
			RecursedControlEvent -= tempEventHandler;
			return returnValue;
		}
		private void Enable_RecursedControlEvent (
			Control control,
			object payload)
		{
			control.Enabled = (bool)payload;
		}

		/// <summary>
		/// Adds the specified control to the hashtable of ignored controls.
		/// These controls will not be recursed or used in the RecursedControlEvent.
		/// </summary>
		/// <param name="c">The control to ignore.</param>
		/// <returns>The number of currently ignored controls.</returns>
		public int AddIgnoredControl (Control c)
		{
			this.ignoredControls[c] = 1;	// Any value will do ...
			return this.ignoredControls.Count;
		}

		/// <summary>
		/// The event type for recursed controls.
		/// </summary>
		public delegate void RecursedControlHandler (
			Control control, 
			object payload);

		public delegate void RecursedMenuItemHandler (
			MenuItem menuItem, 
			object payload);

		public delegate void RecursedToolBarButtonHandler (
			ToolBarButton toolBarButton, 
			object payload);

		/// <summary>
		/// Event provider;  Fires whenever a control is recursed;
		/// exept the control specified in the constructor.
		/// </summary>
		public event RecursedControlHandler RecursedControlEvent;

		/// <summary>
		/// Event provider;  Fires whenever a menu item is recursed; exept the menu
		/// specified by the MainMenu property on the control specified in the constructor.
		/// </summary>
		public event RecursedMenuItemHandler RecursedMenuItemEvent;


		public event RecursedToolBarButtonHandler RecursedToolBarButtonEvent;



		private void RecurseControl (
			Control control, 
			object payload)
		{
			// Check against list of ignored controls...
			if (this.ignoredControls.ContainsKey (control)) return;

			if (control is Form) {
				MainMenu m = ((Form)control).Menu;

				if (m != null && !this.ignoredControls.ContainsKey (m)) {
					foreach (MenuItem mi in m.MenuItems) {
						RecurseControl (mi, payload);
					}
				}
			}
			else if (control is ToolBar) {
				ToolBar TB = (ToolBar)control;

				if (TB != null && !this.ignoredControls.ContainsKey (TB)) {
					foreach (ToolBarButton TBB in TB.Buttons) {
						RecurseControl (TBB, payload);
					}
				}
			}

			foreach (Control childControl in control.Controls) {
				RecurseControl (childControl, payload);
			}

			if (control == this.control) {	// Never include the control specified in the constructor.
				return;
			}
			this.recursedCount++;
			if (this.RecursedControlEvent != null) {
				this.RecursedControlEvent (control, payload);
			}
		}


		private void RecurseControl (
			MenuItem mi, 
			object payload)
		{
			if (mi == null) return;
			// Check against list of ignored controls...
			if (this.ignoredControls.ContainsKey (mi)) return;

			foreach (MenuItem childMI in mi.MenuItems) {
				RecurseControl (childMI, payload);
			}

			this.recursedCount++;
			if (this.RecursedMenuItemEvent != null) {
				this.RecursedMenuItemEvent (mi, payload);
			}
		}

		private void RecurseControl (
			ToolBarButton TBB, 
			object payload)
		{
			if (TBB == null) return;
			// Check against list of ignored controls...
			if (this.ignoredControls.ContainsKey (TBB)) return;

			this.recursedCount++;
			if (this.RecursedToolBarButtonEvent != null) {
				this.RecursedToolBarButtonEvent (TBB, payload);
			}
		}
	}
}
