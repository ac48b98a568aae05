// Stands in for DevExpress.XtraGrid (.Views.Grid, .Views.Base, .Columns, .Views.Layout, .Views.BandedGrid): a grid control over a WinForms DataGridView, with detail levels shown through the data relations.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// This stub's grid reads only AllowEdit, ReadOnly, AllowSort and ShowInCustomizationForm.
    /// AllowFocus, AllowMove, AllowSize, AllowGroup, AllowIncrementalSearch and FixedWidth are
    /// stored but do nothing, unlike DevExpress, which applies them to focusing, dragging,
    /// resizing, grouping and search.
    /// </summary>
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public bool AllowGroup { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool FixedWidth { get; set; }
    }
    public class OptionsColumnFilter { public bool AllowFilter { get; set; } = true; }

    /// <summary>One column of a GridView; VisibleIndex below 0 hides it, GroupIndex 0 or more groups (sorts) the rows by it.</summary>
    public class GridColumn : Component
    {
        private int visibleIndex = -1, width = 75, groupIndex = -1;
        private string caption, fieldName = "";
        internal int order;
        public GridView View { get; internal set; }
        public string Name { get; set; }
        public string Caption { get { return caption ?? fieldName; } set { caption = value; Changed(); } }
        public string FieldName { get { return fieldName; } set { fieldName = value ?? ""; Changed(); } }
        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; Changed(); } }
        public bool Visible { get { return visibleIndex >= 0; } set { if (value != Visible) VisibleIndex = value ? int.MaxValue / 2 : -1; } }
        public int Width { get { return width; } set { width = Math.Max(10, value); Changed(); } }
        public int GroupIndex { get { return groupIndex; } set { groupIndex = value; Changed(); } }
        /// <summary>
        /// SortIndex is stored but never used to order rows in this stub. In DevExpress, a
        /// SortIndex of 0 or more sorts the view by that column.
        /// </summary>
        public int SortIndex { get; set; } = -1;
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public int AbsoluteIndex { get { return View == null ? -1 : View.Columns.IndexOf(this); } }
        public object Tag { get; set; }
        public override string ToString() { return Caption; }
        private void Changed() { if (View != null) View.LayoutChanged(); }
    }

    public class GridColumnCollection : CollectionBase
    {
        private readonly GridView view;
        private int counter;
        public GridColumnCollection(GridView view) { this.view = view; }
        public GridColumn this[int index] { get { return (GridColumn)List[index]; } }
        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        public GridColumn ColumnByFieldName(string fieldName)
        {
            foreach (GridColumn c in List) if (c.FieldName == fieldName) return c;
            foreach (GridColumn c in List) if (string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return c;
            return null;
        }
        public GridColumn ColumnByName(string name) { foreach (GridColumn c in List) if (c.Name == name) return c; return null; }
        public GridColumn AddField(string fieldName) { var c = new GridColumn { FieldName = fieldName }; Add(c); return c; }
        public void Add(GridColumn column) { List.Add(column); }
        public void AddRange(GridColumn[] columns) { foreach (GridColumn c in columns) List.Add(c); }
        public int IndexOf(GridColumn column) { return List.IndexOf(column); }
        public void Remove(GridColumn column) { List.Remove(column); }
        protected override void OnInsertComplete(int index, object value) { var c = (GridColumn)value; c.View = view; c.order = counter++; view.LayoutChanged(); }
        protected override void OnRemoveComplete(int index, object value) { ((GridColumn)value).View = null; view.LayoutChanged(); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    /// <summary>A view of a GridControl's data.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        public object Tag { get; set; }
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
        public event EventHandler DoubleClick;
        public event EventHandler Click;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event KeyEventHandler KeyDown;
        internal void RaiseDoubleClick(EventArgs e) { if (DoubleClick != null) DoubleClick(this, e); }
        internal void RaiseClick(EventArgs e) { if (Click != null) Click(this, e); }
        internal void RaiseMouseDown(MouseEventArgs e) { if (MouseDown != null) MouseDown(this, e); }
        internal void RaiseMouseUp(MouseEventArgs e) { if (MouseUp != null) MouseUp(this, e); }
        internal void RaiseKeyDown(KeyEventArgs e) { if (KeyDown != null) KeyDown(this, e); }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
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
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Row, RowCell, Column, ColumnEdge, GroupPanel, RowIndicator, EmptyRow, VScrollBar, HScrollBar }
    public class GridHitInfo
    {
        public GridHitInfo() { RowHandle = GridControl.InvalidRowHandle; }
        public int RowHandle { get; set; }
        public GridColumn Column { get; set; }
        public GridHitTest HitTest { get; set; }
        public Point HitPoint { get; set; }
        public bool InRow { get { return HitTest == GridHitTest.Row || HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator; } }
        public bool InRowCell { get { return HitTest == GridHitTest.RowCell; } }
        public bool InColumn { get { return HitTest == GridHitTest.Column; } }
        public bool IsValid { get { return HitTest != GridHitTest.None; } }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsBehavior { public bool Editable { get; set; } = true; public bool ReadOnly { get; set; } }
    public class GridOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }
    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
    }
    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
    }
    /// <summary>
    /// Only ColumnAutoWidth, ShowIndicator and ShowGroupedColumns reach the DataGridView in this
    /// stub. The filter panel, group panel, footer and auto filter row are never shown, whatever
    /// these flags say, unlike DevExpress.
    /// </summary>
    public class GridOptionsView
    {
        public bool ColumnAutoWidth { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowGroupedColumns { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool ShowAutoFilterRow { get; set; }
    }
    public class GridViewAppearances
    {
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupPanel { get; } = new AppearanceObject();
    }

    /// <summary>Rows of the bound list in a DataGridView; a row handle is the index of a shown row.</summary>
    public class GridView : BaseView
    {
        internal DataGridView grid;
        private bool updatingColumns;

        public GridView() { Columns = new GridColumnCollection(this); }
        public GridView(GridControl grid) : this() { GridControl = grid; }
        public GridColumnCollection Columns { get; private set; }
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        /// <summary>
        /// Group summaries are only kept in this stub and never computed or drawn. DevExpress shows
        /// them in group rows or group footers.
        /// </summary>
        public GridSummaryItemCollection GroupSummary { get; } = new GridSummaryItemCollection();
        public string ViewCaption { get; set; }
        public GridColumn FocusedColumn
        {
            get { return grid == null || grid.CurrentCell == null ? null : grid.Columns[grid.CurrentCell.ColumnIndex].Tag as GridColumn; }
            set
            {
                if (grid == null || value == null || grid.CurrentCell == null) return;
                foreach (DataGridViewColumn c in grid.Columns)
                    if (c.Tag == value && c.Visible) { try { grid.CurrentCell = grid.Rows[grid.CurrentCell.RowIndex].Cells[c.Index]; } catch { } }
            }
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event Views.Base.CellValueChangedEventHandler CellValueChanged;
        public event EventHandler SelectionChanged;
        internal int lastFocused = GridControl.InvalidRowHandle;
        internal void RaiseFocusedRowChanged()
        {
            int now = FocusedRowHandle;
            if (now == lastFocused) return;
            int prev = lastFocused; lastFocused = now;
            if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, now));
        }
        internal void RaiseSelectionChanged() { if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty); }
        internal void RaiseCellValueChanged(int row, GridColumn c, object v) { if (CellValueChanged != null) CellValueChanged(this, new Views.Base.CellValueChangedEventArgs(row, c, v)); }

        internal void LayoutChanged() { if (!updatingColumns && grid != null && GridControl != null) GridControl.BuildColumns(this, grid); }

        public int RowCount { get { return grid == null ? 0 : grid.Rows.Count; } }
        /// <summary>
        /// This stub draws no group rows, so DataRowCount always equals RowCount. In DevExpress,
        /// RowCount also counts group rows when the view is grouped.
        /// </summary>
        public int DataRowCount { get { return RowCount; } }
        public int FocusedRowHandle
        {
            get { return grid == null || grid.CurrentCell == null ? GridControl.InvalidRowHandle : grid.CurrentCell.RowIndex; }
            set
            {
                if (grid == null || value < 0 || value >= grid.Rows.Count) return;
                int col = grid.CurrentCell != null ? grid.CurrentCell.ColumnIndex : -1;
                if (col < 0 || !grid.Columns[col].Visible) { col = -1; foreach (DataGridViewColumn c in grid.Columns) if (c.Visible) { col = c.Index; break; } }
                if (col < 0) return;
                grid.CurrentCell = grid.Rows[value].Cells[col];
                RaiseFocusedRowChanged();
            }
        }
        public bool IsValidRowHandle(int rowHandle) { return grid != null && rowHandle >= 0 && rowHandle < grid.Rows.Count; }
        public int GetRowHandle(int dataSourceIndex)
        {
            if (grid == null) return GridControl.InvalidRowHandle;
            var list = grid.DataSource as IList;
            if (list == null || dataSourceIndex < 0) return GridControl.InvalidRowHandle;
            var bs = grid.DataSource as BindingSource;
            DataView dv = bs != null ? bs.List as DataView : grid.DataSource as DataView;
            if (dv == null) return dataSourceIndex < grid.Rows.Count ? dataSourceIndex : GridControl.InvalidRowHandle;
            if (dataSourceIndex >= dv.Table.Rows.Count) return GridControl.InvalidRowHandle;
            DataRow r = dv.Table.Rows[dataSourceIndex];
            for (int i = 0; i < grid.Rows.Count; i++) { var drv = grid.Rows[i].DataBoundItem as DataRowView; if (drv != null && drv.Row == r) return i; }
            return GridControl.InvalidRowHandle;
        }
        public object GetRow(int rowHandle) { return IsValidRowHandle(rowHandle) ? grid.Rows[rowHandle].DataBoundItem : null; }
        public DataRow GetDataRow(int rowHandle) { var drv = GetRow(rowHandle) as DataRowView; return drv == null ? null : drv.Row; }
        public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }
        /// <summary>
        /// Only rows bound to a DataRowView give values here. Rows of any other list type give
        /// null, unlike DevExpress, which also reads the field from a plain object's property.
        /// </summary>
        public object GetRowCellValue(int rowHandle, string fieldName) { var r = GetDataRow(rowHandle); return r != null && r.Table.Columns.Contains(fieldName) ? r[fieldName] : null; }
        public object GetRowCellValue(int rowHandle, GridColumn column) { return column == null ? null : GetRowCellValue(rowHandle, column.FieldName); }
        /// <summary>
        /// This stub writes straight into the DataRow and does not raise the view's
        /// CellValueChanged. DevExpress raises CellValueChanged from SetRowCellValue.
        /// </summary>
        public void SetRowCellValue(int rowHandle, string fieldName, object value) { var r = GetDataRow(rowHandle); if (r != null) r[fieldName] = value ?? DBNull.Value; }
        public object GetFocusedRowCellValue(string fieldName) { return GetRowCellValue(FocusedRowHandle, fieldName); }
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            object v = GetRowCellValue(rowHandle, column);
            if (column != null && column.ColumnEdit != null) return column.ColumnEdit.GetDisplayText(v);
            return v == null || v is DBNull ? "" : Convert.ToString(v);
        }
        /// <summary>The selected row handles, in ascending order; the focused row when none is selected.</summary>
        public int[] GetSelectedRows()
        {
            if (grid == null) return new int[0];
            var l = new List<int>();
            foreach (DataGridViewRow r in grid.SelectedRows) l.Add(r.Index);
            if (l.Count == 0) foreach (DataGridViewCell c in grid.SelectedCells) if (!l.Contains(c.RowIndex)) l.Add(c.RowIndex);
            l.Sort();
            return l.ToArray();
        }
        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }
        public void SelectRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) grid.Rows[rowHandle].Selected = true; }
        public void UnselectRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) grid.Rows[rowHandle].Selected = false; }
        public void ClearSelection() { if (grid != null) grid.ClearSelection(); }
        public void SelectAll() { if (grid != null) grid.SelectAll(); }
        public void MakeRowVisible(int rowHandle) { MakeRowVisible(rowHandle, false); }
        public void MakeRowVisible(int rowHandle, bool invalidate) { if (IsValidRowHandle(rowHandle) && grid.DisplayedRowCount(false) > 0) { try { grid.FirstDisplayedScrollingRowIndex = rowHandle; } catch { } } }
        /// <summary>The first row from startRowHandle whose cell in the column shows this text, or InvalidRowHandle.</summary>
        public int LocateByDisplayText(int startRowHandle, GridColumn column, string text)
        {
            if (grid == null || column == null) return GridControl.InvalidRowHandle;
            for (int i = Math.Max(0, startRowHandle); i < grid.Rows.Count; i++)
                if (GetRowCellDisplayText(i, column) == text) return i;
            return GridControl.InvalidRowHandle;
        }
        public int LocateByValue(int startRowHandle, GridColumn column, object value)
        {
            if (grid == null || column == null) return GridControl.InvalidRowHandle;
            string s = Convert.ToString(value, CultureInfo.InvariantCulture);
            for (int i = Math.Max(0, startRowHandle); i < grid.Rows.Count; i++)
                if (Convert.ToString(GetRowCellValue(i, column), CultureInfo.InvariantCulture) == s) return i;
            return GridControl.InvalidRowHandle;
        }
        public GridHitInfo CalcHitInfo(Point pt)
        {
            var hi = new GridHitInfo { HitPoint = pt };
            if (grid == null) return hi;
            Point p = grid.PointToClient(GridControl != null ? GridControl.PointToScreen(pt) : pt);
            DataGridView.HitTestInfo h = grid.HitTest(p.X, p.Y);
            if (h.ColumnIndex >= 0) hi.Column = grid.Columns[h.ColumnIndex].Tag as GridColumn;
            // Only cells, row headers, column headers and the two scroll bars are told apart here.
            // The grid never reports ColumnEdge, GroupPanel, Row or None once it exists, unlike
            // DevExpress hit testing.
            switch (h.Type)
            {
                case DataGridViewHitTestType.Cell: hi.HitTest = GridHitTest.RowCell; hi.RowHandle = h.RowIndex; break;
                case DataGridViewHitTestType.RowHeader: hi.HitTest = GridHitTest.RowIndicator; hi.RowHandle = h.RowIndex; break;
                case DataGridViewHitTestType.ColumnHeader: hi.HitTest = GridHitTest.Column; break;
                case DataGridViewHitTestType.VerticalScrollBar: hi.HitTest = GridHitTest.VScrollBar; break;
                case DataGridViewHitTestType.HorizontalScrollBar: hi.HitTest = GridHitTest.HScrollBar; break;
                default: hi.HitTest = GridHitTest.EmptyRow; break;
            }
            return hi;
        }
        public GridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }
        /// <summary>Group rows are not drawn here (grouping only orders the rows): nothing to expand.</summary>
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public void ExpandGroupRow(int rowHandle) { }
        public void CollapseGroupRow(int rowHandle) { }
        /// <summary>
        /// This stub only repaints the DataGridView. DevExpress RefreshData reloads the rows from
        /// the data source.
        /// </summary>
        public void RefreshData() { if (grid != null) grid.Refresh(); }
        public void PostEditor() { if (grid != null && grid.IsCurrentCellInEditMode) grid.EndEdit(); }
        public void CloseEditor() { PostEditor(); }
        public void UpdateCurrentRow() { PostEditor(); var bs = grid == null ? null : grid.DataSource as BindingSource; if (bs != null) bs.EndEdit(); }
        public void BeginUpdate() { updatingColumns = true; }
        public void EndUpdate() { updatingColumns = false; LayoutChanged(); }
        public void PopulateColumns()
        {
            var t = GridControl == null ? null : GridControl.BoundTable;
            if (t == null) return;
            updatingColumns = true;
            foreach (DataColumn dc in t.Columns) if (Columns.ColumnByFieldName(dc.ColumnName) == null) Columns.Add(new GridColumn { FieldName = dc.ColumnName, Caption = dc.Caption, VisibleIndex = Columns.Count });
            updatingColumns = false; LayoutChanged();
        }

        /// <summary>A small window where the user ticks the columns to show.</summary>
        public void ColumnsCustomization()
        {
            using (var f = new Form())
            {
                f.Text = "Customization"; f.FormBorderStyle = FormBorderStyle.SizableToolWindow; f.StartPosition = FormStartPosition.CenterParent; f.Size = new Size(260, 360);
                var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                var cols = new List<GridColumn>();
                foreach (GridColumn c in Columns) if (c.OptionsColumn.ShowInCustomizationForm || c.Visible) { cols.Add(c); list.Items.Add(c.Caption, c.Visible); }
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                f.Controls.Add(list); f.Controls.Add(ok); f.AcceptButton = ok;
                if (f.ShowDialog(GridControl == null ? null : GridControl.FindForm()) != DialogResult.OK) return;
                updatingColumns = true;
                for (int i = 0; i < cols.Count; i++) if (list.GetItemChecked(i) != cols[i].Visible) cols[i].Visible = list.GetItemChecked(i);
                updatingColumns = false; LayoutChanged();
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    /// <summary>Named by src only through its namespace: shows rows like a GridView.</summary>
    public class LayoutView : GridView { }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>Named by src only through its namespace: shows rows like a GridView.</summary>
    public class BandedGridView : GridView { }
}

namespace DevExpress.XtraGrid
{
    public class GridSummaryItem
    {
        public GridSummaryItem() { }
        public GridSummaryItem(Data.SummaryItemType summaryType, string fieldName, string displayFormat) { SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat; }
        public Data.SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
        public object Tag { get; set; }
    }
    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem() { }
        public GridGroupSummaryItem(Data.SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat)
            : base(summaryType, fieldName, displayFormat) { ShowInGroupColumnFooter = showInGroupColumnFooter; }
        public GridColumn ShowInGroupColumnFooter { get; set; }
    }
    public class GridSummaryItemCollection : CollectionBase
    {
        public GridSummaryItem this[int index] { get { return (GridSummaryItem)List[index]; } }
        public int Add(GridSummaryItem item) { return List.Add(item); }
        public void AddRange(GridSummaryItem[] items) { foreach (GridSummaryItem i in items) List.Add(i); }
    }

    /// <summary>A detail level: the view that shows the rows of a data relation of the parent level.</summary>
    public class GridLevelNode
    {
        public GridLevelNode() { Nodes = new GridLevelNodeCollection(); }
        public string RelationName { get; set; }
        public Views.Base.BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get; private set; }
    }
    public class GridLevelNodeCollection : CollectionBase
    {
        public GridLevelNode this[int index] { get { return (GridLevelNode)List[index]; } }
        public int Add(GridLevelNode node) { return List.Add(node); }
        public void AddRange(GridLevelNode[] nodes) { foreach (GridLevelNode n in nodes) List.Add(n); }
    }
    public class GridLevelTree { public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection(); }

    public class ViewRepositoryCollection : CollectionBase
    {
        public Views.Base.BaseView this[int index] { get { return (Views.Base.BaseView)List[index]; } }
        public int Add(Views.Base.BaseView view) { return List.Add(view); }
        public void AddRange(Views.Base.BaseView[] views) { foreach (var v in views) List.Add(v); }
    }

    /// <summary>Shows DataSource through MainView in a DataGridView; the level nodes whose relation the
    /// data has are shown below, in tabs, as the rows related to the focused row.</summary>
    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        private object dataSource;
        private readonly DataGridView main;
        private readonly BindingSource mainSource = new BindingSource();
        private SplitContainer split;
        private TabControl tabs;
        private GridView mainView;
        private int initCount;
        private GridView focusedView;

        public GridControl()
        {
            main = NewGrid();
            main.Dock = DockStyle.Fill;
            Controls.Add(main);
        }
        public GridLevelTree LevelTree { get; } = new GridLevelTree();
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public string DataMember { get; set; }
        /// <summary>
        /// No navigator is ever added in this stub, so this flag has no effect. DevExpress shows a
        /// record navigator under the grid when it is true.
        /// </summary>
        public bool UseEmbeddedNavigator { get; set; }
        public GridView MainView
        {
            get { return mainView; }
            set { mainView = value; if (value != null) value.GridControl = this; Rebind(); }
        }
        public Views.Base.BaseView DefaultView { get { return mainView; } }
        public Views.Base.BaseView FocusedView { get { return focusedView ?? mainView; } set { focusedView = value as GridView; } }
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; Rebind(); }
        }
        internal DataTable BoundTable
        {
            get
            {
                if (dataSource is DataView) return ((DataView)dataSource).Table;
                if (dataSource is DataTable) return (DataTable)dataSource;
                if (dataSource is DataSet && ((DataSet)dataSource).Tables.Count > 0) return string.IsNullOrEmpty(DataMember) ? ((DataSet)dataSource).Tables[0] : ((DataSet)dataSource).Tables[DataMember];
                return null;
            }
        }
        public void BeginInit() { initCount++; }
        public void EndInit() { if (initCount > 0) initCount--; Rebind(); }
        public void RefreshDataSource() { Rebind(); }
        public override void Refresh() { main.Refresh(); base.Refresh(); }

        private DataGridView NewGrid()
        {
            var g = new DataGridView
            {
                AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToResizeRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersWidth = 20, BackgroundColor = SystemColors.Window,
                EditMode = DataGridViewEditMode.EditOnEnter, ReadOnly = false
            };
            g.DataError += (s, e) => { e.ThrowException = false; };
            g.MouseDown += (s, e) => { focusedView = ViewOf(g); OnMouseDown(Translate(g, e)); var v = ViewOf(g); if (v != null) v.RaiseMouseDown(e); };
            g.MouseUp += (s, e) => { OnMouseUp(Translate(g, e)); var v = ViewOf(g); if (v != null) v.RaiseMouseUp(e); };
            g.MouseClick += (s, e) => OnMouseClick(Translate(g, e));
            g.Click += (s, e) => { OnClick(e); var v = ViewOf(g); if (v != null) v.RaiseClick(e); };
            g.DoubleClick += (s, e) => { OnDoubleClick(e); var v = ViewOf(g); if (v != null) v.RaiseDoubleClick(e); };
            g.MouseDoubleClick += (s, e) => OnMouseDoubleClick(Translate(g, e));
            g.KeyDown += (s, e) => { OnKeyDown(e); var v = ViewOf(g); if (v != null) v.RaiseKeyDown(e); };
            g.CurrentCellChanged += (s, e) => { var v = ViewOf(g); if (v != null) v.RaiseFocusedRowChanged(); if (g == main) ShowDetails(); };
            g.SelectionChanged += (s, e) => { var v = ViewOf(g); if (v != null) v.RaiseSelectionChanged(); };
            g.CellFormatting += (s, e) =>
            {
                if (e.ColumnIndex < 0 || e.RowIndex < 0) return;
                var gc = g.Columns[e.ColumnIndex].Tag as GridColumn;
                if (gc == null || gc.ColumnEdit == null || gc.ColumnEdit is RepositoryItemCheckEdit) return;
                e.Value = gc.ColumnEdit.GetDisplayText(e.Value); e.FormattingApplied = true;
            };
            g.CellPainting += (s, e) =>
            {
                // Mono draws a check cell ticked for a bool value only: the check edit's checked value is drawn ticked here.
                if (e.ColumnIndex < 0 || e.RowIndex < 0) return;
                var gc = g.Columns[e.ColumnIndex].Tag as GridColumn;
                var ck = gc == null ? null : gc.ColumnEdit as RepositoryItemCheckEdit;
                if (ck == null) return;
                e.PaintBackground(e.ClipBounds, g.Rows[e.RowIndex].Selected);
                CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(e.CellBounds.X + (e.CellBounds.Width - 13) / 2, e.CellBounds.Y + (e.CellBounds.Height - 13) / 2),
                    ck.IsChecked(e.Value) ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
                e.Handled = true;
            };
            g.CurrentCellDirtyStateChanged += (s, e) => { if (g.CurrentCell is DataGridViewCheckBoxCell) g.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            g.CellValueChanged += (s, e) =>
            {
                if (e.ColumnIndex < 0 || e.RowIndex < 0) return;
                var gc = g.Columns[e.ColumnIndex].Tag as GridColumn;
                var ck = gc == null ? null : gc.ColumnEdit as RepositoryItemCheckEdit;
                if (ck != null) ck.RaiseCheckedChanged(g);
                var v = ViewOf(g); if (v != null) v.RaiseCellValueChanged(e.RowIndex, gc, g.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            };
            return g;
        }
        private MouseEventArgs Translate(Control c, MouseEventArgs e)
        {
            Point p = PointToClient(c.PointToScreen(e.Location));
            return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }
        private GridView ViewOf(DataGridView g)
        {
            if (g == main) return mainView;
            return g.Tag as GridView;
        }

        private void Rebind()
        {
            if (initCount > 0) return;
            if (mainView == null)
            {
                foreach (Views.Base.BaseView v in ViewCollection) if (v is GridView) { mainView = (GridView)v; break; }
                if (mainView == null) { mainView = new GridView(); }
                mainView.GridControl = this;
            }
            mainView.grid = main;
            DataTable t = BoundTable;
            main.DataSource = null;
            sources.Remove(main);
            mainSource.DataSource = dataSource is DataSet ? (object)t : dataSource;
            mainSource.DataMember = "";
            ApplyGrouping(mainView, mainSource);
            if (mainView.Columns.Count == 0 && t != null) mainView.PopulateColumns();
            sources[main] = mainSource;
            BuildColumns(mainView, main);
            BuildDetails(t);
        }

        /// <summary>Makes the grid's columns from the view's visible columns.</summary>
        internal void BuildColumns(GridView view, DataGridView g)
        {
            var cols = new List<GridColumn>();
            foreach (GridColumn c in view.Columns) if (c.Visible || (c.GroupIndex >= 0 && view.OptionsView.ShowGroupedColumns)) cols.Add(c);
            cols.Sort((a, b) =>
            {
                int ga = a.GroupIndex >= 0 ? 0 : 1, gb = b.GroupIndex >= 0 ? 0 : 1;
                if (ga != gb) return ga.CompareTo(gb);
                if (ga == 0 && a.GroupIndex != b.GroupIndex) return a.GroupIndex.CompareTo(b.GroupIndex);
                return a.VisibleIndex != b.VisibleIndex ? a.VisibleIndex.CompareTo(b.VisibleIndex) : a.order.CompareTo(b.order);
            });
            object src;
            sources.TryGetValue(g, out src);
            if (g.DataSource != null) g.DataSource = null;
            g.Columns.Clear();
            foreach (GridColumn c in cols)
            {
                DataGridViewColumn dc;
                var ck = c.ColumnEdit as RepositoryItemCheckEdit;
                if (ck != null) dc = new DataGridViewCheckBoxColumn { TrueValue = ck.ValueChecked, FalseValue = ck.ValueUnchecked };
                else dc = new DataGridViewTextBoxColumn();
                dc.DataPropertyName = c.FieldName;
                dc.HeaderText = c.Caption;
                dc.Name = string.IsNullOrEmpty(c.Name) ? c.FieldName : c.Name;
                dc.Width = c.Width;
                dc.Tag = c;
                dc.ReadOnly = !view.OptionsBehavior.Editable || view.OptionsBehavior.ReadOnly || !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly || (c.ColumnEdit != null && c.ColumnEdit.ReadOnly);
                // A column is sortable unless its own AllowSort is False. The view's
                // OptionsCustomization.AllowSort is ignored here, unlike DevExpress, where a
                // Default column setting follows the view's setting.
                dc.SortMode = c.OptionsColumn.AllowSort == DefaultBoolean.False ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Automatic;
                g.Columns.Add(dc);
            }
            g.MultiSelect = view.OptionsSelection.MultiSelect;
            g.AllowUserToOrderColumns = view.OptionsCustomization.AllowColumnMoving;
            g.AutoSizeColumnsMode = view.OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            g.RowHeadersVisible = view.OptionsView.ShowIndicator;
            g.EditMode = view.OptionsBehavior.Editable ? DataGridViewEditMode.EditOnEnter : DataGridViewEditMode.EditProgrammatically;
            if (src != null) g.DataSource = src;
        }
        private readonly Dictionary<DataGridView, object> sources = new Dictionary<DataGridView, object>();
        /// <summary>
        /// Grouping in this stub only sorts the binding source by the group columns in GroupIndex
        /// order. For example, GroupIndex 1 on Name and 0 on City gives the sort "[City],[Name]".
        /// Any sort error is swallowed. DevExpress instead builds collapsible group rows.
        /// </summary>
        private static void ApplyGrouping(GridView view, BindingSource bs)
        {
            var groups = new List<GridColumn>();
            foreach (GridColumn c in view.Columns) if (c.GroupIndex >= 0) groups.Add(c);
            groups.Sort((a, b) => a.GroupIndex.CompareTo(b.GroupIndex));
            var parts = new List<string>();
            foreach (GridColumn c in groups) parts.Add("[" + c.FieldName + "]");
            try { if (bs.List is DataView || bs.List is IBindingList) bs.Sort = parts.Count > 0 ? string.Join(",", parts.ToArray()) : null; } catch { }
        }

        private readonly List<KeyValuePair<GridLevelNode, BindingSource>> details = new List<KeyValuePair<GridLevelNode, BindingSource>>();
        private void BuildDetails(DataTable t)
        {
            foreach (var kv in details) foreach (var k in new List<DataGridView>(sources.Keys)) if (sources[k] == kv.Value) sources.Remove(k);
            details.Clear();
            var levels = new List<GridLevelNode>();
            if (t != null) foreach (GridLevelNode n in LevelTree.Nodes) if (n.LevelTemplate is GridView && t.ChildRelations.Contains(n.RelationName ?? "")) levels.Add(n);
            if (levels.Count == 0)
            {
                if (split != null) { Controls.Remove(split); split.Dispose(); split = null; tabs = null; main.Dock = DockStyle.Fill; Controls.Add(main); }
                return;
            }
            if (split == null)
            {
                split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
                Controls.Remove(main);
                split.Panel1.Controls.Add(main);
                tabs = new TabControl { Dock = DockStyle.Fill };
                split.Panel2.Controls.Add(tabs);
                Controls.Add(split);
            }
            tabs.TabPages.Clear();
            foreach (GridLevelNode n in levels)
            {
                var view = (GridView)n.LevelTemplate;
                view.GridControl = this;
                // The detail source is bound to mainSource with the relation as DataMember, so its
                // rows follow the main grid's current row. DevExpress instead opens detail views
                // inside expandable master rows of the same grid.
                var bs = new BindingSource { DataSource = mainSource, DataMember = n.RelationName };
                var g = NewGrid();
                g.Dock = DockStyle.Fill; g.Tag = view; view.grid = g;
                if (view.Columns.Count == 0) foreach (DataColumn dc in t.ChildRelations[n.RelationName].ChildTable.Columns) view.Columns.Add(new GridColumn { FieldName = dc.ColumnName, VisibleIndex = view.Columns.Count });
                sources[g] = bs;
                BuildColumns(view, g);
                var page = new TabPage(string.IsNullOrEmpty(view.ViewCaption) ? n.RelationName : view.ViewCaption);
                page.Controls.Add(g);
                tabs.TabPages.Add(page);
                details.Add(new KeyValuePair<GridLevelNode, BindingSource>(n, bs));
            }
        }
        /// <summary>
        /// The empty body does not stop details from updating here, because each detail
        /// BindingSource already tracks mainSource's position.
        /// </summary>
        private void ShowDetails() { }
    }
}
