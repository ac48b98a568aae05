/*
 * Shows the item classes (ITEM_CLASS_ID and CLASS_NAME from CBS_ITEM_CLASS_MSTR) in a DevExpress
 * tree list and lets the user search, add, edit, delete and link them, or pick one in selection
 * mode. On load the form checks admin access, sets the toolbar for edit or selection mode from the
 * view string, and fills the list through FillList, which every search also uses. The DataSet oDs
 * holds the loaded rows and is shared by the add, edit, delete and link handlers, and each
 * FillList call replaces it. In selection mode the chosen id and name are left in iClassId and
 * sClassName, and the form hides with an OK result so the caller can read them.
 */
using System;
using System.Windows.Forms;

namespace CertificationBreakdownStructure
{
    public class frmItemClassMaster : System.Windows.Forms.Form
	{
        #region Class Member Declarations

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		/// <summary>
		/// Its text is the CLASS_NAME prefix used by the search, and pressing Enter in it runs that
		/// search.
		/// </summary>
		private System.Windows.Forms.ToolStripComboBox tsbCmbLookFor;
        private System.Windows.Forms.ToolStripButton tsCmbSearch;
        private System.Windows.Forms.ToolStripButton tbtnClear;
        private System.Windows.Forms.ToolStripButton tbtnNew;
        private System.Windows.Forms.ToolStripButton tbtnEdit;
        private System.Windows.Forms.ToolStripButton tbtnRemove;
        private System.Windows.Forms.ToolStripButton tbtnClose;
        /// <summary>
        /// Bound by FillList to the DefaultView of the first table in oDs, so rows added to or
        /// removed from that table show up without a reload.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList xtClass;
        private System.Windows.Forms.ToolStripButton tsbLnkCert;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcClassId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcClassName;		
		private System.Windows.Forms.ToolStripButton tbtnSelect;
        private System.Windows.Forms.ToolStripButton tsbLnkChar;
        private System.Windows.Forms.ToolStripButton tsbClassProperties;
        private System.Windows.Forms.ToolStripButton tsbHelp;

        #region Working Variables

		Shared.Tools oTools;
		/// <summary>
		/// Holds the rows currently listed. FillList replaces it on each call, and the entry form
		/// receives it by ref, so the add and edit dialogs work on this same instance.
		/// </summary>
		System.Data.DataSet oDs;
		/// <summary>
		/// Detached row that AddClass creates from the table schema and adds to the table only if
		/// its CLASS_NAME is non-blank.
		/// </summary>
		System.Data.DataRow oDr;
		/// <summary>
		/// Status code shared by the load handler and FillList, where 1 means success.
		/// </summary>
		int iRet;		
		#endregion
        #endregion //Class Member Declarations

        #region COnstructor & Dispose

        /// <summary>
        /// Releases the designer components container before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion // Constructor & Dispose

        #region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmItemClassMaster));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.tsbCmbLookFor = new System.Windows.Forms.ToolStripComboBox();
                     this.tsCmbSearch = new System.Windows.Forms.ToolStripButton();
                     this.tbtnClear = new System.Windows.Forms.ToolStripButton();
                     this.tbtnNew = new System.Windows.Forms.ToolStripButton();
                     this.tbtnEdit = new System.Windows.Forms.ToolStripButton();
                     this.tbtnRemove = new System.Windows.Forms.ToolStripButton();
                     this.tbtnSelect = new System.Windows.Forms.ToolStripButton();
                     this.tsbLnkCert = new System.Windows.Forms.ToolStripButton();
                     this.tsbLnkChar = new System.Windows.Forms.ToolStripButton();
                     this.tsbClassProperties = new System.Windows.Forms.ToolStripButton();
                     this.tbtnClose = new System.Windows.Forms.ToolStripButton();
                     this.tsbHelp = new System.Windows.Forms.ToolStripButton();
                     this.xtClass = new DevExpress.XtraTreeList.TreeList();
                     this.tlcClassId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
                     this.tlcClassName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
                     ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
                     ((System.ComponentModel.ISupportInitialize)(this.xtClass)).BeginInit();
                     this.SuspendLayout();
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.xtClass);
                     // 
                     // toolStrip1
                     // 
                     resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tsbCmbLookFor,
            this.tsCmbSearch,
            this.tbtnClear,
            this.tbtnNew,
            this.tbtnEdit,
                         this.tbtnRemove,
            this.tbtnSelect,
            this.tsbLnkCert,
            this.tsbLnkChar,
            this.tsbClassProperties,
            this.tbtnClose,
            this.tsbHelp});
			this.toolStrip1.Name = "toolStrip1";
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
			// 
			// tsbCmbLookFor
			// 
			this.tsbCmbLookFor.Name = "tsbCmbLookFor";
			resources.ApplyResources(this.tsbCmbLookFor, "tsbCmbLookFor");
			this.tsbCmbLookFor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tsbCmbLookFor_KeyDown);
			// 
			// tsCmbSearch
			// 
			resources.ApplyResources(this.tsCmbSearch, "tsCmbSearch");
			this.tsCmbSearch.Name = "tsCmbSearch";
			this.tsCmbSearch.Click += new System.EventHandler(this.tsCmbSearch_Click);
			// 
			// tbtnClear
			// 
			resources.ApplyResources(this.tbtnClear, "tbtnClear");
			this.tbtnClear.Name = "tbtnClear";
			this.tbtnClear.Click += new System.EventHandler(this.tbtnClear_Click);
			// 
			// tbtnNew
			// 
			resources.ApplyResources(this.tbtnNew, "tbtnNew");
			this.tbtnNew.Name = "tbtnNew";
			this.tbtnNew.Click += new System.EventHandler(this.tbtnNew_Click);
			// 
			// tbtnEdit
			// 
			resources.ApplyResources(this.tbtnEdit, "tbtnEdit");
			this.tbtnEdit.Name = "tbtnEdit";
			this.tbtnEdit.Click += new System.EventHandler(this.tbtnEdit_Click);
			// 
			// tbtnRemove
			// 
			resources.ApplyResources(this.tbtnRemove, "tbtnRemove");
			this.tbtnRemove.Name = "tbtnRemove";
			this.tbtnRemove.Click += new System.EventHandler(this.tbtnRemove_Click);
			// 
			// tbtnSelect
			// 
			resources.ApplyResources(this.tbtnSelect, "tbtnSelect");
			this.tbtnSelect.Name = "tbtnSelect";
			this.tbtnSelect.Click += new System.EventHandler(this.tbtnSelect_Click);
			// 
			// tsbLnkCert
			// 
			resources.ApplyResources(this.tsbLnkCert, "tsbLnkCert");
			this.tsbLnkCert.Name = "tsbLnkCert";
			this.tsbLnkCert.Click += new System.EventHandler(this.tsbLnkCert_Click);
			// 
			// tsbLnkChar
			// 
			resources.ApplyResources(this.tsbLnkChar, "tsbLnkChar");
			this.tsbLnkChar.Name = "tsbLnkChar";
			this.tsbLnkChar.Click += new System.EventHandler(this.tsbLnkChar_Click);
			// 
			// tsbClassProperties
			// 
			this.tsbClassProperties.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.tsbClassProperties, "tsbClassProperties");
			this.tsbClassProperties.Name = "tsbClassProperties";
			// 
			// tbtnClose
			// 
			resources.ApplyResources(this.tbtnClose, "tbtnClose");
			this.tbtnClose.Name = "tbtnClose";
			this.tbtnClose.Click += new System.EventHandler(this.tbtnClose_Click);
			// 
			// tsbHelp
			// 
			resources.ApplyResources(this.tsbHelp, "tsbHelp");
			this.tsbHelp.Name = "tsbHelp";
			this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
                     // 
                     // xtClass
                     // 
                     this.xtClass.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcClassId,
            this.tlcClassName});
                     resources.ApplyResources(this.xtClass, "xtClass");
                     this.xtClass.Name = "xtClass";
                     this.xtClass.OptionsMenu.EnableColumnMenu = false;
                     this.xtClass.OptionsMenu.EnableFooterMenu = false;
                     this.xtClass.OptionsSelection.EnableAppearanceFocusedCell = false;
                     this.xtClass.OptionsSelection.EnableAppearanceFocusedRow = false;
                     this.xtClass.OptionsView.ShowRoot = false;
                     this.xtClass.DoubleClick += new System.EventHandler(this.xtClass_DoubleClick);
                     // 
                     // tlcClassId
                     // 
                     resources.ApplyResources(this.tlcClassId, "tlcClassId");
                     this.tlcClassId.FieldName = "ITEM_CLASS_ID";
                     this.tlcClassId.Name = "tlcClassId";
                     this.tlcClassId.OptionsColumn.AllowEdit = false;
                     this.tlcClassId.OptionsColumn.AllowMove = false;
                     this.tlcClassId.OptionsColumn.AllowMoveToCustomizationForm = false;
                     this.tlcClassId.OptionsColumn.ShowInCustomizationForm = false;
                     // 
                     // tlcClassName
                     // 
                     resources.ApplyResources(this.tlcClassName, "tlcClassName");
                     this.tlcClassName.FieldName = "CLASS_NAME";
                     this.tlcClassName.Name = "tlcClassName";
                     this.tlcClassName.OptionsColumn.AllowEdit = false;
                     this.tlcClassName.OptionsColumn.AllowMove = false;
                     this.tlcClassName.OptionsColumn.AllowMoveToCustomizationForm = false;
                     this.tlcClassName.OptionsColumn.ShowInCustomizationForm = false;
                     // 
                     // frmItemClassMaster
                     // 
                     resources.ApplyResources(this, "$this");
                     this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                     this.Controls.Add(this.splitContainer1);
                     this.MaximizeBox = false;
                     this.MinimizeBox = false;
                     this.Name = "frmItemClassMaster";
                     this.ShowInTaskbar = false;
                     this.Load += new System.EventHandler(this.frmItemClassMaster_Load);
                     this.splitContainer1.Panel1.ResumeLayout(false);
                     this.splitContainer1.Panel1.PerformLayout();
                     this.splitContainer1.Panel2.ResumeLayout(false);
                     ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
                     ((System.ComponentModel.ISupportInitialize)(this.xtClass)).EndInit();
                     this.ResumeLayout(false);

        }
        #endregion

        #region Working Variables

        private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Error text that the oTools and security calls write into by ref.
		/// </summary>
		private string sErr = string.Empty;
		/// <summary>
		/// One-element query array that FillList overwrites on every call, because GetData takes an
		/// array of statements.
		/// </summary>
		private string[] sSql = new string[1];		
        /// <summary>
        /// The exact value "VIEW" puts the form in selection mode. Any other value, including the
        /// empty default, gives edit mode.
        /// </summary>
        private string sView = string.Empty;
        /// <summary>
        /// Selection results, written only by tbtnSelect_Click. They stay -1 and empty until the
        /// user picks a class.
        /// </summary>
        public int iClassId = -1;
        public string sClassName = string.Empty;
        #endregion //Working Variables

        #region Constructor & Destructor
        /// <summary>
        /// Edit-mode constructor, since sView stays empty. The shared Tools instance is stored
        /// before InitializeComponent runs.
        /// </summary>
        public frmItemClassMaster(ref Shared.Tools roTools)
		{
			oTools = roTools;
			InitializeComponent();
		}
		/// <summary>
		/// Passing "VIEW" as rsView opens the form as a picker. sView is set after
		/// InitializeComponent, and the load handler reads it later.
		/// </summary>
		public frmItemClassMaster(string rsView,ref Shared.Tools roTools)
		{
			oTools = roTools;
			InitializeComponent();
			sView = rsView;		
		}
        #endregion //Constructor & Destructor

        /// <summary>
        /// Sets up the toolbar and the list once the form loads. Any exception is shown in full and
        /// logged, and the form stays open, possibly with an empty list.
        /// </summary>
        private void frmItemClassMaster_Load(object sender, System.EventArgs e)
		{
			try
			{
				string[] sFillCause = new string[1];				
				iRet = -1;
				sErr = "";
				oTools.Msg(oTools.GetMessage("Loading...", 1100134, false));
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;				
				oTools.Localize(this, Shared.Enumerators.FormID.CertificationClassMaster);
                WSecurity.Tools objScFC = new WSecurity.Tools(ref oTools);

                // Only a return of 1 counts as admin. Any other code, including an error, disables
                // New, Edit and Remove.
                iRet = objScFC.GetAdminAccess(oTools.LoginName, ref sErr);
				if(iRet != 1)
				{
					this.tbtnNew.Enabled = false;
                    this.tbtnEdit.Enabled = false;
                    this.tbtnRemove.Enabled = false;
				}
				else
				{					
					this.tbtnNew.Enabled = true;
                    this.tbtnEdit.Enabled = true;
                    this.tbtnRemove.Enabled = true;
                    this.tbtnClear.Enabled = true;
				}

				// Visibility is set apart from Enabled. For example, a non-admin in edit mode
				// still sees New, but it is disabled.
				if (sView == "VIEW")
				{
                    this.tbtnEdit.Visible = false;
                    this.tbtnRemove.Visible = false;
					this.tbtnNew.Visible = false;
					this.tsbLnkCert.Visible = false;
                    this.tsbLnkChar.Visible = false;
					this.tbtnSelect.Visible = true;
					this.tbtnClose.Visible = true;
				}
				else
				{
					this.tbtnEdit.Visible = true;
                    this.tbtnRemove.Visible = true;
					this.tbtnNew.Visible = true;
					this.tsbLnkCert.Visible = true;
                    this.tsbLnkChar.Visible = true;
					this.tbtnClose.Visible = true;
					this.tbtnSelect.Visible = false;
				}

                Search.CommomSearch objSrch = new Search.CommomSearch(ref oTools);
                objSrch.FillSearchCombo(this.tsbCmbLookFor, Search.CommomSearch.SearhModule.CERTIFICATE_CLASS);

                // Unfiltered load of all classes, sorted by name. The search handler sends the
                // same query with a LIKE filter.
                sFillCause[0] = "*, SELECT  ITEM_CLASS_ID, CLASS_NAME, ICON_FILE_ID FROM CBS_ITEM_CLASS_MSTR ORDER BY CLASS_NAME ASC ";
                FillList(sFillCause);
                Shared.CWEIManager objWei = null;
                object frm = null;
                string sMsg = string.Empty;

                objWei = new Shared.CWEIManager(ref oTools);
                frm = this;
                // Passes the form by ref as an object together with the executing module's name
                // and the form name.
                objWei.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref frm, ref sMsg);
            }

            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString(), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmCauseCodeList_Load", this.Name, "Masters");
                }
                catch { }
            }
		}

        #region Fill
        /// <summary>
        /// Runs the single query in sQlCause[0], rebuilds oDs and binds its first table to the
        /// tree. It returns 1 on success, the GetData code on a data failure, or -1 on an
        /// exception.
        /// </summary>
        private int FillList(string[] sQlCause)
		{
			iRet = -1;
			sErr = string.Empty;
			oDs = new System.Data.DataSet();
			try
			{                
                oTools.Msg(oTools.GetMessage("Loading Data...", 1100136, false));
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				
				sSql[0] = sQlCause[0];				
				// On success GetData returns 1. Any other code shows sErr and leaves the tree with
				// its previous contents.
				iRet = oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr);
				if(iRet != 1)
				{
					System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation); 
					return iRet;
				}				
				if(oDs == null)
				{
					this.tbtnNew.Enabled = false;
				}
				this.xtClass.ClearNodes();
                // The primary key on ITEM_CLASS_ID is what makes Rows.Find work in the remove and
                // link-certificate handlers. Without it, Find throws.
                this.oDs.Tables[0].PrimaryKey = new System.Data.DataColumn[1] { this.oDs.Tables[0].Columns["ITEM_CLASS_ID"] };
				
                this.xtClass.DataSource = this.oDs.Tables[0].DefaultView;
                this.xtClass.KeyFieldName = "ITEM_CLASS_Id";

				// Selects the first node so that Edit, Remove and Link have a row to act on right
				// after a load.
				if(xtClass.Nodes.Count > 0)
				{
                    this.xtClass.Refresh();
                    this.xtClass.Nodes.FirstNode.Selected = true;
				}		
		    	return iRet;
			}			
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(oTools.GetMessage(ex.Message, 1100184, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation); 
				iRet = -1;
				try
				{		
					oTools.ErrorLog(ex.ToString(), ex.Message, "FillList", this.Name, "Masters");
				}
				catch{};				
				return iRet;
			}
			finally
			{
				// This runs on every exit path, including the early return after a failed GetData,
				// so the wait cursor and status message never stay on.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                oTools.Msg();
			}
		}
		#endregion

		#region Add		
		#region tbtnNew_Click
		
		/// <summary>
		/// Thin wrapper that shows and logs anything AddClass does not handle itself.
		/// </summary>
		private void tbtnNew_Click(object sender, System.EventArgs e)
		{
			try
			{
				AddClass();
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(oTools.GetMessage(ex.ToString(), 1100148, false), oTools.ApplicationName ,System.Windows.Forms.MessageBoxButtons.OK ,System.Windows.Forms.MessageBoxIcon.Asterisk);
				try
				{		
					oTools.ErrorLog(ex.ToString(), ex.Message, "tbtnNew_Click", this.Name, "Masters");
				}
				catch{};
			}			
		}
		
		#region AddClass
		/// <summary>
		/// Opens the entry dialog in Add mode with key 0 and the shared oDs. Afterwards it may
		/// append oDr to the table and then focuses the last node.
		/// </summary>
		private void AddClass()
		{
			try
			{
				
				int iKey = 0;
                this.oDr = null;
                // NewRow only gives the row the table's columns. It joins the table later through
                // Rows.Add.
                this.oDr = this.oDs.Tables[0].NewRow();
				System.Data.DataSet oDsNewRow = oDs.Copy();

                frmItemClassEntry oEntry = new frmItemClassEntry(ref this.oTools, iKey, ref this.oDs, NumberGenerator.NumberGen.DBOperation.Add);
				oEntry.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				oEntry.ShowDialog();

				// A DBNull or blank CLASS_NAME turns into "" here, so the row is not added.
				// AcceptChanges marks an added row unchanged, so it is not treated as a pending
				// insert.
				if(!oDr["CLASS_NAME"].ToString().Trim().Equals("")) 
				{
                    this.oDs.Tables[0].Rows.Add(this.oDr);
                    this.oDs.AcceptChanges();
				}

				// Moves focus to the last node and scrolls it into view.
				if(xtClass.Nodes.Count > 0)
				{
					xtClass.FocusedNode = xtClass.Nodes.LastNode;
					xtClass.MakeNodeVisible(xtClass.Nodes.LastNode);
					xtClass.Nodes.LastNode.Selected = true ;
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show( oTools.GetMessage( WMsg.MsgManager.GetMessage("M_1112") + System.Environment.NewLine + ex.Message, 1100138, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				try
				{		
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AddClass", this.Name, "");
				}
				catch{};
			}
		}
		#endregion
		#endregion		
		#endregion

		#region Clear
		/// <summary>
		/// Empties the search text and reruns the search, which gives LIKE '%' and lists every
		/// class with a non-null name.
		/// </summary>
		private void tbtnClear_Click(object sender, System.EventArgs e)
		{
			tsbCmbLookFor.Text = "";			
			tsCmbSearch_Click(sender,e);
		}
		#endregion

		#region Button Events
        #region tbtnEdit_Click
        /// <summary>
        /// Opens the entry dialog in Upd mode for the first selected class. With no selection, the
        /// thrown message is shown through the catch below.
        /// </summary>
        private void tbtnEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(xtClass.Selection.Count == 0)
					throw new System.Exception("Please Select an Entry");
				int iKey = Convert.ToInt32(xtClass.Selection[0]["ITEM_CLASS_ID"].ToString());

                frmItemClassEntry oEntry = new frmItemClassEntry(ref this.oTools, iKey, ref this.oDs, NumberGenerator.NumberGen.DBOperation.Upd);
				oEntry.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				oEntry.ShowDialog();
			}				
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				try
				{		
					oTools.ErrorLog(ex.ToString(), ex.Message, "btnProperties_Click", this.Name, "Masters");
				}
				catch{};				
			}			
		}
        #endregion
        #region tbtnRemove_Click

        /// <summary>
        /// Deletes the first selected class from the database after the user confirms, then removes
        /// the row from oDs so the bound tree updates without a reload.
        /// </summary>
        private void tbtnRemove_Click(object sender, System.EventArgs e)
		{
			int iRetVal = 1;
			string[] sSQL = new string[1];
			string[] sConSql=new string[1];
			string sMessage=string.Empty;
			int  iItemClassID = 0;
            string sClassName = string.Empty;
            System.Data.DataRow oDr;
			
			try
			{
                iItemClassID = Convert.ToInt32(xtClass.Selection[0]["ITEM_CLASS_ID"].ToString());
                sClassName = xtClass.Selection[0]["CLASS_NAME"].ToString();


				// An id of 0 skips the delete and shows no prompt.
				if(iItemClassID != 0)
				{
					// Button2 makes No the default, so pressing Enter does not delete.
					DialogResult dr = System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_316"),oTools.ApplicationName , MessageBoxButtons.YesNo , MessageBoxIcon.Asterisk , MessageBoxDefaultButton.Button2);
					if(dr == DialogResult.Yes)
					{
					try
					{
                        // The id is an int, so the concatenated text can only be digits. For
                        // example, id 42 gives "... WHERE ITEM_CLASS_ID =  42".
                        sSQL[0] = "DELETE  FROM CBS_ITEM_CLASS_MSTR WHERE ITEM_CLASS_ID =  " + iItemClassID;
						iRetVal = oTools.ExecuteSQL(oTools.Native, sSQL, ref sConSql, ref sMessage);
						// Any code except -1 counts as success here. This check differs from
						// FillList's check for 1.
						if(iRetVal != -1)
						{
                            // Find looks up the row through the primary key that FillList set on
                            // ITEM_CLASS_ID.
                            oDr = this.oDs.Tables[0].Rows.Find(iItemClassID);
                            this.oDs.Tables[0].Rows.Remove(oDr);
                            this.oDs.AcceptChanges();
							if(xtClass.Nodes.Count > 0)
							{
								xtClass.FocusedNode = xtClass.Nodes.FirstNode ;
							}
						}							
					}
					catch(System.Exception exp)
					{
                        System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_978"), 1200137, true));
						try
						{		
							oTools.ErrorLog(exp.ToString(), exp.Message, "DeleteData", this.Name, "Masters");
						}
						catch{};
					}
					}
				}
			}
			catch(System.Exception exp)
			{
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2132"), 1100343, false), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				try
				{					
					oTools.ErrorLog(exp.ToString(), exp.Message, "DeleteData", this.Name, "Masters");
				}
				catch{};
			}
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
        #endregion
        #region tbtnClose_Click

        private void tbtnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
        #endregion
        #region tsbLnkCert_Click
		/// <summary>
		/// Opens the certificate-link dialog for the first selected class. It passes the oDs row
		/// found by primary key, not the tree node.
		/// </summary>
		private void tsbLnkCert_Click(object sender, System.EventArgs e)
		{
            int iClassID = 0;
            try
            {
                if (xtClass.Selection.Count < 1)
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2565"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }
                
                iClassID = Convert.ToInt32(xtClass.Selection[0]["ITEM_CLASS_ID"].ToString());
                System.Data.DataRow oDataRow = this.oDs.Tables[0].Rows.Find(iClassID);

                frmLinkCertificates oFrmLinkCert = new frmLinkCertificates(ref this.oTools, oDataRow);
                oFrmLinkCert.ShowDialog();

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
		}
		#endregion
        #region tbtnSelect_Click

        /// <summary>
        /// Stores the first selected class in the public fields and ends the modal dialog with OK.
        /// With nothing selected, it shows a message and leaves the form open.
        /// </summary>
        private void tbtnSelect_Click(object sender, System.EventArgs e)
		{
			try
			{
                if (xtClass.Selection.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3287"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                
                
                // Reads the values from the tree node. The caller reads iClassId and sClassName
                // once ShowDialog returns.
                this.iClassId=Convert.ToInt32(xtClass.Selection[0]["ITEM_CLASS_ID"].ToString());
                this.sClassName = xtClass.Selection[0]["CLASS_NAME"].ToString();

                // Hide ends the modal ShowDialog without disposing the form, so the caller can
                // still read the chosen values. The dialog result ends it the way the owner is
                // enabled again (Mono leaves it disabled after a bare Hide).
                this.DialogResult = DialogResult.OK;
                this.Hide();
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
		}
        #endregion
        #region tsbLnkChar_Click

        /// <summary>
        /// Opens the class–characteristic link list. It works on its own, without the current
        /// selection.
        /// </summary>
        private void tsbLnkChar_Click(object sender, System.EventArgs e)
		{
			try
			{
				frmCBSClassCharLinkList oFrmLinkClassChar = new frmCBSClassCharLinkList(ref oTools);
				oFrmLinkClassChar.ShowDialog();
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
		}
        #endregion
        #region xtClass_DoubleClick

        /// <summary>
        /// Tbtn Select is visible only in "VIEW" mode, so a double-click chooses a class there and
        /// does nothing in edit mode.
        /// </summary>
        private void xtClass_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
			if(this.tbtnSelect.Visible)
				this.tbtnSelect_Click(sender,e);
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
		}
		#endregion		
        #region tsCmbSearch_Click

        private void tsCmbSearch_Click(object sender, System.EventArgs e)
		{
            string[] sFillCause = new string[1];
            // Doubling each quote keeps the text inside the SQL literal, and the trailing % makes
            // it a prefix match. For example, Bolt's becomes LIKE 'Bolt''s%'.
            sFillCause[0] = "*, SELECT  ITEM_CLASS_ID, CLASS_NAME, ICON_FILE_ID FROM CBS_ITEM_CLASS_MSTR  where CLASS_NAME like '" + (tsbCmbLookFor.Text ?? string.Empty).Replace("'", "''") + "%' ORDER BY CLASS_NAME ASC ";
            FillList(sFillCause);
		}
		#endregion

        #region  tsbCmbLookFor_KeyDown
        /// <summary>
        /// Enter runs the same search as the search button.
        /// </summary>
        private void tsbCmbLookFor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
				tsCmbSearch_Click(sender,e);
        }
        #endregion

        #region tsbHelp_Click

        /// <summary>
        /// Hands help display to the shared Tools instance.
        /// </summary>
        private void tsbHelp_Click(object sender, System.EventArgs e)
        {
            oTools.ShowHelp_Event();
        }
        #endregion
        #endregion

        public delegate void Mydelegate();
    }
}
