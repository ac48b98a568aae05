/*
 * Exports a CBS's certificate dossier to an Excel workbook. ArchiveCBS reads the CBS header, its
 * levels and the item and node certificates through the shared Tools. GetChildRows then flattens
 * the levels into tree order, and Count turns the dots of each node code into a depth that picks
 * the indent column. After the save dialog names the file, every cell is written through SetCell,
 * which throws on any failure so that ArchiveCBS reports it as -1. The finally block closes Excel
 * on every exit path.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// The certificate dossier of a CBS, and the helpers the status report shares with it.
    /// </summary>
    public class CertificateDossier
    {
        /// <summary>
        /// The data access shared with the caller; every query of ArchiveCBS goes through it.
        /// </summary>
        private Shared.Tools oTools;

        public CertificateDossier(ref Shared.Tools roTools)
        {
            this.oTools = roTools;
        }

        /// <summary>
        /// How many times cSeparator occurs in sText: "1.2.3" with '.' gives 2.
        /// </summary>
        public static int Count(string sText, char cSeparator)
        {
            int iCount = 0;
            // An empty string gives 0; a null sText throws from the foreach.
            foreach (char c in sText)
                if (c == cSeparator) iCount++;
            return iCount;
        }

        /// <summary>
        /// Copies into roDsChild.Tables[0] every row of oDsLevels.Tables[0] that lies below the node
        /// iParentId (by PARENT_NODE_ID), depth first, each parent before its children, keeping the
        /// source order among siblings. Returns 1, or -1 when the tables can't be read.
        /// </summary>
        public int GetChildRows(int iParentId, DataSet oDsLevels, ref DataSet roDsChild)
        {
            // The recursion rescans the whole source table at each node, so each child is followed
            // at once by its own subtree. Any exception, such as a NODE_ID or PARENT_NODE_ID that
            // is not a number, ends in -1.
            try
            {
                DataTable dtSource = oDsLevels.Tables[0];
                foreach (DataRow row in dtSource.Rows)
                {
                    // A NULL PARENT_NODE_ID never matches any iParentId, so such rows are never
                    // collected here. Starting from -1 gathers the rows whose parent column holds
                    // -1.
                    if (row["PARENT_NODE_ID"] != DBNull.Value && Convert.ToInt32(row["PARENT_NODE_ID"]) == iParentId)
                    {
                        roDsChild.Tables[0].ImportRow(row);
                        // A row that names itself as its parent is copied but not descended into,
                        // which stops that case from recursing without end. A failure deeper down
                        // returns -1 at once, and roDsChild keeps the rows copied so far.
                        if (row["NODE_ID"] != DBNull.Value && Convert.ToInt32(row["NODE_ID"]) != iParentId
                            && GetChildRows(Convert.ToInt32(row["NODE_ID"]), oDsLevels, ref roDsChild) < 0) return -1;
                    }
                }
                return 1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Writes the certificate dossier of the CBS, or of the level whose code is sCBSCode (empty: the
        /// whole CBS), to the Excel workbook the save dialog names: every level, group and item in tree
        /// order, indented by depth, with its type, class and progress, each followed by its certificates
        /// (code, name, numbers, status), then the count of certificates in each status. Returns 1, 0 when
        /// the dialog is cancelled, or -1 with the message.
        /// </summary>
        public int ArchiveCBS(int iCBSId, string sCBSCode, ref string rsErr)
        {
            string sErr = string.Empty;
            string sFileName = string.Empty;
            // Index i names CERT_STATUS i, from 0 Planned to 3 Punched; iStatusCount keeps one
            // tally per name for the summary at the end.
            string[] sStatusNames = new string[] { "Planned", "Printed", "Attached", "Punched" };
            int[] iStatusCount = new int[sStatusNames.Length];
            // The next sheet row to write. Each block advances it, so the layout follows the order
            // of the writes.
            int iRow = 1;
            // The number of indent columns before the fixed columns, at least 1.
            int iMaxDepth = 1;
            // The number of dots in the chosen level's code, subtracted so that the chosen level
            // lands in column 1.
            int iStartDepth = 0;
            DataSet oDsHeader = new DataSet();
            DataSet oDsLevels = new DataSet();
            DataSet oDsCerts = new DataSet();
            DataSet oDsNodeCerts = new DataSet();
            DataSet oDsRows;
            AppLink.WrenchExcelLink oExcel = new AppLink.WrenchExcelLink();
            AppLink.WrenchExcelLink.BorderStyle oStyle = new AppLink.WrenchExcelLink.BorderStyle();

            try
            {
                // A null code is treated as empty, which exports the whole CBS.
                if (sCBSCode == null) sCBSCode = string.Empty;
                sCBSCode = sCBSCode.Trim();

                // GetData must return exactly 1 here; any other value throws with its message.
                if (oTools.GetData("SELECT CBS_REF_NO, CBS_NAME FROM CBS_HEADER WHERE CBS_ID = @p0", ref oDsHeader, ref sErr, iCBSId) != 1)
                    throw new Exception(sErr);
                if (oDsHeader.Tables[0].Rows.Count == 0)
                    throw new Exception("The CBS " + iCBSId + " does not exist.");

                // The LEFT JOINs keep levels and groups that have no item details. Their
                // CLASS_NAME comes back NULL and prints as an empty cell.
                if (oTools.GetData("SELECT L.NODE_ID, L.PARENT_NODE_ID, L.NODE_CODE, L.NODE_NAME, L.NODE_TYPE, L.PROGRESS_PERCENTAGE, L.LINK_REF_TYPE, M.CLASS_NAME " +
                        "FROM CBS_LEVELS L LEFT JOIN CBS_ITEM_DETAILS D ON D.ITEM_ID = L.NODE_ID LEFT JOIN CBS_ITEM_CLASS_MSTR M ON M.ITEM_CLASS_ID = D.ITEM_CLASS_ID " +
                        "WHERE L.CBS_ID = @p0 ORDER BY L.SL_NO, L.NODE_CODE", ref oDsLevels, ref sErr, iCBSId) != 1)
                    throw new Exception(sErr);
                // Item certificates are keyed by ITEM_ID and node certificates by NODE_ID. Both
                // sets are loaded once, ordered by certificate code, and filtered per row later.
                if (oTools.GetData("SELECT C.ITEM_ID, M.CERT_CODE, M.CERT_NAME, C.CERT_NO, C.USER_CERT_NO, C.CERT_STATUS FROM CBS_ITEM_CERTIFICATES C " +
                        "INNER JOIN CBS_CERTIFICATES_MSTR M ON M.CERT_ID = C.CERT_ID WHERE C.CBS_ID = @p0 ORDER BY M.CERT_CODE", ref oDsCerts, ref sErr, iCBSId) != 1)
                    throw new Exception(sErr);
                if (oTools.GetData("SELECT C.NODE_ID, M.CERT_CODE, M.CERT_NAME, C.CERT_NO, C.USER_CERT_NO, C.CERT_STATUS FROM CBS_NODE_CERTIFICATES C " +
                        "INNER JOIN CBS_CERTIFICATES_MSTR M ON M.CERT_ID = C.CERT_ID WHERE C.CBS_ID = @p0 ORDER BY M.CERT_CODE", ref oDsNodeCerts, ref sErr, iCBSId) != 1)
                    throw new Exception(sErr);

                // The rows in tree order: the level itself and what lies below it, or every node from the roots.
                oDsRows = oDsLevels.Clone();
                // Clone gave the columns and no rows. Starting from -1, the export begins at the
                // nodes whose parent is -1, and iStartDepth stays 0.
                if (sCBSCode == "")
                {
                    if (GetChildRows(-1, oDsLevels, ref oDsRows) < 0)
                        throw new Exception("Failed to collect the levels of the CBS.");
                }
                else
                {
                    // Sorting by LINK_REF_TYPE puts the lowest value first, so when the code sits
                    // on several rows, a row with LINK_REF_TYPE 0 is taken before reference rows.
                    // Quotes are doubled for the filter expression.
                    DataRow[] oDrLevel = oDsLevels.Tables[0].Select("NODE_CODE = '" + sCBSCode.Replace("'", "''") + "'", "LINK_REF_TYPE");
                    if (oDrLevel.Length == 0)
                        throw new Exception("The level " + sCBSCode + " does not exist in this CBS.");
                    // The chosen level is imported first, so it heads the sheet and supplies the
                    // name on the Level line.
                    oDsRows.Tables[0].ImportRow(oDrLevel[0]);
                    if (GetChildRows(Convert.ToInt32(oDrLevel[0]["NODE_ID"]), oDsLevels, ref oDsRows) < 0)
                        throw new Exception("Failed to collect the levels below " + sCBSCode + ".");
                    // For example, the code 1.2 gives 1, so 1.2 goes to column 1-1+1 = 1 and its
                    // child 1.2.3 goes to column 2-1+1 = 2.
                    iStartDepth = Count(sCBSCode, '.');
                }
                foreach (DataRow oRow in oDsRows.Tables[0].Rows)
                    iMaxDepth = Math.Max(iMaxDepth, Count(oRow["NODE_CODE"].ToString().Trim(), '.') - iStartDepth + 1);

                SaveFileDialog oSaveDlg = new SaveFileDialog();
                oSaveDlg.RestoreDirectory = true;
                oSaveDlg.Filter = "Excel files (*.xls)|*.xls";
                oSaveDlg.FileName = "Certificate Dossier " + oDsHeader.Tables[0].Rows[0]["CBS_REF_NO"].ToString().Trim();
                // Cancelling returns 0 before Excel is started; the finally block still runs.
                if (oSaveDlg.ShowDialog() != DialogResult.OK)
                    return 0;
                sFileName = oSaveDlg.FileName.Trim();
                // The extension is compared without case and added when missing, so a typed name
                // such as Dossier becomes Dossier.xls.
                if (!sFileName.EndsWith(".xls", StringComparison.OrdinalIgnoreCase))
                    sFileName += ".xls";

                if (oExcel.StartExcel(AppLink.WrenchExcelLink.ShowMode.xlHide, ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                    throw new Exception(sErr);
                if (oExcel.AddNewWorkBook(ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                    throw new Exception(sErr);
                oExcel.SetSheetPropertyValue("Name", "Certificate Dossier", ref sErr);

                SetCell(oExcel, iRow++, 1, "Certificate Dossier");
                SetCell(oExcel, iRow++, 1, "CBS: " + oDsHeader.Tables[0].Rows[0]["CBS_REF_NO"].ToString().Trim() + " - " + oDsHeader.Tables[0].Rows[0]["CBS_NAME"].ToString().Trim());
                if (sCBSCode != "" && oDsRows.Tables[0].Rows.Count > 0)
                    SetCell(oExcel, iRow++, 1, "Level: " + sCBSCode + " - " + oDsRows.Tables[0].Rows[0]["NODE_NAME"].ToString());
                // A blank row between the title block and the header row.
                iRow++;

                oStyle.InteriorColourIndex = AppLink.WrenchExcelLink.FontColorIndex.xlGray25;
                oStyle.FontColorIndex = AppLink.WrenchExcelLink.FontColorIndex.FONT_BLACK;
                oStyle.FontBold = true;
                // The header row is grey and bold, with thin continuous borders on all four edges;
                // AssignBorder applies this style cell by cell.
                oStyle.BrdEdgeLeftLineStyle = oStyle.BrdEdgeTopLineStyle = oStyle.BrdEdgeBottomLineStyle = oStyle.BrdEdgeRightLineStyle = AppLink.WrenchExcelLink.XlLineStyle.xlContinuous;
                oStyle.BrdEdgeLeftWeight = oStyle.BrdEdgeTopWeight = oStyle.BrdEdgeBottomWeight = oStyle.BrdEdgeRightWeight = AppLink.WrenchExcelLink.XlBorderWeight.xlThin;
                string[] sHeads = new string[] { "Type", "Classification", "Progress Percentage", "Certificate Code", "Certificate Name", "Certificate No", "User Certificate No", "Status" };
                // With iMaxDepth 3, columns 1 to 3 read Level/Group/Item, column 4 gets
                // sHeads[4-3-1], which is Type, and column 11 gets Status.
                for (int i = 1; i <= iMaxDepth + sHeads.Length; i++)
                {
                    SetCell(oExcel, iRow, i, i <= iMaxDepth ? "Level/Group/Item" : sHeads[i - iMaxDepth - 1]);
                    oExcel.AssignBorder(iRow, i, oStyle, ref sErr);
                }
                iRow++;

                foreach (DataRow oRow in oDsRows.Tables[0].Rows)
                {
                    int iNodeType = Convert.ToInt32(oRow["NODE_TYPE"]);
                    // The name goes in the node's depth column, which gives the indent. The other
                    // columns start after iMaxDepth, so they line up at every depth.
                    SetCell(oExcel, iRow, Count(oRow["NODE_CODE"].ToString().Trim(), '.') - iStartDepth + 1, oRow["NODE_NAME"].ToString());
                    // NODE_TYPE 0, 1 and 2 map to Level, Group and Item, and any other value
                    // leaves the cell empty. A NULL NODE_TYPE throws from Convert.ToInt32 above
                    // and fails the export.
                    SetCell(oExcel, iRow, iMaxDepth + 1, iNodeType == 0 ? "Level" : iNodeType == 1 ? "Group" : iNodeType == 2 ? "Item" : "");
                    SetCell(oExcel, iRow, iMaxDepth + 2, oRow["CLASS_NAME"].ToString());
                    // A NULL progress prints 0.
                    SetCell(oExcel, iRow, iMaxDepth + 3, oRow["PROGRESS_PERCENTAGE"] == DBNull.Value ? 0 : Convert.ToInt32(oRow["PROGRESS_PERCENTAGE"]));
                    iRow++;

                    // An item's certificates are its own (CBS_ITEM_CERTIFICATES), a level's or group's the node's;
                    // a reference row shows the item's certificates again but counts them once, at the item itself.
                    DataTable oDtCerts = iNodeType == 2 ? oDsCerts.Tables[0] : oDsNodeCerts.Tables[0];
                    // Each certificate takes a row of its own under its node, in the CERT_CODE
                    // order of the query.
                    foreach (DataRow oCert in oDtCerts.Select((iNodeType == 2 ? "ITEM_ID = " : "NODE_ID = ") + Convert.ToInt32(oRow["NODE_ID"])))
                    {
                        // A NULL status counts as 0, Planned. A status outside 0 to 3 prints as
                        // its number and is not tallied.
                        int iStatus = oCert["CERT_STATUS"] == DBNull.Value ? 0 : Convert.ToInt32(oCert["CERT_STATUS"]);
                        SetCell(oExcel, iRow, iMaxDepth + 4, oCert["CERT_CODE"].ToString());
                        SetCell(oExcel, iRow, iMaxDepth + 5, oCert["CERT_NAME"].ToString());
                        SetCell(oExcel, iRow, iMaxDepth + 6, oCert["CERT_NO"].ToString());
                        SetCell(oExcel, iRow, iMaxDepth + 7, oCert["USER_CERT_NO"].ToString());
                        SetCell(oExcel, iRow, iMaxDepth + 8, iStatus >= 0 && iStatus < sStatusNames.Length ? sStatusNames[iStatus] : iStatus.ToString());
                        // Only rows with LINK_REF_TYPE 0 add to the tally.
                        if (iStatus >= 0 && iStatus < sStatusNames.Length && Convert.ToInt32(oRow["LINK_REF_TYPE"]) == 0)
                            iStatusCount[iStatus]++;
                        iRow++;
                    }
                }

                // The summary follows one blank row, under the User Certificate No and Status
                // columns: one row per status name, then Total, which is their sum.
                iRow++;
                int iTotal = 0;
                for (int i = 0; i < sStatusNames.Length; i++)
                {
                    SetCell(oExcel, iRow, iMaxDepth + 7, sStatusNames[i]);
                    SetCell(oExcel, iRow++, iMaxDepth + 8, iStatusCount[i]);
                    iTotal += iStatusCount[i];
                }
                SetCell(oExcel, iRow, iMaxDepth + 7, "Total");
                SetCell(oExcel, iRow, iMaxDepth + 8, iTotal);

                // IV is the last column of the .xls format, so the range covers every column
                // written.
                oExcel.AutoFit("A1", "IV" + iRow, ref sErr);

                // Any existing file at the chosen path is deleted before saving.
                if (System.IO.File.Exists(sFileName))
                    System.IO.File.Delete(sFileName);
                if (oExcel.SaveWorkbook(sFileName, ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                    throw new Exception(sErr);
                return 1;
            }
            catch (Exception ex)
            {
                // rsErr is written only on failure.
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                // This runs on every exit, including the cancel return of 0. The workbook is
                // closed without saving, because a successful run has already saved it.
                oExcel.CloseWorkbook(AppLink.WrenchExcelLink.SaveMode.xlDoNotSaveChanges, ref sErr);
                oExcel.QuitApplication(ref sErr);
            }
        }

        /// <summary>
        /// Writes one cell and throws on failure, so a single bad cell aborts the whole export
        /// through ArchiveCBS's catch.
        /// </summary>
        private static void SetCell(AppLink.WrenchExcelLink oExcel, int iRow, int iColumn, object oValue)
        {
            string sErr = string.Empty;
            if (oExcel.SetCellValue(iRow, iColumn, oValue, ref sErr) != AppLink.WrenchExcelLink.ReturnCodes.iOKCode)
                throw new Exception("Failed to set Value. ERROR : " + sErr);
        }
    }
}
