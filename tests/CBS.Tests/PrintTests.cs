/*
 * Prints certificates through the main CBS window. Each test builds a CBS with an item or groups,
 * gives the certificate a Word template in the file store, and opens the window locked to the
 * session user. It then queues a handler for frmPrintCertificate before clicking the menu or nav
 * bar entry that opens the dialog. The handler reads the dialog's leaves as name and print status,
 * ticks one leaf and prints into a fresh temp folder. Afterwards the tests check the files
 * written, CBS_PRINT_DTL, and what Get_Cert_Print_Details reports for the node.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CertificationBreakdownStructure;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Xunit;

namespace CBS.Tests
{
    /// <summary>Printing certificates (frmPrintCertificate over the print tree), started from the main window.</summary>
    public class PrintTests
    {
        /// <summary>Opens CBS iCbs locked for editing by the session's user (printing is offered in edit mode).</summary>
        static frmCBSMain Open(int iCbs)
        {
            // The lock fields are set to the session's login and the current time as text before
            // the window is created, so it opens this CBS for editing.
            Db.Query("UPDATE CBS_HEADER SET LOCKED_BY=@p1, LOCKED_ON=@p2 WHERE CBS_ID=@p0", iCbs, Db.Session.LoginName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            frmCBSMain f = (frmCBSMain)Program.CreateScreen(ref Db.Session, new[] { iCbs.ToString() });
            f.Show();
            Ui.WaitFor(() => f.Visible);
            return f;
        }

        /// <summary>
        /// Unlike Focus in the masters tests, there is no null check, so an unknown node id leaves
        /// no node focused.
        /// </summary>
        static void Select(frmCBSMain f, int iNode)
        {
            TreeList tree = Ui.Get<TreeList>(f, "xtlLevels");
            tree.FocusedNode = tree.FindNodeByFieldValue("NODE_ID", iNode);
        }

        /// <summary>A Word template of certificate iCert in the file store (or, with bStored false, indexed but missing).</summary>
        static void Template(int iCert, bool bStored = true)
        {
            int iFile = 0;
            string sErr = "";
            // The file id comes from the session's NEXT_FILE_ID counter, and 1 is the success
            // return.
            Assert.Equal(1, Db.Session.GetNextID("NEXT_FILE_ID", "CONFIG_DOC", ref iFile, ref sErr));
            string sPath = Path.Combine(Path.GetTempPath(), "cbs-print-template-" + iFile + ".doc");
            // With bStored false, any file at the path is deleted, so FILE_INDEX points at a path
            // that does not exist, which the failing-print test depends on.
            if (bStored) File.WriteAllText(sPath, "certificate template"); else File.Delete(sPath);
            Db.Query("INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, VAULT_PATH) VALUES (@p0, @p1, @p2)", iFile, Path.GetFileName(sPath), sPath);
            Db.Query("UPDATE CBS_CERTIFICATES_MSTR SET TEMPLATE_FILE_ID=@p0, TEMPLATE_FILE_TYPE=0 WHERE CERT_ID=@p1", iFile, iCert);
        }

        /// <summary>Certificate iCert (linked to class iClass) fills the item name into CONTAINER/LOCATION of its template.</summary>
        static void MapItemName(int iClass, int iCert)
        {
            object oLink = Db.Scalar("SELECT CERT_ICLASS_LINK_ID FROM CBS_CERTIFICATE_ICLASS_LINK WHERE ITEM_CLASS_ID=@p0 AND CERT_ID=@p1", iClass, iCert);
            int iMap = Db.NextId("NEXT_CBS_CERT_CHAR_MAP_ID");
            Db.Query("INSERT INTO CBS_CERT_CHAR_MAP_MSTR (CBS_CERT_CHAR_MAP_ID, CERT_ICLASS_LINK_ID) VALUES (@p0, @p1)", iMap, oLink);
            // One detail row under a new map header for this class-certificate link, with fixed
            // ICHAR_ID, LOCATION and CONTAINER values.
            Db.Query("INSERT INTO CBS_CERT_CHAR_MAP (CBS_CERT_CHAR_DTL_MAP_ID, CBS_CERT_CHAR_MAP_ID, ICHAR_ID, LOCATION, CONTAINER) VALUES (@p0, @p1, -2, 'Table1', '2')",
                Db.NextId("NEXT_CBS_CERT_CHAR_DTL_MAP_ID"), iMap);
        }

        /// <summary>A group under iParent with certificate iCert assigned, as Group records does; returns the group's node id.</summary>
        static int Group(int iCbs, int iParent, string sCode, int iCert)
        {
            // The group node has type 1 and certificate number LGX<cbs>X<cert>X<group>; for
            // example, CBS 5, certificate 7 and group 12 give LGX5X7X12, which the group test uses
            // as the leaf name.
            int iGroup = Db.Node(iCbs, iParent, 1, sCode, "Group " + sCode);
            Db.Query("INSERT INTO CBS_NODE_CERTIFICATES (CBS_ID, NODE_ID, CERT_ID, CERT_NO, CERT_STATUS) VALUES (@p0, @p1, @p2, @p3, 0)",
                iCbs, iGroup, iCert, "LGX" + iCbs + "X" + iCert + "X" + iGroup);
            return iGroup;
        }

        static string Folder()
        {
            // A new folder name under temp each call. The folder is not created here.
            return Path.Combine(Path.GetTempPath(), "cbs-print-" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>The certificates the dialog's tree shows: CERT_NAME and PRINT_STATUS.</summary>
        static string[] Leaves(frmPrintCertificate d)
        {
            // Only rows with LAST_LEVEL = 1 are certificates. Each is turned into "<CERT_NAME>
            // <PRINT_STATUS>", for example "SX5X7X9 Not Printed".
            return ((DataTable)Ui.Get<TreeList>(d, "xtlPrint").DataSource).Select("LAST_LEVEL = 1").Select(r => r["CERT_NAME"] + " " + r["PRINT_STATUS"]).ToArray();
        }

        /// <summary>Ticks the certificate sCertName (a click in its Print cell), prints into sFolder.</summary>
        static void Print(frmPrintCertificate d, string sCertName, string sFolder)
        {
            TreeList tree = Ui.Get<TreeList>(d, "xtlPrint");
            // Focusing the certificate's row in the tlcSelect column and opening its editor is
            // what sets the tick before btnPrint.
            tree.FocusedNode = tree.FindNodeByFieldValue("CERT_NAME", sCertName);
            tree.FocusedColumn = Ui.Get<TreeListColumn>(d, "tlcSelect");
            tree.ShowEditor();
            Ui.Get<TextBox>(d, "txtFolder").Text = sFolder;
            Ui.Get<Button>(d, "btnPrint").PerformClick();
        }

        static DataRow Leaf(int iCbs, int iNode, Tools.Print ePrint, string sCertName)
        {
            DataSet ds = new DataSet();
            string sErr = "";
            // Reads the print tree straight from the CBS layer for the node and print mode.
            // Returns null when no leaf has that name.
            Assert.Equal(1, Db.Cbs.Get_Cert_Print_Details(iCbs, iNode, ref ds, ePrint, ref sErr));
            return ds.Tables[0].Select("LAST_LEVEL = 1").FirstOrDefault(r => r["CERT_NAME"].ToString() == sCertName);
        }

        [Fact]
        public void Item_certificate_is_filled_into_the_folder_and_recorded_as_printed()
        {
            int iRoot, iCert;
            int iCbs = Db.NewCbs(out iRoot);
            int iClass = Db.ClassWithCertificate(out iCert);
            int iItem = Db.Item(iCbs, iRoot, "0001.0001", iClass, iCert, 0);
            Template(iCert);
            MapItemName(iClass, iCert);
            // Item leaves are named SX<cbs>X<cert>X<item>.
            string sLeaf = "SX" + iCbs + "X" + iCert + "X" + iItem, sFolder = Folder();
            string[] saBefore = null, saAfter = null;
            Ui.Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                Select(f, iItem);
                Ui.Next<frmPrintCertificate>(d =>
                {
                    saBefore = Leaves(d);
                    // The first Print, with nothing ticked, must raise the single message answered
                    // OK and leave the leaf unprinted.
                    Ui.Answer(DialogResult.OK);
                    Ui.Get<Button>(d, "btnPrint").PerformClick();
                    Print(d, sLeaf, sFolder);
                    saAfter = Leaves(d);
                    d.Close();
                });
                Ui.Get<NavBarItem>(f, "nbiPrintItemCertificates").PerformClick();
            });
            Assert.Equal(new[] { "Tick the certificates to print." }, Ui.Messages.ToArray());
            Assert.Equal(new[] { sLeaf + " Not Printed" }, saBefore);
            Assert.Equal(new[] { sLeaf + " Printed" }, saAfter);
            // A .values.txt file written next to the filled .doc must contain the item's name.
            Assert.Contains("= Item 0001.0001", File.ReadAllText(Path.Combine(sFolder, sLeaf + ".doc.values.txt")));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT IS_PRINTED FROM CBS_PRINT_DTL WHERE CBS_ID=@p0 AND CERT_NO=@p1", iCbs, sLeaf)));
            Assert.Equal("Printed", Leaf(iCbs, iItem, Tools.Print.ItemWise, sLeaf)["PRINT_STATUS"]);
        }

        [Fact]
        public void Group_certificate_printed_from_its_group_leaves_the_level_and_all_trees()
        {
            int iRoot, iCert;
            int iCbs = Db.NewCbs(out iRoot);
            Db.ClassWithCertificate(out iCert);
            Template(iCert);
            int iLevel = Db.Node(iCbs, iRoot, 0, "0001.0001", "Area 1");
            int iGroup = Group(iCbs, iLevel, "0001.0001.0001", iCert);
            // A second group under the same level with the same certificate stays unprinted, and
            // must still be listed at level and whole-CBS scope.
            int iOther = Group(iCbs, iLevel, "0001.0001.0002", iCert);
            string sLeaf = "LGX" + iCbs + "X" + iCert + "X" + iGroup, sOther = "LGX" + iCbs + "X" + iCert + "X" + iOther;
            string sFolder = Folder();
            string[] saGroup = null, saPrinted = null, saLevel = null, saAll = null;
            Ui.Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                Select(f, iGroup);
                Ui.Next<frmPrintCertificate>(d =>
                {
                    saGroup = Leaves(d);
                    Print(d, sLeaf, sFolder);
                    saPrinted = Leaves(d);
                    d.Close();
                });
                Ui.Get<ToolStripMenuItem>(f, "tsmPrintLevelCertificates").PerformClick();
                Select(f, iLevel);
                Ui.Next<frmPrintCertificate>(d => { saLevel = Leaves(d); d.Close(); });
                Ui.Get<NavBarItem>(f, "nbiLevelCertificates").PerformClick();
                // The whole-CBS list is narrowed to group leaves, which start with LG.
                Ui.Next<frmPrintCertificate>(d => { saAll = Leaves(d).Where(l => l.StartsWith("LG")).ToArray(); d.Close(); });
                Ui.Get<NavBarItem>(f, "nbiPrintCertificates").PerformClick();
            });
            Assert.Empty(Ui.Messages);
            Assert.Equal(new[] { sLeaf + " Not Printed" }, saGroup);
            Assert.Equal(new[] { sLeaf + " Printed" }, saPrinted);
            Assert.Equal(new[] { sOther + " Not Printed" }, saLevel);
            Assert.Equal(new[] { sOther + " Not Printed" }, saAll);
            Assert.True(File.Exists(Path.Combine(sFolder, sLeaf + ".doc")));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT IS_PRINTED FROM CBS_PRINT_DTL WHERE CBS_ID=@p0 AND CERT_NO=@p1", iCbs, sLeaf)));
            // The printed group's certificate gets CERT_STATUS 1 and no longer appears in its
            // group's print tree.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT CERT_STATUS FROM CBS_NODE_CERTIFICATES WHERE NODE_ID=@p0", iGroup)));
            Assert.Null(Leaf(iCbs, iGroup, Tools.Print.GroupWise, sLeaf));
        }

        [Fact]
        public void Certificate_whose_template_cannot_be_filled_is_recorded_with_its_error()
        {
            int iRoot, iCert;
            int iCbs = Db.NewCbs(out iRoot);
            int iItem = Db.Item(iCbs, iRoot, "0001.0001", Db.ClassWithCertificate(out iCert), iCert, 0);
            // The template is indexed but its file is missing, so filling it must fail.
            Template(iCert, false);
            string sLeaf = "SX" + iCbs + "X" + iCert + "X" + iItem;
            string[] saAfter = null;
            Ui.Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                Select(f, iItem);
                Ui.Next<frmPrintCertificate>(d =>
                {
                    Print(d, sLeaf, Folder());
                    saAfter = Leaves(d);
                    d.Close();
                });
                Ui.Get<ToolStripMenuItem>(f, "mnuPrintItemRecords").PerformClick();
            });
            Assert.Equal(new[] { sLeaf + " Print Failed" }, saAfter);
            // A failed print is recorded as IS_PRINTED -1, and the leaf's error text mentions the
            // missing file.
            Assert.Equal(-1, Convert.ToInt32(Db.Scalar("SELECT IS_PRINTED FROM CBS_PRINT_DTL WHERE CBS_ID=@p0 AND CERT_NO=@p1", iCbs, sLeaf)));
            DataRow leaf = Leaf(iCbs, iItem, Tools.Print.ItemWise, sLeaf);
            Assert.Equal("Print Failed", leaf["PRINT_STATUS"]);
            Assert.Contains("missing", leaf["ERROR_DESC"].ToString());
        }
    }
}
