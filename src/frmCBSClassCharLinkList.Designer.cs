namespace CertificationBreakdownStructure
{
    partial class frmCBSClassCharLinkList
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCBSClassCharLinkList));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gc1_ICHAR_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gc1_ICHAR_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gc_IS_LEVEL_IN_CBS_TREE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riIS_LEVEL_IN_CBS_TREE = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gc_IS_GROUPING_FIELD = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riIS_GROUPING_FIELD = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gc_SEQUENCE_NO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riSEQUENCE_NO = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gc_IS_MANDATORY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riIS_MANDATORY = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.grdClassChar = new DevExpress.XtraGrid.GridControl();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gc_ITEM_CLASS_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gc_CLASS_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gc_CLASS_CHAR_LINK_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.TSUsers = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.txtSearch = new System.Windows.Forms.ToolStripTextBox();
            this.tSBSearch = new System.Windows.Forms.ToolStripButton();
            this.tSBClear = new System.Windows.Forms.ToolStripButton();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.tSBRemove = new System.Windows.Forms.ToolStripButton();
            this.tSBChar = new System.Windows.Forms.ToolStripButton();
            this.tsBCert = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.btnExpandAll = new System.Windows.Forms.ToolStripButton();
            this.btnCollapse = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIS_LEVEL_IN_CBS_TREE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIS_GROUPING_FIELD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSEQUENCE_NO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIS_MANDATORY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdClassChar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            this.TSUsers.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gc1_ICHAR_ID,
            this.gc1_ICHAR_NAME,
            this.gc_IS_LEVEL_IN_CBS_TREE,
            this.gc_IS_GROUPING_FIELD,
            this.gc_SEQUENCE_NO,
            this.gc_IS_MANDATORY});
            this.gridView2.GridControl = this.grdClassChar;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.Editable = false;
            this.gridView2.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView2.OptionsView.ShowGroupedColumns = true;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // gc1_ICHAR_ID
            // 
            resources.ApplyResources(this.gc1_ICHAR_ID, "gc1_ICHAR_ID");
            this.gc1_ICHAR_ID.FieldName = "ICHAR_ID";
            this.gc1_ICHAR_ID.Name = "gc1_ICHAR_ID";
            this.gc1_ICHAR_ID.OptionsColumn.AllowMove = false;
            this.gc1_ICHAR_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gc1_ICHAR_NAME
            // 
            resources.ApplyResources(this.gc1_ICHAR_NAME, "gc1_ICHAR_NAME");
            this.gc1_ICHAR_NAME.FieldName = "ICHAR_NAME";
            this.gc1_ICHAR_NAME.Name = "gc1_ICHAR_NAME";
            this.gc1_ICHAR_NAME.OptionsFilter.AllowFilter = false;
            // 
            // gc_IS_LEVEL_IN_CBS_TREE
            // 
            resources.ApplyResources(this.gc_IS_LEVEL_IN_CBS_TREE, "gc_IS_LEVEL_IN_CBS_TREE");
            this.gc_IS_LEVEL_IN_CBS_TREE.ColumnEdit = this.riIS_LEVEL_IN_CBS_TREE;
            this.gc_IS_LEVEL_IN_CBS_TREE.FieldName = "IS_LEVEL_IN_CBS_TREE";
            this.gc_IS_LEVEL_IN_CBS_TREE.Name = "gc_IS_LEVEL_IN_CBS_TREE";
            this.gc_IS_LEVEL_IN_CBS_TREE.OptionsFilter.AllowFilter = false;
            // 
            // riIS_LEVEL_IN_CBS_TREE
            // 
            resources.ApplyResources(this.riIS_LEVEL_IN_CBS_TREE, "riIS_LEVEL_IN_CBS_TREE");
            this.riIS_LEVEL_IN_CBS_TREE.Name = "riIS_LEVEL_IN_CBS_TREE";
            this.riIS_LEVEL_IN_CBS_TREE.ValueChecked = 1;
            this.riIS_LEVEL_IN_CBS_TREE.ValueUnchecked = 0;
            // 
            // gc_IS_GROUPING_FIELD
            // 
            resources.ApplyResources(this.gc_IS_GROUPING_FIELD, "gc_IS_GROUPING_FIELD");
            this.gc_IS_GROUPING_FIELD.ColumnEdit = this.riIS_GROUPING_FIELD;
            this.gc_IS_GROUPING_FIELD.FieldName = "IS_GROUPING_FIELD";
            this.gc_IS_GROUPING_FIELD.Name = "gc_IS_GROUPING_FIELD";
            this.gc_IS_GROUPING_FIELD.OptionsFilter.AllowFilter = false;
            // 
            // riIS_GROUPING_FIELD
            // 
            resources.ApplyResources(this.riIS_GROUPING_FIELD, "riIS_GROUPING_FIELD");
            this.riIS_GROUPING_FIELD.Name = "riIS_GROUPING_FIELD";
            this.riIS_GROUPING_FIELD.ValueChecked = 1;
            this.riIS_GROUPING_FIELD.ValueUnchecked = 0;
            // 
            // gc_SEQUENCE_NO
            // 
            resources.ApplyResources(this.gc_SEQUENCE_NO, "gc_SEQUENCE_NO");
            this.gc_SEQUENCE_NO.ColumnEdit = this.riSEQUENCE_NO;
            this.gc_SEQUENCE_NO.FieldName = "SEQUENCE_NO";
            this.gc_SEQUENCE_NO.Name = "gc_SEQUENCE_NO";
            this.gc_SEQUENCE_NO.OptionsColumn.AllowEdit = false;
            this.gc_SEQUENCE_NO.OptionsColumn.AllowMove = false;
            this.gc_SEQUENCE_NO.OptionsColumn.ShowInCustomizationForm = false;
            this.gc_SEQUENCE_NO.OptionsFilter.AllowFilter = false;
            // 
            // riSEQUENCE_NO
            // 
            resources.ApplyResources(this.riSEQUENCE_NO, "riSEQUENCE_NO");
            this.riSEQUENCE_NO.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riSEQUENCE_NO.MaxValue = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.riSEQUENCE_NO.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.riSEQUENCE_NO.Name = "riSEQUENCE_NO";
            // 
            // gc_IS_MANDATORY
            // 
            resources.ApplyResources(this.gc_IS_MANDATORY, "gc_IS_MANDATORY");
            this.gc_IS_MANDATORY.ColumnEdit = this.riIS_MANDATORY;
            this.gc_IS_MANDATORY.FieldName = "IS_MANDATORY";
            this.gc_IS_MANDATORY.Name = "gc_IS_MANDATORY";
            this.gc_IS_MANDATORY.OptionsColumn.AllowEdit = false;
            this.gc_IS_MANDATORY.OptionsColumn.AllowMove = false;
            this.gc_IS_MANDATORY.OptionsColumn.ShowInCustomizationForm = false;
            this.gc_IS_MANDATORY.OptionsFilter.AllowFilter = false;
            // 
            // riIS_MANDATORY
            // 
            resources.ApplyResources(this.riIS_MANDATORY, "riIS_MANDATORY");
            this.riIS_MANDATORY.Name = "riIS_MANDATORY";
            this.riIS_MANDATORY.ValueChecked = 1;
            this.riIS_MANDATORY.ValueUnchecked = 0;
            // 
            // grdClassChar
            // 
            resources.ApplyResources(this.grdClassChar, "grdClassChar");
            gridLevelNode1.LevelTemplate = this.gridView2;
            gridLevelNode1.RelationName = "Characteristics";
            gridLevelNode2.LevelTemplate = this.gridView3;
            gridLevelNode2.RelationName = "Records";
            this.grdClassChar.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1,
            gridLevelNode2});
            this.grdClassChar.MainView = this.gridView1;
            this.grdClassChar.Name = "grdClassChar";
            this.grdClassChar.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1,
            this.riIS_LEVEL_IN_CBS_TREE,
            this.riIS_GROUPING_FIELD,
            this.riSEQUENCE_NO,
            this.riIS_MANDATORY,
            this.repositoryItemSpinEdit1});
            this.grdClassChar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView3,
            this.gridView1,
            this.gridView2});
            this.grdClassChar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdClassChar_MouseDown);
            // 
            // gridView3
            // 
            this.gridView3.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn7});
            this.gridView3.GridControl = this.grdClassChar;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsBehavior.Editable = false;
            this.gridView3.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView3.OptionsView.ShowGroupedColumns = true;
            this.gridView3.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "CERT_CODE";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "CERT_NAME";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.FieldName = "WEIGHTAGE";
            this.gridColumn3.Name = "gridColumn3";
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.ColumnEdit = this.riIS_GROUPING_FIELD;
            this.gridColumn4.FieldName = "CERT_REFERENCE_TYPE";
            this.gridColumn4.Name = "gridColumn4";
            // 
            // gridColumn5
            // 
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.FieldName = "CERT_ID";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowMove = false;
            this.gridColumn5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn6
            // 
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "CERT_ICLASS_LINK_ID";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowMove = false;
            this.gridColumn6.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn7
            // 
            resources.ApplyResources(this.gridColumn7, "gridColumn7");
            this.gridColumn7.FieldName = "ITEM_CLASS_ID";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowMove = false;
            this.gridColumn7.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gc_ITEM_CLASS_ID,
            this.gc_CLASS_NAME,
            this.gc_CLASS_CHAR_LINK_ID});
            this.gridView1.GridControl = this.grdClassChar;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView1.OptionsView.ShowGroupedColumns = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gc_ITEM_CLASS_ID
            // 
            resources.ApplyResources(this.gc_ITEM_CLASS_ID, "gc_ITEM_CLASS_ID");
            this.gc_ITEM_CLASS_ID.FieldName = "ITEM_CLASS_ID";
            this.gc_ITEM_CLASS_ID.Name = "gc_ITEM_CLASS_ID";
            this.gc_ITEM_CLASS_ID.OptionsColumn.AllowMove = false;
            this.gc_ITEM_CLASS_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gc_CLASS_NAME
            // 
            resources.ApplyResources(this.gc_CLASS_NAME, "gc_CLASS_NAME");
            this.gc_CLASS_NAME.FieldName = "CLASS_NAME";
            this.gc_CLASS_NAME.Name = "gc_CLASS_NAME";
            this.gc_CLASS_NAME.OptionsColumn.AllowEdit = false;
            this.gc_CLASS_NAME.OptionsColumn.AllowFocus = false;
            // 
            // gc_CLASS_CHAR_LINK_ID
            // 
            resources.ApplyResources(this.gc_CLASS_CHAR_LINK_ID, "gc_CLASS_CHAR_LINK_ID");
            this.gc_CLASS_CHAR_LINK_ID.FieldName = "CLASS_CHAR_LINK_ID";
            this.gc_CLASS_CHAR_LINK_ID.Name = "gc_CLASS_CHAR_LINK_ID";
            this.gc_CLASS_CHAR_LINK_ID.OptionsColumn.AllowMove = false;
            this.gc_CLASS_CHAR_LINK_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // repositoryItemComboBox1
            // 
            resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // TSUsers
            // 
            this.TSUsers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.txtSearch,
            this.tSBSearch,
            this.tSBClear,
            this.btnAdd,
            this.btnEdit,
            this.tSBRemove,
            this.tSBChar,
            this.tsBCert,
            this.tsbHelp,
            this.btnExpandAll,
            this.btnCollapse,
            this.toolStripSeparator1,
            this.toolStripSeparator2,
            this.toolStripSeparator3});
            resources.ApplyResources(this.TSUsers, "TSUsers");
            this.TSUsers.Name = "TSUsers";
            this.TSUsers.TabStop = true;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // txtSearch
            // 
            this.txtSearch.Name = "txtSearch";
            resources.ApplyResources(this.txtSearch, "txtSearch");
            // Mono lays a tool strip text box out at the width of its text (none at first): the
            // search box keeps the size given to it.
            this.txtSearch.TextBox.MinimumSize = this.txtSearch.Size;
            this.txtSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyUp);
            // 
            // tSBSearch
            // 
            resources.ApplyResources(this.tSBSearch, "tSBSearch");
            this.tSBSearch.Name = "tSBSearch";
            this.tSBSearch.Click += new System.EventHandler(this.tSBSearch_Click);
            // 
            // tSBClear
            // 
            resources.ApplyResources(this.tSBClear, "tSBClear");
            this.tSBClear.Name = "tSBClear";
            this.tSBClear.Click += new System.EventHandler(this.tSBAdd_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // tSBRemove
            // 
            resources.ApplyResources(this.tSBRemove, "tSBRemove");
            this.tSBRemove.Name = "tSBRemove";
            this.tSBRemove.Click += new System.EventHandler(this.tSBRemove_Click);
            // 
            // tSBChar
            // 
            resources.ApplyResources(this.tSBChar, "tSBChar");
            this.tSBChar.Name = "tSBChar";
            this.tSBChar.Click += new System.EventHandler(this.tSBChar_Click);
            // 
            // tsBCert
            // 
            resources.ApplyResources(this.tsBCert, "tsBCert");
            this.tsBCert.Name = "tsBCert";
            this.tsBCert.Click += new System.EventHandler(this.tsBCert_Click);
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // btnExpandAll
            // 
            resources.ApplyResources(this.btnExpandAll, "btnExpandAll");
            this.btnExpandAll.Name = "btnExpandAll";
            this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
            // 
            // btnCollapse
            // 
            resources.ApplyResources(this.btnCollapse, "btnCollapse");
            this.btnCollapse.Name = "btnCollapse";
            this.btnCollapse.Click += new System.EventHandler(this.btnCollapse_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // frmCBSClassCharLinkList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdClassChar);
            this.Controls.Add(this.TSUsers);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCBSClassCharLinkList";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmClassCharLinkList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIS_LEVEL_IN_CBS_TREE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIS_GROUPING_FIELD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSEQUENCE_NO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIS_MANDATORY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdClassChar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            this.TSUsers.ResumeLayout(false);
            this.TSUsers.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip TSUsers;
        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnExpandAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnCollapse;
        private DevExpress.XtraGrid.GridControl grdClassChar;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gc_CLASS_CHAR_LINK_ID;
        private DevExpress.XtraGrid.Columns.GridColumn gc_ITEM_CLASS_ID;
        private DevExpress.XtraGrid.Columns.GridColumn gc_CLASS_NAME;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riIS_LEVEL_IN_CBS_TREE;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riIS_GROUPING_FIELD;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riSEQUENCE_NO;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riIS_MANDATORY;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn gc1_ICHAR_ID;
        private DevExpress.XtraGrid.Columns.GridColumn gc1_ICHAR_NAME;
        private DevExpress.XtraGrid.Columns.GridColumn gc_IS_LEVEL_IN_CBS_TREE;
        private DevExpress.XtraGrid.Columns.GridColumn gc_IS_GROUPING_FIELD;
        private DevExpress.XtraGrid.Columns.GridColumn gc_SEQUENCE_NO;
        private DevExpress.XtraGrid.Columns.GridColumn gc_IS_MANDATORY;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private System.Windows.Forms.ToolStripButton tSBClear;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private System.Windows.Forms.ToolStripButton tSBChar;
        private System.Windows.Forms.ToolStripButton tsBCert;
        private System.Windows.Forms.ToolStripButton tSBRemove;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox txtSearch;
        private System.Windows.Forms.ToolStripButton tSBSearch;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private System.Windows.Forms.ToolStripButton tsbHelp;
    }
}
