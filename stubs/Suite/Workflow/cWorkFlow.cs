// Stands in for the suite's workflow helpers (Workflow): the distinct rows of a table by columns.
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Workflow
{
    public class cWorkFlow
    {
        Shared.Tools oTools;

        public cWorkFlow(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>A table of the given columns holding each distinct combination of their values once, in first-seen order.</summary>
        public DataTable SelectDistinct(DataTable oSource, string[] sColumns)
        {
            DataTable oOut = new DataTable(oSource.TableName);
            foreach (string sCol in sColumns) oOut.Columns.Add(sCol, oSource.Columns[sCol].DataType);
            HashSet<string> oSeen = new HashSet<string>();
            foreach (DataRow oRow in oSource.Rows)
            {
                if (oRow.RowState == DataRowState.Deleted) continue;
                object[] oValues = new object[sColumns.Length];
                StringBuilder sKey = new StringBuilder();
                for (int i = 0; i < sColumns.Length; i++)
                {
                    oValues[i] = oRow[sColumns[i]];
                    sKey.Append(oValues[i] is System.DBNull ? "\u0001" : oValues[i].ToString()).Append('\u0000');
                }
                if (oSeen.Add(sKey.ToString())) oOut.Rows.Add(oValues);
            }
            return oOut;
        }
    }
}
