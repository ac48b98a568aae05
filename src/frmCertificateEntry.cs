using System.Data;
using System.Windows.Forms;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// Edits one certificate type (written by the masters issue; until then only the constructor
    /// its caller uses).
    /// </summary>
    public class frmCertificateEntry : Form
    {
        public frmCertificateEntry(ref Shared.Tools roTools, Action eAction, ref DataRow roDataRow, DataSet oDsCertificates)
        {
        }
    }
}
