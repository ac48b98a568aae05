/*
 * Handles the main form's file, edit, tree and navigation-bar actions: saving, refreshing,
 * clearing, entering edit mode, adding levels, creating plans, opening detail dialogs, printing
 * certificates and closing. Edit mode rests on a lock kept in CBS_HEADER. tsbEdit_Click writes the
 * login name and time into LOCKED_BY and LOCKED_ON and sets the mode to Edit, Save blanks both
 * columns and sets the mode back to None, and FormClosing offers Save while tsbSave is enabled.
 * Most actions first pass two rights checks, general ChangeRequest security and then per-CBS
 * rights, before they touch data. SaveTreeGridState and LoadTreeGridState share iSelNodes and wrap
 * each DisplayDetails reload in that order, so expanded nodes open again afterwards.
 */
#region NameSpaces
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using WSecurity;
#endregion

namespace CertificationBreakdownStructure
{
    #region FrmCBSMain
    public partial class frmCBSMain : Form
    {
        #region Menu - File

        /// <summary>
        /// Delegates to Save so the toolbar button and the close prompt run the same lock-release
        /// path.
        /// </summary>
        private void tsbSave_Click(object sender, EventArgs e)
        {
            Save();            
        }

        #region Save
        /// <summary>
        /// Returns early when no CBS is loaded (id below 1). Only in Edit mode does it touch the
        /// database, and the only thing it writes is the blanked lock columns, so "saving" here
        /// means ending the edit session and handing the record back to other users.
        /// </summary>
        private void Save()
        {
            try
            {
                if (iCBS_ID < 1)
                {
                    return;
                }

                int iFlag = 0;
                string[] strSQLUpdate = new string[1];
                string[] strSQLResult = new string[1];
                string sErrDescription = string.Empty;

                #region Check CBS Rights

                // bRight is a form-level field shared with the other handlers, so it is reset here
                // and then holds the result of the latest check.
                bRight = false;

                // First gate is the general permission to Add on the ChangeRequest object. A
                // denial that comes with an empty description returns without any message.
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.ChangeRequest, -1, oTools.LoginName, CSecurity.SecurityAccess.Add, ref sErrDescription);
                if (!bRight)
                {
                    if (sErrDescription.Trim().Length > 0)
                        MessageBox.Show(sErrDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Second gate is the user's rights on this particular CBS, and both gates must
                // pass. The same pair of checks opens most handlers in this file.
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrDescription);
                if (!bRight)
                {
                    if (sErrDescription.Trim().Length > 0)
                        MessageBox.Show(sErrDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                #endregion

                #region Release the edit lock

                if (eOperationMode == CBSOperationMode.Edit)
                {
                    // The lock is cleared with empty strings, not NULL, which matches the "" test
                    // that tsbEdit_Click uses to decide the record is free.
                    strSQLUpdate[0] = "Update CBS_HEADER set LOCKED_BY='' ,LOCKED_ON='' WHERE CBS_ID=" + iCBS_ID;

                    // ExecuteSQL signals success with 1. Any other value throws with its
                    // description, which the catch below shows, and the mode stays Edit so the
                    // user can try again.
                    iFlag = oTools.ExecuteSQL(oTools.Native, strSQLUpdate, ref strSQLResult, ref sErrDescription);
                    if (iFlag != 1) throw new Exception(sErrDescription);
                    eOperationMode = CBSOperationMode.None;
                }

                #endregion

                // Called after the mode change so buttons and fields reflect the new mode.
                EnableDisableObjects();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        private void RefreshRights()
        {
        }
        
        /// <summary>
        /// Reloads header and details for the loaded CBS while keeping the expanded nodes and the
        /// focused row. iNode stays -1 when nothing is selected, and in that case no refocus is
        /// attempted.
        /// </summary>
        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            int iNode=-1;
            try
            {
                Cursor.Current=Cursors.WaitCursor;
                if( iCBS_ID > 0)
                {
                    if(xtlLevels.Selection.Count > 0)
                    {
                        // Only the CBS_LEVELS_ID is kept across the reload, so the row can be
                        // looked up again by field value once DisplayDetails has refilled the
                        // tree.
                        iNode=Convert.ToInt32(xtlLevels.Selection[0]["CBS_LEVELS_ID"].ToString());
                    }
                    // State is captured before DisplayDetails and DisplayHeader reload the data,
                    // and restored right after them. Swapping the order would restore stale or
                    // empty state.
                    SaveTreeGridState();
                    DisplayDetails();
                    DisplayHeader();
                    LoadTreeGridState();
                    if(iNode != -1)
                    {
                        // If the row is gone after the reload or refocusing fails, the error is
                        // ignored so the refresh still finishes. The outer catch also swallows
                        // every error silently.
                        try
                        {
                            xtlLevels.Selection.Clear();
                            xtlLevels.FocusedNode = xtlLevels.FindNodeByFieldValue("CBS_LEVELS_ID", iNode);
                        }
                        catch
                        {
                        }
                    }

                }
            
                EnableDisableObjects();

            }
            catch(Exception)
            {
            }
            finally
            {
                // The wait cursor is reset in finally so it never sticks after an exception.
                Cursor.Current=Cursors.Default;              
            }
        }

        /// <summary>
        /// Resets the screen and sets the mode to None without writing to CBS_HEADER, so a lock
        /// taken by tsbEdit_Click is not released here. bRightsRetrived is cleared as well.
        /// </summary>
        private void tsbClear_Click(object sender, EventArgs e)
        {
            Clear_Screen();
            eOperationMode = CBSOperationMode.None;

            bRightsRetrived = false;

            EnableDisableObjects();
            
            // Set after EnableDisableObjects so this value wins over whatever that call chose for
            // the New button.
            tsbNew.Enabled = true;

        }

        #endregion

        #region Menu - Edit

        /// <summary>
        /// Takes the edit lock for the loaded CBS. It runs the rights checks, reads the current
        /// lock holder, and then either shows the locked banner or writes the user's own lock and
        /// switches to Edit mode.
        /// </summary>
        private void tsbEdit_Click(object sender, EventArgs e)
        {
                     
            try
            {
                int iFlag = 0;              
                DataSet oDsLockGet = new DataSet();
                bool bIsLocked = false;
                string strOldLockedBy = String.Empty;
                string strOldLockedOn = String.Empty;

                if (iCBS_ID < 1)
                {
                    return;
                }

                string[] strSQLFetch = new string[1];
                string[] strSQLUpdate = new string[1];

                string sErrDescription = string.Empty;

                #region Check CBS Rights

                bRight = false;

  
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.ChangeRequest, -1, oTools.LoginName, CSecurity.SecurityAccess.Add, ref sErrDescription);
                if (!bRight)
                {
                    if (sErrDescription.Trim().Length > 0)
                        MessageBox.Show(sErrDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrDescription);
                if (!bRight)
                {
                    if (sErrDescription.Trim().Length > 0)
                        MessageBox.Show(sErrDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                #endregion 
                #region Check whether document is locked

                // Reads the current lock holder and lock time for this CBS.
                strSQLFetch[0] = "*,SELECT " + 
                                 "LOCKED_BY,LOCKED_ON " +
                                 "FROM CBS_HEADER " +
                                 "WHERE CBS_ID =" + iCBS_ID;


                iFlag = oTools.GetData(oTools.Native, strSQLFetch, ref oDsLockGet, ref sErrDescription);

                // Row 0 is read as soon as a table comes back. An empty result throws here, and
                // the catch below shows that error as a message.
                if (oDsLockGet != null && oDsLockGet.Tables.Count > 0)
                {
                    strOldLockedBy = oDsLockGet.Tables[0].Rows[0]["LOCKED_BY"].ToString();
                    strOldLockedOn = oDsLockGet.Tables[0].Rows[0]["LOCKED_ON"].ToString();

                    // Only a lock held by a different login counts as locked. A lock under the
                    // user's own name is treated as free and is rewritten below with a fresh time
                    // when the mode is None.
                    if (strOldLockedBy != "" && strOldLockedBy != oTools.LoginName)
                    {
                        bIsLocked = true;
                        eOperationMode = CBSOperationMode.Locked;
                        pnlLocked1.Visible = true;
                        lblLocked.Visible = true;
                        WSecurity.Tools secTools=new  WSecurity.Tools(ref oTools);
                        // GetAdminAccess returning 1 marks an administrator, who also gets the
                        // lnkReleaseLock link to break the other user's lock.
                        iFlag = secTools.GetAdminAccess(oTools.LoginName,ref sErrDescription);
                        if(iFlag == 1)
                        {
                            lnkReleaseLock.Visible = true;
                            lnkReleaseLock.Enabled = true;
                        }
                        // LOCKED_ON must parse as a date. The label shows it with day, abbreviated
                        // month, four-digit year and a 12-hour clock with AM/PM. Text that does
                        // not parse throws into the catch after the mode and banner were already
                        // set to Locked.
                        lblLocked.Text = "This CRMS is locked for editing by the user, " + strOldLockedBy + " on " + Convert.ToDateTime(strOldLockedOn).ToString("dd-MMM-yyyy hh:mm tt");
                            eOperationMode = CBSOperationMode.Locked;
                    }
                }

                #endregion
                
                #region Get New Time

                // The lock is written only when no other user holds it and the form is in None
                // mode. Clicking Edit again while in Edit or Locked mode changes nothing.
                if (!bIsLocked)
                {
                    if (eOperationMode == CBSOperationMode.None)
                    {
                        // Single quotes in the login name are doubled so a name with an apostrophe
                        // stays inside the SQL literal. The time comes from oCBSTools.GetDate.
                        strSQLFetch[0] = "Update CBS_HEADER set LOCKED_BY='" + oTools.LoginName.Replace("'", "''") + "' " +
                            ",LOCKED_ON='" + oCBSTools.GetDate() + "' " +
                            "WHERE CBS_ID=" + iCBS_ID;

                        // strSQLUpdate is reused here only as the result buffer. A return value
                        // other than 1 throws, and the mode then stays None.
                        iFlag = oTools.ExecuteSQL(oTools.Native, strSQLFetch, ref strSQLUpdate, ref sErrDescription);
                        if (iFlag != 1) throw new Exception(sErrDescription);
                        eOperationMode = CBSOperationMode.Edit;
                    }
                }
                #endregion

                EnableDisableObjects();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
            
        }

        #endregion

        #region AddLevel
        /// <summary>
        /// Adds a child level under the selected tree node through frmAddLevel and then reselects
        /// the parent's last child. Unlike the other handlers it skips only when iCBS_ID is exactly
        /// 0.
        /// </summary>
        private void AddLevel()
        {

            try
            {
                if (iCBS_ID == 0) return;

                bRight = false;

                string[] strSQLFetch = new string[1];
                DataSet oDsHist = new DataSet();
                string sErrDescription = string.Empty;
                int iFalg = 0;
                bool bAllowGrpOnly = false;

                #region Check CBS Rights of the user

                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.ChangeRequest, -1, oTools.LoginName, CSecurity.SecurityAccess.Add, ref sErrDescription);
                if (!bRight)
                {
                    if (sErrDescription.Trim().Length > 0)
                        MessageBox.Show(sErrDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrDescription);
                if (!bRight)
                {
                    if (sErrDescription.Trim().Length > 0)
                        MessageBox.Show(sErrDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                #endregion
               
                // The selection is checked only after the rights checks, so a user without rights
                // gets the rights message even when nothing is selected.
                if (xtlLevels.Selection.Count < 1) return;

                // Only nodes with NODE_TYPE 0 may get children. Any other type shows message
                // M_4576 and stops.
                if (int.Parse(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) != 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4576"),oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                bAllowGrpOnly = false;

                // Get Selected Node Level No : 


                int iParent = int.Parse(xtlLevels.Selection[0]["NODE_ID"].ToString());
                // iParentIndex and iCBSLevelsID both hold the selected row's CBS_LEVELS_ID. The
                // second one is passed to the dialog and used for reselection.
                int iParentIndex = int.Parse(xtlLevels.Selection[0]["CBS_LEVELS_ID"].ToString());
                int iLevel = int.Parse(xtlLevels.Selection[0]["NODE_LEVEL_NO"].ToString());
                int iCBSLevelsID = int.Parse(xtlLevels.Selection[0]["CBS_LEVELS_ID"].ToString());

                #region Check Any Child Nodes are Items

                // Counts Item-type children of the selected NODE_ID within this CBS. For example,
                // 3 such children give CNT 3, which sets bAllowGrpOnly to true for the dialog. A
                // count of 0, a failed query or a NULL count leaves it false.
                strSQLFetch[0] = "*,select count(*) CNT from CBS_LEVELS where Parent_node_id =" + iParent + " and NODE_TYPE="+(int)CBSTreeNodes.Item+" and CBS_ID = " + iCBS_ID ;
               
                iFalg = oTools.GetData(oTools.Native, strSQLFetch , ref oDsHist, ref sErrDescription);

                if (iFalg == 1)
                {
                    if (oDsHist != null && oDsHist.Tables.Count > 0 && oDsHist.Tables[0].Rows.Count > 0)
                    {
                        if (oDsHist.Tables[0].Rows[0]["CNT"] != DBNull.Value && oDsHist.Tables[0].Rows[0]["CNT"].ToString() != "")
                        {
                            if (Convert.ToInt32(oDsHist.Tables[0].Rows[0]["CNT"].ToString()) > 0)
                            {
                                bAllowGrpOnly = true;
                            }
                        }
                    }
                }
               
                #endregion

                // Expansion is captured before the modal dialog because the tree is reloaded
                // afterwards.
                SaveTreeGridState();
                
                int Nod_Status=int.Parse(xtlLevels.Selection[0]["NODE_STATUS"].ToString());

                // The dialog gets the parent NODE_ID, CBS_LEVELS_ID and level number. The reload
                // that follows runs whatever the dialog outcome, including a cancel.
                frmAddLevel fAddLevel =
                    new frmAddLevel(ref oTools, ref oDsLevels, iCBS_ID, iParent, iCBSLevelsID, iLevel, Tools.OperationMode.Add);
                fAddLevel.bAllowGrpOnly = bAllowGrpOnly;
                fAddLevel.ShowDialog();

                DisplayDetails();
                LoadTreeGridState();

                // The parent's last child is selected on the expectation that the new level was
                // appended at the end. When the parent cannot be found or has no children, the
                // exception is swallowed and nothing is selected.
                try
                {
                    xtlLevels.Selection.Clear();
                    xtlLevels.FindNodeByFieldValue("CBS_LEVELS_ID", iCBSLevelsID).LastNode.Selected= true;
                    xtlLevels.FocusedNode=xtlLevels.Selection[0];
                }
                catch
                {
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message,oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }       
        #endregion

        #region SaveTreeGridState FocusedNodeState
        /// <summary>
        /// Fills iSelNodes for LoadTreeGridState. Slot 0 holds the selected row's CBS_LEVELS_ID and
        /// each later slot holds an expanded, visible row. For example, selection 12 with rows 3
        /// and 7 expanded gives [12, 3, 7]. Any exception stops the scan and keeps the ids gathered
        /// so far.
        /// </summary>
        private void SaveTreeGridState()
        {

            try
            {
                iSelNodes = new int[1];
                iSelNodes[0] = ((xtlLevels.Selection[0] != null) ? (Convert.ToInt32(xtlLevels.Selection[0]["CBS_LEVELS_ID"].ToString())) : 0);

                int iNode=0;

                int i = 0;
                    
                for(i=0; i < oDsLevels.Tables[0].Rows.Count; i++)
                {
                    iNode = -1;
                    DevExpress.XtraTreeList.Nodes.TreeListNode oNode = xtlLevels.FindNodeByFieldValue("CBS_LEVELS_ID", Convert.ToInt32(oDsLevels.Tables[0].Rows[i]["CBS_LEVELS_ID"].ToString()));
                    // Walks every row of oDsLevels table 0. A row with no matching node gives a
                    // null oNode, whose Expanded check throws and ends the scan early.
                    iNode = xtlLevels.GetVisibleIndexByNode(oNode);
                    
                    // Only nodes with a visible index of zero or more are recorded, so an expanded
                    // node hidden under a collapsed parent is not saved.
                    if(oNode.Expanded && iNode >= 0)
                    {
                        // Grows iSelNodes by one slot per expanded node and writes the id into the
                        // new last slot.
                        iSelNodes = (int[])oTools.ResizeArray(iSelNodes, iSelNodes.Length + 1);
                        iSelNodes[iSelNodes.Length-1] = Convert.ToInt32(oDsLevels.Tables[0].Rows[i]["CBS_LEVELS_ID"].ToString());
                    }
                }
                return;
            }
            catch
            {
            }
            
        }        
        #region LoadTreeGridState FocusedNodeState
        /// <summary>
        /// Reverses SaveTreeGridState. When iSelNodes is null it selects and scrolls to the first
        /// node. Otherwise it expands every listed id, including slot 0, so the previously selected
        /// node is expanded too. Ids no longer in the tree are skipped, and selection is left to
        /// the callers.
        /// </summary>
        private void LoadTreeGridState()
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode oNode = null;
            try
            {
                if (iSelNodes == null)
                {
                    if (xtlLevels.Nodes.FirstNode == null) return;
                    oNode = xtlLevels.Nodes.FirstNode;
                    xtlLevels.Selection.Clear();
                    xtlLevels.MakeNodeVisible(oNode);
                    oNode.Selected = true;
                    return;
                }
                foreach (int iNode in iSelNodes)
                {
                    oNode = xtlLevels.FindNodeByFieldValue("CBS_LEVELS_ID", iNode);
                    if (oNode != null)
                    {
                        oNode.Expanded = true;
                    }
                }
                return;
            }
            catch
            {
            }
        }
        #endregion
        #endregion
        #region Header -- Link Click:
        /// <summary>
        /// Opens the CBS properties dialog, in Update mode while editing and in View mode
        /// otherwise. bRight is always true at the mode test because each failed check has already
        /// returned.
        /// </summary>
        private void nbiProperties_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                if (iCBS_ID < 1) return;
                int iCBSID=-1;
                // iCBS_ID is kept in iCBSID and written back after Clear_Screen, so the header and
                // details reload for the same CBS whatever Clear_Screen does to the id.
                iCBSID=iCBS_ID;
                bRight = false;
                string sErrDescription = string.Empty;

                #region Check CBS Rights

                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.ChangeRequest, -1, oTools.LoginName, CSecurity.SecurityAccess.Add, ref sErrDescription);
                if (!bRight)
                {
                    if (sErrDescription.Trim().Length > 0)
                        MessageBox.Show(sErrDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrDescription);
                if (!bRight)
                {
                    if (sErrDescription.Trim().Length > 0)
                        MessageBox.Show(sErrDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                #endregion

                frmCBSDetails fCBSDetails;
                SaveTreeGridState();
                if (eOperationMode==CBSOperationMode.Edit && bRight)
                {
                    fCBSDetails = new frmCBSDetails(ref oTools, iCBS_ID, Tools.OperationMode.Update);
                    fCBSDetails.ShowDialog();

                    Clear_Screen();
                    iCBS_ID=iCBSID;

                    

                    // The header and details are reloaded only after an Update-mode dialog. View
                    // mode changes nothing, so nothing is reloaded.
                    DisplayHeader();
                    DisplayDetails();
                    LoadTreeGridState();
                    fCBSDetails.Dispose();
                }
                else
                {
                    fCBSDetails = new frmCBSDetails(ref oTools, iCBS_ID, Tools.OperationMode.View);
                    fCBSDetails.ShowDialog();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region tsmChooseColumns_Click
        /// <summary>
        /// Errors from the column chooser are ignored.
        /// </summary>
        private void tsmChooseColumns_Click(object sender, EventArgs e)
        {
            try
            {
                ShowColCustomization();
            }
            catch { }

        }
        #endregion

        #region ShowColCustomization
        /// <summary>
        /// Opens the column chooser of the active view, the tree list or the grid. Any other
        /// iActiveView value does nothing.
        /// </summary>
        private void ShowColCustomization()
        {
            try
            {
                if (iActiveView == (int)CBSViews.Tree)
                {
                    xtlLevels.ColumnsCustomization();
                }
                else if (iActiveView == (int)CBSViews.Grid)
                {
                    gvLevels.ColumnsCustomization();
                }
            }
            catch { }
        }
        #endregion

        #region nbiCreatePlan_LinkClicked
        /// <summary>
        /// Plans can be created only on NODE_TYPE 0 nodes. Any other type shows the information
        /// message M_4526.
        /// </summary>
        private void nbiCreatePlan_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                if (xtlLevels.Selection.Count < 1) return;

                if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 0)
                {
                    CreatePlan();
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4526"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch { }
        }
        #endregion

        #region CreatePlan
        /// <summary>
        /// Creates a plan under the selected node through frmCreatePlan. It refuses when the node
        /// already has a plan-level child, and after a successful dialog it reloads the tree and
        /// selects the parent's last child.
        /// </summary>
        private void CreatePlan()
        {
            try
            {
                string[] strFetch = new string[1];
                string[] strInsert = new string[1];
                string sErrDescription = string.Empty;
                int iFlag = -1;
                DataSet oDSPlanCheck = new DataSet();

                if (xtlLevels.Selection.Count < 1) return;

                int Parent = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
                int iParentIndex = Convert.ToInt32(xtlLevels.Selection[0]["CBS_LEVELS_ID"].ToString());
                string Parent_NodeCode = xtlLevels.Selection[0]["NODE_CODE"].ToString();
                int iCurrentLevelNo = Convert.ToInt32(xtlLevels.Selection[0]["NODE_LEVEL_NO"].ToString());


                // All four values must be set. A row with NODE_ID 0, level 0 or an empty code, or
                // no loaded CBS, returns without a message.
                if (!(Parent != 0 && iCBS_ID != 0 && Parent_NodeCode != "" && iCurrentLevelNo != 0)) return;

                bRight = false;

                #region 1: Check CBS Rights
                
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.ChangeRequest, -1, oTools.LoginName, CSecurity.SecurityAccess.Add, ref sErrDescription);
                if (!bRight)
                {
                    if (sErrDescription.Trim().Length > 0)
                        MessageBox.Show(sErrDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                

                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrDescription);
                if (!bRight)
                {
                    if (sErrDescription.Trim().Length > 0)
                        MessageBox.Show(sErrDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                #endregion

                // The node type is checked again after the rights checks, this time with its own
                // message M_4534, so the method stays guarded even when called from somewhere
                // other than nbiCreatePlan_LinkClicked.
                if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) != 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4534"),oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                #region 2: Check Already Node Has a Plan
                // In SQL LIKE each underscore matches exactly one character. Parent code 1.0001
                // therefore matches 1.0001.0002 but not 1.0001.12 or 1.0001.0002.0003. Only direct
                // children with exactly four characters after the dot are counted, and quotes in
                // the code are doubled.
                strFetch[0] = "*,select count(*) CNT from CBS_LEVELS where NODE_TYPE=0 and NODE_CODE like '" + Parent_NodeCode.Replace("'", "''") + ".____' AND CBS_ID=" + iCBS_ID;

                iFlag = oTools.GetData(oTools.Native, strFetch, ref oDSPlanCheck, ref sErrDescription);

                // The dialog is reached only when the query returns 1 and yields a row. A failed
                // query or an empty result ends the method with no message.
                if (iFlag == 1)
                {
                    if (oDSPlanCheck != null && oDSPlanCheck.Tables.Count > 0 && oDSPlanCheck.Tables[0].Rows.Count > 0)
                    {
                        if (oDSPlanCheck.Tables[0].Rows[0]["CNT"] != DBNull.Value && oDSPlanCheck.Tables[0].Rows[0]["CNT"].ToString() != "")
                        {
                            if (Convert.ToInt32(oDSPlanCheck.Tables[0].Rows[0]["CNT"].ToString()) > 0)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4533"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    else
                        return;

                #endregion

                    // Expansion is captured before the modal dialog so LoadTreeGridState can
                    // reopen it after the reload.
                    SaveTreeGridState();
                    

                    frmCreatePlan fPlan = new frmCreatePlan(ref oTools, iCBS_ID, Parent_NodeCode, Parent, iCurrentLevelNo, Tools.OperationMode.Add);
                    fPlan.ShowDialog();

                    // The reload runs only while a CBS is still loaded after the dialog closes.
                    if (iCBS_ID > 0)
                    {
                        DisplayDetails();
                        LoadTreeGridState();
                        xtlLevels.Selection.Clear();

                        try
                        {
                            xtlLevels.Selection.Clear();
                            // Selects the last child of the parent row, where the new plan is
                            // expected. Lookup failures are ignored.
                            xtlLevels.FindNodeByFieldValue("CBS_LEVELS_ID", iParentIndex).LastNode.Selected = true;
                            xtlLevels.FocusedNode= xtlLevels.Selection[0];
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region xtlLevels_DoubleClick
        /// <summary>
        /// Any error raised while opening the detail dialogs is swallowed here.
        /// </summary>
        private void xtlLevels_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                Details();
            }
            catch (Exception) { }
        }
        #endregion

        #region Details
        /// <summary>
        /// Opens the item or group detail dialog for the selected node, in Add mode while editing
        /// with rights and in View mode otherwise. Empty columns leave their values at -1, and
        /// iNoticeID comes from txtOrderNo.Tag, not from the tree row.
        /// </summary>
        private void Details()
        {
            int iNodeID = -1;
            int iSelectedIndex = -1;
            int iParentID = -1;
            int iCBSID = -1;
            int iNoticeID = -1;
            int iCBSLevelsID = -1;
            int iNodeStatus = -1;
            string strCD = string.Empty;
            string sErrDescription = string.Empty;

            try
            {
                #region Check CBS Rights
                
                
                bRight = false;                
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.ChangeRequest, -1, oTools.LoginName, CSecurity.SecurityAccess.Add, ref sErrDescription);
                if (!bRight)
                {
                    if (sErrDescription.Trim().Length > 0)
                        MessageBox.Show(sErrDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrDescription);
                if (!bRight)
                {
                    if (sErrDescription.Trim().Length > 0)
                        MessageBox.Show(sErrDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                #endregion 
                
                if (xtlLevels.Selection.Count < 1)	return;

                if (xtlLevels.Selection[0]["NODE_ID"].ToString()!= string.Empty ) iNodeID = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString() );
                if (xtlLevels.Selection[0]["PARENT_NODE_ID"].ToString() != string.Empty) iParentID = Convert.ToInt32(xtlLevels.Selection[0]["PARENT_NODE_ID"].ToString() );
                if (xtlLevels.Selection[0]["CBS_ID"].ToString() != string.Empty) iCBSID = Convert.ToInt32(xtlLevels.Selection[0]["CBS_ID"].ToString() );
                if (txtOrderNo.Tag != null && txtOrderNo.Tag.ToString()!=string.Empty) iNoticeID = Convert.ToInt32(txtOrderNo.Tag.ToString()  );
                if (xtlLevels.Selection[0]["NODE_STATUS"].ToString() != string.Empty) iNodeStatus = Convert.ToInt32(xtlLevels.Selection[0]["NODE_STATUS"].ToString());
                if (xtlLevels.Selection[0]["CBS_LEVELS_ID"].ToString() != string.Empty) iCBSLevelsID = Convert.ToInt32(xtlLevels.Selection[0]["CBS_LEVELS_ID"].ToString());


                strCD = xtlLevels.Selection[0]["NODE_CODE"].ToString();

                // An empty NODE_ID leaves -1, which still passes the non-zero test. Only an
                // explicit 0, no loaded CBS or an empty NODE_CODE stops here.
                if (!  (iNodeID != 0 && iCBS_ID != 0 && strCD != ""))	return;

                if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString())== (int)CBSTreeNodes.Item)
                {
                    frmCBSItemDetails objfrmCBIDetail;

                    // bRight is true whenever this line runs, so the mode check alone decides
                    // between Add and View.
                    if (bRight && eOperationMode == CBSOperationMode.Edit)
                    {
                        objfrmCBIDetail = new frmCBSItemDetails(ref oTools, iNodeID, iParentID, iCBSID, iNoticeID, iNodeStatus, Tools.OperationMode.Add);
                    }
                    else
                    {
                        objfrmCBIDetail = new frmCBSItemDetails(ref oTools, iNodeID, iParentID, iCBSID, iNoticeID, iNodeStatus, Tools.OperationMode.View);
                    }
                    
                      objfrmCBIDetail.ShowDialog();
                

                    // After the item dialog the tree reloads only when the dialog reports
                    // iOperationsPerformed equal to 1. The group branch below reloads every time.
                    if (objfrmCBIDetail.iOperationsPerformed == 1)
                    {
                        DisplayDetails();
                    }
                }

                // The group form is considered only when the node was not an item, so a reload
                // after the item form cannot change which form opens.
                else if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString())== (int)CBSTreeNodes.Group)
                {                   
                    frmCBSGroupDetails objfrmCBSDetail;
                    if (bRight && eOperationMode == CBSOperationMode.Edit)

                    {
                        objfrmCBSDetail = new frmCBSGroupDetails(ref oTools, iNodeID, iParentID, iCBSID, iNoticeID, iNodeStatus, Tools.OperationMode.Add);
                    }
                    else
                    {
                        objfrmCBSDetail= new frmCBSGroupDetails(ref oTools, iNodeID, iParentID, iCBSID, iNoticeID, iNodeStatus, Tools.OperationMode.View);
                    }

                    

                    objfrmCBSDetail.ShowDialog();

                    DisplayDetails();
                }

                // The row is reselected by its saved CBS_LEVELS_ID. A row that is missing after
                // the reload, or an id of -1, makes the lookup fail, and that failure is
                // swallowed.
                try
                {
                    xtlLevels.Selection.Clear();
                    xtlLevels.FindNodeByFieldValue("CBS_LEVELS_ID", iCBSLevelsID).Selected= true;
                    xtlLevels.FocusedNode=xtlLevels.Selection[0];
                }
                catch
                {
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message,oTools.ApplicationName ,MessageBoxButtons.OK ,MessageBoxIcon.Warning );
            }
        }
        #endregion      



        #region frmCBSMain_FormClosing
        /// <summary>
        /// An enabled tsbSave is treated as the sign of an open edit session.
        /// iValidateClosing_AlreadyDone is set before the prompt so a second closing event does not
        /// ask again, and it is reset only when the user cancels.
        /// </summary>
        private void frmCBSMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            string strErrDescription = "";
            try
            {
               

                if (tsbSave.Enabled)
                {
                    if (iValidateClosing_AlreadyDone == 0)
                    {
                        DialogResult eRes;
                        MessageBoxButtons eButton;

                        // When oTools.ForceCloseWIndow is 1 the Cancel button is removed, so the
                        // form cannot stay open.
                        if (oTools.ForceCloseWIndow == 1) eButton = MessageBoxButtons.YesNo;
                        else eButton = MessageBoxButtons.YesNoCancel;

                        iValidateClosing_AlreadyDone = 1;
                        strErrDescription = "Do you want to save the changes and close the CRMS?\n\nIf you close without saving, other users will not be able to edit this CRMS until you save it.";

                        eRes = MessageBox.Show(oTools.GetMessage(strErrDescription, 2100147, false), oTools.ApplicationName, eButton, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        // Yes runs Save, which releases the lock. No closes and leaves the lock in
                        // CBS_HEADER, which is the warning the prompt text gives.
                        if (eRes == DialogResult.Yes) Save();
                        else if (eRes == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                            iValidateClosing_AlreadyDone = 0;
                            return;
                        }
                        // UIOperations.Close runs on every path that does not cancel.
                        UIOperations.Close(this.Text, this);
                    }
                    else
                    {
                        UIOperations.Close(this.Text, this);
                    }
                }
                else
                {
                    UIOperations.Close(this.Text, this);
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            } 
        }
        #endregion

        #region Print All Certificates
        private void nbiPrintCertificates_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // Errors during printing are swallowed without a message.
                PrintAllCertificates();
               
            }
            catch(Exception)
            {
            }
        }
        #endregion
        #region Grid Control Level 
        private void gvLevels_DoubleClick(object sender, EventArgs e)
        {

        }
        #endregion

        #region xtlLevels_FocusedNodeChanged
        /// <summary>
        /// Editing of the NODE_NAME column is switched off again on every focus change, so in-place
        /// editing never carries over to another node.
        /// </summary>
        private void xtlLevels_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            try
            {
                tlcNODE_NAME.OptionsColumn.AllowEdit = false;
            }
            catch
            {
            }
        }
        #endregion
        #region PrintAllCertificates
        /// <summary>
        /// Loads print details for all certificates of the loaded CBS and shows them in
        /// frmPrintCertificate. Any exception is swallowed without a message.
        /// </summary>
        private void PrintAllCertificates()
        {
            try
            {
                Tools oCertTools=new Tools(ref oTools);
                
                string sErrDesc = string.Empty;
                DataSet oDSTemp = new DataSet();

                #region Check CBS Rights
                bRight = false;

                // Unlike the other handlers, this check asks for Print access on ChangeRequest
                // rather than Add.
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.ChangeRequest, -1, oTools.LoginName, CSecurity.SecurityAccess.Print, ref sErrDesc);
                if (!bRight)
                {
                    if (sErrDesc.Trim().Length > 0)
                        MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrDesc);
                if (!bRight)
                {
                    if (sErrDesc.Trim().Length > 0)
                        MessageBox.Show(sErrDesc, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                #endregion

                // The same iCBS_ID is passed for both id arguments together with Tools.Print.All.
                // The return value is not checked, so the dialog opens with whatever oDSTemp
                // holds.
                oCertTools.Get_Cert_Print_Details(iCBS_ID, iCBS_ID, ref oDSTemp, Tools.Print.All, ref sErrDesc);

                frmPrintCertificate oPC = new frmPrintCertificate(ref oTools, this.iCBS_ID, ref oDSTemp);
                oPC.StartPosition = FormStartPosition.CenterScreen;
                oPC.ShowDialog();        

            }
            catch(Exception)
            {

            }
        }
        #endregion
    }
    #endregion
}
