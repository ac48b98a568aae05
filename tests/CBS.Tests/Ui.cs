using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

// The forms of one process share Mono's windowing driver: UI tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CBS.Tests
{
    /// <summary>
    /// Drives the forms as a user does: a test body runs on its own STA thread with a message loop,
    /// and each modal window that opens meanwhile (a dialog or a message box) goes to the next
    /// handler the test queued with Next. A window nobody expected is closed and fails the test.
    /// </summary>
    static class Ui
    {
        static readonly Queue<Action<Form>> handlers = new Queue<Action<Form>>();
        static readonly HashSet<Form> seen = new HashSet<Form>();
        static readonly List<string> unexpected = new List<string>();

        /// <summary>Texts of the message boxes shown so far in this run.</summary>
        public static readonly List<string> Messages = new List<string>();

        public static void Run(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => Pump();
                timer.Start();
                try { body(); }
                catch (Exception ex) { error = ex; }
                finally
                {
                    timer.Stop();
                    foreach (Form f in new List<Form>(OpenForms())) f.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            handlers.Clear(); seen.Clear(); unexpected.Clear(); Messages.Clear();
            thread.Start();
            if (!thread.Join(120000)) throw new TimeoutException("UI test did not finish");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            if (unexpected.Count > 0) throw new Exception("Unexpected windows: " + string.Join(" | ", unexpected));
            if (handlers.Count > 0) throw new Exception(handlers.Count + " expected window(s) never opened");
        }

        /// <summary>The next modal window goes to this handler, which must close it.</summary>
        public static void Next(Action<Form> handler) { handlers.Enqueue(handler); }

        /// <summary>The next modal window is a message box, answered with rResult.</summary>
        public static void Answer(DialogResult rResult) { Next(f => { Close(f, rResult); }); }

        /// <summary>The next modal window is a form of type T, handled by act.</summary>
        public static void Next<T>(Action<T> act) where T : Form
        {
            Next(f =>
            {
                if (!(f is T)) { unexpected.Add("expected " + typeof(T).Name + ", got " + Describe(f)); f.Close(); return; }
                act((T)f);
            });
        }

        public static void Close(Form f, DialogResult rResult) { f.DialogResult = rResult; f.Close(); }

        /// <summary>The next modal window is an open or save file dialog: sFile is typed as its file name and its Open/Save button clicked (null: Cancel is clicked).</summary>
        public static void File(string sFile)
        {
            Next(f =>
            {
                FileDialog d = f.GetType().Name == "DialogForm" ? Get<CommonDialog>(f, "owner") as FileDialog : null;
                if (d == null) { unexpected.Add("expected a file dialog, got " + Describe(f)); f.Close(); return; }
                if (sFile == null) { Get<Button>(d, "cancelButton").PerformClick(); return; }
                Get<ComboBox>(d, "fileNameComboBox").Text = sFile;
                Get<Button>(d, "openSaveButton").PerformClick();
            });
        }

        /// <summary>A private field of a form or control, such as one of its controls.</summary>
        public static T Get<T>(object owner, string sName)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null) return (T)fi.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, sName);
        }

        /// <summary>Calls a private method of a form, as its event wiring would.</summary>
        public static object Call(object owner, string sMethod, params object[] args)
        {
            MethodInfo mi = owner.GetType().GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try { return mi.Invoke(owner, args); }
            catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); throw; }
        }

        /// <summary>A left click in the middle of a tree's cell (mouse down and up there), as a user clicks it.</summary>
        public static void ClickCell(DevExpress.XtraTreeList.TreeList tree, DevExpress.XtraTreeList.Nodes.TreeListNode node, DevExpress.XtraTreeList.Columns.TreeListColumn column)
        {
            tree.MakeNodeVisible(node);
            System.Drawing.Rectangle r = tree.GetCellBounds(node, column);
            if (!r.IsEmpty && (r.X < 0 || r.Right > tree.ClientSize.Width - 20))
            {
                // a column off to the side: drag the tree's horizontal scroll bar to it
                HScrollBar hsb = Get<HScrollBar>(tree, "hsb");
                int v = Math.Max(hsb.Minimum, Math.Min(hsb.Maximum - hsb.LargeChange + 1, hsb.Value + r.X - 40));
                hsb.Value = v;
                typeof(ScrollBar).GetMethod("OnScroll", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(hsb, new object[] { new ScrollEventArgs(ScrollEventType.ThumbPosition, v) });
                r = tree.GetCellBounds(node, column);
            }
            if (r.IsEmpty) throw new InvalidOperationException("cell " + column.FieldName + " is not on the screen");
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
            foreach (string sMethod in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                typeof(Control).GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { e });
        }

        /// <summary>Lets the message loop run until cond holds (or a few seconds pass).</summary>
        public static void WaitFor(Func<bool> cond)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!cond() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
        }

        public static string Describe(Form f)
        {
            string sText = MessageText(f);
            return f.GetType().Name + (sText != null ? ": " + sText : " '" + f.Text + "'");
        }

        /// <summary>The text of a message box (null for other forms).</summary>
        public static string MessageText(Form f)
        {
            if (f.GetType().Name != "MessageBoxForm") return null;
            foreach (FieldInfo fi in f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (fi.FieldType == typeof(string) && fi.Name.ToLower().Contains("text")) return (string)fi.GetValue(f);
            return f.Text;
        }

        static IEnumerable<Form> OpenForms()
        {
            List<Form> l = new List<Form>();
            foreach (Form f in Application.OpenForms) l.Add(f);
            return l;
        }

        static void Pump()
        {
            foreach (Form f in OpenForms())
            {
                if (!f.Modal || !f.Visible || seen.Contains(f)) continue;
                seen.Add(f);
                string sText = MessageText(f);
                if (sText != null) Messages.Add(sText);
                if (handlers.Count == 0) { unexpected.Add(Describe(f)); f.Close(); continue; }
                Action<Form> h = handlers.Dequeue();
                f.BeginInvoke(new Action(() =>
                {
                    // a handler that fails (an assertion on the dialog) fails the test instead of leaving the dialog open
                    try { h(f); }
                    catch (Exception ex) { unexpected.Add("handler of " + Describe(f) + " failed: " + ex.Message); if (!f.IsDisposed && f.Visible) f.Close(); }
                }));
            }
        }
    }
}
