/*
 * Lists item characteristics in a tree list with a check column, ticks those already in the
 * caller's master DataSet, and writes the user's ticks back into that same DataSet. On load,
 * SearchClassification runs two queries into oDs and binds its first table. Typing in the look-for
 * box makes FilterDiscipline rebind the grid to a name-prefix DataView. SelectedClassification
 * runs on Select, Enter and double-click: it adds ticked characteristics to oDsMaster and removes
 * unticked ones. The one exception is tree-level rows whose item class is already used. Only the
 * Select button also hands oDsMaster back through coDs and ends the dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using Search;
using Shared;
using WMsg;

namespace CertificationBreakdownStructure
{
    public partial class frmSelectCharacteristics : Form
    {

        #region Global declaration Section
        public int iFlag = 0;
        /// <summary>
        /// Item class id appended to the usage query; stays 0 unless the three-argument constructor
        /// is used.
        /// </summary>
        int iClassId = 0;
        /// <summary>
        /// Holds the arguments of the latest mouse press on the tree list.
        /// </summary>
        MouseEventArgs oMEA;
        Shared.Tools oTools;
        DataTable oDt = new DataTable();
        DataTable oDt0 = new DataTable();
        /// <summary>
        /// Result for the caller; SelectedClassification resets it to an empty DataSet, and only
        /// the Select button points it at oDsMaster.
        /// </summary>
        public DataSet coDs;
        /// <summary>
        /// Filled by GetData: table 0 holds characteristics plus a CHK flag, table 1 holds the
        /// class usage check.
        /// </summary>
        DataSet oDs;
        /// <summary>
        /// Table 0 must carry ICHAR_ID, ICHAR_NAME, IS_LEVEL_IN_CBS_TREE, IS_GROUPING_FIELD,
        /// SEQUENCE_NO, IS_MANDATORY, CLASS_CHAR_LINK_ID and IsRemoved. This instance starts with
        /// no tables, so loading needs a DataSet passed in.
        /// </summary>
        DataSet oDsMaster = new DataSet();
        /// <summary>
        /// Set when the class appears in CBS_ITEM_DETAILS; then unticked tree-level characteristics
        /// are kept rather than removed.
        /// </summary>
        bool isUsed = false;
        public DataSet oDsComplete;
        public DataSet oDsFilter;
        #endregion

        #region CONSTRUCTOR
        public frmSelectCharacteristics()
        {
            InitializeComponent();
        }

        public frmSelectCharacteristics(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        /// <summary>
        /// Keeps the caller's DataSet reference, so every merge edits the caller's data directly,
        /// even if the dialog is later closed without Select.
        /// </summary>
        public frmSelectCharacteristics(ref Shared.Tools roTools, ref DataSet roDs, int iItemClassId)
        {
            InitializeComponent();
            oTools = roTools;
            oDsMaster = roDs;
            iClassId = iItemClassId;
        }

        #endregion


        #region Built-in Events

        private void tsmSearchIn_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void tsmbtnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // The filter is applied first, then the text is saved to the combo's search
                // history for this module.
                FilterDiscipline();
                CommomSearch oSearch = new CommomSearch(ref oTools);
                oSearch.SaveSearchCombo(tsmcbLookFor, Search.CommomSearch.SearhModule.SelectCharacteristics);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void tsmbtnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty tree-list selection blocks the merge, even when boxes are ticked.
                if (((TreeListMultiSelection)(xtlDiscipline.Selection)).Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2753"), 1500072, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                SelectedClassification();

                coDs = oDsMaster;
                // Hide rather than Close keeps the instance alive so the caller can still read
                // coDs. The dialog result ends ShowDialog the way the owner is enabled again
                // (Mono leaves it disabled after a bare Hide).
                DialogResult = DialogResult.OK;
                Hide();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Search");
                }
                catch { }
            }
        }

        private void tsmbtnClose_Click(object sender, EventArgs e)
        {
            // Closing does not set coDs, but merges already made by Enter or double-click remain
            // in the caller's DataSet.
            Close();
        }

        private void tsmcbLookFor_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Refilters on every text change, so the grid narrows while typing.
                FilterDiscipline();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void tsmcbLookFor_KeyDown(object sender, KeyEventArgs e)
        {

            try
            {
                // Enter merges the current ticks without closing the form. Non-empty text is then
                // saved to history. Failures here are only logged, not shown.
                if (e.KeyCode == Keys.Return)
                {
                    SelectedClassification();
                  
                    if (tsmcbLookFor.Text != "")
                        {

                            CommomSearch oSearch = new CommomSearch(ref oTools);
                            oSearch.SaveSearchCombo(tsmcbLookFor, Search.CommomSearch.SearhModule.SelectCharacteristics);
                           
                        }
                }
        }
        catch (Exception ex)
        {
            try
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Search");
            }
            catch { }
        }
    }

        private void tsmbtnClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting Text raises TextChanged, which filters too; the next call repeats that
                // filter.
                tsmcbLookFor.Text = "";
                FilterDiscipline();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CertificationBreakDownStructure");
                }
                catch { }
            }
        }
        #endregion

        #region Code-Behind events
        private void SearchClassification()
        {
            int iRetVal = -1;
            string sMsg = "";
            string[] sSql = new string[2];

            oTools.Msg("Searching...");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // Every row starts with CHK 0, which the check editor shows as unchecked.
            sSql[0] = "*,SELECT  ICHAR_ID, ICHAR_NAME,0 as CHK FROM CBS_ITEM_CHAR_MSTR where ICHAR_ID > 0";
            // Returns a row only if some item detail already references this class.
            sSql[1] = "*, SELECT DISTINCT ITEM_CLASS_ID FROM CBS_ITEM_DETAILS WHERE ITEM_CLASS_ID =" + iClassId;

            try
            {
                iRetVal = oTools.GetData(oTools.Native, sSql, ref oDs, ref sMsg);
                // GetData returns 1 on success; any other value leaves oDs unbound and shows sMsg.
                if (iRetVal != 1)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    if (oDs.Tables[0].Rows.Count == 0)
                    {
                        // With no characteristics there is nothing to pick, so Select is disabled.
                        tsmbtnSelect.Enabled = false;
                    }

                    if (oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                    {
                        isUsed = true;
                    }

                    // Pre-ticks rows the master already holds. For example, a master row with
                    // ICHAR_ID 7 sets CHK to 1 on grid row 7; master ids missing from the grid are
                    // ignored.
                    foreach (DataRow oDr in oDsMaster.Tables[0].Rows)
                    {
                        DataRow[] drArr = oDs.Tables[0].Select("ICHAR_ID = " + Convert.ToInt32(oDr["ICHAR_ID"].ToString()));
                        if (drArr.Length > 0)
                            drArr[0]["CHK"] = 1;
                    }

                    // Fails on duplicate ICHAR_ID values; the catch below reports that and the
                    // grid stays unbound.
                    oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["ICHAR_ID"] };

                    xtlDiscipline.DataSource = oDs.Tables[0];
                    xtlDiscipline.KeyFieldName = "ICHAR_Id";
                    if (xtlDiscipline.Nodes.Count > 0)
                    {
                        // Clears the default selection so nothing is selected when the form opens.
                        xtlDiscipline.Selection.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // Resets the status text and cursor after both success and a caught failure.
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }

        private void SelectedClassification()
        {
            try
            {
                coDs = new DataSet();
                // Commits a pending check-box edit into the data source, so the CHK values read
                // below are current.
                xtlDiscipline.PostEditor();
                xtlDiscipline.EndCurrentEdit();
                try
                {
                    // The source is a DataTable until FilterDiscipline binds a DataView. The cast
                    // then fails and ToTable copies only the rows visible through the filter, so
                    // hidden rows are neither added nor removed.
                    oDt0 = (DataTable)xtlDiscipline.DataSource;

                }
                catch (Exception)
                {
                    oDt0 = ((DataView)xtlDiscipline.DataSource).ToTable();

                }

                oDt = oDt0.Clone();

                // Splits rows by CHK; rows holding neither 1 nor 0 fall in neither list.
                DataRow[] drSelect = oDt0.Select("CHK =" + 1);

                DataRow[] drRemoved = oDt0.Select("CHK =" + 0);


                if (drSelect.Length > 0)
                {
                    foreach (DataRow drV in drSelect)
                    {
                        // Adds only ids not yet in the master, with all flags and SEQUENCE_NO set
                        // to 0. AcceptChanges leaves the new rows Unchanged, so RowState does not
                        // reveal them.
                        if (oDsMaster.Tables[0].Select("ICHAR_ID = " + Convert.ToInt32(drV["ICHAR_ID"].ToString())).Length <= 0)
                        {
                            DataRow drNew = oDsMaster.Tables[0].NewRow();
                            drNew["ICHAR_ID"] = drV["ICHAR_ID"];
                            drNew["ICHAR_NAME"] = drV["ICHAR_NAME"];
                            drNew["IS_LEVEL_IN_CBS_TREE"] = 0;
                            drNew["IS_GROUPING_FIELD"] = 0;
                            drNew["SEQUENCE_NO"] = 0;
                            drNew["IS_MANDATORY"] = 0;
                            oDsMaster.Tables[0].Rows.Add(drNew);
                            oDsMaster.AcceptChanges();
                        }
                    }
                }
                if (drRemoved.Length > 0)
                {
                    foreach (DataRow drV in drRemoved)
                    {
                        DataRow[] drDel = oDsMaster.Tables[0].Select("ICHAR_ID = " + Convert.ToInt32(drV["ICHAR_ID"].ToString()));
                        if (drDel.Length > 0)
                        {
                            // A positive CLASS_CHAR_LINK_ID marks an existing link, flagged with
                            // IsRemoved = 1; an empty value skips the flag.
                            if (drDel[0]["CLASS_CHAR_LINK_ID"].ToString() !="" && Convert.ToInt32(drDel[0]["CLASS_CHAR_LINK_ID"].ToString()) > 0 )
                            {
                                drDel[0]["IsRemoved"] = 1;
                            }

                            // Rows.Remove drops the row entirely, flag included. Tree-level rows
                            // are dropped only while isUsed is false. For example, a row with
                            // level 1 and link 12 under a used class stays with IsRemoved = 1.
                            if(drDel[0]["IS_LEVEL_IN_CBS_TREE"].ToString() !="1")
                            {  
                            oDsMaster.Tables[0].Rows.Remove(drDel[0]);
                            }
                            else
                            {
                                if (isUsed == false)
                                {
                                    oDsMaster.Tables[0].Rows.Remove(drDel[0]);
                                }                               
                            }                            
                            oDsMaster.AcceptChanges();
                        }
                    }
                    oDsMaster.AcceptChanges();
                }

            }
            catch (Exception ex)
            {
                // Only the message is carried over to the callers' handlers.
                throw new Exception(ex.Message);
            }

        }

        private void FilterDiscipline()
        {
            try
            {
                // Nothing is filtered before data has loaded or when it is empty.
                if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0) return;

                if (tsmcbLookFor.Text == "")
                {
                    oDs.Tables[0].DefaultView.RowFilter = "";

                    oDs.AcceptChanges();
                }

                else if (tsmcbLookFor.Text != "")
                {
                    // Text containing "|" shows a message and keeps the previous filter.
                    if (tsmcbLookFor.Text.ToString().Contains("|"))
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2420"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // Prefix match on the text after oTools.CompileSQL; for example, "Col" keeps
                    // names starting with "Col".
                    oDs.Tables[0].DefaultView.RowFilter = "ICHAR_NAME LIKE '" + oTools.CompileSQL(tsmcbLookFor.Text) + "%'";

                    oDs.AcceptChanges();
                }
                // Rebinding to the DefaultView makes later merges see a DataView. Errors in this
                // method are swallowed without notice.
                xtlDiscipline.DataSource = oDs.Tables[0].DefaultView;
                xtlDiscipline.Refresh();
                xtlDiscipline.SetFocusedNode(xtlDiscipline.Nodes.FirstNode);

            }
            catch (Exception)
            {
            }
        }


        private void frmSelectDiscipline_Load(object sender, EventArgs e)
        {
            try
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                // The form is localized before the data is loaded.
                oTools.Localize(this, Enumerators.FormID.frmSelectCharacteristics);
                SearchClassification();
                

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void xtlDiscipline_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void xtlDiscipline_MouseDown(object sender, MouseEventArgs e)
        {
            oMEA = e;
        }

        private void frmSelectDiscipline_FormClosing(object sender, FormClosingEventArgs e)
        {
         
        }



        private void xtlDiscipline_SelectionChanged(object sender, EventArgs e)
        {
          
            try
            {
                // Re-enables Select whenever the tree has nodes or a selection. With no rows both
                // counts are 0, so Select stays disabled.
                if (xtlDiscipline.Nodes.Count > 0 || ((TreeListMultiSelection)(xtlDiscipline.Selection)).Count > 0)
                {
                    xtlDiscipline.Refresh();
                    tsmbtnSelect.Enabled = true;
                }
          
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Search");
                }
                catch { }
            }
        }

        private void frmSelectDiscipline_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form the same way the Close button does.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void xtlDiscipline_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (((TreeListMultiSelection)(xtlDiscipline.Selection)).Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7717"), 1500072, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                
                SelectedClassification();
              
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Search");
                }
                catch { }
            }
        }

        private void xtlDiscipline_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // A double-click merges ticks just as Enter does, but leaves the form open and
                // coDs unset.
                if (((TreeListMultiSelection)(xtlDiscipline.Selection)).Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7717"), 1500072, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                
                SelectedClassification();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Search");
                }
                catch { }
            }
        }

        private void xtlDiscipline_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {

        }



        #endregion
    }
}
