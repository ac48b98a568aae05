namespace CertificationBreakdownStructure
{
    partial class frmCBSGroupDetails
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCBSGroupDetails));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tlCertificateDetails = new DevExpress.XtraTreeList.TreeList();
            this.tlcCertId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCertCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCertName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcAttached = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ribAttach = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.tlcAttachId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGDocNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cmnuCertOptions = new System.Windows.Forms.ContextMenuStrip();
            this.tsmCertAttach = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDetach = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCertView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmViewTmpl = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tbUsageInfo = new System.Windows.Forms.TabControl();
            this.tpItems = new System.Windows.Forms.TabPage();
            this.tlItemList = new DevExpress.XtraTreeList.TreeList();
            this.tlcNodeId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNodeName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tpPunchList = new System.Windows.Forms.TabPage();
            this.tlPunchList = new DevExpress.XtraTreeList.TreeList();
            this.tlcPuchAttachId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPuchListFileId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcFileName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cmnuPuchList = new System.Windows.Forms.ContextMenuStrip();
            this.tsmPauchAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPuchRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPuchView = new System.Windows.Forms.ToolStripMenuItem();
            this.tpRelDocs = new System.Windows.Forms.TabPage();
            this.tlRelatedDocuments = new DevExpress.XtraTreeList.TreeList();
            this.tlcAttachmentId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcAttachIdocId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocDescr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cmnuRelatedDocs = new System.Windows.Forms.ContextMenuStrip();
            this.tsmDocAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDocRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDocView = new System.Windows.Forms.ToolStripMenuItem();
            this.FileDialog = new System.Windows.Forms.OpenFileDialog();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.nbgCertificateOptions = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiAttach = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiDetach = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiViewCert = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiViewTmpl = new DevExpress.XtraNavBar.NavBarItem();
            this.nbgGroupOptions = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiAddItem = new DevExpress.XtraNavBar.NavBarItem();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlCertificateDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribAttach)).BeginInit();
            this.cmnuCertOptions.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tbUsageInfo.SuspendLayout();
            this.tpItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlItemList)).BeginInit();
            this.tpPunchList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlPunchList)).BeginInit();
            this.cmnuPuchList.SuspendLayout();
            this.tpRelDocs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlRelatedDocuments)).BeginInit();
            this.cmnuRelatedDocs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tlCertificateDetails);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tlCertificateDetails
            // 
            this.tlCertificateDetails.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcCertId,
            this.tlcCertCode,
            this.tlcCertName,
            this.tlcAttached,
            this.tlcAttachId,
            this.tlcGDocNo});
            this.tlCertificateDetails.ContextMenuStrip = this.cmnuCertOptions;
            resources.ApplyResources(this.tlCertificateDetails, "tlCertificateDetails");
            this.tlCertificateDetails.Name = "tlCertificateDetails";
            this.tlCertificateDetails.OptionsBehavior.PopulateServiceColumns = true;
            this.tlCertificateDetails.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tlCertificateDetails.OptionsView.AutoWidth = false;
            this.tlCertificateDetails.OptionsView.ShowRoot = false;
            this.tlCertificateDetails.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ribAttach});
            this.tlCertificateDetails.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tlCertificateDetails_AfterFocusNode);
            this.tlCertificateDetails.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tlCertificateDetails_FocusedNodeChanged);
            this.tlCertificateDetails.SelectionChanged += new System.EventHandler(this.tlCertificateDetails_SelectionChanged);
            // 
            // tlcCertId
            // 
            resources.ApplyResources(this.tlcCertId, "tlcCertId");
            this.tlcCertId.FieldName = "CERT_ID";
            this.tlcCertId.Name = "tlcCertId";
            this.tlcCertId.OptionsColumn.AllowEdit = false;
            // 
            // tlcCertCode
            // 
            resources.ApplyResources(this.tlcCertCode, "tlcCertCode");
            this.tlcCertCode.FieldName = "CERT_CODE";
            this.tlcCertCode.Name = "tlcCertCode";
            this.tlcCertCode.OptionsColumn.AllowEdit = false;
            // 
            // tlcCertName
            // 
            resources.ApplyResources(this.tlcCertName, "tlcCertName");
            this.tlcCertName.FieldName = "CERT_NAME";
            this.tlcCertName.Name = "tlcCertName";
            this.tlcCertName.OptionsColumn.AllowEdit = false;
            // 
            // tlcAttached
            // 
            resources.ApplyResources(this.tlcAttached, "tlcAttached");
            this.tlcAttached.ColumnEdit = this.ribAttach;
            this.tlcAttached.FieldName = "ATTACH_TYPE";
            this.tlcAttached.Name = "tlcAttached";
            this.tlcAttached.OptionsColumn.ReadOnly = true;
            // 
            // ribAttach
            // 
            resources.ApplyResources(this.ribAttach, "ribAttach");
            this.ribAttach.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ribAttach.Name = "ribAttach";
            this.ribAttach.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribAttach_ButtonClick);
            // 
            // tlcAttachId
            // 
            resources.ApplyResources(this.tlcAttachId, "tlcAttachId");
            this.tlcAttachId.FieldName = "ATTACH_IDOC_ID";
            this.tlcAttachId.Name = "tlcAttachId";
            // 
            // tlcGDocNo
            // 
            resources.ApplyResources(this.tlcGDocNo, "tlcGDocNo");
            this.tlcGDocNo.FieldName = "DOC_NO";
            this.tlcGDocNo.Name = "tlcGDocNo";
            this.tlcGDocNo.OptionsColumn.ReadOnly = true;
            // 
            // cmnuCertOptions
            // 
            this.cmnuCertOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmCertAttach,
            this.tsmDetach,
            this.tsmCertView,
            this.tsmViewTmpl});
            this.cmnuCertOptions.Name = "cmnuRelatedDocs";
            resources.ApplyResources(this.cmnuCertOptions, "cmnuCertOptions");
            this.cmnuCertOptions.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuCertOptions_Opening);
            // 
            // tsmCertAttach
            // 
            this.tsmCertAttach.Name = "tsmCertAttach";
            resources.ApplyResources(this.tsmCertAttach, "tsmCertAttach");
            this.tsmCertAttach.Click += new System.EventHandler(this.tsmCertAttach_Click);
            // 
            // tsmDetach
            // 
            this.tsmDetach.Name = "tsmDetach";
            resources.ApplyResources(this.tsmDetach, "tsmDetach");
            this.tsmDetach.Click += new System.EventHandler(this.tsmDetach_Click);
            // 
            // tsmCertView
            // 
            this.tsmCertView.Name = "tsmCertView";
            resources.ApplyResources(this.tsmCertView, "tsmCertView");
            this.tsmCertView.Click += new System.EventHandler(this.tsmCertView_Click);
            // 
            // tsmViewTmpl
            // 
            this.tsmViewTmpl.Name = "tsmViewTmpl";
            resources.ApplyResources(this.tsmViewTmpl, "tsmViewTmpl");
            this.tsmViewTmpl.Click += new System.EventHandler(this.tsmViewTmpl_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tbUsageInfo);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // tbUsageInfo
            // 
            this.tbUsageInfo.Controls.Add(this.tpItems);
            this.tbUsageInfo.Controls.Add(this.tpPunchList);
            this.tbUsageInfo.Controls.Add(this.tpRelDocs);
            resources.ApplyResources(this.tbUsageInfo, "tbUsageInfo");
            this.tbUsageInfo.Name = "tbUsageInfo";
            this.tbUsageInfo.SelectedIndex = 0;
            // 
            // tpItems
            // 
            this.tpItems.Controls.Add(this.tlItemList);
            resources.ApplyResources(this.tpItems, "tpItems");
            this.tpItems.Name = "tpItems";
            this.tpItems.UseVisualStyleBackColor = true;
            // 
            // tlItemList
            // 
            this.tlItemList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcNodeId,
            this.tlcNodeName});
            resources.ApplyResources(this.tlItemList, "tlItemList");
            this.tlItemList.Name = "tlItemList";
            this.tlItemList.OptionsBehavior.Editable = false;
            this.tlItemList.OptionsMenu.EnableColumnMenu = false;
            this.tlItemList.OptionsMenu.EnableFooterMenu = false;
            this.tlItemList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tlItemList.OptionsView.ShowRoot = false;
            // 
            // tlcNodeId
            // 
            resources.ApplyResources(this.tlcNodeId, "tlcNodeId");
            this.tlcNodeId.FieldName = "NODE_ID";
            this.tlcNodeId.Name = "tlcNodeId";
            // 
            // tlcNodeName
            // 
            resources.ApplyResources(this.tlcNodeName, "tlcNodeName");
            this.tlcNodeName.FieldName = "NODE_NAME";
            this.tlcNodeName.Name = "tlcNodeName";
            // 
            // tpPunchList
            // 
            this.tpPunchList.Controls.Add(this.tlPunchList);
            resources.ApplyResources(this.tpPunchList, "tpPunchList");
            this.tpPunchList.Name = "tpPunchList";
            this.tpPunchList.UseVisualStyleBackColor = true;
            // 
            // tlPunchList
            // 
            this.tlPunchList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcPuchAttachId,
            this.tlcPuchListFileId,
            this.tlcFileName});
            this.tlPunchList.ContextMenuStrip = this.cmnuPuchList;
            resources.ApplyResources(this.tlPunchList, "tlPunchList");
            this.tlPunchList.Name = "tlPunchList";
            this.tlPunchList.OptionsBehavior.Editable = false;
            this.tlPunchList.OptionsMenu.EnableColumnMenu = false;
            this.tlPunchList.OptionsMenu.EnableFooterMenu = false;
            this.tlPunchList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tlPunchList.OptionsView.ShowRoot = false;
            // 
            // tlcPuchAttachId
            // 
            resources.ApplyResources(this.tlcPuchAttachId, "tlcPuchAttachId");
            this.tlcPuchAttachId.FieldName = "treeListColumn1";
            this.tlcPuchAttachId.Name = "tlcPuchAttachId";
            // 
            // tlcPuchListFileId
            // 
            resources.ApplyResources(this.tlcPuchListFileId, "tlcPuchListFileId");
            this.tlcPuchListFileId.FieldName = "ATTACH_IDOC_ID";
            this.tlcPuchListFileId.Name = "tlcPuchListFileId";
            // 
            // tlcFileName
            // 
            resources.ApplyResources(this.tlcFileName, "tlcFileName");
            this.tlcFileName.FieldName = "FILE_NAME";
            this.tlcFileName.Name = "tlcFileName";
            // 
            // cmnuPuchList
            // 
            this.cmnuPuchList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmPauchAdd,
            this.tsmPuchRemove,
            this.tsmPuchView});
            this.cmnuPuchList.Name = "cmnuPuchList";
            resources.ApplyResources(this.cmnuPuchList, "cmnuPuchList");
            this.cmnuPuchList.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuPuchList_Opening);
            // 
            // tsmPauchAdd
            // 
            this.tsmPauchAdd.Name = "tsmPauchAdd";
            resources.ApplyResources(this.tsmPauchAdd, "tsmPauchAdd");
            this.tsmPauchAdd.Click += new System.EventHandler(this.tsmPauchAdd_Click);
            // 
            // tsmPuchRemove
            // 
            this.tsmPuchRemove.Name = "tsmPuchRemove";
            resources.ApplyResources(this.tsmPuchRemove, "tsmPuchRemove");
            this.tsmPuchRemove.Click += new System.EventHandler(this.tsmPuchRemove_Click);
            // 
            // tsmPuchView
            // 
            this.tsmPuchView.Name = "tsmPuchView";
            resources.ApplyResources(this.tsmPuchView, "tsmPuchView");
            this.tsmPuchView.Click += new System.EventHandler(this.tsmPuchView_Click);
            // 
            // tpRelDocs
            // 
            this.tpRelDocs.Controls.Add(this.tlRelatedDocuments);
            resources.ApplyResources(this.tpRelDocs, "tpRelDocs");
            this.tpRelDocs.Name = "tpRelDocs";
            this.tpRelDocs.UseVisualStyleBackColor = true;
            // 
            // tlRelatedDocuments
            // 
            this.tlRelatedDocuments.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcAttachmentId,
            this.tlcAttachIdocId,
            this.tlcDocNo,
            this.tlcDocDescr});
            this.tlRelatedDocuments.ContextMenuStrip = this.cmnuRelatedDocs;
            resources.ApplyResources(this.tlRelatedDocuments, "tlRelatedDocuments");
            this.tlRelatedDocuments.Name = "tlRelatedDocuments";
            this.tlRelatedDocuments.OptionsBehavior.Editable = false;
            this.tlRelatedDocuments.OptionsMenu.EnableColumnMenu = false;
            this.tlRelatedDocuments.OptionsMenu.EnableFooterMenu = false;
            this.tlRelatedDocuments.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tlRelatedDocuments.OptionsView.ShowRoot = false;
            // 
            // tlcAttachmentId
            // 
            resources.ApplyResources(this.tlcAttachmentId, "tlcAttachmentId");
            this.tlcAttachmentId.FieldName = "ATTACHMENT_ID";
            this.tlcAttachmentId.Name = "tlcAttachmentId";
            // 
            // tlcAttachIdocId
            // 
            resources.ApplyResources(this.tlcAttachIdocId, "tlcAttachIdocId");
            this.tlcAttachIdocId.FieldName = "ATTACH_IDOC_ID";
            this.tlcAttachIdocId.Name = "tlcAttachIdocId";
            // 
            // tlcDocNo
            // 
            resources.ApplyResources(this.tlcDocNo, "tlcDocNo");
            this.tlcDocNo.FieldName = "DOC_NO";
            this.tlcDocNo.Name = "tlcDocNo";
            // 
            // tlcDocDescr
            // 
            resources.ApplyResources(this.tlcDocDescr, "tlcDocDescr");
            this.tlcDocDescr.FieldName = "DOC_DESCRIPTION";
            this.tlcDocDescr.Name = "tlcDocDescr";
            // 
            // cmnuRelatedDocs
            // 
            this.cmnuRelatedDocs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmDocAdd,
            this.tsmDocRemove,
            this.tsmDocView});
            this.cmnuRelatedDocs.Name = "cmnuRelatedDocs";
            resources.ApplyResources(this.cmnuRelatedDocs, "cmnuRelatedDocs");
            // 
            // tsmDocAdd
            // 
            this.tsmDocAdd.Name = "tsmDocAdd";
            resources.ApplyResources(this.tsmDocAdd, "tsmDocAdd");
            this.tsmDocAdd.Click += new System.EventHandler(this.tsmDocAdd_Click);
            // 
            // tsmDocRemove
            // 
            this.tsmDocRemove.Name = "tsmDocRemove";
            resources.ApplyResources(this.tsmDocRemove, "tsmDocRemove");
            this.tsmDocRemove.Click += new System.EventHandler(this.tsmDocRemove_Click);
            // 
            // tsmDocView
            // 
            this.tsmDocView.Name = "tsmDocView";
            resources.ApplyResources(this.tsmDocView, "tsmDocView");
            this.tsmDocView.Click += new System.EventHandler(this.tsmDocView_Click);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.navBarControl1);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.nbgCertificateOptions;
            resources.ApplyResources(this.navBarControl1, "navBarControl1");
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nbgGroupOptions,
            this.nbgCertificateOptions});
            this.navBarControl1.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.nbiAttach,
            this.nbiDetach,
            this.nbiViewCert,
            this.nbiViewTmpl,
            this.nbiAddItem});
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            // 
            // nbgCertificateOptions
            // 
            resources.ApplyResources(this.nbgCertificateOptions, "nbgCertificateOptions");
            this.nbgCertificateOptions.Expanded = true;
            this.nbgCertificateOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsList;
            this.nbgCertificateOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAttach),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiDetach),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiViewCert),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiViewTmpl)});
            this.nbgCertificateOptions.Name = "nbgCertificateOptions";
            // 
            // nbiAttach
            // 
            resources.ApplyResources(this.nbiAttach, "nbiAttach");
            this.nbiAttach.Name = "nbiAttach";
            this.nbiAttach.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAttach_LinkClicked);
            // 
            // nbiDetach
            // 
            resources.ApplyResources(this.nbiDetach, "nbiDetach");
            this.nbiDetach.Name = "nbiDetach";
            this.nbiDetach.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiDetach_LinkClicked);
            // 
            // nbiViewCert
            // 
            resources.ApplyResources(this.nbiViewCert, "nbiViewCert");
            this.nbiViewCert.Name = "nbiViewCert";
            this.nbiViewCert.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiViewCert_LinkClicked);
            // 
            // nbiViewTmpl
            // 
            resources.ApplyResources(this.nbiViewTmpl, "nbiViewTmpl");
            this.nbiViewTmpl.Name = "nbiViewTmpl";
            this.nbiViewTmpl.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiViewTmpl_LinkClicked);
            // 
            // nbgGroupOptions
            // 
            resources.ApplyResources(this.nbgGroupOptions, "nbgGroupOptions");
            this.nbgGroupOptions.Expanded = true;
            this.nbgGroupOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsList;
            this.nbgGroupOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddItem)});
            this.nbgGroupOptions.Name = "nbgGroupOptions";
            this.nbgGroupOptions.Visible = false;
            // 
            // nbiAddItem
            // 
            resources.ApplyResources(this.nbiAddItem, "nbiAddItem");
            this.nbiAddItem.Name = "nbiAddItem";
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer2.Panel2.Controls.Add(this.groupBox3);
            // 
            // frmCBSGroupDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCBSGroupDetails";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmCBSGroupDetails_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlCertificateDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribAttach)).EndInit();
            this.cmnuCertOptions.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.tbUsageInfo.ResumeLayout(false);
            this.tpItems.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlItemList)).EndInit();
            this.tpPunchList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlPunchList)).EndInit();
            this.cmnuPuchList.ResumeLayout(false);
            this.tpRelDocs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlRelatedDocuments)).EndInit();
            this.cmnuRelatedDocs.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private DevExpress.XtraTreeList.TreeList tlCertificateDetails;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCertId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCertCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCertName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAttached;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TabControl tbUsageInfo;
        private System.Windows.Forms.TabPage tpPunchList;
        private DevExpress.XtraTreeList.TreeList tlPunchList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPuchAttachId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPuchListFileId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFileName;
        private System.Windows.Forms.TabPage tpRelDocs;
        private DevExpress.XtraTreeList.TreeList tlRelatedDocuments;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAttachmentId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAttachIdocId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocDescr;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribAttach;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAttachId;
        private System.Windows.Forms.ContextMenuStrip cmnuPuchList;
        private System.Windows.Forms.ToolStripMenuItem tsmPauchAdd;
        private System.Windows.Forms.ToolStripMenuItem tsmPuchRemove;
        private System.Windows.Forms.ToolStripMenuItem tsmPuchView;
        private System.Windows.Forms.OpenFileDialog FileDialog;
        private System.Windows.Forms.ContextMenuStrip cmnuCertOptions;
        private System.Windows.Forms.ToolStripMenuItem tsmCertAttach;
        private System.Windows.Forms.ToolStripMenuItem tsmDetach;
        private System.Windows.Forms.ToolStripMenuItem tsmCertView;
        private System.Windows.Forms.ToolStripMenuItem tsmViewTmpl;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGDocNo;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup nbgGroupOptions;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private DevExpress.XtraNavBar.NavBarGroup nbgCertificateOptions;
        private DevExpress.XtraNavBar.NavBarItem nbiAttach;
        private DevExpress.XtraNavBar.NavBarItem nbiDetach;
        private DevExpress.XtraNavBar.NavBarItem nbiAddItem;
        private DevExpress.XtraNavBar.NavBarItem nbiViewCert;
        private DevExpress.XtraNavBar.NavBarItem nbiViewTmpl;
        private System.Windows.Forms.ContextMenuStrip cmnuRelatedDocs;
        private System.Windows.Forms.ToolStripMenuItem tsmDocAdd;
        private System.Windows.Forms.ToolStripMenuItem tsmDocRemove;
        private System.Windows.Forms.ToolStripMenuItem tsmDocView;
        private System.Windows.Forms.TabPage tpItems;
        private DevExpress.XtraTreeList.TreeList tlItemList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNodeId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNodeName;
    }
}
