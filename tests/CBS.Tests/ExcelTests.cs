/*
 * Drives the main window's Excel commands end to end and checks the workbooks and rows they
 * produce. Each test first writes its own CBS rows, then clicks nav bar items inside a UI run,
 * then reads the resulting .xls back with NPOI. The sheet helpers Text, RowOf and ColumnOf take
 * 1-based rows and columns like Excel, and Text shifts them to NPOI's 0-based indexes. Template
 * generation must come before Fill, which edits that generated file in place, and the import then
 * reads the edited file. TaggedClass supplies the class whose Tag and Area characteristics the
 * template and the import exercise.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CertificationBreakdownStructure;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace CBS.Tests
{
    /// <summary>The main window's Excel jobs: the import template, the import, the status report and the certificate dossier.</summary>
    public class ExcelTests
    {
        /// <summary>
        /// Both shortcuts forward to the main window tests, so every Excel test works on a window
        /// opened with the edit lock taken.
        /// </summary>
        static frmCBSMain Open(int iCbs) { return MainWindowTests.OpenForEdit(iCbs); }

        static void Select(frmCBSMain f, int iNode) { MainWindowTests.Select(f, iNode); }

        /// <summary>
        /// Gives a unique .xls path in a shared folder under the system temp directory, such as
        /// template-1a2b3c4d.xls, built from the first 8 hex digits of a new GUID. The folder is
        /// created when missing, but the file is not, so it exists afterwards only if the command
        /// under test writes it.
        /// </summary>
        static string NewFile(string sName)
        {
            string sDir = Path.Combine(Path.GetTempPath(), "cbs-excel-tests");
            Directory.CreateDirectory(sDir);
            string sFile = Path.Combine(sDir, sName + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".xls");
            return sFile;
        }

        static HSSFWorkbook Read(string sFile)
        {
            // HSSFWorkbook loads the whole stream in its constructor, so the file can be closed
            // here and later overwritten, as Fill does.
            using (FileStream fs = new FileStream(sFile, FileMode.Open, FileAccess.Read)) return new HSSFWorkbook(fs);
        }

        static string Text(ISheet oSheet, int iRow, int iCol)
        {
            // Rows and columns arrive 1-based and become NPOI's 0-based indexes. A row or cell
            // never created reads as "", and DataFormatter returns the text as Excel would display
            // it, so numbers such as the class id come back as strings.
            IRow r = oSheet.GetRow(iRow - 1);
            ICell c = r == null ? null : r.GetCell(iCol - 1);
            return c == null ? "" : new DataFormatter().FormatCellValue(c);
        }

        /// <summary>The 1-based row whose column iCol reads sText (0 when none).</summary>
        static int RowOf(ISheet oSheet, int iCol, string sText)
        {
            // LastRowNum is the 0-based index of the last row, so adding 1 lets the loop reach the
            // last 1-based row; the first match wins.
            for (int r = 1; r <= oSheet.LastRowNum + 1; r++) if (Text(oSheet, r, iCol) == sText) return r;
            return 0;
        }

        /// <summary>The 1-based column of row iRow that reads sText (0 when none).</summary>
        static int ColumnOf(ISheet oSheet, int iRow, string sText)
        {
            IRow r = oSheet.GetRow(iRow - 1);
            // LastCellNum is one past the last 0-based cell index, which is the last 1-based
            // column, so the bound is inclusive; a missing row gives 0.
            for (int c = 1; r != null && c <= r.LastCellNum; c++) if (Text(oSheet, iRow, c) == sText) return c;
            return 0;
        }

        /// <summary>A class whose items carry a tree-level text characteristic Tag and a grouping one Area (columns of CBS_ITEM_DETAILS, 20 characters) and one certificate.</summary>
        static int TaggedClass(out int riCert)
        {
            // The two characteristic columns are added only when absent, so repeated calls across
            // tests don't fail on duplicate columns.
            Db.Query("ALTER TABLE CBS_ITEM_DETAILS ADD COLUMN IF NOT EXISTS XLT_TAG VARCHAR(128), ADD COLUMN IF NOT EXISTS XLT_AREA VARCHAR(128)");
            int iClass = Db.ClassWithCertificate(out riCert);
            int iSeq = 1;
            // Each spec holds the field name, display name, tree-level flag and grouping flag: Tag
            // becomes a tree level and Area a grouping field, linked with sequence numbers 1 and
            // 2.
            foreach (string[] c in new[] { new[] { "XLT_TAG", "Tag", "1", "0" }, new[] { "XLT_AREA", "Area", "0", "1" } })
            {
                // One characteristic a name, as the characteristic screen keeps them: made once, shared by the classes.
                object oChar = Db.Scalar("SELECT ICHAR_ID FROM CBS_ITEM_CHAR_MSTR WHERE ICHAR_FIELD_NAME=@p0", c[0]);
                // A fresh id is drawn only when the field name isn't registered yet. The insert
                // declares data type 0 and size 20, the limit the invalid-import test exceeds.
                int iChar = oChar == null ? Db.NextId("NEXT_CBS_ITEM_CHAR_ID") : Convert.ToInt32(oChar);
                if (oChar == null)
                    Db.Query("INSERT INTO CBS_ITEM_CHAR_MSTR (ICHAR_ID, ICHAR_NAME, ICHAR_FIELD_NAME, ICHAR_DATA_TYPE, ICHAR_SIZE) VALUES (@p0, @p1, @p2, 0, 20)", iChar, c[1], c[0]);
                // The link row is inserted on every call, tying the new or existing characteristic
                // to the class just obtained, with its flags parsed from the spec.
                Db.Query("INSERT INTO CBS_ICHAR_ICLASS_LINK (CLASS_CHAR_LINK_ID, ITEM_CLASS_ID, ICHAR_ID, IS_LEVEL_IN_CBS_TREE, IS_GROUPING_FIELD, SEQUENCE_NO) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                    Db.NextId("NEXT_CLASS_CHAR_LINK_ID"), iClass, iChar, int.Parse(c[2]), int.Parse(c[3]), iSeq++);
            }
            return iClass;
        }

        /// <summary>The template generation warns (one message) when a class name can't name a sheet: too long, Excel's forbidden characters, or a repeat.</summary>
        static void ExpectSheetNameWarning()
        {
            // Collects the names of classes that have a characteristic link or a certificate link;
            // DISTINCT on id and name makes a class linked both ways count once.
            var names = Db.Query("SELECT DISTINCT M.ITEM_CLASS_ID, M.CLASS_NAME FROM CBS_ITEM_CLASS_MSTR M WHERE EXISTS (SELECT 1 FROM CBS_ICHAR_ICLASS_LINK L WHERE L.ITEM_CLASS_ID = M.ITEM_CLASS_ID) " +
                "OR EXISTS (SELECT 1 FROM CBS_CERTIFICATE_ICLASS_LINK L WHERE L.ITEM_CLASS_ID = M.ITEM_CLASS_ID)").Rows.Cast<DataRow>().Select(r => r["CLASS_NAME"].ToString()).ToList();
            // Excel limits a sheet name to 31 characters, forbids : \ / ? * [ ] and treats names
            // that differ only in case as repeats. Only a name that is empty or breaks one of
            // these rules leads to the OK step for the warning.
            if (names.Any(s => s.Length == 0 || s.Length > 31 || s.IndexOfAny(":\\/?*[]".ToCharArray()) >= 0)
                || names.GroupBy(s => s.ToUpperInvariant()).Any(g => g.Count() > 1))
                Ui.Answer(DialogResult.OK);
        }

        /// <summary>Generates the template from the main window (the save dialog given sFile) and returns the sheet of class iClass.</summary>
        static ISheet Template(frmCBSMain f, string sFile, int iClass)
        {
            // The warning expectation and the target file are set before the click that generates
            // the workbook. NPOI's GetSheet returns null when no sheet is named "Class" plus the
            // id.
            ExpectSheetNameWarning();
            Ui.File(sFile);
            Ui.Get<NavBarItem>(f, "nbiGenLevelTemplate").PerformClick();
            Assert.True(File.Exists(sFile), "no template at " + sFile);
            return Read(sFile).GetSheet("Class" + iClass);
        }

        /// <summary>Writes item rows (from sheet row 7) into the template's class sheet: each row the values by field name.</summary>
        static void Fill(string sFile, int iClass, params string[][] oRows)
        {
            // The workbook is read whole and then written back over the same path with
            // FileMode.Create, which truncates the file first.
            HSSFWorkbook oBook = Read(sFile);
            ISheet oSheet = oBook.GetSheet("Class" + iClass);
            for (int i = 0; i < oRows.Length; i++)
            {
                // Rows start at 0-based index 6, that is sheet row 7, below the template's heading
                // rows.
                IRow r = oSheet.CreateRow(6 + i);
                // Values come in name/value pairs, and each name is looked up in row 1, where the
                // template keeps field names. An odd trailing name without a value is skipped by
                // the k + 1 bound.
                for (int k = 0; k + 1 < oRows[i].Length; k += 2)
                    r.CreateCell(ColumnOf(oSheet, 1, oRows[i][k]) - 1).SetCellValue(oRows[i][k + 1]);
            }
            using (FileStream fs = new FileStream(sFile, FileMode.Create, FileAccess.Write)) oBook.Write(fs);
        }

        /// <summary>
        /// The template's certificate column header is "A" plus the id right-aligned in 10
        /// characters; for example, 42 gives "A", then eight spaces, then "42".
        /// </summary>
        static string CertField(int iCert) { return "A" + iCert.ToString().PadLeft(10); }

        [Fact]
        public void A_generated_template_filled_in_imports_its_items_under_the_level_and_groups_them()
        {
            int iRoot, iCert;
            int iCbs = Db.NewCbs(out iRoot);
            int iClass = TaggedClass(out iCert);
            string sFile = NewFile("template");
            Ui.Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                Select(f, iRoot);
                ISheet oSheet = Template(f, sFile, iClass);
                Assert.NotNull(oSheet);
                // Row 3 column 1 carries the class id, and row 6 holds the label, with * on the
                // tree-level characteristic. Row 2 marks the certificate column with CERT, and row
                // 1, which holds the field names, is hidden.
                Assert.Equal(iClass.ToString(), Text(oSheet, 3, 1));
                int iTag = ColumnOf(oSheet, 1, "XLT_TAG"), iCertCol = ColumnOf(oSheet, 1, CertField(iCert));
                Assert.Equal("Tag*", Text(oSheet, 6, iTag));
                Assert.Equal("CERT", Text(oSheet, 2, iCertCol));
                Assert.True(oSheet.GetRow(0).ZeroHeight);

                // P-101 gets the certificate (Y) and P-102 does not (N); both share Area North, so
                // they fall into one group.
                Fill(sFile, iClass, new[] { "XLT_TAG", "P-101", "XLT_AREA", "North", CertField(iCert), "Y" },
                                    new[] { "XLT_TAG", "P-102", "XLT_AREA", "North", CertField(iCert), "N" });
                Ui.File(sFile);
                Ui.Answer(DialogResult.OK);
                Ui.Get<NavBarItem>(f, "nbiImpLevelfromExcelFile").PerformClick();

                TreeList tree = Ui.Get<TreeList>(f, "xtlLevels");
                // Only item nodes (type 2) directly under the root are read, ordered by code, so
                // P-101 comes first with the first child code 0001.0001.
                DataTable items = Db.Query("SELECT L.NODE_ID, L.NODE_NAME, L.NODE_CODE, D.XLT_AREA FROM CBS_LEVELS L INNER JOIN CBS_ITEM_DETAILS D ON D.ITEM_ID = L.NODE_ID " +
                    "WHERE L.CBS_ID = @p0 AND L.PARENT_NODE_ID = @p1 AND L.NODE_TYPE = 2 ORDER BY L.NODE_CODE", iCbs, iRoot);
                Assert.Equal(new[] { "P-101", "P-102" }, items.Rows.Cast<DataRow>().Select(r => r["NODE_NAME"].ToString()));
                Assert.Equal("0001.0001", items.Rows[0]["NODE_CODE"]);
                Assert.Equal("North", items.Rows[0]["XLT_AREA"]);
                // Only the Y row produced a certificate link; the N row produced none at all.
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM CBS_ITEM_CERTIFICATES WHERE ITEM_ID = @p0 AND CERT_ID = @p1", items.Rows[0]["NODE_ID"], iCert)));
                Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM CBS_ITEM_CERTIFICATES WHERE ITEM_ID = @p0", items.Rows[1]["NODE_ID"])));
                // The refreshed tree shows each imported item with zero progress.
                foreach (DataRow r in items.Rows) Assert.Equal("0", tree.FindNodeByFieldValue("NODE_ID", r["NODE_ID"])["PROGRESS_PERCENTAGE"].ToString());

                // The grouping value became a group under the level, holding both items as references.
                object oGroup = Db.Scalar("SELECT NODE_ID FROM CBS_LEVELS WHERE CBS_ID = @p0 AND PARENT_NODE_ID = @p1 AND NODE_TYPE = 1 AND UPPER(NODE_NAME) = 'NORTH'", iCbs, iRoot);
                Assert.NotNull(oGroup);
                // Counting rows whose parent is the group and whose LINK_REF_TYPE is 1 gives 2,
                // one per imported item.
                Assert.Equal(2L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM CBS_LEVELS WHERE CBS_ID = @p0 AND PARENT_NODE_ID = @p1 AND LINK_REF_TYPE = 1", iCbs, oGroup)));
                Assert.NotNull(tree.FindNodeByFieldValue("NODE_ID", oGroup));
            });
        }

        [Fact]
        public void An_import_with_an_invalid_row_is_refused_and_the_row_marked_with_its_message()
        {
            int iRoot, iCert;
            int iCbs = Db.NewCbs(out iRoot);
            int iClass = TaggedClass(out iCert);
            string sFile = NewFile("invalid");
            Ui.Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                Select(f, iRoot);
                Template(f, sFile, iClass);
                // The second tag is 29 characters, over the size of 20 the Tag characteristic was
                // given, so that row fails the length check while the first row passes.
                Fill(sFile, iClass, new[] { "XLT_TAG", "P-201", "XLT_AREA", "South" },
                                    new[] { "XLT_TAG", "A tag much longer than twenty", "XLT_AREA", "South" });
                Ui.File(sFile);
                Ui.Answer(DialogResult.OK);
                Ui.Get<NavBarItem>(f, "nbiImpLevelfromExcelFile").PerformClick();

                // Nothing at all is under the root: the valid first row is not imported either, so
                // one bad row rejects the whole file.
                Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM CBS_LEVELS WHERE CBS_ID = @p0 AND PARENT_NODE_ID = @p1", iCbs, iRoot)));
                // The workbook is shown with each row's verdict in the column after the last.
                string sShown = Ui.Messages.Last().Split('\n').Last().Trim();
                ISheet oSheet = Read(sShown).GetSheet("Class" + iClass);
                // LastCellNum equals the number of columns in the field-name row, so adding 1
                // lands just past them. With field names in columns 1 to 5, LastCellNum is 5 and
                // the verdicts sit in column 6. Rows 7 and 8 are the two rows Fill wrote.
                int iMsg = oSheet.GetRow(0).LastCellNum + 1;
                Assert.Equal("Validated Successfully.", Text(oSheet, 7, iMsg));
                Assert.Equal("Error in Data length. (Tag*)", Text(oSheet, 8, iMsg));
            });
        }

        [Fact]
        public void Import_is_refused_below_an_item_and_below_a_level_that_has_levels()
        {
            int iRoot, iCert;
            int iCbs = Db.NewCbs(out iRoot);
            // The root gets a level and the level gets an item, so both selections below are
            // places where the import must refuse.
            int iLevel = Db.Node(iCbs, iRoot, 0, "0001.0001", "Area 1");
            int iItem = Db.Item(iCbs, iLevel, "0001.0001.0001", Db.ClassWithCertificate(out iCert), iCert, 0);
            Ui.Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                NavBarItem nbi = Ui.Get<NavBarItem>(f, "nbiImpLevelfromExcelFile");
                Select(f, iItem);
                // Each refused click is preceded by an OK step, and the two expected messages come
                // in click order, the item's first.
                Ui.Answer(DialogResult.OK);
                nbi.PerformClick();
                Select(f, iRoot);
                Ui.Answer(DialogResult.OK);
                nbi.PerformClick();
                Assert.Equal(new[] { "M_4624", "M_4622" }, Ui.Messages.ToArray());
            });
        }

        /// <summary>A CBS with a level under its root holding two items: one tagged "P-1" with its certificate planned (status 0), one with its certificate attached (status 2).</summary>
        static int ReportCbs(out int riRoot, out int riLevel)
        {
            int iCert, iTaggedCert;
            int iCbs = Db.NewCbs(out riRoot);
            riLevel = Db.Node(iCbs, riRoot, 0, "0001.0001", "Area 1");
            // The tagged item uses TaggedClass's class and certificate, so the Tag value P-1 set
            // next is what the report's formula must find.
            int iTagged = Db.Item(iCbs, riLevel, "0001.0001.0001", TaggedClass(out iTaggedCert), iTaggedCert, 0);
            Db.Query("UPDATE CBS_ITEM_DETAILS SET XLT_TAG = 'P-1' WHERE ITEM_ID = @p0", iTagged);
            Db.Item(iCbs, riLevel, "0001.0001.0002", Db.ClassWithCertificate(out iCert), iCert, 2);
            return iCbs;
        }

        [Fact]
        public void The_status_report_counts_the_certificates_of_each_level_for_the_CBS_and_for_a_level()
        {
            int iRoot, iLevel;
            int iCbs = ReportCbs(out iRoot, out iLevel);
            string sAll = NewFile("status"), sLevel = NewFile("status-level");
            Ui.Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                Select(f, iRoot);
                // The whole-CBS report is taken with the root selected, and the level report with
                // the level selected through a second nav item.
                Ui.File(sAll);
                Ui.Answer(DialogResult.OK);
                Ui.Get<NavBarItem>(f, "nbiStatusReport").PerformClick();
                Select(f, iLevel);
                Ui.File(sLevel);
                Ui.Answer(DialogResult.OK);
                Ui.Get<NavBarItem>(f, "nbiStatusReport1").PerformClick();
            });
            foreach (string sFile in new[] { sAll, sLevel })
            {
                ISheet oSheet = Read(sFile).GetSheetAt(0);
                // Row 1 is the header. The level's name sits left of Type, one column over or,
                // failing that, two.
                int iType = ColumnOf(oSheet, 1, "Type"), iPlanned = ColumnOf(oSheet, 1, "Planned");
                Assert.True(iType > 1 && iPlanned > iType, sFile);
                int iRow = RowOf(oSheet, iType - 1, "Area 1");
                if (iRow == 0) iRow = RowOf(oSheet, iType - 2, "Area 1");
                Assert.True(iRow > 1, "no row for the level in " + sFile);
                Assert.Equal("Level", Text(oSheet, iRow, iType));
                // The five cells from the Planned column on read 1, 0, 1, 0, 2 for the level's two
                // items.
                Assert.Equal(new[] { "1", "0", "1", "0", "2" }, Enumerable.Range(iPlanned, 5).Select(c => Text(oSheet, iRow, c)));
                // Range(2, LastRowNum) covers sheet rows 2 to LastRowNum + 1, every row below the
                // header; for example, LastRowNum 9 gives rows 2 to 10. Visible rows with a Type
                // count 4 in the whole-CBS report and 3 in the level report. A non-empty Text
                // proves the row exists before ZeroHeight is read.
                Assert.Equal(sFile == sAll ? 4 : 3, Enumerable.Range(2, oSheet.LastRowNum).Count(r => Text(oSheet, r, iType) != "" && !oSheet.GetRow(r - 1).ZeroHeight));
                // The tagged item's name is looked up from its characteristics, in the hidden row below it.
                IRow oItem = Enumerable.Range(1, oSheet.LastRowNum).Select(r => oSheet.GetRow(r)).First(r => r != null && r.Cells.Any(c => c.CellType == CellType.Formula));
                ICell oName = oItem.Cells.First(c => c.CellType == CellType.Formula);
                // Text takes 1-based rows and GetRow takes 0-based ones, so RowNum + 1 means the
                // item's own row in Text but the row below it in GetRow. For RowNum 4, Text reads
                // sheet row 5, while GetRow(5) is sheet row 6, the hidden one.
                Assert.Equal("Item", Text(oSheet, oItem.RowNum + 1, iType));
                // NPOI's formula evaluator resolves the lookup, which must yield the tag value
                // P-1.
                Assert.Equal("P-1", oSheet.Workbook.GetCreationHelper().CreateFormulaEvaluator().Evaluate(oName).StringValue);
                Assert.True(oSheet.GetRow(oItem.RowNum + 1).ZeroHeight);
            }
        }

        [Fact]
        public void The_certificate_dossier_lists_the_nodes_with_their_certificates_for_the_CBS_and_for_a_level()
        {
            int iRoot, iLevel;
            int iCbs = ReportCbs(out iRoot, out iLevel);
            string sAll = NewFile("dossier"), sLevel = NewFile("dossier-level");
            Ui.Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                Select(f, iRoot);
                Ui.File(sAll);
                Ui.Get<NavBarItem>(f, "nbiExpExcel").PerformClick();
                Select(f, iLevel);
                Ui.File(sLevel);
                Ui.Get<NavBarItem>(f, "nbiExpExcelLevel").PerformClick();
                // A third export with no file given must finish without any message, like the two
                // exports that write files.
                Ui.File(null);
                Ui.Get<NavBarItem>(f, "nbiExpExcelLevel").PerformClick();
                Assert.Empty(Ui.Messages);
            });

            ISheet oAll = Read(sAll).GetSheetAt(0);
            // Row 2 heads the dossier with the CBS, whose two texts here both read T plus the id.
            Assert.Equal("CBS: T" + iCbs + " - T" + iCbs, Text(oAll, 2, 1));
            // Every position below is relative to the header row whose column 1 reads
            // Level/Group/Item.
            int iHead = RowOf(oAll, 1, "Level/Group/Item");
            int iStatus = ColumnOf(oAll, iHead, "Status"), iType = ColumnOf(oAll, iHead, "Type");
            Assert.Equal("T" + iCbs, Text(oAll, iHead + 1, 1));
            // Depth is shown by column: the root in column 1 and the level in column 2.
            Assert.Equal("Area 1", Text(oAll, iHead + 2, 2));
            // Each item row is followed by one row without a Type that carries its certificate's
            // status: Planned under the first item and Attached under the second.
            Assert.Equal(new[] { "Item", "", "Item", "" }, Enumerable.Range(iHead + 3, 4).Select(r => Text(oAll, r, iType)));
            Assert.Equal(new[] { "Planned", "Attached" }, new[] { Text(oAll, iHead + 4, iStatus), Text(oAll, iHead + 6, iStatus) });
            int iTotal = RowOf(oAll, iStatus - 1, "Total");
            // Range(iTotal - 4, 5) reads the four rows above Total and the Total row itself in the
            // Status column. For example, Total on row 20 gives rows 16 to 20, with the final 2 on
            // the Total row.
            Assert.Equal(new[] { "1", "0", "1", "0", "2" }, Enumerable.Range(iTotal - 4, 5).Select(r => Text(oAll, r, iStatus)));

            ISheet oLevel = Read(sLevel).GetSheetAt(0);
            // The level dossier names the level by code and name in row 3, starts its tree at the
            // level in column 1 and never lists the root.
            Assert.Equal("Level: 0001.0001 - Area 1", Text(oLevel, 3, 1));
            iHead = RowOf(oLevel, 1, "Level/Group/Item");
            Assert.Equal("Area 1", Text(oLevel, iHead + 1, 1));
            Assert.Equal(0, RowOf(oLevel, 1, "T" + iCbs));
            Assert.Equal("Item", Text(oLevel, iHead + 2, ColumnOf(oLevel, iHead, "Type")));
        }
    }
}
