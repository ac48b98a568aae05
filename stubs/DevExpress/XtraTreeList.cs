// Stands in for DevExpress.XtraTreeList (.Nodes, .Columns, .Nodes.Operations, .ViewInfo): a data-bound tree with columns, drawn and edited with plain WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>
    /// Imitates the DevExpress tree list with plain WinForms. A TreeList control holds the columns
    /// and a tree of nodes, built either from a DataView or from values given to AppendNode. In the
    /// bound case, rows are linked by key and parent fields, and the tree is rebuilt on next access
    /// after the view reports a change. Nodes, node collections and the selection call back into
    /// their TreeList. The TreeList keeps the focus, selection, expansion and the flat list of
    /// shown rows, and paints and hit-tests them itself. Editing lays a WinForms control, made by
    /// the column's repository item, over the cell and writes its value through the same path that
    /// node.SetValue uses.
    /// </summary>
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        /// <summary>
        /// AllowMove and AllowSize are never read. In this stub columns cannot be dragged or
        /// resized with the mouse, as they can in DevExpress.
        /// </summary>
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool FixedWidth { get; set; }
    }

    /// <summary>One column of a TreeList: the data field it shows, its caption, place and editor.
    /// VisibleIndex below 0 hides the column.</summary>
    public class TreeListColumn : Component
    {
        private int visibleIndex = -1, width = 75;
        private string caption, fieldName = "";
        private SortOrder sortOrder = SortOrder.None;
        internal int order;

        public TreeListColumn() { }
        public TreeList TreeList { get; internal set; }
        public string Name { get; set; }
        public string Caption { get { return caption ?? fieldName; } set { caption = value; Changed(); } }
        public string FieldName { get { return fieldName; } set { fieldName = value ?? ""; Changed(); } }
        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; Changed(); } }
        public bool Visible { get { return visibleIndex >= 0; } set { if (value != Visible) VisibleIndex = value ? int.MaxValue / 2 : -1; } }
        public int Width { get { return width; } set { width = Math.Max(10, value); Changed(); } }
        public int MinWidth { get; set; } = 20;
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        /// <summary>
        /// AppearanceCell and AppearanceHeader are never read when painting here, unlike
        /// DevExpress, where they style the column's cells and header.
        /// </summary>
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public int AbsoluteIndex { get { return TreeList == null ? -1 : TreeList.Columns.IndexOf(this); } }
        public object Tag { get; set; }
        public SortOrder SortOrder { get { return sortOrder; } set { sortOrder = value; if (TreeList != null) TreeList.SortChanged(); } }
        public Type ColumnType
        {
            get
            {
                DataTable t = TreeList == null ? null : TreeList.BoundTable;
                return t != null && t.Columns.Contains(fieldName) ? t.Columns[fieldName].DataType : typeof(object);
            }
        }
        public override string ToString() { return Caption; }
        private void Changed() { if (TreeList != null) TreeList.LayoutChanged(); }
    }

    public class TreeListColumnCollection : CollectionBase
    {
        private readonly TreeList owner;
        private int counter;
        public TreeListColumnCollection(TreeList owner) { this.owner = owner; }
        public TreeListColumn this[int index] { get { return (TreeListColumn)List[index]; } }
        /// <summary>The column of a field name (case-insensitive, like DataTable columns).</summary>
        public TreeListColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        public TreeListColumn ColumnByFieldName(string fieldName)
        {
            foreach (TreeListColumn c in List) if (c.FieldName == fieldName) return c;
            foreach (TreeListColumn c in List) if (string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return c;
            return null;
        }
        public TreeListColumn ColumnByName(string name) { foreach (TreeListColumn c in List) if (c.Name == name) return c; return null; }
        public TreeListColumn Add() { var c = new TreeListColumn(); Add(c); return c; }
        public void Add(TreeListColumn column) { List.Add(column); }
        public void AddRange(TreeListColumn[] columns) { foreach (TreeListColumn c in columns) List.Add(c); }
        public int IndexOf(TreeListColumn column) { return List.IndexOf(column); }
        public void Remove(TreeListColumn column) { List.Remove(column); }
        public bool Contains(TreeListColumn column) { return List.Contains(column); }
        protected override void OnInsertComplete(int index, object value)
        {
            var c = (TreeListColumn)value; c.TreeList = owner; c.order = counter++; owner.LayoutChanged();
        }
        protected override void OnRemoveComplete(int index, object value) { ((TreeListColumn)value).TreeList = null; owner.LayoutChanged(); }
        protected override void OnClearComplete() { owner.LayoutChanged(); }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>One node: a record of the bound data (or the values given to AppendNode) with its child nodes.</summary>
    public class TreeListNode
    {
        internal DataRowView row;
        internal object[] values;
        internal bool expanded;
        internal int id;

        internal TreeListNode(TreeList owner, TreeListNode parent)
        {
            TreeList = owner; ParentNode = parent; Nodes = new TreeListNodes(owner, this);
            ImageIndex = -1; SelectImageIndex = -1; StateImageIndex = -1;
        }
        public TreeList TreeList { get; private set; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNodes Nodes { get; private set; }
        public TreeListNodes Owner { get { return ParentNode != null ? ParentNode.Nodes : (TreeList != null ? TreeList.RootNodes : null); } }
        public int Id { get { return id; } }
        public int Level { get { int l = 0; for (var p = ParentNode; p != null; p = p.ParentNode) l++; return l; } }
        public bool HasChildren { get { return Nodes.Count > 0; } }
        public bool HasAsParent(TreeListNode node) { for (var p = ParentNode; p != null; p = p.ParentNode) if (p == node) return true; return false; }
        public object Tag { get; set; }
        public int ImageIndex { get; set; }
        public int SelectImageIndex { get; set; }
        public int StateImageIndex { get; set; }
        public bool Checked { get { return CheckState == CheckState.Checked; } set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; } }
        public CheckState CheckState { get; set; }
        public bool Visible { get; set; } = true;
        public int Index { get { return Owner == null ? -1 : Owner.IndexOf(this); } }

        public bool Expanded
        {
            get { return expanded; }
            set { if (TreeList != null) TreeList.SetExpanded(this, value); else expanded = value; }
        }
        public bool Selected
        {
            get { return TreeList != null && TreeList.Selection.Contains(this); }
            set { if (TreeList != null) TreeList.SetNodeSelected(this, value); }
        }
        public bool Focused
        {
            get { return TreeList != null && TreeList.FocusedNode == this; }
            set { if (value && TreeList != null) TreeList.FocusedNode = this; }
        }
        public void ExpandAll() { Expanded = true; foreach (TreeListNode n in Nodes) n.ExpandAll(); }

        public TreeListNode FirstNode { get { return Nodes.FirstNode; } }
        public TreeListNode LastNode { get { return Nodes.LastNode; } }
        public TreeListNode PrevNode { get { var o = Owner; int i = Index; return o != null && i > 0 ? o[i - 1] : null; } }
        public TreeListNode NextNode { get { var o = Owner; int i = Index; return o != null && i >= 0 && i < o.Count - 1 ? o[i + 1] : null; } }
        public TreeListNode RootNode { get { var n = this; while (n.ParentNode != null) n = n.ParentNode; return n; } }

        /// <summary>The value of a cell: column is a TreeListColumn, a field name or a column index.</summary>
        public object GetValue(object column) { return TreeList == null ? null : TreeList.GetNodeValue(this, column); }
        public void SetValue(object column, object value) { if (TreeList != null) TreeList.SetNodeValue(this, column, value, false); }
        public string GetDisplayText(object column)
        {
            TreeListColumn c = TreeList == null ? null : TreeList.ResolveColumn(column);
            object v = GetValue(column);
            if (c != null && c.ColumnEdit != null) return c.ColumnEdit.GetDisplayText(v);
            return v == null || v is DBNull ? "" : Convert.ToString(v);
        }
        public object this[object column] { get { return GetValue(column); } set { SetValue(column, value); } }
    }

    public class TreeListNodes : IEnumerable
    {
        internal readonly List<TreeListNode> list = new List<TreeListNode>();
        internal TreeListNodes(TreeList owner, TreeListNode parent) { TreeList = owner; ParentNode = parent; }
        public TreeList TreeList { get; private set; }
        public TreeListNode ParentNode { get; private set; }
        public int Count { get { if (ParentNode == null && TreeList != null) TreeList.EnsureNodes(); return list.Count; } }
        public TreeListNode this[int index] { get { if (ParentNode == null && TreeList != null) TreeList.EnsureNodes(); return list[index]; } }
        public TreeListNode FirstNode { get { return Count > 0 ? list[0] : null; } }
        public TreeListNode LastNode { get { return Count > 0 ? list[list.Count - 1] : null; } }
        public int IndexOf(TreeListNode node) { return list.IndexOf(node); }
        public IEnumerator GetEnumerator() { if (ParentNode == null && TreeList != null) TreeList.EnsureNodes(); return list.ToArray().GetEnumerator(); }
        /// <summary>Adds an unbound node with these cell values (in column order).</summary>
        public TreeListNode Add(object[] values) { return TreeList.AppendNode(values, ParentNode); }
        public void Remove(TreeListNode node) { TreeList.DeleteNode(node); }
        public void Clear()
        {
            if (ParentNode == null && TreeList != null) TreeList.ClearNodes();
            else foreach (TreeListNode n in list.ToArray()) TreeList.DeleteNode(n);
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>Work done on each node that a TreeListNodesIterator visits.</summary>
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
        public virtual bool NeedsVisitChildren(TreeListNode node) { return true; }
        public virtual bool CanContinueIteration(TreeListNode node) { return true; }
        public virtual bool NeedsFullIteration { get { return true; } }
        public virtual void FinalizeOperation() { }
    }

    public class TreeListNodesIterator
    {
        private readonly TreeList tree;
        public TreeListNodesIterator(TreeList tree) { this.tree = tree; }
        public void DoOperation(TreeListOperation operation) { DoLocalOperation(operation, tree.Nodes); operation.FinalizeOperation(); }
        public void DoOperation(TreeListNode node, TreeListOperation operation) { Visit(node, operation); operation.FinalizeOperation(); }
        public void DoLocalOperation(TreeListOperation operation, TreeListNodes nodes)
        {
            foreach (TreeListNode n in nodes) if (!Visit(n, operation)) return;
        }
        private bool Visit(TreeListNode n, TreeListOperation op)
        {
            if (!op.CanContinueIteration(n)) return false;
            op.Execute(n);
            if (op.NeedsVisitChildren(n)) foreach (TreeListNode c in n.Nodes) if (!Visit(c, op)) return false;
            return true;
        }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class TreeListCellToolTipInfo
    {
        public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object obj) { Node = node; Column = column; Object = obj; }
        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object Object { get; private set; }
        public override bool Equals(object o) { var t = o as TreeListCellToolTipInfo; return t != null && t.Node == Node && t.Column == Column; }
        public override int GetHashCode() { return (Node == null ? 0 : Node.GetHashCode()) ^ (Column == null ? 0 : Column.GetHashCode()); }
    }
}

namespace DevExpress.XtraTreeList
{
    public enum HitInfoType { None, Empty, Cell, Column, ColumnEdge, Button, RowIndicator, SelectImage, StateImage, Row, HScrollBar, VScrollBar, CustomizationForm }

    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; set; }
        public TreeListNode Node { get; set; }
        public TreeListColumn Column { get; set; }
        public Point MousePoint { get; set; }
        public override string ToString() { return HitInfoType.ToString(); }
    }

    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool AutoChangeParent { get; set; } = true;
        public bool PopulateServiceColumns { get; set; }
        /// <summary>
        /// Stored only. This stub has no drag and drop of nodes, while in DevExpress DragNodes lets
        /// the user move nodes with the mouse.
        /// </summary>
        public bool DragNodes { get; set; }
        public bool ImmediateEditor { get; set; } = true;
        /// <summary>
        /// Stored only. There is no filtering here, unlike DevExpress, where this enables filtering
        /// of nodes.
        /// </summary>
        public bool EnableFiltering { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        /// <summary>
        /// Never read. Binding a DataSource here creates no columns, while DevExpress creates
        /// columns for the data fields when this is on and the tree has none.
        /// </summary>
        public bool AutoPopulateColumns { get; set; } = true;
        public bool CloseEditorOnLostFocus { get; set; } = true;
        public bool KeepSelectedOnClick { get; set; } = true;
    }
    public class TreeListOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool InvertSelection { get; set; }
        public bool UseIndicatorForSelection { get; set; }
    }
    public class TreeListOptionsView
    {
        public bool AutoWidth { get; set; } = true;
        public bool ShowFocusedFrame { get; set; } = true;
        public bool ShowRoot { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
        /// <summary>
        /// Stored only. No check boxes are drawn or toggled by the mouse in this stub, while
        /// DevExpress shows a check box in each node and changes CheckState when it is clicked.
        /// </summary>
        public bool ShowCheckBoxes { get; set; }
        /// <summary>
        /// Stored only. No summary footer is drawn here, unlike DevExpress.
        /// </summary>
        public bool ShowSummaryFooter { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
    }
    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }
    /// <summary>
    /// None of these appearances is read by the painting code, which uses BackColor, ForeColor,
    /// system colors and the NodeCellStyle event. In DevExpress they style the rows, cells and
    /// header.
    /// </summary>
    public class TreeListAppearanceCollection
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
        public TreeListNode OldNode { get; private set; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(TreeListColumn oldColumn, TreeListColumn column) { OldColumn = oldColumn; Column = column; }
        public TreeListColumn OldColumn { get; private set; }
        public TreeListColumn Column { get; private set; }
    }
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    public enum NodeChangeTypeEnum { Add, Remove, Expanded, Collapsed, ImageIndex, SelectImageIndex, StateImageIndex, Tag, User1, User2, User3, CheckedState }
    public class NodeChangedEventArgs : NodeEventArgs
    {
        public NodeChangedEventArgs(TreeListNode node, NodeChangeTypeEnum changeType) : base(node) { ChangeType = changeType; }
        public NodeChangeTypeEnum ChangeType { get; private set; }
    }
    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);

    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value) : base(node) { Column = column; Value = value; }
        public TreeListColumn Column { get; private set; }
        public object Value { get; private set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class ValidateNodeEventArgs : NodeEventArgs
    {
        public ValidateNodeEventArgs(TreeListNode node) : base(node) { Valid = true; }
        public bool Valid { get; set; }
        public string ErrorText { get; set; }
    }
    public delegate void ValidateNodeEventHandler(object sender, ValidateNodeEventArgs e);

    public class BaseContainerValidateEditorEventArgs : CancelEventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value) { Value = value; Valid = true; }
        public object Value { get; set; }
        public bool Valid { get; set; }
        public string ErrorText { get; set; }
    }
    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    public class BeforeExpandEventArgs : NodeEventArgs
    {
        public BeforeExpandEventArgs(TreeListNode node) : base(node) { CanExpand = true; }
        public bool CanExpand { get; set; }
    }
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);
    public class BeforeCollapseEventArgs : NodeEventArgs
    {
        public BeforeCollapseEventArgs(TreeListNode node) : base(node) { CanCollapse = true; }
        public bool CanCollapse { get; set; }
    }
    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListColumn column, TreeListNode node, AppearanceObject appearance) : base(node) { Column = column; Appearance = appearance; }
        public TreeListColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class CustomDrawNodeImagesEventArgs : NodeEventArgs
    {
        public CustomDrawNodeImagesEventArgs(TreeListNode node, int selectImageIndex, int stateImageIndex) : base(node) { SelectImageIndex = selectImageIndex; StateImageIndex = stateImageIndex; }
        public int SelectImageIndex { get; set; }
        public int StateImageIndex { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawNodeImagesEventHandler(object sender, CustomDrawNodeImagesEventArgs e);

    public class GetStateImageEventArgs : NodeEventArgs
    {
        public GetStateImageEventArgs(TreeListNode node, int index) : base(node) { NodeImageIndex = index; }
        public int NodeImageIndex { get; set; }
    }
    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);
    public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);
    public class GetSelectImageEventArgs : GetStateImageEventArgs
    {
        public GetSelectImageEventArgs(TreeListNode node, int index, bool focused) : base(node, index) { FocusedNode = focused; }
        public bool FocusedNode { get; private set; }
    }

    /// <summary>The selected nodes, in the order they were selected.</summary>
    public class TreeListMultiSelection : CollectionBase
    {
        private readonly TreeList tree;
        internal TreeListMultiSelection(TreeList tree) { this.tree = tree; list = new SelList(this); }
        internal readonly SelList list;
        public new int Count { get { tree.EnsureNodes(); return InnerList.Count; } }
        public TreeListNode this[int index] { get { tree.EnsureNodes(); return (TreeListNode)InnerList[index]; } }
        public bool Contains(TreeListNode node) { return InnerList.Contains(node); }
        public int IndexOf(TreeListNode node) { return InnerList.IndexOf(node); }
        public void Add(TreeListNode node) { tree.SetNodeSelected(node, true); }
        public void Remove(TreeListNode node) { tree.SetNodeSelected(node, false); }
        public void Set(TreeListNode node) { tree.SelectOnly(node); }
        public new void Clear() { tree.ClearSelectionInternal(true); }
        public new IEnumerator GetEnumerator() { tree.EnsureNodes(); return InnerList.ToArray().GetEnumerator(); }

        /// <summary>Raw access for the tree (no events).</summary>
        internal class SelList
        {
            private readonly TreeListMultiSelection s;
            internal SelList(TreeListMultiSelection s) { this.s = s; }
            private ArrayList L { get { return s.InnerList; } }
            public int Count { get { return L.Count; } }
            public TreeListNode this[int i] { get { return (TreeListNode)L[i]; } }
            public void Add(TreeListNode n) { L.Add(n); }
            public void Remove(TreeListNode n) { L.Remove(n); }
            public bool Contains(TreeListNode n) { return L.Contains(n); }
            public void Clear() { L.Clear(); }
            public void AddRange(IEnumerable<TreeListNode> ns) { foreach (var n in ns) L.Add(n); }
            public void RemoveAll(Predicate<TreeListNode> p) { for (int i = L.Count - 1; i >= 0; i--) if (p((TreeListNode)L[i])) L.RemoveAt(i); }
        }
    }

    /// <summary>A tree of records with columns. Bound through DataSource (DataTable or DataView) with
    /// KeyFieldName/ParentFieldName (records whose parent is not found are roots), or filled with
    /// AppendNode. Mouse and keys focus, select, expand and edit as in a WinForms grid.</summary>
    public class TreeList : Control, ISupportInitialize
    {
        private const int Indent = 16;
        private object dataSource;
        private DataView view;
        private bool dirty, building;
        private readonly TreeListNodes rootNodes;
        private readonly Dictionary<DataRow, TreeListNode> nodeByRow = new Dictionary<DataRow, TreeListNode>();
        private readonly List<TreeListNode> visible = new List<TreeListNode>();
        private TreeListNode focused, anchor;
        private TreeListColumn focusedColumn;
        private readonly VScrollBar vsb = new VScrollBar();
        private readonly HScrollBar hsb = new HScrollBar();
        private int topIndex, leftX, updateCount, unboundId;
        private Control editor;
        private TreeListNode editNode;
        private TreeListColumn editColumn;
        private readonly HashSet<TreeListNode> modified = new HashSet<TreeListNode>();
        private TreeListNode focusedBeforeDown;
        private bool downOnCell;
        private TreeListColumn sortColumnCache;
        private int writeCount;
        private readonly Dictionary<TreeListColumn, string> columnErrors = new Dictionary<TreeListColumn, string>();

        public TreeList()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            rootNodes = new TreeListNodes(this, null);
            Columns = new TreeListColumnCollection(this);
            Selection = new TreeListMultiSelection(this);
            NodesIterator = new TreeListNodesIterator(this);
            vsb.Dock = DockStyle.Right; hsb.Dock = DockStyle.Bottom;
            vsb.Scroll += (s, e) => { topIndex = vsb.Value; CloseEditorCommit(); Invalidate(); };
            hsb.Scroll += (s, e) => { leftX = hsb.Value; CloseEditorCommit(); Invalidate(); };
            Controls.Add(vsb); Controls.Add(hsb);
            KeyFieldName = "ID"; ParentFieldName = "ParentID"; ImageIndexFieldName = "ImageIndex";
            RootValue = 0;
        }

        // ---- settings ----
        public TreeListColumnCollection Columns { get; private set; }
        public TreeListNodes Nodes { get { EnsureNodes(); return rootNodes; } }
        internal TreeListNodes RootNodes { get { return rootNodes; } }
        public TreeListMultiSelection Selection { get; private set; }
        public TreeListNodesIterator NodesIterator { get; private set; }
        private string keyFieldName, parentFieldName;
        public string KeyFieldName { get { return keyFieldName; } set { if (keyFieldName != value) { keyFieldName = value; dirty = view != null; } } }
        public string ParentFieldName { get { return parentFieldName; } set { if (parentFieldName != value) { parentFieldName = value; dirty = view != null; } } }
        public string ImageIndexFieldName { get; set; }
        public string PreviewFieldName { get; set; }
        public object RootValue { get; set; }
        public string DataMember { get; set; }
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public object SelectImageList { get; set; }
        public object StateImageList { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public int RowHeight { get; set; } = 20;
        public BorderStyle BorderStyle { get; set; } = BorderStyle.FixedSingle;

        // ---- events ----
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event NodeEventHandler AfterFocusNode;
        public event EventHandler SelectionChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterCollapse;
        public event BeforeExpandEventHandler BeforeExpand;
        public event BeforeCollapseEventHandler BeforeCollapse;
        public event NodeChangedEventHandler NodeChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event ValidateNodeEventHandler ValidateNode;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event CustomDrawNodeImagesEventHandler CustomDrawNodeImages;
        public event GetStateImageEventHandler GetStateImage;
        public event GetSelectImageEventHandler GetSelectImage;

        public void BeginInit() { updateCount++; }
        public void EndInit() { if (updateCount > 0) updateCount--; LayoutChanged(); }
        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0) updateCount--; LayoutChanged(); }

        // ---- data ----
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                CloseEditorCommit();
                if (view != null) view.ListChanged -= OnListChanged;
                dataSource = value;
                view = null;
                if (value is DataView) view = (DataView)value;
                else if (value is DataTable) view = ((DataTable)value).DefaultView;
                else if (value is DataSet && ((DataSet)value).Tables.Count > 0)
                    view = string.IsNullOrEmpty(DataMember) ? ((DataSet)value).Tables[0].DefaultView : ((DataSet)value).Tables[DataMember].DefaultView;
                if (view != null) view.ListChanged += OnListChanged;
                nodeByRow.Clear();
                ClearSelectionInternal(false);
                rootNodes.list.Clear();
                focused = null;
                dirty = true;
                EnsureNodes();
                if (focused == null && rootNodes.list.Count > 0) SetFocus(rootNodes.list[0], true, true);
                else if (focused == null) RaiseFocusChange(null, null);
            }
        }

        internal DataTable BoundTable { get { return view == null ? null : view.Table; } }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged && !building && e.NewIndex >= 0 && e.NewIndex < view.Count)
            {
                // a value changed: the tree shape changes only if the key or parent field changed
                if (e.PropertyDescriptor == null || IsShapeField(e.PropertyDescriptor.Name) || sortColumnCache != null) dirty = true;
                Invalidate();
                return;
            }
            dirty = true;
            Invalidate();
        }
        private bool IsShapeField(string name)
        {
            return string.Equals(name, KeyFieldName, StringComparison.OrdinalIgnoreCase) || string.Equals(name, ParentFieldName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Rebuilds the nodes from the bound records when they changed; nodes keep their
        /// identity, expansion and selection through the rebuild.</summary>
        internal void EnsureNodes()
        {
            if (!dirty || building) return;
            dirty = false;
            if (view == null) { RebuildVisible(); return; }
            building = true;
            TreeListNode oldFocus = focused;
            try
            {
                DataTable t = view.Table;
                DataColumn keyCol = t.Columns.Contains(KeyFieldName ?? "") ? t.Columns[KeyFieldName] : null;
                DataColumn parCol = t.Columns.Contains(ParentFieldName ?? "") ? t.Columns[ParentFieldName] : null;
                DataColumn imgCol = t.Columns.Contains(ImageIndexFieldName ?? "") ? t.Columns[ImageIndexFieldName] : null;
                var all = new List<TreeListNode>();
                var seen = new Dictionary<DataRow, TreeListNode>();
                var byKey = new Dictionary<string, TreeListNode>();
                for (int i = 0; i < view.Count; i++)
                {
                    DataRowView drv = view[i];
                    TreeListNode n;
                    if (!nodeByRow.TryGetValue(drv.Row, out n)) n = new TreeListNode(this, null);
                    n.row = drv; n.id = t.Rows.IndexOf(drv.Row); if (n.id < 0) n.id = i;
                    n.Nodes.list.Clear();
                    if (imgCol != null) { object o = drv.Row[imgCol]; int ii; if (o != null && int.TryParse(Convert.ToString(o), out ii)) n.ImageIndex = ii; }
                    seen[drv.Row] = n;
                    all.Add(n);
                    if (keyCol != null) { string k = KeyText(drv.Row[keyCol]); if (k != null && !byKey.ContainsKey(k)) byKey[k] = n; }
                }
                rootNodes.list.Clear();
                string rootText = KeyText(RootValue);
                foreach (TreeListNode n in all)
                {
                    TreeListNode p = null;
                    if (keyCol != null && parCol != null)
                    {
                        string pk = KeyText(n.row.Row[parCol]);
                        if (pk != null && pk != rootText && byKey.TryGetValue(pk, out p))
                            for (TreeListNode a = p; a != null; a = a.ParentNode) if (a == n) { p = null; break; }
                    }
                    n.ParentNode = p;
                    if (p != null) p.Nodes.list.Add(n); else rootNodes.list.Add(n);
                }
                // a parent set later in the loop must see its children's ParentNode fixed: done above in one pass
                nodeByRow.Clear();
                foreach (var kv in seen) nodeByRow[kv.Key] = kv.Value;
                ApplySort(rootNodes);
                Selection.list.RemoveAll(x => x.row != null && !seen.ContainsKey(x.row.Row));
                if (anchor != null && anchor.row != null && !seen.ContainsKey(anchor.row.Row)) anchor = null;
                foreach (var m in new List<TreeListNode>(modified)) if (m.row != null && !seen.ContainsKey(m.row.Row)) modified.Remove(m);
            }
            finally { building = false; }
            RebuildVisible();
            if (oldFocus != null && oldFocus.row != null && !nodeByRow.ContainsKey(oldFocus.row.Row))
            {
                focused = null;
                TreeListNode nf = rootNodes.list.Count > 0 ? rootNodes.list[0] : null;
                if (nf != null) SetFocus(nf, true, true); else RaiseFocusChange(oldFocus, null);
            }
        }

        private static string KeyText(object v)
        {
            if (v == null || v is DBNull) return null;
            if (v is IConvertible && !(v is string) && !(v is bool) && !(v is DateTime) && !(v is char))
            {
                try { return Convert.ToDecimal(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture); } catch { }
            }
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        internal void SortChanged()
        {
            dirty = true;
            if (view == null) { ApplySort(rootNodes); dirty = false; RebuildVisible(); }
            Invalidate();
        }
        private void ApplySort(TreeListNodes nodes)
        {
            sortColumnCache = null;
            foreach (TreeListColumn c in Columns) if (c.SortOrder != SortOrder.None) { sortColumnCache = c; break; }
            if (sortColumnCache != null) SortList(nodes, sortColumnCache);
        }
        private void SortList(TreeListNodes nodes, TreeListColumn c)
        {
            var l = nodes.list;
            var keyed = new List<KeyValuePair<int, TreeListNode>>();
            for (int i = 0; i < l.Count; i++) keyed.Add(new KeyValuePair<int, TreeListNode>(i, l[i]));
            keyed.Sort((a, b) =>
            {
                int r = CompareValues(GetNodeValue(a.Value, c), GetNodeValue(b.Value, c));
                if (c.SortOrder == SortOrder.Descending) r = -r;
                return r != 0 ? r : a.Key.CompareTo(b.Key);
            });
            l.Clear();
            foreach (var kv in keyed) { l.Add(kv.Value); SortList(kv.Value.Nodes, c); }
        }
        private static int CompareValues(object a, object b)
        {
            bool na = a == null || a is DBNull, nb = b == null || b is DBNull;
            if (na || nb) return na == nb ? 0 : (na ? -1 : 1);
            decimal x, y;
            if (!(a is string) && !(b is string) && decimal.TryParse(Convert.ToString(a, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out x)
                && decimal.TryParse(Convert.ToString(b, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out y)) return x.CompareTo(y);
            if (a is IComparable && a.GetType() == b.GetType()) return ((IComparable)a).CompareTo(b);
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
        }
        public void ClearSorting() { foreach (TreeListColumn c in Columns) c.SortOrder = SortOrder.None; dirty = true; Invalidate(); }

        public void RefreshDataSource() { dirty = true; EnsureNodes(); Invalidate(); }
        public override void Refresh() { dirty = dirty || view != null; EnsureNodes(); base.Refresh(); }

        /// <summary>Adds an unbound node whose cells take these values, in column order (an object[]), or a DataRow's values.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var n = new TreeListNode(this, parentNode);
            if (nodeData is DataRow) n.values = ((DataRow)nodeData).ItemArray;
            else if (nodeData is object[]) n.values = (object[])((object[])nodeData).Clone();
            else n.values = new object[Columns.Count];
            n.id = unboundId++;
            (parentNode != null ? parentNode.Nodes : rootNodes).list.Add(n);
            if (parentNode == null && focused == null && updateCount == 0) { RebuildVisible(); SetFocus(n, true, true); }
            LayoutChanged();
            return n;
        }
        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            return AppendNode(nodeData, parentNodeId < 0 ? null : FindNodeByID(parentNodeId));
        }
        public void DeleteNode(TreeListNode node)
        {
            if (node == null) return;
            if (node.row != null) { node.row.Row.Delete(); return; }
            (node.ParentNode != null ? node.ParentNode.Nodes : rootNodes).list.Remove(node);
            Selection.list.Remove(node);
            if (focused == node || (focused != null && focused.HasAsParent(node))) { var old = focused; focused = null; RaiseFocusChange(old, null); }
            LayoutChanged();
        }
        public void ClearNodes()
        {
            CloseEditorCommit();
            if (view != null) { view.ListChanged -= OnListChanged; view = null; dataSource = null; }
            nodeByRow.Clear();
            rootNodes.list.Clear();
            var old = focused; focused = null;
            ClearSelectionInternal(true);
            RebuildVisible();
            if (old != null) RaiseFocusChange(old, null);
            Invalidate();
        }

        public object GetDataRecordByNode(TreeListNode node) { return node == null ? null : (object)node.row ?? node.values; }
        public TreeListNode FindNodeByID(int id)
        {
            foreach (TreeListNode n in AllNodes()) if (n.id == id) return n;
            return null;
        }
        public TreeListNode FindNodeByKeyID(object keyID) { return FindNodeByFieldValue(KeyFieldName, keyID); }
        /// <summary>The first node (in tree order) whose field holds this value; values compare as numbers or text.</summary>
        public TreeListNode FindNodeByFieldValue(string fieldName, object cellValue)
        {
            string s = KeyText(cellValue);
            foreach (TreeListNode n in AllNodes())
            {
                object v = GetNodeValue(n, fieldName);
                if (Equals(v, cellValue) || (s != null && KeyText(v) == s)) return n;
            }
            return null;
        }
        internal IEnumerable<TreeListNode> AllNodes()
        {
            EnsureNodes();
            var stack = new Stack<TreeListNode>();
            for (int i = rootNodes.list.Count - 1; i >= 0; i--) stack.Push(rootNodes.list[i]);
            while (stack.Count > 0)
            {
                var n = stack.Pop();
                yield return n;
                for (int i = n.Nodes.list.Count - 1; i >= 0; i--) stack.Push(n.Nodes.list[i]);
            }
        }

        internal TreeListColumn ResolveColumn(object column)
        {
            if (column is TreeListColumn) return (TreeListColumn)column;
            if (column is string) return Columns.ColumnByFieldName((string)column);
            if (column is int) { int i = (int)column; return i >= 0 && i < Columns.Count ? Columns[i] : null; }
            return null;
        }
        internal object GetNodeValue(TreeListNode n, object column)
        {
            if (n.row != null)
            {
                string f = column is TreeListColumn ? ((TreeListColumn)column).FieldName : column is string ? (string)column : null;
                if (f == null && column is int) { var c = ResolveColumn(column); f = c == null ? null : c.FieldName; }
                DataTable t = n.row.Row.Table;
                if (f == null || !t.Columns.Contains(f)) return null;
                DataRow r = n.row.Row;
                if (r.RowState == DataRowState.Detached || r.RowState == DataRowState.Deleted) return null;
                return r[f];
            }
            if (n.values != null)
            {
                TreeListColumn c = ResolveColumn(column);
                int i = c == null ? -1 : Columns.IndexOf(c);
                return i >= 0 && i < n.values.Length ? n.values[i] : null;
            }
            return null;
        }
        /// <summary>Writes a cell into the bound record (converted to the column type) or the unbound node.</summary>
        internal void SetNodeValue(TreeListNode n, object column, object value, bool raise)
        {
            writeCount++;
            TreeListColumn col = ResolveColumn(column);
            if (n.row != null)
            {
                string f = column is string ? (string)column : col != null ? col.FieldName : null;
                DataTable t = n.row.Row.Table;
                if (f == null || !t.Columns.Contains(f)) return;
                DataColumn dc = t.Columns[f];
                object v = value;
                if (v == null || (v is string && (string)v == "" && dc.DataType != typeof(string))) v = DBNull.Value;
                else if (!(v is DBNull) && v.GetType() != dc.DataType)
                {
                    try { v = Convert.ChangeType(v, dc.DataType, CultureInfo.CurrentCulture); } catch { }
                }
                n.row.Row[dc] = v;
            }
            else
            {
                int i = col == null ? -1 : Columns.IndexOf(col);
                if (i < 0) return;
                if (n.values == null || n.values.Length <= i) { var a = new object[Columns.Count]; if (n.values != null) Array.Copy(n.values, a, n.values.Length); n.values = a; }
                n.values[i] = value;
            }
            Invalidate();
            if (raise && CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(n, col, value));
        }

        // ---- expand / collapse ----
        internal void SetExpanded(TreeListNode n, bool value)
        {
            if (n.expanded == value) return;
            if (value && BeforeExpand != null) { var e = new BeforeExpandEventArgs(n); BeforeExpand(this, e); if (!e.CanExpand) return; }
            if (!value && BeforeCollapse != null) { var e = new BeforeCollapseEventArgs(n); BeforeCollapse(this, e); if (!e.CanCollapse) return; }
            n.expanded = value;
            if (!value && focused != null && focused.HasAsParent(n)) SetFocus(n, true, true);
            RebuildVisible(); Invalidate();
            if (NodeChanged != null) NodeChanged(this, new NodeChangedEventArgs(n, value ? NodeChangeTypeEnum.Expanded : NodeChangeTypeEnum.Collapsed));
            if (value && AfterExpand != null) AfterExpand(this, new NodeEventArgs(n));
            if (!value && AfterCollapse != null) AfterCollapse(this, new NodeEventArgs(n));
        }
        public void ExpandAll() { foreach (TreeListNode n in AllNodes()) if (n.HasChildren) n.Expanded = true; }
        public void CollapseAll() { foreach (TreeListNode n in new List<TreeListNode>(AllNodes())) if (n.HasChildren) n.Expanded = false; }
        public void FullExpand() { ExpandAll(); }
        public void FullCollapse() { CollapseAll(); }
        public void MakeNodeVisible(TreeListNode node)
        {
            if (node == null) throw new ArgumentNullException("node");
            for (var p = node.ParentNode; p != null; p = p.ParentNode) if (!p.Expanded) p.Expanded = true;
            EnsureNodes();
            int i = visible.IndexOf(node);
            if (i < 0) return;
            int rows = VisibleRowCapacity();
            if (i < topIndex) topIndex = i;
            else if (i >= topIndex + rows) topIndex = i - rows + 1;
            UpdateScroll(); Invalidate();
        }
        public int GetVisibleIndexByNode(TreeListNode node) { EnsureNodes(); return visible.IndexOf(node); }
        public TreeListNode GetNodeByVisibleIndex(int index) { EnsureNodes(); return index >= 0 && index < visible.Count ? visible[index] : null; }
        public int VisibleNodesCount { get { EnsureNodes(); return visible.Count; } }
        public int TopVisibleNodeIndex { get { return topIndex; } set { topIndex = value; UpdateScroll(); Invalidate(); } }

        private void RebuildVisible()
        {
            visible.Clear();
            AddVisible(rootNodes.list);
            UpdateScroll();
        }
        private void AddVisible(List<TreeListNode> l)
        {
            foreach (TreeListNode n in l)
            {
                if (!n.Visible) continue;
                visible.Add(n);
                if (n.expanded) AddVisible(n.Nodes.list);
            }
        }

        // ---- focus and selection ----
        public TreeListNode FocusedNode
        {
            get { EnsureNodes(); return focused; }
            set { EnsureNodes(); SetFocus(value, true, true); }
        }
        public void SetFocusedNode(TreeListNode node) { FocusedNode = node; }
        public TreeListColumn FocusedColumn
        {
            get { return focusedColumn; }
            set
            {
                if (focusedColumn == value) return;
                var old = focusedColumn; focusedColumn = value; Invalidate();
                if (FocusedColumnChanged != null) FocusedColumnChanged(this, new FocusedColumnChangedEventArgs(old, value));
            }
        }

        /// <summary>Moves the focus; with select, the selection becomes the focused node alone.</summary>
        private void SetFocus(TreeListNode node, bool select, bool raise)
        {
            if (node != null && node.TreeList != this) return;
            if (node != focused)
            {
                CloseEditorCommit();
                if (focused != null && modified.Contains(focused) && !RunValidateNode(focused)) return;
                columnErrors.Clear();
            }
            TreeListNode old = focused;
            focused = node;
            if (node != null)
            {
                for (var p = node.ParentNode; p != null; p = p.ParentNode) if (!p.expanded) { p.expanded = true; RebuildVisible(); }
                int i = visible.IndexOf(node);
                if (i >= 0) { int rows = VisibleRowCapacity(); if (i < topIndex) topIndex = i; else if (i >= topIndex + rows) topIndex = i - rows + 1; UpdateScroll(); }
            }
            bool selChanged = false;
            if (select)
            {
                if (node == null) selChanged = ClearSelectionInternal(false);
                else if (!(Selection.list.Count == 1 && Selection.list[0] == node)) { Selection.list.Clear(); Selection.list.Add(node); selChanged = true; }
                anchor = node;
            }
            Invalidate();
            raising++;
            try
            {
                if (old != node && raise) RaiseFocusChange(old, node);
                if (selChanged && SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
            }
            finally { raising--; }
        }
        // >0 while this tree raises its focus/selection events: a handler's node.Selected = true leaves a single selection where the user put it
        private int raising;
        private void RaiseFocusChange(TreeListNode old, TreeListNode node)
        {
            if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, node));
            if (AfterFocusNode != null) AfterFocusNode(this, new NodeEventArgs(node));
        }
        internal void SetNodeSelected(TreeListNode node, bool value)
        {
            if (node == null) return;
            EnsureNodes();
            if (value == Selection.list.Contains(node)) return;
            if (value)
            {
                if (!OptionsSelection.MultiSelect) { if (raising == 0) SetFocus(node, true, true); return; }
                Selection.list.Add(node);
            }
            else Selection.list.Remove(node);
            Invalidate();
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }
        internal void SelectOnly(TreeListNode node)
        {
            Selection.list.Clear(); if (node != null) Selection.list.Add(node);
            Invalidate();
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }
        internal bool ClearSelectionInternal(bool raise)
        {
            if (Selection.list.Count == 0) return false;
            Selection.list.Clear(); Invalidate();
            if (raise && SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
            return true;
        }
        public void SelectAll()
        {
            if (!OptionsSelection.MultiSelect) return;
            Selection.list.Clear(); Selection.list.AddRange(visible); Invalidate();
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }

        // ---- editing ----
        public bool Editable { get { return OptionsBehavior.Editable; } }
        /// <summary>
        /// Returns a plain WinForms control (a TextBox or what the repository item creates),
        /// whereas in DevExpress ActiveEditor is a BaseEdit.
        /// </summary>
        public Control ActiveEditor { get { return editor; } }
        public bool IsEditorFocused { get { return editor != null; } }
        public object EditingValue { get { return editor == null ? null : editColumn.ColumnEdit != null ? editColumn.ColumnEdit.GetEditorValue(editor, editNode.GetValue(editColumn)) : editor.Text; } }

        private bool CanEdit(TreeListNode n, TreeListColumn c)
        {
            if (n == null || c == null || !OptionsBehavior.Editable || !Enabled) return false;
            // a read-only column still opens a plain button edit (read-only text, its buttons work)
            if (!c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly && !(c.ColumnEdit != null && c.ColumnEdit.GetType() == typeof(RepositoryItemButtonEdit))) return false;
            if (c.ColumnEdit is RepositoryItemProgressBar) return false;
            return true;
        }

        /// <summary>Opens the editor of the focused cell (as a click on it does).</summary>
        public void ShowEditor()
        {
            if (focused == null) return;
            TreeListColumn c = focusedColumn ?? FirstVisibleColumn();
            ShowEditorAt(focused, c);
        }
        private void ShowEditorAt(TreeListNode n, TreeListColumn c)
        {
            CloseEditorCommit();
            if (!CanEdit(n, c)) return;
            if (ShowingEditor != null) { var ce = new CancelEventArgs(); ShowingEditor(this, ce); if (ce.Cancel) return; }
            RepositoryItem item = c.ColumnEdit;
            if (item is RepositoryItemCheckEdit) { ToggleCheck(n, c, (RepositoryItemCheckEdit)item); return; }
            object v = GetNodeValue(n, c);
            Control ed = item != null ? item.CreateEditor(v) : new TextBox { Text = v == null || v is DBNull ? "" : Convert.ToString(v) };
            if (ed == null) return;
            if (c.OptionsColumn.ReadOnly && ed is ButtonEditPanel) ((ButtonEditPanel)ed).TextBox.ReadOnly = true;
            Rectangle r = CellBounds(n, c);
            if (r.IsEmpty) return;
            editor = ed; editNode = n; editColumn = c; editModified = false;
            HookModified(ed);
            ed.Bounds = new Rectangle(r.X, r.Y, r.Width, Math.Max(r.Height, ed is ComboBox || ed is NumericUpDown ? ed.Height : r.Height));
            ed.KeyDown += Editor_KeyDown;
            foreach (Control k in ed.Controls) k.KeyDown += Editor_KeyDown;
            ed.Leave += Editor_Leave;
            Controls.Add(ed);
            ed.BringToFront();
            ed.Focus();
            if (ed is TextBox) ((TextBox)ed).SelectAll();
            if (ShownEditor != null) ShownEditor(this, EventArgs.Empty);
        }
        private bool editModified;
        private void HookModified(Control c)
        {
            c.TextChanged += (s, e) => { if (c == editor || editor != null && editor.Contains(c)) editModified = true; };
            if (c is ComboBox) ((ComboBox)c).SelectedIndexChanged += (s, e) => editModified = true;
            if (c is NumericUpDown) ((NumericUpDown)c).ValueChanged += (s, e) => editModified = true;
            if (c is CheckBox) ((CheckBox)c).CheckedChanged += (s, e) => editModified = true;
            foreach (Control k in c.Controls) HookModified(k);
        }
        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) { e.Handled = true; e.SuppressKeyPress = true; CloseEditorCommit(); Focus(); if (focused != null && modified.Contains(focused)) RunValidateNode(focused); }
            else if (e.KeyCode == Keys.Escape) { e.Handled = true; e.SuppressKeyPress = true; CancelEditor(); Focus(); }
        }
        private void Editor_Leave(object sender, EventArgs e)
        {
            if (sender != editor) return;
            var ed = editor;
            BeginInvoke(new MethodInvoker(() => { if (editor == ed && !ed.ContainsFocus) CloseEditorCommit(); }));
        }
        private void ToggleCheck(TreeListNode n, TreeListColumn c, RepositoryItemCheckEdit item)
        {
            object old = GetNodeValue(n, c);
            object nv = item.Toggle(old);
            int before = writeCount;
            item.RaiseCheckedChanged(this);
            // a handler that wrote the row itself decides the value (as the editor's handlers do in src)
            if (writeCount == before && n.TreeList == this) CommitValue(n, c, nv);
        }
        private bool CommitValue(TreeListNode n, TreeListColumn c, object nv)
        {
            if (ValidatingEditor != null)
            {
                var ve = new BaseContainerValidateEditorEventArgs(nv);
                ValidatingEditor(this, ve);
                // An invalid value only shows a message box. CloseEditorCommit then removes the
                // editor anyway and the cell keeps its old value. DevExpress keeps the editor open
                // with an error icon and raises InvalidValueException.
                if (!ve.Valid || ve.Cancel) { if (!string.IsNullOrEmpty(ve.ErrorText)) MessageBox.Show(ve.ErrorText); return false; }
                nv = ve.Value;
            }
            object old = GetNodeValue(n, c);
            // Raised once, just before the committed value is written. DevExpress raises
            // CellValueChanging while the user changes the value in the editor, before it is
            // posted.
            if (CellValueChanging != null) CellValueChanging(this, new CellValueChangedEventArgs(n, c, nv));
            SetNodeValue(n, c, nv, false);
            if (!Equals(Convert.ToString(old), Convert.ToString(nv))) modified.Add(n);
            if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(n, c, nv));
            return true;
        }
        /// <summary>Writes the open editor's value into the cell and closes it.</summary>
        public void CloseEditor() { CloseEditorCommit(); }
        /// <summary>Writes the open editor's value into the cell if the user changed it.</summary>
        public void PostEditor()
        {
            if (editor == null || !editModified) return;
            object nv = editColumn.ColumnEdit != null ? editColumn.ColumnEdit.GetEditorValue(editor, GetNodeValue(editNode, editColumn)) : editor.Text;
            object old = GetNodeValue(editNode, editColumn);
            editModified = false;
            if (!Equals(Convert.ToString(old), Convert.ToString(nv))) CommitValue(editNode, editColumn, nv);
        }
        private void CloseEditorCommit()
        {
            if (editor == null) return;
            PostEditor();
            RemoveEditor();
        }
        public void CancelCurrentEdit() { CancelEditor(); }
        private void CancelEditor() { RemoveEditor(); }
        private void RemoveEditor()
        {
            if (editor == null) return;
            Control ed = editor; editor = null; editNode = null; editColumn = null;
            ed.Leave -= Editor_Leave;
            bool hadFocus = ed.ContainsFocus;
            Controls.Remove(ed);
            ed.Dispose();
            if (hadFocus) Focus();
            Invalidate();
            if (HiddenEditor != null) HiddenEditor(this, EventArgs.Empty);
        }
        /// <summary>Commits the open editor and ends the edit of the current record.</summary>
        public void EndCurrentEdit()
        {
            CloseEditorCommit();
            if (focused != null && focused.row != null) { try { focused.row.EndEdit(); } catch { } }
            Invalidate();
        }
        private bool RunValidateNode(TreeListNode n)
        {
            modified.Remove(n);
            // the column errors belong to the focused node's edit: a validation sets them anew
            columnErrors.Clear();
            if (ValidateNode == null) return true;
            var e = new ValidateNodeEventArgs(n);
            ValidateNode(this, e);
            if (!e.Valid && !string.IsNullOrEmpty(e.ErrorText)) MessageBox.Show(e.ErrorText);
            // Returns true even when a handler sets Valid to false, so SetFocus still moves the
            // focus after the message box. DevExpress keeps the focus on the invalid node and
            // raises InvalidNodeException.
            return true;
        }
        public void SetColumnError(TreeListColumn column, string errorText)
        {
            if (column == null) return;
            if (string.IsNullOrEmpty(errorText)) columnErrors.Remove(column); else columnErrors[column] = errorText;
            Invalidate();
        }
        public string GetColumnError(TreeListColumn column) { string s; return column != null && columnErrors.TryGetValue(column, out s) ? s : ""; }
        public void ClearColumnErrors() { columnErrors.Clear(); Invalidate(); }

        /// <summary>Shows a small window where the user ticks the columns to show.</summary>
        public void ColumnsCustomization()
        {
            using (var f = new Form())
            {
                f.Text = "Customization"; f.FormBorderStyle = FormBorderStyle.SizableToolWindow; f.StartPosition = FormStartPosition.CenterParent;
                f.Size = new Size(260, 360);
                var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                var cols = new List<TreeListColumn>();
                foreach (TreeListColumn c in Columns)
                    if (c.OptionsColumn.ShowInCustomizationForm || c.Visible) { cols.Add(c); list.Items.Add(c.Caption, c.Visible); }
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                f.Controls.Add(list); f.Controls.Add(ok); f.AcceptButton = ok;
                if (f.ShowDialog(FindForm()) != DialogResult.OK) return;
                for (int i = 0; i < cols.Count; i++)
                    if (list.GetItemChecked(i) != cols[i].Visible) cols[i].Visible = list.GetItemChecked(i);
            }
        }

        // ---- layout ----
        internal void LayoutChanged() { if (updateCount > 0) return; UpdateScroll(); Invalidate(); }
        public List<TreeListColumn> VisibleColumns
        {
            get
            {
                var l = new List<TreeListColumn>();
                foreach (TreeListColumn c in Columns) if (c.VisibleIndex >= 0) l.Add(c);
                l.Sort((a, b) => a.VisibleIndex != b.VisibleIndex ? a.VisibleIndex.CompareTo(b.VisibleIndex) : a.order.CompareTo(b.order));
                return l;
            }
        }
        private TreeListColumn FirstVisibleColumn() { var l = VisibleColumns; return l.Count > 0 ? l[0] : null; }
        private int HeaderHeight { get { return OptionsView.ShowColumns ? RowHeight + 2 : 0; } }
        private int IndicatorWidth { get { return OptionsView.ShowIndicator ? 12 : 0; } }
        private Rectangle DataArea
        {
            get
            {
                int w = ClientSize.Width - (vsb.Visible ? vsb.Width : 0), h = ClientSize.Height - (hsb.Visible ? hsb.Height : 0);
                return new Rectangle(0, HeaderHeight, Math.Max(0, w), Math.Max(0, h - HeaderHeight));
            }
        }
        private int VisibleRowCapacity() { return Math.Max(1, DataArea.Height / RowHeight); }
        /// <summary>Left edges (before horizontal scroll) and widths of the visible columns.</summary>
        private List<KeyValuePair<TreeListColumn, Rectangle>> ColumnRects()
        {
            var res = new List<KeyValuePair<TreeListColumn, Rectangle>>();
            var cols = VisibleColumns;
            int x = IndicatorWidth;
            int avail = ClientSize.Width - (vsb.Visible ? vsb.Width : 0) - IndicatorWidth;
            int total = 0; foreach (var c in cols) total += c.Width;
            bool auto = OptionsView.AutoWidth && total > 0 && avail > cols.Count * 10;
            int used = 0;
            for (int i = 0; i < cols.Count; i++)
            {
                int w = auto ? (i == cols.Count - 1 ? avail - used : cols[i].Width * avail / total) : cols[i].Width;
                used += w;
                res.Add(new KeyValuePair<TreeListColumn, Rectangle>(cols[i], new Rectangle(x, 0, w, 0)));
                x += w;
            }
            return res;
        }
        private void UpdateScroll()
        {
            if (IsDisposed) return;
            int total = 0; foreach (var c in VisibleColumns) total += c.Width;
            bool needH = !OptionsView.AutoWidth && total + IndicatorWidth > ClientSize.Width - vsb.Width;
            hsb.Visible = needH;
            int cap = VisibleRowCapacity();
            vsb.Visible = visible.Count > cap;
            cap = VisibleRowCapacity();
            topIndex = Math.Max(0, Math.Min(topIndex, Math.Max(0, visible.Count - cap)));
            if (vsb.Visible) { vsb.Minimum = 0; vsb.LargeChange = cap; vsb.Maximum = Math.Max(0, visible.Count - 1); vsb.SmallChange = 1; vsb.Value = Math.Min(topIndex, vsb.Maximum); }
            if (hsb.Visible) { hsb.Minimum = 0; hsb.LargeChange = Math.Max(1, ClientSize.Width - vsb.Width); hsb.Maximum = total + IndicatorWidth; leftX = Math.Min(leftX, Math.Max(0, hsb.Maximum - hsb.LargeChange)); hsb.Value = Math.Max(0, leftX); }
            else leftX = 0;
        }
        protected override void OnResize(EventArgs e) { base.OnResize(e); UpdateScroll(); CloseEditorCommit(); Invalidate(); }

        private int NodeIndent(TreeListNode n) { return (n.Level + (OptionsView.ShowRoot ? 1 : 0)) * Indent; }
        private int NodeImageIndex(TreeListNode n)
        {
            // Only a WinForms ImageList gives images. Any other object set here gives -1 and no
            // image, while DevExpress also takes its own image collections.
            var il = SelectImageList as ImageList;
            if (il == null) return -1;
            int idx = n == focused && n.SelectImageIndex >= 0 ? n.SelectImageIndex : n.ImageIndex;
            if (GetSelectImage != null) { var ge = new GetSelectImageEventArgs(n, idx, n == focused); GetSelectImage(this, ge); idx = ge.NodeImageIndex; }
            if (CustomDrawNodeImages != null) { var ce = new CustomDrawNodeImagesEventArgs(n, idx, n.StateImageIndex); CustomDrawNodeImages(this, ce); idx = ce.SelectImageIndex; }
            return idx;
        }
        private int NodeStateImageIndex(TreeListNode n)
        {
            var il = StateImageList as ImageList;
            if (il == null) return -1;
            int idx = n.StateImageIndex;
            if (GetStateImage != null) { var ge = new GetStateImageEventArgs(n, idx); GetStateImage(this, ge); idx = ge.NodeImageIndex; }
            return idx;
        }
        /// <summary>Where a cell is drawn, in client coordinates (empty when scrolled out); lets tests click a cell as a user would.</summary>
        public Rectangle GetCellBounds(TreeListNode node, TreeListColumn column) { EnsureNodes(); return CellBounds(node, column); }
        private Rectangle CellBounds(TreeListNode n, TreeListColumn c)
        {
            int vi = visible.IndexOf(n);
            if (vi < topIndex || vi >= topIndex + VisibleRowCapacity() + 1) return Rectangle.Empty;
            int y = HeaderHeight + (vi - topIndex) * RowHeight;
            var rects = ColumnRects();
            for (int i = 0; i < rects.Count; i++)
            {
                if (rects[i].Key != c) continue;
                Rectangle r = rects[i].Value;
                int x = r.X - leftX, w = r.Width;
                if (i == 0) { int off = ContentOffset(n); x += off; w -= off; }
                return new Rectangle(x, y, Math.Max(10, w), RowHeight);
            }
            return Rectangle.Empty;
        }
        private int ContentOffset(TreeListNode n)
        {
            int off = NodeIndent(n);
            if (StateImageList is ImageList && NodeStateImageIndex(n) >= 0) off += 18;
            if (SelectImageList is ImageList && NodeImageIndex(n) >= 0) off += 18;
            return off;
        }

        /// <summary>What is under a point of the control: a cell (with node and column), a header, an expand button, empty space.</summary>
        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            EnsureNodes();
            var hi = new TreeListHitInfo { MousePoint = pt, HitInfoType = HitInfoType.None };
            if (!ClientRectangle.Contains(pt)) return hi;
            if (vsb.Visible && vsb.Bounds.Contains(pt)) { hi.HitInfoType = HitInfoType.VScrollBar; return hi; }
            if (hsb.Visible && hsb.Bounds.Contains(pt)) { hi.HitInfoType = HitInfoType.HScrollBar; return hi; }
            var rects = ColumnRects();
            TreeListColumn col = null; int ci = -1;
            for (int i = 0; i < rects.Count; i++)
            {
                Rectangle r = rects[i].Value;
                if (pt.X >= r.X - leftX && pt.X < r.X - leftX + r.Width) { col = rects[i].Key; ci = i; break; }
            }
            if (pt.Y < HeaderHeight)
            {
                hi.Column = col; hi.HitInfoType = col != null ? HitInfoType.Column : HitInfoType.Empty;
                return hi;
            }
            int vi = topIndex + (pt.Y - HeaderHeight) / RowHeight;
            if (vi >= visible.Count) { hi.HitInfoType = HitInfoType.Empty; hi.Column = col; return hi; }
            TreeListNode n = visible[vi];
            hi.Node = n;
            if (pt.X < IndicatorWidth) { hi.HitInfoType = HitInfoType.RowIndicator; return hi; }
            if (col == null) { hi.HitInfoType = HitInfoType.Row; return hi; }
            hi.Column = col;
            if (ci == 0)
            {
                int x0 = rects[0].Value.X - leftX;
                int ind = NodeIndent(n);
                int rel = pt.X - x0;
                if (rel < ind)
                {
                    hi.HitInfoType = rel >= ind - Indent && n.HasChildren && OptionsView.ShowButtons ? HitInfoType.Button : HitInfoType.Row;
                    if (hi.HitInfoType == HitInfoType.Row) hi.Column = null;
                    return hi;
                }
                int off = ind;
                if (StateImageList is ImageList && NodeStateImageIndex(n) >= 0) { if (rel < off + 18) { hi.HitInfoType = HitInfoType.StateImage; return hi; } off += 18; }
                if (SelectImageList is ImageList && NodeImageIndex(n) >= 0) { if (rel < off + 18) { hi.HitInfoType = HitInfoType.SelectImage; return hi; } }
            }
            hi.HitInfoType = HitInfoType.Cell;
            return hi;
        }

        // ---- painting ----
        protected override void OnPaint(PaintEventArgs e)
        {
            EnsureNodes();
            Graphics g = e.Graphics;
            g.Clear(Enabled ? BackColor : SystemColors.Control);
            var rects = ColumnRects();
            Rectangle da = DataArea;
            int cap = VisibleRowCapacity() + 1;
            using (var gridPen = new Pen(Color.FromArgb(220, 220, 220)))
            {
                for (int vi = topIndex; vi < visible.Count && vi < topIndex + cap; vi++)
                {
                    TreeListNode n = visible[vi];
                    int y = HeaderHeight + (vi - topIndex) * RowHeight;
                    bool sel = Selection.list.Contains(n);
                    bool foc = n == focused;
                    bool highlight = sel && (OptionsSelection.EnableAppearanceFocusedRow || !foc || OptionsSelection.MultiSelect);
                    for (int i = 0; i < rects.Count; i++)
                    {
                        TreeListColumn c = rects[i].Key;
                        var cr = new Rectangle(rects[i].Value.X - leftX, y, rects[i].Value.Width, RowHeight);
                        if (cr.Right < 0 || cr.X > da.Right) continue;
                        Color back = BackColor, fore = ForeColor;
                        if (NodeCellStyle != null)
                        {
                            var ap = new AppearanceObject();
                            NodeCellStyle(this, new GetCustomNodeCellStyleEventArgs(c, n, ap));
                            if (ap.BackColor != Color.Empty) back = ap.BackColor;
                            if (ap.ForeColor != Color.Empty) fore = ap.ForeColor;
                        }
                        if (highlight) { back = Focused || ContainsFocus ? SystemColors.Highlight : SystemColors.ControlDark; fore = SystemColors.HighlightText; }
                        using (var b = new SolidBrush(back)) g.FillRectangle(b, cr);
                        Rectangle content = cr;
                        if (i == 0)
                        {
                            int ind = NodeIndent(n);
                            if (n.HasChildren && OptionsView.ShowButtons && ind >= Indent)
                            {
                                var br = new Rectangle(cr.X + ind - Indent + 3, y + (RowHeight - 9) / 2, 9, 9);
                                g.FillRectangle(Brushes.White, br);
                                g.DrawRectangle(Pens.Gray, br);
                                g.DrawLine(Pens.Black, br.X + 2, br.Y + 4, br.X + 7, br.Y + 4);
                                if (!n.expanded) g.DrawLine(Pens.Black, br.X + 4, br.Y + 2, br.X + 4, br.Y + 7);
                            }
                            int x = cr.X + ind;
                            var sil = StateImageList as ImageList;
                            int sidx = NodeStateImageIndex(n);
                            if (sil != null && sidx >= 0) { if (sidx < sil.Images.Count) g.DrawImage(sil.Images[sidx], x + 1, y + (RowHeight - 16) / 2, 16, 16); x += 18; }
                            var il = SelectImageList as ImageList;
                            int idx = NodeImageIndex(n);
                            if (il != null && idx >= 0) { if (idx < il.Images.Count) g.DrawImage(il.Images[idx], x + 1, y + (RowHeight - 16) / 2, 16, 16); x += 18; }
                            content = new Rectangle(x, y, Math.Max(0, cr.Right - x), RowHeight);
                        }
                        if (editor != null && editNode == n && editColumn == c) continue;
                        Region clip = g.Clip;
                        g.SetClip(content);
                        CellPainter.Paint(g, Rectangle.Inflate(content, -2, 0), c.ColumnEdit, GetNodeValue(n, c), Font, fore, back);
                        g.Clip = clip;
                        if (OptionsView.ShowVertLines) g.DrawLine(gridPen, cr.Right - 1, y, cr.Right - 1, y + RowHeight - 1);
                        if (foc && c == focusedColumn && OptionsSelection.EnableAppearanceFocusedCell && (Focused || ContainsFocus))
                            ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(cr, -1, -1));
                    }
                    if (OptionsView.ShowHorzLines) g.DrawLine(gridPen, 0, y + RowHeight - 1, da.Right, y + RowHeight - 1);
                    if (IndicatorWidth > 0)
                    {
                        var ir = new Rectangle(0, y, IndicatorWidth, RowHeight);
                        g.FillRectangle(SystemBrushes.Control, ir);
                        if (foc) TextRenderer.DrawText(g, ">", Font, ir, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    }
                    if (foc && OptionsView.ShowFocusedFrame && (Focused || ContainsFocus) && focusedColumn == null)
                        ControlPaint.DrawFocusRectangle(g, new Rectangle(IndicatorWidth, y, Math.Max(0, da.Right - IndicatorWidth), RowHeight));
                }
            }
            if (HeaderHeight > 0)
            {
                g.FillRectangle(SystemBrushes.Control, 0, 0, da.Right, HeaderHeight);
                foreach (var kv in rects)
                {
                    var hr = new Rectangle(kv.Value.X - leftX, 0, kv.Value.Width, HeaderHeight);
                    ControlPaint.DrawBorder3D(g, hr, Border3DStyle.RaisedInner);
                    string cap2 = kv.Key.Caption;
                    if (kv.Key.SortOrder == SortOrder.Ascending) cap2 += " \u25B2"; else if (kv.Key.SortOrder == SortOrder.Descending) cap2 += " \u25BC";
                    string err;
                    // A column error only turns the header caption red here. DevExpress shows an
                    // error icon in the cell, with the error text as its hint.
                    Color fc = columnErrors.TryGetValue(kv.Key, out err) ? Color.Red : SystemColors.ControlText;
                    TextRenderer.DrawText(g, cap2, Font, Rectangle.Inflate(hr, -3, 0), fc, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
                }
                if (IndicatorWidth > 0) ControlPaint.DrawBorder3D(g, new Rectangle(0, 0, IndicatorWidth, HeaderHeight), Border3DStyle.RaisedInner);
            }
            if (BorderStyle != BorderStyle.None) ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            base.OnPaint(e);
        }

        // ---- mouse and keyboard ----
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Focused && !ContainsFocus) Focus();
            TreeListHitInfo hi = CalcHitInfo(e.Location);
            focusedBeforeDown = focused;
            downOnCell = false;
            if (editor != null && !(hi.Node == editNode && hi.Column == editColumn)) CloseEditorCommit();
            if (hi.Node == null)
            {
                if (hi.HitInfoType == HitInfoType.Column && hi.Column != null && e.Button == MouseButtons.Left && hi.Column.OptionsColumn.AllowSort && e.Clicks == 1)
                {
                    TreeListColumn c = hi.Column;
                    SortOrder next = c.SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
                    // Clicking a header clears the sort of every other column, so only one column
                    // sorts at a time. DevExpress adds the column to the existing sort when Shift
                    // is held.
                    foreach (TreeListColumn o in Columns) if (o != c && o.SortOrder != SortOrder.None) o.SortOrder = SortOrder.None;
                    c.SortOrder = next;
                }
                return;
            }
            if (hi.HitInfoType == HitInfoType.Button && e.Button == MouseButtons.Left) { hi.Node.Expanded = !hi.Node.Expanded; return; }
            if (e.Button == MouseButtons.Left)
            {
                bool ctrl = (ModifierKeys & Keys.Control) != 0 || ctrlHeld, shift = (ModifierKeys & Keys.Shift) != 0 || shiftHeld;
                if (OptionsSelection.MultiSelect && ctrl)
                {
                    SetFocus(hi.Node, false, true);
                    if (focused == hi.Node) { SetNodeSelected(hi.Node, !Selection.list.Contains(hi.Node)); anchor = hi.Node; }
                }
                else if (OptionsSelection.MultiSelect && shift && anchor != null)
                {
                    SetFocus(hi.Node, false, true);
                    int a = visible.IndexOf(anchor), b = visible.IndexOf(hi.Node);
                    if (a >= 0 && b >= 0 && focused == hi.Node)
                    {
                        Selection.list.Clear();
                        for (int i = Math.Min(a, b); i <= Math.Max(a, b); i++) Selection.list.Add(visible[i]);
                        Invalidate();
                        if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
                    }
                }
                else SetFocus(hi.Node, true, true);
                if (focused != hi.Node) return;
                if (hi.Column != null && hi.Column.OptionsColumn.AllowFocus) FocusedColumn = hi.Column;
                if (hi.HitInfoType == HitInfoType.Cell && !ctrl && !shift)
                {
                    downOnCell = true;
                    if (hi.Column.ColumnEdit is RepositoryItemCheckEdit) { downOnCell = false; ShowEditorAt(hi.Node, hi.Column); }
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (!Selection.list.Contains(hi.Node)) SetFocus(hi.Node, true, true);
                else SetFocus(hi.Node, false, true);
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!downOnCell || e.Button != MouseButtons.Left) return;
            downOnCell = false;
            TreeListHitInfo hi = CalcHitInfo(e.Location);
            if (hi.HitInfoType != HitInfoType.Cell || hi.Node != focused) return;
            // a click opens the editor of a cell of the focused node (a first click only focuses in a multi-select tree)
            if (focusedBeforeDown == hi.Node || !OptionsSelection.MultiSelect) ShowEditorAt(hi.Node, hi.Column);
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            TreeListHitInfo hi = CalcHitInfo(e.Location);
            if (hi.Node != null && hi.HitInfoType != HitInfoType.Button && hi.Node.HasChildren && editor == null && e.Button == MouseButtons.Left)
                hi.Node.Expanded = !hi.Node.Expanded;
            base.OnMouseDoubleClick(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (ToolTipController != null && e.Button == MouseButtons.None) ToolTipController.ProcessMouseMove(this, e.Location);
        }
        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); if (ToolTipController != null) ToolTipController.HideHint(); }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            CloseEditorCommit();
            topIndex -= Math.Sign(e.Delta) * 3;
            UpdateScroll(); Invalidate();
        }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); if (editor == null || !editor.ContainsFocus) { ctrlHeld = shiftHeld = false; } Invalidate(); }
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            CloseEditorCommit();
            if (focused != null && modified.Contains(focused)) RunValidateNode(focused);
        }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); if (!Enabled) CancelEditor(); Invalidate(); }
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.Home: case Keys.End: case Keys.PageUp: case Keys.PageDown: return true;
            }
            return base.IsInputKey(keyData);
        }
        // the modifier keys as this control saw them (Mono may report none during a click without a window manager)
        private bool ctrlHeld, shiftHeld;
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey) ctrlHeld = false;
            if (e.KeyCode == Keys.ShiftKey) shiftHeld = false;
            base.OnKeyUp(e);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey) ctrlHeld = true;
            if (e.KeyCode == Keys.ShiftKey) shiftHeld = true;
            base.OnKeyDown(e);
            if (e.Handled) return;
            EnsureNodes();
            int i = focused == null ? -1 : visible.IndexOf(focused);
            TreeListNode target = null;
            switch (e.KeyCode)
            {
                case Keys.Up: target = i > 0 ? visible[i - 1] : null; break;
                case Keys.Down: target = i + 1 < visible.Count ? visible[i + 1] : null; break;
                case Keys.Home: target = visible.Count > 0 ? visible[0] : null; break;
                case Keys.End: target = visible.Count > 0 ? visible[visible.Count - 1] : null; break;
                case Keys.PageUp: target = visible.Count > 0 ? visible[Math.Max(0, i - VisibleRowCapacity())] : null; break;
                case Keys.PageDown: target = visible.Count > 0 ? visible[Math.Min(visible.Count - 1, i + VisibleRowCapacity())] : null; break;
                case Keys.Right: if (focused != null) { if (!focused.Expanded && focused.HasChildren) focused.Expanded = true; else if (focused.HasChildren) target = focused.Nodes.FirstNode; } e.Handled = true; break;
                case Keys.Left: if (focused != null) { if (focused.Expanded) focused.Expanded = false; else target = focused.ParentNode; } e.Handled = true; break;
                case Keys.Add: if (focused != null) focused.Expanded = true; break;
                case Keys.Subtract: if (focused != null) focused.Expanded = false; break;
                case Keys.F2: case Keys.Enter: if (focused != null && editor == null && e.KeyCode == Keys.F2) { ShowEditor(); e.Handled = true; } break;
                case Keys.Space:
                    if (focused != null && focusedColumn != null && focusedColumn.ColumnEdit is RepositoryItemCheckEdit) { ShowEditorAt(focused, focusedColumn); e.Handled = true; }
                    break;
                case Keys.A: if (e.Control) { SelectAll(); e.Handled = true; } break;
            }
            if (target != null)
            {
                if (e.Shift && OptionsSelection.MultiSelect && anchor != null)
                {
                    SetFocus(target, false, true);
                    int a = visible.IndexOf(anchor), b = visible.IndexOf(target);
                    Selection.list.Clear();
                    for (int k = Math.Min(a, b); k <= Math.Max(a, b); k++) if (k >= 0) Selection.list.Add(visible[k]);
                    Invalidate();
                    if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
                }
                else SetFocus(target, !(e.Control && OptionsSelection.MultiSelect), true);
                e.Handled = true;
            }
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || editor != null || focused == null || char.IsControl(e.KeyChar)) return;
            TreeListColumn c = focusedColumn ?? FirstVisibleColumn();
            if (!CanEdit(focused, c) || c.ColumnEdit is RepositoryItemCheckEdit) return;
            ShowEditorAt(focused, c);
            var t = editor as TextBox;
            if (t != null && !t.ReadOnly) { t.Text = e.KeyChar.ToString(); t.SelectionStart = 1; e.Handled = true; }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && view != null) view.ListChanged -= OnListChanged;
            base.Dispose(disposing);
        }
    }
}
