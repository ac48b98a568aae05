/*
 * Event handlers for the form's node tree, xtlLevels. They show tooltips over its icon columns and
 * save an edited node to the server. They paste new or referenced items under a parent worked out
 * from the selected node, print a status report and archive through helper classes. The handlers
 * share the form fields xtlLevels, iCBS_ID, oTools and bRight, which each menu handler overwrites
 * with two permission checks before it acts. After a paste, SaveTreeGridState, DisplayDetails and
 * LoadTreeGridState run in that order, and a node is then selected again in the reloaded tree.
 */
using System;
using System.Data;

namespace CertificationBreakdownStructure
{
    public partial class frmCBSMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sets e.Info only when the mouse is over a cell of xtlLevels in one of two icon columns;
        /// anywhere else e.Info is left untouched. Any exception, such as a null cell value whose
        /// ToString call throws, is swallowed, so the cell shows no tooltip.
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            object oTooltipContent;
            try
            {
                // Starts empty so that a node type not matched below produces an empty tooltip
                // text.
                string szToolTip = string.Empty;
                // check if the mouse is hovering on the tree list

                if (e.SelectedControl == xtlLevels)
                {
                    DevExpress.XtraTreeList.TreeList treeList = (DevExpress.XtraTreeList.TreeList)e.SelectedControl;

                    DevExpress.XtraTreeList.TreeListHitInfo hitInfo = treeList.CalcHitInfo(e.ControlMousePosition);

                    // check if the mouse is hovering on a node
                    if (hitInfo.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell)
                    {
                        // The node and column pair tells the tooltip controller which hovered
                        // object the text belongs to.
                        oTooltipContent = new DevExpress.XtraTreeList.ViewInfo.TreeListCellToolTipInfo(hitInfo.Node, hitInfo.Column, null);

                        // Columns are matched by their Name string, so renaming either icon column
                        // in the designer silently stops its tooltip.
                        if (hitInfo.Column.Name == "triIcon")
                        {
                            // The status icon's tooltip is the raw NODE_STATUS cell value
                            // converted to text.
                            szToolTip = hitInfo.Node[tlcNODE_STATUS].ToString();
                            e.Info = new DevExpress.Utils.ToolTipControlInfo(oTooltipContent, szToolTip);
                        }

                        if (hitInfo.Column.Name == "tlcNodeTypeIcon")
                        {
                            // NODE_TYPE is compared as a string: "0" gives "Level", "1" gives
                            // "Group", and "2" depends on the link reference type.
                            string szNodeType = hitInfo.Node[tlcNODE_TYPE].ToString();
                            if (szNodeType == "0")
                                szToolTip = "Level";
                            if (szNodeType == "1")
                                szToolTip = "Group";
                            if (szNodeType == "2")
                            {
                                // For example, NODE_TYPE "2" with tlcLinkRefType "1" gives
                                // "Referred Item", while any other value, including an empty one,
                                // gives "Linked Item".
                                if (hitInfo.Node[tlcLinkRefType].ToString() == "1")
                                {
                                    szToolTip = "Referred Item";
                                }
                                else
                                {
                                    szToolTip = "Linked Item";
                                }
                            }
                            e.Info = new DevExpress.Utils.ToolTipControlInfo(oTooltipContent, szToolTip);
                        }

                    }
                }
            }
            catch
            {
                //do nothing 
            }
        }

        /// <summary>
        /// Rejects a blank node name. Otherwise it copies the node's row into a one-row dataset
        /// shaped like oDsLevels and sends it to UpdateNodeInServer. Any failure, whether an
        /// exception or a return other than 1, resets the cursor, marks the node invalid and shows
        /// the message.
        /// </summary>
        private void xtlLevels_ValidateNode(object sender, DevExpress.XtraTreeList.ValidateNodeEventArgs e)
        {
            string szErrorMessage = "";
            int iReturnValue = -1;

            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Trim makes a whitespace-only name count as blank; a DBNull value also converts
                // to an empty string and is rejected here.
                if (((e.Node.GetValue("NODE_NAME")).ToString().Trim() == ""))
                {
                    e.Valid = false;
                    this.xtlLevels.SetColumnError(this.tlcNODE_NAME, "Please specify Level/Group Name");
                }

                if (e.Valid)
                {
                    System.Data.DataRowView drView;
                    System.Data.DataRow dRow;
                    System.Data.DataSet dsNode;
                    drView = this.xtlLevels.GetDataRecordByNode(e.Node) as System.Data.DataRowView;
                    dRow = drView.Row;
                    dsNode = new DataSet();
                    // Clone copies the schema of oDsLevels without its rows, so dsNode ends up
                    // holding only the imported row.
                    dsNode = oDsLevels.Clone();

                    // ImportRow keeps the source row's RowState. With exactly one node selected
                    // the row is accepted first and arrives Unchanged; otherwise it keeps its
                    // Added or Modified state.
                    if (this.xtlLevels.Selection.Count == 1)
                        dRow.AcceptChanges();

                    dsNode.Tables[0].ImportRow(dRow);

                    CBSExcelTools oCBSE = new CBSExcelTools(ref oTools);
                    // oDsLevels is passed by reference, so the server update can replace the
                    // form's levels dataset.
                    iReturnValue = oCBSE.UpdateNodeInServer(dsNode, ref oDsLevels, ref szErrorMessage);

                    // Only 1 counts as success; for example, 0 or -1 raises the server's error
                    // text, which the catch block displays.
                    if (iReturnValue != 1)
                        throw new Exception(szErrorMessage);
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                // Marks the node invalid. When this handler is reached through
                // xtlLevels_Validating, the result is not read back.
                e.Valid = false;
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs the node validation and save for the focused node when the tree validates.
        /// obj.Valid is not copied to e.Cancel, so focus leaving the tree is never cancelled here.
        /// </summary>
        private void xtlLevels_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (this.xtlLevels.FocusedNode != null)
                {
                    DevExpress.XtraTreeList.ValidateNodeEventArgs obj = new DevExpress.XtraTreeList.ValidateNodeEventArgs(this.xtlLevels.FocusedNode);
                    this.xtlLevels_ValidateNode(sender, obj);
                }
            }
            catch
            {
                //do nothing
            }
        }

        /// <summary>
        /// Empty handler for the tree's mouse click.
        /// </summary>
        private void xtlLevels_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Pastes a new item under a parent chosen from the single selected node. A level is its
        /// own parent. An item uses its parent, but only if that parent is a level. A group is
        /// refused with a warning. The two permission checks run only after a parent is found.
        /// </summary>
        private void tsmPasteNewItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                int iParentNode = 0;
                string szErrorMessage = string.Empty;

                // Exactly one selected node is required; none or several makes the command do
                // nothing.
                if (xtlLevels.Selection.Count != 1)
                    return;
                // A non-numeric NODE_ID makes Convert throw, and the outer catch shows it in an
                // information box.
                int iNodeID = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
                string szNodeCode = xtlLevels.Selection[0]["NODE_CODE"].ToString();

                // A zero node ID, no loaded CBS (iCBS_ID of 0) or an empty node code ends the
                // command silently.
                if ((iNodeID == 0) || (iCBS_ID == 0) || (szNodeCode == ""))
                    return;

                // Example: an item with PARENT_NODE_ID 12 whose tree parent has NODE_TYPE 0 gets
                // its new item under node 12. An item with no tree parent throws on the parent
                // lookup, and the outer catch reports it.
                if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 2) // if Paste new to ref then use ref parent node 
                {
                    iParentNode = Convert.ToInt32(xtlLevels.Selection[0]["PARENT_NODE_ID"].ToString());
                    DevExpress.XtraTreeList.Nodes.TreeListNode tlnNode = xtlLevels.Selection[0];
                    DevExpress.XtraTreeList.Nodes.TreeListNode tlnParentNode = tlnNode.ParentNode;
                       
                    if (Convert.ToInt32(tlnParentNode["NODE_TYPE"].ToString()) == 0) //if its inside a level  then its permitted!
                    {

                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2023"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        return;
                    }

                }
                else if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 1) // if paste new over a group
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2023"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                else if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 0) // if paste new over a level
                {
                    iParentNode = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
                }

                // A NODE_TYPE outside 0 to 2 leaves iParentNode at 0, so nothing is pasted.
                if (iParentNode < 1)
                    return;

                // bRight is a form field shared by every handler; it is reset before each check so
                // a stale true cannot carry over.
                this.bRight = false;

                // The first check asks for update access on the CBS dossier object in general; the
                // second asks for rights on this iCBS_ID. Both must pass, and an empty error
                // message means a silent return.
                this.bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CBSDossier, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Update, ref szErrorMessage);
                if (!this.bRight)
                {
                    if (szErrorMessage.Trim().Length > 0)
                        System.Windows.Forms.MessageBox.Show(szErrorMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }

                this.bRight = oCBSSecTools.GetCBSRights(this.iCBS_ID, oTools.LoginName, ref szErrorMessage);
                if (!this.bRight)
                {
                    if (szErrorMessage.Trim().Length > 0)
                        System.Windows.Forms.MessageBox.Show(szErrorMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }

                // false selects a new-item paste, as opposed to the reference paste in
                // tsmPasteRefItem_Click.
                this.PasteItem(false, iParentNode);

                if (this.iCBS_ID > 0)
                {
                    // The grid state is saved before DisplayDetails reloads the tree and restored
                    // afterwards, so this order must be kept.
                    this.SaveTreeGridState();
                    this.DisplayDetails();
                    this.LoadTreeGridState();

                    try
                    {
                        this.xtlLevels.Selection.Clear();
                        // Selects the last child of the parent in the reloaded tree and focuses
                        // it. A parent that is missing or has no children throws, the error is
                        // ignored, and the selection stays empty.
                        this.xtlLevels.FindNodeByFieldValue("NODE_ID", iParentNode).LastNode.Selected = true;
                        this.xtlLevels.FocusedNode = this.xtlLevels.Selection[0];
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // Unexpected errors in this paste are shown with the information icon, not the
                // warning icon.
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Pastes a referenced item. Unlike tsmPasteNewItem_Click, it checks permissions before
        /// looking at the selection, accepts more than one selected node but uses only the first,
        /// and accepts groups as targets.
        /// </summary>
        private void tsmPasteRefItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                string szErrorMessage = string.Empty;
                int iReferedNodeID = 0;

                this.bRight = false;

                this.bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CBSDossier, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Update, ref szErrorMessage);
                if (!this.bRight)
                {
                    if (szErrorMessage.Trim().Length > 0)
                        System.Windows.Forms.MessageBox.Show(szErrorMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                this.bRight = oCBSSecTools.GetCBSRights(this.iCBS_ID, oTools.LoginName, ref szErrorMessage);
                if (!this.bRight)
                {
                    if (szErrorMessage.Trim().Length > 0)
                        System.Windows.Forms.MessageBox.Show(szErrorMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }

                // An empty selection stops here, after the permission checks have already run.
                if (xtlLevels.Selection.Count < 1)
                    return;

                int iSelectedNode = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
                string szNodeCode = xtlLevels.Selection[0]["NODE_CODE"].ToString();

                if ((iSelectedNode == 0) || (iCBS_ID == 0) || (szNodeCode == ""))
                    return;

                // Example: an item whose PARENT_NODE_ID is 7 pastes the reference under 7; a level
                // or group with NODE_ID 7 pastes under itself.
                if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 2) // if Paste new to ref then use ref parent node 
                {
                    iReferedNodeID = Convert.ToInt32(xtlLevels.Selection[0]["PARENT_NODE_ID"].ToString());
                }
                else
                {
                    iReferedNodeID = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
                }

                int iBIDocumentID=0;

                if (xtlLevels.Selection[0]["CBS_LEVELS_ID"].ToString() != string.Empty)
                    iBIDocumentID = Convert.ToInt32(xtlLevels.Selection[0]["CBS_LEVELS_ID"].ToString());

                // true selects a reference paste; iReferedNodeID is also used below to find the
                // node whose last child gets selected.
                this.PasteItem(true, iReferedNodeID);

                // Same refresh sequence as the new-item paste: save grid state, reload, restore,
                // then select the last child of the target node.
                if (this.iCBS_ID > 0)
                {
                    this.SaveTreeGridState();
                    this.DisplayDetails();
                    this.LoadTreeGridState();

                    try
                    {
                        this.xtlLevels.Selection.Clear();
                        this.xtlLevels.FindNodeByFieldValue("NODE_ID", iReferedNodeID).LastNode.Selected = true;
                        this.xtlLevels.FocusedNode = this.xtlLevels.Selection[0];
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Prints the status report for the loaded CBS. The report is limited by the node code of
        /// the first selected node after both permission checks pass.
        /// </summary>
        private void statusRecordsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            int iRetVal = -1;
            string szErrorMessage = string.Empty;
            string szNodeCode=string.Empty;
            DevExpress.XtraTreeList.Nodes.TreeListNode tlNode;
            CBSReports czReports = new CBSReports(ref oTools);
            try
            {
                this.bRight = false;

                this.bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CBSDossier, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Update, ref szErrorMessage);
                if (!this.bRight)
                {
                    if (szErrorMessage.Trim().Length > 0)
                        System.Windows.Forms.MessageBox.Show(szErrorMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                this.bRight = oCBSSecTools.GetCBSRights(this.iCBS_ID, oTools.LoginName, ref szErrorMessage);
                if (!this.bRight)
                {
                    if (szErrorMessage.Trim().Length > 0)
                        System.Windows.Forms.MessageBox.Show(szErrorMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                // If the first selection entry is null, szNodeCode stays empty and the report is
                // requested with an empty code.
                tlNode = xtlLevels.Selection[0];
                if (tlNode != null)
                {
                    szNodeCode = tlNode["NODE_CODE"].ToString();
                }

                iRetVal = czReports.PrintCBSStatusReport(iCBS_ID, szNodeCode, ref szErrorMessage);

                // Only a negative return counts as failure here; 0 and positive values are
                // accepted.
                if (iRetVal < 0)
                    throw new Exception(szErrorMessage);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                szErrorMessage = null;
                szNodeCode = null;
                tlNode = null;
            }
        }

        /// <summary>
        /// After both permission checks pass, calls ArchiveCBS with the loaded iCBS_ID and the
        /// first selected node's code, and shows any error as a warning.
        /// </summary>
        private void takeOverSummaryToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            CertificateDossier czDossier = new CertificateDossier(ref oTools);
            string szErrorMessage = string.Empty;
            string szCBSID = string.Empty;
            DevExpress.XtraTreeList.Nodes.TreeListNode tlNode;
            int iRetVal = -1;

            try
            {
                this.bRight = false;

                this.bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CBSDossier, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Update, ref szErrorMessage);
                if (!this.bRight)
                {
                    if (szErrorMessage.Trim().Length > 0)
                        System.Windows.Forms.MessageBox.Show(szErrorMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                this.bRight = oCBSSecTools.GetCBSRights(this.iCBS_ID, oTools.LoginName, ref szErrorMessage);
                if (!this.bRight)
                {
                    if (szErrorMessage.Trim().Length > 0)
                        System.Windows.Forms.MessageBox.Show(szErrorMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }

                tlNode = xtlLevels.Selection[0];
                // With no node in the first selection entry, nothing is archived and no message
                // appears.
                if (tlNode != null)
                {
                    // szCBSID is filled from NODE_CODE, not from a CBS ID column.
                    szCBSID = tlNode["NODE_CODE"].ToString();
                    iRetVal = czDossier.ArchiveCBS(iCBS_ID, szCBSID, ref szErrorMessage);
                    if (iRetVal < 0)
                        throw new Exception(szErrorMessage);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                szErrorMessage = null;
                szCBSID = null;
                tlNode = null;
                iRetVal = 0;
                czDossier = null;
            }
        }

        /// <summary>
        /// The nav bar link reuses mnuPasterNew_Click, so the link and the menu entry share one
        /// code path.
        /// </summary>
        private void navBarItem1_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            this.mnuPasterNew_Click(sender, e);
        }

        /// <summary>
        /// The nav bar link reuses mnuPasteItem_Click, so the link and the menu entry share one
        /// code path.
        /// </summary>
        private void nbipasteref_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            this.mnuPasteItem_Click(sender, e);
        }

        /// <summary>
        /// Help is handled entirely by oTools.ShowHelp_Event.
        /// </summary>
        private void tsbHelp_Click(object sender, System.EventArgs e)
        {
            this.oTools.ShowHelp_Event();
        }


        #region Dispose
        /// <summary>
        /// When disposing is true, releases the designer's components container if one exists, then
        /// lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
