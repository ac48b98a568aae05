/*
 * Lets a user link certificates to one item class, order them, set each link's weightage,
 * reference type and grouping characteristic, and set the class's genealogy and number-generation
 * template. On load the form reads the class's characteristics into the combo editor and its
 * stored links into oDsLinkedCert, which backs the tree list, and copies that data into oDsDummy
 * as the stored state. The certificate dialog works on a copy: stored links it returns marked 'D'
 * are deleted from the database at once, and its checked rows are merged back. Up and Down swap
 * SEQUENCE_NO between neighbouring rows in memory only. OK builds one INSERT for each new link,
 * one UPDATE for each stored link and one UPDATE of the class master, then runs them together in
 * one ExecuteSQL call.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.IO;

using Shared;
using WSecurity;
using Utilities;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using System.Resources;
using System.Reflection;
using WMsg;
using System.Text;
using Search;
using NumberGenerator;

namespace CertificationBreakdownStructure
{
	#region Link Certificates

    /// <summary>
	/// Link Certificates to an item class
	/// </summary>
	public class frmLinkCertificates : System.Windows.Forms.Form
	{
		
        #region Global Variables

        /// <summary>
        /// Shared tool object passed in by reference; the database calls, date lookup, login name,
        /// message caption and error logging in this form all go through it.
        /// </summary>
        Shared.Tools oTools;

        /// <summary>
        /// Backing data for the tree list. Table 0 holds one row per linked certificate (CERT_ID,
        /// SEQUENCE_NO, WEIGHTAGE, CERT_REFERENCE_TYPE, ICHAR_NAME, ROW_STATUS and link id). Table
        /// 1 holds the class's genealogy and number-generation values. Picks, edits and reorders
        /// all land here before OK writes them.
        /// </summary>
        DataSet oDsLinkedCert = new DataSet();
        /// <summary>
        /// Working copy handed by reference to frmSelectCertificate and then replaced by that
        /// dialog's result, so the dialog never edits oDsLinkedCert directly.
        /// </summary>
        DataSet oDsSelected = new DataSet();
        /// <summary>
        /// Snapshot of oDsLinkedCert taken right after load, so it lists the links already stored.
        /// OK uses it to choose between insert and update. Deletions made through the certificate
        /// dialog remove their rows from it, so those certificates no longer count as stored.
        /// </summary>
        DataSet oDsDummy = new DataSet();
        /// <summary>
        /// Row supplied by the caller; Load reads CLASS_NAME and ITEM_CLASS_ID from it, so both
        /// columns must be present.
        /// </summary>
        DataRow oDrClass;
        /// <summary>
        /// ITEM_CLASS_ID of the class being edited. Load sets it, and every query and statement
        /// built here uses it; it stays 0 until Load runs.
        /// </summary>
        int iClassId = 0;

        /// <summary>
        /// Code, description and id of the number-generation template, filled by reference by
        /// GetNumGenTemplate. They start empty and -1, keep the last pick, and are passed back in
        /// on the next browse.
        /// </summary>
        string sTmplCode = string.Empty;
        string sTmplDesc = string.Empty;
        int iTmplId = -1;
       
        /// <summary>
        /// Characteristics linked to the class (ICHAR_ID, ICHAR_NAME). They fill the combo editor
        /// and let OK turn a chosen ICHAR_NAME back into its ICHAR_ID.
        /// </summary>
        DataSet oDsClassChar = null;
        #endregion

		#region Windows Designer generated code

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtClass;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Tree list bound to table 0 of oDsLinkedCert; the handlers treat the first selected node
        /// as the current row.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList xtlSelectedCert;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCertificate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWeightage;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMultiRef;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcChar;
        /// <summary>
        /// Check editor for CERT_REFERENCE_TYPE; it stores 1 when checked and 0 when not, and shows
        /// a null value as unchecked.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiChkMultRef;
        /// <summary>
        /// Combo editor for ICHAR_NAME, filled once in GetCLassLinkChar with "&lt;None&gt;"
        /// followed by the class's characteristic names.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCmbChar;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCertificate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPosition;
        private System.Windows.Forms.Button btnTemplate;
        private System.Windows.Forms.Button btnSearchClass;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private System.Windows.Forms.Button btnViewTemplate;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnRemGene;
        private System.Windows.Forms.Button btnSelGene;
        /// <summary>
        /// Read-only. Tag holds the GENO_KEY as an int and is the value OK writes; Text only shows
        /// the genealogy string.
        /// </summary>
        private System.Windows.Forms.TextBox txtGenealogy;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnDeselectNumGen;
        private System.Windows.Forms.Button btnBrowseNumGen;
        /// <summary>
        /// Read-only. Tag holds the NUM_GEN_TMPL id, or "" after deselect; OK writes NULL when Tag
        /// is null or empty.
        /// </summary>
        private System.Windows.Forms.TextBox txtNumGenTmpl;
        private System.Windows.Forms.Label label4;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="roTools"></param>
        /// <param name="roDrClass"></param>
		public frmLinkCertificates(ref Shared.Tools roTools,DataRow roDrClass)
		{
            // Only stores the references; all data loading happens in the Load handler.
            InitializeComponent();
            oTools = roTools;
            oDrClass = roDrClass;
		}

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
		/// Builds the controls and wires every handler. The tree list column FieldNames (CERT_CODE,
		/// CERT_NAME, WEIGHTAGE, CERT_REFERENCE_TYPE, ICHAR_NAME, SEQUENCE_NO, FILE_NAME) must
		/// match the columns selected in LoadLinkedCertificates for the grid to show them. The
		/// code, name and file name columns have AllowEdit off; weightage, the reference-type
		/// check, the characteristic combo and SEQUENCE_NO stay editable.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmLinkCertificates));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnDeselectNumGen = new System.Windows.Forms.Button();
			this.btnBrowseNumGen = new System.Windows.Forms.Button();
			this.txtNumGenTmpl = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.btnRemGene = new System.Windows.Forms.Button();
			this.btnSelGene = new System.Windows.Forms.Button();
			this.txtGenealogy = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnSearchClass = new System.Windows.Forms.Button();
			this.txtClass = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.btnUp = new System.Windows.Forms.Button();
			this.btnDown = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.xtlSelectedCert = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcCertificate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcWeightage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcMultiRef = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.rpiChkMultRef = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.tlcChar = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.rpiCmbChar = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.tlcPosition = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCertificate = new System.Windows.Forms.Button();
			this.btnTemplate = new System.Windows.Forms.Button();
			this.btnViewTemplate = new System.Windows.Forms.Button();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.panel2.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlSelectedCert)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiChkMultRef)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCmbChar)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnDeselectNumGen);
			this.groupBox1.Controls.Add(this.btnBrowseNumGen);
			this.groupBox1.Controls.Add(this.txtNumGenTmpl);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.btnRemGene);
			this.groupBox1.Controls.Add(this.btnSelGene);
			this.groupBox1.Controls.Add(this.txtGenealogy);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.btnSearchClass);
			this.groupBox1.Controls.Add(this.txtClass);
			this.groupBox1.Controls.Add(this.label1);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// btnDeselectNumGen
			// 
			resources.ApplyResources(this.btnDeselectNumGen, "btnDeselectNumGen");
			this.btnDeselectNumGen.Name = "btnDeselectNumGen";
			this.btnDeselectNumGen.Click += new System.EventHandler(this.btnDeselectNumGen_Click);
			// 
			// btnBrowseNumGen
			// 
			resources.ApplyResources(this.btnBrowseNumGen, "btnBrowseNumGen");
			this.btnBrowseNumGen.Name = "btnBrowseNumGen";
			this.btnBrowseNumGen.Click += new System.EventHandler(this.btnBrowseNumGen_Click);
			// 
			// txtNumGenTmpl
			// 
			resources.ApplyResources(this.txtNumGenTmpl, "txtNumGenTmpl");
			this.txtNumGenTmpl.Name = "txtNumGenTmpl";
			this.txtNumGenTmpl.ReadOnly = true;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// btnRemGene
			// 
			resources.ApplyResources(this.btnRemGene, "btnRemGene");
			this.btnRemGene.Name = "btnRemGene";
			this.btnRemGene.Click += new System.EventHandler(this.btnRemGene_Click);
			// 
			// btnSelGene
			// 
			resources.ApplyResources(this.btnSelGene, "btnSelGene");
			this.btnSelGene.Name = "btnSelGene";
			this.btnSelGene.Click += new System.EventHandler(this.btnSelGene_Click);
			// 
			// txtGenealogy
			// 
			resources.ApplyResources(this.txtGenealogy, "txtGenealogy");
			this.txtGenealogy.Name = "txtGenealogy";
			this.txtGenealogy.ReadOnly = true;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// btnSearchClass
			// 
			resources.ApplyResources(this.btnSearchClass, "btnSearchClass");
			this.btnSearchClass.Name = "btnSearchClass";
			this.btnSearchClass.Click += new System.EventHandler(this.btnSearchClass_Click);
			// 
			// txtClass
			// 
			resources.ApplyResources(this.txtClass, "txtClass");
			this.txtClass.Name = "txtClass";
			this.txtClass.ReadOnly = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.panel2);
			this.groupBox2.Controls.Add(this.panel1);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.tableLayoutPanel2);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.btnUp, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.btnDown, 0, 2);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// btnUp
			// 
			resources.ApplyResources(this.btnUp, "btnUp");
			this.btnUp.Name = "btnUp";
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// btnDown
			// 
			resources.ApplyResources(this.btnDown, "btnDown");
			this.btnDown.Name = "btnDown";
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.xtlSelectedCert);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// xtlSelectedCert
			// 
			this.xtlSelectedCert.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.tlcCertificate,
            this.tlcWeightage,
            this.tlcMultiRef,
            this.tlcChar,
            this.tlcPosition,
            this.treeListColumn2});
			resources.ApplyResources(this.xtlSelectedCert, "xtlSelectedCert");
			this.xtlSelectedCert.Name = "xtlSelectedCert";
			this.xtlSelectedCert.OptionsMenu.EnableColumnMenu = false;
			this.xtlSelectedCert.OptionsMenu.EnableFooterMenu = false;
			this.xtlSelectedCert.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.xtlSelectedCert.OptionsView.ShowRoot = false;
			this.xtlSelectedCert.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiChkMultRef,
            this.rpiCmbChar});
			this.xtlSelectedCert.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(this.xtlSelectedCert_NodeChanged);
			this.xtlSelectedCert.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlSelectedCert_FocusedNodeChanged);
			this.xtlSelectedCert.FocusedColumnChanged += new DevExpress.XtraTreeList.FocusedColumnChangedEventHandler(this.xtlSelectedCert_FocusedColumnChanged);
			// 
			// treeListColumn1
			// 
			resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
			this.treeListColumn1.FieldName = "CERT_CODE";
			this.treeListColumn1.Name = "treeListColumn1";
			this.treeListColumn1.OptionsColumn.AllowEdit = false;
			// 
			// tlcCertificate
			// 
			resources.ApplyResources(this.tlcCertificate, "tlcCertificate");
			this.tlcCertificate.FieldName = "CERT_NAME";
			this.tlcCertificate.Name = "tlcCertificate";
			this.tlcCertificate.OptionsColumn.AllowEdit = false;
			this.tlcCertificate.OptionsColumn.AllowMove = false;
			this.tlcCertificate.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcCertificate.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcWeightage
			// 
			resources.ApplyResources(this.tlcWeightage, "tlcWeightage");
			this.tlcWeightage.FieldName = "WEIGHTAGE";
			this.tlcWeightage.Name = "tlcWeightage";
			this.tlcWeightage.OptionsColumn.AllowMove = false;
			this.tlcWeightage.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcWeightage.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcMultiRef
			// 
			resources.ApplyResources(this.tlcMultiRef, "tlcMultiRef");
			this.tlcMultiRef.ColumnEdit = this.rpiChkMultRef;
			this.tlcMultiRef.FieldName = "CERT_REFERENCE_TYPE";
			this.tlcMultiRef.Name = "tlcMultiRef";
			this.tlcMultiRef.OptionsColumn.AllowMove = false;
			this.tlcMultiRef.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcMultiRef.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// rpiChkMultRef
			// 
			resources.ApplyResources(this.rpiChkMultRef, "rpiChkMultRef");
			this.rpiChkMultRef.Name = "rpiChkMultRef";
			this.rpiChkMultRef.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.rpiChkMultRef.ValueChecked = 1;
			this.rpiChkMultRef.ValueUnchecked = 0;
			this.rpiChkMultRef.CheckStateChanged += new System.EventHandler(this.rpiChkMultRef_CheckStateChanged);
			// 
			// tlcChar
			// 
			resources.ApplyResources(this.tlcChar, "tlcChar");
			this.tlcChar.ColumnEdit = this.rpiCmbChar;
			this.tlcChar.FieldName = "ICHAR_NAME";
			this.tlcChar.Name = "tlcChar";
			this.tlcChar.OptionsColumn.AllowMove = false;
			this.tlcChar.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcChar.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// rpiCmbChar
			// 
			resources.ApplyResources(this.rpiCmbChar, "rpiCmbChar");
			this.rpiCmbChar.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCmbChar.Buttons"))))});
			this.rpiCmbChar.Name = "rpiCmbChar";
			this.rpiCmbChar.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiCmbChar_ButtonClick);
			this.rpiCmbChar.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiCmbChar_ButtonPressed);
			this.rpiCmbChar.Click += new System.EventHandler(this.rpiCmbChar_Click);
			this.rpiCmbChar.Enter += new System.EventHandler(this.rpiCmbChar_Enter);
			this.rpiCmbChar.Validating += new System.ComponentModel.CancelEventHandler(this.rpiCmbChar_Validating);
			// 
			// tlcPosition
			// 
			resources.ApplyResources(this.tlcPosition, "tlcPosition");
			this.tlcPosition.FieldName = "SEQUENCE_NO";
			this.tlcPosition.Name = "tlcPosition";
			// 
			// treeListColumn2
			// 
			resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
			this.treeListColumn2.FieldName = "FILE_NAME";
			this.treeListColumn2.Name = "treeListColumn2";
			this.treeListColumn2.OptionsColumn.AllowEdit = false;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCertificate
			// 
			resources.ApplyResources(this.btnCertificate, "btnCertificate");
			this.btnCertificate.Name = "btnCertificate";
			this.btnCertificate.UseVisualStyleBackColor = true;
			this.btnCertificate.Click += new System.EventHandler(this.btnCertificate_Click);
			// 
			// btnTemplate
			// 
			resources.ApplyResources(this.btnTemplate, "btnTemplate");
			this.btnTemplate.Name = "btnTemplate";
			this.btnTemplate.UseVisualStyleBackColor = true;
			this.btnTemplate.Click += new System.EventHandler(this.btnTemplate_Click);
			// 
			// btnViewTemplate
			// 
			resources.ApplyResources(this.btnViewTemplate, "btnViewTemplate");
			this.btnViewTemplate.Name = "btnViewTemplate";
			this.btnViewTemplate.UseVisualStyleBackColor = true;
			this.btnViewTemplate.Click += new System.EventHandler(this.btnViewTemplate_Click);
			// 
			// frmLinkCertificates
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnViewTemplate);
			this.Controls.Add(this.btnTemplate);
			this.Controls.Add(this.btnCertificate);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.tableLayoutPanel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmLinkCertificates";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmLinkCertificates_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtlSelectedCert)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiChkMultRef)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCmbChar)).EndInit();
			this.ResumeLayout(false);

        }
		#endregion

        #region Windows Event Handler

        /// <summary>
        /// Load Event: Load class characteristics and linked certificates
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void frmLinkCertificates_Load(object sender, System.EventArgs e)
		{
            // Loads the characteristic list first, then the links and class values. Any exception
            // is shown and logged, and the form stays open with whatever had been loaded by then.
            try
            {
                DataSet lodsItemSCHL = new DataSet();
                int liRetValue = 0;

                txtClass.Text = oDrClass["CLASS_NAME"].ToString();
                // ITEM_CLASS_ID goes through ToString and Convert.ToInt32, so a null or
                // non-numeric value throws here and nothing after it loads.
                iClassId = Convert.ToInt32(oDrClass["ITEM_CLASS_ID"].ToString());
                
                //get class characteristics
                liRetValue = GetCLassLinkChar();


                // Fills oDsLinkedCert and the genealogy and template boxes, binds the grid and
                // takes the oDsDummy snapshot.
                LoadLinkedCertificates();
                
                //Initializing CWEI
                CWEIManager loCWEI = new CWEIManager(ref oTools);
                object loCertiMapping = this;
                string lsErrMsg = string.Empty;
                // Initialise receives the executing module's name, this form's Name and the form
                // itself by reference; a result other than 1 triggers no action.
                if (loCWEI.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref loCertiMapping, ref lsErrMsg) != 1)
                {}
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "CBS");
                }
                catch { }
            }
		}

        /// <summary>
        /// Saves the whole form. Each link row becomes an INSERT or UPDATE string, a class-master
        /// UPDATE is appended, and all statements run in one ExecuteSQL call. On success a message
        /// is shown and the form closes; on any exception the form stays open with its edits.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            int iWeightage = 0;
            int liRetValue = 0;
            int iNextChar = 0;
            string sErrMsg = string.Empty;
            string sCurDateTime = string.Empty, sCurrDate = string.Empty;

            string[] sQryArr, sOutPut;
            System.Text.StringBuilder loStr = new System.Text.StringBuilder();
            // The ArrayList starts with capacity 0 because iWeightage is still 0. Each Add below
            // is preceded by Capacity += 1, so Capacity equals the number of queued statements and
            // later sizes the arrays passed to ExecuteSQL.
            ArrayList oArrLst = new ArrayList(iWeightage);
            // Second Tools instance built from oTools; it is used only to draw new link ids from
            // the counter table.
            Tools loBatchTools = new Tools(ref oTools);

            DataRow[] loDtrCharRows = null;
            string sGroupChar = string.Empty;
            int iGroupCharID = 0;

            try
            {
                // Commits any cell still being edited into its DataRow before the rows are read;
                // otherwise the last typed weightage or characteristic would not be in the row.
                xtlSelectedCert.EndCurrentEdit();
                oDsLinkedCert.AcceptChanges();

                // The server date string becomes LAST_EDITED_ON on every insert and update. A
                // negative result aborts before any statement is built.
                liRetValue = oTools.GetDate(ref sCurDateTime, ref sErrMsg);
                if (liRetValue < 0)
                    throw new Exception(sErrMsg);


                //record(s) deleted
                if (!(oDsDummy == null || oDsDummy.Tables.Count == 0 || oDsDummy.Tables[0].Rows.Count == 0))
                {
                    // Runs only when the snapshot has rows. Any row whose CERT_ID was stored at
                    // load is forced to 'O', so it is updated rather than inserted again. If the
                    // class had no links at load, the statuses stay as they arrived.
                    foreach (DataRow loDtrRow in oDsLinkedCert.Tables[0].Rows)
                    {
                        //check to see if it is present in oDsDummy which holds the previous data
                        //if present set Row_Status to 'O' (Old)
                        DataRow[] loMatches = oDsDummy.Tables[0].Select("CERT_ID=" + loDtrRow["CERT_ID"]);
                        if (loMatches.Length > 0)
                        {
                            loDtrRow["ROW_STATUS"] = "O";
                        }
                    }
                    oDsLinkedCert.AcceptChanges();
                }

                // Each row yields one statement, except 'D' rows, which are skipped.
                foreach (DataRow loDtrRow in oDsLinkedCert.Tables[0].Rows)
                {
                    loStr = new System.Text.StringBuilder();
                    sGroupChar = loDtrRow["ICHAR_NAME"].ToString();
                    // Maps the chosen characteristic name back to its ICHAR_ID, doubling single
                    // quotes for the filter. "<None>" matches no characteristic row and gives
                    // GROUP_CHAR_ID 0.
                    loDtrCharRows = oDsClassChar.Tables[0].Select("ICHAR_NAME='" + sGroupChar.Replace("'", "''") + "'");
                    
                    if (loDtrCharRows.Length > 0 && loDtrCharRows[0]["ICHAR_ID"].ToString() != string.Empty)
                        iGroupCharID = Convert.ToInt32(loDtrCharRows[0]["ICHAR_ID"].ToString());
                    else
                        iGroupCharID = 0;

                    // The weightage written to the WEIGHTAGE column. Zero or negative values are
                    // saved as 1, so 0 becomes 1 and 3 stays 3. A non-numeric value throws and
                    // aborts the whole save.
                    iWeightage = Convert.ToInt32(loDtrRow["WEIGHTAGE"].ToString()) > 0 ? Convert.ToInt32(loDtrRow["WEIGHTAGE"].ToString()) : 1;

                    // 'A' marks a row that is not yet stored. This form never sets 'A' itself;
                    // loaded rows arrive as 'O'.
                    if (loDtrRow["ROW_STATUS"].ToString() == "A")
                    {
                        // get exclusive keys from sequence 
                        liRetValue = loBatchTools.Get_NextCBSObject_ID("NEXT_CERT_ICLASS_LINK_ID", "CBS_COUNTERS", ref iNextChar, ref sErrMsg);
                        // Each insert draws its own CERT_ICLASS_LINK_ID from the
                        // NEXT_CERT_ICLASS_LINK_ID counter. If that fails, the handler returns
                        // before ExecuteSQL, so none of the statements queued so far are written.
                        if (liRetValue != 1)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_1059"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // CERT_ID, CERT_REFERENCE_TYPE and SEQUENCE_NO go through Convert.ToInt32.
                        // An empty SEQUENCE_NO, for example, throws and abandons the whole save.
                        loStr.Append("INSERT INTO CBS_CERTIFICATE_ICLASS_LINK (");
                        loStr.Append("CERT_ICLASS_LINK_ID,ITEM_CLASS_ID,CERT_ID,CERT_REFERENCE_TYPE,");
                        loStr.Append("GROUP_CHAR_ID,SEQUENCE_NO,WEIGHTAGE,LAST_EDITED_ON,LAST_EDITED_BY)");
                        loStr.Append("VALUES(" + iNextChar + "," + iClassId + "," + Convert.ToInt32(loDtrRow["CERT_ID"].ToString()) + ",");
                        loStr.Append(Convert.ToInt32(loDtrRow["CERT_REFERENCE_TYPE"].ToString()) + "," + iGroupCharID + ",");
                        loStr.Append(Convert.ToInt32(loDtrRow["SEQUENCE_NO"].ToString()) + "," + iWeightage + ",'");
                        loStr.Append(sCurDateTime + "','" + oTools.CompileSQL(oTools.LoginName) + "')");
                        oArrLst.Capacity += 1;
                        oArrLst.Add(loStr.ToString());

                    }
                    else if (loDtrRow["ROW_STATUS"].ToString() == "D")
                    {
                        //need to check whether this certificate is associated with any object
                        MessageBox.Show(MsgManager.GetMessage(""));
                        continue;
                    }
                    else
                    {
                        // A row with any other status counts as stored and is updated by its
                        // CERT_ICLASS_LINK_ID. The characteristic id is looked up the same way as
                        // iGroupCharID above, with 0 when no name matches.
                        int sGroupCharId = 0;
                        sGroupCharId = oDsClassChar.Tables[0].Select("ICHAR_NAME = '" + loDtrRow["ICHAR_NAME"].ToString().Replace("'", "''") + "'").Length > 0 ? Convert.ToInt32(oDsClassChar.Tables[0].Select("ICHAR_NAME = '" + loDtrRow["ICHAR_NAME"].ToString().Replace("'", "''") + "'")[0]["ICHAR_ID"].ToString()) : 0;
     
                        sQryArr = new string[14];
                        sQryArr[0] = "Update CBS_CERTIFICATE_ICLASS_LINK set  WEIGHTAGE = ";
                        sQryArr[1] = iWeightage + "";
                        sQryArr[2] = ", GROUP_CHAR_ID = ";
                        sQryArr[3] = sGroupCharId + "";
                        sQryArr[4] = ", CERT_REFERENCE_TYPE = ";
                        sQryArr[5] = Convert.ToInt32(loDtrRow["CERT_REFERENCE_TYPE"].ToString()) + "";
                        sQryArr[6] = ", SEQUENCE_NO = ";
                        sQryArr[7] = Convert.ToInt32(loDtrRow["SEQUENCE_NO"].ToString()) + "";
                        sQryArr[8] = ", LAST_EDITED_ON = '";
                        sQryArr[9] = sCurDateTime;
                        sQryArr[10] = "', LAST_EDITED_BY = '";
                        sQryArr[11] = oTools.CompileSQL(oTools.LoginName);
                        sQryArr[12] = "' WHERE CERT_ICLASS_LINK_ID = ";
                        sQryArr[13] = Tools.ConvertIntoInt(loDtrRow["CERT_ICLASS_LINK_ID"].ToString()) + "";
                        loStr.Append(string.Concat(sQryArr));
                        oArrLst.Capacity += 1;
                        oArrLst.Add(loStr.ToString());
                    }

                }

                //for UpdateGenealogyKey and NumberGenerationKey
                string sClsGenSQL = string.Empty; 
                          
                // Text, not Tag, decides whether a genealogy is set. btnRemGene clears Text, so a
                // removed genealogy is written as NULL. When Text is set, Tag must hold an int.
                if (txtGenealogy.Text != string.Empty)
                    sClsGenSQL = "UPDATE CBS_ITEM_CLASS_MSTR SET GENO_KEY=" + Convert.ToInt32(txtGenealogy.Tag);
                else
                    sClsGenSQL = "UPDATE CBS_ITEM_CLASS_MSTR SET GENO_KEY=NULL";                

                // NUM_GEN_TMPL follows the Tag. An id set at load or by the browse button is
                // written as that id; null (never set) or "" (after deselect) is written as NULL.
                if (txtNumGenTmpl.Tag != null && txtNumGenTmpl.Tag.ToString() != string.Empty)
                {
                    if (sClsGenSQL != string.Empty)
                        sClsGenSQL = sClsGenSQL + ",NUM_GEN_TMPL=" + Convert.ToInt32(txtNumGenTmpl.Tag.ToString());
                    else
                        sClsGenSQL = "UPDATE CBS_ITEM_CLASS_MSTR SET NUM_GEN_TMPL=" + Convert.ToInt32(txtNumGenTmpl.Tag.ToString());
                }
                else
                {
                    if (sClsGenSQL != string.Empty)
                        sClsGenSQL = sClsGenSQL + ",NUM_GEN_TMPL=NULL";
                    else
                        sClsGenSQL = "UPDATE CBS_ITEM_CLASS_MSTR SET NUM_GEN_TMPL=NULL";
                }

                if (sClsGenSQL != string.Empty)
                {
                    // The class-master statement is added after all link statements, so it is last
                    // in the batch.
                    sClsGenSQL = sClsGenSQL + " WHERE ITEM_CLASS_ID=" + iClassId;
                    oArrLst.Capacity += 1;
                    oArrLst.Add(sClsGenSQL);
                }
               

                // No InsertS or Updates to Process
                if (oArrLst == null || oArrLst.Capacity == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1059"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Capacity equals the number of queued statements here, so both arrays are exactly
                // that size.
                sQryArr = new string[oArrLst.Capacity];
                sOutPut = new string[oArrLst.Capacity];
                oArrLst.CopyTo(sQryArr);

                // All statements go to the database in one call. A negative result raises an
                // exception, which is shown and logged, and the form stays open.
                liRetValue = oTools.ExecuteSQL(oTools.Native, sQryArr, ref sOutPut, ref sErrMsg);
                if (liRetValue < 0)
                    throw new Exception("Error in updating Certificate Links. /" + sErrMsg);

                // The message depends on whether any link rows remain: M_3756 followed by the
                // quoted class name, or M_575 when the list is empty.
                if (oDsLinkedCert.Tables[0].Rows.Count > 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3756") + txtClass.Text + "'.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_575"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                this.Close();

            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "CBS");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens frmSelectCertificate on a copy of the current links and applies its result in
        /// three steps. Stored links it marks 'D' are deleted from the database immediately.
        /// Checked rows are merged into oDsLinkedCert. Rows the dialog no longer returns are
        /// dropped. The grid is then rebound.
        /// </summary>
        private void btnCertificate_Click(object sender, EventArgs e)
        {
            try
            {
                string[] lsQryArr, lsOut;
                string lsErrMsg = string.Empty;
                // The dialog gets a copy, so oDsLinkedCert stays unchanged until the merge below.
                oDsSelected = oDsLinkedCert.Copy();

                frmSelectCertificate lofrmSelectCertificate = new frmSelectCertificate(ref oTools, iClassId, ref oDsSelected);
                lofrmSelectCertificate.ShowDialog();
                
                
                // The dialog's oDsSelectCert replaces the copy, so whatever it returns, including
                // status changes, drives the steps below.
                oDsSelected = lofrmSelectCertificate.oDsSelectCert;

                // Both arrays are sized for every returned row, but only the first i entries get
                // DELETE text, and ExecuteSQL is called only when i is above zero.
                lsQryArr = new string[oDsSelected.Tables[0].Rows.Count];
                lsOut = new string[oDsSelected.Tables[0].Rows.Count];

                int i = 0;

                foreach (DataRow loDtrRow in oDsSelected.Tables[0].Rows)
                {
                    // A 'D' row with a link id is already stored, so its link is deleted now
                    // rather than at OK, and Cancel afterwards does not restore it. A 'D' row
                    // without a link id was never stored and needs no DELETE.
                    if (loDtrRow["ROW_STATUS"].ToString() == "D" && loDtrRow["CERT_ICLASS_LINK_ID"].ToString() != string.Empty)
                    {
                        lsQryArr[i] = "DELETE FROM CBS_CERTIFICATE_ICLASS_LINK " +
                                           " WHERE CERT_ICLASS_LINK_ID = " + Tools.ConvertIntoInt(loDtrRow["CERT_ICLASS_LINK_ID"]);
                        i = i + 1;
                        // The certificate is also removed from the snapshot. Otherwise a later
                        // pick of it would be forced back to 'O' in OK and updated against a link
                        // that no longer exists.
                        if (oDsDummy.Tables.Count > 0)
                        {
                            foreach (DataRow loDummyRow in oDsDummy.Tables[0].Select("CERT_ID=" + Convert.ToInt32(loDtrRow["CERT_ID"].ToString())))
                                oDsDummy.Tables[0].Rows.Remove(loDummyRow);
                        }
                    }

                }

                if (i > 0)
                {
                    if (oTools.ExecuteSQL(oTools.Native, lsQryArr, ref lsOut, ref lsErrMsg) < 0)
                        throw new Exception(lsErrMsg);
                }

                DataSet lodsSelected = new DataSet();
                lodsSelected = oDsSelected.Copy();

                //moving selected certificate to oDsLinkedCert
                DataRow[] selRows = oDsSelected.Tables[0].Select("ICHK=1");

                // Only checked rows (ICHK=1) are merged. A certificate not yet in the list gets
                // WEIGHTAGE 1 and is imported. A checked row marked 'D' is removed again, whether
                // it is the imported copy or an existing match.
                foreach (DataRow loDtrRow in selRows)
                {
                    DataRow[] loMatches = oDsLinkedCert.Tables[0].Select("CERT_ID=" + Convert.ToInt32(loDtrRow["CERT_ID"].ToString()));

                    if (loMatches.Length == 0)
                    {
                        //if not present in oDsLinkedCert then copy row to oDsLinkedCert
                        loDtrRow["WEIGHTAGE"] = 1;
                        oDsLinkedCert.Tables[0].ImportRow(loDtrRow);
                        oDsLinkedCert.AcceptChanges();
                        if (loDtrRow["ROW_STATUS"].ToString() == "D")
                        {
                            // ImportRow appends, so the last row is the one just imported;
                            // removing it drops a 'D' row that was copied over.
                            oDsLinkedCert.Tables[0].Rows.Remove(oDsLinkedCert.Tables[0].Rows[oDsLinkedCert.Tables[0].Rows.Count - 1]);
                        }
                    }
                    else
                    {
                        if (loDtrRow["ROW_STATUS"].ToString() == "D")
                        {
                            oDsLinkedCert.Tables[0].Rows.Remove(loMatches[0]);
                        }
                    }

                }
                oDsLinkedCert.AcceptChanges();

                //removing rows  from oDsLinkedCert that were de-selected previously
                foreach (DataRow loDtrRow in oDsLinkedCert.Tables[0].Rows)
                {
                    // Drops any link whose CERT_ID the dialog did not return at all; a row
                    // returned unchecked and not 'D' stays linked. All rows are unchanged after
                    // the AcceptChanges above, so Delete only marks each one, the enumeration
                    // stays intact, and the AcceptChanges below removes them.
                    DataRow[] loMatches = oDsSelected.Tables[0].Select("CERT_ID=" + Convert.ToInt32(loDtrRow["CERT_ID"].ToString()));

                    if (loMatches.Length == 0)
                    {
                        loDtrRow.Delete();
                    }

                }

                oDsLinkedCert.AcceptChanges();

                //refreshing the grid
                xtlSelectedCert.DataSource = null;
                // Clearing and resetting DataSource rebinds the tree list to the changed table.
                xtlSelectedCert.DataSource = oDsLinkedCert.Tables[0].DefaultView;

            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "CBS");
                }
                catch { }
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveTaskUpDown("UP");
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveTaskUpDown("DOWN");
        }

        /// <summary>
        /// Needs a selected row that is already stored. A row without CERT_ICLASS_LINK_ID, such as
        /// a pick not yet saved with OK, gets M_2552 instead. The link id is passed to
        /// MapCertificateTemplate; a negative result is shown and logged.
        /// </summary>
        private void btnTemplate_Click(object sender, EventArgs e)
        {
            int iTemplateCertLinkId = 0;
            string sErrMsg = string.Empty;
            try
            {
                if (xtlSelectedCert.Selection.Count <= 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2618"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else if (xtlSelectedCert.Selection[0]["CERT_ICLASS_LINK_ID"].ToString() == "")
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2552"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            
                iTemplateCertLinkId = Convert.ToInt32(xtlSelectedCert.Selection[0]["CERT_ICLASS_LINK_ID"].ToString());
                Tools loTools = new Tools(ref this.oTools);
               
                if (loTools.MapCertificateTemplate(iTemplateCertLinkId, ref sErrMsg) < 0)
                    throw new Exception(sErrMsg);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "CBS");
                }
                catch { }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Flips CERT_REFERENCE_TYPE on the first selected node based on the row's current value,
        /// not the editor's: 1 becomes 0, and anything else becomes 1. Turning it to 0 also clears
        /// ICHAR_NAME, so OK looks up an empty characteristic name. EndCurrentEdit pushes the
        /// change into the row.
        /// </summary>
        private void rpiChkMultRef_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (xtlSelectedCert.Selection.Count > 0)
                {
                    xtlSelectedCert.Selection[0]["CERT_REFERENCE_TYPE"] = Convert.ToInt32(xtlSelectedCert.Selection[0]["CERT_REFERENCE_TYPE"]) == 1 ? 0 : 1;
                    if (xtlSelectedCert.Selection[0]["CERT_REFERENCE_TYPE"].ToString() == "0")
                        xtlSelectedCert.Selection[0]["ICHAR_NAME"] = "";
                    xtlSelectedCert.EndCurrentEdit();
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "CBS");
                }
                catch { }
            }

        }
        #endregion

        #region User Define Functions


        /// <summary>
        /// Reads the distinct characteristics linked to iClassId into oDsClassChar, then adds
        /// "&lt;None&gt;" and each name to the combo. oDsClassChar is replaced before the query, so
        /// it is never null afterwards. Items are appended rather than replaced, so each call adds
        /// another full set. Any exception is swallowed, and the status from GetData is returned (0
        /// if the call was not reached).
        /// </summary>
        private int GetCLassLinkChar()
        {
            string sErrMsg = string.Empty;
            int liRetValue = 0;

            oDsClassChar = new DataSet();
            try
            {
               
                string[] lsQryArr = new string[1];
                lsQryArr[0] = "*,SELECT DISTINCT CICM.ICHAR_ID,ICHAR_NAME FROM CBS_ITEM_CHAR_MSTR CICM " +
                              " INNER JOIN CBS_ICHAR_ICLASS_LINK CIIL ON CICM.ICHAR_ID=CIIL.ICHAR_ID " + 
                              " WHERE CIIL.ITEM_CLASS_ID=" + iClassId;
                liRetValue = oTools.GetData(oTools.Native, lsQryArr, ref oDsClassChar, ref sErrMsg);

                
                
                rpiCmbChar.Items.Add("<None>");

                foreach (DataRow dr in oDsClassChar.Tables[0].Rows)
                    rpiCmbChar.Items.Add(dr["ICHAR_NAME"]);

                return liRetValue;
            }
            catch
            {
                return liRetValue;
            }

        }


        /// <summary>
        /// Runs two queries in one GetData call. Table 0 lists the class's links ordered by
        /// SEQUENCE_NO, each with ROW_STATUS 'O', ICHK 1, the certificate's template file id and
        /// vault path, and an empty FILE_NAME. Table 1 holds the class's genealogy key and string
        /// and its number-generation template id and description. A status other than 1 returns at
        /// once, with the grid unbound and no snapshot taken.
        /// </summary>
        private int LoadLinkedCertificates()
        {
            string sErrMsg = string.Empty;
            int liRetValue = 0;
            int iLen = 0;
            string sFileName = string.Empty;
            StringBuilder loStr = new StringBuilder();
            

            try
            {
                string[] lsQryArr = new string[2];
                lsQryArr[0] = "*,SELECT     Table1.CERT_ICLASS_LINK_ID, Table1.CERT_NAME, Table1.CERT_CODE, Table1.CERT_ID, Table1.WEIGHTAGE, " +
                            " Table1.ICHK, Table1.SEQUENCE_NO,  Table1.CERT_REFERENCE_TYPE, Table1.ICHAR_NAME, Table1.ROW_STATUS,  " +
                            " Table1.TEMPLATE_FILE_ID, FILE_INDEX.VAULT_PATH, '' as FILE_NAME " +
                            " FROM  (SELECT TOP (100) PERCENT CBCIL.CERT_ICLASS_LINK_ID, CBCM.CERT_NAME,  CBCM.CERT_CODE, CBCIL.CERT_ID, " +
                            " CBCIL.WEIGHTAGE, 1 AS ICHK, CBCIL.SEQUENCE_NO, CBCIL.CERT_REFERENCE_TYPE, CICM.ICHAR_NAME, 'O' AS ROW_STATUS, " +
                            " CBCM.TEMPLATE_FILE_ID  " +
                            " FROM CBS_CERTIFICATE_ICLASS_LINK AS CBCIL LEFT OUTER JOIN  CBS_ITEM_CHAR_MSTR AS CICM ON " +
                            " CBCIL.GROUP_CHAR_ID = CICM.ICHAR_ID INNER JOIN  CBS_CERTIFICATES_MSTR AS CBCM ON " +
                            " CBCM.CERT_ID = CBCIL.CERT_ID  WHERE (CBCIL.ITEM_CLASS_ID = " + iClassId + ") ORDER BY CBCIL.SEQUENCE_NO)  AS Table1 " + 
                            " LEFT OUTER  JOIN FILE_INDEX ON Table1.TEMPLATE_FILE_ID = FILE_INDEX.FILE_ID ";
                lsQryArr[1] = "*, SELECT GEN.GENEALOGY_STRING,CICM.GENO_KEY,CICM.NUM_GEN_TMPL,TM.TEMPLATE_DESC AS TMPL_DESC " +
                               " FROM CBS_ITEM_CLASS_MSTR CICM LEFT JOIN GENEALOGY GEN " +
                               " ON CICM.GENO_KEY=GEN.GENO_KEY " +
                               " LEFT JOIN NGEN_TEMPLATE_MASTER TM ON TM.TEMPLATE_ID=CICM.NUM_GEN_TMPL " +
                               " WHERE ITEM_CLASS_ID=" + iClassId;


                liRetValue = oTools.GetData(oTools.Native, lsQryArr, ref oDsLinkedCert, ref sErrMsg);
                if (liRetValue != 1)
                    return liRetValue;


                if (oDsLinkedCert.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in oDsLinkedCert.Tables[0].Rows)
                    {
                        // FILE_NAME is the vault file name after its first underscore. For
                        // "12_Report.pdf": the underscore is at 2 and iLen is 13 - 2 = 11, so
                        // Substring(3, 10) gives "Report.pdf". With no underscore, IndexOf is -1,
                        // so Substring(0, length) keeps the whole name.
                        if (dr["VAULT_PATH"].ToString().Length > 0)
                        {
                            sFileName = Path.GetFileName(dr["VAULT_PATH"].ToString());
                            iLen = sFileName.Length - sFileName.IndexOf("_");
                            dr["FILE_NAME"] = sFileName.Substring(sFileName.IndexOf("_") + 1, iLen - 1);  
                        }
                    }
                }

                // Marks the FILE_NAME fills as unchanged, so every row starts without pending
                // changes.
                oDsLinkedCert.AcceptChanges();

                // Each Tag is set only when its key is non-empty; otherwise it keeps its earlier
                // value (null on a new form), which OK writes as NULL.
                if (oDsLinkedCert.Tables.Count > 1 && oDsLinkedCert.Tables[1].Rows.Count > 0)
                {
                    txtGenealogy.Text = oDsLinkedCert.Tables[1].Rows[0]["GENEALOGY_STRING"].ToString();
                    if (oDsLinkedCert.Tables[1].Rows[0]["GENO_KEY"].ToString() != string.Empty)
                        txtGenealogy.Tag = Convert.ToInt32(oDsLinkedCert.Tables[1].Rows[0]["GENO_KEY"].ToString());

                    txtNumGenTmpl.Text = oDsLinkedCert.Tables[1].Rows[0]["TMPL_DESC"].ToString(); 
                    
                    if (oDsLinkedCert.Tables[1].Rows[0]["NUM_GEN_TMPL"].ToString() != string.Empty)
                        txtNumGenTmpl.Tag = Convert.ToInt32(oDsLinkedCert.Tables[1].Rows[0]["NUM_GEN_TMPL"].ToString());
                    
                }
                
                
                xtlSelectedCert.KeyFieldName = "CERT_Id";
                xtlSelectedCert.DataSource = oDsLinkedCert.Tables[0].DefaultView;
                // The snapshot is taken after binding and AcceptChanges; OK compares against it to
                // tell stored links from new ones.
                oDsDummy = oDsLinkedCert.Copy();
                return liRetValue;
            }
            catch
            {
                // Any exception is swallowed and the last status returned.
                return liRetValue;
            }

        }

        /// <summary>
        /// Swaps SEQUENCE_NO between the single selected node and its previous (UP) or next (DOWN)
        /// node. It edits a copy keyed on CERT_ID, merges the copy back into oDsLinkedCert by that
        /// key, and re-sorts the tree list on SEQUENCE_NO. For example, moving up a row with 3
        /// whose previous node has 2 gives the row 2 and the neighbour 3. Nothing is written until
        /// OK.
        /// </summary>
        private void MoveTaskUpDown(string sOperMode)
        {
            int iSeqNo1;
            int iSeqNo2;
            TreeListNode node1 = null;
            TreeListNode node2 = null;
            DataRow newRow1 = null;
            DataRow newRow2 = null;
            DataSet dSetMergeTemp = null;

            try
            {

                //if no node found return
                if (xtlSelectedCert.Nodes.Count == 0) return;

                //set primary key for merging datasets
                oDsLinkedCert.Tables[0].PrimaryKey = new DataColumn[] { oDsLinkedCert.Tables[0].Columns["CERT_ID"] };
                // The CERT_ID primary key lets Rows.Find locate the rows and lets Merge match
                // copied rows to the originals. Setting it throws if two rows share a CERT_ID, and
                // the outer catch shows that exception.
                oDsLinkedCert.Tables[0].AcceptChanges();

                dSetMergeTemp = oDsLinkedCert.Copy();

                //if no selection or multiple selection return
                if (xtlSelectedCert.Selection.Count == 0 || xtlSelectedCert.Selection.Count > 1) return;

                node1 = xtlSelectedCert.Selection[0];

                if (node1 == null) return;

                // Neighbours come from the node order in the tree, which follows SEQUENCE_NO once
                // the sort below has run. The first node has no PrevNode and the last has no
                // NextNode, so those moves do nothing.
                node2 = sOperMode == "UP" ? xtlSelectedCert.Selection[0].PrevNode : xtlSelectedCert.Selection[0].NextNode;

                if (node2 == null) return;


                // Rows without a sequence number are left alone, since the swap needs two
                // integers.
                if (node1["SEQUENCE_NO"].ToString() == "" || node2["SEQUENCE_NO"].ToString() == "") return;

                newRow1 = dSetMergeTemp.Tables[0].Rows.Find(node1["CERT_ID"]);
                newRow2 = dSetMergeTemp.Tables[0].Rows.Find(node2["CERT_ID"]);

                if (!(newRow1 == null || newRow2 == null))
                {
                    iSeqNo1 = Convert.ToInt32(node1["SEQUENCE_NO"].ToString());
                    iSeqNo2 = Convert.ToInt32(node2["SEQUENCE_NO"].ToString());

                    newRow1["SEQUENCE_NO"] = DBNull.Value;
                    newRow2["SEQUENCE_NO"] = -1;

                    newRow1["SEQUENCE_NO"] = iSeqNo2;
                    newRow2["SEQUENCE_NO"] = iSeqNo1;

                    try
                    {
                        // Merge overwrites the originals with the copy's values, matched by
                        // primary key; any exception from it is ignored.
                        oDsLinkedCert.Merge(dSetMergeTemp);
                    }
                    catch
                    {
                    }

                    finally
                    {
                    }

                    oDsLinkedCert.AcceptChanges();
                    // The ascending sort on SEQUENCE_NO is what makes the swapped values show as a
                    // moved row.
                    xtlSelectedCert.ClearSorting();
                    xtlSelectedCert.Columns["SEQUENCE_NO"].SortOrder = SortOrder.Ascending;
                }
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "CBS");
                }
                catch { }
            }
        }

        private void btnSearchClass_Click(object sender, EventArgs e)
        {
            try
            {
                frmSelectClassification objfrmSelectClassification = new frmSelectClassification(ref oTools);
                objfrmSelectClassification.ShowDialog();
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }


        #endregion

        /// <summary>
        /// Opens the template file of the first selected certificate through View_File, but only
        /// when TEMPLATE_FILE_ID is not null and converts to a number above zero. Errors are shown
        /// but not written to the error log.
        /// </summary>
        private void btnViewTemplate_Click(object sender, EventArgs e)
        {
            string sErrMsg = string.Empty;
            int iTmplFileID = 0;

            DocumentTools oDocTool = new DocumentTools(ref oTools);
            try
            {
                if (xtlSelectedCert.Selection.Count > 0 && xtlSelectedCert.Selection[0]["TEMPLATE_FILE_ID"] != DBNull.Value)
                {
                    //open template document
                    iTmplFileID = Tools.ConvertIntoInt(xtlSelectedCert.Selection[0]["TEMPLATE_FILE_ID"].ToString());
                    if (iTmplFileID > 0)
                    {
                        if (oDocTool.View_File(iTmplFileID, ref sErrMsg) < 0)
                            throw new Exception(sErrMsg);
					}
                }

            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oDocTool = null;
                sErrMsg = null;
                iTmplFileID = 0;
            }
        
        }

        private void xtlSelectedCert_NodeChanged(object sender, NodeChangedEventArgs e)
        {
           
        }

        /// <summary>
        /// Opens the item genealogy search. On a result of 1, the chosen key goes into
        /// txtGenealogy.Tag, and its GENEALOGY_STRING, found by that key in the returned table,
        /// goes into Text. OK writes the Tag value.
        /// </summary>
        private void btnSelGene_Click(object sender, EventArgs e)
        {
            try
            {
                int iGenoKey = 0;
                DataTable loDtOut = new DataTable();
                string lsSQLOut = string.Empty;
                string lsErrMsg = string.Empty;
                
                //for Genealogy
                CommomSearch loComSrch = new CommomSearch(ref oTools);
                if (loComSrch.Get_Genealogy(Shared.Enumerators.Objects.Item, ref iGenoKey, ref loDtOut, ref lsSQLOut) == 1)
                {
                    txtGenealogy.Tag = iGenoKey;
                    txtGenealogy.Text = loDtOut.Select("GENO_KEY=" + iGenoKey)[0]["GENEALOGY_STRING"].ToString();
                }

            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Clearing Text is what makes OK write GENO_KEY as NULL; the Tag of 0 is not read while
        /// Text is empty.
        /// </summary>
        private void btnRemGene_Click(object sender, EventArgs e)
        {
            txtGenealogy.Text = string.Empty;
            txtGenealogy.Tag = 0;
        }

        /// <summary>
        /// The combo opens on a single click only when the selected row's CERT_REFERENCE_TYPE is 1;
        /// otherwise its drop-down is switched off. ShowDropDown belongs to the repository item
        /// shared by every row, so it is reset from the current row each time. The ButtonClick,
        /// ButtonPressed, Validating and Enter handlers below repeat this same check.
        /// </summary>
        private void rpiCmbChar_Click(object sender, EventArgs e)
        {
                try
            {
                if (Convert.ToInt32(xtlSelectedCert.Selection[0]["CERT_REFERENCE_TYPE"].ToString()) == 1)
                    rpiCmbChar.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
                else
                    rpiCmbChar.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Same reference-type check as rpiCmbChar_Click, run when an editor button is clicked.
        /// </summary>
        private void rpiCmbChar_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                if (Convert.ToInt32(xtlSelectedCert.Selection[0]["CERT_REFERENCE_TYPE"].ToString()) == 1)
                    rpiCmbChar.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
                else
                    rpiCmbChar.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Same reference-type check, run when an editor button is pressed.
        /// </summary>
        private void rpiCmbChar_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                if (Convert.ToInt32(xtlSelectedCert.Selection[0]["CERT_REFERENCE_TYPE"].ToString()) == 1)
                    rpiCmbChar.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
                else
                    rpiCmbChar.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Same reference-type check, run while the editor validates.
        /// </summary>
        private void rpiCmbChar_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (Convert.ToInt32(xtlSelectedCert.Selection[0]["CERT_REFERENCE_TYPE"].ToString()) == 1)
                    rpiCmbChar.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
                else
                    rpiCmbChar.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Same reference-type check, run when the editor is entered.
        /// </summary>
        private void rpiCmbChar_Enter(object sender, EventArgs e)
        {
            try
            {
                if (Convert.ToInt32(xtlSelectedCert.Selection[0]["CERT_REFERENCE_TYPE"].ToString()) == 1)
                    rpiCmbChar.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
                else
                    rpiCmbChar.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Shows the number-generation template picker. On a result of 1, the template id goes into
        /// txtNumGenTmpl.Tag for OK and its description into Text; the ref fields carry the last
        /// pick into the next call.
        /// </summary>
        private void btnBrowseNumGen_Click(object sender, EventArgs e)
        {
            string lsErrMsg = string.Empty;
            NumberGen oNum = new NumberGen(ref oTools);            

            try
            {
                if (oNum.GetNumGenTemplate(ref iTmplId, ref sTmplCode, ref sTmplDesc, ref lsErrMsg) == 1)
                {
                    txtNumGenTmpl.Tag = iTmplId;
                    txtNumGenTmpl.Text = sTmplDesc; 
                }
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally 
            {
                oNum = null;
            }
        }

        /// <summary>
        /// An empty-string Tag marks the template as removed; OK writes NULL for it, as it does for
        /// a null Tag.
        /// </summary>
        private void btnDeselectNumGen_Click(object sender, EventArgs e)
        {
            try
            {
                txtNumGenTmpl.Text = string.Empty;
                txtNumGenTmpl.Tag = "";
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #region Characteristic Column Editing

        /// <summary>
        /// ReadOnly applies to the whole ICHAR_NAME column, so it is reset on each focus change
        /// from the first selected row. CERT_REFERENCE_TYPE 0 locks the column, 1 unlocks it, and
        /// any other value leaves it as it was. Exceptions are swallowed without a message.
        /// </summary>
        private void xtlSelectedCert_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            try
            {
                if ((TreeListColumn)e.Column == xtlSelectedCert.Columns["ICHAR_NAME"])
                {
                    if (xtlSelectedCert.Selection.Count > 0)
                    {
                        if (xtlSelectedCert.Selection[0]["CERT_REFERENCE_TYPE"].ToString() == "0")
                        {
                            e.Column.OptionsColumn.ReadOnly = true;
                            
                        }
                        else if (xtlSelectedCert.Selection[0]["CERT_REFERENCE_TYPE"].ToString() == "1")
                        {
                            e.Column.OptionsColumn.ReadOnly = false;

                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// Applies the same lock rule when the focused row changes, reading the new node from the
        /// event; it runs only while a selection exists, and exceptions are swallowed.
        /// </summary>
        private void xtlSelectedCert_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            try
            {
                TreeListColumn oTemp;
                if (xtlSelectedCert.Selection.Count > 0)
                {
                    oTemp = xtlSelectedCert.Columns["ICHAR_NAME"];
                    if (e.Node["CERT_REFERENCE_TYPE"].ToString() == "0")
                    {
                        oTemp.OptionsColumn.ReadOnly = true;

                    }
                    else if (e.Node["CERT_REFERENCE_TYPE"].ToString() == "1")
                    {
                        oTemp.OptionsColumn.ReadOnly = false;

                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
    #endregion
}
