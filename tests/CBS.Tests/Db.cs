using System.Data;
using Xunit;

namespace CBS.Tests
{
    /// <summary>
    /// The session the tests share (settings from App.config: the fresh cbs_test database), and
    /// the rows they seed, each under ids taken from the module's counters.
    /// </summary>
    static class Db
    {
        public static Shared.Tools Session = new Shared.Tools();
        public static CertificationBreakdownStructure.Tools Cbs = new CertificationBreakdownStructure.Tools(ref Session);

        public static DataTable Query(string sSql, params object[] oArgs)
        {
            DataSet ds = new DataSet();
            string sErr = "";
            Assert.True(Session.GetData(sSql, ref ds, ref sErr, oArgs) >= 0, sErr);
            return ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        public static object Scalar(string sSql, params object[] oArgs)
        {
            DataTable dt = Query(sSql, oArgs);
            return dt.Rows.Count == 0 ? null : dt.Rows[0][0];
        }

        public static int NextId(string sCounter)
        {
            int iId = 0;
            string sErr = "";
            Assert.Equal(1, Cbs.Get_NextCBSObject_ID(sCounter, "CBS_COUNTERS", ref iId, ref sErr));
            return iId;
        }

        /// <summary>A CBS with its root level (returned through riRootNode), editable by the session's user.</summary>
        public static int NewCbs(out int riRootNode)
        {
            int iCbs = NextId("NEXT_CBS_ID");
            Query("INSERT INTO CBS_HEADER (CBS_ID, CBS_REF_NO, CBS_NAME, CREATED_BY, CREATED_ON) VALUES (@p0, @p1, @p1, @p2, NOW())", iCbs, "T" + iCbs, Session.LoginName);
            Query("INSERT INTO CBS_RESOURCES (CBS_ID, LOGIN_NAME, CBS_PERMISSION) VALUES (@p0, @p1, 1)", iCbs, Session.LoginName);
            riRootNode = Node(iCbs, -1, 0, "0001", "T" + iCbs);
            return iCbs;
        }

        /// <summary>A node of type iType (0 level, 1 group, 2 item) under iParent; returns its NODE_ID.</summary>
        public static int Node(int iCbs, int iParent, int iType, string sCode, string sName, int iLinkRefType = 0, int iNodeId = 0)
        {
            if (iNodeId == 0) iNodeId = NextId("NEXT_NODE_ID");
            Query("INSERT INTO CBS_LEVELS (CBS_LEVELS_ID, NODE_ID, CBS_ID, PARENT_NODE_ID, NODE_CODE, NODE_NAME, NODE_TYPE, NODE_STRING, LINK_REF_TYPE, SL_NO, PROGRESS_PERCENTAGE, NODE_LEVEL_NO) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p5, @p7, 1, 0, @p8)",
                NextId("NEXT_CBS_LEVELS_ID"), iNodeId, iCbs, iParent, sCode, sName, iType, iLinkRefType, sCode.Split('.').Length);
            return iNodeId;
        }

        /// <summary>An item class with one certificate of weight iWeight linked to it; returns the class id.</summary>
        public static int ClassWithCertificate(out int riCertId, int iWeight = 1)
        {
            int iClass = NextId("NEXT_ITEM_CLASS_ID");
            riCertId = NextId("NEXT_CERT_ID");
            Query("INSERT INTO CBS_ITEM_CLASS_MSTR (ITEM_CLASS_ID, CLASS_NAME) VALUES (@p0, @p1)", iClass, "Class" + iClass);
            Query("INSERT INTO CBS_CERTIFICATES_MSTR (CERT_ID, CERT_CODE, CERT_NAME) VALUES (@p0, @p1, @p1)", riCertId, "C" + riCertId);
            Query("INSERT INTO CBS_CERTIFICATE_ICLASS_LINK (CERT_ICLASS_LINK_ID, ITEM_CLASS_ID, CERT_ID, CERT_REFERENCE_TYPE, SEQUENCE_NO, WEIGHTAGE) VALUES (@p0, @p1, @p2, 0, 1, @p3)",
                NextId("NEXT_CERT_ICLASS_LINK_ID"), iClass, riCertId, iWeight);
            return iClass;
        }

        /// <summary>An item of class iClass under iParent, planned with certificate iCertId in status iStatus.</summary>
        public static int Item(int iCbs, int iParent, string sCode, int iClass, int iCertId, int iStatus)
        {
            int iItem = Node(iCbs, iParent, 2, sCode, "Item " + sCode);
            Query("INSERT INTO CBS_ITEM_DETAILS (ITEM_ID, CBS_ID, ITEM_CLASS_ID) VALUES (@p0, @p1, @p2)", iItem, iCbs, iClass);
            Query("INSERT INTO CBS_ITEM_CERTIFICATES (ITEM_ID, CBS_ID, ITEM_CLASS_ID, CERT_ID, CERT_STATUS, CERT_NO) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                iItem, iCbs, iClass, iCertId, iStatus, "N" + iItem);
            return iItem;
        }
    }
}
