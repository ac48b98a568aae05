// Stands in for nothing of the suite: the stand-ins' own parameterised access to the suite database (the settings' connection string).
using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;

namespace StandIn
{
    internal static class Db
    {
        static MySqlCommand Command(MySqlConnection oConn, MySqlTransaction oTr, string sSql, object[] oArgs)
        {
            MySqlCommand oCmd = new MySqlCommand(sSql, oConn, oTr);
            for (int i = 0; oArgs != null && i < oArgs.Length; i++)
                oCmd.Parameters.AddWithValue("@p" + i, oArgs[i] ?? DBNull.Value);
            return oCmd;
        }

        /// <summary>Rows of one SELECT whose values are @p0, @p1 ...</summary>
        public static DataTable Query(Shared.Tools oTools, string sSql, params object[] oArgs)
        {
            using (MySqlConnection oConn = new MySqlConnection(oTools.ConnectionString))
            {
                oConn.Open();
                using (MySqlCommand oCmd = Command(oConn, null, sSql, oArgs))
                using (MySqlDataReader oRd = oCmd.ExecuteReader())
                {
                    DataTable oDt = new DataTable("Table");
                    oDt.Load(oRd);
                    return oDt;
                }
            }
        }

        public static object Scalar(Shared.Tools oTools, string sSql, params object[] oArgs)
        {
            DataTable oDt = Query(oTools, sSql, oArgs);
            return oDt.Rows.Count == 0 ? null : oDt.Rows[0][0];
        }

        /// <summary>A list of (sql, args) statements run in one transaction; returns the rows changed.</summary>
        public static int Execute(Shared.Tools oTools, List<KeyValuePair<string, object[]>> oStatements)
        {
            int iRows = 0;
            using (MySqlConnection oConn = new MySqlConnection(oTools.ConnectionString))
            {
                oConn.Open();
                using (MySqlTransaction oTr = oConn.BeginTransaction())
                {
                    foreach (KeyValuePair<string, object[]> oSt in oStatements)
                        using (MySqlCommand oCmd = Command(oConn, oTr, oSt.Key, oSt.Value))
                            iRows += oCmd.ExecuteNonQuery();
                    oTr.Commit();
                }
            }
            return iRows;
        }

        public static int Execute(Shared.Tools oTools, string sSql, params object[] oArgs)
        {
            List<KeyValuePair<string, object[]>> oList = new List<KeyValuePair<string, object[]>>();
            oList.Add(new KeyValuePair<string, object[]>(sSql, oArgs));
            return Execute(oTools, oList);
        }
    }
}
