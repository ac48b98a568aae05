using System.Windows.Forms;

// DEVEXPRESS
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

// WORKFLOW NUCLEUS DLL
using WSecurity;
using WMsg;
using Workflow;

// NUCLEUS
using Shared;
using NumberGenerator;
using Search;
using Services;
using ATTACHMENT = Document;

namespace CertificationBreakdownStructure
{
    public partial class frmCBSMain : Form
    {
        #region Enumerators

        /// <summary>
        /// Operation modes for the breakdown-structure screen, with None as the zero default.
        /// </summary>
        enum CBSOperationMode
        {
            None = 0,
            Locked,
            Edit
        }

        /// <summary>
        /// Next or Previous
        /// </summary>
        enum SearchType
        {
            /// <summary>
            /// Search direction, with Next as the zero default.
            /// </summary>
            Next = 0,
            Previous,
        }

        #endregion

	}
}
