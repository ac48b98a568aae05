/*
 * A dialog that creates, edits or shows one record keyed by an integer ID. Each save builds SQL
 * statement strings for the header row, the root level node and resource (login) rows, and sends
 * them as one array to oTools.ExecuteSQL. The constructors keep the shared oTools instance, wrap
 * it in oCBSTools and store the operation mode; the second constructor also sets iCBS_ID, which
 * frmCBSDetails_Load uses to fill the fields through ShowDeails. btnOK_Click routes by mode to
 * CreateCBS or UpdateCBS; both validate through CheckMandatoryFields first and, on success, set
 * DialogResult to OK and hide the form. The chosen order's ID travels in txtOrderNo.Tag and
 * decides which resource rows are written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Shared;
using WMsg;
using UP = Shared.UIOperations;
using System.Data;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// After the dialog ends the caller can read DialogResult and iCBS_ID (or CBSID); CreateCBS
    /// resets the ID to 0 on any failure, so a non-zero value after an add means the insert ran.
    /// </summary>
    public class frmCBSDetails : Form
    {
        /// <summary>
        /// Built over oTools in each constructor; supplies the counter IDs and the date strings
        /// written into the LAST_EDITED_ON and CREATED_ON columns.
        /// </summary>
        private Tools oCBSTools;
        /// <summary>
        /// Fixed at construction; btnOK_Click picks create, update or close from it, and Load
        /// disables the input group when it is View.
        /// </summary>
        private Tools.OperationMode oMode;
        private Label label6;
        private TextBox txtRemarks;
        private TextBox txtCBSRefNo;
        private Label label1;
        private Label label13;
        private TextBox txtCBSName;
        private Button btnOK;
        private Button btnCancel;
        private GroupBox groupBox1;
        private TextBox txtOrderName;
        private TextBox txtOrderNo;
        private Label label3;
        private Label label2;
        private Button btnOrder;
        /// <summary>
        /// Shared instance passed in by reference; every query, statement, status message and error
        /// log in this form goes through it.
        /// </summary>
        private Shared.Tools oTools = null;

        /// <summary>
        /// Zero means no stored record: ShowDeails skips loading when it is not positive, and
        /// UpdateCBS returns at once when it is 0.
        /// </summary>
        public int iCBS_ID = 0;
        /// <summary>
        /// Reference number as loaded from the database, kept apart from the textbox so UpdateCBS
        /// knows the length of the old prefix inside NODE_STRING after the user edits the box.
        /// </summary>
        string sCBSRefNo = string.Empty;

        /// <summary>
        /// Used for adding: iCBS_ID stays 0, so Load leaves the fields empty. InitializeComponent
        /// must run before any control is touched.
        /// </summary>
        public frmCBSDetails(ref Shared.Tools roTools, Tools.OperationMode oOpMode)
        {

            oTools = roTools;
            oCBSTools = new Tools(ref oTools);
            InitializeComponent();
            this.oMode = oOpMode;
        }
        /// <summary>
        /// Used for an existing record; the ID given here makes frmCBSDetails_Load fill the fields
        /// from the database.
        /// </summary>
        public frmCBSDetails(ref Shared.Tools roTools, int iCbsID, Tools.OperationMode oOpMode)
        {

            oTools = roTools;
            this.oCBSTools = new Tools(ref oTools);
            InitializeComponent();
            this.oMode = oOpMode;
            iCBS_ID = iCbsID;
        }

        /// <summary>
        /// Saves a new record in one ExecuteSQL call: a header row, a root level node, a resource
        /// row for the current login, and, when an order is chosen, one resource row for each other
        /// login on that order. Three new IDs are taken from counters in CBS_COUNTERS before any
        /// statement is built.
        /// </summary>
        private void CreateCBS()
        {
            int iRetVal = -1;
            // Cleared first; the counter call below fills it, and the catch clears it again, so a
            // failed run leaves 0 behind.
            this.iCBS_ID = 0;
            string[] arrExec = new string[2];
            string errorMsg = string.Empty;
            int iNextNodeId = 0;
            DataSet ds = new DataSet();
            int iResCntTotal = 0;
            int rescount = 0;
            int iNextLevelid = 0;
            string strProjectManger = string.Empty;
            try
            {
                this.oTools.Msg("Creating CRMS, please wait...");
                Cursor.Current = Cursors.WaitCursor;

                // A validation failure returns here; the finally block still restores the status
                // text and cursor.
                if (CheckMandatoryFields() == -1)
                {
                    return;
                }

                // The text "null" is concatenated without quotes, so ORDER_ID is stored as NULL
                // when no order was picked.
                string sOrderId = "null";
                if (txtOrderNo.Tag != null && txtOrderNo.Tag.ToString() != "")
                    sOrderId = txtOrderNo.Tag.ToString();
                DataTable dtResources = null;

                // Each call fills the ref integer with the next value of the named counter; a -1
                // return raises errorMsg, which the catch shows and logs.
                iRetVal = oCBSTools.Get_NextCBSObject_ID("NEXT_CBS_ID", "CBS_COUNTERS", ref this.iCBS_ID, ref errorMsg);
                if (iRetVal == -1)
                {
                    if (iRetVal != 1)
                        throw new Exception(errorMsg);
                }

                iRetVal = oCBSTools.Get_NextCBSObject_ID("NEXT_CBS_LEVELS_ID", "CBS_COUNTERS", ref iNextLevelid, ref errorMsg);
                if (iRetVal == -1)
                {
                    if (iRetVal != 1)
                        throw new Exception(errorMsg);
                }
                iRetVal = oCBSTools.Get_NextCBSObject_ID("NEXT_NODE_ID", "CBS_COUNTERS", ref iNextNodeId, ref errorMsg);
                if (iRetVal == -1)
                {
                    if (iRetVal != 1)
                        throw new Exception(errorMsg);
                }

                // Two result sets: Tables[0] holds the order's logins and Tables[1] its project
                // manager. The "*," prefix matches the other GetData query strings in this form.
                if (txtOrderNo.Tag != null && txtOrderNo.Tag.ToString() != "")
                {
                    arrExec[0] = "*, Select LOGIN_NAME from ORDER_RESOURCES where ORDER_ID=" + txtOrderNo.Tag.ToString().Trim();
                    arrExec[1] = "*, Select PROJECT_MANAGER from ORDER_MASTER where ORDER_ID=" + txtOrderNo.Tag.ToString().Trim();
                    iRetVal = this.oTools.GetData(this.oTools.Native, arrExec, ref ds, ref errorMsg);
                    if (iRetVal != 1)
                    {
                        throw new Exception("Failed to retrive Project details. Error: " + errorMsg);
                    }
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        // Worked count: the order lists 5 logins, one of them the current user.
                        // The first filter keeps that 1 row, so iResCntTotal becomes 4, and the
                        // second filter leaves the 4 other logins in dtResources.
                        iResCntTotal = ds.Tables[0].Rows.Count;

                        ds.Tables[0].DefaultView.RowFilter = "LOGIN_NAME ='" + this.oTools.LoginName + "'";
                        dtResources = ds.Tables[0].DefaultView.ToTable();
                        iResCntTotal = iResCntTotal - dtResources.Rows.Count;
                        ds.Tables[0].DefaultView.RowFilter = "LOGIN_NAME <> '" + this.oTools.LoginName + "'";
                        dtResources = ds.Tables[0].DefaultView.ToTable();
                        // The project manager is read only when the order has at least one login;
                        // with no logins no extra rows are built and strProjectManger stays empty.
                        if (ds.Tables[1].Rows.Count > 0)
                        {
                            strProjectManger = ds.Tables[1].Rows[0]["PROJECT_MANAGER"].ToString();
                        }
                    }
                }
                // Three fixed statements plus one per other login; with 4 other logins both arrays
                // get 7 slots, filled at indexes 0 to 6.
                string[] strArr = new string[iResCntTotal + 3];
                string[] retStrArr = new string[iResCntTotal + 3];

                // Status 0; the current login is both editor and creator, and sOrderId goes in
                // unquoted so it can be a number or NULL.
                strArr[0] = "INSERT INTO CBS_HEADER(CBS_ID,CBS_Ref_No,CBS_Name,CBS_Status,LAST_EDITED_BY,LAST_EDITED_ON,REMARKS,ORDER_ID,CREATED_BY,CREATED_ON) values(" + iCBS_ID + ",'" +
                                 this.oTools.CompileSQL(this.txtCBSRefNo.Text).Trim() + "','" + this.oTools.CompileSQL(this.txtCBSName.Text).Trim() + "'" +
                   ",0" + ",'" + this.oTools.LoginName + "'" + ",'" + oCBSTools.GetDate() + "','" + this.oTools.CompileSQL(this.txtRemarks.Text) + "'," + this.oTools.CompileSQL(sOrderId) + ",'" +
                   this.oTools.LoginName + "','" + oCBSTools.GetDate() + "')";
                // Root node: PARENT_NODE_ID -1, NODE_CODE '0001', and NODE_NAME and NODE_STRING
                // both equal to the reference number. UpdateCBS finds the root by that code and
                // treats the reference number as the start of NODE_STRING.
                strArr[1] = "insert into CBS_LEVELS(NODE_ID,CBS_ID,CBS_LEVELS_ID,PARENT_NODE_ID,NODE_CODE,NODE_NAME,NODE_TYPE,NODE_STRING,NODE_STATUS,SUB_LEVEL_MAX_COUNT,LAST_EDITED_BY,LAST_EDITED_ON,ISSUE_LEVEL,SL_NO,NODE_LEVEL_NO) VALUES(" +
                  iNextNodeId + "," + iCBS_ID + "," + iNextLevelid + ",-1,'0001','" + this.oTools.CompileSQL(this.txtCBSRefNo.Text).Trim() + "',0,'" + this.oTools.CompileSQL(this.txtCBSRefNo.Text).Trim() + "',0,0,'" + this.oTools.LoginName + "','" + oCBSTools.GetDate() + "',0,1,1)";

                // The creating user gets a resource row with permission 1 whether or not an order
                // is chosen.
                strArr[2] = " INSERT INTO CBS_RESOURCES (CBS_ID, LOGIN_NAME,LAST_EDITED_BY, LAST_EDITED_ON,CBS_PERMISSION) VALUES (" +
                              iCBS_ID + ",'" + this.oTools.LoginName + "','" + this.oTools.LoginName + "','" + oCBSTools.GetDate() + "',1)";
                if (txtOrderNo.Tag != null && txtOrderNo.Tag.ToString() != "")
                {
                    // Per-login inserts start after the three fixed statements.
                    rescount = 3;
                    int permission = 0;
                    if (dtResources != null && dtResources.Rows.Count > 0)
                    {
                        foreach (DataRow drRes in dtResources.Rows)
                        {
                            permission = 0;
                            // The row filter above already removed the current login; this check
                            // leaves it out as well, so the user never gets a second resource row.
                            if (drRes["LOGIN_NAME"].ToString() == this.oTools.LoginName)
                                continue;
                            // Only the order's project manager gets permission 1; every other
                            // login gets 0.
                            if (drRes["LOGIN_NAME"].ToString() == strProjectManger)
                                permission = 1;
                            strArr[rescount] = " INSERT INTO CBS_RESOURCES (CBS_ID, LOGIN_NAME,LAST_EDITED_BY, LAST_EDITED_ON,CBS_PERMISSION) " +
                                               "VALUES (" + iCBS_ID + ",'" + this.oTools.CompileSQL(drRes["LOGIN_NAME"].ToString()) + "','" + this.oTools.LoginName + "','" + oCBSTools.GetDate() + "'," + permission + ")";
                            rescount++;
                        }
                    }
                }
                errorMsg = "";
                // A return of -1 is thrown; 1 shows success and hides the form. Any other value
                // neither throws nor closes, so the dialog stays open.
                iRetVal = this.oTools.ExecuteSQL(this.oTools.Native, strArr, ref retStrArr, ref errorMsg);
                if (iRetVal == -1) throw new Exception("Failed to create CRMS. " + errorMsg);
                if (iRetVal == 1)
                {
                    // The message text comes from key M_2020 through GetMessage with its numeric
                    // ID; the explorer view is then refreshed so the new record appears.
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2020"), 2100109, false),
                                                         oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.CmdBarRefresh);
                    DialogResult = DialogResult.OK;
                    this.Hide();
                }
            }
            catch (Exception exc)
            {
                // Resetting here means a failure after the counter call still leaves iCBS_ID at 0
                // for the caller.
                this.iCBS_ID = 0;
                System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Logging errors are swallowed so they cannot replace the message already shown.
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " CRMS");
                }
                catch { }
            }
            finally
            {
                // Runs on every exit path, including the early validation return, to call Msg with
                // no text and restore the default cursor.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Rewrites the header, the root node's name and the NODE_STRING prefix of every node of
        /// this record, and adds resource rows for order logins not yet linked, all in one
        /// ExecuteSQL call.
        /// </summary>
        private void UpdateCBS()
        {
            int iRetVal = -1;
            string sOrderId;
            string errorMsg = "";
            string[] arrExec = new string[2];
            string[] retStrArr = new string[1]; ;
            try
            {
                DataSet ds = new DataSet();
                int iResCnt = 0;
                // Nothing can be updated without a stored ID; this returns before the wait cursor
                // is set.
                if (this.iCBS_ID == 0)
                    return;
                Cursor.Current = Cursors.WaitCursor;

                this.oTools.Msg("Updating to server, please wait...");
                if (CheckMandatoryFields() == -1)
                {
                    return;
                }
                sOrderId = "null";
                if (txtOrderNo.Tag != null && txtOrderNo.Tag.ToString() != "")
                    sOrderId = txtOrderNo.Tag.ToString();
                // btnOrder is disabled when ShowDeails found a stored order, so logins are only
                // added when an order is newly chosen in this dialog.
                if (txtOrderNo.Tag != null && txtOrderNo.Text != "" && btnOrder.Enabled)
                {
                    // The NOT IN subquery keeps only logins without a CBS_RESOURCES row for this
                    // ID, so existing links are not inserted again.
                    arrExec[0] = "*, Select LOGIN_NAME from ORDER_RESOURCES where ORDER_ID=" + txtOrderNo.Tag.ToString().Trim()
                                 + " AND LOGIN_NAME "+ " not in ( Select LOGIN_NAME from CBS_RESOURCES where CBS_ID=" + this.iCBS_ID + ")";
                    arrExec[1] = "*, Select PROJECT_MANAGER from ORDER_MASTER where ORDER_ID=" + txtOrderNo.Tag.ToString().Trim();

                    iRetVal = this.oTools.GetData(this.oTools.Native, arrExec, ref ds, ref errorMsg);
                    if (iRetVal != 1)
                    {
                        throw new Exception("Failed to retrive Project details. Error : " + errorMsg);
                    }
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        iResCnt = ds.Tables[0].Rows.Count;
                    }
                }
                // Three fixed updates plus one insert per new login; when the order branch is
                // skipped only the three updates are built.
                string[] strArr = new string[iResCnt + 3];

                // SUBSTRING is 1-based, so starting one past the old length drops the old prefix.
                // Example: old reference 'AB12' gives index 5; with new reference 'XY9' the root's
                // 'AB12' becomes 'XY9' + '' = 'XY9', and a string starting with 'AB12' keeps what
                // follows those four characters. If sCBSRefNo is empty, index is 1 and the new
                // reference is put in front of the whole string.
                int index = this.sCBSRefNo.Length + 1;
                strArr[0] = "UPDATE CBS_HEADER SET CBS_NAME ='" + this.oTools.CompileSQL(this.txtCBSName.Text).Trim()
                          + "', CBS_REF_NO ='" + this.oTools.CompileSQL(this.txtCBSRefNo.Text).Trim() + "', ORDER_ID ="
                          + sOrderId + ", LAST_EDITED_BY ='" + this.oTools.LoginName + "', LAST_EDITED_ON ='" + oCBSTools.GetDate()
                          + "' , REMARKS ='" + this.oTools.CompileSQL(this.txtRemarks.Text) + "' WHERE  CBS_ID=" + this.iCBS_ID;

                // Only the root node, found by NODE_CODE '0001', is renamed.
                strArr[1] = "UPDATE CBS_LEVELS SET NODE_NAME ='" + this.oTools.CompileSQL(this.txtCBSRefNo.Text).Trim() + "' WHERE  CBS_ID=" +
                           this.iCBS_ID + " AND NODE_CODE='0001'";

                strArr[2] = "UPDATE CBS_LEVELS SET NODE_STRING='" + this.oTools.CompileSQL(this.txtCBSRefNo.Text).Trim() + "' + SUBSTRING(NODE_STRING," + index +
                          ",LEN(NODE_STRING) )  where CBS_ID=" + this.iCBS_ID;

                // ds stays empty when the order branch was skipped, so this block then adds
                // nothing.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    int resCount = 3;
                    string projMang = string.Empty;
                    int permission = 0;
                    // Same rule as CreateCBS: the order's project manager gets permission 1, every
                    // other login gets 0.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        projMang = ds.Tables[1].Rows[0]["PROJECT_MANAGER"].ToString();
                    }
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        permission = 0;
                        if (projMang == dr["LOGIN_NAME"].ToString())
                        {
                            permission = 1;
                        }

                        strArr[resCount] = "INSERT INTO CBS_RESOURCES (CBS_ID, LOGIN_NAME,LAST_EDITED_BY, LAST_EDITED_ON,CBS_PERMISSION) " +
                                             "VALUES (" + iCBS_ID + ",'" + this.oTools.CompileSQL(dr["LOGIN_NAME"].ToString()) + "','" + this.oTools.LoginName + "','" + oCBSTools.GetDate() + "'," + permission + ")";
                        resCount++;
                    }
                }

                // Unlike CreateCBS, any return other than 1 is thrown.
                iRetVal = this.oTools.ExecuteSQL(this.oTools.Native, strArr, ref retStrArr, ref errorMsg);
                if (iRetVal != 1)
                {
                    throw new Exception(errorMsg);
                }
                // The success text comes from key M_4372; the explorer view is refreshed before
                // the form hides.
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4372"), 2100110, false),
                                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.CmdBarRefresh);
                DialogResult = DialogResult.OK;
                this.Hide();
            }
            catch (Exception exc)
            {
                // iCBS_ID is left unchanged on failure, so pressing OK again runs the same update.
                System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " CertificationBreakdownStructure");
                }
                catch { }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        private void DisplayHeader()
        {
            string errorMsg = "";
            int iRetVla = -1;
            string[] arrExec = new string[1];
            DataSet ds = new DataSet();
            try
            {
                if (iCBS_ID <= 0)
                    return;
                arrExec[0] = "*,SELECT CBS_HEADER.*,ORDER_MASTER.ORDER_DESCRIPTION, ORDER_MASTER.ORDER_NO ,ORDER_MASTER.START_DATE, ORDER_MASTER.END_DATE " +
                             " FROM CBS_HEADER LEFT OUTER JOIN  ORDER_MASTER ON CBS_HEADER.ORDER_ID = ORDER_MASTER.ORDER_ID "
                             + " where CBS_HEADER.CBS_ID = " + this.iCBS_ID;

                iRetVla = this.oTools.GetData(this.oTools.Native, arrExec, ref ds, ref errorMsg);
                if (iRetVla != 1)
                    throw new Exception(errorMsg);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    this.txtOrderName.Text = "";
                    this.txtOrderNo.Text = "";
                    txtOrderNo.Tag = "";
                    this.txtCBSRefNo.Text = "";
                    this.txtCBSName.Text = "";
                    ds.Tables[0].TableName = "HEADER";
                    this.txtCBSRefNo.Text = ds.Tables["HEADER"].Rows[0]["CBS_REF_NO"].ToString();
                    this.sCBSRefNo = ds.Tables["HEADER"].Rows[0]["CBS_REF_NO"].ToString();
                    this.txtCBSName.Text = ds.Tables["HEADER"].Rows[0]["CBS_NAME"].ToString();
                    txtOrderNo.Tag = ds.Tables["HEADER"].Rows[0]["ORDER_ID"].ToString();
                    this.txtOrderNo.Text = ds.Tables["HEADER"].Rows[0]["ORDER_NO"].ToString();
                    this.txtOrderName.Text = ds.Tables["HEADER"].Rows[0]["ORDER_DESCRIPTION"].ToString();
                    this.txtRemarks.Text = ds.Tables["HEADER"].Rows[0]["REMARKS"].ToString().Replace("\n", "\r\n");
                    if (txtOrderNo.Text != "")
                        btnOrder.Enabled = false;
                }
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " CertificationBreakdownStructure");
                }
                catch { }
            }
        }


        /// <summary>
        /// Opens the shared order search through Get_Order_ForCBS, passing 2, and copies the first
        /// returned row into the order boxes. An empty result returns early and leaves the current
        /// selection as it was.
        /// </summary>
        private void ShowOderSearch()
        {
            int iRetVal = -1;
            string errorMsg = "";
            DataSet ds = new DataSet();
            // Set before the try; the finally block restores the cursor and status text on every
            // path.
            Cursor.Current = Cursors.WaitCursor;
            oTools.Msg("Initialising, please wait...");
            try
            {
                Search.CommomSearch cms = new Search.CommomSearch(ref oTools);
                iRetVal = cms.Get_Order_ForCBS(ref ds, 2, ref errorMsg);
                if (iRetVal != 1)
                    throw new Exception(errorMsg);
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                    return;
                // The Tag, not the displayed text, is what CreateCBS and UpdateCBS read as the
                // order ID.
                txtOrderNo.Tag = ds.Tables[0].Rows[0]["ORDER_ID"].ToString();
                txtOrderNo.Text = ds.Tables[0].Rows[0]["ORDER_NO"].ToString();
                txtOrderName.Text = ds.Tables[0].Rows[0]["ORDER_NAME"].ToString();
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " CertificationBreakdownStructure");
                }
                catch { }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                oTools.Msg();
            }
        }

        /// <summary>
        /// Returns 1 when both the reference number and the name are non-empty after CompileSQL.
        /// Otherwise it focuses the failing box, shows and logs the message, and returns -1, the
        /// only value the callers test.
        /// </summary>
        private int CheckMandatoryFields()
        {
            try
            {
                if (this.oTools.CompileSQL(this.txtCBSRefNo.Text) == "")
                {
                    this.txtCBSRefNo.Select();
                    // Throwing sends both failures into one catch that shows the message, logs it
                    // and returns -1; the reference number is checked first, so only its message
                    // appears when both are empty.
                    throw new Exception(oTools.GetMessage("Please specify valid CRMS Reference Number.",
                                                           2100111, true));
                }

                if (this.oTools.CompileSQL(this.txtCBSName.Text) == "")
                {
                    this.txtCBSName.Select();
                    throw new Exception(oTools.GetMessage("Please specify valid CRMS name",
                                                           2100112, true));
                }
                return 1;
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " CertificationBreakdownStructure");
                }
                catch { }
                return -1;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.oMode == Tools.OperationMode.Add)
            {
                CreateCBS();
            }
            else if (this.oMode == Tools.OperationMode.Update)
            {
                UpdateCBS();
            }
            else
            {
                this.Close();
            }
        }

        private void btnOrder_Click(object sender, EventArgs e)
        {
            ShowOderSearch();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Loads stored values when an ID was given, disables editing in View mode, then
        /// initialises CWEIManager with this module and form name. Exceptions from any step are
        /// swallowed so a failure here does not stop the form from showing.
        /// </summary>
        private void frmCBSDetails_Load(object sender, EventArgs e)
        {
            try
            {
                if (this.iCBS_ID > 0)
                {
                    ShowDeails();
                }
                
                if (this.oMode == Tools.OperationMode.View)
                {
                    // Disabling the group disables every input and btnOrder inside it; OK stays
                    // enabled and, in this mode, only closes the form.
                    groupBox1.Enabled = false;
                }
                
                this.txtCBSRefNo.Focus();
                CWEIManager oCWEIManger = null;

                object thisForm = null;
                string strErrMsg = string.Empty;

                try
                {
                    oCWEIManger = new CWEIManager(ref oTools);
                    thisForm = this;
                    // thisForm is typed as object because Initialise takes the form by ref.
                    oCWEIManger.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref thisForm, ref strErrMsg);
                }
                catch
                {
                }
                

            }
            catch
            {

            }
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// Loads the record with its order by left joins, so a record without an order still
        /// returns a row with null order columns. Only the first row is read, although the
        /// WBS_HEADER join can return several rows for one order.
        /// </summary>
        private void ShowDeails()
        {
            DataSet dsDet = new DataSet();
            string errorMsg = "";
            int iRetVal = -1;
            string[] strArr = new string[1];
            try
            {
                if (iCBS_ID <= 0)
                    return;
                strArr[0] = "*,SELECT CBS_HEADER.*,ORDER_MASTER.ORDER_DESCRIPTION, ORDER_MASTER.ORDER_NO ,ORDER_MASTER.START_DATE, ORDER_MASTER.END_DATE,WBS_HEADER.WBS_REF_NO " +
                            " FROM CBS_HEADER LEFT OUTER JOIN  ORDER_MASTER ON CBS_HEADER.ORDER_ID = ORDER_MASTER.ORDER_ID " +
                            " LEFT OUTER JOIN  WBS_HEADER ON WBS_HEADER.ORDER_ID = ORDER_MASTER.ORDER_ID " +
                            " where CBS_HEADER.CBS_ID = " + this.iCBS_ID;

                iRetVal = this.oTools.GetData(this.oTools.Native, strArr, ref dsDet, ref errorMsg);
                if (iRetVal != 1)
                    throw new Exception(errorMsg);
                if (dsDet != null && dsDet.Tables.Count > 0 && dsDet.Tables[0].Rows.Count > 0)
                {
                    // A stored order is shown and btnOrder is disabled, which later stops
                    // UpdateCBS from adding order logins.
                    if (dsDet.Tables[0].Rows[0]["ORDER_ID"] != System.DBNull.Value)
                    {
                        this.txtOrderName.Text = dsDet.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString();
                        this.txtOrderNo.Tag = dsDet.Tables[0].Rows[0]["ORDER_ID"].ToString();
                        this.txtOrderNo.Text = dsDet.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        btnOrder.Enabled = false;
                    }
                    this.txtCBSRefNo.Text = dsDet.Tables[0].Rows[0]["CBS_REF_NO"].ToString();
                    this.txtCBSName.Text = dsDet.Tables[0].Rows[0]["CBS_NAME"].ToString();
                    this.txtRemarks.Text = dsDet.Tables[0].Rows[0]["REMARKS"].ToString();
                    // Keeps the stored value so UpdateCBS can remove the old prefix of NODE_STRING
                    // even after the textbox is edited.
                    this.sCBSRefNo = dsDet.Tables[0].Rows[0]["CBS_REF_NO"].ToString();
                    
                }
            }
            catch (Exception exc)
            {
                // Load errors are shown but not passed to ErrorLog, unlike the other handlers in
                // this form.
                System.Windows.Forms.MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private int iIsToBeHidden = 0;

        public int Hidden
        {
            set
            {
                iIsToBeHidden = value;
            }
            get
            {
                return iIsToBeHidden;
            }
        }
        /// <summary>
        /// Reads and writes the same field as iCBS_ID; setting it before Load has the same effect
        /// as the second constructor's ID argument.
        /// </summary>
        public int CBSID
        {
            set
            {
                iCBS_ID = value;
            }
            get
            {
                return iCBS_ID;
            }
        }

        private string sAction="A";
        public string Action
        {
            set
            {
                sAction = value;
            }
            get
            {
                return sAction;
            }
        }
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCBSDetails));
            this.label6 = new System.Windows.Forms.Label();
            this.txtRemarks = new System.Windows.Forms.TextBox();
            this.txtCBSRefNo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtCBSName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOrder = new System.Windows.Forms.Button();
            this.txtOrderName = new System.Windows.Forms.TextBox();
            this.txtOrderNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtRemarks
            // 
            resources.ApplyResources(this.txtRemarks, "txtRemarks");
            this.txtRemarks.Name = "txtRemarks";
            // 
            // txtCBSRefNo
            // 
            resources.ApplyResources(this.txtCBSRefNo, "txtCBSRefNo");
            this.txtCBSRefNo.Name = "txtCBSRefNo";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // txtCBSName
            // 
            resources.ApplyResources(this.txtCBSName, "txtCBSName");
            this.txtCBSName.Name = "txtCBSName";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnOrder);
            this.groupBox1.Controls.Add(this.txtOrderName);
            this.groupBox1.Controls.Add(this.txtOrderNo);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtCBSName);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtCBSRefNo);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtRemarks);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // btnOrder
            // 
            resources.ApplyResources(this.btnOrder, "btnOrder");
            this.btnOrder.Name = "btnOrder";
            this.btnOrder.Click += new System.EventHandler(this.btnOrder_Click);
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
            // frmCBSDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCBSDetails";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmCBSDetails_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
