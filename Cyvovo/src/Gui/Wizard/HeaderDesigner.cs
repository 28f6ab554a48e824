/*
 * A designer for a parent control that turns off grid drawing and removes the BackgroundImage and
 * DrawGrid entries from the properties offered at design time.
 */
namespace Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard
{
	using System;
	using System.Collections;
	using System.Windows.Forms.Design;

	public class HeaderDesigner : ParentControlDesigner
	{
		protected override bool DrawGrid
		{
			get
			{
				return false;
			}
		}

		protected override void PreFilterProperties(IDictionary properties)
		{
			base.PreFilterProperties(properties);
			if (properties.Contains("BackgroundImage"))
				properties.Remove("BackgroundImage");
			if (properties.Contains("DrawGrid"))
				properties.Remove("DrawGrid");
		}
	}
}
