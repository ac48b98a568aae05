/*
 * Collects a name and a level-or-group choice for one node of a breakdown tree stored in
 * CBS_LEVELS, and in Add mode inserts it under a parent node. The constructor takes the shared
 * tools, the levels DataSet and the mode, and Load fills the fields and enables controls by mode.
 * OK and Save both call CreateLevel while iNode_ID is 0. OK then closes the form, while Save
 * clears the name so another sibling can be added.
 */
using System;
using System.Data;
using System.Windows.Forms;


using Shared;
using WSecurity;
namespace CertificationBreakdownStructure
{
    public partial class frmAddLevel : Form
    {
        #region Variables

        private Shared.Tools oTools;
        /// <summary>
        /// Built in Load from oTools, so it is null until the form loads; CreateLevel needs it for
        /// ids, dates and percentages.
        /// </summary>
        private Tools oCBSTools;
        /// <summary>
        /// Table 0 is searched by primary key in ShowDetails and filtered through its DefaultView
        /// in CreateLevel.
        /// </summary>
        DataSet oDsLevels = new DataSet();
        /// <summary>
        /// iNode_ID 0 means a node is still to be created, and it also receives the new id during
        /// CreateLevel; iParent_ID is only set in Add mode.
        /// </summary>
        int iCBS_ID = 0, iNode_ID = 0, iParent_ID = 0;
        Tools.OperationMode oOpMode = Tools.OperationMode.View;

        private int iCBSLevelID = 0;
        int iNODE_LEVEL_NO = 0;

        /// <summary>
        /// Read in Load, so it has to be set before the form is shown; when true in Add mode the
        /// choice is locked to group.
        /// </summary>
        public bool bAllowGrpOnly = false;

        #endregion

        #region Constructors
        public frmAddLevel()
        {
            InitializeComponent(); 
        }

        /// <summary>
        /// In Add mode the current node becomes the parent and iNode_ID stays 0, which routes OK
        /// and Save to CreateLevel; in Update or View mode it is the node whose details Load
        /// displays.
        /// </summary>
        public frmAddLevel(ref Shared.Tools roTools, ref DataSet oDsLev, int iCBSID, int iCurrentNodeID, int iCBSLevel_ID, int iNodeLevelNo, Tools.OperationMode oMode)
        {
            InitializeComponent();

            oTools = roTools;
            oDsLevels = oDsLev;
            iCBS_ID = iCBSID;
            
            oOpMode = oMode;
            iNODE_LEVEL_NO = iNodeLevelNo;
            if (oMode == Tools.OperationMode.Add)
            {
                iNode_ID = 0;
                iParent_ID = iCurrentNodeID;
            }
            else if (oMode == Tools.OperationMode.Update || oMode == Tools.OperationMode.View)
            {
                iNode_ID = iCurrentNodeID ;
                iParent_ID = 0;
            }
            iCBSLevelID = iCBSLevel_ID;
        }
        #endregion

        #region Events

        private void frmAddLevel_Load(object sender, EventArgs e)
        {
            try
            {
                // Created here, after the constructor has set oTools; any exception below,
                // including one from the CWEI initialisation, is caught and ignored, so the form
                // still opens.
                oCBSTools = new Tools(ref oTools);
                // Clear leaves an empty name with level selected, which stays on screen if no
                // matching row is found.
                if (iNode_ID > 0)
                {
                    Clear();
                    ShowDetails();
                }
                if (oOpMode == Tools.OperationMode.View)
                {
                    txtLevel.Enabled = false;
                    pnType.Enabled = false;
                }
                if (oOpMode == Tools.OperationMode.Update)
                {
                    txtLevel.Focus();
                    pnType.Enabled = false;
                }
                if (oOpMode == Tools.OperationMode.Add)
                {
                    txtLevel.Focus();
                    pnType.Enabled = true;
                    if (bAllowGrpOnly)
                    {
                        pnType.Enabled = false;
                        rdbGroup.Checked = true;
                        rdbLevel.Checked = false;
                    }
                }


                #region Init CWEI Manager
                // ***** Init CWEI Manager ***** \\
                CWEIManager oEIMgr = null;
                object objForm = null;
                string sAppDomainPath = string.Empty;

                oEIMgr = new CWEIManager(ref oTools);
                objForm = this;
                sAppDomainPath = string.Empty;
                oEIMgr.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref objForm, ref sAppDomainPath);
                #endregion

            
            }catch{}
        }

        void Clear()
        {
          
            txtLevel.Text = "";
            rdbGroup.Checked = false;
            rdbLevel.Checked = true;
        }
        /// <summary>
        /// Rows.Find on iCBSLevelID needs a primary key on table 0; a missing key or a non-numeric
        /// NODE_TYPE throws and is shown as a warning.
        /// </summary>
        void ShowDetails()
        {
            try
            {
                DataRow dr = null;
                if (oDsLevels != null && oDsLevels.Tables.Count > 0 && oDsLevels.Tables[0].Rows.Count > 0)
                {

                    dr = oDsLevels.Tables[0].Rows.Find(iCBSLevelID);
                    if (dr != null)
                    {
                        txtLevel.Text = dr["NODE_NAME"].ToString();
                        // A null or empty NODE_TYPE keeps the state set by Clear; a value other
                        // than 0 or 1 leaves both buttons unchecked.
                        if ((dr["NODE_TYPE"] != DBNull.Value & dr["NODE_TYPE"].ToString() !=""))
                        {
                            rdbGroup.Checked = false;
                            rdbLevel.Checked = false;
                            if (Convert.ToInt32(dr["NODE_TYPE"].ToString()) == 0) //LEVEL
                            {
                                rdbLevel.Checked = true;
                            }
                            else if (Convert.ToInt32(dr["NODE_TYPE"].ToString()) == 1) //Group
                            {
                                rdbGroup.Checked = true;

                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
            }


        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// iRetVal starts at 1, so View mode or an existing node closes at once; a CreateLevel
        /// result other than 1 keeps the form open with the name still entered.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                int iRetVal = 1;
                if (oOpMode != Tools.OperationMode.View)
                {
                    if (iNode_ID == 0)
                    {
                       iRetVal= CreateLevel();
                    }
                    if (iRetVal != 1)
                      return;
                }
                Close();
            }
            catch (Exception exc)
            {
               MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
            
            }
        }
        /// <summary>
        /// Returns -1 after a warning for an empty name, a duplicate group name or any exception,
        /// and otherwise the result of ExecuteSQL, which counts as success only when it is 1.
        /// </summary>
        int CreateLevel()
        {
            try
            {
                int iCBS_LEVELS_ID = 0;
                string sErr = string.Empty;
                string[] sSql = new string[2];
                string[] sOut = new string[2];

                int iNode_Type = 0;//0-Level,1-Group
                string sCode = string.Empty, sString = string.Empty;

                int iRet = -1;
                int iMaxLevelCount = 0;
                int iSL_NO = -1;
                DataSet oDsSlNo = new DataSet();

                // The new node sits one level below the one passed in; a child of a level-2 node
                // gets NODE_LEVEL_NO 3.
                int iNodeLevelNo = iNODE_LEVEL_NO + 1;

                if (txtLevel.Text.Trim() == "")
                {
                    if (rdbGroup.Checked == true)
                    {
                     MessageBox.Show(WMsg.MsgManager.GetMessage("M_1811"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                     return -1;
                    }

                 MessageBox.Show(WMsg.MsgManager.GetMessage("M_1931"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return -1;
                }

                if (rdbGroup.Checked == true)
                    iNode_Type = 1;


                if (oDsLevels != null && oDsLevels.Tables.Count > 0 && oDsLevels.Tables[0].Rows.Count > 0)
                {

                    if (iNode_Type == 1)// wont give the same name for group, not applicable to level as the level name should be same in different locations too.
                    {
                        // The DefaultView belongs to the table and is shared, so each filter is
                        // copied out with ToTable and then replaced with NODE_ID<>-999 before the
                        // next use.
                        oDsLevels.Tables[0].DefaultView.RowFilter = "NODE_NAME='" + oTools.CompileSQL(txtLevel.Text).Trim() + "' and NODE_TYPE=1";
                        oDsLevels.AcceptChanges();
                        DataTable dt = oDsLevels.Tables[0].DefaultView.ToTable();
                        dt.AcceptChanges();

                        if (dt.Rows.Count > 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4146"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return -1;
                        }

                        oDsLevels.Tables[0].DefaultView.RowFilter = "NODE_ID<>-999";
                        oDsLevels.AcceptChanges();
                    }

                    oDsLevels.Tables[0].DefaultView.RowFilter = "NODE_ID<>-999";
                    oDsLevels.AcceptChanges();

                    // Copies the parent row out of the view; if it is missing, the method throws
                    // and the catch shows the message and returns -1.
                    oDsLevels.Tables[0].DefaultView.RowFilter = "NODE_ID=" + iParent_ID;
                    oDsLevels.AcceptChanges();

                    DataTable dtParent = oDsLevels.Tables[0].DefaultView.ToTable();
                    dtParent.AcceptChanges();

                    oDsLevels.Tables[0].DefaultView.RowFilter = "NODE_ID<>-999";
                    oDsLevels.AcceptChanges();

                    if (dtParent != null && dtParent.Rows.Count > 0)
                    {
                        sString = dtParent.Rows[0]["NODE_STRING"].ToString();
                        sCode = dtParent.Rows[0]["NODE_CODE"].ToString();

                        // A null or empty SUB_LEVEL_MAX_COUNT counts as 1, so the first child of
                        // such a parent gets suffix 0002.
                        if (dtParent.Rows[0]["SUB_LEVEL_MAX_COUNT"] != DBNull.Value && dtParent.Rows[0]["SUB_LEVEL_MAX_COUNT"].ToString() != "")
                        {
                            iMaxLevelCount = Convert.ToInt32(dtParent.Rows[0]["SUB_LEVEL_MAX_COUNT"].ToString());
                        }
                        else
                        {
                            iMaxLevelCount = 1;
                        }

                    }
                    else
                    {
                        throw new Exception("Failed to retrive parent levels details.");
                    }

                    // Each call takes the next value of a counter column in CBS_COUNTERS; the new
                    // node id lands in the iNode_ID field, which is why it is reset to 0 after
                    // success and in the catch, otherwise the next Save would call UpdateLevel.
                    iRet = oCBSTools.Get_NextCBSObject_ID("NEXT_NODE_ID", "CBS_COUNTERS", ref iNode_ID, ref sErr);

                    if (iRet == -1)
                    {
                        if (iRet != 1)
                            throw new Exception(sErr);
                    }

                    iRet = oCBSTools.Get_NextCBSObject_ID("NEXT_CBS_LEVELS_ID", "CBS_COUNTERS", ref iCBS_LEVELS_ID, ref sErr);
                    if (iRet == -1)
                    {
                        if (iRet != 1)
                            throw new Exception(sErr);
                    }

                    // A parent with NODE_CODE 1.0003, NODE_STRING Site-->Block and
                    // SUB_LEVEL_MAX_COUNT 4 gives count 5, code 1.0003.0005 and path
                    // Site-->Block-->name; PadLeft only pads, so a count above 9999 yields five
                    // digits.
                    iMaxLevelCount = iMaxLevelCount + 1;

                    sString = sString + "-->" + txtLevel.Text;
                    sCode = sCode + "." + iMaxLevelCount.ToString().PadLeft(4, '0');

                    // SL_NO becomes one more than the largest among siblings in the same CBS, or 1
                    // when there are none or the maximum is null, so the new node is numbered
                    // after its siblings.
                    sSql[0] = "*, Select max(SL_NO) SL_NO from CBS_LEVELS where PARENT_NODE_ID=" + iParent_ID + " and CBS_ID=" + iCBS_ID;

                    iRet = oTools.GetData(oTools.Native, sSql, ref oDsSlNo, ref sErr);
                    if (iRet != 1)
                        throw new Exception("Failed to retrive parent Level details. Error :" + sErr);


                    if (oDsSlNo != null && oDsSlNo.Tables.Count > 0 && oDsSlNo.Tables[0].Rows.Count > 0)
                    {
                        if (oDsSlNo.Tables[0].Rows[0]["SL_NO"] != DBNull.Value && oDsSlNo.Tables[0].Rows[0]["SL_NO"].ToString() != "")
                        {
                            iSL_NO = Convert.ToInt32(oDsSlNo.Tables[0].Rows[0]["SL_NO"].ToString()) + 1;
                        }
                        else
                        {
                            iSL_NO = 1;
                        }
                    }
                    else
                    {
                        iSL_NO = 1;
                    }

                    // Both statements go to ExecuteSQL together: the insert stores the node with
                    // status 0 and its own SUB_LEVEL_MAX_COUNT of 0, and the update records the
                    // suffix just used on the parent so the next sibling takes the following
                    // number.
                    sSql[0] = "insert into CBS_LEVELS(CBS_LEVELS_ID,NODE_ID,CBS_ID,PARENT_NODE_ID,NODE_CODE,NODE_NAME,NODE_TYPE,NODE_STRING,NODE_STATUS,SUB_LEVEL_MAX_COUNT,LAST_EDITED_BY,LAST_EDITED_ON,ISSUE_LEVEL,SL_NO,NODE_LEVEL_NO) VALUES(" + iCBS_LEVELS_ID + "," + iNode_ID + "," + iCBS_ID + "," + iParent_ID + ",'" + oTools.CompileSQL(sCode).Trim() + "','" + oTools.CompileSQL(txtLevel.Text).Trim() + "'," + iNode_Type + ",'" + oTools.CompileSQL(sString).Trim() + "',0,0,'" + oTools.LoginName + "','" + oCBSTools.GetDate() + "',0," + iSL_NO + "," + iNodeLevelNo + ")";

                    sSql[1] = "Update CBS_LEVELS set SUB_LEVEL_MAX_COUNT =" + iMaxLevelCount + " Where NODE_ID=" + iParent_ID;

                    sErr = "";

                  iRet =oTools.ExecuteSQL(oTools.Native,sSql,ref sOut ,ref sErr);
                   

                   if (iRet == -1)
                   {
                       throw new Exception("Failed to create Level/Group. Error" + sErr);
                   }

                   // On success the parent's percentage is updated, a confirmation is shown, and
                   // the levels are reloaded so the next duplicate check and parent lookup see the
                   // new row.
                   if (iRet == 1)
                   {
                       oCBSTools.UpdateNodePercentage(iParent_ID, iCBS_ID, 0, ref sErr);
                       MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2025"), 2100109, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                       RefreshDataSet();
                       iNode_ID = 0;
                   }
                    return iRet;               
                }
                else
                {
                    throw new Exception("Failed to retrive parent levels details.");
                }
            }
            catch (Exception exc)
            {
                iNode_ID = 0;
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
        }
        int UpdateLevel()
        {
            try
            {
                return 1;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
        }

        /// <summary>
        /// Runs on every activation, so returning to the dialog puts the caret back in the name box
        /// in Add and Update modes.
        /// </summary>
        private void frmAddLevel_Activated(object sender, EventArgs e)
        {
            if (oOpMode == Tools.OperationMode.Update || oOpMode == Tools.OperationMode.Add)
            {
                txtLevel.Focus();
            }
        }

        #endregion

        #region Save + New button
        /// <summary>
        /// Reloads every CBS_LEVELS row of the current CBS ordered by SL_NO, joined to
        /// CBS_ITEM_DETAILS for ITEM_CLASS_ID, with NODE_STATUS 0, 1 and 2 turned into text; a
        /// failure is caught and ignored.
        /// </summary>
        void RefreshDataSet()
        {
            string[] sSql = new string[1];
            int iRet = -1;
            string sErr = string.Empty;
            try
            {
                sSql[0] = "*,SELECT  '' NODE_TYPE_ICON,CL.* ,CID.ITEM_CLASS_ID, CASE CL.NODE_STATUS WHEN 0 THEN 'Created' WHEN 1 THEN 'Processing' WHEN 2 THEN 'Completed' END AS NODE_STATUS_STR from CBS_LEVELS CL Left Outer Join CBS_ITEM_DETAILS CID  on CL.NODE_ID=CID.ITEM_ID Where CL.CBS_ID = " + iCBS_ID + " Order By SL_NO";
                iRet = oTools.GetData(oTools.Native, sSql, ref oDsLevels, ref sErr);
                if (iRet != 1)
                    throw new Exception(sErr);

               

            }
            catch
            {
               
            }
        }
        /// <summary>
        /// Unlike btnOK_Click the form stays open, and only the name is cleared on success, so the
        /// type choice and parent carry over to the next sibling.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                int iRetVal = 1;
                if (oOpMode != Tools.OperationMode.View)
                {
                    if (iNode_ID == 0)
                    {
                        iRetVal = CreateLevel();
                    }
                    else
                    {
                        iRetVal = UpdateLevel();
                    }
                    if (iRetVal != 1)
                        return;
                }
                txtLevel.Text = "";
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
        }
        #endregion
    }
}
