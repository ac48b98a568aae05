using System.Windows.Forms;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// Creates and shows the plan of a level (written by the plans issue; until then only the
    /// constructor its callers use).
    /// </summary>
    public class frmCreatePlan : Form
    {
        public frmCreatePlan(ref Shared.Tools roTools, int iCBSId, string sParentNodeCode, int iParentNodeId, int iLevelNo, Tools.OperationMode eMode)
        {
        }
    }
}
