// Stands in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0, "Excel 8.0;IMEX=1") that CBSExcelTools reads a workbook with: the sheets and rows of the .xls through NPOI (HSSF); declared in the module's namespace so that its OleDb names find these before System.Data.OleDb's.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace CertificationBreakdownStructure
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    /// <summary>A connection to the workbook named by "Data Source=" of the connection string.</summary>
    public class OleDbConnection : IDisposable
    {
        string sFile;
        internal HSSFWorkbook Book;

        public OleDbConnection(string sConnectionString)
        {
            Match m = Regex.Match(sConnectionString, @"Data Source\s*=\s*([^;]*)", RegexOptions.IgnoreCase);
            sFile = m.Success ? m.Groups[1].Value.Trim() : "";
        }

        public void Open()
        {
            using (FileStream fs = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                Book = new HSSFWorkbook(fs);
        }

        public void Close() { Book = null; }

        public void Dispose() { Close(); }

        /// <summary>The sheets as Jet lists them (TABLE_NAME "Name$", quoted as "'My Name$'" when the name has other than letters, digits and _), sorted by name.</summary>
        public DataTable GetOleDbSchemaTable(Guid oSchema, object[] oRestrictions)
        {
            if (Book == null) throw new InvalidOperationException("The connection is not open.");
            if (oSchema != OleDbSchemaGuid.Tables) throw new NotSupportedException("Only the tables schema is supported.");
            List<string> oNames = new List<string>();
            for (int i = 0; i < Book.NumberOfSheets; i++)
            {
                string s = Book.GetSheetName(i) + "$";
                oNames.Add(Regex.IsMatch(s, @"^[A-Za-z0-9_]+\$$") ? s : "'" + s.Replace("'", "''") + "'");
            }
            oNames.Sort(StringComparer.OrdinalIgnoreCase);
            DataTable dt = new DataTable("Tables");
            dt.Columns.Add("TABLE_NAME", typeof(string));
            dt.Columns.Add("TABLE_TYPE", typeof(string));
            foreach (string s in oNames) dt.Rows.Add(s, "TABLE");
            return dt;
        }
    }

    /// <summary>Runs "SELECT * FROM [Sheet$]" on an open connection.</summary>
    public class OleDbDataAdapter : IDisposable
    {
        string sSelect;
        OleDbConnection oConnection;

        public OleDbDataAdapter(string sSelectCommandText, OleDbConnection oConn)
        {
            sSelect = sSelectCommandText;
            oConnection = oConn;
        }

        /// <summary>
        /// As Jet with IMEX=1 and a header row: the first row of the sheet names the columns (a blank one F1, F2 ...,
        /// a '.' becomes '#', a repeat gets its position appended); every later row to the last used one is a row,
        /// each cell as its displayed text, a blank cell DBNull. Returns the number of rows added.
        /// </summary>
        public int Fill(DataTable oTable)
        {
            if (oConnection == null || oConnection.Book == null) throw new InvalidOperationException("The connection is not open.");
            Match m = Regex.Match(sSelect, @"^\s*select\s+\*\s+from\s+\[(.*)\]\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success) throw new NotSupportedException("Only SELECT * FROM [sheet] is supported: " + sSelect);
            string sName = m.Groups[1].Value;
            if (sName.Length > 1 && sName.StartsWith("'") && sName.EndsWith("'")) sName = sName.Substring(1, sName.Length - 2);
            if (sName.EndsWith("$")) sName = sName.Substring(0, sName.Length - 1);
            ISheet oSheet = oConnection.Book.GetSheet(sName.Replace("''", "'"));
            if (oSheet == null) throw new InvalidOperationException("The database engine could not find the object '" + m.Groups[1].Value + "'.");

            DataFormatter oFmt = new DataFormatter(CultureInfo.InvariantCulture);
            IFormulaEvaluator oEval = oConnection.Book.GetCreationHelper().CreateFormulaEvaluator();
            int iFirst = oSheet.FirstRowNum, iLast = oSheet.LastRowNum, iColumns = 0;
            for (int r = iFirst; r <= iLast; r++)
            {
                IRow oRow = oSheet.GetRow(r);
                if (oRow != null && oRow.LastCellNum > iColumns) iColumns = oRow.LastCellNum;
            }
            if (iColumns == 0)
            {
                if (oTable.Columns.Count == 0) oTable.Columns.Add("F1", typeof(string));
                return 0;
            }
            IRow oHeader = oSheet.GetRow(iFirst);
            List<DataColumn> oCols = new List<DataColumn>();
            for (int c = 0; c < iColumns; c++)
            {
                string s = Text(oHeader == null ? null : oHeader.GetCell(c), oFmt, oEval);
                s = s == null || s.Trim() == "" ? "F" + (c + 1) : s.Replace('.', '#');
                if (oCols.Exists(o => string.Equals(o.ColumnName, s, StringComparison.OrdinalIgnoreCase))) s = s + (c + 1);
                oCols.Add(oTable.Columns.Contains(s) ? oTable.Columns[s] : oTable.Columns.Add(s, typeof(string)));
            }
            int iAdded = 0;
            for (int r = iFirst + 1; r <= iLast; r++)
            {
                IRow oRow = oSheet.GetRow(r);
                DataRow oDr = oTable.NewRow();
                for (int c = 0; c < iColumns; c++)
                {
                    string s = Text(oRow == null ? null : oRow.GetCell(c), oFmt, oEval);
                    oDr[oCols[c]] = s == null ? (object)DBNull.Value : s;
                }
                oTable.Rows.Add(oDr);
                iAdded++;
            }
            oTable.AcceptChanges();
            return iAdded;
        }

        static string Text(ICell oCell, DataFormatter oFmt, IFormulaEvaluator oEval)
        {
            if (oCell == null || oCell.CellType == CellType.Blank) return null;
            string s;
            try { s = oFmt.FormatCellValue(oCell, oEval); }
            catch (Exception) { s = oCell.CellType == CellType.Formula ? "" : oFmt.FormatCellValue(oCell); }
            return s == "" ? null : s;
        }

        public void Dispose() { }
    }
}
