/*
 * Records certificate print results, attaches scanned or supplied certificate files as new
 * documents, and credits item progress. Save_Print_Details marks each certificate in a print batch
 * as "Not Printed". Update_Print_Details then records each result, and Is_Last_Print_Success
 * reports whether any row is left at zero. For attachments, AttachScannedCertificates goes through
 * every file in a chosen folder: it reads the barcode and resolves the class. It adds the file
 * through AddCertificateToWrench, which uses GetDefaultGeneaology and GetRevisionSeries, then
 * links and credits the certificate and moves the file to a subfolder. Most methods return 1 on
 * success and -1 on failure, and report errors through ref strings or the shared sErr and iRet
 * fields.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Utilities;

namespace CertificationBreakdownStructure
{
    public partial class Tools
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for example
        /// it's becomes it''s. Null becomes an empty string through Convert.ToString.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Forces the value to a whole number before it goes into SQL. Non-numeric text or DBNull
        /// throws, which ends the batch being built in the caller's try block. The invariant
        /// culture keeps the digits free of group separators.
        /// </summary>
        private static string SqlNumber(object value)
        {
            return Convert.ToInt64(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 if any CBS_PRINT_DTL row for this CBS still has IS_PRINTED = 0, and 1 if none
        /// do. For example, two such rows give a count of 2 and a result of 0. Any gateway failure
        /// returns -1 and leaves rsErr unchanged, because the message goes to the shared sErr
        /// field.
        /// </summary>
        public int Is_Last_Print_Success(int riCBSId, ref string rsErr)
        {
            string sWhere;
            WBizLogics.CEnum.ReturnCodes iret1 = WBizLogics.CEnum.ReturnCodes.Exception;
            WBizLogics.CEnum.ReturnCodes iret2 = WBizLogics.CEnum.ReturnCodes.Exception;
            int iCount = 0;
            try
            {
                sWhere = " CBS_ID = " + riCBSId + " AND  IS_PRINTED = 0 ";
                // The count is written into iCount only when the gateway call succeeds. A failure
                // is turned into an exception so that the catch returns -1.
                iret1 = WBizLogics.CAccessGateway.GetCount("CBS_PRINT_DTL", sWhere, ref iCount, ref sErr);
                if (iret1 != WBizLogics.CEnum.ReturnCodes.Success)
                {
                    throw new Exception(sErr);
                }
                if (iCount > 0)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            catch (Exception ex)
            {
                return -1;
            }
        }


        /// <summary>
        /// Records the result of printing one certificate. An empty sErrorDesc marks the row
        /// printed (1) and clears its error; any other text marks it failed (-1) and stores the
        /// text. The CBS id is compared as a quoted literal.
        /// </summary>
        public int Update_Print_Details(string sCBSId, string sCertNo, string sErrorDesc, ref string rsErr)
        {

            string[] sSql = new string[3];
            string[] sErr = new string[3];
            WBizLogics.CEnum.ReturnCodes iret = WBizLogics.CEnum.ReturnCodes.Exception;
            WBizLogics.CEnum.ReturnCodes iret1 = WBizLogics.CEnum.ReturnCodes.Exception;
            try
            {
                // Only string.Empty counts as success here; a null description takes the failure
                // branch, and SqlText turns it into an empty error text.
                if (sErrorDesc == string.Empty)
                {
                    sSql[0] = "UPDATE  CBS_PRINT_DTL SET IS_PRINTED =1,ERROR_DESC = null WHERE  CBS_ID = '" + SqlText(sCBSId) + "' AND CERT_NO = '" + SqlText(sCertNo) + "'";
                }
                else
                {
                    sSql[0] = "UPDATE  CBS_PRINT_DTL SET IS_PRINTED =-1, ERROR_DESC ='" + SqlText(sErrorDesc) + "' WHERE  CBS_ID = '" + SqlText(sCBSId) + "' AND CERT_NO = '" + SqlText(sCertNo) + "'";
                }

                // Both certificate tables get CERT_STATUS 1, whether printing succeeded or failed.
                // Rows already at status 2 are left unchanged.
                sSql[1] = "UPDATE  CBS_ITEM_CERTIFICATES SET CERT_STATUS =1 WHERE  CBS_ID = '" + SqlText(sCBSId) + "' AND CERT_NO = '" + SqlText(sCertNo) + "' and CERT_STATUS <> 2";
                sSql[2] = "UPDATE  CBS_NODE_CERTIFICATES SET CERT_STATUS =1 WHERE  CBS_ID = '" + SqlText(sCBSId) + "' AND CERT_NO = '" + SqlText(sCertNo) + "' and CERT_STATUS <> 2";

                // The three statements go to the gateway as one array. Per-statement messages come
                // back in the local sErr array, and the overall message in the shared field.
                iret1 = WBizLogics.CAccessGateway.ExecuteSQL(sSql, ref sErr, ref this.sErr);

                if (iret1 != WBizLogics.CEnum.ReturnCodes.Success)
                {
                    throw new Exception(this.sErr);
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
            return 1;
        }





        /// <summary>
        /// Prepares a print batch so that every certificate in it starts as "Not Printed" until
        /// Update_Print_Details reports otherwise. The arrays are sized before the try block, so
        /// the dataset and its first table must exist. An empty first table builds nothing and
        /// still returns 1.
        /// </summary>
        public int Save_Print_Details(DataSet roDsPrintInfo, ref string rsErr)
        {

            // One slot is reserved for the reset statement and one for each row. For example,
            // three rows give four statements: slot 0 resets the batch and slots 1 to 3 handle the
            // rows.
            string[] sSql = new string[roDsPrintInfo.Tables[0].Rows.Count + 1];
            string[] sErr = new string[roDsPrintInfo.Tables[0].Rows.Count + 1];
            WBizLogics.CEnum.ReturnCodes iret = WBizLogics.CEnum.ReturnCodes.Exception;
            WBizLogics.CEnum.ReturnCodes iret1 = WBizLogics.CEnum.ReturnCodes.Exception;
            int i = 0;
            int iCBSId = 0;

            try
            {
                if (roDsPrintInfo != null && roDsPrintInfo.Tables.Count > 0 && roDsPrintInfo.Tables[0].Rows.Count > 0)
                {
                    // The CBS id for the reset comes only from the first row, so every row in the
                    // batch is expected to share it.
                    iCBSId = Convert.ToInt32(roDsPrintInfo.Tables[0].Rows[0]["CBS_ID"].ToString());
                    // Rows from an earlier failed print (-1) go back to 0 and lose their error
                    // text. The per-row statements that follow then mark this batch's certificates
                    // -1 again.
                    sSql[i] = "UPDATE CBS_PRINT_DTL SET IS_PRINTED =0,ERROR_DESC=null WHERE  CBS_ID = " + iCBSId + " AND IS_PRINTED =-1 ";
                    i++;

                    foreach (DataRow drRow in roDsPrintInfo.Tables[0].Rows)
                    {
                        // An upsert per certificate, with CERT_NAME matched against CERT_NO. An
                        // existing row is set to -1 with a "(display name) - Not Printed" text; a
                        // missing one is inserted with the same values.
                        sSql[i] = "IF EXISTS(SELECT CERT_NO FROM CBS_PRINT_DTL WHERE  CBS_ID = " + SqlNumber(drRow["CBS_ID"]) + " AND CERT_NO = '" + SqlText(drRow["CERT_NAME"]) + "' )" +
                            "  UPDATE CBS_PRINT_DTL SET IS_PRINTED = -1,ERROR_DESC = '(" + SqlText(drRow["DISP_CERT_NAME"].ToString()) + ") - Not Printed '   WHERE CBS_ID = " + SqlNumber(drRow["CBS_ID"]) + " AND CERT_NO = '" + SqlText(drRow["CERT_NAME"]) + "'" +
                            "  ELSE " +
                            "INSERT INTO  CBS_PRINT_DTL (" +
                            "CBS_ID,CERT_ID,CERT_NO,CATEGORY,ITEM_CHAR_NODE_ID,IS_PRINTED,ERROR_DESC) " +
                            "VALUES ( " + SqlNumber(drRow["CBS_ID"]) + "," + SqlNumber(drRow["CERT_ID"]) + ",'" + SqlText(drRow["CERT_NAME"]) + "'," +
                            SqlNumber(drRow["CATEGORY"]) + "," + SqlNumber(drRow["ITEM_CHAR_NODE_ID"]) + ",-1, '(" + SqlText(drRow["DISP_CERT_NAME"].ToString()) + ") - Not Printed ')";

                        i++;
                    }
                    iret1 = WBizLogics.CAccessGateway.ExecuteSQL(sSql, ref sErr, ref this.sErr);
                    if (iret1 != WBizLogics.CEnum.ReturnCodes.Success)
                    {
                        throw new Exception(this.sErr);
                    }
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Finds the genealogy key and numbering template for a CBS item class, with a fallback
        /// chain. It uses CBS_SETTINGS first, then CBS_ITEM_CLASS_MSTR, then CONFIG_CBS, and each
        /// value is taken from the first source that has it. For example, if the settings give key
        /// 5 with no template and the class master gives template 7, the result is (5, 7) and
        /// CONFIG_CBS is never read. Values found nowhere stay -1.
        /// </summary>
        public int GetDefaultGeneaology(int iCBSId, int iItemClassId, ref int iGenoKey, ref int iNumTmplId, ref string sErr)
        {
            string[] sSql = new string[3];
            int iRes = 1;
            System.Data.DataSet oDs = new System.Data.DataSet();

            try
            {
                // The three queries are sent together. The code expects one result table per
                // query, in the same order, at Tables[0] to Tables[2].
                sSql[0] = "*,SELECT GENO_KEY,NUM_GEN_TMPL FROM CBS_SETTINGS WHERE CBS_ID=" + iCBSId + " AND ITEM_CLASS_ID=" + iItemClassId;
                sSql[1] = "*,SELECT GENO_KEY,NUM_GEN_TMPL FROM CBS_ITEM_CLASS_MSTR WHERE ITEM_CLASS_ID=" + iItemClassId;
                sSql[2] = "*,SELECT GENO_KEY,CBS_NUM_TEMPLATE FROM CONFIG_CBS";
                // The -1 values mark "not yet found" for the checks below and are what the caller
                // sees if no source has a value.
                iGenoKey = -1;
                iNumTmplId = -1;
                iRes = oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr);
                if (iRes == 1 && oDs != null && oDs.Tables.Count > 0)
                {
                    if (oDs.Tables[0].Rows.Count > 0)
                    {
                        if (oDs.Tables[0].Rows[0]["GENO_KEY"].ToString() != string.Empty)
                            iGenoKey = Convert.ToInt32(oDs.Tables[0].Rows[0]["GENO_KEY"].ToString());
                        if (oDs.Tables[0].Rows[0]["NUM_GEN_TMPL"].ToString() != string.Empty)
                            iNumTmplId = Convert.ToInt32(oDs.Tables[0].Rows[0]["NUM_GEN_TMPL"].ToString());
                    }

                    // Later sources only fill values still at -1, so a value found earlier is
                    // never replaced.
                    if (iGenoKey == -1 || iNumTmplId == -1)
                    {
                        if (oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                        {
                            if (oDs.Tables[1].Rows[0]["GENO_KEY"].ToString() != string.Empty && iGenoKey == -1)
                                iGenoKey = Convert.ToInt32(oDs.Tables[1].Rows[0]["GENO_KEY"].ToString());
                            if (oDs.Tables[1].Rows[0]["NUM_GEN_TMPL"].ToString() != string.Empty && iNumTmplId == -1)
                                iNumTmplId = Convert.ToInt32(oDs.Tables[1].Rows[0]["NUM_GEN_TMPL"].ToString());
                        }

                        if (iGenoKey == -1 || iNumTmplId == -1)
                        {
                            if (oDs.Tables.Count > 2 && oDs.Tables[2].Rows.Count > 0)
                            {
                                if (oDs.Tables[2].Rows[0]["GENO_KEY"].ToString() != string.Empty && iGenoKey == -1)
                                    iGenoKey = Convert.ToInt32(oDs.Tables[2].Rows[0]["GENO_KEY"].ToString());
                                // The configuration table names the template column
                                // CBS_NUM_TEMPLATE rather than NUM_GEN_TMPL.
                                if (oDs.Tables[2].Rows[0]["CBS_NUM_TEMPLATE"].ToString() != string.Empty && iNumTmplId == -1)
                                    iNumTmplId = Convert.ToInt32(oDs.Tables[2].Rows[0]["CBS_NUM_TEMPLATE"].ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                iRes = -1;
                sErr = ex.Message;
            }
            finally
            {
                oDs = null;
                sSql = null;
            }

            return iRes;

        }

        /// <summary>
        /// Adds a file as an approved document and returns its new document id in iDocID. The steps
        /// are: server timestamp, genealogy and number template, order id, title, new document id,
        /// revision series, generated document number, stored file, and the DOC_INFO insert with
        /// level fields. If the insert batch fails, the stored file is deleted again. Any failure
        /// returns -1 and sets iDocID to -1.
        /// </summary>
        public int AddCertificateToWrench(string sFilePath, int iCBSId, int iOrderId, int iCertId, int iItemClassID,
            string sCertCode, string sCertDescr, ref int iDocID, ref string rsErr)
        {
            string[] sSql = new string[2];
            string[] sErrArr = new string[2];
            int iRes = -1;
            System.Data.DataSet oDsTmpl = new System.Data.DataSet();
            DataSet oDsNum = new DataSet();
            DataSet oDsCert = new DataSet();
            int iGenoID = -1;
            int iNumTmprtID = -1;
            FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);
            DocumentTools oDL = new DocumentTools(ref oTools);
            NumberGenerator.NumberGen oNum = new NumberGenerator.NumberGen(ref oTools);
            int iFileID = -1;
            int iRevSries = -1;
            int iRevNo = -1;
            string sUserRevno = string.Empty;
            string sCertNumber = string.Empty;
            string sFile = string.Empty;
            string sFileExt = string.Empty;
            string sDocTitle = string.Empty;
            string sCurrDate = string.Empty;
            int iFolderID = 0;


            try
            {
                //get the server date with time
                iRes = oTools.GetDate(ref sCurrDate, ref rsErr);
                if (iRes != 1)
                {
                    throw new Exception("Failed to get server date.");
                }
                // Reformats the server time with an en-US culture into year/month/day and 24-hour
                // time, and the same string fills every created, edited and released timestamp
                // below.
                sCurrDate = (Convert.ToDateTime(sCurrDate).ToString("yyyy/MM/dd HH:mm",
                    System.Globalization.CultureInfo.CreateSpecificCulture("en-US")));
                //get the default genealogy
                iRes = this.GetDefaultGeneaology(iCBSId, iItemClassID, ref iGenoID, ref iNumTmprtID, ref sErr);
                if (iRes == -1) throw new Exception(rsErr);
                // A genealogy key is required. A missing numbering template is allowed, because
                // number generation falls back to the module path below.
                if (iGenoID <= 0) throw new Exception("Default genealogy not specified.");
                sFileExt = System.IO.Path.GetExtension(sFilePath).ToUpper().Trim();
                sFile = System.IO.Path.GetFileName(sFilePath);
                // An order id of 0 means "take it from the CBS header". If the lookup fails or
                // finds nothing, the document is saved with order id -2.
                if (iOrderId == 0)
                {
                    oDsCert.Clear();
                    sSql[0] = "*,SELECT ORDER_ID FROM CBS_HEADER WHERE CBS_ID=" + iCBSId;
                    iRes = oTools.GetData(oTools.Native, sSql, ref oDsCert, ref rsErr);
                    if (iRes == -1 || oDsCert == null || oDsCert.Tables.Count == 0 || oDsCert.Tables[0].Rows.Count == 0
                        || oDsCert.Tables[0].Rows[0]["ORDER_ID"].ToString() == string.Empty) iOrderId = -2;
                    else iOrderId = Convert.ToInt32(oDsCert.Tables[0].Rows[0]["ORDER_ID"].ToString());
                }

                // Certificate code and name are read from the master only when the caller gave
                // neither. A CERT_ID of -1 skips the lookup, and the title then falls back to the
                // file name.
                if (sCertCode == string.Empty && sCertDescr == string.Empty && iCertId != -1)
                {
                    oDsCert.Clear();
                    sSql[0] = "*,SELECT CERT_CODE,CERT_NAME FROM CBS_CERTIFICATES_MSTR WHERE CERT_ID=" + iCertId;
                    iRes = oTools.GetData(oTools.Native, sSql, ref oDsCert, ref rsErr);
                    if (iRes != -1 && oDsCert != null && oDsCert.Tables.Count > 0 && oDsCert.Tables[0].Rows.Count > 0)
                    {
                        sCertCode = oDsCert.Tables[0].Rows[0]["CERT_CODE"].ToString();
                        sCertDescr = oDsCert.Tables[0].Rows[0]["CERT_NAME"].ToString();
                    }
                }

                // Title rule: code-name when both are present, whichever one exists otherwise,
                // else the file name.
                sDocTitle = sFile;
                if (sCertCode != string.Empty && sCertDescr != string.Empty)
                    sDocTitle = sCertCode + "-" + sCertDescr;
                else if (sCertCode != string.Empty && sCertDescr == string.Empty)
                    sDocTitle = sCertCode;
                else if (sCertCode == string.Empty && sCertDescr != string.Empty)
                    sDocTitle = sCertDescr;

                //get the next number
                iRes = oDL.Get_NextDocumentObjectID(ref iDocID, ref sErr);
                if (iRes == -1) throw new Exception(sErr);

                //get rev series
                iRes = this.GetRevisionSeries(iGenoID, ref iRevSries, ref iRevNo, ref sUserRevno, ref sErr);
                if (iRes == -1) throw new Exception(sErr);

                // A positive template id numbers the document from that template. Otherwise it is
                // numbered by the drawing-creation module, through an overload that takes no
                // boolean flag.
                if (iNumTmprtID > 0)
                {
                    iRes = oNum.Generate(iNumTmprtID, "TEMPLATE", System.Type.Missing, ref sCertNumber, ref sErr, oDsTmpl, false, ref oDsNum, ref iFolderID);
                }
                else
                {
                    iRes = oNum.Generate(Convert.ToInt32(Shared.NucleusEnumerators.Nucleus_Objects
                        .CREATE_DRAWING), "MODULE", System.Type.Missing, ref sCertNumber, ref sErr, oDsTmpl, ref oDsNum, ref iFolderID);
                }

                if (iRes == -1) throw new Exception(sErr);
                // A successful call that produces no number is still treated as a failure, because
                // DOC_NO cannot be empty.
                if (sCertNumber == string.Empty) throw new Exception("Failed to generate document number.");

                //save the file
                iRes = oFM.Save(ref iFileID, sFilePath, ref sErr, false, Shared.NucleusEnumerators.Document.DocumentType.FILE);
                // Here only results of 1 or more count as success, unlike the -1 checks used
                // elsewhere in this method.
                if (iRes < 1) throw new Exception(sErr);

                //save the document
                sSql[0] = "INSERT INTO DOC_INFO (" +
                    "IDOC_ID, INT_REV_NO, IS_EMPTY_FILE, DOC_NO," +
                     "REV_NO_VALUE, DOC_DESCRIPTION,  " +
                     "FILE_ID, SHEET_NO, NO_OF_SHEETS, DOC_STATUS,   " +
                     "ORDER_ID, SRV_ID, CREATED_BY, CREATED_ON, LAST_EDITED_BY, LAST_EDITED_ON," +
                    "RELEASED_BY, RELEASED_ON, REV_SERIES_ID," +
                    "GENO_KEY,REV_NO_INDEX  " +
                    ") Values(" + iDocID + ", " + iRevNo + ", 0, '" + oTools.CompileSQL(sCertNumber) + "'," +
                    "'" + SqlText(sUserRevno) + "','" + oTools.CompileSQL(sDocTitle) + "'," +
                    "" + iFileID + ", 1,1, " + (int)Shared.NucleusEnumerators.WFStatusIDS.APPROVED + ", " +
                    "" + iOrderId + ", " + oTools.ServerID + ", '" + oTools.CompileSQL(oTools.LoginName.ToString()) + "', '" + sCurrDate + "', '" + oTools.CompileSQL(oTools.LoginName.ToString()) + "', '" + sCurrDate + "', '" + oTools.CompileSQL(oTools.LoginName.ToString()) + "', '" + sCurrDate + "', " +
                    "" + iRevSries + "," + iGenoID + "," + iRevNo + ")";

                sSql[1] = "UPDATE_LEVEL_FIELDS " + iGenoID + "," + (int)Shared.NucleusEnumerators.IntegrationTypes.DOCUMENT + "," + iDocID;
                iRes = oTools.ExecuteSQL(oTools.Native, sSql, ref sErrArr, ref rsErr);
                if (iRes == -1)
                {
                    // The file stored earlier is removed so that no file is left without a
                    // document. The delete result is not checked.
                    if (iFileID > 0) oFM.Delete(iFileID, ref sErr);
                    throw new Exception(rsErr);
                }

                // Logging, the PDF request and the number-status update run after the document
                // exists. Their results do not change the success value of 1.
                oTools.WriteLog(Shared.Enumerators.LogOperations.INSERT_OCCURED,
                    Shared.Enumerators.Objects.Document, iDocID, iRevNo, 0, "Document Added", ref sErr);
                oTools.CreatePDFRequest(iFileID, 1, ref sErr);
                iRes = oNum.Update_Status(oDsNum);
                rsErr = WMsg.MsgManager.GetMessage("M_5500");
                iRes = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                iRes = -1;
                iDocID = -1;
            }
            finally
            {
                sSql = null;
                oDsCert = null;
                oFM = null;
                oDL = null;
                oNum = null;
                oDsTmpl = null;
            }
            return iRes;
        }

        /// <summary>
        /// Finds the revision series and the first revision for a genealogy key. The query orders
        /// by internal revision number and takes the top row, so the lowest revision in the series
        /// is used. The genealogy's document level is tried first, then the series in CONFIG_DOC.
        /// Outputs are only overwritten when a row has a value, so the caller's starting values (-1
        /// from AddCertificateToWrench) remain if nothing is found.
        /// </summary>
        private int GetRevisionSeries(int iGenoKey, ref int iRevId, ref int iRevNo, ref string sUserRevno, ref string sErr)
        {
            string[] sSql = new string[2];
            int iRes = 1;
            DataSet oDs = new DataSet();

            try
            {
                sSql[0] = "*, SELECT TOP 1 DP_LEVEL_DOC.REVISION_SERIES_ID, REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO," +
                    "REV_SERIES_DTL_MSTR.INTERNAL_REV_NO FROM  DP_LEVEL_DOC INNER JOIN REV_SERIES_HDR_MST " +
                    "ON DP_LEVEL_DOC.REVISION_SERIES_ID = REV_SERIES_HDR_MST.REV_SERIES_ID INNER JOIN " +
                    "REV_SERIES_DTL_MSTR ON REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID " +
                    "WHERE DP_LEVEL_DOC.GENO_KEY=" + iGenoKey + " ORDER BY REV_SERIES_DTL_MSTR.INTERNAL_REV_NO";

                sSql[1] = "*, SELECT TOP 1 REV_SERIES_HDR_MST.REV_SERIES_ID, REV_SERIES_DTL_MSTR.INTERNAL_REV_NO," +
                    " REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR,REV_SERIES_HDR_MST " +
                    "WHERE REV_SERIES_DTL_MSTR.REV_SERIES_ID= (SELECT ISNULL(REV_SERIES_ID,0)  AS ICOUNT " +
                    "FROM CONFIG_DOC) " +
                    "AND  REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID  " +
                    "ORDER BY REV_SERIES_DTL_MSTR.INTERNAL_REV_NO";

                iRes = oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr);
                if (iRes == -1) throw new Exception(sErr);
                if (oDs == null || oDs.Tables.Count == 0)
                    throw new Exception("Failed to get revision series.");
                // An empty first table is not an error; it just leaves iRevId at its starting
                // value, and that triggers the fallback.
                if (oDs.Tables[0].Rows.Count > 0)
                {
                    if (oDs.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString() != string.Empty)
                        iRevId = Convert.ToInt32(oDs.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString());
                    if (oDs.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString() != string.Empty)
                        iRevNo = Convert.ToInt32(oDs.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString());
                    sUserRevno = oDs.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                }

                // The fallback is decided only by the series id. A level row with a series but an
                // empty revision number does not fall back.
                if (iRevId == -1)
                {
                    //now get the rev series id set in the document configuration
                    if (oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                    {
                        if (oDs.Tables[1].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                            iRevId = Convert.ToInt32(oDs.Tables[1].Rows[0]["REV_SERIES_ID"].ToString());
                        if (oDs.Tables[1].Rows[0]["INTERNAL_REV_NO"].ToString() != string.Empty)
                            iRevNo = Convert.ToInt32(oDs.Tables[1].Rows[0]["INTERNAL_REV_NO"].ToString());
                        sUserRevno = oDs.Tables[1].Rows[0]["EXTERNAL_REV_NO"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                iRes = -1;
            }
            finally
            {
                sSql = null;
                oDs = null;
            }

            return iRes;
        }

        /// <summary>
        /// Asks the user for a folder and runs every file in it through the attach steps. Files
        /// that are attached, or rejected at the barcode steps, are moved into subfolders created
        /// there; the subfolder paths are returned. The two counters are added to, not reset, so
        /// the caller sets their starting values. Any failure outside the per-file loop is rethrown
        /// as a new exception, so the caller gets an exception rather than -1.
        /// </summary>
        public int AttachScannedCertificates(ref DataSet oDs, ref int iTotalRecordsAccepted, ref int iTotalRecordsRejected, ref string rsAttachPath, ref string rsRejectedPath, ref string rsErr)
        {
            iRet = -1;
            sErr = string.Empty;
            int iDocId = 0;
            string sFolderName = string.Empty;
            string sAcceptedPath = string.Empty;
            string sRejectedPath = string.Empty;
            string sAttachPath = string.Empty;
            // Gives ReadFilesFromFolder a one-table dataset with a FILENAME column to fill.
            DataSet oFolderContents = new DataSet();
            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn("FILENAME", typeof(System.String));
            dt.Columns.Add(dc);
            oFolderContents.Tables.Add(dt);
            oFolderContents.AcceptChanges();

            string sFilePath = string.Empty;

            try
            {
                iRet = GetFolderName(ref sFolderName, ref sErr);
                if (iRet < 0) throw new Exception(sErr);
                // An empty folder name means nothing was selected and aborts the whole run.
                // Otherwise the user is told that files will be moved.
                if (sFolderName != string.Empty)
                {
                    string sMsg = "All files in the folder will be scanned certificates & after process then will be moved to subfolders";
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    string sMsg = "Not folder selected. Process Aborted";
                    throw new Exception(sMsg);
                }

                iRet = CreateSubFolders(sFolderName, ref sAcceptedPath, ref sAttachPath, ref sRejectedPath, ref sErr);
                if (iRet < 0) throw new Exception(sErr);
                rsAttachPath = sAttachPath;
                rsRejectedPath = sRejectedPath;
                iRet = ReadFilesFromFolder(sFolderName, ref oFolderContents, ref sErr);
                if (iRet < 0) throw new Exception(sErr);
                if (oFolderContents.Tables[0].Rows.Count <= 0) throw new Exception("No records available in the folder.");
                // Each file is handled in its own try block, so one file's failure shows a message
                // and the loop goes on to the next file.
                foreach (DataRow drFolderContents in oFolderContents.Tables[0].Rows)
                {
                    try
                    {
                        string sBarcode = string.Empty;
                        sFilePath = drFolderContents["FILENAME"].ToString();
                        iRet = ScanBarcode(sFilePath, ref sBarcode, ref sErr);
                        if (iRet < 0)
                        {
                            // A file whose barcode cannot be read is moved to the rejected folder,
                            // but the rejected count is not increased.
                            MoveFile(sFilePath, sFolderName, sRejectedPath);
                            continue;
                        }
                        string sDrawnBy = string.Empty;
                        int iCBSId = 0;
                        int iItemId = 0;
                        int iNodeId = 0;
                        int iClassId = 0;
                        iRet = ValidateBarcode(sBarcode, ref sDrawnBy, ref iCBSId, ref iItemId, ref iNodeId, ref sErr);
                        if (iRet < 0)
                        {
                            MoveFile(sFilePath, sFolderName, sRejectedPath);
                            iTotalRecordsRejected = iTotalRecordsRejected + 1;
                            continue;
                        }

                        // The node id from the barcode is passed as the item id for the class
                        // lookup. A failure here and at the later continue points leaves the file
                        // where it is, and neither counter changes.
                        iRet = GetClassId(ref iClassId, iCBSId, iNodeId, ref sErr);
                        if (iRet < 0) continue;
                        int iDocumentId = 0;
                        // iDocId is still 0, so it goes in as the order id and
                        // AddCertificateToWrench reads the order from the CBS header. The
                        // barcode's item id goes in as the certificate id, and the certificate
                        // code and name are looked up from it.
                        iRet = AddCertificateToWrench(sFolderName + "\\" + System.IO.Path.GetFileName(sFilePath),
                            iCBSId, iDocId, iItemId, iClassId,
                                string.Empty, string.Empty, ref iDocumentId, ref sErr);
                        if (iRet < 0) continue;

                        iRet = AddDocToCBS(sDrawnBy, iDocumentId, iCBSId, iItemId, iNodeId, ref sErr);
                        if (iRet < 0) continue;

                        //need to update CBS progress also
                        iRet = UpdateCBSProgress(iItemId, iNodeId, ref sErr);
                        // Unlike the other steps, a progress failure throws. The inner catch then
                        // shows an error for this file and moves on.
                        if (iRet < 0) throw new Exception(sErr);

                        iRet = UpdateNodePercentage(iNodeId, iCBSId, 2, ref sErr);
                        if (iRet < 0) continue;

                        // Only files that pass every step are moved to the attach folder and
                        // counted as accepted.
                        MoveFile(sFilePath, sFolderName, sAttachPath);

                        iTotalRecordsAccepted = iTotalRecordsAccepted + 1;
                    }
                    catch (Exception ex)
                    {
                        string sMsg = "Error in adding file " + sFilePath.Trim() + ".";
                        MessageBox.Show(sMsg + WMsg.MsgManager.GetMessage("M_64") + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        continue;
                    }
                }
                iRet = 1;
            }
            catch (Exception ex)
            {
                iRet = -1;
                throw new Exception(ex.Message);
            }
            return iRet;

        }

        /// <summary>
        /// Reads ITEM_CLASS_ID for an item within a CBS. If no row matches, iClassID keeps the
        /// value passed in (0 from AttachScannedCertificates) and the result is still 1.
        /// </summary>
        private int GetClassId(ref int iClassID, int iCBSId, int iITEM_ID, ref string sErr)
        {
            iRet = 1;
            sErr = string.Empty;
            DataSet oDs = new DataSet();
            string[] sSQL = new string[1];
            try
            {
                sSQL[0] = "*,SELECT ITEM_CLASS_ID FROM CBS_ITEM_DETAILS WHERE ITEM_ID=" + iITEM_ID + " AND CBS_ID=" + iCBSId;
                iRet = oTools.GetData(oTools.Native, sSQL, ref oDs, ref sErr);
                if (iRet == -1) throw new Exception(sErr);
                // The first column of the first row is read by position, which is the only column
                // the query selects.
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    iClassID = Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString());
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
            }
            finally
            {
                sSQL = null;
                oDs = null;
            }
            return iRet;
        }

        /// <summary>
        /// Credits an item with the share of its class's total weight held by one certificate. The
        /// share is added to ITEM_PROGRESS, so each call adds it again. For example, a weight of 30
        /// out of 120 adds 30*100/120 = 25; integer division turns 25 out of 120 into 20. It uses
        /// the shared sSql field and replaces it with a one-statement array before the update.
        /// </summary>
        private int UpdateCBSProgress(int iCERT_ID, int iITEM_ID, ref string sErr)
        {
            iRet = -1;
            sErr = string.Empty;
            DataSet oDs = new DataSet();
            DataRow[] drRows;
            string[] sErrArr;
            int iProgress = 0;
            int iItemClassId = 0;
            sSql = new string[2];
            try
            {
                // The subquery adds up WEIGHTAGE per item class, and the join puts that total next
                // to every certificate link of the class. This gives each row its own weight and
                // its class total.
                sSql[0] = "*,SELECT     DERTABLE.ITEM_CLASS_ID, CBS_CERTIFICATE_ICLASS_LINK_1.CERT_ID, " +
                    "CBS_CERTIFICATE_ICLASS_LINK_1.WEIGHTAGE,  DERTABLE.TOTALWEIGHTAGE  FROM  " +
                    "(SELECT     ITEM_CLASS_ID, SUM(WEIGHTAGE) AS TOTALWEIGHTAGE  FROM          CBS_CERTIFICATE_ICLASS_LINK  " +
                    "GROUP BY ITEM_CLASS_ID) AS DERTABLE INNER JOIN  CBS_CERTIFICATE_ICLASS_LINK AS CBS_CERTIFICATE_ICLASS_LINK_1 ON   " +
                    "DERTABLE.ITEM_CLASS_ID = CBS_CERTIFICATE_ICLASS_LINK_1.ITEM_CLASS_ID ";
                sSql[1] = "*,select item_class_id from cbs_item_details where item_id = " + iITEM_ID;
                iRet = oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr);
                if (iRet < 0) throw new Exception(sErr);
                // If the item has no details row, Rows[0] throws, which the catch reports as -1.
                iItemClassId = Convert.ToInt32(oDs.Tables[1].Rows[0]["item_class_id"].ToString());
                // The certificate and class are matched in memory with a DataTable filter
                // expression. With no match, the progress stays 0 and nothing is updated.
                drRows = oDs.Tables[0].Select("ITEM_CLASS_ID = " + iItemClassId + " AND " +
                                              " CERT_ID = " + iCERT_ID);

                if (drRows.Length > 0)
                {
                    // A positive total is required before dividing, which prevents division by
                    // zero.
                    if (Convert.ToInt32(drRows[0]["TOTALWEIGHTAGE"].ToString()) > 0)
                    {
                        iProgress = Convert.ToInt32(drRows[0]["WEIGHTAGE"].ToString())
                            * 100 / Convert.ToInt32(drRows[0]["TOTALWEIGHTAGE"].ToString());
                    }
                }

                // Zero progress skips the update but still returns 1.
                if (iProgress > 0)
                {
                    sSql = new string[1];
                    sErrArr = new string[1];

                    sSql[0] = "UPDATE CBS_ITEM_DETAILS SET ITEM_PROGRESS = ITEM_PROGRESS + " + iProgress + " WHERE ITEM_ID = " + iITEM_ID;

                    iRet = oTools.ExecuteSQL(oTools.Native, sSql, ref sErrArr, ref sErr);
                    if (iRet < 0) throw new Exception(sErr);
                }
                iRet = 1;
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
            }
            return iRet;
        }
    }
}
