/*
 * Works over one shared Shared.Tools instance for CBS data. It removes nodes and items from the
 * CBS_LEVELS hierarchy, then re-groups or deletes the parent groups left behind. It also hands out
 * new ids, reads the server date, stores a file and indexes it in FILE_INDEX, keeps a per-login
 * search history in an XML cache file, opens the template mapping dialog and computes a local
 * maximum id. The constructor must run first, because every database, message and logging call
 * goes through the stored oTools. SecurityTools is built from that same instance. GetClassCharID
 * reads and writes the fields sSql, iRet and sErr, while ItemRemove and GetDate declare locals
 * with the same names that hide them.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;


namespace CertificationBreakdownStructure
{
    public partial class Tools
    {
        private Shared.Tools oTools;
        private string[] sSql;
        private string[] sStatus;
        /// <summary>
        /// Created in the constructor from the same oTools reference; ItemRemove uses it to refuse
        /// removal of nodes or items with punch list records attached.
        /// </summary>
        private SecurityTools oCBSSecTools;
        /// <summary>
        /// Only GetClassCharID writes these fields; ItemRemove, GetDate and CheckIsAssigned declare
        /// locals named iRet or sErr that shadow them, so those methods leave the fields untouched.
        /// </summary>
        private int iRet = -1;
        private string sErr = string.Empty;
        private string rsErr = string.Empty;
        private int iTotalRecordsAccepted = 0;
        private int iTotalRecordsRejected = 0;

        /// <summary>
        /// The reference is stored before SecurityTools is built, so both objects work through the
        /// same Shared.Tools instance.
        /// </summary>
        public Tools(ref Shared.Tools roTools)
        {
            this.oTools = roTools;
            this.oCBSSecTools = new SecurityTools(ref this.oTools);
        }

        public int CBSSecurity(string sLoginName, int iObjectId, string sRight, ref string rsEr)
        {
            int iRet = -1;

            try
            {
                if (iRet < 0)
                {
                    rsEr = "Failed to read CRMS access permissions. ERROR : ";
                }

            }
            catch (Exception excTools)
            {
                try
                {
                    oTools.ErrorLog(excTools.ToString(), excTools.Message, "", "Tools", "CertificationBreakdownStructure");
                }
                catch { }
            }
            return iRet;
        }

        /// <summary>
        /// Node types 0 and 1 are tree nodes; node type 2 is an item, either its own row
        /// (iLINK_REF_TYPE 0) or a link row under a group (iLINK_REF_TYPE 1). The result is 1 after
        /// the deletes run, -1 on a punch list refusal or any exception (message in sErr), and 0
        /// when a later regrouping query does not return 1. The method calls itself to delete a
        /// group that has lost its last item.
        /// </summary>
        public int ItemRemove(int iLINK_REF_TYPE, int iCBSLevelID, int iNodeType, int iItemId, int iCBSId, ref string sErr)
        {
            string[] OutBuffer = new string[3];
            string[] AErrMsg = new string[1];
            string[] mSql = new string[5];
            string[] CBSsql = new string[5];
            int iRet = 1;
            string[] PSQL = new string[3];
            string[] sSQL_3 = new string[3];
            DataSet ds = new DataSet();
            DataSet ds_2 = new DataSet();
            DataSet ds_3 = new DataSet();
            int iPARENT_NODE_ID = 0;
            int iCBS_LEVEL_ID = 0;
            int iInsertCount = 0;
            string iNODE_CODE_parent = string.Empty;


            try
            {
                // Results are read by position: ds.Tables[0] comes from mSql[0], which holds the
                // parent id and node code of the exact row being removed, and ds.Tables[2] from
                // mSql[2].
                mSql[0] = "*,SELECT PARENT_NODE_ID,NODE_CODE FROM CBS_LEVELS WHERE NODE_ID = " + iItemId + " AND CBS_ID=" + iCBSId + " and  CBS_LEVELS_ID=" + iCBSLevelID;
                mSql[1] = "*, Select * from CBS_LEVELS where NODE_ID=" + iItemId + " and LINK_REF_TYPE=0 and CBS_ID=" + iCBSId + " and NODE_TYPE=2 ";

                // For a whole item, mSql[2] fetches every node that holds a link row of this item,
                // so each of those groups can be refreshed or dissolved after the delete. For a
                // single link, it fetches only the parent's node type. For node types 0 and 1,
                // mSql[2] stays null.
                if ((iNodeType == 2) && (iLINK_REF_TYPE == 0))
                {
                    mSql[2] = "*,SELECT * FROM CBS_LEVELS WHERE NODE_ID in (SELECT PARENT_NODE_ID FROM CBS_LEVELS WHERE NODE_ID = " + iItemId + " AND CBS_ID=" + iCBSId + " and LINK_REF_TYPE=1 )  AND CBS_ID=" + iCBSId;
                }
                else if (iNodeType == 2 && iLINK_REF_TYPE == 1)
                {
                    mSql[2] = "*, select NODE_TYPE FROM CBS_LEVELS WHERE CBS_ID=" + iCBSId + " AND NODE_ID= ( SELECT PARENT_NODE_ID FROM CBS_LEVELS WHERE NODE_ID = " + iItemId + " AND CBS_ID=" + iCBSId + " and  CBS_LEVELS_ID=" + iCBSLevelID + ")";
                }

                if (oTools.GetData(oTools.Native, mSql, ref ds, ref sErr) < 0) throw new Exception(sErr);
                // When no row matches or the parent is null, iPARENT_NODE_ID stays 0 and the
                // parent code stays empty, and the later percentage updates receive 0.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows[0]["PARENT_NODE_ID"] != DBNull.Value)
                    {
                        iPARENT_NODE_ID = Convert.ToInt32(ds.Tables[0].Rows[0]["PARENT_NODE_ID"].ToString());
                        iNODE_CODE_parent = ds.Tables[0].Rows[0]["NODE_CODE"].ToString();
                    }
                }

                CBSsql = new string[5];
                if (iNodeType == 2)
                {
                    if (iLINK_REF_TYPE == 0)
                    {
                        bool IsUsed = true;
                        // IsUsed starts as true, so the item is deleted only when the check
                        // explicitly reports false.
                        iRet = oCBSSecTools.IsRecord_PunchList_Attached(iCBSId, iItemId, ref IsUsed, ref sErr);
                        if (IsUsed)
                        {
                            sErr = WMsg.MsgManager.GetMessage("M_6354");
                            return -1;
                        }

                        // These deletes filter on item and CBS id but not on level id, so every
                        // row of the item in this CBS goes, link rows included. The attachment
                        // delete filters on item id alone.
                        CBSsql[0] = "DELETE FROM CBS_LEVELS WHERE NODE_ID =" + iItemId + " and CBS_ID=" + iCBSId;
                        CBSsql[1] = "DELETE FROM CBS_ITEM_DETAILS WHERE ITEM_ID = " + iItemId + " and CBS_ID=" + iCBSId;
                        CBSsql[2] = "DELETE FROM CBS_ITEM_CERTIFICATES WHERE ITEM_ID = " + iItemId + " and CBS_ID=" + iCBSId;
                        CBSsql[3] = "DELETE FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID =" + iItemId;

                    }
                    else if (iLINK_REF_TYPE == 1)
                    {
                        CBSsql[0] = "DELETE FROM CBS_LEVELS WHERE NODE_ID =" + iItemId + " and CBS_ID=" + iCBSId + " and CBS_LEVELS_ID=" + iCBSLevelID;
                    }
                }

                // Children are counted before the punch list check, but a non-zero count is only
                // acted on afterwards, so a type 1 node with attached punch list records reports
                // M_6265 even when it also has children.
                if (iNodeType == 0 || iNodeType == 1)
                {
                    PSQL[0] = "*,SELECT count(PARENT_NODE_ID) FROM CBS_LEVELS WHERE PARENT_NODE_ID = " + iItemId + " AND CBS_ID=" + iCBSId;
                    if (oTools.GetData(oTools.Native, PSQL, ref ds_3, ref sErr) < 0) throw new Exception(sErr);

                    if (iNodeType == 1)
                    {
                        bool IsUsed = true;
                        iRet = oCBSSecTools.IsRecord_PunchList_Attached(iCBSId, iItemId, ref IsUsed, ref sErr);
                        if (IsUsed)
                        {
                            sErr = WMsg.MsgManager.GetMessage("M_6265");
                            return -1;
                        }
                    }

                    if (ds_3 != null && ds_3.Tables.Count > 0 && ds_3.Tables[0].Rows.Count > 0 && Convert.ToInt32(ds_3.Tables[0].Rows[0][0].ToString()) > 0)
                    {
                        // The message thrown here reaches the caller through the catch below as
                        // sErr, with a return of -1.
                        throw new Exception("Child Nodes available for this node. Please delete all the child nodes and try again.");
                    }

                    CBSsql[0] = " DELETE FROM CBS_LEVELS WHERE NODE_ID =" + iItemId + " and CBS_ID=" + iCBSId;
                    CBSsql[1] = " DELETE FROM CBS_NODE_CERTIFICATES WHERE NODE_ID = " + iItemId + " AND CBS_ID = " + iCBSId;

                }

                // CBSsql has five slots, and those not filled stay null. Only a return of exactly
                // -1 aborts. Any other result counts as deleted, so iInsertCount becomes the
                // normal return of 1.
                iRet = oTools.ExecuteSQL(oTools.Native, CBSsql, ref AErrMsg, ref sErr);
                if (iRet == -1) throw new Exception(sErr);
                iInsertCount = 1;


                // Removing a tree node or a whole item changes what its parent contains, so the
                // parent's percentage is recalculated. Removing a single link is handled in the
                // regrouping block below instead.
                if (iNodeType == 0 || iNodeType == 1)
                {
                    iRet = UpdateNodePercentage(iPARENT_NODE_ID, iCBSId, 0, ref sErr);
                }

                if (iNodeType == 2 && iLINK_REF_TYPE == 0)
                {
                    iRet = UpdateNodePercentage(iPARENT_NODE_ID, iCBSId, 0, ref sErr);
                }

                if (iNodeType == 2)
                {
                    int PID;
                    int myglobalid;
                    // Here ds_2.Tables[0] is the parent row and ds_2.Tables[1] counts the items
                    // still under that parent. The link row is already deleted at this point, so
                    // the count excludes it.
                    if (iLINK_REF_TYPE == 1)
                    {
                        PID = 0;
                        OutBuffer[0] = "*, Select * from CBS_LEVELS where NODE_ID=" + iPARENT_NODE_ID + " and CBS_ID=" + iCBSId;
                        OutBuffer[1] = "*, Select count(*) CNT from CBS_LEVELS where PARENT_NODE_ID=" + iPARENT_NODE_ID + " and CBS_ID=" + iCBSId + " and NODE_TYPE=2 ";

                        iRet = oTools.GetData(oTools.Native, OutBuffer, ref ds_2, ref sErr);
                        // The link row is already gone when this returns 0; only the regrouping is
                        // skipped.
                        if (iRet != 1) return 0;

                        if (ds_2 != null && ds_2.Tables.Count > 0 && ds_2.Tables[0].Rows.Count > 0)
                        {
                            // A parent of node type 0 is a plain tree node: its percentage is
                            // recalculated, item positions are rearranged and the method returns 1
                            // without any grouping work.
                            if (ds_2.Tables[0].Rows[0]["NODE_TYPE"] != DBNull.Value && Convert.ToInt32(ds_2.Tables[0].Rows[0]["NODE_TYPE"].ToString()) == 0)
                            {
                                UpdateNodePercentage(Convert.ToInt32(ds_2.Tables[0].Rows[0]["NODE_ID"].ToString()), iCBSId, 0, ref sErr);
                                ArrangeItem_GrpPosition(iItemId, iCBSId);
                                return 1;
                            }
                            else
                            {
                                PID = iPARENT_NODE_ID;//POINTS TO PARENT FOR GROUPING   
                                iCBS_LEVEL_ID = Convert.ToInt32(ds_2.Tables[0].Rows[0]["CBS_LEVELS_ID"].ToString());
                                // A group whose own parent is null is left as it is.
                                if (ds_2.Tables[0].Rows[0]["PARENT_NODE_ID"] == DBNull.Value) return 1;
                                else
                                    PID = Convert.ToInt32(ds_2.Tables[0].Rows[0]["PARENT_NODE_ID"].ToString());

                                // Example: removing the last link under group 40, whose parent is
                                // 10, gives CNT 0. The recursive call ItemRemove(0, levelOf40, 1,
                                // 40, cbs) then deletes group 40 and updates the percentage of 10.
                                // With items remaining, ArrangeGroupLevel_Del gets 40, 10 and the
                                // node code read at the start.
                                if (ds_2.Tables[1].Rows.Count > 0)
                                {
                                    if (ds_2.Tables[1].Rows[0]["CNT"] != DBNull.Value && Convert.ToInt32(ds_2.Tables[1].Rows[0]["CNT"].ToString()) > 0)
                                    {
                                        ArrangeGroupLevel_Del(iPARENT_NODE_ID, PID, iNODE_CODE_parent, iCBSId, ref sErr);
                                    }
                                    else
                                    {
                                        ItemRemove(0, iCBS_LEVEL_ID, 1, iPARENT_NODE_ID, iCBSId, ref sErr);
                                    }
                                }
                                else
                                {
                                    ItemRemove(0, iCBS_LEVEL_ID, 1, iPARENT_NODE_ID, iCBSId, ref sErr);
                                }
                            }
                        }
                    }
                    else
                    {

                        // In this branch the buffer order is reversed: ds_2.Tables[0] is the item
                        // count and ds_2.Tables[1] is the group row. Each group that held a link
                        // of the deleted item is either refreshed (node type 0), deleted through
                        // recursion when no items remain, or rearranged.
                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[2].Rows.Count > 0)
                        {
                            myglobalid = 0;
                            if (ds.Tables[2].Rows.Count > 0)
                            {
                                foreach (DataRow S in ds.Tables[2].Rows)
                                {
                                    if ((S["NODE_TYPE"] != DBNull.Value && Convert.ToInt32(S["NODE_TYPE"].ToString()) == 0))
                                    {
                                        UpdateNodePercentage(Convert.ToInt32(S["NODE_ID"].ToString()), iCBSId, 0, ref sErr);
                                    }
                                    else
                                    {
                                        myglobalid = Convert.ToInt32(S["NODE_ID"].ToString());
                                        OutBuffer[0] = "*, Select count(*) CNT from CBS_LEVELS where PARENT_NODE_ID=" + S["NODE_ID"].ToString() + " and CBS_ID=" + iCBSId + " and NODE_TYPE=2 ";
                                        OutBuffer[1] = "*, Select * from CBS_LEVELS where NODE_ID=" + S["NODE_ID"].ToString() + " and CBS_ID=" + iCBSId;

                                        iRet = oTools.GetData(oTools.Native, OutBuffer, ref ds_2, ref sErr);
                                        if (iRet != 1) return 0;
                                        if (ds_2 != null && ds_2.Tables.Count > 0 && ds_2.Tables[0].Rows.Count > 0 && ds_2.Tables[1].Rows.Count > 0)
                                        {
                                            if (ds_2.Tables[0].Rows[0]["CNT"] != DBNull.Value && Convert.ToInt32(ds_2.Tables[0].Rows[0]["CNT"].ToString()) == 0)
                                            {
                                                iCBS_LEVEL_ID = Convert.ToInt32(ds_2.Tables[1].Rows[0]["CBS_LEVELS_ID"].ToString());
                                                ItemRemove(0, iCBS_LEVEL_ID, 1, myglobalid, iCBSId, ref sErr);

                                                // After the emptied group is removed, the loop moves
                                                // to the next group, so ArrangeGroupLevel_Del is not
                                                // called for it.
                                                continue;
                                            }
                                        }

                                        // ArrangeGroupLevel_Del receives iNODE_CODE_parent, which
                                        // mSql[0] read from the removed item's own row, not from
                                        // this group.
                                        PID = Convert.ToInt32(ds_2.Tables[1].Rows[0]["PARENT_NODE_ID"].ToString());
                                        ArrangeGroupLevel_Del(myglobalid, PID, iNODE_CODE_parent, iCBSId, ref sErr);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception E)
            {
                // Any exception, including the child-node message and failed queries, becomes -1
                // with the exception message in sErr; the finally block still runs for the early
                // returns inside the try.
                iRet = -1;
                sErr = E.Message;
                return iRet;
            }
            finally
            {
                mSql = null;
                CBSsql = null;
            }

            return iInsertCount;
        }

        /// <summary>
        /// Get the unique ID Number
        /// </summary>
        /// <param name="Field">Data Field Name in the table</param>
        /// <param name="Table">Table Name</param>
        /// <param name="NextID">Returns the unique Number</param>
        /// <param name="ErrorOnFailure">Error Log if failed.</param>
        public int Get_NextCBSObject_ID(string Field, string Table, ref int NextID, ref string ErrorOnFailure)
        {
            try
            {
                string[] SQL = new string[1];
                DataSet ds_CBSObject = new DataSet();

                // Field and Table are placed into the GET_NEXT_ID command text as given, with no
                // quoting.
                SQL[0] = "*, GET_NEXT_ID " + Field + ", " + Table + "";

                if (oTools.ExecSQLOutOfTrans(SQL[0], ref ds_CBSObject, ref ErrorOnFailure) < 1)
                    throw new Exception(ErrorOnFailure);
                // A missing table, no row or a blank first cell is treated as missing
                // configuration, so NextID is changed only when a non-blank value comes back; a
                // non-numeric value fails the conversion and returns -1.
                if (ds_CBSObject == null || ds_CBSObject.Tables.Count == 0 || ds_CBSObject.Tables[0].Rows.Count == 0 || ds_CBSObject.Tables[0].Rows[0][0].ToString().Trim().Equals(""))
                    throw new Exception("Failed to generate new object id, configuration settings are missing");
                NextID = Convert.ToInt32(ds_CBSObject.Tables[0].Rows[0][0].ToString());
                return 1;
            }
            catch (Exception excGetID)
            {
                ErrorOnFailure = excGetID.Message;
                return -1;
            }
        }

        public static int ConvertIntoInt(Object o)
        {
            try
            {
                // The value goes through ToString first, so 12 and "12" both give 12, while 12.5
                // gives "12.5" and fails. A null argument fails too, and every failure is rethrown
                // as a plain Exception that keeps only the message.
                return Convert.ToInt32(o.ToString());
            }
            catch (Exception E)
            {
                throw new Exception(E.Message);
            }
        }


        public string GetDate()
        {
            int iRet = 0;
            string sErr = "";
            string sDate = "";


            try
            {
                // Any result other than 1, or any exception, falls back to the local clock as
                // yyyy/MM/dd HH:mm; the server value is returned exactly as received, without
                // reformatting.
                iRet = oTools.GetDate(ref sDate, ref sErr);
                if (iRet != 1) throw new Exception("");
                return sDate;
            }
            catch
            {
                sDate = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm");
                return sDate;
            }



        }

        public int CheckIsAssigned(int iClass, ref string sErr)
        {
            int iRet = 1;
            return iRet;
        }

        /// <summary>
        /// Returns 1 and sets riFileID on success. On a handled failure it returns -1 and leaves
        /// riFileID unchanged. A missing source file gives the M_3603 message, and a failed server
        /// date read throws out of the method because it sits before the try.
        /// </summary>
        public int Add_File(ref int riFileID, string vsFilePath, ref string rsErr)
        {
            int ret = -1;
            int iNextFileID = 0;
            int iFileId = -1;
            string sTString = "";
            string strFileNameOnly = "";
            string[] sSQL = new string[1];
            string[] sErrMsg = new string[1];
            int GenoKey = 0;
            WBizLogics.cDocument CDocumentObject = new WBizLogics.cDocument();
            DataSet DS = new DataSet();

            if (!File.Exists(vsFilePath))
            {
                rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3603"), 2020144, true);
                return iFileId;
            }

            ret = oTools.GetDate(ref sTString, ref rsErr);
            if (!(ret == 1))
            {
                throw new Exception("Failed to get server date.");
            }

            sTString = Convert.ToDateTime(sTString).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
            try
            {
                //Get the next file id
                if (riFileID <= 0)
                {
                    // A positive riFileID is reused as the file id; otherwise a fresh one comes
                    // from NEXT_FILE_ID in CONFIG_DOC.
                    ret = oTools.GetNextID("NEXT_FILE_ID", "CONFIG_DOC", ref iNextFileID, ref rsErr);

                    if (ret < 1)
                        throw new Exception(rsErr);
                }
                else iNextFileID = riFileID;

                strFileNameOnly = Path.GetFileName(vsFilePath);

                // 120 - save only the 120 characters in the dbase as max characters
                if (strFileNameOnly.Length > 120)
                {
                    // split name and extenton from the path
                    string extension = Path.GetExtension(vsFilePath);
                    strFileNameOnly = Path.GetFileNameWithoutExtension(vsFilePath);
                    // Only the base name is cut, and the extension is added back, so the stored
                    // name can exceed 120 characters. Example: a 118-character base plus ".docx"
                    // is 123 characters, so the check passes, Math.Min keeps all 118 characters
                    // and the result is 123 again.
                    strFileNameOnly = strFileNameOnly.Substring(0, Math.Min(120, strFileNameOnly.Length));
                    strFileNameOnly += extension;
                }

                int FileID = -1;
                if (iNextFileID > 0)
                {
                    // FileID stays -1 when no positive id was obtained, and it is passed to
                    // GetGenoKey and Save as-is.
                    FileID = iNextFileID;
                }
              
                //Get will create the geno key
                try
                {

                    // The geno key is stored on oTools only on GENERIC_SUCCESS; any exception here
                    // is logged and the save continues.
                    if (CDocumentObject.GetGenoKey(0, FileID, ref GenoKey, ref rsErr) == WBizLogics.CEnum.ReturnCodes.GENERIC_SUCCESS)
                    {
                        oTools.GenoKey = GenoKey;
                    }
                }
                catch (Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "", "DocumentTools", "Utilities");
                    }
                    catch { }
                }

                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                // Save receives FileID by ref, and the FILE_INDEX row uses FileID as it stands
                // afterwards, while the PDF request and riFileID use iNextFileID.
                ret = oFileManager.Save(ref FileID,vsFilePath, ref rsErr, false, Shared.NucleusEnumerators.Document.DocumentType.SCADA_MEDIA);
                if (ret < 1)
                    throw new Exception(rsErr);

                // CompileSQL is applied to the file name before it is placed between quotes in the
                // insert.
                sSQL[0] = "Insert into FILE_INDEX (FILE_ID, ORIGINAL_F_NAME) Values(" + FileID + ", '" + oTools.CompileSQL(strFileNameOnly) + "')";

                ret = oTools.ExecuteSQL(oTools.Native, sSQL, ref sErrMsg, ref rsErr);
                if (ret != 1)
                {
                    return iFileId;
                }

                // The per-statement result in sErrMsg[0] must convert to 1. A null entry converts
                // to 0 and is treated as failure with the M_5831 message.
                if (Convert.ToInt32(sErrMsg[0]) != 1)
                {
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5831"), 2020145, true);
                    return iFileId;
                }

                // The result of the PDF request does not change the outcome; its message lands in
                // the class field sErr, not in rsErr.
                oTools.CreatePDFRequest(iNextFileID, 1, ref sErr);

            }
            catch (Exception excAddFile)
            {
                // Any exception in the save steps is logged under DocumentTools and returns -1, so
                // riFileID keeps its incoming value.
                rsErr = excAddFile.Message;
                try
                {
                    oTools.ErrorLog(excAddFile.ToString(), excAddFile.Message, "", "DocumentTools", "Utilities");
                }
                catch { }
                return iFileId;
            }

            riFileID = iNextFileID;
            iFileId = 1;

            return iFileId;

        }

        #region SearchCombo
        public void SaveSearchCombo(ToolStripComboBox SourceComboBox, SearchModule ModuleName)
        {
            try
            {
                // Contains checks the untrimmed text, but the cache stores the trimmed value while
                // the combo gets the untrimmed one. Errors from either step are swallowed.
                if (!SourceComboBox.Items.Contains(SourceComboBox.Text))
                {
                    Save_SearchValueToCache(SourceComboBox.Text.Trim().ToString(), ModuleName);
                    SourceComboBox.Items.Add(SourceComboBox.Text);
                }
            }
            catch { }
        }

        public void FillSearchCombo(ToolStripComboBox ComboBoxToFill, SearchModule ModuleName)
        {
            try
            {
                // The combo is cleared first, so it ends up empty when the cache file is missing
                // or unreadable.
                ComboBoxToFill.Items.Clear();
                ArrayList alTempItems = Get_SearchValueFromCache(ModuleName);
                if (alTempItems.Count == 0) return;

                for (int i = 0; i < alTempItems.Count; i++)
                {
                    ComboBoxToFill.Items.Add(alTempItems[i].ToString());
                }
            }
            catch { }
        }


        public ArrayList Get_SearchValueFromCache(SearchModule eSearchModule)
        {
            ArrayList alSearchValue = new ArrayList(0);
            try
            {
                // A missing cache file throws inside the try and is swallowed, so the caller gets
                // an empty list rather than an error.
                string stXMLFileName = oTools.ApplicationPath + "\\Cache\\CurrentSearchValues.XML";

                if (!File.Exists(stXMLFileName))
                    throw new Exception(oTools.GetMessage("Cash file doesnot exists", 1500000, true));

                DataSet dsSearchValue = new DataSet();
                dsSearchValue.ReadXml(stXMLFileName, XmlReadMode.ReadSchema);

                // Single quotes in the login are doubled for the filter syntax, and a null login
                // matches ''. Only rows for the current login and the given module are returned,
                // in file order.
                string sFilter = "LOGIN_NAME = '" + (oTools.LoginName ?? "").Replace("'", "''") + "' AND SEARCH_MODULE = " + (int)eSearchModule;
                DataRow[] drArr = dsSearchValue.Tables[0].Select(sFilter);

                foreach (DataRow dr in drArr)
                {
                    alSearchValue.Add(dr["SEARCH_VALUE"].ToString());
                }

            }
            catch { }
            return alSearchValue;
        }

        /// <summary>
        ///         To Save Search String In Cache
        /// </summary>
        /// <param name="sValue"></param>
        /// <param name="eSearchModule"></param>
        public void Save_SearchValueToCache(string sValue, SearchModule eSearchModule)
        {
            try
            {
                DataSet dsSearch = null;
                string stXMLFileName = oTools.ApplicationPath + "\\Cache\\CurrentSearchValues.XML";

                // The Cache folder and an empty file with its schema are created on first use, so
                // the read below always has a table to add to.
                if (!Directory.Exists(Path.GetDirectoryName(stXMLFileName)))
                    Directory.CreateDirectory(Path.GetDirectoryName(stXMLFileName));

                if (!File.Exists(stXMLFileName))
                {
                    //Create DataSet Schema and Save
                    dsSearch = new DataSet();

                    dsSearch.Tables.Add();
                    dsSearch.Tables[0].Columns.Add("SEARCH_VALUE", typeof(string));
                    dsSearch.Tables[0].Columns.Add("LOGIN_NAME", typeof(string));
                    dsSearch.Tables[0].Columns.Add("SEARCH_MODULE", typeof(int));
                    // The key is value, login and module together, so the same text may be stored
                    // once per login and module.
                    dsSearch.Tables[0].PrimaryKey = new DataColumn[] { dsSearch.Tables[0].Columns["SEARCH_VALUE"], 
                                                                       dsSearch.Tables[0].Columns["LOGIN_NAME"],
                                                                       dsSearch.Tables[0].Columns["SEARCH_MODULE"]};
                    dsSearch.AcceptChanges();
                    dsSearch.WriteXml(stXMLFileName, XmlWriteMode.WriteSchema);
                }

                //Load XML to Dataset
                dsSearch = null;
                // Reading with ReadSchema restores the primary key saved with the file, which the
                // duplicate check on Rows.Add depends on.
                dsSearch = new DataSet();
                dsSearch.ReadXml(stXMLFileName, XmlReadMode.ReadSchema);

                //Adding New Row
                DataRow drSearch = dsSearch.Tables[0].NewRow();

                //Set Row Values
                drSearch["SEARCH_VALUE"] = sValue;
                drSearch["LOGIN_NAME"] = oTools.LoginName;
                drSearch["SEARCH_MODULE"] = (int)eSearchModule;

                // A row that repeats an existing value, login and module pair makes Rows.Add
                // throw; the catch swallows it and the file is not rewritten.
                dsSearch.Tables[0].Rows.Add(drSearch);
                dsSearch.AcceptChanges();
                dsSearch.WriteXml(stXMLFileName, XmlWriteMode.WriteSchema);
            }

            catch { }
        }
        #endregion

        #region mapping_templates

        public int MapCertificateTemplate(int riCERT_ICLASS_LINK_ID, ref string rsErr)
        {
            int ret = -1;
            int iCurRecordID = 0;
            string sProject = string.Empty;

            try
            {
                // A non-positive link id gives -1 with the "Link not Saved" message. Otherwise the
                // dialog runs modally and the method returns 1, whatever the user does in it.
                if (riCERT_ICLASS_LINK_ID <= 0)
                {
                    throw new Exception("Link not Saved");
                }

                frmCBSTemplateCharMapDetails oCBSTemplateCharMapDetails = new frmCBSTemplateCharMapDetails(ref oTools, riCERT_ICLASS_LINK_ID);
                oCBSTemplateCharMapDetails.ShowDialog();

                ret = 1;
            }
            catch (Exception excMapBreakdownAttributes)
            {
                ret = -1;
                rsErr = excMapBreakdownAttributes.Message;
            }

            return ret;
        }

        /// <summary>
        /// Uses the class fields sSql, iRet and sErr rather than locals. It returns GetData's
        /// result or -1 on failure. When no row matches, riClassID and riCertID keep the caller's
        /// values.
        /// </summary>
        private int GetClassCharID(int riCERT_ICLASS_LINK_ID, ref int riClassID, ref int riCertID, ref string rsErr)
        {
            sSql = new string[1];
            DataSet ds_class = new DataSet();
            sErr = string.Empty;

            try
            {
                sSql[0] = " SELECT   ITEM_CLASS_ID, CERT_ID, CERT_REFERENCE_TYPE FROM  CBS_CERTIFICATE_ICLASS_LINK WHERE     CERT_ICLASS_LINK_ID = "
                        + riCERT_ICLASS_LINK_ID;

                if ((iRet = oTools.GetData(oTools.Native, sSql, ref ds_class, ref sErr)) < 0)
                    throw new Exception(sErr);

                if (ds_class != null && ds_class.Tables.Count > 0 && ds_class.Tables[0].Rows.Count > 0)
                {
                    riClassID = Convert.ToInt32(ds_class.Tables[0].Rows[0]["ITEM_CLASS_ID"].ToString());
                    riCertID = Convert.ToInt32(ds_class.Tables[0].Rows[0]["CERT_ID"].ToString());
                }
            }
            catch (Exception excGetClassCharID)
            {
                iRet = -1;
                rsErr = excGetClassCharID.Message;
            }
            return iRet;
        }
        #endregion mapping_templates
        /// <summary>
        /// Gets the maximum ID plus one
        /// </summary>
        public int Get_Local_MaxId(DataTable oDtSourceTable, string sFldName, string sRowFiliter)
        {
            // The source table is copied, so the row filter never touches the caller's view. No
            // rows, or only nulls, gives 1; otherwise the maximum plus one, so values 3, 7 and 5
            // give 8. A bad field name or filter, or a fractional maximum such as 7.5, gives -1.
            int iMaxValue = 0;
            try
            {
                DataTable dt = oDtSourceTable.Copy();

                if (sRowFiliter != "")
                    dt.DefaultView.RowFilter = sRowFiliter;

                DataTable NewTable = dt.DefaultView.ToTable();

                if (NewTable.Compute("Max(" + sFldName + ")", "").ToString() == "")
                    iMaxValue = 1;
                else
                    iMaxValue = Convert.ToInt32(NewTable.Compute("Max(" + sFldName + ")", "").ToString()) + 1;

                return iMaxValue;
            }
            catch
            {
                return -1;
            }

        }

        public int GetGroupField(int iClassID, ref string iGroupFieldName)
        {
            try
            {
                return 1;
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return -1;
            }
        }

    }
}
