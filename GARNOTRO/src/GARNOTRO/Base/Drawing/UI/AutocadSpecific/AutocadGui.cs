namespace GARNOTRO.Base.Drawing.UI.AutocadSpecific
{
	/// <summary>
	/// Summary description for AutocadGui.
	/// </summary>
	public class AutocadGui : GUIInterface
	{
		public AutocadGui()
		{
		}

		/// <summary>
		/// Show the color dialog and get the user selection
		/// </summary>
		/// <param name="result">The final selection</param>
		/// <param name="includeByLayerByBlock">Whether to include the ByLayer/ByBlock colors in the dialog</param>
		/// <param name="current">The current color to show in the dialog</param>
		/// <param name="trueColor">Whether the result maybe a true color</param>
		/// <returns></returns>
		public System.Windows.Forms.DialogResult ChooseColorDialog( ref RenderColor result, bool includeByLayerByBlock, RenderColor current,bool trueColor)
		{
			return System.Windows.Forms.DialogResult.None;
		}

	}
}
