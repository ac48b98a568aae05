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

        /// <summary>
        /// Node kinds of the tree, as CBS_LEVELS.NODE_TYPE stores them (0 is a level).
        /// </summary>
        enum CBSTreeNodes
        {
            Group = 1,
            Item = 2
        }

        /// <summary>
        /// The two views of the breakdown, as iActiveView holds them.
        /// </summary>
        enum CBSViews
        {
            Tree = 0,
            Grid = 1
        }

        #endregion

	}
}
