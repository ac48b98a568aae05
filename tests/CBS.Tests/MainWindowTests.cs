/*
 * Opens the main window on a CBS that each test writes first, drives its toolbar, nav bar, tree
 * and menus, and checks both the controls and the stored rows. Open, OpenForEdit and Select are
 * shared with the Excel tests, so the order there is the same: create and show the window,
 * optionally take the edit lock, then focus and select tree nodes by NODE_ID. Most checks of
 * stored rows run after the UI run returns. The lock tests read LOCKED_BY through LockedBy, and
 * Rows counts CBS_LEVELS rows for a given condition.
 */
using System;
using System.Windows.Forms;
using CertificationBreakdownStructure;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraNavBar;
using Xunit;

namespace CBS.Tests
{
    /// <summary>The main window's own jobs, driven through its controls on a CBS the test writes.</summary>
    public class MainWindowTests
    {
        /// <summary>The main window on CBS iCbs, as the start opens it.</summary>
        internal static frmCBSMain Open(int iCbs)
        {
            // The screen is built the way the program's start builds it, from the CBS id given as
            // a string argument, and is shown before returning.
            frmCBSMain f = (frmCBSMain)Program.CreateScreen(ref Db.Session, new[] { iCbs.ToString() });
            f.Show();
            Ui.WaitFor(() => f.Visible);
            return f;
        }

        /// <summary>The main window on CBS iCbs, locked for editing through its Edit button.</summary>
        internal static frmCBSMain OpenForEdit(int iCbs)
        {
            frmCBSMain f = Open(iCbs);
            // Clicking Edit records the session's login as the lock holder; when another login
            // already holds the lock, the lock stays with that login, as the lock test checks.
            Ui.Get<ToolStripButton>(f, "tsbEdit").PerformClick();
            return f;
        }

        /// <summary>Focuses and selects the tree node of NODE_ID iNode, as a click on it does.</summary>
        internal static void Select(frmCBSMain f, params int[] iNodes)
        {
            TreeList tree = Ui.Get<TreeList>(f, "xtlLevels");
            // The first id becomes the focused node, and every id, the first included, is then
            // added to the selection, so at least one id is required.
            tree.FocusedNode = tree.FindNodeByFieldValue("NODE_ID", iNodes[0]);
            foreach (int iNode in iNodes) tree.Selection.Add(tree.FindNodeByFieldValue("NODE_ID", iNode));
        }

        static string LockedBy(int iCbs)
        {
            // Reads the lock holder as text. A released lock is expected to read "", which is what
            // DBNull.ToString() gives for a NULL column.
            return Db.Scalar("SELECT LOCKED_BY FROM CBS_HEADER WHERE CBS_ID=@p0", iCbs).ToString();
        }

        static int Count(TreeListNodes nodes)
        {
            int n = 0;
            // Counts each node plus all its descendants; a root holding one level that holds one
            // item gives 1 + (1 + 1) = 3.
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
            // ORDER_ID 1 is expected to show as order number ORD-001 in the header.
            Db.Query("UPDATE CBS_HEADER SET ORDER_ID=1 WHERE CBS_ID=@p0", iCbs);
            Ui.Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                TreeList tree = Ui.Get<TreeList>(f, "xtlLevels");
                GroupBox header = Ui.Get<GroupBox>(f, "grpProject");
                Assert.True(header.Visible);
                // Every control in the project group must end within the group's height, so none
                // is clipped at the bottom.
                foreach (Control c in header.Controls) Assert.True(c.Bottom <= header.Height, c.Name + " is cut off");
                Assert.Equal("ORD-001", Ui.Get<TextBox>(f, "txtOrderNo").Text);
                Assert.Equal("T" + iCbs, Ui.Get<TextBox>(f, "txtCBS_NAME").Text);
                Assert.Equal(3, Count(tree.Nodes));
                Assert.NotNull(tree.FindNodeByFieldValue("NODE_ID", iLevel));
            });
        }
    

        [Fact]
        public void Edit_takes_the_lock_and_Save_releases_it()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            Ui.Run(() =>
            {
                frmCBSMain f = OpenForEdit(iCbs);
                // Edit records the current login as the lock holder and disables itself; Save
                // clears the holder to "" and enables Edit again.
                Assert.Equal(Db.Session.LoginName, LockedBy(iCbs));
                Assert.False(Ui.Get<ToolStripButton>(f, "tsbEdit").Enabled);
                Ui.Get<ToolStripButton>(f, "tsbSave").PerformClick();
                Assert.Equal("", LockedBy(iCbs));
                Assert.True(Ui.Get<ToolStripButton>(f, "tsbEdit").Enabled);
            });
        }

        [Fact]
        public void A_lock_held_by_another_user_is_shown_and_an_admin_releases_it()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            // The CBS starts locked by another login, so the Edit click cannot take the lock.
            Db.Query("UPDATE CBS_HEADER SET LOCKED_BY='jsmith', LOCKED_ON='2026/12/01 10:30' WHERE CBS_ID=@p0", iCbs);
            Ui.Run(() =>
            {
                frmCBSMain f = OpenForEdit(iCbs);
                Assert.Equal("jsmith", LockedBy(iCbs));
                Label locked = Ui.Get<Label>(f, "lblLocked");
                Assert.Contains("jsmith", locked.Text);
                // The lock text, naming the holder and the time, must fit the label's width when
                // measured in its font, and the release link must start at or after the label's
                // right edge.
                Assert.True(TextRenderer.MeasureText(locked.Text, locked.Font).Width <= locked.Width, "the lock's time is cut off");
                Assert.False(Ui.Get<ToolStripButton>(f, "tsbSave").Enabled);
                LinkLabel lnk = Ui.Get<LinkLabel>(f, "lnkReleaseLock");
                Assert.True(lnk.Visible);
                Assert.True(locked.Right <= lnk.Left);
                // The link's click handler is invoked directly with null event args, after which
                // the lock is cleared and Edit is enabled.
                Ui.Call(f, "lnkReleaseLock_LinkClicked", lnk, null);
                Assert.Equal("", LockedBy(iCbs));
                Assert.True(Ui.Get<ToolStripButton>(f, "tsbEdit").Enabled);
            });
        }

        [Fact]
        public void Remove_deletes_the_CBS_after_confirmation()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iCert;
            Db.Item(iCbs, iRoot, "0001.0001", Db.ClassWithCertificate(out iCert), iCert, 0);
            Ui.Run(() =>
            {
                frmCBSMain f = OpenForEdit(iCbs);
                // The Yes and OK steps match the two expected messages in order.
                Ui.Answer(DialogResult.Yes);
                Ui.Answer(DialogResult.OK);
                Ui.Get<ToolStripButton>(f, "tsbRemove").PerformClick();
                Assert.Equal(new[] { "M_764", "M_641" }, Ui.Messages);
            });
            // After the run, the header, the levels and the item details of the CBS are all gone.
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM CBS_HEADER WHERE CBS_ID=@p0", iCbs)));
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM CBS_LEVELS WHERE CBS_ID=@p0", iCbs)));
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM CBS_ITEM_DETAILS WHERE CBS_ID=@p0", iCbs)));
        }
    

        static long Rows(string sWhere, params object[] args)
        {
            // sWhere is pasted into the query, while its values go in as @p0, @p1 and further
            // parameters.
            return Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM CBS_LEVELS WHERE " + sWhere, args));
        }

        [Fact]
        public void Delete_removes_an_empty_level_and_an_item_and_refuses_a_level_with_children()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iFull = Db.Node(iCbs, iRoot, 0, "0001.0001", "Full");
            int iEmpty = Db.Node(iCbs, iRoot, 0, "0001.0002", "Empty");
            int iCert;
            int iClass = Db.ClassWithCertificate(out iCert);
            int iKept = Db.Item(iCbs, iFull, "0001.0001.0001", iClass, iCert, 0);
            int iGone = Db.Item(iCbs, iFull, "0001.0001.0002", iClass, iCert, 0);
            Ui.Run(() =>
            {
                frmCBSMain f = OpenForEdit(iCbs);
                // There are three attempts in turn: delete the empty level, remove the item iGone,
                // then delete iFull, which still holds iKept. Each attempt gets Yes, and the help
                // grid met on the last attempt is closed with OK.
                Select(f, iEmpty);
                Ui.Answer(DialogResult.Yes);
                Ui.Get<NavBarItem>(f, "nbiDelete").PerformClick();
                Select(f, iGone);
                Ui.Answer(DialogResult.Yes);
                Ui.Get<NavBarItem>(f, "nbiRemoveItem").PerformClick();
                Select(f, iFull);
                Ui.Answer(DialogResult.Yes);
                Ui.Next<Utilities.frmHelpGrid>(g => Ui.Close(g, DialogResult.OK));
                Ui.Get<NavBarItem>(f, "nbiDelete").PerformClick();
            });
            // The empty level and the removed item are gone, while the level with a child and that
            // child remain.
            Assert.Equal(0L, Rows("NODE_ID IN (@p0, @p1)", iEmpty, iGone));
            Assert.Equal(2L, Rows("NODE_ID IN (@p0, @p1)", iFull, iKept));
        }

        [Fact]
        public void Copied_items_paste_as_new_copies_and_as_references()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iFrom = Db.Node(iCbs, iRoot, 0, "0001.0001", "From");
            int iTo = Db.Node(iCbs, iRoot, 0, "0001.0002", "To");
            int iCert;
            int iItem = Db.Item(iCbs, iFrom, "0001.0001.0001", Db.ClassWithCertificate(out iCert), iCert, 0);
            Ui.Run(() =>
            {
                frmCBSMain f = OpenForEdit(iCbs);
                Select(f, iItem);
                // One copy is pasted twice under To, once as a new node and once as a reference,
                // and each paste is followed by the same message code.
                Ui.Get<NavBarItem>(f, "nbiCopy").PerformClick();
                Select(f, iTo);
                Ui.Answer(DialogResult.OK);
                Ui.Get<NavBarItem>(f, "nbiPasteNew").PerformClick();
                Select(f, iTo);
                Ui.Answer(DialogResult.OK);
                Ui.Get<NavBarItem>(f, "nbiPaste").PerformClick();
                Assert.Equal(new[] { "M_1925", "M_1925" }, Ui.Messages.ToArray());
            });
            // The reference reuses the item's own NODE_ID under To with LINK_REF_TYPE 1. The new
            // copy has its own NODE_ID, LINK_REF_TYPE 0 and the source item's name.
            Assert.Equal(1L, Rows("PARENT_NODE_ID=@p0 AND NODE_ID=@p1 AND LINK_REF_TYPE=1", iTo, iItem));
            object oCopy = Db.Scalar("SELECT NODE_ID FROM CBS_LEVELS WHERE PARENT_NODE_ID=@p0 AND NODE_ID<>@p1 AND LINK_REF_TYPE=0", iTo, iItem);
            Assert.NotNull(oCopy);
            Assert.Equal("Item 0001.0001.0001", Db.Scalar("SELECT NODE_NAME FROM CBS_LEVELS WHERE NODE_ID=@p0", oCopy));
        }
    

        [Fact]
        public void Renaming_a_level_in_the_tree_renames_it_and_the_paths_below()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iLevel = Db.Node(iCbs, iRoot, 0, "0001.0001", "Old");
            // NODE_STRING holds the path of names joined by -->, from T plus the id down to Old
            // and then Child. Renaming Old must rewrite the child's path so that it ends in
            // -->New-->Child.
            Db.Query("UPDATE CBS_LEVELS SET NODE_STRING=@p1 WHERE NODE_ID=@p0", iLevel, "T" + iCbs + "-->Old");
            int iChild = Db.Node(iCbs, iLevel, 0, "0001.0001.0001", "Child");
            Db.Query("UPDATE CBS_LEVELS SET NODE_STRING=@p1 WHERE NODE_ID=@p0", iChild, "T" + iCbs + "-->Old-->Child");
            Ui.Run(() =>
            {
                frmCBSMain f = OpenForEdit(iCbs);
                TreeList tree = Ui.Get<TreeList>(f, "xtlLevels");
                Select(f, iLevel);
                // The tree's click handler is invoked directly after the selection, before the
                // Name column is focused for editing.
                Ui.Call(f, "xtlLevels_Click", tree, EventArgs.Empty);
                var name = Ui.Get<DevExpress.XtraTreeList.Columns.TreeListColumn>(f, "tlcNODE_NAME");
                tree.FocusedColumn = name;
                // An empty name marks the Name column; a good name then clears it.
                tree.ShowEditor();
                // A single space counts as empty, so pressing Enter leaves an error on the column.
                tree.ActiveEditor.Text = " ";
                Ui.Call(tree.ActiveEditor, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.NotEqual("", tree.GetColumnError(name));
                tree.ShowEditor();
                tree.ActiveEditor.Text = "New";
                Ui.Call(tree.ActiveEditor, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.Equal("", tree.GetColumnError(name));
                // Focus moves to the root before the run ends, and the stored name and the child's
                // path are read afterwards.
                tree.FocusedNode = tree.FindNodeByFieldValue("NODE_ID", iRoot);
            });
            Assert.Equal("New", Db.Scalar("SELECT NODE_NAME FROM CBS_LEVELS WHERE NODE_ID=@p0", iLevel));
            Assert.Equal("T" + iCbs + "-->New-->Child", Db.Scalar("SELECT NODE_STRING FROM CBS_LEVELS WHERE NODE_ID=@p0", iChild));
        }

        [Fact]
        public void Find_steps_through_the_matching_nodes_forward_and_back()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iFirst = Db.Node(iCbs, iRoot, 0, "0001.0001", "Pump 1");
            Db.Node(iCbs, iRoot, 0, "0001.0002", "Valve");
            int iSecond = Db.Node(iCbs, iRoot, 0, "0001.0003", "Pump 2");
            Ui.Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                TreeList tree = Ui.Get<TreeList>(f, "xtlLevels");
                // Ctrl+F goes straight to the form's key handler and opens the find panel; the
                // criterion whose text ends with NODE_NAME is then chosen.
                Ui.Call(f, "frmCBSMain_KeyDown", f, new KeyEventArgs(Keys.Control | Keys.F));
                Assert.True(Ui.Get<Panel>(f, "pnlFindNode").Visible);
                ToolStripComboBox criteria = Ui.Get<ToolStripComboBox>(f, "tsmFindCriteria");
                foreach (object o in criteria.Items) if (o.ToString().EndsWith("NODE_NAME")) criteria.SelectedItem = o;
                // The pattern pump% matches Pump 1 and Pump 2 but not Valve, so the search must
                // ignore case.
                Ui.Get<ToolStripComboBox>(f, "tsmFindText").Text = "pump%";
                Func<object> selected = () => tree.Selection[0]["NODE_ID"];
                // Find steps forward through the matches in tree order and Find Previous steps
                // back, each time replacing the selection read at index 0.
                Ui.Get<ToolStripButton>(f, "tsmFind").PerformClick();
                Assert.Equal(iFirst, Convert.ToInt32(selected()));
                Ui.Get<ToolStripButton>(f, "tsmFind").PerformClick();
                Assert.Equal(iSecond, Convert.ToInt32(selected()));
                Ui.Get<ToolStripButton>(f, "tsmFindPrevious").PerformClick();
                Assert.Equal(iFirst, Convert.ToInt32(selected()));
                // A text with no match, after an OK step, gives a message containing "not found".
                Ui.Get<ToolStripComboBox>(f, "tsmFindText").Text = "gate%";
                Ui.Answer(DialogResult.OK);
                Ui.Get<ToolStripButton>(f, "tsmFind").PerformClick();
                Assert.Contains("not found", Ui.Messages[0]);
            });
        }

        [Fact]
        public void Views_expand_collapse_switch_to_the_grid_and_back_and_show_the_legend()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iLevel = Db.Node(iCbs, iRoot, 0, "0001.0001", "Area");
            Db.Node(iCbs, iLevel, 0, "0001.0001.0001", "Room");
            Ui.Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                TreeList tree = Ui.Get<TreeList>(f, "xtlLevels");
                // Collapse all folds the root, expand all opens nested levels too, and collapse on
                // the selected level folds only that level.
                Ui.Get<NavBarItem>(f, "nbiCbsCollapseAll").PerformClick();
                Assert.False(tree.FindNodeByFieldValue("NODE_ID", iRoot).Expanded);
                Ui.Get<NavBarItem>(f, "nbiCbsExpandAll").PerformClick();
                Assert.True(tree.FindNodeByFieldValue("NODE_ID", iLevel).Expanded);
                Select(f, iLevel);
                Ui.Get<NavBarItem>(f, "nbiCollapse").PerformClick();
                Assert.False(tree.FindNodeByFieldValue("NODE_ID", iLevel).Expanded);

                // Group view swaps the tree for the grid, and normal view brings the tree back.
                Ui.Get<ToolStripMenuItem>(f, "tsmGroupView").PerformClick();
                Assert.True(Ui.Get<Control>(f, "grdLevels").Visible);
                Assert.False(tree.Visible);
                Ui.Get<ToolStripMenuItem>(f, "tsmNormalView").PerformClick();
                Assert.True(tree.Visible);

                // The column chooser and the legend each open a window, and each is closed here as
                // soon as it appears.
                Ui.Next<Form>(c => Ui.Close(c, DialogResult.OK));
                Ui.Get<ToolStripMenuItem>(f, "tsmChooseColumns").PerformClick();
                Ui.Next<frmLegends>(l => l.Close());
                Ui.Get<NavBarItem>(f, "nbiLegend").PerformClick();
            });
        }

        [Fact]
        public void Refresh_shows_new_rows_and_Clear_empties_the_window()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            Ui.Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                TreeList tree = Ui.Get<TreeList>(f, "xtlLevels");
                // A level written after the window opened shows only after Refresh.
                int iLater = Db.Node(iCbs, iRoot, 0, "0001.0001", "Later");
                Ui.Get<ToolStripButton>(f, "tsbRefresh").PerformClick();
                Assert.NotNull(tree.FindNodeByFieldValue("NODE_ID", iLater));
                // Clear empties the tree and the name box and enables New.
                Ui.Get<ToolStripButton>(f, "tsbClear").PerformClick();
                Assert.Equal(0, tree.Nodes.Count);
                Assert.Equal("", Ui.Get<TextBox>(f, "txtCBSName").Text);
                Assert.True(Ui.Get<ToolStripButton>(f, "tsbNew").Enabled);
            });
        }
    

        [Fact]
        public void Closing_while_editing_asks_to_save_again_after_Cancel_and_Yes_releases_the_lock()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            Ui.Run(() =>
            {
                frmCBSMain f = (frmCBSMain)Program.CreateScreen(ref Db.Session, new[] { iCbs.ToString() });
                // Unlike Open, the window starts maximized and is not waited for before Edit is
                // clicked.
                f.WindowState = FormWindowState.Maximized;
                f.Show();
                Ui.Get<ToolStripButton>(f, "tsbEdit").PerformClick();
                // Minimize hides the window, and Restore shows it again.
                Ui.Get<ToolStripButton>(f, "tsbMinimize").PerformClick();
                Assert.False(f.Visible);
                Ui.Get<ToolStripButton>(f, "tsbRestore").PerformClick();
                Assert.True(f.Visible);
                // Cancel at the save question keeps the window open. Yes closes it, leaving it
                // disposed or hidden, and the released lock is checked after the run.
                Ui.Answer(DialogResult.Cancel);
                Ui.Get<ToolStripButton>(f, "tsbClose").PerformClick();
                Assert.True(f.Visible);
                Ui.Answer(DialogResult.Yes);
                Ui.Get<ToolStripButton>(f, "tsbClose").PerformClick();
                Assert.True(f.IsDisposed || !f.Visible);
            });
            Assert.Equal("", LockedBy(iCbs));
        }
    }
}
