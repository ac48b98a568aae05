// Stands in for the suite's business-logic gateway (WBizLogics): static data access on the Shared.Tools gateway of the settings, and the document genealogy.
using System;
using System.Data;
using StandIn;

namespace WBizLogics
{
    public class CEnum
    {
        /// <summary>Results of the gateway calls: every success name is 1.</summary>
        public enum ReturnCodes { Exception = -1, RC_DEFAULT = 0, RC_SUCCESS = 1, Success = 1, GENERIC_SUCCESS = 1 }
    }

    /// <summary>Data access without a session object: the gateway of the settings (App.config).</summary>
    public class CAccessGateway
    {
        static Shared.Tools oGateway;

        static Shared.Tools Gateway
        {
            get
            {
                if (oGateway == null) oGateway = new Shared.Tools();
                return oGateway;
            }
        }

        /// <summary>One table per statement, as Shared.Tools.GetData.</summary>
        public static CEnum.ReturnCodes GetData(string[] sSql, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                if (roDs == null) roDs = new DataSet();
                return Gateway.GetData(Gateway.Native, sSql, ref roDs, ref rsErr) == 1 ? CEnum.ReturnCodes.RC_SUCCESS : CEnum.ReturnCodes.Exception;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return CEnum.ReturnCodes.Exception;
            }
        }

        /// <summary>The statements in one transaction, as Shared.Tools.ExecuteSQL.</summary>
        public static CEnum.ReturnCodes ExecuteSQL(string[] sSql, ref string[] rsResults, ref string rsErr)
        {
            try
            {
                return Gateway.ExecuteSQL(Gateway.Native, sSql, ref rsResults, ref rsErr) == 1 ? CEnum.ReturnCodes.Success : CEnum.ReturnCodes.Exception;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return CEnum.ReturnCodes.Exception;
            }
        }

        /// <summary>riCount = the number of rows of sTable meeting sWhere (the caller's SQL condition).</summary>
        public static CEnum.ReturnCodes GetCount(string sTable, string sWhere, ref int riCount, ref string rsErr)
        {
            DataSet oDs = new DataSet();
            string[] sSql = { "*,SELECT COUNT(*) AS ROW_COUNT FROM " + sTable + (string.IsNullOrEmpty(sWhere) ? "" : " WHERE " + sWhere) };
            CEnum.ReturnCodes eRet = GetData(sSql, ref oDs, ref rsErr);
            if (eRet != CEnum.ReturnCodes.RC_SUCCESS) return eRet;
            riCount = Convert.ToInt32(oDs.Tables[0].Rows[0][0]);
            return CEnum.ReturnCodes.Success;
        }
    }

    public class cDocument
    {
        /// <summary>
        /// The genealogy of an object: iObjectType 0 is a file, whose genealogy is that of the document holding it
        /// (DOC_INFO.GENO_KEY of the row with that FILE_ID); any other type reads iObjectID as a DOC_INFO.IDOC_ID.
        /// GENERIC_SUCCESS with riGenoKey when there is one, RC_DEFAULT when none, Exception with rsErr on failure.
        /// </summary>
        public CEnum.ReturnCodes GetGenoKey(int iObjectType, int iObjectID, ref int riGenoKey, ref string rsErr)
        {
            try
            {
                Shared.Tools oTools = new Shared.Tools();
                object o = Db.Scalar(oTools, "SELECT GENO_KEY FROM DOC_INFO WHERE " + (iObjectType == 0 ? "FILE_ID" : "IDOC_ID") + "=@p0 AND GENO_KEY IS NOT NULL ORDER BY IDOC_ID LIMIT 1", iObjectID);
                if (o == null || o == DBNull.Value || Convert.ToInt32(o) <= 0) return CEnum.ReturnCodes.RC_DEFAULT;
                riGenoKey = Convert.ToInt32(o);
                return CEnum.ReturnCodes.GENERIC_SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return CEnum.ReturnCodes.Exception;
            }
        }
    }
}
