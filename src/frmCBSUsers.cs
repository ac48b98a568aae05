/*
 * A Windows Forms dialog lists the users attached to one CBS node, each with a checkbox
 * permission, and writes the list back to CBS_RESOURCES. All of its data lives in one shared
 * DataSet, oDsCBSUsers. Its first table holds LOGIN_NAME, USER_NAME, CBS_PERMISSION and a
 * ROW_STATUS marker, where 'O' marks rows already stored and 'A' marks rows to insert. Rows marked
 * 'D' are hidden from the tree and deleted on save. Load shows the stored rows, the buttons can
 * add candidates from the order or from a user search, and Update checks that some permission is
 * set before UpdateCBSUsers turns every row into one SQL statement and runs them as a batch. Shift
 * plus double-click on a name cell opens user details, using key and mouse state that separate
 * handlers record.
 */
namespace CertificationBreakdownStructure
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.ViewInfo;
    using Search;
    using Shared;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Utilities;
    using WMsg;

    public class frmCBSUsers : Form
    {
        /// <summary>
        /// Set by KeyDown only when Shift is held without Alt or Ctrl, cleared by KeyUp and after
        /// the details dialog closes; the double-click handler reads it.
        /// </summary>
        private bool bShift = false;
        private Button btnClose;
        private Button btnGetProjectRes;
        private Button btnUpdate;
        private Button btnUsers;
        private IContainer components = null;
        /// <summary>
        /// Both ids stay zero when the parameterless constructor is used; iORDER_ID below 1 keeps
        /// the project-resources button disabled on load.
        /// </summary>
        private int iCBS_ID = 0;
        private int iORDER_ID = 0;
        /// <summary>
        /// Shared by DisplayCBSUsers, SelectUsers and UpdateCBSUsers; each reloads or rebinds table
        /// 0, so the tree always shows this DataSet's current contents.
        /// </summary>
        private DataSet oDsCBSUsers = new DataSet();
        /// <summary>
        /// The last MouseDown arguments; the double-click handler takes its position, click count
        /// and button from here rather than from its own event arguments.
        /// </summary>
        private MouseEventArgs oMEA;
        /// <summary>
        /// Update allows saving and editing of permissions; View disables the add buttons and makes
        /// the tree read-only.
        /// </summary>
        private Tools.OperationMode oMode;
        private Tools oCBSTools;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiCBSPermission;
        private Shared.Tools oTools;
        private Panel panel1;
        private DevExpress.XtraTreeList.TreeList xtlCBSUsers;
        private TreeListColumn tlcCBSPermission;
        private TreeListColumn tlcLoginName;
        private TreeListColumn tlcUserName;
        private ToolTipController toolTipController;

        public frmCBSUsers()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Only the reference in roTools is stored; later calls use it for data access, messages,
        /// error logging and the application name.
        /// </summary>
        public frmCBSUsers(ref Shared.Tools roTools, int iCBSID, int iOrderID, Tools.OperationMode oOpMode)
        {
            this.InitializeComponent();
            this.iCBS_ID = iCBSID;
            this.iORDER_ID = iOrderID;
            this.oMode = oOpMode;
            this.oTools = roTools;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reloads the list with iORDER_ID, so the order's resources and project manager that are
        /// not yet on this CBS are added as 'A' rows.
        /// </summary>
        private void btnGetProjectRes_Click(object sender, EventArgs e)
        {
            try
            {
                this.DisplayCBSUsers(this.iORDER_ID);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    this.oTools.ErrorLog(exception.ToString(), exception.Message, " ", base.Name, "CRMS");
                }
                catch
                {
                }
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // Outside Update mode there is nothing to save, so the button just closes.
                if (this.oMode != Tools.OperationMode.Update)
                {
                    base.Close();
                }
                else if ((this.oDsCBSUsers == null) || (this.oDsCBSUsers.Tables.Count <= 0))
                {
                    base.Close();
                }
                else if (this.oDsCBSUsers.Tables[0].Rows.Count < 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_389"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // AcceptChanges marks every row unchanged; saving does not depend on RowState,
                    // because UpdateCBSUsers picks each statement from ROW_STATUS.
                    this.oDsCBSUsers.AcceptChanges();
                    // The checkbox stores 1 or 0, so this filter keeps only checked rows; ToTable
                    // then copies them so they can be counted. For example, permissions 0, 1, 0
                    // give one row, and saving goes ahead.
                    this.oDsCBSUsers.Tables[0].DefaultView.RowFilter = "CBS_PERMISSION<>0";
                    this.oDsCBSUsers.AcceptChanges();
                    DataTable table = null;
                    table = this.oDsCBSUsers.Tables[0].DefaultView.ToTable();
                    this.oDsCBSUsers.AcceptChanges();
                    if (table.Rows.Count < 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_390"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Replaces the checked-only filter so the tree is no longer limited to
                        // checked rows.
                        this.oDsCBSUsers.Tables[0].DefaultView.RowFilter = "CBS_PERMISSION<>-99";
                    }
                    else
                    {
                        this.oDsCBSUsers.Tables[0].DefaultView.RowFilter = "CBS_PERMISSION<>-99";
                        this.oDsCBSUsers.AcceptChanges();
                        // A result other than 1 leaves the dialog open with the user's edits so
                        // the save can be retried.
                        if (this.UpdateCBSUsers() != 1)
                        {
                            return;
                        }
                        base.Close();
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    this.oTools.ErrorLog(exception.ToString(), exception.Message, " ", base.Name, " CRMS");
                }
                catch
                {
                }
            }
        }

        private void btnUsers_Click(object sender, EventArgs e)
        {
            this.SelectUsers();
        }

        /// <summary>
        /// Passing 0 loads only rows stored for iCBS_ID, as 'O'. A non-zero order id adds two UNION
        /// parts: the order's resources not already on this CBS and not the project manager, with
        /// permission 0, and the project manager with permission 1 if not already on this CBS. Both
        /// parts are marked 'A'.
        /// </summary>
        private void DisplayCBSUsers(int iOrdID)
        {
            string strErrMsg = "";
            int iRet = 0;
            string[] strSQL = new string[1];
            try
            {
                this.oTools.Msg("Processing, please wait...");
                Cursor.Current = Cursors.WaitCursor;
                strSQL[0] = "*,SELECT CBS_RESOURCES.LOGIN_NAME , USER_MSTR.USER_NAME ,CBS_RESOURCES.CBS_PERMISSION , 'O' AS ROW_STATUS FROM CBS_RESOURCES LEFT OUTER JOIN  USER_MSTR ON CBS_RESOURCES.LOGIN_NAME = USER_MSTR.LOGIN_NAME  WHERE CBS_RESOURCES.CBS_ID= " + this.iCBS_ID;
                if (iOrdID != 0)
                {
                    strSQL[0] = strSQL[0] + " Union SELECT ORDER_RESOURCES.LOGIN_NAME , USER_MSTR.USER_NAME ,0 as CBS_PERMISSION , 'A' AS ROW_STATUS FROM ORDER_RESOURCES  LEFT OUTER JOIN USER_MSTR ON ORDER_RESOURCES.LOGIN_NAME = USER_MSTR.LOGIN_NAME  WHERE ORDER_RESOURCES.ORDER_ID=" + iOrdID + " and  not exists ( select LOGIN_NAME from  CBS_RESOURCES where CBS_RESOURCES.LOGIN_NAME=ORDER_RESOURCES.LOGIN_NAME  and CBS_RESOURCES.CBS_ID=" + this.iCBS_ID + ") and ORDER_RESOURCES.LOGIN_NAME<> ( Select ORDER_MASTER.PROJECT_MANAGER from ORDER_MASTER where ORDER_ID=" + iOrdID + ")";
                    strSQL[0] = strSQL[0] + " Union SELECT ORDER_MASTER.PROJECT_MANAGER , USER_MSTR.USER_NAME , 1 as CBS_PERMISSION , 'A' AS ROW_STATUS FROM ORDER_MASTER  LEFT OUTER JOIN  USER_MSTR ON  ORDER_MASTER.PROJECT_MANAGER = USER_MSTR.LOGIN_NAME  WHERE ORDER_MASTER.ORDER_ID=" + iOrdID + " and  not exists ( select LOGIN_NAME  from  CBS_RESOURCES where CBS_RESOURCES.LOGIN_NAME=  ORDER_MASTER.PROJECT_MANAGER and CBS_RESOURCES.CBS_ID=" + this.iCBS_ID + ")";
                }
                // GetData fills oDsCBSUsers from the statement array; any result other than 1 is a
                // failure described by strErrMsg.
                iRet = this.oTools.GetData(this.oTools.Native, strSQL, ref this.oDsCBSUsers, ref strErrMsg);
                if (iRet != 1)
                {
                    throw new Exception(strErrMsg);
                }
                DataTable table1 = this.oDsCBSUsers.Tables[0];
                DataColumn[] cols = new DataColumn[1];
                cols[0] = this.oDsCBSUsers.Tables[0].Columns["LOGIN_NAME"];
                // Keying table 0 on LOGIN_NAME means a login appearing twice in the result makes
                // this assignment throw, which lands in the catch below.
                table1.PrimaryKey = cols;
                this.oDsCBSUsers.AcceptChanges();
                this.xtlCBSUsers.KeyFieldName = "LOGIN_NAMe";
                // Rows marked 'D' stay in the table, so they can still be deleted on save, but are
                // hidden from the tree.
                this.oDsCBSUsers.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
                this.xtlCBSUsers.DataSource = this.oDsCBSUsers.Tables[0].DefaultView;
                if (this.xtlCBSUsers.Nodes.Count > 0)
                {
                    this.xtlCBSUsers.Nodes.FirstNode.Selected = true;
                }
            }
            catch (Exception exception)
            {
                // Errors are shown and logged rather than rethrown, so Load and the button handler
                // carry on after a failed query.
                MessageBox.Show(exception.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(exception.ToString(), exception.Message, " ", base.Name, " CertificationBreakdownStructure");
                }
                catch
                {
                }
            }
            finally
            {
                // Runs on success and failure alike, so the wait cursor and status text never stay
                // behind.
                this.oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmCBSUsers_Load(object sender, EventArgs e)
        {
            try
            {
                this.DisplayCBSUsers(0);
                // View mode locks the buttons and the tree; otherwise project resources can only
                // be fetched when an order id of at least 1 was given.
                if (this.oMode == Tools.OperationMode.View)
                {
                    this.btnGetProjectRes.Enabled = false;
                    this.btnUsers.Enabled = false;
                    this.xtlCBSUsers.OptionsBehavior.Editable = false;
                    this.tlcCBSPermission.OptionsColumn.ReadOnly = true;
                }
                else if (this.iORDER_ID >= 1)
                {
                    this.btnGetProjectRes.Enabled = true;
                }
                else
                {
                    this.btnGetProjectRes.Enabled = false;
                }
                // Runs in every mode; in View mode the click and focus handlers set the permission
                // column back to read-only, and the tree itself is not editable.
                this.tlcCBSPermission.OptionsColumn.AllowEdit = true;
                this.tlcCBSPermission.OptionsColumn.ReadOnly = false;
                CWEIManager manager = null;
                object window = null;
                manager = new CWEIManager(ref this.oTools);
                window = this;
                string errorMessage = string.Empty;
                // The form passes its module name, its own name and itself; only a result of 1
                // counts as success.
                if (manager.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, base.Name, ref window, ref errorMessage) != 1)
                {
                    return;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Designer setup; rpiCBSPermission maps checked to 1 and unchecked to 0, which is why the
        /// permission filters and defaults compare against 0.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCBSUsers));
            this.panel1 = new Panel();
            this.btnGetProjectRes = new Button();
            this.btnUsers = new Button();
            this.xtlCBSUsers = new DevExpress.XtraTreeList.TreeList();
            this.tlcLoginName = new TreeListColumn();
            this.tlcUserName = new TreeListColumn();
            this.tlcCBSPermission = new TreeListColumn();
            this.rpiCBSPermission = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.toolTipController = new DevExpress.Utils.ToolTipController();
            this.btnClose = new Button();
            this.btnUpdate = new Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlCBSUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCBSPermission)).BeginInit();
            base.SuspendLayout();
            this.panel1.Controls.Add(this.btnGetProjectRes);
            this.panel1.Controls.Add(this.btnUsers);
            this.panel1.Controls.Add(this.xtlCBSUsers);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnUpdate);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            resources.ApplyResources(this.btnGetProjectRes, "btnGetProjectRes");
            this.btnGetProjectRes.Name = "btnGetProjectRes";
            this.btnGetProjectRes.UseVisualStyleBackColor = true;
            this.btnGetProjectRes.Click += new EventHandler(this.btnGetProjectRes_Click);
            resources.ApplyResources(this.btnUsers, "btnUsers");
            this.btnUsers.Name = "btnUsers";
            this.btnUsers.Click += new EventHandler(this.btnUsers_Click);
            this.xtlCBSUsers.Columns.AddRange(new TreeListColumn[] { this.tlcLoginName, this.tlcUserName, this.tlcCBSPermission });
            resources.ApplyResources(this.xtlCBSUsers, "xtlCBSUsers");
            this.xtlCBSUsers.Name = "xtlCBSUsers";
            this.xtlCBSUsers.OptionsMenu.EnableColumnMenu = false;
            this.xtlCBSUsers.OptionsMenu.EnableFooterMenu = false;
            this.xtlCBSUsers.OptionsView.ShowRoot = false;
            this.xtlCBSUsers.RepositoryItems.AddRange(new RepositoryItem[] { this.rpiCBSPermission });
            this.xtlCBSUsers.ToolTipController = this.toolTipController;
            this.xtlCBSUsers.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlCBSUsers_FocusedNodeChanged);
            this.xtlCBSUsers.Click += new EventHandler(this.xtlCBSUsers_Click);
            this.xtlCBSUsers.MouseDown += new MouseEventHandler(this.xtlCBSUsers_MouseDown);
            this.xtlCBSUsers.MouseUp += new MouseEventHandler(this.xtlCBSUsers_MouseUp);
            this.xtlCBSUsers.MouseDoubleClick += new MouseEventHandler(this.xtlCBSUsers_MouseDoubleClick);
            this.xtlCBSUsers.KeyDown += new KeyEventHandler(this.xtlCBSUsers_KeyDown);
            this.xtlCBSUsers.KeyUp += new KeyEventHandler(this.xtlCBSUsers_KeyUp);
            resources.ApplyResources(this.tlcLoginName, "tlcLoginName");
            this.tlcLoginName.FieldName = "LOGIN_NAME";
            this.tlcLoginName.Name = "tlcLoginName";
            this.tlcLoginName.OptionsColumn.AllowEdit = false;
            this.tlcLoginName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLoginName.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcUserName, "tlcUserName");
            this.tlcUserName.FieldName = "USER_NAME";
            this.tlcUserName.Name = "tlcUserName";
            this.tlcUserName.OptionsColumn.AllowEdit = false;
            this.tlcUserName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcUserName.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcCBSPermission, "tlcCBSPermission");
            this.tlcCBSPermission.ColumnEdit = this.rpiCBSPermission;
            this.tlcCBSPermission.FieldName = "CBS_PERMISSION";
            this.tlcCBSPermission.Name = "tlcCBSPermission";
            this.tlcCBSPermission.OptionsColumn.ShowInCustomizationForm = false;
            this.tlcCBSPermission.OptionsColumn.AllowMoveToCustomizationForm = false;
            resources.ApplyResources(this.rpiCBSPermission, "rpiCBSPermission");
            this.rpiCBSPermission.Name = "rpiCBSPermission";
            this.rpiCBSPermission.ValueChecked = 1;
            this.rpiCBSPermission.ValueUnchecked = 0;
            this.toolTipController.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.panel1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmCBSUsers";
            base.ShowInTaskbar = false;
            base.Load += new EventHandler(this.frmCBSUsers_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlCBSUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCBSPermission)).EndInit();
            base.ResumeLayout(false);
        }

        private void SelectUsers()
        {
            int iRet = -1;
            string strErrMsg = "";
            try
            {
                this.oTools.Msg("Processing, please wait...");
                Cursor.Current = Cursors.WaitCursor;
                CommomSearch search = new CommomSearch(ref this.oTools);
                // The search helper receives oDsCBSUsers by reference and may replace or extend it
                // with the users picked.
                iRet = search.Get_SelectUsers(ref this.oDsCBSUsers, ref strErrMsg);
                if (iRet != 1)
                {
                    // A non-1 result with an empty message is not treated as an error; processing
                    // continues with whatever the DataSet now holds.
                    if (strErrMsg.Trim().Length > 0)
                    {
                        throw new Exception(strErrMsg);
                    }
                }
                if (((this.oDsCBSUsers == null) || (this.oDsCBSUsers.Tables.Count == 0)) || (this.oDsCBSUsers.Tables[0].Rows.Count == 0))
                {
                    return;
                }
                foreach (DataRow row in this.oDsCBSUsers.Tables[0].Rows)
                {
                    if (row["ROW_STATUS"].ToString() == "A")
                    {
                        // DBNull converts to an empty string, so new rows without a permission get
                        // 0, which shows as an unchecked box.
                        if (row["CBS_PERMISSION"].ToString() == "")
                        {
                            row["CBS_PERMISSION"] = 0;
                            this.oDsCBSUsers.AcceptChanges();
                        }
                    }
                }
                this.oDsCBSUsers.AcceptChanges();
                // Rebinds exactly as DisplayCBSUsers does, so the tree reflects the updated
                // DataSet with 'D' rows still hidden.
                this.xtlCBSUsers.KeyFieldName = "LOGIN_NAMe";
                this.oDsCBSUsers.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
                this.xtlCBSUsers.DataSource = this.oDsCBSUsers.Tables[0].DefaultView;
                if (this.xtlCBSUsers.Nodes.Count > 0)
                {
                    this.xtlCBSUsers.Nodes.FirstNode.Selected = true;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    this.oTools.ErrorLog(exception.ToString(), exception.Message, " ", base.Name, " CRMS");
                }
                catch
                {
                }
            }
            finally
            {
                this.oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        private void toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                string cellText = string.Empty;
                if (e.SelectedControl == this.xtlCBSUsers)
                {
                    TreeList treeList = (TreeList) e.SelectedControl;
                    // The hint appears only with exactly one node selected and only over the login
                    // or user name cells, which are the cells the Shift plus double-click handler
                    // acts on.
                    if (this.xtlCBSUsers.Selection.Count != 1)
                    {
                        return;
                    }
                    TreeListHitInfo hitInfo = treeList.CalcHitInfo(e.ControlMousePosition);
                    if (hitInfo.HitInfoType == HitInfoType.Cell)
                    {
                        object info = new TreeListCellToolTipInfo(hitInfo.Node, hitInfo.Column, null);
                        if ((hitInfo.Column == this.tlcLoginName) || (hitInfo.Column == this.tlcUserName))
                        {
                            cellText = "Shift + Double click to view user details.";
                            e.Info = new ToolTipControlInfo(info, cellText);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, for example a'b
        /// becomes a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            return (value == null) ? string.Empty : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Returns 1 after every statement runs and a confirmation is shown, otherwise -1 after the
        /// error is shown and logged. It walks Rows rather than the DefaultView, so rows hidden by
        /// a filter are written too.
        /// </summary>
        private int UpdateCBSUsers()
        {
            int iRet = -1;
            try
            {
                int inx = 0;
                int iPerm_value = 0;
                // One slot per row; a row whose ROW_STATUS is none of A, O or D leaves its slot
                // null, because inx still advances. oArrRes is sized to match.
                string[] oArrSQLStmt = new string[this.oDsCBSUsers.Tables[0].Rows.Count];
                string[] oArrRes = new string[this.oDsCBSUsers.Tables[0].Rows.Count];
                string strErrMsg = string.Empty;
                Tools oCBSTools = new Tools(ref this.oTools);
                foreach (DataRow row in this.oDsCBSUsers.Tables[0].Rows)
                {
                    iPerm_value = 0;
                    if ((row["CBS_PERMISSION"] != DBNull.Value) && (row["CBS_PERMISSION"].ToString() != ""))
                    {
                        // DBNull or empty means 0; any other value must parse as an integer or
                        // Convert throws and the save fails.
                        iPerm_value = Convert.ToInt32(row["CBS_PERMISSION"].ToString());
                    }
                    if (row["ROW_STATUS"].ToString() == "A")
                    {
                        // For example, an 'A' row with login x and permission 1 becomes an INSERT
                        // of iCBS_ID, 'x', the current login, the date from GetDate and 1.
                        oArrSQLStmt[inx] = "INSERT INTO CBS_RESOURCES (CBS_ID, LOGIN_NAME,LAST_EDITED_BY, LAST_EDITED_ON,CBS_PERMISSION) VALUES (" + this.iCBS_ID + ",'" + SqlText(row["LOGIN_NAME"]) + "','" + SqlText(this.oTools.LoginName) + "','" + oCBSTools.GetDate() + "'," + iPerm_value + ")";
                    }
                    else if (row["ROW_STATUS"].ToString() == "O")
                    {
                        oArrSQLStmt[inx] = "Update CBS_RESOURCES set LAST_EDITED_BY='" + SqlText(this.oTools.LoginName) + "', LAST_EDITED_ON='" + oCBSTools.GetDate() + "', CBS_PERMISSION=" + iPerm_value + " where CBS_ID=" + this.iCBS_ID + " and LOGIN_NAME='" + SqlText(row["LOGIN_NAME"]) + "'";
                    }
                    else if (row["ROW_STATUS"].ToString() == "D")
                    {
                        oArrSQLStmt[inx] = "Delete from CBS_RESOURCES where CBS_ID=" + this.iCBS_ID + " and LOGIN_NAME='" + SqlText(row["LOGIN_NAME"]) + "'";
                    }
                    inx++;
                }
                // All statements go to ExecuteSQL together; only a result of 1 counts as success.
                iRet = this.oTools.ExecuteSQL(this.oTools.Native, oArrSQLStmt, ref oArrRes, ref strErrMsg);
                if (iRet != 1)
                {
                    throw new Exception(strErrMsg);
                }
                MessageBox.Show(MsgManager.GetMessage("M_642"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return 1;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    this.oTools.ErrorLog(exception.ToString(), exception.Message, " ", base.Name, " CRMS");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Reapplies the permission column's read-only state from oMode on every click, so edits
        /// stay possible only in Update mode.
        /// </summary>
        private void xtlCBSUsers_Click(object sender, EventArgs e)
        {
            if (this.oMode == Tools.OperationMode.Update)
            {
                this.tlcCBSPermission.OptionsColumn.ReadOnly = false;
            }
            else
            {
                this.tlcCBSPermission.OptionsColumn.ReadOnly = true;
            }
        }

        /// <summary>
        /// Same rule on focus change; in Update mode it also turns AllowEdit back on.
        /// </summary>
        private void xtlCBSUsers_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (this.oMode == Tools.OperationMode.Update)
            {
                this.tlcCBSPermission.OptionsColumn.ReadOnly = false;
                this.tlcCBSPermission.OptionsColumn.AllowEdit = true;
            }
            else
            {
                this.tlcCBSPermission.OptionsColumn.ReadOnly = true;
            }
        }

        /// <summary>
        /// A Shift press combined with Alt or Ctrl clears the flag instead of setting it.
        /// </summary>
        private void xtlCBSUsers_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (!e.Alt && !e.Control && e.Shift)
                {
                    this.bShift = true;
                }
                else
                {
                    this.bShift = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Releasing any key clears the flag, so Shift must still be held when the double-click
        /// arrives.
        /// </summary>
        private void xtlCBSUsers_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                this.bShift = false;
            }
            catch
            {
            }
        }

        private void xtlCBSUsers_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // No recorded MouseDown means there is no position to test, so nothing happens.
                if (this.oMEA == null)
                {
                    return;
                }
                Point pt = new Point(this.oMEA.X, this.oMEA.Y);
                TreeListHitInfo info = this.xtlCBSUsers.CalcHitInfo(pt);
                if ((info == null) || (info.HitInfoType != HitInfoType.Cell))
                {
                    return;
                }
                if (this.xtlCBSUsers.Selection.Count != 1)
                {
                    return;
                }
                // The stored MouseDown of the second click carries Clicks 2; only a left-button
                // double-click counts.
                if ((this.oMEA.Clicks == 2) && (this.oMEA.Button == MouseButtons.Left))
                {
                    if (this.bShift && ((info.Column.FieldName == "LOGIN_NAME") || (info.Column.FieldName == "USER_NAME")))
                    {
                        // Reads LOGIN_NAME from the single selected node, not from the node that
                        // was hit, and opens the details as a modal dialog.
                        string strLoginname = this.xtlCBSUsers.Selection[0]["LOGIN_NAME"].ToString();
                        new frmBasicDetails(ref this.oTools, strLoginname).ShowDialog();
                        this.bShift = false;
                    }
                }
            }
            catch
            {
            }
        }

        private void xtlCBSUsers_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Stores the arguments for the double-click handler, which tests this position,
                // click count and button.
                this.oMEA = e;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Wired up in InitializeComponent but takes no action.
        /// </summary>
        private void xtlCBSUsers_MouseUp(object sender, MouseEventArgs e)
        {
        }
    }
}
