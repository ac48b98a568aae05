// Stands in for the suite's host shell hooks (CWEIManager, UIOperations), its tree helper XTreeTools and its look helper WidowsXP: plain, no host around.
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace Shared
{
    /// <summary>The host's per-form extension manager: no extensions exist, so initialising succeeds.</summary>
    public class CWEIManager
    {
        public enum WEI_RESULT { WEI_FAILED = -1, WEI_SUCCEED = 1 }

        Tools oTools;

        public CWEIManager(ref Tools roTools) { oTools = roTools; }

        public int Initialise(string sModuleName, string sFormName, ref object oForm, ref string sMessage)
        {
            return (int)WEI_RESULT.WEI_SUCCEED;
        }
    }

    /// <summary>The host's window list and explorer view: no host, nothing to update.</summary>
    public class UIOperations
    {
        public enum ExpViewOprTypes { CmdBarRefresh, DELETE }

        public static void Close(string sCaption, Form oForm) { }
        public static void RenameToolstrip(string sOldCaption, Form oForm) { }
        public static void ExplorerViewOperations(ExpViewOprTypes eType) { }
    }

    public class XTreeTools
    {
        /// <summary>Whether all selected tree nodes have the same parent node.</summary>
        public static bool IsSelectionFromSameLevel(IEnumerable oSelection)
        {
            bool bFirst = true;
            object oParent = null;
            foreach (object oNode in oSelection)
            {
                PropertyInfo p = oNode.GetType().GetProperty("ParentNode");
                object o = p == null ? null : p.GetValue(oNode, null);
                if (bFirst) { oParent = o; bFirst = false; }
                else if (!ReferenceEquals(o, oParent)) return false;
            }
            return true;
        }
    }

    /// <summary>Gives the form's buttons, check boxes and group boxes the system's visual style.</summary>
    public class WidowsXP
    {
        public static void XPVisualize(Control oParent)
        {
            foreach (Control c in oParent.Controls)
            {
                if (c is ButtonBase) ((ButtonBase)c).FlatStyle = FlatStyle.System;
                else if (c is GroupBox) ((GroupBox)c).FlatStyle = FlatStyle.System;
                XPVisualize(c);
            }
        }
    }
}
