/*
 * Edits the characteristics linked to one item class, each with its tree-level, grouping and
 * mandatory flags and a sequence number. On load it reads the class's current links, its name and
 * whether item details exist into oDsChar, then binds the first table to the tree list through a
 * DataView. Picking characteristics, moving rows up or down and the checkbox handlers all change
 * the bound rows. OK checks that exactly one characteristic is the tree level, then sends one
 * ExecuteSQL batch that deletes every link of the class and inserts one row per grid row. The
 * grouping checkbox can change the item details column at once, outside the OK path. Use the
 * constructor that takes parameters, because load needs oTools and a class id above 0.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using Shared;
using WSecurity;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using WMsg;
using static NumberGenerator.NumberGen;

namespace CertificationBreakdownStructure
{
    public partial class frmCBSClassCharLinkEdit : System.Windows.Forms.Form
    {
        #region Variables
        /// <summary>
        /// Result and error fields shared by every method, and each method resets them when it
        /// starts. Helpers overwrite them, so read them right after the call that set them.
        /// </summary>
        int iRet = -1;
        /// <summary>
        /// Query array shared by load, UpdateClassCharLink and GetNewID. GetNewID replaces it with
        /// a new one-entry array.
        /// </summary>
        string[] sSql;
        /// <summary>
        /// Status array for ExecuteSQL, reallocated for each batch.
        /// </summary>
        string[] sStatus;
        string sErr = string.Empty;
        DataSet oDsMaster = new System.Data.DataSet();
        /// <summary>
        /// Item class being edited. Every query, and the DELETE and INSERT statements, are keyed on
        /// it. At 0 the load handler does nothing.
        /// </summary>
        int iClassID = 0;
        int iCERT_ICLASS_LINK_ID = 0;
        /// <summary>
        /// After load this holds three tables: 0 is the linked characteristics, 1 is the class
        /// name, 2 is the detail-existence check. Table 0 is the baseline that UpdateClassCharLink
        /// compares with to see whether the tree-level characteristic changed, and MoveTaskUpDown
        /// merges reordered rows back into it.
        /// </summary>
        System.Data.DataSet oDsChar = new System.Data.DataSet();
        /// <summary>
        /// Only Cancel sets this. The caller reads it after the dialog is hidden.
        /// </summary>
        public bool isCancel = false;
        Shared.Tools oTools;
        DataSet oDsFilter = new DataSet();
        /// <summary>
        /// Whole characteristic master, fetched again on every grouping checkbox change. Rows are
        /// found by ICHAR_ID to get the data type, size and field name.
        /// </summary>
        DataSet oDsItmChar = new DataSet();
        DBOperation oDBOperation;
        #endregion

        #region Constructors
        public frmCBSClassCharLinkEdit()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        /// <summary>
        /// Stores references only. The dataset parameter is the caller's own DataSet object, not a
        /// copy.
        /// </summary>
        public frmCBSClassCharLinkEdit(Shared.Tools roTools, int riClassID, ref System.Data.DataSet roDs, int riCERT_ICLASS_LINK_ID, DBOperation roDBOperation)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            oTools = roTools;
            oDsMaster = roDs;
            oDBOperation = roDBOperation;
            iClassID = riClassID;
            iCERT_ICLASS_LINK_ID = riCERT_ICLASS_LINK_ID;
        }
        #endregion

        #region Methods
        #endregion

        #region Events

        private void frmClassCharLinkEdit_Load(object sender, System.EventArgs e)
        {
            iRet = -1;
            sErr = string.Empty;
            string[] strDataStatus = new string[1];
           
            try
            {
                // A class id of 0 or less skips all loading, so the grid stays unbound.
                if (iClassID > 0)
                {
                    sSql= new string[3];
                    // The WHERE on the link table's ITEM_CLASS_ID removes the rows the right outer
                    // join adds for unlinked characteristics, so only this class's links come
                    // back. 'Select' is a constant 0 that fills the check column. Rows come back
                    // in saved sequence order.
                    sSql[0] = "*," +
                        "SELECT     CBS_ITEM_CHAR_MSTR.ICHAR_ID, CBS_ITEM_CHAR_MSTR.ICHAR_NAME,CBS_ITEM_CHAR_MSTR.ICHAR_DATA_TYPE,CBS_ITEM_CHAR_MSTR.ICHAR_SIZE, " +
                                   " 0 AS  'Select', CBS_ICHAR_ICLASS_LINK.IS_LEVEL_IN_CBS_TREE, CBS_ICHAR_ICLASS_LINK.IS_GROUPING_FIELD,  " +
                                   " CBS_ICHAR_ICLASS_LINK.SEQUENCE_NO, CBS_ICHAR_ICLASS_LINK.IS_MANDATORY ," +
                                   " CBS_ICHAR_ICLASS_LINK.CLASS_CHAR_LINK_ID " +
                        " FROM         CBS_ITEM_CLASS_MSTR INNER JOIN " +
                                   " CBS_ICHAR_ICLASS_LINK ON CBS_ITEM_CLASS_MSTR.ITEM_CLASS_ID = CBS_ICHAR_ICLASS_LINK.ITEM_CLASS_ID RIGHT OUTER JOIN " +
                                   " CBS_ITEM_CHAR_MSTR ON CBS_ICHAR_ICLASS_LINK.ICHAR_ID = CBS_ITEM_CHAR_MSTR.ICHAR_ID " +
                         " WHERE     CBS_ICHAR_ICLASS_LINK.ITEM_CLASS_ID = " + iClassID + " order by sequence_no ";
                    sSql[1] = "*, SELECT CLASS_NAME FROM CBS_ITEM_CLASS_MSTR WHERE  ITEM_CLASS_ID="+ iClassID;
                    // Returns a row only when at least one item detail row of this class exists.
                    sSql[2] = "*, SELECT DISTINCT ITEM_CLASS_ID FROM CBS_ITEM_DETAILS WHERE ITEM_CLASS_ID =" + iClassID;

                    // The code below reads Tables[1] as the class name and Tables[2] as the detail
                    // check, so it relies on the results arriving in query order.
                    iRet = oTools.GetData(oTools.Native, sSql, ref this.oDsChar, ref sErr);
                    if (iRet < 0)
                    {
                        throw new Exception(sErr);
                    }
                    if (oDsChar.Tables[1].Rows.Count > 0)
                    {
                        txtClassName.Text = oDsChar.Tables[1].Rows[0]["CLASS_NAME"].ToString();
                    }
                    // Marks the loaded rows unchanged, so later Merge and Select calls work from
                    // this baseline.
                    oDsChar.AcceptChanges();
                    if (oDsChar.Tables.Count > 2)
                    {
                        // Once item details exist for the class, the tree-level column becomes
                        // read-only, and the level characteristic can't be switched from the grid.
                        if (oDsChar.Tables[2].Rows.Count > 0)
                        {
                           treeListColumn1.OptionsColumn.AllowEdit = false;
                        }
                    }
                    this.xtlChar.KeyFieldName = "ICHAR_Id";
                    // Other handlers cast DataSource back to DataView and call ToTable, so the
                    // source has to stay a DataView.
                    this.xtlChar.DataSource = this.oDsChar.Tables[0].DefaultView;
                    Shared.CWEIManager oWareCWEI = null;
                    object oSender = null;
                    string sInitErr = string.Empty;
                    oWareCWEI = new CWEIManager(ref oTools);
                    oSender = this;
                    sInitErr = string.Empty;

                    // Initialise gets the module file name, this form's name and the form itself.
                    if (oWareCWEI.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oSender, ref sInitErr) != 1)
                    {
                    }
                }

            }
            catch (Exception err)
            {
                // Any load failure, including a GetData error rethrown above, ends here. The form
                // stays open with whatever was bound.
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // The form is only hidden, so the caller can still read isCancel afterwards. The
            // dialog result ends ShowDialog the way the owner is enabled again (Mono leaves it
            // disabled after a bare Hide).
            isCancel = true;
            DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        /// <summary>
        /// Opens the class picker modally and shows the first returned class. Its id goes only into
        /// txtClassName.Tag; iClassID does not change.
        /// </summary>
        private void btnSearchClass_Click(object sender, System.EventArgs e)
        {
            try
            {
                frmSelectClassification oSelClassFrm = new frmSelectClassification(ref oTools);
                oSelClassFrm.ShowDialog();
                DataSet ods = new DataSet();
                ods = oSelClassFrm.coDs;
                // coDs must contain a first table. If that table has no rows, the text box is left
                // as it was.
                if (ods.Tables[0].Rows.Count > 0)
                {
                    txtClassName.Text = ods.Tables[0].Rows[0]["CLASS_NAME"].ToString();
                    txtClassName.Tag = Convert.ToInt32(ods.Tables[0].Rows[0]["ITEM_CLASS_ID"].ToString());
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

       

        /// <summary>
        /// UpdateClassCharLink closes the form when it succeeds. On failure the message is shown
        /// and the dialog stays open so the user can correct it.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            iRet = -1;
            sErr = string.Empty;
            DataSet ods = new DataSet();
            string[] sStatus = new string[1];
            try
            {
                iRet = UpdateClassCharLink(ref sErr);
                if (iRet < 0)
                {
                    throw new Exception(sErr);
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Saves by full replacement and returns 1 on success, or -1 with rsErr set. The steps run
        /// in order: validate the flags, block a tree-level change when the class already has
        /// several detail rows, fetch one timestamp, then run a single batch of one DELETE and one
        /// INSERT per grid row.
        /// </summary>
        private int UpdateClassCharLink(ref string rsErr)
        {
            iRet = -1;
            string[] sSqlLink;
            int iOperCount = 0;
            sErr = string.Empty;
            rsErr = string.Empty;
            DataTable oDtChar = new DataTable();
            DataSet odsChar = new DataSet();

            // Snapshot of what the grid shows now, including characteristics picked in
            // btnCharSelect_Click and reorders. It is taken outside the try, so a failure here
            // reaches btnOK_Click's handler instead.
            oDtChar = ((DataView)this.xtlChar.DataSource).ToTable();
            string sDateTime = string.Empty;
            try
            {
                // When the grid has rows, validation passes only if exactly one row is flagged as
                // tree level, so drSelect[0] below always has a row.
                iRet = ValidateClassCharLink(ref sErr);
                if (iRet < 0)
                {
                    throw new Exception(sErr);
                }

                # region validation for object characteristics used in process
                if (oDtChar.Rows.Count > 0)
                {
                    DataRow[] drSelect = oDtChar.Select("IS_LEVEL_IN_CBS_TREE=1");
                    DataRow[] drSelectPrev = oDsChar.Tables[0].Select("IS_LEVEL_IN_CBS_TREE=1");
                    if (drSelectPrev.Length > 0)
                    {
                        // The count check runs only when the level characteristic changed. For
                        // example, a previous level ICHAR_ID of 7 and a new one of 9 runs the
                        // query, while the same id skips it.
                        if ( Convert.ToInt32(drSelect[0]["ICHAR_ID"]) != Convert.ToInt32(drSelectPrev[0]["ICHAR_ID"]))
                        {
                            // Only the first entry of the shared array is replaced, and Tables[0]
                            // of the result holds the count.
                            sSql[0] = "*,SELECT COUNT(*) AS CNT FROM CBS_ITEM_DETAILS WHERE ITEM_CLASS_ID=" + iClassID;
                            iRet = oTools.GetData(oTools.Native, sSql, ref odsChar, ref sErr);
                            if (iRet == 1)
                            {
                                if (odsChar != null && odsChar.Tables.Count >0 && odsChar.Tables[0].Rows.Count > 0)
                                {
                                    // More than one detail row blocks the change. CNT 2 shows
                                    // M_4119 and returns -1 without saving, while CNT 0 or 1
                                    // carries on.
                                    if (Convert.ToInt32(odsChar.Tables[0].Rows[0]["CNT"].ToString()) > 1)
                                    {
                                        MessageBox.Show(MsgManager.GetMessage("M_4119"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        // The user has already seen the message, and rsErr stays
                                        // empty.
                                        return iRet = -1;
                                    }
                                }
                            }
                        }
                    }
                }
                # endregion

                // One timestamp is used for every inserted row, so all reinserted links share the
                // same LAST_EDITED_ON.
                iRet = oTools.GetDate(ref sDateTime, ref sErr);
                if (iRet < 0) throw new Exception(sErr);

                if (oDtChar.Rows.Count > 0)
                {
                    // Slot 0 holds the DELETE and each grid row gets one INSERT. For example, 3
                    // rows need 4 statements.
                    sSqlLink = new string[oDtChar.Rows.Count + 1];
                    sStatus = new string[oDtChar.Rows.Count + 1];
                    iOperCount = 0;

                    // The DELETE comes first in the same ExecuteSQL call, so the inserts rebuild
                    // the class's link set from nothing.
                    sSqlLink[iOperCount] = " DELETE FROM CBS_ICHAR_ICLASS_LINK WHERE  ITEM_CLASS_ID = " + iClassID;
                    iOperCount = iOperCount + 1;

                    //Adding Insert Commands
                    foreach (DataRow oDrChar in oDtChar.Rows)
                    {
                        int iNewID = 0;

                        // A new CLASS_CHAR_LINK_ID is fetched for each row, one call per row,
                        // before the batch runs.
                        iRet = GetNewID(ref iNewID, ref sErr);
                        if (iRet < 0) throw new Exception(sErr);

                        // Flags and sequence are parsed from text with Convert.ToInt32, so an
                        // empty value throws FormatException before anything is executed. Single
                        // quotes in the date and login name are doubled.
                        sSqlLink[iOperCount] = " INSERT INTO CBS_ICHAR_ICLASS_LINK " +
                       " (CLASS_CHAR_LINK_ID, ITEM_CLASS_ID, ICHAR_ID, IS_LEVEL_IN_CBS_TREE, IS_GROUPING_FIELD, SEQUENCE_NO," +
                       "  IS_MANDATORY, LAST_EDITED_ON, LAST_EDITED_BY) " +
                       " VALUES " +
                       " (" + iNewID + "," + iClassID + "," + Convert.ToInt32(oDrChar["ICHAR_ID"].ToString()) + "," + Convert.ToInt32(oDrChar["IS_LEVEL_IN_CBS_TREE"].ToString())
                        + "," + Convert.ToInt32(oDrChar["IS_GROUPING_FIELD"].ToString()) + "," + Convert.ToInt32(oDrChar["SEQUENCE_NO"].ToString())
                       + "," + Convert.ToInt32(oDrChar["IS_MANDATORY"].ToString()) + ",'" + (sDateTime ?? string.Empty).Replace("'", "''") + "','" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "')";

                        iOperCount = iOperCount + 1;
                    }

                    // Counting the DELETE, iOperCount is at least 1 here.
                    if (iOperCount > 0)
                    {
                        iRet = oTools.ExecuteSQL(oTools.Native, sSqlLink, ref sStatus, ref sErr);
                        if (iRet < 0) throw new Exception(sErr);
                    }
                    iRet = 1;
                    MessageBox.Show(MsgManager.GetMessage("M_4372"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Closing on success ends the dialog with isCancel still false.
                    this.Close();

                }

                // An empty grid passes validation, because both checks require rows. Only the
                // DELETE runs, removing every link of the class. iOperCount is still 0 here, so
                // slot 0 takes the statement.
                if (oDtChar.Rows.Count == 0)
                {
                    sSqlLink = new string[1];
                    sStatus = new string[1];

                    sSqlLink[iOperCount] = " DELETE FROM CBS_ICHAR_ICLASS_LINK WHERE  ITEM_CLASS_ID = " + iClassID;

                    iRet = oTools.ExecuteSQL(oTools.Native, sSqlLink, ref sStatus, ref sErr);
                    if (iRet < 0) throw new Exception(sErr);

                    iRet = 1;
                    MessageBox.Show(MsgManager.GetMessage("M_4372"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.Close();

                }
            }
            catch (System.Exception err)
            {
                // Any exception, including a validation failure, becomes -1 with its message in
                // rsErr.
                iRet = -1;
                rsErr = err.Message;
            }
            return iRet;
        }

        /// <summary>
        /// Checks the grid for exactly one tree-level row. Flags 1,0,1 give the "More than one"
        /// error, flags 0,0,0 give "Atleast one", and an empty grid passes.
        /// </summary>
        private int ValidateClassCharLink(ref string rsErr)
        {
            iRet = -1;
            sErr = string.Empty;
            try
            {
                DataTable oDtChar = ((DataView)this.xtlChar.DataSource).ToTable();
                if (oDtChar.Rows.Count > 0)
                {
                    if (oDtChar.Select("IS_LEVEL_IN_CBS_TREE = 1").Length > 1)
                        throw new Exception("More than one characteristic is selected - 'Show as Level' in CRMS");
                }

                if (oDtChar.Rows.Count > 0)
                {
                    if (oDtChar.Select("IS_LEVEL_IN_CBS_TREE = 1").Length == 0)
                        throw new Exception("Atleast one characteristic needs to be selected - 'Show as Level' in CRMS");
                }

                iRet = 1;
            }
            catch (Exception err)
            {
                iRet = -1;
                rsErr = err.Message;
            }
            return iRet;
        }

        /// <summary>
        /// Fetches the next link id from the counter named in stbl and reads it from the first cell
        /// of the first result table.
        /// </summary>
        private int GetNewID(ref int riNewID, ref string rsErr)
        {
            iRet = -1;
            sErr = string.Empty;
            try
            {
                sSql = new string[1];
                sStatus = new string[1];
                System.Data.DataSet ods = new System.Data.DataSet();
                string stbl = "*, GET_NEXT_ID 'NEXT_CLASS_CHAR_LINK_ID', 'CBS_COUNTERS'";
                iRet = oTools.ExecSQLOutOfTrans(stbl, ref ods, ref sErr);
                if (iRet < 0) throw new Exception(sErr);
                riNewID = Convert.ToInt32(ods.Tables[0].Rows[0][0].ToString());
                iRet = 1;
            }
            catch (System.Exception err)
            {
                iRet = -1;
                sErr = err.Message;
            }
            return iRet;
        }

        /// <summary>
        /// Uses the first selected node. A row whose EDIT_STATUS is O becomes U; any other status
        /// is left as it is.
        /// </summary>
        private void repositoryItemCheckEdit1_CheckedChanged(object sender, System.EventArgs e)
        {
            iRet = -1;
            sErr = string.Empty;
            try
            {
                if (((xtlChar.Selection[0]["EDIT_STATUS"])).ToString() == "O")
                {
                    xtlChar.Selection[0]["EDIT_STATUS"] = "U";
                }

                if (((xtlChar.Selection[0]["EDIT_STATUS"])).ToString() == "A")
                {

                }

                if (((xtlChar.Selection[0]["EDIT_STATUS"])).ToString() == "U")
                {
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// The button editor only shows message M_4475.
        /// </summary>
        private void repositoryItemButtonEdit1_Click(object sender, EventArgs e)
        {
            MessageBox.Show(MsgManager.GetMessage("M_4475"));
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            try
            {
                MoveTaskUpDown("UP");
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Swaps SEQUENCE_NO between the single selected node and its previous node (UP) or next
        /// node (DOWN), then rebinds the grid to oDsChar sorted by sequence. First it removes from
        /// oDsChar table 0 every row whose ICHAR_ID no longer appears in the grid, so
        /// characteristics dropped in btnCharSelect_Click are not brought back.
        /// </summary>
        private void MoveTaskUpDown(string sOperMode)
        {
            int iRetSeq;
            int iSwitchValue;
            TreeListNode oTLNode = null;
            TreeListNode oTLPrevNextNode = null;
            DataRow dr1 = null;
            DataRow dr2 = null;
            DataSet odsWbsTask = new DataSet();

            try
            {
                if (this.xtlChar.Nodes.Count == 0) return;

                // preparing dataset
                DataTable odt = ((DataView)this.xtlChar.DataSource).ToTable();
                // Rows.Find needs a key on ICHAR_ID. If the view holds a duplicate ICHAR_ID,
                // setting the key throws, and the catch below reports it.
                odt.PrimaryKey = new DataColumn[] { odt.Columns["ICHAR_ID"] };
                odt.AcceptChanges();
                DataRow iDRChar;
                // Sized to the whole table, so slots that go unused stay null and are skipped
                // below.
                DataRow[] arrDR = new DataRow[oDsChar.Tables[0].Rows.Count];

                int iCnt = 0;
                foreach (DataRow dr1234 in oDsChar.Tables[0].Rows)
                {
                    iDRChar = odt.Rows.Find(dr1234["ICHAR_ID"]);
                    if (iDRChar == null)
                    {
                        arrDR[iCnt] = dr1234;
                        iCnt++;
                    }
                }

                // Rows are removed in a second loop because removing them while enumerating Rows
                // would break the enumerator.
                foreach (DataRow drrmd in arrDR)
                {
                    if (drrmd != null)
                        oDsChar.Tables[0].Rows.Remove(drrmd);
                }

                odsWbsTask.Tables.Add(odt);
                // With more than one node selected nothing moves, but the pruning above has
                // already been applied.
                if (this.xtlChar.Selection.Count > 1) return;
                oTLNode = this.xtlChar.Selection[0];
                if (oTLNode == null) return;
                oTLPrevNextNode = sOperMode == "UP" ? this.xtlChar.Selection[0].PrevNode : this.xtlChar.Selection[0].NextNode;
                if (oTLPrevNextNode == null) return;
                // If either node has an empty SEQUENCE_NO, the move is cancelled.
                if (((oTLNode["SEQUENCE_NO"])).ToString() == "" || ((oTLPrevNextNode["SEQUENCE_NO"])).ToString() == "") return;

                dr1 = odsWbsTask.Tables[0].Rows.Find(oTLNode["ICHAR_ID"]);
                dr2 = odsWbsTask.Tables[0].Rows.Find(oTLPrevNextNode["ICHAR_ID"]);
                if (dr1 == null || dr2 == null) return;

                iRetSeq = Convert.ToInt32(((oTLNode["SEQUENCE_NO"])).ToString());
                iSwitchValue = Convert.ToInt32(((oTLPrevNextNode["SEQUENCE_NO"])).ToString());

                // The net effect of these four assignments is a swap. With selected 3 and previous
                // 2, dr1 ends as 2 and dr2 ends as 3.
                dr1["SEQUENCE_NO"] = DBNull.Value;
                dr2["SEQUENCE_NO"] = -1;
                dr1["SEQUENCE_NO"] = iSwitchValue;
                dr2["SEQUENCE_NO"] = iRetSeq;

                try
                {
                    try
                    {
                        oDsChar.Merge(odsWbsTask);
                    }
                    catch
                    { }
                }
                finally
                { }

                oDsChar.AcceptChanges();

                // The grid is cleared and bound to oDsChar again. Sorting ascending by SEQUENCE_NO
                // puts the swapped rows in their new places on screen.
                xtlChar.DataSource = null;
                xtlChar.DataSource = oDsChar.Tables[0].DefaultView;
                xtlChar.ClearSorting();
                xtlChar.Columns["SEQUENCE_NO"].SortOrder = SortOrder.Ascending;
                xtlChar.Refresh();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // If logging fails, the error is swallowed, so the message box is the only visible
                // result.
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CBS");
                }
                catch { }
            }
        }

        /// <summary>
        /// Numbers rows whose SEQUENCE_NO is 0 or less after the current maximum. For example,
        /// sequences 1,2,0,0 have a maximum of 2, so the zeros become 3 and 4. Returns 1, or -1
        /// with sErr set.
        /// </summary>
        private int UpdateSeqNo(ref DataSet oDs, ref string sErr)
        {
            iRet = -1;
            int iCount = 0;
            try
            {
                foreach (DataRow oDr in oDs.Tables[0].Rows)
                {
                    if (Tools.ConvertIntoInt(oDr["SEQUENCE_NO"].ToString()) > iCount)
                        iCount = Tools.ConvertIntoInt(oDr["SEQUENCE_NO"].ToString());
                }

                iCount++;
                DataRow[] drs = oDs.Tables[0].Select("SEQUENCE_NO<=0");
                foreach (DataRow iDrs in drs)
                {
                    iDrs["SEQUENCE_NO"] = iCount;
                    iCount++;
                }

                oDs.AcceptChanges();
                iRet = 1;
            }
            catch (Exception err)
            {
                iRet = -1;
                sErr = err.Message;
            }
            return iRet;
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            try
            {
                MoveTaskUpDown("DOWN");
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Copies the grid rows into a new dataset and passes it by reference to the characteristic
        /// picker together with the class id. It then numbers the new rows with UpdateSeqNo and
        /// binds the grid to that copy. oDsChar table 0 is left as it is, so it stays the baseline
        /// for the tree-level check.
        /// </summary>
        private void btnCharSelect_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                dt = ((DataView)this.xtlChar.DataSource).ToTable();

                DataSet ods = new DataSet();
                ods.Tables.Add(dt);

                // The source view can already carry IsRemoved from an earlier pick. Dropping and
                // re-adding the column starts every row at 0.
                if (ods.Tables[0].Columns.Contains("IsRemoved"))
                {
                    ods.Tables[0].Columns.Remove("IsRemoved");
                }

                DataColumn dcX = new DataColumn("IsRemoved", typeof(int));
                dcX.DefaultValue = 0;
                ods.Tables[0].Columns.Add(dcX);
                // Rows go into the picker as unchanged.
                ods.AcceptChanges();

                DataSet odsI = new DataSet();
                frmSelectCharacteristics oFrm = new frmSelectCharacteristics(ref oTools, ref ods, iClassID);
                oFrm.ShowDialog();
                odsI = oFrm.coDs;
                oFrm.Close();

                //Updating SeqNo
                iRet = UpdateSeqNo(ref ods, ref sErr);
                if (iRet < 0) throw new Exception(sErr);
                this.xtlChar.KeyFieldName = "ICHAR_NAMe";
                this.xtlChar.DataSource = ods.Tables[0].DefaultView;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Clears the tree-level flag on every node and then toggles the selected node. Since
        /// clearing already set it to 0, the selected node always ends as 1. For example, flags
        /// 0,1,0 with the first row selected become 1,0,0, and clicking a row that is already
        /// flagged leaves it flagged.
        /// </summary>
        private void riIS_LEVEL_IN_CBS_TREE_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (xtlChar.Selection.Count > 0)
                {
                    for (int i = 0; i < xtlChar.Nodes.Count; i++)
                    {
                        xtlChar.Nodes[i]["IS_LEVEL_IN_CBS_TREE"] = 0;
                    }
                    xtlChar.Selection[0]["IS_LEVEL_IN_CBS_TREE"] = Convert.ToInt32(xtlChar.Selection[0]["IS_LEVEL_IN_CBS_TREE"]) == 1 ? 0 : 1;
                    xtlChar.EndCurrentEdit();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Grouping is allowed without a prompt only when the master lists the characteristic with
        /// data type 0 and size 128. Otherwise, after M_7911 is confirmed, it runs straight away:
        /// for type 0 it cuts stored values with SUBSTRING, then it alters the item details column
        /// to NVARCHAR(128) and updates the master row. These changes run now, not when OK is
        /// pressed.
        /// </summary>
        private void riIS_GROUPING_FIELD_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                string[] strSQLFinal = new string[3];
                string[] strTemp = new string[1];                
                int iICHAR_ID = 0;
                int iICHAR_SIZE = 0;
                int iICHAR_DATA_TYPE = 0;
                DataRow[] drICharID;

                if (xtlChar.Selection.Count > 0)
                {
                    strTemp[0] = "*,SELECT * FROM CBS_ITEM_CHAR_MSTR";
                    iRet = oTools.GetData(oTools.Native, strTemp, ref oDsItmChar, ref sErr);

                    // While the flag is still 0, a characteristic name longer than 128 characters
                    // refuses grouping.
                    if ((Tools.ConvertIntoInt(xtlChar.Selection[0]["IS_GROUPING_FIELD"].ToString())==0) && (xtlChar.Selection[0]["ICHAR_NAME"].ToString().Length > 128))
                    {
                        throw new Exception("Characteristics length is greater than 128. Cannot be assigned as a grouped field.");
                    }

                    iICHAR_ID = Convert.ToInt32(xtlChar.Selection[0]["ICHAR_ID"].ToString());
                    drICharID = oDsItmChar.Tables[0].Select("ICHAR_ID =" + iICHAR_ID);
                    iICHAR_DATA_TYPE = Convert.ToInt32(drICharID[0]["ICHAR_DATA_TYPE"].ToString());
                    iICHAR_SIZE = Convert.ToInt32(drICharID[0]["ICHAR_SIZE"].ToString());

                    // For example, type 0 with size 128 just toggles the flag. Type 0 with size 50
                    // asks first and then runs three statements. Any other type asks first and
                    // runs two statements.
                    if (!(iICHAR_SIZE == 128 && iICHAR_DATA_TYPE == 0))
                    {
                        
                        if (MessageBox.Show(MsgManager.GetMessage("M_7911"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            int iRow = 0;

                            if (iICHAR_DATA_TYPE == 0)
                            {
                                strSQLFinal[iRow] = "UPDATE CBS_ITEM_DETAILS SET " + drICharID[0]["ICHAR_FIELD_NAME"].ToString()
                                        + " = SUBSTRING(" + drICharID[0]["ICHAR_FIELD_NAME"].ToString() + ",0,128)";
                                iRow++;
                            }
                            strSQLFinal[iRow] = "ALTER TABLE CBS_ITEM_DETAILS ALTER COLUMN " + drICharID[0]["ICHAR_FIELD_NAME"].ToString() + " NVARCHAR(128)";
                            iRow++;
                            strSQLFinal[iRow] = "UPDATE CBS_ITEM_CHAR_MSTR  SET ICHAR_DATA_TYPE = 0 , ICHAR_SIZE = 128 WHERE ICHAR_ID = " + iICHAR_ID;

                            iRet = oTools.ExecuteSQL(oTools.Native, strSQLFinal, ref sStatus, ref sErr);
                            if (iRet < 0) throw new Exception(sErr);

                            xtlChar.Selection[0]["IS_GROUPING_FIELD"] = 1;
                            xtlChar.EndCurrentEdit();
                        }
                        else
                        {
                            // Answering No leaves the row without grouping.
                            xtlChar.Selection[0]["IS_GROUPING_FIELD"] = 0;
                        }
                    }
                    else
                    {
                        xtlChar.Selection[0]["IS_GROUPING_FIELD"] = Convert.ToInt32(xtlChar.Selection[0]["IS_GROUPING_FIELD"]) == 1 ? 0 : 1;
                        xtlChar.EndCurrentEdit();
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }      

        #endregion
    }
}
