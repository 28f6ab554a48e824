// Stands in for DevExpress.XtraGrid: a GridControl (a WinForms DataGridView inside) whose GridView/CardView show a DataTable or DataView
// and edit its rows, with row handles, focus, selection, a new-item row, events, column settings and export to text, HTML and xls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Collections;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Card.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraEditors
{
	public enum NavigatorButtonsTextLocation { None, Begin, Center, End }

	public class NavigatorButton
	{
		public bool Visible { get; set; } = true;
		public bool Enabled { get; set; } = true;
	}

	public class NavigatorButtons
	{
		public NavigatorButton First { get; } = new NavigatorButton();
		public NavigatorButton PrevPage { get; } = new NavigatorButton();
		public NavigatorButton Prev { get; } = new NavigatorButton();
		public NavigatorButton Next { get; } = new NavigatorButton();
		public NavigatorButton NextPage { get; } = new NavigatorButton();
		public NavigatorButton Last { get; } = new NavigatorButton();
		public NavigatorButton Edit { get; } = new NavigatorButton();
		public NavigatorButton EndEdit { get; } = new NavigatorButton();
		public NavigatorButton CancelEdit { get; } = new NavigatorButton();
	}

	public class ControlNavigator
	{
		public string Name { get; set; } = "";
		public Padding Margin { get; set; }
		public bool Enabled { get; set; } = true;
		public NavigatorButtonsTextLocation TextLocation { get; set; }
		public NavigatorButtons Buttons { get; } = new NavigatorButtons();
	}
}

namespace DevExpress.XtraGrid
{
	public enum FormatConditionEnum { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }

	public class StyleFormatCondition
	{
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public GridColumn Column { get; set; }
		public FormatConditionEnum Condition { get; set; }
		public object Value1 { get; set; }
		public object Tag { get; set; }
		public bool ApplyToRow { get; set; }

		// Whether a cell value meets the condition.
		internal bool Matches(object value)
		{
			if (value == null || value is DBNull || Value1 == null) return false;
			int c;
			try { c = Comparer<object>.Default.Compare(Convert.ChangeType(value, Value1.GetType()), Value1); }
			catch (Exception) { c = string.CompareOrdinal(value.ToString(), Value1.ToString()); }
			switch (Condition)
			{
				case FormatConditionEnum.Equal: return c == 0;
				case FormatConditionEnum.NotEqual: return c != 0;
				case FormatConditionEnum.Less: return c < 0;
				case FormatConditionEnum.Greater: return c > 0;
				case FormatConditionEnum.LessOrEqual: return c <= 0;
				case FormatConditionEnum.GreaterOrEqual: return c >= 0;
				default: return false;
			}
		}
	}

	public class StyleFormatConditionCollection : ChangeList<StyleFormatCondition> { }

	public class GridSummaryItem
	{
		public GridSummaryItem() { }
		public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
		{
			SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat;
		}
		public SummaryItemType SummaryType { get; set; }
		public string FieldName { get; set; }
		public string DisplayFormat { get; set; }
	}

	public class GridGroupSummaryItem : GridSummaryItem
	{
		public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat)
			: base(summaryType, fieldName, displayFormat)
		{
			ShowInGroupColumnFooter = showInGroupColumnFooter;
		}
		public GridColumn ShowInGroupColumnFooter { get; set; }
	}

	public class GridSummaryItemCollection : ChangeList<GridSummaryItem> { }

	public class GridControl : UserControl, ISupportInitialize
	{
		public const int InvalidRowHandle = int.MinValue;
		public const int NewItemRowHandle = int.MinValue + 1;

		internal readonly DataGridView Table = new DataGridView();
		object dataSource;
		string dataMember = "";
		BaseView mainView;
		bool initializing;

		public GridControl()
		{
			Table.Dock = DockStyle.Fill;
			Table.AutoGenerateColumns = false;
			Table.AllowUserToAddRows = false;
			Table.AllowUserToDeleteRows = false;
			Table.RowHeadersWidth = 24;
			Controls.Add(Table);
			Table.CurrentCellChanged += delegate { Current?.GridCurrentCellChanged(); };
			Table.CellValidating += (s, e) => Current?.GridCellValidating(e);
			Table.CellValueChanged += (s, e) => Current?.GridCellValueChanged(e.RowIndex, e.ColumnIndex);
			Table.CurrentCellDirtyStateChanged += delegate { Current?.GridCellChanging(); };
			Table.CellFormatting += (s, e) => Current?.GridCellFormatting(e);
			Table.CellContentClick += (s, e) => Current?.GridCellContentClick(e);
			Table.CellParsing += (s, e) => Current?.GridCellParsing(e);
			Table.SelectionChanged += delegate { Current?.GridSelectionChanged(); };
			Table.KeyDown += (s, e) => Current?.GridKeyDown(e);
			Table.MouseUp += (s, e) => mainView?.RaiseMouseUp(e);
			Table.DataError += (s, e) => { e.ThrowException = false; };
		}

		ColumnView Current { get { return mainView as ColumnView; } }

		public object DataSource { get { return dataSource; } set { dataSource = value; Bind(); } }
		public string DataMember { get { return dataMember; } set { dataMember = value ?? ""; Bind(); } }
		public BaseView DefaultView { get { return mainView; } }
		public BaseView MainView
		{
			get { return mainView; }
			set
			{
				mainView = value;
				if (value != null && value.GridControl != this) value.GridControl = this;
				Bind();
			}
		}
		public List<BaseView> ViewCollection { get; } = new List<BaseView>();
		public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
		public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();
		public bool UseEmbeddedNavigator { get; set; }
		public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();

		// The rows shown: a DataView, a DataTable's default view, or a DataSet's table named by DataMember.
		internal DataView DataView
		{
			get
			{
				object s = dataSource;
				DataSet ds = s as DataSet;
				if (ds != null) s = dataMember != "" && ds.Tables.Contains(dataMember) ? ds.Tables[dataMember] : null;
				DataTable t = s as DataTable;
				return t != null ? t.DefaultView : s as DataView;
			}
		}

		public void RefreshDataSource() { Bind(); }
		public void BeginInit() { initializing = true; }
		public void EndInit() { initializing = false; Bind(); }
		public void ExportToText(string path) { mainView?.ExportToText(path); }
		public void ExportToHtml(string path) { mainView?.ExportToHtml(path); }
		public void ExportToXls(string path) { mainView?.ExportToXls(path); }

		internal void Bind()
		{
			if (initializing) return;
			DataView dv = DataView;
			Current?.DataBound(dv);
			Table.DataSource = dv;
		}

		protected override void OnLeave(EventArgs e)
		{
			Current?.CommitNewRow();
			base.OnLeave(e);
		}

		// Validation ends the pending edit: the typed value goes to its row unless the column's editor or
		// ValidatingEditor refuses it, and the open rows, new or changed, are committed.
		protected override void OnValidating(CancelEventArgs e)
		{
			if (Table.IsCurrentCellInEditMode && !Table.EndEdit())
				e.Cancel = true;
			else if (DataView != null)
				foreach (DataRowView r in DataView)
					if (r.IsNew || r.IsEdit) r.EndEdit();
			base.OnValidating(e);
		}
	}
}

namespace DevExpress.XtraGrid.Columns
{
	public class OptionsColumn
	{
		public bool ReadOnly { get; set; }
		public bool AllowEdit { get; set; } = true;
	}

	public class GridColumn : Component
	{
		string caption, fieldName = "";
		bool visible;
		int visibleIndex = -1, width = 75;
		RepositoryItem edit;

		internal ColumnView View;

		public string Name { get; set; } = "";
		public string FieldName { get { return fieldName; } set { fieldName = value ?? ""; Changed(); } }
		public string Caption { get { return caption ?? fieldName; } set { caption = value; Changed(); } }
		public string ToolTip { get; set; } = "";
		public object Tag { get; set; }
		public int Width { get { return width; } set { width = MaxWidth > 0 ? Math.Min(value, MaxWidth) : value; Changed(); } }
		public int MaxWidth { get; set; }
		public RepositoryItem ColumnEdit { get { return edit; } set { edit = value; Changed(); } }
		public FormatInfo DisplayFormat { get; } = new FormatInfo();
		public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
		public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
		public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
		public UnboundColumnType UnboundType { get; set; }

		// Index of the field in the data source's table; -1 when the table lacks it.
		public int ColumnHandle
		{
			get { DataView dv = View == null ? null : View.Rows; return dv == null ? -1 : dv.Table.Columns.IndexOf(fieldName); }
		}

		// Shown when VisibleIndex >= 0; showing a hidden column puts it last.
		public bool Visible
		{
			get { return visible; }
			set
			{
				if (visible == value) return;
				visible = value;
				visibleIndex = value ? (View == null ? 0 : View.Columns.Count(c => c.visible && c != this)) : -1;
				Changed();
			}
		}

		public int VisibleIndex
		{
			get { return visibleIndex; }
			set { visibleIndex = value < 0 ? -1 : value; visible = value >= 0; Changed(); }
		}

		public void BestFit()
		{
			if (View != null) Width = View.BestWidth(this);
		}

		void Changed() { if (View != null) View.LayoutChanged(); }
	}

	public class GridColumnCollection : ChangeList<GridColumn>
	{
		internal ColumnView View;

		public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }

		public GridColumn ColumnByFieldName(string fieldName)
		{
			foreach (GridColumn c in this) if (c.FieldName == fieldName) return c;
			return null;
		}

		protected override void InsertItem(int index, GridColumn item) { item.View = View; base.InsertItem(index, item); }
	}

	public class GridColumnSortInfo
	{
		public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
		public GridColumn Column { get; private set; }
		public ColumnSortOrder SortOrder { get; private set; }
	}

	public class GridColumnSortInfoCollection : ChangeList<GridColumnSortInfo> { }
}

namespace DevExpress.XtraGrid.Views.Base
{
	public enum ScrollVisibility { Never, Auto, Always }

	public class RowEventArgs : EventArgs
	{
		public RowEventArgs(int rowHandle) { RowHandle = rowHandle; }
		public int RowHandle { get; private set; }
	}
	public delegate void RowEventHandler(object sender, RowEventArgs e);

	public class FocusedRowChangedEventArgs : EventArgs
	{
		public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
		{
			PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle;
		}
		public int PrevFocusedRowHandle { get; private set; }
		public int FocusedRowHandle { get; private set; }
	}
	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	public class CellValueChangedEventArgs : EventArgs
	{
		public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
		public int RowHandle { get; private set; }
		public GridColumn Column { get; private set; }
		public object Value { get; private set; }
	}
	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

	public class ViewOptionsView
	{
		public bool ShowGroupPanel { get; set; } = true;
		public bool ColumnAutoWidth { get; set; } = true;
		public bool ShowHorzScrollBar { get; set; } = true;
		public bool ShowIndicator { get; set; } = true;
		public bool ShowQuickCustomizeButton { get; set; } = true;
		public bool ShowEmptyFields { get; set; } = true;
		public NewItemRowPosition NewItemRowPosition { get; set; }
	}

	public class ViewOptionsBehavior
	{
		bool editable = true;
		internal event EventHandler Changed;
		public bool Editable { get { return editable; } set { if (editable != value) { editable = value; Changed?.Invoke(this, EventArgs.Empty); } } }
		public bool AutoHorzWidth { get; set; }
		public bool Sizeable { get; set; } = true;
	}

	public class ViewOptionsCustomization
	{
		public bool AllowFilter { get; set; } = true;
		public bool AllowGroup { get; set; } = true;
		public bool AllowColumnMoving { get; set; } = true;
		public bool AllowQuickHideColumns { get; set; } = true;
		public bool AllowSort { get; set; } = true;
	}

	public class ViewOptionsMenu
	{
		public bool EnableColumnMenu { get; set; } = true;
		public bool EnableFooterMenu { get; set; } = true;
		public bool EnableGroupPanelMenu { get; set; } = true;
	}

	public class ViewOptionsSelection
	{
		public bool MultiSelect { get; set; }
		public bool EnableAppearanceFocusedRow { get; set; } = true;
	}

	public class ViewOptionsNavigation
	{
		public bool AutoFocusNewRow { get; set; }
	}

	public class ViewOptionsPrint
	{
		public bool AutoHorzWidth { get; set; }
	}

	public abstract class BaseView : Component, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
		GridControl grid;
		public string Name { get; set; } = "";
		public GridControl GridControl
		{
			get { return grid; }
			set { grid = value; }
		}
		public event MouseEventHandler MouseUp;
		internal void RaiseMouseUp(MouseEventArgs e) { MouseUp?.Invoke(this, e); }

		public object DataSource { get { return grid == null ? null : grid.DataView; } }
		public virtual void PopulateColumns() { }
		public abstract void ExportToText(string path);
		public abstract void ExportToHtml(string path);
		public abstract void ExportToXls(string path);
	}

	// Rows are addressed by handles: the index of the row in the DataView; the new-item row has GridControl.NewItemRowHandle.
	public class ColumnView : BaseView
	{
		int focused = GridControl.InvalidRowHandle, updates;
		GridColumn focusedColumn;
		HashSet<int> selected = new HashSet<int>();
		DataRowView initialized;
		bool fromTable, showing;

		public ColumnView()
		{
			Columns.View = this;
			Columns.Changed += delegate { LayoutChanged(); };
			OptionsBehavior.Changed += delegate { LayoutChanged(); };
			SortInfo.Changed += delegate { ApplySort(); };
		}

		public GridColumnCollection Columns { get; } = new GridColumnCollection();
		public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
		public StyleFormatConditionCollection FormatConditions { get; } = new StyleFormatConditionCollection();
		public ViewOptionsView OptionsView { get; } = new ViewOptionsView();
		public ViewOptionsBehavior OptionsBehavior { get; } = new ViewOptionsBehavior();
		public ViewOptionsSelection OptionsSelection { get; } = new ViewOptionsSelection();
		public ViewOptionsPrint OptionsPrint { get; } = new ViewOptionsPrint();
		public ScrollVisibility VertScrollVisibility { get; set; } = ScrollVisibility.Auto;

		public event FocusedRowChangedEventHandler FocusedRowChanged;
		public event CellValueChangedEventHandler CellValueChanged;
		public event CellValueChangedEventHandler CellValueChanging;
		public event InitNewRowEventHandler InitNewRow;
		public event BaseContainerValidateEditorEventHandler ValidatingEditor;

		internal DataView Rows { get { return GridControl == null ? null : GridControl.DataView; } }
		public int RowCount { get { DataView dv = Rows; return dv == null ? 0 : dv.Count; } }
		public int DataRowCount { get { return RowCount; } }
		bool Valid(int h) { return h >= 0 && h < RowCount; }

		public object GetRowCellValue(int rowHandle, GridColumn column)
		{
			return column == null ? null : GetRowCellValue(rowHandle, column.FieldName);
		}

		public object GetRowCellValue(int rowHandle, string fieldName)
		{
			if (!Valid(rowHandle) || !Rows.Table.Columns.Contains(fieldName)) return null;
			return Rows[rowHandle][fieldName];
		}

		// Writes the value into the row; an existing row is committed at once, the new row stays open until focus leaves it.
		public void SetRowCellValue(int rowHandle, GridColumn column, object value)
		{
			if (column == null || !Valid(rowHandle) || !Rows.Table.Columns.Contains(column.FieldName)) return;
			DataRowView r = Rows[rowHandle];
			r[column.FieldName] = value ?? DBNull.Value;
			if (!r.IsNew) r.EndEdit();
			GridControl.Table.Invalidate();
			CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
		}

		public DataRow GetDataRow(int rowHandle) { return Valid(rowHandle) ? Rows[rowHandle].Row : null; }

		public int FocusedRowHandle
		{
			get { return focused; }
			set
			{
				int prev = focused;
				if (prev == value) return;
				if (Valid(prev) && Rows[prev].IsNew && prev != value) CommitNewRow();
				focused = value;
				if (!OptionsSelection.MultiSelect) { selected.Clear(); if (Valid(value)) selected.Add(value); }
				if (!fromTable) ShowFocus();
				FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, focused));
				if (Valid(focused) && Rows[focused].IsNew) InitNew(focused);
			}
		}

		public GridColumn FocusedColumn { get { return focusedColumn; } set { focusedColumn = value; if (!fromTable) ShowFocus(); } }
		public object FocusedValue { get { return GetRowCellValue(focused, focusedColumn); } }

		public bool IsNewItemRow(int rowHandle)
		{
			return rowHandle == GridControl.NewItemRowHandle || (Valid(rowHandle) && Rows[rowHandle].IsNew);
		}

		// Opens a new row at the end (or uses the open one) and lets InitNewRow fill it.
		public void AddNewRow()
		{
			DataView dv = Rows;
			if (dv == null) return;
			if (!(Valid(focused) && dv[focused].IsNew))
			{
				dv.AddNew();
				FocusedRowHandle = dv.Count - 1;
			}
			InitNew(focused);
		}

		void InitNew(int h)
		{
			if (!Valid(h) || Rows[h] == initialized) return;
			initialized = Rows[h];
			InitNewRow?.Invoke(this, new InitNewRowEventArgs(h));
		}

		internal void CommitNewRow()
		{
			DataView dv = Rows;
			if (dv == null) return;
			for (int i = dv.Count - 1; i >= 0; i--)
				if (dv[i].IsNew) { dv[i].EndEdit(); break; }
		}

		public void CancelUpdateCurrentRow()
		{
			if (!Valid(focused)) return;
			DataRowView r = Rows[focused];
			bool wasNew = r.IsNew;
			r.CancelEdit();
			initialized = null;
			if (wasNew) focused = RowCount > 0 ? RowCount - 1 : GridControl.InvalidRowHandle;
			GridControl.Table.Invalidate();
		}

		public int[] GetSelectedRows()
		{
			return selected.Where(Valid).OrderBy(h => h).ToArray();
		}

		public int SelectedRowsCount { get { return GetSelectedRows().Length; } }
		public void SelectRow(int rowHandle) { if (Valid(rowHandle)) selected.Add(rowHandle); }
		public bool IsRowSelected(int rowHandle) { return selected.Contains(rowHandle); }

		public void DeleteSelectedRows()
		{
			DataView dv = Rows;
			if (dv == null) return;
			foreach (DataRowView r in GetSelectedRows().Select(h => dv[h]).ToList()) r.Delete();
			selected.Clear();
			if (!Valid(focused)) focused = RowCount > 0 ? RowCount - 1 : GridControl.InvalidRowHandle;
		}

		public int GetVisibleIndex(int rowHandle) { return Valid(rowHandle) ? rowHandle : -1; }
		public int GetVisibleRowHandle(int visibleIndex) { return Valid(visibleIndex) ? visibleIndex : GridControl.InvalidRowHandle; }
		public int GetPrevVisibleRow(int visibleIndex) { return visibleIndex - 1; }

		public void BeginUpdate() { updates++; }
		public void EndUpdate() { if (--updates <= 0) { updates = 0; LayoutChanged(); } }
		public void BeginDataUpdate() { BeginUpdate(); }
		public void EndDataUpdate() { EndUpdate(); }
		public void BeginSort() { BeginUpdate(); }
		public void EndSort() { EndUpdate(); ApplySort(); }

		// One visible column per field of the data source.
		public override void PopulateColumns()
		{
			DataView dv = Rows;
			if (dv == null) return;
			BeginUpdate();
			Columns.Clear();
			foreach (DataColumn dc in dv.Table.Columns)
				Columns.Add(new GridColumn { Name = "col" + dc.ColumnName, FieldName = dc.ColumnName, VisibleIndex = dc.Ordinal });
			EndUpdate();
		}

		internal string GetRowCellDisplayText(int rowHandle, GridColumn column)
		{
			if (column == null) return "";
			object v = GetRowCellValue(rowHandle, column);
			if (column.ColumnEdit is RepositoryItemLookUpEdit || column.ColumnEdit is RepositoryItemCheckEdit) return column.ColumnEdit.GetDisplayText(v);
			return column.DisplayFormat.GetDisplayText(v);
		}

		public string GetFocusedRowCellDisplayText(string fieldName) { return GetRowCellDisplayText(focused, Columns.ColumnByFieldName(fieldName)); }

		public void BestFitColumns()
		{
			BeginUpdate();
			foreach (GridColumn c in VisibleColumns) c.Width = BestWidth(c);
			EndUpdate();
		}

		internal int BestWidth(GridColumn c)
		{
			Font f = GridControl == null ? Control.DefaultFont : GridControl.Font;
			int w = TextRenderer.MeasureText(c.Caption, f).Width;
			for (int i = 0; i < RowCount; i++) w = Math.Max(w, TextRenderer.MeasureText(GetRowCellDisplayText(i, c), f).Width);
			return w + 12;
		}

		internal List<GridColumn> VisibleColumns { get { return Columns.Where(c => c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList(); } }

		internal void DataBound(DataView dv)
		{
			if (dv != null && Columns.Count == 0) PopulateColumns();
			ApplySort();
			selected.Clear();
			initialized = null;
			LayoutChanged();
			int first = dv != null && dv.Count > 0 ? 0 : GridControl.InvalidRowHandle;
			if (focused == first) return;
			int prev = focused;
			focused = first;
			FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, focused));
		}

		void ApplySort()
		{
			DataView dv = Rows;
			if (dv == null || updates > 0 || SortInfo.Count == 0) return;
			var keys = SortInfo.Where(s => s.Column != null && dv.Table.Columns.Contains(s.Column.FieldName))
				.Select(s => "[" + s.Column.FieldName + "]" + (s.SortOrder == ColumnSortOrder.Descending ? " DESC" : " ASC")).ToArray();
			if (keys.Length > 0) dv.Sort = string.Join(", ", keys);
		}

		// Puts the visible columns and the options on the DataGridView.
		internal void LayoutChanged()
		{
			if (updates > 0 || GridControl == null || GridControl.MainView != this) return;
			DataGridView t = GridControl.Table;
			t.Columns.Clear();
			foreach (GridColumn c in VisibleColumns)
			{
				RepositoryItemCheckEdit check = c.ColumnEdit as RepositoryItemCheckEdit;
				RepositoryItemButtonEdit button = c.ColumnEdit as RepositoryItemButtonEdit;
				DataGridViewColumn dc = check != null
					? new DataGridViewCheckBoxColumn { TrueValue = check.ValueChecked, FalseValue = check.ValueUnchecked }
					: button != null && button.TextEditStyle == TextEditStyles.HideTextEditor && button.Buttons.Count > 0
					? new DataGridViewButtonColumn { Text = button.Buttons[0].Caption, UseColumnTextForButtonValue = true }
					: (DataGridViewColumn)new DataGridViewTextBoxColumn();
				dc.DataPropertyName = c.FieldName;
				dc.HeaderText = c.Caption;
				dc.ToolTipText = c.ToolTip;
				dc.Width = Math.Max(c.Width, 5);
				dc.ReadOnly = c.OptionsColumn.ReadOnly || !c.OptionsColumn.AllowEdit;
				dc.Tag = c;
				t.Columns.Add(dc);
			}
			t.ReadOnly = !OptionsBehavior.Editable;
			t.MultiSelect = OptionsSelection.MultiSelect;
			t.Invalidate();
		}

		void ShowFocus()
		{
			DataGridView t = GridControl == null ? null : GridControl.Table;
			if (t == null || !Valid(focused) || focused >= t.Rows.Count || t.Columns.Count == 0) return;
			int col = Math.Max(0, VisibleColumns.IndexOf(focusedColumn));
			try { showing = true; t.CurrentCell = t.Rows[focused].Cells[col]; }
			catch (InvalidOperationException) { }
			finally { showing = false; }
		}

		GridColumn ColumnAt(int index)
		{
			DataGridView t = GridControl.Table;
			return index >= 0 && index < t.Columns.Count ? t.Columns[index].Tag as GridColumn : null;
		}

		internal void GridCurrentCellChanged()
		{
			DataGridViewCell cell = GridControl.Table.CurrentCell;
			if (cell == null || showing) return;
			fromTable = true;
			focusedColumn = ColumnAt(cell.ColumnIndex);
			FocusedRowHandle = cell.RowIndex;
			fromTable = false;
		}

		internal void GridSelectionChanged()
		{
			if (showing || !OptionsSelection.MultiSelect) return;
			selected.Clear();
			foreach (DataGridViewCell c in GridControl.Table.SelectedCells) selected.Add(c.RowIndex);
		}

		// Down on the last row focuses the new-item row, which opens a new row unless a FocusedRowChanged handler did.
		internal void GridKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Down || !OptionsBehavior.Editable || OptionsView.NewItemRowPosition == NewItemRowPosition.None) return;
			if (focused != RowCount - 1 || IsNewItemRow(focused)) return;
			FocusedRowHandle = GridControl.NewItemRowHandle;
			if (focused == GridControl.NewItemRowHandle) AddNewRow();
			ShowFocus();
			e.Handled = true;
		}

		// A typed value must pass the column's editor (mask, length, limits) and the ValidatingEditor handlers.
		internal void GridCellValidating(DataGridViewCellValidatingEventArgs e)
		{
			GridColumn c = ColumnAt(e.ColumnIndex);
			if (c == null || !GridControl.Table.IsCurrentCellInEditMode) return;
			string text = Convert.ToString(e.FormattedValue);
			BaseContainerValidateEditorEventArgs a = new BaseContainerValidateEditorEventArgs(text);
			a.Valid = c.ColumnEdit == null || c.ColumnEdit.IsValidText(text);
			focusedColumn = c;
			ValidatingEditor?.Invoke(this, a);
			GridControl.Table.Rows[e.RowIndex].ErrorText = a.Valid ? "" : a.ErrorText;
			if (!a.Valid) e.Cancel = true;
		}

		// A click on an editor button column raises the editor's ButtonClick.
		internal void GridCellContentClick(DataGridViewCellEventArgs e)
		{
			GridColumn c = ColumnAt(e.ColumnIndex);
			RepositoryItemButtonEdit b = c == null ? null : c.ColumnEdit as RepositoryItemButtonEdit;
			if (b == null || e.RowIndex < 0 || !(GridControl.Table.Columns[e.ColumnIndex] is DataGridViewButtonColumn)) return;
			FocusedRowHandle = e.RowIndex;
			b.RaiseButtonClick(this, b.Buttons[0]);
		}

		internal void GridCellChanging()
		{
			DataGridView t = GridControl.Table;
			if (t.CurrentCell == null || !t.IsCurrentCellDirty) return;
			CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(t.CurrentCell.RowIndex, ColumnAt(t.CurrentCell.ColumnIndex), t.CurrentCell.EditedFormattedValue));
			if (t.CurrentCell is DataGridViewCheckBoxCell) t.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		internal void GridCellValueChanged(int row, int column)
		{
			GridColumn c = ColumnAt(column);
			if (c != null && row >= 0) CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(row, c, GetRowCellValue(row, c)));
		}

		internal void GridCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			GridColumn c = ColumnAt(e.ColumnIndex);
			if (c == null || e.RowIndex < 0 || !Valid(e.RowIndex)) return;
			if (!(c.ColumnEdit is RepositoryItemCheckEdit))
			{
				e.Value = GetRowCellDisplayText(e.RowIndex, c);
				e.FormattingApplied = true;
			}
			AppearanceObject a = new AppearanceObject { BackColor = c.AppearanceCell.BackColor, ForeColor = c.AppearanceCell.ForeColor };
			foreach (StyleFormatCondition f in FormatConditions)
				if ((f.Column == c || f.ApplyToRow) && f.Matches(GetRowCellValue(e.RowIndex, f.Column)))
				{
					if (f.Appearance.BackColor != Color.Empty) a.BackColor = f.Appearance.BackColor;
					if (f.Appearance.ForeColor != Color.Empty) a.ForeColor = f.Appearance.ForeColor;
				}
			RaiseRowCellStyle(e.RowIndex, c, a);
			if (a.BackColor != Color.Empty) e.CellStyle.BackColor = a.BackColor;
			if (a.ForeColor != Color.Empty) e.CellStyle.ForeColor = a.ForeColor;
			if (a.HasFont) e.CellStyle.Font = a.Font;
		}

		internal virtual void RaiseRowCellStyle(int rowHandle, GridColumn column, AppearanceObject appearance) { }

		// A text typed into a look-up or number column becomes the stored value.
		internal void GridCellParsing(DataGridViewCellParsingEventArgs e)
		{
			GridColumn c = ColumnAt(e.ColumnIndex);
			if (c == null || c.ColumnEdit == null || c.ColumnEdit is RepositoryItemCheckEdit) return;
			object v = c.ColumnEdit.ParseText(Convert.ToString(e.Value));
			if (v is string && e.DesiredType != typeof(string)) return;
			e.Value = v;
			e.ParsingApplied = true;
		}

		// Export: visible columns, captions first, display texts.
		List<string[]> ExportRows()
		{
			CommitNewRow();
			List<GridColumn> cols = VisibleColumns;
			List<string[]> rows = new List<string[]> { cols.Select(c => c.Caption).ToArray() };
			for (int i = 0; i < RowCount; i++) rows.Add(cols.Select(c => GetRowCellDisplayText(i, c)).ToArray());
			return rows;
		}

		public override void ExportToText(string path)
		{
			File.WriteAllLines(path, ExportRows().Select(r => string.Join("\t", r.Select(s => s.Replace('\t', ' ').Replace("\r", "").Replace('\n', ' ')))), Encoding.UTF8);
		}

		public override void ExportToHtml(string path)
		{
			File.WriteAllText(path, "<html><head><meta charset=\"utf-8\"></head><body>\n" + HtmlTable() + "</body></html>\n", Encoding.UTF8);
		}

		// An HTML table in a file named .xls: spreadsheet programs open it as a sheet.
		public override void ExportToXls(string path) { ExportToHtml(path); }

		string HtmlTable()
		{
			StringBuilder sb = new StringBuilder("<table border=\"1\">\n");
			bool head = true;
			foreach (string[] r in ExportRows())
			{
				string tag = head ? "th" : "td";
				sb.Append("<tr>");
				foreach (string s in r) sb.Append("<" + tag + ">" + WebUtility.HtmlEncode(s) + "</" + tag + ">");
				sb.Append("</tr>\n");
				head = false;
			}
			return sb.Append("</table>\n").ToString();
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public enum NewItemRowPosition { None, Top, Bottom }
	public enum RowVisibleState { Hidden, Visible, Partially }

	public class InitNewRowEventArgs : EventArgs
	{
		public InitNewRowEventArgs(int rowHandle) { RowHandle = rowHandle; }
		public int RowHandle { get; private set; }
	}
	public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

	public class RowCellStyleEventArgs : EventArgs
	{
		public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance) { RowHandle = rowHandle; Column = column; Appearance = appearance; }
		public int RowHandle { get; private set; }
		public GridColumn Column { get; private set; }
		public AppearanceObject Appearance { get; private set; }
	}
	public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

	public class GridView : ColumnView
	{
		public ViewOptionsCustomization OptionsCustomization { get; } = new ViewOptionsCustomization();
		public ViewOptionsMenu OptionsMenu { get; } = new ViewOptionsMenu();
		public ViewOptionsNavigation OptionsNavigation { get; } = new ViewOptionsNavigation();
		public GridSummaryItemCollection GroupSummary { get; } = new GridSummaryItemCollection();
		public event RowCellStyleEventHandler RowCellStyle;

		internal override void RaiseRowCellStyle(int rowHandle, GridColumn column, AppearanceObject appearance)
		{
			RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(rowHandle, column, appearance));
		}

		public RowVisibleState IsRowVisible(int rowHandle)
		{
			if (rowHandle < 0 || rowHandle >= RowCount) return RowVisibleState.Hidden;
			DataGridView t = GridControl.Table;
			if (!t.IsHandleCreated || rowHandle >= t.Rows.Count) return RowVisibleState.Visible;
			return t.Rows[rowHandle].Displayed ? RowVisibleState.Visible : RowVisibleState.Hidden;
		}

		public void MakeRowVisible(int rowHandle, bool invalidate)
		{
			DataGridView t = GridControl == null ? null : GridControl.Table;
			if (t == null || rowHandle < 0 || rowHandle >= t.Rows.Count) return;
			try { t.FirstDisplayedScrollingRowIndex = rowHandle; }
			catch (InvalidOperationException) { }
		}
	}

	// The namespace holds the grid's layout information.
	namespace ViewInfo
	{
		public class GridViewInfo
		{
			public GridViewInfo(GridView view) { View = view; }
			public GridView View { get; private set; }
		}
	}
}

namespace DevExpress.XtraGrid.Views.Card
{
	public class CardViewAppearances
	{
		public AppearanceObject Card { get; } = new AppearanceObject();
		public AppearanceObject FieldValue { get; } = new AppearanceObject();
		public AppearanceObject FieldCaption { get; } = new AppearanceObject();
		public AppearanceObject SeparatorLine { get; } = new AppearanceObject();
	}

	public class CardView : ColumnView
	{
		public CardViewAppearances Appearance { get; } = new CardViewAppearances();
		public BorderStyles BorderStyle { get; set; }
		public string CardCaptionFormat { get; set; } = "";
		public int CardInterval { get; set; } = 10;
		public int DetailHeight { get; set; } = 350;
		public int FocusedCardTopFieldIndex { get; set; }
		public int MaximumCardColumns { get; set; } = -1;
		public int MaximumCardRows { get; set; } = -1;
		public event RowEventHandler CardCollapsed;
		public event RowEventHandler CardExpanded;

		public object GetViewInfo() { return new CardViewInfo(this); }
	}

	namespace ViewInfo
	{
		public class CardViewInfo
		{
			readonly CardView view;
			public CardViewInfo(CardView view) { this.view = view; }

			// Height of one row of cards: a caption line and one line per visible field, with the card interval around.
			public int CalcRealViewHeight(Rectangle viewRect)
			{
				Font f = view.GridControl == null ? Control.DefaultFont : view.GridControl.Font;
				int line = f.Height + 4;
				int fields = view.VisibleColumns.Count;
				if (!view.OptionsView.ShowEmptyFields && view.RowCount > 0)
					fields = view.VisibleColumns.Count(c => view.GetRowCellDisplayText(Math.Max(0, view.FocusedRowHandle), c) != "");
				int height = 2 * view.CardInterval + line * (fields + 1) + 4;
				return Math.Min(height, viewRect.Height);
			}
		}
	}
}

namespace DevExpress.XtraGrid.Repository
{
	// The editors that one grid holds (the namespace is imported by callers).
	public class GridRepositoryItems : List<RepositoryItem> { }
}
