/*
 * Builds or shows a plan of certificate items under a breakdown level. Load creates the in-memory
 * item table and fills the class list. In Add mode it also works out a provisional plan code from
 * the parent's child counter; in View mode it loads the stored items and locks the inputs. While
 * adding, each add or remove renumbers the items under that code, and the class chosen in the
 * combo applies to every item. OK calls CreatePlan, which rereads the parent, rebuilds the codes,
 * reserves ids and writes all rows in one transaction; it closes with DialogResult.OK only when
 * CreatePlan returns 1.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Shared;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// The plan of a level. In Add mode it creates, under the selected level, one plan level
    /// (NODE_TYPE 0, coded parent code plus a four-digit segment) with the items planned in it
    /// (NODE_TYPE 2, each with its CBS_ITEM_DETAILS row of the chosen item class and the
    /// certificates linked to that class). In View mode it lists the items of the plan given.
    /// </summary>
    public partial class frmCreatePlan : Form
    {
        #region Variables

        /// <summary>
        /// Data access passed in by the caller; every query and the transaction go through it.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Built from oTools in Load; used here to reserve ids and to recompute the new plan's
        /// percentage.
        /// </summary>
        private Tools oCBSTools;
        /// <summary>
        /// Limits every read and write to one breakdown structure.
        /// </summary>
        private int iCBS_ID = 0;
        // Add mode: the selected level, the parent of the new plan. View mode: the plan itself.
        private int iNodeId = 0;
        /// <summary>
        /// Code of the selected level, used as the prefix of the plan code in Add mode.
        /// </summary>
        private string sNodeCode = string.Empty;
        /// <summary>
        /// Level number of the selected level: the plan is stored one level below it and its items
        /// two below.
        /// </summary>
        private int iNodeLevelNo = 0;
        /// <summary>
        /// Any value other than Add is handled as View.
        /// </summary>
        private Tools.OperationMode oOpMode = Tools.OperationMode.View;

        /// <summary>
        /// Rows shown in the tree, bound through its DefaultView; its columns are added in Load.
        /// </summary>
        private DataTable dtItems = new DataTable();
        /// <summary>
        /// Prefix for the item codes: provisional after Load, and worked out again by CreatePlan
        /// just before saving.
        /// </summary>
        private string sPlanCode = string.Empty;

        #endregion

        #region Constructors
        /// <summary>
        /// Only builds the controls; every field keeps its default.
        /// </summary>
        public frmCreatePlan()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the arguments only; nothing is read from the database until Load.
        /// </summary>
        public frmCreatePlan(ref Shared.Tools roTools, int iCBSId, string sParentNodeCode, int iParentNodeId, int iLevelNo, Tools.OperationMode eMode)
        {
            InitializeComponent();
            oTools = roTools;
            iCBS_ID = iCBSId;
            sNodeCode = sParentNodeCode;
            iNodeId = iParentNodeId;
            iNodeLevelNo = iLevelNo;
            oOpMode = eMode;
        }
        #endregion

        #region Events
        /// <summary>
        /// Any exception from the steps below, including a failed query, is shown as a warning and
        /// leaves the form open in whatever state it had reached.
        /// </summary>
        private void frmCreatePlan_Load(object sender, EventArgs e)
        {
            try
            {
                oCBSTools = new Tools(ref oTools);

                // Column order matters: ShowPlan adds rows by position in this order, and the tree
                // columns bind to these names.
                dtItems.Columns.Add("NODE_ID", typeof(int));
                dtItems.Columns.Add("NODE_CODE", typeof(string));
                dtItems.Columns.Add("NODE_NAME", typeof(string));
                dtItems.Columns.Add("CLASS_NAME", typeof(string));
                dtItems.Columns.Add("PROGRESS_PERCENTAGE", typeof(int));

                // Must run before ShowPlan, which selects a class in the filled combo.
                FillItemClasses();

                if (oOpMode == Tools.OperationMode.Add)
                {
                    // Example: parent code 01.0003 with a stored count of 4 gives 01.0003.0005,
                    // and a null count gives 01.0003.0002. This code is only for display until
                    // CreatePlan recomputes it.
                    sPlanCode = sNodeCode + "." + NextChildCount().ToString().PadLeft(4, '0');
                    txtPlanName.Focus();
                }
                else
                {
                    // View mode only displays: the inputs are disabled, Cancel is hidden and OK
                    // just closes.
                    ShowPlan();
                    txtPlanName.ReadOnly = true;
                    cboItemClass.Enabled = false;
                    txtItemName.Enabled = false;
                    btnAddItem.Enabled = false;
                    btnRemoveItem.Enabled = false;
                    btnCancel.Visible = false;
                }

                // Item codes are unique within the plan, so they serve as the tree's key.
                xtlItems.KeyFieldName = "NODE_CODE";
                xtlItems.DataSource = dtItems.DefaultView;

                #region Init CWEI Manager
                // Set up after the list is bound, with the module name, the form name and this
                // form passed by reference.
                CWEIManager oEIMgr = null;
                object objForm = null;
                string sAppDomainPath = string.Empty;

                oEIMgr = new CWEIManager(ref oTools);
                objForm = this;
                oEIMgr.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref objForm, ref sAppDomainPath);
                #endregion
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Adds a row with the trimmed name and the current class text, and progress 0; NumberItems
        /// gives it its code. A blank name only shows a warning.
        /// </summary>
        private void btnAddItem_Click(object sender, EventArgs e)
        {
            if (txtItemName.Text.Trim() == "")
            {
                MessageBox.Show("Enter the name of the item.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DataRow dr = dtItems.NewRow();
            dr["NODE_NAME"] = txtItemName.Text.Trim();
            dr["CLASS_NAME"] = cboItemClass.Text;
            dr["PROGRESS_PERCENTAGE"] = 0;
            dtItems.Rows.Add(dr);
            NumberItems();
            txtItemName.Text = "";
            txtItemName.Focus();
        }

        private void txtItemName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Keeps the Enter key from reaching the text box, then adds the item as the button
                // would.
                e.SuppressKeyPress = true;
                btnAddItem_Click(sender, e);
            }
        }

        private void btnRemoveItem_Click(object sender, EventArgs e)
        {
            if (xtlItems.FocusedNode == null) return;
            // Finds the row by the focused node's code; single quotes are doubled so that the code
            // fits inside the filter string.
            DataRow[] arrRows = dtItems.Select("NODE_CODE='" + xtlItems.FocusedNode["NODE_CODE"].ToString().Replace("'", "''") + "'");
            if (arrRows.Length == 0) return;
            // Only the first match is removed, and the remaining rows are renumbered: removing
            // 0002 of three turns the old 0003 into 0002.
            dtItems.Rows.Remove(arrRows[0]);
            NumberItems();
        }

        private void cboItemClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A plan has one item class, so in Add mode a new choice relabels every listed item.
            // In View mode the selection ShowPlan makes must not change the rows.
            if (oOpMode != Tools.OperationMode.Add) return;
            foreach (DataRow dr in dtItems.Rows)
                dr["CLASS_NAME"] = cboItemClass.Text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only Add mode saves; a failed save keeps the form open with its entries.
            if (oOpMode == Tools.OperationMode.Add)
            {
                if (CreatePlan() != 1) return;
                DialogResult = DialogResult.OK;
            }
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Methods
        private void FillItemClasses()
        {
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            // A failure throws to Load's handler.
            if (oTools.GetData("SELECT ITEM_CLASS_ID, CLASS_NAME FROM CBS_ITEM_CLASS_MSTR ORDER BY CLASS_NAME", ref oDs, ref sErr) != 1)
                throw new Exception(sErr);
            cboItemClass.DisplayMember = "CLASS_NAME";
            cboItemClass.ValueMember = "ITEM_CLASS_ID";
            cboItemClass.DataSource = oDs.Tables[0];
            // No class is preselected, so CreatePlan refuses to save until one is chosen.
            cboItemClass.SelectedIndex = -1;
        }

        /// <summary>
        /// The parent's child counter plus one, as frmAddLevel numbers a new child (a parent with
        /// no stored count counts as 1).
        /// </summary>
        private int NextChildCount()
        {
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            if (oTools.GetData("SELECT SUB_LEVEL_MAX_COUNT FROM CBS_LEVELS WHERE NODE_ID=@p0 AND CBS_ID=@p1", ref oDs, ref sErr, iNodeId, iCBS_ID) != 1)
                throw new Exception(sErr);
            // A missing parent row is treated as an error, not as a count of zero.
            if (oDs.Tables[0].Rows.Count == 0)
                throw new Exception("Failed to retrive parent levels details.");
            object oCount = oDs.Tables[0].Rows[0]["SUB_LEVEL_MAX_COUNT"];
            // Example: a stored 4 returns 5; a null count returns 2.
            return (oCount == DBNull.Value ? 1 : Convert.ToInt32(oCount)) + 1;
        }

        /// <summary>Codes the listed items in order under the plan: plan code plus 0001, 0002...</summary>
        private void NumberItems()
        {
            // Codes follow row order, so every add or remove rewrites all of them: with plan code
            // P, three rows become P.0001, P.0002 and P.0003.
            for (int i = 0; i < dtItems.Rows.Count; i++)
                dtItems.Rows[i]["NODE_CODE"] = sPlanCode + "." + (i + 1).ToString().PadLeft(4, '0');
        }

        /// <summary>Shows the plan's name, and its items with their class, in sequence.</summary>
        private void ShowPlan()
        {
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            // Reads the name only; if the plan row is not found, the name stays blank.
            if (oTools.GetData("SELECT NODE_NAME FROM CBS_LEVELS WHERE NODE_ID=@p0 AND CBS_ID=@p1", ref oDs, ref sErr, iNodeId, iCBS_ID) != 1)
                throw new Exception(sErr);
            if (oDs.Tables[0].Rows.Count > 0)
                txtPlanName.Text = oDs.Tables[0].Rows[0]["NODE_NAME"].ToString();

            // Lists only children with NODE_TYPE 2; the left joins keep an item that has no
            // details row, with an empty class.
            if (oTools.GetData("SELECT CL.NODE_ID, CL.NODE_CODE, CL.NODE_NAME, CM.CLASS_NAME, CID.ITEM_CLASS_ID, CL.PROGRESS_PERCENTAGE FROM CBS_LEVELS CL " +
                "LEFT JOIN CBS_ITEM_DETAILS CID ON CID.ITEM_ID=CL.NODE_ID LEFT JOIN CBS_ITEM_CLASS_MSTR CM ON CM.ITEM_CLASS_ID=CID.ITEM_CLASS_ID " +
                "WHERE CL.PARENT_NODE_ID=@p0 AND CL.CBS_ID=@p1 AND CL.NODE_TYPE=2 ORDER BY CL.SL_NO, CL.NODE_CODE", ref oDs, ref sErr, iNodeId, iCBS_ID) != 1)
                throw new Exception(sErr);
            foreach (DataRow dr in oDs.Tables[0].Rows)
            {
                // Values go in by position, matching the columns made in Load; a null progress
                // shows as 0.
                dtItems.Rows.Add(dr["NODE_ID"], dr["NODE_CODE"], dr["NODE_NAME"], dr["CLASS_NAME"], dr["PROGRESS_PERCENTAGE"] == DBNull.Value ? 0 : dr["PROGRESS_PERCENTAGE"]);
                // The first row that has a class sets the combo; later rows do not change it.
                if (cboItemClass.SelectedIndex < 0 && dr["ITEM_CLASS_ID"] != DBNull.Value)
                    cboItemClass.SelectedValue = dr["ITEM_CLASS_ID"];
            }
        }

        /// <summary>
        /// Writes the plan level, its items, their details and planned certificates, and the
        /// parent's child counter in one transaction, then updates the plan's percentage.
        /// Returns 1 on success and -1 after it has shown a message.
        /// </summary>
        private int CreatePlan()
        {
            string sErr = string.Empty;
            bool bInTrans = false;
            DataSet oDs = new DataSet();
            try
            {
                // Checks run in order and stop at the first failure, with focus moved to the field
                // concerned; nothing has been written yet.
                if (txtPlanName.Text.Trim() == "")
                {
                    MessageBox.Show("Enter the name of the plan.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtPlanName.Focus();
                    return -1;
                }
                if (cboItemClass.SelectedIndex < 0)
                {
                    MessageBox.Show("Select the item class of the plan.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    cboItemClass.Focus();
                    return -1;
                }
                if (dtItems.Rows.Count == 0)
                {
                    MessageBox.Show("Add the items of the plan.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtItemName.Focus();
                    return -1;
                }
                int iClassId = Convert.ToInt32(cboItemClass.SelectedValue);
                string sPlanName = txtPlanName.Text.Trim();

                // The parent is read again, so that a child added meanwhile is counted.
                if (oTools.GetData("SELECT NODE_STRING, SUB_LEVEL_MAX_COUNT, (SELECT MAX(SL_NO) FROM CBS_LEVELS WHERE PARENT_NODE_ID=@p0 AND CBS_ID=@p1) MAX_SL_NO FROM CBS_LEVELS WHERE NODE_ID=@p0 AND CBS_ID=@p1",
                    ref oDs, ref sErr, iNodeId, iCBS_ID) != 1 || oDs.Tables[0].Rows.Count == 0)
                    throw new Exception("Failed to retrive parent levels details. " + sErr);
                DataRow drParent = oDs.Tables[0].Rows[0];
                // Same rule as NextChildCount. Example: a count of 4 and a highest sibling SL_NO
                // of 7 give segment 0005 and SL_NO 8; with no siblings SL_NO is 1.
                int iCount = (drParent["SUB_LEVEL_MAX_COUNT"] == DBNull.Value ? 1 : Convert.ToInt32(drParent["SUB_LEVEL_MAX_COUNT"])) + 1;
                int iSlNo = (drParent["MAX_SL_NO"] == DBNull.Value ? 0 : Convert.ToInt32(drParent["MAX_SL_NO"])) + 1;
                // The codes shown so far may be stale, so they are rebuilt from the fresh count
                // before anything is written.
                sPlanCode = sNodeCode + "." + iCount.ToString().PadLeft(4, '0');
                NumberItems();
                // Path text of the plan: the parent's path, then --> and the plan name. Each item
                // adds --> and its own name.
                string sPlanString = drParent["NODE_STRING"].ToString() + "-->" + sPlanName;

                // One node and one level id for the plan, and one each for every item.
                int iNextNodeId = 0, iNextLevelsId = 0;
                // Each returned value is used as the first of Rows.Count + 1 consecutive ids: with
                // 3 items and 100 returned, the plan gets 100 and the items get 101 to 103. Both
                // reservations are made before the transaction begins.
                if (oCBSTools.Get_Set_Of_Next_IDs("CBS_COUNTERS", "NEXT_NODE_ID", dtItems.Rows.Count + 1, ref iNextNodeId) != 1
                    || oCBSTools.Get_Set_Of_Next_IDs("CBS_COUNTERS", "NEXT_CBS_LEVELS_ID", dtItems.Rows.Count + 1, ref iNextLevelsId) != 1)
                    throw new Exception("Failed to get the next ids.");
                int iPlanNodeId = iNextNodeId;

                // The certificates linked to the class, planned for every item.
                DataSet oDsLinks = new DataSet();
                // Read once, before the transaction, and reused for every item.
                if (oTools.GetData("SELECT L.CERT_ID, L.CERT_REFERENCE_TYPE, L.GROUP_CHAR_ID, C.CERT_CODE FROM CBS_CERTIFICATE_ICLASS_LINK L INNER JOIN CBS_CERTIFICATES_MSTR C ON C.CERT_ID=L.CERT_ID WHERE L.ITEM_CLASS_ID=@p0 ORDER BY L.SEQUENCE_NO",
                    ref oDsLinks, ref sErr, iClassId) != 1)
                    throw new Exception(sErr);

                // From here on a failure rolls back; bInTrans tells the catch block whether there
                // is a transaction to undo.
                if (oTools.DBTransaction("B", ref sErr) != 1) throw new Exception(sErr);
                bInTrans = true;

                // The plan row: type 0, SUB_LEVEL_MAX_COUNT set to the number of items, and placed
                // after the parent's existing children by iSlNo.
                Run("INSERT INTO CBS_LEVELS (CBS_LEVELS_ID,NODE_ID,CBS_ID,PARENT_NODE_ID,NODE_CODE,NODE_NAME,NODE_TYPE,NODE_STRING,NODE_STATUS,PROGRESS_PERCENTAGE,SUB_LEVEL_MAX_COUNT,LAST_EDITED_BY,LAST_EDITED_ON,ISSUE_LEVEL,SL_NO,NODE_LEVEL_NO) " +
                    "VALUES (@p0,@p1,@p2,@p3,@p4,@p5,0,@p6,0,0,@p7,@p8,NOW(),0,@p9,@p10)",
                    iNextLevelsId, iPlanNodeId, iCBS_ID, iNodeId, sPlanCode, sPlanName, sPlanString, dtItems.Rows.Count, oTools.LoginName, iSlNo, iNodeLevelNo + 1);

                for (int i = 0; i < dtItems.Rows.Count; i++)
                {
                    int iItemId = iPlanNodeId + 1 + i;
                    string sItemName = dtItems.Rows[i]["NODE_NAME"].ToString();
                    // Each item: type 2, the plan as its parent, SL_NO in list order from 1, and
                    // NODE_LEVEL_NO two below the selected level.
                    Run("INSERT INTO CBS_LEVELS (CBS_LEVELS_ID,NODE_ID,CBS_ID,PARENT_NODE_ID,NODE_CODE,NODE_NAME,NODE_TYPE,NODE_STRING,NODE_STATUS,PROGRESS_PERCENTAGE,SUB_LEVEL_MAX_COUNT,LAST_EDITED_BY,LAST_EDITED_ON,ISSUE_LEVEL,SL_NO,NODE_LEVEL_NO) " +
                        "VALUES (@p0,@p1,@p2,@p3,@p4,@p5,2,@p6,0,0,0,@p7,NOW(),0,@p8,@p9)",
                        iNextLevelsId + 1 + i, iItemId, iCBS_ID, iPlanNodeId, dtItems.Rows[i]["NODE_CODE"].ToString(), sItemName, sPlanString + "-->" + sItemName, oTools.LoginName, i + 1, iNodeLevelNo + 2);
                    // Every item gets the plan's single class.
                    Run("INSERT INTO CBS_ITEM_DETAILS (ITEM_ID,CBS_ID,ITEM_CLASS_ID,ITEM_STATUS,ITEM_PROGRESS,LAST_EDITED_BY,LAST_EDITED_ON) VALUES (@p0,@p1,@p2,0,0,@p3,NOW())",
                        iItemId, iCBS_ID, iClassId, oTools.LoginName);
                    foreach (DataRow drLink in oDsLinks.Tables[0].Rows)
                    {
                        // Category and numbers as the Excel import writes them: 0 a certificate of
                        // the item (numbered by the item), 2 one of the whole class (reference type 1
                        // with no group characteristic, numbered by the class), 1 one of a group
                        // (numbered by the group characteristic).
                        string sRefType = drLink["CERT_REFERENCE_TYPE"].ToString();
                        // Example: reference type 0 gives 0; type 1 with group 0 gives 2; type 1
                        // with any other group, or any other type, gives 1.
                        int iCategory = sRefType == "0" ? 0 : (sRefType == "1" && drLink["GROUP_CHAR_ID"].ToString() == "0" ? 2 : 1);
                        string sKey = iCategory == 0 ? iItemId.ToString() : (iCategory == 2 ? iClassId.ToString() : drLink["GROUP_CHAR_ID"].ToString());
                        string sPrefix = iCategory == 0 ? "S" : "M";
                        // Example with CBS 7, certificate 12, item 345, category 0 and code C:
                        // CERT_NO is SX7X12X345 and USER_CERT_NO is S712345 (C).
                        Run("INSERT INTO CBS_ITEM_CERTIFICATES (ITEM_ID,CBS_ID,ITEM_CLASS_ID,CERT_ID,CERT_STATUS,LAST_EDITED_ON,LAST_EDITED_BY,CERT_CATEGORY,CERT_NO,USER_CERT_NO) VALUES (@p0,@p1,@p2,@p3,0,NOW(),@p4,@p5,@p6,@p7)",
                            iItemId, iCBS_ID, iClassId, drLink["CERT_ID"], oTools.LoginName, iCategory,
                            sPrefix + "X" + iCBS_ID + "X" + drLink["CERT_ID"] + "X" + sKey, sPrefix + iCBS_ID + drLink["CERT_ID"] + sKey + " (" + drLink["CERT_CODE"] + ")");
                    }
                }

                // Stores the segment used for this plan, so the parent's next child takes the one
                // after it.
                Run("UPDATE CBS_LEVELS SET SUB_LEVEL_MAX_COUNT=@p0 WHERE NODE_ID=@p1 AND CBS_ID=@p2", iCount, iNodeId, iCBS_ID);

                // Cleared before the commit call, so the catch block issues no rollback once a
                // commit has been attempted.
                bInTrans = false;
                if (oTools.DBTransaction("C", ref sErr) != 1) throw new Exception(sErr);

                // Runs after the commit, outside the transaction. Its result is not checked, so
                // the plan stays saved and success is reported either way.
                oCBSTools.UpdateNodePercentage(iPlanNodeId, iCBS_ID, 0, ref sErr);
                MessageBox.Show("Plan " + sPlanCode + " created with " + dtItems.Rows.Count + " item(s).", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 1;
            }
            catch (Exception exc)
            {
                // Rolls back only when the transaction was begun and the commit was not yet
                // attempted; the rollback's own error is ignored, and the original message is
                // shown.
                if (bInTrans)
                {
                    string sRollbackErr = string.Empty;
                    oTools.DBTransaction("R", ref sRollbackErr);
                }
                MessageBox.Show("Failed to create the plan. " + exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
        }

        private void Run(string sSql, params object[] oArgs)
        {
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            if (oTools.GetData(sSql, ref oDs, ref sErr, oArgs) != 1)
                throw new Exception(sErr);
        }
        #endregion
    }
}
