namespace CertificationBreakdownStructure
{
    partial class frmCBSClassCharLinkEdit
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCBSClassCharLinkEdit));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.xtlChar = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riIS_LEVEL_IN_CBS_TREE = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riIS_GROUPING_FIELD = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riSEQUENCE_NO = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.treeListColumn8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riIS_MANDATORY = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colIS_LEVEL_IN_CBS_TREE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riWBS_TASK_CHAR_FIELD = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSearchClass = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtClassName = new System.Windows.Forms.TextBox();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnCharSelect = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlChar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIS_LEVEL_IN_CBS_TREE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIS_GROUPING_FIELD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSEQUENCE_NO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIS_MANDATORY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riWBS_TASK_CHAR_FIELD)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.xtlChar);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // xtlChar
            // 
            this.xtlChar.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn2,
            this.treeListColumn5,
            this.treeListColumn6,
            this.treeListColumn1,
            this.treeListColumn3,
            this.treeListColumn4,
            this.treeListColumn8,
            this.colIS_LEVEL_IN_CBS_TREE});
            resources.ApplyResources(this.xtlChar, "xtlChar");
            this.xtlChar.Name = "xtlChar";
            this.xtlChar.OptionsBehavior.PopulateServiceColumns = true;
            this.xtlChar.OptionsMenu.EnableColumnMenu = false;
            this.xtlChar.OptionsMenu.EnableFooterMenu = false;
            this.xtlChar.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlChar.OptionsSelection.MultiSelect = true;
            this.xtlChar.OptionsView.AutoWidth = false;
            this.xtlChar.OptionsView.ShowFocusedFrame = false;
            this.xtlChar.OptionsView.ShowRoot = false;
            this.xtlChar.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riSelect,
            this.riIS_LEVEL_IN_CBS_TREE,
            this.riIS_GROUPING_FIELD,
            this.riSEQUENCE_NO,
            this.riWBS_TASK_CHAR_FIELD,
            this.riIS_MANDATORY});
            // 
            // treeListColumn2
            // 
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.ColumnEdit = this.riSelect;
            this.treeListColumn2.FieldName = "Select";
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.OptionsColumn.AllowSize = false;
            // 
            // riSelect
            // 
            resources.ApplyResources(this.riSelect, "riSelect");
            this.riSelect.Name = "riSelect";
            this.riSelect.ValueChecked = 1;
            this.riSelect.ValueUnchecked = 0;
            this.riSelect.CheckedChanged += new System.EventHandler(this.repositoryItemCheckEdit1_CheckedChanged);
            // 
            // treeListColumn5
            // 
            resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
            this.treeListColumn5.FieldName = "ICHAR_ID";
            this.treeListColumn5.Name = "treeListColumn5";
            // 
            // treeListColumn6
            // 
            resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
            this.treeListColumn6.FieldName = "ICHAR_NAME";
            this.treeListColumn6.Name = "treeListColumn6";
            this.treeListColumn6.OptionsColumn.AllowEdit = false;
            this.treeListColumn6.OptionsColumn.AllowMove = false;
            this.treeListColumn6.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn6.OptionsColumn.ReadOnly = true;
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.ColumnEdit = this.riIS_LEVEL_IN_CBS_TREE;
            this.treeListColumn1.FieldName = "IS_LEVEL_IN_CBS_TREE";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowMove = false;
            this.treeListColumn1.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // riIS_LEVEL_IN_CBS_TREE
            // 
            resources.ApplyResources(this.riIS_LEVEL_IN_CBS_TREE, "riIS_LEVEL_IN_CBS_TREE");
            this.riIS_LEVEL_IN_CBS_TREE.Name = "riIS_LEVEL_IN_CBS_TREE";
            this.riIS_LEVEL_IN_CBS_TREE.ValueChecked = 1;
            this.riIS_LEVEL_IN_CBS_TREE.ValueUnchecked = 0;
            this.riIS_LEVEL_IN_CBS_TREE.CheckStateChanged += new System.EventHandler(this.riIS_LEVEL_IN_CBS_TREE_CheckStateChanged);
            // 
            // treeListColumn3
            // 
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.ColumnEdit = this.riIS_GROUPING_FIELD;
            this.treeListColumn3.FieldName = "IS_GROUPING_FIELD";
            this.treeListColumn3.Name = "treeListColumn3";
            this.treeListColumn3.OptionsColumn.AllowMove = false;
            this.treeListColumn3.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // riIS_GROUPING_FIELD
            // 
            resources.ApplyResources(this.riIS_GROUPING_FIELD, "riIS_GROUPING_FIELD");
            this.riIS_GROUPING_FIELD.Name = "riIS_GROUPING_FIELD";
            this.riIS_GROUPING_FIELD.ValueChecked = 1;
            this.riIS_GROUPING_FIELD.ValueUnchecked = 0;
            this.riIS_GROUPING_FIELD.CheckStateChanged += new System.EventHandler(this.riIS_GROUPING_FIELD_CheckStateChanged);
            // 
            // treeListColumn4
            // 
            resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
            this.treeListColumn4.ColumnEdit = this.riSEQUENCE_NO;
            this.treeListColumn4.FieldName = "SEQUENCE_NO";
            this.treeListColumn4.Name = "treeListColumn4";
            // 
            // riSEQUENCE_NO
            // 
            resources.ApplyResources(this.riSEQUENCE_NO, "riSEQUENCE_NO");
            this.riSEQUENCE_NO.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riSEQUENCE_NO.MaxValue = new decimal(new int[] {
            999,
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
            // treeListColumn8
            // 
            resources.ApplyResources(this.treeListColumn8, "treeListColumn8");
            this.treeListColumn8.ColumnEdit = this.riIS_MANDATORY;
            this.treeListColumn8.FieldName = "IS_MANDATORY";
            this.treeListColumn8.Name = "treeListColumn8";
            // 
            // riIS_MANDATORY
            // 
            resources.ApplyResources(this.riIS_MANDATORY, "riIS_MANDATORY");
            this.riIS_MANDATORY.Name = "riIS_MANDATORY";
            // 
            // colIS_LEVEL_IN_CBS_TREE
            // 
            resources.ApplyResources(this.colIS_LEVEL_IN_CBS_TREE, "colIS_LEVEL_IN_CBS_TREE");
            this.colIS_LEVEL_IN_CBS_TREE.FieldName = "IS_LEVEL_IN_CBS_TREE";
            this.colIS_LEVEL_IN_CBS_TREE.Name = "colIS_LEVEL_IN_CBS_TREE";
            // 
            // riWBS_TASK_CHAR_FIELD
            // 
            resources.ApplyResources(this.riWBS_TASK_CHAR_FIELD, "riWBS_TASK_CHAR_FIELD");
            this.riWBS_TASK_CHAR_FIELD.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riWBS_TASK_CHAR_FIELD.Name = "riWBS_TASK_CHAR_FIELD";
            this.riWBS_TASK_CHAR_FIELD.Click += new System.EventHandler(this.repositoryItemButtonEdit1_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSearchClass);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtClassName);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnSearchClass
            // 
            resources.ApplyResources(this.btnSearchClass, "btnSearchClass");
            this.btnSearchClass.Name = "btnSearchClass";
            this.btnSearchClass.Click += new System.EventHandler(this.btnSearchClass_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtClassName
            // 
            resources.ApplyResources(this.txtClassName, "txtClassName");
            this.txtClassName.Name = "txtClassName";
            this.txtClassName.ReadOnly = true;
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnCharSelect
            // 
            resources.ApplyResources(this.btnCharSelect, "btnCharSelect");
            this.btnCharSelect.Name = "btnCharSelect";
            this.btnCharSelect.Click += new System.EventHandler(this.btnCharSelect_Click);
            // 
            // frmCBSClassCharLinkEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCharSelect);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCBSClassCharLinkEdit";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmClassCharLinkEdit_Load);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlChar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIS_LEVEL_IN_CBS_TREE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIS_GROUPING_FIELD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSEQUENCE_NO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIS_MANDATORY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riWBS_TASK_CHAR_FIELD)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox groupBox2;
        private DevExpress.XtraTreeList.TreeList xtlChar;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSearchClass;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtClassName;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riSelect;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riIS_LEVEL_IN_CBS_TREE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riIS_GROUPING_FIELD;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riSEQUENCE_NO;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riWBS_TASK_CHAR_FIELD;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn8;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riIS_MANDATORY;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colIS_LEVEL_IN_CBS_TREE;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnCharSelect;
    }
}
