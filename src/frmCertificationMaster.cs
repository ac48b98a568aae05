/*
 * Lists certification master records in a tree list and lets the user search, add, edit and delete
 * them, each change gated by a rights check. On load the form builds the search combos and fills
 * the shared DataSet oDsCertificates through LoadCertificates, binding its first table's
 * DefaultView to the tree. Searching never requeries: btnSearch_Click only sets a RowFilter on
 * that same view. Add and Edit go through DetailsEntry, which opens frmCertificateEntry on a
 * DataRow of that table. Delete runs SQL and then reloads, so LoadCertificates has to have built
 * Tables[0] before the search, edit and add paths can index it.
 */
#region NameSpaces
using System;
using System.ComponentModel;
using System.Windows.Forms;
#endregion
using System.Data;
using Shared;

namespace CertificationBreakdownStructure
{
    public partial class frmCertificationMaster : Form
    {
        #region "Form Initialize"
        /// <summary>
        /// Holds only the result of the most recent rights check; Add, Edit and Remove each
        /// overwrite it before acting.
        /// </summary>
        bool bRight = false;  // used for checking rights of new,edit,delete buttons
        Shared.Tools oTools;
        /// <summary>
        /// Shared by loading, searching and DetailsEntry, and filled in place by GetData, so every
        /// path works on the same table and view.
        /// </summary>
        private DataSet oDsCertificates = new DataSet();
        Tools oCBSTools;
        Search.CommomSearch oCommenSearch; 
        WSecurity.CSecurity oNewSecurity;
        /// <summary>
        /// The shared tools object passed in here serves the form for data access, error logging,
        /// messages and help.
        /// </summary>
        public frmCertificationMaster(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }
        #endregion

        #region "Events"
        /// <summary>
        /// Sets up the search combos, loads the certificate list and initialises WEI; any exception
        /// is shown and then logged.
        /// </summary>
        private void frmCertificationMaster_Load(object sender, EventArgs e)
        {
            int iRetVal = 0;
            string sErr = string.Empty;
            oCBSTools = new CertificationBreakdownStructure.Tools(ref this.oTools);
            try
            {
                oNewSecurity = new WSecurity.CSecurity(ref this.oTools);
                // These three entries are the only Search In values that btnSearch_Click and
                // tsbSearchIn_SelectedIndexChanged compare against, using their upper-cased text.
                this.tsbSearchIn.Items.Add("Code");
                this.tsbSearchIn.Items.Add("Description");
                this.tsbSearchIn.Items.Add("Applicability");
                this.tsbSearchIn.SelectedIndex = 0;
                this.tsbSearchIn.DropDownStyle = ComboBoxStyle.DropDownList;
                btnAdd.Enabled = true;
                btnEdit.Enabled = true;
                btnRemove.Enabled = true;
                // A result other than 1 is a failure, but its message is shown only after the Look
                // For combo is filled, so the toolbar is usable even when loading fails.
                iRetVal = LoadCertificates(ref sErr);
                
                oCommenSearch = new Search.CommomSearch(ref oTools);
                oCommenSearch.FillSearchCombo(tsbCmbLookFor, Search.CommomSearch.SearhModule.CBS_CERT_SEARCH);
                
                if (iRetVal != 1)    
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // WEI initilisation
                Shared.CWEIManager oWEIManager = null;
                object obj = null;
                string sModuleName = string.Empty; 
                oWEIManager = new Shared.CWEIManager(ref this.oTools);
                obj = this;
                sModuleName = string.Empty; 
                // The call receives the assembly's manifest module file name and this form's Name;
                // a result other than 1 has no effect here.
                if (oWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref obj, ref sModuleName) != 1)
                { 
                }               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Logging is wrapped on its own so that a failure while writing the error log
                // cannot escape the Load handler after the message has been shown.
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CBS");
                }
                catch
                {
                }

            }
        }

        /// <summary>
        /// Checks ADD rights for the certification breakdown master module and only then opens the
        /// entry form in Add mode.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            int iMode = -1;
            string sMessage = string.Empty;  // checking add rights
            // checking add rights
            if (oNewSecurity == null) oNewSecurity = new WSecurity.CSecurity(ref oTools);

            this.bRight = false;
            // A denial with an empty message returns silently; only a non-blank message is shown
            // as a warning.
            this.bRight = this.oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CBS, (int)NucleusEnumerators.CBSMODULES.CBS_CERTIFICATION_BREAKDOWN_MASTER, this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ADD, ref sMessage);
            if (!this.bRight)
            {
                if (sMessage.Trim().Length > 0)
                    MessageBox.Show(sMessage, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return; 
            }
            // end checking add rights
            DetailsEntry(Action.Add);
        }

        /// <summary>
        /// Returns silently on an empty tree; a missing selection is handled later inside
        /// DetailsEntry, after the EDIT rights check.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (xtlcertificate.Nodes.Count == 0)
                return;

            string sMessage = string.Empty;  // checking edit rights

            // checking edit rights
            if (oNewSecurity == null) oNewSecurity = new WSecurity.CSecurity(ref oTools);

            this.bRight = false;
            this.bRight = this.oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CBS, (int)NucleusEnumerators.CBSMODULES.CBS_CERTIFICATION_BREAKDOWN_MASTER, this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.EDIT, ref sMessage);
            if (!this.bRight)
            {
                if (sMessage.Trim().Length > 0)
                    MessageBox.Show(sMessage, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return; 
            }
            // end checking edit rights
            DetailsEntry(Action.Edit);
        }


        /// <summary>
        /// Deletes the first selected certificate after a selection check, a DELETE rights check
        /// and a confirmation, then reloads the whole list from the database.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            int iId = 0;
            int iRetVal = 0;
            string sErr = string.Empty;
            string[] arrStoredProcedures = new string[1] ;
            string[] arrParameters = new string[1] ;
            try
            {
                if (xtlcertificate.Nodes.Count == 0)
                    return;
                if (xtlcertificate.Selection.Count == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2619"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // checking delete rights
                if (oNewSecurity == null) oNewSecurity = new WSecurity.CSecurity(ref oTools);
                this.bRight = false;
                // sErr carries the rights message here and is reused below for SQL and reload
                // errors.
                this.bRight = this.oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CBS, (int)NucleusEnumerators.CBSMODULES.CBS_CERTIFICATION_BREAKDOWN_MASTER, this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.DELETE, ref sErr);
                if (!this.bRight)
                {
                    if (sErr.Trim().Length > 0)
                        MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return; 
                }
                // end checking delete rights

                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_321"), oTools.ApplicationName, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;                
                
                // The id comes from the first selected node's CERT_ID. Converting it to an integer
                // means only a number is concatenated into the DELETE text below; for example, 42
                // gives "... WHERE CERT_ID=42".
                iId = Convert.ToInt32(xtlcertificate.Selection[0]["CERT_ID"].ToString());

                arrStoredProcedures[0] = "DELETE FROM CBS_CERTIFICATES_MSTR WHERE CERT_ID=" + iId;
                // ExecuteSQL runs each string in the array; a negative return counts as failure
                // and its sErr text becomes the exception message shown in the catch.
                iRetVal = this.oTools.ExecuteSQL(this.oTools.Native, arrStoredProcedures, ref arrParameters, ref sErr);
                
                if (iRetVal < 0)
                    throw new Exception(sErr);                

                // The list is reloaded instead of removing the row locally, so the tree shows the
                // table as the database now holds it.
                iRetVal = LoadCertificates(ref sErr);

                if (iRetVal < 0)
                    throw new Exception(sErr);
            
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CBS");
                }
                catch
                {
                }
            
            }            

        }
        /// <summary>
        /// Opens the template file attached to the first selected certificate; an id of zero or
        /// less is reported as "Template file not attached."
        /// </summary>
        private void btnViewTemplate_Click(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            int iFileId = 0;
            Utilities.DocumentTools oTool = new Utilities.DocumentTools(ref oTools);
            try
            {
                // With no node selected, Selection[0] throws and the catch shows that message
                // instead.
                iFileId = Convert.ToInt32(xtlcertificate.Selection[0]["TEMPLATE_FILE_ID"].ToString());
                if (iFileId <= 0) throw new Exception("Template file not attached.");
                oTool.View_File(iFileId, ref sMessage);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                oTool = null;

            }
        }

        #endregion

        #region "Private Methods"
        /// <summary>
        /// Runs the certificate query into oDsCertificates and rebinds the tree; returns GetData's
        /// result, where 1 means success, or -1 with the exception message in sErr.
        /// </summary>
        private int LoadCertificates(ref string sErr)
        {
            int iRetVal = 0;
            string[] sSprocNames = new string[1];            

            try
            {
                    // The single query string starts with "*," and is handed as is to GetData. The
                    // CASE turns CERT_ITEM_TYPE 0, 1 and 2 into the TYPE texts shown in the tree,
                    // and the LEFT JOIN keeps certificates that have no template file.
                    sSprocNames[0] = "*,SELECT CERT_ID,CERT_CODE,CERT_NAME,TEMPLATE_FILE_ID,TEMPLATE_FILE_TYPE,CERT_ITEM_TYPE,ORIGINAL_F_NAME," +
                                     " CASE CERT_ITEM_TYPE  "+
                                     " WHEN  0 THEN 'Items' "+
                                     " WHEN 1 THEN 'Groups' "+
                                     " WHEN 2 THEN 'Both Items and Groups' END AS TYPE " +
                                     " FROM CBS_CERTIFICATES_MSTR CBS "+
                                     "LEFT JOIN FILE_INDEX "+
                                     " DOC ON CBS.TEMPLATE_FILE_ID=DOC.FILE_ID";
                     
                iRetVal = oTools.GetData(oTools.Native, sSprocNames, ref oDsCertificates, ref sErr);
                if (iRetVal != 1) return iRetVal;

                // The tree is unbound first and rebound only when rows came back, so an empty
                // result leaves it showing nothing.
                xtlcertificate.DataSource = null;
                if (oDsCertificates != null && oDsCertificates.Tables.Count != 0 && oDsCertificates.Tables[0].Rows.Count != 0)
                {
                    // The primary key on CERT_ID lets DetailsEntry find the edited row with
                    // Rows.Find.
                    oDsCertificates.Tables[0].PrimaryKey = new DataColumn[] { oDsCertificates.Tables[0].Columns["CERT_ID"] };
                    xtlcertificate.KeyFieldName = "CERT_Id";
                    xtlcertificate.DataSource = oDsCertificates.Tables[0].DefaultView;
                }

                return iRetVal;
            }
            catch (Exception e)
            {
                sErr = e.Message;
                return iRetVal = -1;
            }
        }

        /// <summary>
        /// Opens frmCertificateEntry for a new row or for the selected row, then refreshes the tree
        /// and refocuses the affected certificate.
        /// </summary>
        private void DetailsEntry(Action eAct)
        {
            DataRow oDataRow = null;
            int iCertificateId = 0;
            frmCertificateEntry oCertificateEntry = null;
            string sSprocName = string.Empty;
            int iNativeuser = 1;
            try
            {

                WSecurity.Tools oWTool = new WSecurity.Tools(ref oTools);
                // sSprocName receives this call's message. A result other than 1 disables the Add,
                // Edit and Remove buttons for later use, but the current action still goes on.
                iNativeuser = oWTool.GetAdminAccess(oTools.LoginName, ref sSprocName);
                if (iNativeuser != 1)
                {
                    btnAdd.Enabled = false;
                    btnEdit.Enabled = false;
                    btnRemove.Enabled = false;
                }

                if (eAct == Action.Add)
                {
                    //When adding a new row into the datatable is necessary to create a new row based on the schema of the table.
                    oDataRow = oDsCertificates.Tables[0].NewRow();
                    oCertificateEntry = new frmCertificateEntry(ref oTools, eAct, ref oDataRow,oDsCertificates);
                    //set the certificateEntry form Start Position to CenterScreen
                    oCertificateEntry.StartPosition = FormStartPosition.CenterScreen;
                    oCertificateEntry.ShowDialog();
                    // The row is kept only if the entry form set CERT_ID; a row still holding
                    // DBNull there is discarded.
                    if (oDataRow != null && oDataRow["CERT_ID"] != System.DBNull.Value)
                    {
                        oDsCertificates.Tables[0].Rows.Add(oDataRow);
                        // AcceptChanges marks the new row, and any other pending change in the
                        // DataSet, as unchanged.
                        oDsCertificates.AcceptChanges();
                        // Clearing the DataSource before assigning the view again forces the tree
                        // to rebuild, so the row added after binding appears as a node.
                        xtlcertificate.DataSource = null;
                        xtlcertificate.KeyFieldName = "CERT_Id";
                        xtlcertificate.DataSource = oDsCertificates.Tables[0].DefaultView;
                        if (xtlcertificate.Nodes.Count > 0)
                        {
                            // Rows.Add appends, so the new certificate is taken to be the last
                            // node, which is focused, scrolled into view and selected.
                            xtlcertificate.FocusedNode = xtlcertificate.Nodes.LastNode;
                            xtlcertificate.MakeNodeVisible(xtlcertificate.Nodes.LastNode);
                            xtlcertificate.Nodes.LastNode.Selected = true;
                        }
                    }
                }
                else if (eAct == Action.Edit)
                {
                    if (xtlcertificate.Selection.Count == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2619"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    iCertificateId = Convert.ToInt32(xtlcertificate.Selection[0]["CERT_ID"].ToString());
                    // The key is set again here so that Rows.Find works on the current table.
                    oDsCertificates.Tables[0].PrimaryKey = new DataColumn[] { oDsCertificates.Tables[0].Columns["CERT_ID"] };
                    oDataRow = oDsCertificates.Tables[0].Rows.Find(iCertificateId);
                    // A selected id with no matching row in the table ends the edit without
                    // opening the form.
                    if (oDataRow == null)
                        return;
                    oCertificateEntry = new frmCertificateEntry(ref oTools, eAct, ref oDataRow, oDsCertificates);
                    //set the certificateEntry form Start Position to CenterScreen
                    oCertificateEntry.StartPosition = FormStartPosition.CenterScreen;
                    oCertificateEntry.ShowDialog();
                    // Reloads from the database whatever the dialog result, so changes saved by
                    // the entry form show up. The return value is ignored, and sSprocName now
                    // takes any load error.
                    LoadCertificates(ref sSprocName);                    
                    if (xtlcertificate.Nodes.Count > 0)
                    {
                        // Refocuses the edited certificate by CERT_ID, because the reload rebuilt
                        // every node.
                        xtlcertificate.FocusedNode = xtlcertificate.FindNodeByFieldValue("CERT_ID", iCertificateId);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    this.oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "CBS");
                }
                catch
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// Resets Search In to Code and blanks the text, then runs the search, which clears the
        /// RowFilter because the Look For text is empty.
        /// </summary>
        private void tsbClear_Click(object sender, EventArgs e)
        {
            try
            {
                // When the index actually changes, this raises tsbSearchIn_SelectedIndexChanged,
                // which refills the Look For list before the text is cleared.
                tsbSearchIn.SelectedIndex = 0;
                tsbCmbLookFor.Text = "";
                btnSearch_Click(sender,e); 
            }
            catch
            {

            }
            
        }

        /// <summary>
        /// Filters the loaded certificates in memory through the table's DefaultView RowFilter. A
        /// blank Search In or Look For value removes the filter.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            string sColumnName = string.Empty;
            string sPatternToCompare = string.Empty;
            try
            {
                if (this.tsbSearchIn.Text.ToString().Length > 0 && this.tsbCmbLookFor.Text.ToString().Length > 0)
                {
                    sPatternToCompare = this.tsbCmbLookFor.Text.ToString();

                    // Text containing "|" is refused with message M_2419 before any filter is
                    // applied.
                    if (tsbCmbLookFor.Text.Contains("|"))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2419"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }


                    if (tsbSearchIn.Text.ToString().ToUpper() == "CODE")
                    {
                        sColumnName = "CERT_CODE";
                        // Code and Description are prefix matches: typing "AB" gives "CERT_CODE
                        // LIKE 'AB%'" after CompileSQL processes the pattern. The search text is
                        // then saved to the combo's search history.
                        oDsCertificates.Tables[0].DefaultView.RowFilter = sColumnName + " LIKE '" + oTools.CompileSQL(sPatternToCompare) + "%'";
                        oCommenSearch = new Search.CommomSearch(ref oTools);
                        oCommenSearch.SaveSearchCombo(tsbCmbLookFor, Search.CommomSearch.SearhModule.CBS_CERT_SEARCH);
                    }

                    if (tsbSearchIn.Text.ToString().ToUpper() == "DESCRIPTION")
                    {
                        sColumnName = "CERT_NAME";
                        oDsCertificates.Tables[0].DefaultView.RowFilter = sColumnName + " LIKE '" + oTools.CompileSQL(sPatternToCompare) + "%'";
                        oCommenSearch = new Search.CommomSearch(ref oTools);
                        oCommenSearch.SaveSearchCombo(tsbCmbLookFor, Search.CommomSearch.SearhModule.CBS_CERT_SEARCH);
                    }

                    if (tsbSearchIn.Text.ToString().ToUpper() == "APPLICABILITY")
                    {
                        // Applicability compares the whole text, ignoring case, with three fixed
                        // words. Text matching none of them leaves the previous filter in place.
                        // "groups", for example, gives "CERT_ITEM_TYPE = 1".
                        sColumnName = "CERT_ITEM_TYPE";
                        if (tsbCmbLookFor.Text.ToString().ToUpper() == "ITEMS")
                            oDsCertificates.Tables[0].DefaultView.RowFilter = sColumnName + " = 0 ";

                        if (tsbCmbLookFor.Text.ToString().ToUpper() == "GROUPS")
                            oDsCertificates.Tables[0].DefaultView.RowFilter = sColumnName + " = 1 ";

                        // The drop-down list offers only Items and Groups, so the value 2 filter
                        // is reached only by typing "Both".
                        if (tsbCmbLookFor.Text.ToString().ToUpper() == "BOTH")
                            oDsCertificates.Tables[0].DefaultView.RowFilter = sColumnName + " = 2 ";
                    }  
                }
                else
                    oDsCertificates.Tables[0].DefaultView.RowFilter = "";
            }
            catch (System.Data.EvaluateException)
            {
                // Raised when the DataView cannot evaluate the built filter expression.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2419"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                // Only errors about the LIKE pattern get a message; any other exception, such as a
                // missing table, is ignored without notice.
                if (ex.Message.ToUpper().StartsWith("ERROR IN LIKE OPERATOR: THE STRING PATTERN"))
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1885"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void tsbSearchIn_Click(object sender, EventArgs e)
        {
       
        }

        private void tsbSearchIn_KeyDown(object sender, KeyEventArgs e)
        {
         
        }

        private void tsbSearchIn_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void tsbCmbLookFor_KeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Enter in Look For runs the same search as the Search button.
            if (e.KeyCode == Keys.Return)
                btnSearch_Click(sender, e); 
        }

        /// <summary>
        /// Switching to Applicability replaces the Look For list with fixed choices and selects
        /// Items. Any other choice reloads the saved search history for this module.
        /// </summary>
        private void tsbSearchIn_SelectedIndexChanged(object sender, EventArgs e)
        {
            try {
                if (tsbSearchIn.Text.ToString().ToUpper() == "APPLICABILITY")
                {
                    tsbCmbLookFor.Items.Clear();
                    tsbCmbLookFor.Items.Add("Items");
                    tsbCmbLookFor.Items.Add("Groups");
                    tsbCmbLookFor.SelectedIndex = 0;                
                }
                else
                {
                    tsbCmbLookFor.Items.Clear();
                    oCommenSearch = new Search.CommomSearch(ref oTools);
                    oCommenSearch.FillSearchCombo(tsbCmbLookFor, Search.CommomSearch.SearhModule.CBS_CERT_SEARCH);               
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }        
        }

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            // Help display is left entirely to the shared tools object.
            oTools.ShowHelp_Event();
        }

    }
}
