// Stands in for the suite's Shared.Tools: the database gateway (MariaDB through MySqlConnector) and the session settings.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MySqlConnector;

namespace Shared
{
    public class Tools
    {
        public enum TreeNodeType { Level = 0, Group = 1, Item = 2 }
        public enum ExternalApplication { AutoCAD, MSWord, MSExcel }
        public enum SysConfig_FieldName { CBS_RECENTLIST_COUNT }

        string sConnectionString;
        MySqlConnection oTransConn;
        MySqlTransaction oTrans;

        public string LoginName;
        public string ApplicationName;
        public string ApplicationPath;
        public string FileStore;
        public string sLocalDateFormat;
        public int GenoKey;
        public int ServerID;
        public int ProjectSecurity;
        public int ForceCloseWIndow;
        /// <summary>The text of the last Msg call (the host showed it in its status bar).</summary>
        public string StatusText { get; private set; }

        /// <summary>Session handle that callers pass back to GetData/ExecuteSQL.</summary>
        public object Native { get { return this; } }

        public Tools()
        {
            sConnectionString = Setting("ConnectionString", "Server=127.0.0.1;Port=3307;Database=cbs;User ID=cbs;Password=cbs;AllowUserVariables=true");
            LoginName = Setting("LoginName", "admin");
            ApplicationName = Setting("ApplicationName", "CRMS");
            ApplicationPath = Setting("ApplicationPath", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/'));
            FileStore = Path.Combine(ApplicationPath, Setting("FileStore", "FileStore"));
            sLocalDateFormat = Setting("LocalDateFormat", System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
            ServerID = Convert.ToInt32(Setting("ServerID", "1"));
            ProjectSecurity = Convert.ToInt32(Setting("ProjectSecurity", "0"));
            ForceCloseWIndow = Convert.ToInt32(Setting("ForceCloseWindow", "0"));
        }

        public string ConnectionString { get { return sConnectionString; } }

        static string Setting(string sKey, string sDefault)
        {
            string s = ConfigurationManager.AppSettings[sKey];
            return string.IsNullOrEmpty(s) ? sDefault : s;
        }

        // SQL Server converts '' and over-long text where MariaDB's strict mode refuses: the session is made lenient.
        MySqlConnection Open()
        {
            MySqlConnection oConn = new MySqlConnection(sConnectionString);
            oConn.Open();
            using (MySqlCommand oCmd = new MySqlCommand("SET SESSION sql_mode='NO_ENGINE_SUBSTITUTION'", oConn)) oCmd.ExecuteNonQuery();
            return oConn;
        }

        static string Unmark(string sSql)
        {
            string s = sSql.TrimStart();
            if (s.StartsWith("*,")) s = s.Substring(2);
            return s;
        }

        // Runs one (rewritten) statement or batch; every result set comes back as a table of oDs.
        void Fill(MySqlConnection oConn, MySqlTransaction oTr, string sSql, DataSet oDs)
        {
            foreach (string sPart in TSql.Rewrite(Unmark(sSql))) Fill(oConn, oTr, sPart, null, oDs);
        }

        static void Fill(MySqlConnection oConn, MySqlTransaction oTr, string sPart, object[] oArgs, DataSet oDs)
        {
            using (MySqlCommand oCmd = new MySqlCommand(sPart, oConn, oTr))
            {
                if (oArgs != null) for (int i = 0; i < oArgs.Length; i++) oCmd.Parameters.AddWithValue("@p" + i, oArgs[i] ?? DBNull.Value);
                using (MySqlDataReader oRd = oCmd.ExecuteReader())
                {
                    do
                    {
                        if (oRd.FieldCount == 0) continue;
                        DataTable oDt = new DataTable("Table" + (oDs.Tables.Count == 0 ? "" : oDs.Tables.Count.ToString()));
                        for (int i = 0; i < oRd.FieldCount; i++)
                        {
                            string sName = oRd.GetName(i);
                            string sCol = sName;
                            for (int k = 1; oDt.Columns.Contains(sCol); k++) sCol = sName + k;
                            oDt.Columns.Add(sCol, ColumnType(oRd.GetFieldType(i)));
                        }
                        object[] oVals = new object[oRd.FieldCount];
                        oDt.BeginLoadData();
                        while (oRd.Read())
                        {
                            for (int i = 0; i < oVals.Length; i++)
                            {
                                object o;
                                try { o = oRd.GetValue(i); } catch (Exception) { o = DBNull.Value; }
                                if (o is MySqlDateTime) o = ((MySqlDateTime)o).IsValidDateTime ? (object)((MySqlDateTime)o).GetDateTime() : DBNull.Value;
                                oVals[i] = o;
                            }
                            oDt.LoadDataRow(oVals, true);
                        }
                        oDt.EndLoadData();
                        oDs.Tables.Add(Narrow(oDt));
                    } while (oRd.NextResult());
                }
            }
        }

        // SQL Server gives COUNT(*), row numbers and integer arithmetic as int: BIGINT results whose values fit become Int32.
        static DataTable Narrow(DataTable oDt)
        {
            List<int> oCols = new List<int>();
            foreach (DataColumn oCol in oDt.Columns)
            {
                if (oCol.DataType != typeof(long)) continue;
                bool bFits = true;
                foreach (DataRow oRow in oDt.Rows)
                    if (oRow[oCol] != DBNull.Value && ((long)oRow[oCol] > int.MaxValue || (long)oRow[oCol] < int.MinValue)) { bFits = false; break; }
                if (bFits) oCols.Add(oCol.Ordinal);
            }
            if (oCols.Count == 0) return oDt;
            DataTable oNew = oDt.Clone();
            foreach (int i in oCols) oNew.Columns[i].DataType = typeof(int);
            oNew.BeginLoadData();
            foreach (DataRow oRow in oDt.Rows) oNew.ImportRow(oRow);
            oNew.EndLoadData();
            oNew.AcceptChanges();
            return oNew;
        }

        static Type ColumnType(Type t)
        {
            if (t == typeof(MySqlDateTime)) return typeof(DateTime);
            if (t == typeof(bool)) return typeof(bool);
            return t;
        }

        int NonQuery(MySqlConnection oConn, MySqlTransaction oTr, string sSql)
        {
            int iRows = 0;
            foreach (string sPart in TSql.Rewrite(Unmark(sSql)))
            {
                using (MySqlCommand oCmd = new MySqlCommand(sPart, oConn, oTr))
                {
                    int n = oCmd.ExecuteNonQuery();
                    if (n > 0) iRows += n;
                }
            }
            return iRows;
        }

        /// <summary>One DataTable per non-null statement (a batch gives one per result set). 1 on success, -1 with the error.</summary>
        public int GetData(object oNative, string[] sSql, ref DataSet oDs, ref string sErr)
        {
            MySqlConnection oConn = null;
            try
            {
                DataSet oOut = new DataSet();
                oConn = oTrans != null ? oTransConn : Open();
                foreach (string s in sSql)
                {
                    if (s == null || s.Trim().Length == 0) continue;
                    Fill(oConn, oTrans, s, oOut);
                }
                oDs = oOut;
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
            finally
            {
                if (oConn != null && oConn != oTransConn) oConn.Dispose();
            }
        }

        /// <summary>Runs one MariaDB query whose values are the parameters @p0, @p1... (oArgs in order). 1 on success, -1 with the error.</summary>
        public int GetData(string sSql, ref DataSet oDs, ref string sErr, params object[] oArgs)
        {
            MySqlConnection oConn = null;
            try
            {
                DataSet oOut = new DataSet();
                oConn = oTrans != null ? oTransConn : Open();
                Fill(oConn, oTrans, sSql, oArgs ?? new object[0], oOut);
                oDs = oOut;
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
            finally
            {
                if (oConn != null && oConn != oTransConn) oConn.Dispose();
            }
        }

        /// <summary>Runs the non-null statements in one transaction; sResult[i] = affected rows. 1 on success, -1 with the error.</summary>
        public int ExecuteSQL(object oNative, string[] sSql, ref string[] sResult, ref string sErr)
        {
            MySqlConnection oConn = null;
            MySqlTransaction oTr = null;
            try
            {
                string[] sOut = new string[sSql.Length];
                if (oTrans != null) { oConn = oTransConn; oTr = oTrans; }
                else { oConn = Open(); oTr = oConn.BeginTransaction(); }
                for (int i = 0; i < sSql.Length; i++)
                {
                    if (sSql[i] == null || sSql[i].Trim().Length == 0) continue;
                    sOut[i] = NonQuery(oConn, oTr, sSql[i]).ToString();
                }
                if (oTrans == null) oTr.Commit();
                if (sResult != null && sResult.Length >= sOut.Length) Array.Copy(sOut, sResult, sOut.Length);
                else sResult = sOut;
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                if (oTrans == null && oTr != null) { try { oTr.Rollback(); } catch { } }
                return -1;
            }
            finally
            {
                if (oConn != null && oConn != oTransConn) oConn.Dispose();
            }
        }

        /// <summary>Runs one statement on a connection of its own, outside any held transaction.</summary>
        public int ExecSQLOutOfTrans(string sSql, ref DataSet oDs, ref string sErr)
        {
            try
            {
                DataSet oOut = new DataSet();
                using (MySqlConnection oConn = Open()) Fill(oConn, null, sSql, oOut);
                oDs = oOut;
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }

        /// <summary>"B" begins a transaction held across calls, "C" commits it, "R" rolls it back.</summary>
        public int DBTransaction(string sMode, ref string sErr)
        {
            try
            {
                switch ((sMode ?? "").Trim().ToUpper())
                {
                    case "B":
                        if (oTrans != null) throw new Exception("A transaction is already open.");
                        oTransConn = Open();
                        oTrans = oTransConn.BeginTransaction();
                        break;
                    case "C":
                        if (oTrans == null) throw new Exception("No transaction is open.");
                        oTrans.Commit();
                        EndTrans();
                        break;
                    case "R":
                        if (oTrans == null) throw new Exception("No transaction is open.");
                        oTrans.Rollback();
                        EndTrans();
                        break;
                    default: throw new Exception("Unknown transaction mode " + sMode);
                }
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                if (sMode != "B") EndTrans();
                return -1;
            }
        }

        void EndTrans()
        {
            if (oTrans != null) oTrans.Dispose();
            if (oTransConn != null) oTransConn.Dispose();
            oTrans = null;
            oTransConn = null;
        }

        /// <summary>Takes the next id of counter column sField in the one-row table sTable (GET_NEXT_ID).</summary>
        public int GetNextID(string sField, string sTable, ref int iNextID, ref string sErr)
        {
            DataSet oDs = null;
            string s = "";
            // Taken on a connection of its own, outside any held transaction, so that no other
            // connection waits on the counter row; an id taken in a rolled-back transaction stays used.
            int iRet = ExecSQLOutOfTrans("GET_NEXT_ID '" + CompileSQL(sField) + "', '" + CompileSQL(sTable) + "'", ref oDs, ref s);
            if (iRet != 1) { sErr = s; return -1; }
            if (oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0) { sErr = "GET_NEXT_ID returned no row for " + sField; return -1; }
            iNextID = Convert.ToInt32(oDs.Tables[0].Rows[0][0]);
            return 1;
        }

        /// <summary>The database server's current date and time as a string (yyyy-MM-dd HH:mm:ss).</summary>
        public int GetDate(ref string sDate, ref string sErr)
        {
            DataSet oDs = null;
            string s = "";
            if (GetData(Native, new string[] { "SELECT NOW()" }, ref oDs, ref s) != 1) { sErr = s; return -1; }
            sDate = Convert.ToDateTime(oDs.Tables[0].Rows[0][0]).ToString("yyyy-MM-dd HH:mm:ss");
            return 1;
        }

        /// <summary>Doubles the single quotes of a value put into SQL text.</summary>
        public string CompileSQL(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>Appends the error to ErrorLog.txt under the application path.</summary>
        public void ErrorLog(string sDetail, string sMessage, string sFunction, string sForm, string sModule)
        {
            try
            {
                File.AppendAllText(Path.Combine(ApplicationPath, "ErrorLog.txt"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + LoginName + " | " + sModule + " | " + sForm + " | " + sFunction + " | " +
                    sMessage + Environment.NewLine + sDetail + Environment.NewLine);
            }
            catch { }
        }

        /// <summary>No message catalogue exists: the text given is the message.</summary>
        public string GetMessage(string sText, int iCode, bool bLocalize)
        {
            return sText;
        }

        /// <summary>Shows a text in the host's status bar; without a text, clears it.</summary>
        public void Msg(string sText)
        {
            StatusText = sText ?? "";
        }

        public void Msg() { Msg(""); }

        /// <summary>sText repeated iCount times.</summary>
        public string GetString(string sText, int iCount)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < iCount; i++) sb.Append(sText);
            return sb.ToString();
        }

        /// <summary>No catalogue of translations exists: the form keeps its own captions.</summary>
        public void Localize(Form oForm, Enumerators.FormID eFormID) { }

        /// <summary>Writes an entry to the suite's activity log (ActivityLog.txt under the application path).</summary>
        public int WriteLog(Enumerators.LogOperations eOperation, Enumerators.Objects eObject, int iObjectID, int iRevNo, int iParentID, string sRemarks, ref string sErr)
        {
            try
            {
                File.AppendAllText(Path.Combine(ApplicationPath, "ActivityLog.txt"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + LoginName + " | " + eOperation + " | " + eObject + " | " + iObjectID +
                    " | " + iRevNo + " | " + iParentID + " | " + sRemarks + Environment.NewLine);
                return 1;
            }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }

        /// <summary>The suite's PDF conversion queue: nothing converts here, the request is accepted.</summary>
        public int CreatePDFRequest(int iFileID, int iPriority, ref string sErr)
        {
            return 1;
        }

        /// <summary>Whether a program for the file type is installed: Word and Excel are served by the AppLink stand-ins; others by their usual command on the PATH.</summary>
        public bool Is_ApplicationExists(ExternalApplication eApp)
        {
            if (eApp == ExternalApplication.MSWord || eApp == ExternalApplication.MSExcel) return true;
            string[] sNames = new string[] { "librecad", "acad.exe" };
            string sPath = Environment.GetEnvironmentVariable("PATH") ?? "";
            foreach (string sDir in sPath.Split(Path.PathSeparator))
                foreach (string sName in sNames)
                    if (sDir.Length > 0 && File.Exists(Path.Combine(sDir, sName))) return true;
            return false;
        }

        /// <summary>Replaces the characters a file name can't hold with '_'.</summary>
        public string RemoveIllegalCharacters_In_FileNames(string sName)
        {
            if (sName == null) return "";
            StringBuilder sb = new StringBuilder(sName);
            foreach (char c in Path.GetInvalidFileNameChars()) sb.Replace(c, '_');
            foreach (char c in "\\/:*?\"<>|") sb.Replace(c, '_');
            return sb.ToString();
        }

        /// <summary>Whether the file can be opened for writing (created when missing, then removed again).</summary>
        public bool CanWrite(string sFile, ref string sErr)
        {
            try
            {
                bool bExists = File.Exists(sFile);
                using (FileStream fs = new FileStream(sFile, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None)) { }
                if (!bExists) File.Delete(sFile);
                return true;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return false;
            }
        }

        public static bool IsNumeric(string sValue)
        {
            double d;
            return sValue != null && double.TryParse(sValue.Trim(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out d);
        }

        /// <summary>A copy of the array with iLength elements (the old ones kept).</summary>
        public Array ResizeArray(Array oArray, int iLength)
        {
            Array oNew = Array.CreateInstance(oArray.GetType().GetElementType(), iLength);
            Array.Copy(oArray, oNew, Math.Min(oArray.Length, iLength));
            return oNew;
        }

        /// <summary>A system setting: from the appSettings of the program, else its default.</summary>
        public string get_SysConfigData(SysConfig_FieldName eField)
        {
            switch (eField)
            {
                case SysConfig_FieldName.CBS_RECENTLIST_COUNT: return Setting(eField.ToString(), "10");
            }
            return Setting(eField.ToString(), "");
        }

        /// <summary>Opens the help file of the application (Help.chm or Help.html under the application path) when present.</summary>
        public void ShowHelp_Event()
        {
            foreach (string sName in new string[] { "Help.chm", "Help.html", "Help.htm" })
            {
                string sFile = Path.Combine(ApplicationPath, sName);
                if (File.Exists(sFile)) { Help.ShowHelp(null, sFile); return; }
            }
            MessageBox.Show("No help file is installed in " + ApplicationPath + ".", ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
