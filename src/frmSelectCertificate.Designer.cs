namespace CertificationBreakdownStructure
{
    partial class frmSelectCertificate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectCertificate));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.lbl_Lookfor = new System.Windows.Forms.ToolStripLabel();
            this.tsbCmblookFor = new System.Windows.Forms.ToolStripComboBox();
            this.lbl_SearchIn = new System.Windows.Forms.ToolStripLabel();
            this.tsSearchCryteria = new System.Windows.Forms.ToolStripComboBox();
            this.tsmbtnSearch = new System.Windows.Forms.ToolStripButton();
            this.tsmbtnSelect = new System.Windows.Forms.ToolStripButton();
            this.tsmbtnClear = new System.Windows.Forms.ToolStripButton();
            this.tsmbtnClose = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.xtlCertificate = new DevExpress.XtraTreeList.TreeList();
            this.tlcCertId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcChkCert = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiChkSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tlcCertCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCertDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRowStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlCertificate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkSelect)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbl_Lookfor,
            this.tsbCmblookFor,
            this.lbl_SearchIn,
            this.tsSearchCryteria,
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
            // tsbCmblookFor
            // 
            this.tsbCmblookFor.Name = "tsbCmblookFor";
            resources.ApplyResources(this.tsbCmblookFor, "tsbCmblookFor");
            this.tsbCmblookFor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tsbCmblookFor_KeyUp_1);
            this.tsbCmblookFor.TextChanged += new System.EventHandler(this.tsbCmblookFor_TextChanged);
            // 
            // lbl_SearchIn
            // 
            this.lbl_SearchIn.Name = "lbl_SearchIn";
            resources.ApplyResources(this.lbl_SearchIn, "lbl_SearchIn");
            // 
            // tsSearchCryteria
            // 
            this.tsSearchCryteria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsSearchCryteria.Name = "tsSearchCryteria";
            resources.ApplyResources(this.tsSearchCryteria, "tsSearchCryteria");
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
            // panel1
            // 
            this.panel1.Controls.Add(this.chkSelectAll);
            this.panel1.Controls.Add(this.xtlCertificate);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // chkSelectAll
            // 
            resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckStateChanged += new System.EventHandler(this.chkSelectAll_CheckStateChanged);
            // 
            // xtlCertificate
            // 
            this.xtlCertificate.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcCertId,
            this.tlcChkCert,
            this.tlcCertCode,
            this.tlcCertDesc,
            this.tlcRowStatus,
            this.tlcType});
            resources.ApplyResources(this.xtlCertificate, "xtlCertificate");
            this.xtlCertificate.Name = "xtlCertificate";
            this.xtlCertificate.OptionsView.ShowRoot = false;
            this.xtlCertificate.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiChkSelect});
            // 
            // tlcCertId
            // 
            resources.ApplyResources(this.tlcCertId, "tlcCertId");
            this.tlcCertId.FieldName = "CERT_ID";
            this.tlcCertId.Name = "tlcCertId";
            // 
            // tlcChkCert
            // 
            this.tlcChkCert.ColumnEdit = this.rpiChkSelect;
            this.tlcChkCert.FieldName = "ICHK";
            this.tlcChkCert.Name = "tlcChkCert";
            this.tlcChkCert.OptionsColumn.AllowMove = false;
            this.tlcChkCert.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcChkCert.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcChkCert, "tlcChkCert");
            // 
            // rpiChkSelect
            // 
            resources.ApplyResources(this.rpiChkSelect, "rpiChkSelect");
            this.rpiChkSelect.Name = "rpiChkSelect";
            this.rpiChkSelect.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.rpiChkSelect.ValueChecked = 1;
            this.rpiChkSelect.ValueUnchecked = 0;
            this.rpiChkSelect.CheckStateChanged += new System.EventHandler(this.rpiChkSelect_CheckStateChanged);
            // 
            // tlcCertCode
            // 
            resources.ApplyResources(this.tlcCertCode, "tlcCertCode");
            this.tlcCertCode.FieldName = "CERT_CODE";
            this.tlcCertCode.Name = "tlcCertCode";
            this.tlcCertCode.OptionsColumn.AllowEdit = false;
            this.tlcCertCode.OptionsColumn.AllowMove = false;
            this.tlcCertCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCertCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCertDesc
            // 
            resources.ApplyResources(this.tlcCertDesc, "tlcCertDesc");
            this.tlcCertDesc.FieldName = "CERT_NAME";
            this.tlcCertDesc.Name = "tlcCertDesc";
            this.tlcCertDesc.OptionsColumn.AllowEdit = false;
            this.tlcCertDesc.OptionsColumn.AllowMove = false;
            this.tlcCertDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCertDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcRowStatus
            // 
            resources.ApplyResources(this.tlcRowStatus, "tlcRowStatus");
            this.tlcRowStatus.FieldName = "ROW_STATUS";
            this.tlcRowStatus.Name = "tlcRowStatus";
            // 
            // tlcType
            // 
            resources.ApplyResources(this.tlcType, "tlcType");
            this.tlcType.FieldName = "TEMPLATE_FILE_TYPE";
            this.tlcType.Name = "tlcType";
            // 
            // frmSelectCertificate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectCertificate";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSelectCertificate_FormClosing);
            this.Load += new System.EventHandler(this.frmSelectCertificate_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkSelect)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel lbl_Lookfor;
        private System.Windows.Forms.ToolStripComboBox tsbCmblookFor;
        private System.Windows.Forms.ToolStripButton tsmbtnSearch;
        private System.Windows.Forms.ToolStripButton tsmbtnSelect;
        private System.Windows.Forms.ToolStripButton tsmbtnClear;
        private System.Windows.Forms.ToolStripButton tsmbtnClose;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraTreeList.TreeList xtlCertificate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCertId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCertCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCertDesc;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcChkCert;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiChkSelect;
        private System.Windows.Forms.ToolStripLabel lbl_SearchIn;
        private System.Windows.Forms.ToolStripComboBox tsSearchCryteria;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRowStatus;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcType;
        private System.Windows.Forms.CheckBox chkSelectAll;
    }
}
