/*
 * Handles printing certificates, assigning certificates to a group node, bulk-attaching scanned
 * certificates, and copying and pasting item nodes in the xtlLevels tree for the CBS in iCBS_ID.
 * Most actions read the first selected tree node's NODE_ID and NODE_TYPE. Before doing any work
 * they pass two checks: a CBS Print or Insert check through oNewSecurity, then a per-CBS check
 * through oCBSSecTools. Printing fills a DataSet through Tools.Get_Cert_Print_Details and hands it
 * to frmPrintCertificate. Assignment compares the node's stored certificates with the set returned
 * by frmSelectCertificate and runs the resulting INSERT and DELETE statements in one ExecuteSQL
 * call. CopyItems fills the shared oDsCopiedRows from oDsLevels, and the paste handlers call
 * PasteItem with a parent node id, then refresh the tree between SaveTreeGridState and
 * LoadTreeGridState.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using WSecurity;
using Shared;
using NucleusEnumerators = Shared.NucleusEnumerators;


namespace CertificationBreakdownStructure
{	
	public partial class frmCBSMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// Prints certificates for the first selected node when it is not an item. An item node
        /// (type 2) gets an information message instead. Type 0 uses the LevelWise print mode and
        /// type 1 uses GroupWise. Both the global Print right and the per-CBS right must pass
        /// before any data is fetched.
        /// </summary>
        private void PrintLevelGroupCertificates()
        {
            try
            {
                // With nothing selected there is no node to print for, and reading Selection[0]
                // below would fail.
                if (xtlLevels.Selection.Count == 0) return;

                Tools oCBSTool = new Tools(ref oTools);
                string sQry = string.Empty;
                DataSet oDs = new DataSet();
                string sErrorMsg = string.Empty;
                int iNode_ID = -1, iNodeType = -1;
                // Both fields are read as text and parsed, so a non-numeric value throws and ends
                // the method in the catch below.
                iNode_ID = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
                iNodeType = Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString());

                // A node id of zero or below is treated as no real node.
                if (iNode_ID <= 0) return;

                if (iNodeType == 2) /// if node is item node return
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2602"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The global check runs against the CBS object with Print access. If it fails with
                // an empty sErrorMsg, the user is turned away without any message.
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, CSecurity.SecurityAccess.Print, ref sErrorMsg);
                if (!bRight)
				{
                    if (sErrorMsg.Trim().Length > 0)
                        MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
                // This second check uses iCBS_ID, the structure open in the form, not the selected
                // node.
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrorMsg);
                if (!bRight)
                {
                    if (sErrorMsg.Trim().Length > 0)
                        MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // A node type other than 0 or 1 fetches no details, so the print form opens with
                // the empty oDs.
                if (iNodeType == 0)
                {
                    oCBSTool.Get_Cert_Print_Details(iCBS_ID, iNode_ID, ref oDs, Tools.Print.LevelWise, ref sErrorMsg);
                }
                else if (iNodeType == 1)
                {
                    oCBSTool.Get_Cert_Print_Details(iCBS_ID, iNode_ID, ref oDs, Tools.Print.GroupWise, ref sErrorMsg);
                }

                // oDs is passed by ref, so the print form receives the DataSet that was just
                // filled.
                frmPrintCertificate frmPrintCertificateobj = new frmPrintCertificate(ref oTools, iCBS_ID, ref oDs);
                frmPrintCertificateobj.StartPosition = FormStartPosition.CenterScreen;
                frmPrintCertificateobj.ShowDialog();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Item counterpart of PrintLevelGroupCertificates. It acts only when the first selected
        /// node is of type 2 and uses the ItemWise print mode.
        /// </summary>
        private void PrintItemCertificates()
        {
            try
            {
                if (xtlLevels.Selection.Count == 0) return;

                Tools oCBSTool = new Tools(ref oTools);
                string sQry = string.Empty;
                DataSet oDs = new DataSet();
                string sErrorMsg = string.Empty;
                int iNode_ID = -1, iNodeType = -1;
                iNode_ID = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
                iNodeType = Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString());
                
                if (iNode_ID <= 0) return;

                // Level and group nodes are ignored here without a message, whereas the
                // level/group method warns when given an item.
                if (iNodeType != 2) return;
                
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, CSecurity.SecurityAccess.Print, ref sErrorMsg);
                if (!bRight)
                {
                    if (sErrorMsg.Trim().Length > 0)
                        MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrorMsg);
                if (!bRight)
                {
                    if (sErrorMsg.Trim().Length > 0)
                        MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                oCBSTool.Get_Cert_Print_Details(iCBS_ID, iNode_ID, ref oDs, Tools.Print.ItemWise, ref sErrorMsg);
                frmPrintCertificate frmPrintCertificateobj = new frmPrintCertificate(ref oTools, iCBS_ID, ref oDs);
                frmPrintCertificateobj.StartPosition = FormStartPosition.CenterScreen;
                frmPrintCertificateobj.ShowDialog();
            }
            catch (Exception ex)
            {
            }
        }

		/// <summary>
		/// Lets the user pick the certificates for the selected group node (type 1) and writes the
		/// difference to CBS_NODE_CERTIFICATES. odsCertificates keeps the node's stored CERT_IDs in
		/// table 0 and the certificate master with codes in table 1. odsAllCopiedCertificates is
		/// the working set passed to frmSelectCertificate. In View mode nothing is saved. In other
		/// modes, picked certificates that are not stored become INSERTs, and stored certificates
		/// that are no longer picked become DELETEs.
		/// </summary>
		private void AssignGrpRecords(Tools.OperationMode oMode)
		{
			int iRetVal = -1, iNodeID = 0;
			DataSet odsCertificates = new DataSet(), odsAllCopiedCertificates = new DataSet();
			int iCertId, iExistingCertId = 0;
			// strArr collects the SQL statements. iExistingCertId counts them and also sets the
			// list's capacity, so it starts at 0.
			ArrayList strArr = new ArrayList(iExistingCertId);
			string sUserCertNo, sCertNo;
			string[] sArrResult = new string[2], saOutArr;
			string sCurrentDate = string.Empty, sErrMsg = string.Empty;
			string sCertCode;
			int iParentNodeId = -1;
		    StringBuilder sQry = new StringBuilder();
		    

			frmSelectCertificate frmSelectCertificateobj;

			try
			{
				// When nothing is selected this check is skipped, and Selection[0] below then
				// throws into the catch, which shows the exception text.
				if (xtlLevels.Selection.Count > 0)
				{
					if(Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) != 1) return;
				}

				// The date comes from oTools before anything else and becomes LAST_EDITED_ON of
				// each inserted row.
				iRetVal = oTools.GetDate(ref sCurrentDate, ref sErrMsg);
				if(iRetVal != 1)
				{
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1067"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
				}

				iNodeID = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
				// The parent id is kept so a node under it can be reselected after the tree is
				// refreshed.
				iParentNodeId = Convert.ToInt32(xtlLevels.Selection[0]["PARENT_NODE_ID"].ToString());

				// Each entry is one query, and its result lands in the matching table index of
				// odsCertificates. Table 0 holds the certificates already on this node in this
				// CBS, and table 1 holds every certificate id with its code.
				sArrResult[0] = "*, SELECT CERT_ID FROM CBS_NODE_CERTIFICATES WHERE NODE_ID=" + iNodeID + " and CBS_ID=" + iCBS_ID;
				sArrResult[1] = "*, SELECT CERT_ID,CERT_CODE FROM CBS_CERTIFICATES_MSTR";

				iRetVal = oTools.GetData(oTools.Native, sArrResult, ref odsCertificates, ref sErrMsg);
				if (iRetVal != 1)
				{
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_5784"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
				}

                // The copy lets the dialog mark and change rows while odsCertificates stays the
                // record of what is stored.
                odsAllCopiedCertificates = odsCertificates.Copy();
				
				// Insert rights are checked only in Add mode; other modes open the dialog without
				// them.
				if (oMode == Tools.OperationMode.Add)
				{
					bRight = false;
                    bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, CSecurity.SecurityAccess.Insert, ref sErrMsg);
					if(!bRight)
					{
						if (sErrMsg.Trim().Length > 0)
                            MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
					}
                    bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrMsg);
                    if (!bRight)
                    {
                        if (sErrMsg.Trim().Length > 0)
                            MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
				}

				// The dialog receives the working set by ref, so it can mark its rows or replace
				// the reference.
				frmSelectCertificateobj = new frmSelectCertificate (ref oTools, 1, ref odsAllCopiedCertificates, iNodeID, oMode);
				frmSelectCertificateobj.ShowDialog();

				//Delete records starts 

				if (!odsAllCopiedCertificates.Tables[0].Columns.Contains("ROW_STATUS")) odsAllCopiedCertificates.Tables[0].Columns.Add(new DataColumn("ROW_STATUS", typeof(string)));

				// Rows marked ROW_STATUS 'D' are dropped from the working set. The column is added
				// first because Select throws on a column the table does not have.
				DataRow[] odrDeleted = odsAllCopiedCertificates.Tables[0].Select("ROW_STATUS= \'D\'");

				if(odrDeleted.Length > 0)
				{
					foreach(DataRow odrDel in odrDeleted)
					{
						odsAllCopiedCertificates.Tables[0].Rows.Remove(odrDel);
					}
				}
				// AcceptChanges commits the removals so that later Select calls see only the
				// remaining rows.
				odsAllCopiedCertificates.AcceptChanges();

				// View mode only shows the certificates and stops here, before any SQL is built.
				if (oMode == Tools.OperationMode.View)
				{
					frmSelectCertificateobj.Dispose();
					return;
				}

				// When the dialog's bIsHidden is false, the method stops without saving.
				if(!frmSelectCertificateobj.bIsHidden)
				{
					frmSelectCertificateobj.Dispose();
					return;
				}

				// The dialog's oDsSelectCert replaces the working set edited above and is the set
				// compared against what is stored.
				odsAllCopiedCertificates = frmSelectCertificateobj.oDsSelectCert;

				if (odsAllCopiedCertificates != null && odsAllCopiedCertificates.Tables.Count > 0 && odsAllCopiedCertificates.Tables[0].Rows.Count > 0)
				{
					foreach(DataRow odrAuthCert in odsAllCopiedCertificates.Tables[0].Rows)
					{
						// Table 0 tells whether the node already has the certificate, and table 1
						// supplies its CERT_CODE. The insert branch reads odrCertRow[0], so each
						// selected CERT_ID is expected to exist in the master table.
						DataRow[] odrExistingCertRow = odsCertificates.Tables[0].Select("CERT_ID="+Convert.ToInt32(odrAuthCert["CERT_ID"].ToString()));
						DataRow[] odrCertRow = odsCertificates.Tables[1].Select("CERT_ID =" + Convert.ToInt32(odrAuthCert["CERT_ID"].ToString()));

					
						// Only certificates not yet on the node produce an INSERT; certificates
						// already present are left untouched.
						if (odrExistingCertRow.Length == 0)
						{
							sQry = new StringBuilder();
							iCertId = Convert.ToInt32(odrAuthCert["CERT_ID"].ToString());
							sCertCode = odrCertRow[0]["CERT_CODE"].ToString();
							// Example: CBS 5, certificate 12 and node 40 give CERT_NO LGX5X12X40
							// and USER_CERT_NO LG51240, followed by the certificate code in
							// brackets.
							sCertNo = "LGX" + iCBS_ID + "X" + iCertId + "X" + iNodeID;
							sUserCertNo = "LG" + iCBS_ID + iCertId + iNodeID + "(" + sCertCode + ")";

							sQry.Append("INSERT INTO CBS_NODE_CERTIFICATES (CBS_ID,NODE_ID,CERT_ID,CERT_NO,USER_CERT_NO,LAST_EDITED_ON,");
							// Single quotes in the user number and the login are doubled so each
							// value stays inside its SQL string literal.
							sQry.Append("LAST_EDITED_BY) VALUES (" + iCBS_ID + "," + iNodeID + "," + iCertId + ",'" + sCertNo + "','" + sUserCertNo.Replace("'", "''") + "'");
						    sQry.Append(",'" + sCurrentDate + "','" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "')");
							
							// The counter grows with each statement and Capacity is set to it,
							// keeping Capacity equal to Count. The array sizes below depend on
							// this.
							iExistingCertId = iExistingCertId + 1;
						    strArr.Capacity = iExistingCertId;
						    strArr.Add(sQry.ToString());
						}
					}
				}
				else
				{
					// If the selection is empty but the node has stored certificates, execution
					// continues and every stored certificate is deleted below.
					if (odsCertificates == null || odsCertificates.Tables.Count == 0 || odsCertificates.Tables[0].Rows.Count == 0)
					{
						return;
					}
				}

				// Each certificate stored on the node but absent from the selection becomes a
				// DELETE limited to this CBS, node and certificate.
				foreach (DataRow oCertRow in odsCertificates.Tables[0].Rows)
				{
						DataRow[] oExistingCertRow = odsAllCopiedCertificates.Tables[0].Select("CERT_ID=" + Convert.ToInt32(oCertRow["CERT_ID"].ToString()));

					if (oExistingCertRow.Length == 0)
					{
						sQry = new StringBuilder();
						sQry.Append("DELETE FROM CBS_NODE_CERTIFICATES WHERE CBS_ID=" + iCBS_ID + " AND NODE_ID=");
						sQry.Append(iNodeID + " AND CERT_ID=" + Convert.ToInt32(oCertRow["CERT_ID"].ToString()));

						iExistingCertId = iExistingCertId + 1;
						strArr.Capacity = iExistingCertId;
						strArr.Add(sQry.ToString());
					}
					else
					{
					}
				}


				odsCertificates.AcceptChanges();

				if(null == strArr && strArr.Capacity == 0)
				{
					return;
				}


				// Statements run only when at least one INSERT or DELETE was built; with no
				// change, the dialog is disposed and no message is shown.
				if(strArr.Count > 0)
				{
					// Both arrays are sized by Capacity, which equals Count here because of how
					// the counter set it.
					sArrResult = new string[strArr.Capacity];
					saOutArr = new string[strArr.Capacity];
					
					strArr.CopyTo(sArrResult);
					
					// All statements go to ExecuteSQL in a single call, together with an output
					// array of the same length.
					iRetVal = oTools.ExecuteSQL(oTools.Native, sArrResult, ref saOutArr, ref sErrMsg);
					if(iRetVal != 1)
					{
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1055"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}

					// The node percentage is recalculated once the node's certificate set has
					// changed in the database.
					oCBSTools.UpdateNodePercentage(iNodeID, iCBS_ID, 1, ref sErrMsg);

					MessageBox.Show(WMsg.MsgManager.GetMessage("M_3930"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					if(iCBS_ID > 0)
					{
						// The grid state is saved, DisplayDetails reloads the tree, and the state
						// is restored. The last child of the parent node is then selected, and a
						// failure in that reselection is ignored after a successful save.
						SaveTreeGridState();
						DisplayDetails();
						LoadTreeGridState();
						try
						{
							xtlLevels.Selection.Clear();
							xtlLevels.FindNodeByFieldValue("NODE_ID", iParentNodeId).LastNode.Selected =true;
							xtlLevels.FocusedNode = xtlLevels.Selection[0];
						}
						catch
						{
						}
					}
				}
				frmSelectCertificateobj.Dispose();
			}
			catch (Exception ex)
			{
				// Any exception raised during the process is shown to the user as an information
				// message with its text.
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			
			}
		}
		#region "Buttons Section"

		
        /// <summary>
        /// Bulk-attaches scanned certificate files through oCBSTools.AttachScannedCertificates and
        /// reports the counts in frmMessage. The two DLL files are checked in the startup folder
        /// before the rights checks; if either is absent, a message is shown and nothing else runs.
        /// </summary>
        private void nbiBulkAttach_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {


            if (!(File.Exists(Application.StartupPath + "\\SoftekBarcodeMakerLib2.dll")) || !(File.Exists(Application.StartupPath + "\\Interop.SoftekATL.dll")))
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1729"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;

            }

            DataSet oDs = new DataSet();
            string sErrorMsg = string.Empty;

            try
            {
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, CSecurity.SecurityAccess.Insert, ref sErrorMsg);
                if (!bRight)
                {
                    if (sErrorMsg.Trim().Length > 0)
                        MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrorMsg);
                if (!bRight)
                {
                    if (sErrorMsg.Trim().Length > 0)
                        MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                int iFileCount = 0, iUpdatedFileCount = 0;
                string sFileCount = string.Empty, sUpdatedFileCount = string.Empty;

                // A negative return becomes an exception carrying sErrorMsg, which the catch below
                // shows. The counts and their text forms come back through the ref parameters.
                if (oCBSTools.AttachScannedCertificates(ref oDs,ref iFileCount, ref iUpdatedFileCount, ref sFileCount, ref sUpdatedFileCount, ref sErrorMsg) < 0)
                    throw new Exception(sErrorMsg);

               // frmMessage receives the numeric and the string counts, with
               // Tools.MessageFrom.BulkAttach as the source.
               frmMessage frmMessageobj = new frmMessage(oTools, iFileCount, iUpdatedFileCount, sFileCount, sUpdatedFileCount, Tools.MessageFrom.BulkAttach);
               frmMessageobj.StartPosition = FormStartPosition.CenterScreen;
               frmMessageobj.ShowDialog();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

		#endregion


        /// <summary>
        /// Navigation link handler; all the work is done in CopyItems.
        /// </summary>
        private void nbiCopy_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            CopyItems();
        }

        /// <summary>
        /// Fills the shared oDsCopiedRows with copies of the selected item rows from oDsLevels
        /// table 0. Each call starts from a fresh DataSet. It needs Insert rights on CBS and on
        /// iCBS_ID, and every selected node must be on the same tree level.
        /// </summary>
        private void CopyItems()
        {
            try
            {

                string[] sResultArr = new string[1], sOutArr = new string[1];
                int iRetVal = -1;
                DataSet ods = new DataSet();
                DataRow odr;
                string sErrMsg = string.Empty;

                oDsCopiedRows = new DataSet();

                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, CSecurity.SecurityAccess.Insert, ref sErrMsg);
                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrMsg);
                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The method returns here only when the tree has no nodes and nothing is selected.
                if (xtlLevels.Nodes.Count < 1 && xtlLevels.Selection.Count < 1) return;

                if (!Shared.XTreeTools.IsSelectionFromSameLevel(xtlLevels.Selection)) return;

                // Clone copies the table's schema without rows, so each imported row fits the
                // source layout.
                oDsCopiedRows.Tables.Add(oDsLevels.Tables[0].Clone());
                oDsCopiedRows.AcceptChanges();

                odr = null;

                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oTreeNode in xtlLevels.Selection)
                {
                    // A single non-item node cancels the whole copy. oDsCopiedRows is set to null,
                    // so no rows copied earlier in the loop remain, and a warning is shown.
                    if (Convert.ToInt32(oTreeNode["NODE_TYPE"].ToString()) != 2)
                    {
                        oDsCopiedRows = null;
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2291"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Rows.Find looks up the row by the table's primary key using the node's
                    // CBS_LEVELS_ID, and ImportRow copies that row into the clone.
                    odr = oDsLevels.Tables[0].Rows.Find(Convert.ToInt32(oTreeNode["CBS_LEVELS_ID"].ToString()));
                    oDsCopiedRows.Tables[0].ImportRow(odr);
                    oDsCopiedRows.AcceptChanges();
                }

                oDsCopiedRows.AcceptChanges();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Pastes through PasteItem(true, parent). For an item node the target is its parent; for a
        /// level or group node it is the node itself. Insert rights are checked first, then a
        /// non-zero node id, a non-zero iCBS_ID and a non-empty NODE_CODE are required.
        /// </summary>
        private void nbiPaste_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                string sErrMsg = string.Empty;
                int iParentNodeId = 0;
                int iLevelId = 0;

                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, CSecurity.SecurityAccess.Insert, ref sErrMsg);
                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrMsg);
                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                
                
                if (xtlLevels.Selection.Count < 1) return;

                iParentNodeId = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
                string sCode = xtlLevels.Selection[0]["NODE_CODE"].ToString();

                if (iParentNodeId == 0 || iCBS_ID == 0 || sCode == "") return;

                if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 2)
                { //if its item node then parent id is taken
                    iParentNodeId = Convert.ToInt32(xtlLevels.Selection[0]["PARENT_NODE_ID"].ToString());
                }
                else
                { //if its level or group node then same node id will paste an item node inside it

                    iParentNodeId = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
                }

                // The empty check avoids parsing blank text, which Convert.ToInt32 rejects with an
                // exception.
                if (xtlLevels.Selection[0]["CBS_LEVELS_ID"].ToString() != string.Empty)
                    iLevelId = Convert.ToInt32(xtlLevels.Selection[0]["CBS_LEVELS_ID"].ToString());

                PasteItem (true, iParentNodeId);

                // The refresh and reselection work as in AssignGrpRecords, so the selection lands
                // on the last child of the paste target.
                if (iCBS_ID > 0)
                {
                    SaveTreeGridState();
                    DisplayDetails();
                    LoadTreeGridState();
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

        /// <summary>
        /// Pastes through PasteItem(false, parent). A type 1 node, or an item whose parent is not
        /// type 0, is refused with a warning. An item pastes into its parent, and any other node
        /// pastes into itself.
        /// </summary>
        private void nbiPasteNew_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // Unlike nbiPaste, this handler rejects a selection of more than one node.
                if (xtlLevels.Selection.Count != 1) return;

                int iParentNodeId = 0;

                iParentNodeId = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
                string sCode = xtlLevels.Selection[0]["NODE_CODE"].ToString();

                if (iParentNodeId == 0 || iCBS_ID == 0 || sCode == "") return;

                if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 2)
                { //if its item node then parent id is taken
                    iParentNodeId = Convert.ToInt32(xtlLevels.Selection[0]["PARENT_NODE_ID"].ToString());
                    DevExpress.XtraTreeList.Nodes.TreeListNode oNode = xtlLevels.Selection[0];
                    DevExpress.XtraTreeList.Nodes.TreeListNode oParentNode = oNode.ParentNode;
                    // The item's tree parent is checked directly; only a type 0 parent is accepted
                    // as the paste target.
                    if (Convert.ToInt32(oParentNode["NODE_TYPE"].ToString()) != 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2023"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                }
                else
                {
                    if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2023"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    //if its a level or group node then same node id will paste an item node inside it
                    if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == 0)
                    {
                        iParentNodeId = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
                    }
                }
                
                // A parent id below 1 ends the method. The rights checks follow the tree checks
                // here, so a refused target warns before any rights message.
                if (iParentNodeId < 1) return;

                string sErrMsg = string.Empty;

                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, CSecurity.SecurityAccess.Insert, ref sErrMsg);
                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sErrMsg);
                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
               
                PasteItem(false, iParentNodeId);

                if (iCBS_ID > 0)
                {
                    SaveTreeGridState();
                    DisplayDetails();
                    LoadTreeGridState();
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
    }
}
