namespace CertificationBreakdownStructure
{
    partial class frmCBSSettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCBSSettings));
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tlCBSSettings = new DevExpress.XtraTreeList.TreeList();
            this.tlcClassId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcClassname = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCbsgeno = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCbsString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ribeBrowseGeno = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.tlcCbsNum = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNumTemplate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ribeNumTmpl = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.tlcRowStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRowGen = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cmnuLevelMenu = new System.Windows.Forms.ContextMenuStrip();
            this.tsmDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.ricNumTmpl = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnGenkey = new System.Windows.Forms.Button();
            this.txtGenealogy = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlCBSSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribeBrowseGeno)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribeNumTmpl)).BeginInit();
            this.cmnuLevelMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ricNumTmpl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnGenkey);
            this.panel1.Controls.Add(this.txtGenealogy);
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tlCBSSettings);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tlCBSSettings
            // 
            this.tlCBSSettings.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcClassId,
            this.tlcClassname,
            this.tlcCbsgeno,
            this.tlcCbsString,
            this.tlcCbsNum,
            this.tlcNumTemplate,
            this.tlcRowStatus,
            this.tlcRowGen});
            this.tlCBSSettings.ContextMenuStrip = this.cmnuLevelMenu;
            resources.ApplyResources(this.tlCBSSettings, "tlCBSSettings");
            this.tlCBSSettings.Name = "tlCBSSettings";
            this.tlCBSSettings.OptionsMenu.EnableColumnMenu = false;
            this.tlCBSSettings.OptionsMenu.EnableFooterMenu = false;
            this.tlCBSSettings.OptionsView.ShowRoot = false;
            this.tlCBSSettings.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ribeBrowseGeno,
            this.ricNumTmpl,
            this.ribeNumTmpl});
            this.tlCBSSettings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tlCBSSettings_KeyDown);
            this.tlCBSSettings.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tlCBSSettings_KeyPress);
            // 
            // tlcClassId
            // 
            resources.ApplyResources(this.tlcClassId, "tlcClassId");
            this.tlcClassId.FieldName = "ITEM_CLASS_ID";
            this.tlcClassId.Name = "tlcClassId";
            // 
            // tlcClassname
            // 
            resources.ApplyResources(this.tlcClassname, "tlcClassname");
            this.tlcClassname.FieldName = "CLASS_NAME";
            this.tlcClassname.Name = "tlcClassname";
            this.tlcClassname.OptionsColumn.ReadOnly = true;
            // 
            // tlcCbsgeno
            // 
            resources.ApplyResources(this.tlcCbsgeno, "tlcCbsgeno");
            this.tlcCbsgeno.FieldName = "CBSGENO";
            this.tlcCbsgeno.Name = "tlcCbsgeno";
            // 
            // tlcCbsString
            // 
            this.tlcCbsString.ColumnEdit = this.ribeBrowseGeno;
            resources.ApplyResources(this.tlcCbsString, "tlcCbsString");
            this.tlcCbsString.FieldName = "CBSSTRING";
            this.tlcCbsString.Name = "tlcCbsString";
            this.tlcCbsString.OptionsColumn.ReadOnly = true;
            // 
            // ribeBrowseGeno
            // 
            this.ribeBrowseGeno.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            resources.ApplyResources(this.ribeBrowseGeno, "ribeBrowseGeno");
            this.ribeBrowseGeno.Name = "ribeBrowseGeno";
            this.ribeBrowseGeno.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribeBrowseGeno_ButtonClick);
            // 
            // tlcCbsNum
            // 
            resources.ApplyResources(this.tlcCbsNum, "tlcCbsNum");
            this.tlcCbsNum.FieldName = "CBSNUM";
            this.tlcCbsNum.Name = "tlcCbsNum";
            // 
            // tlcNumTemplate
            // 
            this.tlcNumTemplate.ColumnEdit = this.ribeNumTmpl;
            resources.ApplyResources(this.tlcNumTemplate, "tlcNumTemplate");
            this.tlcNumTemplate.FieldName = "CBSNUMNAME";
            this.tlcNumTemplate.Name = "tlcNumTemplate";
            this.tlcNumTemplate.OptionsColumn.ReadOnly = true;
            // 
            // ribeNumTmpl
            // 
            this.ribeNumTmpl.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            resources.ApplyResources(this.ribeNumTmpl, "ribeNumTmpl");
            this.ribeNumTmpl.Name = "ribeNumTmpl";
            this.ribeNumTmpl.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribeNumTmpl_ButtonClick);
            // 
            // tlcRowStatus
            // 
            resources.ApplyResources(this.tlcRowStatus, "tlcRowStatus");
            this.tlcRowStatus.FieldName = "ROW_STATUS_NUM";
            this.tlcRowStatus.Name = "tlcRowStatus";
            // 
            // tlcRowGen
            // 
            resources.ApplyResources(this.tlcRowGen, "tlcRowGen");
            this.tlcRowGen.FieldName = "ROW_STATUS_GEN";
            this.tlcRowGen.Name = "tlcRowGen";
            // 
            // cmnuLevelMenu
            // 
            this.cmnuLevelMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmDelete});
            this.cmnuLevelMenu.Name = "cmnuTasks";
            resources.ApplyResources(this.cmnuLevelMenu, "cmnuLevelMenu");
            // 
            // tsmDelete
            // 
            resources.ApplyResources(this.tsmDelete, "tsmDelete");
            this.tsmDelete.Name = "tsmDelete";
            this.tsmDelete.Click += new System.EventHandler(this.tsmDelete_Click);
            // 
            // ricNumTmpl
            // 
            this.ricNumTmpl.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricNumTmpl.Buttons"))))});
            resources.ApplyResources(this.ricNumTmpl, "ricNumTmpl");
            this.ricNumTmpl.Name = "ricNumTmpl";
            this.ricNumTmpl.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ricNumTmpl_ButtonClick);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnGenkey
            // 
            resources.ApplyResources(this.btnGenkey, "btnGenkey");
            this.btnGenkey.Name = "btnGenkey";
            this.btnGenkey.UseVisualStyleBackColor = true;
            this.btnGenkey.Click += new System.EventHandler(this.btnGenkey_Click);
            // 
            // txtGenealogy
            // 
            resources.ApplyResources(this.txtGenealogy, "txtGenealogy");
            this.txtGenealogy.Name = "txtGenealogy";
            this.txtGenealogy.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // treeList1
            // 
            resources.ApplyResources(this.treeList1, "treeList1");
            this.treeList1.Name = "treeList1";
            // 
            // frmCBSSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCBSSettings";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmCBSSettings_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlCBSSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribeBrowseGeno)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribeNumTmpl)).EndInit();
            this.cmnuLevelMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ricNumTmpl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private System.Windows.Forms.Button btnGenkey;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribeBrowseGeno;
        private System.Windows.Forms.TextBox txtGenealogy;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private DevExpress.XtraTreeList.TreeList tlCBSSettings;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcClassId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcClassname;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCbsgeno;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCbsString;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCbsNum;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNumTemplate;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricNumTmpl;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRowStatus;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRowGen;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribeNumTmpl;
        private System.Windows.Forms.ContextMenuStrip cmnuLevelMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmDelete;
    }
}
