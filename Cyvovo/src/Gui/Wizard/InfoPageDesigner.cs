/*
 * Design-time designer for a container control: it hides the designer's dot grid and removes
 * BackgroundImage from the listed properties, so that property cannot be set in the designer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard
{
    public class InfoPageDesigner : ParentControlDesigner
    {
        protected override bool DrawGrid
        {
            get
            {
                return false;
            }
        }

        protected override void PreFilterProperties(System.Collections.IDictionary properties)
        {
            base.PreFilterProperties(properties);
            if (properties.Contains("BackgroundImage"))
            {
                properties.Remove("BackgroundImage");
            }
        }
    }
}
