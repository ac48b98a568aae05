/*
 * Loads the open CBS's header and level tree from the database, keeps a per-login list of recently
 * opened CBSs, and handles the navigation-pane commands of the main window. Most command handlers
 * run two permission checks in turn and return on the first failure: a general Modify check
 * through oNewSecurity, then a per-CBS check through oCBSSecTools. The form fields iCBS_ID,
 * bRight, eOperationMode, sLockedBy and oDsLevels are shared across these methods. DisplayHeader
 * reads the lock columns and sets eOperationMode, and later handlers read that mode to open child
 * dialogs in Update or View mode. So DisplayHeader must run after iCBS_ID is set and before those
 * handlers are used. DisplayDetails fills oDsLevels and binds that one table to both the tree and
 * the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using WSecurity;
using Shared;
using Tools = Shared.Tools;


namespace CertificationBreakdownStructure
{
    public partial class frmCBSMain : Form
    {
        /// <summary>
        /// ShowMoreDetails catches its own exceptions, so this outer catch only sees what escapes
        /// that handler.
        /// </summary>
        private void tsbMoreInfo_Click(object sender, EventArgs e)
        {
            try
            {
                ShowMoreDetails();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Set the details of the header to the screen !!!
        /// </summary>
        private void ShowMoreDetails()
        {
            try
            {
                // An iCBS_ID of 0 is the value Clear_Screen sets, so with no CBS loaded the click
                // does nothing and shows no message.
                if (iCBS_ID == 0) return;

                string sMsg = string.Empty;
                // bRight is a form field shared by several handlers, so it is reset before each
                // check and an earlier true result cannot carry over.
                bRight = false;
                // If the general Modify check fails, the method returns; sMsg is shown only when
                // it has text, so a denial with an empty message is silent.
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, CSecurity.SecurityAccess.Modify, ref sMsg);
                if (bRight == false)
                {
                    if (sMsg.Trim().Length > 0) MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The per-CBS rights check reuses sMsg and follows the same rule: return on false,
                // and show a message only when one was supplied.
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sMsg);
                if (bRight == false)
                {
                    if (sMsg.Trim().Length > 0) MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                frmCBSDetails oDetails;
                // bRight is always true by this point because both false cases returned, so the
                // choice rests on eOperationMode alone. DisplayHeader sets Edit only when the lock
                // belongs to the current login, so an unlocked CBS, or one locked by someone else,
                // opens the details in View mode.
                if (eOperationMode == CBSOperationMode.Edit && bRight == true)
                {
                    oDetails = new frmCBSDetails(ref oTools, Tools.OperationMode.Update);
                }
                else
                {
                    oDetails = new frmCBSDetails(ref oTools, Tools.OperationMode.View);
                }

                // CBSID is set before ShowDialog so the dialog has the ID before it is shown
                // modally.
                oDetails.CBSID = iCBS_ID;
                oDetails.ShowDialog();
                // Dispose is called after the modal dialog closes. DisplayHeader then reloads the
                // header so that edits made in the dialog and any change in lock state appear on
                // this form.
                oDetails.Dispose();
                DisplayHeader();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Adds the CBS to the Recent Menu, It also provides a list of the CBS's already opened !!!
        /// </summary>
        /// <param name="iCbsID"></param>
        private void SaveAndUpdate_RecentList(int iCbsID)
        {
            // iCBSCount starts at 1 and is tested with "> iMaxCount" before each add, so at most
            // iMaxCount distinct IDs reach the query. For example, with iMaxCount 5, counts 1 to 5
            // each add an ID and the loop breaks when the count reaches 6.
            int iCBSCount = 1;
            int iMaxCount = 5;
            string sErrorMsg = "";
            string[] sSQL = new string[1];
            ArrayList oArray = new ArrayList(0);
            DataRow orow;
            DataSet oTemp1;
            DataSet oCBSList = new DataSet();

            try
            {
                // The recent list is one XML file under the Cache folder of the application path.
                // Rows from different logins share the file and are kept apart by the LOGIN_NAME
                // column.
                string sCBSRecentListPath = oTools.ApplicationPath + "\\Cache\\CBS_RecentList.xml";

                // Cache folder and Recent List file creation !!!
                if (!Directory.Exists(oTools.ApplicationPath + "\\Cache"))
                {
                    Directory.CreateDirectory(oTools.ApplicationPath + "\\Cache");
                }
                try
                {
                    // Any failure reading or converting the configured count falls back to 5.
                    iMaxCount = Convert.ToInt32(oTools.get_SysConfigData(Shared.Tools.SysConfig_FieldName.CBS_RECENTLIST_COUNT));
                }
                catch
                {
                    iMaxCount = 5;
                }

                // Save the CBS info to the RecentList XML !!!
                oTemp1 = null;
                oTemp1 = new DataSet();
                // On first use an empty table is written with its schema. Later ReadXml calls with
                // ReadSchema then get the typed int and DateTime columns, which the OPENED_ON sort
                // relies on.
                if (!File.Exists(sCBSRecentListPath))
                {
                    oTemp1.Tables.Add("RecentList");
                    oTemp1.AcceptChanges();
                    oTemp1.Tables[0].Columns.Add("CBS_ID", typeof(int));
                    oTemp1.Tables[0].Columns.Add("LOGIN_NAME");
                    oTemp1.Tables[0].Columns.Add("OPENED_ON", typeof(DateTime));
                    oTemp1.AcceptChanges();
                    oTemp1.WriteXml(sCBSRecentListPath, XmlWriteMode.WriteSchema);
                }
                // If CBS ID is not -1 then add the rows to the XML File !!!
                oTemp1 = null;
                oTemp1 = new DataSet();
                // An iCbsID of -1 only rebuilds the menu without recording an open. Otherwise the
                // file is re-read, one row is appended and the whole file is rewritten. This
                // method only appends rows; repeated IDs are merged when the menu is built below.
                if (iCbsID != -1)
                {
                    oTemp1.ReadXml(sCBSRecentListPath, XmlReadMode.ReadSchema);
                    orow = oTemp1.Tables[0].NewRow();
                    orow["CBS_ID"] = iCbsID;
                    // The login name is stored after passing through CompileSQL. The filter
                    // further down applies the same call, so the stored and compared values match.
                    orow["LOGIN_NAME"] = oTools.CompileSQL(oTools.LoginName);
                    orow["OPENED_ON"] =  System.DateTime.Now;
                    oTemp1.Tables[0].Rows.Add(orow);
                    oTemp1.WriteXml(sCBSRecentListPath, XmlWriteMode.WriteSchema);
                }

                // Select the CBS's already opened and fill it to the Recent list Open Menu !!!
                oTemp1 = null;
                oTemp1 = new DataSet();
                oTemp1.ReadXml(sCBSRecentListPath, XmlReadMode.ReadSchema);
                // The dropdown is cleared before it is rebuilt, so repeated calls do not stack
                // duplicate menu items.
                tsbOpen.DropDownItems.Clear();

                // Avoid the output when no ID is found !!!
                sSQL[0] = "*, SELECT CBS_ID, CBS_NAME FROM CBS_HEADER WHERE CBS_ID = -999 ";

                // Get the CBSID from the Recent List !!!
                DataRow[] orows = oTemp1.Tables[0].Select("LOGIN_NAME = '" + oTools.CompileSQL(oTools.LoginName) + "'", "OPENED_ON DESC");
                // The rows arrive newest first because of the OPENED_ON DESC sort, so the count
                // limit keeps the most recently opened distinct IDs.
                for (int i = 0; i < orows.Length; i++)
                {
                    orow = orows[i];
                    if (iCBSCount > iMaxCount) break;
                    // BinarySearch only works on a sorted list, which is why the array is sorted
                    // after every Add. IDs are compared as strings, which is enough for a
                    // membership test. Example with rows 7, 3, 7, 9: the array ends up holding
                    // "3", "7", "9", and the query gains OR clauses for 7, 3 and 9 in that order.
                    if (oArray.BinarySearch(orow["CBS_ID"].ToString()) < 0)
                    {
                        // Add to the array !!!
                        oArray.Add(orow["CBS_ID"].ToString());
                        oArray.Sort();

                        // Each new ID is appended as an OR condition after the base WHERE clause,
                        // so the statement stays well formed even when no ID is added.
                        sSQL[0] = sSQL[0] + " OR CBS_ID = " + orow["CBS_ID"].ToString() + " ";

                        // Check the count !!!
                        iCBSCount = iCBSCount + 1;
                    }
                }

                // Retreive the name of the CBS's !!!
                if (oTools.GetData(oTools.Native, sSQL, ref oCBSList, ref sErrorMsg) == 1)
                {
                    // The query has no ORDER BY, so the menu follows the order in which the
                    // database returns the rows, not the order in which the CBSs were opened.
                    if (oCBSList != null && oCBSList.Tables.Count > 0 && oCBSList.Tables[0].Rows.Count > 0)
                    {
                        ToolStripMenuItem oToolStripItem;
                        foreach (DataRow oLocalRow in oCBSList.Tables[0].Rows)
                        {
                            // Fill the tool strip item !!!
                            oToolStripItem = null;
                            oToolStripItem = new ToolStripMenuItem();
                            // The Tag carries the CBS_ID as a string, and every item is wired to
                            // the same oToolStripItem_Click handler, so the Tag is how that
                            // handler tells the items apart.
                            oToolStripItem.Tag = oLocalRow["CBS_ID"].ToString();
                            oToolStripItem.Text = oLocalRow["CBS_NAME"].ToString();
                            oToolStripItem.Click += new System.EventHandler(oToolStripItem_Click);
                            tsbOpen.DropDownItems.Add(oToolStripItem);
                        }
                    }
                }
            }
            catch
            {}
        }

        /// <summary>
        /// Display the Header of the CBS !!!
        /// </summary>
        /// <history>
        /// Description :   If the Order id and Wbs Ref no is not present hide the Group else show
        /// </history>
        private void DisplayHeader()
        {
            string sErrorMsg = "";
            int iRetVal = -1;
            string[] sSQL = new string[1];
            DataSet oCbsHeaders = new DataSet();

            int iLocked = -1;

            try
            {
                // If not a valid CBS then return !!!
                if (iCBS_ID <= 0) return;

                // The left outer joins keep the CBS row when it has no order or WBS, leaving the
                // order fields null. If an order has several WBS_HEADER rows, several rows come
                // back and only the first is read.
                sSQL[0] = "*,SELECT CBS_HEADER.*,ORDER_MASTER.ORDER_DESCRIPTION, ORDER_MASTER.ORDER_NO " +
                    " ,ORDER_MASTER.START_DATE, ORDER_MASTER.END_DATE,WBS_HEADER.WBS_REF_NO " +
                    " FROM CBS_HEADER LEFT OUTER JOIN " +
                        "  ORDER_MASTER ON CBS_HEADER.ORDER_ID = ORDER_MASTER.ORDER_ID " +
                        " LEFT OUTER JOIN" +
                        "  WBS_HEADER ON WBS_HEADER.ORDER_ID = ORDER_MASTER.ORDER_ID " +
                        " where CBS_HEADER.CBS_ID = " + iCBS_ID;
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref oCbsHeaders, ref sErrorMsg);
                // A failed read is turned into an exception so that the catch below shows
                // sErrorMsg.
                if (iRetVal != 1) throw new Exception(sErrorMsg);

                // Process !!!
                if (oCbsHeaders != null && oCbsHeaders.Tables.Count > 0 && oCbsHeaders.Tables[0].Rows.Count > 0)
                {
                    // ORDER_ID comes from CBS_HEADER.* and decides the layout. With an order, the
                    // project group is shown and docked to fill; without one, the CBS group is. In
                    // either case one group is visible and the other is hidden.
                    if (oCbsHeaders.Tables[0].Rows[0]["ORDER_ID"] !=  DBNull.Value)
                    {
                        txtOrderName.Text = oCbsHeaders.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString();
                        txtOrderNo.Tag = oCbsHeaders.Tables[0].Rows[0]["ORDER_ID"].ToString();
                        txtOrderNo.Text = oCbsHeaders.Tables[0].Rows[0]["ORDER_NO"].ToString();

                        // A null date converts to "" through ToString, so a missing start or end
                        // date leaves the text box unchanged instead of clearing it. A present
                        // date is parsed from its string form and re-formatted with
                        // sLocalDateFormat.
                        if (oCbsHeaders.Tables[0].Rows[0]["START_DATE"].ToString() != "")
                        {
                            txtProjectDuration.Text = Convert.ToDateTime(oCbsHeaders.Tables[0].Rows[0]["START_DATE"].ToString()).ToString(oTools.sLocalDateFormat);
                        }

                        if (oCbsHeaders.Tables[0].Rows[0]["END_DATE"].ToString() != "")
                        {
                            txtProjectEnd.Text = Convert.ToDateTime(oCbsHeaders.Tables[0].Rows[0]["END_DATE"].ToString()).ToString(oTools.sLocalDateFormat);
                        }
                        txtWBSCode.Text = oCbsHeaders.Tables[0].Rows[0]["WBS_REF_NO"].ToString();
                        grpProject.Visible = true;
                        grpProject.Dock = DockStyle.Fill;
                        grpCBS.Visible = false;
                    }
                    else
                    {
                        grpCBS.Visible = true ;
                        grpCBS.Dock = DockStyle.Fill ;
                        grpProject.Visible = false;
                    }

                    // The old title is captured before the change so that RenameToolstrip receives
                    // the previous text together with the form.
                    string sCbsPreText = this.Text;
                    this.Text = "CRMS-" + oCbsHeaders.Tables[0].Rows[0]["CBS_REF_NO"].ToString();
                    Shared.UIOperations.RenameToolstrip(sCbsPreText, this);
                    // Both sets of reference and name boxes are filled, so whichever group is
                    // visible shows the same values. The Tags hold CBS_ID as a string.
                    txtCBSRef_No.Text = oCbsHeaders.Tables[0].Rows[0]["CBS_REF_NO"].ToString();
                    txtCBSRefNo.Text = oCbsHeaders.Tables[0].Rows[0]["CBS_REF_NO"].ToString();
                    txtCBSRef_No.Tag = oCbsHeaders.Tables[0].Rows[0]["CBS_ID"].ToString();
                    txtCBSRefNo.Tag = oCbsHeaders.Tables[0].Rows[0]["CBS_ID"].ToString();
                    txtCBSName.Text = oCbsHeaders.Tables[0].Rows[0]["CBS_NAME"].ToString();
                    txtCBS_NAME.Text = oCbsHeaders.Tables[0].Rows[0]["CBS_NAME"].ToString();
                    
                    txtCRMSName.Text = oCbsHeaders.Tables[0].Rows[0]["CBS_NAME"].ToString();
                    txtCRMSName.Visible = false;


                    // Check for the Locked !!!
                    sLockedBy = oCbsHeaders.Tables[0].Rows[0]["LOCKED_BY"].ToString();
                    string sLockedOn = oCbsHeaders.Tables[0].Rows[0]["LOCKED_ON"].ToString();
                    // A lock counts only when both LOCKED_BY and LOCKED_ON are non-empty, which
                    // matches the empty strings the release link writes. Another user's lock gives
                    // Locked mode and a banner; the current user's own lock gives Edit; no lock
                    // gives None and hides the banner.
                    if (sLockedBy != "" && sLockedOn != "")
                    {
                        if (sLockedBy != oTools.LoginName)
                        {
                            pnlLocked1.Visible = true;
                            lblLocked.Visible = true;

                            // Check to add the Admin Access !!!
                            WSecurity.Tools oSecurity = new WSecurity.Tools(ref oTools);
                            // The release link is shown and enabled only when GetAdminAccess
                            // returns 1. Any other result hides it.
                            iRetVal = oSecurity.GetAdminAccess(oTools.LoginName, ref sErrorMsg);
                            if (iRetVal == 1)
                            {
                                lnkReleaseLock.Visible = true;
                                lnkReleaseLock.Enabled = true;
                            }
                            else
                            {
                                lnkReleaseLock.Visible = false;
                                lnkReleaseLock.Enabled = false;
                            }
                            // LOCKED_ON is parsed from its string form and shown in a fixed
                            // day-month-year, 12-hour pattern, independent of sLocalDateFormat.
                            lblLocked.Text = "This CRMS is locked for editing by the user, " + sLockedBy + " on " + Convert.ToDateTime(sLockedOn).ToString("dd-MMM-yyyy hh:mm tt");
                            eOperationMode = CBSOperationMode.Locked;
                        }
                        else
                        {
                            eOperationMode = CBSOperationMode.Edit ;
                        }
                    }
                    else
                    {
                        eOperationMode = CBSOperationMode.None;
                        lnkReleaseLock.Visible = false;
                        pnlLocked1.Visible = false;
                        lblLocked.Visible = false;
                        lblLocked.Text = "";
                    }
                }
                else
                {
                    // When no row matches, the method returns and leaves the previously displayed
                    // values as they were.
                    return;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Display the Details of the CBSs
        /// </summary>
        private void DisplayDetails()
        {
            // SQL Declaration
            string sErrorMsg = "";
            int iRetVal = -1;
            string[] sSQL = new string[1];
            DataSet oCbsHeaders = new DataSet();

            int iLocked = -1;

            try
            {
                // iDispDetails is set before the ID check, so it becomes 1 even when no CBS is
                // loaded.
                iDispDetails = 1;

                // Check for the document_ID !!!
                if (iCBS_ID <= 0) return;

                // Get the Level Details !!!
                sSQL[0] = "*, IF OBJECT_ID('TEMPDB..#CBS_LEVEL_VALUES') IS NOT NULL  DROP TABLE #CBS_LEVEL_VALUES\t  SELECT  IDENTITY(INT,1,1) AS ISL_NO, '' NODE_TYPE_ICON,CL.* ,CID.ITEM_CLASS_ID, CASE CL.NODE_STATUS WHEN 0 THEN 'Created' WHEN 1 THEN 'Processing' WHEN 2 THEN 'Completed' END AS NODE_STATUS_STR " +
                                " INTO #CBS_LEVEL_VALUES from CBS_LEVELS CL Left Outer Join CBS_ITEM_DETAILS CID " +
                                " on CL.NODE_ID=CID.ITEM_ID Where CL.CBS_ID = " + iCBS_ID + " Order By SL_NO" +
                             "; SELECT (SELECT  T2.ISL_NO FROM #CBS_LEVEL_VALUES T2 WHERE T2.NODE_ID = T1.PARENT_NODE_ID)AS P_SLNO ,T1.* " + 
                            " FROM #CBS_LEVEL_VALUES T1 ORDER BY T1.ISL_NO";      
                // The batch copies this CBS's levels into a temporary table ordered by SL_NO.
                // IDENTITY numbers them into ISL_NO, and NODE_STATUS 0, 1 and 2 are mapped to
                // text. The second SELECT looks up each row's parent ISL_NO as P_SLNO, which is
                // null when the parent is not in the table, so that row becomes a root. SELECT
                // INTO returns no rows, so Tables[0] holds the second result.
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDsLevels, ref sErrorMsg);
                if (iRetVal != 1) throw new Exception(sErrorMsg);

                // Process !!!
                if (oDsLevels != null && oDsLevels.Tables.Count > 0 && oDsLevels.Tables[0].Rows.Count > 0)
                {
                    // The primary key on CBS_LEVELS_ID lets the table be searched with Rows.Find.
                    // It requires those values to be unique within the result.
                    oDsLevels.Tables[0].PrimaryKey = new DataColumn[] { oDsLevels.Tables[0].Columns["CBS_LEVELS_ID"] };

                    // The TreeList builds its hierarchy from ISL_NO and P_SLNO, the row numbers
                    // made in the query, not from NODE_ID and PARENT_NODE_ID directly.
                    xtlLevels.KeyFieldName = "ISL_NO";
                    xtlLevels.ParentFieldName = "P_SLNO";
                    // Sorting is cleared before rebinding and SL_NO ascending is applied
                    // afterwards, so the tree shows levels in SL_NO order.
                    xtlLevels.ClearSorting();
                    xtlLevels.DataSource = oDsLevels.Tables[0];

                    xtlLevels.Columns["SL_NO"].SortOrder = SortOrder.Ascending ;

                    // Checking the first node !!!            
                    if (xtlLevels.Nodes.FirstNode != null)
                    {
                        // Selecting and expanding the first root leaves a node selected.
                        // ImportItems reads the selection and returns when it is empty.
                        xtlLevels.Nodes.FirstNode.Selected = true;
                        xtlLevels.Nodes.FirstNode.Expanded = true;
                    }
                    // The grid binds to the DefaultView of the same table the tree uses, so both
                    // controls show the same rows, and the grid is also sorted by SL_NO.
                    oDsLevels.Tables[0].DefaultView.Sort = "SL_NO";
                    grdLevels.DataSource = oDsLevels.Tables[0].DefaultView;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Sets the screen to the pre set mode !!!
        /// </summary>
        private void Clear_Screen()
        {
            // Setting iCBS_ID to 0 makes ShowMoreDetails, nbiConfigCBS_LinkClicked,
            // nbiCbsUsers_LinkClicked, DisplayHeader and DisplayDetails return early until another
            // CBS is loaded.
            iCBS_ID = 0;
            iItemCopy = 0;
            txtOrderName.Text = "";
            txtOrderNo.Tag = null;
            txtOrderNo.Text = "";
            txtProjectDuration.Text = "";
            txtProjectEnd.Text = "";
            txtWBSCode.Text = "";
            // This restores the no-order layout that DisplayHeader uses: the CBS group is visible
            // and fills the area, and the project group is hidden.
            grpProject.Visible = false ;
            grpCBS.Visible = true;
            grpCBS.Dock = DockStyle.Fill ;

            txtCBSRef_No.Text = "";
            txtCBSRefNo.Text = "";
            txtCBSRef_No.Tag = null;
            txtCBSRefNo.Tag = null;
            txtCBSName.Text = "";
            txtCBS_NAME.Text = "";

            oDs = null;

            xtlLevels.DataSource = null;
            grdLevels.DataSource = null;

            sLockedBy = "";
            lblLocked.Text = "";
            lnkReleaseLock.Visible = false;
            tsbNew.Enabled = true;
            tsbOpen.Enabled = true;
        }

        /// <summary>
        /// Release the currnet lock !!!
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkReleaseLock_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            int iRetVal = 0;
            string[] sSQL = new string[1];
            string[] sSQLOut = new string[1];
            string sErrorMsg = string.Empty;
            // The release acts only in Locked mode, which DisplayHeader sets when another user
            // holds the lock. Admin access is checked again at click time, and a non-admin click
            // does nothing.
            if (eOperationMode == CBSOperationMode.Locked)
            {
                WSecurity.Tools oSecurity = new WSecurity.Tools(ref oTools);
                iRetVal = oSecurity.GetAdminAccess(oTools.LoginName, ref sErrorMsg);

                if (iRetVal == 1)
                {
                    // Empty strings are written into both lock columns, which DisplayHeader treats
                    // as unlocked.
                    sSQL[0] = "Update CBS_HEADER set LOCKED_BY='' ,LOCKED_ON='' WHERE CBS_ID=" + iCBS_ID + "";
                    iRetVal = oTools.ExecuteSQL(oTools.Native, sSQL, ref sSQLOut, ref sErrorMsg);
                    // A failed update is shown, and the lock stays.
                    if (iRetVal != 1)
                    {
                        MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    
                    // The mode and banner are reset here without reloading the header.
                    // EnableDisableObjects is called after the mode changes so it works from None.
                    eOperationMode = CBSOperationMode.None;
                    lblLocked.Text = "";
                    lblLocked.Visible = false;
                    lnkReleaseLock.Visible = false;
                    pnlLocked1.Visible = false;
                    EnableDisableObjects();
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void nbcWbs_Click(object sender, EventArgs e)
        {

        }

        #region Navigation Pane !!!
        /// <summary>
        /// Runs the same two permission checks and then generates the Excel template. There is no
        /// early iCBS_ID test here, so the per-CBS check receives whatever ID is loaded, including
        /// 0.
        /// </summary>
        private void nbiGenLevelTemplate_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                string sErrorMsg = string.Empty;
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, CSecurity.SecurityAccess.Modify, ref sErrorMsg);
                if (bRight == false)
                {
                    if (sErrorMsg.Trim().Length > 0) MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrorMsg);
                if (bRight == false)
                {
                    if (sErrorMsg.Trim().Length > 0) MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                CBSExcelTools oCbsExcel = new CBSExcelTools(ref oTools);
                int iReturn = -1;
                iReturn = oCbsExcel.GenerateExcelTemplate("Hai", "Hai2", ref sErrorMsg);
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void nbiImpLevelfromExcelFile_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ImportItems();
        }


        /// <summary>
        /// Imports child levels from an Excel template under the selected grouping node. It checks
        /// permissions, validates the selected node, refuses when grouping children already exist,
        /// runs the import, and refreshes the tree while keeping its state.
        /// </summary>
        private void ImportItems()
        {
            try
            {
                string[] sSQL = new string[1];
                string[] sSQLOut = new string[1];
                int iRetVal = -1;
                DataSet oTemp = new DataSet();
                string sErrorMsg = string.Empty;
                string sGroupedString = string.Empty;
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, CSecurity.SecurityAccess.Modify, ref sErrorMsg);
                if (bRight == false)
                {
                    if (sErrorMsg.Trim().Length > 0) MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrorMsg);
                if (bRight == false)
                {
                    if (sErrorMsg.Trim().Length > 0) MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Only the first selected node is used, and an empty selection returns without a
                // message.
                if (xtlLevels.Selection.Count < 1) return;
                int iCBS_LEVELS_ID = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
                string sNodeCode = xtlLevels.Selection[0]["NODE_CODE"].ToString();
                
                // A zero node ID, no loaded CBS, or an empty node code stops the import silently.
                if((iCBS_LEVELS_ID == 0) || (iCBS_ID == 0) || (sNodeCode == "")) return;

                // Only NODE_TYPE 0 continues. Types 1 and 2 show their message before returning,
                // and any other type value returns with no message.
                if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 0)
                {
                    //Node Selected is a Grouping node ..Proceed with the operation
                }
                else
                {
                    if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 1)
                    {   //Node Selected is a Solid Element node.So we need to show an error message
                        //that Children cannot be added Below this Node
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4623"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 2)
                    { //Node Selected is an item node.So we need to show an error message
                        //that Children cannot be added Below this Node
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4624"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    return;                    
                }
                // Restrict operation if children are already present for a given grouping node
                sSQL[0] = "*,select count(*) CNT from CBS_LEVELS where NODE_TYPE = 0 and NODE_CODE like '" + sNodeCode.Replace("'", "''") + ".%'  and CBS_ID = " + iCBS_ID;
                // The count covers grouping rows whose NODE_CODE starts with the selected code
                // plus a dot. For the code A.1, it matches A.1.2 and A.1.2.3 but not A.10. Only
                // NODE_TYPE 0 rows count, and quotes in the code are doubled for the SQL literal.
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref oTemp, ref sErrorMsg);

                // When GetData does not return 1, this block is skipped and the import goes on.
                // When it succeeds with no rows, the method returns.
                if (iRetVal == 1)
                {
                    if (oTemp != null && oTemp.Tables.Count > 0 && oTemp.Tables[0].Rows.Count > 0)
                    {
                        if (oTemp.Tables[0].Rows[0]["CNT"] != DBNull.Value && oTemp.Tables[0].Rows[0]["CNT"].ToString() != "")
                        {
                            if (Convert.ToInt32(oTemp.Tables[0].Rows[0]["CNT"].ToString()) > 0)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4622"), oTools.ApplicationName, MessageBoxButtons.OK , MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                string sNodeString = xtlLevels.Selection[0]["NODE_STRING"].ToString();
                int iSubLevelMaxCount = Convert.ToInt32(xtlLevels.Selection[0]["SUB_LEVEL_MAX_COUNT"].ToString());
                int iNodeLevelNumber = Convert.ToInt32(xtlLevels.Selection[0]["NODE_LEVEL_NO"].ToString());
                // The imported children sit one level below the selected node; for example, a node
                // at level 2 gets children at level 3.
                iNodeLevelNumber = iNodeLevelNumber + 1;

                CBSExcelTools oCbsExcel = new CBSExcelTools(ref oTools);
                int iReturn = -1;

                iReturn = oCbsExcel.ImportCBSFromExcelTemplate(iCBS_ID, iCBS_LEVELS_ID, sNodeCode, sNodeString, iNodeLevelNumber, iSubLevelMaxCount,  ref sErrorMsg);

                if (iReturn == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_662"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information );
                    // The tree state is saved before DisplayDetails rebinds the tree, because
                    // rebinding selects and expands the first node. LoadTreeGridState then puts
                    // the previous positions back, so the order of these three calls matters.
                    SaveTreeGridState();
                    DisplayDetails();
                    //Restoring the previous node positions after refreshing the tree
                    LoadTreeGridState();

                }

                // GetGroupDetails runs whatever the import returned. A result other than 1 shows a
                // warning.
                iReturn = oCbsExcel.GetGroupDetails(iCBS_ID, iCBS_LEVELS_ID, ref sGroupedString);
                if (iReturn != 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1318"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        private void nbiConfigCBS_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                if (iCBS_ID == 0) return;

                string sMsg = string.Empty;
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, CSecurity.SecurityAccess.Modify, ref sMsg);
                if (bRight == false)
                {
                    if (sMsg.Trim().Length > 0) MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sMsg);
                if (bRight == false)
                {
                    if (sMsg.Trim().Length > 0) MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // As in ShowMoreDetails, bRight is always true here, so the settings open in
                // Update mode only when eOperationMode is Edit and in View mode otherwise.
                if (eOperationMode == CBSOperationMode.Edit && bRight == true)
                {
                    frmCBSSettings oSettings = new frmCBSSettings(ref oTools, iCBS_ID, Tools.OperationMode.Update);
                    oSettings.ShowDialog();
                }
                else
                {
                    frmCBSSettings oSettings = new frmCBSSettings(ref oTools, iCBS_ID, Tools.OperationMode.View);
                    oSettings.ShowDialog();
                }
                
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void nbiCbsUsers_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                if (iCBS_ID == 0) return;

                // iOrderNo stays 0 when the CBS has no order. In the View branch it is never read
                // from the Tag, so 0 is always passed there.
                int iOrderNo = 0;

                string sMsg = string.Empty;
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, CSecurity.SecurityAccess.Modify, ref sMsg);
                if (bRight == false)
                {
                    if (sMsg.Trim().Length > 0) MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sMsg);
                if (bRight == false)
                {
                    if (sMsg.Trim().Length > 0) MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (eOperationMode == CBSOperationMode.Edit && bRight == true)
                {
                    // txtOrderNo.Tag holds the ORDER_ID set by DisplayHeader; it is null after
                    // Clear_Screen or when the CBS has no order.
                    if (txtOrderNo.Tag != null && txtOrderNo.Tag.ToString() != "")
                    {
                        iOrderNo = Convert.ToInt32(txtOrderNo.Tag);
                    }
                    frmCBSUsers oUsers = new frmCBSUsers(ref oTools, iCBS_ID, iOrderNo, Tools.OperationMode.Update);
                    oUsers.ShowDialog();
                    // The controls are refreshed only after the Update-mode users dialog, not
                    // after the View-mode one.
                    EnableDisableObjects();
                }
                else
                {
                    frmCBSUsers oUsers = new frmCBSUsers(ref oTools, iCBS_ID, iOrderNo, Tools.OperationMode.View);
                    oUsers.ShowDialog();
                }


            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void nbiAddLevel_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // This handler makes no permission checks of its own before calling AddLevel.
            AddLevel();
        }
        #endregion Navigation Pane !!!
    }
}
