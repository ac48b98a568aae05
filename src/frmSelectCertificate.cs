/*
 * Lets the user tick certificates from the certificate master and merges the ticks into a DataSet
 * handed in by the caller. On load, FillCertificates reads the master rows, the class-linked
 * certificate IDs when a class is given, and all attachment rows. It pre-ticks rows already in the
 * caller's set and binds the grid to the first table's DefaultView, so search can narrow it with a
 * RowFilter. Ticking sets ICHK and marks ROW_STATUS "A" or "D". Select then numbers the ticked
 * rows, imports new "A" rows, flags "D" rows in oDsSelectCert and hides the form with OK.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data.Common;
using System.Data.OleDb;
using System.Reflection;
using System.Resources;
using WMsg;
using Shared;
using WSecurity;
using DevExpress.XtraTreeList.Nodes;

namespace CertificationBreakdownStructure 
{
	public partial class frmSelectCertificate : Form
	{
        #region Variable declaration
        
        private Shared.Tools oTools;
        /// <summary>
        /// Holds the caller's DataSet reference after construction, but Select assigns a clone of
        /// oDsCert here when it is empty, and that new set never reaches the caller's own variable,
        /// so the caller must read this field after the dialog.
        /// </summary>
        public DataSet oDsSelectCert = new DataSet();
        /// <summary>
        /// Table 0 holds the grid rows. Table 1 is requested only when iClassId &gt; 0, holds
        /// class-linked CERT_IDs, and is keyed on CERT_ID so the checkbox handler can call
        /// Rows.Find.
        /// </summary>
        private DataSet oDsCert = new DataSet();
        /// <summary>
        /// A value of 1 loads certificates with CERT_ITEM_TYPE &gt; 0; any other value loads
        /// CERT_ITEM_TYPE = 0. Any nonzero value also makes FormClosing hide the form first.
        /// </summary>
        private int iAssign = 0;
        /// <summary>
        /// Set to true when Select hides the form, or when the form closes with a nonzero iAssign.
        /// </summary>
        public bool bIsHidden = false;
        /// <summary>
        /// Set only by the first constructor. A value above zero adds the class-link query and
        /// stops class-linked certificates from being unticked.
        /// </summary>
        private int iClassId = 0;
        /// <summary>
        /// Set only by the second constructor. With the first constructor it keeps the enum's
        /// default value, so View mode can only come from the second.
        /// </summary>
        private Tools.OperationMode oMode;
        /// <summary>
        /// Paired with CERT_ID to look up attachment rows; a certificate already attached to this
        /// item cannot be unticked.
        /// </summary>
        private int ItemID = 0;
        /// <summary>
        /// Every row of CBS_ITEM_CERT_ATTACHMENTS, loaded in FillCertificates and consulted
        /// whenever a checkbox changes.
        /// </summary>
        private DataSet oDsCertAttach = new DataSet();

        #endregion
        #region Constructor
        /// <summary>
        /// Used for a class: iAssign stays 0, so the query reads CERT_ITEM_TYPE = 0 rows and
        /// FormClosing does not hide the form.
        /// </summary>
        public frmSelectCertificate(ref Shared.Tools roTools,int iClass_Id,ref DataSet coDsCert)
        {
            InitializeComponent();
            oTools = roTools;
            oDsSelectCert = coDsCert;
            iClassId = iClass_Id;
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Used for an item: iNodeId becomes ItemID for the attachment check, and opMode decides
        /// whether the form is read-only.
        /// </summary>
        public frmSelectCertificate(ref Shared.Tools roTools, int riAssign, ref DataSet coDsCert, int iNodeId, Tools.OperationMode opMode)
        {
            InitializeComponent();
            oTools = roTools;
            oDsSelectCert = coDsCert;
            iAssign = riAssign;
            oMode = opMode;
            ItemID = iNodeId;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Filters the bound view by prefix on the chosen column. With "Code" chosen and "ab"
        /// typed, the filter becomes CERT_CODE LIKE '&lt;CompileSQL of AB&gt;%'. Empty text clears
        /// the filter.
        /// </summary>
        private void search()
        {
            string sLookfor = string.Empty;
            string sSearchCriteria = string.Empty;
            try
            {
                // Whitespace-only text passes this test but fails the inner one, so the previous
                // filter stays in place.
                if (!tsbCmblookFor.Text.Equals(""))
                {
                    // Each criteria item is a label, padding and a field name; everything from
                    // index 850 on, trimmed, is taken as the column, so the label plus padding
                    // must push the field name past that index.
                    sSearchCriteria = tsSearchCryteria.Text.Substring(850, tsSearchCryteria.Text.Length - 850).Trim();
                    sLookfor = tsbCmblookFor.Text.ToString().Trim().ToUpper();
                    if (!tsbCmblookFor.Text.ToString().Trim().Equals(""))
                    {
                        // Text containing a pipe is rejected with a warning before any filter is
                        // built.
                        if (tsbCmblookFor.Text.ToString().Contains("|") == true)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2421"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // Only the DefaultView the grid is bound to is filtered, so rows are
                        // hidden without a new query and ticks on hidden rows are kept.
                        oDsCert.Tables[0].DefaultView.RowFilter = sSearchCriteria + " LIKE '" + oTools.CompileSQL(sLookfor) + "%' ";
                    }
                }
                else if (oDsCert.Tables.Count > 0)
                    oDsCert.Tables[0].DefaultView.RowFilter = "";
                // The combo's entry is saved on every call, including calls that clear the filter.
                Tools objTools = new Tools(ref oTools);
                objTools.SaveSearchCombo(tsbCmblookFor, Tools.SearchModule.CertificateMaster);              
            }
            catch (EvaluateException)
            {
                // An EvaluateException comes from an unusable filter expression. Clearing the text
                // raises TextChanged, which re-enters search with empty text and removes the
                // filter.
                tsbCmblookFor.Text = "";
                MessageBox.Show(MsgManager.GetMessage("M_2419"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception exec)
            {
                MessageBox.Show(exec.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exec.ToString(), exec.Message, "", this.Name, "CRMS");
                }
                catch { }
            }
        }
        #endregion
        #region Events
        private void frmSelectCertificate_Load(object sender, EventArgs e)
        {
            try
            {
                // In View mode the grid and Select are disabled, so no ticks can be changed or
                // returned.
                if (oMode == Tools.OperationMode.View)
                {
                    tsmbtnSelect.Enabled = false;
                    xtlCertificate.Enabled = false;
                }
                // Fills the criteria first and selects item 0, so a column exists before any text
                // triggers search.
                FillSearchCriteria();
                FillCertificates();
                Tools objTools = new Tools(ref oTools);
                objTools.FillSearchCombo(tsbCmblookFor, Tools.SearchModule.CertificateMaster);

                Shared.CWEIManager oCwei = null;
                object oParentWinObj = null;

                oCwei = new Shared.CWEIManager(ref oTools);
                oParentWinObj = this;
                string strError = string.Empty;
                if (oCwei.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oParentWinObj, ref strError) != 1)
                {
                }
            }
            catch (Exception exec)
            {
                MessageBox.Show(exec.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exec.ToString(), exec.Message, "", this.Name, "CRMS");
                }
                catch { }
            }
        }

        /// <summary>
        /// Turns the grid's ticks into changes on oDsSelectCert: it numbers the ticked rows, copies
        /// newly added ones and flags removed ones.
        /// </summary>
        private void tsmbtnSelect_Click(object sender, EventArgs e)
        {
            int iseqNo = 0;
            string sError = string.Empty;
            try
            {

                if (oDsSelectCert != null && oDsSelectCert.Tables.Count > 0 && oDsSelectCert.Tables[0].Rows.Count > 0)
                {
                    // Keys the caller's table on CERT_ID; duplicate CERT_IDs there would throw and
                    // end up in the catch below.
                    oDsSelectCert.Tables[0].PrimaryKey = new DataColumn[] { oDsSelectCert.Tables[0].Columns["CERT_ID"] };                    
                }
                else
                    oDsSelectCert = oDsCert.Clone();

                // Makes sure ROW_STATUS exists before the "D" marks below are written into the
                // caller's rows.
                if (!oDsSelectCert.Tables[0].Columns.Contains("ROW_STATUS"))
                {
                    oDsSelectCert.Tables[0].Columns.Add(new DataColumn("ROW_STATUS", typeof(System.String)));
                    oDsSelectCert.AcceptChanges();
                }

                oDsCert.AcceptChanges();
                // Walks every row, whether or not the filter hides it. If rows 2 and 5 of the
                // table are ticked, they get SEQUENCE_NO 1 and 2; unticked rows keep whatever
                // number they had.
                foreach (DataRow oRow in oDsCert.Tables[0].Rows)
                {
                    if (Convert.ToInt32(oRow["ICHK"].ToString()) == 1)
                    {
                        iseqNo = iseqNo + 1;
                        oRow["SEQUENCE_NO"] = iseqNo;
                    }
                }
                oDsCert.AcceptChanges();

                // Only rows marked "A" are imported. Rows pre-ticked by FillCertificates keep an
                // empty ROW_STATUS and are not copied again.
                DataRow[] arrRowSelect = oDsCert.Tables[0].Select("ROW_STATUS='A'");
                if (arrRowSelect.Length > 0)
                {
                    foreach (DataRow oRowNew in arrRowSelect)
                    {
                        // Skips any certificate already in the caller's table, so selecting twice
                        // adds no duplicates.
                        DataRow[] arrRowExist = oDsSelectCert.Tables[0].Select("CERT_ID=" + Convert.ToInt32(oRowNew["CERT_ID"].ToString()) + "");
                        if (arrRowExist.Length == 0)
                        {
                            // WEIGHTAGE is set to zero on the master row before the import, so the
                            // copy starts at 0.
                            oRowNew["WEIGHTAGE"] = 0;
                            oDsSelectCert.Tables[0].ImportRow(oRowNew);
                            oDsSelectCert.AcceptChanges();
                        }
                    }
                }
                // Unticked rows are not removed from the caller's table; the matching row is only
                // marked "D".
                arrRowSelect = oDsCert.Tables[0].Select("ROW_STATUS='D'");
                if (arrRowSelect.Length > 0)
                {
                    foreach (DataRow oDelRow in arrRowSelect)
                    {
                        DataRow[] arrDelRow = oDsSelectCert.Tables[0].Select("CERT_ID=" + Convert.ToInt32(oDelRow["CERT_ID"].ToString()) + "");
                        if (arrDelRow.Length > 0)
                        {
                            (arrDelRow)[0]["ROW_STATUS"] = "D";
                            oDsSelectCert.AcceptChanges();
                        }
                    }
                }
                oDsSelectCert.AcceptChanges();


                // The form is hidden, not closed, so the caller can read bIsHidden and
                // oDsSelectCert afterwards. The dialog result ends ShowDialog the way the
                // owner is enabled again (Mono leaves it disabled after a bare Hide).
                bIsHidden = true;
                DialogResult = DialogResult.OK;
                this.Hide();
            }
            catch (Exception exec)
            {
                MessageBox.Show(exec.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exec.ToString(), exec.Message, "", this.Name, "CRMS");
                }
                catch { }
            }
        }

        /// <summary>
        /// Any exception from search is swallowed here; search reports its own errors.
        /// </summary>
        private void tsmbtnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                search();
            }
            catch { }
        }
        #endregion Events

        /// <summary>
        /// The grid's checkbox value is not trusted. The handler toggles ICHK on the first selected
        /// node itself and then applies two vetoes that force the tick back on.
        /// </summary>
        private void rpiChkSelect_CheckStateChanged(object sender, EventArgs e)
        {

            try
            {
                if (xtlCertificate.Selection.Count > 0)
                {
                    if (oDsCertAttach != null && oDsCertAttach.Tables[0] != null && oDsCertAttach.Tables.Count > 0)
                    {
                        // Example: with ItemID 12, an attachment row with ITEM_ID 12 and CERT_ID 7
                        // keeps certificate 7 ticked and leaves its ROW_STATUS unchanged.
                        DataRow[] arrRows = oDsCertAttach.Tables[0].Select("ITEM_ID = " + ItemID + " AND CERT_ID =" + Convert.ToInt32(xtlCertificate.Selection[0]["CERT_ID"].ToString()));
                        if (arrRows.Length > 0)
                        {
                            xtlCertificate.Selection[0]["ICHK"] = 1;
                            xtlCertificate.EndCurrentEdit();
                            return;
                        }
                    }
                    // Writes the opposite of the stored value: 1 becomes 0 and anything else
                    // becomes 1.
                    xtlCertificate.Selection[0]["ICHK"] = Convert.ToInt32(xtlCertificate.Selection[0]["ICHK"]) == 1 ? 0 : 1;
                    xtlCertificate.EndCurrentEdit();
                    if (Convert.ToInt32(xtlCertificate.Selection[0]["ICHK"].ToString()) == 1)
                        xtlCertificate.Selection[0]["ROW_STATUS"] = "A";
                    else if (Convert.ToInt32(xtlCertificate.Selection[0]["ICHK"].ToString()) == 0)
                    {
                        // For a class, a certificate listed in the class-link table is re-ticked
                        // instead of being marked "D".
                        if (iClassId > 0)
                        {
                            if (oDsCert != null && oDsCert.Tables.Count > 0 && oDsCert.Tables[1].Rows.Count > 0)
                            {
                                int iCertId = Convert.ToInt32(xtlCertificate.Selection[0]["CERT_ID"].ToString());
                                // Find depends on the CERT_ID primary key that FillCertificates
                                // sets on table 1 only when it has rows, which matches the
                                // row-count guard above.
                                DataRow oRow = oDsCert.Tables[1].Rows.Find(iCertId);
                                if (oRow != null)
                                {
                                    xtlCertificate.Selection[0]["ICHK"] = 1;
                                    xtlCertificate.PostEditor();
                                    return;
                                }
                            }
                        }
                        // "D" overwrites any earlier "A", so ticking and then unticking a new row
                        // ends as "D" and Select will look it up in the caller's table.
                        xtlCertificate.Selection[0]["ROW_STATUS"] = "D";
                    }
                }
            }
            catch (Exception exec)
            {
                MessageBox.Show(exec.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exec.ToString(), exec.Message, "", this.Name, "CRMS");
                }
                catch { }
            }           
        }

        /// <summary>
        /// Loads the master rows, the optional class-link IDs and the attachments, then binds table
        /// 0's DefaultView to the grid.
        /// </summary>
        private void FillCertificates()
        {
            int iStatus = 0;
            string[] sTables = new string[2];
            string[] sTableCert = new string[1];
            string sError = string.Empty;
            try
            {
                // Both queries add constant WEIGHTAGE, SEQUENCE_NO, ICHK and ROW_STATUS columns,
                // so the grid and Select can write to them without schema changes.
                if (iAssign == 1)
                    sTables[0] = "*,SELECT CERT_ID,CERT_CODE,CERT_NAME ,CERT_ITEM_TYPE,TEMPLATE_FILE_TYPE,0 as WEIGHTAGE ,0 as SEQUENCE_NO, 0 as CERT_REFERENCE_TYPE ,0 as ICHK ,'' as ICHAR_NAME,'' AS ROW_STATUS FROM CBS_CERTIFICATES_MSTR WHERE CERT_ITEM_TYPE>0";
                else
                    sTables[0] = "*,SELECT CERT_ID,CERT_CODE,CERT_NAME ,TEMPLATE_FILE_TYPE,0 as WEIGHTAGE ,0 as SEQUENCE_NO, 0 as CERT_REFERENCE_TYPE ,0 as ICHK ,'' as ICHAR_NAME,'' AS ROW_STATUS FROM CBS_CERTIFICATES_MSTR WHERE CERT_ITEM_TYPE=0 " ;

                if (iClassId > 0)
                {
                    sTables[1] = "*,select distinct CA.CERT_ID from CBS_ITEM_CERT_ATTACHMENTS CA, CBS_ITEM_DETAILS CID ,CBS_CERTIFICATE_ICLASS_LINK CLINK  where CA.ITEM_ID=CID.ITEM_ID and CLINK.ITEM_CLASS_ID=CID.ITEM_CLASS_ID and CID.ITEM_CLASS_ID=" + iClassId + " and CA.CERT_ID is not null";
                }

                // A failed load is reported but not returned on; the code below checks table and
                // row counts before using the result.
                iStatus = oTools.GetData(oTools.Native, sTables, ref oDsCert, ref sError);
                
                if (iStatus != 1)
                    MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                sTableCert[0] = "*,SELECT * FROM CBS_ITEM_CERT_ATTACHMENTS";

                // The same error string is reused, so this message can also carry text left from
                // the first call.
                iStatus = oTools.GetData(oTools.Native, sTableCert, ref oDsCertAttach, ref sError);

                if (iStatus != 1)
                    MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
              
                if (oDsCert != null && oDsCert.Tables.Count > 0 && oDsCert.Tables[0].Rows.Count > 0)
                {
                    // With no prior selection the master rows bind unticked. Otherwise each
                    // certificate already in the caller's set is ticked first.
                    if (oDsSelectCert == null || oDsSelectCert.Tables.Count == 0 || oDsSelectCert.Tables[0].Rows.Count == 0)
                    {
                        xtlCertificate.KeyFieldName = "CERT_Id";
                        xtlCertificate.DataSource = oDsCert.Tables[0].DefaultView;
                    }
                    else
                    {
                        if ((oDsSelectCert != null && oDsSelectCert.Tables.Count != 0) && (oDsSelectCert.Tables[0].Rows.Count > 0))
                        {
                            foreach (DataRow oRowSelect in oDsSelectCert.Tables[0].Rows)
                            {
                                DataRow[] arrRows = oDsCert.Tables[0].Select("CERT_ID=" + Convert.ToInt32(oRowSelect["CERT_ID"].ToString()) + "");
                                if (arrRows.Length != 0)
                                {
                                    DataRow[] arrRows1 = oDsCert.Tables[0].Select("CERT_ID=" + Convert.ToInt32(oRowSelect["CERT_ID"].ToString()) + "");
                                    (arrRows1)[0]["ICHK"] = 1;
                                }
                            }
                            // The pre-ticks are committed, but ROW_STATUS stays empty, so Select
                            // will not import these rows again.
                            oDsCert.AcceptChanges();
                            xtlCertificate.KeyFieldName = "CERT_Id";
                            xtlCertificate.DataSource = oDsCert.Tables[0].DefaultView;
                        }
                    }
           
                    if (iClassId > 0)
                    {
                        // The key is set only when rows exist, and the checkbox handler looks rows
                        // up by it.
                        if (oDsCert.Tables[1].Rows.Count > 0)
                            oDsCert.Tables[1].PrimaryKey = new DataColumn[] { oDsCert.Tables[1].Columns["CERT_ID"] };
                    }
                   
                }
                else
                {
                    if (oDsCert != null && oDsCert.Tables.Count > 0)
                    {
                        xtlCertificate.KeyFieldName = "CERT_Id";
                        xtlCertificate.DataSource = oDsCert.Tables[0].DefaultView;
                    }
                }
            }
            catch (Exception exec)
            {
                MessageBox.Show(exec.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exec.ToString(), exec.Message, "", this.Name, "CRMS");
                }
                catch { }
            }
        }

        /// <summary>
        /// Both branches add the same two criteria and select the first one.
        /// </summary>
        private void FillSearchCriteria()
        {
            if (iAssign == 1)
            {
                // Builds the item from the visible label, a padding string from oTools and the
                // field name that search extracts from the tail.
                tsSearchCryteria.Items.Add("Code" + oTools.GetString(" ", 1000) + "CERT_CODE");
                tsSearchCryteria.Items.Add("Description" + oTools.GetString(" ", 1000) + "CERT_NAME");
                tsSearchCryteria.SelectedIndex = tsSearchCryteria.Items.Count > 0 ? 0 : -1;
            }
            else
            {
                tsSearchCryteria.Items.Add("Code" + oTools.GetString(" ", 1000) + "CERT_CODE");
                tsSearchCryteria.Items.Add("Description" + oTools.GetString(" ", 1000) + "CERT_NAME");
                tsSearchCryteria.SelectedIndex = tsSearchCryteria.Items.Count > 0 ? 0 : -1;
            }
        }

        /// <summary>
        /// When iAssign is nonzero the form is hidden and flagged, and e.Cancel is left untouched,
        /// so the close still goes ahead.
        /// </summary>
        private void frmSelectCertificate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (iAssign != 0)
            {
                bIsHidden = true;
                this.Hide();
            }
        }

        /// <summary>
        /// Emptying the text fires TextChanged, which clears the filter before the certificates are
        /// reloaded.
        /// </summary>
        private void tsmbtnClear_Click(object sender, EventArgs e)
        {
            try
            {
                tsSearchCryteria.SelectedIndex = 0;
                tsbCmblookFor.Text = "";
                FillCertificates();
            }
            catch { }
        }

        /// <summary>
        /// Enter repeats the search that TextChanged has already run.
        /// </summary>
        private void tsbCmblookFor_KeyUp_1(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                tsmbtnSearch_Click(sender, e);
        }

        /// <summary>
        /// Hides with Cancel and leaves oDsSelectCert and bIsHidden unchanged, so the caller sees
        /// no new selection.
        /// </summary>
        private void tsmbtnClose_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
                Hide();
            }
            catch (Exception exec)
            {
                MessageBox.Show(exec.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Runs the search on every edit, which filters the grid as the user types.
        /// </summary>
        private void tsbCmblookFor_TextChanged(object sender, EventArgs e)
        {
            try
            {
                search();
            }
            catch { }
        }

        /// <summary>
        /// Select-all writes ICHK straight to every row and marks the ticked rows "A", so Select
        /// imports them; clearing it takes that mark off again. It skips the checks for attached
        /// certificates.
        /// </summary>
        private void chkSelectAll_CheckStateChanged(object sender, EventArgs e)
        {
            if (chkSelectAll.Checked)
            {
                // Walks every row of the table, so rows hidden by the current filter are ticked as
                // well.
                foreach (DataRow Row in oDsCert.Tables[0].Rows)
                {
                    Row["ICHK"] = 1;
                    Row["ROW_STATUS"] = "A";
                }
            }
            else
            {
                foreach (DataRow Row in oDsCert.Tables[0].Rows)
                {
                    Row["ICHK"] = 0;
                    // Only "A" marks are cleared, so rows already marked "D" keep that mark for
                    // Select.
                    if (Row["ROW_STATUS"].ToString() == "A")
                        Row["ROW_STATUS"] = "";
                }
            }
            // Commits the bulk edit to oDsCert without going through the checkbox handler's
            // vetoes.
            oDsCert.AcceptChanges();
        }
	}
}
