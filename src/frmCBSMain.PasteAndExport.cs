/*
 * Pastes copied rows from oDsCopiedRows into the CBS_LEVELS tree of the current CBS (iCBS_ID)
 * under a chosen parent, and handles several navigation-bar actions: viewing a plan, refreshing,
 * archiving and removing items. PasteItem works in two modes: a copy mode that inserts new nodes
 * with fresh IDs and copies each source item's detail row, and a reference mode that inserts rows
 * reusing the source NODE_ID and skips nodes already linked under the parent. PasteItem and the
 * export path share the form field bRight and run the same two rights checks before changing
 * anything. CopyClassIcon loads class icons into imgIcons keyed by ITEM_CLASS_ID, and
 * xtlLevels_CustomDrawNodeImages looks them up by that key. Icons therefore have to be loaded
 * before the tree draws; until then, item nodes fall back to image index 2.
 */
#region

using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Nucleus_GateWay;
using Shared;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using FileManager;
using WMsg;
using DevExpress.XtraNavBar;

#endregion

namespace CertificationBreakdownStructure
{
    public partial class frmCBSMain : Form
    {
        /// <summary>
        /// In reference mode (bIsRef true), each pasted row keeps its own NODE_ID, NODE_LEVEL_NO,
        /// NODE_STATUS and PROGRESS_PERCENTAGE, and LINK_REF_TYPE is 1. In copy mode, node IDs come
        /// from the NEXT_NODE_ID counter, the level is the parent's level plus one, LINK_REF_TYPE
        /// is 0, and a CBS_ITEM_DETAILS row is cloned from each source item. Every insert and the
        /// parent update are collected first and sent in a single ExecuteSQL call.
        /// </summary>
        private void PasteItem(bool bIsRef, int iNewParentId)
        {
            try
            {
                // GetData returns one table per filled slot, and the code reads Tables[n] for
                // sSql[n]. Only slots 0 to 2 are ever filled.
                string[] sSql = new string[5];
                int iRes = 0;
                String sErr = string.Empty;

                DataSet oDsData = new DataSet();
                int iNextNodeID = 0;
                int iNextSlNo = 0;
                string sParentNodeCode = string.Empty;
                string sParentNodeString = string.Empty;

                string sNodeCode = string.Empty;
                string sNodeName = string.Empty;
                int iNodeType = 0;
                int iNextSubLevelCnt = 0;
                int iNextCBSLevelID = 0;
                string sSelNodeLst = string.Empty;
                int iSelNodeCnt = 0;
                string sItemChar = string.Empty;
                int iDepLevel = 0;
                int iNodeValType = -1;

                //Check whether any item is copied
                if (!(oDsCopiedRows != null && oDsCopiedRows.Tables.Count >= 1 && oDsCopiedRows.Tables[0].Rows.Count >= 1))
                {
                    // With nothing in the copy buffer, the user is warned and nothing is queried
                    // or written.
                    MessageBox.Show(MsgManager.GetMessage("M_2131"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                //Check whether we are not adding any subelement to group
                sSql[0] = "*, Select count(*) CNT from CBS_LEVELS where PARENT_NODE_ID=" + iNewParentId + " and CBS_ID=" + iCBS_ID + " and Node_TYPE=0";
                // If the target parent already has any child of NODE_TYPE 0, the paste is refused.
                // Items cannot be mixed in beside such nodes.
                iRes = oTools.GetData(oTools.Native, sSql, ref oDsData, ref sErr);
                if (iRes != 1) throw new Exception(sErr);
                if (oDsData != null && oDsData.Tables.Count > 0 && oDsData.Tables[0].Rows.Count > 0)
                {
                    if (oDsData.Tables[0].Rows[0]["CNT"] != System.DBNull.Value && Convert.ToInt32(oDsData.Tables[0].Rows[0]["CNT"].ToString()) > 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_150"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }


                //Check For area Security
                bRight = false;
                // bRight is a shared form field, so it is reset before each check. A denial with
                // an empty error text returns without any message.
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Modify, ref sErr);
                if (!bRight)
                {
                    if (sErr.Trim().Length > 0)
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                //Check For cbs Security
                bRight = false;
                // The second check covers rights on this particular CBS, on top of the area-level
                // check above.
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErr);
                if (!bRight)
                {
                    if (sErr.Trim().Length > 0)
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                // Builds a comma-separated ID list for the SQL IN clause and skips blank NODE_IDs.
                // For example, rows 12, blank and 15 give "12,15".
                foreach (DataRow oDr in oDsCopiedRows.Tables[0].Rows)
                {
                    if (oDr["NODE_ID"].ToString() != "")
                    {
                        if (sSelNodeLst != "") sSelNodeLst += ",";
                        sSelNodeLst += oDr["NODE_ID"].ToString();
                    }
                }

                //Check whether node IDs to be linked are empty 
                if (sSelNodeLst == "") return;

                // This counts every copied row, including any with a blank NODE_ID, and the value
                // sets how many IDs are reserved below.
                iSelNodeCnt = oDsCopiedRows.Tables[0].Rows.Count;

                //Check whether number of nodes to be linked
                if (iSelNodeCnt == 0) return;


                //Get the selected Node and Item class details
                sSql[0] = "*, Select * from CBS_LEVELS Where NODE_ID=" + iNewParentId + " and CBS_ID=" + iCBS_ID;
                // Slot 1 gives the highest SL_NO among the parent's children. Slot 2 depends on
                // the mode: in reference mode it lists copied nodes already linked under this
                // parent; in copy mode it lists every item characteristic column name.
                sSql[1] = "*, Select max(SL_NO) MaxSlNo from CBS_LEVELS where PARENT_NODE_ID=" + iNewParentId + " and CBS_ID=" + iCBS_ID;
                if (bIsRef) sSql[2] = "*, Select NODE_NAME,NODE_ID from CBS_LEVELS Where NODE_ID in(" + sSelNodeLst + ") and CBS_ID=" + iCBS_ID + " and PARENT_NODE_ID=" + iNewParentId;
                if (!bIsRef) sSql[2] = "*, select distinct ICHAR_FIELD_NAME from CBS_ITEM_CHAR_MSTR CM,CBS_ICHAR_ICLASS_LINK CL  where CM.ICHAR_ID=CL.ICHAR_ID";

                iRes = oTools.GetData(oTools.Native, sSql, ref oDsData, ref sErr);
                if (iRes != 1) throw new Exception(sErr);
                // Table 0 must hold the parent row; if it is missing, the else branch throws and
                // the catch below shows the message.
                if (oDsData != null && oDsData.Tables.Count > 0 && oDsData.Tables[0].Rows.Count > 0)
                {
                    // A group that already has progress cannot take new items; a level still can.
                    if (oDsData.Tables[0].Rows[0]["PROGRESS_PERCENTAGE"] != System.DBNull.Value && Convert.ToInt32(oDsData.Tables[0].Rows[0]["PROGRESS_PERCENTAGE"].ToString()) > 0)
                    {
                        if (Convert.ToInt32(oDsData.Tables[0].Rows[0]["NODE_TYPE"].ToString()) == (int)CBSTreeNodes.Group)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_4542"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }

                    //Get Next sl no
                    if (oDsData.Tables[1].Rows.Count > 0)
                    {
                        // MaxSlNo is null when the parent has no children, so numbering starts at
                        // 1. Otherwise it continues after the maximum, e.g. max 7 gives 8.
                        iNextSlNo = 0;
                        if (oDsData.Tables[1].Rows[0]["MaxSlNo"] != System.DBNull.Value && oDsData.Tables[1].Rows[0]["MaxSlNo"].ToString() != "")
                        {
                            iNextSlNo = Convert.ToInt32(oDsData.Tables[1].Rows[0]["MaxSlNo"].ToString());
                        }
                        iNextSlNo++;
                    }

                    sParentNodeCode = oDsData.Tables[0].Rows[0]["NODE_CODE"].ToString();
                    sParentNodeString = oDsData.Tables[0].Rows[0]["NODE_STRING"].ToString();
                    iNodeType = Convert.ToInt32(oDsData.Tables[0].Rows[0]["NODE_TYPE"].ToString());
                    // SUB_LEVEL_MAX_COUNT is the last code suffix used under the parent, so adding
                    // one gives the suffix of the first pasted node.
                    iNextSubLevelCnt = Convert.ToInt32(oDsData.Tables[0].Rows[0]["SUB_LEVEL_MAX_COUNT"].ToString()); iNextSubLevelCnt++;
                    iDepLevel = Convert.ToInt32(oDsData.Tables[0].Rows[0]["NODE_LEVEL_NO"].ToString());
                    if (!bIsRef)
                    {
                        // Only copies move one level below the parent. Reference rows overwrite
                        // iDepLevel with their own level inside the loop.
                        iDepLevel++;
                        if (oDsData.Tables[2].Rows.Count > 0)
                        {
                            foreach (DataRow oDRItemChar in oDsData.Tables[2].Rows)
                            {
                                // Each name is prefixed with a comma, e.g. ",COLOR,SIZE", so the
                                // string can be appended directly after ITEM_CLASS_ID in both the
                                // column list and the select list of the detail insert.
                                sItemChar = sItemChar + "," + oDRItemChar["ICHAR_FIELD_NAME"].ToString();
                            }
                        }
                    }

                }
                else
                {
                    throw new Exception("Failed to retrive Parent level details.");
                }

                //If move item then find out count and remove it out of total count we are goiung to paste
                if (bIsRef)
                {
                    // Nodes already linked under the parent will be skipped, so they are taken out
                    // of the ID reservation. For example, 5 copied with 2 already present reserves
                    // 3.
                    if (oDsData.Tables[2].Rows.Count > 0)
                    {
                        iSelNodeCnt = iSelNodeCnt - oDsData.Tables[2].Rows.Count;
                    }
                }


                // Reserves a block of iSelNodeCnt CBS_LEVELS_IDs starting at iNextCBSLevelID. The
                // loop hands them out one after another.
                oCBSTools.Get_Set_Of_Next_IDs("CBS_COUNTERS", "NEXT_CBS_LEVELS_ID", iSelNodeCnt, ref iNextCBSLevelID);

                if (!bIsRef)
                {
                    //Get Next Node id
                    iNextNodeID = 0;
                    // iNodeValType is written to LINK_REF_TYPE: 0 marks a copy and 1 marks a
                    // reference.
                    iNodeValType = 0;
                    // Copies get a consecutive block of fresh node IDs, one per copied row.
                    oCBSTools.Get_Set_Of_Next_IDs("CBS_COUNTERS", "NEXT_NODE_ID", iSelNodeCnt, ref iNextNodeID);
                }
                else
                {
                    iNodeValType = 1;
                    iNextNodeID = 0;
                }


                string sSqlToExec = string.Empty;
                ArrayList alSQlToExc = new ArrayList();
                DataTable dtDuplCode = null;
                DataTable dtFilteredRecords = new DataTable();
                int iAddedCount = 0;
                int iDuplCounter = 0;
                int iTempNodeType = 0;
                int iNodeStatus = 0;
                int iNodeProgress = 0;

                foreach (DataRow oDr in oDsCopiedRows.Tables[0].Rows)
                {



                    //If while moving item if group has been selected then check whether a same code exsit or not
                    if (bIsRef)
                    {
                        // In reference mode, a copied node already linked under this parent is
                        // counted as a duplicate and skipped. It gets no code, ID or SL_NO.
                        if (oDsData.Tables[2].Rows.Count > 0)
                        {
                            oDsData.Tables[2].DefaultView.RowFilter = " NODE_ID<>999";
                            // The second filter replaces the first, so only rows whose NODE_ID
                            // matches the current copied row remain.
                            oDsData.Tables[2].DefaultView.RowFilter = " NODE_ID=" + Convert.ToInt32(oDr["NODE_ID"].ToString());

                            dtFilteredRecords = oDsData.Tables[2].DefaultView.ToTable();
                            if (dtFilteredRecords.Rows.Count > 0)
                            {
                                iDuplCounter++;
                                continue;
                            }
                        }
                    }

                    //Count of paste records
                    iAddedCount++;

                    sNodeCode = "";
                    sNodeName = "";
                    iNodeStatus = 0;
                    iNodeProgress = 0;

                    // The child code is the parent code plus the suffix padded to four digits. For
                    // example, parent "01.0003" with counter 5 gives "01.0003.0005"; counters
                    // above 9999 simply get longer.
                    sNodeCode = sParentNodeCode + "." + iNextSubLevelCnt.ToString().PadLeft(4, '0');
                    sNodeName = oDr["NODE_NAME"].ToString();
                    if (bIsRef)
                    {
                        // A reference reuses the source node's ID, level, status and progress, so
                        // it shares identity with the original node.
                        iNextNodeID = Convert.ToInt32(oDr["NODE_ID"].ToString());
                        iDepLevel = Convert.ToInt32(oDr["NODE_LEVEL_NO"].ToString());

                        iNodeStatus = Convert.ToInt32(oDr["NODE_STATUS"].ToString());
                        // An empty progress value is stored as 0.
                        if (oDr["PROGRESS_PERCENTAGE"].ToString() != "")
                        {
                            iNodeProgress = Convert.ToInt32(oDr["PROGRESS_PERCENTAGE"].ToString());
                        }
                    }
                    // Pasted rows are always written as NODE_TYPE 2 with SUB_LEVEL_MAX_COUNT 0 and
                    // ISSUE_LEVEL 0. NODE_STRING is the parent's path followed by "-->" and the
                    // node name.
                    sSqlToExec = "INSERT INTO CBS_LEVELS (CBS_LEVELS_ID,NODE_ID,CBS_ID,PARENT_NODE_ID,NODE_CODE,NODE_NAME,NODE_TYPE , NODE_STRING,NODE_STATUS,PROGRESS_PERCENTAGE,SUB_LEVEL_MAX_COUNT,LAST_EDITED_ON,LAST_EDITED_BY,ISSUE_LEVEL,SL_NO,LINK_REF_TYPE,NODE_LEVEL_NO)Values(" +
                    iNextCBSLevelID + "," + iNextNodeID + "," + iCBS_ID + "," + iNewParentId + ",'" + sNodeCode + "','" + oTools.CompileSQL(sNodeName) +
                    "',2,'" + oTools.CompileSQL(sParentNodeString) + "-->" + oTools.CompileSQL(sNodeName) + "'," + iNodeStatus + "," + iNodeProgress + ",0 ,'" +
                    oCBSTools.GetDate() + "','" + oTools.LoginName + "',0," + iNextSlNo + "," + iNodeValType + "," + iDepLevel + ")";

                    alSQlToExc.Add(sSqlToExec);

                    //If it is not a Ref (Move) then only do it
                    if (!bIsRef)
                    {
                        if (sItemChar != "")
                        {
                            // Clones the source item's class and characteristic columns under the
                            // new ITEM_ID and resets status and progress to 0. No detail row is
                            // written when no characteristic names were found.
                            sSqlToExec = "insert into CBS_ITEM_DETAILS (ITEM_ID,CBS_ID,ITEM_STATUS,ITEM_PROGRESS,LAST_EDITED_ON,LAST_EDITED_BY,ITEM_CLASS_ID " + sItemChar + ") select " + iNextNodeID + "," + iCBS_ID + ",0,0,'" +
                                    oCBSTools.GetDate() + "','" + oTools.LoginName + "',ITEM_CLASS_ID " + sItemChar + " from CBS_ITEM_DETAILS Where ITEM_ID=" + Convert.ToInt32(oDr["NODE_ID"].ToString());

                            alSQlToExc.Add(sSqlToExec);
                        }
                    }
                    // All counters advance only for inserted rows. In reference mode the node ID
                    // is not advanced, because it comes from each row.
                    ++iNextCBSLevelID;
                    ++iNextSubLevelCnt;
                    ++iNextSlNo;
                    if (!bIsRef)
                    {
                        ++iNextNodeID;
                    }

                }


                // Reached when every copied node was already linked under the parent; nothing is
                // executed.
                if (iAddedCount == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1452"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The loop leaves the counter one past the last suffix used, so it is stepped back
                // before being stored. For example, starting at 5 with 3 inserts, the loop ends at
                // 8 and 7 is saved.
                iNextSubLevelCnt = iNextSubLevelCnt - 1;

                //Update Sub level count in parent node
                sSqlToExec = "Update CBS_LEVELS set SUB_LEVEL_MAX_COUNT =" + iNextSubLevelCnt + " Where NODE_ID=" + iNewParentId + " and CBS_ID=" + iCBS_ID;
                alSQlToExc.Add(sSqlToExec);

                // ExecuteSQL takes the statement array plus a second array of the same length by
                // reference.
                string[] sFinalSQl = new string[alSQlToExc.Count];
                string[] sChkSQl = new string[alSQlToExc.Count];
                alSQlToExc.CopyTo(sFinalSQl);
                alSQlToExc.Clear();

                // All inserts and the parent update go in one call. On failure, only the error
                // text is shown and none of the regrouping below runs.
                iRes = oTools.ExecuteSQL(oTools.Native, sFinalSQl, ref sChkSQl, ref sErr);
                if (iRes != 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1453") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {

                    //Put groups to level 0
                    string sSelGrpLst = string.Empty;
                    // After a successful insert, the groups under the parent are gathered and then
                    // either regenerated or rearranged.
                    CBSExcelTools oExelTools = new CBSExcelTools(ref oTools);
                    iRes = oExelTools.GetGroupDetails(iCBS_ID, iNewParentId, ref sSelGrpLst);

                    if (iRes != 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1318"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // Tables[0] still holds the parent row from the second query, so this is
                        // the parent's node type.
                        iTempNodeType = Convert.ToInt32(oDsData.Tables[0].Rows[0]["NODE_TYPE"].ToString());
                        if (iTempNodeType == 0)
                        {
                            // A parent of type 0 gets its groups built from the gathered list and
                            // the parent code. Any other parent only has its group levels
                            // rearranged.
                            oCBSTools.GenerateGroup(sSelGrpLst, iCBS_ID, iNewParentId, sParentNodeCode);
                        }
                        else
                        {
                            oCBSTools.ArrangeGroupLevel(iNewParentId, iCBS_ID, ref sErr);
                        }

                    }

                    // Recalculates the parent's progress from its new children, using the node
                    // type captured earlier.
                    oCBSTools.UpdateNodePercentage(iNewParentId, iCBS_ID, iNodeType, ref sErr);

                    // A separate message tells the user that some copied nodes were skipped as
                    // already linked.
                    if (iDuplCounter > 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2042"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1925"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }


                }
            }
            catch (Exception oEx)
            {
                // Any failure, including the missing-parent exception and GetData errors, ends
                // here as an information box.
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void nbiApproveLevel_LinkClicked(object sender, NavBarLinkEventArgs e)
        {


        }

        private void nbiReviseLevel_LinkClicked(object sender, NavBarLinkEventArgs e)
        {


        }

        private void nbiViewPlan_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Only the first selected node is considered.
            if (xtlLevels.Selection.Count < 1) return;

            // NODE_TYPE 0 opens the plan view, a group opens its records in view mode, and any
            // other type only gets a message.
            if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 0)
            {
                ViewDetails();
            }
            else if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == (int)CBSTreeNodes.Group)
            {
                AssignGrpRecords(Tools.OperationMode.View);
            }
            else
            {
                MessageBox.Show(MsgManager.GetMessage("M_2852"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Opens frmCreatePlan in View mode for the selected type-0 node, but only if that node has
        /// at least one NODE_TYPE 2 child.
        /// </summary>
        private void ViewDetails()
        {
            try
            {
                string[] sSQLIS = new string[1];
                string[] sSQLCHK = new string[1];
                int iRes = -1;
                System.Data.DataSet oDsCHK = new DataSet();
                string rsErr = string.Empty;

                int iNodeId = 0;
                string sCode = string.Empty;
                int iLevel = 0;

                if (xtlLevels.Selection.Count < 1) return;

                iNodeId = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
                sCode = xtlLevels.Selection[0]["NODE_CODE"].ToString();
                iLevel = Convert.ToInt32(xtlLevels.Selection[0]["NODE_LEVEL_NO"].ToString());

                // A zero ID, zero CBS, empty code or level 0 ends the method silently.
                if (iNodeId == 0 || iCBS_ID == 0 || sCode == "" || iLevel == 0) return;

                // Repeats the node type check because this method reads the selection itself.
                if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) != 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1927"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Counts the node's NODE_TYPE 2 children, the type PasteItem writes for pasted
                // rows.
                sSQLIS[0] = "*,select count(*) CNT from CBS_LEVELS where NODE_TYPE=2 and Parent_NODE_ID=" + iNodeId + "  and CBS_ID=" + iCBS_ID;

                iRes = oTools.GetData(oTools.Native, sSQLIS, ref oDsCHK, ref rsErr);
                // If the count query fails, nothing is shown and no dialog opens.
                if (iRes == 1)
                {
                    if (oDsCHK != null && oDsCHK.Tables.Count > 0 && oDsCHK.Tables[0].Rows.Count > 0)
                    {
                        // A null or empty count skips the warning, and the dialog still opens.
                        if (oDsCHK.Tables[0].Rows[0]["CNT"] != System.DBNull.Value && oDsCHK.Tables[0].Rows[0]["CNT"].ToString() != "")
                        {
                            if (Convert.ToInt32(oDsCHK.Tables[0].Rows[0]["CNT"].ToString()) < 1)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_4013"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }

                    frmCreatePlan oCreatePlanView = new frmCreatePlan(ref oTools, iCBS_ID, sCode, iNodeId, iLevel, Tools.OperationMode.View);
                    // The dialog is modal, so the tree is not touched until it closes.
                    oCreatePlanView.ShowDialog();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void nbiCbsRevise_LinkClicked(object sender, NavBarLinkEventArgs e)
        {


        }

        private void nbiCbsApprove_LinkClicked(object sender, NavBarLinkEventArgs e)
        {


        }

        private void nbCbsComplete_LinkClicked(object sender, NavBarLinkEventArgs e)
        {


        }

        /// <summary>
        /// Reloads the tree for the current CBS while keeping its layout.
        /// </summary>
        private void nbiCbsRefresh_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (iCBS_ID > 0)
                {
                    // The tree state is saved before DisplayDetails rebinds the data and restored
                    // afterwards. Without this, the reload would lose the user's view.
                    SaveTreeGridState();
                    DisplayDetails();
                    LoadTreeGridState();
                }
                // Button states are refreshed even when no CBS is loaded. Any exception is
                // swallowed, and the cursor is always reset in finally.
                EnableDisableObjects();
            }
            catch (Exception)
            {

            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }


        /// <summary>
        /// Fills imgIcons with one icon per item class that has an ICON_FILE_ID. Each icon is keyed
        /// by the ITEM_CLASS_ID string, the same key the node-drawing handler looks up.
        /// </summary>
        private void CopyClassIcon()
        {
            string[] sSql = new string[1];
            string[] sChk = new string[1];
            String sErr = string.Empty;
            Int32 iRes = 0;
            DataSet oDsData = new DataSet();
            Int32 iDocID = 0;

            FileManager.FileManager oFile = new FileManager.FileManager(ref oTools);

            // The ICON folder under the application path is created if it does not exist, so the
            // copies below have a target.
            if (!(System.IO.Directory.Exists(oTools.ApplicationPath + "\\ICON")))
            {
                System.IO.Directory.CreateDirectory(oTools.ApplicationPath + "\\ICON");
            }

            String sFileName = String.Empty;

            sSql[0] = "*,Select ITEM_CLASS_ID,ICON_FILE_ID,CLASS_NAME from CBS_ITEM_CLASS_MSTR";
            iRes = oTools.GetData(oTools.Native, sSql, ref oDsData, ref sErr);
            // Only a result of -1 skips the loop.
            if (iRes != -1)
            {
                if (oDsData != null && oDsData.Tables.Count > 0 && oDsData.Tables[0].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow oDr in oDsData.Tables[0].Rows)
                    {
                        // A null, empty or "0" ICON_FILE_ID means the class has no icon.
                        if (oDr["ICON_FILE_ID"] != System.DBNull.Value && oDr["ICON_FILE_ID"].ToString() != "" && oDr["ICON_FILE_ID"].ToString() != "0")
                        {
                            // The file is named after the class ID, e.g. class 14 gives
                            // ICON\14.ico, so each class keeps one file.
                            sFileName = oTools.ApplicationPath + "\\ICON\\" + oDr["ITEM_CLASS_ID"].ToString() + ".ico";

                            // The image is added only when the file copy reports 1. Failed copies
                            // leave that class without a key, and its nodes fall back to index 2.
                            if (oFile.Copy(Convert.ToInt32(oDr["ICON_FILE_ID"].ToString()), sFileName, ref sErr) == 1)
                                imgIcons.Images.Add(oDr["ITEM_CLASS_ID"].ToString(), System.Drawing.Image.FromFile(sFileName));

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the selected-state image from the node type and item class.
        /// </summary>
        private void xtlLevels_CustomDrawNodeImages(object sender, CustomDrawNodeImagesEventArgs e)
        {

            try
            {
                int iImageIndex = -1;
                // Type "0" uses image 0 and type "1" uses image 1. Other types use their class
                // icon when imgIcons has that key, and image 2 otherwise.
                if (e.Node.GetValue(tlcNODE_TYPE).ToString() == "0") e.SelectImageIndex = 0;
                else if (e.Node.GetValue(tlcNODE_TYPE).ToString() == "1") e.SelectImageIndex = 1;
                else
                {
                    // An item with no class value keeps whatever image index the event already
                    // carried. Any exception during drawing is ignored.
                    if (e.Node.GetValue(tlcItemClass) != null && e.Node.GetValue(tlcItemClass).ToString() != string.Empty)
                    {
                        if (imgIcons.Images.ContainsKey(e.Node.GetValue(tlcItemClass).ToString()))
                        {
                            e.SelectImageIndex = imgIcons.Images.IndexOfKey(e.Node.GetValue(tlcItemClass).ToString());
                        }
                        else e.SelectImageIndex = 2;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Runs both rights checks, then archives the CBS through ArchiveCBS. A negative result is
        /// turned into an exception so its text is shown.
        /// </summary>
        private void nbiExpExcel_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            int iRetVal = -1;
            string rsErr = string.Empty;
            try
            {
                //Check For area Security
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Modify, ref rsErr);
                if (!bRight)
                {
                    if (rsErr.Trim().Length > 0)
                        MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                //Check For cbs Security
                bRight = false;
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref rsErr);
                if (!bRight)
                {
                    if (rsErr.Trim().Length > 0)
                        MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }



                // ArchiveCBS repeats both rights checks itself before archiving.
                iRetVal = ArchiveCBS(ref rsErr);
                if (iRetVal < 0)
                {
                    throw new Exception(rsErr);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                rsErr = null;
            }
        }



        /// <summary>
        /// Returns 1 on success and -1 on denial or failure. On failure, rsErr carries the
        /// exception text for the caller.
        /// </summary>
        private int ArchiveCBS(ref string rsErr)
        {
            int iRetVal = -1;
            string rsErrorMsg = string.Empty;
            string sMsg = string.Empty;
            CertificateDossier oCBSExcel = new CertificateDossier(ref oTools);
            try
            {
                //Check For area Security
                bRight = false;
                // Errors from the rights checks go into rsErrorMsg and are shown here, not copied
                // into rsErr.
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Modify, ref rsErrorMsg);
                if (!bRight)
                {
                    if (rsErrorMsg.Trim().Length > 0)
                        MessageBox.Show(rsErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return -1;
                }


                //Check For cbs Security
                bRight = false;
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref rsErrorMsg);
                if (!bRight)
                {
                    if (rsErrorMsg.Trim().Length > 0)
                        MessageBox.Show(rsErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return -1;
                }



                System.Data.DataTable oDtTreeAll = (System.Data.DataTable)xtlLevels.DataSource;

                // CertificateDossier.ArchiveCBS signals failure with a negative value and fills
                // rsErr. The throw routes this to the catch, which keeps that text.
                if (oCBSExcel.ArchiveCBS(iCBS_ID, sMsg, ref rsErr) < 0)
                    throw new Exception(rsErr);

                iRetVal = 1;
            }
            catch (Exception e)
            {
                iRetVal = -1;
                rsErr = e.Message;
            }
            finally
            {

            }
            return iRetVal;
        }

        /**
         * Deletes the selected LG's.
         **/

        /// <summary>
        /// Remove items from the CBS structure
        /// </summary>
        private void nbiRemoveItem_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Only the first selected node is considered.
            if (xtlLevels.Selection.Count < 1) return;

            // Only NODE_TYPE 2 nodes, the type PasteItem inserts, can be removed here. Other types
            // get an information message.
            if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 2)
            {
                RemoveLGItems();
            }
            else
            {
                MessageBox.Show(MsgManager.GetMessage("M_2292"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

    }
}
