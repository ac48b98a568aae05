namespace CertificationBreakdownStructure
{
    partial class frmCertificationMaster
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCertificationMaster));
            this.panel1 = new System.Windows.Forms.Panel();
            this.xtlcertificate = new DevExpress.XtraTreeList.TreeList();
            this.tlcCertificateId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTemplate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTemplateid = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.s = new System.Windows.Forms.ToolStripLabel();
            this.tsbCmbLookFor = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tsbSearchIn = new System.Windows.Forms.ToolStripComboBox();
            this.btnSearch = new System.Windows.Forms.ToolStripButton();
            this.tsbClear = new System.Windows.Forms.ToolStripButton();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlcertificate)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.xtlcertificate);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // xtlcertificate
            // 
            this.xtlcertificate.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcCertificateId,
            this.tlcCode,
            this.tlcDesc,
            this.treeListColumn1,
            this.tlcTemplate,
            this.tlcTemplateid});
            resources.ApplyResources(this.xtlcertificate, "xtlcertificate");
            this.xtlcertificate.Name = "xtlcertificate";
            this.xtlcertificate.OptionsView.ShowRoot = false;
            // 
            // tlcCertificateId
            // 
            resources.ApplyResources(this.tlcCertificateId, "tlcCertificateId");
            this.tlcCertificateId.FieldName = "CERT_ID";
            this.tlcCertificateId.Name = "tlcCertificateId";
            this.tlcCertificateId.OptionsColumn.AllowEdit = false;
            this.tlcCertificateId.OptionsColumn.AllowMove = false;
            this.tlcCertificateId.OptionsColumn.AllowSort = false;
            this.tlcCertificateId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCode
            // 
            resources.ApplyResources(this.tlcCode, "tlcCode");
            this.tlcCode.FieldName = "CERT_CODE";
            this.tlcCode.Name = "tlcCode";
            this.tlcCode.OptionsColumn.AllowEdit = false;
            this.tlcCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCode.OptionsColumn.AllowSort = false;
            this.tlcCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDesc
            // 
            resources.ApplyResources(this.tlcDesc, "tlcDesc");
            this.tlcDesc.FieldName = "CERT_NAME";
            this.tlcDesc.Name = "tlcDesc";
            this.tlcDesc.OptionsColumn.AllowEdit = false;
            this.tlcDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDesc.OptionsColumn.AllowSort = false;
            this.tlcDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "TYPE";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn1.OptionsColumn.AllowSort = false;
            this.treeListColumn1.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcTemplate
            // 
            resources.ApplyResources(this.tlcTemplate, "tlcTemplate");
            this.tlcTemplate.FieldName = "ORIGINAL_F_NAME";
            this.tlcTemplate.Name = "tlcTemplate";
            this.tlcTemplate.OptionsColumn.AllowEdit = false;
            this.tlcTemplate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTemplate.OptionsColumn.AllowSort = false;
            this.tlcTemplate.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcTemplateid
            // 
            resources.ApplyResources(this.tlcTemplateid, "tlcTemplateid");
            this.tlcTemplateid.FieldName = "TEMPLATE_FILE_ID";
            this.tlcTemplateid.Name = "tlcTemplateid";
            this.tlcTemplateid.OptionsColumn.AllowEdit = false;
            this.tlcTemplateid.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTemplateid.OptionsColumn.AllowSort = false;
            this.tlcTemplateid.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.s,
            this.tsbCmbLookFor,
            this.toolStripLabel1,
            this.tsbSearchIn,
            this.btnSearch,
            this.tsbClear,
            this.btnAdd,
            this.toolStripSeparator4,
            this.btnEdit,
            this.toolStripSeparator3,
            this.btnRemove,
            this.toolStripSeparator5,
            this.tsbHelp});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // s
            // 
            this.s.Name = "s";
            resources.ApplyResources(this.s, "s");
            // 
            // tsbCmbLookFor
            // 
            this.tsbCmbLookFor.Name = "tsbCmbLookFor";
            resources.ApplyResources(this.tsbCmbLookFor, "tsbCmbLookFor");
            this.tsbCmbLookFor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tsbCmbLookFor_KeyUp);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // tsbSearchIn
            // 
            this.tsbSearchIn.Name = "tsbSearchIn";
            resources.ApplyResources(this.tsbSearchIn, "tsbSearchIn");
            this.tsbSearchIn.SelectedIndexChanged += new System.EventHandler(this.tsbSearchIn_SelectedIndexChanged);
            this.tsbSearchIn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tsbSearchIn_KeyDown);
            this.tsbSearchIn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tsbSearchIn_KeyPress);
            this.tsbSearchIn.Click += new System.EventHandler(this.tsbSearchIn_Click);
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // tsbClear
            // 
            resources.ApplyResources(this.tsbClear, "tsbClear");
            this.tsbClear.Name = "tsbClear";
            this.tsbClear.Click += new System.EventHandler(this.tsbClear_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.toolStrip1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // frmCertificationMaster
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "frmCertificationMaster";
            this.Load += new System.EventHandler(this.frmCertificationMaster_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlcertificate)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel s;
        private System.Windows.Forms.ToolStripComboBox tsbCmbLookFor;
        private System.Windows.Forms.ToolStripButton btnSearch;
        private System.Windows.Forms.ToolStripButton tsbClear;
        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnRemove;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private DevExpress.XtraTreeList.TreeList xtlcertificate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCertificateId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDesc;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTemplate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTemplateid;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox tsbSearchIn;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStripButton tsbHelp;
    }
}
