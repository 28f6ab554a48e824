using System.Configuration;
using System.Collections.Specialized;

namespace GARNOTRO.Base.Drawing.Properties
{
    /// <summary>
    /// The CAD editor's user settings: which toolbars are hidden.
    /// </summary>
    internal sealed class ToolbarSettings : ApplicationSettingsBase
    {
        private static ToolbarSettings defaultInstance = (ToolbarSettings)Synchronized(new ToolbarSettings());

        public static ToolbarSettings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>True until the settings of an earlier version have been taken over.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool NeedUpgrade
        {
            get { return (bool)this["NeedUpgrade"]; }
            set { this["NeedUpgrade"] = value; }
        }

        /// <summary>Titles of the hidden toolbars; null until first saved.</summary>
        [UserScopedSetting]
        public StringCollection HiddenToolbars
        {
            get { return (StringCollection)this["HiddenToolbars"]; }
            set { this["HiddenToolbars"] = value; }
        }
    }
}
