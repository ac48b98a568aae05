namespace CertificationBreakdownStructure
{
    partial class frmSelectCharacteristics
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch (System.Exception)
            {
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectCharacteristics));
            this.xtlDiscipline = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.lbl_Lookfor = new System.Windows.Forms.ToolStripLabel();
            this.tsmcbLookFor = new System.Windows.Forms.ToolStripComboBox();
            this.tsmbtnSearch = new System.Windows.Forms.ToolStripButton();
            this.tsmbtnSelect = new System.Windows.Forms.ToolStripButton();
            this.tsmbtnClear = new System.Windows.Forms.ToolStripButton();
            this.tsmbtnClose = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.xtlDiscipline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtlDiscipline
            // 
            this.xtlDiscipline.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn3});
            resources.ApplyResources(this.xtlDiscipline, "xtlDiscipline");
            this.xtlDiscipline.Name = "xtlDiscipline";
            this.xtlDiscipline.OptionsMenu.EnableColumnMenu = false;
            this.xtlDiscipline.OptionsMenu.EnableFooterMenu = false;
            this.xtlDiscipline.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlDiscipline.OptionsView.ShowFocusedFrame = false;
            this.xtlDiscipline.OptionsView.ShowRoot = false;
            this.xtlDiscipline.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.xtlDiscipline.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlDiscipline_FocusedNodeChanged);
            this.xtlDiscipline.SelectionChanged += new System.EventHandler(this.xtlDiscipline_SelectionChanged);
            this.xtlDiscipline.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.xtlDiscipline_MouseDoubleClick);
            this.xtlDiscipline.MouseDown += new System.Windows.Forms.MouseEventHandler(this.xtlDiscipline_MouseDown);
            this.xtlDiscipline.MouseUp += new System.Windows.Forms.MouseEventHandler(this.xtlDiscipline_MouseUp);
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.ColumnEdit = this.repositoryItemCheckEdit1;
            this.treeListColumn1.FieldName = "CHK";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowMove = false;
            this.treeListColumn1.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.ValueChecked = 1;
            this.repositoryItemCheckEdit1.ValueUnchecked = 0;
            // 
            // treeListColumn2
            // 
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.FieldName = "ICHAR_ID";
            this.treeListColumn2.Name = "treeListColumn2";
            // 
            // treeListColumn3
            // 
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.FieldName = "ICHAR_NAME";
            this.treeListColumn3.Name = "treeListColumn3";
            this.treeListColumn3.OptionsColumn.AllowEdit = false;
            this.treeListColumn3.OptionsColumn.AllowMove = false;
            this.treeListColumn3.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn3.OptionsColumn.ReadOnly = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbl_Lookfor,
            this.tsmcbLookFor,
            this.tsmbtnSearch,
            this.tsmbtnSelect,
            this.tsmbtnClear,
            this.tsmbtnClose});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // lbl_Lookfor
            // 
            this.lbl_Lookfor.Name = "lbl_Lookfor";
            resources.ApplyResources(this.lbl_Lookfor, "lbl_Lookfor");
            // 
            // tsmcbLookFor
            // 
            this.tsmcbLookFor.Name = "tsmcbLookFor";
            resources.ApplyResources(this.tsmcbLookFor, "tsmcbLookFor");
            this.tsmcbLookFor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tsmcbLookFor_KeyDown);
            this.tsmcbLookFor.TextChanged += new System.EventHandler(this.tsmcbLookFor_TextChanged);
            // 
            // tsmbtnSearch
            // 
            resources.ApplyResources(this.tsmbtnSearch, "tsmbtnSearch");
            this.tsmbtnSearch.Name = "tsmbtnSearch";
            this.tsmbtnSearch.Click += new System.EventHandler(this.tsmbtnSearch_Click);
            // 
            // tsmbtnSelect
            // 
            resources.ApplyResources(this.tsmbtnSelect, "tsmbtnSelect");
            this.tsmbtnSelect.Name = "tsmbtnSelect";
            this.tsmbtnSelect.Click += new System.EventHandler(this.tsmbtnSelect_Click);
            // 
            // tsmbtnClear
            // 
            resources.ApplyResources(this.tsmbtnClear, "tsmbtnClear");
            this.tsmbtnClear.Name = "tsmbtnClear";
            this.tsmbtnClear.Click += new System.EventHandler(this.tsmbtnClear_Click);
            // 
            // tsmbtnClose
            // 
            resources.ApplyResources(this.tsmbtnClose, "tsmbtnClose");
            this.tsmbtnClose.Name = "tsmbtnClose";
            this.tsmbtnClose.Click += new System.EventHandler(this.tsmbtnClose_Click);
            // 
            // frmSelectCharacteristics
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.xtlDiscipline);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectCharacteristics";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSelectDiscipline_FormClosing);
            this.Load += new System.EventHandler(this.frmSelectDiscipline_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSelectDiscipline_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.xtlDiscipline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList xtlDiscipline;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel lbl_Lookfor;
        private System.Windows.Forms.ToolStripButton tsmbtnSearch;
        private System.Windows.Forms.ToolStripButton tsmbtnSelect;
        private System.Windows.Forms.ToolStripButton tsmbtnClose;
        private System.Windows.Forms.ToolStripComboBox tsmcbLookFor;
        private System.Windows.Forms.ToolStripButton tsmbtnClear;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
    }
}
