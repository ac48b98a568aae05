/*
 * Drives the CBS main window (frmCBSMain) the way a user does and checks the results in both the
 * controls and the database tables. Each test seeds rows through Db, then runs the forms inside
 * Ui.Run. A dialog's handler is queued with Ui.Next before the click or nav-bar item that shows
 * it, and Ui.Answer(DialogResult.OK) is set before each OK or Update click that leads to a
 * question. Start and StartEditing open the window, and StartEditing also takes the edit lock.
 * Pick and Tick work the suite's picker grids (dgvRows). DoubleClick and CellButton feed raw mouse
 * calls to DevExpress tree lists at the centre of a cell, so the form's own event handlers run.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CertificationBreakdownStructure;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

namespace CBS.Tests
{
    /// <summary>
    /// Creating, opening and describing a CBS: the New/Properties dialog, the search, the recent list,
    /// the per-class settings and the users, each opened from the main window as a user does.
    /// </summary>
    public class CbsDetailsTests
    {
        /// <summary>
        /// The arguments become the program's arguments; a CBS id as text opens that CBS. Every
        /// test that calls Start with no argument first queues a frmCBSDetails handler, so the
        /// window opened without an id is expected to show that dialog.
        /// </summary>
        static frmCBSMain Start(params string[] args)
        {
            frmCBSMain f = (frmCBSMain)Program.CreateScreen(ref Db.Session, args);
            f.Show();
            // Waits until the window reports Visible, so that later lookups by control name find a
            // shown form.
            Ui.WaitFor(() => f.Visible);
            return f;
        }

        /// <summary>The main window on CBS iCbs with its edit lock taken (tsbEdit).</summary>
        static frmCBSMain StartEditing(int iCbs)
        {
            frmCBSMain f = Start(iCbs.ToString());
            // After this click, tsbSave being enabled is taken as the sign that the lock was
            // granted. A refused lock therefore fails here with a named reason, not later in a
            // form.
            Ui.Get<ToolStripButton>(f, "tsbEdit").PerformClick();
            Assert.True(Ui.Get<ToolStripButton>(f, "tsbSave").Enabled, "edit lock not taken");
            return f;
        }

        /// <summary>
        /// Controls.Find with searchAllChildren true searches the whole control tree and the first
        /// match is used. It is used for picker forms that are known only as Form, and the assert
        /// names the missing control instead of failing on an index.
        /// </summary>
        static T Find<T>(Control parent, string sName) where T : Control
        {
            Control[] found = parent.Controls.Find(sName, true);
            Assert.True(found.Length > 0, sName + " not found");
            return (T)found[0];
        }

        /// <summary>In a suite picker (a grid over a table), picks the rows whose sColumn is one of the values and presses OK.</summary>
        static void Pick(Form picker, string sColumn, params object[] values)
        {
            // The grid's selection is cleared first, so only the rows whose value matches end up
            // selected.
            DataGridView grid = Find<DataGridView>(picker, "dgvRows");
            grid.ClearSelection();
            foreach (DataGridViewRow row in grid.Rows)
                foreach (object v in values)
                    if (((DataRowView)row.DataBoundItem)[sColumn].ToString() == v.ToString())
                    {
                        // The current cell is moved only while it isn't already on a selected row.
                        // For values 3 and 5, the row of 3 becomes current and selected, and the
                        // row of 5 is then only added to the selection.
                        if (grid.CurrentCell == null || !grid.CurrentCell.Selected) grid.CurrentCell = row.Cells[0];
                        row.Selected = true;
                    }
            Find<Button>(picker, "btnOK").PerformClick();
        }

        /// <summary>A left double-click on a cell of a tree list, as the mouse sends it.</summary>
        static void DoubleClick(TreeList tree, TreeListNode node, string sField, bool bShift = false)
        {
            // The point is the centre of the cell's bounds, so the hit test lands on that node and
            // column.
            Rectangle r = tree.GetCellBounds(node, tree.Columns[sField]);
            Point p = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
            // The Shift key-down is sent before the clicks, so the tree's key handling has Shift
            // pressed when the double-click arrives.
            if (bShift) Ui.Call(tree, "OnKeyDown", new KeyEventArgs(Keys.ShiftKey | Keys.Shift));
            // The sequence follows a real double-click: a single down/up, then a second down with
            // a click count of 2, the double-click itself, and the final up.
            Ui.Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            Ui.Call(tree, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            Ui.Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 2, p.X, p.Y, 0));
            Ui.Call(tree, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, p.X, p.Y, 0));
            Ui.Call(tree, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 2, p.X, p.Y, 0));
        }

        /// <summary>A click on a cell of a tree list (scrolled into view), then on the button of the editor it opens.</summary>
        static void CellButton(TreeList tree, TreeListNode node, string sField)
        {
            // The node is focused first so that its cell can be reached. The single click at the
            // cell's centre opens the column's in-place editor.
            tree.FocusedNode = node;
            Rectangle r = tree.GetCellBounds(node, tree.Columns[sField]);
            Point p = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
            Ui.Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            Ui.Call(tree, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            // Without an active editor the click didn't reach an editable cell, and the button
            // search below would have nothing to search.
            Assert.NotNull(tree.ActiveEditor);
            // The first Button among the editor's child controls is pressed. This is what opens
            // the picker queued by the caller. If there is no button, the assert below fails and
            // names the field.
            foreach (Control c in tree.ActiveEditor.Controls)
                if (c is Button) { ((Button)c).PerformClick(); return; }
            Assert.True(false, "no button in the editor of " + sField);
        }

        /// <summary>
        /// Only sets the three text boxes. Pressing OK is left to the test, so the dialog's checks
        /// run on these values.
        /// </summary>
        static void Fill(frmCBSDetails d, string sRef, string sName, string sRemarks)
        {
            Ui.Get<TextBox>(d, "txtCBSRefNo").Text = sRef;
            Ui.Get<TextBox>(d, "txtCBSName").Text = sName;
            Ui.Get<TextBox>(d, "txtRemarks").Text = sRemarks;
        }

        [Fact]
        public void A_new_CBS_made_from_the_start_is_written_with_the_order_team_and_shown()
        {
            // The tick count makes the reference unique in each run, so the later lookup by
            // CBS_REF_NO finds only this run's row.
            string sRef = "NEW-" + DateTime.Now.Ticks;
            Ui.Run(() =>
            {
                Ui.Next<frmCBSDetails>(d =>
                {
                    Fill(d, sRef, "New structure", "made by a test");
                    // The picker handler is queued before btnOrder opens the picker, and it picks
                    // the order whose ORDER_NO is ORD-001.
                    Ui.Next(picker => Pick(picker, "ORDER_NO", "ORD-001"));
                    Ui.Get<Button>(d, "btnOrder").PerformClick();
                    Assert.Equal("ORD-001", Ui.Get<TextBox>(d, "txtOrderNo").Text);
                    Ui.Answer(DialogResult.OK);
                    Ui.Get<Button>(d, "btnOK").PerformClick();
                });
                // With no id, the window first shows the New dialog that the handler above fills
                // and confirms.
                frmCBSMain f = Start();
                Assert.True(f.Enabled, "the dialog left the main window disabled");
                Assert.True(Ui.Get<ToolStripButton>(f, "tsbRefresh").Enabled);
                int iCbs = Convert.ToInt32(Db.Scalar("SELECT CBS_ID FROM CBS_HEADER WHERE CBS_REF_NO=@p0", sRef));
                // On failure, the assert message joins every message the UI showed, which explains
                // why no header row was written.
                Assert.True(iCbs > 0, string.Join(" | ", Ui.Messages));
                DataRow header = Db.Query("SELECT * FROM CBS_HEADER WHERE CBS_ID=@p0", iCbs).Rows[0];
                Assert.Equal("New structure", header["CBS_NAME"]);
                // ORD-001 is expected to be stored as ORDER_ID 1 in the seeded orders.
                Assert.Equal(1, Convert.ToInt32(header["ORDER_ID"]));
                // The root level is the row with PARENT_NODE_ID -1 and NODE_CODE 0001, and it
                // takes the CBS reference as its name.
                Assert.Equal(sRef, Db.Scalar("SELECT NODE_NAME FROM CBS_LEVELS WHERE CBS_ID=@p0 AND PARENT_NODE_ID=-1 AND NODE_CODE='0001'", iCbs));
                DataTable users = Db.Query("SELECT LOGIN_NAME, CBS_PERMISSION FROM CBS_RESOURCES WHERE CBS_ID=@p0 ORDER BY LOGIN_NAME", iCbs);
                // Ordering by LOGIN_NAME makes the joined "login:permission" text stable. Here the
                // creator is expected to get 1 and the order's team (jsmith, mlee) to get 0.
                Assert.Equal("admin:1 jsmith:0 mlee:0", string.Join(" ", Array.ConvertAll(users.Select(), r => r[0] + ":" + r[1])));
                Assert.Equal(sRef, Ui.Get<TextBox>(f, "txtCBSRefNo").Text);
                Assert.Equal("ORD-001", Ui.Get<TextBox>(f, "txtOrderNo").Text);
                Assert.Equal(1, Ui.Get<TreeList>(f, "xtlLevels").Nodes.Count);
            });
        }

        [Fact]
        public void The_new_CBS_dialog_refuses_a_missing_reference_or_name()
        {
            // The header count is taken before the test so that it can be shown that no row was
            // added.
            int iBefore = Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM CBS_HEADER"));
            Ui.Run(() =>
            {
                Ui.Next<frmCBSDetails>(d =>
                {
                    // First an empty reference, then an empty name. After each OK the dialog must
                    // refuse and stay open, checked by Visible before Cancel.
                    Fill(d, "", "Name", "");
                    Ui.Answer(DialogResult.OK);
                    Ui.Get<Button>(d, "btnOK").PerformClick();
                    Fill(d, "REF-X", "", "");
                    Ui.Answer(DialogResult.OK);
                    Ui.Get<Button>(d, "btnOK").PerformClick();
                    Assert.True(d.Visible);
                    Ui.Get<Button>(d, "btnCancel").PerformClick();
                });
                frmCBSMain f = Start();
                // After Cancel the window has no CBS loaded: the tree is empty, and Open stays
                // available.
                Assert.Equal(0, Ui.Get<TreeList>(f, "xtlLevels").Nodes.Count);
                Assert.True(Ui.Get<ToolStripSplitButton>(f, "tsbOpen").Enabled);
            });
            // The messages are checked after Ui.Run, once every dialog has closed.
            Assert.Contains("Please specify valid CRMS Reference Number.", Ui.Messages);
            Assert.Contains("Please specify valid CRMS name", Ui.Messages);
            Assert.Equal(iBefore, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM CBS_HEADER")));
        }

        [Fact]
        public void Properties_update_the_header_and_the_root_level_and_show_them()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iLevel = Db.Node(iCbs, iRoot, 0, "0001.0001", "Area");
            Db.Query("UPDATE CBS_LEVELS SET NODE_STRING=@p0 WHERE NODE_ID=@p1", "T" + iCbs + "\\Area", iLevel);
            string sRef = "R" + iCbs;
            Ui.Run(() =>
            {
                frmCBSMain f = StartEditing(iCbs);
                Ui.Next<frmCBSDetails>(d =>
                {
                    Assert.Equal("T" + iCbs, Ui.Get<TextBox>(d, "txtCBSRefNo").Text);
                    Fill(d, sRef, "Renamed", "line 1\r\nline 2");
                    Ui.Next(picker => Pick(picker, "ORDER_NO", "ORD-001"));
                    Ui.Get<Button>(d, "btnOrder").PerformClick();
                    Ui.Answer(DialogResult.OK);
                    Ui.Get<Button>(d, "btnOK").PerformClick();
                });
                // tsbMoreInfo opens the Properties dialog handled above while the edit lock is
                // held, so the fields can be edited.
                Ui.Get<ToolStripButton>(f, "tsbMoreInfo").PerformClick();
                Assert.True(f.Enabled, "the dialog left the main window disabled");
                Assert.Equal("Renamed", Ui.Get<TextBox>(f, "txtCBSName").Text);
                Assert.Equal("ORD-001", Ui.Get<TextBox>(f, "txtOrderNo").Text);

                // Shown again through the nav bar's Properties, read-only once the lock is given back.
                Ui.Get<ToolStripButton>(f, "tsbSave").PerformClick();
                Ui.Next<frmCBSDetails>(d =>
                {
                    Assert.Equal(sRef, Ui.Get<TextBox>(d, "txtCBSRefNo").Text);
                    Assert.Equal("line 1\r\nline 2", Ui.Get<TextBox>(d, "txtRemarks").Text);
                    Assert.False(Ui.Get<GroupBox>(d, "groupBox1").Enabled);
                    Assert.False(Ui.Get<Button>(d, "btnOrder").Enabled);
                    Ui.Get<Button>(d, "btnOK").PerformClick();
                });
                Ui.Get<NavBarItem>(f, "nbiProperties").PerformClick();
            });
            DataRow header = Db.Query("SELECT * FROM CBS_HEADER WHERE CBS_ID=@p0", iCbs).Rows[0];
            Assert.Equal(sRef, header["CBS_REF_NO"]);
            Assert.Equal(1, Convert.ToInt32(header["ORDER_ID"]));
            Assert.Equal(sRef, Db.Scalar("SELECT NODE_NAME FROM CBS_LEVELS WHERE NODE_ID=@p0", iRoot));
            Assert.Equal(sRef + "\\Area", Db.Scalar("SELECT NODE_STRING FROM CBS_LEVELS WHERE NODE_ID=@p0", iLevel));
            // Three resource rows are expected, matching the three logins listed for this order in
            // the first test.
            Assert.Equal(3L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM CBS_RESOURCES WHERE CBS_ID=@p0", iCbs)));
        }

        [Fact]
        public void The_search_finds_a_CBS_and_opens_it_and_the_recent_list_reopens_it()
        {
            // Both CBSs share this prefix, so a search on it finds exactly these two. Only the -B
            // one gets ORDER_ID 1, so adding the order narrows the result to one: hence 2, 1, 2.
            string sKey = "S" + DateTime.Now.Ticks;
            int iRoot, iOther;
            int iCbs = Db.NewCbs(out iRoot);
            int iCbs2 = Db.NewCbs(out iOther);
            Db.Query("UPDATE CBS_HEADER SET CBS_REF_NO=@p0, CBS_NAME=@p0 WHERE CBS_ID=@p1", sKey + "-A", iCbs);
            Db.Query("UPDATE CBS_HEADER SET CBS_REF_NO=@p0, CBS_NAME=@p0, ORDER_ID=1 WHERE CBS_ID=@p1", sKey + "-B", iCbs2);
            Ui.Run(() =>
            {
                Ui.Next<frmCBSDetails>(d => Ui.Get<Button>(d, "btnCancel").PerformClick());
                frmCBSMain f = Start();
                // The counts are only stored inside the handler and asserted after the window has
                // returned. An assert failing inside the search form would leave it open.
                int iFound = 0, iByOrder = 0, iByName = 0;
                Ui.Next<frmCBSSearch>(s =>
                {
                    TreeList list = Ui.Get<TreeList>(s, "xtlCBS");
                    // Advanced search: the reference prefix, then the order too.
                    Ui.Get<ToolStripButton>(s, "tsbtnAdvanced").PerformClick();
                    Ui.Get<TextBox>(s, "txtCBSRefNo").Text = sKey;
                    Ui.Get<ToolStripButton>(s, "tsbtnSearch").PerformClick();
                    iFound = list.Nodes.Count;
                    Ui.Next(picker => Pick(picker, "ORDER_NO", "ORD-001"));
                    Ui.Get<Button>(s, "btnSelectOrder").PerformClick();
                    Ui.Get<ToolStripButton>(s, "tsbtnSearch").PerformClick();
                    iByOrder = list.Nodes.Count;
                    // Quick search on the CRMS name, then a double-click on the second of the two.
                    Ui.Get<ToolStripButton>(s, "tsbtnAdvanced").PerformClick();
                    Ui.Get<ToolStripComboBox>(s, "tsSearchCryteria").SelectedIndex = 3;
                    Ui.Get<ToolStripComboBox>(s, "tsbCmblookFor").Text = sKey;
                    Ui.Get<ToolStripButton>(s, "tsbtnSearch").PerformClick();
                    iByName = list.Nodes.Count;
                    // The double-click only happens when both rows were found. The Cancel below
                    // closes the search form only if the double-click didn't already close it.
                    if (iByName == 2) DoubleClick(list, list.FindNodeByFieldValue("CBS_ID", iCbs2), "CBS_NAME");
                    if (s.Visible) Ui.Get<ToolStripButton>(s, "tsbtnCancel").PerformClick();
                });
                Ui.Get<ToolStripSplitButton>(f, "tsbOpen").PerformButtonClick();
                Assert.True(f.Enabled, "the search left the main window disabled");
                Assert.True(Ui.Get<ToolStripButton>(f, "tsbEdit").Enabled);
                Assert.Equal(new[] { 2, 1, 2 }, new[] { iFound, iByOrder, iByName });
                Assert.Equal(sKey + "-B", Ui.Get<TextBox>(f, "txtCBSName").Text);
                // The opened CBS's tree must hold the root node made for the second CBS.
                Assert.NotNull(Ui.Get<TreeList>(f, "xtlLevels").FindNodeByFieldValue("NODE_ID", iOther));
                f.Close();

                // A new empty main window opens the second row clicked and picked with the Select
                // button, and offers the earlier one in the tsbOpen drop-down.
                Ui.Next<frmCBSDetails>(d => Ui.Get<Button>(d, "btnCancel").PerformClick());
                frmCBSMain g = Start();
                string sClicked = null;
                Ui.Next<frmCBSSearch>(s =>
                {
                    TreeList list = Ui.Get<TreeList>(s, "xtlCBS");
                    Ui.Get<ToolStripComboBox>(s, "tsSearchCryteria").SelectedIndex = 3;
                    Ui.Get<ToolStripComboBox>(s, "tsbCmblookFor").Text = sKey;
                    Ui.Get<ToolStripButton>(s, "tsbtnSearch").PerformClick();
                    if (list.Nodes.Count == 2)
                    {
                        // The name of the clicked second row is stored before the click, because
                        // either CBS can come second. The window must then show that same name.
                        sClicked = list.Nodes[1]["CBS_NAME"].ToString();
                        Ui.ClickCell(list, list.Nodes[1], list.Columns["CBS_NAME"]);
                    }
                    Ui.Get<ToolStripButton>(s, "tsbtnSelect").PerformClick();
                    if (s.Visible) Ui.Get<ToolStripButton>(s, "tsbtnCancel").PerformClick();
                });
                Ui.Get<ToolStripSplitButton>(g, "tsbOpen").PerformButtonClick();
                Assert.True(g.Enabled, "the search left the main window disabled");
                Assert.Equal(sClicked, Ui.Get<TextBox>(g, "txtCBSName").Text);
                ToolStripItem recent = null;
                // The drop-down items carry their CBS id in Tag. The second CBS, opened in the
                // first window, must be offered here and reopen on click.
                foreach (ToolStripItem item in Ui.Get<ToolStripSplitButton>(g, "tsbOpen").DropDownItems)
                    if (item.Tag.ToString() == iCbs2.ToString()) recent = item;
                Assert.NotNull(recent);
                recent.PerformClick();
                Assert.Equal(sKey + "-B", Ui.Get<TextBox>(g, "txtCBSName").Text);
            });
        }

        [Fact]
        public void Settings_keep_a_class_genealogy_and_number_template_per_CBS()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            int iCert;
            int iClass = Db.ClassWithCertificate(out iCert);
            // The genealogy key is taken from the NEXT_CBS_ID counter plus 100000, giving a value
            // that changes each run. The template id reuses it.
            int iGeno = Db.NextId("NEXT_CBS_ID") + 100000;
            Db.Query("INSERT INTO GENEALOGY (GENO_KEY, GENO_NAME, GENEALOGY_STRING) VALUES (@p0, @p1, @p1)", iGeno, "Geno" + iGeno);
            int iTmpl = iGeno;
            Db.Query("INSERT INTO NGEN_TEMPLATE_MASTER (TEMPLATE_ID, TEMPLATE_CODE, TEMPLATE_DESC, MODULE_ID, PREFIX) VALUES (@p0, @p1, @p2, 17, 'X-')", iTmpl, "TM" + iTmpl, "Template " + iTmpl);
            Ui.Run(() =>
            {
                frmCBSMain f = StartEditing(iCbs);
                Ui.Next<frmCBSSettings>(s =>
                {
                    TreeList tl = Ui.Get<TreeList>(s, "tlCBSSettings");
                    TreeListNode node = tl.FindNodeByFieldValue("ITEM_CLASS_ID", iClass);
                    // Before any setting is made, the class's genealogy cell shows "Certificates".
                    Assert.Equal("Certificates", node["CBSSTRING"]);
                    Ui.Next(picker => Pick(picker, "GENO_KEY", iGeno));
                    // Each CellButton opens the picker queued just before it: first the genealogy,
                    // then the number template.
                    CellButton(tl, node, "CBSSTRING");
                    Ui.Next(picker => Pick(picker, "TEMPLATE_ID", iTmpl));
                    CellButton(tl, node, "CBSNUMNAME");
                    Assert.Equal("Template " + iTmpl, node["CBSNUMNAME"]);
                    Ui.Answer(DialogResult.OK);
                    Ui.Get<Button>(s, "btnOK").PerformClick();
                });
                // The settings are opened again through nbiConfigCBS, and the picked genealogy and
                // template must come back from the saved rows. That dialog is cancelled.
                Ui.Get<NavBarItem>(f, "nbiConfigCBS").PerformClick();
                Ui.Next<frmCBSSettings>(s =>
                {
                    TreeListNode node = Ui.Get<TreeList>(s, "tlCBSSettings").FindNodeByFieldValue("ITEM_CLASS_ID", iClass);
                    Assert.Equal("Geno" + iGeno, node["CBSSTRING"]);
                    Assert.Equal("Template " + iTmpl, node["CBSNUMNAME"]);
                    Ui.Get<Button>(s, "btnCancel").PerformClick();
                });
                Ui.Get<NavBarItem>(f, "nbiConfigCBS").PerformClick();
            });
            DataRow row = Db.Query("SELECT GENO_KEY, NUM_GEN_TMPL FROM CBS_SETTINGS WHERE CBS_ID=@p0 AND ITEM_CLASS_ID=@p1", iCbs, iClass).Rows[0];
            Assert.Equal(iGeno, Convert.ToInt32(row[0]));
            Assert.Equal(iTmpl, Convert.ToInt32(row[1]));
        }

        [Fact]
        public void Users_take_in_the_order_team_and_picked_users_and_are_saved()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            // Giving the CBS order 1 is what lets btnGetProjectRes bring in the order team: one
            // user before, three after.
            Db.Query("UPDATE CBS_HEADER SET ORDER_ID=1 WHERE CBS_ID=@p0", iCbs);
            Ui.Run(() =>
            {
                frmCBSMain f = StartEditing(iCbs);
                Ui.Next<frmCBSUsers>(u =>
                {
                    TreeList tl = Ui.Get<TreeList>(u, "xtlCBSUsers");
                    Assert.Equal(1, tl.Nodes.Count);
                    Ui.Get<Button>(u, "btnGetProjectRes").PerformClick();
                    Assert.Equal(3, tl.Nodes.Count);
                    // The permission is changed on the tree node directly, and btnUpdate must then
                    // write that value.
                    tl.FindNodeByFieldValue("LOGIN_NAME", "jsmith")["CBS_PERMISSION"] = 1;
                    Ui.Answer(DialogResult.OK);
                    Ui.Get<Button>(u, "btnUpdate").PerformClick();
                });
                Ui.Get<NavBarItem>(f, "nbiCbsUsers").PerformClick();
            });
            DataTable users = Db.Query("SELECT LOGIN_NAME, CBS_PERMISSION FROM CBS_RESOURCES WHERE CBS_ID=@p0 ORDER BY LOGIN_NAME", iCbs);
            Assert.Equal("admin:1 jsmith:1 mlee:0", string.Join(" ", Array.ConvertAll(users.Select(), r => r[0] + ":" + r[1])));
        }

        /// <summary>In the suite's user picker, checks that the CBS's users come ticked, then ticks just the given logins and presses OK.</summary>
        static void Tick(Form picker, string sListed, params string[] sLogins)
        {
            DataGridView grid = Find<DataGridView>(picker, "dgvRows");
            string sTicked = "";
            foreach (DataGridViewRow row in grid.Rows)
            {
                string sLogin = ((DataRowView)row.DataBoundItem)["LOGIN_NAME"].ToString();
                // The ticked state is recorded before it is overwritten on the next line.
                if (Equals(row.Cells["CHOSEN"].Value, true)) sTicked += sLogin + " ";
                row.Cells["CHOSEN"].Value = Array.IndexOf(sLogins, sLogin) >= 0;
            }
            Assert.Equal(sListed, sTicked.Trim());
            Find<Button>(picker, "btnOK").PerformClick();
        }

        [Fact]
        public void Users_are_added_and_taken_off_with_the_picker_and_a_user_s_details_shown()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            Db.Query("INSERT INTO CBS_RESOURCES (CBS_ID, LOGIN_NAME, CBS_PERMISSION) VALUES (@p0, 'jsmith', 0)", iCbs);
            Ui.Run(() =>
            {
                frmCBSMain f = StartEditing(iCbs);
                Ui.Next<frmCBSUsers>(u =>
                {
                    TreeList tl = Ui.Get<TreeList>(u, "xtlCBSUsers");
                    // This CBS has no order, so getting the order team must be unavailable.
                    Assert.False(Ui.Get<Button>(u, "btnGetProjectRes").Enabled);
                    // jsmith and admin come ticked; only admin and mlee are kept. This leaves two
                    // users, and jsmith is gone.
                    Ui.Next(picker => Tick(picker, "admin jsmith", "admin", "mlee"));
                    Ui.Get<Button>(u, "btnUsers").PerformClick();
                    Assert.Equal(2, tl.Nodes.Count);
                    Assert.Null(tl.FindNodeByFieldValue("LOGIN_NAME", "jsmith"));
                    // The Shift double-click on mlee's name must open frmBasicDetails. Its detail
                    // grid's second column must hold that user's full name.
                    Ui.Next<Form>(b =>
                    {
                        Assert.Equal("frmBasicDetails", b.Name);
                        Assert.Contains("Mary Lee", string.Join(" ", Array.ConvertAll(((DataTable)Find<DataGridView>(b, "dgvDetails").DataSource).Select(), r => r[1].ToString())));
                        b.Close();
                    });
                    DoubleClick(tl, tl.FindNodeByFieldValue("LOGIN_NAME", "mlee"), "USER_NAME", true);
                    Ui.Answer(DialogResult.OK);
                    Ui.Get<Button>(u, "btnUpdate").PerformClick();
                });
                Ui.Get<NavBarItem>(f, "nbiCbsUsers").PerformClick();
            });
            DataTable users = Db.Query("SELECT LOGIN_NAME, CBS_PERMISSION FROM CBS_RESOURCES WHERE CBS_ID=@p0 ORDER BY LOGIN_NAME", iCbs);
            Assert.Equal("admin:1 mlee:0", string.Join(" ", Array.ConvertAll(users.Select(), r => r[0] + ":" + r[1])));
        }

        [Fact]
        public void Users_are_not_saved_without_anyone_holding_the_permission()
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            Ui.Run(() =>
            {
                frmCBSMain f = StartEditing(iCbs);
                Ui.Next<frmCBSUsers>(u =>
                {
                    // Taking the permission from the only holder makes btnUpdate refuse. The
                    // dialog stays visible, and it is closed without saving.
                    Ui.Get<TreeList>(u, "xtlCBSUsers").FindNodeByFieldValue("LOGIN_NAME", "admin")["CBS_PERMISSION"] = 0;
                    Ui.Answer(DialogResult.OK);
                    Ui.Get<Button>(u, "btnUpdate").PerformClick();
                    Assert.True(u.Visible);
                    Ui.Get<Button>(u, "btnClose").PerformClick();
                });
                Ui.Get<NavBarItem>(f, "nbiCbsUsers").PerformClick();
            });
            // The code M_390 is the message text itself, because WMsg.MsgManager returns the code
            // it is given.
            Assert.Contains("M_390", Ui.Messages);
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT CBS_PERMISSION FROM CBS_RESOURCES WHERE CBS_ID=@p0 AND LOGIN_NAME='admin'", iCbs)));
        }
    }
}
