// Stands in for the suite's common look-ups (Search): pickers over ORDER_MASTER, USER_MSTR and GENEALOGY, and the per-user search history of the find boxes.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using StandIn;

namespace Search
{
    public class CommomSearch
    {
        /// <summary>The find boxes whose history is kept.</summary>
        public enum SearhModule { CBS_CERT_SEARCH, ITEM_CHAR, CERTIFICATE_CLASS, SelectCharacteristics, SERVICES }

        const int HistoryLength = 10;
        Shared.Tools oTools;

        public CommomSearch(ref Shared.Tools roTools) { oTools = roTools; }

        int PickOrder(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataTable oDt = Db.Query(oTools, "SELECT ORDER_ID,ORDER_NO,ORDER_NAME,ORDER_DESCRIPTION,START_DATE,END_DATE,PROJECT_MANAGER FROM ORDER_MASTER ORDER BY ORDER_NO");
                roDs = new DataSet();
                roDs.Tables.Add(PickDialog.Subset(oDt, PickDialog.Pick("Select order", oDt, false, "ORDER_ID")));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Order picker for a CBS: roDs gets the picked ORDER_MASTER row (ORDER_ID, ORDER_NO, ORDER_NAME ...), no row when cancelled. 1, or -1 with rsErr. iMode: callers pass 2; it changes nothing here.</summary>
        public int Get_Order_ForCBS(ref DataSet roDs, int iMode, ref string rsErr)
        {
            return PickOrder(ref roDs, ref rsErr);
        }

        /// <summary>Order picker: as Get_Order_ForCBS. bFlag: callers pass false; it changes nothing here.</summary>
        public int Get_Order(ref DataSet roDs, bool bFlag, ref string rsErr)
        {
            return PickOrder(ref roDs, ref rsErr);
        }

        /// <summary>
        /// User picker over USER_MSTR, a tick a user, with the users of table 0 of roDs (rows not 'D') ticked when it
        /// opens. A newly chosen user is added there with ROW_STATUS 'A' and no CBS_PERMISSION; a listed user left unchosen
        /// is marked 'D' (a row still 'A' simply goes), and one chosen again is 'O' once more. Cancel changes nothing.
        /// 1, or -1 with rsErr.
        /// </summary>
        public int Get_SelectUsers(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                if (roDs == null) roDs = new DataSet();
                if (roDs.Tables.Count == 0)
                {
                    DataTable oNew = roDs.Tables.Add();
                    oNew.Columns.Add("LOGIN_NAME", typeof(string));
                    oNew.Columns.Add("USER_NAME", typeof(string));
                    oNew.Columns.Add("CBS_PERMISSION", typeof(int));
                    oNew.Columns.Add("ROW_STATUS", typeof(string));
                }
                DataTable oUsers = roDs.Tables[0];
                DataTable oDt = Db.Query(oTools, "SELECT LOGIN_NAME,USER_NAME FROM USER_MSTR ORDER BY USER_NAME");
                Func<DataRow, DataRow> Listed = oUser =>
                {
                    DataRow[] oRows = oUsers.Select("LOGIN_NAME='" + oUser["LOGIN_NAME"].ToString().Replace("'", "''") + "'");
                    return oRows.Length > 0 ? oRows[0] : null;
                };
                List<DataRow> oPicked = PickDialog.Choose("Select users", oDt, oUser =>
                {
                    DataRow oRow = Listed(oUser);
                    return oRow != null && oRow["ROW_STATUS"].ToString() != "D";
                });
                if (oPicked == null) return 1;
                foreach (DataRow oUser in oDt.Rows)
                {
                    DataRow oRow = Listed(oUser);
                    bool bChosen = oPicked.Contains(oUser);
                    if (oRow == null && bChosen)
                    {
                        oRow = oUsers.NewRow();
                        oRow["LOGIN_NAME"] = oUser["LOGIN_NAME"];
                        if (oUsers.Columns.Contains("USER_NAME")) oRow["USER_NAME"] = oUser["USER_NAME"];
                        oRow["ROW_STATUS"] = "A";
                        oUsers.Rows.Add(oRow);
                    }
                    else if (oRow != null && !bChosen)
                    {
                        if (oRow["ROW_STATUS"].ToString() == "A") oUsers.Rows.Remove(oRow);
                        else oRow["ROW_STATUS"] = "D";
                    }
                    else if (oRow != null && oRow["ROW_STATUS"].ToString() == "D") oRow["ROW_STATUS"] = "O";
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        DataTable PickGenealogy(ref int riGenoKey)
        {
            DataTable oDt = Db.Query(oTools, "SELECT GENO_KEY,GENEALOGY_STRING FROM GENEALOGY ORDER BY GENEALOGY_STRING");
            DataTable oOut = PickDialog.Subset(oDt, PickDialog.Pick("Select genealogy", oDt, false, "GENO_KEY"));
            if (oOut.Rows.Count > 0) riGenoKey = Convert.ToInt32(oOut.Rows[0]["GENO_KEY"]);
            return oOut;
        }

        /// <summary>
        /// Genealogy picker over GENEALOGY: 1 with the picked GENO_KEY, its GENEALOGY_STRING and roDt holding that row;
        /// 0 when cancelled; -1 with rsErr. eObject and bFlag do not narrow the list (GENEALOGY rows carry no object type).
        /// </summary>
        public int Get_Genealogy(Shared.Enumerators.Objects eObject, bool bFlag, ref int riGenoKey, ref string rsGenealogy, ref DataTable roDt, ref string rsErr)
        {
            try
            {
                DataTable oDt = PickGenealogy(ref riGenoKey);
                if (oDt.Rows.Count == 0) return 0;
                rsGenealogy = oDt.Rows[0]["GENEALOGY_STRING"].ToString();
                roDt = oDt;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Genealogy picker: 1 with the picked GENO_KEY and roDt holding its row (GENO_KEY, GENEALOGY_STRING); 0 when cancelled; -1 with rsErr.</summary>
        public int Get_Genealogy(Shared.Enumerators.Objects eObject, ref int riGenoKey, ref DataTable roDt, ref string rsErr)
        {
            try
            {
                DataTable oDt = PickGenealogy(ref riGenoKey);
                if (oDt.Rows.Count == 0) return 0;
                roDt = oDt;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        string HistoryFile(SearhModule eModule)
        {
            string sDir = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), oTools.ApplicationName), "SearchHistory");
            Directory.CreateDirectory(sDir);
            string sUser = oTools.RemoveIllegalCharacters_In_FileNames(oTools.LoginName);
            return Path.Combine(sDir, sUser + "_" + eModule + ".txt");
        }

        /// <summary>Fills the find box's list with the user's last searches of that module.</summary>
        public void FillSearchCombo(ToolStripComboBox oCombo, SearhModule eModule)
        {
            string sFile = HistoryFile(eModule);
            oCombo.Items.Clear();
            if (!File.Exists(sFile)) return;
            foreach (string s in File.ReadAllLines(sFile))
                if (s.Trim() != string.Empty) oCombo.Items.Add(s);
        }

        /// <summary>Puts the find box's text first in its list (no repeats, the last ten kept) and keeps the list for the user.</summary>
        public void SaveSearchCombo(ToolStripComboBox oCombo, SearhModule eModule)
        {
            string sText = oCombo.Text;
            List<string> oItems = new List<string>();
            if (sText.Trim() != string.Empty) oItems.Add(sText);
            foreach (object o in oCombo.Items)
                if (o.ToString() != sText && o.ToString().Trim() != string.Empty && oItems.Count < HistoryLength) oItems.Add(o.ToString());
            oCombo.Items.Clear();
            oCombo.Items.AddRange(oItems.ToArray());
            oCombo.Text = sText;
            File.WriteAllLines(HistoryFile(eModule), oItems.ToArray());
        }
    }
}
