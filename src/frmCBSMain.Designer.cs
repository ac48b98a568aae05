namespace CertificationBreakdownStructure
{
    partial class frmCBSMain
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCBSMain));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.tsCBS = new System.Windows.Forms.ToolStrip();
            this.tsbNew = new System.Windows.Forms.ToolStripButton();
            this.tsbOpen = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbEdit = new System.Windows.Forms.ToolStripButton();
            this.tsbRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMoreInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmNormalView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGroupView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmChooseColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmInformation = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFindItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsGoto = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.tsbClear = new System.Windows.Forms.ToolStripButton();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.tsbCloseCBS = new System.Windows.Forms.ToolStripButton();
            this.tsbRestore = new System.Windows.Forms.ToolStripButton();
            this.tsbMinimize = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.nbcWbs = new DevExpress.XtraNavBar.NavBarControl();
            this.nbgCbs = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiExpand = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiCollapse = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiCbsRefresh = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiAssignCertGroup = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiGenLevelTemplate = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiPrintCertificates = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiBulkAttach = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiStatusReport = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiExpExcel = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiCbsUsers = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiProperties = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiConfigCBS = new DevExpress.XtraNavBar.NavBarItem();
            this.nbgLevels = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiAddLevel = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiDelete = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiCreatePlan = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiGroupRecords = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiShowGroupDetails = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiPasteNew = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiPaste = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiViewPlan = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiImpLevelfromExcelFile = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiAssignCertificate = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiLevelCertificates = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiStatusReport1 = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiExpExcelLevel = new DevExpress.XtraNavBar.NavBarItem();
            this.nbgItem = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiEditItem = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiCopy = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiRemoveItem = new DevExpress.XtraNavBar.NavBarItem();
            this.nbipasteref = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiItemPasteNew = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiPrintItemCertificates = new DevExpress.XtraNavBar.NavBarItem();
            this.nbgInformation = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiFind = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiLegend = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiDeleteLG = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiCbsExpandAll = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiCbsCollapseAll = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiApproveLevel = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiReferItem = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiPrintCert = new DevExpress.XtraNavBar.NavBarItem();
            this.grpCBS = new System.Windows.Forms.GroupBox();
            this.txtCBSName = new System.Windows.Forms.TextBox();
            this.txtCRMSName = new System.Windows.Forms.TextBox();
            this.txtCBSIssueLevel = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtCBSStatus = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtCBSRefNo = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.grpProject = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtCBS_NAME = new System.Windows.Forms.TextBox();
            this.txtCBSRef_No = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtWBSCode = new System.Windows.Forms.TextBox();
            this.txtProjectEnd = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.txtProjectDuration = new System.Windows.Forms.TextBox();
            this.txtOrderName = new System.Windows.Forms.TextBox();
            this.txtOrderNo = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblDropBox = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lnkReleaseLock = new System.Windows.Forms.LinkLabel();
            this.lblLocked = new System.Windows.Forms.Label();
            this.xtlLevels = new DevExpress.XtraTreeList.TreeList();
            this.triIcon = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imgNodeStatusIcons = new System.Windows.Forms.ImageList();
            this.tlcCBSID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNODE_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPARENT_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPercentage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ripProgress = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.tlcNODE_NAME = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.tlcNODE_STATUS = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNODE_TYPE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNODE_CODE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNODE_STRING = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSUB_LEVEL_MAX_COUNT = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLAST_EDITED_ON = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLAST_EDITED_BY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcAPPROVED_ON = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcAPPROVED_BY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcREVISED_ON = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcREVISED_BY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.CBS_LEVEL_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSL_NO = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLinkRefType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcItemClass = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNodeTypeIcon = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNODE_LEVEL_NO = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imgIcons = new System.Windows.Forms.ImageList();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController();
            this.cmnuLevelMenu = new System.Windows.Forms.ContextMenuStrip();
            this.mnuAddLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCreatePlan = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddGroupRecords = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowGroupDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPasteNewItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPasteRefItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmImportLevelItems = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPrintLevelCertificates = new System.Windows.Forms.ToolStripMenuItem();
            this.statusRecordsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.takeOverSummaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmnuItemMenu = new System.Windows.Forms.ContextMenuStrip();
            this.mnuEditItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCopyItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPasteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPasterNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPrintItemRecords = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.panel8 = new System.Windows.Forms.Panel();
            this.grdLevels = new DevExpress.XtraGrid.GridControl();
            this.gvLevels = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grcCBS_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcNode_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcPARENT_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcNode_Name = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcNode_Type = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcNode_Status = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcIcon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcNodeCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcNode_String = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcSUB_LEVEL_MAX_COUNT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcLastEditedon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcLAST_EDITED_by = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcApproveOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcApprovedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcREVISED_ON = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcREVISED_BY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcIssueLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcSL_NO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdClass = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel7 = new System.Windows.Forms.Panel();
            this.pnlLocked1 = new System.Windows.Forms.Panel();
            this.pnlFindNode = new System.Windows.Forms.Panel();
            this.tsFindTask = new System.Windows.Forms.ToolStrip();
            this.tsmFindClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tsmFindText = new System.Windows.Forms.ToolStripComboBox();
            this.tsmPriority = new System.Windows.Forms.ToolStripComboBox();
            this.tsmFindIn = new System.Windows.Forms.ToolStripLabel();
            this.tsmFindCriteria = new System.Windows.Forms.ToolStripComboBox();
            this.tsmFind = new System.Windows.Forms.ToolStripButton();
            this.tsmFindPrevious = new System.Windows.Forms.ToolStripButton();
            this.tsmFindClear = new System.Windows.Forms.ToolStripButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tsCBS.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbcWbs)).BeginInit();
            this.grpCBS.SuspendLayout();
            this.grpProject.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLevels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            this.cmnuLevelMenu.SuspendLayout();
            this.cmnuItemMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdLevels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLevels)).BeginInit();
            this.panel7.SuspendLayout();
            this.pnlLocked1.SuspendLayout();
            this.pnlFindNode.SuspendLayout();
            this.tsFindTask.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsCBS
            // 
            resources.ApplyResources(this.tsCBS, "tsCBS");
            this.tsCBS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNew,
            this.tsbOpen,
            this.toolStripSeparator21,
            this.tsbSave,
            this.tsbEdit,
            this.tsbRemove,
            this.toolStripSeparator1,
            this.tsbMoreInfo,
            this.toolStripDropDownButton1,
            this.tsGoto,
            this.tsbRefresh,
            this.tsbClear,
            this.tsbClose,
            this.tsbCloseCBS,
            this.tsbRestore,
            this.tsbMinimize,
            this.tsbHelp});
            this.tsCBS.Name = "tsCBS";
            // 
            // tsbNew
            // 
            resources.ApplyResources(this.tsbNew, "tsbNew");
            this.tsbNew.Name = "tsbNew";
            this.tsbNew.Click += new System.EventHandler(this.tsbNew_Click);
            // 
            // tsbOpen
            // 
            resources.ApplyResources(this.tsbOpen, "tsbOpen");
            this.tsbOpen.Name = "tsbOpen";
            this.tsbOpen.ButtonClick += new System.EventHandler(this.tsbOpen_ButtonClick);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            resources.ApplyResources(this.toolStripSeparator21, "toolStripSeparator21");
            // 
            // tsbSave
            // 
            resources.ApplyResources(this.tsbSave, "tsbSave");
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // tsbEdit
            // 
            resources.ApplyResources(this.tsbEdit, "tsbEdit");
            this.tsbEdit.Name = "tsbEdit";
            this.tsbEdit.Click += new System.EventHandler(this.tsbEdit_Click);
            // 
            // tsbRemove
            // 
            resources.ApplyResources(this.tsbRemove, "tsbRemove");
            this.tsbRemove.Name = "tsbRemove";
            this.tsbRemove.Click += new System.EventHandler(this.tsbRemove_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsbMoreInfo
            // 
            resources.ApplyResources(this.tsbMoreInfo, "tsbMoreInfo");
            this.tsbMoreInfo.Name = "tsbMoreInfo";
            this.tsbMoreInfo.Click += new System.EventHandler(this.tsbMoreInfo_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmNormalView,
            this.tsmGroupView,
            this.tsmChooseColumns,
            this.tsmInformation});
            resources.ApplyResources(this.toolStripDropDownButton1, "toolStripDropDownButton1");
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            // 
            // tsmNormalView
            // 
            this.tsmNormalView.Name = "tsmNormalView";
            resources.ApplyResources(this.tsmNormalView, "tsmNormalView");
            this.tsmNormalView.Click += new System.EventHandler(this.tsmNormalView_Click);
            // 
            // tsmGroupView
            // 
            this.tsmGroupView.Name = "tsmGroupView";
            resources.ApplyResources(this.tsmGroupView, "tsmGroupView");
            this.tsmGroupView.Click += new System.EventHandler(this.tsmGroupView_Click);
            // 
            // tsmChooseColumns
            // 
            this.tsmChooseColumns.Name = "tsmChooseColumns";
            resources.ApplyResources(this.tsmChooseColumns, "tsmChooseColumns");
            this.tsmChooseColumns.Click += new System.EventHandler(this.tsmChooseColumns_Click);
            // 
            // tsmInformation
            // 
            this.tsmInformation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFindItem});
            this.tsmInformation.Name = "tsmInformation";
            resources.ApplyResources(this.tsmInformation, "tsmInformation");
            // 
            // tsmFindItem
            // 
            this.tsmFindItem.Name = "tsmFindItem";
            resources.ApplyResources(this.tsmFindItem, "tsmFindItem");
            this.tsmFindItem.Click += new System.EventHandler(this.tsmFindItem_Click);
            // 
            // tsGoto
            // 
            this.tsGoto.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2});
            resources.ApplyResources(this.tsGoto, "tsGoto");
            this.tsGoto.Name = "tsGoto";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // tsbRefresh
            // 
            resources.ApplyResources(this.tsbRefresh, "tsbRefresh");
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
            // 
            // tsbClear
            // 
            resources.ApplyResources(this.tsbClear, "tsbClear");
            this.tsbClear.Name = "tsbClear";
            this.tsbClear.Click += new System.EventHandler(this.tsbClear_Click);
            // 
            // tsbClose
            // 
            resources.ApplyResources(this.tsbClose, "tsbClose");
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
            // 
            // tsbCloseCBS
            // 
            this.tsbCloseCBS.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbCloseCBS.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbCloseCBS, "tsbCloseCBS");
            this.tsbCloseCBS.Name = "tsbCloseCBS";
            this.tsbCloseCBS.Click += new System.EventHandler(this.tsbCloseCBS_Click);
            // 
            // tsbRestore
            // 
            this.tsbRestore.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbRestore, "tsbRestore");
            this.tsbRestore.Name = "tsbRestore";
            this.tsbRestore.Click += new System.EventHandler(this.tsbRestore_Click);
            // 
            // tsbMinimize
            // 
            this.tsbMinimize.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbMinimize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbMinimize, "tsbMinimize");
            this.tsbMinimize.Name = "tsbMinimize";
            this.tsbMinimize.Click += new System.EventHandler(this.tsbMinimize_Click);
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.nbcWbs);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // nbcWbs
            // 
            this.nbcWbs.ActiveGroup = this.nbgCbs;
            this.nbcWbs.ContentButtonHint = null;
            resources.ApplyResources(this.nbcWbs, "nbcWbs");
            this.nbcWbs.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nbgCbs,
            this.nbgLevels,
            this.nbgItem,
            this.nbgInformation});
            this.nbcWbs.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.nbiCbsUsers,
            this.nbiCbsRefresh,
            this.nbiGenLevelTemplate,
            this.nbiImpLevelfromExcelFile,
            this.nbiExpExcel,
            this.nbiAddLevel,
            this.nbiCopy,
            this.nbiPaste,
            this.nbiDeleteLG,
            this.nbiProperties,
            this.nbiCbsExpandAll,
            this.nbiCbsCollapseAll,
            this.nbiExpand,
            this.nbiCollapse,
            this.nbiApproveLevel,
            this.nbiPasteNew,
            this.nbiPrintCertificates,
            this.nbiLevelCertificates,
            this.nbiBulkAttach,
            this.nbiConfigCBS,
            this.nbiCreatePlan,
            this.nbiAssignCertificate,
            this.nbiViewPlan,
            this.nbiReferItem,
            this.nbiEditItem,
            this.nbiRemoveItem,
            this.nbiPrintItemCertificates,
            this.nbiStatusReport,
            this.nbiPrintCert,
            this.nbiAssignCertGroup,
            this.nbiDelete,
            this.nbiGroupRecords,
            this.nbiShowGroupDetails,
            this.nbiExpExcelLevel,
            this.nbiStatusReport1,
            this.nbiLegend,
            this.nbiFind,
            this.nbiItemPasteNew,
            this.nbipasteref});
            this.nbcWbs.Name = "nbcWbs";
            this.nbcWbs.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            this.nbcWbs.TabStop = true;
            this.nbcWbs.Tag = "TASK";
            this.nbcWbs.View = new DevExpress.XtraNavBar.ViewInfo.XPExplorerBarViewInfoRegistrator();
            this.nbcWbs.Click += new System.EventHandler(this.nbcWbs_Click);
            // 
            // nbgCbs
            // 
            resources.ApplyResources(this.nbgCbs, "nbgCbs");
            this.nbgCbs.Expanded = true;
            this.nbgCbs.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.nbgCbs.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiExpand),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCollapse),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCbsRefresh),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAssignCertGroup),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiGenLevelTemplate),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPrintCertificates),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiBulkAttach),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiStatusReport),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiExpExcel),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCbsUsers),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiProperties),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiConfigCBS)});
            this.nbgCbs.Name = "nbgCbs";
            // 
            // nbiExpand
            // 
            this.nbiExpand.CanDrag = false;
            resources.ApplyResources(this.nbiExpand, "nbiExpand");
            this.nbiExpand.Name = "nbiExpand";
            this.nbiExpand.Tag = "LEVEL";
            this.nbiExpand.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiExpand_LinkClicked);
            // 
            // nbiCollapse
            // 
            this.nbiCollapse.CanDrag = false;
            resources.ApplyResources(this.nbiCollapse, "nbiCollapse");
            this.nbiCollapse.Name = "nbiCollapse";
            this.nbiCollapse.Tag = "LEVEL";
            this.nbiCollapse.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiCollapse_LinkClicked);
            // 
            // nbiCbsRefresh
            // 
            this.nbiCbsRefresh.CanDrag = false;
            resources.ApplyResources(this.nbiCbsRefresh, "nbiCbsRefresh");
            this.nbiCbsRefresh.Name = "nbiCbsRefresh";
            this.nbiCbsRefresh.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiCbsRefresh_LinkClicked);
            // 
            // nbiAssignCertGroup
            // 
            this.nbiAssignCertGroup.CanDrag = false;
            resources.ApplyResources(this.nbiAssignCertGroup, "nbiAssignCertGroup");
            this.nbiAssignCertGroup.Name = "nbiAssignCertGroup";
            this.nbiAssignCertGroup.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAssignCertGroup_LinkClicked);
            // 
            // nbiGenLevelTemplate
            // 
            this.nbiGenLevelTemplate.CanDrag = false;
            resources.ApplyResources(this.nbiGenLevelTemplate, "nbiGenLevelTemplate");
            this.nbiGenLevelTemplate.Name = "nbiGenLevelTemplate";
            this.nbiGenLevelTemplate.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiGenLevelTemplate_LinkClicked);
            // 
            // nbiPrintCertificates
            // 
            this.nbiPrintCertificates.CanDrag = false;
            resources.ApplyResources(this.nbiPrintCertificates, "nbiPrintCertificates");
            this.nbiPrintCertificates.Name = "nbiPrintCertificates";
            this.nbiPrintCertificates.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiPrintCertificates_LinkClicked);
            // 
            // nbiBulkAttach
            // 
            this.nbiBulkAttach.CanDrag = false;
            resources.ApplyResources(this.nbiBulkAttach, "nbiBulkAttach");
            this.nbiBulkAttach.Name = "nbiBulkAttach";
            this.nbiBulkAttach.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiBulkAttach_LinkClicked);
            // 
            // nbiStatusReport
            // 
            this.nbiStatusReport.CanDrag = false;
            resources.ApplyResources(this.nbiStatusReport, "nbiStatusReport");
            this.nbiStatusReport.Name = "nbiStatusReport";
            this.nbiStatusReport.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiStatusReport_LinkClicked);
            // 
            // nbiExpExcel
            // 
            this.nbiExpExcel.CanDrag = false;
            resources.ApplyResources(this.nbiExpExcel, "nbiExpExcel");
            this.nbiExpExcel.Name = "nbiExpExcel";
            this.nbiExpExcel.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiExpExcel_LinkClicked);
            // 
            // nbiCbsUsers
            // 
            this.nbiCbsUsers.CanDrag = false;
            resources.ApplyResources(this.nbiCbsUsers, "nbiCbsUsers");
            this.nbiCbsUsers.Name = "nbiCbsUsers";
            this.nbiCbsUsers.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiCbsUsers_LinkClicked);
            // 
            // nbiProperties
            // 
            this.nbiProperties.CanDrag = false;
            resources.ApplyResources(this.nbiProperties, "nbiProperties");
            this.nbiProperties.Name = "nbiProperties";
            this.nbiProperties.Tag = "LEVEL";
            this.nbiProperties.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiProperties_LinkClicked);
            // 
            // nbiConfigCBS
            // 
            this.nbiConfigCBS.CanDrag = false;
            resources.ApplyResources(this.nbiConfigCBS, "nbiConfigCBS");
            this.nbiConfigCBS.Name = "nbiConfigCBS";
            this.nbiConfigCBS.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiConfigCBS_LinkClicked);
            // 
            // nbgLevels
            // 
            resources.ApplyResources(this.nbgLevels, "nbgLevels");
            this.nbgLevels.Expanded = true;
            this.nbgLevels.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.nbgLevels.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddLevel),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiDelete),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCreatePlan),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiGroupRecords),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiShowGroupDetails),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPasteNew),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPaste),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiViewPlan),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiImpLevelfromExcelFile),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAssignCertificate),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiLevelCertificates),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiStatusReport1),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiExpExcelLevel)});
            this.nbgLevels.Name = "nbgLevels";
            // 
            // nbiAddLevel
            // 
            this.nbiAddLevel.CanDrag = false;
            resources.ApplyResources(this.nbiAddLevel, "nbiAddLevel");
            this.nbiAddLevel.Name = "nbiAddLevel";
            this.nbiAddLevel.Tag = "LEVEL";
            this.nbiAddLevel.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAddLevel_LinkClicked);
            // 
            // nbiDelete
            // 
            this.nbiDelete.CanDrag = false;
            resources.ApplyResources(this.nbiDelete, "nbiDelete");
            this.nbiDelete.Name = "nbiDelete";
            this.nbiDelete.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiDelete_LinkClicked);
            // 
            // nbiCreatePlan
            // 
            this.nbiCreatePlan.CanDrag = false;
            resources.ApplyResources(this.nbiCreatePlan, "nbiCreatePlan");
            this.nbiCreatePlan.Name = "nbiCreatePlan";
            this.nbiCreatePlan.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiCreatePlan_LinkClicked);
            // 
            // nbiGroupRecords
            // 
            this.nbiGroupRecords.CanDrag = false;
            resources.ApplyResources(this.nbiGroupRecords, "nbiGroupRecords");
            this.nbiGroupRecords.Name = "nbiGroupRecords";
            this.nbiGroupRecords.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiGroupRecords_LinkClicked);
            // 
            // nbiShowGroupDetails
            // 
            this.nbiShowGroupDetails.CanDrag = false;
            resources.ApplyResources(this.nbiShowGroupDetails, "nbiShowGroupDetails");
            this.nbiShowGroupDetails.Name = "nbiShowGroupDetails";
            this.nbiShowGroupDetails.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiShowGroupDetails_LinkClicked);
            // 
            // nbiPasteNew
            // 
            this.nbiPasteNew.CanDrag = false;
            resources.ApplyResources(this.nbiPasteNew, "nbiPasteNew");
            this.nbiPasteNew.Name = "nbiPasteNew";
            this.nbiPasteNew.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiPasteNew_LinkClicked);
            // 
            // nbiPaste
            // 
            this.nbiPaste.CanDrag = false;
            resources.ApplyResources(this.nbiPaste, "nbiPaste");
            this.nbiPaste.Name = "nbiPaste";
            this.nbiPaste.Tag = "LEVEL";
            this.nbiPaste.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiPaste_LinkClicked);
            // 
            // nbiViewPlan
            // 
            this.nbiViewPlan.CanDrag = false;
            resources.ApplyResources(this.nbiViewPlan, "nbiViewPlan");
            this.nbiViewPlan.Name = "nbiViewPlan";
            this.nbiViewPlan.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiViewPlan_LinkClicked);
            // 
            // nbiImpLevelfromExcelFile
            // 
            this.nbiImpLevelfromExcelFile.CanDrag = false;
            resources.ApplyResources(this.nbiImpLevelfromExcelFile, "nbiImpLevelfromExcelFile");
            this.nbiImpLevelfromExcelFile.Name = "nbiImpLevelfromExcelFile";
            this.nbiImpLevelfromExcelFile.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiImpLevelfromExcelFile_LinkClicked);
            // 
            // nbiAssignCertificate
            // 
            this.nbiAssignCertificate.CanDrag = false;
            resources.ApplyResources(this.nbiAssignCertificate, "nbiAssignCertificate");
            this.nbiAssignCertificate.Name = "nbiAssignCertificate";
            this.nbiAssignCertificate.Visible = false;
            // 
            // nbiLevelCertificates
            // 
            this.nbiLevelCertificates.CanDrag = false;
            resources.ApplyResources(this.nbiLevelCertificates, "nbiLevelCertificates");
            this.nbiLevelCertificates.Name = "nbiLevelCertificates";
            this.nbiLevelCertificates.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiLevelCertificates_LinkClicked);
            // 
            // nbiStatusReport1
            // 
            this.nbiStatusReport1.CanDrag = false;
            resources.ApplyResources(this.nbiStatusReport1, "nbiStatusReport1");
            this.nbiStatusReport1.Name = "nbiStatusReport1";
            this.nbiStatusReport1.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiStatusReport1_LinkClicked);
            // 
            // nbiExpExcelLevel
            // 
            this.nbiExpExcelLevel.CanDrag = false;
            resources.ApplyResources(this.nbiExpExcelLevel, "nbiExpExcelLevel");
            this.nbiExpExcelLevel.Name = "nbiExpExcelLevel";
            this.nbiExpExcelLevel.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiExpExcelLevel_LinkClicked);
            // 
            // nbgItem
            // 
            resources.ApplyResources(this.nbgItem, "nbgItem");
            this.nbgItem.Expanded = true;
            this.nbgItem.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.nbgItem.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiEditItem),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCopy),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiRemoveItem),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbipasteref),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiItemPasteNew),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPrintItemCertificates)});
            this.nbgItem.Name = "nbgItem";
            // 
            // nbiEditItem
            // 
            this.nbiEditItem.CanDrag = false;
            resources.ApplyResources(this.nbiEditItem, "nbiEditItem");
            this.nbiEditItem.Name = "nbiEditItem";
            this.nbiEditItem.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiEditItem_LinkClicked);
            // 
            // nbiCopy
            // 
            this.nbiCopy.CanDrag = false;
            resources.ApplyResources(this.nbiCopy, "nbiCopy");
            this.nbiCopy.Name = "nbiCopy";
            this.nbiCopy.Tag = "LEVEL";
            this.nbiCopy.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiCopy_LinkClicked);
            // 
            // nbiRemoveItem
            // 
            this.nbiRemoveItem.CanDrag = false;
            resources.ApplyResources(this.nbiRemoveItem, "nbiRemoveItem");
            this.nbiRemoveItem.Name = "nbiRemoveItem";
            this.nbiRemoveItem.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiRemoveItem_LinkClicked);
            // 
            // nbipasteref
            // 
            this.nbipasteref.CanDrag = false;
            resources.ApplyResources(this.nbipasteref, "nbipasteref");
            this.nbipasteref.Name = "nbipasteref";
            this.nbipasteref.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbipasteref_LinkClicked);
            // 
            // nbiItemPasteNew
            // 
            this.nbiItemPasteNew.CanDrag = false;
            resources.ApplyResources(this.nbiItemPasteNew, "nbiItemPasteNew");
            this.nbiItemPasteNew.Name = "nbiItemPasteNew";
            this.nbiItemPasteNew.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItem1_LinkClicked);
            // 
            // nbiPrintItemCertificates
            // 
            this.nbiPrintItemCertificates.CanDrag = false;
            resources.ApplyResources(this.nbiPrintItemCertificates, "nbiPrintItemCertificates");
            this.nbiPrintItemCertificates.Name = "nbiPrintItemCertificates";
            this.nbiPrintItemCertificates.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiPrintItemCertificates_LinkClicked);
            // 
            // nbgInformation
            // 
            resources.ApplyResources(this.nbgInformation, "nbgInformation");
            this.nbgInformation.Expanded = true;
            this.nbgInformation.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.nbgInformation.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiFind),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiLegend)});
            this.nbgInformation.Name = "nbgInformation";
            // 
            // nbiFind
            // 
            this.nbiFind.CanDrag = false;
            resources.ApplyResources(this.nbiFind, "nbiFind");
            this.nbiFind.Name = "nbiFind";
            this.nbiFind.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiFind_LinkClicked);
            // 
            // nbiLegend
            // 
            this.nbiLegend.CanDrag = false;
            resources.ApplyResources(this.nbiLegend, "nbiLegend");
            this.nbiLegend.Name = "nbiLegend";
            this.nbiLegend.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiLegend_LinkClicked);
            // 
            // nbiDeleteLG
            // 
            this.nbiDeleteLG.CanDrag = false;
            resources.ApplyResources(this.nbiDeleteLG, "nbiDeleteLG");
            this.nbiDeleteLG.Name = "nbiDeleteLG";
            this.nbiDeleteLG.Tag = "LEVEL";
            // 
            // nbiCbsExpandAll
            // 
            this.nbiCbsExpandAll.CanDrag = false;
            resources.ApplyResources(this.nbiCbsExpandAll, "nbiCbsExpandAll");
            this.nbiCbsExpandAll.Name = "nbiCbsExpandAll";
            this.nbiCbsExpandAll.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiCbsExpandAll_LinkClicked);
            // 
            // nbiCbsCollapseAll
            // 
            this.nbiCbsCollapseAll.CanDrag = false;
            resources.ApplyResources(this.nbiCbsCollapseAll, "nbiCbsCollapseAll");
            this.nbiCbsCollapseAll.Name = "nbiCbsCollapseAll";
            this.nbiCbsCollapseAll.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiCbsCollapseAll_LinkClicked);
            // 
            // nbiApproveLevel
            // 
            this.nbiApproveLevel.CanDrag = false;
            resources.ApplyResources(this.nbiApproveLevel, "nbiApproveLevel");
            this.nbiApproveLevel.Name = "nbiApproveLevel";
            this.nbiApproveLevel.Visible = false;
            this.nbiApproveLevel.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiApproveLevel_LinkClicked);
            // 
            // nbiReferItem
            // 
            this.nbiReferItem.CanDrag = false;
            resources.ApplyResources(this.nbiReferItem, "nbiReferItem");
            this.nbiReferItem.Name = "nbiReferItem";
            // 
            // nbiPrintCert
            // 
            this.nbiPrintCert.CanDrag = false;
            resources.ApplyResources(this.nbiPrintCert, "nbiPrintCert");
            this.nbiPrintCert.Name = "nbiPrintCert";
            // 
            // grpCBS
            // 
            this.grpCBS.Controls.Add(this.txtCBSName);
            this.grpCBS.Controls.Add(this.txtCRMSName);
            this.grpCBS.Controls.Add(this.txtCBSIssueLevel);
            this.grpCBS.Controls.Add(this.label10);
            this.grpCBS.Controls.Add(this.txtCBSStatus);
            this.grpCBS.Controls.Add(this.label9);
            this.grpCBS.Controls.Add(this.txtCBSRefNo);
            this.grpCBS.Controls.Add(this.label13);
            this.grpCBS.Controls.Add(this.label4);
            resources.ApplyResources(this.grpCBS, "grpCBS");
            this.grpCBS.Name = "grpCBS";
            this.grpCBS.TabStop = false;
            // 
            // txtCBSName
            // 
            resources.ApplyResources(this.txtCBSName, "txtCBSName");
            this.txtCBSName.Name = "txtCBSName";
            this.txtCBSName.ReadOnly = true;
            // 
            // txtCRMSName
            // 
            resources.ApplyResources(this.txtCRMSName, "txtCRMSName");
            this.txtCRMSName.Name = "txtCRMSName";
            this.txtCRMSName.ReadOnly = true;
            // 
            // txtCBSIssueLevel
            // 
            resources.ApplyResources(this.txtCBSIssueLevel, "txtCBSIssueLevel");
            this.txtCBSIssueLevel.Name = "txtCBSIssueLevel";
            this.txtCBSIssueLevel.ReadOnly = true;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // txtCBSStatus
            // 
            resources.ApplyResources(this.txtCBSStatus, "txtCBSStatus");
            this.txtCBSStatus.Name = "txtCBSStatus";
            this.txtCBSStatus.ReadOnly = true;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label9.Name = "label9";
            // 
            // txtCBSRefNo
            // 
            resources.ApplyResources(this.txtCBSRefNo, "txtCBSRefNo");
            this.txtCBSRefNo.Name = "txtCBSRefNo";
            this.txtCBSRefNo.ReadOnly = true;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // grpProject
            // 
            this.grpProject.Controls.Add(this.label6);
            this.grpProject.Controls.Add(this.txtCBS_NAME);
            this.grpProject.Controls.Add(this.txtCBSRef_No);
            this.grpProject.Controls.Add(this.label5);
            this.grpProject.Controls.Add(this.txtWBSCode);
            this.grpProject.Controls.Add(this.txtProjectEnd);
            this.grpProject.Controls.Add(this.label1);
            this.grpProject.Controls.Add(this.label20);
            this.grpProject.Controls.Add(this.txtProjectDuration);
            this.grpProject.Controls.Add(this.txtOrderName);
            this.grpProject.Controls.Add(this.txtOrderNo);
            this.grpProject.Controls.Add(this.label18);
            this.grpProject.Controls.Add(this.label3);
            this.grpProject.Controls.Add(this.label2);
            resources.ApplyResources(this.grpProject, "grpProject");
            this.grpProject.Name = "grpProject";
            this.grpProject.TabStop = false;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtCBS_NAME
            // 
            resources.ApplyResources(this.txtCBS_NAME, "txtCBS_NAME");
            this.txtCBS_NAME.Name = "txtCBS_NAME";
            this.txtCBS_NAME.ReadOnly = true;
            // 
            // txtCBSRef_No
            // 
            resources.ApplyResources(this.txtCBSRef_No, "txtCBSRef_No");
            this.txtCBSRef_No.Name = "txtCBSRef_No";
            this.txtCBSRef_No.ReadOnly = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtWBSCode
            // 
            resources.ApplyResources(this.txtWBSCode, "txtWBSCode");
            this.txtWBSCode.Name = "txtWBSCode";
            this.txtWBSCode.ReadOnly = true;
            // 
            // txtProjectEnd
            // 
            resources.ApplyResources(this.txtProjectEnd, "txtProjectEnd");
            this.txtProjectEnd.Name = "txtProjectEnd";
            this.txtProjectEnd.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // txtProjectDuration
            // 
            resources.ApplyResources(this.txtProjectDuration, "txtProjectDuration");
            this.txtProjectDuration.Name = "txtProjectDuration";
            this.txtProjectDuration.ReadOnly = true;
            // 
            // txtOrderName
            // 
            resources.ApplyResources(this.txtOrderName, "txtOrderName");
            this.txtOrderName.Name = "txtOrderName";
            this.txtOrderName.ReadOnly = true;
            // 
            // txtOrderNo
            // 
            resources.ApplyResources(this.txtOrderNo, "txtOrderNo");
            this.txtOrderNo.Name = "txtOrderNo";
            this.txtOrderNo.ReadOnly = true;
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lblDropBox
            // 
            this.lblDropBox.AllowDrop = true;
            this.lblDropBox.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblDropBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDropBox.ForeColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.lblDropBox, "lblDropBox");
            this.lblDropBox.Name = "lblDropBox";
            this.lblDropBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.lblDropBox_DragDrop);
            this.lblDropBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.lblDropBox_DragEnter);
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.lnkReleaseLock);
            this.panel3.Controls.Add(this.lblLocked);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // lnkReleaseLock
            // 
            resources.ApplyResources(this.lnkReleaseLock, "lnkReleaseLock");
            this.lnkReleaseLock.Name = "lnkReleaseLock";
            this.lnkReleaseLock.TabStop = true;
            this.lnkReleaseLock.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkReleaseLock_LinkClicked);
            // 
            // lblLocked
            // 
            resources.ApplyResources(this.lblLocked, "lblLocked");
            this.lblLocked.ForeColor = System.Drawing.Color.Red;
            this.lblLocked.Name = "lblLocked";
            // 
            // xtlLevels
            // 
            this.xtlLevels.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.triIcon,
            this.tlcCBSID,
            this.tlcNODE_ID,
            this.tlcPARENT_ID,
            this.tlcPercentage,
            this.tlcNODE_NAME,
            this.tlcNODE_STATUS,
            this.tlcNODE_TYPE,
            this.tlcNODE_CODE,
            this.tlcNODE_STRING,
            this.tlcSUB_LEVEL_MAX_COUNT,
            this.tlcLAST_EDITED_ON,
            this.tlcLAST_EDITED_BY,
            this.tlcAPPROVED_ON,
            this.tlcAPPROVED_BY,
            this.tlcREVISED_ON,
            this.tlcREVISED_BY,
            this.CBS_LEVEL_ID,
            this.tlcSL_NO,
            this.tlcLinkRefType,
            this.tlcItemClass,
            this.tlcNodeTypeIcon,
            this.tlcNODE_LEVEL_NO});
            this.xtlLevels.ImageIndexFieldName = "";
            this.xtlLevels.KeyFieldName = "";
            resources.ApplyResources(this.xtlLevels, "xtlLevels");
            this.xtlLevels.Name = "xtlLevels";
            this.xtlLevels.OptionsBehavior.AutoChangeParent = false;
            this.xtlLevels.OptionsBehavior.PopulateServiceColumns = true;
            this.xtlLevels.OptionsMenu.EnableColumnMenu = false;
            this.xtlLevels.OptionsMenu.EnableFooterMenu = false;
            this.xtlLevels.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlLevels.OptionsSelection.MultiSelect = true;
            this.xtlLevels.OptionsView.AutoWidth = false;
            this.xtlLevels.ParentFieldName = "";
            this.xtlLevels.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ripProgress,
            this.repositoryItemImageComboBox1,
            this.repositoryItemTextEdit1});
            this.xtlLevels.SelectImageList = this.imgIcons;
            this.xtlLevels.ToolTipController = this.toolTipController1;
            this.xtlLevels.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlLevels_FocusedNodeChanged);
            this.xtlLevels.ValidateNode += new DevExpress.XtraTreeList.ValidateNodeEventHandler(this.xtlLevels_ValidateNode);
            this.xtlLevels.CustomDrawNodeImages += new DevExpress.XtraTreeList.CustomDrawNodeImagesEventHandler(this.xtlLevels_CustomDrawNodeImages);
            this.xtlLevels.Click += new System.EventHandler(this.xtlLevels_Click);
            this.xtlLevels.DoubleClick += new System.EventHandler(this.xtlLevels_DoubleClick);
            this.xtlLevels.MouseClick += new System.Windows.Forms.MouseEventHandler(this.xtlLevels_MouseClick);
            this.xtlLevels.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.xtlLevels_MouseDoubleClick);
            this.xtlLevels.Validating += new System.ComponentModel.CancelEventHandler(this.xtlLevels_Validating);
            // 
            // triIcon
            // 
            resources.ApplyResources(this.triIcon, "triIcon");
            this.triIcon.ColumnEdit = this.repositoryItemImageComboBox1;
            this.triIcon.FieldName = "NODE_STATUS";
            this.triIcon.Name = "triIcon";
            this.triIcon.OptionsColumn.AllowEdit = false;
            this.triIcon.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.triIcon.OptionsColumn.AllowSort = false;
            this.triIcon.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // repositoryItemImageComboBox1
            // 
            resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))))});
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(((string)(resources.GetObject("repositoryItemImageComboBox1.Items"))), ((object)(resources.GetObject("repositoryItemImageComboBox1.Items1"))), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(((string)(resources.GetObject("repositoryItemImageComboBox1.Items3"))), ((object)(resources.GetObject("repositoryItemImageComboBox1.Items4"))), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(((string)(resources.GetObject("repositoryItemImageComboBox1.Items6"))), ((object)(resources.GetObject("repositoryItemImageComboBox1.Items7"))), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items8"))))});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.repositoryItemImageComboBox1.SmallImages = this.imgNodeStatusIcons;
            // 
            // imgNodeStatusIcons
            // 
            this.imgNodeStatusIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgNodeStatusIcons.ImageStream")));
            this.imgNodeStatusIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imgNodeStatusIcons.Images.SetKeyName(0, "");
            this.imgNodeStatusIcons.Images.SetKeyName(1, "");
            this.imgNodeStatusIcons.Images.SetKeyName(2, "");
            // 
            // tlcCBSID
            // 
            resources.ApplyResources(this.tlcCBSID, "tlcCBSID");
            this.tlcCBSID.FieldName = "CBS_ID";
            this.tlcCBSID.Name = "tlcCBSID";
            this.tlcCBSID.OptionsColumn.AllowEdit = false;
            this.tlcCBSID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCBSID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcNODE_ID
            // 
            resources.ApplyResources(this.tlcNODE_ID, "tlcNODE_ID");
            this.tlcNODE_ID.FieldName = "NODE_ID";
            this.tlcNODE_ID.Name = "tlcNODE_ID";
            this.tlcNODE_ID.OptionsColumn.AllowEdit = false;
            this.tlcNODE_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcNODE_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPARENT_ID
            // 
            resources.ApplyResources(this.tlcPARENT_ID, "tlcPARENT_ID");
            this.tlcPARENT_ID.FieldName = "PARENT_NODE_ID";
            this.tlcPARENT_ID.Name = "tlcPARENT_ID";
            this.tlcPARENT_ID.OptionsColumn.AllowEdit = false;
            this.tlcPARENT_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPARENT_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPercentage
            // 
            resources.ApplyResources(this.tlcPercentage, "tlcPercentage");
            this.tlcPercentage.ColumnEdit = this.ripProgress;
            this.tlcPercentage.FieldName = "PROGRESS_PERCENTAGE";
            this.tlcPercentage.Name = "tlcPercentage";
            this.tlcPercentage.OptionsColumn.AllowEdit = false;
            // 
            // ripProgress
            // 
            this.ripProgress.Name = "ripProgress";
            this.ripProgress.ShowTitle = true;
            // 
            // tlcNODE_NAME
            // 
            resources.ApplyResources(this.tlcNODE_NAME, "tlcNODE_NAME");
            this.tlcNODE_NAME.ColumnEdit = this.repositoryItemTextEdit1;
            this.tlcNODE_NAME.FieldName = "NODE_NAME";
            this.tlcNODE_NAME.Name = "tlcNODE_NAME";
            this.tlcNODE_NAME.OptionsColumn.AllowEdit = false;
            this.tlcNODE_NAME.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.MaxLength = 128;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // tlcNODE_STATUS
            // 
            resources.ApplyResources(this.tlcNODE_STATUS, "tlcNODE_STATUS");
            this.tlcNODE_STATUS.FieldName = "NODE_STATUS_STR";
            this.tlcNODE_STATUS.Name = "tlcNODE_STATUS";
            this.tlcNODE_STATUS.OptionsColumn.AllowEdit = false;
            this.tlcNODE_STATUS.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcNODE_TYPE
            // 
            resources.ApplyResources(this.tlcNODE_TYPE, "tlcNODE_TYPE");
            this.tlcNODE_TYPE.FieldName = "NODE_TYPE";
            this.tlcNODE_TYPE.Name = "tlcNODE_TYPE";
            this.tlcNODE_TYPE.OptionsColumn.AllowEdit = false;
            this.tlcNODE_TYPE.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcNODE_TYPE.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcNODE_CODE
            // 
            resources.ApplyResources(this.tlcNODE_CODE, "tlcNODE_CODE");
            this.tlcNODE_CODE.FieldName = "NODE_CODE";
            this.tlcNODE_CODE.Name = "tlcNODE_CODE";
            this.tlcNODE_CODE.OptionsColumn.AllowEdit = false;
            this.tlcNODE_CODE.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcNODE_CODE.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcNODE_STRING
            // 
            resources.ApplyResources(this.tlcNODE_STRING, "tlcNODE_STRING");
            this.tlcNODE_STRING.FieldName = "NODE_STRING";
            this.tlcNODE_STRING.Name = "tlcNODE_STRING";
            this.tlcNODE_STRING.OptionsColumn.AllowEdit = false;
            this.tlcNODE_STRING.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcSUB_LEVEL_MAX_COUNT
            // 
            resources.ApplyResources(this.tlcSUB_LEVEL_MAX_COUNT, "tlcSUB_LEVEL_MAX_COUNT");
            this.tlcSUB_LEVEL_MAX_COUNT.FieldName = "SUB_LEVEL_MAX_COUNT";
            this.tlcSUB_LEVEL_MAX_COUNT.Name = "tlcSUB_LEVEL_MAX_COUNT";
            this.tlcSUB_LEVEL_MAX_COUNT.OptionsColumn.AllowEdit = false;
            this.tlcSUB_LEVEL_MAX_COUNT.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSUB_LEVEL_MAX_COUNT.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLAST_EDITED_ON
            // 
            resources.ApplyResources(this.tlcLAST_EDITED_ON, "tlcLAST_EDITED_ON");
            this.tlcLAST_EDITED_ON.FieldName = "LAST_EDITED_ON";
            this.tlcLAST_EDITED_ON.Name = "tlcLAST_EDITED_ON";
            this.tlcLAST_EDITED_ON.OptionsColumn.AllowEdit = false;
            this.tlcLAST_EDITED_ON.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLAST_EDITED_ON.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLAST_EDITED_BY
            // 
            resources.ApplyResources(this.tlcLAST_EDITED_BY, "tlcLAST_EDITED_BY");
            this.tlcLAST_EDITED_BY.FieldName = "LAST_EDITED_BY";
            this.tlcLAST_EDITED_BY.Name = "tlcLAST_EDITED_BY";
            this.tlcLAST_EDITED_BY.OptionsColumn.AllowEdit = false;
            this.tlcLAST_EDITED_BY.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLAST_EDITED_BY.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcAPPROVED_ON
            // 
            resources.ApplyResources(this.tlcAPPROVED_ON, "tlcAPPROVED_ON");
            this.tlcAPPROVED_ON.FieldName = "APPROVED_ON";
            this.tlcAPPROVED_ON.Name = "tlcAPPROVED_ON";
            this.tlcAPPROVED_ON.OptionsColumn.AllowEdit = false;
            this.tlcAPPROVED_ON.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcAPPROVED_ON.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcAPPROVED_BY
            // 
            resources.ApplyResources(this.tlcAPPROVED_BY, "tlcAPPROVED_BY");
            this.tlcAPPROVED_BY.FieldName = "APPROVED_BY";
            this.tlcAPPROVED_BY.Name = "tlcAPPROVED_BY";
            this.tlcAPPROVED_BY.OptionsColumn.AllowEdit = false;
            this.tlcAPPROVED_BY.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcAPPROVED_BY.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcREVISED_ON
            // 
            resources.ApplyResources(this.tlcREVISED_ON, "tlcREVISED_ON");
            this.tlcREVISED_ON.FieldName = "REVISED_ON";
            this.tlcREVISED_ON.Name = "tlcREVISED_ON";
            this.tlcREVISED_ON.OptionsColumn.AllowEdit = false;
            this.tlcREVISED_ON.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcREVISED_ON.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcREVISED_BY
            // 
            resources.ApplyResources(this.tlcREVISED_BY, "tlcREVISED_BY");
            this.tlcREVISED_BY.FieldName = "REVISED_BY";
            this.tlcREVISED_BY.Name = "tlcREVISED_BY";
            this.tlcREVISED_BY.OptionsColumn.AllowEdit = false;
            this.tlcREVISED_BY.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcREVISED_BY.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // CBS_LEVEL_ID
            // 
            resources.ApplyResources(this.CBS_LEVEL_ID, "CBS_LEVEL_ID");
            this.CBS_LEVEL_ID.FieldName = "CBS_LEVELS_ID";
            this.CBS_LEVEL_ID.Name = "CBS_LEVEL_ID";
            this.CBS_LEVEL_ID.OptionsColumn.AllowEdit = false;
            this.CBS_LEVEL_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.CBS_LEVEL_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSL_NO
            // 
            resources.ApplyResources(this.tlcSL_NO, "tlcSL_NO");
            this.tlcSL_NO.FieldName = "SL_NO";
            this.tlcSL_NO.Name = "tlcSL_NO";
            this.tlcSL_NO.OptionsColumn.AllowEdit = false;
            this.tlcSL_NO.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSL_NO.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLinkRefType
            // 
            resources.ApplyResources(this.tlcLinkRefType, "tlcLinkRefType");
            this.tlcLinkRefType.FieldName = "LINK_REF_TYPE";
            this.tlcLinkRefType.Name = "tlcLinkRefType";
            this.tlcLinkRefType.OptionsColumn.AllowEdit = false;
            this.tlcLinkRefType.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLinkRefType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcItemClass
            // 
            resources.ApplyResources(this.tlcItemClass, "tlcItemClass");
            this.tlcItemClass.FieldName = "ITEM_CLASS_ID";
            this.tlcItemClass.Name = "tlcItemClass";
            this.tlcItemClass.OptionsColumn.AllowEdit = false;
            this.tlcItemClass.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcItemClass.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcNodeTypeIcon
            // 
            resources.ApplyResources(this.tlcNodeTypeIcon, "tlcNodeTypeIcon");
            this.tlcNodeTypeIcon.FieldName = "NODE_TYPE_ICON";
            this.tlcNodeTypeIcon.Name = "tlcNodeTypeIcon";
            this.tlcNodeTypeIcon.OptionsColumn.AllowEdit = false;
            this.tlcNodeTypeIcon.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcNodeTypeIcon.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcNODE_LEVEL_NO
            // 
            resources.ApplyResources(this.tlcNODE_LEVEL_NO, "tlcNODE_LEVEL_NO");
            this.tlcNODE_LEVEL_NO.FieldName = "NODE_LEVEL_NO";
            this.tlcNODE_LEVEL_NO.Name = "tlcNODE_LEVEL_NO";
            this.tlcNODE_LEVEL_NO.OptionsColumn.AllowEdit = false;
            this.tlcNODE_LEVEL_NO.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcNODE_LEVEL_NO.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // imgIcons
            // 
            this.imgIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgIcons.ImageStream")));
            this.imgIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imgIcons.Images.SetKeyName(0, "Blue Folder XP.ico");
            this.imgIcons.Images.SetKeyName(1, "Group.ico");
            this.imgIcons.Images.SetKeyName(2, "Cube.ico");
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // cmnuLevelMenu
            // 
            this.cmnuLevelMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddLevel,
            this.tsmDelete,
            this.tsmCreatePlan,
            this.tsmAddGroupRecords,
            this.mnuShowGroupDetails,
            this.tsmPasteNewItem,
            this.tsmPasteRefItem,
            this.mnuViewLevel,
            this.tsmImportLevelItems,
            this.tsmPrintLevelCertificates,
            this.statusRecordsToolStripMenuItem,
            this.takeOverSummaryToolStripMenuItem});
            this.cmnuLevelMenu.Name = "cmnuTasks";
            resources.ApplyResources(this.cmnuLevelMenu, "cmnuLevelMenu");
            // 
            // mnuAddLevel
            // 
            resources.ApplyResources(this.mnuAddLevel, "mnuAddLevel");
            this.mnuAddLevel.Name = "mnuAddLevel";
            this.mnuAddLevel.Click += new System.EventHandler(this.mnuAddLevel_Click);
            // 
            // tsmDelete
            // 
            resources.ApplyResources(this.tsmDelete, "tsmDelete");
            this.tsmDelete.Name = "tsmDelete";
            this.tsmDelete.Click += new System.EventHandler(this.tsmDelete_Click);
            // 
            // tsmCreatePlan
            // 
            resources.ApplyResources(this.tsmCreatePlan, "tsmCreatePlan");
            this.tsmCreatePlan.Name = "tsmCreatePlan";
            this.tsmCreatePlan.Click += new System.EventHandler(this.tsmCreatePlan_Click);
            // 
            // tsmAddGroupRecords
            // 
            resources.ApplyResources(this.tsmAddGroupRecords, "tsmAddGroupRecords");
            this.tsmAddGroupRecords.Name = "tsmAddGroupRecords";
            this.tsmAddGroupRecords.Click += new System.EventHandler(this.tsmAddGroupRecords_Click);
            // 
            // mnuShowGroupDetails
            // 
            resources.ApplyResources(this.mnuShowGroupDetails, "mnuShowGroupDetails");
            this.mnuShowGroupDetails.Name = "mnuShowGroupDetails";
            this.mnuShowGroupDetails.Click += new System.EventHandler(this.mnuShowGroupDetails_Click);
            // 
            // tsmPasteNewItem
            // 
            resources.ApplyResources(this.tsmPasteNewItem, "tsmPasteNewItem");
            this.tsmPasteNewItem.Name = "tsmPasteNewItem";
            this.tsmPasteNewItem.Click += new System.EventHandler(this.tsmPasteNewItem_Click);
            // 
            // tsmPasteRefItem
            // 
            resources.ApplyResources(this.tsmPasteRefItem, "tsmPasteRefItem");
            this.tsmPasteRefItem.Name = "tsmPasteRefItem";
            this.tsmPasteRefItem.Click += new System.EventHandler(this.tsmPasteRefItem_Click);
            // 
            // mnuViewLevel
            // 
            resources.ApplyResources(this.mnuViewLevel, "mnuViewLevel");
            this.mnuViewLevel.Name = "mnuViewLevel";
            this.mnuViewLevel.Click += new System.EventHandler(this.mnuViewLevel_Click);
            // 
            // tsmImportLevelItems
            // 
            resources.ApplyResources(this.tsmImportLevelItems, "tsmImportLevelItems");
            this.tsmImportLevelItems.Name = "tsmImportLevelItems";
            this.tsmImportLevelItems.Click += new System.EventHandler(this.tsmImportLevelItems_Click);
            // 
            // tsmPrintLevelCertificates
            // 
            resources.ApplyResources(this.tsmPrintLevelCertificates, "tsmPrintLevelCertificates");
            this.tsmPrintLevelCertificates.Name = "tsmPrintLevelCertificates";
            this.tsmPrintLevelCertificates.Click += new System.EventHandler(this.tsmPrintLevelCertificates_Click);
            // 
            // statusRecordsToolStripMenuItem
            // 
            resources.ApplyResources(this.statusRecordsToolStripMenuItem, "statusRecordsToolStripMenuItem");
            this.statusRecordsToolStripMenuItem.Name = "statusRecordsToolStripMenuItem";
            this.statusRecordsToolStripMenuItem.Click += new System.EventHandler(this.statusRecordsToolStripMenuItem_Click);
            // 
            // takeOverSummaryToolStripMenuItem
            // 
            resources.ApplyResources(this.takeOverSummaryToolStripMenuItem, "takeOverSummaryToolStripMenuItem");
            this.takeOverSummaryToolStripMenuItem.Name = "takeOverSummaryToolStripMenuItem";
            this.takeOverSummaryToolStripMenuItem.Click += new System.EventHandler(this.takeOverSummaryToolStripMenuItem_Click);
            // 
            // cmnuItemMenu
            // 
            this.cmnuItemMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditItem,
            this.mnuCopyItem,
            this.mnuPasteItem,
            this.mnuPasterNew,
            this.mnuDeleteItem,
            this.mnuPrintItemRecords});
            this.cmnuItemMenu.Name = "cmnuTasks";
            resources.ApplyResources(this.cmnuItemMenu, "cmnuItemMenu");
            // 
            // mnuEditItem
            // 
            resources.ApplyResources(this.mnuEditItem, "mnuEditItem");
            this.mnuEditItem.Name = "mnuEditItem";
            this.mnuEditItem.Click += new System.EventHandler(this.mnuEditItem_Click);
            // 
            // mnuCopyItem
            // 
            resources.ApplyResources(this.mnuCopyItem, "mnuCopyItem");
            this.mnuCopyItem.Name = "mnuCopyItem";
            this.mnuCopyItem.Click += new System.EventHandler(this.mnuCopyItem_Click);
            // 
            // mnuPasteItem
            // 
            resources.ApplyResources(this.mnuPasteItem, "mnuPasteItem");
            this.mnuPasteItem.Name = "mnuPasteItem";
            this.mnuPasteItem.Click += new System.EventHandler(this.mnuPasteItem_Click);
            this.mnuPasteItem.DisplayStyleChanged += new System.EventHandler(this.mnuPasteItem_DisplayStyleChanged);
            // 
            // mnuPasterNew
            // 
            resources.ApplyResources(this.mnuPasterNew, "mnuPasterNew");
            this.mnuPasterNew.Name = "mnuPasterNew";
            this.mnuPasterNew.Click += new System.EventHandler(this.mnuPasterNew_Click);
            // 
            // mnuDeleteItem
            // 
            resources.ApplyResources(this.mnuDeleteItem, "mnuDeleteItem");
            this.mnuDeleteItem.Name = "mnuDeleteItem";
            this.mnuDeleteItem.Click += new System.EventHandler(this.mnuDeleteItem_Click);
            // 
            // mnuPrintItemRecords
            // 
            resources.ApplyResources(this.mnuPrintItemRecords, "mnuPrintItemRecords");
            this.mnuPrintItemRecords.Name = "mnuPrintItemRecords";
            this.mnuPrintItemRecords.Click += new System.EventHandler(this.mnuPrintItemRecords_Click);
            // 
            // splitContainer3
            // 
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.panel8);
            this.splitContainer3.Panel2.Controls.Add(this.panel7);
            this.splitContainer3.Panel2.Controls.Add(this.pnlLocked1);
            this.splitContainer3.Panel2.Controls.Add(this.pnlFindNode);
            this.splitContainer3.Panel2.Controls.Add(this.panel4);
            // 
            // panel8
            // 
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Controls.Add(this.xtlLevels);
            this.panel8.Controls.Add(this.grdLevels);
            this.panel8.Name = "panel8";
            // 
            // grdLevels
            // 
            gridLevelNode1.RelationName = "Level1";
            this.grdLevels.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            resources.ApplyResources(this.grdLevels, "grdLevels");
            this.grdLevels.MainView = this.gvLevels;
            this.grdLevels.Name = "grdLevels";
            this.grdLevels.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvLevels});
            // 
            // gvLevels
            // 
            this.gvLevels.Appearance.GroupRow.BackColor = System.Drawing.SystemColors.Window;
            this.gvLevels.Appearance.GroupRow.Options.UseBackColor = true;
            this.gvLevels.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grcCBS_ID,
            this.grcNode_ID,
            this.grcPARENT_ID,
            this.grcNode_Name,
            this.grcNode_Type,
            this.grcNode_Status,
            this.grcIcon,
            this.grcNodeCode,
            this.grcNode_String,
            this.grcSUB_LEVEL_MAX_COUNT,
            this.grcLastEditedon,
            this.grcLAST_EDITED_by,
            this.grcApproveOn,
            this.grcApprovedBy,
            this.grcREVISED_ON,
            this.grcREVISED_BY,
            this.grcIssueLevel,
            this.grcSL_NO,
            this.grdClass});
            this.gvLevels.GridControl = this.grdLevels;
            resources.ApplyResources(this.gvLevels, "gvLevels");
            this.gvLevels.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gvLevels.GroupSummary"))), resources.GetString("gvLevels.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gvLevels.GroupSummary2"))), resources.GetString("gvLevels.GroupSummary3"))});
            this.gvLevels.Name = "gvLevels";
            this.gvLevels.OptionsBehavior.Editable = false;
            this.gvLevels.OptionsCustomization.AllowFilter = false;
            this.gvLevels.OptionsMenu.EnableColumnMenu = false;
            this.gvLevels.OptionsMenu.EnableFooterMenu = false;
            this.gvLevels.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvLevels.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvLevels.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gvLevels.OptionsSelection.MultiSelect = true;
            this.gvLevels.OptionsView.ColumnAutoWidth = false;
            this.gvLevels.DoubleClick += new System.EventHandler(this.gvLevels_DoubleClick);
            // 
            // grcCBS_ID
            // 
            resources.ApplyResources(this.grcCBS_ID, "grcCBS_ID");
            this.grcCBS_ID.FieldName = "CBS_ID";
            this.grcCBS_ID.Name = "grcCBS_ID";
            this.grcCBS_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcNode_ID
            // 
            resources.ApplyResources(this.grcNode_ID, "grcNode_ID");
            this.grcNode_ID.FieldName = "NODE_ID";
            this.grcNode_ID.Name = "grcNode_ID";
            this.grcNode_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcPARENT_ID
            // 
            resources.ApplyResources(this.grcPARENT_ID, "grcPARENT_ID");
            this.grcPARENT_ID.FieldName = "PARENT_NODE_ID";
            this.grcPARENT_ID.Name = "grcPARENT_ID";
            this.grcPARENT_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcNode_Name
            // 
            resources.ApplyResources(this.grcNode_Name, "grcNode_Name");
            this.grcNode_Name.FieldName = "NODE_NAME";
            this.grcNode_Name.Name = "grcNode_Name";
            this.grcNode_Name.OptionsColumn.AllowMove = false;
            this.grcNode_Name.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.grcNode_Name.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcNode_Type
            // 
            resources.ApplyResources(this.grcNode_Type, "grcNode_Type");
            this.grcNode_Type.FieldName = "NODE_TYPE";
            this.grcNode_Type.Name = "grcNode_Type";
            this.grcNode_Type.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcNode_Status
            // 
            resources.ApplyResources(this.grcNode_Status, "grcNode_Status");
            this.grcNode_Status.FieldName = "NODE_STATUS";
            this.grcNode_Status.Name = "grcNode_Status";
            this.grcNode_Status.OptionsColumn.AllowMove = false;
            this.grcNode_Status.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcIcon
            // 
            this.grcIcon.Name = "grcIcon";
            this.grcIcon.OptionsColumn.AllowMove = false;
            this.grcIcon.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.grcIcon, "grcIcon");
            // 
            // grcNodeCode
            // 
            resources.ApplyResources(this.grcNodeCode, "grcNodeCode");
            this.grcNodeCode.FieldName = "NODE_CODE";
            this.grcNodeCode.Name = "grcNodeCode";
            this.grcNodeCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcNode_String
            // 
            resources.ApplyResources(this.grcNode_String, "grcNode_String");
            this.grcNode_String.FieldName = "NODE_STRING";
            this.grcNode_String.Name = "grcNode_String";
            this.grcNode_String.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcSUB_LEVEL_MAX_COUNT
            // 
            resources.ApplyResources(this.grcSUB_LEVEL_MAX_COUNT, "grcSUB_LEVEL_MAX_COUNT");
            this.grcSUB_LEVEL_MAX_COUNT.FieldName = "SUB_LEVEL_MAX_COUNT";
            this.grcSUB_LEVEL_MAX_COUNT.Name = "grcSUB_LEVEL_MAX_COUNT";
            this.grcSUB_LEVEL_MAX_COUNT.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcLastEditedon
            // 
            resources.ApplyResources(this.grcLastEditedon, "grcLastEditedon");
            this.grcLastEditedon.FieldName = "LAST_EDITED_ON";
            this.grcLastEditedon.Name = "grcLastEditedon";
            // 
            // grcLAST_EDITED_by
            // 
            resources.ApplyResources(this.grcLAST_EDITED_by, "grcLAST_EDITED_by");
            this.grcLAST_EDITED_by.FieldName = "LAST_EDITED_BY";
            this.grcLAST_EDITED_by.Name = "grcLAST_EDITED_by";
            // 
            // grcApproveOn
            // 
            resources.ApplyResources(this.grcApproveOn, "grcApproveOn");
            this.grcApproveOn.FieldName = "APPROVED_ON";
            this.grcApproveOn.Name = "grcApproveOn";
            // 
            // grcApprovedBy
            // 
            resources.ApplyResources(this.grcApprovedBy, "grcApprovedBy");
            this.grcApprovedBy.FieldName = "APPROVED_BY";
            this.grcApprovedBy.Name = "grcApprovedBy";
            // 
            // grcREVISED_ON
            // 
            resources.ApplyResources(this.grcREVISED_ON, "grcREVISED_ON");
            this.grcREVISED_ON.FieldName = "REVISED_ON";
            this.grcREVISED_ON.Name = "grcREVISED_ON";
            // 
            // grcREVISED_BY
            // 
            resources.ApplyResources(this.grcREVISED_BY, "grcREVISED_BY");
            this.grcREVISED_BY.FieldName = "REVISED_BY";
            this.grcREVISED_BY.Name = "grcREVISED_BY";
            // 
            // grcIssueLevel
            // 
            resources.ApplyResources(this.grcIssueLevel, "grcIssueLevel");
            this.grcIssueLevel.FieldName = "ISSUE_LEVEL";
            this.grcIssueLevel.Name = "grcIssueLevel";
            // 
            // grcSL_NO
            // 
            resources.ApplyResources(this.grcSL_NO, "grcSL_NO");
            this.grcSL_NO.FieldName = "SL_NO";
            this.grcSL_NO.Name = "grcSL_NO";
            this.grcSL_NO.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdClass
            // 
            resources.ApplyResources(this.grdClass, "grdClass");
            this.grdClass.FieldName = "ITEM_CLASS_TYPE";
            this.grdClass.Name = "grdClass";
            this.grdClass.OptionsColumn.AllowIncrementalSearch = false;
            this.grdClass.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.lblDropBox);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // pnlLocked1
            // 
            this.pnlLocked1.Controls.Add(this.panel3);
            resources.ApplyResources(this.pnlLocked1, "pnlLocked1");
            this.pnlLocked1.Name = "pnlLocked1";
            // 
            // pnlFindNode
            // 
            this.pnlFindNode.Controls.Add(this.tsFindTask);
            resources.ApplyResources(this.pnlFindNode, "pnlFindNode");
            this.pnlFindNode.Name = "pnlFindNode";
            // 
            // tsFindTask
            // 
            resources.ApplyResources(this.tsFindTask, "tsFindTask");
            this.tsFindTask.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFindClose,
            this.toolStripLabel1,
            this.tsmFindText,
            this.tsmPriority,
            this.tsmFindIn,
            this.tsmFindCriteria,
            this.tsmFind,
            this.tsmFindPrevious,
            this.tsmFindClear});
            this.tsFindTask.Name = "tsFindTask";
            // 
            // tsmFindClose
            // 
            this.tsmFindClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsmFindClose, "tsmFindClose");
            this.tsmFindClose.Name = "tsmFindClose";
            this.tsmFindClose.Click += new System.EventHandler(this.tsmFindClose_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // tsmFindText
            // 
            this.tsmFindText.Name = "tsmFindText";
            resources.ApplyResources(this.tsmFindText, "tsmFindText");
            this.tsmFindText.Sorted = true;
            this.tsmFindText.SelectedIndexChanged += new System.EventHandler(this.tsmFindText_SelectedIndexChanged);
            this.tsmFindText.TextChanged += new System.EventHandler(this.tsmFindText_TextChanged);
            // 
            // tsmPriority
            // 
            this.tsmPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsmPriority.Items.AddRange(new object[] {
            resources.GetString("tsmPriority.Items"),
            resources.GetString("tsmPriority.Items1"),
            resources.GetString("tsmPriority.Items2")});
            this.tsmPriority.Name = "tsmPriority";
            resources.ApplyResources(this.tsmPriority, "tsmPriority");
            // 
            // tsmFindIn
            // 
            this.tsmFindIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.tsmFindIn, "tsmFindIn");
            this.tsmFindIn.Name = "tsmFindIn";
            // 
            // tsmFindCriteria
            // 
            this.tsmFindCriteria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsmFindCriteria.Name = "tsmFindCriteria";
            resources.ApplyResources(this.tsmFindCriteria, "tsmFindCriteria");
            this.tsmFindCriteria.Sorted = true;
            this.tsmFindCriteria.SelectedIndexChanged += new System.EventHandler(this.tsmFindCriteria_SelectedIndexChanged);
            // 
            // tsmFind
            // 
            resources.ApplyResources(this.tsmFind, "tsmFind");
            this.tsmFind.Name = "tsmFind";
            this.tsmFind.Click += new System.EventHandler(this.tsmFind_Click);
            // 
            // tsmFindPrevious
            // 
            resources.ApplyResources(this.tsmFindPrevious, "tsmFindPrevious");
            this.tsmFindPrevious.Name = "tsmFindPrevious";
            this.tsmFindPrevious.Click += new System.EventHandler(this.tsmFindPrevious_Click);
            // 
            // tsmFindClear
            // 
            resources.ApplyResources(this.tsmFindClear, "tsmFindClear");
            this.tsmFindClear.Name = "tsmFindClear";
            this.tsmFindClear.Click += new System.EventHandler(this.tsmFindClear_Click);
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Controls.Add(this.grpCBS);
            this.panel4.Controls.Add(this.grpProject);
            this.panel4.Name = "panel4";
            // 
            // frmCBSMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer3);
            this.Controls.Add(this.tsCBS);
            this.KeyPreview = true;
            this.Name = "frmCBSMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCBSMain_FormClosing);
            this.Load += new System.EventHandler(this.frmCBSMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmCBSMain_KeyDown);
            this.Resize += new System.EventHandler(this.frmCBSMain_Resize);
            this.tsCBS.ResumeLayout(false);
            this.tsCBS.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nbcWbs)).EndInit();
            this.grpCBS.ResumeLayout(false);
            this.grpCBS.PerformLayout();
            this.grpProject.ResumeLayout(false);
            this.grpProject.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLevels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            this.cmnuLevelMenu.ResumeLayout(false);
            this.cmnuItemMenu.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdLevels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLevels)).EndInit();
            this.panel7.ResumeLayout(false);
            this.pnlLocked1.ResumeLayout(false);
            this.pnlFindNode.ResumeLayout(false);
            this.pnlFindNode.PerformLayout();
            this.tsFindTask.ResumeLayout(false);
            this.tsFindTask.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
