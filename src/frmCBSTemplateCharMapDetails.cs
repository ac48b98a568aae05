/*
 * Edits the mapping between item characteristics and the cells of one certificate template for a
 * single certificate/item-class link. On load it passes four queries to GetData and reads the
 * result tables by position. From them it fills the read-only header boxes and the insert-new-row
 * checkbox. It also splits the stored mapping rows by IS_DETAIL_PART into two in-memory tables,
 * one bound to xtlDP (flag 0) and one to xtlCDP (flag 1). The add and remove buttons change only
 * those tables, and giCBS_CERT_CHAR_MAP_ID, read at load, is shared by the add handlers and the
 * save. Saving replaces the whole mapping at once: it deletes the link's detail rows, inserts or
 * updates the master row, then re-inserts every grid row with new IDs in one ExecuteSQL batch.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Shared;
using WMsg;

namespace CertificationBreakdownStructure
{
	/// <summary>
	/// Callers must use the two-argument constructor, because Load and every button handler
	/// dereference oTools.
	/// </summary>
	public class frmCBSTemplateCharMapDetails : System.Windows.Forms.Form
	{
		#region CONSTRUCTOR
		/// <summary>
		/// Leaves oTools null and the link ID at 0, so nothing here can load data.
		/// </summary>
		public frmCBSTemplateCharMapDetails()
		{
			InitializeComponent();
		}
		/// <summary>
		/// The link ID given here goes into all four load queries and into the master row that a
		/// first save inserts.
		/// </summary>
		public frmCBSTemplateCharMapDetails(ref  Shared.Tools roTools, int riCERT_ICLASS_LINK_ID)
		{
			InitializeComponent();
			oTools = roTools;
			
			giCERT_ICLASS_LINK_ID = riCERT_ICLASS_LINK_ID;
			
		}
		#endregion
		#region GLOBAL DECLERATION
		private Shared.Tools oTools;
		/// <summary>
		/// Holds a single table of mapping rows with IS_DETAIL_PART 0, bound to xtlDP; SaveMapping
		/// writes each of its rows with flag 0.
		/// </summary>
		private DataSet oDsHeaderGrid;
		/// <summary>
		/// Holds a single table of mapping rows with IS_DETAIL_PART 1, bound to xtlCDP; SaveMapping
		/// writes each of its rows with flag 1.
		/// </summary>
		private DataSet oDsDetailGrid;
		/// <summary>
		/// Reused: four load queries in Load, then reallocated by SaveMapping to hold the save
		/// batch.
		/// </summary>
		private string[] sSql;

		private int giCERT_ICLASS_LINK_ID = 0;
		
		/// <summary>
		/// Master mapping ID for the link; 0 means no master row was found, which makes SaveMapping
		/// insert one. New grid rows copy this value when they are added.
		/// </summary>
		private int giCBS_CERT_CHAR_MAP_ID = 0;
		

		

		private string sAttributeForEdit = string.Empty;
		private string sTemplateName = string.Empty;
		private string sTemplateFileType = string.Empty;
		private string sTemplateFileTempLocation = string.Empty;
		private string sErr = string.Empty;
		private string rsErr = string.Empty;
		/// <summary>
		/// Taken from txtClassification.Tag and passed to the characteristic selection dialog.
		/// </summary>
		private int itmClassId = 0;
		#endregion
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label14;
		private DevExpress.XtraTreeList.TreeList xtlDP;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtClassification;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnExit;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicboCharMode;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit ritxt;
		private System.Windows.Forms.LinkLabel llblLegends;
		private DevExpress.XtraTreeList.TreeList xtlCDP;
		private System.Windows.Forms.LinkLabel lblCharDetails;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicboCCharMode;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricboDPContainer;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit ritxtDeny;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit ritxtDummyC;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricboCDPContainer;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnAddSinge;
		private System.Windows.Forms.Button btnRemovePro;
		private System.Windows.Forms.Button btnAddBidirictional;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repchkSignature;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repchkSignaturep;
		private System.Windows.Forms.TextBox txtCertificate;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtCertificateRefType;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtSelectedFileType;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox cbInsertNewRow;
		private DevExpress.XtraTreeList.Columns.TreeListColumn gcCBS_CERT_CHAR_MAP_ID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn ICHAR_ID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn ICHAR_NAME;
		private DevExpress.XtraTreeList.Columns.TreeListColumn LOCATION;
		private DevExpress.XtraTreeList.Columns.TreeListColumn CONTAINER;
		private DevExpress.XtraTreeList.Columns.TreeListColumn IS_DETAIL_PART;
		private DevExpress.XtraTreeList.Columns.TreeListColumn gcICHAR_NAME;
		private DevExpress.XtraTreeList.Columns.TreeListColumn gcLOCATION;
		private DevExpress.XtraTreeList.Columns.TreeListColumn gcCONTAINER;
		private DevExpress.XtraTreeList.Columns.TreeListColumn CBS_CERT_CHAR_MAP_ID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn gcICHAR_ID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn gcIS_DETAIL_PART;
		private DevExpress.XtraTreeList.Columns.TreeListColumn gcCBS_CERT_CHAR_DTL_MAP_ID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn gc_d_CBS_CERT_CHAR_DTL_MAP_ID;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit3;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit4;
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code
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

		/// <summary>
		/// Layout, captions and combo items come from the form's resource file; each grid column's
		/// FieldName matches a column of the third load query, which the data binding depends on.
		/// The CONTAINER and LOCATION editors cap input at 32 characters. Load and six button Click
		/// events are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCBSTemplateCharMapDetails));
			this.label15 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.xtlDP = new DevExpress.XtraTreeList.TreeList();
			this.gcCBS_CERT_CHAR_MAP_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.ICHAR_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.ICHAR_NAME = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.CONTAINER = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.LOCATION = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.IS_DETAIL_PART = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.gcCBS_CERT_CHAR_DTL_MAP_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.riicboCharMode = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.ritxt = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.ricboDPContainer = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.ritxtDeny = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.repchkSignature = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtSelectedFileType = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtCertificateRefType = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtCertificate = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtClassification = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.llblLegends = new System.Windows.Forms.LinkLabel();
			this.xtlCDP = new DevExpress.XtraTreeList.TreeList();
			this.gcICHAR_NAME = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.gcCONTAINER = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemTextEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.gcLOCATION = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemTextEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.CBS_CERT_CHAR_MAP_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.gcICHAR_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.gcIS_DETAIL_PART = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.gc_d_CBS_CERT_CHAR_DTL_MAP_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.riicboCCharMode = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.ritxtDummyC = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.ricboCDPContainer = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.repchkSignaturep = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.lblCharDetails = new System.Windows.Forms.LinkLabel();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnAddSinge = new System.Windows.Forms.Button();
			this.btnRemovePro = new System.Windows.Forms.Button();
			this.btnAddBidirictional = new System.Windows.Forms.Button();
			this.cbInsertNewRow = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.xtlDP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riicboCharMode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ritxt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ricboDPContainer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ritxtDeny)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repchkSignature)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlCDP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riicboCCharMode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ritxtDummyC)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ricboCDPContainer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repchkSignaturep)).BeginInit();
			this.SuspendLayout();
			// 
			// label15
			// 
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			// 
			// xtlDP
			// 
			this.xtlDP.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
			this.gcCBS_CERT_CHAR_MAP_ID,
			this.ICHAR_ID,
			this.ICHAR_NAME,
			this.CONTAINER,
			this.LOCATION,
			this.IS_DETAIL_PART,
			this.gcCBS_CERT_CHAR_DTL_MAP_ID});
			resources.ApplyResources(this.xtlDP, "xtlDP");
			this.xtlDP.Name = "xtlDP";
			this.xtlDP.OptionsMenu.EnableColumnMenu = false;
			this.xtlDP.OptionsMenu.EnableFooterMenu = false;
			this.xtlDP.OptionsView.ShowRoot = false;
			this.xtlDP.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.riicboCharMode,
			this.ritxt,
			this.ricboDPContainer,
			this.ritxtDeny,
			this.repchkSignature,
			this.repositoryItemTextEdit1,
			this.repositoryItemTextEdit2});
			// 
			// gcCBS_CERT_CHAR_MAP_ID
			// 
			resources.ApplyResources(this.gcCBS_CERT_CHAR_MAP_ID, "gcCBS_CERT_CHAR_MAP_ID");
			this.gcCBS_CERT_CHAR_MAP_ID.FieldName = "CBS_CERT_CHAR_MAP_ID";
			this.gcCBS_CERT_CHAR_MAP_ID.Name = "gcCBS_CERT_CHAR_MAP_ID";
			// 
			// ICHAR_ID
			// 
			resources.ApplyResources(this.ICHAR_ID, "ICHAR_ID");
			this.ICHAR_ID.FieldName = "ICHAR_ID";
			this.ICHAR_ID.Name = "ICHAR_ID";
			// 
			// ICHAR_NAME
			// 
			resources.ApplyResources(this.ICHAR_NAME, "ICHAR_NAME");
			this.ICHAR_NAME.FieldName = "ICHAR_NAME";
			this.ICHAR_NAME.Name = "ICHAR_NAME";
			this.ICHAR_NAME.OptionsColumn.AllowEdit = false;
			// 
			// CONTAINER
			// 
			resources.ApplyResources(this.CONTAINER, "CONTAINER");
			this.CONTAINER.ColumnEdit = this.repositoryItemTextEdit1;
			this.CONTAINER.FieldName = "CONTAINER";
			this.CONTAINER.Name = "CONTAINER";
			// 
			// repositoryItemTextEdit1
			// 
			resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
			this.repositoryItemTextEdit1.MaxLength = 32;
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			// 
			// LOCATION
			// 
			resources.ApplyResources(this.LOCATION, "LOCATION");
			this.LOCATION.ColumnEdit = this.repositoryItemTextEdit2;
			this.LOCATION.FieldName = "LOCATION";
			this.LOCATION.Name = "LOCATION";
			// 
			// repositoryItemTextEdit2
			// 
			resources.ApplyResources(this.repositoryItemTextEdit2, "repositoryItemTextEdit2");
			this.repositoryItemTextEdit2.MaxLength = 32;
			this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
			// 
			// IS_DETAIL_PART
			// 
			resources.ApplyResources(this.IS_DETAIL_PART, "IS_DETAIL_PART");
			this.IS_DETAIL_PART.FieldName = "IS_DETAIL_PART";
			this.IS_DETAIL_PART.Name = "IS_DETAIL_PART";
			// 
			// gcCBS_CERT_CHAR_DTL_MAP_ID
			// 
			resources.ApplyResources(this.gcCBS_CERT_CHAR_DTL_MAP_ID, "gcCBS_CERT_CHAR_DTL_MAP_ID");
			this.gcCBS_CERT_CHAR_DTL_MAP_ID.FieldName = "CBS_CERT_CHAR_DTL_MAP_ID";
			this.gcCBS_CERT_CHAR_DTL_MAP_ID.Name = "gcCBS_CERT_CHAR_DTL_MAP_ID";
			// 
			// riicboCharMode
			// 
			resources.ApplyResources(this.riicboCharMode, "riicboCharMode");
			this.riicboCharMode.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicboCharMode.Buttons"))))});
			this.riicboCharMode.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboCharMode.Items"), resources.GetObject("riicboCharMode.Items1"), ((int)(resources.GetObject("riicboCharMode.Items2")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboCharMode.Items3"), resources.GetObject("riicboCharMode.Items4"), ((int)(resources.GetObject("riicboCharMode.Items5")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboCharMode.Items6"), resources.GetObject("riicboCharMode.Items7"), ((int)(resources.GetObject("riicboCharMode.Items8"))))});
			this.riicboCharMode.Name = "riicboCharMode";
			// 
			// ritxt
			// 
			resources.ApplyResources(this.ritxt, "ritxt");
			this.ritxt.MaxLength = 64;
			this.ritxt.Name = "ritxt";
			// 
			// ricboDPContainer
			// 
			resources.ApplyResources(this.ricboDPContainer, "ricboDPContainer");
			this.ricboDPContainer.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricboDPContainer.Buttons"))))});
			this.ricboDPContainer.Name = "ricboDPContainer";
			this.ricboDPContainer.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// 
			// ritxtDeny
			// 
			resources.ApplyResources(this.ritxtDeny, "ritxtDeny");
			this.ritxtDeny.Name = "ritxtDeny";
			this.ritxtDeny.ReadOnly = true;
			// 
			// repchkSignature
			// 
			resources.ApplyResources(this.repchkSignature, "repchkSignature");
			this.repchkSignature.Name = "repchkSignature";
			this.repchkSignature.ValueChecked = 1;
			this.repchkSignature.ValueUnchecked = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtSelectedFileType);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txtCertificateRefType);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.txtCertificate);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.txtClassification);
			this.groupBox1.Controls.Add(this.label1);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// txtSelectedFileType
			// 
			resources.ApplyResources(this.txtSelectedFileType, "txtSelectedFileType");
			this.txtSelectedFileType.Name = "txtSelectedFileType";
			this.txtSelectedFileType.ReadOnly = true;
			this.txtSelectedFileType.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// txtCertificateRefType
			// 
			resources.ApplyResources(this.txtCertificateRefType, "txtCertificateRefType");
			this.txtCertificateRefType.Name = "txtCertificateRefType";
			this.txtCertificateRefType.ReadOnly = true;
			this.txtCertificateRefType.TabStop = false;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// txtCertificate
			// 
			resources.ApplyResources(this.txtCertificate, "txtCertificate");
			this.txtCertificate.Name = "txtCertificate";
			this.txtCertificate.ReadOnly = true;
			this.txtCertificate.TabStop = false;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// txtClassification
			// 
			resources.ApplyResources(this.txtClassification, "txtClassification");
			this.txtClassification.Name = "txtClassification";
			this.txtClassification.ReadOnly = true;
			this.txtClassification.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// btnSave
			// 
			resources.ApplyResources(this.btnSave, "btnSave");
			this.btnSave.Name = "btnSave";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnExit
			// 
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnExit, "btnExit");
			this.btnExit.Name = "btnExit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// llblLegends
			// 
			resources.ApplyResources(this.llblLegends, "llblLegends");
			this.llblLegends.Name = "llblLegends";
			this.llblLegends.TabStop = true;
			this.llblLegends.UseCompatibleTextRendering = true;
			// 
			// xtlCDP
			// 
			this.xtlCDP.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
			this.gcICHAR_NAME,
			this.gcCONTAINER,
			this.gcLOCATION,
			this.CBS_CERT_CHAR_MAP_ID,
			this.gcICHAR_ID,
			this.gcIS_DETAIL_PART,
			this.gc_d_CBS_CERT_CHAR_DTL_MAP_ID});
			resources.ApplyResources(this.xtlCDP, "xtlCDP");
			this.xtlCDP.Name = "xtlCDP";
			this.xtlCDP.OptionsMenu.EnableColumnMenu = false;
			this.xtlCDP.OptionsMenu.EnableFooterMenu = false;
			this.xtlCDP.OptionsView.ShowRoot = false;
			this.xtlCDP.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.riicboCharMode,
			this.ritxt,
			this.riicboCCharMode,
			this.ritxtDummyC,
			this.ricboCDPContainer,
			this.repchkSignaturep,
			this.repositoryItemTextEdit3,
			this.repositoryItemTextEdit4});
			// 
			// gcICHAR_NAME
			// 
			resources.ApplyResources(this.gcICHAR_NAME, "gcICHAR_NAME");
			this.gcICHAR_NAME.FieldName = "ICHAR_NAME";
			this.gcICHAR_NAME.Name = "gcICHAR_NAME";
			this.gcICHAR_NAME.OptionsColumn.AllowEdit = false;
			// 
			// gcCONTAINER
			// 
			resources.ApplyResources(this.gcCONTAINER, "gcCONTAINER");
			this.gcCONTAINER.ColumnEdit = this.repositoryItemTextEdit3;
			this.gcCONTAINER.FieldName = "CONTAINER";
			this.gcCONTAINER.Name = "gcCONTAINER";
			// 
			// repositoryItemTextEdit3
			// 
			resources.ApplyResources(this.repositoryItemTextEdit3, "repositoryItemTextEdit3");
			this.repositoryItemTextEdit3.MaxLength = 32;
			this.repositoryItemTextEdit3.Name = "repositoryItemTextEdit3";
			// 
			// gcLOCATION
			// 
			resources.ApplyResources(this.gcLOCATION, "gcLOCATION");
			this.gcLOCATION.ColumnEdit = this.repositoryItemTextEdit4;
			this.gcLOCATION.FieldName = "LOCATION";
			this.gcLOCATION.Name = "gcLOCATION";
			// 
			// repositoryItemTextEdit4
			// 
			resources.ApplyResources(this.repositoryItemTextEdit4, "repositoryItemTextEdit4");
			this.repositoryItemTextEdit4.MaxLength = 32;
			this.repositoryItemTextEdit4.Name = "repositoryItemTextEdit4";
			// 
			// CBS_CERT_CHAR_MAP_ID
			// 
			resources.ApplyResources(this.CBS_CERT_CHAR_MAP_ID, "CBS_CERT_CHAR_MAP_ID");
			this.CBS_CERT_CHAR_MAP_ID.FieldName = "CBS_CERT_CHAR_MAP_ID";
			this.CBS_CERT_CHAR_MAP_ID.Name = "CBS_CERT_CHAR_MAP_ID";
			// 
			// gcICHAR_ID
			// 
			resources.ApplyResources(this.gcICHAR_ID, "gcICHAR_ID");
			this.gcICHAR_ID.FieldName = "ICHAR_ID";
			this.gcICHAR_ID.Name = "gcICHAR_ID";
			// 
			// gcIS_DETAIL_PART
			// 
			resources.ApplyResources(this.gcIS_DETAIL_PART, "gcIS_DETAIL_PART");
			this.gcIS_DETAIL_PART.FieldName = "IS_DETAIL_PART";
			this.gcIS_DETAIL_PART.Name = "gcIS_DETAIL_PART";
			// 
			// gc_d_CBS_CERT_CHAR_DTL_MAP_ID
			// 
			resources.ApplyResources(this.gc_d_CBS_CERT_CHAR_DTL_MAP_ID, "gc_d_CBS_CERT_CHAR_DTL_MAP_ID");
			this.gc_d_CBS_CERT_CHAR_DTL_MAP_ID.FieldName = "CBS_CERT_CHAR_DTL_MAP_ID";
			this.gc_d_CBS_CERT_CHAR_DTL_MAP_ID.Name = "gc_d_CBS_CERT_CHAR_DTL_MAP_ID";
			// 
			// riicboCCharMode
			// 
			resources.ApplyResources(this.riicboCCharMode, "riicboCCharMode");
			this.riicboCCharMode.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicboCCharMode.Buttons"))))});
			this.riicboCCharMode.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboCCharMode.Items"), resources.GetObject("riicboCCharMode.Items1"), ((int)(resources.GetObject("riicboCCharMode.Items2")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboCCharMode.Items3"), resources.GetObject("riicboCCharMode.Items4"), ((int)(resources.GetObject("riicboCCharMode.Items5")))),
			new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboCCharMode.Items6"), resources.GetObject("riicboCCharMode.Items7"), ((int)(resources.GetObject("riicboCCharMode.Items8"))))});
			this.riicboCCharMode.Name = "riicboCCharMode";
			// 
			// ritxtDummyC
			// 
			resources.ApplyResources(this.ritxtDummyC, "ritxtDummyC");
			this.ritxtDummyC.Name = "ritxtDummyC";
			this.ritxtDummyC.ReadOnly = true;
			// 
			// ricboCDPContainer
			// 
			resources.ApplyResources(this.ricboCDPContainer, "ricboCDPContainer");
			this.ricboCDPContainer.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricboCDPContainer.Buttons"))))});
			this.ricboCDPContainer.Name = "ricboCDPContainer";
			this.ricboCDPContainer.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// 
			// repchkSignaturep
			// 
			resources.ApplyResources(this.repchkSignaturep, "repchkSignaturep");
			this.repchkSignaturep.Name = "repchkSignaturep";
			this.repchkSignaturep.ValueChecked = 1;
			this.repchkSignaturep.ValueUnchecked = 0;
			// 
			// lblCharDetails
			// 
			resources.ApplyResources(this.lblCharDetails, "lblCharDetails");
			this.lblCharDetails.Name = "lblCharDetails";
			this.lblCharDetails.TabStop = true;
			this.lblCharDetails.UseCompatibleTextRendering = true;
			// 
			// btnRemove
			// 
			resources.ApplyResources(this.btnRemove, "btnRemove");
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnAddSinge
			// 
			resources.ApplyResources(this.btnAddSinge, "btnAddSinge");
			this.btnAddSinge.Name = "btnAddSinge";
			this.btnAddSinge.Click += new System.EventHandler(this.btnAddSinge_Click);
			// 
			// btnRemovePro
			// 
			resources.ApplyResources(this.btnRemovePro, "btnRemovePro");
			this.btnRemovePro.Name = "btnRemovePro";
			this.btnRemovePro.Click += new System.EventHandler(this.btnRemovePro_Click);
			// 
			// btnAddBidirictional
			// 
			resources.ApplyResources(this.btnAddBidirictional, "btnAddBidirictional");
			this.btnAddBidirictional.Name = "btnAddBidirictional";
			this.btnAddBidirictional.Click += new System.EventHandler(this.btnAddBidirictional_Click);
			// 
			// cbInsertNewRow
			// 
			resources.ApplyResources(this.cbInsertNewRow, "cbInsertNewRow");
			this.cbInsertNewRow.Name = "cbInsertNewRow";
			this.cbInsertNewRow.UseVisualStyleBackColor = true;
			// 
			// frmCBSTemplateCharMapDetails
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cbInsertNewRow);
			this.Controls.Add(this.btnRemovePro);
			this.Controls.Add(this.btnAddBidirictional);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnAddSinge);
			this.Controls.Add(this.lblCharDetails);
			this.Controls.Add(this.llblLegends);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.xtlDP);
			this.Controls.Add(this.xtlCDP);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCBSTemplateCharMapDetails";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmCBSTemplateCharMapDetails_Load);
			((System.ComponentModel.ISupportInitialize)(this.xtlDP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riicboCharMode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ritxt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ricboDPContainer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ritxtDeny)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repchkSignature)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlCDP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riicboCCharMode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ritxtDummyC)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ricboCDPContainer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repchkSignaturep)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region FORM EVENTS
		/// <summary>
		/// Any failure below jumps to the catch. There the message is shown and the form stays open
		/// with whatever was filled so far.
		/// </summary>
		private void frmCBSTemplateCharMapDetails_Load(object sender, System.EventArgs e)
		{
			try
			{
				DataTable oCharTable = new DataTable();
				oTools.Msg("Initialising");
				Cursor.Current = Cursors.WaitCursor;
				WidowsXP.XPVisualize(this);
				oDsHeaderGrid = new DataSet();
				oDsDetailGrid = new DataSet();
				#region LOAD DATA INTO GRID

				// Result tables are read back by index 0 to 3, so the order of these strings must
				// match the order in which Load reads them.
				sSql = new string[4];
				DataSet oDsHeaderData = new DataSet();

				// Header for the link, joined to the class and certificate masters; only its first
				// row is read.
				sSql[0] = "*, SELECT     CBS_CERTIFICATE_ICLASS_LINK.CERT_ICLASS_LINK_ID, CBS_CERTIFICATE_ICLASS_LINK.ITEM_CLASS_ID, "
					+ " CBS_CERTIFICATE_ICLASS_LINK.CERT_ID, CBS_CERTIFICATE_ICLASS_LINK.CERT_REFERENCE_TYPE, CBS_CERTIFICATES_MSTR.CERT_NAME, "
					+ " CBS_ITEM_CLASS_MSTR.CLASS_NAME, CBS_CERTIFICATES_MSTR.TEMPLATE_FILE_TYPE "
					+ " FROM CBS_CERTIFICATE_ICLASS_LINK INNER JOIN "
					+ " CBS_ITEM_CLASS_MSTR ON CBS_CERTIFICATE_ICLASS_LINK.ITEM_CLASS_ID = CBS_ITEM_CLASS_MSTR.ITEM_CLASS_ID INNER JOIN "
					+ " CBS_CERTIFICATES_MSTR ON CBS_CERTIFICATE_ICLASS_LINK.CERT_ID = CBS_CERTIFICATES_MSTR.CERT_ID "
					+ " WHERE CBS_CERTIFICATE_ICLASS_LINK.CERT_ICLASS_LINK_ID = "+ giCERT_ICLASS_LINK_ID +"";

				// The master mapping row for the link; only its first row is read.
				sSql[1] = "*, "
					+ " SELECT CERT_ICLASS_LINK_ID, INSERT_NEW_ROW, CBS_CERT_CHAR_MAP_ID FROM CBS_CERT_CHAR_MAP_MSTR "
					+ " WHERE CERT_ICLASS_LINK_ID = " + giCERT_ICLASS_LINK_ID +"";

				// Every stored mapping row for the link with its characteristic name; both grids
				// are built from this one result.
				sSql[2] = "*, "
					+ " SELECT  CBS_CERT_CHAR_MAP_MSTR.CBS_CERT_CHAR_MAP_ID, CBS_CERT_CHAR_MAP.CBS_CERT_CHAR_DTL_MAP_ID, CBS_CERT_CHAR_MAP.ICHAR_ID, CBS_CERT_CHAR_MAP.LOCATION, "
					+ " CBS_CERT_CHAR_MAP.CONTAINER, CBS_CERT_CHAR_MAP.IS_DETAIL_PART, CBS_ITEM_CHAR_MSTR.ICHAR_NAME "
					+ " FROM CBS_CERT_CHAR_MAP_MSTR INNER JOIN "
					+ " CBS_CERT_CHAR_MAP ON "
					+ " CBS_CERT_CHAR_MAP_MSTR.CBS_CERT_CHAR_MAP_ID = CBS_CERT_CHAR_MAP.CBS_CERT_CHAR_MAP_ID INNER JOIN "
					+ " CBS_ITEM_CHAR_MSTR ON CBS_CERT_CHAR_MAP.ICHAR_ID = CBS_ITEM_CHAR_MSTR.ICHAR_ID "
					+ " WHERE CBS_CERT_CHAR_MAP_MSTR.CERT_ICLASS_LINK_ID = " + giCERT_ICLASS_LINK_ID + "";

				// Characteristics with negative IDs; used only to seed a grid that has no stored
				// rows. The remove handlers refuse to delete IDs -1 and -2.
				sSql[3] = "*, "
					+ " SELECT ICHAR_ID, ICHAR_NAME, ICHAR_FIELD_NAME, ICHAR_DATA_TYPE, ICHAR_SIZE, ICHAR_DECIMAL_SIZE, LAST_EDITED_ON, LAST_EDITED_BY "
					+ " FROM CBS_ITEM_CHAR_MSTR "
					+ " WHERE     (ICHAR_ID < 0) ";
				
				if (oTools.GetData(oTools.Native,sSql, ref oDsHeaderData, ref sErr) < 0) throw new Exception(sErr);
				// With no header row the text boxes stay blank and txtClassification.Tag stays
				// null, which Convert.ToInt32 later turns into class 0.
				if(oDsHeaderData != null && oDsHeaderData.Tables.Count > 0 && oDsHeaderData.Tables[0].Rows.Count > 0)
				{
					// oCharTable is only filled here, so without a header row the seeding loops
					// further down add nothing.
					oCharTable = oDsHeaderData.Tables[3].Copy();
					txtClassification.Text = oDsHeaderData.Tables[0].Rows[0]["CLASS_NAME"].ToString();
					txtClassification.Tag = Convert.ToInt32(oDsHeaderData.Tables[0].Rows[0]["ITEM_CLASS_ID"].ToString());
					txtCertificate.Text = oDsHeaderData.Tables[0].Rows[0]["CERT_NAME"].ToString();
					txtCertificate.Tag = Convert.ToInt32(oDsHeaderData.Tables[0].Rows[0]["CERT_ID"].ToString());

					// File type 1 shows Excel and captions the container columns Sheet Name; 0
					// shows Word and Table ID. Any other value leaves the box blank and the
					// captions as designed. Tag keeps the raw string.
					if (Tools.ConvertIntoInt(oDsHeaderData.Tables[0].Rows[0]["TEMPLATE_FILE_TYPE"].ToString()) == 1)
					{
						txtSelectedFileType.Text = "Excel";
						txtSelectedFileType.Tag = oDsHeaderData.Tables[0].Rows[0]["TEMPLATE_FILE_TYPE"].ToString();
						CONTAINER.Caption = "Sheet Name";
						gcCONTAINER.Caption = "Sheet Name";
					}
					if (Tools.ConvertIntoInt(oDsHeaderData.Tables[0].Rows[0]["TEMPLATE_FILE_TYPE"].ToString()) == 0)
					{
						txtSelectedFileType.Text = "Word";
						txtSelectedFileType.Tag = oDsHeaderData.Tables[0].Rows[0]["TEMPLATE_FILE_TYPE"].ToString();
						CONTAINER.Caption = "Table ID";
						gcCONTAINER.Caption = "Table ID";
					}
					// Reference type 0 shows Single and 1 shows Multiple; other values leave the
					// box blank.
					if (Tools.ConvertIntoInt(oDsHeaderData.Tables[0].Rows[0]["CERT_REFERENCE_TYPE"].ToString()) == 0)
					{
						txtCertificateRefType.Text = "Single";
						txtCertificateRefType.Tag = oDsHeaderData.Tables[0].Rows[0]["CERT_REFERENCE_TYPE"].ToString();

					}
					if (Tools.ConvertIntoInt(oDsHeaderData.Tables[0].Rows[0]["CERT_REFERENCE_TYPE"].ToString()) == 1)
					{
						txtCertificateRefType.Text = "Multiple";
						txtCertificateRefType.Tag = oDsHeaderData.Tables[0].Rows[0]["CERT_REFERENCE_TYPE"].ToString();

					}
				}
				if(oDsHeaderData != null && oDsHeaderData.Tables.Count > 0)
				{
					if(oDsHeaderData.Tables[1].Rows.Count > 0)
					{
						// A null or 0 flag unchecks the box and 1 checks it. Any other value
						// leaves the box as designed.
						if (Convert.IsDBNull(oDsHeaderData.Tables[1].Rows[0]["INSERT_NEW_ROW"]) || Convert.ToInt32(oDsHeaderData.Tables[1].Rows[0]["INSERT_NEW_ROW"].ToString()) == 0)
						{
							cbInsertNewRow.Checked = false;
						}
						if (!Convert.IsDBNull(oDsHeaderData.Tables[1].Rows[0]["INSERT_NEW_ROW"]) && Convert.ToInt32(oDsHeaderData.Tables[1].Rows[0]["INSERT_NEW_ROW"].ToString()) == 1)
						{
							cbInsertNewRow.Checked = true;
						}
						// The master ID is only set here; with no master row it keeps its initial
						// 0.
						giCBS_CERT_CHAR_MAP_ID = Convert.ToInt32(oDsHeaderData.Tables[1].Rows[0]["CBS_CERT_CHAR_MAP_ID"].ToString());
					}
					else
					{
						cbInsertNewRow.Checked = false;
					}
				}
				// The same result is copied twice and filtered in opposite ways. The first copy
				// drops flag-1 rows and the second drops flag-0 rows. Example: flags 0, 0, 1 give
				// two header rows and one detail row. A row whose flag is null matches neither
				// filter and so stays in both copies.
				DataTable oDTCharConfigHeaderData = new DataTable();
				oDTCharConfigHeaderData = oDsHeaderData.Tables[2].Copy();

				DataRow[] foundRowsHeaderData;
				foundRowsHeaderData = oDTCharConfigHeaderData.Select("IS_DETAIL_PART = " + 1 + "");
				foreach (DataRow foundrow in foundRowsHeaderData)
				{
					oDTCharConfigHeaderData.Rows.Remove(foundrow);
				}

				DataTable oDTCharConfigDetailData = new DataTable();
				oDTCharConfigDetailData = oDsHeaderData.Tables[2].Copy();

				DataRow[] foundRowsDetailData;
				foundRowsDetailData = oDTCharConfigDetailData.Select("IS_DETAIL_PART = " + 0 + "");
				foreach (DataRow foundrow in foundRowsDetailData)
				{
					oDTCharConfigDetailData.Rows.Remove(foundrow);
				}
				oDsHeaderGrid.Tables.Add(oDTCharConfigHeaderData.Copy());
				oDsDetailGrid.Tables.Add(oDTCharConfigDetailData.Copy());

				oDsHeaderGrid.AcceptChanges();
				// A grid with no stored rows gets one row per negative-ID characteristic, with
				// both IDs 0. LOCATION and CONTAINER stay null, and SaveMapping writes them as
				// empty strings.
				if (oDsHeaderGrid.Tables.Count > 0 && oDsHeaderGrid.Tables[0].Rows.Count <= 0)
				{
					foreach (DataRow oRow in oCharTable.Rows)
					{
						DataRow oNr = oDsHeaderGrid.Tables[0].NewRow();
						oNr["CBS_CERT_CHAR_MAP_ID"] = 0;
						oNr["CBS_CERT_CHAR_DTL_MAP_ID"] = 0;
						oNr["ICHAR_ID"] = Convert.ToInt32(oRow["ICHAR_ID"].ToString());
						oNr["IS_DETAIL_PART"] = 0;
						oNr["ICHAR_NAME"] = oRow["ICHAR_NAME"].ToString();
						oDsHeaderGrid.Tables[0].Rows.Add(oNr);
					}
				}
				if (oDsDetailGrid.Tables.Count > 0 && oDsDetailGrid.Tables[0].Rows.Count <= 0)
				{
					foreach (DataRow oRow in oCharTable.Rows)
					{
						DataRow oNrD = oDsDetailGrid.Tables[0].NewRow();
						oNrD["CBS_CERT_CHAR_MAP_ID"] = 0;
						oNrD["CBS_CERT_CHAR_DTL_MAP_ID"] = 0;
						oNrD["ICHAR_ID"] = Convert.ToInt32(oRow["ICHAR_ID"].ToString());
						oNrD["IS_DETAIL_PART"] = 1;
						oNrD["ICHAR_NAME"] = oRow["ICHAR_NAME"].ToString();
						oDsDetailGrid.Tables[0].Rows.Add(oNrD);
					}
				}
				// Marks the seeded rows unchanged. SaveMapping ignores row state and writes every
				// row anyway.
				oDsDetailGrid.AcceptChanges();
				oDsHeaderGrid.AcceptChanges();
				xtlDP.KeyFieldName = "ICHAR_Id";
				// Binding to the table's default view makes grid edits land in the same table that
				// SaveMapping reads.
				xtlDP.DataSource = oDsHeaderGrid.Tables[0].DefaultView;
				xtlCDP.KeyFieldName = "ICHAR_Id";
				xtlCDP.DataSource = oDsDetailGrid.Tables[0].DefaultView;
				#endregion
				CWEIManager oWEIMgr = null;
				Object oDialog = null;
				// Initialises CWEIManager with this module and form name; its result does not stop
				// the form from opening.
				oWEIMgr = new CWEIManager(ref oTools);
				oDialog = this;
				string sInitErr = string.Empty;
				if (oWEIMgr.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oDialog, ref sInitErr) != (int)CWEIManager.WEI_RESULT.WEI_SUCCEED)
				{
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		#endregion

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// The designer also gives this button DialogResult.Cancel.
			this.Close();
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				sErr = string.Empty;
				// On failure the form stays open, and the grid tables still hold the user's edits,
				// so Save can be pressed again.
				if (SaveMapping(ref sErr) < 0) throw new Exception(sErr);
				MessageBox.Show(MsgManager.GetMessage("M_532"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.Close();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Opens the characteristic selector for the current class. Each returned row is appended
		/// to the header table with blank location and container and flag 0. Nothing checks whether
		/// that characteristic is already in the grid.
		/// </summary>
		private void btnAddSinge_Click(object sender, EventArgs e)
		{
			try
			{
				itmClassId = Convert.ToInt32(txtClassification.Tag);
				frmCBSDefCharSelect oFrmDefaultChar = new frmCBSDefCharSelect(oTools, itmClassId);
				Cursor.Current = Cursors.WaitCursor;
				oFrmDefaultChar.ShowDialog();
				this.Refresh();
				// The selection is read before Dispose, while the dialog object is still usable.
				DataRow[] oRow = oFrmDefaultChar.oRow;
				oFrmDefaultChar.Dispose();
				int index = 0;
				if (oRow != null)
				{
					for (index = 0; index < oRow.Length; index++)
					{
						DataRow oNr = oDsHeaderGrid.Tables[0].NewRow();
						oNr["CBS_CERT_CHAR_DTL_MAP_ID"] = 0;
						// Is 0 when no master row exists yet; SaveMapping ignores this column and
						// writes the current master ID instead.
						oNr["CBS_CERT_CHAR_MAP_ID"] = giCBS_CERT_CHAR_MAP_ID;
						// Column 0 of each selected row is taken as the characteristic ID and
						// column 1 as its name.
						oNr["ICHAR_ID"] = Convert.ToInt32(oRow[index][0].ToString());
						oNr["ICHAR_NAME"] = oRow[index][1].ToString();
						oNr["LOCATION"] = "";
						oNr["CONTAINER"] = "";
						oNr["IS_DETAIL_PART"] = 0;
						oDsHeaderGrid.Tables[0].Rows.Add(oNr);
					}
				}
				Cursor.Current = Cursors.Default;
			}
			catch(Exception err)
			{
				MessageBox.Show(MsgManager.GetMessage("M_973") + err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Removes the selected header row, except the mandatory characteristics -1 and -2, which
		/// raise a message instead.
		/// </summary>
		private void btnRemove_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				if (xtlDP.Selection[0] != null)
				{
					if (xtlDP.Selection[0]["ICHAR_ID"].ToString() == "-1" || xtlDP.Selection[0]["ICHAR_ID"].ToString() == "-2")
					{
						throw new Exception("Cannot delete mandatory entries");
					}
					else
					{
						// The node Id is used as the row's position in the table, which matches
						// while the grid shows the unsorted default view. Rebinding afterwards
						// rebuilds the nodes, so their Ids follow the shifted positions.
						oDsHeaderGrid.Tables[0].Rows.RemoveAt(Convert.ToInt32(xtlDP.Selection[0].Id));
						xtlDP.PostEditor();
						xtlDP.EndCurrentEdit();
						xtlDP.DataSource = null;
						xtlDP.KeyFieldName = "ICHAR_Id";
						xtlDP.DataSource = oDsHeaderGrid.Tables[0].DefaultView;
					}
				}
				Cursor.Current = Cursors.Default;
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Same as btnRemove_Click but for the detail grid and its table.
		/// </summary>
		private void btnRemovePro_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				if (xtlCDP.Selection[0] != null)
				{
					if (xtlCDP.Selection[0]["ICHAR_ID"].ToString() == "-1" || xtlCDP.Selection[0]["ICHAR_ID"].ToString() == "-2")
					{
						throw new Exception("Cannot delete mandatory entries");
					}
					else
					{

						oDsDetailGrid.Tables[0].Rows.RemoveAt(Convert.ToInt32(xtlCDP.Selection[0].Id));
						xtlCDP.EndCurrentEdit();
						xtlCDP.DataSource = null;
						xtlCDP.KeyFieldName = "ICHAR_Id";
						xtlCDP.DataSource = oDsDetailGrid.Tables[0].DefaultView;
					}
				}
				Cursor.Current = Cursors.Default;
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Same as btnAddSinge_Click, but appends to the detail table with flag 1 and prefixes
		/// errors with message M_974.
		/// </summary>
		private void btnAddBidirictional_Click(object sender, EventArgs e)
		{
			try
			{
				itmClassId = Convert.ToInt32(txtClassification.Tag);
				frmCBSDefCharSelect oFrmDefaultChar = new frmCBSDefCharSelect(oTools, itmClassId);
				Cursor.Current = Cursors.WaitCursor;
				oFrmDefaultChar.ShowDialog();
				this.Refresh();
				DataRow[] oRow = oFrmDefaultChar.oRow;
				oFrmDefaultChar.Dispose();
				int index = 0;
				if (oRow != null)
				{
					for (index = 0; index < oRow.Length; index++)
					{
						DataRow oNr = oDsDetailGrid.Tables[0].NewRow();
						oNr["CBS_CERT_CHAR_DTL_MAP_ID"] = 0;
						oNr["CBS_CERT_CHAR_MAP_ID"] = giCBS_CERT_CHAR_MAP_ID;
						oNr["ICHAR_ID"] = Convert.ToInt32(oRow[index][0].ToString());
						oNr["ICHAR_NAME"] = oRow[index][1].ToString();
						oNr["LOCATION"] = "";
						oNr["CONTAINER"] = "";
						oNr["IS_DETAIL_PART"] = 1;
						oDsDetailGrid.Tables[0].Rows.Add(oNr);
					}
				}
				Cursor.Current = Cursors.Default;
			}
			catch(Exception err)
			{
				MessageBox.Show(MsgManager.GetMessage("M_974") + err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		#region FUNCTIONS

        /// <summary>
        /// Leaves btnSave enabled only when the login's admin access is SUPER_USER. Any other role,
        /// or any exception while checking, disables it.
        /// </summary>
        private void ManageSecurity()
        {
            int iRetState = -1;
            int iWrite = 0;
            string sErr = "";

            try
            {
                WSecurity.Tools oSecurity = new WSecurity.Tools(ref oTools);
                iRetState = oSecurity.GetAdminAccess(oTools.CompileSQL(oTools.LoginName), ref sErr);
                if (iRetState == (int)WSecurity.Tools.USER_ROLE.SUPER_USER)
                {
                    iWrite = 1;
                }
                else
                {
                    iWrite = 0;
                }
            }
            catch
            {
                iWrite = 0;
            }
            if (iWrite == 0) 
            {
				btnSave.Enabled = false;
            }
        }

		/// <summary>
		/// Returns 1 on success or -1 with the message in rsErr. The batch holds exactly header
		/// rows plus detail rows plus two statements. Example: 3 header and 2 detail rows give 7
		/// slots: index 0 delete, 1 master, 2 to 4 header inserts, 5 to 6 detail inserts.
		/// </summary>
		private int SaveMapping(ref string rsErr)
		{
			int iRetState = -1;
			string sMsg = "";
			int iCountCert = 0;
			int iCount = 0;
			DataSet oDs = new DataSet();
			string sSQL = string.Empty;
			int iLoadedMapId = giCBS_CERT_CHAR_MAP_ID;

			try
			{
				string sCurrDate = string.Empty;
				// The date returned here is written as LAST_EDITED_ON on the master and every
				// detail row.
				iRetState = oTools.GetDate(ref sCurrDate, ref sMsg);
				if (iRetState < 0) throw new Exception(sMsg);
				int s_CBS_CERT_CHAR_MAP_MSTR = 0;
				if (cbInsertNewRow.Checked == true) s_CBS_CERT_CHAR_MAP_MSTR = 1;
				iCountCert = (oDsHeaderGrid.Tables[0].Rows.Count) + (oDsDetailGrid.Tables[0].Rows.Count) + 2;
				sSql = new string[iCountCert];
				string[] sOutPut = new string[iCountCert];
				int iIndex = 0;
				// The delete comes first so the inserts below fully replace the stored rows; with
				// no master yet it targets ID 0.
				sSql[iIndex] = "delete from CBS_CERT_CHAR_MAP where CBS_CERT_CHAR_MAP_ID =  " + giCBS_CERT_CHAR_MAP_ID;
				iIndex = iIndex + 1;
				// No master row yet: a new master ID is fetched at once, outside the batch, and an
				// insert for it is queued.
				if (giCBS_CERT_CHAR_MAP_ID <= 0)
				{
					iCount = 0;
					oDs = new DataSet();
					sSQL = "*, GET_NEXT_ID 'NEXT_CBS_CERT_CHAR_MAP_ID', 'CBS_COUNTERS'";
					if (oTools.ExecSQLOutOfTrans(sSQL, ref oDs, ref sMsg) < 0) throw new Exception(sMsg);
					iCount = Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString());

					sSql[iIndex] = "INSERT INTO CBS_CERT_CHAR_MAP_MSTR "
										 + "(CBS_CERT_CHAR_MAP_ID, CERT_ICLASS_LINK_ID " +
										 ", INSERT_NEW_ROW, LAST_EDITED_ON " +
										 ", LAST_EDITED_BY " +
										 ")"
					+ " VALUES (" + iCount + ","
										+ giCERT_ICLASS_LINK_ID +","
										+ s_CBS_CERT_CHAR_MAP_MSTR + ",'"
										+ sCurrDate + "','"
										+ oTools.CompileSQL(oTools.LoginName) + "')";
					// This must be set before the loops below, because every detail insert takes
					// its CBS_CERT_CHAR_MAP_ID from this field. It is put back after a failed save,
					// so a second save inserts the master row again.
					giCBS_CERT_CHAR_MAP_ID = iCount;
					iIndex = iIndex + 1;

				}
				else
				{
					// Existing master: only its INSERT_NEW_ROW flag and edit stamp are updated.
					sSql[iIndex] = "UPDATE " +
						"   CBS_CERT_CHAR_MAP_MSTR SET " +
						" INSERT_NEW_ROW =" + s_CBS_CERT_CHAR_MAP_MSTR +
						", LAST_EDITED_ON = '" + sCurrDate +
						"', LAST_EDITED_BY = '" + oTools.CompileSQL(oTools.LoginName) +
						"' WHERE " +
						"     CBS_CERT_CHAR_MAP_ID = " + giCBS_CERT_CHAR_MAP_ID;
					iIndex = iIndex + 1;
				}
				// Each row gets its own new detail ID from a separate call made while the batch is
				// being built. The flag is written as literal 0 whatever the row's IS_DETAIL_PART
				// holds. The master ID comes from the field, not from the row.
				foreach (DataRow oRHeader in oDsHeaderGrid.Tables[0].Rows)
				{
					iCount = 0;
					oDs = new DataSet();
					sSQL = "*, GET_NEXT_ID 'NEXT_CBS_CERT_CHAR_DTL_MAP_ID', 'CBS_COUNTERS'";
					if (oTools.ExecSQLOutOfTrans(sSQL, ref oDs, ref sMsg) < 0) throw new Exception(sMsg);
					iCount = Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString());
					sSql[iIndex] = "INSERT INTO CBS_CERT_CHAR_MAP "
										 + " ( CBS_CERT_CHAR_DTL_MAP_ID "
										 + " , CBS_CERT_CHAR_MAP_ID "
										 + " , ICHAR_ID "
										 + " , LOCATION "
										 + " , CONTAINER "
										 + " , IS_DETAIL_PART "
										 + " , LAST_EDITED_ON "
										 + " , LAST_EDITED_BY "
										 + " ) "
										 + " VALUES " +
										 " ( " + iCount +
										 "," + giCBS_CERT_CHAR_MAP_ID +
										 "," + Convert.ToInt32(oRHeader["ICHAR_ID"].ToString()) +
										 ",'" + oTools.CompileSQL(oRHeader["LOCATION"].ToString()) +
										 "','" + oTools.CompileSQL(oRHeader["CONTAINER"].ToString()) +
										 "'," + 0 +
										 ",'" +   sCurrDate +
										 "','" +  oTools.CompileSQL(oTools.LoginName) + "')";
					iIndex = iIndex + 1;
				}
				// Same as the header loop, but the flag is written as literal 1.
				foreach (DataRow oRDetail in oDsDetailGrid.Tables[0].Rows)
				{

					iCount = 0;
					oDs = new DataSet();
					sSQL = "*, GET_NEXT_ID 'NEXT_CBS_CERT_CHAR_DTL_MAP_ID', 'CBS_COUNTERS'";
					if (oTools.ExecSQLOutOfTrans(sSQL, ref oDs, ref sMsg) < 0) throw new Exception(sMsg);
					iCount = Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString());
					sSql[iIndex] = "INSERT INTO CBS_CERT_CHAR_MAP "
										 + " ( CBS_CERT_CHAR_DTL_MAP_ID "
										 + " , CBS_CERT_CHAR_MAP_ID "
										 + " , ICHAR_ID "
										 + " , LOCATION "
										 + " , CONTAINER "
										 + " , IS_DETAIL_PART "
										 + " , LAST_EDITED_ON "
										 + " , LAST_EDITED_BY "
										 + " ) "
										 + " VALUES " +
										 " ( " + iCount +
										 "," + giCBS_CERT_CHAR_MAP_ID +
										 "," + Convert.ToInt32(oRDetail["ICHAR_ID"].ToString()) +
										 ",'" + oTools.CompileSQL(oRDetail["LOCATION"].ToString()) +
										 "','" + oTools.CompileSQL(oRDetail["CONTAINER"].ToString()) +
										 "'," + 1 +
										 ",'" +   sCurrDate +
										 "','" +  oTools.CompileSQL(oTools.LoginName) + "')";
					iIndex = iIndex + 1;
				}

				// Nothing reaches the database's mapping tables until this single call runs the
				// whole batch; a negative result throws with its message.
				if (oTools.ExecuteSQL(oTools.Native, sSql, ref sOutPut, ref sMsg) < 0) throw new Exception(sMsg);
				iRetState = 1;
			}
			catch(Exception err)
			{
				// The message goes back through rsErr to btnSave_Click, which shows it.
				iRetState = -1;
				giCBS_CERT_CHAR_MAP_ID = iLoadedMapId;
				rsErr = err.Message;
			}
			return iRetState;
		}
		#endregion
	}
}
