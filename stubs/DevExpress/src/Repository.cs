// Stands in for DevExpress.XtraEditors.Repository, .Controls and .Mask: editor settings (repository items), editor buttons, list items, masks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.Utils.Collections
{
	// A list that tells its owner when it changes.
	public class ChangeList<T> : Collection<T>
	{
		internal event EventHandler Changed;
		public void AddRange(T[] items) { foreach (T i in items) Add(i); }
		protected void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
		protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
		protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
		protected override void ClearItems() { base.ClearItems(); OnChanged(); }
	}
}

namespace DevExpress.XtraEditors.Mask
{
	public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

	public class MaskProperties
	{
		public MaskType MaskType { get; set; }
		public string EditMask { get; set; } = "";
		public bool IgnoreMaskBlank { get; set; } = true;

		// Whether a text passes the mask (regular-expression masks only; others accept all).
		public bool IsValid(string text)
		{
			// Only RegEx masks are checked here, against the whole text; DevExpress editors also
			// enforce Numeric, DateTime and Simple masks while the user types, and this method
			// lets those through.
			if (MaskType != MaskType.RegEx || string.IsNullOrEmpty(EditMask)) return true;
			if (string.IsNullOrEmpty(text)) return IgnoreMaskBlank;
			return Regex.IsMatch(text, "^(?:" + EditMask + ")$");
		}
	}
}

namespace DevExpress.XtraEditors
{
	public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }
}

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
	public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, Plus, Minus, Delete, OK, Undo }
	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

	public class EditorButton
	{
		public EditorButton() : this(ButtonPredefines.Ellipsis) { }
		public EditorButton(ButtonPredefines kind) { Kind = kind; }
		public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
			ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip,
			object tag, object superTip, bool enableImageTransparency)
		{
			// The width, isLeft, image, shortcut, appearance and the other remaining arguments are
			// dropped here, while DevExpress's EditorButton keeps them as properties.
			Kind = kind; Caption = caption; Enabled = enabled; Visible = visible; ToolTip = toolTip; Tag = tag;
		}
		public ButtonPredefines Kind { get; set; }
		public string Caption { get; set; } = "";
		public bool Enabled { get; set; } = true;
		public bool Visible { get; set; } = true;
		public string ToolTip { get; set; } = "";
		public object Tag { get; set; }
	}

	public class EditorButtonCollection : DevExpress.Utils.Collections.ChangeList<EditorButton> { }

	public class ButtonPressedEventArgs : EventArgs
	{
		public ButtonPressedEventArgs(EditorButton button) { Button = button; }
		public EditorButton Button { get; private set; }
	}
	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

	public class BaseContainerValidateEditorEventArgs : EventArgs
	{
		public BaseContainerValidateEditorEventArgs(object value) { Value = value; }
		public object Value { get; set; }
		public bool Valid { get; set; } = true;
		public string ErrorText { get; set; } = "";
	}
	public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

	public class LookUpColumnInfo
	{
		public LookUpColumnInfo() { }
		public LookUpColumnInfo(string fieldName) { FieldName = fieldName; Caption = fieldName; }
		public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
		public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible,
			HorzAlignment alignment, DevExpress.Data.ColumnSortOrder sortOrder)
		{
			// The formatType, formatString, alignment and sortOrder arguments are dropped here,
			// while DevExpress's LookUpColumnInfo keeps them as column settings.
			FieldName = fieldName; Caption = caption; Width = width; Visible = visible;
		}
		public string FieldName { get; set; } = "";
		public string Caption { get; set; } = "";
		public int Width { get; set; } = 20;
		public bool Visible { get; set; } = true;
	}

	public class LookUpColumnInfoCollection : DevExpress.Utils.Collections.ChangeList<LookUpColumnInfo>
	{
		public LookUpColumnInfo this[string fieldName]
		{
			get { foreach (LookUpColumnInfo c in this) if (c.FieldName == fieldName) return c; return null; }
		}
	}

	public class ComboBoxItemCollection : DevExpress.Utils.Collections.ChangeList<object>
	{
		public new int Add(object item) { base.Add(item); return Count - 1; }
	}

	public class RadioGroupItem
	{
		public RadioGroupItem() { }
		public RadioGroupItem(object value, string description) { Value = value; Description = description; }
		public object Value { get; set; }
		public string Description { get; set; } = "";
	}

	public class RadioGroupItemCollection : DevExpress.Utils.Collections.ChangeList<RadioGroupItem> { }

	public class CheckedListBoxItem
	{
		CheckState state;
		internal event EventHandler StateChanged;
		public CheckedListBoxItem() { }
		public object Value { get; set; }
		public string Description { get; set; }
		public CheckState CheckState
		{
			get { return state; }
			set { if (state != value) { state = value; StateChanged?.Invoke(this, EventArgs.Empty); } }
		}
		public override string ToString() { return Description ?? Convert.ToString(Value); }
	}

	public class ItemCheckEventArgs : EventArgs
	{
		public ItemCheckEventArgs(int index, CheckState state) { Index = index; State = state; }
		public int Index { get; private set; }
		public CheckState State { get; private set; }
	}
	public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
	// Settings of an editor; the editor control or grid column that owns it reads them on Changed.
	public class RepositoryItem : Component, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
		internal event EventHandler Changed;
		bool readOnly;
		public string Name { get; set; } = "";
		public bool AutoHeight { get; set; } = true;
		public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnChanged(); } }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public BorderStyles BorderStyle { get; set; }
		internal protected void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

		// Text shown for a value.
		public virtual string GetDisplayText(object value) { return value == null || value is DBNull ? "" : value.ToString(); }
		// Value stored for a text typed in.
		internal virtual object ParseText(string text) { return text; }
		// Whether a typed text is acceptable.
		internal virtual bool IsValidText(string text) { return true; }
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		int maxLength;
		CharacterCasing casing;
		public MaskProperties Mask { get; } = new MaskProperties();
		public int MaxLength { get { return maxLength; } set { maxLength = value; OnChanged(); } }
		public CharacterCasing CharacterCasing { get { return casing; } set { casing = value; OnChanged(); } }
		public string NullText { get; set; } = "";
		public FormatInfo EditFormat { get; } = new FormatInfo();
		internal override bool IsValidText(string text)
		{
			return (MaxLength <= 0 || text == null || text.Length <= MaxLength) && Mask.IsValid(text);
		}
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		TextEditStyles style;
		public RepositoryItemButtonEdit() { Buttons.Changed += delegate { OnChanged(); }; }
		public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
		public TextEditStyles TextEditStyle { get { return style; } set { style = value; OnChanged(); } }
		public event ButtonPressedEventHandler ButtonClick;
		internal void RaiseButtonClick(object sender, EditorButton b) { ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(b)); }
	}

	public class RepositoryItemComboBox : RepositoryItemButtonEdit
	{
		bool sorted;
		public RepositoryItemComboBox() { Items.Changed += delegate { OnChanged(); }; }
		public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
		public int DropDownRows { get; set; } = 7;
		public bool Sorted { get { return sorted; } set { sorted = value; OnChanged(); } }
		public bool ImmediatePopup { get; set; }
	}

	public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
	{
		object dataSource;
		string displayMember = "", valueMember = "";

		public RepositoryItemLookUpEdit() { Columns.Changed += delegate { OnChanged(); }; }
		public object DataSource { get { return dataSource; } set { dataSource = value; OnChanged(); } }
		public string DisplayMember { get { return displayMember; } set { displayMember = value ?? ""; OnChanged(); } }
		public string ValueMember { get { return valueMember; } set { valueMember = value ?? ""; OnChanged(); } }
		public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
		public int DropDownRows { get; set; } = 7;
		public int PopupWidth { get; set; }
		public bool ShowHeader { get; set; } = true;
		public bool ShowLines { get; set; } = true;
		public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;

		internal IList List { get { return dataSource == null ? new object[0] : ListBindingHelper.GetList(dataSource, "") as IList ?? new object[0]; } }

		internal static object Field(object item, string member)
		{
			if (item == null) return null;
			if (member == "") return item;
			PropertyDescriptor p = TypeDescriptor.GetProperties(item)[member];
			return p == null ? null : p.GetValue(item);
		}

		// One column per field of the data source.
		public void PopulateColumns()
		{
			Columns.Clear();
			foreach (PropertyDescriptor p in ListBindingHelper.GetListItemProperties(dataSource))
				Columns.Add(new LookUpColumnInfo(p.Name));
		}

		// Column widths from the longest text in each column.
		public void BestFit()
		{
			Font f = Control.DefaultFont;
			foreach (LookUpColumnInfo c in Columns)
			{
				int w = TextRenderer.MeasureText(c.Caption ?? "", f).Width;
				foreach (object item in List)
					w = Math.Max(w, TextRenderer.MeasureText(Convert.ToString(Field(item, c.FieldName)), f).Width);
				c.Width = w + 6;
			}
		}

		internal object ItemOfValue(object value)
		{
			foreach (object item in List)
				if (object.Equals(Field(item, valueMember), value) || (value != null && Convert.ToString(Field(item, valueMember)) == value.ToString()))
					return item;
			return null;
		}

		public override string GetDisplayText(object value)
		{
			object item = ItemOfValue(value);
			if (item == null) return value == null || value is DBNull ? NullText : value.ToString();
			return Convert.ToString(Field(item, displayMember));
		}

		internal override object ParseText(string text)
		{
			foreach (object item in List)
				if (Convert.ToString(Field(item, displayMember)) == text) return Field(item, valueMember);
			return string.IsNullOrEmpty(text) ? (object)DBNull.Value : text;
		}
	}

	/// <summary>
	/// This item carries no date settings and inherits the ParseText that returns the string, so a
	/// typed date stays text, while DevExpress's date editor yields DateTime values.
	/// </summary>
	public class RepositoryItemDateEdit : RepositoryItemButtonEdit
	{
		RepositoryItemDateEdit vista;
		public RepositoryItemDateEdit VistaTimeProperties { get { return vista ?? (vista = new RepositoryItemDateEdit()); } }
	}

	public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
	{
		decimal maxValue, minValue;
		bool isFloat = true;
		public decimal MaxValue { get { return maxValue; } set { maxValue = value; OnChanged(); } }
		public decimal MinValue { get { return minValue; } set { minValue = value; OnChanged(); } }
		public bool IsFloatValue { get { return isFloat; } set { isFloat = value; OnChanged(); } }
		public bool ValidateOnEnterKey { get; set; }
		internal override object ParseText(string text)
		{
			decimal d;
			return decimal.TryParse(text, out d) ? (object)d : DBNull.Value;
		}
		internal override bool IsValidText(string text)
		{
			decimal d;
			if (string.IsNullOrEmpty(text)) return true;
			if (!decimal.TryParse(text, out d)) return false;
			return maxValue == minValue || (d >= minValue && d <= maxValue);
		}
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		string caption = "";
		public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
		public object ValueChecked { get; set; } = true;
		public object ValueUnchecked { get; set; } = false;
		public override string GetDisplayText(object value) { return object.Equals(value, ValueChecked) ? "X" : ""; }
	}

	public class RepositoryItemRadioGroup : RepositoryItem
	{
		public RepositoryItemRadioGroup() { Items.Changed += delegate { OnChanged(); }; }
		public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
	}

	public class RepositoryItemProgressBar : RepositoryItem
	{
		int maximum = 100, minimum, step = 10;
		public int Maximum { get { return maximum; } set { maximum = value; OnChanged(); } }
		public int Minimum { get { return minimum; } set { minimum = value; OnChanged(); } }
		public int Step { get { return step; } set { step = value; OnChanged(); } }
		public bool PercentView { get; set; }
		public bool ShowTitle { get; set; }
	}
}
