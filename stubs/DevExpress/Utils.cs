// Stands in for DevExpress.Utils, DevExpress.Data, DevExpress.Skins and DevExpress.LookAndFeel: the tooltip controller and appearance settings, on plain WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    /// <summary>Colours and font of one visual element; empty colours mean "default".</summary>
    public class AppearanceObject
    {
        private Color backColor = Color.Empty, foreColor = Color.Empty;
        private Font font;
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = true; } }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = true; } }
        public Font Font { get { return font; } set { font = value; Options.UseFont = true; } }
        /// <summary>
        /// Reset here clears only the two colours and the font; the Use flags in Options and
        /// BackColor2 keep their values. DevExpress's Reset returns all appearance settings to
        /// their defaults.
        /// </summary>
        public void Reset() { backColor = Color.Empty; foreColor = Color.Empty; font = null; }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public object Object { get; set; }
        public string Text { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object obj, ToolTipControlInfo info, Point controlMousePosition)
        { SelectedControl = control; SelectedObject = obj; Info = info; ControlMousePosition = controlMousePosition; }
        public Control SelectedControl { get; private set; }
        public object SelectedObject { get; private set; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; private set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Asks its GetActiveObjectInfo handlers what to show for the mouse position over a control, and shows it in a WinForms ToolTip.</summary>
    public class ToolTipController : Component
    {
        private readonly ToolTip tip = new ToolTip();
        private string lastText;
        private Control lastControl;

        public ToolTipController() { }
        public ToolTipController(IContainer container) { if (container != null) container.Add(this); }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
        public bool Active { get { return tip.Active; } set { tip.Active = value; } }

        /// <summary>Called by the controls on mouse moves: raises GetActiveObjectInfo and shows or hides the tip.</summary>
        public void ProcessMouseMove(Control control, Point pt)
        {
            var e = new ToolTipControllerGetActiveObjectInfoEventArgs(control, null, null, pt);
            if (GetActiveObjectInfo != null) GetActiveObjectInfo(this, e);
            string text = e.Info == null ? null : e.Info.Text;
            if (string.IsNullOrEmpty(text)) { HideHint(); return; }
            if (text == lastText && control == lastControl) return;
            lastText = text; lastControl = control;
            tip.Show(text, control, pt.X + 12, pt.Y + 18, 5000);
        }

        public void HideHint()
        {
            if (lastControl != null) tip.Hide(lastControl);
            lastText = null; lastControl = null;
        }

        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }
}

namespace DevExpress.Data
{
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
}

namespace DevExpress.Skins
{
    /// <summary>Skins do not exist here: plain WinForms visuals only.</summary>
    public static class SkinManager { public static void EnableFormSkins() { } }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public LookAndFeelStyle Style { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public string SkinName { get; set; }
    }
}

namespace DevExpress
{
    /// <summary>Marks the root namespace (src has `using DevExpress;`).</summary>
    internal static class StandIn { }
}
