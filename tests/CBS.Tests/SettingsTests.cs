/*
 * Tests of the module's settings screens, each run by Ui.Run on its own STA thread. A test first
 * seeds database rows under fresh keys from NewKey. It then opens a screen modelessly through
 * Open, clicks its buttons and checks both the saved rows and what the screen shows when it is
 * reopened. Modal pickers are answered by Pick inside handlers queued with Ui.Next before the
 * click that opens them, so the order of Next calls must match the order the dialogs appear. Tests
 * that change shared rows (CONFIG_CBS, the login's IS_ADMIN) write the old values back in a
 * finally block.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CertificationBreakdownStructure;
using DevExpress.XtraTreeList;
using Xunit;

namespace CBS.Tests
{
    /// <summary>
    /// The screens the host opened for the module's settings: the CBS control settings (in the host's
    /// settings window), the functional security of groups and users, and the reference item search.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// The screen is shown modeless, so Ui's pump never hands it to a queued handler; WaitFor
        /// keeps the message loop running until it is visible.
        /// </summary>
        static T Open<T>(params string[] args) where T : Form
        {
            T f = (T)Program.CreateScreen(ref Db.Session, args);
            f.Show();
            Ui.WaitFor(() => f.Visible);
            return f;
        }

        /// <summary>In a suite picker (a grid over a table), picks the row whose sColumn is the value and presses OK.</summary>
        static void Pick(Form picker, string sColumn, object value)
        {
            // On any failure the picker is cancelled before the rethrow, so it does not stay open
            // under the screen that opened it; Ui's pump then records the rethrown error as a
            // failed handler.
            try
            {
                // Find searches nested controls too; indexing an empty result throws, which lands
                // in the catch below.
                DataGridView grid = (DataGridView)picker.Controls.Find("dgvRows", true)[0];
                // Values are compared as strings, so an int key matches whatever type the column
                // holds. The current cell must be a visible one, because a DataGridView refuses an
                // invisible current cell. The break leaves only the cell loop, so with several
                // matches the last stays current.
                foreach (DataGridViewRow row in grid.Rows)
                    if (((DataRowView)row.DataBoundItem)[sColumn].ToString() == value.ToString())
                        foreach (DataGridViewCell cell in row.Cells)
                            if (cell.OwningColumn.Visible) { grid.CurrentCell = cell; break; }
                ((Button)picker.Controls.Find("btnOK", true)[0]).PerformClick();
            }
            catch { Ui.Close(picker, DialogResult.Cancel); throw; }
        }

        /// <summary>
        /// One above the current maximum, or 1 on an empty table: a largest key of 41 gives 42.
        /// </summary>
        static int NewKey(string sTable, string sColumn)
        {
            return Convert.ToInt32(Db.Scalar("SELECT COALESCE(MAX(" + sColumn + "),0)+1 FROM " + sTable));
        }

        [Fact]
        public void Control_settings_confirmed_in_the_host_are_the_CBS_defaults_and_shown_when_reopened()
        {
            int iGeno = NewKey("GENEALOGY", "GENO_KEY");
            Db.Query("INSERT INTO GENEALOGY (GENO_KEY, GENO_NAME, GENEALOGY_STRING) VALUES (@p0, @p1, @p1)", iGeno, "Dossiers " + iGeno);
            int iTmpl = NewKey("NGEN_TEMPLATE_MASTER", "TEMPLATE_ID");
            Db.Query("INSERT INTO NGEN_TEMPLATE_MASTER (TEMPLATE_ID, TEMPLATE_CODE, TEMPLATE_DESC, MODULE_ID, PREFIX) VALUES (@p0, @p1, @p2, 17, 'X-')", iTmpl, "TM" + iTmpl, "Template " + iTmpl);
            int iRoot, iCert;
            int iCbs = Db.NewCbs(out iRoot);
            int iClass = Db.ClassWithCertificate(out iCert);
            // Snapshot of the defaults the screen will overwrite; only the first row is written
            // back, and nothing is written back when the table was empty.
            DataTable dtBefore = Db.Query("SELECT GENO_KEY, CBS_NUM_TEMPLATE FROM CONFIG_CBS");
            try
            {
                Ui.Run(() =>
                {
                    ControlSettingsHost host = Open<ControlSettingsHost>("controlsettings");
                    // Queued before the click on the next line, because the picker opens modally
                    // inside PerformClick and the pump passes it to the first queued handler.
                    Ui.Next<Form>(f => Pick(f, "GENO_KEY", iGeno));
                    Ui.Get<Button>(host.Settings, "btnCBSGen").PerformClick();
                    Ui.Next<Form>(f => Pick(f, "TEMPLATE_ID", iTmpl));
                    Ui.Get<Button>(host.Settings, "btnBrowseNumGen").PerformClick();
                    // The boxes show the picked row's name or description, not its key.
                    Assert.Equal("Dossiers " + iGeno, Ui.Get<TextBox>(host.Settings, "txtCBSGenealogy").Text);
                    Assert.Equal("Template " + iTmpl, Ui.Get<TextBox>(host.Settings, "txtCBSNumGen").Text);
                    // OK is expected to close and dispose the host, which the next assert checks.
                    host.btnOK.PerformClick();
                    Assert.True(host.IsDisposed);

                    int iGenoKey = 0, iNumTmpl = 0;
                    string sErr = "";
                    // The defaults for the new CBS and class must now be the two picked keys.
                    Assert.Equal(1, Db.Cbs.GetDefaultGeneaology(iCbs, iClass, ref iGenoKey, ref iNumTmpl, ref sErr));
                    Assert.Equal(iGeno, iGenoKey);
                    Assert.Equal(iTmpl, iNumTmpl);

                    // A fresh host must read the saved settings back into both boxes.
                    host = Open<ControlSettingsHost>("controlsettings");
                    Assert.Equal("Dossiers " + iGeno, Ui.Get<TextBox>(host.Settings, "txtCBSGenealogy").Text);
                    Assert.Equal("Template " + iTmpl, Ui.Get<TextBox>(host.Settings, "txtCBSNumGen").Text);
                });
            }
            finally
            {
                // Restores the snapshot even when an assertion in the body failed.
                if (dtBefore.Rows.Count > 0)
                    Db.Query("UPDATE CONFIG_CBS SET GENO_KEY=@p0, CBS_NUM_TEMPLATE=@p1", dtBefore.Rows[0][0], dtBefore.Rows[0][1]);
            }
        }

        /// <summary>
        /// The four boxes are named prefix plus Create, Maintain, Revise and Remove: "chkCBS" on
        /// the group tab, "chkCBSU" on the user tab.
        /// </summary>
        static void SetRights(Form f, string sPrefix, CheckState eCreate, CheckState eMaintain, CheckState eRevise, CheckState eRemove)
        {
            Ui.Get<CheckBox>(f, sPrefix + "Create").CheckState = eCreate;
            Ui.Get<CheckBox>(f, sPrefix + "Maintain").CheckState = eMaintain;
            Ui.Get<CheckBox>(f, sPrefix + "Revise").CheckState = eRevise;
            Ui.Get<CheckBox>(f, sPrefix + "Remove").CheckState = eRemove;
        }

        /// <summary>
        /// States joined in the same order, for example "Checked,Unchecked,Indeterminate,Checked",
        /// so that one failed comparison shows all four.
        /// </summary>
        static string Rights(Form f, string sPrefix)
        {
            return Ui.Get<CheckBox>(f, sPrefix + "Create").CheckState + "," + Ui.Get<CheckBox>(f, sPrefix + "Maintain").CheckState + ","
                + Ui.Get<CheckBox>(f, sPrefix + "Revise").CheckState + "," + Ui.Get<CheckBox>(f, sPrefix + "Remove").CheckState;
        }

        [Fact]
        public void A_groups_rights_are_saved_and_shown_again_after_another_group_and_when_reopened()
        {
            // A fresh group, so no rights are saved for it yet.
            int iGroup = NewKey("USER_GROUP_MSTR", "GROUP_CODE");
            Db.Query("INSERT INTO USER_GROUP_MSTR (GROUP_CODE, GROUP_DESC) VALUES (@p0, @p1)", iGroup, "Group " + iGroup);
            const string sShown = "Checked,Unchecked,Indeterminate,Checked";
            Ui.Run(() =>
            {
                frmCBSFunctionalSecurity f = Open<frmCBSFunctionalSecurity>("functionalsecurity");
                TreeList groups = Ui.Get<TreeList>(f, "xtlCBSUserGroups");
                groups.FocusedNode = groups.FindNodeByFieldValue("GROUP_CODE", iGroup);
                // A group without saved rights shows every box as Indeterminate.
                Assert.Equal("Indeterminate,Indeterminate,Indeterminate,Indeterminate", Rights(f, "chkCBS"));
                SetRights(f, "chkCBS", CheckState.Checked, CheckState.Unchecked, CheckState.Indeterminate, CheckState.Checked);
                Ui.Get<Button>(f, "btnCBSSaveGrp").PerformClick();

                // CAN_ADD, CAN_EDIT, CAN_PRINT and CAN_DELETE follow Create, Maintain, Revise and
                // Remove; Checked, Unchecked and Indeterminate are stored as 1, 0 and 2, which
                // gives "1,0,2,1".
                DataTable dt = Db.Query("SELECT CAN_ADD, CAN_EDIT, CAN_PRINT, CAN_DELETE FROM SEC_MODULE_USER_GRP WHERE USER_GROUP_ID=@p0 AND MODULE_ID=17", iGroup);
                // On failure the message shows the texts of any message boxes the save raised.
                Assert.True(dt.Rows.Count == 1, string.Join(" | ", Ui.Messages));
                Assert.Equal("1,0,2,1", string.Join(",", dt.Rows[0].ItemArray));

                // Focusing another group and then this one makes the boxes show the saved rights
                // again rather than the ones just set.
                groups.FocusedNode = groups.FindNodeByFieldValue("GROUP_CODE", 1);
                groups.FocusedNode = groups.FindNodeByFieldValue("GROUP_CODE", iGroup);
                Assert.Equal(sShown, Rights(f, "chkCBS"));
                f.Close();

                f = Open<frmCBSFunctionalSecurity>("functionalsecurity");
                groups = Ui.Get<TreeList>(f, "xtlCBSUserGroups");
                groups.FocusedNode = groups.FindNodeByFieldValue("GROUP_CODE", iGroup);
                Assert.Equal(sShown, Rights(f, "chkCBS"));
                f.Close();

                // a user who is not an administrator sees the rights but cannot save them
                Db.Query("UPDATE USER_MSTR SET IS_ADMIN=0 WHERE LOGIN_NAME=@p0", Db.Session.LoginName);
                try
                {
                    f = Open<frmCBSFunctionalSecurity>("functionalsecurity");
                    groups = Ui.Get<TreeList>(f, "xtlCBSUserGroups");
                    groups.FocusedNode = groups.FindNodeByFieldValue("GROUP_CODE", iGroup);
                    // The group list's click handler is invoked by reflection, as a user's click
                    // would raise it.
                    Ui.Call(f, "xtCBSUserGroups_Click", groups, EventArgs.Empty);
                    Assert.Equal(sShown, Rights(f, "chkCBS"));
                    SetRights(f, "chkCBS", CheckState.Unchecked, CheckState.Unchecked, CheckState.Unchecked, CheckState.Unchecked);
                    // Unchecking the boxes must not re-enable saving for a user who is not an
                    // administrator.
                    Assert.False(Ui.Get<Button>(f, "btnCBSSaveGrp").Enabled);
                }
                finally { Db.Query("UPDATE USER_MSTR SET IS_ADMIN=1 WHERE LOGIN_NAME=@p0", Db.Session.LoginName); }
            });
        }

        [Fact]
        public void A_users_rights_are_saved_from_the_users_of_a_group_and_shown_when_reopened()
        {
            // A fresh group that holds exactly one new user, whose login is derived from the group
            // key.
            int iGroup = NewKey("USER_GROUP_MSTR", "GROUP_CODE");
            string sLogin = "sec" + iGroup;
            Db.Query("INSERT INTO USER_GROUP_MSTR (GROUP_CODE, GROUP_DESC) VALUES (@p0, @p1)", iGroup, "Group " + iGroup);
            Db.Query("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME) VALUES (@p0, @p0)", sLogin);
            Db.Query("INSERT INTO USERS_IN_GROUP (GROUP_CODE, LOGIN_NAME) VALUES (@p0, @p1)", iGroup, sLogin);
            Ui.Run(() =>
            {
                frmCBSFunctionalSecurity f = Open<frmCBSFunctionalSecurity>("functionalsecurity");
                TabControl tabs = Ui.Get<TabControl>(f, "tcCBSFunctionalSecurity");
                // The second tab lists users.
                tabs.SelectedIndex = 1;
                ComboBox cbo = Ui.Get<ComboBox>(f, "cboCBSUserGroup");
                // SelectedValue is set only after the combo has items to match it against.
                Ui.WaitFor(() => cbo.Items.Count > 0);
                cbo.SelectedValue = iGroup;
                // The filter lists the users of the chosen group; only the seeded user is in it.
                Ui.Get<Button>(f, "btnCBSFilter").PerformClick();
                TreeList users = Ui.Get<TreeList>(f, "xtlCBSUser");
                Assert.Equal(1, users.Nodes.Count);
                users.FocusedNode = users.Nodes[0];
                SetRights(f, "chkCBSU", CheckState.Unchecked, CheckState.Checked, CheckState.Checked, CheckState.Unchecked);
                // The same save button serves the user tab.
                Ui.Get<Button>(f, "btnCBSSaveGrp").PerformClick();

                DataTable dt = Db.Query("SELECT CAN_ADD, CAN_EDIT, CAN_PRINT, CAN_DELETE FROM SEC_MODULE_USER WHERE LOGIN_NAME=@p0 AND MODULE_ID=17", sLogin);
                Assert.True(dt.Rows.Count == 1, string.Join(" | ", Ui.Messages));
                // Unchecked, Checked, Checked, Unchecked saves as 0, 1, 1, 0.
                Assert.Equal("0,1,1,0", string.Join(",", dt.Rows[0].ItemArray));
                f.Close();

                f = Open<frmCBSFunctionalSecurity>("functionalsecurity");
                Ui.Get<TabControl>(f, "tcCBSFunctionalSecurity").SelectedIndex = 1;
                users = Ui.Get<TreeList>(f, "xtlCBSUser");
                // Waits until the reopened screen has loaded the seeded user.
                Ui.WaitFor(() => users.FindNodeByFieldValue("LOGIN_NAME", sLogin) != null);
                users.FocusedNode = users.FindNodeByFieldValue("LOGIN_NAME", sLogin);
                Assert.Equal("Unchecked,Checked,Checked,Unchecked", Rights(f, "chkCBSU"));
            });
        }

        [Fact]
        public void Reference_item_search_lists_the_levels_and_the_items_of_the_class_and_picks_an_item_only()
        {
            int iRoot, iCert, iOtherCert;
            int iCbs = Db.NewCbs(out iRoot);
            int iClass = Db.ClassWithCertificate(out iCert);
            int iOther = Db.ClassWithCertificate(out iOtherCert);
            // The tree is the root, a level, two items of different classes and a node of type 1
            // holding one more item of the searched class.
            int iLevel = Db.Node(iCbs, iRoot, 0, "0001.0001", "Area");
            int iItem = Db.Item(iCbs, iLevel, "0001.0001.0001", iClass, iCert, 0);
            int iOtherItem = Db.Item(iCbs, iLevel, "0001.0001.0002", iOther, iOtherCert, 0);
            int iGroup = Db.Node(iCbs, iLevel, 1, "0001.0001.0003", "Group");
            int iGrouped = Db.Item(iCbs, iGroup, "0001.0001.0003.0001", iClass, iCert, 0);
            Ui.Run(() =>
            {
                // The CBS and class to search are passed as string arguments.
                frmRefItemSearch f = Open<frmRefItemSearch>("refitemsearch", iCbs.ToString(), iClass.ToString());
                TreeList tree = Ui.Get<TreeList>(f, "xtlLevels");
                // Levels and items of the class are listed; the other class's item, the type 1
                // node and the item under it are not.
                Assert.NotNull(tree.FindNodeByFieldValue("NODE_ID", iRoot));
                Assert.NotNull(tree.FindNodeByFieldValue("NODE_ID", iItem));
                Assert.Null(tree.FindNodeByFieldValue("NODE_ID", iOtherItem));
                Assert.Null(tree.FindNodeByFieldValue("NODE_ID", iGroup));
                Assert.Null(tree.FindNodeByFieldValue("NODE_ID", iGrouped));

                // Selecting a level raises a message box, answered OK, and selects nothing.
                tree.FocusedNode = tree.FindNodeByFieldValue("NODE_ID", iLevel);
                Ui.Answer(DialogResult.OK);
                Ui.Get<ToolStripButton>(f, "tsbtnSelect").PerformClick();
                Assert.Equal(0, f.oDsSelectedItem.Tables.Count);

                // Selecting an item returns its row in oDsSelectedItem and closes the search.
                tree.FocusedNode = tree.FindNodeByFieldValue("NODE_ID", iItem);
                Ui.Get<ToolStripButton>(f, "tsbtnSelect").PerformClick();
                Assert.Equal(iItem, Convert.ToInt32(f.oDsSelectedItem.Tables[0].Rows[0]["NODE_ID"]));
                Assert.True(f.IsDisposed);
            });
        }
    }
}
