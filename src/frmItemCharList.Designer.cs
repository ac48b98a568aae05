namespace CertificationBreakdownStructure {
    partial class frmItemCharList {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmItemCharList));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tsbCmbLookFor = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.tsbSearchin = new System.Windows.Forms.ToolStripComboBox();
            this.tsCmbSearch = new System.Windows.Forms.ToolStripButton();
            this.tbtnClear = new System.Windows.Forms.ToolStripButton();
            this.tbtnNew = new System.Windows.Forms.ToolStripButton();
            this.tbtnEdit = new System.Windows.Forms.ToolStripButton();
            this.tbtnRemove = new System.Windows.Forms.ToolStripButton();
            this.tbtnClose = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.xtChar = new DevExpress.XtraTreeList.TreeList();
            this.tclICHAR_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tclICHAR_NAME = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tclDATA_TYPE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tclICHAR_DATA_TYPE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tclICHAR_SIZE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tclICHAR_DECIMAL_SIZE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtChar)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.xtChar);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tsbCmbLookFor,
            this.toolStripLabel2,
            this.tsbSearchin,
            this.tsCmbSearch,
            this.tbtnClear,
            this.tbtnNew,
            this.tbtnEdit,
            this.tbtnRemove,
            this.tbtnClose,
            this.tsbHelp});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // tsbCmbLookFor
            // 
            this.tsbCmbLookFor.Name = "tsbCmbLookFor";
            resources.ApplyResources(this.tsbCmbLookFor, "tsbCmbLookFor");
            this.tsbCmbLookFor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tsbCmbLookFor_KeyUp);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            // 
            // tsbSearchin
            // 
            this.tsbSearchin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsbSearchin.Name = "tsbSearchin";
            resources.ApplyResources(this.tsbSearchin, "tsbSearchin");
            this.tsbSearchin.SelectedIndexChanged += new System.EventHandler(this.tsbSearchin_SelectedIndexChanged);
            // 
            // tsCmbSearch
            // 
            resources.ApplyResources(this.tsCmbSearch, "tsCmbSearch");
            this.tsCmbSearch.Name = "tsCmbSearch";
            this.tsCmbSearch.Click += new System.EventHandler(this.tsCmbSearch_Click);
            // 
            // tbtnClear
            // 
            resources.ApplyResources(this.tbtnClear, "tbtnClear");
            this.tbtnClear.Name = "tbtnClear";
            this.tbtnClear.Click += new System.EventHandler(this.tbtnClear_Click);
            // 
            // tbtnNew
            // 
            resources.ApplyResources(this.tbtnNew, "tbtnNew");
            this.tbtnNew.Name = "tbtnNew";
            this.tbtnNew.Click += new System.EventHandler(this.tbtnNew_Click);
            // 
            // tbtnEdit
            // 
            resources.ApplyResources(this.tbtnEdit, "tbtnEdit");
            this.tbtnEdit.Name = "tbtnEdit";
            this.tbtnEdit.Click += new System.EventHandler(this.tbtnEdit_Click);
            // 
            // tbtnRemove
            // 
            resources.ApplyResources(this.tbtnRemove, "tbtnRemove");
            this.tbtnRemove.Name = "tbtnRemove";
            this.tbtnRemove.Click += new System.EventHandler(this.tbtnRemove_Click);
            // 
            // tbtnClose
            // 
            resources.ApplyResources(this.tbtnClose, "tbtnClose");
            this.tbtnClose.Name = "tbtnClose";
            this.tbtnClose.Click += new System.EventHandler(this.tbtnClose_Click);
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // xtChar
            // 
            this.xtChar.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tclICHAR_ID,
            this.tclICHAR_NAME,
            this.tclDATA_TYPE,
            this.tclICHAR_DATA_TYPE,
            this.tclICHAR_SIZE,
            this.tclICHAR_DECIMAL_SIZE});
            resources.ApplyResources(this.xtChar, "xtChar");
            this.xtChar.Name = "xtChar";
            this.xtChar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xtChar_KeyDown);
            // 
            // tclICHAR_ID
            // 
            resources.ApplyResources(this.tclICHAR_ID, "tclICHAR_ID");
            this.tclICHAR_ID.FieldName = "ICHAR_ID";
            this.tclICHAR_ID.Name = "tclICHAR_ID";
            this.tclICHAR_ID.OptionsColumn.AllowMove = false;
            this.tclICHAR_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tclICHAR_NAME
            // 
            resources.ApplyResources(this.tclICHAR_NAME, "tclICHAR_NAME");
            this.tclICHAR_NAME.FieldName = "ICHAR_NAME";
            this.tclICHAR_NAME.Name = "tclICHAR_NAME";
            this.tclICHAR_NAME.OptionsColumn.AllowEdit = false;
            // 
            // tclDATA_TYPE
            // 
            resources.ApplyResources(this.tclDATA_TYPE, "tclDATA_TYPE");
            this.tclDATA_TYPE.FieldName = "DATA_TYPE";
            this.tclDATA_TYPE.Name = "tclDATA_TYPE";
            this.tclDATA_TYPE.OptionsColumn.AllowEdit = false;
            // 
            // tclICHAR_DATA_TYPE
            // 
            resources.ApplyResources(this.tclICHAR_DATA_TYPE, "tclICHAR_DATA_TYPE");
            this.tclICHAR_DATA_TYPE.FieldName = "ICHAR_DATA_TYPE";
            this.tclICHAR_DATA_TYPE.Name = "tclICHAR_DATA_TYPE";
            this.tclICHAR_DATA_TYPE.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tclICHAR_DATA_TYPE.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tclICHAR_SIZE
            // 
            resources.ApplyResources(this.tclICHAR_SIZE, "tclICHAR_SIZE");
            this.tclICHAR_SIZE.FieldName = "ICHAR_SIZE";
            this.tclICHAR_SIZE.Name = "tclICHAR_SIZE";
            this.tclICHAR_SIZE.OptionsColumn.AllowEdit = false;
            // 
            // tclICHAR_DECIMAL_SIZE
            // 
            resources.ApplyResources(this.tclICHAR_DECIMAL_SIZE, "tclICHAR_DECIMAL_SIZE");
            this.tclICHAR_DECIMAL_SIZE.FieldName = "ICHAR_DECIMAL_SIZE";
            this.tclICHAR_DECIMAL_SIZE.Name = "tclICHAR_DECIMAL_SIZE";
            this.tclICHAR_DECIMAL_SIZE.OptionsColumn.AllowEdit = false;
            // 
            // frmItemCharList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmItemCharList";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmItemCharList_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtChar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraTreeList.TreeList xtChar;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox tsbCmbLookFor;
        private System.Windows.Forms.ToolStripButton tsCmbSearch;
        private System.Windows.Forms.ToolStripButton tbtnClear;
        private System.Windows.Forms.ToolStripButton tbtnNew;
        private System.Windows.Forms.ToolStripButton tbtnEdit;
        private System.Windows.Forms.ToolStripButton tbtnRemove;
        private System.Windows.Forms.ToolStripButton tbtnClose;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tclICHAR_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tclICHAR_NAME;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tclDATA_TYPE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tclICHAR_DATA_TYPE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tclICHAR_SIZE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tclICHAR_DECIMAL_SIZE;
        private System.Windows.Forms.ToolStripComboBox tsbSearchin;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton tsbHelp;
    }
}
