/*
 * Drives the main window's level, plan and group-certificate actions end to end and checks the
 * rows they leave in the CBS tables. Each test seeds a fresh CBS through Db and renumbers the
 * seeded levels. Inside Ui.Run it opens the window for editing, selects a node, and writes the
 * dialog and message steps before the nav bar click that triggers them. After the UI block it
 * reads CBS_LEVELS, CBS_ITEM_CERTIFICATES or CBS_NODE_CERTIFICATES back and compares whole rows,
 * so expected arrays must match the selected columns in order and type.
 */
using System;
using System.Windows.Forms;
using CertificationBreakdownStructure;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

namespace CBS.Tests
{
    /// <summary>Levels, plans and group certificates, each run from the main window's Levels nav bar.</summary>
    public class PlanTests
    {
        /// <summary>Numbers the levels of the seeded nodes as the program does (root 1, its children 2...).</summary>
        static void LevelNumbers(int iCbs)
        {
            // Every node of the CBS gets one more than the number of dots in its code: "0001.0001"
            // is 9 characters and 8 without dots, so level 2.
            Db.Query("UPDATE CBS_LEVELS SET NODE_LEVEL_NO=LENGTH(NODE_CODE)-LENGTH(REPLACE(NODE_CODE,'.',''))+1 WHERE CBS_ID=@p0", iCbs);
        }

        /// <summary>A certificate type for groups (CERT_ITEM_TYPE 1); returns its id.</summary>
        static int GroupCertificate()
        {
            int iCert = Db.NextId("NEXT_CERT_ID");
            // The code and name are both "G" followed by the id, so certificate 7 is stored as G7.
            Db.Query("INSERT INTO CBS_CERTIFICATES_MSTR (CERT_ID, CERT_CODE, CERT_NAME, CERT_ITEM_TYPE) VALUES (@p0, @p1, @p1, 1)", iCert, "G" + iCert);
            return iCert;
        }

        /// <summary>
        /// Runs the main window action behind the named nav bar item, such as nbiAddLevel or
        /// nbiGroupRecords.
        /// </summary>
        static void Click(frmCBSMain f, string sItem)
        {
            Ui.Get<NavBarItem>(f, sItem).PerformClick();
        }

        /// <summary>
        /// Searches the main window's xtlLevels tree for a node whose sField column equals oValue;
        /// FindNodeByFieldValue returns null when none matches, which the NotNull checks depend on.
        /// </summary>
        static TreeListNode Node(frmCBSMain f, string sField, object oValue)
        {
            return Ui.Get<TreeList>(f, "xtlLevels").FindNodeByFieldValue(sField, oValue);
        }

        /// <summary>
        /// COUNT(*) arrives as a provider-specific integer, so it is widened to long to compare
        /// with literals like 0L; a query with no rows yields null, which Convert turns into 0.
        /// </summary>
        static long Count(string sSql, params object[] oArgs)
        {
            return Convert.ToInt64(Db.Scalar(sSql, oArgs));
        }

        [Fact]
        public void Add_level_adds_a_level_and_a_group_under_the_selected_level()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            LevelNumbers(iCbs);
            Ui.Run(() =>
            {
                frmCBSMain f = MainWindowTests.OpenForEdit(iCbs);
                MainWindowTests.Select(f, iRoot);
                Ui.Next<frmAddLevel>(d =>
                {
                    Ui.Get<TextBox>(d, "txtLevel").Text = "Block A";
                    Ui.Get<Button>(d, "btnSave").PerformClick();   // save and stay for the next
                    Ui.Get<RadioButton>(d, "rdbGroup").Checked = true;
                    Ui.Get<TextBox>(d, "txtLevel").Text = "Pumps";
                    Ui.Get<Button>(d, "btnOK").PerformClick();
                });
                Ui.Answer(DialogResult.OK);
                Ui.Answer(DialogResult.OK);
                Click(f, "nbiAddLevel");
                // Both saved entries get the next free four-digit suffix under the root code 0001,
                // in the order they were saved.
                Assert.NotNull(Node(f, "NODE_CODE", "0001.0001"));
                Assert.NotNull(Node(f, "NODE_CODE", "0001.0002"));
            });
            var dt = Db.Query("SELECT NODE_CODE, NODE_NAME, NODE_TYPE, NODE_STRING, NODE_LEVEL_NO, SL_NO FROM CBS_LEVELS WHERE PARENT_NODE_ID=@p0 AND CBS_ID=@p1 ORDER BY NODE_CODE", iRoot, iCbs);
            Assert.Equal(2, dt.Rows.Count);
            // NODE_STRING joins the root name "T" plus the CBS id to the new name with "-->";
            // NODE_TYPE 0 is the level and 1 the group picked by rdbGroup, and SL_NO follows save
            // order.
            Assert.Equal(new object[] { "0001.0001", "Block A", 0, "T" + iCbs + "-->Block A", 2, 1 }, dt.Rows[0].ItemArray);
            Assert.Equal(new object[] { "0001.0002", "Pumps", 1, "T" + iCbs + "-->Pumps", 2, 2 }, dt.Rows[1].ItemArray);
            // The root's SUB_LEVEL_MAX_COUNT ends at 2, one for each child added.
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT SUB_LEVEL_MAX_COUNT FROM CBS_LEVELS WHERE NODE_ID=@p0", iRoot)));
        }

        [Fact]
        public void Under_a_level_holding_items_only_a_group_is_added_and_a_group_name_may_not_repeat()
        {
            int iRoot, iCert;
            int iCbs = Db.NewCbs(out iRoot);
            // The root already holds an item at 0001.0001 and a group Valves at 0001.0002; the
            // count is set to 2 to match, so the next code issued is 0001.0003.
            Db.Item(iCbs, iRoot, "0001.0001", Db.ClassWithCertificate(out iCert), iCert, 0);
            Db.Node(iCbs, iRoot, 1, "0001.0002", "Valves");
            Db.Query("UPDATE CBS_LEVELS SET SUB_LEVEL_MAX_COUNT=2 WHERE NODE_ID=@p0", iRoot);
            LevelNumbers(iCbs);
            Ui.Run(() =>
            {
                frmCBSMain f = MainWindowTests.OpenForEdit(iCbs);
                MainWindowTests.Select(f, iRoot);
                Ui.Next<frmAddLevel>(d =>
                {
                    // With items under the selected level, the dialog opens with group chosen and
                    // the type panel disabled.
                    Assert.True(Ui.Get<RadioButton>(d, "rdbGroup").Checked);
                    Assert.False(Ui.Get<Panel>(d, "pnType").Enabled);
                    Ui.Get<TextBox>(d, "txtLevel").Text = "Valves";
                    Ui.Get<Button>(d, "btnOK").PerformClick();      // refused: M_4146
                    // The refused name leaves the dialog open, so a second name can be tried in
                    // the same dialog.
                    Assert.True(d.Visible);
                    Ui.Get<TextBox>(d, "txtLevel").Text = "Motors";
                    Ui.Get<Button>(d, "btnOK").PerformClick();
                });
                Ui.Answer(DialogResult.OK);
                Ui.Answer(DialogResult.OK);
                Click(f, "nbiAddLevel");
                Assert.Equal("M_4146", Ui.Messages[0]);
                Assert.NotNull(Node(f, "NODE_CODE", "0001.0003"));
            });
            // Motors is stored as a group (type 1), and Valves still occurs once, so the refused
            // save wrote no row.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT NODE_TYPE FROM CBS_LEVELS WHERE CBS_ID=@p0 AND NODE_NAME='Motors'", iCbs)));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM CBS_LEVELS WHERE CBS_ID=@p0 AND NODE_NAME='Valves'", iCbs));
        }

        [Fact]
        public void A_plan_is_created_under_a_level_and_then_viewed()
        {
            int iRoot, iCert;
            int iCbs = Db.NewCbs(out iRoot);
            int iClass = Db.ClassWithCertificate(out iCert);
            // a second certificate, one for the whole class (several items, no group characteristic)
            int iClassCert = Db.NextId("NEXT_CERT_ID");
            Db.Query("INSERT INTO CBS_CERTIFICATES_MSTR (CERT_ID, CERT_CODE, CERT_NAME) VALUES (@p0, @p1, @p1)", iClassCert, "C" + iClassCert);
            // Unlike the first link, this one has CERT_REFERENCE_TYPE 1, GROUP_CHAR_ID 0 and
            // sequence 2.
            Db.Query("INSERT INTO CBS_CERTIFICATE_ICLASS_LINK (CERT_ICLASS_LINK_ID, ITEM_CLASS_ID, CERT_ID, CERT_REFERENCE_TYPE, GROUP_CHAR_ID, SEQUENCE_NO, WEIGHTAGE) VALUES (@p0, @p1, @p2, 1, 0, 2, 1)",
                Db.NextId("NEXT_CERT_ICLASS_LINK_ID"), iClass, iClassCert);
            // Declared outside the lambda so the plan id found in the tree can be used in the
            // queries after Ui.Run.
            int iPlan = 0;
            LevelNumbers(iCbs);
            Ui.Run(() =>
            {
                frmCBSMain f = MainWindowTests.OpenForEdit(iCbs);
                MainWindowTests.Select(f, iRoot);
                Ui.Next<frmCreatePlan>(d =>
                {
                    Ui.Get<TextBox>(d, "txtPlanName").Text = "Plan A";
                    Ui.Get<ComboBox>(d, "cboItemClass").SelectedValue = iClass;
                    foreach (string sItem in new[] { "Pump 1", "Pump 2" })
                    {
                        Ui.Get<TextBox>(d, "txtItemName").Text = sItem;
                        Ui.Get<Button>(d, "btnAddItem").PerformClick();
                    }
                    Ui.Get<Button>(d, "btnOK").PerformClick();
                });
                Ui.Answer(DialogResult.OK);
                Click(f, "nbiCreatePlan");
                // The plan takes the first child code under the root and shows its two items as
                // children.
                TreeListNode plan = Node(f, "NODE_CODE", "0001.0001");
                Assert.NotNull(plan);
                Assert.Equal(2, plan.Nodes.Count);
                iPlan = Convert.ToInt32(plan["NODE_ID"]);

                // Selecting the plan and viewing it reopens frmCreatePlan filled from the saved
                // rows, with adding items disabled.
                MainWindowTests.Select(f, iPlan);
                Ui.Next<frmCreatePlan>(d =>
                {
                    Assert.Equal("Plan A", Ui.Get<TextBox>(d, "txtPlanName").Text);
                    Assert.Equal(iClass, Convert.ToInt32(Ui.Get<ComboBox>(d, "cboItemClass").SelectedValue));
                    TreeList items = Ui.Get<TreeList>(d, "xtlItems");
                    Assert.Equal(2, items.Nodes.Count);
                    Assert.Equal("Pump 2", items.Nodes[1]["NODE_NAME"]);
                    Assert.False(Ui.Get<Button>(d, "btnAddItem").Enabled);
                    Ui.Get<Button>(d, "btnOK").PerformClick();
                });
                Click(f, "nbiViewPlan");
            });
            var dtPlan = Db.Query("SELECT NODE_TYPE, NODE_NAME, NODE_LEVEL_NO, SUB_LEVEL_MAX_COUNT FROM CBS_LEVELS WHERE NODE_ID=@p0", iPlan);
            // The plan is stored as a level (type 0) at level 2, with a count of 2 for its two
            // items.
            Assert.Equal(new object[] { 0, "Plan A", 2, 2 }, dtPlan.Rows[0].ItemArray);
            var dt = Db.Query("SELECT L.NODE_CODE, L.NODE_TYPE, L.NODE_STRING, L.NODE_LEVEL_NO, D.ITEM_CLASS_ID FROM CBS_LEVELS L " +
                "JOIN CBS_ITEM_DETAILS D ON D.ITEM_ID=L.NODE_ID WHERE L.PARENT_NODE_ID=@p0 AND L.CBS_ID=@p1 ORDER BY L.SL_NO", iPlan, iCbs);
            Assert.Equal(2, dt.Rows.Count);
            // The second item's code extends the plan's code, and its path ends in "Plan A-->Pump
            // 2".
            Assert.Equal(new object[] { "0001.0001.0002", 2, "T" + iCbs + "-->Plan A-->Pump 2", 3, iClass }, dt.Rows[1].ItemArray);
            // Each item has the class's certificates, numbered as the Excel import numbers them.
            int iItem = iPlan + 2;
            // The test relies on node ids being taken one after another for the plan, Pump 1 and
            // Pump 2, so iPlan + 2 is Pump 2.
            var certs = Db.Query("SELECT CERT_ID, CERT_CATEGORY, CERT_NO, USER_CERT_NO, CERT_STATUS FROM CBS_ITEM_CERTIFICATES WHERE ITEM_ID=@p0 ORDER BY CERT_CATEGORY", iItem);
            Assert.Equal(2, certs.Rows.Count);
            // With CBS 5, certificate 7 and item 12, the per-item certificate (category 0) is
            // numbered "SX5X7X12", with user number "S5712 (C7)".
            Assert.Equal(new object[] { iCert, 0, "SX" + iCbs + "X" + iCert + "X" + iItem, "S" + iCbs + iCert + iItem + " (C" + iCert + ")", 0 }, certs.Rows[0].ItemArray);
            // The class-wide certificate (category 2) uses the class id where the per-item one
            // uses the item id.
            Assert.Equal(new object[] { iClassCert, 2, "MX" + iCbs + "X" + iClassCert + "X" + iClass, "M" + iCbs + iClassCert + iClass + " (C" + iClassCert + ")", 0 }, certs.Rows[1].ItemArray);
            // The root's count is 1, the plan being its only child.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT SUB_LEVEL_MAX_COUNT FROM CBS_LEVELS WHERE NODE_ID=@p0", iRoot)));
        }

        [Fact]
        public void The_main_window_refuses_a_second_plan_a_plan_view_without_items_and_group_records_on_a_level()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iLevel = Db.Node(iCbs, iRoot, 0, "0001.0001", "Area 1");
            LevelNumbers(iCbs);
            Ui.Run(() =>
            {
                frmCBSMain f = MainWindowTests.OpenForEdit(iCbs);
                MainWindowTests.Select(f, iRoot);
                Ui.Answer(DialogResult.OK);
                Click(f, "nbiCreatePlan");
                MainWindowTests.Select(f, iLevel);
                Ui.Answer(DialogResult.OK);
                Click(f, "nbiViewPlan");
                Ui.Answer(DialogResult.OK);
                Click(f, "nbiGroupRecords");
                // One message per refused click, in click order: create plan on the root, then
                // view plan and group records on the level Area 1.
                Assert.Equal(new[] { "M_4533", "M_4013", "M_4532" }, Ui.Messages);
            });
        }

        [Fact]
        public void Group_records_assign_certificates_to_a_group_and_remove_them_again()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iGroup = Db.Node(iCbs, iRoot, 1, "0001.0001", "Pumps");
            int iCert = GroupCertificate();
            // Ticks the group certificate's ICHK cell and confirms; the same steps assign it the
            // first time and remove it the second.
            Action<frmSelectCertificate> tick = d =>
            {
                TreeList certs = Ui.Get<TreeList>(d, "xtlCertificate");
                Ui.ClickCell(certs, certs.FindNodeByFieldValue("CERT_ID", iCert), certs.Columns["ICHK"]);
                Ui.Get<ToolStripButton>(d, "tsmbtnSelect").PerformClick();
            };
            LevelNumbers(iCbs);
            Ui.Run(() =>
            {
                frmCBSMain f = MainWindowTests.OpenForEdit(iCbs);
                MainWindowTests.Select(f, iGroup);
                Ui.Next(tick);
                Ui.Answer(DialogResult.OK);
                Click(f, "nbiGroupRecords");
                // A group certificate is numbered "LGX", CBS id, certificate id and group node id
                // joined by "X": CBS 5, certificate 7, group 9 gives "LGX5X7X9".
                Assert.Equal("LGX" + iCbs + "X" + iCert + "X" + iGroup,
                    Db.Scalar("SELECT CERT_NO FROM CBS_NODE_CERTIFICATES WHERE NODE_ID=@p0 AND CBS_ID=@p1", iGroup, iCbs));

                // the view shows the group's certificate ticked and changes nothing
                MainWindowTests.Select(f, iGroup);
                Ui.Next<frmSelectCertificate>(d =>
                {
                    TreeList certs = Ui.Get<TreeList>(d, "xtlCertificate");
                    Assert.Equal(1, Convert.ToInt32(certs.FindNodeByFieldValue("CERT_ID", iCert)["ICHK"]));
                    Assert.False(certs.Enabled);
                    Ui.Get<ToolStripButton>(d, "tsmbtnClose").PerformClick();
                });
                Click(f, "nbiViewPlan");

                // Ticking the already assigned certificate again and confirming removes its row
                // while the group node stays in the tree.
                MainWindowTests.Select(f, iGroup);
                Ui.Next(tick);
                Ui.Answer(DialogResult.OK);
                Click(f, "nbiGroupRecords");
                Assert.NotNull(Node(f, "NODE_ID", iGroup));
                Assert.True(f.Enabled);   // the dialog gave the main window back
                Assert.Equal(0L, Count("SELECT COUNT(*) FROM CBS_NODE_CERTIFICATES WHERE NODE_ID=@p0", iGroup));

                // select-all ticked and cleared assigns nothing; ticked, it assigns the certificate
                foreach (int iClicks in new[] { 2, 1 })
                {
                    MainWindowTests.Select(f, iGroup);
                    Ui.Next<frmSelectCertificate>(d =>
                    {
                        // Two clicks tick and then clear select-all, one click leaves it ticked.
                        for (int i = 0; i < iClicks; i++) Ui.Call(Ui.Get<CheckBox>(d, "chkSelectAll"), "OnClick", EventArgs.Empty);
                        Ui.Get<ToolStripButton>(d, "tsmbtnSelect").PerformClick();
                    });
                    // Only the pass that assigns the certificate expects a message.
                    if (iClicks == 1) Ui.Answer(DialogResult.OK);
                    Click(f, "nbiGroupRecords");
                    // One row is expected after a single select-all click and none after two.
                    Assert.Equal(iClicks == 1, Count("SELECT COUNT(*) FROM CBS_NODE_CERTIFICATES WHERE NODE_ID=@p0 AND CERT_ID=@p1", iGroup, iCert) == 1);
                }
            });
        }

        [Fact]
        public void Group_plan_ticks_new_certificates_and_unplans_only_those_not_issued()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iNew = Db.Node(iCbs, iRoot, 1, "0001.0001", "G new");
            int iOpen = Db.Node(iCbs, iRoot, 1, "0001.0002", "G open");
            int iIssued = Db.Node(iCbs, iRoot, 1, "0001.0003", "G issued");
            int iCert = GroupCertificate();
            // G open has the certificate planned with status 0 and G issued with status 2; G new
            // has no row yet.
            Db.Query("INSERT INTO CBS_NODE_CERTIFICATES (CBS_ID, NODE_ID, CERT_ID, CERT_STATUS) VALUES (@p0, @p1, @p2, 0), (@p0, @p3, @p2, 2)", iCbs, iOpen, iCert, iIssued);
            LevelNumbers(iCbs);
            Ui.Run(() =>
            {
                frmCBSMain f = MainWindowTests.OpenForEdit(iCbs);
                Ui.Next<frmGroupPlan>(d =>
                {
                    TreeList plan = Ui.Get<TreeList>(d, "tlGroupPlan");
                    // select-all ticked and cleared after a click on the id column leaves the ids alone
                    Ui.ClickCell(plan, plan.FindNodeByFieldValue("NODE_ID", iOpen), plan.Columns["NODE_ID"]);
                    // Two select-all clicks leave the boxes as they were before the id-column
                    // click.
                    foreach (int iClick in new[] { 0, 1 }) Ui.Call(Ui.Get<CheckBox>(d, "chkSelectAll"), "OnClick", EventArgs.Empty);
                    foreach (int iNode in new[] { iNew, iOpen, iIssued })
                        Ui.ClickCell(plan, plan.FindNodeByFieldValue("NODE_ID", iNode), plan.Columns["G" + iCert]);
                    // After its cell is clicked, the issued group's certificate is still ticked.
                    Assert.Equal(1, Convert.ToInt32(plan.FindNodeByFieldValue("NODE_ID", iIssued)["G" + iCert]));
                    Ui.Get<Button>(d, "btnOK").PerformClick();
                });
                Ui.Answer(DialogResult.OK);
                Click(f, "nbiAssignCertGroup");
                // Saving the plan raises only M_3113.
                Assert.Equal(new[] { "M_3113" }, Ui.Messages);
            });
            var dt = Db.Query("SELECT NODE_ID, CERT_STATUS, CERT_NO FROM CBS_NODE_CERTIFICATES WHERE CBS_ID=@p0 AND CERT_ID=@p1 ORDER BY NODE_ID", iCbs, iCert);
            // G new gains a status 0 row with a generated number, G open's row is gone and G
            // issued's row remains; ordering by NODE_ID puts G new first, since its id was taken
            // earlier.
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal(new object[] { iNew, 0, "LGX" + iCbs + "X" + iCert + "X" + iNew }, dt.Rows[0].ItemArray);
            Assert.Equal(iIssued, dt.Rows[1]["NODE_ID"]);
        }
    }
}
