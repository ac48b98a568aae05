/*
 * Runs the Tools helper class against a database set up by the Db helper. Each test builds its own
 * CBS tree, calls one method through Db.Cbs, and checks the return code (1 for success, -1 for the
 * refusals tested), the error text in the ref string, or the rows left behind. The tests cover
 * removing nodes, rolling up progress, handing out ids, and building the certificate print tree.
 */
using System;
using System.Data;
using System.Linq;
using CertificationBreakdownStructure;
using Xunit;

namespace CBS.Tests
{
    /// <summary>The module's helper class on the database: deletes, progress, ids, the print tree.</summary>
    public class ToolsTests
    {
        [Fact]
        public void ItemRemove_deletes_an_owned_item_with_its_details_and_recalculates_the_level()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iCert;
            int iClass = Db.ClassWithCertificate(out iCert);
            int iKept = Db.Item(iCbs, iRoot, "0001.0001", iClass, iCert, 2);
            int iGone = Db.Item(iCbs, iRoot, "0001.0002", iClass, iCert, 0);
            string sErr = "";

            // The third argument is the value this file passes to Db.Node for items (2); levels
            // use 0.
            Assert.Equal(1, Db.Cbs.ItemRemove(0, 0, 2, iGone, iCbs, ref sErr));

            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM CBS_LEVELS WHERE NODE_ID=@p0", iGone)));
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM CBS_ITEM_DETAILS WHERE ITEM_ID=@p0", iGone)));
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM CBS_ITEM_CERTIFICATES WHERE ITEM_ID=@p0", iGone)));
            // The sibling item's row still exists, so only the named node's rows are deleted.
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM CBS_LEVELS WHERE NODE_ID=@p0", iKept)));
        }

        [Fact]
        public void ItemRemove_refuses_a_level_with_children_and_an_item_with_a_punch_list()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iLevel = Db.Node(iCbs, iRoot, 0, "0001.0001", "Level");
            int iCert;
            int iItem = Db.Item(iCbs, iLevel, "0001.0001.0001", Db.ClassWithCertificate(out iCert), iCert, 3);
            // The attachment row is what makes the item undeletable in the second call below.
            Db.Query("INSERT INTO CBS_ITEM_CERT_ATTACHMENTS (ATTACHMENT_ID, ITEM_ID, CERT_ID, ATTACH_TYPE) VALUES (@p0, @p1, @p2, 1)",
                Db.NextId("NEXT_ATTACHMENT_ID"), iItem, iCert);
            string sErr = "";

            Assert.Equal(-1, Db.Cbs.ItemRemove(0, 0, 0, iLevel, iCbs, ref sErr));
            Assert.Contains("Child Nodes", sErr);
            // Refusal here reports a message code rather than text.
            Assert.Equal(-1, Db.Cbs.ItemRemove(0, 0, 2, iItem, iCbs, ref sErr));
            Assert.Equal("M_6354", sErr);
            // After both refusals, neither the level nor the item has been deleted.
            Assert.Equal(2L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM CBS_LEVELS WHERE NODE_ID IN (@p0, @p1)", iLevel, iItem)));
        }

        [Fact]
        public void UpdateNodePercentage_weighs_attached_certificates_and_rolls_up_to_the_levels()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iLevel = Db.Node(iCbs, iRoot, 0, "0001.0001", "Level");
            int iCertA, iCertB;
            int iClass = Db.ClassWithCertificate(out iCertA, 3);
            int iOther = Db.ClassWithCertificate(out iCertB);
            Db.Query("UPDATE CBS_CERTIFICATE_ICLASS_LINK SET ITEM_CLASS_ID=@p0, WEIGHTAGE=1 WHERE CERT_ID=@p1", iClass, iCertB);
            int iItem = Db.Item(iCbs, iLevel, "0001.0001.0001", iClass, iCertA, 2);
            Db.Query("INSERT INTO CBS_ITEM_CERTIFICATES (ITEM_ID, CBS_ID, ITEM_CLASS_ID, CERT_ID, CERT_STATUS) VALUES (@p0, @p1, @p2, @p3, 0)", iItem, iCbs, iClass, iCertB);
            Db.Node(iCbs, iLevel, 2, "0001.0001.0002", "Empty item");
            Db.Node(iCbs, iLevel, 2, "0001.0001.0003", "Empty item");
            string sErr = "";

            Assert.Equal(1, Db.Cbs.UpdateNodePercentage(iItem, iCbs, 2, ref sErr));

            Func<int, int> progress = n => Convert.ToInt32(Db.Scalar("SELECT PROGRESS_PERCENTAGE FROM CBS_LEVELS WHERE NODE_ID=@p0", n));
            // 75 fits weight 3 done out of 3+1: certificate A counts fully and B, at status 0,
            // counts as nothing.
            Assert.Equal(75, progress(iItem));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT NODE_STATUS FROM CBS_LEVELS WHERE NODE_ID=@p0", iItem)));
            // The level has three children: the item at 75 and two empty items at 0, so (75+0+0)/3
            // = 25.
            Assert.Equal(25, progress(iLevel));
            // The root's only child is the level, so it also gets 25.
            Assert.Equal(25, progress(iRoot));
        }

        [Fact]
        public void Next_ids_come_from_the_counters_one_by_one_or_as_a_block()
        {
            int iFirst = 0, iBlock = 0;
            string sErr = "";
            Assert.Equal(1, Db.Cbs.Get_NextCBSObject_ID("NEXT_NODE_ID", "CBS_COUNTERS", ref iFirst, ref sErr));
            // The argument order is the reverse of the single-id call: table first, then counter
            // column.
            Assert.Equal(1, Db.Cbs.Get_Set_Of_Next_IDs("CBS_COUNTERS", "NEXT_NODE_ID", 5, ref iBlock));
            Assert.Equal(iFirst + 1, iBlock);
            // The block follows the single id directly and reserves iBlock to iBlock+4, so the
            // counter's next id is iBlock+5.
            Assert.Equal(iBlock + 5, Db.NextId("NEXT_NODE_ID"));
        }

        [Fact]
        public void Print_tree_lists_each_planned_certificate_with_its_print_status()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iCert;
            int iItem = Db.Item(iCbs, iRoot, "0001.0001", Db.ClassWithCertificate(out iCert), iCert, 0);
            Db.Query("INSERT INTO CBS_PRINT_DTL (CBS_ID, CERT_ID, CATEGORY, ITEM_CHAR_NODE_ID, IS_PRINTED) VALUES (@p0, @p1, 0, @p2, 1)", iCbs, iCert, iItem);
            string sErr = "";
            // The leaf's expected CERT_NAME joins the CBS, certificate and item ids.
            string sLeaf = "SX" + iCbs + "X" + iCert + "X" + iItem;

            foreach (Tools.Print ePrint in new[] { Tools.Print.All, Tools.Print.ItemWise })
            {
                DataSet ds = new DataSet();
                // In All mode the start id is the CBS id; in ItemWise mode it is the item's id.
                Assert.Equal(1, Db.Cbs.Get_Cert_Print_Details(iCbs, ePrint == Tools.Print.All ? iCbs : iItem, ref ds, ePrint, ref sErr));
                DataRow leaf = ds.Tables[0].Rows.Cast<DataRow>().Single(r => r["CERT_NAME"].ToString() == sLeaf);
                Assert.Equal("1", leaf["LAST_LEVEL"].ToString());
                // This status comes from IS_PRINTED=1 in the print row inserted above.
                Assert.Equal("Printed", leaf["PRINT_STATUS"].ToString());
                // The leaf's PARENT_ID must match the ID of another row in the same table, which
                // keeps the tree connected.
                Assert.Contains(ds.Tables[0].Rows.Cast<DataRow>(), r => r["ID"].ToString() == leaf["PARENT_ID"].ToString());
            }
        }
    }
}
