/*
 * Drives the four master screens through their real forms against the test database. Each test
 * seeds rows through Db, then opens a screen by name with Program.CreateScreen. Before the click
 * that opens a dialog, the test queues that dialog's handler with Ui.Next and each message-box
 * answer with Ui.Answer. Afterwards it checks Ui.Messages, the screen's trees or grids, and the
 * tables. Helpers add characteristic columns, link them to classes, select a class row on the
 * classification screen and measure a drawn checkbox by its dark pixels.
 */
using System;
using System.Windows.Forms;
using CertificationBreakdownStructure;
using System.Data;
using System.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

namespace CBS.Tests
{
    /// <summary>The master screens the start opens by name: certificate types, item classes, classifications, characteristics.</summary>
    public class MastersTests
    {
        /// <summary>
        /// Builds the screen from a one-item argument list with the shared session passed by
        /// reference, then shows it and waits until it is visible, so later control lookups do not
        /// run against a form that is not up yet.
        /// </summary>
        static Form Open(string sScreen)
        {
            Form f = Program.CreateScreen(ref Db.Session, new[] { sScreen });
            f.Show();
            Ui.WaitFor(() => f.Visible);
            return f;
        }

        static void Click(Form f, string sButton) { Ui.Get<ToolStripButton>(f, sButton).PerformClick(); }

        /// <summary>
        /// Asserting the node exists first makes a missing row fail here, instead of setting
        /// FocusedNode to null and failing later in a less obvious place.
        /// </summary>
        static void Focus(TreeList tree, string sField, object oValue)
        {
            TreeListNode node = tree.FindNodeByFieldValue(sField, oValue);
            Assert.NotNull(node);
            tree.FocusedNode = node;
        }

        /// <summary>A characteristic of the master with its column, as the characteristic screen adds it.</summary>
        static int Characteristic(string sName)
        {
            // One id from the NEXT_CBS_ITEM_CHAR_ID counter names both the master row and its
            // column. For example, id 57 with sName "Size" gives the column COL_NVARCHAR_57 and
            // the name "Size57", so repeated runs never collide.
            int iChar = Db.NextId("NEXT_CBS_ITEM_CHAR_ID");
            // The column is added to CBS_ITEM_DETAILS before the master row refers to it through
            // ICHAR_FIELD_NAME. The id is concatenated into the DDL because a column name cannot
            // be a query parameter.
            Db.Query("ALTER TABLE CBS_ITEM_DETAILS ADD COLUMN COL_NVARCHAR_" + iChar + " VARCHAR(128)");
            // Data type 0 with size 128 and no decimals matches the VARCHAR(128) column just
            // added.
            Db.Query("INSERT INTO CBS_ITEM_CHAR_MSTR (ICHAR_ID, ICHAR_NAME, ICHAR_FIELD_NAME, ICHAR_DATA_TYPE, ICHAR_SIZE, ICHAR_DECIMAL_SIZE) VALUES (@p0, @p1, @p2, 0, 128, 0)",
                iChar, sName + iChar, "COL_NVARCHAR_" + iChar);
            return iChar;
        }

        /// <summary>
        /// Adds one link row with a fresh id from NEXT_CLASS_CHAR_LINK_ID. iLevel goes into
        /// IS_LEVEL_IN_CBS_TREE, while grouping, sequence and mandatory are fixed at 0, 1 and 0.
        /// </summary>
        static void LinkCharacteristic(int iClass, int iChar, int iLevel)
        {
            Db.Query("INSERT INTO CBS_ICHAR_ICLASS_LINK (CLASS_CHAR_LINK_ID, ITEM_CLASS_ID, ICHAR_ID, IS_LEVEL_IN_CBS_TREE, IS_GROUPING_FIELD, SEQUENCE_NO, IS_MANDATORY) VALUES (@p0, @p1, @p2, @p3, 0, 1, 0)",
                Db.NextId("NEXT_CLASS_CHAR_LINK_ID"), iClass, iChar, iLevel);
        }

        /// <summary>The classification screen with the row of class iClass selected, clicked as a user does before the link buttons.</summary>
        static Form OpenClassification(int iClass)
        {
            Form f = Open("classifications");
            GridControl grid = Ui.Get<GridControl>(f, "grdClassChar");
            GridView view = Ui.Get<GridView>(f, "gridView1");
            // Scans every grid row for the class. The matching row is focused and made the only
            // selected row, so GetSelectedRows below returns just that row.
            for (int i = 0; i < view.RowCount; i++)
                if (Convert.ToInt32(view.GetDataRow(i)["ITEM_CLASS_ID"]) == iClass)
                {
                    view.FocusedRowHandle = i;
                    view.ClearSelection();
                    view.SelectRow(i);
                }
            // Fails early if the class was never found: the first selected row must belong to it.
            Assert.Equal(iClass, Convert.ToInt32(view.GetDataRow(view.GetSelectedRows()[0])["ITEM_CLASS_ID"]));
            // Raises the grid's MouseDown handler by name with a single left click at 5,5, the
            // step a user's click goes through.
            Ui.Call(f, "grdClassChar_MouseDown", grid, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            return f;
        }

        /// <summary>The dark pixels a grid draws inside one of its cells: a ticked box has more than an empty one.</summary>
        static int Ink(DataGridView grid, int iRow, string sColumn)
        {
            // Clearing the selection first keeps a selection highlight from counting as dark
            // pixels in the measured cell.
            grid.ClearSelection();
            // Cell bounds in the grid's own coordinates. Passing false returns the whole cell even
            // if part of it is scrolled out of view.
            Rectangle r = grid.GetCellDisplayRectangle(grid.Columns[sColumn].Index, iRow, false);
            using (Bitmap b = new Bitmap(grid.Width, grid.Height))
            {
                // Renders the whole grid into an off-screen bitmap, so the count does not depend
                // on other windows covering it.
                grid.DrawToBitmap(b, new Rectangle(0, 0, grid.Width, grid.Height));
                int n = 0;
                // A 2-pixel margin on each side keeps the cell borders out. Each remaining pixel
                // with brightness below 0.3 counts, so a ticked box in a cell scores higher than
                // an empty box in a cell of the same size.
                for (int x = r.Left + 2; x < r.Right - 2; x++)
                    for (int y = r.Top + 2; y < r.Bottom - 2; y++)
                        if (b.GetPixel(x, y).GetBrightness() < 0.3) n++;
                return n;
            }
        }

        /// <summary>A 1x1 .ico file (what the icon picker accepts).</summary>
        static string IconFile()
        {
            // Builds the icon from a fixed byte layout in memory and writes it to the temp folder,
            // returning the path that the entry dialog is given.
            byte[] b = new byte[6 + 16 + 48];
            b[2] = 1; b[4] = 1;                                  // icon, one image
            b[6] = 1; b[7] = 1; b[10] = 1; b[12] = 32;           // 1x1, 1 plane, 32 bits
            b[14] = 48; b[18] = 22;                              // 48 bytes at offset 22
            b[22] = 40; b[26] = 1; b[30] = 2; b[34] = 1; b[36] = 32; // BITMAPINFOHEADER 1x(2x1), 32 bits
            b[62] = 255; b[63] = 0; b[64] = 0; b[65] = 255;      // one blue pixel, then the AND mask
            // A fresh Guid in the file name keeps repeated or parallel runs from sharing a file.
            string sPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cbs-class-" + Guid.NewGuid().ToString("N") + ".ico");
            System.IO.File.WriteAllBytes(sPath, b);
            return sPath;
        }

        /// <summary>
        /// Converts the scalar to long so COUNT(*) results and column lengths compare with the long
        /// literals the tests use.
        /// </summary>
        static long Count(string sSql, params object[] oArgs) { return Convert.ToInt64(Db.Scalar(sSql, oArgs)); }

        [Fact]
        public void A_certificate_type_is_added_then_edited_and_shows_again_on_reopening()
        {
            // The code is made unique from the NEXT_CBS_ID counter. A small .xls file named after
            // the code is written to the temp folder for the edit step.
            string sCode = "CT" + Db.NextId("NEXT_CBS_ID");
            string sTemplate = System.IO.Path.Combine(System.IO.Path.GetTempPath(), sCode + ".xls");
            System.IO.File.WriteAllText(sTemplate, "template");
            Ui.Run(() =>
            {
                Form f = Open("certificates");
                // The entry dialog handler and the OK answer for the message after saving are both
                // queued before btnAdd. Item type index 1 is what the CERT_ITEM_TYPE=1 query below
                // expects.
                Ui.Next<frmCertificateEntry>(d =>
                {
                    Ui.Get<TextBox>(d, "txtCode").Text = sCode;
                    Ui.Get<TextBox>(d, "txtName").Text = sCode + " name";
                    Ui.Get<ComboBox>(d, "cmbItemType").SelectedIndex = 1;
                    Ui.Get<Button>(d, "btnOk").PerformClick();
                });
                Ui.Answer(DialogResult.OK);
                Click(f, "btnAdd");
                TreeList tree = Ui.Get<TreeList>(f, "xtlcertificate");
                // The saved row is found by code and item type, and its id must already be a node
                // in the screen's tree without reopening the screen.
                object oId = Db.Scalar("SELECT CERT_ID FROM CBS_CERTIFICATES_MSTR WHERE CERT_CODE=@p0 AND CERT_ITEM_TYPE=1", sCode);
                Assert.NotNull(oId);
                Assert.NotNull(tree.FindNodeByFieldValue("CERT_ID", Convert.ToInt32(oId)));

                // Focusing and selecting the node gives btnEdit the certificate to open, and the
                // edit dialog must show the saved code.
                tree.FocusedNode = tree.FindNodeByFieldValue("CERT_ID", Convert.ToInt32(oId));
                tree.FocusedNode.Selected = true;
                Ui.Next<frmCertificateEntry>(d =>
                {
                    Assert.Equal(sCode, Ui.Get<TextBox>(d, "txtCode").Text);
                    Ui.Get<TextBox>(d, "txtName").Text = sCode + " renamed";
                    // what Browse sets once the template file is picked
                    typeof(frmCertificateEntry).GetField("sTemplatePath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(d, sTemplate);
                    Ui.Get<Button>(d, "btnOk").PerformClick();
                });
                Ui.Answer(DialogResult.OK);
                Click(f, "btnEdit");
                // Closing and reopening the screen reloads the tree, so the checks below read
                // stored values rather than the edited in-memory row.
                f.Close();

                f = Open("certificates");
                tree = Ui.Get<TreeList>(f, "xtlcertificate");
                TreeListNode node = tree.FindNodeByFieldValue("CERT_ID", Convert.ToInt32(oId));
                Assert.Equal(sCode + " renamed", node["CERT_NAME"]);
                // Only the template's file name is kept in ORIGINAL_F_NAME, and the .xls template
                // is recorded as type 1.
                Assert.Equal(sCode + ".xls", node["ORIGINAL_F_NAME"]);
                Assert.Equal(1, Convert.ToInt32(node["TEMPLATE_FILE_TYPE"]));
            });
        }
    
        [Fact]
        public void A_certificate_type_with_the_code_or_name_of_another_is_refused()
        {
            int iClass, iCert;
            // The test relies on the seeded certificate having the code "C"+iCert, which both
            // tries below reuse.
            iClass = Db.ClassWithCertificate(out iCert);
            string sCode = "C" + iCert;
            Ui.Run(() =>
            {
                Form f = Open("certificates");
                // Two tries: the first reuses the existing code with a new name, the second uses a
                // new code with the existing name. In each, OK is refused and Cancel then closes
                // the dialog.
                foreach (string[] sEntry in new[] { new[] { sCode, "Other " + sCode }, new[] { "X" + sCode, sCode } })
                {
                    Ui.Next<frmCertificateEntry>(d =>
                    {
                        Ui.Get<TextBox>(d, "txtCode").Text = sEntry[0];
                        Ui.Get<TextBox>(d, "txtName").Text = sEntry[1];
                        Ui.Get<Button>(d, "btnOk").PerformClick();
                        Ui.Get<Button>(d, "btnCancel").PerformClick();
                    });
                    Ui.Answer(DialogResult.OK);
                    Click(f, "btnAdd");
                }
                // Ui.Messages must hold exactly the two refusals, in the order of the tries.
                Assert.Equal(new[] { "Certificate code already exists.", "Certificate name already exists." }, Ui.Messages);
            });
            // Only the seeded certificate matches the code or name, so neither try saved a row.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM CBS_CERTIFICATES_MSTR WHERE CERT_CODE=@p0 OR CERT_NAME=@p0", sCode));
        }
    
        [Fact]
        public void An_item_class_is_added_with_its_icon_renamed_and_deleted()
        {
            string sName = "Class " + Db.NextId("NEXT_CBS_ID");
            string sIcon = IconFile();
            Ui.Run(() =>
            {
                Form f = Open("itemclasses");
                Ui.Next<frmItemClassEntry>(d =>
                {
                    Ui.Get<TextBox>(d, "txtClassName").Text = sName;
                    // what the icon link sets once the file is picked
                    Ui.Get<PictureBox>(d, "imgClass").Tag = null;
                    Ui.Get<Label>(d, "lblImagePath").Tag = sIcon;
                    Ui.Get<Button>(d, "btnOk").PerformClick();
                });
                Ui.Answer(DialogResult.OK);
                Click(f, "tbtnNew");
                // The new class's id is looked up by its unique name. Its ICON_FILE_ID must point
                // at a FILE_INDEX row that keeps the icon's original file name.
                int iClass = Convert.ToInt32(Db.Scalar("SELECT ITEM_CLASS_ID FROM CBS_ITEM_CLASS_MSTR WHERE CLASS_NAME=@p0", sName));
                int iIcon = Convert.ToInt32(Db.Scalar("SELECT ICON_FILE_ID FROM CBS_ITEM_CLASS_MSTR WHERE ITEM_CLASS_ID=@p0", iClass));
                Assert.Equal(System.IO.Path.GetFileName(sIcon), Db.Scalar("SELECT ORIGINAL_F_NAME FROM FILE_INDEX WHERE FILE_ID=@p0", iIcon));

                Focus(Ui.Get<TreeList>(f, "xtClass"), "ITEM_CLASS_ID", iClass);
                Ui.Next<frmItemClassEntry>(d =>
                {
                    Assert.Equal(sName, Ui.Get<TextBox>(d, "txtClassName").Text);
                    // On edit, the picture box Tag carries the stored icon file id as a string.
                    Assert.Equal(iIcon.ToString(), Ui.Get<PictureBox>(d, "imgClass").Tag);
                    Ui.Get<TextBox>(d, "txtClassName").Text = sName + " B";
                    Ui.Get<Button>(d, "btnOk").PerformClick();
                });
                Ui.Answer(DialogResult.OK);
                Click(f, "tbtnEdit");
                f.Close();

                f = Open("itemclasses");
                TreeList tree = Ui.Get<TreeList>(f, "xtClass");
                Assert.Equal(sName + " B", tree.FindNodeByFieldValue("ITEM_CLASS_ID", iClass)["CLASS_NAME"]);
                Focus(tree, "ITEM_CLASS_ID", iClass);
                // Yes answers the delete prompt, and the node must leave the tree without
                // reopening the screen.
                Ui.Answer(DialogResult.Yes);
                Click(f, "tbtnRemove");
                Assert.Null(tree.FindNodeByFieldValue("ITEM_CLASS_ID", iClass));
                // Ui.Messages holds every message shown in this run, so the add, edit and delete
                // must produce exactly these three codes in this order.
                Assert.Equal(new[] { "M_574", "M_576", "M_316" }, Ui.Messages);
                Assert.Equal(0L, Count("SELECT COUNT(*) FROM CBS_ITEM_CLASS_MSTR WHERE ITEM_CLASS_ID=@p0", iClass));

                // an icon picked and removed again is not saved with the new class
                Ui.Next<frmItemClassEntry>(d =>
                {
                    Ui.Get<TextBox>(d, "txtClassName").Text = sName + " C";
                    Ui.Get<PictureBox>(d, "imgClass").Tag = null;
                    Ui.Get<Label>(d, "lblImagePath").Tag = sIcon;
                    Ui.Call(d, "linkLabelRemoveIcon_Click", null, EventArgs.Empty);
                    Ui.Get<Button>(d, "btnOk").PerformClick();
                });
                Ui.Answer(DialogResult.OK);
                Click(f, "tbtnNew");
                // The class may be saved, but no class with this name may have a positive
                // ICON_FILE_ID.
                Assert.Equal(0L, Count("SELECT COUNT(*) FROM CBS_ITEM_CLASS_MSTR WHERE CLASS_NAME=@p0 AND ICON_FILE_ID>0", sName + " C"));
            });
        }

        [Fact]
        public void A_class_named_as_another_is_refused()
        {
            int iCert;
            int iClass = Db.ClassWithCertificate(out iCert);
            Ui.Run(() =>
            {
                Form f = Open("itemclasses");
                Ui.Next<frmItemClassEntry>(d =>
                {
                    // Relies on the seeded class being named "Class"+iClass. OK is refused and
                    // Cancel closes the dialog.
                    Ui.Get<TextBox>(d, "txtClassName").Text = "Class" + iClass;
                    Ui.Get<Button>(d, "btnOk").PerformClick();
                    Ui.Get<Button>(d, "btnCancel").PerformClick();
                });
                Ui.Answer(DialogResult.OK);
                Click(f, "tbtnNew");
                Assert.Equal(new[] { "Classification name is already existing." }, Ui.Messages);
            });
            // The name still belongs to exactly one class, so the refused entry was not saved.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM CBS_ITEM_CLASS_MSTR WHERE CLASS_NAME=@p0", "Class" + iClass));
        }

        [Fact]
        public void Characteristics_are_linked_to_a_class_with_one_shown_as_level()
        {
            int iCert;
            int iClass = Db.ClassWithCertificate(out iCert);
            // Two new characteristics, each with its own detail column, so neither is linked to
            // the class yet.
            int iSize = Characteristic("Size"), iRating = Characteristic("Rating");
            Ui.Run(() =>
            {
                Form f = OpenClassification(iClass);
                // The link editor opens from tSBChar and the characteristic picker opens from its
                // btnCharSelect, so the picker handler is queued inside the editor handler, before
                // that click.
                Ui.Next<frmCBSClassCharLinkEdit>(e =>
                {
                    Ui.Next<frmSelectCharacteristics>(s =>
                    {
                        TreeList chars = Ui.Get<TreeList>(s, "xtlDiscipline");
                        // Setting CHK ticks both nodes. Size is only focused, yet both ticked rows
                        // are expected to be linked.
                        chars.FindNodeByFieldValue("ICHAR_ID", iSize)["CHK"] = 1;
                        chars.FindNodeByFieldValue("ICHAR_ID", iRating)["CHK"] = 1;
                        Focus(chars, "ICHAR_ID", iSize);
                        Ui.Get<ToolStripButton>(s, "tsmbtnSelect").PerformClick();
                    });
                    Ui.Get<Button>(e, "btnCharSelect").PerformClick();
                    TreeList linked = Ui.Get<TreeList>(e, "xtlChar");
                    // With Rating focused, raising the level check handler marks it as the level.
                    // The OK answer is queued for the message raised by btnOK.
                    Focus(linked, "ICHAR_ID", iRating);
                    Ui.Call(e, "riIS_LEVEL_IN_CBS_TREE_CheckStateChanged", null, EventArgs.Empty);
                    Ui.Answer(DialogResult.OK);
                    Ui.Get<Button>(e, "btnOK").PerformClick();
                });
                Click(f, "tSBChar");
                DataSet ds = Ui.Get<DataSet>(f, "oDs");
                // Table 1 of the screen's DataSet holds the characteristic links, and both must be
                // there for the class after OK.
                Assert.Equal(2, ds.Tables[1].Select("ITEM_CLASS_ID=" + iClass).Length);
                Assert.Equal(new[] { "M_4372" }, Ui.Messages);

                // The class's Characteristics tab ticks Show as Level (1) for Rating alone.
                GridView view = Ui.Get<GridView>(f, "gridView1");
                // The class row is focused before the detail list of gridView2 is read.
                for (int i = 0; i < view.RowCount; i++)
                    if (Convert.ToInt32(view.GetDataRow(i)["ITEM_CLASS_ID"]) == iClass) view.FocusedRowHandle = i;
                DataGridView list = Ui.Get<DataGridView>(Ui.Get<GridView>(f, "gridView2"), "grid");
                int iLevelRow = -1, iPlainRow = -1;
                // Rows are told apart by ICHAR_ID: Rating's row is the level row, and the other
                // row is Size's.
                foreach (DataGridViewRow row in list.Rows)
                    if (Convert.ToInt32(((DataRowView)row.DataBoundItem)["ICHAR_ID"]) == iRating) iLevelRow = row.Index; else iPlainRow = row.Index;
                // The ticked cell must have more than 5 dark pixels beyond the unticked one, not
                // merely one more.
                Assert.True(Ink(list, iLevelRow, "gc_IS_LEVEL_IN_CBS_TREE") > Ink(list, iPlainRow, "gc_IS_LEVEL_IN_CBS_TREE") + 5, "a 1 is shown unticked");
            });
            // In the table, Rating alone carries IS_LEVEL_IN_CBS_TREE=1, and the class has exactly
            // two links.
            Assert.Equal(iRating, Convert.ToInt32(Db.Scalar("SELECT ICHAR_ID FROM CBS_ICHAR_ICLASS_LINK WHERE ITEM_CLASS_ID=@p0 AND IS_LEVEL_IN_CBS_TREE=1", iClass)));
            Assert.Equal(2L, Count("SELECT COUNT(*) FROM CBS_ICHAR_ICLASS_LINK WHERE ITEM_CLASS_ID=@p0", iClass));
        }

        [Fact]
        public void Certificates_genealogy_and_number_template_are_linked_to_a_class()
        {
            int iCert;
            int iClass = Db.ClassWithCertificate(out iCert);
            // A second certificate with code and name "L"+id and item type 0 gives the picker a
            // row that the look-for text can isolate.
            int iNew = Db.NextId("NEXT_CERT_ID");
            Db.Query("INSERT INTO CBS_CERTIFICATES_MSTR (CERT_ID, CERT_CODE, CERT_NAME, CERT_ITEM_TYPE) VALUES (@p0, @p1, @p1, 0)", iNew, "L" + iNew);
            Ui.Run(() =>
            {
                Form f = OpenClassification(iClass);
                Ui.Next<frmLinkCertificates>(l =>
                {
                    // the linked certificate taken off (gone at once) and put back before OK stays linked
                    foreach (int iPass in new[] { 0, 1 })
                    {
                        Ui.Next<frmSelectCertificate>(s =>
                        {
                            Focus(Ui.Get<TreeList>(s, "xtlCertificate"), "CERT_ID", iCert);
                            Ui.Call(s, "rpiChkSelect_CheckStateChanged", null, EventArgs.Empty);
                            Ui.Get<ToolStripButton>(s, "tsmbtnSelect").PerformClick();
                        });
                        Ui.Get<Button>(l, "btnCertificate").PerformClick();
                    }
                    Ui.Next<frmSelectCertificate>(s =>
                    {
                        // the list narrows to the look-for text and widens again when it is cleared
                        Ui.Get<ToolStripComboBox>(s, "tsbCmblookFor").Text = "L" + iNew;
                        Assert.Equal(1, Ui.Get<TreeList>(s, "xtlCertificate").Nodes.Count);
                        Ui.Get<ToolStripComboBox>(s, "tsbCmblookFor").Text = "";
                        Assert.True(Ui.Get<TreeList>(s, "xtlCertificate").Nodes.Count > 1);
                        Focus(Ui.Get<TreeList>(s, "xtlCertificate"), "CERT_ID", iNew);
                        Ui.Call(s, "rpiChkSelect_CheckStateChanged", null, EventArgs.Empty);
                        Ui.Get<ToolStripButton>(s, "tsmbtnSelect").PerformClick();
                    });
                    Ui.Get<Button>(l, "btnCertificate").PerformClick();
                    Assert.NotNull(Ui.Get<TreeList>(l, "xtlSelectedCert").FindNodeByFieldValue("CERT_ID", iNew));
                    Ui.Next(p => Ui.Close(p, DialogResult.OK));   // the genealogy picker: its first row
                    Ui.Get<Button>(l, "btnSelGene").PerformClick();
                    Ui.Next(p => Ui.Close(p, DialogResult.OK));   // the number template picker: its first row
                    Ui.Get<Button>(l, "btnBrowseNumGen").PerformClick();
                    Ui.Answer(DialogResult.OK);
                    Ui.Get<Button>(l, "btnOk").PerformClick();
                });
                Click(f, "tsBCert");
                DataSet ds = Ui.Get<DataSet>(f, "oDs");
                // Table 2 of the DataSet holds the certificate links: the seeded one and the new
                // one, after the remove and re-add.
                Assert.Equal(2, ds.Tables[2].Select("ITEM_CLASS_ID=" + iClass).Length);
            });
            // The new link is saved with WEIGHTAGE 1, and the seeded certificate is linked exactly
            // once despite being taken off and put back.
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM CBS_CERTIFICATE_ICLASS_LINK WHERE ITEM_CLASS_ID=@p0 AND CERT_ID=@p1 AND WEIGHTAGE=1", iClass, iNew));
            Assert.Equal(1L, Count("SELECT COUNT(*) FROM CBS_CERTIFICATE_ICLASS_LINK WHERE ITEM_CLASS_ID=@p0 AND CERT_ID=@p1", iClass, iCert));
            // Both pickers closed with OK leave a non-null genealogy key and number template on
            // the class row.
            DataTable dt = Db.Query("SELECT GENO_KEY, NUM_GEN_TMPL FROM CBS_ITEM_CLASS_MSTR WHERE ITEM_CLASS_ID=@p0", iClass);
            Assert.NotEqual(DBNull.Value, dt.Rows[0]["GENO_KEY"]);
            Assert.NotEqual(DBNull.Value, dt.Rows[0]["NUM_GEN_TMPL"]);
        }

        [Fact]
        public void A_certificate_template_cell_is_mapped_to_a_characteristic()
        {
            int iCert;
            int iClass = Db.ClassWithCertificate(out iCert);
            int iChar = Characteristic("Tag");
            // The Tag characteristic is linked to the class as a level before the screen opens.
            // The class's existing certificate link id keys the map header checked at the end.
            LinkCharacteristic(iClass, iChar, 1);
            int iLink = Convert.ToInt32(Db.Scalar("SELECT CERT_ICLASS_LINK_ID FROM CBS_CERTIFICATE_ICLASS_LINK WHERE ITEM_CLASS_ID=@p0", iClass));
            Ui.Run(() =>
            {
                Form f = OpenClassification(iClass);
                Ui.Next<frmLinkCertificates>(l =>
                {
                    // Focusing the linked certificate gives btnTemplate the link whose template is
                    // mapped.
                    Focus(Ui.Get<TreeList>(l, "xtlSelectedCert"), "CERT_ID", iCert);
                    // Three dialogs nest: link certificates, then template map, then
                    // characteristic select. Each handler is queued inside its parent's handler,
                    // before the click that opens it.
                    Ui.Next<frmCBSTemplateCharMapDetails>(m =>
                    {
                        Ui.Next<frmCBSDefCharSelect>(c =>
                        {
                            GridView view = Ui.Get<GridView>(c, "gridView1");
                            view.ClearSelection();
                            view.SelectRow(0);
                            Ui.Get<Button>(c, "btnSelect").PerformClick();
                        });
                        Ui.Get<Button>(m, "btnAddSinge").PerformClick();
                        TreeList header = Ui.Get<TreeList>(m, "xtlDP");
                        // The added characteristic's row is given sheet Sheet1 and cell B4 before
                        // saving, and OK answers the save message.
                        header.FindNodeByFieldValue("ICHAR_ID", iChar)["LOCATION"] = "B4";
                        header.FindNodeByFieldValue("ICHAR_ID", iChar)["CONTAINER"] = "Sheet1";
                        Ui.Answer(DialogResult.OK);
                        Ui.Get<Button>(m, "btnSave").PerformClick();
                    });
                    Ui.Get<Button>(l, "btnTemplate").PerformClick();
                    // Cancel closes the link dialog. The map was already stored by btnSave, so it
                    // must survive the cancel.
                    Ui.Get<Button>(l, "btnCancel").PerformClick();
                });
                Click(f, "tsBCert");
                Assert.Equal(new[] { "M_532" }, Ui.Messages);
            });
            // The detail rows are reached through the map header of this class-certificate link
            // and filtered to the Tag characteristic.
            DataTable dt = Db.Query("SELECT M.ICHAR_ID, M.LOCATION, M.CONTAINER FROM CBS_CERT_CHAR_MAP M JOIN CBS_CERT_CHAR_MAP_MSTR H ON H.CBS_CERT_CHAR_MAP_ID=M.CBS_CERT_CHAR_MAP_ID WHERE H.CERT_ICLASS_LINK_ID=@p0 AND M.ICHAR_ID=@p1", iLink, iChar);
            Assert.Equal("B4", dt.Rows[0]["LOCATION"]);
            Assert.Equal("Sheet1", dt.Rows[0]["CONTAINER"]);
        }

        [Fact]
        public void A_class_with_linked_characteristics_or_certificates_is_not_removed()
        {
            int iCert;
            // Two classes are seeded. The second loses its certificate link and gets a
            // characteristic link instead, so each is blocked for a different reason.
            int iWithCert = Db.ClassWithCertificate(out iCert);
            int iWithChar = Db.ClassWithCertificate(out iCert);
            Db.Query("DELETE FROM CBS_CERTIFICATE_ICLASS_LINK WHERE ITEM_CLASS_ID=@p0", iWithChar);
            LinkCharacteristic(iWithChar, Characteristic("Type"), 1);
            Ui.Run(() =>
            {
                // The characteristics case runs first, which fixes the order of the two expected
                // messages.
                foreach (int iClass in new[] { iWithChar, iWithCert })
                {
                    Form f = OpenClassification(iClass);
                    Ui.Answer(DialogResult.OK);
                    Click(f, "tSBRemove");
                    f.Close();
                }
                Assert.Equal(new[] { "The selected classification cannot be removed as there are Characteristics linked.",
                                     "The selected classification cannot be removed as there are Records linked." }, Ui.Messages);
            });
            // Both classes still exist after the refused removals.
            Assert.Equal(2L, Count("SELECT COUNT(*) FROM CBS_ITEM_CLASS_MSTR WHERE ITEM_CLASS_ID IN (@p0, @p1)", iWithChar, iWithCert));
        }

        [Fact]
        public void A_characteristic_is_added_with_its_column_resized_and_deleted()
        {
            string sName = "Char " + Db.NextId("NEXT_CBS_ID");
            Ui.Run(() =>
            {
                Form f = Open("characteristics");
                Ui.Next<frmItemCharEntry>(d =>
                {
                    Ui.Get<TextBox>(d, "txt_ICHAR_NAME").Text = sName;
                    // Data type index 0 with size 40 must give a column of length 40 in
                    // cbs_item_details.
                    Ui.Get<ComboBox>(d, "cmbDataType").SelectedIndex = 0;
                    Ui.Get<NumericUpDown>(d, "spinSize").Value = 40;
                    Ui.Get<Button>(d, "btnOk").PerformClick();
                });
                Ui.Answer(DialogResult.OK);
                Click(f, "tbtnNew");
                DataTable dt = Db.Query("SELECT ICHAR_ID, ICHAR_FIELD_NAME FROM CBS_ITEM_CHAR_MSTR WHERE ICHAR_NAME=@p0", sName);
                int iChar = Convert.ToInt32(dt.Rows[0][0]);
                // The column name is read back from the master row, because the screen chooses it.
                string sColumn = dt.Rows[0][1].ToString();
                Assert.Equal(40L, ColumnLength(sColumn));

                TreeList tree = Ui.Get<TreeList>(f, "xtChar");
                Focus(tree, "ICHAR_ID", iChar);
                Ui.Next<frmItemCharEntry>(d =>
                {
                    // On edit the data type is locked while the size can change. Saving 60 must
                    // widen the existing column.
                    Assert.False(Ui.Get<ComboBox>(d, "cmbDataType").Enabled);
                    Ui.Get<NumericUpDown>(d, "spinSize").Value = 60;
                    Ui.Get<Button>(d, "btnOk").PerformClick();
                });
                Ui.Answer(DialogResult.OK);
                Click(f, "tbtnEdit");
                Assert.Equal(60L, ColumnLength(sColumn));

                Focus(tree, "ICHAR_ID", iChar);
                Ui.Answer(DialogResult.Yes);
                Click(f, "tbtnRemove");
                Assert.Null(tree.FindNodeByFieldValue("ICHAR_ID", iChar));
                // The exact message list: one code after the add, one after the edit, one after
                // the delete, in that order.
                Assert.Equal(new[] { "M_536", "M_537", "M_320" }, Ui.Messages);
                Assert.Equal(0L, Count("SELECT COUNT(*) FROM CBS_ITEM_CHAR_MSTR WHERE ICHAR_ID=@p0", iChar));
            });
        }

        static long ColumnLength(string sColumn)
        {
            // Reads the declared length from information_schema for the current database
            // (DATABASE() is MySQL's), with the table name in lower case.
            return Count("SELECT CHARACTER_MAXIMUM_LENGTH FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME='cbs_item_details' AND COLUMN_NAME=@p0", sColumn);
        }
    
        [Fact]
        public void The_search_of_each_master_screen_narrows_its_list()
        {
            // A random key of "Q" plus ten hex digits, so each master's search should match only
            // the row inserted below.
            string sKey = "Q" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // One row per master is inserted directly, each named with the key. The characteristic
            // row has no field name or column.
            Db.Query("INSERT INTO CBS_ITEM_CLASS_MSTR (ITEM_CLASS_ID, CLASS_NAME, ICON_FILE_ID) VALUES (@p0, @p1, 0)", Db.NextId("NEXT_ITEM_CLASS_ID"), sKey);
            Db.Query("INSERT INTO CBS_CERTIFICATES_MSTR (CERT_ID, CERT_CODE, CERT_NAME, CERT_ITEM_TYPE) VALUES (@p0, @p1, @p1, 0)", Db.NextId("NEXT_CERT_ID"), sKey);
            Db.Query("INSERT INTO CBS_ITEM_CHAR_MSTR (ICHAR_ID, ICHAR_NAME, ICHAR_DATA_TYPE, ICHAR_SIZE, ICHAR_DECIMAL_SIZE) VALUES (@p0, @p1, 0, 10, 0)", Db.NextId("NEXT_CBS_ITEM_CHAR_ID"), sKey);
            Ui.Run(() =>
            {
                Form f = Open("itemclasses");
                Ui.Get<ToolStripComboBox>(f, "tsbCmbLookFor").Text = sKey;
                Click(f, "tsCmbSearch");
                Assert.Equal(1, Ui.Get<TreeList>(f, "xtClass").Nodes.Count);

                f = Open("certificates");
                Ui.Get<ToolStripComboBox>(f, "tsbCmbLookFor").Text = sKey;
                Click(f, "btnSearch");
                Assert.Equal(1, Ui.Get<TreeList>(f, "xtlcertificate").Nodes.Count);

                f = Open("characteristics");
                Ui.Get<ToolStripComboBox>(f, "tsbCmbLookFor").Text = sKey;
                Click(f, "tsCmbSearch");
                Assert.Equal(1, Ui.Get<TreeList>(f, "xtChar").Nodes.Count);

                f = Open("classifications");
                ToolStripTextBox txtSearch = Ui.Get<ToolStripTextBox>(f, "txtSearch");
                // The classification search box must be on screen with a real width before it is
                // used.
                Assert.True(txtSearch.Bounds.Width >= 100 && txtSearch.TextBox.Parent != null, "the search box is not shown");
                txtSearch.Text = sKey;
                // The search runs on Enter, so OnKeyUp of the inner TextBox is raised by name with
                // Keys.Return.
                Ui.Call(txtSearch.TextBox, "OnKeyUp", new KeyEventArgs(Keys.Return));
                Assert.Equal(1, Ui.Get<GridView>(f, "gridView1").RowCount);
            });
        }
    }
}
