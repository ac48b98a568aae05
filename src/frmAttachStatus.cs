/*
 * Form that, when built with the two-argument constructor, keeps the caller's DataSet in oDs; the
 * tools argument is not stored.
 */
using System.Data;
using System.Windows.Forms;

namespace CertificationBreakdownStructure
{
    public partial class frmAttachStatus : Form
    { 

        public frmAttachStatus()
        {            
            InitializeComponent();
        }
        public frmAttachStatus(ref Shared.Tools roTools, ref DataSet roDs)
        {            
            InitializeComponent();           
            oDs = roDs;
        }
    }
}
