// Stands in for Excel automation (AppLink.WrenchExcelLink, Excel_Interface): real .xls workbooks through NPOI (HSSF); a workbook Excel would show is written to a file whose place is told.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NpoiBorder = NPOI.SS.UserModel.BorderStyle;

namespace AppLink
{
    public class WrenchExcelLink
    {
        public enum ReturnCodes { FAIL = -1, iOKCode = 1, SUCCESS = 1 }
        /// <summary>xlHide/xlInvisible keep the workbook out of sight; xlNormal/xlShow show it.</summary>
        public enum ShowMode { xlHide, xlInvisible, xlNormal, xlShow }
        public enum SaveMode { xlSaveWithoutPrompt, xlDoNotSaveChanges }
        public enum XlOrientation { xlHorizontal = 0, xlVertical = 1 }
        /// <summary>Fill and font colours; xlNone leaves the colour as it is.</summary>
        public enum FontColorIndex { xlNone = 0, FONT_BLACK, xlWhite, xlGray25, FONT_YELLOW, FONT_ORANGE, FONT_LIGHT_ORANGE, FONT_LIGHT_BLUE }
        public enum XlLineStyle { xlLineStyleNone = 0, xlContinuous, xlDash, xlDot, xlDouble }
        /// <summary>xlWeightNone: no weight given (a continuous line is then thin).</summary>
        public enum XlBorderWeight { xlWeightNone = 0, xlHairline, xlThin, xlMedium, xlThick }
        public enum XlColorIndex { xlColorIndexAutomatic = 0, xlColorIndexBlack }
        public enum XlDVType { xlValidateInputOnly = 0, xlValidateList }
        public enum XlDVAlertStyle { xlValidAlertStop = 0, xlValidAlertWarning, xlValidAlertInformation }
        public enum XlFormatConditionOperator { xlBetween = 0 }

        /// <summary>Look of a cell: fill, font, orientation and the four edges (plus inside vertical lines of a range).</summary>
        public class BorderStyle
        {
            public FontColorIndex InteriorColourIndex;
            public FontColorIndex FontColorIndex;
            public bool FontBold;
            public XlOrientation Orientation;
            public XlLineStyle BrdEdgeLeftLineStyle, BrdEdgeTopLineStyle, BrdEdgeBottomLineStyle, BrdEdgeRightLineStyle, BrdInsideVerticalLineStyle;
            public XlBorderWeight BrdEdgeLeftWeight, BrdEdgeTopWeight, BrdEdgeBottomWeight, BrdEdgeRightWeight;
            public XlColorIndex BrdEdgeLeftColorIndex, BrdEdgeTopColorIndex, BrdEdgeBottomColorIndex, BrdEdgeRightColorIndex;
        }

        /// <summary>Data validation of a range: a list (Formula1 "a,b" or "=$A$1:$A$9"); NumberFormat is applied to the range as well.</summary>
        public class Validation
        {
            public XlDVType DataValidateType = XlDVType.xlValidateList;
            public XlDVAlertStyle DataValidateAlertStyle = XlDVAlertStyle.xlValidAlertStop;
            public XlFormatConditionOperator FormatConditionOperator = XlFormatConditionOperator.xlBetween;
            public string Formula1 = "";
            public object Formula2;
            public string NumberFormat = "";
            public bool IgnoreBlank = true;
            public bool InCellDropdown = true;
            public bool ShowError = true;
            public string InputTitle = "", InputMessage = "", ErrorTitle = "", ErrorMessage = "";
        }

        bool bStarted;
        HSSFWorkbook oBook;
        ISheet oSheet;
        string sPath = "";
        string sShownPath = "";
        Dictionary<string, ICellStyle> oStyles = new Dictionary<string, ICellStyle>();
        Dictionary<string, IFont> oFonts = new Dictionary<string, IFont>();

        ReturnCodes Fail(Exception ex, ref string rsErr)
        {
            rsErr = ex.Message;
            return ReturnCodes.FAIL;
        }

        void NeedSheet()
        {
            if (!bStarted) throw new InvalidOperationException("Excel is not started.");
            if (oBook == null || oSheet == null) throw new InvalidOperationException("No workbook is open.");
        }

        ICell Cell(int iRow, int iColumn)
        {
            IRow oRow = oSheet.GetRow(iRow - 1) ?? oSheet.CreateRow(iRow - 1);
            return oRow.GetCell(iColumn - 1) ?? oRow.CreateCell(iColumn - 1);
        }

        /// <summary>Starts the stand-in application; with xlNormal/xlShow an open workbook is shown: written to a file that a message names.</summary>
        public ReturnCodes StartExcel(ShowMode eMode, ref string rsErr)
        {
            try
            {
                bStarted = true;
                if ((eMode == ShowMode.xlNormal || eMode == ShowMode.xlShow) && oBook != null)
                {
                    string sDir = Path.Combine(Path.GetTempPath(), "Workbooks");
                    Directory.CreateDirectory(sDir);
                    string sName = sPath != "" ? Path.GetFileNameWithoutExtension(sPath) : "Book";
                    sShownPath = Path.Combine(sDir, sName + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xls");
                    Write(sShownPath);
                    MessageBox.Show("The workbook was written to:\n" + sShownPath, "Workbook", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return ReturnCodes.iOKCode;
            }
            catch (Exception ex) { return Fail(ex, ref rsErr); }
        }

        public ReturnCodes AddNewWorkBook(ref string rsErr)
        {
            try
            {
                if (!bStarted) throw new InvalidOperationException("Excel is not started.");
                oBook = new HSSFWorkbook();
                oSheet = oBook.CreateSheet("Sheet1");
                sPath = "";
                oStyles.Clear();
                oFonts.Clear();
                return ReturnCodes.iOKCode;
            }
            catch (Exception ex) { return Fail(ex, ref rsErr); }
        }

        public ReturnCodes OpenWorkbook(string sFile, ref string rsErr)
        {
            try
            {
                if (!bStarted) throw new InvalidOperationException("Excel is not started.");
                // Only the binary .xls format is read here, so a .xlsx or .xlsm file fails to
                // open, whereas Excel opens all three.
                using (FileStream fs = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    oBook = new HSSFWorkbook(fs);
                oSheet = oBook.GetSheetAt(oBook.ActiveSheetIndex);
                sPath = Path.GetFullPath(sFile);
                oStyles.Clear();
                oFonts.Clear();
                return ReturnCodes.iOKCode;
            }
            catch (Exception ex) { return Fail(ex, ref rsErr); }
        }

        /// <summary>Adds iCount sheets (Sheet2, Sheet3 ...) after the last one; the last added becomes the active sheet.</summary>
        public ReturnCodes AddNewWorkSheet(int iCount, ref string rsErr)
        {
            try
            {
                if (oBook == null) throw new InvalidOperationException("No workbook is open.");
                for (int i = 0; i < iCount; i++)
                {
                    int n = oBook.NumberOfSheets + 1;
                    while (oBook.GetSheet("Sheet" + n) != null) n++;
                    oSheet = oBook.CreateSheet("Sheet" + n);
                }
                oBook.SetActiveSheet(oBook.GetSheetIndex(oSheet));
                oBook.SetSelectedTab(oBook.GetSheetIndex(oSheet));
                return ReturnCodes.iOKCode;
            }
            catch (Exception ex) { return Fail(ex, ref rsErr); }
        }

        /// <summary>Sets a property of the active sheet; "Name" (Excel's rules: up to 31 characters, none of : \ / ? * [ ], unique) is the one there is.</summary>
        public ReturnCodes SetSheetPropertyValue(string sProperty, object oValue, ref string rsErr)
        {
            try
            {
                NeedSheet();
                if (sProperty != "Name") throw new NotSupportedException("Sheet property " + sProperty + " is not supported.");
                string sName = Convert.ToString(oValue);
                if (sName.Length == 0 || sName.Length > 31 || sName.IndexOfAny(new char[] { ':', '\\', '/', '?', '*', '[', ']' }) >= 0)
                    throw new ArgumentException("'" + sName + "' is not a valid sheet name.");
                int iIndex = oBook.GetSheetIndex(oSheet);
                for (int i = 0; i < oBook.NumberOfSheets; i++)
                    if (i != iIndex && string.Equals(oBook.GetSheetName(i), sName, StringComparison.OrdinalIgnoreCase))
                        throw new ArgumentException("A sheet named '" + sName + "' already exists.");
                oBook.SetSheetName(iIndex, sName);
                return ReturnCodes.iOKCode;
            }
            catch (Exception ex) { return Fail(ex, ref rsErr); }
        }

        public ReturnCodes SetActiveSheet(string sName, ref string rsErr)
        {
            try
            {
                if (oBook == null) throw new InvalidOperationException("No workbook is open.");
                ISheet o = oBook.GetSheet(sName);
                if (o == null) throw new ArgumentException("There is no sheet named '" + sName + "'.");
                oSheet = o;
                oBook.SetActiveSheet(oBook.GetSheetIndex(o));
                return ReturnCodes.iOKCode;
            }
            catch (Exception ex) { return Fail(ex, ref rsErr); }
        }

        /// <summary>Sets a cell (1-based), as Excel takes a typed value: a number or number text becomes a number (unless the cell is text-formatted), "=..." a formula, anything else text.</summary>
        public ReturnCodes SetCellValue(int iRow, int iColumn, object oValue, ref string rsErr)
        {
            try
            {
                NeedSheet();
                ICell oCell = Cell(iRow, iColumn);
                double d;
                if (oValue == null || oValue == DBNull.Value) oCell.SetBlank();
                else if (oValue is int || oValue is long || oValue is double || oValue is decimal || oValue is short || oValue is float)
                    oCell.SetCellValue(Convert.ToDouble(oValue, CultureInfo.InvariantCulture));
                else
                {
                    string s = oValue.ToString();
                    bool bText = oCell.CellStyle != null && oCell.CellStyle.GetDataFormatString() == "@";
                    if (!bText && s.StartsWith("=") && s.Length > 1) oCell.SetCellFormula(s.Substring(1));
                    else if (!bText && s.Trim() != "" && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) oCell.SetCellValue(d);
                    else oCell.SetCellValue(s);
                }
                return ReturnCodes.iOKCode;
            }
            catch (Exception ex) { return Fail(ex, ref rsErr); }
        }

        /// <summary>Puts the formula (text starting with "=") into each cell of the range, e.g. an HLOOKUP.</summary>
        public ReturnCodes SetRangehLookUpValue(string sFrom, string sTo, string sFormula, ref string rsErr)
        {
            try
            {
                NeedSheet();
                CellReference a = new CellReference(sFrom), b = new CellReference(sTo);
                string f = sFormula.StartsWith("=") ? sFormula.Substring(1) : sFormula;
                for (int r = Math.Min(a.Row, b.Row); r <= Math.Max(a.Row, b.Row); r++)
                    for (int c = Math.Min(a.Col, b.Col); c <= Math.Max(a.Col, b.Col); c++)
                        Cell(r + 1, c + 1).SetCellFormula(f);
                return ReturnCodes.iOKCode;
            }
            catch (Exception ex) { return Fail(ex, ref rsErr); }
        }

        /// <summary>Hides the rows of the range (e.g. "A1","A5").</summary>
        public ReturnCodes HideRows(string sFrom, string sTo, ref string rsErr)
        {
            try
            {
                NeedSheet();
                int r1 = new CellReference(sFrom).Row, r2 = new CellReference(sTo).Row;
                for (int r = Math.Min(r1, r2); r <= Math.Max(r1, r2); r++)
                    (oSheet.GetRow(r) ?? oSheet.CreateRow(r)).ZeroHeight = true;
                return ReturnCodes.iOKCode;
            }
            catch (Exception ex) { return Fail(ex, ref rsErr); }
        }

        /// <summary>Fits the width of each column of the range to the cells of the range's rows (used columns only).</summary>
        public ReturnCodes AutoFit(string sFrom, string sTo, ref string rsErr)
        {
            try
            {
                NeedSheet();
                CellReference a = new CellReference(sFrom), b = new CellReference(sTo);
                int r1 = Math.Min(a.Row, b.Row), r2 = Math.Max(a.Row, b.Row);
                int c1 = Math.Min(a.Col, b.Col), c2 = Math.Max(a.Col, b.Col);
                DataFormatter oFmt = new DataFormatter(CultureInfo.InvariantCulture);
                Dictionary<int, int> oWidths = new Dictionary<int, int>();
                for (int r = r1; r <= r2; r++)
                {
                    IRow oRow = oSheet.GetRow(r);
                    if (oRow == null) continue;
                    foreach (ICell oCell in oRow.Cells)
                    {
                        if (oCell.ColumnIndex < c1 || oCell.ColumnIndex > c2) continue;
                        // Formula cells count as empty and each width follows only the character
                        // count of the formatted text, so a formula result never widens a column,
                        // unlike Excel, which measures each displayed value in its font.
                        string s = oCell.CellType == CellType.Formula ? "" : oFmt.FormatCellValue(oCell);
                        int w;
                        oWidths.TryGetValue(oCell.ColumnIndex, out w);
                        oWidths[oCell.ColumnIndex] = Math.Max(w, s.Length);
                    }
                }
                foreach (KeyValuePair<int, int> o in oWidths)
                    oSheet.SetColumnWidth(o.Key, Math.Min(255, Math.Max(o.Value + 2, 8)) * 256);
                return ReturnCodes.iOKCode;
            }
            catch (Exception ex) { return Fail(ex, ref rsErr); }
        }

        static short Colour(FontColorIndex e)
        {
            switch (e)
            {
                case FontColorIndex.FONT_BLACK: return IndexedColors.Black.Index;
                case FontColorIndex.xlWhite: return IndexedColors.White.Index;
                case FontColorIndex.xlGray25: return IndexedColors.Grey25Percent.Index;
                case FontColorIndex.FONT_YELLOW: return IndexedColors.Yellow.Index;
                case FontColorIndex.FONT_ORANGE: return IndexedColors.Orange.Index;
                case FontColorIndex.FONT_LIGHT_ORANGE: return IndexedColors.LightOrange.Index;
                case FontColorIndex.FONT_LIGHT_BLUE: return IndexedColors.LightBlue.Index;
                default: return IndexedColors.Automatic.Index;
            }
        }

        static NpoiBorder Edge(XlLineStyle eLine, XlBorderWeight eWeight)
        {
            if (eLine == XlLineStyle.xlLineStyleNone && eWeight == XlBorderWeight.xlWeightNone) return NpoiBorder.None;
            if (eLine == XlLineStyle.xlDouble) return NpoiBorder.Double;
            if (eLine == XlLineStyle.xlDot) return NpoiBorder.Dotted;
            if (eLine == XlLineStyle.xlDash) return eWeight == XlBorderWeight.xlMedium || eWeight == XlBorderWeight.xlThick ? NpoiBorder.MediumDashed : NpoiBorder.Dashed;
            switch (eWeight)
            {
                case XlBorderWeight.xlHairline: return NpoiBorder.Hair;
                case XlBorderWeight.xlMedium: return NpoiBorder.Medium;
                case XlBorderWeight.xlThick: return NpoiBorder.Thick;
                default: return NpoiBorder.Thin;
            }
        }

        /// <summary>Gives the cell the fill, font, orientation and edges of oStyle (the cell's number format is kept).</summary>
        public ReturnCodes AssignBorder(int iRow, int iColumn, BorderStyle oStyle, ref string rsErr)
        {
            try
            {
                NeedSheet();
                ICell oCell = Cell(iRow, iColumn);
                string sFormat = oCell.CellStyle == null ? "General" : oCell.CellStyle.GetDataFormatString();
                NpoiBorder l = Edge(oStyle.BrdEdgeLeftLineStyle, oStyle.BrdEdgeLeftWeight), t = Edge(oStyle.BrdEdgeTopLineStyle, oStyle.BrdEdgeTopWeight),
                    bt = Edge(oStyle.BrdEdgeBottomLineStyle, oStyle.BrdEdgeBottomWeight), r = Edge(oStyle.BrdEdgeRightLineStyle, oStyle.BrdEdgeRightWeight);
                string sKey = string.Join("|", new string[] { sFormat, oStyle.InteriorColourIndex.ToString(), oStyle.FontColorIndex.ToString(), oStyle.FontBold.ToString(),
                    oStyle.Orientation.ToString(), l.ToString(), t.ToString(), bt.ToString(), r.ToString() });
                ICellStyle oCs;
                if (!oStyles.TryGetValue(sKey, out oCs))
                {
                    oCs = oBook.CreateCellStyle();
                    oCs.DataFormat = oBook.CreateDataFormat().GetFormat(sFormat);
                    if (oStyle.InteriorColourIndex != FontColorIndex.xlNone)
                    {
                        oCs.FillForegroundColor = Colour(oStyle.InteriorColourIndex);
                        oCs.FillPattern = FillPattern.SolidForeground;
                    }
                    string sFontKey = oStyle.FontBold + "|" + oStyle.FontColorIndex;
                    IFont oFont;
                    if (!oFonts.TryGetValue(sFontKey, out oFont))
                    {
                        oFont = oBook.CreateFont();
                        oFont.IsBold = oStyle.FontBold;
                        if (oStyle.FontColorIndex != FontColorIndex.xlNone) oFont.Color = Colour(oStyle.FontColorIndex);
                        oFonts[sFontKey] = oFont;
                    }
                    oCs.SetFont(oFont);
                    // Here xlVertical turns the text by 90 degrees, whereas Excel's vertical
                    // orientation stacks the characters one above another without turning them.
                    if (oStyle.Orientation == XlOrientation.xlVertical) oCs.Rotation = 90;
                    oCs.BorderLeft = l; oCs.BorderTop = t; oCs.BorderBottom = bt; oCs.BorderRight = r;
                    // This stub never reads BorderStyle's colour-index fields or
                    // BrdInsideVerticalLineStyle, and every edge it draws is black, while Excel
                    // applies the colour given for each edge.
                    oCs.LeftBorderColor = oCs.TopBorderColor = oCs.BottomBorderColor = oCs.RightBorderColor = IndexedColors.Black.Index;
                    oStyles[sKey] = oCs;
                }
                oCell.CellStyle = oCs;
                return ReturnCodes.iOKCode;
            }
            catch (Exception ex) { return Fail(ex, ref rsErr); }
        }

        ICellStyle FormatStyle(string sFormat)
        {
            ICellStyle oCs;
            if (!oStyles.TryGetValue("format|" + sFormat, out oCs))
            {
                oCs = oBook.CreateCellStyle();
                oCs.DataFormat = oBook.CreateDataFormat().GetFormat(sFormat);
                oStyles["format|" + sFormat] = oCs;
            }
            return oCs;
        }

        public ReturnCodes ValidateData(int iRow, int iColumn, Validation oValidation, ref string rsErr)
        {
            return ValidateData(iRow, iColumn, iRow, iColumn, oValidation, ref rsErr);
        }

        /// <summary>
        /// Applies the validation to the range (1-based, inclusive): a list from Formula1 ("Y,N" or a range formula "=$IP$2:$IP$9")
        /// with its messages and alert style; a non-General NumberFormat is given to the range's cells (to whole columns when the
        /// range reaches the last row). An empty Formula1 sets the number format only.
        /// </summary>
        public ReturnCodes ValidateData(int iRow1, int iColumn1, int iRow2, int iColumn2, Validation oValidation, ref string rsErr)
        {
            try
            {
                NeedSheet();
                int iLastRow = oBook.SpreadsheetVersion.LastRowIndex + 1;
                if (!string.IsNullOrEmpty(oValidation.NumberFormat) && oValidation.NumberFormat != "General")
                {
                    ICellStyle oCs = FormatStyle(oValidation.NumberFormat);
                    for (int c = iColumn1; c <= iColumn2; c++)
                    {
                        // A column's default style does not change cells that already exist in
                        // that column, so they keep their own format, whereas Excel formatting a
                        // whole column changes those cells too.
                        if (iRow2 >= iLastRow) oSheet.SetDefaultColumnStyle(c - 1, oCs);
                        else for (int r = iRow1; r <= iRow2; r++) Cell(r, c).CellStyle = oCs;
                    }
                }
                if (string.IsNullOrEmpty(oValidation.Formula1)) return ReturnCodes.iOKCode;
                // Whole-number, decimal, date, text-length and custom validations fail here, while
                // Excel accepts each of them.
                if (oValidation.DataValidateType != XlDVType.xlValidateList)
                    throw new NotSupportedException("Only list validation is supported.");

                IDataValidationHelper oHelper = oSheet.GetDataValidationHelper();
                IDataValidationConstraint oConstraint = oValidation.Formula1.StartsWith("=")
                    ? oHelper.CreateFormulaListConstraint(oValidation.Formula1.Substring(1))
                    : oHelper.CreateExplicitListConstraint(oValidation.Formula1.Split(','));
                IDataValidation oDv = oHelper.CreateValidation(oConstraint,
                    new CellRangeAddressList(iRow1 - 1, Math.Min(iRow2, iLastRow) - 1, iColumn1 - 1, iColumn2 - 1));
                oDv.EmptyCellAllowed = oValidation.IgnoreBlank;
                oDv.SuppressDropDownArrow = !oValidation.InCellDropdown;
                oDv.ShowErrorBox = oValidation.ShowError;
                oDv.ErrorStyle = oValidation.DataValidateAlertStyle == XlDVAlertStyle.xlValidAlertInformation ? ERRORSTYLE.INFO
                    : oValidation.DataValidateAlertStyle == XlDVAlertStyle.xlValidAlertWarning ? ERRORSTYLE.WARNING : ERRORSTYLE.STOP;
                if (!string.IsNullOrEmpty(oValidation.ErrorMessage)) oDv.CreateErrorBox(oValidation.ErrorTitle ?? "", oValidation.ErrorMessage);
                if (!string.IsNullOrEmpty(oValidation.InputMessage))
                {
                    oDv.CreatePromptBox(oValidation.InputTitle ?? "", oValidation.InputMessage);
                    oDv.ShowPromptBox = true;
                }
                oSheet.AddValidationData(oDv);
                return ReturnCodes.iOKCode;
            }
            catch (Exception ex) { return Fail(ex, ref rsErr); }
        }

        void Write(string sFile)
        {
            using (FileStream fs = new FileStream(sFile, FileMode.Create, FileAccess.Write))
                oBook.Write(fs);
        }

        /// <summary>Writes the workbook to sFile (an empty name: where it was opened, saved or last shown).</summary>
        public ReturnCodes SaveWorkbook(string sFile, ref string rsErr)
        {
            try
            {
                if (oBook == null) throw new InvalidOperationException("No workbook is open.");
                string sTarget = !string.IsNullOrEmpty(sFile) ? sFile : sPath != "" ? sPath : sShownPath;
                if (sTarget == "") throw new InvalidOperationException("The workbook has no file name.");
                Write(sTarget);
                sPath = Path.GetFullPath(sTarget);
                return ReturnCodes.iOKCode;
            }
            catch (Exception ex) { return Fail(ex, ref rsErr); }
        }

        /// <summary>The workbook's file (empty when never saved).</summary>
        public ReturnCodes GetPath(ref string rsPath, ref string rsErr)
        {
            if (oBook == null) { rsErr = "No workbook is open."; return ReturnCodes.FAIL; }
            rsPath = sPath;
            return ReturnCodes.iOKCode;
        }

        /// <summary>Closes the workbook; xlSaveWithoutPrompt first writes it back to its file when it has one.</summary>
        public ReturnCodes CloseWorkbook(SaveMode eMode, ref string rsErr)
        {
            try
            {
                if (oBook != null && eMode == SaveMode.xlSaveWithoutPrompt && sPath != "") Write(sPath);
                oBook = null;
                oSheet = null;
                return ReturnCodes.iOKCode;
            }
            catch (Exception ex) { return Fail(ex, ref rsErr); }
        }

        public ReturnCodes QuitApplication(ref string rsErr)
        {
            oBook = null;
            oSheet = null;
            bStarted = false;
            return ReturnCodes.iOKCode;
        }
    }

    /// <summary>Fills an Excel template's cells: CONTAINER names the sheet (else the first), LOCATION the cell ("B3").</summary>
    public class Excel_Interface
    {
        /// <summary>Rows of table 0: FIELD_NAME, CONTAINER, LOCATION, VALUE; TARGET_EXISTS gets Y or N and EXCEPTION the reason. 1, or -1 with rsErr.</summary>
        public int Excel_SetValues(string sPath, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                HSSFWorkbook oBook;
                using (FileStream fs = new FileStream(sPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    oBook = new HSSFWorkbook(fs);
                DataTable oDt = roDs.Tables[0];
                foreach (DataRow oRow in oDt.Rows)
                {
                    string sSheet = oRow["CONTAINER"].ToString();
                    ISheet oSheet = (sSheet != "" ? oBook.GetSheet(sSheet) : null) ?? oBook.GetSheetAt(0);
                    CellReference oRef;
                    try { oRef = new CellReference(oRow["LOCATION"].ToString()); }
                    catch (Exception) { oRef = null; }
                    if (oRef == null || oRef.Col < 0 || oRef.Row < 0)
                    {
                        if (oDt.Columns.Contains("TARGET_EXISTS")) oRow["TARGET_EXISTS"] = "N";
                        if (oDt.Columns.Contains("EXCEPTION")) oRow["EXCEPTION"] = "'" + oRow["LOCATION"] + "' is not a cell.";
                        continue;
                    }
                    IRow oR = oSheet.GetRow(oRef.Row) ?? oSheet.CreateRow(oRef.Row);
                    ICell oCell = oR.GetCell(oRef.Col) ?? oR.CreateCell(oRef.Col);
                    oCell.SetCellValue(oRow["VALUE"].ToString());
                    if (oDt.Columns.Contains("TARGET_EXISTS")) oRow["TARGET_EXISTS"] = "Y";
                }
                using (FileStream fs = new FileStream(sPath, FileMode.Create, FileAccess.Write))
                    oBook.Write(fs);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
    }
}
