/*
 * Main window for one CBS. It loads an existing CBS by id, or creates one through the
 * frmCBSDetails dialog, and shows the CBS levels either as a tree or as a grid. It also switches
 * toolbar, navigation-bar and context-menu commands on and off. Load builds the security helpers
 * first, because tsbNew_Click and EnableDisableObjects depend on them, and only then displays the
 * CBS and sets the controls. Which commands are available comes from three pieces of shared state:
 * iCBS_ID, bRightsRetrived and eOperationMode. EnableDisableItems switches the whole command set
 * at once, and EnableDisableObjects starts from all-off and turns groups back on according to
 * rights and mode.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

using System.Resources;

using Shared;
using FileManager;
using WSecurity;

using Search;
using DevExpress.XtraEditors.Repository;
using Utilities;

namespace CertificationBreakdownStructure
{
    public partial class frmCBSMain : Form
    {
        #region Variables

        /// <summary>
        /// Created in Load only after the first EnableDisableObjects call, so it is still null
        /// while that first pass runs.
        /// </summary>
        private Tools oCBSTools;
        /// <summary>
        /// Answers GetCBSRights for a CBS id and login name. It is built at the very start of Load
        /// because tsbNew_Click and EnableDisableObjects both call it.
        /// </summary>
        private SecurityTools oCBSSecTools;
        DataSet oDs = new DataSet();
        /// <summary>
        /// Shared application context, received by reference through both constructors. It is
        /// passed on by reference to CSecurity, SecurityTools, Tools, CWEIManager and
        /// frmCBSDetails, and its ApplicationName captions the message boxes.
        /// </summary>
        Shared.Tools oTools = null;
        /// <summary>
        /// Id of the CBS on screen, where 0 means none is loaded. It is set by the second
        /// constructor or by a successful New dialog, and the code tests it as &gt; 0 or &lt; 1 to
        /// choose between the empty and loaded states.
        /// </summary>
        public int iCBS_ID = 0;
        DataSet oDsLevels = new DataSet();
        /// <summary>
        /// Current mode (None, Edit or Locked). EnableDisableObjects and EnableDisableObjects1 read
        /// it to pick which commands to enable, and Load resets it to None.
        /// </summary>
        CBSOperationMode eOperationMode = CBSOperationMode.None;
        /// <summary>
        /// True once GetCBSRights has succeeded for iCBS_ID. While it is false,
        /// EnableDisableObjects retries the rights check whenever a CBS id is set, and otherwise
        /// keeps Edit and New off.
        /// </summary>
        bool bRightsRetrived = false;
        string sLockedBy = string.Empty;

        /// <summary>
        /// 0 while the tree list is shown and 1 while the grid is shown; set by tsmNormalView_Click
        /// and tsmGroupView_Click.
        /// </summary>
        int iActiveView = 0;
        /// <summary>
        /// tsbNew_Click sets this back to 0 after each New dialog, whether or not a CBS was
        /// created.
        /// </summary>
        int iItemCopy = 0;
        DataSet oDsCopiedRows = new DataSet();
        int iValidateClosing_AlreadyDone = 0;
        int iSearchCurrentId = 0;
        int iSearchStartId = 0;
        int iSearchItemsFound = 0;
        SearchType eSearchType = SearchType.Next;
        DataSet oDsCBSSearch = new DataSet();
        string sPrevSearchWord = string.Empty;
        string sPrevSearchKey = string.Empty;
        int iSearchRowCount = 0;
        int iSearchCurrentRow = -1;
        /// <summary>
        /// Set only by the constructor that takes no id. When Load then finds no CBS id, it opens
        /// the New dialog itself.
        /// </summary>
        bool bIsNewCBS = false;
        int[] iSelNodes = null;
        int iDispDetails = 1;
        /// <summary>
        /// Holds the result of each security check in tsbNew_Click. Load uses its own local
        /// variable of the same name instead.
        /// </summary>
        bool bRight = false;

        #endregion

        /// <summary>
        /// Created in Load; tsbNew_Click uses it to check Add permission on CBS objects before
        /// anything else.
        /// </summary>
        private WSecurity.CSecurity oNewSecurity;

        #region "Controls"

        private System.ComponentModel.IContainer components = null;
        private ToolStrip tsCBS;
        private ToolStripButton tsbNew;
        private ToolStripSplitButton tsbOpen;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripButton tsbSave;
        private ToolStripButton tsbEdit;
        private ToolStripButton tsbRemove;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripDropDownButton tsGoto;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripButton tsbRefresh;
        private ToolStripButton tsbClear;
        private ToolStripButton tsbClose;
        private ToolStripButton tsbCloseCBS;
        private ToolStripButton tsbRestore;
        private ToolStripButton tsbMinimize;
        private Panel panel1;
        private GroupBox grpProject;
        private TextBox txtCBS_NAME;
        private TextBox txtCBSRef_No;
        private Label label5;
        private TextBox txtWBSCode;
        private TextBox txtProjectEnd;
        private Label label1;
        private Label label20;
        private TextBox txtProjectDuration;
        private TextBox txtOrderName;
        private TextBox txtOrderNo;
        private Label label18;
        private Label label3;
        private Label label2;
        /// <summary>
        /// This grid and the xtlLevels tree show the same levels in two layouts. The view handlers
        /// keep exactly one of them visible and docked to fill.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdLevels;
        private DevExpress.XtraGrid.Views.Grid.GridView gvLevels;
        private DevExpress.XtraNavBar.NavBarControl nbcWbs;
        private DevExpress.XtraNavBar.NavBarGroup nbgCbs;
        private DevExpress.XtraNavBar.NavBarGroup nbgLevels;
        private DevExpress.XtraNavBar.NavBarItem nbiCbsUsers;
        private DevExpress.XtraNavBar.NavBarItem nbiCbsRefresh;
        private DevExpress.XtraNavBar.NavBarItem nbiGenLevelTemplate;
        private DevExpress.XtraNavBar.NavBarItem nbiImpLevelfromExcelFile;
        private DevExpress.XtraNavBar.NavBarItem nbiExpExcel;
        private DevExpress.XtraNavBar.NavBarItem nbiAddLevel;
        private DevExpress.XtraNavBar.NavBarItem nbiCopy;
        private DevExpress.XtraNavBar.NavBarItem nbiPaste;
        private DevExpress.XtraNavBar.NavBarItem nbiDeleteLG;
        private DevExpress.XtraNavBar.NavBarItem nbiProperties;
        private DevExpress.XtraNavBar.NavBarItem nbiCbsExpandAll;
        private DevExpress.XtraNavBar.NavBarItem nbiCbsCollapseAll;
        private DevExpress.XtraNavBar.NavBarItem nbiExpand;
        private DevExpress.XtraNavBar.NavBarItem nbiCollapse;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private DevExpress.XtraTreeList.TreeList xtlLevels;
        private ToolStripMenuItem tsmNormalView;
        private ToolStripMenuItem tsmGroupView;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCBSID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNODE_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPARENT_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNODE_NAME;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNODE_TYPE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNODE_STATUS;
        private DevExpress.XtraGrid.Columns.GridColumn grcCBS_ID;
        private DevExpress.XtraGrid.Columns.GridColumn grcNode_ID;
        private DevExpress.XtraGrid.Columns.GridColumn grcPARENT_ID;
        private DevExpress.XtraGrid.Columns.GridColumn grcNode_Name;
        private DevExpress.XtraGrid.Columns.GridColumn grcNode_Type;
        private DevExpress.XtraGrid.Columns.GridColumn grcNode_Status;
        private ToolStripButton tsbMoreInfo;
        private GroupBox grpCBS;
        private TextBox txtCBSRefNo;
        private Label label13;
        private Label label4;
        private Label label6;
        private Panel panel3;
        private LinkLabel lnkReleaseLock;
        private Label lblLocked;
        private TextBox txtCBSIssueLevel;
        private Label label10;
        private TextBox txtCBSStatus;
        private Label label9;
        private DevExpress.XtraNavBar.NavBarItem nbiApproveLevel;
        private DevExpress.XtraNavBar.NavBarItem nbiPasteNew;
        private DevExpress.XtraNavBar.NavBarItem nbiPrintCertificates;
        private DevExpress.XtraNavBar.NavBarItem nbiLevelCertificates;
        private DevExpress.XtraNavBar.NavBarItem nbiBulkAttach;
        private DevExpress.XtraNavBar.NavBarItem nbiConfigCBS;
        private DevExpress.XtraTreeList.Columns.TreeListColumn triIcon;
        private ContextMenuStrip cmnuLevelMenu;
        private ToolStripMenuItem tsmImportLevelItems;
        private ToolStripMenuItem tsmDelete;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNODE_CODE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNODE_STRING;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSUB_LEVEL_MAX_COUNT;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLAST_EDITED_ON;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLAST_EDITED_BY;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAPPROVED_ON;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAPPROVED_BY;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcREVISED_ON;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcREVISED_BY;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CBS_LEVEL_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSL_NO;
        private ToolStripMenuItem tsmPrintLevelCertificates;
        private DevExpress.XtraGrid.Columns.GridColumn grcIcon;
        private DevExpress.XtraGrid.Columns.GridColumn grcNodeCode;
        private DevExpress.XtraGrid.Columns.GridColumn grcNode_String;
        private DevExpress.XtraGrid.Columns.GridColumn grcSUB_LEVEL_MAX_COUNT;
        private DevExpress.XtraGrid.Columns.GridColumn grcLastEditedon;
        private DevExpress.XtraGrid.Columns.GridColumn grcLAST_EDITED_by;
        private DevExpress.XtraGrid.Columns.GridColumn grcApproveOn;
        private DevExpress.XtraGrid.Columns.GridColumn grcApprovedBy;
        private DevExpress.XtraGrid.Columns.GridColumn grcREVISED_ON;
        private DevExpress.XtraGrid.Columns.GridColumn grcREVISED_BY;
        private DevExpress.XtraGrid.Columns.GridColumn grcIssueLevel;
        private DevExpress.XtraGrid.Columns.GridColumn grcSL_NO;
        private ToolStripMenuItem tsmChooseColumns;
        private DevExpress.XtraNavBar.NavBarItem nbiCreatePlan;
        private ToolStripMenuItem tsmCreatePlan;
        private DevExpress.XtraNavBar.NavBarItem nbiAssignCertificate;
        private DevExpress.XtraNavBar.NavBarItem nbiViewPlan;
        private DevExpress.XtraNavBar.NavBarItem nbiReferItem;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLinkRefType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcItemClass;
        private DevExpress.XtraGrid.Columns.GridColumn grdClass;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPercentage;
        private ImageList imgIcons;
        private RepositoryItemProgressBar ripProgress;
        private DevExpress.XtraNavBar.NavBarItem nbiEditItem;
        private DevExpress.XtraNavBar.NavBarItem nbiRemoveItem;
        private DevExpress.XtraNavBar.NavBarItem nbiPrintItemCertificates;
        private DevExpress.XtraNavBar.NavBarGroup nbgItem;
        private RepositoryItemImageComboBox repositoryItemImageComboBox1;
        internal ImageList imgNodeStatusIcons;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNodeTypeIcon;
        private Label lblDropBox;
        private DevExpress.XtraNavBar.NavBarItem nbiStatusReport;
        private DevExpress.XtraNavBar.NavBarItem nbiPrintCert;
        private ContextMenuStrip cmnuItemMenu;
        private ToolStripMenuItem mnuEditItem;
        private ToolStripMenuItem mnuCopyItem;
        private ToolStripMenuItem mnuPasteItem;
        private ToolStripMenuItem mnuPasterNew;
        private ToolStripMenuItem mnuDeleteItem;
        private ToolStripMenuItem mnuPrintItemRecords;
        private DevExpress.XtraNavBar.NavBarItem nbiAssignCertGroup;
        private DevExpress.XtraNavBar.NavBarItem nbiDelete;
        private ToolStripMenuItem mnuViewLevel;
        private ToolStripMenuItem mnuAddLevel;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNODE_LEVEL_NO;
        private SplitContainer splitContainer3;
        private Panel panel8;
        private Panel panel7;
        private Panel pnlLocked1;
        private Panel pnlFindNode;
        private Panel panel4;
        private ToolStrip tsFindTask;
        private ToolStripButton tsmFindClose;
        private ToolStripLabel toolStripLabel1;
        private ToolStripComboBox tsmFindText;
        private ToolStripComboBox tsmPriority;
        private ToolStripLabel tsmFindIn;
        private ToolStripComboBox tsmFindCriteria;
        private ToolStripButton tsmFind;
        private ToolStripButton tsmFindPrevious;
        private ToolStripButton tsmFindClear;
        private ToolStripMenuItem tsmInformation;
        private ToolStripMenuItem tsmFindItem;
        private DevExpress.XtraNavBar.NavBarItem nbiGroupRecords;
        private ToolStripMenuItem tsmAddGroupRecords;
        private DevExpress.XtraNavBar.NavBarItem nbiShowGroupDetails;
        private ToolStripMenuItem mnuShowGroupDetails;
        private DevExpress.XtraNavBar.NavBarItem nbiExpExcelLevel;
        private DevExpress.XtraNavBar.NavBarItem nbiStatusReport1;
        private DevExpress.XtraNavBar.NavBarGroup nbgInformation;
        private DevExpress.XtraNavBar.NavBarItem nbiFind;
        private DevExpress.XtraNavBar.NavBarItem nbiLegend;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private ToolStripMenuItem tsmPasteNewItem;
        private ToolStripMenuItem tsmPasteRefItem;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private TextBox txtCRMSName;
        private TextBox txtCBSName;
        private ToolStripMenuItem statusRecordsToolStripMenuItem;
        private ToolStripMenuItem takeOverSummaryToolStripMenuItem;
        private DevExpress.XtraNavBar.NavBarItem nbiItemPasteNew;
        private DevExpress.XtraNavBar.NavBarItem nbipasteref;
        private ToolStripButton tsbHelp;

        #endregion

        #region "Constructors"

        /// <summary>
        /// Constructor for creating a CBS. It marks the form as new so that Load, finding no id,
        /// opens the New dialog straight away.
        /// </summary>
        public frmCBSMain(ref Shared.Tools roTools)
        {
            oTools = roTools;
            bIsNewCBS = true;
            InitializeComponent();
        }

        /// <summary>
        /// Constructor for opening an existing CBS. The id is stored after InitializeComponent and
        /// is read by Load to decide whether to display a CBS.
        /// </summary>
        public frmCBSMain(ref Shared.Tools roTools, int iCBSID)
        {
            oTools = roTools;
            InitializeComponent();
            iCBS_ID = iCBSID;

        }

        #endregion

        #region "Form Control Events"

        private void tsbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Does the same as tsbClose. This button is shown only when the form is maximized at load
        /// time.
        /// </summary>
        private void tsbCloseCBS_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Minimizes the window and also hides it, so it stays out of view until tsbRestore_Click
        /// makes it visible again.
        /// </summary>
        private void tsbMinimize_Click(object sender, EventArgs e)
        {
            try
            {
                this.WindowState = FormWindowState.Minimized;
                this.Visible = false;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Brings the window back at normal size and in front. TopMost stays set afterwards, which
        /// keeps the window above others.
        /// </summary>
        private void tsbRestore_Click(object sender, EventArgs e)
        {
            try
            {
                this.WindowState = FormWindowState.Normal;
                this.StartPosition = FormStartPosition.CenterScreen;
                this.Visible = true;
                this.TopMost = true;
                this.Refresh();
                this.BringToFront();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void tsbOpen_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Creates a CBS through frmCBSDetails in Add mode. Two checks must pass first: Add
        /// permission on CBS objects (-1 for no particular object) and GetCBSRights for the current
        /// iCBS_ID. A failed check shows its message only if one was returned, then stops. If the
        /// dialog returns an id above 0, that CBS replaces the screen contents; any other outcome
        /// leaves the form as it was.
        /// </summary>
        private void tsbNew_Click(object sender, EventArgs e)
        {
            try
            {
                string sMessage = string.Empty;
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CBS, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Add, ref sMessage);
                if (bRight == false)
                {
                    if (sMessage.Trim().Length > 0)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return;
                }
                
                // Uses the current iCBS_ID, not the id about to be created. For example, a form
                // opened for a new CBS passes 0 here when Load calls this handler.
                bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sMessage);
                if (bRight == false)
                {
                    if (sMessage.Trim().Length > 0)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return;
                }
                frmCBSDetails frmCBsdet = new frmCBSDetails(ref oTools, Tools.OperationMode.Add);
                frmCBsdet.ShowDialog();
                // An id of 0 or less means no CBS came back from the dialog, so the screen is left
                // untouched.
                if (frmCBsdet.iCBS_ID > 0)
                {
                    // Clear_Screen runs before the new id is stored, so DisplayHeader,
                    // DisplayDetails and EnableDisableObjects that follow all work on the CBS just
                    // created.
                    Clear_Screen();
                    iCBS_ID = frmCBsdet.iCBS_ID;
                    DisplayHeader();
                    DisplayDetails();
                    EnableDisableObjects();
                    // New and Open are turned off once a CBS is on screen. EnableDisableObjects
                    // only touches New and never touches Open, so these lines make sure Open ends
                    // up off.
                    tsbNew.Enabled = false;
                    tsbOpen.Enabled = false;
                }
                iItemCopy = 0;
                // Disposed here because ShowDialog does not dispose a form when it closes.
                frmCBsdet.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion


        /// <summary>
        /// Switches to the tree layout by hiding the grid and docking the tree list to fill;
        /// iActiveView 0 records the choice.
        /// </summary>
        private void tsmNormalView_Click(object sender, EventArgs e)
        {
            try
            {
                iActiveView = 0;
                grdLevels.Visible = false;
                xtlLevels.Visible = true;
                xtlLevels.Dock = DockStyle.Fill;
                this.Refresh();
                xtlLevels.Refresh();

            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Switches to the flat grid layout and hides the tree; iActiveView 1 records the choice.
        /// </summary>
        private void tsmGroupView_Click(object sender, EventArgs e)
        {
            try
            {
                iActiveView = 1;
                grdLevels.Visible = true;
                xtlLevels.Visible = false;
                grdLevels.Dock = DockStyle.Fill;
                this.Refresh();
                grdLevels.Refresh();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Prepares the form in a fixed order: security helpers, rights for an existing CBS,
        /// control states, the level view and header panel, then the CBS itself or the New dialog.
        /// After that come the window buttons, a second EnableDisableObjects pass, the recent list
        /// and finally the CWEIManager. Any exception is shown in a plain message box, and the rest
        /// of the loading is skipped.
        /// </summary>
        private void frmCBSMain_Load(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            try
            {

                // Hidden here. The later enable/disable passes only change Enabled, never Visible,
                // so this item stays out of sight even in Edit mode.
                nbiBulkAttach.Visible = false;
                // Both security helpers are built before anything that checks rights, including
                // the New dialog that may be started further down.
                oNewSecurity = new CSecurity(ref oTools);
                oCBSSecTools = new SecurityTools(ref oTools);
                // Rights are only fetched for an existing CBS. For a new CBS, bRightsRetrived
                // stays false until the New dialog has created it, so EnableDisableObjects keeps
                // Edit and New disabled.
                if (iCBS_ID > 0)
                {
                    // This local bRight shadows the field of the same name, so the field is left
                    // unchanged by Load.
                    bool bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sMessage);
                    if (bRight == true)
                    {
                        bRightsRetrived = true;
                        // This is recalculated by the EnableDisableObjects call just below, which
                        // leaves Edit on only because the mode is still None at that point.
                        tsbEdit.Enabled = true;
                    }

                }
                CopyClassIcon();
                // First pass: the CBS has not been displayed yet and eOperationMode still has its
                // initial value None.
                EnableDisableObjects();

                eOperationMode = CBSOperationMode.None;



                grdLevels.Visible = false;
                xtlLevels.Visible = true;
                xtlLevels.Dock = DockStyle.Fill;
                this.Refresh();
                xtlLevels.Refresh();

                oCBSTools = new Tools(ref oTools);
                lblLocked.Visible = false;
                pnlLocked1.Visible = false;
                lnkReleaseLock.Visible = false;
                // The choice uses whatever the order-name box holds at this moment, before
                // DisplayHeader runs below. Text there shows the project panel; an empty box shows
                // the CBS panel.
                if (txtOrderName.Text.Trim() != "")
                {
                    grpProject.Visible = true;
                    grpProject.Dock = DockStyle.Fill;
                    grpCBS.Visible = false;
                }
                else
                {
                    grpCBS.Visible = true;
                    grpCBS.Dock = DockStyle.Fill;

                    grpProject.Visible = false;

                }

                // With an id, the CBS is displayed. Without one, only the constructor for a new
                // CBS leads to the New dialog, so a form opened with id 0 by the other constructor
                // stays empty.
                if (iCBS_ID > 0)
                {
                    DisplayHeader();
                    DisplayDetails();
                }
                else
                {
                    if (bIsNewCBS == true)
                    {

                        // Runs the same checks and dialog as the New button. If a check fails or
                        // no CBS is created, the form stays empty with iCBS_ID 0.
                        tsbNew_Click(sender, e);
                    }
                }

                // Minimize, Restore and Close-CBS buttons are offered only when the form starts
                // maximized. The check is made once, here.
                if (this.WindowState == FormWindowState.Maximized)
                {
                    tsbMinimize.Visible = true;
                    tsbRestore.Visible = true;
                    tsbCloseCBS.Visible = true;
                }
                else
                {
                    tsbMinimize.Visible = false;
                    tsbRestore.Visible = false;
                    tsbCloseCBS.Visible = false;
                }
                // Second pass, run after the CBS may have been loaded or created, so the commands
                // match the final id, rights and mode.
                EnableDisableObjects();
                SaveAndUpdate_RecentList(-1);
                //Call to CWEIManager Constructor
                CWEIManager oCWEIManager = null;
                object oNucleus = null;
                // The manager is given the executing module's file name, this form's Name, and the
                // form itself passed as oNucleus.
                oCWEIManager = new CWEIManager(ref oTools);
                oNucleus = this;
                string sResult = string.Empty;

                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name,
                    this.Name, ref oNucleus, ref sResult) != 1)
                {
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Switches off every command handled by EnableDisableItems, then turns groups back on.
        /// With no rights, Edit and New are also forced off. With rights but no CBS, only New comes
        /// on. With rights and a CBS, the viewing commands come on and the mode adds the rest: None
        /// enables Edit, Edit enables Save and all editing commands, Locked keeps Edit and Save
        /// off. Example: CBS 42 open, rights granted, mode None gives Edit, Refresh and Expand,
        /// while Copy, Paste and Add Level stay off.
        /// </summary>
        private void EnableDisableObjects()
        {

            // The reset comes first, so each branch below only has to list what it turns on.
            // Commands a branch does not list keep Enabled false.
            EnableDisableItems(false);

            // Rights forgotten by Clear (or never read for a new CBS) are read again for the
            // CBS loaded next: a new one, one opened or one from the recent list.
            string sMessage = string.Empty;
            if (bRightsRetrived == false && iCBS_ID > 0)
                bRightsRetrived = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sMessage);

            if (bRightsRetrived == false)
            {
                tsbEdit.Enabled = false;
                tsbNew.Enabled = false;
            }
            else
            {
                // Reached only when rights are held but no CBS is loaded; Open keeps whatever
                // state it already had.
                if (iCBS_ID < 1)
                {
                    tsbNew.Enabled = true;
                }
                else
                {
                    // Open is never re-enabled anywhere in this method, so once a CBS is shown it
                    // stays off.
                    tsbNew.Enabled = false;
                    tsbOpen.Enabled = false;

                    // These viewing and navigation commands are available in every mode once a CBS
                    // is open and rights are held.
                    nbiProperties.Enabled = true;
                    nbiCbsUsers.Enabled = true;
                    nbiConfigCBS.Enabled = true;
                    nbiViewPlan.Enabled = true;
                    nbiCbsExpandAll.Enabled = true;
                    nbiCbsCollapseAll.Enabled = true;
                    nbiCbsRefresh.Enabled = true;
                    nbiExpand.Enabled = true;
                    nbiCollapse.Enabled = true;

                    tsbMoreInfo.Enabled = true;
                    toolStripDropDownButton1.Enabled = true;
                    tsGoto.Enabled = true;
                    tsbRefresh.Enabled = true;

                    nbiStatusReport1.Enabled = true;
                    nbiExpExcelLevel.Enabled = true;


                    // Locked: the viewing commands above remain available, but the CBS can be
                    // neither edited nor saved.
                    if (eOperationMode == CBSOperationMode.Locked)
                    {
                        tsbEdit.Enabled = false;
                        tsbSave.Enabled = false;

                    }
                    else if (eOperationMode == CBSOperationMode.Edit)
                    {
                        // Edit mode: Save comes on together with every editing command on the
                        // navigation bar, the toolbar and both context menus. Edit itself goes off
                        // because the CBS is already being edited.
                        tsbEdit.Enabled = false;
                        tsbSave.Enabled = true;
                        nbiExpExcel.Enabled = true;
                        nbiGenLevelTemplate.Enabled = true;
                        nbiPrintCertificates.Enabled = true;
                        nbiBulkAttach.Enabled = true;
                        nbiStatusReport.Enabled = true;
                        nbiAddLevel.Enabled = true;
                        nbiCreatePlan.Enabled = true;
                        nbiImpLevelfromExcelFile.Enabled = true;
                        nbiAssignCertificate.Enabled = true;
                        nbiLevelCertificates.Enabled = true;
                        nbiCopy.Enabled = true;
                        nbiPaste.Enabled = true;
                        nbiPasteNew.Enabled = true;
                        nbiRemoveItem.Enabled = true;
                        nbiPrintItemCertificates.Enabled = true;
                        tsbRemove.Enabled = true;
                        nbiAssignCertGroup.Enabled = true;
                        nbiDelete.Enabled = true;
                        nbiEditItem.Enabled = true;
                        nbiGroupRecords.Enabled = true;
                        mnuAddLevel.Enabled = true;
                        tsmDelete.Enabled = true;
                        tsmCreatePlan.Enabled = true;
                        tsmAddGroupRecords.Enabled = true;
                        mnuViewLevel.Enabled = true;
                        tsmImportLevelItems.Enabled = true;
                        tsmPrintLevelCertificates.Enabled = true;
                        mnuEditItem.Enabled = true;
                        mnuCopyItem.Enabled = true;
                        mnuPasteItem.Enabled = true;
                        mnuPasterNew.Enabled = true;
                        mnuDeleteItem.Enabled = true;
                        mnuPrintItemRecords.Enabled = true;
                        mnuShowGroupDetails.Enabled = true;
                        nbiShowGroupDetails.Enabled = true;
                        // nbiStatusReport1 and nbiExpExcelLevel were already enabled above, so
                        // setting them again here changes nothing.
                        nbiStatusReport1.Enabled = true;
                        nbiExpExcelLevel.Enabled = true;
                        nbipasteref.Enabled = true;
                        nbiItemPasteNew.Enabled = true;
                        takeOverSummaryToolStripMenuItem.Enabled = true;
                        statusRecordsToolStripMenuItem.Enabled = true;
                    }

                    else if (eOperationMode == CBSOperationMode.None)
                    {

                        // View mode: Edit is offered as the way into Edit mode, and Save stays
                        // off.
                        tsbEdit.Enabled = true;
                        tsbSave.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the legends window modally and returns when it is closed.
        /// </summary>
        private void ShowLegands()
        {
            frmLegends frmLeged = new frmLegends();
            frmLeged.ShowDialog();
        }

        /// <summary>
        /// An alternative enabling scheme that ignores rights and drives Goto's two entries from
        /// the header fields. The first entry needs an order number, and the second also needs a
        /// WBS code. With no CBS, it leaves only New on and returns. For a loaded CBS in Locked or
        /// None mode, only nbiProperties, nbiCbsUsers, nbiConfigCBS, nbiStatusReport1 and
        /// nbiExpExcelLevel come on from the navigation bar. Edit mode turns on the full set
        /// through EnableDisableItems(true).
        /// </summary>
        private void EnableDisableObjects1()
        {
            EnableDisableItems(false);
            tsbEdit.Enabled = false;
            tsbSave.Enabled = false;
            tsbNew.Enabled = true;
            if (iCBS_ID > 0)
            {
                tsbNew.Enabled = true;
                toolStripDropDownButton1.Enabled = true;
                // Example: with an order number present but a blank WBS code, Goto and its first
                // entry are enabled and the second entry is disabled.
                if (txtOrderNo.Text.Trim() != "")
                {
                    tsGoto.Enabled = true;
                    toolStripMenuItem1.Enabled = true;
                    if (txtWBSCode.Text.Trim() != "")
                    {
                        toolStripMenuItem2.Enabled = true;
                    }
                    else
                    { toolStripMenuItem2.Enabled = false; }
                }
                else
                {
                    toolStripMenuItem1.Enabled = false;
                    toolStripMenuItem2.Enabled = false;
                    tsGoto.Enabled = false;
                }
            }
            else
            {
                tsbNew.Enabled = true;
                toolStripDropDownButton1.Enabled = false;
                toolStripMenuItem1.Enabled = false;
                toolStripMenuItem2.Enabled = false;
                tsGoto.Enabled = false;
                // Repeats the reset from the start of the method. The early return skips the mode
                // checks because there is no CBS to act on.
                EnableDisableItems(false);
                return;
            }

            if (eOperationMode == CBSOperationMode.Locked)
            {
                EnableDisableItems(false);
                nbiProperties.Enabled = true;
                nbiCbsUsers.Enabled = true;
                nbiConfigCBS.Enabled = true;
                nbiStatusReport1.Enabled = true;
                nbiExpExcelLevel.Enabled = true;

            }
            else if (eOperationMode == CBSOperationMode.Edit)
            {
                // Edit mode: the EnableDisableItems(true) call below turns on every command in its
                // set, Save and Remove included.
                tsbSave.Enabled = true;
                tsbEdit.Enabled = false;
                EnableDisableItems(true);
                tsbRemove.Enabled = true;

            }
            else if (eOperationMode == CBSOperationMode.None)
            {


                tsbEdit.Enabled = true;
                EnableDisableItems(false);
                nbiProperties.Enabled = true;
                nbiCbsUsers.Enabled = true;
                nbiConfigCBS.Enabled = true;
                nbiStatusReport1.Enabled = true;
                nbiExpExcelLevel.Enabled = true;
                

            }

        }

        /// <summary>
        /// Sets Enabled to the same value on a fixed set of navigation-bar items, context-menu
        /// entries and toolbar buttons. The toolbar buttons are Save, Edit, Remove, More Info, the
        /// view drop-down, Goto and Refresh. New, Open and the close, minimize and restore buttons
        /// are not in the set, and visibility is never changed.
        /// </summary>
        private void EnableDisableItems(bool bType)
        {

            nbiCbsExpandAll.Enabled = bType;
            nbiCbsCollapseAll.Enabled = bType;
            nbiCbsRefresh.Enabled = bType;
            nbiExpand.Enabled = bType;
            nbiCollapse.Enabled = bType;

            nbiViewPlan.Enabled = bType;
            nbiExpExcel.Enabled = bType;
            nbiGenLevelTemplate.Enabled = bType;
            nbiPrintCertificates.Enabled = bType;
            nbiBulkAttach.Enabled = bType;
            nbiProperties.Enabled = bType;
            nbiCbsUsers.Enabled = bType;
            nbiStatusReport.Enabled = bType;
            nbiConfigCBS.Enabled = bType;


            nbiAddLevel.Enabled = bType;
            nbiCreatePlan.Enabled = bType;
            nbiImpLevelfromExcelFile.Enabled = bType;
            nbiAssignCertificate.Enabled = bType;
            nbiLevelCertificates.Enabled = bType;
            nbiCopy.Enabled = bType;
            nbiPaste.Enabled = bType;
            nbiPasteNew.Enabled = bType;
            nbiRemoveItem.Enabled = bType;
            nbiPrintItemCertificates.Enabled = bType;
            tsbSave.Enabled = bType;
            tsbEdit.Enabled = bType;
            tsbRemove.Enabled = bType;
            tsbMoreInfo.Enabled = bType;
            toolStripDropDownButton1.Enabled = bType;
            tsGoto.Enabled = bType;
            tsbRefresh.Enabled = bType;


            nbiAssignCertGroup.Enabled = bType;
            nbiDelete.Enabled = bType;
            nbiEditItem.Enabled = bType;
            nbiGroupRecords.Enabled = bType;
            mnuAddLevel.Enabled = bType;
            tsmDelete.Enabled = bType;
            tsmCreatePlan.Enabled = bType;
            tsmAddGroupRecords.Enabled = bType;
            mnuViewLevel.Enabled = bType;
            tsmImportLevelItems.Enabled = bType;
            tsmPrintLevelCertificates.Enabled = bType;
            mnuEditItem.Enabled = bType;
            mnuCopyItem.Enabled = bType;
            mnuPasteItem.Enabled = bType;
            mnuPasterNew.Enabled = bType;
            mnuDeleteItem.Enabled = bType;
            mnuPrintItemRecords.Enabled = bType;
            mnuShowGroupDetails.Enabled = bType;
            nbiShowGroupDetails.Enabled = bType;

            nbiStatusReport1.Enabled = bType;
            nbiExpExcelLevel.Enabled = bType;
            nbipasteref.Enabled = bType;
            nbiItemPasteNew.Enabled = bType;

            takeOverSummaryToolStripMenuItem.Enabled = bType;
            statusRecordsToolStripMenuItem.Enabled = bType;


        }

        /// <summary>
        /// Hands the work to CreatePlan without a rights or mode check of its own.
        /// EnableDisableObjects and EnableDisableObjects1 enable this menu entry only in Edit mode.
        /// </summary>
        private void tsmCreatePlan_Click(object sender, EventArgs e)
        {
            CreatePlan();
        }
    }
}
