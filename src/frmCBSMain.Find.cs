/*
 * Runs the find panel and a set of menu, navigator and toolbar handlers for the main CBS form,
 * over the tree list xtlLevels and the grid view gvLevels. Both views show data from oDsLevels.
 * ActivateCBSSearch fills the criteria list from the visible columns of whichever view is active.
 * SearchInTree and SearchInGrid then query oDsLevels and cache the matches in oDsCBSSearch. They
 * share the form fields sPrevSearchWord, sPrevSearchKey, iSearchCurrentRow and iSearchRowCount, so
 * repeated Find or Find Previous clicks with the same text and column step through the cached
 * matches. Actions that change data or produce output first pass two checks, SM_CheckSecurity and
 * then GetCBSRights, and each must succeed before the action runs.
 */
using System;
using System.Data;
using DevExpress;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using Shared;
using WSecurity;
using WMsg;
using DevExpress.XtraTreeList;
using DevExpress.XtraNavBar;
using System.Drawing.Drawing2D;
using System.Windows.Forms.VisualStyles;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace CertificationBreakdownStructure
{
    public partial class frmCBSMain : Form
    {
        #region LevelToolStripMenu

        /// <summary>
        /// Pastes into the node chosen from the current selection, then reloads the view and
        /// reselects. A type 0 node is the paste target itself. For a type 2 node, the target is
        /// its parent, and that parent must be of type 0. A type 1 node is refused with a warning.
        /// Any other type leaves the target id at 0. Any exception not handled inside is shown as a
        /// message box.
        /// </summary>
        private void mnuPasterNew_Click(object sender, EventArgs e)
        {
            try
            {
                int iParentNodeId = 0;
                string sErrMsg = string.Empty;

                if (xtlLevels.Selection.Count < 1) return;

                int iNodeId = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
                string sNodeCode = xtlLevels.Selection[0]["NODE_CODE"].ToString();

                // Nothing is pasted without a selected node that has a non-zero id and a non-empty
                // code, or without an open CBS.
                if (iNodeId == 0 || iCBS_ID == 0 || sNodeCode == "") return;

                if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 2)
                {
                    iParentNodeId = Convert.ToInt32(xtlLevels.Selection[0]["PARENT_NODE_ID"].ToString());
                    TreeListNode oPRNode, oGRNode;

                    oPRNode = xtlLevels.Selection[0];
                    oGRNode = oPRNode.ParentNode;
                    // The parent of the selected item must itself be a type 0 node; otherwise the
                    // paste is refused before any rights check runs.
                    if (Convert.ToInt32(oGRNode["NODE_TYPE"].ToString()) != 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2023"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 1)
                {
                    // Type 1 nodes cannot receive a paste, so the handler stops with the same
                    // warning that is used for a bad parent.
                    MessageBox.Show(MsgManager.GetMessage("M_2023"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 0)
                {
                    // A type 0 node receives the paste directly, so its own id becomes the target.
                    iParentNodeId = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
                }

                // The general update right on CRMS is checked first. An empty error text aborts
                // silently, with no message box.
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CRMS, -1, oTools.LoginName, CSecurity.SecurityAccess.UPDATE, ref sErrMsg);
                if (!(bRight))
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The rights for this specific CBS are checked next. Both checks must pass before
                // PasteItem runs.
                bRight = false;
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrMsg);
                if (!(bRight))
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The false argument and the resolved target id are passed on as they are. The
                // target is 0 when the node type matched none of the cases above.
                PasteItem(false, iParentNodeId);

                if (iCBS_ID > 0)
                {
                    // The tree state is saved before DisplayDetails reloads the data and restored
                    // afterwards, so the expanded nodes survive the refresh.
                    SaveTreeGridState();
                    DisplayDetails();
                    LoadTreeGridState();
                    // This reselects the last child of the target node after the reload. Errors
                    // are swallowed here, for example when the node is not found or the selection
                    // is empty, so the refreshed view simply stays without a selection.
                    try
                    {
                        xtlLevels.Selection.Clear();
                        xtlLevels.FindNodeByFieldValue("NODE_ID", iParentNodeId).LastNode.Selected = true;
                        xtlLevels.FocusedNode = xtlLevels.Selection[0];
                    }
                    catch
                    {
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
       
        #endregion

        #region Navigator

        /// <summary>
        /// Printing item certificates is allowed only for a selected type 2 node; other types get
        /// an information message. Any exception is swallowed without a message.
        /// </summary>
        private void nbiPrintItemCertificates_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                if (xtlLevels.Selection.Count < 1) return;
                if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 2)
                {
                    PrintItemCertificates();
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2766"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            catch (Exception)
            {
            }
        }

        #endregion
              
        #region -  Find -

        private void tsmFindItem_Click(object sender, EventArgs e)
        {
            ActivateCBSSearch();
        }

        /// <summary>
        /// Opens the find panel with an empty text box and a criteria list rebuilt from the active
        /// view's columns. Errors are swallowed, so on failure the panel may stay hidden.
        /// </summary>
        private void ActivateCBSSearch()
        {
            try
            {
                tsmFindCriteria.Items.Clear();
                tsmFindText.Text = "";

                // The current, start and found-count search fields are reset to the selected
                // node's Id, or to 0 when nothing is selected.
                iSearchCurrentId = xtlLevels.Selection.Count > 0 ? xtlLevels.Selection[0].Id : 0;
                iSearchItemsFound = 0;
                iSearchStartId = iSearchCurrentId;
                if (iActiveView == (int)CBSViews.Tree)
                {
                    // In the tree, only visible columns with a caption are offered, excluding
                    // NODE_STATUS and NODE_TYPE_ICON.
                    foreach (TreeListColumn oCol in xtlLevels.Columns)
                    {
                        if (oCol.VisibleIndex != -1 && oCol.Caption != "")
                        if (oCol.FieldName != "NODE_STATUS" && oCol.FieldName != "NODE_TYPE_ICON")
                        {
                            // Each entry is the caption, then padding from oTools.GetString, then
                            // the field name. The search methods recover the field name by
                            // dropping the first 850 characters and trimming.
                            tsmFindCriteria.Items.Add(oCol.Caption + oTools.GetString(" ", 1000) + oCol.FieldName);
                        }
                    }
                }
                else if (iActiveView == (int)CBSViews.Grid)
                {
                    foreach (GridColumn oCol in gvLevels.Columns)
                    {
                        // In the grid, a column is listed if it is visible or used for grouping,
                        // so a hidden grouped column is still searchable.
                        if (oCol.VisibleIndex == -1 && oCol.GroupIndex == -1) continue;
                        if (oCol.Caption == "") continue;

                        tsmFindCriteria.Items.Add(oCol.Caption + oTools.GetString(" ", 1000) + oCol.FieldName);

                    }
                }

                pnlFindNode.Visible = true;
            }
            catch
            {
            }
        }

        private void tsmFindClose_Click(object sender, EventArgs e)
        {
            pnlFindNode.Visible = false;
        }

        /// <summary>
        /// Ctrl+F opens the same find panel as the menu and navigator items.
        /// </summary>
        private void frmCBSMain_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control && e.KeyCode == Keys.F)
                {
                    ActivateCBSSearch();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the direction to Next and runs the search that matches the active view; when
        /// neither the tree nor the grid is active, nothing happens.
        /// </summary>
        private void tsmFind_Click(object sender, EventArgs e)
        {
            eSearchType = SearchType.Next;
            if (iActiveView == (int)CBSViews.Tree) SearchInTree(eSearchType);
            else if (iActiveView == (int)CBSViews.Grid) SearchInGrid(eSearchType);
        }

        private void tsmFindPrevious_Click(object sender, EventArgs e)
        {
            eSearchType = SearchType.Previous;
            if (iActiveView == (int)CBSViews.Tree) SearchInTree(eSearchType);
            else if (iActiveView == (int)CBSViews.Grid) SearchInGrid(eSearchType);
        }

        private void tsmFindClear_Click(object sender, EventArgs e)
        {
            ClearSearch();
        }

        /// <summary>
        /// Clears the inputs and resets the start, current and found-count fields, but leaves
        /// sPrevSearchWord and sPrevSearchKey as they are. Re-entering the same text and column
        /// therefore continues through the cached matches instead of re-querying.
        /// </summary>
        private void ClearSearch()
        {
            tsmFindCriteria.SelectedIndex = -1;
            tsmPriority.SelectedIndex = -1;
            tsmFindText.Text = "";
            tsmFindText.Tag = "";

            iSearchItemsFound = 0;
            iSearchCurrentId = xtlLevels.Selection.Count > 0 ? xtlLevels.Selection[0].Id : 0;
            iSearchStartId = iSearchCurrentId;
        }


        /// <summary>
        /// Finds rows in oDsLevels that match the chosen column and value, and selects the matching
        /// tree node. A new query runs only when the text or column differs from the last search;
        /// otherwise it moves through the cached matches. Validation failures and the not-found
        /// case are raised as exceptions and shown as information messages.
        /// </summary>
        private void SearchInTree(SearchType eSearchType)
        {
            string sWord = "";
            string sSrchStr = "";
            string sSearchKey = "";
            DataRow[] oDRs = null;
            try
            {
                // This returns silently when no CBS is open or the level table is empty.
                if (iCBS_ID <= 0 || oDsLevels.Tables[0].Rows.Count <= 0) return;

                if (tsmFindCriteria.Text.ToString() == "")
                {
                    throw new Exception("Specify search criteria");
                }

                // The field name follows the padding that ActivateCBSSearch inserted, so it is
                // recovered by skipping the first 850 characters and trimming.
                sSearchKey = tsmFindCriteria.Text.Substring(850, tsmFindCriteria.Text.Length - 850).Trim();

                if (sSearchKey == "PRIORITY")
                {
                    if (tsmPriority.Text.ToString() == "")
                    {
                        throw new Exception("Please specify priority");
                    }
                    // For PRIORITY, the list position is searched, not the displayed text.
                    // Selecting the third entry, for example, searches PRIORITY = 2.
                    sSrchStr = tsmPriority.SelectedIndex.ToString();
                }
                else
                {
                    if (tsmFindText.Text.ToString() == "")
                    {
                        throw new Exception("Please specify look for");
                    }
                    // The text is trimmed and upper-cased, and it is also stored in this form for
                    // comparison with the previous search.
                    sSrchStr = tsmFindText.Text.Trim().ToUpper();
                }

                xtlLevels.Selection.Clear();

                // A changed value or column discards the cached matches and restarts at -1, so the
                // first Next lands on match 0.
                if (sPrevSearchWord != sSrchStr || sPrevSearchKey != sSearchKey)
                {
                    iSearchCurrentRow = -1;

                    // The first search clones the schema of oDsLevels into an empty dataset. Later
                    // new searches only clear its rows.
                    if (oDsCBSSearch == null || oDsCBSSearch.Tables.Count == 0)
                    {
                        oDsCBSSearch = oDsLevels.Clone();
                    }
                    else
                    {
                        oDsCBSSearch.Tables[0].Rows.Clear();
                    }

                    string sDataType = oDsLevels.Tables[0].Columns[sSearchKey].DataType.ToString();
                    switch (sDataType)
                    {
                        // String columns are matched with a DataTable LIKE expression on the text
                        // after it passes through oTools.CompileSQL. Without * or % wildcards,
                        // this matches the whole value.
                        case "System.String": oDRs = oDsLevels.Tables[0].Select(sSearchKey + " LIKE '" + oTools.CompileSQL(sSrchStr) + "'"); break;
                        default:
                            if (Shared.Tools.IsNumeric(sSrchStr))
                            {
                                // In the tree search, a zero entered for WORK_PERCENT looks for
                                // null values rather than for an equality with 0.
                                if (sSearchKey == "WORK_PERCENT" && sSrchStr == "0")
                                {
                                    oDRs = oDsLevels.Tables[0].Select(sSearchKey + " IS NULL");
                                }
                                else
                                {
                                    oDRs = oDsLevels.Tables[0].Select(sSearchKey + " = " + sSrchStr);
                                }
                            }
                            else
                            {
                                // A non-numeric value for a non-string column ends the search with
                                // the not-found message, without running a query.
                                throw new Exception("Finished searching in the CRMS. The search item was not found.");
                            }
                            break;
                    }


                    if (oDRs.Length > 0)
                    {
                        foreach (DataRow oDR in oDRs)
                        {
                            // Matches are copied into the cache in the order Select returned them,
                            // and that order sets the sequence of Next and Previous.
                            oDsCBSSearch.Tables[0].ImportRow(oDR);
                            oDsCBSSearch.AcceptChanges();
                        }

                        iSearchRowCount = oDRs.Length;
                    }
                    else
                    {
                        // With no match, the previous word and column are cleared, so the next
                        // click repeats the query instead of using an empty cache.
                        iSearchCurrentRow = -1;
                        iSearchRowCount = 0;
                        sPrevSearchWord = "";
                        sPrevSearchKey = "";
                        throw new Exception("Finished searching in the CRMS. The search item was not found.");
                    }
                }

                // The current word and column are stored after a successful query, and also when
                // the cache is reused, so the next click knows whether anything changed.
                sPrevSearchWord = sSrchStr;
                sPrevSearchKey = sSearchKey;

                // Next wraps at the end. With 3 matches, the index goes -1→0→1→2→0.
                if (eSearchType == SearchType.Next)
                {
                    if (iSearchCurrentRow < iSearchRowCount - 1)
                    {
                        iSearchCurrentRow++;
                    }
                    else
                    {
                        iSearchCurrentRow = 0;
                    }
                }
                else //SearchType.Previous
                {
                    // Previous wraps to the last match from the start or from -1. With 3 matches,
                    // it goes -1→2→1→0→2.
                    if (iSearchCurrentRow > 0 && iSearchCurrentRow < iSearchRowCount)
                    {
                        iSearchCurrentRow--;
                    }
                    else
                    {
                        iSearchCurrentRow = iSearchRowCount - 1;
                    }
                }

                if (iSearchCurrentRow > -1 && iSearchCurrentRow < iSearchRowCount)
                {
                    xtlLevels.Selection.Clear();
                    // The cached row is mapped back to a tree node by CBS_LEVELS_ID. If no node
                    // has that value, the selection stays empty.
                    TreeListNode oNode = xtlLevels.FindNodeByFieldValue("CBS_LEVELS_ID", Convert.ToInt32(oDsCBSSearch.Tables[0].Rows[iSearchCurrentRow]["CBS_LEVELS_ID"].ToString()));
                    if (oNode != null)
                    {
                        // This expands and scrolls as needed so the found node is on screen before
                        // it is selected.
                        xtlLevels.MakeNodeVisible(oNode);
                        oNode.Selected = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        /// <summary>
        /// Uses the same validation, caching and wrap-around stepping as SearchInTree, but has no
        /// WORK_PERCENT null rule. The found row is located in gvLevels by its NODE_ID and then
        /// focused and selected.
        /// </summary>
        private void SearchInGrid(SearchType eSearchType)
        {
            string sWord = "";
            string sSrchStr = "";
            string sSearchKey = "";
            DataRow[] oDRs = null;
            try
            {
                if (iCBS_ID <= 0 || oDsLevels.Tables[0].Rows.Count <= 0) return;

                if (tsmFindCriteria.Text.ToString() == "")
                {
                    throw new Exception("Specify search criteria");
                }

                sSearchKey = tsmFindCriteria.Text.Substring(850, tsmFindCriteria.Text.Length - 850).Trim();

                if (sSearchKey == "PRIORITY")
                {
                    if (tsmPriority.Text.ToString() == "")
                    {
                        throw new Exception("Please specify priority");
                    }
                    sSrchStr = tsmPriority.SelectedIndex.ToString();
                }
                else
                {
                    if (tsmFindText.Text.ToString() == "")
                    {
                        throw new Exception("Please specify look for");
                    }
                    sSrchStr = tsmFindText.Text.Trim().ToUpper();
                }


                // Any grid selection is cleared before the search, so a failed search leaves no
                // row highlighted.
                gvLevels.ClearSelection();

                if (sPrevSearchWord != sSrchStr || sPrevSearchKey != sSearchKey)
                {
                    iSearchCurrentRow = -1;

                    if (oDsCBSSearch == null || oDsCBSSearch.Tables.Count == 0)
                    {
                        oDsCBSSearch = oDsLevels.Clone();
                    }
                    else
                    {
                        oDsCBSSearch.Tables[0].Rows.Clear();
                    }

                    string sDataType = oDsLevels.Tables[0].Columns[sSearchKey].DataType.ToString();
                    switch (sDataType)
                    {
                        case "System.String": oDRs = oDsLevels.Tables[0].Select(sSearchKey + " LIKE '" + oTools.CompileSQL(sSrchStr) + "'"); break;
                        default:
                            if (Shared.Tools.IsNumeric(sSrchStr))
                            {
                                oDRs = oDsLevels.Tables[0].Select(sSearchKey + " = " + sSrchStr);
                            }
                            else
                            {
                                throw new Exception("Finished searching in the CRMS. The search item was not found.");
                            }
                            break;
                    }

                    if (oDRs.Length > 0)
                    {
                        foreach (DataRow oDR in oDRs)
                        {
                            oDsCBSSearch.Tables[0].ImportRow(oDR);
                            oDsCBSSearch.AcceptChanges();
                        }

                        iSearchRowCount = oDRs.Length;
                    }
                    else
                    {
                        iSearchCurrentRow = -1;
                        iSearchRowCount = 0;
                        sPrevSearchWord = "";
                        sPrevSearchKey = "";
                        throw new Exception("Finished searching in the CRMS. The search item was not found.");
                    }
                }

                sPrevSearchWord = sSrchStr;
                sPrevSearchKey = sSearchKey;

                if (eSearchType == SearchType.Next)
                {
                    if (iSearchCurrentRow < iSearchRowCount - 1)
                    {
                        iSearchCurrentRow++;
                    }
                    else
                    {
                        iSearchCurrentRow = 0;
                    }
                }
                else //SearchType.Previous
                {
                    if (iSearchCurrentRow > 0 && iSearchCurrentRow < iSearchRowCount)
                    {
                        iSearchCurrentRow--;
                    }
                    else
                    {
                        iSearchCurrentRow = iSearchRowCount - 1;
                    }
                }

                if (iSearchCurrentRow > -1 && iSearchCurrentRow < iSearchRowCount)
                {
                    int iNId = -1;
                    // The grid row is identified by the cached row's NODE_ID, converted to text
                    // for a display-text lookup.
                    iNId = Convert.ToInt32(oDsCBSSearch.Tables[0].Rows[iSearchCurrentRow]["NODE_ID"].ToString());

                    string sSearchStr2 = iNId.ToString();
                    GridView oGridView = gvLevels;


                    oGridView.ClearSelection();

                    GridColumn oColumn = oGridView.Columns["NODE_ID"];
                    if (oColumn != null)
                    {
                        // The search starts at row handle 0 and compares NODE_ID display text.
                        // int.MinValue means no row matched, and then the focus is left unchanged.
                        int iLocate = oGridView.LocateByDisplayText(0, oColumn, sSearchStr2);
                        if (iLocate != int.MinValue)
                        {
                            oGridView.FocusedRowHandle = iLocate;
                            oGridView.FocusedColumn = oColumn;
                            oGridView.SelectRow(iLocate);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        /// <summary>
        /// Resets the start position and the found count to the current tree selection whenever the
        /// criteria or text change.
        /// </summary>
        private void SearchCriteriaChanged()
        {
            iSearchItemsFound = 0;
            iSearchCurrentId = xtlLevels.Selection.Count > 0 ? xtlLevels.Selection[0].Id : 0;
            iSearchStartId = iSearchCurrentId;
        }

        private void tsmFindText_TextChanged(object sender, EventArgs e)
        {
            SearchCriteriaChanged();
        }

        private void tsmFindText_SelectedIndexChanged(object sender, EventArgs e)
        {
            SearchCriteriaChanged();
        }

        /// <summary>
        /// Switching the column shows either the priority list or the free-text box. The choice
        /// depends on whether the field name taken after the padding is PRIORITY.
        /// </summary>
        private void tsmFindCriteria_SelectedIndexChanged(object sender, EventArgs e)
        {
            SearchCriteriaChanged();
            try
            {
                if (tsmFindCriteria.SelectedIndex == -1) return;
                if (tsmFindCriteria.Text.Substring(850, tsmFindCriteria.Text.Length - 850).Trim().ToUpper() == "PRIORITY")
                {
                    tsmPriority.Visible = true;
                    // The first priority is preselected, so a PRIORITY search does not fail on an
                    // empty choice.
                    tsmPriority.SelectedIndex = tsmPriority.Items.Count > 0 ? 0 : -1;
                    tsmFindText.Visible = false;
                }
                else
                {
                    tsmFindText.Visible = true;
                    tsmPriority.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion       
        
        #region Drag_Drop
        /// <summary>
        /// Only file drops are accepted, with the Copy effect; all other dragged data is refused.
        /// </summary>
        private void lblDropBox_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.Copy;
                else e.Effect = DragDropEffects.None;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

       

        #endregion      
        
        #region Navigator
        /// <summary>
        /// Group records can be assigned only to a selected type 1 node; other types get an
        /// information message.
        /// </summary>
        private void nbiGroupRecords_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                if (xtlLevels.Selection.Count < 1) return;
                if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 1)
                {
                    AssignGrpRecords(Tools.OperationMode.Add);
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4532"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

        #region LevelToolStripMenu
        /// <summary>
        /// This is the menu equivalent of the navigator item, with the same type 1 restriction.
        /// </summary>
        private void tsmAddGroupRecords_Click(object sender, EventArgs e)
        {
            try
            {
                if (xtlLevels.Selection.Count < 1) return;
                if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 1)
                {
                    AssignGrpRecords(Tools.OperationMode.Add);
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4532"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion
        #region Navigator
        /// <summary>
        /// Group details open for any node type except 0. Type 0 nodes get a message, and
        /// exceptions are swallowed.
        /// </summary>
        private void nbiShowGroupDetails_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                if (xtlLevels.Selection.Count < 1) return;
                if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) != 0)
                {
                    Details();
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4653"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region LevelToolStripMenu
        /// <summary>
        /// This is the menu equivalent of the navigator item, with the same rule that type 0 is
        /// excluded.
        /// </summary>
        private void mnuShowGroupDetails_Click(object sender, EventArgs e)
        {
            try
            {
                if (xtlLevels.Selection.Count < 1) return;
                if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) != 0)
                {
                    Details();
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4653"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch
            {
            }
        }
        #endregion
    
        #region Visibility
        /// <summary>
        /// Opens the CBS whose id is stored in the clicked menu item's Tag. It loads the header,
        /// then the details, then refreshes the enabled state, and records the id in the recent
        /// list.
        /// </summary>
        private void oToolStripItem_Click(object sender, EventArgs e)
        {

            iCBS_ID = Convert.ToInt32(((ToolStripMenuItem)sender).Tag.ToString());
            DisplayHeader();
            DisplayDetails();
            EnableDisableObjects();
            SaveAndUpdate_RecentList(iCBS_ID);
        }

        #endregion

        #region Visibility
        /// <summary>
        /// Shows the CBS search dialog, reads its result dataset and opens the CBS in the first
        /// row's CBS_ID. It then disables New and Open.
        /// </summary>
        private void tsbOpen_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                DataSet oDs = new DataSet();
                frmCBSSearch oSearch = new frmCBSSearch(ref oTools);
                oSearch.ShowDialog();
                oDs = oSearch.coDs;
                oSearch.Dispose();
                // The handler continues only when the dialog returned a dataset that has at least
                // one table and at least one row.
                if (!(oDs == null || !(oDs.Tables.Count > 0 & oDs.Tables[0].Rows.Count > 0)))
                {
                    iCBS_ID = Convert.ToInt32(oDs.Tables[0].Rows[0]["CBS_ID"].ToString());
                    DisplayHeader();
                    DisplayDetails();
                    EnableDisableObjects();
                    SaveAndUpdate_RecentList(iCBS_ID);

                    tsbNew.Enabled = false;
                    tsbOpen.Enabled = false;
                }
                // The copy marker is reset whether or not a CBS was opened.
                iItemCopy = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        #endregion

        #region ExportToExcel
        /// <summary>
        /// After both rights checks pass, archives the open CBS through
        /// CertificateDossier.ArchiveCBS, passing the code of the selected node. A negative result
        /// is raised with the returned error text and shown as a warning.
        /// </summary>
        private void nbiExpExcelLevel_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            string sErrMsg = string.Empty;
            string sCBSCode = string.Empty;
            int iCount = -1;
            TreeListNode oNode;
            CertificateDossier oCertDossier = new CertificateDossier(ref oTools);

            try
            {
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CRMS, -1, oTools.LoginName, CSecurity.SecurityAccess.UPDATE, ref sErrMsg);
                if (!(bRight))
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                bRight = false;
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrMsg);
                if (!(bRight))
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // This takes the first selected tree node. The archive call is made only when that
                // node is not null.
                oNode = xtlLevels.Selection[0];

                if (oNode != null)
                {
                    sCBSCode = oNode["NODE_CODE"].ToString();
                    if (oCertDossier.ArchiveCBS(iCBS_ID, sCBSCode, ref sErrMsg) < 0) throw new Exception(sErrMsg);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sErrMsg = null;
                sCBSCode = null;
                iCount = 0;
                oNode = null;
                oCertDossier = null;
            }
        }
        #endregion

        #region XtreeList
        private void xtlLevels_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }
        #endregion

        #region XtreeList
        /// <summary>
        /// The minimize, restore and close toolbar buttons are shown only while the form is
        /// maximized.
        /// </summary>
        private void frmCBSMain_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                tsbMinimize.Visible = true;
                tsbRestore.Visible = true;
                tsbCloseCBS.Visible = true;
            }
            else
            {
                tsbMinimize.Visible = false;
                tsbRestore.Visible = false;
                tsbCloseCBS.Visible = false;
            }
        }
        #endregion

        #region Visibility
        /// <summary>
        /// Opens the same find panel as Ctrl+F. Exceptions are swallowed.
        /// </summary>
        private void nbiFind_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                ActivateCBSSearch();
            }
            catch
            {
            }
        }
        #endregion

        #region Visibility
        /// <summary>
        /// Shows the legend. Any exception is swallowed.
        /// </summary>
        private void nbiLegend_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                ShowLegands();
            }
            catch
            {
            }
        }
        #endregion
        #region Search
        /// <summary>
        /// After both rights checks pass, prints the CBS status report for the open CBS, passing
        /// the selected node's code. That code is empty when the node is null. A negative return is
        /// raised with the returned error text and shown as a warning.
        /// </summary>
        private void nbiStatusReport1_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            int iCount = -1;
            string sErrMsg = string.Empty;
            string sCBSCode = string.Empty;
            TreeListNode oCBSNode;
            CBSReports oCBSReport = new CBSReports(ref oTools);
           
            try
            {
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CRMS, -1, oTools.LoginName, CSecurity.SecurityAccess.UPDATE, ref sErrMsg);
                if (!(bRight))
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                bRight = false;
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrMsg);
                if (!(bRight))
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                oCBSNode = xtlLevels.Selection[0];
                if (oCBSNode != null)
                {
                    sCBSCode = oCBSNode["NODE_CODE"].ToString();
                }

                if (oCBSReport.PrintCBSStatusReport(iCBS_ID, sCBSCode, ref sErrMsg ) < 0 ) throw new Exception(sErrMsg);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                sErrMsg = null;
                sCBSCode = null;
                oCBSNode = null;
               
            }
        }
 #endregion
    }
}
