using System;
using System.Data;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// Rights of a user on one CBS and the punch-list checks that guard deletes.
    /// </summary>
    public class SecurityTools
    {
        private Shared.Tools oTools;

        public SecurityTools(ref Shared.Tools roTools)
        {
            this.oTools = roTools;
        }

        /// <summary>
        /// A CBS that is not created yet (id 0) may be edited by anyone; otherwise the user needs a
        /// CBS_RESOURCES row with a CBS_PERMISSION other than 0. Returns false with rsMsg set when
        /// the user has no right or the rights cannot be read.
        /// </summary>
        public bool GetCBSRights(int iCBSId, string sLoginName, ref string rsMsg)
        {
            DataSet ds = new DataSet();
            string sErr = string.Empty;
            rsMsg = string.Empty;
            if (iCBSId <= 0) return true;

            if (oTools.GetData("SELECT CBS_PERMISSION FROM CBS_RESOURCES WHERE CBS_ID=@p0 AND LOGIN_NAME=@p1", ref ds, ref sErr, iCBSId, sLoginName) < 0)
            {
                rsMsg = "Failed to read CBS access permissions. ERROR : " + sErr;
                return false;
            }
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["CBS_PERMISSION"] != DBNull.Value && Convert.ToInt32(row["CBS_PERMISSION"]) != 0) return true;
            }
            rsMsg = "You do not have permission to modify this CBS.";
            return false;
        }

        /// <summary>
        /// Sets rbIsUsed when a punch list (ATTACH_TYPE 1) is attached to the node iItemId, or to any
        /// node of the CBS when iItemId is 0. Returns 1, or -1 with rsErr set when the check fails;
        /// rbIsUsed is then left as it was.
        /// </summary>
        public int IsRecord_PunchList_Attached(int iCBSId, int iItemId, ref bool rbIsUsed, ref string rsErr)
        {
            DataSet ds = new DataSet();
            string sSql = iItemId == 0
                ? "SELECT COUNT(*) FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ATTACH_TYPE=1 AND ITEM_ID IN (SELECT NODE_ID FROM CBS_LEVELS WHERE CBS_ID=@p0)"
                : "SELECT COUNT(*) FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ATTACH_TYPE=1 AND ITEM_ID=@p1";

            if (oTools.GetData(sSql, ref ds, ref rsErr, iCBSId, iItemId) < 0) return -1;
            rbIsUsed = Convert.ToInt32(ds.Tables[0].Rows[0][0]) > 0;
            return 1;
        }
    }
}
