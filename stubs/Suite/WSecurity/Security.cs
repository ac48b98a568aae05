// Stands in for the suite's sign-in and rights service (WSecurity): admin flag of USER_MSTR, rights kept in SEC_MODULE_USER / SEC_MODULE_USER_GRP.
using System;
using System.Collections.Generic;
using System.Data;
using static Shared.NucleusEnumerators;
using StandIn;

namespace WSecurity
{
    /// <summary>Who the user is: administrator or not (USER_MSTR.IS_ADMIN).</summary>
    public class Tools
    {
        public enum USER_ROLE { NORMAL_USER = 0, SUPER_USER = 1 }

        Shared.Tools oTools;

        public Tools(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>1 when the login is an administrator, 0 when not (or unknown), -1 with rsErr on failure.</summary>
        public int GetAdminAccess(string sLoginName, ref string rsErr)
        {
            try
            {
                object o = Db.Scalar(oTools, "SELECT IS_ADMIN FROM USER_MSTR WHERE LOGIN_NAME=@p0", sLoginName);
                return (o != null && o != DBNull.Value && Convert.ToInt32(o) == 1) ? (int)USER_ROLE.SUPER_USER : (int)USER_ROLE.NORMAL_USER;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
    }

    /// <summary>Functional rights of a user on a suite object.</summary>
    public class CSecurity
    {
        public enum SecurityAccess
        {
            Add, ADD, Insert, FT_NEW_BUTTON,
            Modify, Change, Write, Update, UPDATE, EDIT, ACCESS_MODIFY, FT_EDIT_BUTTON,
            Delete, DELETE, FT_DELETE_BUTTON,
            Print,
            Full, READ_WRITE_DELETE
        }

        Shared.Tools oTools;

        public CSecurity(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>The SEC_MODULE_* columns an access needs.</summary>
        internal static string[] Columns(SecurityAccess eAccess)
        {
            switch (eAccess)
            {
                case SecurityAccess.Add: case SecurityAccess.ADD: case SecurityAccess.Insert: case SecurityAccess.FT_NEW_BUTTON:
                    return new string[] { "CAN_ADD" };
                case SecurityAccess.Delete: case SecurityAccess.DELETE: case SecurityAccess.FT_DELETE_BUTTON:
                    return new string[] { "CAN_DELETE" };
                case SecurityAccess.Print:
                    return new string[] { "CAN_PRINT" };
                case SecurityAccess.Full: case SecurityAccess.READ_WRITE_DELETE:
                    return new string[] { "CAN_ADD", "CAN_EDIT", "CAN_DELETE" };
                default:
                    return new string[] { "CAN_EDIT" };
            }
        }

        /// <summary>
        /// Administrators may do everything. Otherwise each needed right is looked up for the object's module:
        /// the user's own row (1 granted, 0 denied) decides; if it leaves the right unspecified (2 or no row) the
        /// user's groups decide (any group granting grants, else any group denying denies); a right nobody set is granted.
        /// </summary>
        public bool SM_CheckSecurity(Nucleus_Objects eObject, int iChildID, string sLoginName, SecurityAccess eAccess, ref string rsMsg)
        {
            try
            {
                string sErr = string.Empty;
                int iAdmin = new Tools(ref oTools).GetAdminAccess(sLoginName, ref sErr);
                if (iAdmin == -1) throw new Exception(sErr);
                if (iAdmin == 1) return true;

                int iModule = (int)eObject;
                DataTable oUser = Db.Query(oTools, "SELECT CAN_ADD,CAN_EDIT,CAN_PRINT,CAN_DELETE FROM SEC_MODULE_USER WHERE LOGIN_NAME=@p0 AND MODULE_ID=@p1", sLoginName, iModule);
                DataTable oGroups = Db.Query(oTools, "SELECT G.CAN_ADD,G.CAN_EDIT,G.CAN_PRINT,G.CAN_DELETE FROM SEC_MODULE_USER_GRP G " +
                    "INNER JOIN USERS_IN_GROUP U ON U.GROUP_CODE=G.USER_GROUP_ID WHERE U.LOGIN_NAME=@p0 AND G.MODULE_ID=@p1", sLoginName, iModule);
                foreach (string sCol in Columns(eAccess))
                {
                    int iValue = 2;
                    if (oUser.Rows.Count > 0 && oUser.Rows[0][sCol] != DBNull.Value) iValue = Convert.ToInt32(oUser.Rows[0][sCol]);
                    if (iValue != 0 && iValue != 1)
                    {
                        foreach (DataRow oRow in oGroups.Rows)
                        {
                            if (oRow[sCol] == DBNull.Value) continue;
                            int iGroup = Convert.ToInt32(oRow[sCol]);
                            if (iGroup == 1) { iValue = 1; break; }
                            if (iGroup == 0) iValue = 0;
                        }
                    }
                    if (iValue == 0)
                    {
                        rsMsg = "You do not have the right (" + eAccess + ") on " + eObject + ".";
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                rsMsg = ex.Message;
                return false;
            }
        }
    }
}
