namespace CertificationBreakdownStructure
{
    partial class frmCreatePlan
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCreatePlan));
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblPlanName = new System.Windows.Forms.Label();
            this.txtPlanName = new System.Windows.Forms.TextBox();
            this.lblItemClass = new System.Windows.Forms.Label();
            this.cboItemClass = new System.Windows.Forms.ComboBox();
            this.lblItemName = new System.Windows.Forms.Label();
            this.txtItemName = new System.Windows.Forms.TextBox();
            this.btnAddItem = new System.Windows.Forms.Button();
            this.btnRemoveItem = new System.Windows.Forms.Button();
            this.xtlItems = new DevExpress.XtraTreeList.TreeList();
            this.tlcNodeCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNodeName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcClassName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcProgress = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlItems)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblPlanName);
            this.pnlTop.Controls.Add(this.txtPlanName);
            this.pnlTop.Controls.Add(this.lblItemClass);
            this.pnlTop.Controls.Add(this.cboItemClass);
            this.pnlTop.Controls.Add(this.lblItemName);
            this.pnlTop.Controls.Add(this.txtItemName);
            this.pnlTop.Controls.Add(this.btnAddItem);
            this.pnlTop.Controls.Add(this.btnRemoveItem);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            resources.ApplyResources(this.pnlTop, "pnlTop");
            this.pnlTop.Name = "pnlTop";
            // 
            // lblPlanName
            // 
            resources.ApplyResources(this.lblPlanName, "lblPlanName");
            this.lblPlanName.Name = "lblPlanName";
            // 
            // txtPlanName
            // 
            resources.ApplyResources(this.txtPlanName, "txtPlanName");
            this.txtPlanName.MaxLength = 255;
            this.txtPlanName.Name = "txtPlanName";
            // 
            // lblItemClass
            // 
            resources.ApplyResources(this.lblItemClass, "lblItemClass");
            this.lblItemClass.Name = "lblItemClass";
            // 
            // cboItemClass
            // 
            this.cboItemClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboItemClass, "cboItemClass");
            this.cboItemClass.Name = "cboItemClass";
            this.cboItemClass.SelectedIndexChanged += new System.EventHandler(this.cboItemClass_SelectedIndexChanged);
            // 
            // lblItemName
            // 
            resources.ApplyResources(this.lblItemName, "lblItemName");
            this.lblItemName.Name = "lblItemName";
            // 
            // txtItemName
            // 
            resources.ApplyResources(this.txtItemName, "txtItemName");
            this.txtItemName.MaxLength = 255;
            this.txtItemName.Name = "txtItemName";
            this.txtItemName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtItemName_KeyDown);
            // 
            // btnAddItem
            // 
            resources.ApplyResources(this.btnAddItem, "btnAddItem");
            this.btnAddItem.Name = "btnAddItem";
            this.btnAddItem.UseVisualStyleBackColor = true;
            this.btnAddItem.Click += new System.EventHandler(this.btnAddItem_Click);
            // 
            // btnRemoveItem
            // 
            resources.ApplyResources(this.btnRemoveItem, "btnRemoveItem");
            this.btnRemoveItem.Name = "btnRemoveItem";
            this.btnRemoveItem.UseVisualStyleBackColor = true;
            this.btnRemoveItem.Click += new System.EventHandler(this.btnRemoveItem_Click);
            // 
            // xtlItems
            // 
            this.xtlItems.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcNodeCode,
            this.tlcNodeName,
            this.tlcClassName,
            this.tlcProgress});
            resources.ApplyResources(this.xtlItems, "xtlItems");
            this.xtlItems.Name = "xtlItems";
            this.xtlItems.OptionsBehavior.Editable = false;
            this.xtlItems.OptionsView.ShowRoot = false;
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
            // 
            // tlcClassName
            // 
            resources.ApplyResources(this.tlcClassName, "tlcClassName");
            this.tlcClassName.FieldName = "CLASS_NAME";
            this.tlcClassName.Name = "tlcClassName";
            // 
            // tlcProgress
            // 
            resources.ApplyResources(this.tlcProgress, "tlcProgress");
            this.tlcProgress.FieldName = "PROGRESS_PERCENTAGE";
            this.tlcProgress.Name = "tlcProgress";
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            resources.ApplyResources(this.pnlBottom, "pnlBottom");
            this.pnlBottom.Name = "pnlBottom";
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
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmCreatePlan
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.xtlItems);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreatePlan";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmCreatePlan_Load);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlItems)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblPlanName;
        private System.Windows.Forms.TextBox txtPlanName;
        private System.Windows.Forms.Label lblItemClass;
        private System.Windows.Forms.ComboBox cboItemClass;
        private System.Windows.Forms.Label lblItemName;
        private System.Windows.Forms.TextBox txtItemName;
        private System.Windows.Forms.Button btnAddItem;
        private System.Windows.Forms.Button btnRemoveItem;
        private DevExpress.XtraTreeList.TreeList xtlItems;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNodeCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNodeName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcClassName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcProgress;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
