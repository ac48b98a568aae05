/*
 * Shows the CBS's node-type-1 levels as rows against certificate types as checkbox columns, and
 * writes the user's ticks back as certificate links. GenerateTreeCols loads three tables into
 * oDsGroupDet, adds one Int32 column per certificate to the node table and seeds each cell 1 or 0
 * from the existing links. MouseDown stores the pointer in oMEA, and MouseClick turns it into the
 * clicked column name in sColName. The check-edit and select-all handlers use these values to keep
 * links with status 2 or 3 ticked. btnOK_Click compares the ticks with the loaded links, runs the
 * resulting INSERT and DELETE statements in one ExecuteSQL call and then recalculates each node's
 * percentage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

using Shared;
using WMsg;
using System.Reflection;

namespace CertificationBreakdownStructure
{
    public partial class frmGroupPlan : System.Windows.Forms.Form
    {
        #region "TOOLS"
        /// <summary>
        /// Shared tools object from the caller, used for queries, the server date, the login name
        /// and message-box captions.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// CBS whose nodes and links are edited; it is concatenated into every query and stays -1
        /// until the constructor sets it.
        /// </summary>
        private int iCBSId = -1;
        /// <summary>
        /// Last MouseDown arguments; their coordinates decide which column a click or a checkbox
        /// toggle applies to. Null until the first press.
        /// </summary>
        private MouseEventArgs oMEA;
        /// <summary>
        /// Table 0 holds the nodes plus one column per certificate code, table 1 the certificates
        /// and table 2 the links of this CBS as loaded. Every handler reads it.
        /// </summary>
        DataSet oDsGroupDet = null;
        /// <summary>
        /// Field name of the column last clicked while exactly one row was selected; select-all
        /// applies only to this column.
        /// </summary>
        string sColName = string.Empty;
        #endregion

        

        /// <summary>
        /// Only the reference is kept; nothing is loaded until the Load event.
        /// </summary>
        public frmGroupPlan(ref Shared.Tools roTools,int viCBSId)
        {
            InitializeComponent();
            oTools = roTools;
            iCBSId = viCBSId;
        }

        #region "FUNCTIONS"
        /// <summary>
        /// Each row of table 1 becomes a DataColumn in table 0, named by CERT_CODE and captioned
        /// with CERT_NAME, plus a TreeListColumn bound to that field with riceCertStatus as its
        /// editor. Any exception is shown in a message box.
        /// </summary>
        private void GenerateTreeCols()
        {
            string[] strLoad = new string[3];
            string sMsg = string.Empty;
            DataTable oDT = new DataTable();
            TreeListColumn oTLC = null;
            int iError = -1;
            System.Collections.Generic.List<TreeListColumn> oList = new System.Collections.Generic.List<TreeListColumn>();
            oDsGroupDet = new DataSet();
            try
            {
                
                //Get Certificate Details
                strLoad[0] = "*,SELECT CBS_LEVELS_ID,NODE_ID,NODE_CODE,NODE_NAME FROM CBS_LEVELS WHERE NODE_TYPE=1 AND CBS_ID=" + iCBSId;
                // Every row this returns becomes one checkbox column, in the order the query
                // returns them.
                strLoad[1] = "*,SELECT CERT_ID,CERT_CODE,CERT_NAME FROM CBS_CERTIFICATES_MSTR WHERE (CERT_ITEM_TYPE=2 OR CERT_ITEM_TYPE=1)";
                // This query loads the certificates of this CBS only, and every lookup into table 2
                // filters by NODE_ID and CERT_ID.
                strLoad[2] = "*,SELECT NODE_ID,CERT_ID,CERT_STATUS FROM CBS_NODE_CERTIFICATES WHERE CBS_ID=" + iCBSId;
                     
                // The code below relies on tables 0, 1 and 2 matching the three queries in order.
                // Whether to bind is decided by the table count, not by iError.
                iError = oTools.GetData(oTools.Native, strLoad, ref oDsGroupDet, ref sMsg);
                if (oDsGroupDet != null && oDsGroupDet.Tables.Count > 0)
                {
                    if (oDsGroupDet.Tables.Count > 0 && oDsGroupDet.Tables[1].Rows.Count > 0)
                    {
                        foreach (DataRow dr in oDsGroupDet.Tables[1].Rows)
                        {
                            // The column is Int32 so the editor's ValueChecked 1 and
                            // ValueUnchecked 0 map onto it. A repeated CERT_CODE makes Columns.Add
                            // throw, which ends in the catch.
                            oDsGroupDet.Tables[0].Columns.Add(dr["CERT_CODE"].ToString(), System.Type.GetType("System.Int32"));
                            oDsGroupDet.Tables[0].Columns[dr["CERT_CODE"].ToString()].Caption = dr["CERT_NAME"].ToString();
                            oTLC = new TreeListColumn();
                            oTLC.Caption = dr["CERT_NAME"].ToString();
                            oTLC.FieldName = dr["CERT_CODE"].ToString();
                            oTLC.Width = 100;
                            oTLC.OptionsColumn.AllowEdit = true;
                            oTLC.ColumnEdit = riceCertStatus;
                            // Places each new column after all existing ones, so certificate
                            // columns follow the four designer columns in query order.
                            oTLC.VisibleIndex = tlGroupPlan.Columns.Count + 1;
                            tlGroupPlan.Columns.AddRange(new TreeListColumn[] { oTLC });
                            tlGroupPlan.Refresh();

                            // A cell is seeded with 1 whenever table 2 has a link for this node
                            // and certificate, whatever its status. For example, a link (node 5,
                            // cert 7, status 0) gives node 5 a 1 under cert 7.
                            foreach (DataRow deptRow in oDsGroupDet.Tables[0].Rows)
                            {
                                if (oDsGroupDet.Tables.Count > 1)
                                {
                                    // ToTable copies the matching rows, so oDT keeps its count
                                    // after the shared view's filter is changed again.
                                    oDsGroupDet.Tables[2].DefaultView.RowFilter = "NODE_ID=" + Convert.ToInt32(deptRow["NODE_ID"].ToString()) + " AND CERT_ID=" + Convert.ToInt32(dr["CERT_ID"].ToString());
                                    oDT = oDsGroupDet.Tables[2].DefaultView.ToTable();
                                }
                                if (oDT != null)
                                {
                                    if (oDT.Rows.Count > 0)
                                        deptRow[dr["CERT_CODE"].ToString()] = 1;
                                    else
                                        deptRow[dr["CERT_CODE"].ToString()] = 0;
                                }
                                else
                                    deptRow[dr["CERT_CODE"].ToString()] = 0;
                            }
                        }
                    }
                    tlGroupPlan.KeyFieldName = "NODE_Id";
                    // The grid edits the rows of table 0 through this view, which is where
                    // btnOK_Click and the select-all handler read the ticks.
                    tlGroupPlan.DataSource = oDsGroupDet.Tables[0].DefaultView;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                strLoad = null;
            }
        }
        #endregion

        #region "EVENTS"
        /// <summary>
        /// Builds the columns first, then initialises CWEIManager with the module name, the form
        /// name and the form itself. The empty catch swallows any failure of either step, so the
        /// form then opens without a message.
        /// </summary>
        private void frmGroupPlan_Load(object sender, EventArgs e)
        {
            try
            {
                GenerateTreeCols(); 
                CWEIManager oWEI = null;
                object call = null;
                oWEI = new CWEIManager(ref oTools);
                call = this;
                string RetMSG = string.Empty;
                int iError = oWEI.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref call, ref RetMSG);
            }
            catch  
            {
            }

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Checks every certificate-by-node pair against table 2 as it was loaded. A tick with no
        /// link adds an INSERT with status 0 and weightage 1. A cleared cell whose link has status
        /// 0 adds a DELETE. Links with any other status are left alone.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            DataTable oDT = null;
            string sMsg = string.Empty;
            ArrayList oalInsertStmt = new ArrayList();
            string[] sSQL = null;
            string[] outputParam = null;
            int iError = 1;
            string sCurrDateTime = string.Empty;

            string sCertCode = string.Empty;
            string sCertNo = string.Empty;
            string sUserCertNo = string.Empty;
            Tools oLocTools = new Tools(ref oTools);
            try
            {
                // GetDate returns 1 on success. Any other code falls back to the local clock's
                // text, which is written quoted into LAST_EDITED_ON.
                iError = oTools.GetDate(ref sCurrDateTime, ref sMsg);
                if (iError != 1)
                {
                    sCurrDateTime = System.DateTime.Now.ToString();
                }
                foreach (DataRow drC in oDsGroupDet.Tables[1].Rows)
                {
                    sCertCode = drC["CERT_CODE"].ToString();
                    foreach (DataRow drN in oDsGroupDet.Tables[0].Rows)
                    {
                        if (oDsGroupDet.Tables.Count > 1)
                        {
                            oDsGroupDet.Tables[2].DefaultView.RowFilter = "NODE_ID=" + Convert.ToInt32(drN["NODE_ID"].ToString()) + " AND CERT_ID=" + Convert.ToInt32(drC["CERT_ID"].ToString());
                            oDT = oDsGroupDet.Tables[2].DefaultView.ToTable();
                        }
                        // oDT is null only if the filter has not yet run; otherwise it holds the
                        // matching link rows.
                        if (oDT != null)
                        {
                            // This branch is for a ticked cell with no existing link.
                            if (oDT.Rows.Count == 0 && Convert.ToInt32(drN[drC["CERT_CODE"].ToString()].ToString()) == 1)
                            {
                                // For example, with CBS 4, cert 12, node 30 and code "AB", CERT_NO
                                // becomes "LGX4X12X30" and USER_CERT_NO becomes "LG41230(AB)",
                                // with the digits run together.
                                sCertNo = "LGX" + iCBSId + "X" + Convert.ToInt32(drC["CERT_ID"].ToString()) + "X" + Convert.ToInt32(drN["NODE_ID"].ToString());
                                sUserCertNo = "LG" + iCBSId + Convert.ToInt32(drC["CERT_ID"].ToString()) + Convert.ToInt32(drN["NODE_ID"].ToString()) + "(" + sCertCode + ")";

                                 //insert certificate and mark as status - 0
                                oalInsertStmt.Add("INSERT INTO CBS_NODE_CERTIFICATES (CBS_ID,NODE_ID,CERT_ID,CERT_NO,USER_CERT_NO,LAST_EDITED_ON,LAST_EDITED_BY,CERT_STATUS,WEIGHTAGE)  VALUES(" + iCBSId + "," + Convert.ToInt32(drN["NODE_ID"].ToString()) + "," + Convert.ToInt32(drC["CERT_ID"].ToString()) + ",'" + sCertNo + "','" + oTools.CompileSQL(sUserCertNo) + "','" + sCurrDateTime + "','" + oTools.CompileSQL(oTools.LoginName) + "',0,1)");
                            }
                            else if (oDT.Rows.Count > 0 && Convert.ToInt32(oDT.Rows[0]["CERT_STATUS"].ToString()) == 0 && Convert.ToInt32(drN[drC["CERT_CODE"].ToString()].ToString()) == 0)
                                oalInsertStmt.Add("DELETE FROM CBS_NODE_CERTIFICATES WHERE CERT_ID=" + Convert.ToInt32(drC["CERT_ID"].ToString()) + " AND NODE_ID=" + Convert.ToInt32(drN["NODE_ID"].ToString()) + " AND CBS_ID=" + iCBSId + " AND CERT_STATUS<2");
                        }
                    }
                }
                // With no changes, the form closes with no message and no percentage update.
                if (oalInsertStmt.Count > 0)
                {
                    sSQL = new string[oalInsertStmt.Count];
                    outputParam = new string[oalInsertStmt.Count];
                    // ExecuteSQL takes a string array, so the list is copied into one, with
                    // outputParam sized to match.
                    oalInsertStmt.CopyTo(sSQL);
                    // A result of -1 is turned into an exception so the catch shows sMsg and the
                    // form stays open.
                    iError = oTools.ExecuteSQL(oTools.Native, sSQL, ref outputParam, ref sMsg);
                    if (iError == -1)
                        throw new Exception(sMsg);
                    // Recalculates every node in table 0, not only the changed ones; the first -1
                    // stops the loop.
                    foreach (DataRow dr in oDsGroupDet.Tables[0].Rows)
                    {
                        iError = oLocTools.UpdateNodePercentage(Convert.ToInt32(dr["NODE_ID"].ToString()), iCBSId, 1, ref sMsg);
                        if (iError == -1)
                            throw new Exception(sMsg);
                    }
                    // iError holds the last UpdateNodePercentage result, or the ExecuteSQL result
                    // if table 0 has no rows. The message and close happen only when it is 1.
                    if (iError == 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3113"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.Close();
                    }
                }
                else
                    this.Close();
            }
            catch (Exception Ex)
            {
                // On any failure the form stays open with the user's ticks still in table 0.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                oLocTools = null;
            }

        }
        /// <summary>
        /// Takes the node from the first selected row and the certificate from the column under the
        /// last MouseDown. If table 2 holds that link with status 2 or 3, the cell is forced back
        /// to 1 and the edit is committed, so such links cannot be unticked here. Exceptions are
        /// swallowed.
        /// </summary>
        private void riceCertStatus_CheckedChanged(object sender, EventArgs e)
        {
            int iNodeId = -1;
            int iCertId = -1;
            string sCertCode = string.Empty;
            try
            {
                if (tlGroupPlan.Selection.Count > 0)
                {
                    if (((tlGroupPlan.Selection[0]["NODE_ID"])).ToString() != string.Empty)
                        iNodeId = Convert.ToInt32(((tlGroupPlan.Selection[0]["NODE_ID"])).ToString());
                    if (oDsGroupDet.Tables.Count > 0 && oDsGroupDet.Tables[1].Rows.Count > 0)
                    {
                        Point p = new Point(oMEA.X, oMEA.Y);

                        TreeListHitInfo hit = tlGroupPlan.CalcHitInfo(p);
                        if (hit == null)
                            return;
                        // For any other button sCertCode stays empty, so the Select below matches
                        // no certificate unless one has an empty code, and nothing is forced.
                        if (oMEA.Button == MouseButtons.Left)
                        {
                            sCertCode = hit.Column.FieldName;
                        }
                        DataRow[] drCert = oDsGroupDet.Tables[1].Select("CERT_CODE='" + sCertCode + "'");
                        if (drCert.Length > 0)
                        {
                            if (drCert[0]["CERT_ID"].ToString() != string.Empty)
                                iCertId = Convert.ToInt32(drCert[0]["CERT_ID"].ToString());
                            drCert = null;
                            drCert = oDsGroupDet.Tables[2].Select("NODE_ID=" + iNodeId + " AND CERT_ID=" + iCertId + " AND (CERT_STATUS=2 OR CERT_STATUS=3)");
                            if (drCert.Length > 0)
                            {
                                tlGroupPlan.Selection[0][sCertCode] = 1;
                                // Commits the forced 1 into the data row so btnOK_Click sees it.
                                tlGroupPlan.EndCurrentEdit();
                            }
                        }
                    }
                }
            }
            catch 
            {
            }

        }

        /// <summary>
        /// Stores the press so later handlers can resolve the column from its position.
        /// </summary>
        private void tlGroupPlan_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                oMEA = e;
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Uses the MouseDown coordinates rather than e, and records the column only when exactly
        /// one row is selected.
        /// </summary>
        private void tlGroupPlan_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (oMEA == null) return;
                Point p = new Point(oMEA.X, oMEA.Y);

                TreeListHitInfo hit = tlGroupPlan.CalcHitInfo(p);

                if (hit == null) return;
                if (tlGroupPlan.Selection.Count != 1) return;
                sColName = hit.Column.FieldName;
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message,oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
   
        }

        /// <summary>
        /// Sets column sColName in every node row to 1 when checked, or to 0 when unchecked. When
        /// unchecking, rows whose link has status 2 or 3 get 1 instead. For example, unchecking
        /// with node 8 holding a status-3 link leaves node 8 at 1 and every other node at 0.
        /// </summary>
        private void chkSelectAll_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                string sCertCode = string.Empty;
                int iCertId = 0;
                int iSelect = 0;
                int iNodeId = 0;
                if (chkSelectAll.CheckState == CheckState.Checked)
                {
                    iSelect = 1;
                }
                else
                {
                    iSelect = 0;
                }
                // No action is taken until a certificate column has been clicked. The name, code
                // and id columns are excluded by name.
                if (sColName.Trim() == string.Empty || sColName == "NODE_NAME" || sColName == "NODE_CODE" || sColName == "NODE_ID" || sColName == "CBS_LEVELS_ID")
                {
                    return;
                }
                if (oDsGroupDet != null && oDsGroupDet.Tables.Count > 0)
                {
                    if (oDsGroupDet.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in oDsGroupDet.Tables[0].Rows)
                        {
                            if (iSelect == 0)
                            {
                                // With no certificates loaded, the value is set without any status
                                // check.
                                if (oDsGroupDet.Tables[1].Rows.Count > 0)
                                {
                                    iNodeId = Convert.ToInt32(dr["NODE_ID"].ToString());
                                    // The same lookup is repeated for each row. If no certificate
                                    // has this code, the row is left unchanged.
                                    DataRow[] drCert = oDsGroupDet.Tables[1].Select("CERT_CODE='" + sColName + "'");
                                    if (drCert.Length > 0)
                                    {
                                        if (drCert[0]["CERT_ID"].ToString() != string.Empty)
                                            iCertId = Convert.ToInt32(drCert[0]["CERT_ID"].ToString());
                                        drCert = null;
                                        drCert = oDsGroupDet.Tables[2].Select("NODE_ID=" + iNodeId + " AND CERT_ID=" + iCertId + " AND (CERT_STATUS=2 OR CERT_STATUS=3)");
                                        if (drCert.Length > 0) 
                                        {
                                            dr[sColName] = 1;
                                        }
                                        else
                                        {
                                            dr[sColName] = iSelect;
                                        }
                                    }
                                }
                                else
                                    dr[sColName] = iSelect;                   
                            }
                            else
                                dr[sColName] = iSelect;
                            // This marks every row unchanged after each row. btnOK_Click compares
                            // values rather than row states, so saving still sees the new ticks.
                            oDsGroupDet.AcceptChanges();
                        }                        
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion
    }
}
