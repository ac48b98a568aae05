// Stands in for the suite's number generator (NumberGenerator): templates of NGEN_TEMPLATE_MASTER (PREFIX + NEXT_NO padded to NO_WIDTH) and their pickers.
using System;
using System.Collections.Generic;
using System.Data;
using StandIn;

namespace NumberGenerator
{
    public class NumberGen
    {
        /// <summary>Mode of an entry screen: the aliases name the same two modes.</summary>
        public enum DBOperation { Add = 1, New = 1, Modify = 2, Change = 2, Edit = 2, Upd = 2 }

        Shared.Tools oTools;

        public NumberGen(ref Shared.Tools roTools) { oTools = roTools; }

        const string TemplateColumns = "SELECT TEMPLATE_ID,TEMPLATE_CODE,TEMPLATE_DESC,MODULE_ID,PREFIX,NEXT_NO,NO_WIDTH FROM NGEN_TEMPLATE_MASTER";

        /// <summary>Template picker over all templates: 1 with the picked TEMPLATE_ID, TEMPLATE_CODE and TEMPLATE_DESC; 0 when cancelled; -1 with rsErr.</summary>
        public int GetNumGenTemplate(ref int riTemplateID, ref string rsTemplateCode, ref string rsTemplateDesc, ref string rsErr)
        {
            try
            {
                DataTable oDt = Db.Query(oTools, TemplateColumns + " ORDER BY TEMPLATE_CODE");
                List<DataRow> oRows = PickDialog.Pick("Select number template", oDt, false, "TEMPLATE_ID");
                if (oRows.Count == 0) return 0;
                riTemplateID = Convert.ToInt32(oRows[0]["TEMPLATE_ID"]);
                rsTemplateCode = oRows[0]["TEMPLATE_CODE"].ToString();
                rsTemplateDesc = oRows[0]["TEMPLATE_DESC"].ToString();
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Template picker over the templates of one module: 1 with the picked id and description; 0 when cancelled (id -1, empty name); -1 with rsErr.</summary>
        public int Get_Template(int iModuleID, ref int riTemplateID, ref string rsTemplateName, ref string rsErr)
        {
            try
            {
                DataTable oDt = Db.Query(oTools, TemplateColumns + " WHERE MODULE_ID=@p0 ORDER BY TEMPLATE_CODE", iModuleID);
                List<DataRow> oRows = PickDialog.Pick("Select number template", oDt, false, "TEMPLATE_ID", "MODULE_ID");
                if (oRows.Count == 0)
                {
                    riTemplateID = -1;
                    rsTemplateName = string.Empty;
                    return 0;
                }
                riTemplateID = Convert.ToInt32(oRows[0]["TEMPLATE_ID"]);
                rsTemplateName = oRows[0]["TEMPLATE_DESC"].ToString();
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// The next number of a template: sMode "TEMPLATE" names the template by id, "MODULE" takes the first template of
        /// that module. rsNumber is PREFIX + NEXT_NO padded with zeros to NO_WIDTH; roDsNum keeps (TEMPLATE_ID,
        /// NUMBER_USED, GENERATED_NUMBER) for Update_Status, which takes the number. riFolderID: no folders, 0.
        /// oKey, oDsTemplate, bFlag: callers pass Type.Missing, an empty DataSet and false; they change nothing. 1, or -1 with rsErr.
        /// </summary>
        public int Generate(int iID, string sMode, object oKey, ref string rsNumber, ref string rsErr, DataSet oDsTemplate, bool bFlag, ref DataSet roDsNum, ref int riFolderID)
        {
            try
            {
                DataTable oDt = sMode == "MODULE"
                    ? Db.Query(oTools, TemplateColumns + " WHERE MODULE_ID=@p0 ORDER BY TEMPLATE_ID LIMIT 1", iID)
                    : Db.Query(oTools, TemplateColumns + " WHERE TEMPLATE_ID=@p0", iID);
                if (oDt.Rows.Count == 0) throw new Exception("No number template for " + sMode.ToLower() + " " + iID + ".");
                DataRow oT = oDt.Rows[0];
                long lNext = oT["NEXT_NO"] == DBNull.Value ? 1 : Convert.ToInt64(oT["NEXT_NO"]);
                int iWidth = oT["NO_WIDTH"] == DBNull.Value ? 0 : Convert.ToInt32(oT["NO_WIDTH"]);
                rsNumber = oT["PREFIX"].ToString() + lNext.ToString().PadLeft(iWidth, '0');

                roDsNum = new DataSet();
                DataTable oNum = roDsNum.Tables.Add("NUMBERS");
                oNum.Columns.Add("TEMPLATE_ID", typeof(int));
                oNum.Columns.Add("NUMBER_USED", typeof(long));
                oNum.Columns.Add("GENERATED_NUMBER", typeof(string));
                oNum.Rows.Add(Convert.ToInt32(oT["TEMPLATE_ID"]), lNext, rsNumber);
                riFolderID = 0;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        public int Generate(int iID, string sMode, object oKey, ref string rsNumber, ref string rsErr, DataSet oDsTemplate, ref DataSet roDsNum, ref int riFolderID)
        {
            return Generate(iID, sMode, oKey, ref rsNumber, ref rsErr, oDsTemplate, false, ref roDsNum, ref riFolderID);
        }

        /// <summary>Takes the numbers Generate handed out: each template's NEXT_NO moves past the number used. 1, or -1.</summary>
        public int Update_Status(DataSet oDsNum)
        {
            try
            {
                if (oDsNum == null || oDsNum.Tables.Count == 0) return 1;
                List<KeyValuePair<string, object[]>> oList = new List<KeyValuePair<string, object[]>>();
                foreach (DataRow oRow in oDsNum.Tables[0].Rows)
                    oList.Add(new KeyValuePair<string, object[]>("UPDATE NGEN_TEMPLATE_MASTER SET NEXT_NO=@p1+1 WHERE TEMPLATE_ID=@p0 AND COALESCE(NEXT_NO,1)<=@p1",
                        new object[] { oRow["TEMPLATE_ID"], oRow["NUMBER_USED"] }));
                Db.Execute(oTools, oList);
                return 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "Update_Status", "NumberGen", "NumberGenerator");
                return -1;
            }
        }
    }
}
