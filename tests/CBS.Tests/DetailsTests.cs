/*
 * End-to-end tests that seed a CBS through the Db helpers, open it in the main window and drive
 * the item or group details dialog the way a user would. Each test follows one pattern. Ui.Next
 * queues a handler for the next modal window before the click that opens it. Guard runs the
 * handler's assertions and closes the dialog, and Run rethrows any failure the handler recorded.
 * File pickers, document pickers and confirmations are queued in the same way, just before the
 * click that raises them. After the dialog closes, a test checks the main tree's displayed
 * progress and the message codes shown, then the database once Run returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CertificationBreakdownStructure;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using Xunit;

namespace CBS.Tests
{
    /// <summary>
    /// Item and group details (frmCBSItemDetails, frmCBSGroupDetails), opened from the main window's tree
    /// on a CBS the test writes, locked for editing by the session's user so that the details open editable.
    /// "View" hands files to xdg-open: the tests put a recording xdg-open first on the PATH (no viewer starts).
    /// </summary>
    public class DetailsTests
    {
        /// <summary>
        /// Path of the log the fake viewer appends to. It is per process, because the directory
        /// name carries the process id.
        /// </summary>
        static readonly string sViewerLog;

        /// <summary>
        /// Runs once, before the first test. It writes a shell script named xdg-open that appends
        /// its first argument to the log, makes it executable, and prepends its directory to PATH
        /// so it is found before any system xdg-open.
        /// </summary>
        static DetailsTests()
        {
            string sDir = Path.Combine(Path.GetTempPath(), "cbs-viewer-" + System.Diagnostics.Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(sDir);
            sViewerLog = Path.Combine(sDir, "viewed.txt");
            string sViewer = Path.Combine(sDir, "xdg-open");
            File.WriteAllText(sViewer, "#!/bin/sh\necho \"$1\" >> '" + sViewerLog + "'\n");
            // The script must be executable before anything is launched through PATH, so the test
            // waits for chmod to exit.
            System.Diagnostics.Process.Start("chmod", "+x \"" + sViewer + "\"").WaitForExit();
            Environment.SetEnvironmentVariable("PATH", sDir + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>The text of the file the viewer was last handed (waits for it).</summary>
        static string Viewed()
        {
            // Viewing is launched asynchronously, so the test polls until the script has written
            // the log.
            Ui.WaitFor(() => File.Exists(sViewerLog));
            string[] sLines = File.ReadAllLines(sViewerLog);
            // Deleting the log makes the next Viewed call wait for a fresh launch instead of
            // reading a stale one.
            File.Delete(sViewerLog);
            // The last logged path wins if several were launched. The file's content is returned
            // rather than its path, so tests compare text.
            return File.ReadAllText(sLines[sLines.Length - 1]);
        }

        /// <summary>
        /// Opens CBS iCbs in a main window and returns it once visible.
        /// </summary>
        static frmCBSMain Open(int iCbs)
        {
            // Locking the CBS for the session's user is what makes the details open editable.
            Db.Query("UPDATE CBS_HEADER SET LOCKED_BY=@p1, LOCKED_ON=@p2 WHERE CBS_ID=@p0", iCbs, Db.Session.LoginName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            // The CBS id is passed as the screen's single string argument.
            frmCBSMain f = (frmCBSMain)Program.CreateScreen(ref Db.Session, new[] { iCbs.ToString() });
            f.Show();
            Ui.WaitFor(() => f.Visible);
            return f;
        }

        static TreeList Tree(Form f, string sName) { return Ui.Get<TreeList>(f, sName); }

        /// <summary>
        /// Focuses the main tree's node whose NODE_ID field equals iNode. A later edit or
        /// show-details click then acts on that node.
        /// </summary>
        static void Select(frmCBSMain f, int iNode)
        {
            TreeList tree = Tree(f, "xtlLevels");
            tree.FocusedNode = tree.FindNodeByFieldValue("NODE_ID", iNode);
        }

        /// <summary>
        /// Reads progress as the main window's tree displays it, not from the database. Assertions
        /// on it therefore check that the window refreshed after the dialog closed.
        /// </summary>
        static int Progress(frmCBSMain f, int iNode)
        {
            return Convert.ToInt32(Tree(f, "xtlLevels").FindNodeByFieldValue("NODE_ID", iNode).GetValue("PROGRESS_PERCENTAGE"));
        }

        /// <summary>
        /// Raises the click of a named nav bar item or tool strip item. An object of any other type
        /// fails the cast.
        /// </summary>
        static void Click(Form f, string sItem)
        {
            object o = Ui.Get<object>(f, sItem);
            if (o is NavBarItem) ((NavBarItem)o).PerformClick(); else ((ToolStripItem)o).PerformClick();
        }

        /// <summary>
        /// OnDoubleClick is protected, so reflection calls it to raise the tree's DoubleClick
        /// handlers, which open the focused node's details.
        /// </summary>
        static void DoubleClick(Control c)
        {
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Returns -1 when the query yields no row or NULL, so a missing value is not mistaken for
        /// a zero status or count.
        /// </summary>
        static int Int(string sSql, params object[] oArgs)
        {
            object o = Db.Scalar(sSql, oArgs);
            return o == null || o == DBNull.Value ? -1 : Convert.ToInt32(o);
        }

        /// <summary>
        /// A fresh GUID-named directory per call lets the file keep its exact name. Tests check
        /// names such as "cert.txt" and "punch.txt" after upload.
        /// </summary>
        static string TempFile(string sName, string sText)
        {
            string sDir = Path.Combine(Path.GetTempPath(), "cbs-details-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            string s = Path.Combine(sDir, sName);
            File.WriteAllText(s, sText);
            return s;
        }

        /// <summary>
        /// Pre-order, depth-first walk over every descendant control.
        /// </summary>
        static IEnumerable<Control> All(Control p)
        {
            foreach (Control c in p.Controls) { yield return c; foreach (Control x in All(c)) yield return x; }
        }

        /// <summary>The next modal window is an open-file dialog: the user types sPath as the file name and clicks Open.</summary>
        static void PickFile(string sPath)
        {
            Ui.Next(d =>
            {
                Control oLabel = null, oName = null;
                // The file dialog is recognised by its "File name:" label. If the label is absent,
                // the error is recorded for Run and the dialog is closed so the test fails instead
                // of hanging.
                foreach (Control c in All(d)) if (c is Label && c.Text == "File name:") oLabel = c;
                if (oLabel == null) { oError = new Exception("expected a file dialog, got " + Ui.Describe(d)); d.Close(); return; }
                // The name field is taken to be the ComboBox vertically closest to the label. For
                // example, with the label at Top 300 and combos at 40 and 296, the one at 296 is
                // chosen.
                foreach (Control c in All(d))
                    if (c is ComboBox && (oName == null || Math.Abs(c.Top - oLabel.Top) < Math.Abs(oName.Top - oLabel.Top))) oName = c;
                oName.Text = sPath;
                foreach (Control c in All(d)) if (c is Button && c.Text == "Open") ((Button)c).PerformClick();
            });
        }

        /// <summary>A file put into the file store (FILE_INDEX); returns its FILE_ID.</summary>
        static int StoredFile(string sName, string sText)
        {
            // Save fills iFile with the new FILE_ID and must return 1.
            int iFile = 0;
            string sErr = "";
            Assert.Equal(1, new FileManager.FileManager(ref Db.Session).Save(ref iFile, TempFile(sName, sText), ref sErr, false, Shared.NucleusEnumerators.Document.DocumentType.FILE));
            return iFile;
        }

        /// <summary>A document of the register (DOC_INFO) holding a stored file with this text; returns its IDOC_ID.</summary>
        static int Document(string sText)
        {
            int iFile = StoredFile("drawing.txt", sText), iDoc = 0;
            string sErr = "";
            // DOC_INFO ids come from the NEXT_IDOC_ID counter of CONFIG_DOC, not from the module's
            // own counters.
            Assert.Equal(1, Db.Session.GetNextID("NEXT_IDOC_ID", "CONFIG_DOC", ref iDoc, ref sErr));
            // The DOC_NO "DWG-" plus id is what the related-documents tree is later expected to
            // show.
            Db.Query("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_DESCRIPTION, FILE_ID) VALUES (@p0, @p1, 'Drawing', @p2)", iDoc, "DWG-" + iDoc, iFile);
            return iDoc;
        }

        /// <summary>The next modal window is the document picker: the user picks document iDoc.</summary>
        static void PickDocument(int iDoc)
        {
            Ui.Next(p =>
            {
                DataGridView grid = Ui.Get<DataGridView>(p, "Grid");
                // Every row is assigned, so only the row for iDoc ends up selected. Closing with
                // OK then returns that selection.
                foreach (DataGridViewRow r in grid.Rows) r.Selected = Convert.ToInt32(r.Cells["IDOC_ID"].Value) == iDoc;
                Ui.Close(p, DialogResult.OK);
            });
        }

        /// <summary>A class with one characteristic and one certificate (weight 1); returns the class id.</summary>
        static int ItemClass(out int riCertId)
        {
            // Each characteristic's field is a column of CBS_ITEM_DETAILS, so one is added under
            // the counter's fresh id. Repeated calls therefore add distinct columns. The single
            // characteristic is what gives tlItemDetails exactly one row.
            int iClass = Db.ClassWithCertificate(out riCertId);
            int iChar = Db.NextId("NEXT_CBS_ITEM_CHAR_ID");
            Db.Query("ALTER TABLE CBS_ITEM_DETAILS ADD COLUMN TAG" + iChar + " VARCHAR(128)");
            Db.Query("INSERT INTO CBS_ITEM_CHAR_MSTR (ICHAR_ID, ICHAR_NAME, ICHAR_FIELD_NAME) VALUES (@p0, @p1, @p1)", iChar, "TAG" + iChar);
            Db.Query("INSERT INTO CBS_ICHAR_ICLASS_LINK (CLASS_CHAR_LINK_ID, ITEM_CLASS_ID, ICHAR_ID, SEQUENCE_NO) VALUES (@p0, @p1, @p2, 1)",
                Db.NextId("NEXT_CLASS_CHAR_LINK_ID"), iClass, iChar);
            return iClass;
        }

        /// <summary>A CBS with a level holding one item of a class with one certificate in status 0.</summary>
        static int ItemCbs(out int riLevel, out int riItem, out int riCert)
        {
            int iRoot;
            int iCbs = Db.NewCbs(out iRoot);
            riLevel = Db.Node(iCbs, iRoot, 0, "0001.0001", "Area 1");
            // The item's certificate starts in status 0, with no attachment.
            riItem = Db.Item(iCbs, riLevel, "0001.0001.0001", ItemClass(out riCert), riCert, 0);
            return iCbs;
        }

        /// <summary>A group under the root with one certificate, holding one item at iItemProgress percent.</summary>
        static int GroupCbs(int iItemProgress, out int riGroup, out int riCert)
        {
            int iRoot, iItemCert;
            int iCbs = Db.NewCbs(out iRoot);
            riGroup = Db.Node(iCbs, iRoot, 1, "0001.0001", "Group 1");
            // Status 2 is set only when the item is complete, and its progress is written
            // directly. A call with 50 leaves the group blocked.
            int iItem = Db.Item(iCbs, riGroup, "0001.0001.0001", ItemClass(out iItemCert), iItemCert, iItemProgress == 100 ? 2 : 0);
            Db.Query("UPDATE CBS_LEVELS SET PROGRESS_PERCENTAGE=@p1 WHERE NODE_ID=@p0", iItem, iItemProgress);
            riCert = Db.NextId("NEXT_CERT_ID");
            // The group's certificate gets CERT_ITEM_TYPE 1 and is planned for the group node
            // itself in CBS_NODE_CERTIFICATES with weight 1.
            Db.Query("INSERT INTO CBS_CERTIFICATES_MSTR (CERT_ID, CERT_CODE, CERT_NAME, CERT_ITEM_TYPE) VALUES (@p0, @p1, @p1, 1)", riCert, "G" + riCert);
            Db.Query("INSERT INTO CBS_NODE_CERTIFICATES (CBS_ID, NODE_ID, CERT_ID, CERT_NO, CERT_STATUS, WEIGHTAGE) VALUES (@p0, @p1, @p2, @p3, 0, 1)", iCbs, riGroup, riCert, "G" + riGroup);
            return iCbs;
        }

        /// <summary>
        /// The failure recorded by Guard or PickFile during Ui.Run. It is static, because handlers
        /// run outside the test's own call.
        /// </summary>
        static Exception oError;

        /// <summary>Runs a dialog's part of a test and closes the dialog; a failure is rethrown after Ui.Run.</summary>
        static void Guard(Form d, System.Action body)
        {
            // The dialog is closed even after a failed assertion, so the modal loop ends and the
            // test can continue to report it.
            try { body(); }
            catch (Exception ex) { oError = ex; }
            d.Close();
        }

        static void Run(System.Action body)
        {
            // Cleared first, so a failure left over from an earlier test is not rethrown here.
            oError = null;
            try { Ui.Run(body); }
            finally
            {
                Exception ex = oError;
                oError = null;
                // ExceptionDispatchInfo keeps the handler's original stack trace. A failure thrown
                // here replaces any exception Ui.Run itself threw.
                if (ex != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
            }
        }

        [Fact]
        public void Item_certificate_is_attached_viewed_and_detached()
        {
            int iLevel, iItem, iCert;
            int iCbs = ItemCbs(out iLevel, out iItem, out iCert);
            string sFile = TempFile("cert.txt", "certificate of item");
            // Gives the certificate a stored template, so nbiViewTmpl has a file to hand to the
            // viewer.
            Db.Query("UPDATE CBS_CERTIFICATES_MSTR SET TEMPLATE_FILE_ID=@p1 WHERE CERT_ID=@p0", iCert, StoredFile("template.txt", "template of certificate"));
            Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                Select(f, iItem);
                // Queued before the click that opens the details, since the dialog is modal and
                // the click returns only after it closes.
                Ui.Next<frmCBSItemDetails>(d => Guard(d, () =>
                {
                    Assert.Equal(1, Tree(d, "tlCertificateDetails").Nodes.Count);
                    Assert.Equal(1, Tree(d, "tlItemDetails").Nodes.Count);
                    Assert.NotNull(Tree(d, "tlItemUsage").FindNodeByFieldValue("NODE_ID", iItem));
                    Click(d, "nbiViewTmpl");
                    Assert.Equal("template of certificate", Viewed());
                    // The file dialog and then the confirmation are queued in the order the attach
                    // command raises them.
                    PickFile(sFile);
                    Ui.Answer(DialogResult.OK);
                    Click(d, "nbiAttach");
                    // Attaching moves the item's certificate to status 2.
                    Assert.Equal(2, Int("SELECT CERT_STATUS FROM CBS_ITEM_CERTIFICATES WHERE ITEM_ID=@p0", iItem));
                    // The certificate attachment (type 2) points at a DOC_INFO document. The
                    // joined FILE_INDEX row keeps the uploaded file's original name.
                    int iDoc = Int("SELECT ATTACH_IDOC_ID FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID=@p0 AND CERT_ID=@p1 AND ATTACH_TYPE=2", iItem, iCert);
                    Assert.Equal("cert.txt", Db.Scalar("SELECT F.ORIGINAL_F_NAME FROM DOC_INFO D INNER JOIN FILE_INDEX F ON F.FILE_ID=D.FILE_ID WHERE D.IDOC_ID=@p0", iDoc));
                    Assert.Equal("Attached", Tree(d, "tlCertificateDetails").Nodes[0].GetValue("ATTACH_TYPE"));
                    Click(d, "nbiViewCert");
                    Assert.Equal("certificate of item", Viewed());
                }));
                Click(f, "nbiEditItem");
                // With one certificate of weight 1 attached, the item and its only level are both
                // expected to show 100 percent.
                Assert.Equal(100, Progress(f, iItem));
                Assert.Equal(100, Progress(f, iLevel));

                Select(f, iItem);
                Ui.Next<frmCBSItemDetails>(d => Guard(d, () =>
                {
                    // Only a confirmation precedes the detach command.
                    Ui.Answer(DialogResult.OK);
                    Click(d, "nbiDetach");
                }));
                // The details open through the menu entry this time, not the nav bar item.
                Click(f, "mnuEditItem");
                Assert.Equal(0, Progress(f, iItem));
                Assert.Equal(0, Progress(f, iLevel));
                // Ui.Messages holds the codes shown by both dialogs, in order. The message
                // catalogue returns a message as its code.
                Assert.Equal(new[] { "M_3112", "M_3454" }, Ui.Messages.ToArray());
            });
            Assert.Equal(0, Int("SELECT CERT_STATUS FROM CBS_ITEM_CERTIFICATES WHERE ITEM_ID=@p0", iItem));
            Assert.Equal(0, Int("SELECT COUNT(*) FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID=@p0", iItem));
        }

        [Fact]
        public void A_library_certificate_is_attached_to_and_detached_from_every_item_sharing_it()
        {
            int iRoot, iCert;
            int iCbs = Db.NewCbs(out iRoot);
            int iLevel = Db.Node(iCbs, iRoot, 0, "0001.0001", "Area 1");
            int iClass = ItemClass(out iCert);
            // Reference type 1 makes the class's certificate a library certificate, shared by
            // every item of the class.
            Db.Query("UPDATE CBS_CERTIFICATE_ICLASS_LINK SET CERT_REFERENCE_TYPE=1 WHERE ITEM_CLASS_ID=@p0", iClass);
            int iItem = Db.Item(iCbs, iLevel, "0001.0001.0001", iClass, iCert, 0);
            int iOther = Db.Item(iCbs, iLevel, "0001.0001.0002", iClass, iCert, 0);
            string sFile = TempFile("shared.txt", "shared certificate");
            Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                Select(f, iItem);
                Ui.Next<frmCBSItemDetails>(d => Guard(d, () =>
                {
                    // The usage tree lists the other item that holds the same certificate.
                    Assert.NotNull(Tree(d, "tlCertificateUsage").FindNodeByFieldValue("NODE_ID", iOther));
                    PickFile(sFile);
                    Ui.Answer(DialogResult.OK);
                    Click(d, "nbiAttach");
                    // One attach completes the certificate on both items. Both attachment rows
                    // point at a single shared document.
                    Assert.Equal(2, Int("SELECT COUNT(*) FROM CBS_ITEM_CERTIFICATES WHERE ITEM_ID IN (@p0, @p1) AND CERT_STATUS=2", iItem, iOther));
                    Assert.Equal(1, Int("SELECT COUNT(DISTINCT ATTACH_IDOC_ID) FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID IN (@p0, @p1) AND ATTACH_TYPE=2", iItem, iOther));
                    Assert.Equal(100, Int("SELECT PROGRESS_PERCENTAGE FROM CBS_LEVELS WHERE NODE_ID=@p0", iOther));
                    Ui.Answer(DialogResult.OK);
                    Click(d, "nbiDetach");
                }));
                Click(f, "nbiEditItem");
                // After the detach, the other item's displayed progress is back to 0.
                Assert.Equal(0, Progress(f, iOther));
                Assert.Equal(new[] { "M_3112", "M_3454" }, Ui.Messages.ToArray());
            });
            Assert.Equal(0, Int("SELECT COUNT(*) FROM CBS_ITEM_CERTIFICATES WHERE ITEM_ID IN (@p0, @p1) AND CERT_STATUS<>0", iItem, iOther));
            Assert.Equal(0, Int("SELECT COUNT(*) FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID IN (@p0, @p1)", iItem, iOther));
        }

        [Fact]
        public void Group_certificate_is_attached_and_detached()
        {
            int iGroup, iCert;
            int iCbs = GroupCbs(100, out iGroup, out iCert);
            string sFile = TempFile("group.txt", "certificate of group");
            Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                Select(f, iGroup);
                Ui.Next<frmCBSGroupDetails>(d => Guard(d, () =>
                {
                    // The group lists its single item.
                    Assert.Equal(1, Tree(d, "tlItemList").Nodes.Count);
                    PickFile(sFile);
                    Ui.Answer(DialogResult.OK);
                    Click(d, "nbiAttach");
                    Assert.Equal(2, Int("SELECT CERT_STATUS FROM CBS_NODE_CERTIFICATES WHERE NODE_ID=@p0", iGroup));
                    // Group attachments use the same table as item attachments, with the group's
                    // node id in ITEM_ID.
                    Assert.Equal(1, Int("SELECT COUNT(*) FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID=@p0 AND CERT_ID=@p1 AND ATTACH_TYPE=2", iGroup, iCert));
                    // The group's progress reaches 100 once its single certificate is attached.
                    Assert.Equal(100, Int("SELECT PROGRESS_PERCENTAGE FROM CBS_LEVELS WHERE NODE_ID=@p0", iGroup));
                    Ui.Answer(DialogResult.OK);
                    Click(d, "nbiDetach");
                }));
                Click(f, "nbiShowGroupDetails");
                Assert.Equal(0, Progress(f, iGroup));
                Assert.Equal(new[] { "M_3112", "M_3454" }, Ui.Messages.ToArray());
            });
            Assert.Equal(0, Int("SELECT CERT_STATUS FROM CBS_NODE_CERTIFICATES WHERE NODE_ID=@p0", iGroup));
            Assert.Equal(0, Int("SELECT COUNT(*) FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID=@p0", iGroup));
        }

        [Fact]
        public void Punch_list_file_is_added_viewed_and_removed()
        {
            int iLevel, iItem, iCert;
            int iCbs = ItemCbs(out iLevel, out iItem, out iCert);
            string sFile = TempFile("punch.txt", "punch list");
            Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                Select(f, iItem);
                Ui.Next<frmCBSItemDetails>(d => Guard(d, () =>
                {
                    // The punch list add takes a file but no confirmation, so only the file dialog
                    // is queued.
                    PickFile(sFile);
                    Click(d, "tsmPauchAdd");
                    // A punch list moves the certificate to status 3 and the item's NODE_STATUS to
                    // 1. Removing the punch list is expected to reset both to 0.
                    Assert.Equal(3, Int("SELECT CERT_STATUS FROM CBS_ITEM_CERTIFICATES WHERE ITEM_ID=@p0", iItem));
                    Assert.Equal(1, Int("SELECT NODE_STATUS FROM CBS_LEVELS WHERE NODE_ID=@p0", iItem));
                    TreeList punch = Tree(d, "tlPunchList");
                    Assert.Equal("punch.txt", punch.Nodes[0].GetValue("FILE_NAME"));
                    // View and remove act on the focused row, so a row is focused first.
                    punch.FocusedNode = punch.Nodes[0];
                    Click(d, "tsmPuchView");
                    Assert.Equal("punch list", Viewed());
                    Click(d, "tsmPuchRemove");
                    Assert.Equal(0, punch.Nodes.Count);
                }));
                // Opens the details of the focused item by double-clicking the tree.
                DoubleClick(Tree(f, "xtlLevels"));
                Assert.Equal(new string[0], Ui.Messages.ToArray());
            });
            Assert.Equal(0, Int("SELECT CERT_STATUS FROM CBS_ITEM_CERTIFICATES WHERE ITEM_ID=@p0", iItem));
            Assert.Equal(0, Int("SELECT NODE_STATUS FROM CBS_LEVELS WHERE NODE_ID=@p0", iItem));
            Assert.Equal(0, Int("SELECT COUNT(*) FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID=@p0", iItem));
        }

        [Fact]
        public void Related_document_is_added_viewed_and_removed()
        {
            int iLevel, iItem, iCert;
            int iCbs = ItemCbs(out iLevel, out iItem, out iCert);
            int iDoc = Document("related drawing");
            Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                Select(f, iItem);
                Ui.Next<frmCBSItemDetails>(d => Guard(d, () =>
                {
                    // The picker is queued before tsmDocAdd opens it. A related document is stored
                    // as attachment type 3.
                    PickDocument(iDoc);
                    Click(d, "tsmDocAdd");
                    Assert.Equal(1, Int("SELECT COUNT(*) FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID=@p0 AND ATTACH_IDOC_ID=@p1 AND ATTACH_TYPE=3", iItem, iDoc));
                    TreeList docs = Tree(d, "tlRelatedDocuments");
                    docs.FocusedNode = docs.FindNodeByFieldValue("ATTACH_IDOC_ID", iDoc);
                    Assert.Equal("DWG-" + iDoc, docs.FocusedNode.GetValue("DOC_NO"));
                    Click(d, "tsmDocView");
                    Assert.Equal("related drawing", Viewed());
                    Click(d, "tsmDocRemove");
                    Assert.Equal(0, docs.Nodes.Count);
                }));
                Click(f, "nbiEditItem");
                Assert.Equal(new string[0], Ui.Messages.ToArray());
            });
            Assert.Equal(0, Int("SELECT COUNT(*) FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID=@p0", iItem));
        }

        [Fact]
        public void Group_punch_list_file_and_related_document_are_added_and_removed()
        {
            int iGroup, iCert;
            int iCbs = GroupCbs(100, out iGroup, out iCert);
            string sFile = TempFile("gpunch.txt", "group punch list");
            int iDoc = Document("group drawing");
            Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                Select(f, iGroup);
                Ui.Next<frmCBSGroupDetails>(d => Guard(d, () =>
                {
                    PickFile(sFile);
                    Click(d, "tsmPauchAdd");
                    // A group punch list sets the node certificate to status 3, and its removal
                    // returns it to 0 within the same dialog.
                    Assert.Equal(3, Int("SELECT CERT_STATUS FROM CBS_NODE_CERTIFICATES WHERE NODE_ID=@p0", iGroup));
                    TreeList punch = Tree(d, "tlPunchList");
                    punch.FocusedNode = punch.Nodes[0];
                    Click(d, "tsmPuchView");
                    Assert.Equal("group punch list", Viewed());
                    Click(d, "tsmPuchRemove");
                    Assert.Equal(0, punch.Nodes.Count);
                    Assert.Equal(0, Int("SELECT CERT_STATUS FROM CBS_NODE_CERTIFICATES WHERE NODE_ID=@p0", iGroup));

                    PickDocument(iDoc);
                    Click(d, "tsmDocAdd");
                    TreeList docs = Tree(d, "tlRelatedDocuments");
                    docs.FocusedNode = docs.FindNodeByFieldValue("ATTACH_IDOC_ID", iDoc);
                    Click(d, "tsmDocView");
                    Assert.Equal("group drawing", Viewed());
                    Assert.Equal(1, Int("SELECT COUNT(*) FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID=@p0 AND ATTACH_TYPE=3", iGroup));
                    Click(d, "tsmDocRemove");
                    Assert.Equal(0, docs.Nodes.Count);
                }));
                DoubleClick(Tree(f, "xtlLevels"));
                Assert.Equal(new string[0], Ui.Messages.ToArray());
            });
            Assert.Equal(0, Int("SELECT COUNT(*) FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID=@p0", iGroup));
        }

        [Fact]
        public void A_group_with_unfinished_items_takes_no_certificate_nor_punch_list()
        {
            int iGroup, iCert;
            // The group's only item is at 50 percent, so the group is not complete.
            int iCbs = GroupCbs(50, out iGroup, out iCert);
            Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                Select(f, iGroup);
                Ui.Next<frmCBSGroupDetails>(d => Guard(d, () =>
                {
                    // Each refused command still shows a message, so one answer is queued before
                    // each click.
                    Ui.Answer(DialogResult.OK);
                    Click(d, "nbiAttach");
                    Ui.Answer(DialogResult.OK);
                    Click(d, "tsmPauchAdd");
                }));
                Click(f, "mnuShowGroupDetails");
                // One refusal is expected for the certificate and one for the punch list, and
                // neither changes the database.
                Assert.Equal(new[] { "M_4596", "M_4595" }, Ui.Messages.ToArray());
            });
            Assert.Equal(0, Int("SELECT CERT_STATUS FROM CBS_NODE_CERTIFICATES WHERE NODE_ID=@p0", iGroup));
            Assert.Equal(0, Int("SELECT COUNT(*) FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID=@p0", iGroup));
        }

        [Fact]
        public void A_certificate_is_not_detached_from_an_item_whose_parent_item_has_progress()
        {
            int iRoot, iCert, iSubCert;
            int iCbs = Db.NewCbs(out iRoot);
            int iClass = ItemClass(out iCert);
            // The parent item is complete: its certificate is in status 2 and its progress is 100.
            int iParent = Db.Item(iCbs, iRoot, "0001.0001", iClass, iCert, 2);
            Db.Query("UPDATE CBS_LEVELS SET PROGRESS_PERCENTAGE=100 WHERE NODE_ID=@p0", iParent);
            int iItem = Db.Item(iCbs, iParent, "0001.0001.0001", ItemClass(out iSubCert), iSubCert, 2);
            // The child's certificate is marked attached directly in the database, in status 2
            // with a type 2 attachment row.
            Db.Query("INSERT INTO CBS_ITEM_CERT_ATTACHMENTS (ATTACHMENT_ID, ITEM_ID, CERT_ID, ATTACH_IDOC_ID, ATTACH_TYPE) VALUES (@p0, @p1, @p2, 1, 2)",
                Db.NextId("NEXT_ATTACHMENT_ID"), iItem, iSubCert);
            Run(() =>
            {
                frmCBSMain f = Open(iCbs);
                Select(f, iItem);
                Ui.Next<frmCBSItemDetails>(d => Guard(d, () =>
                {
                    Ui.Answer(DialogResult.OK);
                    // The detach is refused because the parent has progress. The status and
                    // attachment row stay as they were.
                    Click(d, "tsmDetach");
                }));
                Click(f, "nbiEditItem");
                Assert.Equal(new[] { "M_6871" }, Ui.Messages.ToArray());
            });
            Assert.Equal(2, Int("SELECT CERT_STATUS FROM CBS_ITEM_CERTIFICATES WHERE ITEM_ID=@p0", iItem));
            Assert.Equal(1, Int("SELECT COUNT(*) FROM CBS_ITEM_CERT_ATTACHMENTS WHERE ITEM_ID=@p0", iItem));
        }
    }
}
