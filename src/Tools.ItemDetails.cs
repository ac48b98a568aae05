/*
 * Reads item-class and item records of a certification breakdown structure by building SQL text
 * with integer IDs spliced in and passing arrays of queries to oTools.GetData; one method also
 * reserves ID ranges through oTools.ExecuteSQL. Every method returns 1 on success and -1 on
 * failure, reporting the error in a message box instead of throwing to the caller. Most methods
 * keep the GetData result in the shared iRet field rather than a local. Certificate attachments
 * are told apart by ATTACH_TYPE: 1 rows join FILE_INDEX, 2 and 3 rows join DOC_INFO.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Windows;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;

namespace CertificationBreakdownStructure
{
    public partial class Tools
    {
        /// <summary>
        /// Fills oDsClass with one table per query: four for an item class (iObjType 0) and three
        /// for an item (iObjType 1), both needing a positive ID. For a class these are
        /// characteristics in sequence order, linked certificates, tree-level or grouping
        /// characteristics, and grouping characteristics only. For an item they are the class
        /// characteristics, the item's own details row, and its certificates with status labels.
        /// </summary>
        public int Get_Class_Char_Cert_Details(int iObjectID, int iObjType, ref DataSet oDsClass, ref string sErr)
        {
            try
            {
                sErr = "";
                // The caller's reference is cleared first, so after the call it holds only what
                // GetData assigns.
                oDsClass = null;
                string[] sSql = new string[4];
                if (iObjType == 0 && iObjectID > 0)
                {
                    sSql[0] = "*,Select ICHAR_FIELD_NAME, ICHAR_NAME,SEQUENCE_NO,ICHAR_DATA_TYPE,ICHAR_SIZE,ICHAR_DECIMAL_SIZE from CBS_ICHAR_ICLASS_LINK,CBS_ITEM_CHAR_MSTR " +
                            " where CBS_ICHAR_ICLASS_LINK.ICHAR_ID=CBS_ITEM_CHAR_MSTR.ICHAR_ID " +
                            " and ITEM_CLASS_ID=" + iObjectID + " Order by SEQUENCE_NO";
                    sSql[1] = "*,Select  CBS_CERTIFICATE_ICLASS_LINK.CERT_ID,CERT_CODE, CERT_NAME,SEQUENCE_NO from " +
                            " CBS_CERTIFICATE_ICLASS_LINK,CBS_CERTIFICATES_MSTR " +
                            " where CBS_CERTIFICATE_ICLASS_LINK.CERT_ID=CBS_CERTIFICATES_MSTR.CERT_ID " +
                            " and ITEM_CLASS_ID=" + iObjectID + " Order by SEQUENCE_NO";
                    // A characteristic appears here if either flag is 1, so a field can be both a
                    // tree level and a grouping field.
                    sSql[2] = "*,Select ICHAR_FIELD_NAME, ICHAR_NAME,IS_LEVEL_IN_CBS_TREE,IS_GROUPING_FIELD  from CBS_ICHAR_ICLASS_LINK,CBS_ITEM_CHAR_MSTR " +
                            " where CBS_ICHAR_ICLASS_LINK.ICHAR_ID=CBS_ITEM_CHAR_MSTR.ICHAR_ID " +
                            " and (IS_LEVEL_IN_CBS_TREE=1 or IS_GROUPING_FIELD=1) and ITEM_CLASS_ID=" + iObjectID;
                    sSql[3] = "*,Select ICHAR_FIELD_NAME, ICHAR_NAME,ICHAR_DATA_TYPE  from CBS_ICHAR_ICLASS_LINK,CBS_ITEM_CHAR_MSTR " +
                            " where CBS_ICHAR_ICLASS_LINK.ICHAR_ID=CBS_ITEM_CHAR_MSTR.ICHAR_ID " +
                            " and IS_GROUPING_FIELD=1 " +
                            " and ITEM_CLASS_ID=" + iObjectID;

                }
                else if (iObjType == 1 && iObjectID > 0)
                {
                    // The item's class is reached through CBS_ITEM_DETAILS, so an item with no
                    // details row yields no characteristics.
                    sSql[0] = "*,SELECT IL.ICHAR_ID,ICHAR_FIELD_NAME, ICHAR_NAME, SEQUENCE_NO,CI.ITEM_CLASS_ID " +
                        " FROM CBS_ITEM_DETAILS CI INNER JOIN CBS_ICHAR_ICLASS_LINK IL " +
                        " ON CI.ITEM_CLASS_ID=IL.ITEM_CLASS_ID " +
                        " INNER JOIN CBS_ITEM_CHAR_MSTR CM ON IL.ICHAR_ID=CM.ICHAR_ID " +
                        " WHERE CI.ITEM_ID=" + iObjectID + " Order by SEQUENCE_NO";
                    sSql[1] = "*,SELECT * FROM CBS_ITEM_DETAILS WHERE ITEM_ID=" + iObjectID;
                    // The left joins keep certificates that have no type-2 attachment, leaving
                    // ATTACH_IDOC_ID and DOC_NO null for them.
                    sSql[2] = "*,Select IC.CERT_ID,CERT_CODE, CERT_NAME,CERT_STATUS,ATTACH_IDOC_ID,WEIGHTAGE,DI.DOC_NO,TEMPLATE_FILE_ID, " +
                        " CASE CERT_STATUS WHEN 0 THEN 'Not Attached' WHEN 1 THEN 'Attached' WHEN 2 THEN 'Punched' END AS ATTACH_TYPE, " +
                        " CL.CERT_REFERENCE_TYPE, CASE CL.CERT_REFERENCE_TYPE WHEN 0 THEN 'Single' WHEN 1 THEN 'Multiple' END AS CERT_TYPE " +
                        " FROM CBS_ITEM_CERTIFICATES IC INNER JOIN CBS_CERTIFICATES_MSTR CM ON IC.CERT_ID=CM.CERT_ID " +
                        " LEFT JOIN CBS_ITEM_CERT_ATTACHMENTS CA ON CA.ITEM_ID=IC.ITEM_ID AND IC.CERT_ID=CA.CERT_ID AND ATTACH_TYPE=2 " +
                        " LEFT JOIN CBS_CERTIFICATE_ICLASS_LINK CL ON IC.ITEM_CLASS_ID=CL.ITEM_CLASS_ID AND IC.CERT_ID=CL.CERT_ID " +
                        " LEFT JOIN DOC_INFO DI ON CA.ATTACH_IDOC_ID=DI.IDOC_ID " +
                        " WHERE  IC.ITEM_ID=" + iObjectID;

                }
                // A result other than 1 turns sErr into an exception, so the failure path always
                // ends in the message box below.
                iRet = oTools.GetData(oTools.Native, sSql, ref oDsClass, ref sErr);
                if (iRet != 1) throw new Exception(sErr);
                return iRet;

            }
            catch (Exception C)
            {
                MessageBox.Show(C.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return -1;
            }
        }

        /// <summary>
        /// Reserves iNextIDsCount consecutive IDs from a counter column and returns the first
        /// through iNextStartID. For example, with 100 stored and a count of 5, iNextStartID
        /// becomes 100, the column is set to 105, and 100 to 104 are the caller's. If the column is
        /// null or empty, the caller's incoming iNextStartID is used as the start.
        /// </summary>
        public int Get_Set_Of_Next_IDs(string sTable, string sField, int iNextIDsCount, ref int iNextStartID)
        {
            try
            {
                DataSet oDsTemp = new DataSet();
                string[] sSql = new string[1];
                string[] sSqlUpd = new string[1];
                string sErr = string.Empty;
                int iRet = -1;
                int iNextID = 0;
                sSql[0] = "*,Select " + sField + " from " + sTable;
                iRet = oTools.GetData(oTools.Native, sSql, ref oDsTemp, ref sErr);
                if (iRet != 1)
                    return -1;
                // Only the first row is read. A null, empty or missing value leaves iNextStartID
                // unchanged rather than resetting it to zero.
                if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0 && oDsTemp.Tables[0].Rows[0][sField] != DBNull.Value)
                    if (oDsTemp.Tables[0].Rows[0][sField].ToString() != "")
                        iNextStartID = Convert.ToInt32(oDsTemp.Tables[0].Rows[0][sField].ToString());
                iNextID = iNextStartID + iNextIDsCount;
                // The same array is reused for the update. The statement has no WHERE clause, so
                // every row of sTable receives the new value.
                sSql[0] = "Update " + sTable + " set " + sField + " = " + iNextID;
                // A failed update returns -1 without a message, but iNextStartID has already been
                // changed by the read above.
                iRet = oTools.ExecuteSQL(oTools.Native, sSql, ref sSqlUpd, ref sErr);
                if (iRet != 1)
                {
                    return -1;
                }
                return 1;
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return -1;
            }
        }

        //To get Item Certificate details
        public int GetItemCertificates(int iItemId, ref DataSet oDsCertDetails, ref string sErr)
        {
            string[] sSql = new string[1];
            try
            {
                sErr = "";
                // Status 0 to 3 map to Planned, Printed, Attached and Punched here, which differ
                // from the labels the item query in Get_Class_Char_Cert_Details gives the same
                // column. ATTACHMENT_ID is included so a row can be traced to its type-2
                // attachment.
                sSql[0] = "*,Select IC.CERT_ID,CERT_CODE, CERT_NAME,CERT_STATUS,ATTACH_IDOC_ID,WEIGHTAGE,DI.DOC_NO,TEMPLATE_FILE_ID,CA.ATTACHMENT_ID, " +
                        " CASE CERT_STATUS WHEN 0 THEN 'Planned' WHEN 1 THEN 'Printed' WHEN 2 THEN 'Attached' WHEN 3 THEN 'Punched' END AS ATTACH_TYPE, " +
                        " CL.CERT_REFERENCE_TYPE, CASE CL.CERT_REFERENCE_TYPE WHEN 0 THEN 'Single' WHEN 1 THEN 'Multiple' END AS CERT_TYPE " +
                        " FROM CBS_ITEM_CERTIFICATES IC INNER JOIN CBS_CERTIFICATES_MSTR CM ON IC.CERT_ID=CM.CERT_ID " +
                        " LEFT JOIN CBS_ITEM_CERT_ATTACHMENTS CA ON CA.ITEM_ID=IC.ITEM_ID AND IC.CERT_ID=CA.CERT_ID AND ATTACH_TYPE=2 " +
                        " LEFT JOIN CBS_CERTIFICATE_ICLASS_LINK CL ON IC.ITEM_CLASS_ID=CL.ITEM_CLASS_ID AND IC.CERT_ID=CL.CERT_ID " +
                        " LEFT JOIN DOC_INFO DI ON CA.ATTACH_IDOC_ID=DI.IDOC_ID " +
                        " WHERE  IC.ITEM_ID=" + iItemId;

                iRet = oTools.GetData(oTools.Native, sSql, ref oDsCertDetails, ref sErr);
                if (iRet != 1) throw new Exception(sErr);
                // The loaded rows are marked unchanged, so HasChanges and GetChanges on this
                // DataSet report only edits made after loading.
                oDsCertDetails.AcceptChanges();
                return iRet;
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return -1;
            }
            finally
            {
                // Only the local array reference is dropped; the DataSet already given to the
                // caller is unaffected.
                sSql = null;
            }
        }



        //To get Item Related Documents
        public int GetItemRelatedDocuments(int iItemID, ref DataSet oDsItemDocs, ref string sErr)
        {
            try
            {
                sErr = "";
                string[] sSql = new string[3];
                // Only type-3 attachments are listed, each joined to its DOC_INFO row for number
                // and description.
                sSql[2] = "*,SELECT CA.ATTACHMENT_ID,CA.ATTACH_IDOC_ID,DI.DOC_NO,DI.DOC_DESCRIPTION " +
                " FROM CBS_ITEM_CERT_ATTACHMENTS CA INNER JOIN DOC_INFO DI ON CA.ATTACH_IDOC_ID=DI.IDOC_ID " +
                " WHERE CA.ATTACH_TYPE=3 AND CA.ITEM_ID=" + iItemID;
                iRet = oTools.GetData(oTools.Native, sSql, ref oDsItemDocs, ref sErr);
                if (iRet != 1) throw new Exception(sErr);
                return iRet;
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return -1;
            }
        }

        //To get Item Punch List
        public int GetItemPunchList(int iItemID, int iCertId, ref DataSet oDsItemDocs, ref string sErr)
        {
            try
            {
                sErr = "";
                string[] sSql = new string[1];
                // Type-1 attachments point at FILE_INDEX rather than DOC_INFO, and the stored
                // original file name is exposed as FILE_NAME.
                sSql[0] = "*,SELECT CA.ATTACHMENT_ID,CA.ATTACH_IDOC_ID,ORIGINAL_FILE_NAME AS FILE_NAME " +
                " FROM CBS_ITEM_CERT_ATTACHMENTS CA INNER JOIN FILE_INDEX FI ON CA.ATTACH_IDOC_ID=FI.FILE_ID " +
                " WHERE CA.ATTACH_TYPE=1 AND CA.CERT_ID=" + iCertId + " AND CA.ITEM_ID=" + iItemID;
                iRet = oTools.GetData(oTools.Native, sSql, ref oDsItemDocs, ref sErr);
                if (iRet != 1) throw new Exception(sErr);
                return iRet;
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return -1;
            }
        }

        //Gets the Certificates Usage in the CBS
        public int GetCertificateUsage(int iItemID, int iParentNodeId, int iCertID, int iItmClassID, int iCBSId, bool blnDisplyOnly, ref DataSet oDsCertificates, ref string sErr)
        {
            oDsCertificates.Clear();
            sErr = string.Empty;
            string[] sSql = new string[1];
            DataSet DsCertUsage = new DataSet();
            string sFieldName = string.Empty;
            try
            {
                if (blnDisplyOnly)
                {
                    // Arguments go in the order CBS ID, item ID, certificate ID, class ID.
                    sSql[0] = "*,GET_ITEM_CERTIFICATE_USAGE " + iCBSId + "," + iItemID + "," + iCertID + "," + iItmClassID;
                    iRet = oTools.GetData(oTools.Native, sSql, ref oDsCertificates, ref sErr);
                    if (iRet != 1) throw new Exception(sErr);
                }
                else
                {
                    // Only links with CERT_REFERENCE_TYPE 1, which the certificate queries label
                    // Multiple, are searched for a grouping characteristic through GROUP_CHAR_ID.
                    sSql[0] = "*,SELECT CICM.ICHAR_FIELD_NAME AS FILED_NAME FROM CBS_ITEM_CHAR_MSTR CICM INNER JOIN CBS_CERTIFICATE_ICLASS_LINK CCIL" +
                    " ON CICM.ICHAR_ID=CCIL.GROUP_CHAR_ID WHERE CCIL.ITEM_CLASS_ID=" + iItmClassID + " AND CCIL.CERT_ID=" + iCertID + " AND CERT_REFERENCE_TYPE=1";
                    iRet = oTools.GetData(oTools.Native, sSql, ref DsCertUsage, ref sErr);
                    if (iRet != 1) throw new Exception(sErr);
                    if (DsCertUsage != null && DsCertUsage.Tables.Count > 0)
                    {
                        // With no matching link, sFieldName stays empty and the sibling query
                        // below is used.
                        if (DsCertUsage.Tables[0].Rows.Count > 0)
                            sFieldName = DsCertUsage.Tables[0].Rows[0]["FILED_NAME"].ToString();
                        sSql[0] = "";
                        // For example, if the grouping field is a column named AREA and the item
                        // has AREA = 'X', every item node whose AREA is 'X' and whose parent is a
                        // type-0 node is returned. This branch is not limited to iCBSId.
                        if (!sFieldName.Equals(string.Empty))
                        {
                            // The characteristic's stored field name is used directly as a
                            // CBS_ITEM_DETAILS column, both in the match and in the subquery that
                            // reads the item's own value.
                            sSql[0] = "*,SELECT CL.NODE_ID " +
                        " FROM CBS_LEVELS CL  INNER JOIN CBS_ITEM_DETAILS ID ON CL.NODE_ID=ID.ITEM_ID " +
                        " INNER JOIN CBS_LEVELS CL2 ON CL.PARENT_NODE_ID=CL2.NODE_ID AND CL2.NODE_TYPE=0 " +
                        " WHERE CL.NODE_TYPE=2 AND CL.LINK_REF_TYPE=0 AND ID." + sFieldName + "=( SELECT " + sFieldName + " FROM CBS_ITEM_DETAILS WHERE ITEM_ID=" + iItemID + ") ";
                        }
                        else
                        {
                            // Without a grouping field, the result is the nodes in the given CBS
                            // that share the item's parent and carry the same certificate, which
                            // includes the item itself if it has that certificate.
                            sSql[0] = "*,SELECT CL.CBS_LEVELS_ID,CL.NODE_ID,CL.PARENT_NODE_ID,CL.NODE_NAME," +
                            "  CL.NODE_TYPE  FROM CBS_LEVELS CL INNER JOIN CBS_ITEM_CERTIFICATES IC ON CL.NODE_ID=IC.ITEM_ID" +
                            "  WHERE IC.CERT_ID=" + iCertID + " AND CL.LINK_REF_TYPE=0" +
                            " AND CL.PARENT_NODE_ID=(select PARENT_NODE_ID from CBS_LEVELS " +
                            " where NODE_ID=" + iItemID + " and LINK_REF_TYPE=0) AND CL.CBS_ID=" + iCBSId;
                        }
                        iRet = oTools.GetData(oTools.Native, sSql, ref oDsCertificates, ref sErr);
                        if (iRet != 1) throw new Exception(sErr);
                    }
                }
                // If the lookup returned no table, the second query is skipped and the 1 from the
                // lookup is returned with oDsCertificates left empty.
                return iRet;
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return -1;
            }
            finally
            {
                sSql = null;
            }

        }

        //Get the the Item Usage in the CBS
        public int GetItemUsage(int iItemID, int iCBSId, ref DataSet oDsItems, ref string sErr)
        {
            oDsItems.Clear();
            sErr = string.Empty;
            string[] sSql = new string[1];
            try
            {
                sSql[0] = "*,GET_ITEM_USAGE " + iCBSId + "," + iItemID;
                iRet = oTools.GetData(oTools.Native, sSql, ref oDsItems, ref sErr);
                if (iRet != 1) throw new Exception(sErr);
                return iRet;
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return -1;
            }
            finally
            {
                sSql = null;
            }
        }
    }
}
