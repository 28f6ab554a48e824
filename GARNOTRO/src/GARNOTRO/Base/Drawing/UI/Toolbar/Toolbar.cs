using System;
using System.Windows.Forms;
namespace GARNOTRO.Base.Drawing.UI.Toolbar
{
    #region Enums
    /// <summary>
    /// Specifies which border attachments are allowed for the Toolbar
    /// </summary>
    [Flags]
    public enum AllowedBorders
    {
        /// <summary>
        /// Nothing has been defined
        /// </summary>
        None = 0x00,
        /// <summary>
        /// A Top border is allowed
        /// </summary>
        Top = 0x01,
        /// <summary>
        /// A left border is allowed
        /// </summary>
        Left = 0x02,
        /// <summary>
        /// A bottom border is allowed
        /// </summary>
        Bottom = 0x04,
        /// <summary>
        /// A right border is allowed
        /// </summary>
        Right = 0x08,
        /// <summary>
        /// A fixed toolbar is allowed
        /// </summary>
        Fixed = 0x10,
        /// <summary>
        /// All toolbar borders are allowed (same as defining Top, Bottom, Right and Left)
        /// </summary>
        All = 0x0F
    }

    /// <summary>
    /// Specifies the current toolbar docking location
    /// </summary>
    public enum DockLocation : byte
    {
        /// <summary>
        /// The toolbar is docked on the top of the form
        /// </summary>
        Top = 1,
        /// <summary>
        /// The toolbar is docked on the left side of a form
        /// </summary>
        Left = 2,
        /// <summary>
        /// The toolbar is docked on the bottom side of a form
        /// </summary>
        Bottom = 3,
        /// <summary>
        /// The toolbar is docked on the right side of a form
        /// </summary>
        Right = 4,
        /// <summary>
        /// This toolbar is floating on the form
        /// </summary>
        Floating = 5
    }
    #endregion
}
