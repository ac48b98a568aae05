/*
 * Lets a user choose, for each item class, the genealogy key and the number-generation template
 * one CBS uses, and stores those choices in CBS_SETTINGS. On load, GetClassLinkChar reads one grid
 * row per item class with its effective genealogy and template already resolved, plus the CBS's
 * existing settings rows. The first result is bound to the tree through oDsSettings and the second
 * is kept in oDsDefaultData. The browse-button and delete handlers edit the selected node and flag
 * it 'A' in ROW_STATUS_GEN or ROW_STATUS_NUM. btnOK_Click merges the flagged rows into
 * oDsDefaultData, turns its ROW_STATUS marks into INSERT and UPDATE statements and runs them as
 * one batch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraTreeList.Nodes;
using WMsg;
using System.Collections;
using Search;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// Summary description for frmCBSSettings.
    /// </summary>
    public partial class frmCBSSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Supplies the database calls, error log and application name used throughout. It is set
        /// only by the three-argument constructor.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Identifies the CBS whose settings are read in both queries and written into every INSERT
        /// and UPDATE.
        /// </summary>
        private int iCBS_ID = 0;
        /// <summary>
        /// When it is View, the load handler disables editing and saving.
        /// </summary>
        private Tools.OperationMode oMode;
        /// <summary>
        /// Holds one row per item class, as returned by the first query. The tree edits its
        /// DefaultView directly, and the flags set there drive the save.
        /// </summary>
        DataSet oDsSettings = new DataSet();
        /// <summary>
        /// Mirrors the CBS_SETTINGS rows already stored for this CBS. At save, its ROW_STATUS
        /// column marks rows to insert ('U') or update ('A').
        /// </summary>
        DataSet oDsDefaultData = new DataSet();

        /// <summary>
        /// Leaves oTools null and iCBS_ID at 0, so the load and save paths, which rely on both,
        /// have nothing to work with.
        /// </summary>
        public frmCBSSettings()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }
        /// <summary>
        /// Stores the caller's Tools reference, the CBS id and the mode that the load handler and
        /// save path read later.
        /// </summary>
        public frmCBSSettings(ref Shared.Tools roTools, int iCBSID, Tools.OperationMode oPMode)
        {
            InitializeComponent();
            oTools = roTools;
            iCBS_ID = iCBSID;
            oMode = oPMode;
        }

        /// <summary>
        /// Lets the user pick a genealogy for the CBS object itself and shows the chosen string in
        /// the read-only text box.
        /// </summary>
        private void btnGenkey_Click(object sender, System.EventArgs e)
        {
            int iResult = -1;
            string sGenString = string.Empty;
            string sError = string.Empty;
            DataTable ooutDT = new DataTable();

            try
            {
                // Get_Genealogy returns 1 when the search completes; iResult then holds the chosen
                // key, and 0 means nothing was picked.
                Search.CommomSearch oSearch = new CommomSearch(ref oTools);
                if (oSearch.Get_Genealogy(Enumerators.Objects.CBS, true, ref iResult, ref sGenString, ref ooutDT, ref sError) == 1)
                {
                    if (iResult != 0)
                    {
                        // The string is taken from the first row of the returned table, while the
                        // key is kept in the text box's Tag.
                        txtGenealogy.Text = ooutDT.Rows[0]["GENEALOGY_STRING"].ToString();
                        txtGenealogy.Tag = iResult;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown first. Logging is wrapped in its own try so that a failure to
                // log cannot raise a second error out of the handler.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " CBS");
                }
                catch { };
            }
            finally
            {

            }
        }

        /// <summary>
        /// Only rows whose ROW_STATUS_GEN or ROW_STATUS_NUM is 'A' are considered. Untouched rows,
        /// even those showing inherited defaults, produce no SQL.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            //Save Data To Database
            //Update each level with generator
            try
            {
                string[] strSql = new String[1];
                string[] outSql = new String[1];
                StringBuilder sbSql = new StringBuilder();
                string sError = string.Empty;
                ArrayList ar = new ArrayList(0);
                int iReturn = -1;
                // With nothing loaded, the handler returns without closing the form.
                if (oDsSettings == null || oDsSettings.Tables.Count == 0 || oDsSettings.Tables[0].Rows.Count == 0) return;

                //For Updation
                DataRow[] drCurrentRows = oDsSettings.Tables[0].Select("ROW_STATUS_GEN='A' OR ROW_STATUS_NUM='A'");
                if (drCurrentRows.Length > 0)
                {
                    foreach (DataRow drRow in drCurrentRows)
                    {
                        // A key of 0 counts as no key, so a class resolved to 0 is saved as null
                        // rather than 0.
                        if (drRow["CBSGENO"].ToString() == "0") drRow["CBSGENO"] = DBNull.Value;
                        if (drRow["CBSNUM"].ToString() == "0") drRow["CBSNUM"] = DBNull.Value;

                        // When settings rows already exist, each changed class is matched against
                        // them by ITEM_CLASS_ID. Otherwise every changed class becomes a new row.
                        if (oDsDefaultData != null && oDsDefaultData.Tables.Count > 0 && oDsDefaultData.Tables[0].Rows.Count > 0)
                        {
                            //Look For ItemClass Id in Default Dataset
                            DataRow[] drSelRow = oDsDefaultData.Tables[0].Select("ITEM_CLASS_ID=" + drRow["ITEM_CLASS_ID"]);
                            if (drSelRow.Length > 0)
                            {
                                // The values are compared as trimmed text. For example, a stored
                                // GENO_KEY of 12 against a grid value of "12" counts as unchanged,
                                // and no update is queued for that column.
                                if (drSelRow[0]["GENO_KEY"].ToString().Trim() != drRow["CBSGENO"].ToString().Trim())
                                {
                                    // The whole grid row is compared. A genealogy the grid
                                    // inherited from the class master or config is therefore
                                    // written as this CBS's own value once either column of the
                                    // row changes.
                                    if (drRow["CBSGENO"].ToString() == string.Empty) drSelRow[0]["GENO_KEY"] = DBNull.Value;
                                    else drSelRow[0]["GENO_KEY"] = Convert.ToInt32(drRow["CBSGENO"].ToString());
                                    // 'A' marks an existing row for an UPDATE.
                                    drSelRow[0]["ROW_STATUS"] = "A";
                                }
                                if (drSelRow[0]["NUM_GEN_TMPL"].ToString().Trim() != drRow["CBSNUM"].ToString().Trim())
                                {
                                    if (drRow["CBSNUM"].ToString() == string.Empty) drSelRow[0]["NUM_GEN_TMPL"] = DBNull.Value;
                                    else drSelRow[0]["NUM_GEN_TMPL"] = Convert.ToInt32(drRow["CBSNUM"].ToString());
                                    drSelRow[0]["ROW_STATUS"] = "A";
                                }
                            }
                            else
                            {
                                //Update Default Table
                                DataRow dr = oDsDefaultData.Tables[0].NewRow();
                                // The new row carries this CBS's id, and its key and template are
                                // left unset when the grid value is empty.
                                dr["CBS_ID"] = this.iCBS_ID;
                                dr["ITEM_CLASS_ID"] = Convert.ToInt32(drRow["ITEM_CLASS_ID"].ToString());
                                if (drRow["CBSGENO"].ToString() != string.Empty)
                                {
                                    dr["GENO_KEY"] = Convert.ToInt32(drRow["CBSGENO"].ToString());
                                }
                                if (drRow["CBSNUM"].ToString() != string.Empty)
                                {
                                    dr["NUM_GEN_TMPL"] = Convert.ToInt32(drRow["CBSNUM"].ToString());
                                }
                                // 'U' marks a row for an INSERT.
                                dr["ROW_STATUS"] = "U";
                                oDsDefaultData.Tables[0].Rows.Add(dr);
                                // AcceptChanges only affects DataRow state. The ROW_STATUS column
                                // keeps its 'U' or 'A', so the Select calls below still find these
                                // rows.
                                oDsDefaultData.AcceptChanges();
                            }
                        }
                        else
                        {
                            // Reached when the settings table has no rows, so each flagged class
                            // is added for insertion.
                            DataRow dr = oDsDefaultData.Tables[0].NewRow();
                            dr["CBS_ID"] = this.iCBS_ID;
                            dr["ITEM_CLASS_ID"] = Convert.ToInt32(drRow["ITEM_CLASS_ID"].ToString());
                            if (drRow["CBSGENO"].ToString() != string.Empty)
                            {
                                dr["GENO_KEY"] = Convert.ToInt32(drRow["CBSGENO"].ToString());
                            }
                            if (drRow["CBSNUM"].ToString() != string.Empty)
                            {
                                dr["NUM_GEN_TMPL"] = Convert.ToInt32(drRow["CBSNUM"].ToString());
                            }
                            dr["ROW_STATUS"] = "U";
                            oDsDefaultData.Tables[0].Rows.Add(dr);
                            oDsDefaultData.AcceptChanges();
                        }
                        oDsDefaultData.AcceptChanges();
                    }
                }

                //For Insertion
                drCurrentRows = oDsDefaultData.Tables[0].Select("ROW_STATUS='U'");
                if (drCurrentRows.Length > 0)
                {
                    foreach (DataRow drRow in drCurrentRows)
                    {
                        sbSql = new StringBuilder();
                        sbSql.Append("INSERT INTO CBS_SETTINGS(CBS_ID,ITEM_CLASS_ID,GENO_KEY,NUM_GEN_TMPL)");
                        // Empty values become the literal null. For example, ITEM_CLASS_ID 5,
                        // GENO_KEY 7 and an empty template give VALUES(id,5,7,null).
                        sbSql.Append("VALUES(" + this.iCBS_ID + "," + drRow["ITEM_CLASS_ID"] + ",");
                        sbSql.Append((drRow["GENO_KEY"].ToString() == string.Empty ? "null" : drRow["GENO_KEY"].ToString()));
                        sbSql.Append("," + (drRow["NUM_GEN_TMPL"].ToString() == string.Empty ? "null" : drRow["NUM_GEN_TMPL"].ToString()) + ")");
                        // Raising Capacity by one before each Add keeps Capacity equal to the
                        // number of queued statements. The check and array sizing below rely on
                        // this.
                        ar.Capacity += 1;
                        ar.Add(sbSql.ToString());
                    }
                }

                //For Updation
                drCurrentRows = null;
                // Rows marked 'A' by the comparison above become UPDATE statements scoped to this
                // CBS and the row's item class.
                drCurrentRows = oDsDefaultData.Tables[0].Select("ROW_STATUS='A'");
                if (drCurrentRows.Length > 0)
                {
                    foreach (DataRow drRow in drCurrentRows)
                    {
                        sbSql = new StringBuilder();
                        sbSql.Append("UPDATE CBS_SETTINGS SET GENO_KEY=" + (drRow["GENO_KEY"].ToString() == string.Empty ? "null" : drRow["GENO_KEY"].ToString()));
                        sbSql.Append(",NUM_GEN_TMPL=" + (drRow["NUM_GEN_TMPL"].ToString() == string.Empty ? "null" : drRow["NUM_GEN_TMPL"].ToString()));
                        sbSql.Append(" WHERE ITEM_CLASS_ID=" + drRow["ITEM_CLASS_ID"]);
                        sbSql.Append("AND CBS_ID=" + this.iCBS_ID);
                        ar.Capacity += 1;
                        ar.Add(sbSql.ToString());
                    }
                }

                // Capacity 0 means no class changed, so the form closes without calling the
                // database.
                if (ar == null || ar.Capacity == 0)
                {
                    this.Close();
                    return;
                }
                // Both arrays are sized to the statement count, and outSql receives whatever
                // ExecuteSQL returns by reference.
                strSql = new string[ar.Capacity];
                outSql = new string[ar.Capacity];
                ar.CopyTo(strSql);
                // All INSERTs come before all UPDATEs and are sent in one call. A return of 1
                // counts as success.
                iReturn = oTools.ExecuteSQL(oTools.Native, strSql, ref outSql, ref sError);
                if (iReturn == 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3786"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                }
                else
                {
                    // Any other return is raised with the error text, so the catch below shows it
                    // and logs it, and the form stays open.
                    throw new Exception(sError);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " CBS");
                }
                catch { };
            }
        }

        /// <summary>
        /// Loads the grid and sets up the form. In View mode, the genealogy button, tree editing
        /// and OK are disabled before any data is read.
        /// </summary>
        private void frmCBSSettings_Load(object sender, System.EventArgs e)
        {

            string sError = string.Empty;
            DataSet ooutDS = new DataSet();
            int iResult = -1;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (oMode == Tools.OperationMode.View)
                {
                    btnGenkey.Enabled = false;
                    tlCBSSettings.OptionsBehavior.Editable = false;
                    btnOK.Enabled = false;
                }
                // A result of -1 carries the query error in sError, which is raised and shown by
                // the catch.
                iResult = GetClassLinkChar(ref ooutDS, ref sError);
                if (iResult == -1)
                    throw new Exception(sError);

                if (ooutDS == null || ooutDS.Tables.Count == 0) return;
                // The tables are copied into the form's own datasets, so later edits and saves
                // work on the copies.
                this.oDsSettings.Tables.Add(ooutDS.Tables[0].Copy());
                if (ooutDS.Tables[1] != null)
                {
                    this.oDsDefaultData.Tables.Add(ooutDS.Tables[1].Copy());
                }


                // The tree is bound to the view of the per-class table, so cell edits write
                // straight into oDsSettings.
                if (oDsSettings != null && oDsSettings.Tables.Count > 0)
                {
                    this.tlCBSSettings.KeyFieldName = "ITEM_CLASS_Id";
                    this.tlCBSSettings.DataSource = this.oDsSettings.Tables[0].DefaultView;
                }
                Cursor.Current = Cursors.Default;


                #region Cwei Manager
                // The form is passed by reference along with the module and form names, and a
                // result other than 1 is not acted on.
                CWEIManager oCWEIManager = null;
                Object oObject = null;
                String sMessage = String.Empty;

                // Create Instance of CWEIManager
                oCWEIManager = new CWEIManager(ref oTools);

                // Assign the form as parameter
                oObject = this;

                // call CWEIManager's Initialise       
                if (oCWEIManager.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oObject, ref sMessage) != 1)
                {

                }
                #endregion
            }
            catch (Exception exp)
            {
                // Load errors are only displayed, not written to the error log as in the other
                // handlers.
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Picks an item-class genealogy for the selected node. It stores the key and string and
        /// flags the genealogy column as changed.
        /// </summary>
        private void ribeBrowseGeno_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int iResult = -1;
            string sGenString = string.Empty;
            string sError = string.Empty;
            DataTable ooutDT = new DataTable();

            try
            {
                Search.CommomSearch oSearch = new CommomSearch(ref oTools);
                if (oSearch.Get_Genealogy(Shared.Enumerators.Objects.ItemClass, true, ref iResult, ref sGenString, ref ooutDT, ref sError) == 1)
                {
                    if (iResult != 0)
                    {
                        tlCBSSettings.Selection[0]["CBSGENO"] = iResult;
                        tlCBSSettings.Selection[0]["CBSSTRING"] = sGenString;
                        tlCBSSettings.Selection[0]["ROW_STATUS_GEN"] = "A";
                        // Commits the cell values to the bound DataRow, so the Select in
                        // btnOK_Click sees the new values and flags.
                        tlCBSSettings.EndCurrentEdit();

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " CBS");
                }
                catch { };
            }
            finally
            {

            }
        }

        /// <summary>
        /// Fills oDsClassDet with two tables: resolved settings per item class, then this CBS's
        /// stored settings. It returns 1 on success and -1 with sErr set on failure.
        /// </summary>
        private int GetClassLinkChar(ref DataSet oDsClassDet, ref string sErr)
        {
            string[] strSql = new String[2];
            StringBuilder sbSql = new StringBuilder();
            int iRet = 1;
            try
            {
                // Both status columns start at 'O', so only rows later edited to 'A' take part in
                // the save.
                sbSql.Append("*,SELECT MS.ITEM_CLASS_ID,MS.CLASS_NAME,'O' as ROW_STATUS_GEN ,'O' as ROW_STATUS_NUM ,");
                // The genealogy key is resolved in order: the CBS-specific setting, then the class
                // master, then CONFIG_CBS. The string and template follow the same order.
                sbSql.Append("CASE ISNULL(CBS.GENO_KEY,-1) WHEN -1 THEN CASE ISNULL(MS.GENO_KEY,-1) WHEN -1 THEN CC.GENO_KEY ELSE MS.GENO_KEY END ");
                sbSql.Append("ELSE CBS.GENO_KEY END AS CBSGENO,CASE ISNULL(G.GENEALOGY_STRING,'NULL') WHEN 'NULL' THEN ");
                sbSql.Append("CASE ISNULL(GEN.GENEALOGY_STRING,'NULL') WHEN 'NULL' THEN DEFGEN.GENEALOGY_STRING ELSE GEN.GENEALOGY_STRING END ");

                sbSql.Append("ELSE G.GENEALOGY_STRING END AS CBSSTRING,");
                sbSql.Append("CASE ISNULL(CBN.TMPL_DESC,'NULL') WHEN 'NULL' THEN ");
                sbSql.Append("CASE ISNULL(MN.TMPL_DESC,'NULL') WHEN 'NULL' THEN DEFNUM.TMPL_DESC ELSE MN.TMPL_DESC END ");
                sbSql.Append("ELSE CBN.TMPL_DESC END AS CBSNUMNAME,");
                sbSql.Append("CASE ISNULL(CBS.NUM_GEN_TMPL,-1) WHEN -1 THEN CASE ISNULL(MS.NUM_GEN_TMPL,-1) WHEN -1 THEN CC.CBS_NUM_TEMPLATE ");
                sbSql.Append("ELSE MS.NUM_GEN_TMPL END ELSE CBS.NUM_GEN_TMPL END AS CBSNUM ");
                sbSql.Append("FROM CBS_ITEM_CLASS_MSTR MS LEFT JOIN GENEALOGY GEN ON MS.GENO_KEY=GEN.GENO_KEY ");
                // The join on CBS_SETTINGS is limited to this CBS, so classes with no row here get
                // NULLs and fall back to the class or config defaults.
                sbSql.Append("LEFT JOIN CBS_SETTINGS CBS ON MS.ITEM_CLASS_ID=CBS.ITEM_CLASS_ID AND CBS.CBS_ID=" + this.iCBS_ID + " ");
                sbSql.Append("LEFT JOIN GENEALOGY G ON G.GENO_KEY=CBS.GENO_KEY ");
                sbSql.Append("LEFT JOIN NGEN_TEMPLATE_MASTER CBN ON CBN.TEMPLATE_ID=CBS.NUM_GEN_TMPL ");
                sbSql.Append("LEFT JOIN NGEN_TEMPLATE_MASTER MN ON MN.TEMPLATE_ID=MS.NUM_GEN_TMPL ");
                // CONFIG_CBS is cross-joined through the comma, so each class appears once for
                // every row in that table.
                sbSql.Append(",CONFIG_CBS CC LEFT JOIN GENEALOGY DEFGEN ON DEFGEN.GENO_KEY=CC.GENO_KEY ");
                sbSql.Append("LEFT JOIN NGEN_TEMPLATE_MASTER DEFNUM ON DEFNUM.TEMPLATE_ID=CC.CBS_NUM_TEMPLATE ");

                strSql[0] = sbSql.ToString();
                // Reads the stored settings rows for this CBS, each marked 'O' until the save
                // marks it for update.
                strSql[1] = "*, SELECT CBS_ID,ITEM_CLASS_ID,NUM_GEN_TMPL,GENO_KEY,'O' as ROW_STATUS " +
                         " FROM  CBS_SETTINGS " +
                         "WHERE CBS_ID=" + this.iCBS_ID;


                iRet = oTools.GetData(oTools.Native, strSql, ref oDsClassDet, ref sErr);
                if (iRet == -1) throw new Exception(sErr);
            }
            catch (Exception e)
            {
                // Exceptions are turned into the return code and message, so the caller handles
                // every failure through -1.
                sErr = e.Message;
                iRet = -1;
            }
            return iRet;

        }

        /// <summary>
        /// Closes without saving, so any edits in oDsSettings are dropped with the form.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Gets a template from the number generator for the MaterialMaster object type and writes
        /// its id and name onto the selected node.
        /// </summary>
        private void ricNumTmpl_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            //Case CC_0024
            int result = -1;
            int tmplId = 0;
            string tmplName = string.Empty;
            string sError = string.Empty;
            int caseID = -1;

            try
            {
                NumberGenerator.NumberGen ng;
                ng = new NumberGenerator.NumberGen(ref oTools);
                caseID = Convert.ToInt32(NucleusEnumerators.Nucleus_Objects.MaterialMaster);
                result = ng.Get_Template(caseID, ref tmplId, ref tmplName, ref sError);

                // The node is updated unless the picker returns a negative id together with an
                // empty name. The return code in result is not checked.
                if (!(tmplId >= 0 || tmplName != ""))
                {
                    return;
                }
                tlCBSSettings.Selection[0]["CBSNUM"] = tmplId;
                tlCBSSettings.Selection[0]["CBSNUMNAME"] = tmplName;
                tlCBSSettings.Selection[0]["ROW_STATUS_NUM"] = "A";
                tlCBSSettings.EndCurrentEdit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "howSelectTemplate", this.Name, "WorkOrder");
                }
                catch { };
            }
        }

        /// <summary>
        /// Opens the number-generator template picker. The chosen template id arrives in result.
        /// </summary>
        private void ribeNumTmpl_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            //Case CC_0024
            int result = -1;
            string sTemplId = string.Empty;
            string sTmplType = string.Empty;
            string sTmplName = string.Empty;
            string sErr = string.Empty;
            try
            {
                NumberGenerator.NumberGen ng = new NumberGenerator.NumberGen(ref oTools);
                if (ng.GetNumGenTemplate(ref result, ref sTemplId, ref sTmplName, ref sTmplType) == 1)
                {
                    // Only a positive template id is written to the node, so cancelling or a 0 id
                    // leaves the row unchanged.
                    if (result > 0)//iTemplId
                    {
                        tlCBSSettings.Selection[0]["CBSNUM"] = result;
                        tlCBSSettings.Selection[0]["CBSNUMNAME"] = sTmplName;
                        tlCBSSettings.Selection[0]["ROW_STATUS_NUM"] = "A";
                        tlCBSSettings.EndCurrentEdit();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " CBS");
                }
                catch { };
            }
            finally
            {

            }
        }

        /// <summary>
        /// Wired to the tree's key events but empty, so keys get the tree's default handling.
        /// </summary>
        private void tlCBSSettings_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
        }

        private void tlCBSSettings_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Clears both the genealogy and the template of the selected node and flags both columns.
        /// A cleared value that reads back as empty text is saved as null.
        /// </summary>
        private void tsmDelete_Click(object sender, System.EventArgs e)
        {
            // Does nothing when no node is selected.
            if (tlCBSSettings.Selection.Count < 1) return;
            tlCBSSettings.Selection[0]["CBSGENO"] = null;
            tlCBSSettings.Selection[0]["CBSSTRING"] = null;
            tlCBSSettings.Selection[0]["CBSNUM"] = null;
            tlCBSSettings.Selection[0]["CBSNUMNAME"] = null;
            tlCBSSettings.Selection[0]["ROW_STATUS_GEN"] = "A";
            tlCBSSettings.Selection[0]["ROW_STATUS_NUM"] = "A";
            tlCBSSettings.EndCurrentEdit();
        }


    }
}
