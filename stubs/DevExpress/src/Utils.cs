// Stands in for DevExpress.Utils, DevExpress.Data and DevExpress.LookAndFeel: appearance, format and look-and-feel settings holders, hints.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum DefaultBoolean { True, False, Default }
	public enum FormatType { None, Numeric, DateTime, Custom }
	public enum HorzAlignment { Default, Near, Center, Far }
	public enum ToolTipIconType { None, Application, Error, Exclamation, Hand, Information, Question, Warning, Asterisk }

	public class KeyShortcut
	{
		public KeyShortcut(Keys key) { Key = key; }
		public Keys Key { get; private set; }
	}

	public class FormatInfo
	{
		public FormatType FormatType { get; set; }
		public string FormatString { get; set; } = "";

		// Text of a value as the format asks.
		public string GetDisplayText(object value)
		{
			if (value == null || value is DBNull) return "";
			if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString) && value is IFormattable f)
				return FormatString.Contains("{") ? string.Format(FormatString, value) : f.ToString(FormatString, null);
			return value.ToString();
		}
	}

	public class TextOptions
	{
		public HorzAlignment HAlignment { get; set; }
	}

	public class AppearanceOptions
	{
		public bool UseTextOptions { get; set; }
		public bool UseBackColor { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseBorderColor { get; set; }
	}

	public class AppearanceObject
	{
		Font font;
		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public Color ForeColor { get; set; }
		public Color BorderColor { get; set; }
		public Font Font { get { return font ?? Control.DefaultFont; } set { font = value; } }
		internal bool HasFont { get { return font != null; } }
		public TextOptions TextOptions { get; } = new TextOptions();
		public AppearanceOptions Options { get; } = new AppearanceOptions();
	}

	public class SerializableAppearanceObject : AppearanceObject { }

	// Shows hints next to a control.
	public class ToolTipController : Component
	{
		ToolTip tip = new ToolTip();

		public void ShowHint(string text, Point location)
		{
			// Nothing is shown when no form of the application is active, and the hint is placed
			// on that form, while DevExpress's ShowHint needs only the screen point.
			Form f = Form.ActiveForm;
			if (f == null) return;
			tip.Show(text, f, f.PointToClient(location), 5000);
		}
	}

	// One hint per control for the editors' ToolTip properties.
	static class Hints
	{
		static ToolTip tip = new ToolTip();

		public static string Get(Control c) { return tip.GetToolTip(c); }
		public static void Set(Control c, string text) { tip.SetToolTip(c, text); }
	}
}

namespace DevExpress.Data
{
	public enum ColumnSortOrder { None, Ascending, Descending }
	public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
	public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.LookAndFeel
{
	public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

	public class UserLookAndFeel
	{
		public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
		public bool UseWindowsXPTheme { get; set; }
	}

	public class DefaultLookAndFeel : Component
	{
		public DefaultLookAndFeel() { }
		public DefaultLookAndFeel(IContainer container) { container.Add(this); }
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
	}
}
