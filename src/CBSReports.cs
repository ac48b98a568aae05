/*
 * Builds a CBS status report as an Excel workbook. PrintCBSStatusReport asks for a target file and
 * loads levels, certificates and attachment counts through BasicDataStatusReport. ReOrganiseData
 * then narrows and reorders those rows, certificates are copied up to ancestor Level nodes, and
 * one sheet row per node is written through WrenchExcelLink before the file is saved.
 * FindMasterDetails supplies item classes, their characteristics and item detail rows. These
 * become a dropdown reference block at the right of the sheet, plus HLOOKUP formulas that show the
 * chosen characteristic in each item's name cell. The helpers share the sSql array and the iRet
 * field, so they depend on the order in which PrintCBSStatusReport calls them.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Windows.Forms;
using WMsg;
using Shared;
using AppLink;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// An instance wraps the caller's Shared.Tools, and its methods reuse the sSql and iRet fields,
    /// so calls on one instance must not overlap.
    /// </summary>
    class CBSReports
    {

        #region Private Variables

        /// <summary>
        /// Set once by the constructor and used for every database call, the file writability check
        /// and the message box title.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Query batch passed to oTools.GetData. BasicDataStatusReport writes into it without
        /// allocating, so PrintCBSStatusReport sizes it first, while the rollup loop and
        /// FindMasterDetails replace it with arrays of their own length.
        /// </summary>
        string[] sSql;
        /// <summary>
        /// Rebuilt from scratch for each query in BasicDataStatusReport, so no text carries from
        /// one query to the next.
        /// </summary>
        StringBuilder oStringBuilder;
        /// <summary>
        /// Shared result code. Each int helper resets it to -1 on entry, and PrintCBSStatusReport
        /// assigns its own final value last, so a helper's value does not become the report result.
        /// </summary>
        private int iRet = -1;
        string sErr = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Keeps the caller's Tools object; the ref parameter is only read, so the caller's
        /// variable is left as it was.
        /// </summary>
        public CBSReports(ref Shared.Tools roTools)
        {
            oTools = roTools;
        }

        #endregion
      
        #region PrintCBSStatusReport   
        /// <summary>
        /// To Print CBS Status Report.
        /// </summary>
        /// <param name="iCBS_ID">CBS ID.</param>        
        /// <returns></returns>
        public int PrintCBSStatusReport(int iCBS_ID, string sLevelCode, ref string sErr)
        {
            Tools oTool = new Tools(ref oTools);
            WrenchExcelLink objWEL = new WrenchExcelLink();
            WrenchExcelLink.BorderStyle oStyle = new WrenchExcelLink.BorderStyle();
            WrenchExcelLink.Validation oValidation = new WrenchExcelLink.Validation();
            int iCRMSId = iCBS_ID;
            int MaxDepth = 0;
            // Row 1 holds the headers. Data rows start at 2 and advance by one per node, plus one
            // more for each item that gets a hidden lookup row.
            int sheetRow = 1;
            int intIndentLevel = 1;
            int intEndColumn = 0;
            int j = 0;
            // Row cursor for the class reference block; it is incremented before use, so the first
            // class lands on row 2.
            int iJRow = 1;
            int iCount1 = 0;
            // Column 250 holds the first class's list of characteristic names, and each further
            // class uses the column to its left.
            int iRange = 250;
            int iValidateCount = 0;
            int iNodeLevel = 1;
            int iProgress = 0;
            int iLen = 0,iStartIndex;            
            int iTotApproved, iTotAspBuilt, iTotCompleted, iTotPlanned, iTotal, iTotPunch;
            char cSeparateBy = '.';
            string strValidate = string.Empty;
            string[] strValidateItems = null;
            string strRange = string.Empty;
            string RetVal = string.Empty;
            string Limit = string.Empty;
            string xlsFilePath = string.Empty;
            string strNodeCode = string.Empty;
            string strRefXLCharac = string.Empty;
            string strRefXLNode = string.Empty;
            string strRefXLCBS = string.Empty;
            string strString=string.Empty;
            string strTemp = string.Empty;
            DataSet dsDistinctChars = new DataSet();
            DataSet oDsCRMS = new DataSet();
            DataSet oDsRef = null;
            DataTable dtCRMSItems;
            DataTable dtCRMSItemStatus;
            DataRow[] oDr = null;
            DataRow[] oDrChars = null;
            DataRow[] oDrCharValidate = null;

            // Sized for BasicDataStatusReport, which fills entries 0 to 3 of this shared array.
            sSql = new string[5];
            

            // Header cell style: grey fill, bold white text, thick outer edges and continuous
            // inner vertical lines.
            oStyle.InteriorColourIndex = WrenchExcelLink.FontColorIndex.xlGray25;
            oStyle.FontColorIndex = WrenchExcelLink.FontColorIndex.xlWhite;
            oStyle.FontBold = true;           
            oStyle.BrdInsideVerticalLineStyle = WrenchExcelLink.XlLineStyle.xlContinuous;          
            oStyle.BrdEdgeRightWeight = WrenchExcelLink.XlBorderWeight.xlThick;
            oStyle.BrdEdgeLeftWeight = WrenchExcelLink.XlBorderWeight.xlThick;
            oStyle.BrdEdgeTopWeight = WrenchExcelLink.XlBorderWeight.xlThick;
            oStyle.BrdEdgeBottomWeight = WrenchExcelLink.XlBorderWeight.xlThick;

            WrenchExcelLink.ReturnCodes eReturnCode;

            try
            {               
                // On cancel GetFileName returns -1 and leaves sErr untouched. If the caller passed
                // an empty sErr, 0 means the user cancelled and -1 means the writability check
                // failed.
                if (GetFileName(ref xlsFilePath, ref sErr) < 0)
                    return sErr == "" ? 0 : -1;
                if (BasicDataStatusReport(iCBS_ID, ref oDsCRMS, sLevelCode, ref sErr) < 0)
                    throw new Exception(sErr);
                // From here Tables[0] holds the nodes to print, Tables[1] holds item and node
                // certificates with PARENT_NODE_ID, and Tables[2] holds attachment counts per
                // item.
                if (ReOrganiseData(ref oDsCRMS, sLevelCode, ref sErr) < 0)
                    throw new Exception(sErr);

                DataTable dt1 = oDsCRMS.Tables[0].Copy();
                // The loop walks this snapshot because rows are added to the live Tables[1] inside
                // it; enumerating that table while adding rows would throw
                // InvalidOperationException.
                DataTable dt2 = oDsCRMS.Tables[1].Copy();

                foreach (DataRow oDrNodes in dt2.Rows)
                {
                    // PARENT_NODE_ID stays DBNull for certificates whose node is not in the level
                    // table, and those rows are not copied upward.
                    if (oDrNodes["PARENT_NODE_ID"].ToString() != "")
                    {
                        int iChildParentId = Tools.ConvertIntoInt(oDrNodes["PARENT_NODE_ID"]);
                        DataSet oDsChild = new DataSet();
                        sSql = new string[1];
                        // Calls GET_NODE_PARENTS with the CBS id and the parent of the
                        // certificate's node; the rows it returns are scanned for Level nodes.
                        sSql[0] = "*,GET_NODE_PARENTS "+iCBS_ID+","+ iChildParentId;

                        if (oTools.GetData(oTools.Native, sSql, ref oDsChild, ref sErr) < 0)
                            throw new Exception(sErr);

                        if (oDsChild != null && oDsChild.Tables.Count > 0 && oDsChild.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow oDrChild in oDsChild.Tables[0].Rows)
                            {
                                // Only returned rows with NODE_TYPE 0 (Level) get a copy. The copy
                                // takes that node's NODE_ID as ITEM_ID and the original
                                // certificate's status, so the Level's status counts below include
                                // it.
                                if (Tools.ConvertIntoInt(oDrChild["NODE_TYPE"].ToString()) == 0)
                                {
                                    DataRow oDrCbsItem = oDsCRMS.Tables[1].NewRow();

                                    oDrCbsItem["ITEM_ID"] = oDrChild["NODE_ID"];
                                    oDrCbsItem["CBS_ID"] = oDrNodes["CBS_ID"];
                                    oDrCbsItem["CERT_ID"] = oDrNodes["CERT_ID"];
                                    oDrCbsItem["CERT_STATUS"] = oDrNodes["CERT_STATUS"];
                                    oDrCbsItem["CERT_CODE"] = oDrNodes["CERT_CODE"];
                                    oDrCbsItem["CERT_NAME"] = oDrNodes["CERT_NAME"];

                                    oDsCRMS.Tables[1].Rows.Add(oDrCbsItem);
                                }
                            }
                        }
                    }
                    oDsCRMS.AcceptChanges();
                    

                }
                
                // FindMasterDetails replaces oDsRef with three tables: 0 characteristics per
                // class, 1 item detail rows, 2 distinct classes with their names.
                if (FindMasterDetails(iCBS_ID, sLevelCode, ref oDsRef, ref sErr) == false)
                    throw new Exception(sErr);
                
                // Validation and EXCELCOL are filled per class in the reference block and later
                // read by item rows through Select on Tables[2]. The empty expression makes them
                // ordinary writable columns.
                if (oDsRef.Tables[2].Columns.Contains("Validation") == false)
                {
                    oDsRef.Tables[2].Columns.Add("Validation", typeof(string), "");
                }
                if (oDsRef.Tables[2].Columns.Contains("EXCELCOL") == false)
                {
                    oDsRef.Tables[2].Columns.Add("EXCELCOL", typeof(string), "");
                }
                oDsRef.AcceptChanges();

                MaxDepth = 0;
                // MaxDepth becomes the number of name columns. With a level code only the part of
                // each code below the branch root is counted.
                if (sLevelCode != "")
                {
                    foreach (DataRow oDataRow1 in oDsCRMS.Tables[0].Rows)
                    {
                        iLen = 0;
                        iStartIndex = sLevelCode.Trim().Length + 1;
                        if (iStartIndex < oDataRow1["NODE_CODE"].ToString().Trim().Length)
                        {
                            strNodeCode = oDataRow1["NODE_CODE"].ToString().Trim().Substring(iStartIndex);
                            iLen = CertificateDossier.Count(strNodeCode, cSeparateBy) + 1;
                        }
                        else
                        {
                            iLen = 0;
                        }
                        if (iLen > MaxDepth)
                            MaxDepth = iLen;
                    }
                }
                else
                {
                    foreach (DataRow oDataRow1 in oDsCRMS.Tables[0].Rows)
                    {
                        iLen = 0;
                        // Without a level code the separator count of the whole code is used, so a
                        // top-level code with no separators gives 0.
                        iLen = CertificateDossier.Count(oDataRow1["NODE_CODE"].ToString().Trim(), cSeparateBy);
                        if (iLen > MaxDepth)
                            MaxDepth = iLen;
                    }
                }

                // The added one turns the deepest count into a column count. A full-tree depth of
                // 3 gives four name columns; a branch depth of 2 gives three.
                MaxDepth = MaxDepth + 1;                
                
                
                // Excel runs invisible while the sheet is filled and is shown only after the data
                // loop.
                eReturnCode = objWEL.StartExcel(WrenchExcelLink.ShowMode.xlInvisible, ref sErr);
                if ((int)eReturnCode < 0)
                    throw new Exception(sErr);

                
                eReturnCode = objWEL.AddNewWorkBook(ref sErr);
                if ((int)eReturnCode < 0)
                    throw new Exception(sErr);                               
                
                
                // Both branches write the same header into columns 1 to MaxDepth, where node names
                // are placed by depth.
                if (sLevelCode == "")
                {
                    for (int i = 1; i < MaxDepth + 1; i++)
                    {                        
                        objWEL.SetCellValue(1, i, "Level/Group/Item", ref sErr);
                        objWEL.AssignBorder(1, i, oStyle, ref sErr);
                    }
                    intIndentLevel = MaxDepth+1;
                    
                }
                else
                {
                    for (int i = 1; i < MaxDepth + 1; i++)
                    {
                        objWEL.SetCellValue(1, i, "Level/Group/Item", ref sErr);
                        objWEL.AssignBorder(1, i, oStyle, ref sErr);
                    }
                    intIndentLevel = MaxDepth+1;                    
                }               
                
                intEndColumn = MaxDepth ;
                
                // The fixed columns follow the name columns in order: Type at MaxDepth+1,
                // Classification +2, Progress Percentage +3, Planned +4, Printed +5, Attached +6,
                // Punched +7, Total +8 and No of Punchlist +9. The data loop writes to the same
                // offsets.
                objWEL.SetCellValue(1, intIndentLevel, "Type", ref sErr);
                objWEL.AssignBorder(1, intIndentLevel, oStyle, ref sErr);
                intIndentLevel += 1;

                objWEL.SetCellValue(1, intIndentLevel, "Classification", ref sErr);
                objWEL.AssignBorder(1, intIndentLevel, oStyle, ref sErr);
                intIndentLevel += 1;

                objWEL.SetCellValue(1, intIndentLevel, "Progress Percentage", ref sErr);
                objWEL.AssignBorder(1, intIndentLevel, oStyle, ref sErr);
                intIndentLevel += 1;

                objWEL.SetCellValue(1, intIndentLevel, "Planned", ref sErr);
                objWEL.AssignBorder(1, intIndentLevel, oStyle, ref sErr);
                intIndentLevel += 1;

                objWEL.SetCellValue(1, intIndentLevel, "Printed", ref sErr);
                objWEL.AssignBorder(1, intIndentLevel, oStyle, ref sErr);
                intIndentLevel += 1;

                objWEL.SetCellValue(1, intIndentLevel, "Attached", ref sErr);
                objWEL.AssignBorder(1, intIndentLevel, oStyle, ref sErr);
                intIndentLevel += 1;

                objWEL.SetCellValue(1, intIndentLevel, "Punched", ref sErr);
                objWEL.AssignBorder(1, intIndentLevel, oStyle, ref sErr);
                intIndentLevel += 1;

                objWEL.SetCellValue(1, intIndentLevel, "Total", ref sErr);
                objWEL.AssignBorder(1, intIndentLevel, oStyle, ref sErr);
                intIndentLevel += 1;

                objWEL.SetCellValue(1, intIndentLevel, "No of Punchlist", ref sErr);
                objWEL.AssignBorder(1, intIndentLevel, oStyle, ref sErr);

                // Stepping by two leaves column MaxDepth+10 empty. j, at MaxDepth+11, becomes the
                // reference block's Classification column, and the next column holds
                // Characteristics.
                intIndentLevel += 2;
                j = intIndentLevel;
                
                objWEL.SetCellValue(1, intIndentLevel, "Classification", ref sErr);
                objWEL.AssignBorder(1, intIndentLevel, oStyle, ref sErr);
                intIndentLevel += 1;
                
                objWEL.SetCellValue(1, intIndentLevel, "Characteristics", ref sErr);
                objWEL.AssignBorder(1, intIndentLevel, oStyle, ref sErr);
               
                // The reference block is built only when there is at least one class and at least
                // one characteristic.
                if (oDsRef.Tables[2].Rows.Count > 0 && (oDsRef.Tables[0].Rows.Count > 0))
                {
                    // Letter of the Characteristics column; for example MaxDepth 3 gives column
                    // 15, "O".
                    strRefXLCBS = FindExcelColumnName(intIndentLevel);
                    strValidateItems = new String[oDsRef.Tables[2].Rows.Count];

                    foreach (DataRow Ref in oDsRef.Tables[2].Rows)
                    {
                        strValidateItems[iValidateCount] = "";
                        RetVal = string.Empty;
                        // Each class's characteristic names are stacked upward from row 65536, the
                        // last row of a classic .xls sheet, in their own column.
                        iCount1 = 65536;

                        oDr = oDsRef.Tables[0].Select("ITEM_CLASS_ID=" + Ref["ITEM_CLASS_ID"].ToString().Trim());

                        if (oDr != null && oDr.Length > 0)
                        {
                            // Letter of this class's list column; the first class uses 250, which
                            // FindExcelColumnName turns into "IP".
                            strRefXLCharac = FindExcelColumnName(iRange);
                            foreach (DataRow row in oDr)
                            {
                                eReturnCode = objWEL.SetCellValue(iCount1, iRange, row["ICHAR_NAME"].ToString(), ref sErr);
                                if (eReturnCode != WrenchExcelLink.ReturnCodes.SUCCESS)
                                    throw new Exception("Failed to set Value. ERROR : " + sErr);

                                // The characteristic flagged as the tree level becomes the
                                // dropdown's default. If several are flagged the last one wins,
                                // and if none is flagged the default is empty.
                                if (row["IS_LEVEL_IN_CBS_TREE"].ToString().Trim().Equals("1"))
                                {
                                    RetVal = row["ICHAR_NAME"].ToString();
                                }
                                iCount1--;
                            }
                            // iCount1 ends one row above the last name written. For example, three
                            // names in column 250 fill rows 65536 to 65534, iCount1 ends at 65533,
                            // and the formula is "=$IP$65534:$IP$65536".
                            strValidateItems[iValidateCount] = "=$" + strRefXLCharac + "$" + Convert.ToInt32(iCount1 + 1) + ":$" + strRefXLCharac + "$" + "65536";
                        }

                        iJRow = iJRow + 1;
                        Ref["Validation"] = strValidateItems[iValidateCount].ToString();                        
                        // EXCELCOL records the cell where the user picks this class's
                        // characteristic, such as "O2" for the first class when MaxDepth is 3.
                        // Item rows use it as the HLOOKUP key.
                        Ref["EXCELCOL"] = strRefXLCBS + iJRow;
                        eReturnCode = objWEL.SetCellValue(iJRow, j, Ref["CLASS_NAME"].ToString(), ref sErr);
                        if (eReturnCode != WrenchExcelLink.ReturnCodes.SUCCESS)
                            throw new Exception("Failed to set Value. ERROR : " + sErr);

                        // A class without characteristics gets only its name, with no dropdown and
                        // no default.
                        if (strValidateItems[iValidateCount].ToString() != "")
                        {
                            oValidation.NumberFormat = "@";
                            oValidation.DataValidateType = WrenchExcelLink.XlDVType.xlValidateList;
                            oValidation.DataValidateAlertStyle = WrenchExcelLink.XlDVAlertStyle.xlValidAlertStop;
                            oValidation.FormatConditionOperator = WrenchExcelLink.XlFormatConditionOperator.xlBetween;
                            oValidation.Formula1 = strValidateItems[iValidateCount].ToString();
                            oValidation.Formula2 = System.Type.Missing;
                            oValidation.IgnoreBlank = true;
                            oValidation.InCellDropdown = true;
                            oValidation.InputTitle = "";
                            oValidation.InputMessage = "";
                            oValidation.ErrorTitle = "Wrench Enterprise";
                            oValidation.ErrorMessage = "Invalid data specified, Please select an item from the list.";
                            oValidation.ShowError = true;

                            // A failed validation only shows a message and the report continues;
                            // failures to set cell values throw and end the report.
                            if (objWEL.ValidateData(iJRow, j + 1, iJRow, j + 1, oValidation, ref sErr) == WrenchExcelLink.ReturnCodes.FAIL)
                                MessageBox.Show(MsgManager.GetMessage("M_6181") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                            // Set default value
                            eReturnCode = objWEL.SetCellValue(iJRow, j + 1, RetVal, ref sErr);
                            if (eReturnCode != WrenchExcelLink.ReturnCodes.SUCCESS)
                                throw new Exception("Failed to set Value. ERROR : " + sErr);
                        }
                        // The list column moves left for every class, even one without
                        // characteristics, so classes and list columns pair up by position.
                        iRange = iRange - 1;
                        iValidateCount++;
                    }
                }

                sheetRow = sheetRow + 1;
               
                // Nodes are written in the order ReOrganiseData left in Tables[0].
                foreach (DataRow oDataRow in oDsCRMS.Tables[0].Rows)
                {
                    dtCRMSItems = oDsCRMS.Tables[1];
                    
                    // Certificates are counted per node by status: 0 goes to Planned, 1 to
                    // Printed, 2 to Attached and 3 to Punched. Rows with any other status are not
                    // counted anywhere.
                    oDr = dtCRMSItems.Select("ITEM_ID = " + Convert.ToInt32(oDataRow["NODE_ID"].ToString()) + " AND CERT_STATUS =" + 0);  
                    iTotPlanned = oDr.Length;

                    dtCRMSItemStatus = oDsCRMS.Tables[1];
                    oDrChars = dtCRMSItemStatus.Select("ITEM_ID = " + Convert.ToInt32(oDataRow["NODE_ID"].ToString()) + " AND CERT_STATUS =" + 1);
                    iTotCompleted = oDrChars.Length;

                    dtCRMSItemStatus = oDsCRMS.Tables[1];
                    oDrChars = dtCRMSItemStatus.Select("ITEM_ID = " + Convert.ToInt32(oDataRow["NODE_ID"].ToString()) + " AND CERT_STATUS =" + 2);
                    iTotApproved = oDrChars.Length;

                    dtCRMSItemStatus = oDsCRMS.Tables[1];
                    oDrChars = dtCRMSItemStatus.Select("ITEM_ID = " + Convert.ToInt32(oDataRow["NODE_ID"].ToString()) + " AND CERT_STATUS =" + 3);
                    iTotAspBuilt = oDrChars.Length;

                    // For example, 2 planned, 1 printed, 0 attached and 1 punched give a Total of
                    // 4.
                    iTotal = iTotPlanned + iTotApproved + iTotAspBuilt + iTotCompleted;

                    // In the full tree the separator count is the level, and the name is written
                    // one column to the right, so code "1" lands in column 1.
                    if (sLevelCode == "")
                        iNodeLevel = CertificateDossier.Count(oDataRow["NODE_CODE"].ToString(), cSeparateBy);
                    else
                    {
                        // Substring(iStartIndex - 1) keeps the dot after the level code, so node
                        // "1.2.3" under "1.2" gives ".3". A positive count is shifted by one,
                        // putting the first level below the root in column 2. Rows not longer than
                        // iStartIndex, such as the root, keep the previous row's iNodeLevel, which
                        // starts at 1.
                        iStartIndex = sLevelCode.Trim().Length + 1;
                        if (iStartIndex < oDataRow["NODE_CODE"].ToString().Trim().Length)
                        {
                            strString = oDataRow["NODE_CODE"].ToString().Trim().Substring(iStartIndex - 1);
                            iNodeLevel = CertificateDossier.Count(strString, cSeparateBy);
                            if (iNodeLevel > 0)
                                iNodeLevel = iNodeLevel + 1;
                            else
                                iNodeLevel = 1;
                        }
                    }

                    intEndColumn = 0;
                    if (sLevelCode == "")
                    {
                        // Item names are not written here; an item's name cell later receives an
                        // HLOOKUP formula when its class data exists.
                        if(oDataRow["NODE_TYPE"].ToString().Trim().Equals("2") == false)
                            objWEL.SetCellValue(sheetRow, iNodeLevel + 1, oDataRow["NODE_NAME"].ToString(), ref sErr);
                        objWEL.SetCellValue(sheetRow, MaxDepth + 1, GetNodeType(oDataRow["NODE_TYPE"].ToString()), ref sErr);
                        objWEL.SetCellValue(sheetRow, MaxDepth + 2, oDataRow["CLASS_NAME"].ToString(), ref sErr);

                        // An empty progress value is written as 0.
                        iProgress = 0;
                        if (oDataRow["PROGRESS_PERCENTAGE"].ToString() == "")
                            iProgress = 0;
                        else
                            iProgress = Tools.ConvertIntoInt(oDataRow["PROGRESS_PERCENTAGE"].ToString());

                        objWEL.SetCellValue(sheetRow, MaxDepth + 3, iProgress, ref sErr);

                        intEndColumn = MaxDepth + 4;
                    }
                    else
                    {
                        if (oDataRow["NODE_TYPE"].ToString().Trim().Equals("2") == false)
                            objWEL.SetCellValue(sheetRow, iNodeLevel, oDataRow["NODE_NAME"].ToString(), ref sErr);
                        objWEL.SetCellValue(sheetRow, MaxDepth + 1, GetNodeType(oDataRow["NODE_TYPE"].ToString()), ref sErr);
                        objWEL.SetCellValue(sheetRow, MaxDepth + 2, oDataRow["CLASS_NAME"].ToString(), ref sErr);

                        iProgress = 0;
                        if (oDataRow["PROGRESS_PERCENTAGE"].ToString() == "")
                            iProgress = 0;
                        else
                            iProgress = Tools.ConvertIntoInt(oDataRow["PROGRESS_PERCENTAGE"].ToString());
                        objWEL.SetCellValue(sheetRow, MaxDepth + 3, iProgress, ref sErr);

                        intEndColumn = MaxDepth + 4;
                    }

                    // The four counts and their total follow the header order from Planned to
                    // Total.
                    objWEL.SetCellValue(sheetRow, intEndColumn, iTotPlanned.ToString(), ref sErr);
                    intEndColumn = intEndColumn + 1;

                    objWEL.SetCellValue(sheetRow, intEndColumn, iTotCompleted.ToString(), ref sErr);
                    intEndColumn = intEndColumn + 1;

                    objWEL.SetCellValue(sheetRow, intEndColumn, iTotApproved.ToString(), ref sErr);
                    intEndColumn = intEndColumn + 1;

                    objWEL.SetCellValue(sheetRow, intEndColumn, iTotAspBuilt.ToString(), ref sErr);
                    intEndColumn = intEndColumn + 1;

                    objWEL.SetCellValue(sheetRow, intEndColumn, iTotal.ToString(), ref sErr);

                    // The count is the second column of the node's attachment row in Tables[2].
                    // Nodes without such a row get "0".
                    if (oDsCRMS.Tables[2].Select("ITEM_ID = " + Convert.ToInt32(oDataRow["NODE_ID"].ToString())).Length > 0)
                    {
                        iTotPunch = Convert.ToInt32(oDsCRMS.Tables[2].Select("ITEM_ID = " + Convert.ToInt32(oDataRow["NODE_ID"].ToString()))[0][1].ToString());
                        intEndColumn = intEndColumn + 1;
                        objWEL.SetCellValue(sheetRow, intEndColumn, iTotPunch, ref sErr);
                    }
                    else
                    {
                        intEndColumn = intEndColumn + 1;
                        objWEL.SetCellValue(sheetRow, intEndColumn, "0", ref sErr);
                    }
                    // Items get a lookup row. Their characteristic names go on this row and their
                    // values on a hidden row below, and the name cell picks one value by the
                    // class's chosen characteristic.
                    if (oDataRow["NODE_TYPE"].ToString().Trim().Equals("2"))
                    {
                        
                        // The formula goes in the column where this node's name would have been
                        // written, which differs by one between the two modes.
                        if (sLevelCode == "")
                            strRefXLNode = FindExcelColumnName(iNodeLevel + 1);
                        else
                            strRefXLNode = FindExcelColumnName(iNodeLevel);

                        // The item's detail row supplies its class and its characteristic values;
                        // without one, no formula or lookup row is added.
                        oDr = oDsRef.Tables[1].Select("ITEM_ID=" + Convert.ToInt32(oDataRow["NODE_ID"].ToString()));
                        if (oDr != null && oDr.Length > 0)
                        {
                            oDrCharValidate = oDsRef.Tables[0].Select("ITEM_CLASS_ID=" + Convert.ToInt32(oDr[0]["ITEM_CLASS_ID"].ToString()));

                            if (oDrCharValidate != null && oDrCharValidate.Length > 0)
                            {
                                // Column 182 is "FZ" in FindExcelColumnName, and the formula's
                                // FZ:HZ range spans columns 182 to 208, 27 columns in all.
                                iCount1 = 182;
                                
                                foreach (DataRow row in oDrCharValidate)
                                {
                                    objWEL.SetCellValue(sheetRow, iCount1, row["ICHAR_NAME"].ToString(), ref sErr);
                                    // Each value is read from the detail row's column named by
                                    // ICHAR_FIELD_NAME. A name that is not a column of that row
                                    // throws and ends the report.
                                    objWEL.SetCellValue(sheetRow + 1, iCount1++, oDr[0][row["ICHAR_FIELD_NAME"].ToString()].ToString(), ref sErr);
                                }

                                oDrChars = oDsRef.Tables[2].Select("ITEM_CLASS_ID=" + Convert.ToInt32(oDr[0]["ITEM_CLASS_ID"].ToString()));
                                if (oDrChars != null && oDrChars.Length > 0)
                                {
                                    iJRow = sheetRow + 1;
                                    // For example, with EXCELCOL "O2" and sheetRow 5 the formula
                                    // is "=HLOOKUP(O2,FZ5:HZ6,2,FALSE)". It finds the chosen name
                                    // exactly in row 5 and shows the value beneath it in row 6.
                                    strTemp = "=HLOOKUP(" + oDrChars[0]["EXCELCOL"].ToString() + ",FZ" + sheetRow + ":HZ" + iJRow + ",2,FALSE)";                                    
                                    objWEL.SetRangehLookUpValue(strRefXLNode + sheetRow, strRefXLNode + sheetRow, strTemp.ToString(), ref sErr);
                                    // Moves onto the value row so it can be hidden and so the next
                                    // node starts below it.
                                    sheetRow = sheetRow + 1;
                                }
                                objWEL.HideRows("A" + sheetRow, "A" + sheetRow, ref sErr);
                            }
                        }
                    }
                    // Advances past the node row, or past the hidden value row for an item with a
                    // formula.
                    sheetRow = sheetRow + 1;
                    
                    iTotPlanned = 0;
                    iTotCompleted = 0;
                    iTotApproved = 0;
                    iTotAspBuilt = 0;
                    iTotal = 0;
                }
                
                

                // StartExcel is called again with xlNormal after the sheet was filled while Excel
                // ran with xlInvisible.
                eReturnCode = objWEL.StartExcel(WrenchExcelLink.ShowMode.xlNormal, ref sErr);
                if ((int)eReturnCode < 0)
                    throw new Exception(sErr);

                // Autofits header row 1 across columns A to IV, the 256 columns of a classic
                // sheet.
                objWEL.AutoFit("A1", "IV1", ref sErr);
                
                eReturnCode = objWEL.SaveWorkbook(xlsFilePath, ref sErr);
                if ((int)eReturnCode < 0)
                    throw new Exception(sErr);
                eReturnCode = objWEL.QuitApplication(ref sErr);
                if ((int)eReturnCode < 0)
                    throw new Exception(sErr);                

                iRet = 1;
            }
            catch (Exception err)
            {
                // Any failure in the steps above ends here with -1 and the exception message in
                // sErr.
                iRet = -1;
                sErr = err.Message;
            }

            return iRet;
        }

        #endregion

        #region FindExcelColumnName

        /// <summary>
        /// To Find ExcelColumnName.
        /// </summary>
        /// <param name="iColumCount">Column Count.</param>        
        /// <returns></returns>
        public string FindExcelColumnName(int iColumCount)
        {
            int Modulus = 0, quotient = 0;
            char cNum = '\0';
            string strName = string.Empty;

            try
            {
                // Converts a 1-based column number into letters; 0 or a negative number gives an
                // empty string. For example, 1 gives "A" and 27 gives 26 + 1, so quotient 1 and
                // remainder 1 give "AA".
                if (!(iColumCount > 0))
                    return strName;
                else if (iColumCount <= 26)
                {
                    cNum = (char)(iColumCount + 64);
                    strName = cNum.ToString();
                }
                else
                {
                    Modulus = iColumCount % 26;
                    quotient = iColumCount / 26;
                    // Column letters have no zero digit, so a remainder of 0 means the last letter
                    // is Z and one is taken from the quotient. For example, 52 gives
                    // FindExcelColumnName(1) + "Z" = "AZ", and 182 gives "FZ".
                    if (Modulus == 0)
                        strName = FindExcelColumnName(quotient - 1) + "Z";
                    else
                        strName = FindExcelColumnName(quotient) + (char)(Modulus + 64);

                }
                return strName;
            }
            catch (Exception)
            {
                // On an exception the name built so far, possibly empty, is returned.
                return strName;
            }
        }

        #endregion

        #region GetFileName
        /// <summary>
        /// To Get File Name.
        /// </summary>
        /// <param name="sFileName">File Name.</param>
        /// <param name="sErr">Error.</param>
        /// <returns></returns>
        private int GetFileName(ref string sFileName, ref string sErr)
        {
            // Returns 1 with the chosen path. It returns -1 without touching sErr when the dialog
            // is cancelled, and -1 with a message when the write check fails.
            iRet = -1;
            SaveFileDialog oFSave = null;

            try
            {
                oFSave = new SaveFileDialog();
                // The filter lists every file whose extension starts with xls.
                oFSave.Filter = "Excel Files(*.xls*)|*.xls*";
                if (oFSave.ShowDialog() != DialogResult.Cancel)
                {
                    if (!oFSave.FileName.Trim().Equals(string.Empty))
                    {
                        // A non-empty name must pass oTools.CanWrite. An empty name skips the
                        // check and is still returned with 1.
                        if (!oTools.CanWrite(oFSave.FileName.Trim(), ref sErr))
                            throw new Exception(sErr);
                    }
                    sFileName = oFSave.FileName;
                    iRet = 1;
                }
            }
            catch (Exception oExp)
            {
                iRet = -1;
                sErr = oExp.Message;
            }
            finally
            {
                oFSave = null;
            }

            return iRet;
        }
        #endregion

        #region ReOrganiseData

        /// <summary>
        /// Rebuilds oDsLevels with fixed table positions: 0 holds the rows
        /// CertificateDossier.GetChildRows produced, 1 the certificates and 2 the attachment
        /// counts. The parameter is replaced by a new DataSet, so the caller's reference changes.
        /// </summary>
        private int ReOrganiseData(ref DataSet oDsLevels, string sLevelCode, ref string sErr)
        {
            iRet = -1;
            int iParentId = -1;
            DataTable dtMaster;
            DataTable dtCBSItems;
            DataTable dtCBSAttachCount;
            DataSet oChildDsLevels;
            DataRow[] drMaster;

            CertificateDossier oCertDos = new CertificateDossier(ref oTools);

            try
            {
                // Copies are kept because oDsLevels is cleared and replaced below.
                dtMaster = oDsLevels.Tables[0].Copy();
                dtCBSItems = oDsLevels.Tables[1].Copy();
                dtCBSAttachCount = oDsLevels.Tables[2].Copy();

                // Clone copies only the schema, so GetChildRows fills empty tables of the same
                // shape.
                oChildDsLevels = oDsLevels.Clone();


                if (sLevelCode != "")
                    iParentId = Convert.ToInt32(oDsLevels.Tables[0].Select("NODE_CODE='" + sLevelCode + "'")[0]["PARENT_NODE_ID"].ToString());
                iRet = oCertDos.GetChildRows(iParentId, oDsLevels, ref oChildDsLevels);

                oDsLevels.Clear();
                oDsLevels = oChildDsLevels.Copy();
                // Removing index 1 twice drops the original second and third tables, since the
                // third shifts down after the first removal. The saved copies are then appended in
                // the same order.
                oDsLevels.Tables.Remove(oDsLevels.Tables[1]);
                oDsLevels.Tables.Remove(oDsLevels.Tables[1]);
                oDsLevels.Tables.Add(dtCBSItems.Copy());
                oDsLevels.Tables.Add(dtCBSAttachCount.Copy());
                oDsLevels.AcceptChanges();

                // Six columns are copied back from the master copy by NODE_ID; rows without a
                // master match keep their values.
                foreach (DataRow row in oDsLevels.Tables[0].Rows)
                {
                    drMaster = dtMaster.Select("NODE_ID = " + Convert.ToInt32(row["NODE_ID"].ToString()));
                    if (drMaster.Length > 0)
                    {
                        row["NODE_STRING"] = drMaster[0]["NODE_STRING"];
                        row["NODE_STATUS"] = drMaster[0]["NODE_STATUS"];
                        row["NODE_TYPE"] = drMaster[0]["NODE_TYPE"];
                        row["PROGRESS_PERCENTAGE"] = drMaster[0]["PROGRESS_PERCENTAGE"];
                        row["CLASS_NAME"] = drMaster[0]["CLASS_NAME"];
                        row["LINK_REF_TYPE"] = drMaster[0]["LINK_REF_TYPE"];
                    }
                }

                iRet = 1;
            }
            catch (Exception oExp)
            {
                iRet = -1;
                sErr = oExp.Message;
            }
            finally
            {
                iParentId = 0;
                oCertDos = null;
                dtMaster = null;
                dtCBSItems = null;
                dtCBSAttachCount = null;
                oChildDsLevels = null;
                drMaster = null;
            }

            return iRet;
        }

        #endregion

        #region BasicDataStatusReport

        #region Description
        /// <summary>
        /// To Get BasicData For StatusReport.
        /// </summary>
        /// <param name="iCBS_ID">CBS ID.</param>        
        /// <param name="oDsLevels">Collected data.</param>        
        /// <param name="sLevelCode">Level code.</param>        
        /// <param name="sErr">Error.</param>        
        /// <returns></returns>
        #endregion

        private int BasicDataStatusReport(int iCBS_ID, ref DataSet oDsLevels, string sLevelCode, ref string sErr)
        {
            // Runs four queries into oDsLevels, folds node certificates into the item certificate
            // table, and tags each certificate with its node's PARENT_NODE_ID. It relies on the
            // caller having allocated sSql with at least four entries.
            iRet = -1;
            DataTable dtCBSAttachCount;
            DataColumn oDcInt;
            int iCBSItemID;
            DataRow[] drLevelRows;

            try
            {
                if (sLevelCode == "")
                {
                    //Get CBS Master            
                    oStringBuilder = new System.Text.StringBuilder();
                    // The right outer join keeps levels without item details, whose CLASS_NAME
                    // comes back null.
                    oStringBuilder.Append("*,SELECT CBS_LEVELS.NODE_ID, CBS_LEVELS.NODE_TYPE, CBS_LEVELS.PARENT_NODE_ID, CBS_LEVELS.NODE_CODE, CBS_LEVELS.NODE_NAME, CBS_LEVELS.NODE_STRING, CBS_LEVELS.NODE_STATUS, CBS_LEVELS.PROGRESS_PERCENTAGE, CBS_LEVELS.SL_NO, CBS_LEVELS.NODE_LEVEL_NO, CBS_LEVELS.LINK_REF_TYPE, CBS_ITEM_CLASS_MSTR.CLASS_NAME ");
                    oStringBuilder.Append("FROM CBS_ITEM_CLASS_MSTR INNER JOIN CBS_ITEM_DETAILS ON CBS_ITEM_CLASS_MSTR.ITEM_CLASS_ID = CBS_ITEM_DETAILS.ITEM_CLASS_ID RIGHT OUTER JOIN ");
                    oStringBuilder.Append(" CBS_LEVELS ON CBS_ITEM_DETAILS.ITEM_ID = CBS_LEVELS.NODE_ID WHERE CBS_LEVELS.CBS_ID = " + iCBS_ID + "" );
                    sSql[0] = oStringBuilder.ToString();

                    //Get All Certificates
                    oStringBuilder = new System.Text.StringBuilder();
                    oStringBuilder.Append("*,SELECT CBS_ITEM_CERTIFICATES.ITEM_ID, CBS_ITEM_CERTIFICATES.CBS_ID, CBS_ITEM_CERTIFICATES.CERT_ID, ");
                    // LEVEL_CERTIFICATE is 1 for item certificates here and 0 in the node
                    // certificate query, which tells the two kinds apart once they share a table.
                    oStringBuilder.Append(" CBS_ITEM_CERTIFICATES.CERT_STATUS, CBS_CERTIFICATES_MSTR.CERT_CODE, CBS_CERTIFICATES_MSTR.CERT_NAME, 1 AS LEVEL_CERTIFICATE  ");
                    oStringBuilder.Append(" FROM CBS_ITEM_CERTIFICATES INNER JOIN ");
                    oStringBuilder.Append(" CBS_CERTIFICATES_MSTR ON CBS_ITEM_CERTIFICATES.CERT_ID = CBS_CERTIFICATES_MSTR.CERT_ID ");
                    oStringBuilder.Append(string.Concat(" WHERE     (CBS_ITEM_CERTIFICATES.CBS_ID = ", iCBS_ID, ") "));
                    sSql[1] = oStringBuilder.ToString();

                    //Get Attachment Count
                    oStringBuilder = new System.Text.StringBuilder();
                    // Counts ATTACH_TYPE 1 attachments per item of nodes with LINK_REF_TYPE 0. The
                    // count column is unnamed and is read by position in PrintCBSStatusReport.
                    oStringBuilder.Append("*,SELECT     CBS_ITEM_CERT_ATTACHMENTS.ITEM_ID, count (CBS_ITEM_CERT_ATTACHMENTS.ATTACH_TYPE) ");
                    oStringBuilder.Append("FROM         CBS_LEVELS INNER JOIN ");
                    oStringBuilder.Append("CBS_ITEM_CERT_ATTACHMENTS ON CBS_LEVELS.NODE_ID = CBS_ITEM_CERT_ATTACHMENTS.ITEM_ID ");
                    oStringBuilder.Append(string.Concat("WHERE     (CBS_LEVELS.CBS_ID = ", iCBS_ID, ") AND (CBS_LEVELS.LINK_REF_TYPE = 0) AND (CBS_ITEM_CERT_ATTACHMENTS.ATTACH_TYPE = 1) group by CBS_ITEM_CERT_ATTACHMENTS.ITEM_ID "));
                    sSql[2] = oStringBuilder.ToString();

                    //Get All Node Certificates
                    oStringBuilder = new System.Text.StringBuilder();
                    oStringBuilder.Append("*,SELECT NODE_ID AS ITEM_ID,CBS_ID,CERT_ID,CERT_STATUS, '' AS CERT_CODE,'' AS CERT_NAME, 0 AS LEVEL_CERTIFICATE FROM CBS_NODE_CERTIFICATES WHERE CBS_ID = " + iCBS_ID + "");
                    sSql[3] = oStringBuilder.ToString();                    
                }
                else
                {
                    // Doubles single quotes so the level code can sit inside the SQL string
                    // literals below.
                    string sLevelCodeSql = (sLevelCode ?? string.Empty).Replace("'", "''");

                    //Get CBS Master            
                    oStringBuilder = new System.Text.StringBuilder();
                    oStringBuilder.Append("*,SELECT CBS_LEVELS.NODE_ID, CBS_LEVELS.NODE_TYPE, CBS_LEVELS.PARENT_NODE_ID, CBS_LEVELS.NODE_CODE, CBS_LEVELS.NODE_NAME, CBS_LEVELS.NODE_STRING, CBS_LEVELS.NODE_STATUS, CBS_LEVELS.PROGRESS_PERCENTAGE, CBS_LEVELS.SL_NO, CBS_LEVELS.NODE_LEVEL_NO, CBS_LEVELS.LINK_REF_TYPE, CBS_ITEM_CLASS_MSTR.CLASS_NAME ");
                    oStringBuilder.Append("FROM CBS_ITEM_CLASS_MSTR INNER JOIN CBS_ITEM_DETAILS ON CBS_ITEM_CLASS_MSTR.ITEM_CLASS_ID = CBS_ITEM_DETAILS.ITEM_CLASS_ID RIGHT OUTER JOIN ");
                    // The branch root is matched exactly and its descendants by the code followed
                    // by a dot, so "1.1" does not match "1.10".
                    oStringBuilder.Append(" CBS_LEVELS ON CBS_ITEM_DETAILS.ITEM_ID = CBS_LEVELS.NODE_ID WHERE CBS_LEVELS.CBS_ID = " + iCBS_ID + "" + " AND (NODE_CODE = '" + sLevelCodeSql + "' OR NODE_CODE LIKE '" + sLevelCodeSql + ".%')");
                    sSql[0] = oStringBuilder.ToString();

                    //Get All Certificates
                    oStringBuilder = new System.Text.StringBuilder();
                    oStringBuilder.Append("*,SELECT CBS_ITEM_CERTIFICATES.ITEM_ID, CBS_ITEM_CERTIFICATES.CBS_ID, CBS_ITEM_CERTIFICATES.CERT_ID, ");
                    oStringBuilder.Append(" CBS_ITEM_CERTIFICATES.CERT_STATUS, CBS_CERTIFICATES_MSTR.CERT_CODE, CBS_CERTIFICATES_MSTR.CERT_NAME, 1 AS LEVEL_CERTIFICATE  ");
                    oStringBuilder.Append(" FROM CBS_ITEM_CERTIFICATES INNER JOIN ");
                    oStringBuilder.Append(" CBS_CERTIFICATES_MSTR ON CBS_ITEM_CERTIFICATES.CERT_ID = CBS_CERTIFICATES_MSTR.CERT_ID ");
                    oStringBuilder.Append(string.Concat(" WHERE     CBS_ITEM_CERTIFICATES.CBS_ID = ", iCBS_ID, ""));
                    // Certificates are limited to nodes whose code starts with the level code.
                    oStringBuilder.Append(string.Concat(" AND  CBS_ITEM_CERTIFICATES.ITEM_ID in (SELECT     NODE_ID FROM ","  CBS_LEVELS WHERE    CBS_ID = " + iCBS_ID + " AND NODE_CODE LIKE '"+sLevelCodeSql +"%')"));
                    sSql[1] = oStringBuilder.ToString();

                    //Get Attachment Count
                    oStringBuilder = new System.Text.StringBuilder();
                    oStringBuilder.Append("*,SELECT     CBS_ITEM_CERT_ATTACHMENTS.ITEM_ID, count (CBS_ITEM_CERT_ATTACHMENTS.ATTACH_TYPE) ");
                    oStringBuilder.Append("FROM         CBS_LEVELS INNER JOIN ");
                    oStringBuilder.Append("CBS_ITEM_CERT_ATTACHMENTS ON CBS_LEVELS.NODE_ID = CBS_ITEM_CERT_ATTACHMENTS.ITEM_ID ");
                    // The attachment count and node certificate queries are the same as in the
                    // full-tree branch and are not limited by the level code.
                    oStringBuilder.Append(string.Concat("WHERE     (CBS_LEVELS.CBS_ID = ", iCBS_ID, ") AND (CBS_LEVELS.LINK_REF_TYPE = 0) AND (CBS_ITEM_CERT_ATTACHMENTS.ATTACH_TYPE = 1) group by CBS_ITEM_CERT_ATTACHMENTS.ITEM_ID "));
                    sSql[2] = oStringBuilder.ToString();

                    //Get All Node Certificates
                    oStringBuilder = new System.Text.StringBuilder();
                    oStringBuilder.Append("*,SELECT NODE_ID AS ITEM_ID,CBS_ID,CERT_ID,CERT_STATUS, '' AS CERT_CODE,'' AS CERT_NAME, 0 AS LEVEL_CERTIFICATE FROM CBS_NODE_CERTIFICATES WHERE CBS_ID = " + iCBS_ID + "");
                    sSql[3] = oStringBuilder.ToString();
                }

                // The results arrive as Tables[0] to [3] in the order of sSql.
                if (oTools.GetData(oTools.Native, sSql, ref oDsLevels, ref sErr) < 0)
                    throw new Exception(sErr);
                
                // Node certificates are merged into Tables[1] and their own table is dropped,
                // leaving levels, certificates and attachment counts at 0, 1 and 2.
                dtCBSAttachCount = oDsLevels.Tables[3].Copy();
                oDsLevels.Tables[1].Merge(dtCBSAttachCount);
                oDsLevels.Tables.Remove(oDsLevels.Tables[3]);
                oDsLevels.AcceptChanges();

                // Added as int so parent ids copied from the level table keep their type.
                oDcInt = new DataColumn("PARENT_NODE_ID", typeof(int));
                oDsLevels.Tables[1].Columns.Add(oDcInt);
                oDsLevels.AcceptChanges();

                foreach (DataRow row in oDsLevels.Tables[1].Rows)
                {
                    iCBSItemID = Tools.ConvertIntoInt(row["ITEM_ID"].ToString());
                    // Certificates whose node is not in Tables[0] keep a DBNull parent, so the
                    // rollup in PrintCBSStatusReport skips them.
                    drLevelRows = oDsLevels.Tables[0].Select("NODE_ID =" + iCBSItemID);
                    if (drLevelRows.Length > 0)
                    {
                        row["PARENT_NODE_ID"] = drLevelRows[0]["PARENT_NODE_ID"];
                    }
                }

                oDsLevels.AcceptChanges();

                iRet = 1;
            }
            catch (Exception oExp)
            {
                iRet = -1;
                sErr = oExp.Message;
            }
            finally
            {
                dtCBSAttachCount = null;
                oDcInt = null;
                iCBSItemID = 0;
                drLevelRows = null;
            }

            return iRet;
        }

        #endregion

        #region FindMasterDetails

        /// <summary>
        /// Fills oDsCRMS with three tables: characteristics linked to each item class of the CBS,
        /// the CBS's item detail rows, and the distinct classes with names. It returns false with
        /// sErr on failure.
        /// </summary>
        private bool FindMasterDetails(int iCRMSId, string sLevelCode, ref DataSet oDsCRMS, ref string sErr)
        {
            try
            {
                //get Characterstics details for Master Records.
                sSql = new string[3];                

                sSql[0] = "*, SELECT DISTINCT IL.ICHAR_ID,ICHAR_FIELD_NAME, ICHAR_NAME , SEQUENCE_NO,CI.ITEM_CLASS_ID,IL.IS_LEVEL_IN_CBS_TREE  FROM CBS_ITEM_DETAILS CI INNER JOIN CBS_ICHAR_ICLASS_LINK IL  ON CI.ITEM_CLASS_ID=IL.ITEM_CLASS_ID INNER JOIN CBS_ITEM_CHAR_MSTR CM ON IL.ICHAR_ID=CM.ICHAR_ID  WHERE CI.CBS_ID=" + iCRMSId;
                sSql[1] = "*, SELECT * FROM CBS_ITEM_DETAILS WHERE CBS_ID=" + iCRMSId;
                sSql[2] = "*, SELECT DISTINCT CID.CBS_ID,CICM.ITEM_CLASS_ID,CICM.CLASS_NAME FROM CBS_ITEM_CLASS_MSTR CICM  INNER JOIN CBS_ITEM_DETAILS CID ON CICM.ITEM_CLASS_ID=CID.ITEM_CLASS_ID WHERE CID.CBS_ID=" + iCRMSId;

                // Here a GetData result below 1 counts as failure, with sErr as GetData left it.
                if (oTools.GetData(oTools.ApplicationName, sSql, ref oDsCRMS, ref sErr) < 1)
                    return false;
                // The caller reads Tables[0] to [2] by position, so any other table count is
                // rejected.
                if (oDsCRMS == null || (oDsCRMS.Tables.Count != 3))
                    throw new Exception("Failed to collect CRMS details");

                return true;
            }
            catch (Exception oExp)
            {
                sErr = oExp.Message;
                return false;
            }
        }

        #endregion

        #region GetNodeType

        /// <summary>
        /// Maps node type 0 to "Level", 1 to "Group" and 2 to "Item", and any other number to an
        /// empty string. An empty or non-numeric value makes Convert.ToInt32 throw FormatException,
        /// which ends the report through the caller's catch.
        /// </summary>
        private string GetNodeType(string p)
        {
            if (Convert.ToInt32(p) == 0)                        
                return "Level";
            if (Convert.ToInt32(p) == 1)
                return "Group";
            if (Convert.ToInt32(p) == 2)
                return "Item";
            else
                return "";
        }

        #endregion
    }
}
