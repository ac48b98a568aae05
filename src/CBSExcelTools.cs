/*
 * Moves certification breakdown structure item data between the database and Excel .xls workbooks.
 * GenerateExcelTemplate queries each item class's characteristics and certificates.
 * WriteToExcelCBS lays them out as one sheet per class, with a column per field and five hidden
 * header rows above a visible title row. ImportCBSFromExcelTemplate reads such a workbook back:
 * GetExcelSheetNames sets connString and lists the sheets, GetDataSets loads each one into
 * oDsCommon, ValidateItems checks every sheet before anything is written, and per-sheet SQL
 * batches then insert nodes, item details and certificates. UpdateNodeInServer separately renames
 * a node and rewrites the path strings below it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Shared;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// The import helpers pass results to each other through instance fields rather than return
    /// values, so the fields reset at the start of ImportCBSFromExcelTemplate decide what one
    /// import can see from another.
    /// </summary>
    public class CBSExcelTools
    {
        #region Class Variables..
        
        /// <summary>
        /// Shared helper used for data access, messages, the login name and the application name;
        /// the constructor stores the caller's instance here.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Statement batch and matching status array handed to oTools.ExecuteSQL; both are rebuilt
        /// to the batch size before each call in the import and in UpdateNodeInServer.
        /// </summary>
        private string[] sSql;
        private string[] sStatus;
        /// <summary>
        /// Path of the workbook chosen for import; UpdateXlSheet reopens this same file to write
        /// validation messages into it.
        /// </summary>
        private string sFileName = string.Empty;
        /// <summary>
        /// Sheet-load error flag: reset to 0 at the start of each import, set to -1 by GetDataSets
        /// or by the import's own checks, and tested before each further sheet is loaded.
        /// </summary>
        private int iColErr = 0;
        /// <summary>
        /// Jet connection string built by GetExcelSheetNames; GetDataSets opens its connections
        /// with it, so the sheet names must be read before any sheet is loaded.
        /// </summary>
        private string connString = "";
        /// <summary>
        /// Holds the result of the last oTools.GetData call in GetGroupDetails; ValidateItems
        /// returns this value when an exception ends validation.
        /// </summary>
        private int iRet = -1;
        /// <summary>
        /// Error text filled by the Excel link and oTools calls across all methods; each call
        /// overwrites it.
        /// </summary>
        private string sErr = string.Empty;
        private string rsErr = string.Empty;
        /// <summary>
        /// Holds one DataTable per imported sheet, named exactly as OLE DB reported the sheet; it
        /// lives as long as the instance, so the import clears it first.
        /// </summary>
        private DataSet oDsCommon = new DataSet();
        private DataSet oDsItemDtls = new DataSet();



        /// <summary>
        /// Connection and adapter are reassigned for every sheet in GetDataSets, and the connection
        /// is closed after each fill.
        /// </summary>
        private OleDbConnection oOledbExcelConnection = null;
        private OleDbDataAdapter oOledbExelAdapter = null;

        #endregion

        #region Constructor..

        /// <summary>
        /// Keeps the caller's Tools instance for all later database, messaging and naming calls.
        /// </summary>
        public CBSExcelTools(ref Shared.Tools roTools)
        {
            oTools = roTools;
        }
        #endregion

        #region Export To CBS

        /// <summary>
        /// Builds the template workbook from rows grouped by class. A new sheet starts whenever
        /// ITEM_CLASS_ID changes, and each row becomes one column. In each column, sheet row 1
        /// holds FIELD, row 2 ITEM_TYPE, row 3 the class ID (column A only), row 4 ICHAR_SIZE, row
        /// 5 a role flag and row 6 the visible title. Returns 1 after saving, or -1 with rsErr set,
        /// including when the save dialog is cancelled.
        /// </summary>
        public int WriteToExcelCBS(DataTable oDtSourceData, string sLevelName, string sLevelString, ref string rsErr)
        {
            // Comma-separated names of classes whose sheet could not be renamed; they are reported
            // to the user after the loop.
            string sGroups = string.Empty;
            // Class of the sheet being filled; the -1 start makes the first row open a sheet.
            int iClassID = -1;
            // Role flag for header row 5: 1 for a tree-level field, plus 2 for a grouping field.
            int i = 0;
            // The border-style and validation objects are reused for every column, so each
            // iteration sets every property its branch depends on.
            AppLink.WrenchExcelLink oExcel = new AppLink.WrenchExcelLink();
            AppLink.WrenchExcelLink.BorderStyle bdrstyle = new AppLink.WrenchExcelLink.BorderStyle();
            AppLink.WrenchExcelLink.Validation valid = new AppLink.WrenchExcelLink.Validation();
           
            try
            {

                // Failures to start Excel or to add a workbook are only shown to the user; the
                // method carries on and the later calls report their own errors.
                if (oExcel.StartExcel(AppLink.WrenchExcelLink.ShowMode.xlHide, ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1578") + sErr);

                if (oExcel.AddNewWorkBook(ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1145") + sErr);


                // Every column's title goes on row 6; iColumn advances once per source row and
                // restarts at 1 on each new sheet.
                int iRow = 6;
                int iColumn = 1;
                foreach (DataRow dr in oDtSourceData.Rows)
                {
                    // Rows arrive grouped by class, so a change of ITEM_CLASS_ID marks the first
                    // row of the next class.
                    if (iClassID != Convert.ToInt32(dr["ITEM_CLASS_ID"].ToString()))
                    {
                        // Contains is a substring test over the names collected so far. When it
                        // matches, no sheet is added and iClassID stays unchanged, so the rows
                        // continue on the current sheet.
                        if (!sGroups.Contains(dr["CLASS_NAME"].ToString()))
                        {
                            if (oExcel.AddNewWorkSheet(1, ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1145") + sErr);

                            // If naming the sheet after the class fails, the class name is added
                            // to sGroups once and the rows are still written to the newly added
                            // sheet.
                            if (oExcel.SetSheetPropertyValue("Name", dr["CLASS_NAME"].ToString(), ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                            {
                                if (sGroups == string.Empty)
                                    sGroups = dr["CLASS_NAME"].ToString();
                                else
                                    if (!sGroups.Contains(dr["CLASS_NAME"].ToString()))
                                        sGroups = sGroups + ", " + dr["CLASS_NAME"].ToString();
                            }
                            // Column A of row 3 carries the class ID; the import reads it back as
                            // table row 1, column 0 to learn which class the sheet belongs to.
                            if (oExcel.SetCellValue(3, 1, dr["ITEM_CLASS_ID"].ToString(), ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                                throw (new Exception("Failed to set Value. ERROR : " + sErr));

                            // Hides the five header rows, so only the row 6 titles and the data
                            // rows below them stay visible.
                            if ((int)oExcel.HideRows("A1", "A5", ref sErr) == -1)
                                throw (new Exception("Failed to Hide the rows. ERROR : " + sErr));
                            // Recorded only after the sheet is set up, so later rows of the same
                            // class skip this block.
                            iClassID = Convert.ToInt32(dr["ITEM_CLASS_ID"].ToString());
                            iColumn = 1;
                        }
                    }
                    // Reset for each column so the previous field's flag never carries over.
                    i = 0;

                    // Tree-level fields get a trailing asterisk in their title and flag bit 1; the
                    // import uses flag values 1 and 3 to pick the node description.
                    if (Convert.ToInt32(dr["IS_LEVEL_IN_CBS_TREE"].ToString()) == 1)
                    {
                        if (oExcel.SetCellValue(iRow, iColumn, dr["DESCRIPTION"].ToString() + "*", ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                            throw (new Exception("Failed to set Value. ERROR : " + sErr));
                        i = 1;
                    }
                    else
                    {
                        if (oExcel.SetCellValue(iRow, iColumn, dr["DESCRIPTION"].ToString(), ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                            throw (new Exception("Failed to set Value. ERROR : " + sErr));
                    }
                    // Header row 2 marks the column as a characteristic (CUST) or a certificate
                    // (CERT); the import dispatches on this value.
                    if (oExcel.SetCellValue(2, iColumn, dr["ITEM_TYPE"].ToString(), ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                        throw (new Exception("Failed to set Value. ERROR : " + sErr));

                    // Row 1 holds the database field name; when read through OLE DB this row
                    // becomes the DataTable column names, which the import and ValidateItems use
                    // to address cells.
                    if (oExcel.SetCellValue(1, iColumn, dr["FIELD"].ToString(), ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                        throw (new Exception("Failed to set Value. ERROR : " + sErr));

                    // Row 4 holds the characteristic size, or for certificates the category code
                    // 0, 1 or 2 that the export query puts into ICHAR_SIZE; the import reads it
                    // back as the certificate category.
                    if (oExcel.SetCellValue(4, iColumn, dr["ICHAR_SIZE"].ToString(), ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                        throw (new Exception("Failed to set Value. ERROR : " + sErr));


                    // Sequence-0 columns get a horizontal title, a fill colour chosen by role and
                    // the row 5 flag; other columns get a vertical light-blue title and a Y/N
                    // list. Example: a grouping field that is also a tree level gets yellow fill
                    // and flag 1 + 2 = 3.
                    if (Convert.ToInt32(dr["SEQUENCE_NO"].ToString()) == 0)
                    {
                        bdrstyle.Orientation = AppLink.WrenchExcelLink.XlOrientation.xlHorizontal;
                        if (Convert.ToInt32(dr["IS_GROUPING_FIELD"].ToString()) == 1)
                        {
                            bdrstyle.InteriorColourIndex = AppLink.WrenchExcelLink.FontColorIndex.FONT_YELLOW;
                            i = i + 2;
                        }
                        else
                        {
                            if (Convert.ToInt32(dr["IS_LEVEL_IN_CBS_TREE"].ToString()) == 1)
                            {
                                bdrstyle.InteriorColourIndex = AppLink.WrenchExcelLink.FontColorIndex.FONT_ORANGE;
                            }
                            else
                            {
                                bdrstyle.InteriorColourIndex = AppLink.WrenchExcelLink.FontColorIndex.FONT_LIGHT_ORANGE;
                            }
                        }

                        // Flag values are 0 for a plain field, 1 for a tree level, 2 for grouping
                        // and 3 for both; only sequence-0 columns receive one.
                        if (oExcel.SetCellValue(5, iColumn, i.ToString(), ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                            throw (new Exception("Failed to set Value. ERROR : " + sErr));

                    }
                    else
                    {
                        bdrstyle.InteriorColourIndex = AppLink.WrenchExcelLink.FontColorIndex.FONT_LIGHT_BLUE;
                        bdrstyle.Orientation = AppLink.WrenchExcelLink.XlOrientation.xlVertical;


                        // Applies a Y/N list to this column from row 7 down to row 65536, the last
                        // row of an .xls sheet; a failure only prefixes sErr and does not stop the
                        // export.
                        valid.Formula1 = "Y,N";
                        valid.ErrorMessage = "Please select Y/N.";
                        valid.DataValidateAlertStyle = AppLink.WrenchExcelLink.XlDVAlertStyle.xlValidAlertInformation;
                        if ((int)oExcel.ValidateData(7, iColumn, 65536, iColumn, valid, ref sErr) == -1)
                            sErr = WMsg.MsgManager.GetMessage("M_6181") + sErr;
                        // Clears the list settings so the General-format validation of the title
                        // cell below does not inherit the Y/N list.
                        valid.Formula1 = "";
                        valid.ErrorMessage = "";
                        valid.DataValidateAlertStyle = AppLink.WrenchExcelLink.XlDVAlertStyle.xlValidAlertStop;
                    }

                    // Every title cell gets bold black text and a thin black border on all four
                    // edges.
                    bdrstyle.FontColorIndex = AppLink.WrenchExcelLink.FontColorIndex.FONT_BLACK;
                    bdrstyle.FontBold = true;
                    bdrstyle.BrdEdgeLeftLineStyle = AppLink.WrenchExcelLink.XlLineStyle.xlContinuous;
                    bdrstyle.BrdEdgeLeftWeight = AppLink.WrenchExcelLink.XlBorderWeight.xlThin;
                    bdrstyle.BrdEdgeLeftColorIndex = AppLink.WrenchExcelLink.XlColorIndex.xlColorIndexBlack;
                    bdrstyle.BrdEdgeTopLineStyle = AppLink.WrenchExcelLink.XlLineStyle.xlContinuous;
                    bdrstyle.BrdEdgeTopWeight = AppLink.WrenchExcelLink.XlBorderWeight.xlThin;
                    bdrstyle.BrdEdgeTopColorIndex = AppLink.WrenchExcelLink.XlColorIndex.xlColorIndexBlack;
                    bdrstyle.BrdEdgeBottomLineStyle = AppLink.WrenchExcelLink.XlLineStyle.xlContinuous;
                    bdrstyle.BrdEdgeBottomWeight = AppLink.WrenchExcelLink.XlBorderWeight.xlThin;
                    bdrstyle.BrdEdgeBottomColorIndex = AppLink.WrenchExcelLink.XlColorIndex.xlColorIndexBlack;
                    bdrstyle.BrdEdgeRightLineStyle = AppLink.WrenchExcelLink.XlLineStyle.xlContinuous;
                    bdrstyle.BrdEdgeRightWeight = AppLink.WrenchExcelLink.XlBorderWeight.xlThin;
                    bdrstyle.BrdEdgeRightColorIndex = AppLink.WrenchExcelLink.XlColorIndex.xlColorIndexBlack;

                    if (oExcel.AssignBorder(iRow, iColumn, bdrstyle, ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                        throw (new Exception("Failed to assign border. ERROR : " + sErr));

                    valid.NumberFormat = "General";
                    // Applies the General number format to the title cell through the validation
                    // call; a failure is shown but does not stop the export.
                    if ((int)oExcel.ValidateData(iRow, iColumn, valid, ref sErr) == -1)
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_6181") + sErr);

                    iColumn = iColumn + 1;
                }

                // Classes whose sheets could not be renamed are reported once, after all sheets
                // are built.
                if (sGroups != string.Empty)
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1233") + sGroups, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // Autofits columns A through IV, the full 256-column width of an .xls sheet,
                // measured on row 1.
                if ((int)oExcel.AutoFit("A1", "IV1", ref sErr) == -1)
                    throw (new Exception("Failed to Autofit the columns. ERROR : " + sErr));

                string sSaveFileName = "";
                SaveFileDialog sfdFileSaveDlg = new SaveFileDialog();
                sfdFileSaveDlg.RestoreDirectory = true;
                sfdFileSaveDlg.Filter = "Excel files (*.xls)|*.xls";
                sfdFileSaveDlg.FileName = "CRMS Template";

                // Cancelling is turned into an exception, so the catch block reports it and the
                // method returns -1.
                if (sfdFileSaveDlg.ShowDialog() == DialogResult.Cancel)
                    throw (new Exception("Operation was Cancelled."));

                sSaveFileName = sfdFileSaveDlg.FileName.ToString().Trim();

                // Forces the .xls extension, and any existing file of that name is deleted first,
                // so the save never meets an existing file.
                if(!sSaveFileName.EndsWith(".xls"))
                    sSaveFileName += ".xls";

                if (System.IO.File.Exists(sSaveFileName))
                    System.IO.File.Delete(sSaveFileName);

                if (oExcel.SaveWorkbook(sSaveFileName, ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1584") + sErr);

                if ((int)oExcel.QuitApplication(ref sErr) == -1)
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_5864") + sErr);


                return 1;
            }
            catch (System.Exception ex)
            {
                // Any thrown failure, including a cancelled save, is shown to the user and copied
                // to rsErr.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                // Runs on success and failure alike: it closes the workbook without prompting and
                // quits Excel, and errors here are swallowed so they cannot replace the return
                // value.
                try
                {
                    if (oExcel.CloseWorkbook(AppLink.WrenchExcelLink.SaveMode.xlSaveWithoutPrompt, ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                        throw (new Exception("Failed to close Excel. ERROR : " + sErr));

                    if ((int)oExcel.QuitApplication(ref sErr) == -1)
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_5864") + sErr);
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Import Form Template
        /// <summary>
        /// Imports a filled template under parent node iPARENT_NODE_ID of CBS iCBD_ID. Returns 1
        /// only when every stage succeeds; a cancelled file dialog, a validation failure or any
        /// failed step returns -1. Each sheet is written in its own SQL batch, so sheets executed
        /// before a later failure stay in the database. New nodes take serials after the existing
        /// item nodes, codes of the form sNODE_CODE.nnnn and paths of the form
        /// sNODE_STRING--&gt;description.
        /// </summary>
        public int ImportCBSFromExcelTemplate(int iCBD_ID, int iPARENT_NODE_ID, string sNODE_CODE, string sNODE_STRING,int iLevelNo, int iSUBLEVELMAXCOUNT, ref string rsErr)
        {
            // Starting serial for new item nodes; it is replaced below by the highest existing
            // item serial plus one when the parent already has item children.
            int i = iSUBLEVELMAXCOUNT + 1;
            int iOutput = -1;
            // Method result: it stays -1 on every early exit through LastLine and becomes 1 only
            // at the end of the try block.
            int iLevelCount = -1;
            int iItemCount = 0;
            int iNodeID = 0;
            // Start of the blocks of node IDs and CBS_LEVELS IDs reserved for each sheet; each
            // written row uses one of each.
            int iCBSLevelsID = 0;

            #region Variables
            string sTemp = string.Empty;
            string[] rawData = new string[2];
            System.Windows.Forms.OpenFileDialog oOpenFileDlg = new System.Windows.Forms.OpenFileDialog();
            DataTable oDsQuery = new DataTable();
            DataSet oDs = new DataSet();
            string sColumnName = string.Empty;
            string sCertNo = string.Empty;
            string sUserCertNo = string.Empty;
            string sValue = string.Empty;
            string sDescription = string.Empty;
            string sTemp1 = string.Empty;
            // SQL statements for the current sheet; emptied after each sheet's batch.
            System.Collections.ArrayList alQuery = new System.Collections.ArrayList();
            int iITEM_CLASS_ID = -1;
            int iCertCategory = 0;
            string sAssignedValue = string.Empty;
            // Display names of sheets whose batch has already executed; they are listed in the
            // error message if a later step throws.
            string sGroups = string.Empty;
            #endregion

            try
            {
                // Cancelling the file choice returns -1 without a message.
                if (oOpenFileDlg.ShowDialog() == DialogResult.Cancel)
                    goto LastLine;

                // State shared with GetDataSets is reset so tables and errors from an earlier
                // import do not leak into this one.
                iColErr = 0;
                oDsCommon.Tables.Clear();
                
                #region Excel File Validation..

                sFileName = oOpenFileDlg.FileName.ToString().Trim();
                try
                {
                    // Exceptions from the write check are ignored, so only an explicit false
                    // result stops the import.
                    if (!oTools.CanWrite(sFileName, ref sErr))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3870"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        iColErr = -1;
                        goto LastLine;
                    }
                }
                catch (Exception) { }

                // Also stores connString for GetDataSets; null means the workbook could not be
                // opened or listed.
                string[] names = GetExcelSheetNames(oOpenFileDlg.FileName);
                if (names == null)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4057"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    iColErr = -1;
                    goto LastLine;
                }
                // iColErr is tested before each load, so loading stops at the next sheet after one
                // that failed.
                for (int index = 0; index < names.Length; index++)
                {
                    if (iColErr == -1)
                        goto LastLine;
                    GetDataSets(names[index]);
                }

                if (oDsCommon == null || oDsCommon.Tables.Count == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4056"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    iColErr = -1;
                    goto LastLine;
                }

                string sInpDate = string.Empty;
                // The timestamp is fetched once and formatted with en-US rules as yyyy/MM/dd
                // HH:mm, so every statement of this import carries the same LAST_EDITED_ON text.
                iOutput = oTools.GetDate(ref sInpDate, ref sErr);
                if (iOutput != 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1390"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    iColErr = -1;
                    goto LastLine;
                }
                sInpDate = Convert.ToDateTime(sInpDate).ToString("yyyy/MM/dd HH:mm",
                                System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

                // A Tools wrapper built over oTools supplies ID reservation, group generation and
                // progress updates.
                Tools oTool = new Tools(ref oTools);
                #region Validation
                // Validation runs over all sheets before any SQL is built, so an error on any
                // sheet ends the import with nothing written.
                for (int i1 = 0; i1 < names.Length; i1++)
                {
                    // More than five table rows means at least one data row. With the Jet
                    // provider's default header handling, sheet row 1 becomes the column names, so
                    // table rows 0 to 4 are sheet rows 2 to 6.
                    if (oDsCommon.Tables[names[i1]].Rows.Count > 5)
                    {
                        // Adds the message column used by ValidateItems and UpdateXlSheet; its row
                        // 0 holds no CUST or CERT type, so the import loop later ignores it.
                        oDsCommon.Tables[names[i1]].Columns.Add("VALID_MSG", typeof(string));
                        oDsCommon.AcceptChanges();
                        // The class ID comes from sheet row 3, column A; sheets without a positive
                        // class ID are skipped here and in the import loop.
                        iITEM_CLASS_ID = Convert.ToInt32(oDsCommon.Tables[names[i1]].Rows[1][0].ToString());
                        if (iITEM_CLASS_ID>0)
                        {
                            iOutput = ValidateItems(names[i1], iITEM_CLASS_ID, ref oDsCommon);
                            if (iOutput != 1)
                            {
                                // Writes each row's VALID_MSG into the chosen workbook and shows
                                // it, after which the import ends with -1.
                                UpdateXlSheet(oDsCommon.Tables[names[i1]], sFileName, ref sErr);
                                goto LastLine;
                            }
                        }
                    }
                }
                #endregion
                // Table 0 holds the certificate links per class with their codes and group
                // characteristic IDs, used to build certificate numbers. Table 1 holds the highest
                // SL_NO among the existing item nodes (node_type 2) under the parent.
                rawData[0] = "*,SELECT CBS_CERTIFICATE_ICLASS_LINK.ITEM_CLASS_ID, CBS_CERTIFICATE_ICLASS_LINK.GROUP_CHAR_ID, "
                           + " CBS_CERTIFICATES_MSTR.CERT_CODE, CBS_CERTIFICATES_MSTR.CERT_ID FROM "
                           + " CBS_CERTIFICATE_ICLASS_LINK INNER JOIN CBS_CERTIFICATES_MSTR ON "
                           + " CBS_CERTIFICATE_ICLASS_LINK.CERT_ID = CBS_CERTIFICATES_MSTR.CERT_ID "
                           + " order by item_class_id";
                rawData[1] = "*,select max(sl_no) from cbs_levels where parent_node_id = " + iPARENT_NODE_ID + " and node_type = 2 AND CBS_ID = " + iCBD_ID;
                iOutput = oTools.GetData(oTools.Native, rawData, ref oDs, ref sErr );
                if (iOutput != 1)
                {
                    goto LastLine;
                }

                // Example: existing item serials up to 7 make i = 8, so the first new node code is
                // sNODE_CODE.0008. A NULL maximum, meaning no item children, keeps
                // iSUBLEVELMAXCOUNT + 1.
                if (oDs != null && oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                {
                    if (oDs.Tables[1].Rows[0][0].ToString() != string.Empty)
                        i = Convert.ToInt32(oDs.Tables[1].Rows[0][0].ToString()) + 1;
                }

                for (int iSheetIndex = 0; iSheetIndex < names.Length; iSheetIndex++)
                {
                    if (oDsCommon.Tables[names[iSheetIndex]].Rows.Count > 5)
                    {
                        iITEM_CLASS_ID =Convert.ToInt32( oDsCommon.Tables[names[iSheetIndex]].Rows[1][0].ToString());
                        if (iITEM_CLASS_ID>0)
                        {
                            // Header rows are excluded, so 12 table rows give 7 items; one node ID
                            // and one CBS_LEVELS ID are reserved per item before any row is
                            // processed.
                            iItemCount = oDsCommon.Tables[names[iSheetIndex]].Rows.Count - 5;
                            iOutput = oTool.Get_Set_Of_Next_IDs("CBS_COUNTERS", "NEXT_NODE_ID", iItemCount, ref iNodeID);
                            if (iOutput != 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1319"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                goto LastLine;
                            }

                            iOutput = oTool.Get_Set_Of_Next_IDs("CBS_COUNTERS", "NEXT_CBS_LEVELS_ID", iItemCount, ref iCBSLevelsID);
                            if (iOutput != 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1319"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                goto LastLine;
                            }

                            foreach (DataRow iRow in oDsCommon.Tables[names[iSheetIndex]].Rows)
                            {
                                // Table rows 0 to 4 are the header rows; only later rows are
                                // items.
                                if (oDsCommon.Tables[names[iSheetIndex]].Rows.IndexOf(iRow) > 4)
                                {
                                    // Remembers where this row's statements begin so they can be
                                    // removed if the row is not written.
                                    int iRowStart = alQuery.Count;
                                    foreach (DataColumn iColumn in oDsCommon.Tables[names[iSheetIndex]].Columns)
                                    {
                                        // Characteristic column: adds its bracket-quoted name and
                                        // its value to the parallel lists for the CBS_ITEM_DETAILS
                                        // insert, with empty values written as NULL.
                                        if ((oDsCommon.Tables[names[iSheetIndex]].Rows[0][iColumn].ToString() == "CUST"))
                                        {

                                            if (sColumnName == string.Empty)
                                                sColumnName = QuoteIdentifier(iColumn.ColumnName);
                                            else
                                                sColumnName = sColumnName+"," + QuoteIdentifier(iColumn.ColumnName);
                                            if (sValue == string.Empty)
                                            {
                                                if (oTools.CompileSQL(iRow[iColumn].ToString()) == string.Empty)
                                                    sValue = "NULL";
                                                else
                                                    sValue = "'" + oTools.CompileSQL(iRow[iColumn].ToString()) + "'";
                                            }
                                            else
                                            {
                                                if (oTools.CompileSQL(iRow[iColumn].ToString()) == string.Empty)
                                                    sValue = sValue + ",NULL";
                                                else
                                                    sValue = sValue + ",'" + oTools.CompileSQL(iRow[iColumn].ToString()) + "'";
                                            }

                                            // Header flag 1 or 3 marks a tree-level field, and its
                                            // value becomes the node description and name; if
                                            // several columns carry the flag, the last one wins.
                                            if ((oDsCommon.Tables[names[iSheetIndex]].Rows[3][iColumn].ToString() == "1") 
                                                || (oDsCommon.Tables[names[iSheetIndex]].Rows[3][iColumn].ToString() == "3"))
                                            {
                                                sDescription = oTools.CompileSQL(iRow[iColumn].ToString());
                                            }
                                        }
                                        else if ((oDsCommon.Tables[names[iSheetIndex]].Rows[0][iColumn].ToString() == "CERT"))
                                        {
                                            // Certificate column names are 'A' followed by the
                                            // certificate ID, as the export query builds FIELD, so
                                            // the leading A is dropped and the rest is parsed as
                                            // the ID.
                                            sTemp = oTools.CompileSQL(iColumn.ColumnName);
                                            if (sTemp.Substring(0, 1) == "A")
                                            {
                                                sTemp = sTemp.Substring(1, sTemp.Length - 1);
                                            }
                                            sAssignedValue = oTools.CompileSQL(iRow[iColumn].ToString());
                                            // The category comes from header row 4: 0 numbers the
                                            // certificate per item, 1 per group characteristic and
                                            // 2 per class.
                                            iCertCategory = Convert.ToInt32(oDsCommon.Tables[names[iSheetIndex]].Rows[2][iColumn].ToString());

                                            // Filters table 0 to this certificate and class; the
                                            // first matching row supplies CERT_CODE and
                                            // GROUP_CHAR_ID below.
                                            DataView oView = oDs.Tables[0].DefaultView;
                                            oView.RowFilter = "CERT_ID = " + Convert.ToInt32(sTemp) + " AND ITEM_CLASS_ID = " + iITEM_CLASS_ID;
                                            oDsQuery = oDs.Tables[0].DefaultView.ToTable();
                                            if (iCertCategory == 0)
                                            {
                                                // Example for category 0 with CBS 4, certificate 12
                                                // and node 1001: CERT_NO is SX4X12X1001 and
                                                // USER_CERT_NO is S4121001 followed by the code in
                                                // parentheses. Categories 1 and 2 use M and end in
                                                // the group characteristic ID or the class ID
                                                // instead.
                                                sCertNo = "SX" + iCBD_ID + "X" + Convert.ToInt32(sTemp) + "X" + iNodeID;
                                                sUserCertNo = "S" + iCBD_ID + "" + Convert.ToInt32(sTemp) + "" + iNodeID + " (" + oTools.CompileSQL(oDsQuery.Rows[0]["CERT_CODE"].ToString()) + ")";
                                            }
                                            if (iCertCategory == 1)
                                            {
                                                sCertNo = "MX" + iCBD_ID + "X" + Convert.ToInt32(sTemp) + "X" + oDsQuery.Rows[0]["GROUP_CHAR_ID"].ToString();
                                                sUserCertNo = "M" + iCBD_ID + "" + Convert.ToInt32(sTemp) + "" + oDsQuery.Rows[0]["GROUP_CHAR_ID"].ToString() + " (" + oTools.CompileSQL(oDsQuery.Rows[0]["CERT_CODE"].ToString()) + ")";
                                            }
                                            if (iCertCategory == 2)
                                            {
                                                sCertNo = "MX" + iCBD_ID + "X" + Convert.ToInt32(sTemp) + "X" + iITEM_CLASS_ID;
                                                sUserCertNo = "M" + iCBD_ID + "" + Convert.ToInt32(sTemp) + "" + iITEM_CLASS_ID + " (" + oTools.CompileSQL(oDsQuery.Rows[0]["CERT_CODE"].ToString()) + ")";
                                            }

                                            // Only cells holding exactly Y produce a certificate
                                            // row; any other value, blank included, creates none.
                                            if (sAssignedValue == "Y")
                                            {
                                                sTemp1 = "INSERT INTO CBS_ITEM_CERTIFICATES (ITEM_ID, CBS_ID, ITEM_CLASS_ID, CERT_ID, CERT_STATUS, LAST_EDITED_ON, LAST_EDITED_BY, CERT_CATEGORY, CERT_NO, USER_CERT_NO) VALUES ("
                                                        + iNodeID + "," + iCBD_ID + "," + iITEM_CLASS_ID + "," + Convert.ToInt32(sTemp) + ",0,'" + sInpDate + "','" + oTools.CompileSQL(oTools.LoginName) + "'," + iCertCategory + ",'" + sCertNo + "','" + sUserCertNo + "')";
                                                alQuery.Add(sTemp1);
                                            }
                                        }

                                    }
                                    // A node is written only if the row produced at least one CUST
                                    // value and a non-empty description. Otherwise the row is
                                    // skipped and its queued certificate inserts are removed.
                                    if (sColumnName != string.Empty && sValue != string.Empty && sDescription != string.Empty)
                                    {
                                        // Node row: type 2, the code sNODE_CODE plus the serial as
                                        // four digits (serial 8 gives .0008), the path
                                        // sNODE_STRING-->description, and SL_NO equal to the
                                        // serial.
                                        sTemp1 = "INSERT INTO CBS_LEVELS (CBS_LEVELS_ID,NODE_ID,CBS_ID,PARENT_NODE_ID,NODE_CODE,NODE_TYPE, NODE_STRING,NODE_STATUS,SUB_LEVEL_MAX_COUNT,LAST_EDITED_ON,LAST_EDITED_BY,ISSUE_LEVEL,NODE_NAME,SL_NO,NODE_LEVEL_NO) VALUES ("
                                                  + iCBSLevelsID + "," + iNodeID + "," + iCBD_ID + "," + iPARENT_NODE_ID + ",'"+oTools.CompileSQL(sNODE_CODE)+"."+i.ToString("0000")+"',2,'" + oTools.CompileSQL(sNODE_STRING) + "-->" + sDescription + "',0,0,'" + sInpDate + "'" + ",'" + oTools.CompileSQL(oTools.LoginName) + "',0,'" + sDescription + "',"+i+","+iLevelNo+")";
                                        alQuery.Add(sTemp1);

                                        // Adds 1 to SL_NO of every type 1 node under the same
                                        // parent, once for each item written.
                                        sTemp1 = "UPDATE CBS_LEVELS SET SL_NO = SL_NO + 1 WHERE CBS_ID = "+iCBD_ID+" AND PARENT_NODE_ID = "+iPARENT_NODE_ID+" AND NODE_TYPE = 1 ";
                                        alQuery.Add(sTemp1);

                                        // Item details row keyed by the new node ID and holding
                                        // the CUST columns collected above.
                                        sTemp1 = "INSERT INTO CBS_ITEM_DETAILS (ITEM_ID,CBS_ID,ITEM_CLASS_ID,ITEM_STATUS,ITEM_PROGRESS," + sColumnName + ") VALUES ("
                                               + iNodeID + "," + iCBD_ID + "," + iITEM_CLASS_ID + "," + "0" + ",0," + sValue + ")";
                                        alQuery.Add(sTemp1);

                                        // The counters advance only for written rows, so skipped
                                        // rows leave no gaps in node IDs or serials.
                                        iNodeID++;
                                        iCBSLevelsID++;
                                        i++;
                                        iSUBLEVELMAXCOUNT++;
                                    }
                                    else
                                        alQuery.RemoveRange(iRowStart, alQuery.Count - iRowStart);
                                    // The per-row accumulators are cleared whether or not the row
                                    // was written.
                                    sColumnName = string.Empty;
                                    sTemp = string.Empty;
                                    sValue = string.Empty;
                                    sAssignedValue = string.Empty;
                                    sDescription = string.Empty;
                                }
                            }
                            // The sheet's statements run as one ExecuteSQL batch; on failure the
                            // method returns -1 and later sheets are not processed.
                            if (alQuery.Count > 0)
                            {
                                sSql = new string[alQuery.Count];
                                sStatus = new string[alQuery.Count];
                                alQuery.CopyTo(sSql);
                                iOutput = oTools.ExecuteSQL(oTools.Native, sSql, ref sStatus, ref rsErr);
                                if (iOutput != 1){
                                    goto LastLine;
                                }
                                // Turns the OLE DB sheet name back into its display name: Jet
                                // reports a sheet as Name$, wrapped in single quotes when needed,
                                // so 'Pump Class$' becomes Pump Class.
                                sTemp = names[iSheetIndex];
                                if (sTemp.Substring(sTemp.Length - 1, 1) == "'")
                                {
                                    sTemp = sTemp.Substring(0, sTemp.Length - 1);
                                }
                                if (sTemp.Substring(sTemp.Length - 1, 1) == "$")
                                {
                                    sTemp = sTemp.Substring(0, sTemp.Length - 1);
                                }
                                if (sTemp.Substring(0, 1) == "'")
                                {
                                    sTemp = sTemp.Substring(1, sTemp.Length - 1);
                                }

                                if (sGroups == string.Empty)
                                    sGroups = sTemp;
                                else
                                    sGroups = sGroups + ", " + sTemp;
                            }
                            // Emptied even when the sheet produced no statements, so the next
                            // sheet starts clean.
                            alQuery.Clear();
                        }
                    }
                }

                #region Update NODE_MAX_COUNT CBS_LEVELS

                sSql = new string[1];
                // i is one past the last serial used; stepping back gives the last serial in case
                // the lookup below returns nothing.
                i = i - 1;
                // Unlike the earlier query, this maximum covers every node type under the parent,
                // and it becomes the parent's SUB_LEVEL_MAX_COUNT.
                sSql[0] = "*,select max(sl_no) from cbs_levels where parent_node_id = " + iPARENT_NODE_ID + " and CBS_ID = " + iCBD_ID;
                iOutput = oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr);
                if (iOutput != 1)
                {
                    goto LastLine;
                }

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    if (oDs.Tables[0].Rows[0][0].ToString() != string.Empty)
                        i = Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString());
                }

                sSql[0] = "UPDATE CBS_LEVELS SET SUB_LEVEL_MAX_COUNT = " + i + " WHERE CBS_ID = " + iCBD_ID +
                            " AND NODE_ID = " + iPARENT_NODE_ID;

                iOutput = oTools.ExecuteSQL(oTools.Native, sSql, ref sStatus, ref rsErr);

                if (iOutput == 1)
                {
                    string sGroupFields = string.Empty;
                    // Collects the distinct grouping values of the parent's children and, when any
                    // exist, passes them to GenerateGroup with the parent's code; a lookup failure
                    // is only reported.
                    iOutput = GetGroupDetails(iCBD_ID, iPARENT_NODE_ID, ref sGroupFields);
                    if (iOutput != 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1317"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        if (sGroupFields.Trim() != "")
                        {
                            oTool.GenerateGroup(sGroupFields, iCBD_ID, iPARENT_NODE_ID, sNODE_CODE);
                        }
                    }

                    // Recomputes progress for the parent; a -1 result is raised as an exception
                    // carrying the current sErr text.
                    iOutput = oTool.UpdateNodePercentage(iPARENT_NODE_ID, iCBD_ID, 0, ref rsErr);

                    if (iOutput == -1)
                    {
                        throw (new System.Exception(sErr));
                    }

                }
                else
                    goto LastLine;
                #endregion
                iLevelCount = 1;
                #endregion
            }
            catch (System.Exception ex)
            {
                // On an exception, also lists the sheets already executed in sGroups, since their
                // batches are not undone here.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1408"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                if (sGroups != string.Empty)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1770") + sGroups, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                rsErr = ex.Message;
                iLevelCount = -1;
            }

        LastLine:
            return iLevelCount;
        }

        /// <summary>
        /// Writes each table row's VALID_MSG into the workbook at fName, on the sheet the table was
        /// loaded from, then presents Excel to the user. Returns 1, or -1 with rsErr set. The
        /// workbook is not saved by this method.
        /// </summary>
        public int UpdateXlSheet(DataTable oDtSourceData, string fName, ref string rsErr)
        {
            AppLink.WrenchExcelLink oExcel = new AppLink.WrenchExcelLink();
            string sSheets = string.Empty;

            try
            {
                if (oExcel.StartExcel(AppLink.WrenchExcelLink.ShowMode.xlHide, ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1578") + sErr);

                if ((int)oExcel.OpenWorkbook(fName, ref sErr) == -1)
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1448") + sErr);

                // Strips the OLE DB quoting and the trailing $ so SetActiveSheet receives the
                // display name, the same way the import builds sGroups.
                sSheets = oDtSourceData.TableName;
                if (sSheets.Substring(sSheets.Length - 1, 1) == "'")
                {
                    sSheets = sSheets.Substring(0, sSheets.Length - 1);
                }
                if (sSheets.Substring(sSheets.Length - 1, 1) == "$")
                {
                    sSheets = sSheets.Substring(0, sSheets.Length - 1);
                }
                if (sSheets.Substring(0, 1) == "'")
                {
                    sSheets = sSheets.Substring(1, sSheets.Length - 1);
                }

                if ((int)oExcel.SetActiveSheet(sSheets, ref sErr) == -1)
                    throw (new System.Exception(rsErr));

                if (oDtSourceData == null)
                {
                    rsErr = WMsg.MsgManager.GetMessage("M_6784");
                    return -1;
                }

                if (oDtSourceData.Rows.Count > 0)
                {
                    // Table row k goes to sheet row k + 2 because sheet row 1 became the column
                    // names; the first data row, table index 5, lands on sheet row 7. VALID_MSG is
                    // the last column, so messages fill the column after the template's fields.
                    int iRow = 2;
                    int iColumn = oDtSourceData.Columns.Count;
                    foreach (DataRow dr in oDtSourceData.Rows)
                    {
                        if (oExcel.SetCellValue(iRow, iColumn, dr["VALID_MSG"].ToString(), ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                            throw (new Exception("Failed to set Value. ERROR : " + sErr));
                        iRow++;
                    }
                }

                string filename = string.Empty;
                int iPath = 1;
                oExcel.GetPath(ref filename, ref rsErr);

                // Requests Excel again in show mode so the annotated workbook is presented to the
                // user rather than closed.
                if ((int)oExcel.StartExcel(AppLink.WrenchExcelLink.ShowMode.xlShow, ref rsErr) == -1)
                    throw (new System.Exception(rsErr));

                if (iPath == 0)
                {
                    oExcel.QuitApplication(ref rsErr);
                    oExcel = null;
                }

                return 1;
            }
            catch (System.Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Checks every data row of sheet sSheets against the class's characteristic definitions
        /// and writes one message per row into VALID_MSG. Returns 1 when all checks pass and -1
        /// when any fails. Cells are found by ICHAR_FIELD_NAME, which must match a column name read
        /// from sheet row 1; a missing column throws, which shows a message and returns iRet.
        /// </summary>
        private int ValidateItems(string sSheets, int iItemClassID, ref DataSet oDsItemDtls)
        {
            try
            {
                int iDataLength = 1;
                int iOutput = -1;
                int iDataType = -1;
                string sErrMsg = string.Empty;
                string iQueStr;
                string sData;
                DataSet oDsClsCharCert = new DataSet();
                int iInt = 0;
                int bBReturn = 0;
                Tools oTool = new Tools(ref oTools);

                // Table 0 of the result lists the class's characteristics with their field name,
                // data type and size.
                iOutput = oTool.Get_Class_Char_Cert_Details(iItemClassID, 0, ref oDsClsCharCert, ref sErrMsg);
                if (iOutput != 1)
                    throw new System.Exception("Failed to retrive Classification details.");

                if (oDsItemDtls != null && oDsItemDtls.Tables.Count > 0 && oDsItemDtls.Tables[0].Rows.Count > 0)
                {

                    foreach (DataRow oRow in oDsItemDtls.Tables[sSheets].Rows)
                    {
                        if (oDsItemDtls.Tables[sSheets].Rows.IndexOf(oRow) > 4)
                        {
                            foreach (DataRow dr in oDsClsCharCert.Tables[0].Rows)
                            {
                                iQueStr = dr["ICHAR_FIELD_NAME"].ToString();
                                sData = oRow[iQueStr].ToString();
                                bBReturn = 0;
                                
                                // Header flag 1 or 3 (a tree-level field) makes the cell required;
                                // a blank one is rejected, naming the column title from table row
                                // 4 (sheet row 6).
                                if ((Convert.ToInt32(oDsItemDtls.Tables[sSheets].Rows[3][iQueStr].ToString()) == 1)
                                    || (Convert.ToInt32(oDsItemDtls.Tables[sSheets].Rows[3][iQueStr].ToString()) == 3))
                                {
                                    if (sData == "")
                                    {
                                        oRow["VALID_MSG"] = "Mandatory fields cannot be blank. (" + oDsItemDtls.Tables[sSheets].Rows[4][iQueStr].ToString() + ")";
                                        iOutput = -1;
                                    }
                                    bBReturn = 1;
                                }
                                // iInt = 1 marks an optional blank cell, which the numeric and
                                // date checks below accept.
                                if ((bBReturn == 0) && (sData == ""))
                                {
                                    iInt = 1;
                                }
                                else
                                {
                                    iInt = 0;
                                }

                                iDataType = Convert.ToInt32(dr["ICHAR_DATA_TYPE"].ToString());
                                // A missing size becomes 0, so any non-empty text value then fails
                                // the length check.
                                if ((dr["ICHAR_SIZE"] != System.DBNull.Value) && (dr["ICHAR_SIZE"].ToString() != ""))
                                {
                                    iDataLength = Convert.ToInt32(dr["ICHAR_SIZE"].ToString());
                                }
                                else
                                {
                                    iDataLength = 0;
                                }

                                // Text type: a value longer than the size fails, for example 11
                                // characters against size 10.
                                if (iDataType == 0)
                                {
                                    if (sData.Length > iDataLength)
                                    {
                                        oRow["VALID_MSG"] = "Error in Data length. (" + oDsItemDtls.Tables[sSheets].Rows[4][iQueStr].ToString() + ")";
                                        iOutput = -1;
                                    }

                                }
                                // Types 1 and 2 must be numeric and type 3 must parse as a date
                                // under current culture rules; blank optional cells pass both
                                // checks.
                                if ((iDataType == 1) || (iDataType == 2))
                                {
                                    if (!Shared.Tools.IsNumeric(sData))
                                    {
                                        if (iInt == 0)
                                        {
                                            oRow["VALID_MSG"] = "Invalid number. (" + oDsItemDtls.Tables[sSheets].Rows[4][iQueStr].ToString() + ")";
                                            iOutput = -1;
                                        }
                                    }
                                }
                                if (iDataType == 3)
                                {
                                    if (!IsDate(sData))
                                    {
                                        if (iInt == 0)
                                        {
                                            oRow["VALID_MSG"] = "Invalid Date. (" + oDsItemDtls.Tables[sSheets].Rows[4][iQueStr].ToString() + ")";
                                            iOutput = -1;
                                        }
                                    }
                                }
                                // The success text is written only while VALID_MSG is still empty.
                                // Each error replaces any earlier message, and a later passing
                                // check leaves an error in place, so a row ends with its last
                                // error or the success text.
                                if (oRow["VALID_MSG"] == System.DBNull.Value)
                                {
                                    oRow["VALID_MSG"] = "Validated Successfully.";
                                }
                            }
                        }
                    }
                }

                // iOutput still holds the 1 of the class lookup above unless a check set -1.
                return iOutput;
            }

            catch (System.Exception)
            {
                oDsItemDtls.Tables[0].AcceptChanges();
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2718"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return iRet;

            }
        }

        /// <summary>
        /// Opens the .xls file through the Jet 4.0 provider and returns the TABLE_NAME of every
        /// schema entry in provider order, or null on any failure. Sheets appear as Name$, and
        /// named ranges may appear too. As a side effect it sets connString, which GetDataSets
        /// needs.
        /// </summary>
        private string[] GetExcelSheetNames(string excelFile)
        {
            OleDbConnection objConn = null;
            DataTable dt = null;

            try
            {
                // Excel 8.0 selects the .xls format, and IMEX=1 makes the provider read mixed-type
                // columns as text.
                connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + excelFile + ";" + "Extended Properties=\"Excel 8.0;IMEX=1;\"";
                // Create connection object by using the preceding connection string.
                objConn = new OleDbConnection(connString);
                objConn.Open();

                dt = objConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                if (dt == null)
                {
                    return null;
                }

                String[] excelSheets = new String[dt.Rows.Count];
                int l = 0;

                foreach (DataRow row in dt.Rows)
                {
                    excelSheets[l] = row["TABLE_NAME"].ToString();
                    l++;
                }

                return excelSheets;

            }
            catch
            {
                return null;
            }

            finally
            {
                // Clean up.
                if (objConn != null)
                {
                    // Runs after either return, so the connection is closed even when null is
                    // returned.
                    objConn.Close();
                    objConn.Dispose();
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }
        #endregion

        #region Export From CBS

        /// <summary>
        /// Entry point for the template export: fetches one row per characteristic and per
        /// certificate of every item class and passes them to WriteToExcelCBS. Returns 1 on
        /// success; otherwise returns -1 with rsErr set, and exceptions are also logged through
        /// oTools.ErrorLog. The wait cursor is restored on every path through LastLine.
        /// </summary>
        public int GenerateExcelTemplate(string sLevelName, string sLevelString, ref string rsErr)
        {
            int iOutput = -1;
            int iReturn = -1;
            string[] queryString = new string[1];
            DataSet dsData = new DataSet();
            try 
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                rsErr = string.Empty;

                // Characteristic rows get ITEM_TYPE CUST and SEQUENCE_NO 0. Certificate rows get
                // ITEM_TYPE CERT, FIELD set to 'A' plus the certificate ID, and ICHAR_SIZE
                // replaced by a category: reference type 0 gives 0, type 1 with GROUP_CHAR_ID 0
                // gives 2, and anything else gives 1. Ordering by class name keeps each class's
                // rows together, which WriteToExcelCBS relies on to start sheets.
                queryString[0] = "*,(SELECT CBS_ITEM_CLASS_MSTR.ITEM_CLASS_ID, CBS_ITEM_CLASS_MSTR.CLASS_NAME, CBS_ITEM_CHAR_MSTR.ICHAR_NAME AS DESCRIPTION, " +
                        " CBS_ICHAR_ICLASS_LINK.IS_MANDATORY, CBS_ICHAR_ICLASS_LINK.IS_GROUPING_FIELD, 0 as SEQUENCE_NO,'CUST' AS ITEM_TYPE ," +
                        "CBS_ITEM_CHAR_MSTR.ICHAR_FIELD_NAME AS FIELD, " +
                        " CBS_ITEM_CHAR_MSTR.ICHAR_SIZE,CBS_ICHAR_ICLASS_LINK.IS_LEVEL_IN_CBS_TREE " +
                        " FROM CBS_ITEM_CLASS_MSTR INNER JOIN CBS_ICHAR_ICLASS_LINK ON " +
                        " CBS_ITEM_CLASS_MSTR.ITEM_CLASS_ID = CBS_ICHAR_ICLASS_LINK.ITEM_CLASS_ID INNER JOIN " +
                        " CBS_ITEM_CHAR_MSTR ON CBS_ICHAR_ICLASS_LINK.ICHAR_ID = CBS_ITEM_CHAR_MSTR.ICHAR_ID " +
                        " union " +
                        " SELECT CBS_ITEM_CLASS_MSTR.ITEM_CLASS_ID, CBS_ITEM_CLASS_MSTR.CLASS_NAME, " +
                        " CBS_CERTIFICATES_MSTR.CERT_CODE + ' - ' + CBS_CERTIFICATES_MSTR.CERT_NAME AS DESCRIPTION , " +
                        " 0 as IS_MANDATORY, 0 as IS_GROUPING_FIELD, CBS_CERTIFICATE_ICLASS_LINK.SEQUENCE_NO, " +
                        " 'CERT' AS ITEM_TYPE , 'A' + STR(CBS_CERTIFICATES_MSTR.CERT_ID) AS FIELD, " +
                        " CASE WHEN CBS_CERTIFICATE_ICLASS_LINK.CERT_REFERENCE_TYPE = 0 THEN 0 WHEN " +
                        " CBS_CERTIFICATE_ICLASS_LINK.CERT_REFERENCE_TYPE = 1 AND " +
                        " CBS_CERTIFICATE_ICLASS_LINK.GROUP_CHAR_ID = 0 THEN 2 ELSE 1 END as ICHAR_SIZE, " +
                        " 0 as IS_LEVEL_IN_CBS_TREE " +
                        " FROM CBS_ITEM_CLASS_MSTR INNER JOIN CBS_CERTIFICATE_ICLASS_LINK ON " +
                        " CBS_ITEM_CLASS_MSTR.ITEM_CLASS_ID = CBS_CERTIFICATE_ICLASS_LINK.ITEM_CLASS_ID " +
                        " INNER JOIN CBS_CERTIFICATES_MSTR ON CBS_CERTIFICATE_ICLASS_LINK.CERT_ID = " +
                        " CBS_CERTIFICATES_MSTR.CERT_ID) order by CLASS_NAME,SEQUENCE_NO ";

                iOutput = oTools.GetData(oTools.Native, queryString, ref dsData, ref rsErr);
                if (iOutput != 1)
                {
                    goto LastLine;
                }
                // An export failure leaves its message in rsErr and returns -1 through LastLine.
                if (WriteToExcelCBS(dsData.Tables[0], sLevelName, sLevelString,ref rsErr) != 1)
                {
                    goto LastLine;
                }
                iReturn = 1;
            }
            catch (System.Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "Tools", "CertificateBreakdownStructure");
                }
                catch
                {
                }
            }

        LastLine:
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            return iReturn;
        }
        
        #endregion

        #region member functions
        /// <summary>
        /// Loads one sheet into a new oDsCommon table named exactly as OLE DB reported it. On any
        /// error it shows a message and sets iColErr to -1, which stops the import's sheet loop.
        /// </summary>
        private void GetDataSets(string sSheetName)
        {
            try
            {
                string sName = string.Empty;
                sName = sSheetName;

                // Doubled apostrophes are collapsed only in the query text; the table keeps the
                // unmodified name, so later lookups by the names array still match.
                sSheetName = sSheetName.Replace("''","'");
                // The table is added before the connection opens, so it exists even when the fill
                // fails.
                oDsCommon.Tables.Add(sName);
                oOledbExcelConnection = new OleDbConnection(connString);
                oOledbExcelConnection.Open();

                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                oOledbExelAdapter = new OleDbDataAdapter("Select * from [" + sSheetName + "]", oOledbExcelConnection);
                oOledbExelAdapter.Fill(oDsCommon.Tables[sName]);
                oOledbExcelConnection.Close();
                System.Windows.Forms.Cursor.Current = Cursors.Default;

                if (oDsCommon.Tables.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4056"), 1800030, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            catch (System.Exception) 
            {
                MessageBox.Show(oTools.GetMessage("Invalid excel template, a new column found.", 1800030, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                iColErr = -1;
            }

        }
        
        
        /// <summary>
        /// Builds a list of the distinct values held in grouping characteristics by the items
        /// directly under node iNODEID, as #value# entries joined by commas; North and South give
        /// #North#,#South#. Values are appended to whatever sGroups already holds, and repeats are
        /// skipped. Returns -1 only on an exception; a failed lookup just adds nothing.
        /// </summary>
        public int GetGroupDetails(int iCBS_ID, int iNODEID, ref string sGroups)
        {
            string[] sQuery = new string[1];
            DataSet oDsColumns = new DataSet();
            DataSet oDsGroup = new DataSet();
            try
            {
                // First query: the grouping field names for each item class present among the
                // node's children.
                sQuery[0] = "*,SELECT DISTINCT CBS_ITEM_CHAR_MSTR.ICHAR_FIELD_NAME,CBS_ITEM_DETAILS.ITEM_CLASS_ID " 
                          + " FROM CBS_LEVELS INNER JOIN CBS_ITEM_DETAILS ON CBS_LEVELS.NODE_ID = " 
                          + " CBS_ITEM_DETAILS.ITEM_ID INNER JOIN CBS_ICHAR_ICLASS_LINK ON " 
                          + " CBS_ICHAR_ICLASS_LINK.ITEM_CLASS_ID = CBS_ITEM_DETAILS.ITEM_CLASS_ID  " 
                          + " INNER JOIN CBS_ITEM_CHAR_MSTR ON CBS_ICHAR_ICLASS_LINK.ICHAR_ID = " 
                          + " CBS_ITEM_CHAR_MSTR.ICHAR_ID WHERE CBS_LEVELS.CBS_ID = " + iCBS_ID + " AND " 
                          + " CBS_LEVELS.PARENT_NODE_ID = " + iNODEID + " AND " 
                          + " CBS_ICHAR_ICLASS_LINK.IS_GROUPING_FIELD = 1";
                
                iRet = oTools.GetData(oTools.Native, sQuery, ref oDsColumns, ref sErr);
                if (iRet == 1)
                {
                    foreach (DataRow oRow in oDsColumns.Tables[0].Rows)
                    {
                        // Second query, run per field: the distinct values of that field among the
                        // node's children of that class.
                        sQuery[0] = "*,SELECT DISTINCT " + oRow["ICHAR_FIELD_NAME"].ToString() + " FROM CBS_LEVELS INNER JOIN " 
                                  + " CBS_ITEM_DETAILS ON CBS_LEVELS.NODE_ID = CBS_ITEM_DETAILS.ITEM_ID " 
                                  + " WHERE CBS_LEVELS.CBS_ID = " + iCBS_ID + " AND CBS_LEVELS.PARENT_NODE_ID = " 
                                  + iNODEID + " AND CBS_ITEM_DETAILS.ITEM_CLASS_ID = " 
                                  + Convert.ToInt32(oRow["ITEM_CLASS_ID"].ToString());
                        
                        iRet = oTools.GetData(oTools.Native, sQuery, ref oDsGroup, ref sErr);
                        if (iRet == 1)
                        {
                            foreach (DataRow dr in oDsGroup.Tables[0].Rows)
                            {
                                // Wrapping each value in # lets the Contains test match whole
                                // entries rather than parts of other values.
                                if (sGroups == string.Empty)
                                    sGroups = "#" + dr[0].ToString() + "#";
                                else
                                    if (!sGroups.Contains("#" + dr[0].ToString() + "#"))
                                        sGroups = sGroups + ",#" + dr[0].ToString() + "#";

                            }
                        }
                    }
                }

                return 1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Bracket-quotes a sheet column name for the INSERT column list, doubling any ] inside it,
        /// so A]B becomes [A]]B].
        /// </summary>
        private static string QuoteIdentifier(string sName)
        {
            return "[" + sName.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Parses with DateTime.Parse under the current culture; any exception, including one from
        /// a null argument, yields false.
        /// </summary>
        private bool IsDate(object dt)
        {
            try
            {
                DateTime tester = DateTime.Parse(dt.ToString());
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Applies a renamed node to the database. Row 0 of oDs describes the edited node; table 0
        /// of roDs holds the tree rows used to find the parent's path and the rows whose code
        /// starts with the edited node's code. For type 0 nodes every such row gets its NODE_STRING
        /// prefix rewritten. For type 1 nodes the node is renamed and the matching items' grouping
        /// fields take the new name. Returns 1, or -1 with rsErr.
        /// </summary>
        public int UpdateNodeInServer(DataSet oDs, ref DataSet roDs, ref string rsErr)
        {
            int iOutput = -1;
            int iNodeID = -1;
            int iCBSID = -1;
            DataSet oDs1 = new DataSet();


            string sNodeName = string.Empty;
            string sNodeCode = string.Empty;
            string sOldString = string.Empty;
            string sStr = string.Empty;
            string sNewString = string.Empty;
            int iNodeLevelNo = -1;
            int iParentNodeID = -1;
            string sQuery = string.Empty;
            System.Collections.ArrayList alQuery = new System.Collections.ArrayList();
            string[] rawQuery = new string[1];
            try
            {
                iCBSID = Convert.ToInt32(oDs.Tables[0].Rows[0]["CBS_ID"].ToString());
                // iNodeID here holds CBS_LEVELS_ID and is compared with that column below.
                iNodeID = Convert.ToInt32(oDs.Tables[0].Rows[0]["CBS_LEVELS_ID"].ToString());
                iParentNodeID = Convert.ToInt32(oDs.Tables[0].Rows[0]["PARENT_NODE_ID"].ToString());
                sNodeName = oDs.Tables[0].Rows[0]["NODE_NAME"].ToString().Trim();
                sNodeCode = oDs.Tables[0].Rows[0]["NODE_CODE"].ToString();
                iNodeLevelNo = Convert.ToInt32(oDs.Tables[0].Rows[0]["NODE_LEVEL_NO"].ToString());
                sOldString = oDs.Tables[0].Rows[0]["NODE_STRING"].ToString();

                // Finds the parent's NODE_STRING, skipping LINK_REF_TYPE 1 rows; if several match
                // the last one wins, and if none match the new path is just the node's name.
                foreach (DataRow dr in roDs.Tables[0].Select("LINK_REF_TYPE <> 1 AND NODE_ID = " + iParentNodeID))
                {
                    sStr = dr["NODE_STRING"].ToString();
                }

                if (sStr == string.Empty)
                    sStr = sNodeName;
                else
                    sStr = sStr + "-->" + sNodeName;

                // Example: old path Plant-->Area1 renamed to Area2 under Plant. A descendant
                // Plant-->Area1-->Pump keeps its tail -->Pump, cut at the old path's length, and
                // becomes Plant-->Area2-->Pump.
                if (Convert.ToInt32(oDs.Tables[0].Rows[0]["NODE_TYPE"].ToString()) == 0)
                {

                    // The LIKE prefix match includes the edited node itself, which also gets its
                    // NODE_NAME updated.
                    foreach (DataRow oRow in roDs.Tables[0].Select("LINK_REF_TYPE <> 1 AND NODE_CODE like '" + sNodeCode + "%'"))
                    {
                        sNewString = oRow["NODE_STRING"].ToString().Substring(sOldString.Length);
                        sNewString = sStr + sNewString;

                        if (iNodeID == Convert.ToInt32(oRow["CBS_LEVELS_ID"].ToString()))
                        {
                            sQuery = "Update CBS_LEVELS Set NODE_NAME = '" + oTools.CompileSQL(sNodeName) + "',NODE_String = '" + oTools.CompileSQL(sNewString) + "' WHERE CBS_LEVELS_ID = " + iNodeID;
                        }
                        else
                        {
                            sQuery = "Update CBS_LEVELS Set NODE_String = '" + oTools.CompileSQL(sNewString) + "' WHERE CBS_LEVELS_ID = " + Convert.ToInt32(oRow["CBS_LEVELS_ID"].ToString());
                        }
                        alQuery.Add(sQuery);

                    }
                }
                else if (Convert.ToInt32(oDs.Tables[0].Rows[0]["NODE_TYPE"].ToString()) == 1)
                {
                    // This match does not exclude LINK_REF_TYPE 1 rows; apart from the edited
                    // node, each matching row is treated as an item whose grouping characteristics
                    // take the new name.
                    foreach (DataRow oRow in roDs.Tables[0].Select("NODE_CODE like '" + sNodeCode + "%'"))
                    {
                        if (iNodeID == Convert.ToInt32(oRow["CBS_LEVELS_ID"].ToString()))
                        {
                            sNewString = oRow["NODE_STRING"].ToString().Substring(sOldString.Length);
                            sNewString = sStr + sNewString;
                            sQuery = "Update CBS_LEVELS Set NODE_NAME = '" + oTools.CompileSQL(sNodeName) + "',NODE_String = '" + oTools.CompileSQL(sNewString) + "' WHERE CBS_LEVELS_ID = " + iNodeID;
                            alQuery.Add(sQuery);
                        }
                        else
                        {
                            rawQuery[0] = "*,SELECT CBS_ITEM_CHAR_MSTR.ICHAR_FIELD_NAME FROM CBS_ICHAR_ICLASS_LINK INNER JOIN " 
                                        + " CBS_ITEM_CHAR_MSTR ON CBS_ICHAR_ICLASS_LINK.ICHAR_ID = CBS_ITEM_CHAR_MSTR.ICHAR_ID " 
                                        + " WHERE ITEM_CLASS_ID = (SELECT ITEM_CLASS_ID FROM CBS_ITEM_DETAILS WHERE ITEM_ID = "
                                        + Convert.ToInt32(oRow["NODE_ID"].ToString()) + " ) AND IS_GROUPING_FIELD = 1 " ;

                            // Looks up the grouping fields of the item's class; each one becomes
                            // an UPDATE of CBS_ITEM_DETAILS for that item.
                            iOutput = oTools.GetData(oTools.Native, rawQuery, ref oDs1, ref rsErr);

                            foreach (DataRow oRow1 in oDs1.Tables[0].Rows)
                            {
                                sQuery = "UPDATE CBS_ITEM_DETAILS SET " + oRow1["ICHAR_FIELD_NAME"] + " = '"+ oTools.CompileSQL(sNodeName) + "' WHERE ITEM_ID = " + Convert.ToInt32(oRow["NODE_ID"].ToString());
                                alQuery.Add(sQuery);
                            }

                        }
                    }
                }
                // All collected statements run as one batch; when nothing matched, no SQL runs and
                // the method still returns 1.
                if (alQuery.Count > 0)
                {
                    sSql = new string[alQuery.Count];
                    sStatus = new string[alQuery.Count];
                    alQuery.CopyTo(sSql);
                    iOutput = oTools.ExecuteSQL(oTools.Native, sSql, ref sStatus, ref rsErr);
                    if (iOutput != 1)
                        return -1;
                }
                return 1;
            }
            catch (System.Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }

        }
    }
}
