/*
 * Lists item characteristics from CBS_ITEM_CHAR_MSTR in a tree list and lets the user search, add,
 * edit and delete them. On load, the form sets up the search combos, runs one query through
 * FillList into the shared DataSet oDs, and binds that table's DefaultView to xtChar. Searching
 * only changes the view's RowFilter, so it never goes back to the database. New, Edit and Remove
 * each pass a security check first. New and Edit open frmItemCharEntry with the same oDs by
 * reference, while Remove deletes in the database and then drops the matching local row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using NumberGenerator;
using WSecurity;
using WMsg;

using Shared;
using Search;

namespace CertificationBreakdownStructure
{
    public partial class frmItemCharList : Form
    {
        /// <summary>
        /// Shared application services (messages, SQL execution, logging, localization), handed in
        /// by reference from the caller.
        /// </summary>
        private Shared.Tools oTools;
        private string sErr = string.Empty;
        private CSecurity oNewSecurity;
        /// <summary>
        /// A one-element statement array that FillList reuses for each query it passes to GetData.
        /// </summary>
        private string[] sSql = new string[1];
        /// <summary>
        /// Holds the loaded characteristics table. FillList replaces it, entry forms receive it by
        /// reference, and search and remove act on Tables[0]. It is null until FillList runs.
        /// </summary>
        private DataSet oDs;
        private int iRet;
        /// <summary>
        /// Result of the most recent SM_CheckSecurity call. It is reset to false before each check.
        /// </summary>
        private bool bRight = false;

        /// <summary>
        /// Creates an instance of Items Characteristics
        /// </summary>
        public frmItemCharList(ref Shared.Tools roTools)
        {
            oTools = roTools;
            this.InitializeComponent();
        }

        /// <summary>
        /// Creates an instance of Items Characteristics
        /// </summary>
        public frmItemCharList(string sView, ref Shared.Tools roTools)
        {
            // Same as the other constructor, except the Close button shows only when sView is
            // exactly "Classic".
            oTools = roTools;
            this.InitializeComponent();
            if (sView == "Classic") this.tbtnClose.Visible = true;
            else this.tbtnClose.Visible = false;
        }

        private void frmItemCharList_Load(object sender, EventArgs e)
        {
            try
            {
                // Setting SelectedIndex to 0 on a freshly filled list raises
                // tsbSearchin_SelectedIndexChanged. That handler takes the "Name" branch and loads
                // the search history before oDs exists, which works because that branch does not
                // touch oDs.
                tsbSearchin.Items.Clear();
                tsbSearchin.Items.Add("Name");
                tsbSearchin.Items.Add("Type");
                tsbSearchin.SelectedIndex = 0;
                this.oNewSecurity = new CSecurity(ref oTools);
                string[] sErr1 = new string[1];
                iRet = -1;
                sErr = "";
                oTools.Msg(oTools.GetMessage("Loading...", 1100134, false));
                Cursor.Current = Cursors.WaitCursor;
                oTools.Localize(this, Shared.Enumerators.FormID.CLASS_CAUSE);
                tbtnNew.Enabled = true;
                tbtnEdit.Enabled = true;
                tbtnRemove.Enabled = true;
                tbtnClear.Enabled = true;
                this.xtChar.OptionsView.ShowRoot = false;

                // FILL SEARCH COMBO FOR THIS MODULE
                Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
                oSearch.FillSearchCombo(tsbCmbLookFor, CommomSearch.SearhModule.ITEM_CHAR);

                // The CASE turns the numeric ICHAR_DATA_TYPE codes 0 to 3 into the text column
                // DATA_TYPE (Text, Number, Decimal, Date). The "Type" search filters on that
                // column. Rows with ICHAR_ID of 0 or less are left out of the list.
                sErr1[0] = "*, SELECT   ICHAR_ID, ICHAR_NAME, DATA_TYPE =  CASE ICHAR_DATA_TYPE   WHEN  0 THEN 'Text'   WHEN 1 THEN 'Number'   WHEN 2 THEN 'Decimal'   WHEN 3 THEN 'Date' END, ICHAR_DATA_TYPE, ICHAR_SIZE, ICHAR_DECIMAL_SIZE FROM         CBS_ITEM_CHAR_MSTR where ICHAR_ID > 0";
                FillList(sErr1);

                #region WORKFLOW CODE
                Shared.CWEIManager oCWManager = null;
                Object currentForm = null;
                oCWManager = new Shared.CWEIManager(ref oTools);
                currentForm = (this);
                string strCustomWEIKeyColumn = String.Empty;

                // The return value of Initialise does not change what the form does; both outcomes
                // carry on the same way.
                if (oCWManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref currentForm, ref strCustomWEIKeyColumn) == 1)
                {
                    //Do nothing
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Logging is wrapped in its own empty catch, so a failure while writing the log
                // cannot replace the warning already shown.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "frmCauseCodeList_Load", this.Name, "Masters"); }
                catch { }
            }
        }

        /// <summary>
        /// INSERTS NEW ENTRY IN THE LIST
        /// </summary>
        private void tbtnNew_Click(object sender, EventArgs e)
        {
            try
            {
                string strErrMsg = string.Empty;
                if (this.oNewSecurity == null)
                    this.oNewSecurity = new CSecurity(ref oTools);

                this.bRight = false;
                // Checks whether the logged-in user may use the New button for the ITEM_CHAR child
                // program. On refusal, a message appears only if the security layer filled
                // strErrMsg; otherwise the click quietly does nothing.
                this.bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Cost_Of_Quality, (int)Enumerators.ChildProgram.ITEM_CHAR, this.oTools.LoginName, CSecurity.SecurityAccess.FT_NEW_BUTTON, ref strErrMsg);
                if (bRight == false)
                {
                    if (strErrMsg.Trim().Length > 0)
                        MessageBox.Show(strErrMsg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                AddChar();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(oTools.GetMessage(ex.ToString(), 1100148, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "tbtnNew_Click", this.Name, "Masters"); }
                catch { }
            }
        }

        /// <summary>
        /// CLEARS SEARCH FIELD
        /// </summary>
        private void tbtnClear_Click(object sender, EventArgs e)
        {
            // Clearing the text makes tsCmbSearch_Click drop the RowFilter, which shows every row
            // again. If the index was on "Type", moving it back to 0 also runs the "Name" branch
            // of the index-changed handler and reloads the search history.
            tsbCmbLookFor.Text = "";
            tsbSearchin.SelectedIndex = 0;
            tsCmbSearch_Click(sender, e);
        }

        /// <summary>
        /// INVOKE PROPERTY FORM
        /// </summary>
        private void tbtnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                int iID;
                // With nothing selected, this throws; the catch below then shows the message
                // "Please select an entry." as a notice instead of it being treated as a failure.
                if (xtChar.Selection.Count == 0) throw (new Exception("Please select an entry."));
                string strErrMsg = string.Empty;

                if (this.oNewSecurity == null)
                    this.oNewSecurity = new CSecurity(ref oTools);

                this.bRight = false;
                this.bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Cost_Of_Quality, (int)Enumerators.ChildProgram.ITEM_CHAR, oTools.LoginName, CSecurity.SecurityAccess.FT_EDIT_BUTTON, ref strErrMsg);
                if (this.bRight == false)
                {
                    if (strErrMsg.Trim().Length > 0)
                        MessageBox.Show(strErrMsg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Only the first selected node counts. Its ICHAR_ID value is parsed as an integer,
                // so a non-numeric value ends up in the catch.
                iID = Convert.ToInt32(xtChar.Selection[0]["ICHAR_ID"].ToString());

                // oDs goes by reference so the entry form can work on the same table the tree is
                // bound to.
                frmItemCharEntry oFCC = new frmItemCharEntry(oTools, iID, ref oDs, NumberGen.DBOperation.Edit);
                oFCC.StartPosition = FormStartPosition.CenterScreen;
                oFCC.ShowDialog();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnProperties_Click", this.Name, "Masters"); }
                catch { }
            }
        }

        /// <summary>
        /// REMOVES A SELECTED ENTRY
        /// </summary>
        private void tbtnRemove_Click(object sender, EventArgs e)
        {
            int iResult = 1;
            string[] sSql = new string[1];
            string[] sReturn = new string[1];
            string strErrMsg = string.Empty;

            int iID = 0;
            DataRow[] oRow1;
            try
            {
                // This check and the security check come before any database work, so an empty
                // selection or a refused right never reaches the DELETE.
                if (xtChar.Selection.Count == 0) throw (new Exception("Please select an entry."));
                if (this.oNewSecurity == null)
                    this.oNewSecurity = new CSecurity(ref oTools);

                this.bRight = false;
                this.bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Cost_Of_Quality, (int)Enumerators.ChildProgram.ITEM_CHAR, oTools.LoginName, CSecurity.SecurityAccess.FT_DELETE_BUTTON, ref strErrMsg);
                if (this.bRight == false)
                {
                    if (strErrMsg.Trim().Length > 0)
                        MessageBox.Show(strErrMsg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                iID = Convert.ToInt32(xtChar.Selection[0]["ICHAR_ID"].ToString());
                // An ID of 0 skips the delete silently. Rows with ICHAR_ID of 0 or less are not
                // loaded, so this only catches an unset value.
                if (iID != 0)
                {
                    // The confirmation defaults to No (Button2), so pressing Enter does not
                    // delete.
                    if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_320"), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        try
                        {
                            sSql[0] = "DELETE  FROM CBS_ITEM_CHAR_MSTR WHERE ICHAR_ID =  " + iID;
                            // ExecuteSQL returning -1 means failure, and strErrMsg is shown. Any
                            // other value removes the row locally, so the tree updates without a
                            // reload.
                            iResult = oTools.ExecuteSQL(oTools.Native, sSql, ref sReturn, ref strErrMsg);
                            if (iResult != -1)
                            {
                                // Finds the local row by ID. If no row matches, nothing is
                                // removed, but AcceptChanges still runs. After the delete, focus
                                // moves to the first remaining node, if one exists.
                                oRow1 = oDs.Tables[0].Select("ICHAR_ID =  " + iID);
                                if (oRow1.Length > 0)
                                {
                                    oDs.Tables[0].Rows.Remove(oRow1[0]);
                                }
                                oDs.AcceptChanges();
                                if (xtChar.Nodes.Count > 0)
                                {
                                    xtChar.FocusedNode = xtChar.Nodes.FirstNode;
                                }
                            }
                            else
                            {
                                MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_978"), 1200137, true));
                            try { oTools.ErrorLog(ex.ToString(), ex.Message, "DeleteData", this.Name, "Masters"); }
                            catch { }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "DeleteData", this.Name, "Masters"); }
                catch { }
            }
            // Runs on every path out of the try, including the early returns after a failed check.
            Cursor.Current = Cursors.Default;
        }

        private void tbtnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// CALLED WHEN SEARCH BUTTON CLICKED
        /// </summary>
        private void tsCmbSearch_Click(object sender, EventArgs e)
        {
            string sPropertyName = string.Empty;
            string sSearchString = string.Empty;

            try
            {

                // A filter is built only when both the column choice and the search text are
                // non-empty; otherwise any existing filter is cleared.
                if ((tsbSearchin.Text.ToString().Length > 0) && (tsbCmbLookFor.Text.ToString().Length > 0))
                {
                    sSearchString = tsbCmbLookFor.Text.ToString();
                    // Text containing "|" is rejected before any filter is built, and the
                    // RowFilter keeps its previous value.
                    if (tsbCmbLookFor.Text.Contains("|"))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2419"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    if (tsbSearchin.Text.ToString().ToUpper() == "NAME")
                    {
                        sPropertyName = "ICHAR_NAME";
                    }
                    if (tsbSearchin.Text.ToString().ToUpper() == "TYPE")
                    {
                        sPropertyName = "DATA_TYPE";
                    }
                    // Builds a prefix match on the chosen column. For example, "Name" with the
                    // text "Wei", when CompileSQL returns it unchanged, gives ICHAR_NAME LIKE
                    // 'Wei%', which keeps names starting with "Wei".
                    oDs.Tables[0].DefaultView.RowFilter = sPropertyName + " LIKE '" + oTools.CompileSQL(sSearchString) + "%'";
                }
                else
                    oDs.Tables[0].DefaultView.RowFilter = "";

                CommomSearch oSearch = new CommomSearch(ref oTools);
                // The history is saved whenever the try gets this far, even when the filter was
                // just cleared.
                oSearch.SaveSearchCombo(tsbCmbLookFor, CommomSearch.SearhModule.ITEM_CHAR);


            }
            catch (System.Data.EvaluateException)
            {
                // DataView raises EvaluateException when the built filter expression cannot be
                // parsed; this path shows the same message as the "|" check.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2419"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// FILLS THE ITEM CHARACTERISTICS LIST
        /// </summary>
        private int FillList(string[] sQlCause)
        {
            // Resets the shared result, the error text and oDs before loading. If GetData fails,
            // oDs is a new, empty DataSet instead of the previous data.
            iRet = -1;
            sErr = string.Empty;
            oDs = new DataSet();
            try
            {
                oTools.Msg(oTools.GetMessage("Loading Data...", 1100136, false));
                Cursor.Current = Cursors.WaitCursor;
                sSql[0] = sQlCause[0];
                iRet = oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr);

                // GetData signals success with 1. Any other value is shown and returned to the
                // caller as is.
                if (iRet != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return iRet;
                }
                if (oDs == null)
                {
                    tbtnNew.Enabled = false;
                }
                xtChar.ClearNodes();
                // Makes ICHAR_NAME the table's primary key. If the loaded names repeat, setting
                // the key throws, and the catch reports it and returns -1.
                oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["ICHAR_NAME"] };
                // Binding to DefaultView instead of the table lets tsCmbSearch_Click filter the
                // tree just by setting RowFilter.
                xtChar.DataSource = oDs.Tables[0].DefaultView;
                xtChar.KeyFieldName = "ICHAR_nAME";
                if (xtChar.Nodes.Count > 0)
                {
                    xtChar.Refresh();
                    // Selects the first node after a load, so Edit and Remove have a selection
                    // right away.
                    xtChar.Nodes.FirstNode.Selected = true;
                }
                return iRet;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(oTools.GetMessage(ex.Message, 1100184, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                iRet = -1;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "FillList", this.Name, "Masters"); }
                catch { }
            }
            finally
            {
                // Runs after both the success and the error paths, so the wait cursor and the
                // "Loading Data..." message never stay on screen.
                Cursor.Current = Cursors.Default;
                oTools.Msg();
            }
            return iRet;
        }

        /// <summary>
        /// INVOKE FORM FOR ENTERING NEW ITEM CHARACTERISTIC
        /// </summary>
        private void AddChar()
        {
            try
            {
                DataSet oDsOld = this.oDs.Copy();
                // ID 0 together with DBOperation.New opens an empty entry form. oDs goes by
                // reference so a saved characteristic can be added to the bound table.
                frmItemCharEntry frmArea = new frmItemCharEntry(oTools, 0, ref oDs, NumberGen.DBOperation.New);

                frmArea.StartPosition = FormStartPosition.CenterScreen;
                frmArea.ShowDialog();
                // After the dialog closes, focus moves to the last node, the view scrolls to it,
                // and it is selected. This happens whether or not anything was saved.
                if (xtChar.Nodes.Count > 0)
                {
                    xtChar.FocusedNode = xtChar.Nodes.LastNode;
                    xtChar.MakeNodeVisible(xtChar.Nodes.LastNode);
                    xtChar.Nodes.LastNode.Selected = true;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1112") + System.Environment.NewLine + ex.Message, 1100138, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Errors in opening the entry form are shown with any system detail appended on a
                // new line, then logged; logging failures are ignored.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "AddClass", this.Name, ""); }
                catch { }
            }
        }

        /// <summary>
        /// CALLED WHEN KEY UP EVENT IS TRIGGERED BY SEARCH COMBO... DOES THE SAME MEANING AS THE SEARCH BUTTON
        /// </summary>
        private void tsbCmbLookFor_KeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the search box runs the same search as the toolbar button.
            if (e.KeyCode == Keys.Return)
                tsCmbSearch_Click(sender, e);
        }

        private void xtChar_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Pressing Enter while the tree has focus also runs the current search again.
                if (e.KeyCode == Keys.Return)
                {
                    tsCmbSearch_Click(sender, e);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #region Events

        private void tsbSearchin_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // "Type" turns the search box into a fixed list offering "Text" and "Number",
                // matched against the DATA_TYPE column. "Name" makes it editable again, clears it
                // and reloads the saved history.
                if (tsbSearchin.SelectedItem.ToString() == "Type")
                {
                    tsbCmbLookFor.Items.Clear();
                    tsbCmbLookFor.Items.Add("Text");
                    tsbCmbLookFor.Items.Add("Number");
                    tsbCmbLookFor.SelectedIndex = 0;
                    tsbCmbLookFor.DropDownStyle = ComboBoxStyle.DropDownList;
                }
                if (tsbSearchin.SelectedItem.ToString() == "Name")
                {
                    tsbCmbLookFor.DropDownStyle = ComboBoxStyle.DropDown;
                    tsbCmbLookFor.Text = "";

                    CommomSearch oSearch = new CommomSearch(ref oTools);
                    oSearch.FillSearchCombo(tsbCmbLookFor, CommomSearch.SearhModule.ITEM_CHAR);
                }
            }
            catch
            {
            }
        }
        #endregion

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            // Opens help through the shared tools; this form passes no topic of its own.
            oTools.ShowHelp_Event();
        }
    }
}
