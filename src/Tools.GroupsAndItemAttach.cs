/*
 * Part of Tools that defines the CBS enumerations and the methods that regroup items, list a
 * group's children and attach certificates. Every query goes through oTools.GetData as a
 * one-element array whose SQL carries a leading "*," and counts as successful only when it returns
 * 1. ArrangeItem_GrpPosition finds the group nodes named after an item's grouping values and
 * passes each one to ArrangeGroupLevel. ArrangeGroupLevel reparents that group through
 * FindCommonParent and UpdateExistingGroupParent, then recalculates both parents' percentages.
 * AttachCertificateToItem reserves attachment IDs and reads the server date before it opens a
 * transaction. Inside the transaction it attaches the file to wrench, inserts the attachment rows,
 * updates statuses and percentages, and commits, or rolls back on any exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Shared;
using WSecurity;
using FileManager;
using NG = Nucleus_GateWay;

namespace CertificationBreakdownStructure
{
    public partial class Tools
    {
        #region enumerators

        /// <summary>
        /// Values are compared as ints: ArrangeItem_GrpPosition filters NODE_TYPE=1 (Group), and
        /// AttachCertificateToItem compares its iNodeType argument against Item and Group.
        /// </summary>
        public enum NodeType
        {
            /// <summary>
            /// CBS Level
            /// </summary>
            Level = 0,
            /// <summary>
            /// CBS Group
            /// </summary>
            Group = 1,
            /// <summary>
            /// Item
            /// </summary>
            Item = 2
        }

        public enum Print
        {
            /// <summary>
            /// All
            /// </summary>
            All = 0,
            /// <summary>
            /// Level wise
            /// </summary>
            LevelWise = 1,
            /// <summary>
            /// Group wise
            /// </summary>
            GroupWise = 2,
            /// <summary>
            /// Item wise
            /// </summary>
            ItemWise = 3
        }

        public enum OperationMode
        {
            Add = 0,
            Update = 1,
            View = 2,
            InsertBefore = 3,
            InsertAfter = 4
        }

        /// <summary>
        /// AttachCertificateToItem writes the caller's iCertStatus integer straight into
        /// CERT_STATUS; nothing in this code maps it to these members.
        /// </summary>
        public enum CertificateStatus
        {
            /// <summary>
            ///Certificate attach is in Planned stage.
            /// </summary>
            Planned = 0,
            /// <summary>
            /// Certificate has been printed through Foreign Document. But NOT attached to Item in CBS.
            /// </summary>
            Printed = 1,
            Attached = 2,
            Punched = 3
        }

        public enum MessageFrom
        {
            /// <summary>
            ///Certificate attach through dossier.
            /// </summary>
            Dossier = 0,
            /// <summary>
            /// Certificate attach through bukl attach dossier.
            /// </summary>
            BulkAttach = 1
        }

        public enum ObjectType
        {
            Class = 0,
            Item = 1
        }

        public enum SearchModule
        {
            /// <summary>
            /// Certificate master search
            /// </summary>
            CertificateMaster = 1
        }

        /// <summary>
        /// The attachment inserts below write ATTACH_TYPE as the literal 2, the same number as
        /// Caertificates.
        /// </summary>
        public enum CertificateAttachType
        {
            General = 0,
            PunchList = 1,
            Caertificates = 2,
            WrenchDocs = 3,
        }

        #endregion

        #region methods

        /// <summary>
        /// Runs three queries in sequence: the grouping characteristic field names of the item's
        /// class, then those columns from the item's row, then the group nodes (NODE_TYPE=1) whose
        /// NODE_NAME equals any non-null value. Each group found goes to ArrangeGroupLevel. A
        /// failed query ends the method silently, and exceptions are only kept in locals, so the
        /// caller never learns of an error.
        /// </summary>
        private void ArrangeItem_GrpPosition(int iItemID, int iCBS_ID)
        {
            int iRet = -1;
            string sErr = string.Empty;
            string[] sSQLAry = new string[1];
            DataSet oDs = new DataSet();
            string sICharFldname = string.Empty;
            string sAryData = string.Empty;
            // Starts at -1 so that after the name loop it holds the last column index: three field
            // names give 2, indexing columns 0 to 2 of the second query.
            int iCount = -1;
            int iResult = 0;
            try
            {
                sSQLAry[0] = "*, SELECT  DISTINCT ICHAR_FIELD_NAME  FROM CBS_ICHAR_ICLASS_LINK CL,CBS_ITEM_CHAR_MSTR  IM " +
                         " WHERE IS_GROUPING_FIELD=1 AND  CL.ICHAR_ID=IM.ICHAR_ID " +
                          " AND ITEM_CLASS_ID =( SELECT ITEM_CLASS_ID FROM CBS_ITEM_DETAILS WHERE  " +
                         " CBS_ID=" + iCBS_ID + " AND ITEM_ID =" + iItemID + ")";
                iRet = oTools.GetData(oTools.Native, sSQLAry, ref oDs, ref sErr);
                if (iRet != 1) return;

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in oDs.Tables[0].Rows)
                    {
                        // Builds a comma-separated column list such as "A,B" for the SELECT that
                        // follows.
                        if (sICharFldname != "")
                            sICharFldname += ",";
                        sICharFldname += dr["ICHAR_FIELD_NAME"].ToString();
                        iCount++;
                    }
                    if (sICharFldname != "")
                    {
                        oDs = new DataSet();
                        sAryData = "";
                        sSQLAry[0] = "*,  SELECT " + sICharFldname + " FROM CBS_ITEM_DETAILS WHERE   CBS_ID=" + iCBS_ID + " AND ITEM_ID =" + iItemID;
                        iRet = oTools.GetData(oTools.Native, sSQLAry, ref oDs, ref sErr);
                        if (iRet != 1) return;
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            DataRow dr1 = oDs.Tables[0].Rows[0];
                            // Walks the columns from last to first, so the IN list is built in
                            // reverse order; order does not matter for IN. Null columns add
                            // nothing.
                            while (iCount > -1)
                            {
                                if (dr1[iCount] != DBNull.Value)
                                {
                                    if (sAryData != "")
                                        sAryData += ",";
                                    // Doubles embedded quotes so each value stays one SQL literal,
                                    // e.g. A'B becomes 'A''B'.
                                    sAryData += "'" + dr1[iCount].ToString().Replace("'", "''") + "'";
                                }
                                iCount--;
                            }
                        }
                        // If every grouping value was null there is nothing to match, so no group
                        // is rearranged.
                        if (sAryData == "") return;
                        oDs = new DataSet();
                        sSQLAry[0] = "*, SELECT NODE_ID FROM CBS_LEVELS WHERE CBS_ID =" + iCBS_ID + " AND NODE_NAME IN( " +
                       sAryData + ") and NODE_TYPE=1";
                        iRet = oTools.GetData(oTools.Native, sSQLAry, ref oDs, ref sErr);
                        if (iRet != 1) return;
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in oDs.Tables[0].Rows)
                            {
                                if (dr["NODE_ID"] != DBNull.Value)
                                {
                                    iResult = Convert.ToInt32(dr["NODE_ID"].ToString());
                                    // The same sErr is passed to every call and overwritten each
                                    // time; neither the result nor the error of ArrangeGroupLevel
                                    // is checked.
                                    ArrangeGroupLevel(iResult, iCBS_ID, ref sErr);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
            }
        }

        /// <summary>
        /// Collects node codes tied to the group's children, folds them into one code with
        /// FindCommonParent, and moves the group through UpdateExistingGroupParent. It then
        /// recalculates the percentage of the old parent and the new one. It returns early for IDs
        /// below 1 or a failed query, and an empty catch swallows every exception.
        /// </summary>
        public void ArrangeGroupLevel(int iGrpID, int iCBSID, ref string sErr)
        {
            string[] sSQLAry = new string[1];
            DataSet oDs = new DataSet();
            int iRes = -1;
            string sNodeCode = string.Empty;
            try
            {
                if (iGrpID < 1) return;
                // Selects the distinct NODE_CODE of each PARENT_NODE_ID held, with
                // LINK_REF_TYPE=0, by rows whose NODE_ID belongs to a child of iGrpID, all within
                // the same CBS.
                sSQLAry[0] = "*, Select distinct NODE_CODE as ORG_P_NODE_CODE from CBS_LEVELS where NODE_ID "
                   + " in(select PARENT_NODE_ID "
                   + " from CBS_LEVELS where NODE_ID in(select  NODE_ID"
                   + " from CBS_LEVELS where  PARENT_NODE_ID=" + iGrpID + " and CBS_ID =" + iCBSID + ") and LINK_REF_TYPE=0 "
                   + " and CBS_ID=" + iCBSID + ")"
                   + "and CBS_ID=" + iCBSID;
                iRes = oTools.GetData(oTools.Native, sSQLAry, ref oDs, ref sErr);
                if (iRes != 1) return;
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    if (oDs.Tables[0].Rows.Count > 0)
                    {
                        string sNodeCode1 = string.Empty;
                        // Seeds the fold with the first row's code. sNodeCode is both input and
                        // ref output of FindCommonParent, so each call's result feeds the next
                        // row's call; rows A, B, C give f(f(f(A,A),B),C).
                        sNodeCode = oDs.Tables[0].Rows[0]["ORG_P_NODE_CODE"].ToString();
                        foreach (DataRow dr in oDs.Tables[0].Rows)
                        {
                            sNodeCode1 = dr["ORG_P_NODE_CODE"].ToString();
                            FindCommonParent(sNodeCode, sNodeCode1, ref sNodeCode);
                        }
                        sSQLAry = new string[1];
                        sSQLAry[0] = "*,Select * from CBS_LEVELS where CBS_ID=" + iCBSID + " and NODE_ID=" + iGrpID;
                        iRes = oTools.GetData(oTools.Native, sSQLAry, ref oDs, ref sErr);
                        if (iRes != 1) return;
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            string sNodeName = string.Empty;
                            sNodeName = oDs.Tables[0].Rows[0]["NODE_NAME"].ToString();
                            // The old parent ID is read before the move so it can still be
                            // recalculated afterwards.
                            int iNodeParID = Convert.ToInt32(oDs.Tables[0].Rows[0]["PARENT_NODE_ID"].ToString());

                            int iNewParId = 0;

                            // Receives the new parent's ID by ref; it stays 0 unless
                            // UpdateExistingGroupParent sets it.
                            UpdateExistingGroupParent(iCBSID, sNodeCode, iGrpID, sNodeName, ref iNewParId);

                            //update the node percentage
                            UpdateNodePercentage(iNodeParID, iCBSID, 0, ref sErr);
                            // Both parents are recalculated with type 0, NodeType.Level, and their
                            // return values and errors are ignored.
                            UpdateNodePercentage(iNewParId, iCBSID, 0, ref sErr);
                        }
                    }
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Fills oDsItems with the NODE_ID and NODE_NAME of every node whose PARENT_NODE_ID is the
        /// group, within one CBS. Returns 1 on success; on failure it shows a message box and
        /// returns -1.
        /// </summary>
        public int GetGroupItems(int iGroupId, int iCBSId, ref DataSet oDsItems, ref string sErr)
        {
            string[] m_aryDBQueries = new string[1];

            try
            {
                sErr = "";
                m_aryDBQueries[0] = "*,SELECT NODE_ID,NODE_NAME FROM CBS_LEVELS" +
                  " WHERE PARENT_NODE_ID=" + iGroupId + " AND CBS_ID= " + iCBSId + "";

                iRet = oTools.GetData(oTools.Native, m_aryDBQueries, ref oDsItems, ref sErr);
                // Turns a failed query into an exception so the single catch shows sErr to the
                // user.
                if (iRet != 1)
                    throw new Exception(sErr);
                return iRet;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return -1;
            }
            finally
            {
                m_aryDBQueries = null;
            }
        }

        /// <summary>
        /// With iCertRefType 0 the certificate is attached to iNodeID alone; with 1 it goes to
        /// every node returned by GetCertificateUsage. Any other value leaves maxAttachID at -1,
        /// which throws inside the transaction and rolls it back. Returns 1 on commit and -1
        /// otherwise, with sErr holding the message.
        /// </summary>
        public int AttachCertificateToItem(string sFileName, int iNodeID, int iItemClassID, int iOrderId, int iCertId,
            int iCertStatus, int iCertRefType, int iCBSId, int iParentId, int iWeightage, string sCertCode,
            string sCertDescr, int iNodeType, ref string sErr)
        {
            int iRet = 1;
            FileManager.FileManager oFileMgr = new FileManager.FileManager(ref oTools);
            Tools objCert = new Tools(ref oTools);
            string[] arrayOfObject = null;
            string[] arrayOfObject1 = null;
            string[] sqlArray = new string[1];
            int maxAttachID = -1;
            string sCurrDate = string.Empty;
            DataSet dsUsageInfo = new DataSet();
            DataSet dsInfo = new DataSet();

            DataSet dsNDCertLink = new DataSet();
            System.Collections.ArrayList arrQueries = new System.Collections.ArrayList();
            int iDocIDNo = 0;
            int iNodeID1 = -1;
            int iTrans = 0;
            try
            {
                if (iCertRefType == 0)
                {
                    //Generate Attachment id
                    iRet = oTools.GetNextID("NEXT_ATTACHMENT_ID", "CBS_COUNTERS", ref maxAttachID, ref sErr);
                    if (iRet != 1) throw new Exception(sErr);
                }
                else if (iCertRefType == 1)
                {
                    //Get node usage
                    iRet = objCert.GetCertificateUsage(iNodeID, iParentId, iCertId, iItemClassID, iCBSId, false, ref dsUsageInfo, ref sErr);
                    if (iRet == -1) throw new Exception(sErr);
                    if (dsUsageInfo == null || dsUsageInfo.Tables.Count == 0)
                        throw new Exception("Failed to attach record.Unable to get certificate usage info.");

                    //Generate the forms of next ids
                    iRet = objCert.Get_Set_Of_Next_IDs("CBS_COUNTERS", "NEXT_ATTACHMENT_ID", dsUsageInfo.Tables[0].Rows.Count, ref maxAttachID);
                    if (iRet == -1) throw new Exception("Failed to generate next attachment id.");
                }

                //Get current date...
                iRet = oTools.GetDate(ref sCurrDate, ref sErr);
                if (iRet != 1)
                {
                    throw new Exception("Failed to get server date.");
                }

                //Begin transaction
                iRet = oTools.DBTransaction("B", ref sErr);
                if (iRet == -1) throw new Exception(sErr);
                // Marks the transaction as open so the catch rolls back only when a transaction
                // was really begun.
                iTrans = 1;

                //Attach the certificate to wrench
                iRet = objCert.AddCertificateToWrench(sFileName, iCBSId, iOrderId, iCertId, iItemClassID,
                    sCertCode, sCertDescr, ref iDocIDNo, ref sErr);
                if (iRet == -1) throw new Exception(sErr);

                // The login name is quote-doubled because it is embedded as a string literal; the
                // integers and sCurrDate are concatenated as they are.
                string sLoginName = oTools.LoginName == null ? null : oTools.LoginName.Replace("'", "''");

                if (maxAttachID > 0)
                {
                    #region attach in cbs table
                    if (iCertRefType == 1)
                    {
                        // Each usage node gets one attachment insert and one status update keyed
                        // by node, certificate and item class, and the attachment ID advances per
                        // node.
                        foreach (DataRow dr in dsUsageInfo.Tables[0].Rows)
                        {
                            iNodeID1 = Convert.ToInt32(dr["NODE_ID"].ToString());

                            arrQueries.Add("INSERT INTO CBS_ITEM_CERT_ATTACHMENTS" +
                            "(ATTACHMENT_ID" +
                            ",ITEM_ID" +
                            ",CERT_ID" +
                            ",ATTACH_IDOC_ID" +
                            ",ATTACH_TYPE" +
                            ",LAST_EDITED_ON" +
                            ",LAST_EDITED_BY) VALUES(" +
                            maxAttachID + "," + iNodeID1 + "," + iCertId + "," + iDocIDNo + ",2,'" + sCurrDate + "','"
                            + sLoginName + "')");
                            //update certificate status to attached
                            arrQueries.Add("UPDATE CBS_ITEM_CERTIFICATES SET CERT_STATUS=" + iCertStatus +
                                " WHERE ITEM_ID=" + iNodeID1 + " AND CERT_ID=" + iCertId + " AND ITEM_CLASS_ID=" + iItemClassID + "");

                            maxAttachID++;
                        }
                        // Both arrays are sized to the number of queued statements, and all of
                        // them go to ExecuteSQL in one call.
                        arrayOfObject = new string[arrQueries.Count];
                        arrayOfObject1 = new string[arrQueries.Count];
                        arrQueries.CopyTo(arrayOfObject);

                        iRet = oTools.ExecuteSQL(oTools.Native, arrayOfObject, ref arrayOfObject1, ref sErr);
                        if (iRet == -1) throw new Exception(sErr);

                        // Percentages are recalculated only after the whole batch has run,
                        // treating every usage node as NodeType.Item.
                        iNodeID1 = 0;
                        foreach (DataRow dr in dsUsageInfo.Tables[0].Rows)
                        {
                            iNodeID1 = Convert.ToInt32(dr["NODE_ID"].ToString());

                            //calculate percentage for the item
                            iRet = objCert.UpdateNodePercentage(iNodeID1, iCBSId, (int)NodeType.Item, ref sErr);
                            if (iRet == -1) throw new Exception(sErr);

                        }
                    }
                    else if (iCertRefType == 0)
                    {
                        arrQueries.Add("INSERT INTO CBS_ITEM_CERT_ATTACHMENTS" +
                            "(ATTACHMENT_ID" +
                            ",ITEM_ID" +
                            ",CERT_ID" +
                            ",ATTACH_IDOC_ID" +
                            ",ATTACH_TYPE" +
                            ",LAST_EDITED_ON" +
                            ",LAST_EDITED_BY) VALUES(" +
                            maxAttachID + "," + iNodeID + "," + iCertId + "," + iDocIDNo + ",2,'" + sCurrDate + "','"
                            + sLoginName + "')");
                        // The status table depends on the node type: Item updates
                        // CBS_ITEM_CERTIFICATES, Group updates CBS_NODE_CERTIFICATES, and a Level
                        // gets only the attachment row.
                        if (iNodeType == (int)NodeType.Item)
                        {
                            //update certificate status to attached
                            arrQueries.Add("UPDATE CBS_ITEM_CERTIFICATES SET CERT_STATUS=" + iCertStatus +
                                " WHERE ITEM_ID=" + iNodeID + " AND CERT_ID=" + iCertId + " AND ITEM_CLASS_ID=" + iItemClassID + "");
                        }
                        else if (iNodeType == (int)NodeType.Group)
                        {
                            //update certificate status to attached
                            arrQueries.Add("UPDATE CBS_NODE_CERTIFICATES SET CERT_STATUS=" + iCertStatus +
                                " WHERE NODE_ID=" + iNodeID + " AND CERT_ID=" + iCertId + " AND CBS_ID=" + iCBSId + "");
                        }

                        //execute all the queries generated above
                        arrayOfObject = new string[arrQueries.Count];
                        arrayOfObject1 = new string[arrQueries.Count];
                        arrQueries.CopyTo(arrayOfObject);

                        iRet = oTools.ExecuteSQL(oTools.Native, arrayOfObject, ref arrayOfObject1, ref sErr);
                        if (iRet == -1) throw new Exception(sErr);

                        //calculate percentage
                        iRet = objCert.UpdateNodePercentage(iNodeID, iCBSId, iNodeType, ref sErr);
                        if (iRet == -1) throw new Exception(sErr);

                    }
                    #endregion
                }
                else throw new Exception("Failed to generate next attachment id.");

                iRet = oTools.DBTransaction("C", ref sErr);

                if (iRet == -1) throw new Exception(sErr);

                iTrans = 0;
            }
            catch (Exception ex)
            {
                if (iTrans == 1)
                {
                    // The rollback's own result is discarded, and sErr is replaced by the original
                    // exception's message on the next line.
                    iRet = oTools.DBTransaction("R", ref sErr);
                }
                sErr = ex.Message;
                iRet = -1;
            }
            finally
            {
                // Drops the local helpers; the value returned is the commit's result or the -1 set
                // in the catch.
                oFileMgr = null;
                objCert = null;
                dsUsageInfo = null;
            }
            return iRet;
        }

        #endregion methods
    }
}
