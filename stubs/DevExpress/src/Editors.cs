// Stands in for the DevExpress.XtraEditors controls: thin subclasses of the WinForms controls they resemble, with EditValue and Properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class XtraForm : Form { }

	public class SimpleButton : Button
	{
		public string ToolTip { get { return Hints.Get(this); } set { Hints.Set(this, value); } }
	}

	public class GroupControl : GroupBox, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class PanelControl : Panel, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class ListBoxControl : ListBox, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }

		public void MakeItemVisible(int index)
		{
			if (index >= 0 && index < Items.Count) TopIndex = index;
		}
	}

	public class TextEdit : TextBox
	{
		public TextEdit()
		{
			Properties.Changed += delegate { ApplyProperties(); };
		}

		public RepositoryItemTextEdit Properties { get; } = new RepositoryItemTextEdit();
		public string ToolTip { get { return Hints.Get(this); } set { Hints.Set(this, value); } }
		/// <summary>
		/// EditValue here is only the text, so a number set in comes back as its string, and null
		/// or DBNull comes back as an empty string. DevExpress differs: its TextEdit keeps the
		/// assigned object as EditValue and shows its formatted form as Text.
		/// </summary>
		public object EditValue { get { return Text; } set { Text = value == null || value is DBNull ? "" : value.ToString(); } }
		public event EventHandler EditValueChanged;

		void ApplyProperties()
		{
			ReadOnly = Properties.ReadOnly;
			MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
			CharacterCasing = Properties.CharacterCasing;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			EditValueChanged?.Invoke(this, EventArgs.Empty);
		}

		// A text that fails the mask is refused: focus stays.
		protected override void OnValidating(CancelEventArgs e)
		{
			if (!Properties.Mask.IsValid(Text)) e.Cancel = true;
			base.OnValidating(e);
		}
	}

	public class ComboBoxEdit : ComboBox
	{
		public ComboBoxEdit()
		{
			Properties.Changed += delegate { ApplyProperties(); };
		}

		public RepositoryItemComboBox Properties { get; } = new RepositoryItemComboBox();

		public object EditValue
		{
			get { return SelectedIndex >= 0 ? SelectedItem : (Text == "" ? null : Text); }
			set
			{
				int i = value == null ? -1 : Items.IndexOf(value);
				SelectedIndex = i;
				if (i < 0 && DropDownStyle != ComboBoxStyle.DropDownList) Text = value == null ? "" : value.ToString();
			}
		}

		void ApplyProperties()
		{
			object keep = EditValue;
			DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
			Sorted = Properties.Sorted;
			MaxLength = Properties.MaxLength;
			MaxDropDownItems = Math.Max(1, Math.Min(100, Properties.DropDownRows));
			BeginUpdate();
			Items.Clear();
			foreach (object o in Properties.Items) Items.Add(o);
			EndUpdate();
			EditValue = keep;
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			if (!Properties.IsValidText(Text)) e.Cancel = true;
			base.OnValidating(e);
		}
	}

	public partial class LookUpEdit : ComboBox
	{
		object editValue;
		List<object> values = new List<object>();

		public LookUpEdit()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			Properties.Changed += delegate { Fill(); };
		}

		public RepositoryItemLookUpEdit Properties { get; } = new RepositoryItemLookUpEdit();
		public event EventHandler EditValueChanged;

		public object EditValue
		{
			get { return editValue; }
			set
			{
				if (object.Equals(editValue, value)) return;
				editValue = value;
				SelectedIndex = IndexOfValue(value);
				EditValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public int ItemIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }

		public void ShowPopup()
		{
			if (IsHandleCreated) DroppedDown = true;
		}

		int IndexOfValue(object value)
		{
			for (int i = 0; i < values.Count; i++)
				if (object.Equals(values[i], value) || (value != null && Convert.ToString(values[i]) == value.ToString())) return i;
			return -1;
		}

		// The list shows the display member of each row; the values are kept beside.
		void Fill()
		{
			BeginUpdate();
			Items.Clear();
			values.Clear();
			foreach (object item in Properties.List)
			{
				Items.Add(Convert.ToString(RepositoryItemLookUpEdit.Field(item, Properties.DisplayMember)));
				values.Add(RepositoryItemLookUpEdit.Field(item, Properties.ValueMember));
			}
			EndUpdate();
			SelectedIndex = IndexOfValue(editValue);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (SelectedIndex >= 0 && !object.Equals(values[SelectedIndex], editValue))
			{
				editValue = values[SelectedIndex];
				EditValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}

	public class DateEdit : DateTimePicker
	{
		object editValue;

		public DateEdit()
		{
			Format = DateTimePickerFormat.Short;
		}

		public RepositoryItemDateEdit Properties { get; } = new RepositoryItemDateEdit();
		public event EventHandler EditValueChanged;

		// Null, and a date the picker can't show (DateTime(1,1,1)), show an empty box.
		public object EditValue
		{
			get { return editValue; }
			set
			{
				editValue = value is DBNull ? null : value;
				if (editValue is DateTime && (DateTime)editValue >= MinDate && (DateTime)editValue <= MaxDate)
				{
					Format = DateTimePickerFormat.Short;
					Value = (DateTime)editValue;
				}
				else
				{
					Format = DateTimePickerFormat.Custom;
					CustomFormat = " ";
				}
				EditValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public DateTime DateTime
		{
			get { return editValue is DateTime ? (DateTime)editValue : DateTime.MinValue; }
			set { EditValue = value; }
		}

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			if (!(editValue is DateTime) || (DateTime)editValue != Value) EditValue = Value;
		}
	}

	public class SpinEdit : NumericUpDown
	{
		public SpinEdit()
		{
			Properties.Changed += delegate { ApplyProperties(); };
			ApplyProperties();
		}

		public RepositoryItemSpinEdit Properties { get; } = new RepositoryItemSpinEdit();
		public event EventHandler EditValueChanged;
		/// <summary>
		/// Null and DBNull become 0 in this stub, so the box is never empty, whereas a DevExpress
		/// SpinEdit can hold a null EditValue.
		/// </summary>
		public object EditValue { get { return Value; } set { Value = value == null || value is DBNull ? 0m : Convert.ToDecimal(value); } }

		// Equal limits mean no limits.
		void ApplyProperties()
		{
			bool limited = Properties.MaxValue != Properties.MinValue;
			Minimum = limited ? Properties.MinValue : decimal.MinValue;
			Maximum = limited ? Properties.MaxValue : decimal.MaxValue;
			DecimalPlaces = Properties.IsFloatValue ? 2 : 0;
			ReadOnly = Properties.ReadOnly;
		}

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			EditValueChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	public class CheckEdit : CheckBox
	{
		public CheckEdit()
		{
			Properties.Changed += delegate { Text = Properties.Caption; AutoCheck = !Properties.ReadOnly; };
		}

		public RepositoryItemCheckEdit Properties { get; } = new RepositoryItemCheckEdit();
		public string ToolTip { get { return Hints.Get(this); } set { Hints.Set(this, value); } }
	}

	public class RadioGroup : Panel
	{
		int selected = -1;
		List<RadioButton> buttons = new List<RadioButton>();

		public RadioGroup()
		{
			Properties.Changed += delegate { Build(); };
		}

		public RepositoryItemRadioGroup Properties { get; } = new RepositoryItemRadioGroup();
		public event EventHandler SelectedIndexChanged;

		public int SelectedIndex
		{
			get { return selected; }
			set
			{
				if (value == selected) return;
				selected = value;
				for (int i = 0; i < buttons.Count; i++) buttons[i].Checked = i == value;
				SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		// One radio button per item, stacked.
		void Build()
		{
			Controls.Clear();
			buttons.Clear();
			int y = 2;
			foreach (RadioGroupItem item in Properties.Items)
			{
				RadioButton b = new RadioButton { Text = item.Description, Location = new Point(4, y), AutoSize = true };
				int index = buttons.Count;
				b.CheckedChanged += delegate { if (b.Checked) SelectedIndex = index; };
				buttons.Add(b);
				Controls.Add(b);
				y += 22;
			}
			if (selected >= 0 && selected < buttons.Count) buttons[selected].Checked = true;
		}
	}

	public class ProgressBarControl : ProgressBar
	{
		public ProgressBarControl()
		{
			Properties.Changed += delegate
			{
				Minimum = Math.Min(Properties.Minimum, Properties.Maximum);
				Maximum = Properties.Maximum;
				Step = Properties.Step;
			};
		}

		public RepositoryItemProgressBar Properties { get; } = new RepositoryItemProgressBar();
		public int Position { get { return Value; } set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); } }
	}

	public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }

		bool syncing;
		SelectionMode mode = SelectionMode.One;

		public CheckedListBoxControl()
		{
			Items.Changed += delegate { Rebuild(); };
		}

		public new DevExpress.Utils.Collections.ChangeList<CheckedListBoxItem> Items { get; } = new DevExpress.Utils.Collections.ChangeList<CheckedListBoxItem>();
		public new List<CheckedListBoxItem> CheckedItems { get { return Items_Where(CheckState.Checked); } }
		public new event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;
		public bool HotTrackItems { get; set; }
		public ToolTipController ToolTipController { get; set; }
		public ToolTipIconType ToolTipIconType { get; set; }
		public new SelectionMode SelectionMode
		{
			get { return mode; }
			// Only None or single selection reach the list. A multiple mode is stored and read
			// back, but the list still selects one item at a time, unlike the DevExpress control,
			// which supports multiple selection.
			set { mode = value; base.SelectionMode = value == SelectionMode.None ? SelectionMode.None : SelectionMode.One; }
		}

		List<CheckedListBoxItem> Items_Where(CheckState state)
		{
			List<CheckedListBoxItem> l = new List<CheckedListBoxItem>();
			foreach (CheckedListBoxItem i in Items) if (i.CheckState == state) l.Add(i);
			return l;
		}

		void Rebuild()
		{
			BeginUpdate();
			base.Items.Clear();
			syncing = true;
			foreach (CheckedListBoxItem i in Items)
			{
				i.StateChanged -= ItemStateChanged;
				i.StateChanged += ItemStateChanged;
				base.SetItemCheckState(base.Items.Add(i), i.CheckState);
			}
			syncing = false;
			EndUpdate();
		}

		void ItemStateChanged(object sender, EventArgs e)
		{
			CheckedListBoxItem item = (CheckedListBoxItem)sender;
			int index = Items.IndexOf(item);
			if (index < 0) return;
			if (!syncing)
			{
				syncing = true;
				base.SetItemCheckState(index, item.CheckState);
				syncing = false;
			}
			ItemCheck?.Invoke(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(index, item.CheckState));
		}

		// A click in the list sets the item's state.
		protected override void OnItemCheck(System.Windows.Forms.ItemCheckEventArgs ice)
		{
			base.OnItemCheck(ice);
			if (syncing || ice.Index >= Items.Count) return;
			syncing = true;
			Items[ice.Index].CheckState = ice.NewValue;
			syncing = false;
		}
	}
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
	public class DXErrorProvider : ErrorProvider
	{
		public DXErrorProvider() { }
		public DXErrorProvider(IContainer container) : base(container) { }
	}
}
