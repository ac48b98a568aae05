/*
 * Implements a modal search dialog that lists records from CBS_HEADER joined to ORDER_MASTER in a
 * tree list and hands the rows the user picks back through coDs. On load, the dialog fills the
 * quick-search criteria and runs Search. Search builds a SQL string from either the toolbar quick
 * filter or the advanced panel fields, fetches it through the shared Tools object into oDs, and
 * binds oDs to the tree. Choosing rows with the Select button or a double-click on a cell copies
 * the selected rows into coDs, sets DialogResult to OK and hides the form. The mouse handlers
 * share state through oMEA and iClick to tell a double-click on a cell apart from one elsewhere.
 */
namespace CertificationBreakdownStructure 
{
    #region Namespace

	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	using System.Data.SqlClient;
    using Shared;
    using Search;
    using DevExpress.XtraTreeList.Nodes;
    using WMsg;
    using System.Reflection;

	#endregion

	#region Class

	/// <summary>
	/// Search dialog for Search CBS.
	/// </summary>
	public class frmCBSSearch : System.Windows.Forms.Form
	{
        #region Data Members

        /// <summary>
        /// Order id and name fields that SelectOrderNo resets; the chosen order itself is carried
        /// in txtOrderNo.Text and txtOrderNo.Tag instead.
        /// </summary>
        private int iSelOrderId = 0;
        private string sSelOrderName = string.Empty;
        /// <summary>
        /// Result handed back to the caller: the same schema as oDs, holding only the rows selected
        /// when the dialog closed with OK.
        /// </summary>
        public DataSet coDs;
        /// <summary>
        /// Latest search result. It is reused by each Search and bound to xtlCBS, and SelectCBS
        /// looks rows up in it by CBS_ID.
        /// </summary>
        DataSet oDs = new DataSet();
        private Shared.Tools oTools;
        /// <summary>
        /// Mouse arguments from the last MouseDown on the tree, read later by xtlCBS_MouseUp for
        /// its hit test and click count.
        /// </summary>
        private MouseEventArgs oMEA;
        /// <summary>
        /// Set to 1 when a selection should be accepted; SelectCBS copies rows and closes only when
        /// this is 1.
        /// </summary>
        private int iClick = 0;
        
        #endregion

        #region Windows Variable
        
        private System.Windows.Forms.ToolStrip TS_WBS;
		private System.Windows.Forms.ToolStripLabel tslLookFor;
        private System.Windows.Forms.ToolStripComboBox tsbCmblookFor;
		private System.Windows.Forms.ToolStripComboBox tsSearchCryteria;
		private System.Windows.Forms.ToolStripButton tsbtnSearch;
		private System.Windows.Forms.ToolStripButton tsbtnClear;
		private System.Windows.Forms.ToolStripButton tsbtnSelect;
		private System.Windows.Forms.ToolStripButton tsbtnAdvanced;
		private System.Windows.Forms.ToolStripButton toolStripButton3;
		private System.Windows.Forms.ToolStripButton tsbtnCancel;
        private System.Windows.Forms.GroupBox gboPartGroup;
        private System.Windows.Forms.Button btnSelectOrder;
        private System.Windows.Forms.TextBox txtCBSRefNo;
        private System.Windows.Forms.TextBox txtOrderNo;
        private System.Windows.Forms.Label lblWBSName;
        private System.Windows.Forms.TextBox txtCBSName;
        private System.Windows.Forms.Label lblOrder;
        private System.Windows.Forms.Label lblWBSCode;
        private DevExpress.XtraTreeList.TreeList xtlCBS;
        private DevExpress.XtraTreeList.Columns.TreeListColumn xtcBSId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCBSRefNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn xtcCBSName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn xtcOrderId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn xtcOrderName;
        private Panel panelAdvanced;
        private Panel panelCBS;
		
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructor
		
        /// <summary>
        /// Leaves oTools null; Load, Search and every error message read oTools, so this overload
        /// cannot query or report anything.
        /// </summary>
        public frmCBSSearch()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Keeps the caller's Tools instance, which supplies the connection, login, security level,
		/// messages and error logging used throughout.
		/// </summary>
		public frmCBSSearch(ref Shared.Tools roTools)
		{
			InitializeComponent();
			oTools = roTools;
		}
		
        #endregion
        
        #region Dispose
		
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components!=null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCBSSearch));
			this.TS_WBS = new System.Windows.Forms.ToolStrip();
			this.tslLookFor = new System.Windows.Forms.ToolStripLabel();
			this.tsbCmblookFor = new System.Windows.Forms.ToolStripComboBox();
			this.tsSearchCryteria = new System.Windows.Forms.ToolStripComboBox();
			this.tsbtnSearch = new System.Windows.Forms.ToolStripButton();
			this.tsbtnClear = new System.Windows.Forms.ToolStripButton();
			this.tsbtnSelect = new System.Windows.Forms.ToolStripButton();
			this.tsbtnAdvanced = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.tsbtnCancel = new System.Windows.Forms.ToolStripButton();
			this.gboPartGroup = new System.Windows.Forms.GroupBox();
			this.btnSelectOrder = new System.Windows.Forms.Button();
			this.txtCBSRefNo = new System.Windows.Forms.TextBox();
			this.txtOrderNo = new System.Windows.Forms.TextBox();
			this.lblWBSName = new System.Windows.Forms.Label();
			this.txtCBSName = new System.Windows.Forms.TextBox();
			this.lblOrder = new System.Windows.Forms.Label();
			this.lblWBSCode = new System.Windows.Forms.Label();
			this.xtlCBS = new DevExpress.XtraTreeList.TreeList();
			this.xtcBSId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcCBSRefNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.xtcCBSName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.xtcOrderId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.xtcOrderName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.panelAdvanced = new System.Windows.Forms.Panel();
			this.panelCBS = new System.Windows.Forms.Panel();
			this.TS_WBS.SuspendLayout();
			this.gboPartGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlCBS)).BeginInit();
			this.panelAdvanced.SuspendLayout();
			this.panelCBS.SuspendLayout();
			this.SuspendLayout();
			// 
			// TS_WBS
			// 
			this.TS_WBS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslLookFor,
            this.tsbCmblookFor,
            this.tsSearchCryteria,
            this.tsbtnSearch,
            this.tsbtnClear,
            this.tsbtnSelect,
            this.tsbtnAdvanced,
            this.toolStripButton3,
            this.tsbtnCancel});
			resources.ApplyResources(this.TS_WBS, "TS_WBS");
			this.TS_WBS.Name = "TS_WBS";
			this.TS_WBS.TabStop = true;
			// 
			// tslLookFor
			// 
			this.tslLookFor.Name = "tslLookFor";
			resources.ApplyResources(this.tslLookFor, "tslLookFor");
			// 
			// tsbCmblookFor
			// 
			this.tsbCmblookFor.Name = "tsbCmblookFor";
			resources.ApplyResources(this.tsbCmblookFor, "tsbCmblookFor");
			// 
			// tsSearchCryteria
			// 
			this.tsSearchCryteria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tsSearchCryteria.Name = "tsSearchCryteria";
			resources.ApplyResources(this.tsSearchCryteria, "tsSearchCryteria");
			// 
			// tsbtnSearch
			// 
			resources.ApplyResources(this.tsbtnSearch, "tsbtnSearch");
			this.tsbtnSearch.Name = "tsbtnSearch";
			this.tsbtnSearch.Click += new System.EventHandler(this.tsbtnSearch_Click);
			// 
			// tsbtnClear
			// 
			resources.ApplyResources(this.tsbtnClear, "tsbtnClear");
			this.tsbtnClear.Name = "tsbtnClear";
			this.tsbtnClear.Click += new System.EventHandler(this.tsbtnClear_Click);
			// 
			// tsbtnSelect
			// 
			resources.ApplyResources(this.tsbtnSelect, "tsbtnSelect");
			this.tsbtnSelect.Name = "tsbtnSelect";
			this.tsbtnSelect.Click += new System.EventHandler(this.tsbtnSelect_Click);
			// 
			// tsbtnAdvanced
			// 
			resources.ApplyResources(this.tsbtnAdvanced, "tsbtnAdvanced");
			this.tsbtnAdvanced.Name = "tsbtnAdvanced";
			this.tsbtnAdvanced.Click += new System.EventHandler(this.tsbtnAdvanced_Click);
			// 
			// toolStripButton3
			// 
			this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
			this.toolStripButton3.Name = "toolStripButton3";
			// 
			// tsbtnCancel
			// 
			resources.ApplyResources(this.tsbtnCancel, "tsbtnCancel");
			this.tsbtnCancel.Name = "tsbtnCancel";
			this.tsbtnCancel.Click += new System.EventHandler(this.tsbtnCancel_Click);
			// 
			// gboPartGroup
			// 
			this.gboPartGroup.Controls.Add(this.btnSelectOrder);
			this.gboPartGroup.Controls.Add(this.txtCBSRefNo);
			this.gboPartGroup.Controls.Add(this.txtOrderNo);
			this.gboPartGroup.Controls.Add(this.lblWBSName);
			this.gboPartGroup.Controls.Add(this.txtCBSName);
			this.gboPartGroup.Controls.Add(this.lblOrder);
			this.gboPartGroup.Controls.Add(this.lblWBSCode);
			resources.ApplyResources(this.gboPartGroup, "gboPartGroup");
			this.gboPartGroup.Name = "gboPartGroup";
			this.gboPartGroup.TabStop = false;
			// 
			// btnSelectOrder
			// 
			resources.ApplyResources(this.btnSelectOrder, "btnSelectOrder");
			this.btnSelectOrder.Name = "btnSelectOrder";
			this.btnSelectOrder.Click += new System.EventHandler(this.btnSelectOrder_Click);
			// 
			// txtCBSRefNo
			// 
			resources.ApplyResources(this.txtCBSRefNo, "txtCBSRefNo");
			this.txtCBSRefNo.Name = "txtCBSRefNo";
			// 
			// txtOrderNo
			// 
			resources.ApplyResources(this.txtOrderNo, "txtOrderNo");
			this.txtOrderNo.Name = "txtOrderNo";
			this.txtOrderNo.ReadOnly = true;
			// 
			// lblWBSName
			// 
			resources.ApplyResources(this.lblWBSName, "lblWBSName");
			this.lblWBSName.Name = "lblWBSName";
			// 
			// txtCBSName
			// 
			resources.ApplyResources(this.txtCBSName, "txtCBSName");
			this.txtCBSName.Name = "txtCBSName";
			// 
			// lblOrder
			// 
			resources.ApplyResources(this.lblOrder, "lblOrder");
			this.lblOrder.Name = "lblOrder";
			// 
			// lblWBSCode
			// 
			resources.ApplyResources(this.lblWBSCode, "lblWBSCode");
			this.lblWBSCode.Name = "lblWBSCode";
			// 
			// xtlCBS
			// 
			this.xtlCBS.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.xtcBSId,
            this.tlcCBSRefNo,
            this.xtcCBSName,
            this.xtcOrderId,
            this.xtcOrderName});
			resources.ApplyResources(this.xtlCBS, "xtlCBS");
			this.xtlCBS.Name = "xtlCBS";
			this.xtlCBS.OptionsBehavior.Editable = false;
			this.xtlCBS.OptionsMenu.EnableColumnMenu = false;
			this.xtlCBS.OptionsMenu.EnableFooterMenu = false;
			this.xtlCBS.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.xtlCBS.OptionsView.ShowFocusedFrame = false;
			this.xtlCBS.OptionsView.ShowRoot = false;
			this.xtlCBS.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlCBS_AfterFocusNode);
			this.xtlCBS.SelectionChanged += new System.EventHandler(this.xtlCBS_SelectionChanged);
			this.xtlCBS.DoubleClick += new System.EventHandler(this.xtlCBS_DoubleClick);
			this.xtlCBS.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.xtlCBS_MouseDoubleClick);
			this.xtlCBS.MouseDown += new System.Windows.Forms.MouseEventHandler(this.xtlCBS_MouseDown);
			this.xtlCBS.MouseUp += new System.Windows.Forms.MouseEventHandler(this.xtlCBS_MouseUp);
			// 
			// xtcBSId
			// 
			resources.ApplyResources(this.xtcBSId, "xtcBSId");
			this.xtcBSId.FieldName = "CBS_ID";
			this.xtcBSId.Name = "xtcBSId";
			this.xtcBSId.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.xtcBSId.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcCBSRefNo
			// 
			resources.ApplyResources(this.tlcCBSRefNo, "tlcCBSRefNo");
			this.tlcCBSRefNo.FieldName = "CBS_REF_NO";
			this.tlcCBSRefNo.Name = "tlcCBSRefNo";
			this.tlcCBSRefNo.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcCBSRefNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// xtcCBSName
			// 
			resources.ApplyResources(this.xtcCBSName, "xtcCBSName");
			this.xtcCBSName.FieldName = "CBS_NAME";
			this.xtcCBSName.Name = "xtcCBSName";
			this.xtcCBSName.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.xtcCBSName.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// xtcOrderId
			// 
			resources.ApplyResources(this.xtcOrderId, "xtcOrderId");
			this.xtcOrderId.FieldName = "ORDER_ID";
			this.xtcOrderId.Name = "xtcOrderId";
			this.xtcOrderId.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.xtcOrderId.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// xtcOrderName
			// 
			resources.ApplyResources(this.xtcOrderName, "xtcOrderName");
			this.xtcOrderName.FieldName = "ORDER_NAME";
			this.xtcOrderName.Name = "xtcOrderName";
			this.xtcOrderName.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.xtcOrderName.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// panelAdvanced
			// 
			this.panelAdvanced.Controls.Add(this.gboPartGroup);
			resources.ApplyResources(this.panelAdvanced, "panelAdvanced");
			this.panelAdvanced.Name = "panelAdvanced";
			// 
			// panelCBS
			// 
			this.panelCBS.Controls.Add(this.xtlCBS);
			resources.ApplyResources(this.panelCBS, "panelCBS");
			this.panelCBS.Name = "panelCBS";
			// 
			// frmCBSSearch
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelCBS);
			this.Controls.Add(this.panelAdvanced);
			this.Controls.Add(this.TS_WBS);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCBSSearch";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCBSSearch_FormClosing);
			this.Load += new System.EventHandler(this.frmCBSSearch_Load);
			this.TS_WBS.ResumeLayout(false);
			this.TS_WBS.PerformLayout();
			this.gboPartGroup.ResumeLayout(false);
			this.gboPartGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlCBS)).EndInit();
			this.panelAdvanced.ResumeLayout(false);
			this.panelCBS.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

        #region Event Handling

        private void tsbtnClear_Click(object sender, System.EventArgs e)
		{
			try
			{
                txtCBSRefNo.Text = "";
                txtCBSName.Text = "";
                txtOrderNo.Text = "";
                txtOrderNo.Tag = null;
                // Index -1 makes Search skip the quick filter, so the refresh below returns the
                // unfiltered list until a criterion is picked again.
                tsSearchCryteria.SelectedIndex = -1;
                tsbCmblookFor.Text = "";
                Search();
			}
			catch
			{
			}
		}

		private void frmCBSSearch_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Criteria are added first and index 0 is selected, but the look-for text is still
				// empty, so this first Search applies no filter.
				FillSearchCriteria();
                Search();
			}
			catch (Exception err) 
			{
				MessageBox.Show(err.Message,oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}  
		}
        
        #endregion
        
        #region User Defined Functions

        /// <summary>
		/// fetch data for the CBS.
		/// </summary>
		private void Search()
		{
            try
            {
                string[] psSQL = new string[1];
                int liRetCode = -1;
                string lsMessage = string.Empty;
                string lsColumnName = string.Empty;
                
                // With project security 1, only CBS records that have a CBS_RESOURCES row for the
                // current login are listed; otherwise every record except CBS_ID -999 is listed.
                if (oTools.ProjectSecurity == 1)
                {
                    psSQL[0] = "*,SELECT CH.CBS_ID,CH.CBS_REF_NO, CH.CBS_NAME,  CH.ORDER_ID,OM.ORDER_NAME " +
                                    " FROM CBS_HEADER CH  LEFT OUTER JOIN ORDER_MASTER OM ON OM.ORDER_ID = CH.ORDER_ID " +
                                    " LEFT OUTER JOIN CBS_RESOURCES CR ON  CR.CBS_ID = CH.CBS_ID " +
                                    " WHERE CR.LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "'";
                       
                }
                else
                {
                    psSQL[0] = "*, Select CBS_ID,CBS_REF_NO,CBS_NAME,CH.ORDER_ID,OM.ORDER_NAME from CBS_HEADER CH " +
                                " LEFT OUTER JOIN ORDER_MASTER OM ON OM.ORDER_ID = CH.ORDER_ID " +
                                " Where CBS_ID<>-999 ";
                }

                // Both base queries already end in a WHERE clause, so each filter is appended with
                // "and". The advanced fields and the quick filter are mutually exclusive, chosen
                // by whether the advanced panel is showing.
                if (panelAdvanced.Visible)
                {
                    if (txtCBSRefNo.Text.Trim() != "")
                    {
                        // Reference number and name match as prefixes: text "AB" becomes like
                        // 'AB%'.
                        psSQL[0] = psSQL[0] + " and CBS_REF_NO  like '"+oTools.CompileSQL(txtCBSRefNo.Text.Trim()) + "%'";
                    }
                    if (txtCBSName.Text.Trim() != "")
                    {
                        psSQL[0] = psSQL[0] + " and CBS_NAME like '" + oTools.CompileSQL(txtCBSName.Text.Trim()) + "%'";
                    }
                    // The order filter uses the ORDER_ID that SelectOrderNo stored in the Tag, not
                    // the name displayed in the box.
                    if (txtOrderNo.Tag != null && txtOrderNo.Tag.ToString().Trim() != "")
                    {
                        psSQL[0] = psSQL[0] + " and OM.ORDER_ID ='" + oTools.CompileSQL(txtOrderNo.Tag.ToString()) + "'";
                    }
                }
                else
                {
                    if (tsSearchCryteria.SelectedIndex != -1)
                    {
                        if (tsbCmblookFor.Text.Trim() != "")
                        {
                            // The column name is read from character 850 onward and trimmed. This
                            // works only while each item FillSearchCriteria builds puts its label
                            // before that offset and its column expression after it, e.g.
                            // "CH.CBS_NAME" for the "CRMS Name" entry.
                            lsColumnName = tsSearchCryteria.Text.Substring(850, tsSearchCryteria.Text.Length - 850).Trim();
                            psSQL[0] = psSQL[0] + " and " + lsColumnName + " like '" + oTools.CompileSQL(tsbCmblookFor.Text) + "%' ";
                        }
                    }
                }
                
                // ORDER BY has to be appended after every filter so that it stays the last clause.
                psSQL[0] = psSQL[0] + "  ORDER BY CBS_REF_NO";

                liRetCode = oTools.GetData(oTools.Native, psSQL,ref oDs, ref lsMessage);

                liRetCode = oTools.GetData(oTools.Native, psSQL,ref oDs, ref lsMessage);

                // A return code of 1 means success; any other code shows the returned message and
                // leaves the tree bound to its previous data.
                if (liRetCode != 1)
                {
                    MessageBox.Show(lsMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (oDs.Tables[0].Rows.Count == 0)
                {
                    tsbtnSelect.Enabled = false;
                }
                else
                {
                    tsbtnSelect.Enabled = true;
                }

                // CBS_ID is the tree key and the table's primary key; SelectCBS depends on the key
                // for Rows.Find. If CBS_ID values repeat, setting the key throws and control lands
                // in the catch below.
                xtlCBS.KeyFieldName = "CBS_ID";
                oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["CBS_ID"] }; 
                // The focus handler is detached while the new table is bound, so focus changes
                // raised by the rebinding do not run it, and it is attached again afterwards.
                xtlCBS.AfterFocusNode -= new DevExpress.XtraTreeList.NodeEventHandler(this.xtlCBS_AfterFocusNode);
                xtlCBS.DataSource = oDs.Tables[0];
                xtlCBS.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlCBS_AfterFocusNode);
                // Selecting the first node keeps a selection present, so Select can act
                // immediately after a search that returns rows.
                if (xtlCBS.Nodes.Count > 0)
                {
                    xtlCBS.Nodes.FirstNode.Selected = true;
                }

                #region Complete Workflow for the selected Business Process
                
                CWEIManager loCWEIManger = null;
                object loForm = null;
                string lsCaption = string.Empty;
                loCWEIManger = new CWEIManager(ref oTools);
                loForm = this;
                lsCaption = string.Empty;
                // Workflow initialisation receives this form and its name; its return value is not
                // acted on.
                if (loCWEIManger.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref loForm, ref lsCaption) != 1)
                {
                }

                #endregion
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
		}

        #endregion

        /// <summary>
        /// Routes focus changes to the selection handler, so moving focus with the keyboard also
        /// keeps a node selected. Exceptions are discarded.
        /// </summary>
        private void xtlCBS_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            try
            {
                xtlCBS_SelectionChanged(sender, e);
            }
            catch(Exception Ex)
            {
                
            }
        }

        private void tsbtnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // In quick-search mode the advanced fields are cleared, so reopening the advanced
                // panel starts empty; Search ignores them anyway while the panel is hidden.
                if (panelAdvanced.Visible.Equals(false))
                {
                    txtCBSRefNo.Text = "";
                    txtCBSName.Text = "";
                    txtOrderNo.Text = "";

                    txtOrderNo.Tag = null;
                }
                Search();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Ensures that a non-empty tree always has a selection: if nothing is selected, the first
        /// node is selected, and the Select button is enabled.
        /// </summary>
        private void xtlCBS_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // An empty tree with no selection returns at once, leaving the Select button in
                // the state that Search set.
                if (xtlCBS.Nodes.Count <= 0 && xtlCBS.Selection.Count <= 0)
                {
                    return;
                }
                if (xtlCBS.Selection.Count <= 0)
                    xtlCBS.Nodes.FirstNode.Selected = true;
                tsbtnSelect.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CBS");
                }
                catch
                {
                }
            }
        }

        private void btnSelectOrder_Click(object sender, EventArgs e)
        {
            SelectOrderNo();
        }

        /// <summary>
        /// Lets the user pick an order through the shared order search and stores its name for
        /// display and its id in the Tag for Search. Only the first returned row is used.
        /// </summary>
        private void SelectOrderNo()
        {
            int liRetCode = -1;
            string lsMessage = "";
            DataSet ldsTemp = new DataSet();
            try
            {
                sSelOrderName = "";
                iSelOrderId = 0;
                CommomSearch ssearch = new CommomSearch(ref oTools);

                liRetCode = ssearch.Get_Order(ref ldsTemp, false, ref lsMessage);
                // A return code other than 1, or a null or empty result, leaves txtOrderNo holding
                // its previous order.
                if (liRetCode != 1)
                {
                    MessageBox.Show(lsMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (ldsTemp == null)
                {
                    return;
                }
                if (ldsTemp.Tables.Count == 0)
                {
                    return;
                }
                if (ldsTemp.Tables[0].Rows.Count == 0)
                {
                    return;

                }
                txtOrderNo.Text = ldsTemp.Tables[0].Rows[0]["ORDER_NAME"].ToString();
                txtOrderNo.Tag = ldsTemp.Tables[0].Rows[0]["ORDER_ID"].ToString();

                

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Search");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The form is only hidden, so the caller can still read it; coDs is not touched here.
        /// </summary>
        private void tsbtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        private void tsbtnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // Guard for the toolbar path; SelectCBS repeats the check for calls that reach it
                // by another route.
                if (xtlCBS.Selection.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_7714"), 1500087, true), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The toolbar button always selects; a double-click only on a cell.
                if (sender == tsbtnSelect)
                    iClick = 1;
                SelectCBS();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "CBS");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Copies every selected node's row from oDs into coDs by primary-key lookup. Nodes whose
        /// CBS_ID no longer finds a row are skipped.
        /// </summary>
        private void SelectCBS()
        {
            object[] lsPrimaryKey = new object[1];
            try
            {
                if (xtlCBS.Selection.Count == 0)
                {
                    return;
                }
                // Clone copies the schema only, so coDs starts with the same table and columns but
                // no rows.
                coDs = oDs.Clone();
                // Rows are copied and the dialog hidden only when iClick is 1: set by the toolbar
                // Select button, or by xtlCBS_MouseUp after a double-click on a cell.
                if (iClick == 1)
                {
                    foreach (TreeListNode oNode in xtlCBS.Selection)
                    {
                        lsPrimaryKey[0] = oNode["CBS_ID"].ToString();
                        DataRow dr = oDs.Tables[0].Rows.Find(lsPrimaryKey);
                        if (dr == null)
                        {
                            continue;
                        }
                        coDs.Tables[0].ImportRow(dr);
                    }
                    // ImportRow keeps each row's state, and AcceptChanges marks the copied rows
                    // Unchanged before the caller reads them.
                    coDs.AcceptChanges();
                    DialogResult = DialogResult.OK;
                    this.Hide();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Search");
                }
                catch
                {
                }
            }
        }

        private void frmCBSSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The form is only hidden, so the instance and coDs stay available to the caller
                // after the user closes the dialog. Shown modeless, the close is cancelled; a modal
                // dialog is not disposed by its close, which ends ShowDialog the way the owner is
                // enabled again (Mono leaves it disabled after a cancelled close).
                e.Cancel = !this.Modal;
                this.Hide();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each entry is a display label, followed by the result of oTools.GetString(" ", 1000) and
        /// then the SQL column that Search extracts from offset 850.
        /// </summary>
        private void FillSearchCriteria()
        {
            try
            {
                tsSearchCryteria.Items.Add("Project Id" + oTools.GetString(" ", 1000) + "OM.ORDER_NO");
                tsSearchCryteria.Items.Add("Project Name" + oTools.GetString(" ", 1000) + "OM.ORDER_NAME");
                tsSearchCryteria.Items.Add("CRMS Reference No" + oTools.GetString(" ", 1000) + "CH.CBS_REF_NO");
                tsSearchCryteria.Items.Add("CRMS Name" + oTools.GetString(" ", 1000) + "CH.CBS_NAME");
                tsSearchCryteria.SelectedIndex = 0;
              
            }
            catch(Exception Ex)
            {                
            }
        }

        /// <summary>
        /// Toggles between quick search and the advanced panel, and enables only the controls of
        /// the active mode.
        /// </summary>
        private void tsbtnAdvanced_Click(object sender, EventArgs e)
        {
            try
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCBSSearch));
                // The image is chosen before the toggle: the panel being visible now means it is
                // about to hide, so the tsbtnAdvanced image is restored; otherwise the
                // toolStripButton3 image is shown.
                tsbtnAdvanced.Image = panelAdvanced.Visible ? ((System.Drawing.Image)(resources.GetObject("tsbtnAdvanced.Image"))) :
                    ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
                panelAdvanced.Visible = !panelAdvanced.Visible;
                if (panelAdvanced.Visible.Equals(false))
                {
                    tsbtnAdvanced.CheckState = CheckState.Unchecked;
                    tslLookFor.Enabled = true;
                    tsSearchCryteria.Enabled = true;
                    tsbCmblookFor.Enabled = true;

                }
                if (panelAdvanced.Visible.Equals(true))
                {
                    tsbtnAdvanced.CheckState = CheckState.Checked;
                    // Entering advanced mode clears the quick filter text and selection, so a
                    // later return to quick mode begins with no criterion picked.
                    tsbCmblookFor.Text = "";
                    tslLookFor.Enabled = false;
                    tsSearchCryteria.Enabled = false;
                    tsbCmblookFor.Enabled = false;
                    tsSearchCryteria.SelectedIndex = -1;
                }
            }
            catch
            {
            }
        }

        private void xtlCBS_DoubleClick(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Runs the hit test first, so iClick is set only for a double-click on a cell. It then
        /// passes the tree as sender, so tsbtnSelect_Click does not force iClick itself.
        /// </summary>
        private void xtlCBS_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                xtlCBS_MouseUp(sender, e);
                tsbtnSelect_Click(sender, e);
            }
            catch
            {

            }
        }

        /// <summary>
        /// The hit test uses the position and click count saved at MouseDown, not this event's own
        /// arguments. If no MouseDown was recorded, oMEA is null, the exception is discarded, and
        /// iClick is left unchanged.
        /// </summary>
        private void xtlCBS_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                Point orggPT = new Point(oMEA.X, oMEA.Y);
                DevExpress.XtraTreeList.TreeListHitInfo oHitInfo = xtlCBS.CalcHitInfo(orggPT);
                // Clicks is 2 on the press that completes a double-click, so only a double press
                // landing on a cell qualifies.
                if (oHitInfo.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell && oMEA.Clicks == 2)
                {
                    // This  Indetifies that the Node Is Selected by Double Clicking
                    // Can call the Select CBS Method
                    iClick = 1;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves the press so that MouseUp can test where and how often the button went down.
        /// </summary>
        private void xtlCBS_MouseDown(object sender, MouseEventArgs e)
        {
            oMEA = e;
        }
	}
    
    #endregion
}
