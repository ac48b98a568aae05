/*
 * Shows one CBS item in a dialog: its class characteristics, its certificates, where the item and
 * a chosen certificate are used in the tree, and the punch-list files and reference documents
 * attached to it. It also lets the user attach, detach, add, remove and view those files. The
 * constructor only stores the ids and mode. Load creates the security object, fills the
 * characteristic, certificate, item usage and document grids through DisplayItemDetails, and then
 * disables the editing commands in View mode. Choosing a certificate reloads its usage tree and
 * punch list and switches the nav bar items by the certificate's status. Each change handler
 * checks the global write right and then the CBS-level right before writing SQL through the shared
 * Tools object, and sets iOperationsPerformed to 1 on success.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;
using System.Collections.Generic;


namespace CertificationBreakdownStructure
{
	/// <summary>
	/// Summary description for frmCBSItemDetails.
	/// </summary>
	public class frmCBSItemDetails : System.Windows.Forms.Form
	{
		#region Form Controls
		/// <summary>
		/// Declared and laid out by the designer, but no handler in this form reads or binds it.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList treeList1;
		private System.Windows.Forms.GroupBox groupBox1;
		private DevExpress.XtraTreeList.TreeList tlCertificateDetails;
		private DevExpress.XtraTreeList.TreeList tlItemDetails;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCertId;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCertCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCharFieldName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCharName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCertName;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TabControl tbUsageInfo;
		private System.Windows.Forms.TabPage tpItemUsage;
		private System.Windows.Forms.TabPage tpCertificateUsage;
		private System.Windows.Forms.TabPage tpRelDocs;
		private System.Windows.Forms.TabPage tpPunchList;
		private DevExpress.XtraTreeList.TreeList tlRelatedDocuments;
		private DevExpress.XtraTreeList.TreeList tlPunchList;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCharValue;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCharId;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcType;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAttached;

		/// <summary>
		/// Button editor shown in the Attached column of the certificate grid. Its ButtonClick runs
		/// the same attach flow that the nav bar and context menu reuse.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribeAttach;
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraTreeList.TreeList tlItemUsage;
		private DevExpress.XtraTreeList.TreeList tlCertificateUsage;

		/// <summary>
		/// Public result flag. Every successful attach, detach, punch-list add or remove, and
		/// reference document add or remove sets it to 1. Nothing in this form sets it back to 0.
		/// </summary>
		public int iOperationsPerformed =0;
		/// <summary>
		/// Item being shown. The constructor sets it, and it is the ITEM_ID or NODE_ID used in
		/// almost every query and update below.
		/// </summary>
		private int iItemID = -1;
		/// <summary>
		/// Parent node of the item in the CBS tree. It is only passed on to the certificate usage
		/// lookups and to DetachCertificate.
		/// </summary>
		private int iParentNodeId = -1;
		/// <summary>
		/// Stays -1 until DisplayItemDetails reads ITEM_CLASS_ID from the first characteristic row.
		/// The certificate status updates filter on it, so they must run after that load.
		/// </summary>
		private int iItemClassId =-1;
		/// <summary>
		/// CBS the item belongs to. It scopes the level updates, the percentage procedure and the
		/// CBS-level security check.
		/// </summary>
		private int iCBSId =-1;
		/// <summary>
		/// Order id from the constructor. It is only passed to AttachCertificateToItem.
		/// </summary>
		private int iOrderId = -1;
		private int iNodeStatus = -1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAttachmentId;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAttachIdocId;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocDescr;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPuchAttachId;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPuchListFileId;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFileName;
		#region Tools 
		/// <summary>
		/// Shared application tools passed in by reference. They supply data access, message
		/// display, the login name and the application name used as every message box caption.
		/// </summary>
		private Shared.Tools oTools;
		/// <summary>
		/// Operation mode from the constructor. View disables the attach, detach, add and remove
		/// commands in Load, and the menu Opening handlers cancel in that mode.
		/// </summary>
		private Tools.OperationMode oMode;		
		/// <summary>
		/// Created in Load rather than the constructor. Every change handler calls SM_CheckSecurity
		/// on it, so those handlers rely on Load having run first.
		/// </summary>
		private WSecurity.CSecurity oNewSecurity;
		#endregion
		/// <summary>
		/// Filled by Get_Class_Char_Cert_Details. Table 0 holds one row per class characteristic,
		/// and table 1 holds the item's values in columns named by ICHAR_FIELD_NAME.
		/// </summary>
		private DataSet oDsItemDetails = new DataSet();
		/// <summary>
		/// Kept for the life of the form so that adding and removing reference documents can edit
		/// its table 0 in place. The grid is bound to that table's DefaultView, so these edits show
		/// without a fresh query.
		/// </summary>
		private DataSet oDsItemDocs	= new DataSet();
		private System.Windows.Forms.ContextMenuStrip cmnuPuchList;
		private System.Windows.Forms.ToolStripMenuItem tsmPauchAdd;
		private System.Windows.Forms.ToolStripMenuItem tsmPuchRemove;
		private System.Windows.Forms.ToolStripMenuItem tsmPuchView;
		private System.Windows.Forms.ContextMenuStrip cmnuRelatedDocs;
		private System.Windows.Forms.ToolStripMenuItem tsmDocAdd;
		private System.Windows.Forms.ToolStripMenuItem tsmDocRemove;
		private System.Windows.Forms.ToolStripMenuItem tsmDocView;
		private System.Windows.Forms.OpenFileDialog FileDialog;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcItemString;
		private System.Windows.Forms.ContextMenuStrip cmnuCertOptions;
		private System.Windows.Forms.ToolStripMenuItem tsmCertAttach;
		private System.Windows.Forms.ToolStripMenuItem tsmCertView;
		/// <summary>
		/// Scratch flag for the security checks. Each handler sets it from SM_CheckSecurity and
		/// returns when it is false, then resets it to false once the check passes.
		/// </summary>
		private bool bRight = false;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCertDocId;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNodeString;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocumentNo;
		private System.Windows.Forms.ToolStripMenuItem tsmViewTmpl;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTemplateId;
		private System.Windows.Forms.ToolStripMenuItem tsmDetach;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private DevExpress.XtraNavBar.NavBarControl navBarControl1;
		private DevExpress.XtraNavBar.NavBarGroup nbgItemOptions;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private DevExpress.XtraNavBar.NavBarGroup nbgCertificateOptions;
		private DevExpress.XtraNavBar.NavBarItem nbiAttach;
		private DevExpress.XtraNavBar.NavBarItem nbiDetach;
		private DevExpress.XtraNavBar.NavBarItem nbiViewCert;
		private DevExpress.XtraNavBar.NavBarItem nbiViewTmpl;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNodeType;
		private DevExpress.XtraNavBar.NavBarItem nbiEdit;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNodeId;
		#endregion

		/// <summary>
		/// Stores the caller's context only. No data is read until the Load event, so the ids must
		/// be valid by the time the form is shown.
		/// </summary>
		public frmCBSItemDetails(ref Shared.Tools roTools , int viItemID , int viParentId , int viCBSId , int viOrderID, int viNodeStatus , Tools.OperationMode oOPMode)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();			
			oTools 			= roTools;
			iItemID			= viItemID;
			iParentNodeId	= viParentId;
			iCBSId			= viCBSId;
			iOrderId		= viOrderID;
			iNodeStatus		= viNodeStatus;
			oMode			= oOPMode;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCBSItemDetails));
			this.treeList1 = new DevExpress.XtraTreeList.TreeList();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tlCertificateDetails = new DevExpress.XtraTreeList.TreeList();
			this.tlcCertId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcCertCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcCertName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcAttached = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.ribeAttach = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.tlcCertDocId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcDocumentNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcTemplateId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.cmnuCertOptions = new System.Windows.Forms.ContextMenuStrip();
			this.tsmCertAttach = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmDetach = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmCertView = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmViewTmpl = new System.Windows.Forms.ToolStripMenuItem();
			this.tlItemDetails = new DevExpress.XtraTreeList.TreeList();
			this.tlcCharFieldName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcCharName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcCharValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcCharId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tbUsageInfo = new System.Windows.Forms.TabControl();
			this.tpItemUsage = new System.Windows.Forms.TabPage();
			this.tlItemUsage = new DevExpress.XtraTreeList.TreeList();
			this.tlcItemString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcNodeType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tpCertificateUsage = new System.Windows.Forms.TabPage();
			this.tlCertificateUsage = new DevExpress.XtraTreeList.TreeList();
			this.tlcNodeString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcNodeId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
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
			this.nbgItemOptions = new DevExpress.XtraNavBar.NavBarGroup();
			this.nbiEdit = new DevExpress.XtraNavBar.NavBarItem();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tlCertificateDetails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ribeAttach)).BeginInit();
			this.cmnuCertOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tlItemDetails)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.tbUsageInfo.SuspendLayout();
			this.tpItemUsage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tlItemUsage)).BeginInit();
			this.tpCertificateUsage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tlCertificateUsage)).BeginInit();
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
			// treeList1
			// 
			resources.ApplyResources(this.treeList1, "treeList1");
			this.treeList1.Name = "treeList1";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.tlCertificateDetails);
			this.groupBox1.Controls.Add(this.tlItemDetails);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// tlCertificateDetails
			// 
			this.tlCertificateDetails.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcCertId,
            this.tlcCertCode,
            this.tlcCertName,
            this.tlcType,
            this.tlcAttached,
            this.tlcCertDocId,
            this.tlcDocumentNo,
            this.tlcTemplateId});
			this.tlCertificateDetails.ContextMenuStrip = this.cmnuCertOptions;
			resources.ApplyResources(this.tlCertificateDetails, "tlCertificateDetails");
			this.tlCertificateDetails.Name = "tlCertificateDetails";
			this.tlCertificateDetails.OptionsBehavior.PopulateServiceColumns = true;
			this.tlCertificateDetails.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.tlCertificateDetails.OptionsView.AutoWidth = false;
			this.tlCertificateDetails.OptionsView.ShowRoot = false;
			this.tlCertificateDetails.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ribeAttach});
			this.tlCertificateDetails.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tlCertificateDetails_AfterFocusNode);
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
			// tlcType
			// 
			resources.ApplyResources(this.tlcType, "tlcType");
			this.tlcType.FieldName = "CERT_TYPE";
			this.tlcType.Name = "tlcType";
			this.tlcType.OptionsColumn.AllowEdit = false;
			// 
			// tlcAttached
			// 
			resources.ApplyResources(this.tlcAttached, "tlcAttached");
			this.tlcAttached.ColumnEdit = this.ribeAttach;
			this.tlcAttached.FieldName = "ATTACH_TYPE";
			this.tlcAttached.Name = "tlcAttached";
			this.tlcAttached.OptionsColumn.ReadOnly = true;
			// 
			// ribeAttach
			// 
			resources.ApplyResources(this.ribeAttach, "ribeAttach");
			this.ribeAttach.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.ribeAttach.Name = "ribeAttach";
			this.ribeAttach.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribeAttach_ButtonClick);
			// 
			// tlcCertDocId
			// 
			resources.ApplyResources(this.tlcCertDocId, "tlcCertDocId");
			this.tlcCertDocId.FieldName = "ATTACH_IDOC_ID";
			this.tlcCertDocId.Name = "tlcCertDocId";
			// 
			// tlcDocumentNo
			// 
			resources.ApplyResources(this.tlcDocumentNo, "tlcDocumentNo");
			this.tlcDocumentNo.FieldName = "DOC_NO";
			this.tlcDocumentNo.Name = "tlcDocumentNo";
			this.tlcDocumentNo.OptionsColumn.AllowEdit = false;
			// 
			// tlcTemplateId
			// 
			resources.ApplyResources(this.tlcTemplateId, "tlcTemplateId");
			this.tlcTemplateId.FieldName = "TEMPLATE_FILE_ID";
			this.tlcTemplateId.Name = "tlcTemplateId";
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
			// tlItemDetails
			// 
			this.tlItemDetails.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcCharFieldName,
            this.tlcCharName,
            this.tlcCharValue,
            this.tlcCharId});
			resources.ApplyResources(this.tlItemDetails, "tlItemDetails");
			this.tlItemDetails.Name = "tlItemDetails";
			this.tlItemDetails.OptionsBehavior.Editable = false;
			this.tlItemDetails.OptionsMenu.EnableColumnMenu = false;
			this.tlItemDetails.OptionsMenu.EnableFooterMenu = false;
			this.tlItemDetails.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.tlItemDetails.OptionsView.ShowRoot = false;
			// 
			// tlcCharFieldName
			// 
			resources.ApplyResources(this.tlcCharFieldName, "tlcCharFieldName");
			this.tlcCharFieldName.FieldName = "ICHAR_FIELD_NAME";
			this.tlcCharFieldName.Name = "tlcCharFieldName";
			// 
			// tlcCharName
			// 
			resources.ApplyResources(this.tlcCharName, "tlcCharName");
			this.tlcCharName.FieldName = "ICHAR_NAME";
			this.tlcCharName.Name = "tlcCharName";
			// 
			// tlcCharValue
			// 
			resources.ApplyResources(this.tlcCharValue, "tlcCharValue");
			this.tlcCharValue.FieldName = "CHAR_VALUE";
			this.tlcCharValue.Name = "tlcCharValue";
			// 
			// tlcCharId
			// 
			resources.ApplyResources(this.tlcCharId, "tlcCharId");
			this.tlcCharId.FieldName = "ICHAR_ID";
			this.tlcCharId.Name = "tlcCharId";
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
			this.tbUsageInfo.Controls.Add(this.tpItemUsage);
			this.tbUsageInfo.Controls.Add(this.tpCertificateUsage);
			this.tbUsageInfo.Controls.Add(this.tpPunchList);
			this.tbUsageInfo.Controls.Add(this.tpRelDocs);
			resources.ApplyResources(this.tbUsageInfo, "tbUsageInfo");
			this.tbUsageInfo.Name = "tbUsageInfo";
			this.tbUsageInfo.SelectedIndex = 0;
			this.tbUsageInfo.Click += new System.EventHandler(this.tbUsageInfo_Click);
			// 
			// tpItemUsage
			// 
			this.tpItemUsage.Controls.Add(this.tlItemUsage);
			resources.ApplyResources(this.tpItemUsage, "tpItemUsage");
			this.tpItemUsage.Name = "tpItemUsage";
			this.tpItemUsage.UseVisualStyleBackColor = true;
			// 
			// tlItemUsage
			// 
			this.tlItemUsage.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcItemString,
            this.tlcNodeType});
			resources.ApplyResources(this.tlItemUsage, "tlItemUsage");
			this.tlItemUsage.Name = "tlItemUsage";
			this.tlItemUsage.OptionsBehavior.Editable = false;
			this.tlItemUsage.OptionsMenu.EnableColumnMenu = false;
			this.tlItemUsage.OptionsMenu.EnableFooterMenu = false;
			this.tlItemUsage.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.tlItemUsage.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.tlItemUsage_NodeCellStyle);
			// 
			// tlcItemString
			// 
			resources.ApplyResources(this.tlcItemString, "tlcItemString");
			this.tlcItemString.FieldName = "NODE_NAME";
			this.tlcItemString.Name = "tlcItemString";
			this.tlcItemString.OptionsColumn.AllowMove = false;
			// 
			// tlcNodeType
			// 
			resources.ApplyResources(this.tlcNodeType, "tlcNodeType");
			this.tlcNodeType.FieldName = "NODE_TYPE";
			this.tlcNodeType.Name = "tlcNodeType";
			// 
			// tpCertificateUsage
			// 
			this.tpCertificateUsage.Controls.Add(this.tlCertificateUsage);
			resources.ApplyResources(this.tpCertificateUsage, "tpCertificateUsage");
			this.tpCertificateUsage.Name = "tpCertificateUsage";
			this.tpCertificateUsage.UseVisualStyleBackColor = true;
			// 
			// tlCertificateUsage
			// 
			this.tlCertificateUsage.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcNodeString,
            this.tlcNodeId});
			resources.ApplyResources(this.tlCertificateUsage, "tlCertificateUsage");
			this.tlCertificateUsage.Name = "tlCertificateUsage";
			this.tlCertificateUsage.OptionsBehavior.Editable = false;
			this.tlCertificateUsage.OptionsMenu.EnableColumnMenu = false;
			this.tlCertificateUsage.OptionsMenu.EnableFooterMenu = false;
			this.tlCertificateUsage.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.tlCertificateUsage.OptionsView.ShowRoot = false;
			this.tlCertificateUsage.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.tlCertificateUsage_NodeCellStyle);
			// 
			// tlcNodeString
			// 
			resources.ApplyResources(this.tlcNodeString, "tlcNodeString");
			this.tlcNodeString.FieldName = "NODE_NAME";
			this.tlcNodeString.Name = "tlcNodeString";
			this.tlcNodeString.OptionsColumn.AllowMove = false;
			// 
			// tlcNodeId
			// 
			resources.ApplyResources(this.tlcNodeId, "tlcNodeId");
			this.tlcNodeId.FieldName = "NODE_ID";
			this.tlcNodeId.Name = "tlcNodeId";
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
			this.tlcFileName.OptionsColumn.AllowMove = false;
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
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.navBarControl1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			// 
			// navBarControl1
			// 
			this.navBarControl1.ActiveGroup = this.nbgCertificateOptions;
			this.navBarControl1.ContentButtonHint = null;
			resources.ApplyResources(this.navBarControl1, "navBarControl1");
			this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nbgItemOptions,
            this.nbgCertificateOptions});
			this.navBarControl1.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.nbiAttach,
            this.nbiDetach,
            this.nbiViewCert,
            this.nbiViewTmpl,
            this.nbiEdit});
			this.navBarControl1.Name = "navBarControl1";
			this.navBarControl1.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
			this.navBarControl1.Click += new System.EventHandler(this.navBarControl1_Click);
			// 
			// nbgCertificateOptions
			// 
			resources.ApplyResources(this.nbgCertificateOptions, "nbgCertificateOptions");
			this.nbgCertificateOptions.Expanded = true;
			this.nbgCertificateOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
			this.nbgCertificateOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAttach),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiDetach),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiViewCert),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiViewTmpl)});
			this.nbgCertificateOptions.Name = "nbgCertificateOptions";
			// 
			// nbiAttach
			// 
			this.nbiAttach.CanDrag = false;
			resources.ApplyResources(this.nbiAttach, "nbiAttach");
			this.nbiAttach.Name = "nbiAttach";
			this.nbiAttach.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAttach_LinkClicked);
			// 
			// nbiDetach
			// 
			this.nbiDetach.CanDrag = false;
			resources.ApplyResources(this.nbiDetach, "nbiDetach");
			this.nbiDetach.Name = "nbiDetach";
			this.nbiDetach.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiDetach_LinkClicked);
			// 
			// nbiViewCert
			// 
			this.nbiViewCert.CanDrag = false;
			resources.ApplyResources(this.nbiViewCert, "nbiViewCert");
			this.nbiViewCert.Name = "nbiViewCert";
			this.nbiViewCert.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiViewCert_LinkClicked);
			// 
			// nbiViewTmpl
			// 
			this.nbiViewTmpl.CanDrag = false;
			resources.ApplyResources(this.nbiViewTmpl, "nbiViewTmpl");
			this.nbiViewTmpl.Name = "nbiViewTmpl";
			this.nbiViewTmpl.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiViewTmpl_LinkClicked);
			// 
			// nbgItemOptions
			// 
			resources.ApplyResources(this.nbgItemOptions, "nbgItemOptions");
			this.nbgItemOptions.Expanded = true;
			this.nbgItemOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
			this.nbgItemOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiEdit)});
			this.nbgItemOptions.Name = "nbgItemOptions";
			this.nbgItemOptions.Visible = false;
			// 
			// nbiEdit
			// 
			this.nbiEdit.CanDrag = false;
			resources.ApplyResources(this.nbiEdit, "nbiEdit");
			this.nbiEdit.Name = "nbiEdit";
			// 
			// splitContainer2
			// 
			resources.ApplyResources(this.splitContainer2, "splitContainer2");
			this.splitContainer2.Name = "splitContainer2";
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.groupBox1);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.groupBox3);
			// 
			// frmCBSItemDetails
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "frmCBSItemDetails";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmCBSItemDetails_Load);
			((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tlCertificateDetails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ribeAttach)).EndInit();
			this.cmnuCertOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tlItemDetails)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.tbUsageInfo.ResumeLayout(false);
			this.tpItemUsage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tlItemUsage)).EndInit();
			this.tpCertificateUsage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tlCertificateUsage)).EndInit();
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
		#endregion

		#region Private Methods:

		/// <summary>
		/// Load sequence: create the security object, load all item data, lock the editing commands
		/// in View mode, then register the form with the workflow manager. Any exception stops the
		/// remaining steps and is shown in a message box.
		/// </summary>
		private void frmCBSItemDetails_Load(object sender, System.EventArgs e)
		{
			string sMessage	= string.Empty;
			try
			{
				// Must come first, because the change handlers enabled after this point call
				// oNewSecurity.
				oNewSecurity = new WSecurity.CSecurity(ref oTools);

				// Fills the caption, characteristics, certificates, item usage and related
				// documents. The certificate usage and punch list grids stay empty until a
				// certificate is chosen.
				DisplayItemDetails();

				#region Setting Edit Mode
				// View mode disables the nav bar attach and detach items, the punch-list and
				// document add and remove items, and the certificate attach and detach items. It
				// also makes the certificate grid non-editable, so only the view commands remain
				// usable.
				if(oMode == Tools.OperationMode.View)
				{
					nbiAttach.Enabled			= false;
					nbiDetach.Enabled			= false;
					tsmPauchAdd.Enabled			= false;
					tsmPuchRemove.Enabled		= false;
					tsmDocAdd.Enabled			= false;
					tsmDocRemove.Enabled		= false;
					tsmCertAttach.Enabled		= false;
					tsmDetach.Enabled			= false;
					tlCertificateDetails.OptionsBehavior.Editable	= false;
				}
				#endregion

				CWEIManager oWFMgr = null;
				oWFMgr	= new CWEIManager(ref oTools);
				object oIBase	= this;
				string sErr		= string.Empty;
				// Initialise is given the assembly module name, the form name and the form itself.
				// Any result other than 1 falls into an empty block, so a failed registration does
				// not stop the form.
				if ( oWFMgr.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name , this.Name, ref oIBase, ref sErr) != 1 )
				{
				}
			}
			catch(System.Exception err)
			{
				// Load errors are only reported. The form still opens with whatever grids were
				// filled before the failure.
				System.Windows.Forms.MessageBox.Show(err.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			finally
			{}
		}

		/// <summary>
		/// This method is used to Display the Item Details..
		/// </summary>
		private void DisplayItemDetails()
		{
			// Builds the window caption from the item's class name, fills the characteristic grid
			// with one row per characteristic and its value, sets iItemClassId, and then fills the
			// certificate, item usage and related document grids in that order.
			Tools oCbsTools		= new Tools(ref oTools);
			string sMessage		= string.Empty;
			int iTr				= -1;
			// One query joins the characteristic link, the class master and the item details for
			// this item and CBS. Only CLASS_NAME is read, from the first row, to title the window.
			string[] sSQLS		= new string[] {  "*,select CLASS_NAME from CBS_ICHAR_ICLASS_LINK L ," +
											 "CBS_ITEM_CLASS_MSTR M, CBS_ITEM_DETAILS D where" +
											 " D.ITEM_CLASS_ID=L.ITEM_CLASS_ID and " +
											 " D.ITEM_CLASS_ID =M.ITEM_CLASS_ID and ITEM_ID=" +iItemID +" and CBS_ID="  + iCBSId};
			DataSet oDs			= new DataSet();

			try
			{
				// GetData reports success as 1. Any other result is turned into an exception,
				// which skips every fill below.
				iTr = oTools.GetData(oTools.Native  , sSQLS , ref oDs , ref sMessage);
				if(iTr!=1)
				{
					throw new Exception("Failed to retive Item Class details.");
				}
				// An empty result is not an error here; the caption just keeps its designer text.
				if(oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
				{
					if(oDs.Tables[0].Rows[0]["CLASS_NAME"].ToString() != "")
					{
						// For a class named X the caption becomes "Item Details(X)". An empty
						// class name leaves the caption unchanged.
						this.Text = "Item Details(" + oDs.Tables[0].Rows[0]["CLASS_NAME"].ToString() +")"; 
					}
				}
				///Filling from DataBase.
				iTr = oCbsTools.Get_Class_Char_Cert_Details(iItemID , 1 , ref oDsItemDetails , ref sMessage);
				// Only -1 counts as failure for this call. Any other result goes on to read the
				// tables.
				if(iTr != -1)
				{
					if(oDsItemDetails != null && oDsItemDetails.Tables.Count > 0)
					{
						// Adds an empty column to hold each characteristic's value, because the
						// values live in table 1 as columns rather than in table 0 as rows.
						oDsItemDetails.Tables[0].Columns.Add("CHAR_VALUE", typeof(string));
				
						// For each characteristic, ICHAR_FIELD_NAME names a column of table 1, and
						// the value is copied from that column in table 1's first row. For
						// example, a row whose field name is F1 gets Tables[1].Rows[0]["F1"].
						// Names with no matching column keep an empty CHAR_VALUE. Table 1 must
						// have a row whenever any name matches.
						foreach(DataRow oDr in oDsItemDetails.Tables[0].Rows)
						{
							if(oDsItemDetails.Tables[1].Columns.Contains(oDr["ICHAR_FIELD_NAME"].ToString()))
							{
								oDr["CHAR_VALUE"] = oDsItemDetails.Tables[1].Rows[0][oDr["ICHAR_FIELD_NAME"].ToString()];
							}
						}
						// RootValue is cleared before the table is bound as the grid's data
						// source.
						tlItemDetails.RootValue = null;
						tlItemDetails.DataSource		= oDsItemDetails.Tables[0];
						// All characteristic rows belong to the same class, so the first row's
						// ITEM_CLASS_ID is taken. An empty table or an empty value leaves
						// iItemClassId at -1.
						if(oDsItemDetails.Tables[0].Rows.Count > 0 && oDsItemDetails.Tables[0].Rows[0]["ITEM_CLASS_ID"].ToString() != string.Empty)
							iItemClassId = Convert.ToInt32(oDsItemDetails.Tables[0].Rows[0]["ITEM_CLASS_ID"].ToString());
					}
				}						
				// These three fills do not depend on each other's results. The
				// certificate-dependent grids (usage and punch list) are filled later from the
				// selection handlers.
				FillCertificates();
				FillItemUsageInfo();
				FillRelatedItems();
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			finally
			{
				// Local references are dropped. The bound table stays alive through oDsItemDetails
				// and the grid's DataSource.
				oCbsTools	= null;
				sSQLS		= null;
				oDs			= null;				
			}
		}

		/// <summary>
		/// This method is used to fill certificates
		/// </summary>
		private void FillCertificates()
		{
			// Reloads the item's certificates into the certificate grid from a fresh DataSet.
			// Callers that change certificate data call this and then refocus the node whose
			// CERT_ID they were working on.
			Tools oCbsTools		= new Tools(ref oTools);
			DataSet oDs			= new DataSet();
			int iTr				= -1;
			string sMessage		= string.Empty;

			// When GetItemCertificates returns -1 the grid keeps its previous rows, and no message
			// is shown.
			iTr = oCbsTools.GetItemCertificates(iItemID , ref oDs , ref sMessage);
			if(iTr != -1)
			{
				if(oDs != null && oDs.Tables.Count > 0)
				{
					tlCertificateDetails.RootValue = null;
					tlCertificateDetails.DataSource		= oDs.Tables[0];
				}
			}

			oCbsTools	= null;
			oDs			= null;
		}



		/// <summary>
		/// This method is used to fill Punch List Info.
		/// </summary>
		private void FillPuchList(int iCertId)
		{
			// Loads the punch-list files attached to this item under the given certificate into
			// the punch-list grid. It is called after every selection change and after punch-list
			// adds and removes.
			Tools oCbsTools		= new Tools(ref oTools);
			DataSet oDs			= new DataSet();
			int iTr				= -1;
			string sMessage		= string.Empty;

			
			// When the call returns -1 the grid keeps the previous certificate's files.
			iTr = oCbsTools.GetItemPunchList(iItemID , iCertId  ,ref oDs , ref sMessage);
			if(iTr != -1)
			{
				if(oDs != null && oDs.Tables.Count > 0)
				{
					// Names the key field before the DataSource is assigned.
					tlPunchList.KeyFieldName = "ATTACHMENT_Id";
					tlPunchList.DataSource	= oDs.Tables[0];
				}
			}
			oCbsTools		= null;
			oDs				= null;
		}


		/// <summary>
		/// This method is used to fill Related items.
		/// </summary>
		private void FillRelatedItems()
		{
			// Loads the item's related documents into the shared oDsItemDocs rather than a local
			// DataSet, so that the document add and remove handlers can later edit the same table.
			Tools oCbsTools		= new Tools(ref oTools);
			int iTr				= -1;
			string sMessage		= string.Empty;
			
			// The documents are fetched for this item only; they are not filtered by certificate.
			iTr = oCbsTools.GetItemRelatedDocuments(iItemID  ,ref oDsItemDocs , ref sMessage);
			if(iTr != -1)
			{
				if(oDsItemDocs != null && oDsItemDocs.Tables.Count > 0)
				{
					// A primary key on the attachment id lets the remove handler locate rows with
					// Rows.Find. DataTable column lookup by name falls back to a case-insensitive
					// match, so this finds an ATTACHMENT_ID column as well.
					oDsItemDocs.Tables[0].PrimaryKey		= new DataColumn[1]{oDsItemDocs.Tables[0].Columns["ATTACHMENT_Id"]};
					// Marks the loaded rows as unchanged, so later local edits start from a clean
					// state.
					oDsItemDocs.AcceptChanges();

					tlRelatedDocuments.RootValue			= null;
					// Binding the DefaultView rather than the table makes rows added or removed in
					// oDsItemDocs appear in the grid without rebinding.
					tlRelatedDocuments.DataSource			= oDsItemDocs.Tables[0].DefaultView;
				}
			}
			oCbsTools	= null;
		}

		/// <summary>
		/// This method is used to fill the item usage info.
		/// </summary>
		private void FillItemUsageInfo()
		{
			// Shows every place this item appears in the CBS as a tree, fully expanded, with the
			// first root node focused and selected.
			Tools oCbsTools		= new Tools(ref oTools);
			DataSet oDs			= new DataSet();
			int iTr				= -1;
			string sMessage		= string.Empty;
			
			iTr = oCbsTools.GetItemUsage(iItemID , iCBSId , ref oDs , ref sMessage);
			if(iTr != -1)
			{
				if(oDs != null && oDs.Tables.Count > 0)
				{
					// The hierarchy is rebuilt from the flat result: each row's P_SLNO holds the
					// ISL_NO of its parent row.
					tlItemUsage.ParentFieldName	= "P_SLNO";
					tlItemUsage.KeyFieldName	= "ISL_NO";
					
					tlItemUsage.DataSource			= oDs.Tables[0];
					// Expands the whole tree so every usage location is visible without clicking.
					tlItemUsage.ExpandAll();
					// On an empty result FirstNode gives no node. The Count check keeps the
					// Selected assignment from running in that case.
					tlItemUsage.FocusedNode		= tlItemUsage.Nodes.FirstNode;
					if(tlItemUsage.Nodes.Count > 0)
						tlItemUsage.Nodes.FirstNode.Selected = true;
				}
			}
			oCbsTools	= null;
			oDs			= null;
		}

		/// <summary>
		/// This method is used to fill Certficate whereabouts
		/// </summary>
		private void FillCertificateUsageInfo(int iCertificateId , int iCertRefType)
		{
			#region Local Declarations
			// Shows where the chosen certificate is used across the CBS. Only certificates of the
			// library reference type have usage rows. For any other reference type the tree is
			// simply left empty.
			Tools oCbsTools		= new Tools(ref oTools);
			DataSet oDs			= new DataSet();
			int iTr				= -1;
			string sMessage		= string.Empty; 
			#endregion

			// Clears the tree first, so switching from a library certificate to an item-level one
			// does not leave the old usage tree on screen.
			tlCertificateUsage.Nodes.Clear();
			if(iCertRefType == (int)Shared.NucleusEnumerators.CBS.CertificateReferenceType.CertificateLibrary)
			{
				// The call is scoped by item, parent node, certificate, class and CBS. When it
				// returns -1 the tree stays cleared and nothing is reported.
				iTr = oCbsTools.GetCertificateUsage(iItemID , iParentNodeId , iCertificateId , iItemClassId , iCBSId , true , ref oDs , ref sMessage);
				if(iTr != -1)
				{
					if(oDs != null && oDs.Tables.Count > 0)
					{
						// Rows link to their parents through PARENT_NODE_ID, matched against the
						// key field NODE_Id.
						tlCertificateUsage.ParentFieldName	= "PARENT_NODE_ID";
						tlCertificateUsage.KeyFieldName		= "NODE_Id";
						
						tlCertificateUsage.DataSource		= oDs.Tables[0];
						tlCertificateUsage.ExpandAll();
						tlCertificateUsage.FocusedNode		= tlCertificateUsage.Nodes.FirstNode;
						if(tlCertificateUsage.Nodes.Count > 0)
							tlCertificateUsage.Nodes.FirstNode.Selected = true;
					}
				}
			}
			oCbsTools	= null;
			oDs			= null;
		}
		#endregion

		#region Menu Item Event methods

		/// <summary>
		/// Adds a punch-list file to the selected certificate. The sequence is: two security
		/// checks, then read the certificate's ids from the selection, then let the user pick a
		/// file, then store it through AddPunchListFile, and finally refresh the certificate and
		/// punch-list grids.
		/// </summary>
		private void tsmPauchAdd_Click(object sender, System.EventArgs e)
		{
			#region Local Declarations
			string sFilePath		= string.Empty;
			int iTr					= -1;
			string sMsg				= string.Empty;
			SecurityTools oST		= new SecurityTools(ref oTools);
			string rsOpRights		= string.Empty;
			int iCertRefType		= 0;
			#endregion

			try
			{
				#region Setting International variables
				int iCertId					= -1;
				int iDocId					= -1;
				#endregion

				#region Security
				// Global write right first. When it is denied, a message is shown only if the
				// check returned text; otherwise the handler returns silently.
				bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CPM_ORDERS_SYSTEM,-1,oTools.LoginName,WSecurity.CSecurity.SecurityAccess.Write,ref rsOpRights);			
				if ( bRight == false )
				{
					if( rsOpRights.Trim().Length > 0 )
						System.Windows.Forms.MessageBox.Show(rsOpRights,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				// Reset so that a later handler cannot act on a stale true value.
				bRight = false;
				#endregion

				#region Object Level Security   
				// Second check: the user's rights on this particular CBS. Both checks must pass
				// before anything is read from the grid.
				if (oST.GetCBSRights(iCBSId , oTools.LoginName, ref rsOpRights ) == false )
				{
					if( rsOpRights.Trim().Length > 0 )
						System.Windows.Forms.MessageBox.Show(rsOpRights,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				#endregion

				#region Checking Records
				// Reads Selection[0] without checking the count. The context menu's Opening
				// handler cancels the menu when no certificate is selected, which keeps this item
				// from being reached in that case.
				if((tlCertificateDetails.Selection[0]["CERT_ID"].ToString()) != string.Empty)
					iCertId		= Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_ID"].ToString());
				if((tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"].ToString()) != string.Empty)
					iDocId		= Convert.ToInt32(tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"].ToString());

				// The reference type decides whether AddPunchListFile writes one attachment row or
				// one row per node sharing the certificate. An empty value leaves it at 0.
				if((tlCertificateDetails.Selection[0]["CERT_REFERENCE_TYPE"].ToString()) != string.Empty)
					iCertRefType = Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_REFERENCE_TYPE"].ToString());
				#endregion

				// Cancelling the dialog does nothing and leaves iOperationsPerformed unchanged.
				if(FileDialog.ShowDialog() == DialogResult.OK)
				{
					sFilePath = FileDialog.FileName;
					if(sFilePath != string.Empty)
					{
						iTr = AddPunchListFile(iItemID , iCertId , iDocId , sFilePath , iCertRefType , ref sMsg);
						if(iTr == -1)
						{
							throw new Exception(sMsg);
						}						
						// Rebinding the certificate grid can move the focus, so the certificate
						// just changed is focused again by CERT_ID. A failed lookup is ignored on
						// purpose.
						FillCertificates();
						try{tlCertificateDetails.FocusedNode = tlCertificateDetails.FindNodeByFieldValue("CERT_ID" ,iCertId); } catch{}
						// The certificate id is read again from the refocused selection before the
						// punch list is reloaded. This keeps the punch list matching whatever row
						// actually ended up selected.
						if((tlCertificateDetails.Selection[0]["CERT_ID"].ToString()) != string.Empty)
							iCertId		= Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_ID"].ToString());
						FillPuchList(iCertId);
						iOperationsPerformed = 1;
					}
				}
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message ,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			finally
			{
				oST		= null;
			}
		}

		/// <summary>
		/// Decides whether the punch-list menu opens at all and which items are enabled. The menu
		/// is cancelled when no certificate is selected, when the certificate's status is closed,
		/// or in View mode.
		/// </summary>
		private void cmnuPuchList_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{		

				int iCertStatus		= -1;
				#region Checking Records and restricting the options.
				// Selection is cast to CollectionBase to read Count. An empty selection cancels
				// the menu, which keeps the Click handlers from reading Selection[0] when nothing
				// is selected.
				if(((System.Collections.CollectionBase)tlCertificateDetails.Selection).Count == 0)
				{
					e.Cancel		= true;
					return;
				}
				// CERT_STATUS is read only when CERT_ID is present. Otherwise iCertStatus stays
				// -1, which never matches Closed.
				if((tlCertificateDetails.Selection[0]["CERT_ID"].ToString()) != string.Empty)
					iCertStatus	= Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_STATUS"].ToString());


				// This compares against the Closed value of Utilities.Tools.JobStatus. The
				// selection handlers use Shared.NucleusEnumerators.CBS.Status.Closed instead.
				if(iCertStatus == (int)Utilities.Tools.JobStatus.Closed)
				{
					e.Cancel		= true;
					return;
				}

				if(oMode == Tools.OperationMode.View)
				{
					e.Cancel		= true;
					return;
				}
				#endregion
				// Remove and View become available as soon as the list has any node or any
				// selection. The Add item is not touched here, so its enabled state comes from
				// Load.
				if((tlPunchList.Nodes.Count != 0) || ((System.Collections.CollectionBase)tlPunchList.Selection).Count != 0 )
				{
					tsmPuchRemove.Enabled		= true;
					tsmPuchView.Enabled			= true;
				}
				else
				{
					tsmPuchRemove.Enabled		= false;
					tsmPuchView.Enabled			= false;
				}

			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message ,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Removes the selected punch-list file. After the two security checks it collects the
		/// attachment and file ids of the selected punch-list row and the certificate id and
		/// reference type of the selected certificate. RemovePuchListFile deletes the file and
		/// updates the statuses, and then both grids are refreshed.
		/// </summary>
		private void tsmPuchRemove_Click(object sender, System.EventArgs e)
		{
			SecurityTools oST		= new SecurityTools(ref oTools);
			string rsOpRights		= string.Empty;
			try
			{
				#region Setting List Item Values

				int iAttachmentId	= -1;
				int iFileId			= -1;
				int iTr				= -1;
				string sMsg			= string.Empty;
				int iCertId			= -1;
				int iCertRefType	= -1;
				#endregion

				#region Security
				bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CPM_ORDERS_SYSTEM,-1,oTools.LoginName,WSecurity.CSecurity.SecurityAccess.Write,ref rsOpRights);			
				if ( bRight == false )
				{
					if( rsOpRights.Trim().Length > 0 )
						System.Windows.Forms.MessageBox.Show(rsOpRights,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				bRight = false;
				#endregion

				#region Object Level Security   
				if (oST.GetCBSRights(iCBSId , oTools.LoginName ,  ref rsOpRights ) == false )
				{
					if( rsOpRights.Trim().Length > 0 )
						System.Windows.Forms.MessageBox.Show(rsOpRights,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				#endregion

				#region Getting Punch List Id
				// Nothing is selected in the punch list, so the handler returns silently after the
				// security checks have already passed.
				if(((System.Collections.CollectionBase)tlPunchList.Selection).Count == 0)
					return;
				if((tlPunchList.Selection[0]["ATTACHMENT_ID"].ToString()) != string.Empty)
					iAttachmentId = Convert.ToInt32(tlPunchList.Selection[0]["ATTACHMENT_ID"].ToString());
				if((tlPunchList.Selection[0]["ATTACH_IDOC_ID"].ToString()) != string.Empty)
					iFileId = Convert.ToInt32(tlPunchList.Selection[0]["ATTACH_IDOC_ID"].ToString());
				#endregion              

				#region getting Certificate Info.
				// These are reset to -1 before reading, so an empty CERT_ID or CERT_REFERENCE_TYPE
				// reaches RemovePuchListFile as -1. A reference type of -1 matches neither the
				// Item branch nor the library branch.
				iCertId				= -1;
				if((tlCertificateDetails.Selection[0]["CERT_ID"].ToString()) != string.Empty) iCertId		= Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_ID"].ToString());
				iCertRefType		= -1;
				if((tlCertificateDetails.Selection[0]["CERT_REFERENCE_TYPE"].ToString()) != string.Empty) iCertRefType = Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_REFERENCE_TYPE"].ToString());
				#endregion
				
				// Both ids must be positive. A row missing either one is reported as a failed
				// removal without touching the file store.
				if(iAttachmentId > 0 && iFileId > 0)
				{
					iTr = RemovePuchListFile(iAttachmentId , iFileId ,iCertId , iCertRefType, ref sMsg);
					if(iTr == -1)
					{
						throw new Exception(sMsg);
					}
				}
				else
				{
					throw new Exception("Failed to remove the file.");
				}

				// The punch list is reloaded first, using the certificate id read before the
				// refresh. The certificate grid is rebuilt after it and then refocused on the same
				// CERT_ID.
				FillPuchList(iCertId);
				FillCertificates();
				iOperationsPerformed = 1;
				try{ tlCertificateDetails.FocusedNode = tlCertificateDetails.FindNodeByFieldValue("CERT_ID" ,iCertId); } catch{}
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message ,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			finally
			{
				oST		= null;
			}
		}

		/// <summary>
		/// Opens the selected punch-list file. The file's id and stored file name come from the
		/// grid row, and ViewPunchListFile copies the file out and launches it.
		/// </summary>
		private void tsmPuchView_Click(object sender, System.EventArgs e)
		{

			#region Setting Local Variables.
			int iFileId			= -1;
			string sMsg			= string.Empty;
			string sFilePath	= string.Empty;
			int iTr				= -1;
			// Created here but unused in this handler; ViewPunchListFile makes its own
			// FileManager.
			FileManager.FileManager oFileMgr	  = new FileManager.FileManager(ref oTools);
			#endregion

			try
			{
				#region Getting File Info.
				if(((System.Collections.CollectionBase)tlPunchList.Selection).Count == 0)
					return;
				if((tlPunchList.Selection[0]["ATTACH_IDOC_ID"].ToString()) != string.Empty)
					iFileId		= Convert.ToInt32(tlPunchList.Selection[0]["ATTACH_IDOC_ID"].ToString());
				// Prefixing "" keeps sFilePath a string even when the cell converts to an empty
				// value.
				sFilePath		= "" + tlPunchList.Selection[0]["FILE_NAME"].ToString();
				#endregion
				
				// The file is only opened when the row carries a positive ATTACH_IDOC_ID.
				if(iFileId >0)
					iTr = ViewPunchListFile( iFileId , sFilePath ,ref sMsg);

				if(iTr == -1)
				{
					throw new Exception(sMsg);
				}
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message ,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			finally
			{
				oFileMgr  = null;
			}
		}

		#endregion

		/// <summary>
		/// This method is used to Add related Punch List File.
		/// </summary>
		/// <param name="iItemId"></param>
		/// <param name="iCertId"></param>
		/// <param name="iDocId"></param>
		/// <param name="sFilePath"></param>
		/// <param name="iCertRefType"></param>
		/// <param name="sErr"></param>
		/// <returns></returns>
			#region New Version
		private int AddPunchListFile(int  iItemId , int iCertId , int iDocId  , string sFilePath , int iCertRefType , ref string sErr)
		{
			#region Variable declarations.
			// Stores a chosen file and links it to the item's certificate as a punch-list
			// attachment. The steps run in order: save the file to get its id, reserve attachment
			// ids, get the server date, write the attachment rows and status updates, then request
			// a PDF of the file. It returns the last step's result, or -1 with sErr set on any
			// exception.
			int iTr						=1;
			int iAttachFileId			= -1;
			FileManager.FileManager oFileMgr		= new FileManager.FileManager(ref oTools);
			Utilities.DocumentTools	oUDocumentTools		= new Utilities.DocumentTools(ref oTools);
			Document.DocumentTools	oDocumentTools		= new Document.DocumentTools(ref oTools);			

			// Four slots for the Item case: the insert, the node status update, the certificate
			// status update and the percentage procedure call. The library case replaces these
			// arrays with ones sized to its statement list.
			string[] sSQLArray			= new string[4];
			string[] sPramArray			= new string[4];
			int iNextId					= -1;

			string sCurDate				= string.Empty;
			string sFileName			= string.Empty;
			#endregion

			
			 Tools oTool = new Tools(ref oTools);
			 DataSet oDs = new DataSet();
			 ArrayList oStrList = new ArrayList();

			try
			{
				#region Insert New File
				// Only the bare file name is kept for ORIGINAL_FILE_NAME. For example, a full path
				// ending in report.pdf stores report.pdf.
				sFileName			 = System.IO.Path.GetFileName(sFilePath);
				// Save fills iAttachFileId with the new stored file's id. The same id then goes
				// into every attachment row, so all nodes sharing a library certificate point at
				// one stored copy.
				iTr					 = oFileMgr.Save(ref iAttachFileId , sFilePath , ref sErr , false ,Shared.NucleusEnumerators.Document.DocumentType.File );
				if(iTr == -1)
				{
					throw new Exception(sErr);
				}
					  
				#endregion

				#region Generating attachment ids
				// An item-level certificate needs one attachment id, taken from NEXT_ATTACHMENT_ID
				// in CBS_COUNTERS. Any result other than 1 aborts.
				if(iCertRefType == (int)Shared.NucleusEnumerators.CBS.CertificateReferenceType.Item)
				{
					iTr		= oTools.GetNextID("NEXT_ATTACHMENT_ID" , "CBS_COUNTERS", ref iNextId , ref sErr);
					if(iTr != 1)
					{
						throw new Exception(sErr);
					}
				}
				else if(iCertRefType == (int)Shared.NucleusEnumerators.CBS.CertificateReferenceType.CertificateLibrary)
				{
					// For a library certificate the usage query returns one row per node that
					// shares the certificate. Each of those nodes gets its own attachment row.
					iTr		= oTool.GetCertificateUsage(iItemId , iParentNodeId , iCertId , iItemClassId , iCBSId , false , ref oDs , ref sErr);
					if(iTr == -1)
						throw new Exception(sErr);

					// An empty usage result aborts the attach. Without it there would be no nodes
					// to write rows for.
					if(!(oDs !=null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count>0))
						throw new Exception("Failed to attach certificate.Unable to get certificate usage info.");

					// Reserves a block of consecutive ids, one per usage row, starting at iNextId.
					// For example, three sharing nodes with iNextId returned as 50 use the ids 50,
					// 51 and 52.
					iTr		= oTool.Get_Set_Of_Next_IDs("CBS_COUNTERS" , "NEXT_ATTACHMENT_ID" , oDs.Tables[0].Rows.Count , ref iNextId);
					if(iTr == -1)
						throw new Exception("Failed to generate next attachment id.");
				}
				#endregion
				#region Getting Current date

				// The server date is preferred so that LAST_EDITED_ON agrees across clients. The
				// local clock is used only when GetDate does not return 1.
				iTr		= oTools.GetDate(ref sCurDate , ref sErr);
				if(iTr !=1)
				{
					sCurDate = DateTime.Now.ToString();
				}
					#endregion

				#region Single Reference.
				// Rows are written only when an attachment id was obtained. A reference type other
				// than Item or library leaves iNextId at -1, and nothing further happens after the
				// file save.
				if(iNextId > 0)
				{
					if(iCertRefType == (int)Shared.NucleusEnumerators.CBS.CertificateReferenceType.Item)
					{
						// User-supplied strings (the login name and the file name) pass through
						// CompileSQL before being placed in quotes. The numeric ids are
						// concatenated directly.
						sSQLArray[0]	= "INSERT INTO CBS_ITEM_CERT_ATTACHMENTS(ATTACHMENT_ID,ITEM_ID,CERT_ID,ATTACH_IDOC_ID,ATTACH_TYPE,LAST_EDITED_ON,LAST_EDITED_BY,ORIGINAL_FILE_NAME) " +
							"VALUES(" + iNextId  +"," + iItemId +"," + iCertId + "," +iAttachFileId + "," + (Int32)Shared.NucleusEnumerators.CBS.AttachmentType.PunchList + ",'" +sCurDate +"','"+ oTools.CompileSQL(oTools.LoginName) + "','"+oTools.CompileSQL(sFileName) + "')";

						// Marks the item's node with status 1 in this CBS. Removing its last
						// punch-list or special-request attachment sets it back to 0.
						sSQLArray[1]	= "UPDATE CBS_LEVELS SET NODE_STATUS= 1 WHERE NODE_ID=" + iItemID +  " AND CBS_ID=" + iCBSId;
						// Reopens the certificate for this item and class. A certificate with a
						// punch-list file attached is recorded as NotClosed.
						sSQLArray[2]	= "UPDATE CBS_ITEM_CERTIFICATES SET CERT_STATUS=" +(int)Shared.NucleusEnumerators.CBS.CertificateStatus.NotClosed + " WHERE ITEM_ID=" +iItemID + " AND CERT_ID=" + iCertId +" AND ITEM_CLASS_ID=" + iItemClassId; 

						// Calls the stored procedure with the CBS id, the item id and the quoted
						// login, so that progress percentages are recalculated up the item's
						// parent chain.
						sSQLArray[3]	= "CBS_UPDATE_NODE_ALL_PARENT_PERCENTAGE " + iCBSId + "," + iItemID + ",'"+oTools.CompileSQL(oTools.LoginName) +"'";

					
						// All four statements go to ExecuteSQL in one call, and -1 is treated as
						// failure.
						iTr		= oTools.ExecuteSQL(oTools.Native, sSQLArray , ref sPramArray , ref sErr);
						if(iTr == -1)
						{
							throw new Exception(sErr);
						}
					}
					else if(iCertRefType == (int)Shared.NucleusEnumerators.CBS.CertificateReferenceType.CertificateLibrary)
					{
						iTr		= 0;
						// iTr is reused here to hold each sharing node's NODE_ID. The same four
						// statements as the Item case are queued for every node, each with the
						// next reserved attachment id.
						foreach(DataRow oDr in oDs.Tables[0].Rows)
						{
							iTr = Convert.ToInt32(oDr["NODE_ID"].ToString());
							oStrList.Add("INSERT INTO CBS_ITEM_CERT_ATTACHMENTS(ATTACHMENT_ID,ITEM_ID,CERT_ID,ATTACH_IDOC_ID,ATTACH_TYPE,LAST_EDITED_ON,LAST_EDITED_BY,ORIGINAL_FILE_NAME) " +
									     "VALUES(" + iNextId  +"," + iTr +"," + iCertId + "," +iAttachFileId + "," + (Int32)Shared.NucleusEnumerators.CBS.AttachmentType.PunchList + ",'" +sCurDate +"','"+ oTools.CompileSQL(oTools.LoginName) + "','"+oTools.CompileSQL(sFileName) + "')");
							oStrList.Add("UPDATE CBS_LEVELS SET NODE_STATUS= 1 WHERE NODE_ID=" + iTr +  " AND CBS_ID=" + iCBSId);
							oStrList.Add("UPDATE CBS_ITEM_CERTIFICATES SET CERT_STATUS=" +(int)Shared.NucleusEnumerators.CBS.CertificateStatus.NotClosed + " WHERE ITEM_ID=" +iTr + " AND CERT_ID=" + iCertId +" AND ITEM_CLASS_ID=" + iItemClassId);
							oStrList.Add("CBS_UPDATE_NODE_ALL_PARENT_PERCENTAGE " + iCBSId + "," + iTr + ",'"+oTools.CompileSQL(oTools.LoginName) +"'");

							// Advances to the next id in the reserved block, matching the count
							// passed to Get_Set_Of_Next_IDs.
							iNextId+=1;
						}
						// The statement array is resized to the queued list. For three nodes that
						// is 12 statements, all sent in one ExecuteSQL call.
						sSQLArray = new string[oStrList.Count];
						sPramArray = new string[oStrList.Count];
						oStrList.CopyTo(sSQLArray);

						iTr		= oTools.ExecuteSQL(oTools.Native, sSQLArray , ref sPramArray , ref sErr);
						if(iTr == -1)
						{
							throw new Exception(sErr);
						}
					}

					// The PDF request follows a successful write, and its result is not checked.
					oTools.CreatePDFRequest(iAttachFileId, 1, ref sErr);
				}
				#endregion
			}
			catch(Exception err)
			{
				// Every failure is turned into a -1 return with the message in sErr. The calling
				// handler throws it again and shows it in a message box.
				sErr			= err.Message;
				iTr				= -1;
			}
			finally
			{
				oFileMgr		= null;
			}
			return iTr;
		}
		#endregion

		/// <summary>
		/// Deletes a punch-list file from the file store and removes its attachment rows. When no
		/// other relevant attachments remain, it also resets the certificate and node statuses. For
		/// library certificates this is done for every node sharing the certificate.
		/// </summary>
		private int RemovePuchListFile(int iAttachmentId , int iFileId  , int iCertId , int iCertRefType ,ref string sErr)
		{
			#region Variable declarations.
			int iTr						=1;
			FileManager.FileManager oFileMgr		= new FileManager.FileManager(ref oTools);

			string[] sSQLArray			= new string[4];
			string[] sPramArray			= new string[4];

			string sMsg					= string.Empty;			

			DataSet oDs					= new DataSet();

			bool bFound					= false;
			bool bTemp					= false;

			DataSet oDsTemp				= new DataSet();

			ArrayList oStrList			= new ArrayList();

			Tools oTool					= new Tools(ref oTools);
			#endregion

			#region Delete File
			try 
			{
				#region Getting Attachment list which are of same category..
				// Finds this item's other punch-list and special-request attachments, meaning
				// every row except the one being removed. The result decides which statuses may be
				// reset.
				sSQLArray[0]	= "" +"*,SELECT ATTACHMENT_ID,CERT_ID,ATTACH_TYPE FROM CBS_ITEM_CERT_ATTACHMENTS "
								+" WHERE ITEM_ID=" + iItemID +"  AND ATTACHMENT_ID<> " + iAttachmentId +" AND (ATTACH_TYPE=" +(int)Shared.NucleusEnumerators.CBS.AttachmentType.PunchList +" OR ATTACH_TYPE=" + (int)Shared.NucleusEnumerators.CBS.AttachmentType.SpecialRequest +")";
				iTr				= oTools.GetData(oTools.Native , sSQLArray , ref oDs , ref sErr);
				// bFound records that the item keeps at least one punch-list or special-request
				// attachment after this removal.
				if(iTr == 1 && oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
				{
					//Any Attachment record is available
					if(oDs.Tables[0].Rows.Count>0) bFound = true;

					// Narrows the same rows to punch-list attachments of this certificate. bTemp
					// records that the certificate still has another punch-list file. For example,
					// if the item keeps one special-request file on another certificate, bFound
					// becomes true and bTemp stays false.
					oDs.Tables[0].DefaultView.RowFilter =  "CERT_ID=" + iCertId +" AND ATTACH_TYPE=" + (int)Shared.NucleusEnumerators.CBS.AttachmentType.PunchList;
					//Atleast any of the attachments are of same type.
					DataTable oDtTemp	 = oDs.Tables[0].DefaultView.ToTable();
					if(oDtTemp != null && oDtTemp.Rows.Count > 0) bTemp = true;
				}
				#endregion

				// The stored file is deleted before any table is changed. If the delete fails, no
				// attachment row or status is touched.
				iTr		= oFileMgr.Delete(iFileId , ref sErr);
				if(iTr == -1)
				{
					throw new Exception(sErr);
				}
				else
				{
					if(iAttachmentId > 0)
					{
						#region Updating attachment info.
						// Item case: delete the attachment row. The certificate goes back to
						// Initialised only when it has no other punch-list file. The node status
						// goes back to 0 only when the item has no other punch-list or
						// special-request attachment. Percentages are then recalculated.
						if(iCertRefType == (int)Shared.NucleusEnumerators.CBS.CertificateReferenceType.Item)
						{
							sSQLArray[0]	= "DELETE FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ATTACHMENT_ID= " +iAttachmentId;
							if(!bTemp)
							{
								sSQLArray[1]	= "UPDATE CBS_ITEM_CERTIFICATES SET CERT_STATUS=" + (int)Shared.NucleusEnumerators.CBS.CertificateStatus.Initialised+ " WHERE ITEM_ID=" +iItemID + " AND CERT_ID=" + iCertId +" AND ITEM_CLASS_ID=" + iItemClassId; 
							}
							if(!bFound)
							{
								sSQLArray[2]	= "UPDATE CBS_LEVELS SET NODE_STATUS= 0 WHERE NODE_ID=" + iItemID +  " AND CBS_ID=" + iCBSId;
							}
							sSQLArray[3]	= "CBS_UPDATE_NODE_ALL_PARENT_PERCENTAGE " + iCBSId + "," + iItemID + ",'"+oTools.CompileSQL(oTools.LoginName) +"'";

							iTr		= oTools.ExecuteSQL(oTools.Native, sSQLArray , ref sPramArray , ref sErr);
							if(iTr == -1)
							{
								throw new Exception(sErr);
							}
						}
						else if(iCertRefType == (int)Shared.NucleusEnumerators.CBS.CertificateReferenceType.CertificateLibrary)
						{
							// Library case: the usage query lists every node sharing this
							// certificate. An empty result aborts before any delete is queued.
							iTr = oTool.GetCertificateUsage(iItemID , iParentNodeId , iCertId , iItemClassId , iCBSId , false , ref oDsTemp , ref sErr);
							if(iTr == -1)
								throw new Exception(sErr);

							if(!(oDsTemp !=null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count>0))
								throw new Exception("Failed to detach certificate.Unable to get certificate usage info.");
							// One delete by file id removes the attachment rows of every sharing
							// node, because AddPunchListFile gave them all the same stored file
							// id.
							oStrList.Add("DELETE FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ATTACH_IDOC_ID= " +iFileId);
							foreach(DataRow oDr in oDsTemp.Tables[0].Rows)
							{
								// This check is repeated for each sharing node, and bFound is
								// reset first so each node's status depends only on its own
								// remaining attachments.
								bFound			= false;
								// This query is per node and excludes the removed file by
								// ATTACH_IDOC_ID rather than by attachment id. bTemp, by contrast,
								// was computed once for the current item, and that value is
								// applied to every node.
								sSQLArray[0]	= "*,SELECT ATTACHMENT_ID,CERT_ID,ATTACH_TYPE FROM CBS_ITEM_CERT_ATTACHMENTS "
												+" WHERE ITEM_ID=" + oDr["NODE_ID"].ToString() +"  AND ATTACH_IDOC_ID<> " + iFileId +" AND (ATTACH_TYPE=" +(int)Shared.NucleusEnumerators.CBS.AttachmentType.PunchList +" OR ATTACH_TYPE=" + (int)Shared.NucleusEnumerators.CBS.AttachmentType.SpecialRequest +")";
								iTr				= oTools.GetData(oTools.Native , sSQLArray , ref oDs , ref sErr);
								if(iTr == 1 && oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
								{
									//Any Attachment record is available
									if(oDs.Tables[0].Rows.Count>0) bFound = true;
								}

								if(!bTemp)
								{
									oStrList.Add("UPDATE CBS_ITEM_CERTIFICATES SET CERT_STATUS=" + (int)Shared.NucleusEnumerators.CBS.CertificateStatus.Initialised+ " WHERE ITEM_ID=" +oDr["NODE_ID"].ToString() + " AND CERT_ID=" + iCertId +" AND ITEM_CLASS_ID=" + iItemClassId); 
								}
								if(!bFound)
								{
									oStrList.Add("UPDATE CBS_LEVELS SET NODE_STATUS= 0 WHERE NODE_ID=" + oDr["NODE_ID"].ToString() +  " AND CBS_ID=" + iCBSId);
								}
							}
							// The queued statements, the delete plus any status resets, are sent
							// in one ExecuteSQL call.
							sSQLArray = new string[oStrList.Count];
							sPramArray = new string[oStrList.Count];
							oStrList.CopyTo(sSQLArray);

							iTr		= oTools.ExecuteSQL(oTools.Native, sSQLArray , ref sPramArray , ref sErr);
							if(iTr == -1)
							{
								throw new Exception(sErr);
							}
						}
						#endregion
					}
				}
			}
			catch(Exception err)
			{
				sErr			= err.Message;
				iTr				= -1;
			}
			finally
			{
				oFileMgr		= null;
				oDs				= null;
			}
			return iTr;
			#endregion
		}

		/// <summary>
		/// Copies a stored file into the temporary folder under its stored file name and opens it
		/// with the system viewer.
		/// </summary>
		private int ViewPunchListFile(int iFileId, string sFileName,ref string sErr)
		{
			#region setting Local Variables.
			string sDestFile		= string.Empty;
			int iTr					= 1;
			char chLast				= ' ';
			FileManager.FileManager oFileMgr	  = new FileManager.FileManager(ref oTools);
			#endregion


			#region Copying and launching file.
			try
			{
				// The file is copied to the temp folder under its stored file name and handed to
				// the system's viewer (xdg-open), so a file of the same name already there is
				// overwritten.
				sDestFile			= System.IO.Path.GetTempPath();

				// A backslash separator is appended when the temp path does not already end in
				// one. The path is then joined to the file name.
				chLast				= sDestFile[sDestFile.Length -1];
				if(!chLast.ToString().Equals("\\"))
				{
					sDestFile		+= "\\";
				}

				sDestFile			+=  sFileName;
				// Any Copy result below 1 is treated as failure, using the message Copy left in
				// sErr.
				if(oFileMgr.Copy(iFileId , sDestFile , ref sErr) < 1)
					throw new Exception(sErr);

				// The viewer is only started when the copy actually exists. Backslashes are turned
				// into forward slashes and the path is quoted, so spaces in the name survive.
				if(System.IO.File.Exists(sDestFile))
					System.Diagnostics.Process.Start("xdg-open", "\"" + sDestFile.Replace('\\', '/') + "\"");
			}
			catch(Exception err)
			{
				// Errors are shown here and iTr is left at 1. The caller therefore raises no
				// second message for the same failure.
				System.Windows.Forms.MessageBox.Show(err.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			finally
			{
				oFileMgr  = null;
			}
			#endregion
			return iTr;
		}

		/// <summary>
		/// Runs when the certificate selection changes. It reloads that certificate's usage tree
		/// and punch list and then switches the nav bar commands: a closed certificate offers
		/// detach and view, an open one offers attach.
		/// </summary>
		private void tlCertificateDetails_SelectionChanged(object sender, System.EventArgs e)
		{
			try
			{
				int iCertId			= -1;
				int iCertStatus		= -1;
				int iCertRefType	= 0;
				
				// Returns early when nothing is selected, so the Selection[0] reads below always
				// have a row.
				if(tlCertificateDetails.Selection.Count == 0) return;

				#region Getting Certificate Id
				if((tlCertificateDetails.Selection[0]["CERT_ID"].ToString()) != string.Empty)
					iCertId	= Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_ID"].ToString());
				if((tlCertificateDetails.Selection[0]["CERT_STATUS"].ToString()) != string.Empty)
					iCertStatus	= Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_STATUS"].ToString());
				// An empty CERT_REFERENCE_TYPE leaves 0, so FillCertificateUsageInfo shows no
				// usage rows unless 0 is the library value.
				if((tlCertificateDetails.Selection[0]["CERT_REFERENCE_TYPE"].ToString()) != string.Empty)
					iCertRefType	= Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_REFERENCE_TYPE"].ToString());
				#endregion

				if(iCertId != -1)
				{

					FillCertificateUsageInfo(iCertId , iCertRefType);
					FillPuchList(iCertId);
					// View mode still loads the data but returns before the toggles, so the items
					// disabled in Load stay disabled.
					if(oMode == Tools.OperationMode.View) return;

					// Closed status compares against Shared.NucleusEnumerators.CBS.Status, not
					// CertificateStatus. This differs from ribeAttach_ButtonClick, which tests
					// CertificateStatus.Closed.
					if(iCertStatus == (int)Shared.NucleusEnumerators.CBS.Status.Closed)
					{
						nbiDetach.Enabled	= true;
						nbiViewCert.Enabled = true;
						nbiAttach.Enabled	= false;
					}
					else
					{
						nbiDetach.Enabled	= false;
						nbiViewCert.Enabled = false;
						nbiAttach.Enabled	= true;
					}
				}
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Same body as the SelectionChanged handler. It also covers focus changes made in code,
		/// such as the refocus by CERT_ID after each refresh, so both grids and nav items follow
		/// the focused certificate.
		/// </summary>
		private void tlCertificateDetails_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
		{
			try
			{
				int iCertId			= -1;
				int iCertStatus		= -1;
				int iCertRefType	= 0;
				
				if(tlCertificateDetails.Selection.Count == 0) return;

				#region Getting Certificate Id
				if((tlCertificateDetails.Selection[0]["CERT_ID"].ToString()) != string.Empty)
					iCertId	= Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_ID"].ToString());
				if((tlCertificateDetails.Selection[0]["CERT_STATUS"].ToString()) != string.Empty)
					iCertStatus	= Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_STATUS"].ToString());
				if((tlCertificateDetails.Selection[0]["CERT_REFERENCE_TYPE"].ToString()) != string.Empty)
					iCertRefType	= Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_REFERENCE_TYPE"].ToString());
				#endregion

				if(iCertId != -1)
				{

					FillCertificateUsageInfo(iCertId , iCertRefType);
					FillPuchList(iCertId);
					if(oMode == Tools.OperationMode.View) return;

					if(iCertStatus == (int)Shared.NucleusEnumerators.CBS.Status.Closed)
					{
						nbiDetach.Enabled	= true;
						nbiViewCert.Enabled = true;
						nbiAttach.Enabled	= false;
					}
					else
					{
						nbiDetach.Enabled	= false;
						nbiViewCert.Enabled = false;
						nbiAttach.Enabled	= true;
					}
				}
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Attaches a signed certificate document to the selected certificate. The grid button, the
		/// context menu and the nav bar all call this handler, and the last two pass null for e,
		/// which is never read.
		/// </summary>
		private void ribeAttach_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			string sFilePath	= string.Empty;
			int iTr				= -1;
			#region Local Declarations
			int iCertId			= -1;
			int iNodeStatus		= 0;
			int iCertRefType	= 0;
			string sCertCode	= string.Empty;
			string sCertName	= string.Empty;
			string sMessage		= string.Empty;
			int iCertStatus		= 0;
			#region variable declarations
			int iWeightage		= -1;

			SecurityTools oST	= new SecurityTools(ref oTools);
			Tools oTool			= new Tools(ref oTools);

			string rsOpRights	= string.Empty;			 
			#endregion
			#endregion
			try
			{
				#region Security
				bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CPM_ORDERS_SYSTEM,-1,oTools.LoginName,WSecurity.CSecurity.SecurityAccess.Write,ref rsOpRights);			
				if ( bRight == false )
				{
					if( rsOpRights.Trim().Length > 0 )
						System.Windows.Forms.MessageBox.Show(rsOpRights,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				bRight = false;
				#endregion
				#region Object Level Security   
				// Unlike the punch-list handlers, the CBS-level result is kept in bRight. It is
				// not reset afterwards, so bRight stays true after a successful run.
				bRight = oST.GetCBSRights(iCBSId , oTools.LoginName , ref rsOpRights);
				if (bRight == false)
				{
					if( rsOpRights.Trim().Length > 0 )
						System.Windows.Forms.MessageBox.Show(rsOpRights,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				#endregion

				// Returns silently when no certificate is selected, because the nav bar path has
				// no Opening handler to prevent it.
				if(((System.Collections.CollectionBase)tlCertificateDetails.Selection).Count == 0) return;
				if((tlCertificateDetails.Selection[0]["CERT_ID"].ToString()) != string.Empty) iCertId	= Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_ID"].ToString());
				// WEIGHTAGE, code and name are read only to pass them on to
				// AttachCertificateToItem.
				if((tlCertificateDetails.Selection[0]["WEIGHTAGE"].ToString()) != string.Empty) iWeightage = Convert.ToInt32(tlCertificateDetails.Selection[0]["WEIGHTAGE"].ToString());
				sCertCode			= tlCertificateDetails.Selection[0]["CERT_CODE"].ToString();
				sCertName			= tlCertificateDetails.Selection[0]["CERT_NAME"].ToString();
				if((tlCertificateDetails.Selection[0]["CERT_STATUS"].ToString()) != string.Empty) iCertStatus	= Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_STATUS"].ToString());
				if((tlCertificateDetails.Selection[0]["CERT_REFERENCE_TYPE"].ToString()) != string.Empty) iCertRefType = Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_REFERENCE_TYPE"].ToString());
				// Attaching to a certificate that is already closed does nothing and shows no
				// message.
				if(iCertStatus == (int)Shared.NucleusEnumerators.CBS.CertificateStatus.Closed) return;

				// The status passed on is PunchListed, whatever the row's current status.
				iCertStatus			= (int)Shared.NucleusEnumerators.CBS.CertificateStatus.PunchListed;
				if(FileDialog.ShowDialog() == DialogResult.OK)
				{
					sFilePath = FileDialog.FileName;
				}
				// A cancelled dialog leaves the path empty, so nothing is attached and no message
				// is shown.
				if(sFilePath != string.Empty)
				{
					// The attachment is recorded with the SpecialRequest type.
					// RemovePuchListFile's status checks count this type as well as PunchList.
					iTr = oTool.AttachCertificateToItem(sFilePath, iItemID, iItemClassId,  iOrderId , iCertId,  iCertStatus , iCertRefType , iCBSId , iParentNodeId , iWeightage, sCertCode , sCertName , (int)Shared.NucleusEnumerators.CBS.AttachmentType.SpecialRequest , ref sMessage);
					if(iTr == -1)
					{
						throw new Exception(sMessage);
					}
					FillCertificates();
					try{ tlCertificateDetails.FocusedNode = tlCertificateDetails.FindNodeByFieldValue("CERT_ID" ,iCertId); } catch{}
					// Shows the success message after the grid has been refreshed and refocused.
					MessageBox.Show("" + WMsg.MsgManager.GetMessage("M_3112"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK , System.Windows.Forms.MessageBoxIcon.Asterisk);
					iOperationsPerformed = 1;
				}
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message ,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Decides whether the certificate context menu opens. It is cancelled when nothing is
		/// selected and in View mode. Otherwise the items are switched by whether the row already
		/// has an attached document.
		/// </summary>
		private void cmnuCertOptions_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				#region Chencking the records.
				try
				{
					int iAttachedDocId	= -1;
					#region checking the selection.
					if(((System.Collections.CollectionBase)tlCertificateDetails.Selection).Count == 0)
					{
						e.Cancel		= true;
						return;
					}
					#endregion

					#region Restricting the records.
					if(oMode == Tools.OperationMode.View)
					{
						e.Cancel		= true;
						return;
					}
					#endregion

					#region Getting the values.
					if((tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"].ToString()) != string.Empty)
						iAttachedDocId	= Convert.ToInt32(tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"].ToString());
					#endregion

					#region Restricting the Menu.
					// An attached document id of 0 or more means something is attached, so View
					// and Detach are offered and Attach is not. An empty ATTACH_IDOC_ID stays -1
					// and offers Attach only. Template viewing is never disabled here.
					if(iAttachedDocId >=0)
					{
						tsmCertView.Enabled		= true;
						tsmDetach.Enabled		= true;
						this.tsmCertAttach.Enabled = false;
					}
					else
					{
						tsmCertView.Enabled		= false;
						tsmDetach.Enabled		= false;
						tsmCertAttach.Enabled  = true;
					}
					#endregion
				}
				catch(Exception err)
				{
					// Errors while reading the row are shown, and the menu still opens with its
					// previous item states.
					System.Windows.Forms.MessageBox.Show(err.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
				#endregion
			}
			finally
			{
			}
		}

		/// <summary>
		/// Opens the document attached to the selected certificate through Document.DocumentTools.
		/// It does nothing when the row has no ATTACH_IDOC_ID.
		/// </summary>
		private void tsmCertView_Click(object sender, System.EventArgs e)
		{
			int iAttachedDocId	= -1;
			string sMsg			= string.Empty;
			int iTr				= -1;
			Document.DocumentTools oDTools		= new Document.DocumentTools(ref oTools);
			try
			{
				#region Chencking the records.
				if(((System.Collections.CollectionBase)tlCertificateDetails.Selection).Count == 0) return;
				if((tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"].ToString()) != string.Empty) iAttachedDocId	= Convert.ToInt32(tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"].ToString());
				#endregion
					
				if(iAttachedDocId != -1)
				{
					iTr		= oDTools.View(iAttachedDocId , ref sMsg);
					if(iTr == -1)
					{
						throw new Exception(sMsg);
					}
				}
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message ,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			finally
			{
				oDTools		= null;
			}
		}

		/// <summary>
		/// Opens the selected certificate's template file through
		/// Utilities.DocumentTools.View_File. A row with no TEMPLATE_FILE_ID does nothing.
		/// </summary>
		private void tsmViewTmpl_Click(object sender, System.EventArgs e)
		{
			int iTmplFileId		= -1;
			string sMsg			= string.Empty;
			int iTr				= -1;
			Utilities.DocumentTools oDTools		= new Utilities.DocumentTools(ref oTools);
			try
			{
				#region Chencking the records.
				if(((System.Collections.CollectionBase)tlCertificateDetails.Selection).Count == 0) return;
				if((tlCertificateDetails.Selection[0]["TEMPLATE_FILE_ID"].ToString()) != string.Empty) iTmplFileId	= Convert.ToInt32(tlCertificateDetails.Selection[0]["TEMPLATE_FILE_ID"].ToString());
				#endregion
					
				if(iTmplFileId != -1)
				{
					iTr		= oDTools.View_File(iTmplFileId , ref sMsg);
					if(iTr == -1)
					{
						throw new Exception(sMsg);
					}
				}
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message ,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			finally
			{
				oDTools		= null;
			}
		}

		/// <summary>
		/// The context menu's Attach reuses the grid button handler, passing null event args, so
		/// all attach paths run the same security checks and steps.
		/// </summary>
		private void tsmCertAttach_Click(object sender, System.EventArgs e)
		{
			try
			{
				DevExpress.XtraEditors.Controls.ButtonPressedEventArgs oEve = null;
				ribeAttach_ButtonClick(sender, oEve);
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Detaches the document from the selected certificate. After the two security checks it
		/// reads the certificate's ids and asks ToCheckDetachable whether detaching is allowed.
		/// DetachCertificate then does the work, library certificates have their sharing nodes'
		/// percentages recalculated, and the grid is refreshed.
		/// </summary>
		private void tsmDetach_Click(object sender, System.EventArgs e)
		{
			int iCertId			= -1;
			int iFileId			= -1;
			int iAttachId		= -1;
			string sMsg			= string.Empty;
			int iCertRefType	= -1;
			#region variable Declarations
			Tools oTool			= new Tools(ref oTools);
			SecurityTools oST	= new SecurityTools(ref oTools);
			int iTr				= -1;
			string rsOpRights	= string.Empty;
			int iChckFlag		= 0;
			#endregion

			try
			{
				#region Security
				bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CPM_ORDERS_SYSTEM,-1,oTools.LoginName,WSecurity.CSecurity.SecurityAccess.Write,ref rsOpRights);			
				if ( bRight == false )
				{
					if( rsOpRights.Trim().Length > 0 )
						System.Windows.Forms.MessageBox.Show(rsOpRights,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				bRight = false;
				#endregion
				#region Object Level Security   
				bRight = oST.GetCBSRights(iCBSId , oTools.LoginName , ref rsOpRights);
				if (bRight == false)
				{
					if( rsOpRights.Trim().Length > 0 )
						System.Windows.Forms.MessageBox.Show(rsOpRights,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				#endregion

				#region Getting Certificate Info.
				if(((System.Collections.CollectionBase)tlCertificateDetails.Selection).Count == 0) return;
				if((tlCertificateDetails.Selection[0]["CERT_ID"].ToString()) != string.Empty)
					iCertId					= Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_ID"].ToString());
				if((tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"].ToString()) != string.Empty)
					iFileId					= Convert.ToInt32(tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"].ToString());
				if((tlCertificateDetails.Selection[0]["ATTACHMENT_ID"].ToString()) != string.Empty)
					iAttachId				= Convert.ToInt32(tlCertificateDetails.Selection[0]["ATTACHMENT_ID"].ToString());
				if((tlCertificateDetails.Selection[0]["CERT_REFERENCE_TYPE"].ToString()) != string.Empty)
					iCertRefType			= Convert.ToInt32(tlCertificateDetails.Selection[0]["CERT_REFERENCE_TYPE"].ToString());
				#endregion
				// ToCheckDetachable returns -1 with the message placed in rsOpRights when progress
				// rules block the detach. That message is shown through the catch below.
				iChckFlag					= ToCheckDetachable( iCertRefType , iCertId , ref rsOpRights);
				if(iChckFlag == -1)
					throw new Exception(rsOpRights);

				// The detach uses the SpecialRequest attachment type, matching what
				// ribeAttach_ButtonClick writes.
				iTr						= oTool.DetachCertificate(iItemID,iParentNodeId , iAttachId  , iCertId,iCertRefType , iFileId , iItemClassId , iCBSId,(int)Shared.NucleusEnumerators.CBS.AttachmentType.SpecialRequest, ref rsOpRights);
				if(iTr == -1)
					throw new Exception(rsOpRights);

				// A result of 0 ends quietly: no refresh, no success message and no change to
				// iOperationsPerformed.
				if(iTr == 0)
					return;

				// Only library certificates are shared, so only they need percentage updates on
				// other nodes. The result of that update is not checked.
				if(iCertRefType == (int)Shared.NucleusEnumerators.CBS.CertificateReferenceType.CertificateLibrary)
				{
					iTr						= ToUpdateNodePercentage(iCertId , ref rsOpRights);
				}
				FillCertificates();
				try{ tlCertificateDetails.FocusedNode = tlCertificateDetails.FindNodeByFieldValue("CERT_ID" ,iCertId); } catch{}
				MessageBox.Show("" + WMsg.MsgManager.GetMessage("M_3454"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK , System.Windows.Forms.MessageBoxIcon.Asterisk);
				iOperationsPerformed = 1;
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message ,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			finally
			{
				oTool	= null;
				oST		= null;
			}
		}

		/// <summary>
		/// Nav bar Attach forwards to the grid button handler with null event args.
		/// </summary>
		private void nbiAttach_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			try
			{
				DevExpress.XtraEditors.Controls.ButtonPressedEventArgs oEve = null;
				ribeAttach_ButtonClick(sender , oEve);
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Nav bar Detach forwards to the context menu's Detach handler with null event args.
		/// </summary>
		private void nbiDetach_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			try
			{
				EventArgs oEve = null;
				tsmDetach_Click(sender , oEve);
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Nav bar View forwards to the context menu's View handler.
		/// </summary>
		private void nbiViewCert_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			try
			{
				EventArgs oEve = null;
				tsmCertView_Click(sender, oEve);
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Nav bar Template forwards to the context menu's template view handler.
		/// </summary>
		private void nbiViewTmpl_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			try
			{
				EventArgs oEve = null;
				tsmViewTmpl_Click(sender, oEve);
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Shades usage rows whose NODE_TYPE is 2 light grey, except the focused row, which keeps
		/// the focus colours. Conversion errors on an empty NODE_TYPE are swallowed, so such rows
		/// keep the default style.
		/// </summary>
		private void tlItemUsage_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
		{
			try
			{							
				if(e.Node != tlItemUsage.FocusedNode)
				{
					if(Convert.ToInt32(e.Node.GetValue("NODE_TYPE").ToString())==2)
					{
						e.Appearance.BackColor = Color.LightGray;
						e.Appearance.ForeColor = Color.Black;						
					}
				}
			}
			catch{}
		}

		#region Document


		/// <summary>
		/// The menu item only delegates; the checks and writes are in AddReferenceDocument.
		/// </summary>
		private void tsmDocAdd_Click(object sender, System.EventArgs e)
		{
			AddReferenceDocument();
		}



		/// <summary>
		/// Links reference documents to the item. After the security checks it gets documents from
		/// Get_Documents, gives each one a new attachment id, inserts all the links in one call,
		/// and appends matching rows to oDsItemDocs so the grid shows them at once.
		/// </summary>
		private void AddReferenceDocument()
		{
			int iTr						= -1;
			#region Variables declaration
			int iAttachId				= 0;
			string oUserMSg				= "";
			string oCurDateTime			= "";
			string rsLineId				= "";
			string[] oParam				= null;
			string[] oSelect			= null;

			//Declare an Arraylist variable to store the srting values
			System.Collections.ArrayList	oLstMaterial		= new System.Collections.ArrayList();
			//Declare a DataSet
			DataSet oDsMat								= new DataSet();
			#endregion

			// A status message and wait cursor are shown before the checks. No code in this method
			// resets the cursor.
			oTools.Msg("Initialising");
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			#region Security
			SecurityTools oST			= new SecurityTools(ref oTools);
			string rsOpRights			= string.Empty;			
			#endregion
			try
			{
				#region Security
				bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CPM_ORDERS_SYSTEM,-1,oTools.LoginName,WSecurity.CSecurity.SecurityAccess.Write,ref rsOpRights);			
				if ( bRight == false )
				{
					if( rsOpRights.Trim().Length > 0 )
						System.Windows.Forms.MessageBox.Show(rsOpRights,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				bRight = false;
				#endregion
				#region Object Level Security   
				if (oST.GetCBSRights(iCBSId , oTools.LoginName , ref rsOpRights) == false )
				{
					if( rsOpRights.Trim().Length > 0 )
						System.Windows.Forms.MessageBox.Show(rsOpRights,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				#endregion

				#region Liking to Document.

				Document.DocumentTools oDocTools	= new Document.DocumentTools(ref oTools);
				// Any result other than 1 shows the returned message and stops. An empty result
				// returns silently.
				iTr = oDocTools.Get_Documents(ref oDsMat, ref oUserMSg);
				if(iTr != 1)
				{
					System.Windows.Forms.MessageBox.Show( oUserMSg, oTools.ApplicationName , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}

				#region Collecting list of attachments

				if(oDsMat == null || oDsMat.Tables.Count == 0 || oDsMat.Tables[0].Rows.Count== 0)
				{
					return;
				}

				// Keyed on IDOC_ID so the rows can be matched by document id.
				oDsMat.Tables[0].PrimaryKey		= new DataColumn[1]{oDsMat.Tables[0].Columns["IDOC_ID"]};
				
				#region Getting Current date
				iTr		= oTools.GetDate(ref oCurDateTime , ref oUserMSg);
				if(iTr !=1)
				{
					oCurDateTime = DateTime.Now.ToString();
				}
				
				// The date is normalised to the "yyyy/MM/dd HH:mm" pattern before it goes into the
				// SQL text. Both the server value and the local fallback must therefore parse as a
				// date.
				oCurDateTime			  = Convert.ToDateTime(oCurDateTime).ToString("yyyy/MM/dd HH:mm");
				#endregion

				//Store the DocId in the Material source along the documents attached.
				oDsMat.Tables[0].Columns.Add("ATTACHMENT_ID" , typeof(int));
				oDsMat.AcceptChanges();
				
				foreach(DataRow oDr in oDsMat.Tables[0].Rows)
				{
					// One counter call per document. A failure aborts before any insert is run,
					// though ids already drawn are not given back.
					iTr		= oTools.GetNextID("NEXT_ATTACHMENT_ID" , "CBS_COUNTERS" , ref iAttachId , ref oUserMSg);
					if(iTr != 1)
						throw new Exception("Failed to generate next id.");
					
					// Reference links are written with CERT_ID NULL and ATTACH_TYPE 3, so they
					// belong to the item rather than to any certificate.
					rsLineId			= "Insert into CBS_ITEM_CERT_ATTACHMENTS (ATTACHMENT_ID, ITEM_ID, CERT_ID, ATTACH_IDOC_ID, ATTACH_TYPE,LAST_EDITED_ON,LAST_EDITED_BY) " +
										  "Values(" + iAttachId + ", " + iItemID + ", NULL, " + oDr["IDOC_ID"].ToString() +", 3,'" +oCurDateTime +"','"+oTools.CompileSQL(oTools.LoginName) +"')";
					// Raising Capacity by one before each Add keeps Capacity equal to Count. The
					// array sizes and the empty check below read Capacity for that reason.
					oLstMaterial.Capacity += 1;
					oLstMaterial.Add(rsLineId);
					oDr["ATTACHMENT_ID"]	= iAttachId;
				}
			

				if(oLstMaterial == null || oLstMaterial.Capacity == 0 ) 
				{
					return;
				}

				oParam				= new string[oLstMaterial.Capacity];
				oSelect				= new string[oLstMaterial.Capacity];
				oLstMaterial.CopyTo(oParam);

				// All inserts go in one ExecuteSQL call. Any result other than 1 fails the whole
				// add, and nothing is added to the grid.
				iTr		= oTools.ExecuteSQL(oTools.Native , oParam , ref oSelect , ref oUserMSg);
				if(iTr != 1)
					throw new Exception("Failed to attach the referred  document.");
				#endregion
				#region Filling Doc Details.
				// Each linked document is appended to the shared table with its ids, number and
				// description. Because the grid shows this table's DefaultView, the rows appear
				// without a new query.
				foreach(DataRow oDr in oDsMat.Tables[0].Rows)
				{
					DataRow oDrNew				= oDsItemDocs.Tables[0].NewRow();
					oDrNew["ATTACH_IDOC_ID"]	= Convert.ToInt32(oDr["IDOC_ID"].ToString());
					oDrNew["ATTACHMENT_ID"]		= Convert.ToInt32(oDr["ATTACHMENT_ID"].ToString());
					oDrNew["DOC_NO"]			= oDr["DOC_NO"].ToString();
					oDrNew["DOC_DESCRIPTION"]	= oDr["DOC_DESCRIPTION"].ToString();
					oDsItemDocs.Tables[0].Rows.Add(oDrNew);
					oDsItemDocs.AcceptChanges();
				}

				tlRelatedDocuments.DataSource			= oDsItemDocs.Tables[0].DefaultView;
				// The key field is set to the document id column here, while FillRelatedItems
				// binds without setting one.
				tlRelatedDocuments.KeyFieldName			= "ATTACH_IDOC_Id";
				#endregion

				iOperationsPerformed = 1;
				#endregion
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
			}
			finally
			{
				oST					= null;
			}
		}

		/// <summary>
		/// Removes the selected reference document link. Only the CBS_ITEM_CERT_ATTACHMENTS row is
		/// deleted; the document itself stays in the document store. The local row is then removed
		/// from oDsItemDocs so the grid updates.
		/// </summary>
		private void tsmDocRemove_Click(object sender, System.EventArgs e)
		{
			#region Variables declaration
			string[] oParam				= new string[1];
			string[] oSelect			= new string[1];
			string rsOpRights			= string.Empty;
			#endregion
			try
			{
				try
				{
					#region Security
					SecurityTools oST			= new SecurityTools(ref oTools);
					int iTr						= 0;
					bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CPM_ORDERS_SYSTEM,-1,oTools.LoginName,WSecurity.CSecurity.SecurityAccess.Write,ref rsOpRights);			
					if ( bRight == false )
					{
						if( rsOpRights.Trim().Length > 0 )
							System.Windows.Forms.MessageBox.Show(rsOpRights,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
						return;
					}
					bRight = false;
					#endregion
					#region Object Level Security   
					if (oST.GetCBSRights(iCBSId , oTools.LoginName , ref rsOpRights ) == false )
					{
						if( rsOpRights.Trim().Length > 0 )
							System.Windows.Forms.MessageBox.Show(rsOpRights,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
						return;
					}
					#endregion

					#region Removing the document from the list.
					// Execute the database query.
					if(oDsItemDocs != null && oDsItemDocs.Tables.Count > 0)
					{
						// The primary key is set again so that Rows.Find below can locate the row
						// by attachment id.
						oDsItemDocs.Tables[0].PrimaryKey		= new DataColumn[1]{oDsItemDocs.Tables[0].Columns["ATTACHMENT_Id"]};
						oDsItemDocs.AcceptChanges();
						#region select any one record
						// Nothing selected returns silently, after the security checks have
						// already run.
						if(((System.Collections.CollectionBase)tlRelatedDocuments.Selection).Count == 0) return;
		
		
						oParam			= new string[1]{"DELETE FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ATTACHMENT_ID=" + Convert.ToInt32(tlRelatedDocuments.Selection[0]["ATTACHMENT_ID"].ToString())};

						#endregion
						// Any result other than 1 is reported as a failed removal, and the local
						// table is left unchanged.
						iTr		= oTools.ExecuteSQL(oTools.Native,oParam ,  ref oSelect , ref rsOpRights);
						if(iTr != 1)
							throw new Exception("Failed to remove the referred document.");
						else
						{
							#region Updating Dataset.
							// The same ATTACHMENT_ID from the selection finds the local row, which
							// is removed, and the change is accepted so the table stays
							// unchanged-state.
							DataRow oDr				= oDsItemDocs.Tables[0].Rows.Find(Convert.ToInt32(tlRelatedDocuments.Selection[0]["ATTACHMENT_ID"].ToString()));
							oDsItemDocs.Tables[0].Rows.Remove(oDr);
							oDsItemDocs.AcceptChanges();
							
							#endregion
						}

						iOperationsPerformed = 1;
					}
					#endregion

				}
				catch(Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
				}
				finally
				{
					#region Release memory.
					oParam				= null;
					oSelect				= null;
					#endregion
				}
			}
			finally
			{
			}
		}

		/// <summary>
		/// Opens the selected reference document. It first confirms through IsDocumentExists that
		/// the document is still in the store, and shows a message instead when it is not.
		/// </summary>
		private void tsmDocView_Click(object sender, System.EventArgs e)
		{
			bool bExists				= false;		// for checking the existance of the Document.
			int iTr						= -1;

			oTools.Msg("Initialising");
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			int iDocId					= 0;
			string sErrMsg				= "";
			
			// An empty grid and an empty selection each get their own message, looked up through
			// WMsg and GetMessage.
			if(tlRelatedDocuments.Nodes.Count == 0) 
			{
				MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2153"),708025,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}

			if(((System.Collections.CollectionBase)tlRelatedDocuments.Selection).Count == 0)
			{
				MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2622"),708026,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}
			// Read outside the try block, so an empty ATTACH_IDOC_ID would escape this handler's
			// catch.
			iDocId	 = Convert.ToInt32(tlRelatedDocuments.Selection[0]["ATTACH_IDOC_ID"].ToString());
			try
			{
				Document.DocumentTools oDTools		= new Document.DocumentTools(ref oTools);
				iTr		= oDTools.IsDocumentExists(iDocId, ref bExists , ref sErrMsg);
				if(iTr != 1)
				{
					System.Windows.Forms.MessageBox.Show(sErrMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				if(!bExists)
				{
					MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1653"),708027,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				iTr		= oDTools.View(iDocId, ref sErrMsg);
				if(iTr != 1)
				{
					System.Windows.Forms.MessageBox.Show(sErrMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
			}
			catch(Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
				// The error is also written to the error log, and a failure of the logging itself
				// is ignored.
				try{oTools.ErrorLog(err.ToString(),err.Message," ",this.Name, "Document");} catch{ }
			}
		}
		#endregion

		/// <summary>
		/// Same shading rule as the item usage tree, applied to the certificate usage tree: rows
		/// whose NODE_TYPE is 2 are grey unless focused.
		/// </summary>
		private void tlCertificateUsage_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
		{
			try
			{							
				if(e.Node != tlCertificateUsage.FocusedNode)
				{
					if(Convert.ToInt32(e.Node.GetValue("NODE_TYPE").ToString())==2)
					{
						e.Appearance.BackColor = Color.LightGray;
						e.Appearance.ForeColor = Color.Black;						
					}
				}
			}
			catch{}
		}

		private void navBarControl1_Click(object sender, System.EventArgs e)
		{
		}
		#region Check Record Details Methods.
		/// <summary>
		/// Returns 1 when the selected certificate may be detached, or -1 with a message in rsErr
		/// when progress rules block it. Exceptions return the flag as it stood, so a failed query
		/// allows the detach.
		/// </summary>
		private int ToCheckDetachable(int iCertRefType , int iCertId , ref string rsErr)
		{
			#region Variable declarations
			string[] sSQLCertificateUsage		= new string[1];
			DataSet oDataSet					= new DataSet();
			string rsMessage					= string.Empty;
			int iTr								= -1;
			int iChckFlag						= 1;
			#endregion
			try
			{
				if(iCertRefType == (int)Shared.NucleusEnumerators.CBS.CertificateReferenceType.Item)
				{
					#region Checking whether Parent node percentage is 0 or more , then detach should not be allowed.
					// Item-level certificate: the detach is blocked when the item's parent node in
					// this CBS is an Item-type node whose PROGRESS_PERCENTAGE is above 0.
					sSQLCertificateUsage[0]		= "" + "*,SELECT CBS_LEVELS_ID FROM CBS_LEVELS WHERE NODE_ID IN"
						+" (  SELECT PARENT_NODE_ID FROM CBS_LEVELS WHERE CBS_ID =" + iCBSId + " AND NODE_ID =" + iItemID +") "
						+" AND NODE_TYPE="+(int)Shared.NucleusEnumerators.CBS.CBSNodeType.Item+" AND PROGRESS_PERCENTAGE>0 " 
						+" AND CBS_ID="+iCBSId;
					// The GetData result is not checked; only the presence of rows decides the
					// outcome.
					iTr							= oTools.GetData(oTools.Native , sSQLCertificateUsage , ref oDataSet , ref rsMessage);
					if(oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count>0)
					{
						iChckFlag				= -1;
						rsErr					= WMsg.MsgManager.GetMessage("M_6871");
					}
					#endregion
				}
				else
				{
					#region Checking whether detachment of checklist will make any node with 100% progress.
					// Library certificate: lists every node in this CBS that holds the same
					// cert_no as this item's certificate, with each node's own progress and its
					// parent's type and progress.
					sSQLCertificateUsage[0]		= "" 
						+"*,select (select top 1 node_type from cbs_levels CL where CL.node_id = cbs_levels.parent_node_id ) as parent_node_type" 
						+" , (select top 1 progress_percentage from cbs_levels CL where CL.node_id = cbs_levels.parent_node_id ) as parent_node_percentage, "
						+" progress_percentage,node_id,parent_node_id   from cbs_levels where cbs_id = " + iCBSId 
						+" and node_id in (select Item_id from CBS_ITEM_CERTIFICATES where cert_no = " 
						+" (select cert_no from CBS_ITEM_CERTIFICATES where item_id = " + iItemID + " and cert_id = " + iCertId + "))";
					iTr							= oTools.GetData(oTools.Native , sSQLCertificateUsage , ref oDataSet , ref rsMessage);
					if(oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count>0)
					{
						foreach(DataRow oDr in oDataSet.Tables[0].Rows)
						{
							// Blocked when any sharing node is at 100 percent and its parent is an
							// Item-type node with progress above 0. For example, a node at 100
							// under an Item parent at 40 gives -1 and M_6870. The loop stops at
							// the first such node.
							if(Convert.ToInt32(oDr["PARENT_NODE_TYPE"].ToString()) == (int)Shared.NucleusEnumerators.CBS.CBSNodeType.Item)
							{
								if(oDr["PROGRESS_PERCENTAGE"].ToString() != "" && Convert.ToInt32(oDr["PROGRESS_PERCENTAGE"].ToString())==100)
								{
									if(oDr["PARENT_NODE_PERCENTAGE"].ToString() != "" && Convert.ToInt32(oDr["PARENT_NODE_PERCENTAGE"].ToString())>0)
									{
										iChckFlag				= -1;
										rsErr					= WMsg.MsgManager.GetMessage("M_6870");
										break;
									}
								}
							}
						}
					}
					#endregion
				}
				return iChckFlag;
			}
			catch
			{
				return iChckFlag;
			}
		}

		/// <summary>
		/// After a library certificate is detached, recalculates the progress of every item that
		/// shares its cert_no in this CBS. Returns 1, or -1 on the first failure.
		/// </summary>
		private int ToUpdateNodePercentage(int iCertId ,  ref string rsErr)
		{
			#region Variable declarations
			string[] sSQLCertificateUsage		= new string[1];
			DataSet oDataSet					= new DataSet();
			string rsMessage					= string.Empty;
			int iTr								= -1;
			string[] oParam						= new string[4];
			#endregion
			try
			{
				Tools oTool						= new Tools(ref oTools);
				#region Updating percentage of the nodes sharing the certificate.
				// Finds every item whose certificate carries the same cert_no as this item's
				// certificate, including this item.
				sSQLCertificateUsage[0]		= "" 
					+"*,select Item_id,cert_no from CBS_ITEM_CERTIFICATES where cert_no = " 
					+" (select cert_no from CBS_ITEM_CERTIFICATES where item_id = " + iItemID + " and cert_id = " + iCertId + ")";
				iTr							= oTools.GetData(oTools.Native , sSQLCertificateUsage , ref oDataSet , ref rsMessage);
				if(oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count>0)
				{
					foreach(DataRow oDr in oDataSet.Tables[0].Rows)
					{
						// Each item is updated on its own, with the Item certificate type. Any -1
						// aborts the remaining updates.
						iTr		= oTool.UpdateNodePercentage(Convert.ToInt32(oDr["Item_id"].ToString()) , iCBSId , (int)Shared.NucleusEnumerators.CBS.CertificateType.Item , ref rsErr);
						if(iTr == -1)
						{
							throw new Exception(rsMessage);
						}
					}
				}
				#endregion
				return 1;
			}
			catch
			{
				return -1;
			}
		}
		#endregion

		/// <summary>
		/// Clicking the tab strip reruns the certificate selection handler, so the certificate
		/// usage and punch list tabs are reloaded for the current certificate.
		/// </summary>
		private void tbUsageInfo_Click(object sender, System.EventArgs e)
		{
			tlCertificateDetails_SelectionChanged(sender , e);
		}


     

	}
}
