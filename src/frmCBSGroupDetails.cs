/*
 * A dialog for one node of a certification breakdown: it lists the certificates configured for the
 * node, the items grouped under it, the punch-list files of the selected certificate, and the
 * reference documents related to the node. On load it creates the permission checker, fills the
 * certificate grid (which in turn refills the related-documents grid) and the item grid, then
 * switches off editing entries in view mode. Every write action first passes a module-level modify
 * check and a rights check on this CBS, runs its database or file work through the shared Tools
 * context, and then reloads the affected grids. Selection changes in the certificate grid reload
 * the punch list and toggle the attach, detach and view entries by certificate status; 2 is the
 * status the attach path writes, and it is also the status that blocks a second attach.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using DevExpress.XtraTreeList.Nodes;
using WMsg;
using Shared;

namespace CertificationBreakdownStructure
{
    public partial class frmCBSGroupDetails : Form
    {
        /// <summary>
        /// Shared application context, received by ref in the constructor. Every helper object used
        /// here (Tools, SecurityTools, FileManager, DocumentTools) is built from it, and it also
        /// supplies the login name, the application name and the data access calls.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Disposed by the designer's Dispose override only when it is non-null. Neither part of
        /// the class assigns it, so that branch does not run.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Identity of the node this dialog works on, copied from the constructor; -1 means not
        /// supplied. iNodeID and iCBSId key nearly every query and statement. iParentNodeId is
        /// passed to the attach and detach calls, and iOrderId is passed to the attach call.
        /// </summary>
        int iNodeID = -1, iParentNodeId = -1, iCBSId = -1, iOrderId = -1, iNodeStatus = -1;
        /// <summary>
        /// Decides whether the dialog may change data. View disables the editing menu and nav
        /// entries on load, makes both context menus cancel, and stops the selection handlers from
        /// re-enabling nav items.
        /// </summary>
        Tools.OperationMode oMode;
        /// <summary>
        /// Replaced by the result of GetNodeCertificateDetails on each refresh.
        /// </summary>
        System.Data.DataSet oDsNodeCertDetails = new DataSet();
        /// <summary>
        /// Related-documents table, loaded by FillRelatedItems. AddReferenceDocument and
        /// tsmDocRemove_Click then edit it in place so the grid updates without a reload, so both
        /// of them need Tables[0] to exist already.
        /// </summary>
        System.Data.DataSet oDsItemDocs = new System.Data.DataSet();
        /// <summary>
        /// Module-level permission checker, created in the load handler. Every write handler calls
        /// it first, so it must exist before any menu or nav click is handled.
        /// </summary>
        private WSecurity.CSecurity oNewSecurity;
        /// <summary>
        /// Result of the most recent permission check, shared by all write handlers. Each handler
        /// resets it to false and then overwrites it twice: first with the module check, then with
        /// the CBS rights check.
        /// </summary>
        bool bRight=false ;

        /// <summary>
        /// Takes the context by ref and copies the node identifiers into fields. No data is loaded
        /// here; the grids are filled only when the Load event fires.
        /// </summary>
        public frmCBSGroupDetails(ref Shared.Tools roTools, int viNodeID, int viParentId, int viCBSId,
            int viOrderID, int viNodeStatus, Tools.OperationMode oOPMode)
        {
            // Builds the controls and hooks the designer's event handlers before any field is set.
            InitializeComponent();

            oTools = roTools;
            iNodeID = viNodeID;
            iParentNodeId = viParentId;
            iCBSId = viCBSId;
            iOrderId = viOrderID;
            iNodeStatus = viNodeStatus;
            oMode = oOPMode;


        }

        

        /// <summary>
        /// Runs once when the form is shown. The permission checker is created before the grids are
        /// filled because every write handler depends on it. Any exception in here is swallowed
        /// without a message, so a failure can leave the form partly loaded.
        /// </summary>
        private void frmCBSGroupDetails_Load(object sender, EventArgs e)
        {
            try
            {
                oNewSecurity = new WSecurity.CSecurity(ref oTools);
                // Fills the certificate grid and, through FillRelatedItems, the related-documents
                // grid. DisplayItemDetails then fills the item grid.
                DisplayNodeDetails();
                DisplayItemDetails();

                // View mode turns the editing entries off once, here. The Opening handlers and the
                // selection handlers check the mode before toggling anything, so they do not turn
                // these entries back on.
                if (oMode == Tools.OperationMode.View)
                {
                    this.tsmDocAdd.Enabled = false;
                    this.tsmDocRemove.Enabled = false;
                    this.tsmCertAttach.Enabled = false;
                    this.tsmDetach.Enabled = false;
                    this.nbiAttach.Enabled = false;
                    this.nbiDetach.Enabled = false;
                    this.tsmPauchAdd.Enabled = false;
                    this.tsmPuchRemove.Enabled = false;
                    // Also blocks the attach button column; a click on that column would otherwise
                    // start the attach flow.
                    this.tlCertificateDetails.OptionsBehavior.Editable = false;
                }
                CWEIManager  oWEI = null;
                object objMenu=null;
                string sMessage=string.Empty ;

                // Initialised with the executing module's file name and this form's Name. sMessage
                // receives any message from the call and is not shown.
                oWEI = new CWEIManager(ref oTools);
                objMenu = this;

                // objMenu is passed by ref and may be overwritten by this call.
                oWEI.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref objMenu, ref sMessage);
            }
            catch
            {
            }
        }




        /// <summary>
        /// Reloads the node's certificate list while keeping the user's place. It remembers the
        /// CERT_ID of the selected row, rebinds the grid to fresh data, then finds, selects and
        /// focuses that certificate again. It always ends by refilling the related-documents grid.
        /// The attach, detach and punch-list handlers call it after each change.
        /// </summary>
        private void DisplayNodeDetails()
        {
            Tools oNew = new Tools(ref oTools);

            string sErrMsg = string.Empty;
            int iRet = -1;
            TreeListNode oCurNode = null;
            object iCertId=null ;
            try
            {
                // The SelectionChanged and FocusedNodeChanged handlers are detached while the data
                // source is replaced and focus is restored, so those steps do not run them;
                // AfterFocusNode stays attached. The finally block re-adds both handlers, so each
                // stays subscribed once.
                this.tlCertificateDetails.SelectionChanged -= new System.EventHandler(this.tlCertificateDetails_SelectionChanged);
                this.tlCertificateDetails.FocusedNodeChanged -= new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tlCertificateDetails_FocusedNodeChanged);
                // Any return other than -1 counts as success. On -1 the grid keeps its old binding
                // and sErrMsg is not shown, although the related-documents refresh below still
                // runs.
                iRet = oNew.GetNodeCertificateDetails(iNodeID, iCBSId, ref oDsNodeCertDetails, ref sErrMsg);
                if (iRet != -1)
                {
                    // Selection[0] fails when nothing is selected, for example on the first load.
                    // The read is therefore guarded: iCertId stays null and the restore step below
                    // is skipped.
                    try
                    {
                         iCertId= tlCertificateDetails.Selection[0]["CERT_ID"];
                    }
                    catch { }
                    if (oDsNodeCertDetails!=null && oDsNodeCertDetails.Tables.Count>0 )
                    {

                        this.tlCertificateDetails.KeyFieldName = "CERT_Id";
                        tlCertificateDetails.DataSource = oDsNodeCertDetails.Tables[0];
                        // If the remembered certificate is missing from the new data,
                        // FindNodeByFieldValue finds no node. The calls that follow then fail
                        // inside this empty catch, and the grid keeps its default focus.
                        try
                        {
                            if (iCertId != null)
                            {
                                oCurNode = tlCertificateDetails.FindNodeByFieldValue("CERT_ID", iCertId);
                                tlCertificateDetails.MakeNodeVisible(oCurNode);
                                oCurNode.Selected = true;
                                tlCertificateDetails.FocusedNode = oCurNode;
                            }
                        }
                        catch { }
                    }
                }
                // Runs even when the certificate query returned -1, so every call refreshes the
                // related-documents grid.
                FillRelatedItems();

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oNew = null;
                this.tlCertificateDetails.SelectionChanged += new System.EventHandler(this.tlCertificateDetails_SelectionChanged);
                this.tlCertificateDetails.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tlCertificateDetails_FocusedNodeChanged);

            }

        }

        /// <summary>
        /// Loads the items grouped under this node into the item grid, bound through the table's
        /// DefaultView. The data set is local and is dropped afterwards; only the grid's binding
        /// keeps it alive.
        /// </summary>
        private void DisplayItemDetails()
        {
            Tools oNew = new Tools(ref oTools);
            
            string sErrMsg = string.Empty;
            int iRet = -1;
            DataSet oTempDs = new DataSet();
            try
            {
                iRet = oNew.GetGroupItems(iNodeID, iCBSId, ref oTempDs, ref sErrMsg);
                // A -1 result or an empty data set leaves whatever the item grid showed before,
                // and sErrMsg is not shown.
                if (iRet != -1)
                {
                    if (oTempDs != null && oTempDs.Tables.Count > 0)
                    {

                        this.tlItemList.KeyFieldName = "NODE_Id";
                        this.tlItemList.DataSource = (oTempDs.Tables[0]).DefaultView;
                    }
                }



            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oNew = null;
                oTempDs = null;
            }

        }

        /// <summary>
        /// Attaches a certificate file to the selected certificate. The gates run in this order:
        /// module modify right, rights on this CBS, a selected row, no unfinished child levels, and
        /// a certificate status other than 2. Only after all of them is a file chosen and
        /// AttachCertificateToItem called. The event arguments are never read, which is why the
        /// menu and nav wrappers can pass null.
        /// </summary>
        private void ribAttach_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            
            string sFileName = string.Empty;
            int iRet = -1;

            Tools oNew = new Tools(ref oTools);

            int iCertId = -1;
            string sCertCode = string.Empty;
            string sCertName = string.Empty;
            string sErrMsg = string.Empty;
            int iCertStatus = 0;
            int iCertWeightage = -1;
            SecurityTools oSecurity = new SecurityTools (ref oTools);
            int iTransId = 0;
            string [] sSQL = new string [1]; 
            System.Data.DataSet  oDsTransLog=new System.Data.DataSet ();


            try
            {
                bRight = false;
                // First gate: modify access on the CBS object for the current login. A refusal
                // that comes with an empty message returns without showing anything.
                bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ACCESS_MODIFY, ref sErrMsg);

                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                // Second gate: rights on this particular CBS id, checked with the same message
                // rule as the first.
                bRight = oSecurity.GetCBSRights(iCBSId, oTools.LoginName, ref sErrMsg);
                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }



                // All the cells read below come from Selection[0], so at least one selected row is
                // required.
                if (tlCertificateDetails.Selection.Count == 0)
                    return;
              
                
                // Counts child levels of this node, within the same CBS, whose progress is missing
                // or below 100. Example: three children at 100, 100 and 60 give CNT = 1, which
                // blocks the attach with message M_4596.
                sSQL[0] = "*, " + "SELECT COUNT(*) CNT FROM CBS_LEVELS WHERE PARENT_NODE_ID=" + iNodeID + 
                    " AND (PROGRESS_PERCENTAGE IS NULL OR PROGRESS_PERCENTAGE<100) and CBS_ID="  + iCBSId ;

                // If the query does not return 1, or returns no rows, this check is skipped and
                // the attach continues.
                iRet = oTools.GetData(oTools.Native, (sSQL), ref oDsTransLog, ref sErrMsg);

                if (iRet == 1 && oDsTransLog!=null && oDsTransLog.Tables.Count>0  && oDsTransLog.Tables[0].Rows.Count>0 )
                {
                    if (Convert.ToInt32(oDsTransLog.Tables[0].Rows[0]["CNT"].ToString() ) >0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_4596"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                
                
                
                // Empty cells keep the defaults: CERT_ID and WEIGHTAGE stay -1 and CERT_STATUS
                // stays 0.
                if (((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString() != string.Empty))
                    iCertId = Convert.ToInt32((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString());
                if (((tlCertificateDetails.Selection[0]["WEIGHTAGE"]).ToString() != string.Empty))
                    iCertWeightage = Convert.ToInt32((tlCertificateDetails.Selection[0]["WEIGHTAGE"]).ToString());
                sCertCode = (tlCertificateDetails.Selection[0]["CERT_CODE"]).ToString();
                sCertName = (tlCertificateDetails.Selection[0]["CERT_NAME"]).ToString();

                if (((tlCertificateDetails.Selection[0]["CERT_STATUS"]).ToString() != string.Empty))
                    iCertStatus = Convert.ToInt32((tlCertificateDetails.Selection[0]["CERT_STATUS"]).ToString());
                // A certificate already at status 2 is left alone, and no message is shown.
                if (iCertStatus == 2)
                    return;
                // The status handed to AttachCertificateToItem is always 2, whatever the row held
                // before.
                iCertStatus = 2;
                // Cancelling the dialog leaves sFileName empty, and the method then ends without
                // writing anything.
                if (FileDialog.ShowDialog() == DialogResult.OK)
                    sFileName = FileDialog.FileName;

                if (sFileName != string.Empty)
                {
                    sErrMsg = string.Empty; ;
                    // Passes the chosen file together with this node's ids and the certificate's
                    // id, status, weightage, code and name.
                    iRet=oNew.AttachCertificateToItem(sFileName, iNodeID, -1, iOrderId, iCertId, iCertStatus, 0,
                        iCBSId, iParentNodeId, iCertWeightage, sCertCode, sCertName, 1, ref sErrMsg);
                    // A -1 result becomes an exception, so the catch shows "Cannot attach record."
                    // followed by the message from the call.
                    if (iRet == -1)
                    {
                        sErrMsg = "Cannot attach record." + sErrMsg;
                        throw new System .Exception (sErrMsg) ;
                        
                    }
                    // Only a result of exactly 1 refreshes the grid and reports success; any other
                    // non -1 value ends without a message.
                    if (iRet == 1)
                    {
                        // After the reload, focus is also set by CERT_ID. If that certificate
                        // cannot be found, the failure is swallowed and the success message still
                        // appears.
                        DisplayNodeDetails();
                        try
                        {
                            tlCertificateDetails.FocusedNode = tlCertificateDetails.FindNodeByFieldValue("CERT_ID", iCertId);
                            
                        }
                        catch { }
                        MessageBox.Show(MsgManager.GetMessage("M_3112"), oTools.ApplicationName, MessageBoxButtons.OK,MessageBoxIcon.Information );
                        
                    }
                }
            }
            catch (Exception edf)
            {
                MessageBox.Show(edf.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oSecurity = null;
                oNew = null;
            }
        }


        /// <summary>
        /// Adds a punch-list file to the selected certificate. It uses the same two permission
        /// gates and the same unfinished-child check as the attach path, with message M_4595 here.
        /// It then shows a file dialog, calls AddPunchListFile, reloads the certificate grid and
        /// reloads that certificate's punch list. The certificate status is not checked in this
        /// method; the punch-list menu's Opening handler keeps the menu closed on status 2.
        /// </summary>
        private void tsmPauchAdd_Click(object sender, EventArgs e)
        {
            string sFileName = string.Empty;
            int iRet = -1;
            string sErrMsg=string.Empty ;
            SecurityTools oSecurity = new SecurityTools(ref oTools);
            int iTransId = 0;
            string[] sSQL = new string[1]; 
            System.Data.DataSet  oDsTransLog=new System.Data.DataSet ();

            
            try
            {

                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ACCESS_MODIFY, ref sErrMsg);

                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                bRight = oSecurity.GetCBSRights(iCBSId, oTools.LoginName, ref sErrMsg);
                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                if (tlCertificateDetails.Selection.Count == 0)
                    return;
              
                
                sSQL[0] = "*, " + "SELECT COUNT(*) CNT FROM CBS_LEVELS WHERE PARENT_NODE_ID=" + iNodeID + 
                    " AND (PROGRESS_PERCENTAGE IS NULL OR PROGRESS_PERCENTAGE<100) and CBS_ID=" + iCBSId;

                iRet = oTools.GetData(oTools.Native, (sSQL), ref oDsTransLog, ref sErrMsg);

                if (iRet == 1 && oDsTransLog!=null && oDsTransLog.Tables.Count>0  && oDsTransLog.Tables[0].Rows.Count>0 )
                {
                    if (Convert.ToInt32(oDsTransLog.Tables[0].Rows[0]["CNT"].ToString() ) >0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_4595"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                
                
                
                int iNodeCertId = -1;
                int iAttachmentId = -1;
               

                if (((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString() != string.Empty))
                    iNodeCertId = Convert.ToInt32((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString());
                // ATTACH_IDOC_ID is read here and passed on as AddPunchListFile's iDocId argument.
                if (((tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"]).ToString() != string.Empty))
                    iAttachmentId = Convert.ToInt32((tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"]).ToString());
                
                // Cancel skips everything, and an OK with an empty file name does nothing either.
                if (FileDialog.ShowDialog() == DialogResult.OK)
                {
                    sFileName = FileDialog.FileName;
                    if (sFileName != string.Empty)
                    {
                        // On -1, sErrMsg carries the message from whichever step inside
                        // AddPunchListFile failed.
                        iRet = AddPunchListFile(iNodeID, iNodeCertId, iAttachmentId, sFileName, ref sErrMsg);
                        if (iRet == -1)
                        {
                            throw new System.Exception(sErrMsg);
                            
                        }
                        // The certificate id is read again after the reload because
                        // DisplayNodeDetails rebinds the grid and restores the previous selection.
                        // The punch list is then loaded for that restored row.
                        DisplayNodeDetails();
                        if (((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString() != string.Empty))
                            iNodeCertId = Convert.ToInt32((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString());
                        FillPuchList(iNodeCertId);
                    }
                }


            }
            catch (Exception ed)
            {
                MessageBox.Show(ed.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oSecurity = null;
            }
        }

        /// <summary>
        /// Decides whether the punch-list menu may open and which of its entries are enabled. The
        /// menu is cancelled when no certificate is selected, when the selected certificate has
        /// status 2, or in view mode.
        /// </summary>
        private void cmnuPuchList_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                int iCertStatus = -1;
                
                if (tlCertificateDetails.Selection.Count == 0)
                {
                    e.Cancel = true;
                    return;
                }
                // CERT_STATUS is read only when CERT_ID has a value; otherwise iCertStatus stays
                // -1 and the menu is allowed to open.
                if (((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString() != string.Empty))
                    iCertStatus = Convert.ToInt32((tlCertificateDetails.Selection[0]["CERT_STATUS"]).ToString());
                if (iCertStatus == 2)
                {
                    e.Cancel = true;
                    return;
                }
                if (oMode == Tools.OperationMode.View)
                {
                    e.Cancel = true;
                    return;
                }

                // Remove and View are disabled only when the list has no rows and no selection.
                // With rows present but nothing selected they stay enabled, and their click
                // handlers then return on the empty selection.
                if (tlPunchList.Nodes.Count == 0 && tlPunchList.Selection.Count == 0)
                {
                    tsmPuchRemove.Enabled = false;
                    tsmPuchView.Enabled = false;
                }
                else
                {
                    tsmPuchRemove.Enabled = true;
                    tsmPuchView.Enabled = true;
                }
            }
            catch (Exception ed)
            {
                MessageBox.Show(ed.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

        /// <summary>
        /// Removes the selected punch-list file after both permission checks. It needs a positive
        /// ATTACHMENT_ID and ATTACH_IDOC_ID from the punch-list row; otherwise it reports a
        /// failure. After RemovePuchListFile it reloads the punch list for the selected certificate
        /// and then the certificate grid.
        /// </summary>
        private void tsmPuchRemove_Click(object sender, EventArgs e)
        {
            int iAttachmentId = -1;
            int iFileId = -1;
            string sErrMsg = string.Empty;
            int iRet = -1;
            int iCertId=-1 ;
            SecurityTools oSecurity = new SecurityTools(ref oTools);
            int iTransId = 0;

            try
            {
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ACCESS_MODIFY, ref sErrMsg);

                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                bRight = oSecurity.GetCBSRights(iCBSId, oTools.LoginName, ref sErrMsg);
                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                
                
                if (tlPunchList.Selection.Count == 0)
                    return;
                if (((tlPunchList.Selection[0]["ATTACHMENT_ID"]).ToString() != string.Empty))
                    iAttachmentId = Convert.ToInt32((tlPunchList.Selection[0]["ATTACHMENT_ID"]).ToString());
                if (((tlPunchList.Selection[0]["ATTACH_IDOC_ID"]).ToString() != string.Empty))
                    iFileId = Convert.ToInt32((tlPunchList.Selection[0]["ATTACH_IDOC_ID"]).ToString());

                 iCertId = -1;
                // The certificate id comes from the certificate grid's selection, not from the
                // punch-list row. It decides which certificate's status RemovePuchListFile may
                // reset and which punch list is reloaded.
                if (((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString() != string.Empty))
                    iCertId = Convert.ToInt32((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString());

                // Example: attachment 15 with file 40 goes through. A row whose ATTACHMENT_ID cell
                // is empty keeps -1 and raises "Failed to remove the file." instead.
                if (iAttachmentId > 0 && iFileId >0)
                {

                    iRet = RemovePuchListFile(iAttachmentId, iFileId,iCertId, ref sErrMsg);

                    if (iRet == -1)
                        throw new System.Exception (sErrMsg );
                    
                }
                else 
                    throw new System.Exception ("Failed to remove the file." ) ;
                // Both grids are reloaded because removing a file can change the certificate
                // status shown in the certificate grid.
                FillPuchList(iCertId);
                DisplayNodeDetails();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oSecurity = null;
            }
        }

        /// <summary>
        /// Opens the selected punch-list file through ViewPunchListFile. If the row has no positive
        /// file id the call is skipped, iRet stays -1, and the exception thrown carries the
        /// still-empty sErrMsg.
        /// </summary>
        private void tsmPuchView_Click(object sender, EventArgs e)
        {

            int iFileId = -1;
            string sErrMsg = string.Empty;
            string sFileName = string.Empty;
            int iRet = -1;
            FileManager.FileManager oFile = new FileManager.FileManager(ref oTools);
            try
            {


                if (tlPunchList.Selection.Count == 0)
                    return;
                if (((tlPunchList.Selection[0]["ATTACH_IDOC_ID"]).ToString() != string.Empty))
                    iFileId = Convert.ToInt32((tlPunchList.Selection[0]["ATTACH_IDOC_ID"]).ToString());

                sFileName = (tlPunchList.Selection[0]["FILE_NAME"]).ToString();

                if (iFileId > 0)
                    iRet = ViewPunchListFile(iFileId, sFileName, out sErrMsg);

                if (iRet == -1)
                    throw new System.Exception (sErrMsg );
                    

            }
            catch (Exception ed)
            {
                MessageBox.Show(ed.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oFile = null;
            }
        }

        /// <summary>
        /// Stores a punch-list file and records it against the node and certificate. The steps are:
        /// save the file to get iFileId, draw the next attachment id from a counter, get a server
        /// timestamp, run three statements in one ExecuteSQL call, and finally request a PDF of the
        /// stored file. It returns 1 on success, or -1 with sErr set when any step throws.
        /// </summary>
        private int AddPunchListFile(int iItemId, int iCertId, int iDocId, string sFilePath, ref string sErr)
        {
            int iRet = 1;
            int iFileId = -1;
            FileManager.FileManager oFile = new FileManager.FileManager(ref oTools);
            Utilities.DocumentTools oUtilTools = new Utilities.DocumentTools(ref oTools);
            Document.DocumentTools oDoc = new Document.DocumentTools(ref oTools);
            string[ ] sSQL = new string[3];
            string[] sOutput = new string[3];
            int iAttachmentId = -1;
            string sTimeStamp = string.Empty;
            string sFileName=string.Empty ;
            try
            {
                sFileName = System.IO.Path.GetFileName(sFilePath);
                // Saved as a ProgressAttachment document. iFileId is filled by ref and later
                // becomes ATTACH_IDOC_ID in the insert.
                iRet = oFile.Save(ref iFileId, sFilePath, ref sErr, false, Shared.NucleusEnumerators.Document.DocumentType.ProgressAttachment);
                if (iRet == -1)
                {
                    throw new System.Exception(sErr);
                }
                
                // NEXT_ATTACHMENT_ID in CBS_COUNTERS supplies attachment ids; AddReferenceDocument
                // draws its ids from the same counter.
                iRet = oTools.GetNextID("NEXT_ATTACHMENT_ID", "CBS_COUNTERS", ref iAttachmentId, ref sErr);
                if (iRet != 1)
                {
                    throw new System.Exception(sErr);
                }

                // When the server date cannot be read, the local clock is used instead, formatted
                // by the current culture.
                iRet = oTools.GetDate (ref sTimeStamp, ref  sErr) ;
                if (iRet!=1)
                {
                    sTimeStamp = DateTime.Now.ToString();
                }
                // When the counter yields 0 or less, the statements are skipped and the method
                // returns the 1 left by GetNextID.
                if (iAttachmentId > 0)
                {
                    // ATTACH_TYPE 1 is the value this path writes; reference documents use 3.
                    // RemovePuchListFile filters on 1 when deciding whether to reset the
                    // certificate status. The login and the file name go through CompileSQL before
                    // being placed inside quotes.
                    sSQL[0] = "INSERT INTO CBS_ITEM_CERT_ATTACHMENTS(ATTACHMENT_ID,ITEM_ID,CERT_ID,ATTACH_IDOC_ID,ATTACH_TYPE,LAST_EDITED_ON,LAST_EDITED_BY,ORIGINAL_FILE_NAME) VALUES(" + 
                        iAttachmentId + "," + iItemId +
                        "," + iCertId + "," + iFileId + ",1,'" + sTimeStamp  + "','"+ oTools.CompileSQL (oTools.LoginName)+ "','"+ oTools.CompileSQL (sFileName) + "')";

                    // Sets the certificate's status to 3 for this node and CBS, and the next
                    // statement sets the node's status to 1. Both use the iNodeID field rather
                    // than the iItemId parameter.
                    sSQL[1] = "UPDATE CBS_NODE_CERTIFICATES SET CERT_STATUS=" + 3 + 
                        " WHERE NODE_ID=" + iNodeID + " AND CERT_ID="  + iCertId +
                        " AND CBS_ID=" + iCBSId ;

                    sSQL[2] = "UPDATE CBS_LEVELS SET NODE_STATUS= 1" +
                        " WHERE NODE_ID=" + iNodeID + " AND CBS_ID=" + iCBSId ;


                    // All three statements are sent in a single call, and a -1 result is turned
                    // into an exception.
                    iRet = oTools.ExecuteSQL(oTools.Native, (sSQL), ref sOutput, ref sErr);
                    if (iRet == -1)
                    {
                        throw new System.Exception(sErr);
                    }
                   
                    // Requested only after the rows are written. Its return value is ignored, and
                    // sErr, passed by ref, can be changed by it.
                    oTools.CreatePDFRequest(iFileId, 1, ref sErr);
                     
                }


            }
            catch (Exception e)
            {
                sErr = e.Message;
                iRet = -1;
            }
            finally
            {
                oFile = null;

            }

            return iRet;
        }

        /// <summary>
        /// Deletes one punch-list file and its attachment row, then reverses status changes only
        /// when nothing else still supports them. It first reads the node's other attachments. If
        /// any exist, the node status is kept; if another ATTACH_TYPE 1 attachment exists for the
        /// same certificate, the certificate status is kept. Otherwise each is reset to 0, and a
        /// stored procedure then recalculates the parent percentages for the node.
        /// </summary>
        private int RemovePuchListFile(int iAttachmentId,int iFileId,int iCertId, ref string sErr)
        {
            int iRet= 1;
            FileManager.FileManager oFile = new FileManager.FileManager(ref oTools);
            string[] sSQL = new string[4];
            string [] sOutput=new string [4];
 
            string sNodeStatus = string.Empty;
            System.Data.DataSet  oDSTransLog=new System.Data.DataSet();
            bool bChildAvailable = false;
            bool bIsAllChildCertified = false;

            try
            {
                
                
                
                // Lists every other attachment of this node, excluding the one being removed.
                sSQL[0] = "*,SELECT ATTACHMENT_ID,CERT_ID,ATTACH_TYPE FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID=" + iNodeID +
                     " AND ATTACHMENT_ID<> " + iAttachmentId;

                iRet = oTools.GetData(oTools.Native, (sSQL),ref oDSTransLog , ref sErr);

                if (iRet == 1 && oDSTransLog != null && oDSTransLog.Tables.Count > 0)
                {
                    // Any remaining attachment counts here, whatever its type or certificate.
                    if (oDSTransLog.Tables[0].Rows.Count > 0)
                        bChildAvailable = true;
                    // Example: remaining rows (cert 7, type 1) and (cert 9, type 3). With iCertId
                    // 7 both flags become true. With iCertId 9 only bChildAvailable is true, so
                    // certificate 9's status is reset to 0 while the node status is kept.
                    oDSTransLog.Tables [0].DefaultView.RowFilter="CERT_ID=" + iCertId +" AND ATTACH_TYPE=1" ;
                    DataTable oTempTable = oDSTransLog.Tables[0].DefaultView.ToTable();
                    if (oTempTable!=null && oTempTable.Rows.Count>0)
                        bIsAllChildCertified = true;
                        
                }



                // The stored file is deleted before any row changes. If this delete fails, the
                // method stops and makes no database change.
                iRet = oFile.Delete(iFileId, ref sErr);
                if (iRet == -1)
                {
                    throw new System.Exception(sErr);
                }

                // sSQL[0] held the query above and is reused for the delete. sSQL[1] and sSQL[2]
                // stay null when their update is not needed, and the array still goes to
                // ExecuteSQL at its full length of four.
                if (iAttachmentId > 0)
                {
                    sSQL[0] = "DELETE FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ATTACHMENT_ID= " + iAttachmentId ;
                    
                    // The certificate status is reset only when no other type-1 attachment of this
                    // certificate remains.
                    if (!bIsAllChildCertified)
                        sSQL[1] = "UPDATE CBS_NODE_CERTIFICATES SET CERT_STATUS=" + 0  +
                            " WHERE NODE_ID=" + iNodeID + " AND CERT_ID=" + iCertId +
                            " AND CBS_ID=" + iCBSId;
                    // The node status goes back to 0 only when the node has no other attachment of
                    // any kind.
                    if (!bChildAvailable )
                        sSQL[2] = "UPDATE CBS_LEVELS SET NODE_STATUS= 0"  +
                            " WHERE NODE_ID=" + iNodeID + " AND CBS_ID=" + iCBSId;


                    // Always runs after the delete, with the CBS id, the node id and the escaped
                    // login name as arguments.
                    sSQL[3] = "CBS_UPDATE_NODE_ALL_PARENT_PERCENTAGE " + iCBSId + "," +iNodeID + ",'" + oTools.CompileSQL(oTools.LoginName)  + "'" ;


                    iRet = oTools.ExecuteSQL(oTools.Native, (sSQL), ref sOutput, ref sErr);
                    if (iRet == -1)
                    {
                        throw new System.Exception(sErr);
                    }
                    
                }


            }
            catch (Exception e)
            {
                sErr = e.Message;
                iRet = -1;
            }
            finally
            {
                oFile = null;
                oDSTransLog = null;

            }

            return iRet;
        }


        /// <summary>
        /// Copies a stored file to the temp folder under its original name and opens it. Errors are
        /// shown here rather than returned: iRet is never changed from 1, so callers always receive
        /// 1.
        /// </summary>
        private int ViewPunchListFile(int iFileId, string sFileName, out string sErr)
        {
            string sTempFilePath = string.Empty;
            int iRet = 1;
            FileManager.FileManager oFile = new FileManager.FileManager(ref oTools);
            sErr = string.Empty;
            try
            {
                sTempFilePath = System.IO.Path.GetTempPath();

                // Ensures a backslash between folder and file name. A temp path ending in \ is
                // used as is; any other path gets one appended. Example: C:\Temp\ plus report.pdf
                // gives C:\Temp\report.pdf.
                char cTemp = sTempFilePath[sTempFilePath.Length - 1];
                if (!cTemp.ToString().Equals(@"\"))
                {
                    sTempFilePath += @"\";
                }
                sTempFilePath += sFileName;

                // A Copy result below 1 counts as failure and is raised with the message from the
                // call.
                if (oFile.Copy(iFileId, sTempFilePath, ref sErr) < 1)
                    throw new System.Exception (sErr );

                // The copy is handed to the system's viewer (xdg-open), which opens it by its type.
                if (System.IO.File.Exists(sTempFilePath))
                    System.Diagnostics.Process.Start("xdg-open", "\"" + sTempFilePath.Replace('\\', '/') + "\"");

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oFile = null;
            }

            return iRet;
        }

        /// <summary>
        /// Loads the punch list for the given certificate of this node and binds the table
        /// directly. It has no try/catch, so exceptions reach the calling handler. On -1 or an
        /// empty data set the grid keeps its previous rows.
        /// </summary>
        private void FillPuchList(int iCertId)
        {

            Tools oNew = new Tools(ref oTools);
            System.Data.DataSet oDsTempDs = new DataSet();
            int iRet = -1;
            string sErrMsg = string.Empty;

            iRet = oNew.GetItemPunchList(iNodeID, iCertId, ref oDsTempDs, ref sErrMsg);
            if (iRet != -1)
            {
                if (oDsTempDs != null && oDsTempDs.Tables.Count > 0)
                {

                    this.tlPunchList.KeyFieldName = "ATTACHMENT_Id";
                    this.tlPunchList.DataSource = oDsTempDs.Tables[0];
                }
            }
            oNew = null;
            oDsTempDs = null;
        }

        /// <summary>
        /// Detaches the selected certificate's file after both permission checks. It reads the
        /// certificate id, file id and attachment id from the selected row (-1 when a cell is
        /// empty) and hands them, with the node, parent and CBS ids, to DetachCertificate. Unlike
        /// the attach path, it does not check for unfinished child levels.
        /// </summary>
        private void tsmDetach_Click(object sender, EventArgs e)
        {
            int iCertId = -1;
            int iFileId = -1;
            int iAttachId = -1;
            string sErrMsg=string.Empty;
            int iRet = -1;
            Tools oNew = new Tools(ref oTools);
            SecurityTools oSecurity = new SecurityTools(ref oTools);
            int iTransId = 0;
           
            try
            {
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ACCESS_MODIFY, ref sErrMsg);

                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                bRight = oSecurity.GetCBSRights(iCBSId, oTools.LoginName, ref sErrMsg);
                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }




                if (tlCertificateDetails.Selection.Count == 0)
                    return;

            
                if (((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString() != string.Empty))
                    iCertId = Convert.ToInt32((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString());
                if (((tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"]).ToString() != string.Empty))
                    iFileId = Convert.ToInt32((tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"]).ToString());
                if (((tlCertificateDetails.Selection[0]["ATTACHMENT_ID"]).ToString() != string.Empty))
                    iAttachId = Convert.ToInt32((tlCertificateDetails.Selection[0]["ATTACHMENT_ID"]).ToString());


                iRet = oNew.DetachCertificate(iNodeID, iParentNodeId, iAttachId , iCertId, -1, iFileId, -1, iCBSId, 1, ref sErrMsg);
                if (iRet == -1)
                    throw new System.Exception (sErrMsg );
                
                // A 0 result ends with no refresh and no message. Any other non -1 result reloads
                // the grid, refocuses the certificate and shows M_3454.
                if (iRet == 0)
                    return;
                DisplayNodeDetails();
                try { tlCertificateDetails.FocusedNode = tlCertificateDetails.FindNodeByFieldValue("CERT_ID", iCertId); }
                catch { }
                MessageBox.Show(MsgManager.GetMessage("M_3454"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {

                oNew = null;
                oSecurity = null;
            }

        }

        /// <summary>
        /// Shows the certificate file attached to the selected row through
        /// Document.DocumentTools.View. A row with an empty ATTACH_IDOC_ID keeps -1, and nothing is
        /// opened.
        /// </summary>
        private void tsmCertView_Click(object sender, EventArgs e)
        {
            int iFileId = -1;

            string sErrMsg=string.Empty;
            int iRet = -1;
            Document.DocumentTools oNew=new Document.DocumentTools (ref oTools);
            try
            {
                if (tlCertificateDetails.Selection.Count == 0)
                    return;
                if (((tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"]).ToString() != string.Empty))
                    iFileId = Convert.ToInt32((tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"]).ToString());
                if (iFileId != -1)
                {
                    iRet =  oNew.View(iFileId, ref sErrMsg);
                    if (iRet == -1)
                        throw new System.Exception (sErrMsg  );
                     
                }

            }
            catch (Exception ed)
            {
                MessageBox.Show(ed.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oNew = null;
            }
        }

        /// <summary>
        /// Shows the certificate's template file, identified by TEMPLATE_FILE_ID, through
        /// Utilities.DocumentTools.View_File. A row without a template id does nothing.
        /// </summary>
        private void tsmViewTmpl_Click(object sender, EventArgs e)
        {
            int iFileId = -1;

            string sErrMsg = string.Empty;
            int iRet = -1;
            Utilities.DocumentTools oNew = new Utilities.DocumentTools(ref oTools);
            try
            {
                if (tlCertificateDetails.Selection.Count == 0)
                    return;
                if (((tlCertificateDetails.Selection[0]["TEMPLATE_FILE_ID"]).ToString() != string.Empty))
                    iFileId = Convert.ToInt32((tlCertificateDetails.Selection[0]["TEMPLATE_FILE_ID"]).ToString());
                if (iFileId != -1)
                {
                    iRet = oNew.View_File(iFileId, ref sErrMsg);
                    if (iRet == -1)
                        throw new System.Exception(sErrMsg);

                }

            }
            catch (Exception ed)
            {
                MessageBox.Show(ed.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oNew = null;
            }
        }

        /// <summary>
        /// The context-menu attach entry reuses the button-column handler. e1 is null because that
        /// handler never reads its arguments.
        /// </summary>
        private void tsmCertAttach_Click(object sender, EventArgs e)
        {
            try
            {
                DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e1 = null;
                ribAttach_ButtonClick(sender, e1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// The nav-bar attach item takes the same route, through the button-column handler with
        /// null arguments.
        /// </summary>
        private void nbiAttach_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e1 = null;
                ribAttach_ButtonClick(sender, e1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Nav-bar detach runs the context-menu handler, which ignores its arguments.
        /// </summary>
        private void nbiDetach_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs e1 = null;
                tsmDetach_Click(sender, e1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Nav-bar view certificate runs the context-menu handler with null arguments.
        /// </summary>
        private void nbiViewCert_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs e1 = null;
                tsmCertView_Click(sender, e1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Nav-bar view template runs the context-menu handler with null arguments.
        /// </summary>
        private void nbiViewTmpl_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                EventArgs e1 = null;
                tsmViewTmpl_Click(sender, e1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Reloads the punch list for the selected certificate and, outside view mode, makes the
        /// nav items match its status. Status 2 enables Detach and View certificate and disables
        /// Attach; any other status does the reverse. SelectionChanged and FocusedNodeChanged run
        /// the same body, but this handler stays subscribed while DisplayNodeDetails rebinds the
        /// grid.
        /// </summary>
        private void tlCertificateDetails_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {

        try
        {
            int iNodeId, iCertStatus;
            if (tlCertificateDetails.Selection.Count == 0)
                return;
            iNodeId = -1;
            iCertStatus = -1;
            // iNodeId receives the CERT_ID cell, the value FillPuchList takes as its certificate
            // id.
            if (((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString() != string.Empty))
                iNodeId = Convert.ToInt32((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString());
            if (((tlCertificateDetails.Selection[0]["CERT_STATUS"]).ToString() != string.Empty))
                iCertStatus = Convert.ToInt32((tlCertificateDetails.Selection[0]["CERT_STATUS"]).ToString());



            // A row without a CERT_ID changes nothing, not even the punch list.
            if (iNodeId != -1)
            {
                FillPuchList(iNodeId);
                // In view mode the punch list still reloads, but the nav items keep the state set
                // on load.
                if (oMode == Tools.OperationMode.View)
                    return;
                if (iCertStatus == 2)
                {
                    nbiDetach.Enabled = true;
                    nbiViewCert.Enabled = true;
                    nbiAttach.Enabled = false;
                }
                else
                {
                    nbiDetach.Enabled = false;
                    nbiViewCert.Enabled = false;
                    nbiAttach.Enabled = true;
                }
            }
        }
            catch (Exception ex)
        {
            MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        }

        /// <summary>
        /// Same steps as the AfterFocusNode handler. DisplayNodeDetails detaches this handler while
        /// it rebinds the grid.
        /// </summary>
        private void tlCertificateDetails_SelectionChanged(object sender, EventArgs e)
        {
          try
            {
            int iNodeId, iCertStatus;
            if (tlCertificateDetails.Selection.Count == 0)
                return;
            iNodeId = -1;
            iCertStatus = -1;
            if (((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString() != string.Empty))
                iNodeId = Convert.ToInt32((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString());
            if (((tlCertificateDetails.Selection[0]["CERT_STATUS"]).ToString() != string.Empty))
                iCertStatus = Convert.ToInt32((tlCertificateDetails.Selection[0]["CERT_STATUS"]).ToString());



            if (iNodeId != -1)
            {
                FillPuchList(iNodeId);
                if (oMode == Tools.OperationMode.View)
                    return;
                if (iCertStatus == 2)
                {
                    nbiDetach.Enabled = true;
                    nbiViewCert.Enabled = true;
                    nbiAttach.Enabled = false;
                }
                else
                {
                    nbiDetach.Enabled = false;
                    nbiViewCert.Enabled = false;
                    nbiAttach.Enabled = true;
                }
            }
            }
          catch (Exception ex)
          {
              MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          }
        }

        /// <summary>
        /// Prepares the certificate menu. It is cancelled when nothing is selected or in view mode.
        /// Otherwise status 2 enables View and Detach and disables Attach, and any other status
        /// does the opposite.
        /// </summary>
        private void cmnuCertOptions_Opening(object sender, CancelEventArgs e)
        {
            try
            {
            int  iCertStatus, iFileId;
            if (tlCertificateDetails.Selection.Count == 0)
            {
                e.Cancel = true;
                return;
            }
            iCertStatus = -1;
            iFileId = -1;
            if (((tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"]).ToString() != string.Empty))
                iFileId = Convert.ToInt32((tlCertificateDetails.Selection[0]["ATTACH_IDOC_ID"]).ToString());
            if (oMode == Tools.OperationMode.View)
            {
                e.Cancel = true;
                return;
            }
            if (((tlCertificateDetails.Selection[0]["CERT_STATUS"]).ToString() != string.Empty))
                iCertStatus = Convert.ToInt32((tlCertificateDetails.Selection[0]["CERT_STATUS"]).ToString());
            if (iCertStatus == 2)
            {
                tsmCertView.Enabled = true;
                tsmDetach.Enabled = true;
                tsmCertAttach.Enabled = false;
            }
            else
            {
                tsmCertView.Enabled = false;
                tsmDetach.Enabled = false;
                tsmCertAttach.Enabled = true;
            }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        finally
            {

            }
        }

        /// <summary>
        /// The menu entry passes straight to AddReferenceDocument.
        /// </summary>
        private void tsmDocAdd_Click(object sender, EventArgs e)
        {
            AddReferenceDocument();
        }

        /// <summary>
        /// Links reference documents to this node. Get_Documents fills oDsDocs, and each returned
        /// row gets its own id from the attachment counter plus an insert with no certificate and
        /// ATTACH_TYPE 3. All inserts run in one ExecuteSQL call. Only after that call succeeds are
        /// the rows appended to the related-documents table and the grid rebound.
        /// </summary>
        private void AddReferenceDocument()
        {
            
            int iRet = -1;          
            int iAttachmentId = 0;
            string sErrMsg = "";
            string sTimeStampbase = "";
            string sSql = "";
            string[] sSQLs = null;
            System.Collections.ArrayList arrSQL = new System.Collections.ArrayList();
            DataSet oDsDocs = new DataSet();
            oTools.Msg("Initialising");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            SecurityTools oSecurity = new SecurityTools(ref oTools);
            int iTransId = 0;

            try
            {

                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ACCESS_MODIFY, ref sErrMsg);

                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                bRight = oSecurity.GetCBSRights(iCBSId, oTools.LoginName, ref sErrMsg);
                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                Document.DocumentTools oDoc = new Document.DocumentTools(ref oTools);
                
                iRet = oDoc.Get_Documents(ref oDsDocs, ref sErrMsg);
                if (iRet != 1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // When no documents are returned there is nothing to link, and the method ends
                // without a message.
                if (oDsDocs.Tables.Count == 0 || oDsDocs.Tables[0].Rows.Count == 0)
                {
                    return;
                }

                oDsDocs.Tables[0].PrimaryKey = new DataColumn[] { oDsDocs.Tables[0].Columns["IDOC_ID"] };

                iRet = oTools.GetDate(ref sTimeStampbase, ref sErrMsg);
                if (iRet != 1)
                {
                    sTimeStampbase = System.DateTime.Now.ToString();
                }
                // Normalised to yyyy/MM/dd HH:mm with en-US formatting, so every insert carries
                // the same text whatever the user's culture. Seconds are dropped.
                sTimeStampbase = (Convert.ToDateTime(sTimeStampbase)).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture ("en-US"));

                // Extra column that carries each row's generated attachment id from the insert
                // loop to the append loop.
                oDsDocs.Tables[0].Columns.Add("ATTACHMENT_ID", typeof(int));
                oDsDocs.AcceptChanges();

                foreach (DataRow dr in oDsDocs.Tables[0].Rows)
                {
                    // A failure here throws before any statement has been executed, so no insert
                    // is written.
                    iRet = oTools.GetNextID("NEXT_ATTACHMENT_ID", "CBS_COUNTERS", ref iAttachmentId, ref sErrMsg);
                    if (iRet != 1)
                        throw new System.Exception ("Failed to generate next id.");
                    sSql = "Insert into CBS_ITEM_CERT_ATTACHMENTS (ATTACHMENT_ID, ITEM_ID, CERT_ID, ATTACH_IDOC_ID, ATTACH_TYPE,LAST_EDITED_ON,LAST_EDITED_BY) Values(" 
                        + iAttachmentId + ", " + iNodeID + ", NULL, " + (dr["IDOC_ID"].ToString()) + ", 3,'"  + sTimeStampbase   + "','" + oTools.CompileSQL(oTools.LoginName) + "')";
                    // Capacity is raised by one before each Add, so Add never grows the list and
                    // Capacity stays equal to Count. It then sizes both arrays: three documents
                    // give Capacity 3 and three statements.
                    arrSQL.Capacity += 1;
                    arrSQL.Add(sSql);

                    dr["ATTACHMENT_ID"] = iAttachmentId;

                }
                if (arrSQL == null || arrSQL.Capacity == 0)
                    return;
                sSQLs = new string[arrSQL.Capacity];

                string[] sOutput = new string[arrSQL.Capacity];
                arrSQL.CopyTo(sSQLs);

                // Any result other than 1 throws a fixed message; the sErrMsg from the call is
                // dropped and the related-documents table stays unchanged.
                iRet = oTools.ExecuteSQL(oTools.Native, sSQLs, ref sOutput, ref sErrMsg);
                if (iRet != 1)
                    throw new System.Exception ("Failed to attach the referred  document.");
 
 
                foreach (DataRow dr in oDsDocs.Tables[0].Rows)
                {
                    // Assumes oDsItemDocs already holds a table from FillRelatedItems with
                    // ATTACH_IDOC_ID, ATTACHMENT_ID, DOC_NO and DOC_DESCRIPTION columns.
                    DataRow oRow = oDsItemDocs.Tables[0].NewRow();
                    oRow["ATTACH_IDOC_ID"] = Convert.ToInt32(dr["IDOC_ID"].ToString());
                    oRow["ATTACHMENT_ID"] = Convert.ToInt32(dr["ATTACHMENT_ID"].ToString());
                    oRow["DOC_NO"] = dr["DOC_NO"].ToString();
                    oRow["DOC_DESCRIPTION"] = dr["DOC_DESCRIPTION"].ToString();
                    oDsItemDocs.Tables[0].Rows.Add(oRow);
                    oDsItemDocs.AcceptChanges();
                }

                tlRelatedDocuments.DataSource = (oDsItemDocs.Tables[0]).DefaultView;
                tlRelatedDocuments.KeyFieldName = "ATTACH_IDOC_Id";
            }
            catch (Exception e)
            {   
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                oSecurity = null ;
            }
        }

        /// <summary>
        /// Removes the selected reference document after both permission checks. It deletes the
        /// attachment row in the database, then removes the same row from oDsItemDocs so the grid
        /// updates without a reload. Only the link row is deleted.
        /// </summary>
        private void tsmDocRemove_Click(object sender, EventArgs e)
        {

            string[] sQuery = new string[1];
            int iRet = 0;
            string[] sOutput = new string[1];
            string sErrMsg=string .Empty ;
            SecurityTools oSecurity = new SecurityTools(ref oTools);
            int iTransId = 0;

            try
            {
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ACCESS_MODIFY, ref sErrMsg);

                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                bRight = oSecurity.GetCBSRights(iCBSId, oTools.LoginName, ref sErrMsg);
                if (!bRight)
                {
                    if (sErrMsg.Trim().Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Rows.Find below needs a primary key on the table, so the key is set here first.
                oDsItemDocs.Tables[0].PrimaryKey = new DataColumn[] { oDsItemDocs.Tables[0].Columns["ATTACHMENT_Id"] };
                oDsItemDocs.AcceptChanges();

                if (tlRelatedDocuments.Selection.Count == 0)
                    return;
                
                
                // The id is parsed to int and back, so a non-numeric cell raises an exception
                // before any SQL runs.
                sQuery[0] = "DELETE FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ATTACHMENT_ID=" + 
                    (Convert.ToInt32((tlRelatedDocuments.Selection[0]["ATTACHMENT_ID"]).ToString()) ).ToString ()   ;
                iRet = oTools.ExecuteSQL(oTools.Native, (sQuery), ref sOutput, ref sErrMsg);
                if (iRet != 1)
                    throw new System.Exception ("Failed to remove the referred document.");
                
                // Looked up by the same ATTACHMENT_ID that was just deleted in the database.
                DataRow  oRow = oDsItemDocs.Tables[0].Rows.Find(Convert.ToInt32((tlRelatedDocuments.Selection[0]["ATTACHMENT_ID"]).ToString()));
                oDsItemDocs.Tables[0].Rows.Remove(oRow);
                oDsItemDocs.AcceptChanges();
            }
            catch (Exception ed)
            {
                MessageBox.Show(ed.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                oSecurity = null;
            }
        }

        /// <summary>
        /// Opens the selected reference document. An empty grid, no selection, a missing document
        /// and any View failure each end with a message. The first checks run outside the try.
        /// </summary>
        private void tsmDocView_Click(object sender, EventArgs e)
        {
			bool bExists 		= false ;
            int iRet = -1 ;
            int iDocId = 0;
            
            string sErrMsg="" ;
            oTools.Msg("Initialising");
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            if (tlRelatedDocuments.Nodes.Count == 0)
            {
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2153"),708025, true)  , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (tlRelatedDocuments.Selection.Count == 0)
            {
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2622"), 708026, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // A DBNull id leaves iDocId at 0, and that 0 is then passed to IsDocumentExists.
            if (!(tlRelatedDocuments.Selection[0]["ATTACH_IDOC_ID"] is DBNull))
                iDocId = Convert.ToInt32(tlRelatedDocuments.Selection[0]["ATTACH_IDOC_ID"].ToString());

            try
            {

                Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
                // Existence is checked first: a missing document gets the M_1653 message and View
                // is not called.
                iRet = oDocTools.IsDocumentExists(iDocId, ref bExists, ref sErrMsg);
                if (iRet != 1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
				
				if (!bExists)
                {
					MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1653"), 708027, true) , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
				}

                iRet = oDocTools.View(iDocId, ref sErrMsg);
                if (iRet != 1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Logging is wrapped in its own try, so a failure while writing the log does not
                // replace the message already shown.
                try 
                { 
                    oTools.ErrorLog(ex.ToString(), ex.Message," ",this.Name, "Document");
                }
                catch { }
               
            }
        }

        /// <summary>
        /// Reloads the related documents for this node into the shared oDsItemDocs by ref. It sets
        /// ATTACHMENT_Id as primary key so tsmDocRemove_Click can look rows up, then binds the
        /// DefaultView. A -1 result leaves the grid binding unchanged.
        /// </summary>
        private void FillRelatedItems()
        {
            Tools oTempTools = new Tools(ref oTools);
            int iRet = -1;
            string sErr = string.Empty;
            iRet = oTempTools.GetItemRelatedDocuments(iNodeID, ref oDsItemDocs, ref sErr);
            if (iRet != -1)
            {
                if (oDsItemDocs != null && oDsItemDocs.Tables.Count > 0)
                {
                    oDsItemDocs.Tables[0].PrimaryKey = new DataColumn[] { oDsItemDocs.Tables[0].Columns["ATTACHMENT_Id"] };
                    oDsItemDocs.AcceptChanges();
                    // Bound through the DefaultView, so rows added to or removed from the table
                    // show in the grid through that view.
                    tlRelatedDocuments.DataSource = (oDsItemDocs.Tables[0]).DefaultView;
                    tlRelatedDocuments.KeyFieldName = "ATTACHMENT_Id";
                    }
            }
            oTempTools = null;
        }

        /// <summary>
        /// Third copy of the certificate-selection logic, run when focus moves. DisplayNodeDetails
        /// detaches it while rebinding the grid.
        /// </summary>
        private void tlCertificateDetails_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            try
            {
                int iNodeId, iCertStatus;
                if (tlCertificateDetails.Selection.Count == 0)
                    return;
                iNodeId = -1;
                iCertStatus = -1;
                if (((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString() != string.Empty))
                    iNodeId = Convert.ToInt32((tlCertificateDetails.Selection[0]["CERT_ID"]).ToString());
                if (((tlCertificateDetails.Selection[0]["CERT_STATUS"]).ToString() != string.Empty))
                    iCertStatus = Convert.ToInt32((tlCertificateDetails.Selection[0]["CERT_STATUS"]).ToString());



                if (iNodeId != -1)
                {
                    FillPuchList(iNodeId);
                    if (oMode == Tools.OperationMode.View)
                        return;
                    if (iCertStatus == 2)
                    {
                        nbiDetach.Enabled = true;
                        nbiViewCert.Enabled = true;
                        nbiAttach.Enabled = false;
                    }
                    else
                    {
                        nbiDetach.Enabled = false;
                        nbiViewCert.Enabled = false;
                        nbiAttach.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }


    }
}
