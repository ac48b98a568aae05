using System;
using System.Windows.Forms;
using CertificationBreakdownStructure;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

namespace CBS.Tests
{
    /// <summary>The main window's own jobs, driven through its controls on a CBS the test writes.</summary>
    public class MainWindowTests
    {
        static frmCBSMain Open(int iCbs)
        {
            frmCBSMain f = (frmCBSMain)Program.CreateScreen(ref Db.Session, new[] { iCbs.ToString() });
            f.Show();
            Ui.WaitFor(() => f.Visible);
            return f;
        }

        static int Count(TreeListNodes nodes)
        {
            int n = 0;
            foreach (TreeListNode node in nodes) n += 1 + Count(node.Nodes);
            return n;
        }

        [Fact]
        public void Opening_a_CBS_shows_its_header_and_its_tree()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iLevel = Db.Node(iCbs, iRoot, 0, "0001.0001", "Area 1");
            int iCert;
            Db.Item(iCbs, iLevel, "0001.0001.0001", Db.ClassWithCertificate(out iCert), iCert, 0);
            Ui.Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                TreeList tree = Ui.Get<TreeList>(f, "xtlLevels");
                Assert.Equal("T" + iCbs, Ui.Get<TextBox>(f, "txtCBSName").Text);
                Assert.Equal(3, Count(tree.Nodes));
                Assert.NotNull(tree.FindNodeByFieldValue("NODE_ID", iLevel));
            });
        }
    }
}
