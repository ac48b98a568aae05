using System;
using System.Data;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// The certificate dossier of a CBS, and the helpers the status report shares with it.
    /// </summary>
    public class CertificateDossier
    {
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
            try
            {
                DataTable dtSource = oDsLevels.Tables[0];
                foreach (DataRow row in dtSource.Rows)
                {
                    if (row["PARENT_NODE_ID"] != DBNull.Value && Convert.ToInt32(row["PARENT_NODE_ID"]) == iParentId)
                    {
                        roDsChild.Tables[0].ImportRow(row);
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

        public int ArchiveCBS(int iCBSId, string sCBSCode, ref string rsErr)
        {
            throw new NotImplementedException("CertificateDossier.ArchiveCBS");
        }
    }
}
