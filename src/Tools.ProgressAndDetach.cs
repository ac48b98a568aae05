/*
 * Keeps progress, status and attachment state of nodes in a certification breakdown tree stored in
 * CBS_LEVELS and its certificate tables. UpdateNodePercentage is the shared recompute step: after
 * DetachCertificate deletes attachment rows and resets certificate status, and after groups are
 * removed or moved, it recalculates a node's percentage and status and then runs the
 * CBS_UPDATE_NODE_ALL_PARENT_PERCENTAGE procedure. The other methods drop an item's link under an
 * old group, remove a group left without children, and re-parent groups under a node code produced
 * by FindCommonParent. All database work goes through the shared oTools GetData and ExecuteSQL
 * calls with SQL built by string concatenation, and most methods report failure through the ref
 * sErr string.
 */
using System;
using System.Collections;
using System.Data;
using Shared;
using WSecurity;
using DMS;
using Document;

namespace CertificationBreakdownStructure
{
    public partial class Tools
    {
        /// <summary>
        /// Recomputes one node's PROGRESS_PERCENTAGE and NODE_STATUS and then calls the parent
        /// procedure, all as one ExecuteSQL batch. iNodeType picks the source: 2 reads item
        /// certificates, 1 reads node certificates, 0 averages the percentages of the direct
        /// children. Returns the ExecuteSQL result, or -1 with sErr set when the read, the batch or
        /// a conversion throws.
        /// </summary>
        public int UpdateNodePercentage(int iNodeId, int iCBSId, int iNodeType, ref string sErr)
        {
            int iRetVal = 1;
            string[] sSQLList = new string[3];
            string[] sList = new string[3];
            DataSet dsData = new DataSet();
            // Held as object because DataTable.Compute returns object, and DBNull when no row
            // qualifies.
            object iTotalCertCount = null;
            object iTotCompletedCertCount = null;
            double iTotalCount = 0;
            double iTotCompletedCount = 0;
            double dPercentage = 0;
            // Only the certificate paths read an attachment count; for type 0 it stays 0, so a 0%
            // summary node always gets NotCompleted.
            int iAttachmentCount = 0;

            try
            {
                if (iNodeType == 2)
                {
                    // Each row is one certificate of the item with its status and weight; weights
                    // are summed in memory further down rather than in SQL.
                    sSQLList[0] = "*,Select IC.CERT_ID,CERT_STATUS,WEIGHTAGE " +
                     " FROM CBS_ITEM_CERTIFICATES IC INNER JOIN CBS_CERTIFICATES_MSTR CM ON IC.CERT_ID=CM.CERT_ID " +
                     " LEFT JOIN CBS_CERTIFICATE_ICLASS_LINK CL ON IC.ITEM_CLASS_ID=CL.ITEM_CLASS_ID AND IC.CERT_ID=CL.CERT_ID " +
                     " WHERE  IC.ITEM_ID=" + iNodeId + " AND CBS_ID=" + iCBSId;

                    // Counts attachments of type 1 or 2 on the node; a non-zero count keeps a node
                    // at 0% marked Partial instead of NotCompleted.
                    sSQLList[1] = "*,SELECT COUNT(*) AS ATTACH_COUNT FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID=" + iNodeId + " AND (ATTACH_TYPE=1 OR ATTACH_TYPE=2)";
                }
                else if (iNodeType == 1)
                {
                    sSQLList[0] = "*,Select WEIGHTAGE,CERT_STATUS FROM CBS_NODE_CERTIFICATES WHERE  NODE_ID=" + iNodeId + " AND CBS_ID=" + iCBSId;

                    sSQLList[1] = "*,SELECT COUNT(*) AS ATTACH_COUNT FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID=" + iNodeId + " AND (ATTACH_TYPE=1 OR ATTACH_TYPE=2)";
                }
                else if (iNodeType == 0)
                {
                    // For type 0 the children's stored percentages are summed and the children
                    // counted, so the result below is their plain average.
                    sSQLList[0] = "*,Select SUM(PROGRESS_PERCENTAGE) SUM_PERCENT FROM CBS_LEVELS  WHERE PARENT_NODE_ID=" + iNodeId + " AND CBS_ID=" + iCBSId;
                    sSQLList[1] = "*,SELECT COUNT(*) AS CNT FROM CBS_LEVELS  WHERE PARENT_NODE_ID=" + iNodeId + " AND CBS_ID=" + iCBSId;
                }

                iRetVal = oTools.GetData(oTools.Native, sSQLList, ref dsData, ref sErr);
                if (iRetVal == -1) throw new Exception(sErr);
                if (iNodeType == 0)
                {
                    // Both result sets must have a row; otherwise the percentage stays 0 and the
                    // node is written as NotCompleted.
                    if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0 && dsData.Tables[1].Rows.Count > 0)
                    {
                        if (dsData.Tables[1].Rows[0]["CNT"] != System.DBNull.Value && dsData.Tables[1].Rows[0]["CNT"].ToString() != "")
                        {
                            iTotalCount = Convert.ToInt32(dsData.Tables[1].Rows[0]["CNT"].ToString());

                            if (dsData.Tables[0].Rows[0]["SUM_PERCENT"] != System.DBNull.Value &&
                                dsData.Tables[0].Rows[0]["SUM_PERCENT"].ToString() != "")
                            {
                                // The sum is converted to a double, so a fractional sum from the
                                // database is kept.
                                iTotCompletedCount = Convert.ToDouble(dsData.Tables[0].Rows[0]["SUM_PERCENT"]); 
                            }

                            // Example: children at 100, 50 and 0 give 150 / 3 = 50. No factor of
                            // 100 is applied since the children already hold percentages. No
                            // children, or a sum of 0, leaves 0.
                            if (iTotalCount > 0 && iTotCompletedCount > 0)
                                dPercentage = iTotCompletedCount / iTotalCount;

                        }
                    } 
                }
                else
                {
                    if (dsData != null && dsData.Tables.Count > 0)
                    {
                        // An empty filter sums the weight of every row; the second call sums only
                        // rows whose CERT_STATUS equals eCertStatus.Yes. A DBNull result, as with
                        // no rows, leaves the matching total at 0.
                        iTotalCertCount = dsData.Tables[0].Compute("SUM(WEIGHTAGE)", "");
                        iTotCompletedCertCount = dsData.Tables[0].Compute("SUM(WEIGHTAGE)", "CERT_STATUS=" + (int)CBS.eCertStatus.Yes);

                        if (iTotalCertCount != System.DBNull.Value) iTotalCount = Convert.ToDouble(iTotalCertCount);
                        if (iTotCompletedCertCount != System.DBNull.Value) iTotCompletedCount = Convert.ToDouble(iTotCompletedCertCount);

                        // The attachment count is read only when its result table came back with a
                        // row.
                        if (dsData.Tables.Count > 1 && dsData.Tables[1].Rows.Count > 0)
                            iAttachmentCount = Convert.ToInt32(dsData.Tables[1].Rows[0]["ATTACH_COUNT"].ToString());
                    }

                    // A zero total weight, such as a node without certificates, leaves 0% and
                    // avoids a division by zero.
                    if (iTotalCount > 0)
                    {
                         // Example: weights 10, 20 and 30 with the 10 and 30 completed give 40 /
                         // 60 * 100 = 66.67, which is written as Partial.
                         dPercentage = iTotCompletedCount / iTotalCount * 100;
                    }
                }

                sSQLList = null;
                // A new three-slot batch: progress update, status update, then the parent
                // procedure call, executed together further down.
                sSQLList = new string[3];
                // The percentage is formatted with the invariant culture when it is joined into the
                // SQL text.
                sSQLList[0] = "UPDATE CBS_LEVELS SET PROGRESS_PERCENTAGE= " + dPercentage.ToString(System.Globalization.CultureInfo.InvariantCulture) + " WHERE NODE_ID=" + iNodeId + " AND CBS_ID=" + iCBSId;


                // The status rule depends on the percentage: exactly 100 is Complete, anything
                // between 0 and 100 is Partial, and 0 with one or more attachments is still Partial.
                if (dPercentage == 100)
                {
                    sSQLList[1] = "UPDATE CBS_LEVELS SET NODE_STATUS= " + (int)CBS.eCertificateStatus.Complete + " WHERE NODE_ID=" + iNodeId + " AND CBS_ID=" + iCBSId;
                }
                else if (dPercentage > 0 && dPercentage < 100)
                {
                    sSQLList[1] = "UPDATE CBS_LEVELS SET NODE_STATUS= " + (int)CBS.eCertificateStatus.Partial + " WHERE NODE_ID=" + iNodeId + " AND CBS_ID=" + iCBSId;
                }
                else if (dPercentage == 0 && iAttachmentCount == 0)
                {
                    sSQLList[1] = "UPDATE CBS_LEVELS SET NODE_STATUS= " + (int)CBS.eCertificateStatus.NotCompleted + " WHERE NODE_ID=" + iNodeId + " AND CBS_ID=" + iCBSId;
                }
                else if (dPercentage == 0 && iAttachmentCount > 0)
                {
                    sSQLList[1] = "UPDATE CBS_LEVELS SET NODE_STATUS= " + (int)CBS.eCertificateStatus.Partial + " WHERE NODE_ID=" + iNodeId + " AND CBS_ID=" + iCBSId;
                }

                // The login name is sent quoted, with any embedded single quote doubled, after the
                // CBS id and node id; a null login becomes an empty string.
                sSQLList[2] = "CBS_UPDATE_NODE_ALL_PARENT_PERCENTAGE " + iCBSId + "," + iNodeId + ",'" + (oTools.LoginName ?? "").Replace("'", "''") + "'";

                

                // The three statements go in a single call; a -1 result is raised so the catch
                // turns it into the -1 return with sErr.
                iRetVal = oTools.ExecuteSQL(oTools.Native, sSQLList, ref sList, ref sErr);
                if (iRetVal == -1)
                {
                    throw new Exception(sErr);
                }
            }
            catch (Exception exc)
            {
                sErr = exc.Message;
                iRetVal = -1;
            }
            finally
            {
                dsData = null;
                sSQLList = null;
                sList = null;
            }
            return iRetVal;
        }

        public int DetachAllCertificatesFromNode(int iNodeID, int iItemClassId, int iCBSId, int iNodeType, ref string sErr)
        {
            string[] sSQLList = new string[1];
            int iReturnVal = (int)Nucleus_Gateway.RetVal.SUCCESS;
            try
            { 
            }
            catch (Exception exc)
            {
                sErr = exc.Message;
                iReturnVal = -1;
            }
            finally
            {
                sSQLList = null;
            }
            return iReturnVal;
        }

        /// <summary>
        /// Detaches one certificate attachment: checks delete rights on the document, removes the
        /// document, deletes attachment rows, resets the certificate status and recomputes
        /// progress. For a grouping certificate on an item node every node returned by
        /// GetCertificateUsage is detached together; otherwise only the attachment iAttachmentId is
        /// deleted. Returns -1 with sErr on failure, 0 when document removal returns 0, and
        /// otherwise the result of the last UpdateNodePercentage call.
        /// </summary>
        public int DetachCertificate(int iNodeId, int iParentId, int iAttachmentId, int iCertId, int  iCertRefType, int iDocId, 
            int iItemClassId, int iCBSId, int iNodeType, ref string sErr)
        {
            int iRetVal = -1;
            int iResult = -1;
            string[] sQryStr = null;
            string[] sEvent = null;
            string[] sQuery = new string[1];
            Document.DocumentTools objDoc = new Document.DocumentTools(ref oTools);
            WSecurity.CSecurity objSecurity = new WSecurity.CSecurity(ref oTools);
            bool bAccess = false;
            DataSet dsAttachment = new DataSet();
            int iAttachedNodeID = -1;
            ArrayList arrQryStr = new ArrayList();
            DataSet dsDataset = new DataSet();
            bool bLastAtt = false;

            try
            {
                // Both ids must be positive; zero or negative values fail before any database
                // access.
                if (iDocId <= 0) throw new Exception("Failed to detach certificate.");
                if (iAttachmentId <= 0) throw new Exception("Failed to detach certificate.");

                // The current login needs READ_WRITE_DELETE on the document master record; without
                // it the message left in sErr becomes the failure.
                bAccess = objSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT_MASTER, iDocId,
                    oTools.LoginName, CSecurity.SecurityAccess.READ_WRITE_DELETE, ref sErr);

                if (bAccess == false) throw new Exception(sErr);

                #region Check Last Attachment

                // Reads the plain attachments of this certificate on the node before anything is
                // deleted; after the delete the row being detached would be gone and the
                // last-attachment test would give a different answer.
                sQuery[0] = @"*,SELECT ATTACHMENT_ID FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID="+ iNodeId +" AND ATTACH_TYPE=" + (int)CBS.eAttachmentType.Attachment +
                                " and CERT_ID=" + iCertId;

                iRetVal = oTools.GetData(oTools.Native, sQuery, ref dsDataset, ref sErr);
               
                if (iRetVal == -1) throw new Exception(sErr);

                // bLastAtt is true when at least one row exists and either the certificate is a
                // grouping on an item node or no row other than iAttachmentId is present. Example:
                // rows 5 and 8 while detaching 5 leave row 8, so bLastAtt is false and the status
                // becomes CatCBothYesN rather than No. With no rows it stays false.
                if (dsDataset != null && dsDataset.Tables.Count > 0 && dsDataset.Tables[0].Rows.Count > 0 &&
                    ((iCertRefType == (int)Certificates.CertRefType.Grouping && iNodeType == (int)CBS.eNodeTypes.Items) ||
                     dsDataset.Tables[0].Select("ATTACHMENT_ID<>" + iAttachmentId).Length == 0))
                    bLastAtt = true;
                
                #endregion

                // The document is removed before any attachment row changes, and a later failure
                // does not undo that removal here. A result of 0 ends the method with 0 and no
                // table changes.
                iRetVal = objDoc.Remove(iDocId, true, ref sErr, "remove");
                if (iRetVal == -1) throw new Exception(sErr);
                if (iRetVal == 0) return iRetVal;

                if (iCertRefType == (int) Certificates.CertRefType.Grouping && iNodeType == (int) CBS.eNodeTypes.Items)
                {
                    // Collects every node sharing this grouping certificate; an empty result is
                    // treated as a failure, since there would be nothing to detach.
                    iRetVal = GetCertificateUsage(iNodeId, iParentId, iCertId, iItemClassId, iCBSId, false, ref dsAttachment, ref sErr);
                       
                    if ( iRetVal == -1) throw new Exception(sErr);
                    if (dsAttachment==null || dsAttachment.Tables.Count==0 || dsAttachment.Tables[0].Rows.Count==0)
                        throw new Exception("Failed to detach certificate.Unable to get certificate usage info.");

                    foreach (DataRow objDr in dsAttachment.Tables[0].Rows)
                    {
                        iAttachedNodeID = Convert.ToInt32(objDr["NODE_ID"].ToString());
                        
                        // On each sharing node all attachments of this certificate are deleted,
                        // not only the one with iAttachmentId.
                        arrQryStr.Add("DELETE FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID=" + iAttachedNodeID + " AND CERT_ID=" + iCertId);

                        // Every sharing node gets the same status, No when this was the last
                        // attachment and CatCBothYesN otherwise.
                        if (bLastAtt)
                        {
                            arrQryStr.Add("UPDATE CBS_ITEM_CERTIFICATES SET CERT_STATUS=" + (int)CBS.eCertStatus.No + " WHERE ITEM_ID=" +
                                        iAttachedNodeID + " AND CERT_ID=" + iCertId + " AND ITEM_CLASS_ID=" + iItemClassId +
                                        " AND CBS_ID=" + iCBSId);
                        }
                        else
                        {
                            arrQryStr.Add("UPDATE CBS_ITEM_CERTIFICATES SET CERT_STATUS=" + (int)CBS.eCertStatus.CatCBothYesN  + " WHERE ITEM_ID=" +
                                        iAttachedNodeID + " AND CERT_ID=" + iCertId + " AND ITEM_CLASS_ID=" + iItemClassId +
                                        " AND CBS_ID=" + iCBSId);
                        }

                    }

                    // ExecuteSQL receives an event array of the same length as the statement list.
                    sQryStr = new string[arrQryStr.Count];
                    sEvent = new string[arrQryStr.Count];
                    
                    arrQryStr.CopyTo(sQryStr);

                    iRetVal = oTools.ExecuteSQL(oTools.Native, sQryStr, ref sEvent, ref sErr);
                    if (iRetVal == -1) throw new Exception(sErr);

                    // Percentages are recomputed only after the batch has succeeded, so each node
                    // reads its already updated certificate status.
                    foreach (DataRow objDr in dsAttachment.Tables[0].Rows)
                    {
                        iAttachedNodeID = Convert.ToInt32(objDr["NODE_ID"].ToString());
                        //Update Percentage
                        iRetVal = UpdateNodePercentage(iAttachedNodeID, iCBSId, iNodeType, ref sErr);
                        if (iRetVal == -1) throw new Exception(sErr);
                    }
                }
                else
                {
                    // Outside the grouping case only the single attachment row is deleted.
                    arrQryStr.Add("DELETE FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ATTACHMENT_ID=" + iAttachmentId);

                    // Item nodes keep certificate status in CBS_ITEM_CERTIFICATES and assembly
                    // nodes in CBS_NODE_CERTIFICATES; for any other node type only the attachment
                    // row is deleted before the recompute.
                    if (iNodeType == (int)CBS.eNodeTypes.Items)
                    {
                        if (bLastAtt)
                        {
                            arrQryStr.Add("UPDATE CBS_ITEM_CERTIFICATES SET CERT_STATUS=" + (int)CBS.eCertStatus.No + " WHERE ITEM_ID=" +
                                        iNodeId + " AND CERT_ID=" + iCertId + " AND ITEM_CLASS_ID=" + iItemClassId +
                                        " AND CBS_ID=" + iCBSId);
                        }
                        else
                        {
                            arrQryStr.Add("UPDATE CBS_ITEM_CERTIFICATES SET CERT_STATUS=" + (int)CBS.eCertStatus.CatCBothYesN + " WHERE ITEM_ID=" +
                                        iNodeId + " AND CERT_ID=" + iCertId + " AND ITEM_CLASS_ID=" + iItemClassId +
                                        " AND CBS_ID=" + iCBSId);
                        }
                    }
                    else if (iNodeType == (int)CBS.eNodeTypes.Assembly)
                    {
                        if (bLastAtt) 
                        {
                            arrQryStr.Add("UPDATE CBS_NODE_CERTIFICATES SET CERT_STATUS=" + (int)CBS.eCertStatus.No + " WHERE NODE_ID=" +
                                        iNodeId + " AND CERT_ID=" + iCertId + " AND CBS_ID=" + iCBSId);
                        } 
                        else
                        {
                            arrQryStr.Add("UPDATE CBS_NODE_CERTIFICATES SET CERT_STATUS=" + (int)CBS.eCertStatus.CatCBothYesN  + " WHERE NODE_ID=" +
                                        iNodeId + " AND CERT_ID=" + iCertId +
                                        " AND CBS_ID=" + iCBSId);
                        }  
                    }

                    sQryStr = new string[arrQryStr.Count];
                    sEvent = new string[arrQryStr.Count];

                    arrQryStr.CopyTo(sQryStr);
                    
                    iRetVal = oTools.ExecuteSQL(oTools.Native, sQryStr, ref sEvent, ref sErr);
                    if (iRetVal == -1) throw new Exception(sErr);

                    // Update Percentage
                    iRetVal = UpdateNodePercentage(iNodeId, iCBSId, iNodeType, ref sErr);
                    if (iRetVal == -1) throw new Exception(sErr);
                }
            }
            catch (Exception exc)
            {
                iRetVal = -1;
                sErr = exc.Message;
            }
            finally
            {
                objDoc = null;
                objSecurity =null;
                objDoc = null;
            }

            return iRetVal;
        }

        /// <summary>
        /// Removes item iItemID from the Assembly node named sOldGroupName, matched
        /// case-insensitively within the CBS, and removes that group with ItemRemove when the item
        /// was its only child. A failed read returns at once with whatever GetData left in sErr;
        /// later exceptions are caught into sErr.
        /// </summary>
        public void RemoveItemFromOldGroup(int iItemID, int iCbsLevelID, int iCBS_ID, string sOldGroupName, ref string sErr)
        {
            int iResult = 0;

            string[] sGroupInfoQry = new string[2];
            string[] sUpdateQry = new string[1];
            string[] sEvtUpdateQry = new string[1];

            DataSet dsDs = new DataSet();
            int iGrpBomLvlID = 0;
            int iGrpNodeID = 0;

            try
            {
                sGroupInfoQry[0] = "*, Select * from CBS_LEVELS where UPPER(NODE_NAME)='" + sOldGroupName.ToUpper().Replace("'", "''") + "' and NODE_TYPE=" + (int)CBS.eNodeTypes.Assembly + " and CBS_ID=" + iCBS_ID;
                // The group's children are counted before the delete below, so a count of 1 means
                // the item being removed was the last child.
                sGroupInfoQry[1] = "*, Select count(*) CNT from CBS_LEVELS where PARENT_NODE_ID= ( Select NODE_ID from CBS_LEVELS where UPPER(NODE_NAME)='"
                                + sOldGroupName.ToUpper().Replace("'", "''") + "'  and NODE_TYPE=" + (int)CBS.eNodeTypes.Assembly + "  and CBS_ID=" + iCBS_ID + ") and CBS_ID=" + iCBS_ID;


                iResult = oTools.GetData(oTools.Native, sGroupInfoQry, ref dsDs, ref sErr);
                if (iResult != (int)Nucleus_Gateway.RetVal.SUCCESS) return;

                if (dsDs != null && dsDs.Tables.Count > 0 && dsDs.Tables[0].Rows.Count > 0)
                {
                    // Only the first matching group row is used for the level id and node id.
                    iGrpBomLvlID = Convert.ToInt32(dsDs.Tables[0].Rows[0]["CBS_LEVELS_ID"].ToString());
                    iGrpNodeID = Convert.ToInt32(dsDs.Tables[0].Rows[0]["NODE_ID"].ToString());

                    // Deletes only the item's link row of type Items directly under this group;
                    // other placements of the item are untouched.
                    sUpdateQry[0] = "DELETE from CBS_LEVELS where NODE_ID=" + iItemID + "  and cbs_id=" + iCBS_ID + " and Parent_NODE_ID=" + iGrpNodeID + " and LINK_REF_TYPE=" + (int)CBS.eLinkRefTypes.Items;

                    iResult = oTools.ExecuteSQL(oTools.Native, sUpdateQry, ref sEvtUpdateQry, ref sErr);
                    if (iResult != (int)Nucleus_Gateway.RetVal.SUCCESS) throw new Exception(sErr);

                    // Example: CNT 1 means the group held just this item, so the group is removed;
                    // CNT 2 or more leaves it in place; a null or empty CNT also removes it.
                    if (dsDs.Tables[1].Rows.Count > 0)
                    {
                        if (dsDs.Tables[1].Rows[0]["CNT"] != System.DBNull.Value && dsDs.Tables[1].Rows[0]["CNT"].ToString() != "")
                        {
                            if (Convert.ToInt32(dsDs.Tables[1].Rows[0]["CNT"].ToString()) == 1)
                            {
                                ItemRemove(0, iGrpBomLvlID, (int)CBS.eNodeTypes.Assembly, iGrpNodeID, iCBS_ID, ref sErr);
                            }
                            else if (Convert.ToInt32(dsDs.Tables[1].Rows[0]["CNT"].ToString()) > 1)
                            {
                                // don't do anything
                            }
                        }
                        else
                            ItemRemove(0, iGrpBomLvlID, (int)CBS.eNodeTypes.Assembly, iGrpNodeID, iCBS_ID, ref sErr);
                    }
                }
            }
            catch (Exception Ex)
            {
                sErr = Ex.Message;
            }
        }

        /// <summary>
        /// Deletes a group node's CBS_LEVELS row and its node certificates in one batch, then
        /// recomputes percentages for that node id as an Assembly node. Every exception is caught
        /// and dropped, so the caller sees a failure only through whatever the failing call wrote
        /// into sErr.
        /// </summary>
        private void RemoveGroup(int iItemId, int iCBSId, ref string sErr)
        {
            
            try
            {
                int iResult = 0;
                string[] sQryStr = new string[2];
                string[] sEvent = new string[2];

                sQryStr[0] = " DELETE FROM CBS_LEVELS WHERE NODE_ID =" + iItemId +
                    " and CBS_ID=" + iCBSId;

                sQryStr[1] = " DELETE FROM CBS_NODE_CERTIFICATES WHERE NODE_ID = " +
                    iItemId + " AND CBS_ID = " + iCBSId;

                iResult = oTools.ExecuteSQL(oTools.Native, sQryStr, ref sEvent, ref sErr);
                if (iResult == -1) throw new Exception(sErr);

                iResult = UpdateNodePercentage(iItemId, iCBSId, (int)CBS.eNodeTypes.Assembly, ref sErr);
                if (iResult == -1) throw new Exception(sErr);
                
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Moves group iGrpID toward node iPNodeID: unless the group already sits directly under
        /// that node, it derives a node code from both nodes' codes with FindCommonParent and
        /// passes it to UpdateExistingGroupParent along with iNewParentID. iNewParentID is reset to
        /// 0 first, so a failed read, a missing row, an unchanged parent or a caught exception all
        /// leave it at 0. Errors are not reported, since sErr is local.
        /// </summary>
        public void UpdateGroupPosition_Add(int iGrpID, int iPNodeID, int iCBS_ID, ref int iNewParentID)
        {
            int iResult = 0;

            string[] sQryStr = new string[3];
            string[] sEvent = new string[1];
            string[] sEvtUpdateQry = new string[1];

            string sErr = string.Empty;
            DataSet dsDs = new DataSet();

            string sCommonText = string.Empty;
            string sNewPath = string.Empty;
            string sCurPath = string.Empty;
            string sGroupName = string.Empty;

            int iIntPNodeID = 0;
            try
            {
                iNewParentID = 0;

                sQryStr[0] = "*,Select * from CBS_LEVELS where NODE_ID=" + iGrpID + " and CBS_ID=" + iCBS_ID;
                // The target must be a BomLevels link row; if it is not found, the guard below
                // skips the move.
                sQryStr[1] = "*,Select * from CBS_LEVELS where LINK_REF_TYPE=" + (int) CBS.eLinkRefTypes.BomLevels + " and NODE_ID=" + iPNodeID + " and CBS_ID=" + iCBS_ID;
                sQryStr[2] = "*,Select count(*) CNT from CBS_LEVELS where  PARENT_NODE_ID =" + iPNodeID + " and CBS_ID=" + iCBS_ID;

                iResult = oTools.GetData(oTools.Native, sQryStr, ref dsDs, ref sErr);
                if (iResult != (int)Nucleus_Gateway.RetVal.SUCCESS) return;

                if (dsDs != null && dsDs.Tables.Count > 0 && dsDs.Tables[0].Rows.Count > 0 && dsDs.Tables[1].Rows.Count > 0)
                {
                    // A group whose parent already is the target node needs no move, and
                    // iNewParentID stays 0.
                    if (dsDs.Tables[0].Rows[0]["PARENT_NODE_ID"].ToString() == dsDs.Tables[1].Rows[0]["NODE_ID"].ToString())
                    {
                        return;
                    }

                    sCurPath = dsDs.Tables[0].Rows[0]["NODE_CODE"].ToString();
                    sNewPath = dsDs.Tables[1].Rows[0]["NODE_CODE"].ToString();
                    // The target's and the group's NODE_CODE values go into FindCommonParent,
                    // which writes its result to sCommonText.
                    FindCommonParent(sNewPath, sCurPath, ref sCommonText);

                    sGroupName = dsDs.Tables[0].Rows[0]["NODE_NAME"].ToString();
                    iIntPNodeID = Convert.ToInt32(dsDs.Tables[0].Rows[0]["PARENT_NODE_ID"].ToString());

                    UpdateExistingGroupParent(iCBS_ID, sCommonText, iGrpID, sGroupName, ref iNewParentID);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Re-homes group iGrpID after an item was deleted from under iItemOrgParentID. It stops
        /// early when iGrpID is below 1, when a read fails, when a BomLevels child of the group
        /// still sits under iItemOrgParentID, or when none sits under another parent. Otherwise it
        /// folds the parents' node codes into one code, moves the group with
        /// UpdateExistingGroupParent and recomputes the old and new parents as Bom nodes;
        /// exceptions are swallowed.
        /// </summary>
        public void ArrangeGroupLevel_Del(int iGrpID, int iItemOrgParentID, string sDelItemCode, int iCBSID, ref string sErr)
        {

            string[] sQryStr = new string[4];

            DataSet dsDs = new DataSet();
            int iResult = -1;

            string sOrgPNodeCode = string.Empty;
            string sElement = string.Empty;
            string sGroupName = string.Empty;
            int iIntParentNodeID = 0;
            int iNewParentID = 0;

            try
            {
                if (iGrpID < 1) return;

                // All three reads look at BomLevels rows whose node ids are the group's children:
                // the first counts those under the original parent, the second those under any
                // other parent, the third lists the distinct node codes of their parents.
                sQryStr[0] = "*, Select count(*) CNT from CBS_LEVELS where PARENT_NODE_ID=" + iItemOrgParentID + " and Node_ID in(select NODE_ID from CBS_LEVELS where PARENT_NODE_ID=" + iGrpID + " and CBS_ID =" + iCBSID + ") and LINK_REF_TYPE=" + (int)CBS.eLinkRefTypes.BomLevels + " and CBS_ID=" + iCBSID;
                sQryStr[1] = "*, Select count(*) CNT from CBS_LEVELS where PARENT_NODE_ID<>" + iItemOrgParentID + " and Node_ID in(select NODE_ID from CBS_LEVELS where PARENT_NODE_ID=" + iGrpID + " and CBS_ID =" + iCBSID + ") and LINK_REF_TYPE=" + (int)CBS.eLinkRefTypes.BomLevels + " and CBS_ID=" + iCBSID;
                sQryStr[2] = "*, Select distinct NODE_CODE as ORG_P_NODE_CODE from CBS_LEVELS where NODE_ID  in(select PARENT_NODE_ID  from CBS_LEVELS where NODE_ID in(select  NODE_ID from CBS_LEVELS where  PARENT_NODE_ID=" + iGrpID + " and CBS_ID =" + iCBSID + ") and LINK_REF_TYPE=" + (int)CBS.eLinkRefTypes.BomLevels  + "  and CBS_ID=" + iCBSID + ")and CBS_ID=" + iCBSID;

                iResult = oTools.GetData(oTools.Native, sQryStr, ref dsDs, ref sErr);
                if (iResult != (int)Nucleus_Gateway.RetVal.SUCCESS) return;

                if (dsDs != null && dsDs.Tables.Count > 0 && dsDs.Tables[0].Rows.Count > 0 && dsDs.Tables[1].Rows.Count > 0)
                {
                    // Example: counts 1 and 3 mean a child still hangs under the original parent,
                    // so nothing moves; counts 0 and 0 also stop; counts 0 and 2 carry on to the
                    // move.
                    if (dsDs.Tables[0].Rows[0]["CNT"] != System.DBNull.Value  && Convert.ToInt32(dsDs.Tables[0].Rows[0]["CNT"].ToString()) > 0)
                    {
                        return;
                    }
                    else if (dsDs.Tables[1].Rows[0]["CNT"] != System.DBNull.Value)
                    {
                        if (Convert.ToInt32(dsDs.Tables[1].Rows[0]["CNT"].ToString()) == 0)
                        {
                            return;
                        }
                    }
                    else
                        return;


                    if (dsDs.Tables[2].Rows.Count > 0)
                    {
                        sElement = string.Empty;

                        // Starts from the first parent code and narrows it row by row, feeding
                        // each FindCommonParent result back in, so the final code reflects every
                        // parent code; the first pass compares that code with itself.
                        sOrgPNodeCode = dsDs.Tables[2].Rows[0]["ORG_P_NODE_CODE"].ToString();

                        foreach (DataRow dr in dsDs.Tables[2].Rows)
                        {
                            sElement = dr["ORG_P_NODE_CODE"].ToString();
                            FindCommonParent(sOrgPNodeCode, sElement, ref sOrgPNodeCode);
                        }


                        sQryStr = new string[1];
                        sQryStr[0] = "*,Select * from CBS_LEVELS where CBS_ID=" + iCBSID + " and NODE_ID=" + iGrpID;
                        iResult = oTools.GetData(oTools.Native, sQryStr, ref dsDs, ref sErr);
                        if (iResult != (int)Nucleus_Gateway.RetVal.SUCCESS) return;

                        if (dsDs != null && dsDs.Tables.Count > 0 && dsDs.Tables[0].Rows.Count > 0)
                        {
                            sGroupName = string.Empty;
                            sGroupName = dsDs.Tables[0].Rows[0]["NODE_NAME"].ToString();

                            // The group's current parent is captured before the move so its
                            // percentage can be recomputed afterwards.
                            iIntParentNodeID = Convert.ToInt32(dsDs.Tables[0].Rows[0]["PARENT_NODE_ID"].ToString());

                            iNewParentID = 0;

                            UpdateExistingGroupParent(iCBSID, sOrgPNodeCode, iGrpID, sGroupName, ref iNewParentID);

                            // The former parent and the parent left in iNewParentID by
                            // UpdateExistingGroupParent are both recomputed with the Bom node
                            // type; their results do not change the method's outcome.
                            UpdateNodePercentage(iIntParentNodeID, iCBSID, (int)CBS.eNodeTypes.Bom, ref sErr);
                            UpdateNodePercentage(iNewParentID, iCBSID, (int)CBS.eNodeTypes.Bom, ref sErr);
                        }
                    }
                }
            }
            catch
            {

            }


        }

    }
}
