namespace CertificationBreakdownStructure
{
    partial class frmPrintCertificate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrintCertificate));
            this.pnlFolder = new System.Windows.Forms.Panel();
            this.lblFolder = new System.Windows.Forms.Label();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.xtlPrint = new DevExpress.XtraTreeList.TreeList();
            this.tlcSelect = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiChkSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tlcCertName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCertCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPrintStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcErrorDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlFolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlPrint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkSelect)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFolder
            // 
            this.pnlFolder.Controls.Add(this.lblFolder);
            this.pnlFolder.Controls.Add(this.txtFolder);
            this.pnlFolder.Controls.Add(this.btnBrowse);
            resources.ApplyResources(this.pnlFolder, "pnlFolder");
            this.pnlFolder.Name = "pnlFolder";
            // 
            // lblFolder
            // 
            resources.ApplyResources(this.lblFolder, "lblFolder");
            this.lblFolder.Name = "lblFolder";
            // 
            // txtFolder
            // 
            resources.ApplyResources(this.txtFolder, "txtFolder");
            this.txtFolder.Name = "txtFolder";
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // xtlPrint
            // 
            this.xtlPrint.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcSelect,
            this.tlcCertName,
            this.tlcCertCode,
            this.tlcPrintStatus,
            this.tlcErrorDesc});
            resources.ApplyResources(this.xtlPrint, "xtlPrint");
            this.xtlPrint.KeyFieldName = "ID";
            this.xtlPrint.ParentFieldName = "PARENT_ID";
            this.xtlPrint.Name = "xtlPrint";
            this.xtlPrint.OptionsView.ShowHorzLines = false;
            this.xtlPrint.OptionsView.ShowVertLines = false;
            this.xtlPrint.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiChkSelect});
            this.xtlPrint.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlPrint_CellValueChanged);
            // 
            // tlcSelect
            // 
            resources.ApplyResources(this.tlcSelect, "tlcSelect");
            this.tlcSelect.ColumnEdit = this.rpiChkSelect;
            this.tlcSelect.FieldName = "SELECTED";
            this.tlcSelect.Name = "tlcSelect";
            // 
            // rpiChkSelect
            // 
            resources.ApplyResources(this.rpiChkSelect, "rpiChkSelect");
            this.rpiChkSelect.Name = "rpiChkSelect";
            this.rpiChkSelect.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.rpiChkSelect.ValueChecked = 1;
            this.rpiChkSelect.ValueUnchecked = 0;
            // 
            // tlcCertName
            // 
            resources.ApplyResources(this.tlcCertName, "tlcCertName");
            this.tlcCertName.FieldName = "DISP_CERT_NAME";
            this.tlcCertName.Name = "tlcCertName";
            this.tlcCertName.OptionsColumn.AllowEdit = false;
            // 
            // tlcCertCode
            // 
            resources.ApplyResources(this.tlcCertCode, "tlcCertCode");
            this.tlcCertCode.FieldName = "CERT_CODE";
            this.tlcCertCode.Name = "tlcCertCode";
            this.tlcCertCode.OptionsColumn.AllowEdit = false;
            // 
            // tlcPrintStatus
            // 
            resources.ApplyResources(this.tlcPrintStatus, "tlcPrintStatus");
            this.tlcPrintStatus.FieldName = "PRINT_STATUS";
            this.tlcPrintStatus.Name = "tlcPrintStatus";
            this.tlcPrintStatus.OptionsColumn.AllowEdit = false;
            // 
            // tlcErrorDesc
            // 
            resources.ApplyResources(this.tlcErrorDesc, "tlcErrorDesc");
            this.tlcErrorDesc.FieldName = "ERROR_DESC";
            this.tlcErrorDesc.Name = "tlcErrorDesc";
            this.tlcErrorDesc.OptionsColumn.AllowEdit = false;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.lblStatus);
            this.pnlButtons.Controls.Add(this.btnPrint);
            this.pnlButtons.Controls.Add(this.btnClose);
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Name = "pnlButtons";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // btnPrint
            // 
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmPrintCertificate
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.xtlPrint);
            this.Controls.Add(this.pnlFolder);
            this.Controls.Add(this.pnlButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrintCertificate";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmPrintCertificate_Load);
            this.pnlFolder.ResumeLayout(false);
            this.pnlFolder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlPrint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChkSelect)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlFolder;
        private System.Windows.Forms.Label lblFolder;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.Button btnBrowse;
        private DevExpress.XtraTreeList.TreeList xtlPrint;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSelect;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiChkSelect;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCertName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCertCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPrintStatus;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcErrorDesc;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnClose;
    }
}
