// Stands in for the suite's functional-security service (Nucleus_GateWay.cSecurity): the rights rows of SEC_MODULE_USER_GRP and SEC_MODULE_USER.
using System;
using System.Collections.Generic;
using System.Data;
using static Shared.NucleusEnumerators;
using StandIn;

namespace Nucleus_GateWay
{
    /// <summary>
    /// Functional security of a module: reads and writes the rights rows of SEC_MODULE_USER_GRP (per group)
    /// and SEC_MODULE_USER (per login). Values: 1 granted, 0 denied, 2 unspecified.
    /// </summary>
    public class cSecurity
    {
        static readonly string[] RightColumns = { "CAN_ADD", "CAN_EDIT", "CAN_PRINT", "CAN_DELETE" };

        Shared.Tools oTools;

        public cSecurity(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>Input of GetSecurityDetails: table INPUT_MAIN (USER_GROUP_ID for the groups' rights or LOGIN_NAME for the users', MODULE_ID).</summary>
        public ReturnCode_Nucleus GetSchemaForFetchSecurityDetails(ref DataSet roInDs, bool bCreateExecutionInput, int iVersion, ref string rsErr)
        {
            roInDs = new DataSet();
            DataTable oDt = roInDs.Tables.Add("INPUT_MAIN");
            oDt.Columns.Add("USER_GROUP_ID", typeof(int));
            oDt.Columns.Add("LOGIN_NAME", typeof(string));
            oDt.Columns.Add("MODULE_ID", typeof(int));
            return ReturnCode_Nucleus.Success;
        }

        /// <summary>
        /// Rights rows of the module: per group when INPUT_MAIN.LOGIN_NAME is null (USER_GROUP_ID -1 for all groups),
        /// per user otherwise (an empty LOGIN_NAME for all users). Table 0 has the key columns then CAN_ADD, CAN_EDIT, CAN_PRINT, CAN_DELETE.
        /// </summary>
        public ReturnCode_Nucleus GetSecurityDetails(ref DataSet roInDs, ref DataSet roOutDs, int iVersion, ref string rsErr)
        {
            try
            {
                DataRow oIn = roInDs.Tables["INPUT_MAIN"].Rows[0];
                int iModule = Convert.ToInt32(oIn["MODULE_ID"]);
                DataTable oDt;
                if (oIn["LOGIN_NAME"] == DBNull.Value)
                {
                    int iGroup = oIn["USER_GROUP_ID"] == DBNull.Value ? -1 : Convert.ToInt32(oIn["USER_GROUP_ID"]);
                    oDt = Db.Query(oTools, "SELECT USER_GROUP_ID,MODULE_ID,CAN_ADD,CAN_EDIT,CAN_PRINT,CAN_DELETE,LAST_EDITED_BY,LAST_EDITED_ON " +
                        "FROM SEC_MODULE_USER_GRP WHERE MODULE_ID=@p0 AND (@p1=-1 OR USER_GROUP_ID=@p1) ORDER BY USER_GROUP_ID", iModule, iGroup);
                }
                else
                {
                    string sLogin = oIn["LOGIN_NAME"].ToString();
                    oDt = Db.Query(oTools, "SELECT LOGIN_NAME,MODULE_ID,CAN_ADD,CAN_EDIT,CAN_PRINT,CAN_DELETE,LAST_EDITED_BY,LAST_EDITED_ON " +
                        "FROM SEC_MODULE_USER WHERE MODULE_ID=@p0 AND (@p1='' OR LOGIN_NAME=@p1) ORDER BY LOGIN_NAME", iModule, sLogin);
                }
                if (roOutDs == null) roOutDs = new DataSet();
                roOutDs.Tables.Add(oDt);
                return ReturnCode_Nucleus.Success;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return ReturnCode_Nucleus.Failure;
            }
        }

        /// <summary>Input of ManageSecurity: INPUT_MAIN, INPUT_GROUPS, INPUT_USERS, INPUT_SECURITY_DETAILS (in that order), joined by PROCESS_ID.</summary>
        public ReturnCode_Nucleus GetSchemaManageSecurity(int iVersion, ref DataSet roInDs, ref string rsErr)
        {
            roInDs = new DataSet();
            DataTable oDt = roInDs.Tables.Add("INPUT_MAIN");
            oDt.Columns.Add("PROCESS_ID", typeof(int));
            oDt.Columns.Add("MODULE_ID", typeof(int));
            oDt = roInDs.Tables.Add("INPUT_GROUPS");
            oDt.Columns.Add("PROCESS_ID", typeof(int));
            oDt.Columns.Add("GROUP_ID", typeof(int));
            oDt = roInDs.Tables.Add("INPUT_USERS");
            oDt.Columns.Add("PROCESS_ID", typeof(int));
            oDt.Columns.Add("LOGIN_NAME", typeof(string));
            oDt = roInDs.Tables.Add("INPUT_SECURITY_DETAILS");
            oDt.Columns.Add("PROCESS_ID", typeof(int));
            oDt.Columns.Add("SECURITY_ID", typeof(int));
            oDt.Columns.Add("VALUE", typeof(int));
            return ReturnCode_Nucleus.Success;
        }

        /// <summary>The id of a rights column (1 CAN_ADD, 2 CAN_EDIT, 3 CAN_PRINT, 4 CAN_DELETE); -1 for any other column.</summary>
        public int GetSecurityAccessFieldID(int iVersion, int iModuleID, string sColumnName)
        {
            int i = Array.IndexOf(RightColumns, sColumnName);
            return i < 0 ? -1 : i + 1;
        }

        /// <summary>Writes, for each process, the given rights of its groups or users (updating their row or inserting it), in one transaction.</summary>
        public ReturnCode_Nucleus ManageSecurity(int iVersion, ref DataSet roInDs, ref string rsErr)
        {
            try
            {
                List<KeyValuePair<string, object[]>> oList = new List<KeyValuePair<string, object[]>>();
                DateTime dNow = DateTime.Now;
                foreach (DataRow oMain in roInDs.Tables["INPUT_MAIN"].Rows)
                {
                    object oProcess = oMain["PROCESS_ID"];
                    int iModule = Convert.ToInt32(oMain["MODULE_ID"]);
                    DataRow[] oDetails = roInDs.Tables["INPUT_SECURITY_DETAILS"].Select("PROCESS_ID=" + oProcess);
                    if (oDetails.Length == 0) continue;

                    List<KeyValuePair<string, object>> oTargets = new List<KeyValuePair<string, object>>();
                    foreach (DataRow oG in roInDs.Tables["INPUT_GROUPS"].Select("PROCESS_ID=" + oProcess))
                        oTargets.Add(new KeyValuePair<string, object>("G", Convert.ToInt32(oG["GROUP_ID"])));
                    foreach (DataRow oU in roInDs.Tables["INPUT_USERS"].Select("PROCESS_ID=" + oProcess))
                        oTargets.Add(new KeyValuePair<string, object>("U", oU["LOGIN_NAME"].ToString()));

                    foreach (KeyValuePair<string, object> oTarget in oTargets)
                    {
                        string sTable = oTarget.Key == "G" ? "SEC_MODULE_USER_GRP" : "SEC_MODULE_USER";
                        string sKey = oTarget.Key == "G" ? "USER_GROUP_ID" : "LOGIN_NAME";
                        object oExists = Db.Scalar(oTools, "SELECT COUNT(*) FROM " + sTable + " WHERE " + sKey + "=@p0 AND MODULE_ID=@p1", oTarget.Value, iModule);
                        if (Convert.ToInt32(oExists) == 0)
                            oList.Add(new KeyValuePair<string, object[]>("INSERT INTO " + sTable + " (" + sKey + ",MODULE_ID,CAN_ADD,CAN_EDIT,CAN_PRINT,CAN_DELETE,LAST_EDITED_BY,LAST_EDITED_ON,IS_MODIFIED) " +
                                "VALUES (@p0,@p1,2,2,2,2,@p2,@p3,0)", new object[] { oTarget.Value, iModule, oTools.LoginName, dNow }));
                        foreach (DataRow oD in oDetails)
                        {
                            int iId = Convert.ToInt32(oD["SECURITY_ID"]);
                            if (iId < 1 || iId > RightColumns.Length || oD["VALUE"] == DBNull.Value) continue;
                            oList.Add(new KeyValuePair<string, object[]>("UPDATE " + sTable + " SET " + RightColumns[iId - 1] + "=@p0,LAST_EDITED_BY=@p1,LAST_EDITED_ON=@p2 WHERE " + sKey + "=@p3 AND MODULE_ID=@p4",
                                new object[] { Convert.ToInt32(oD["VALUE"]), oTools.LoginName, dNow, oTarget.Value, iModule }));
                        }
                    }
                }
                Db.Execute(oTools, oList);
                return ReturnCode_Nucleus.Success;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return ReturnCode_Nucleus.Failure;
            }
        }
    }
}
