using System.Data;
using System.Windows.Forms;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// Prints the certificates ticked in a print tree (written by the printing issue; until then
    /// only the constructor its callers use).
    /// </summary>
    public class frmPrintCertificate : Form
    {
        public frmPrintCertificate(ref Shared.Tools roTools, int iCBSId, ref DataSet roDsPrintTree)
        {
        }
    }
}
