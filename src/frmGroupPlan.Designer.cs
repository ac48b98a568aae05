namespace CertificationBreakdownStructure
{
    partial class frmGroupPlan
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGroupPlan));
            this.tlGroupPlan = new DevExpress.XtraTreeList.TreeList();
            this.tlcLevelId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNodeId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNodeCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNodeName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riceCertStatus = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.tlGroupPlan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riceCertStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // tlGroupPlan
            // 
            this.tlGroupPlan.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcLevelId,
            this.tlcNodeId,
            this.tlcNodeCode,
            this.tlcNodeName});
            resources.ApplyResources(this.tlGroupPlan, "tlGroupPlan");
            this.tlGroupPlan.Name = "tlGroupPlan";
            this.tlGroupPlan.OptionsView.AutoWidth = false;
            this.tlGroupPlan.OptionsView.ShowRoot = false;
            this.tlGroupPlan.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riceCertStatus});
            this.tlGroupPlan.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tlGroupPlan_MouseClick);
            this.tlGroupPlan.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlGroupPlan_MouseDown);
            // 
            // tlcLevelId
            // 
            resources.ApplyResources(this.tlcLevelId, "tlcLevelId");
            this.tlcLevelId.FieldName = "CBS_LEVELS_ID";
            this.tlcLevelId.Name = "tlcLevelId";
            // 
            // tlcNodeId
            // 
            resources.ApplyResources(this.tlcNodeId, "tlcNodeId");
            this.tlcNodeId.FieldName = "NODE_ID";
            this.tlcNodeId.Name = "tlcNodeId";
            // 
            // tlcNodeCode
            // 
            resources.ApplyResources(this.tlcNodeCode, "tlcNodeCode");
            this.tlcNodeCode.FieldName = "NODE_CODE";
            this.tlcNodeCode.Name = "tlcNodeCode";
            // 
            // tlcNodeName
            // 
            resources.ApplyResources(this.tlcNodeName, "tlcNodeName");
            this.tlcNodeName.FieldName = "NODE_NAME";
            this.tlcNodeName.Name = "tlcNodeName";
            this.tlcNodeName.OptionsColumn.AllowEdit = false;
            // 
            // riceCertStatus
            // 
            resources.ApplyResources(this.riceCertStatus, "riceCertStatus");
            this.riceCertStatus.Name = "riceCertStatus";
            this.riceCertStatus.ValueChecked = 1;
            this.riceCertStatus.ValueUnchecked = 0;
            this.riceCertStatus.CheckedChanged += new System.EventHandler(this.riceCertStatus_CheckedChanged);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkSelectAll
            // 
            resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckStateChanged += new System.EventHandler(this.chkSelectAll_CheckStateChanged);
            // 
            // frmGroupPlan
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tlGroupPlan);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGroupPlan";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmGroupPlan_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tlGroupPlan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riceCertStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList tlGroupPlan;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riceCertStatus;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLevelId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNodeId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNodeCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNodeName;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkSelectAll;
    }
}
