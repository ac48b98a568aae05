/*
 * Shows the levels of one breakdown structure in a tree and lets the user pick one item-type node,
 * which is handed back through the public oDsSelectedItem. The three-argument constructor stores
 * the tools object and the ids, then DisplayDetails runs one query and binds its table to the
 * tree. The Select button and a double-click both run SelectItem. SelectItem checks the first
 * selected node and copies its row from oDsLevels into a fresh one-table DataSet, then closes the
 * form. Cancel closes the form without touching oDsSelectedItem, so callers should check it for a
 * table and row before reading it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WMsg;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;
using WSecurity;

namespace CertificationBreakdownStructure
{
    public class frmRefItemSearch : Form
    {
        /// <summary>
        /// The Container for Designer variables
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The structure whose levels are loaded; a value of zero or less makes DisplayDetails
        /// return without querying, leaving the tree empty.
        /// </summary>
        private int iCBS_ID = 0;
        /// <summary>
        /// The Item class 
        /// </summary>
        private int iClass_ID = 0;
        /// <summary>
        /// Result of the levels query and the tree's data source; SelectItem finds the chosen row
        /// here by CBS_LEVELS_ID.
        /// </summary>
        private DataSet oDsLevels = new DataSet();
        /// <summary>
        /// SelectItem replaces this with an empty DataSet on every call; only a successful pick
        /// leaves it holding a schema copy of oDsLevels with exactly one row.
        /// </summary>
        public DataSet oDsSelectedItem = new DataSet();

        /// <summary>
        /// Loads no data and leaves oTools unset.
        /// </summary>
        public frmRefItemSearch()
        {
            InitializeComponent();
        }
        /// <summary>
        /// InitializeComponent must run first because DisplayDetails binds to xtlLevels, and oTools
        /// and the ids are assigned before the load because the query uses them.
        /// </summary>
        public frmRefItemSearch(ref Shared.Tools roToos, int iCBSID, int iClassID)
        {
            InitializeComponent();
            oTools = roToos;
            iCBS_ID = iCBSID;
            iClass_ID = iClassID;
            DisplayDetails();
        }
        /// <summary>
        /// Display the details initially.
        /// </summary>
        private void DisplayDetails()
        {
            string sErrMsg = "";
            Int32 iRetVal = -1;
            string[] sColumnNames = new string[1];
            DataSet oDsStruct = new DataSet();
            try
            {
                if (iCBS_ID <= 0)
                    return;

                // The single string is passed to GetData as the column list and carries a whole
                // SELECT. The NOT EXISTS drops a row when its parent row exists and either that
                // parent or the row itself has NODE_TYPE 1. A root row of type 1 has no parent, so
                // it is kept. Rows of NODE_TYPE 2 are kept only when their joined item class
                // equals iClass_ID. NODE_STATUS 0, 1 and 2 become display text, and any other
                // value gives null.
                sColumnNames[0] = "*,SELECT  '' NODE_TYPE_ICON,CL.* ,CID.ITEM_CLASS_ID, CASE CL.NODE_STATUS WHEN 0 THEN 'Created' WHEN 1 THEN 'Processing' WHEN 2 THEN 'Completed' END AS NODE_STATUS_STR from CBS_LEVELS CL Left Outer Join CBS_ITEM_DETAILS CID  on CL.NODE_ID=CID.ITEM_ID Where   NOT EXISTS (SELECT 1 FROM CBS_LEVELS WHERE CBS_LEVELS.node_id =  CL.parent_node_id AND (CBS_LEVELS.NODE_TYPE = 1 OR CL.NODE_TYPE = 1))   AND (CID.ITEM_CLASS_ID = " + iClass_ID + " OR CL.NODE_TYPE <> 2)  and CL.CBS_ID = " + iCBS_ID + " Order By SL_NO";
                iRetVal = oTools.GetData(oTools.Native, sColumnNames, ref oDsLevels, ref sErrMsg);
                // GetData reports success as 1; any other code is raised with its message and
                // shown by the catch below.
                if (iRetVal != 1) throw new Exception(sErrMsg);

                if (oDsLevels != null && oDsLevels.Tables.Count > 0 && oDsLevels.Tables[0].Rows.Count > 0)
                {
                    // The key on CBS_LEVELS_ID is what lets Rows.Find in SelectItem look up the
                    // picked row.
                    oDsLevels.Tables[0].PrimaryKey = new DataColumn[] { oDsLevels.Tables[0].Columns["CBS_LEVELS_ID"] };
                    // The tree builds its hierarchy by matching each row's PARENT_NODE_ID to
                    // another row's NODE_ID.
                    xtlLevels.KeyFieldName = "NODE_ID";
                    xtlLevels.ParentFieldName = "PARENT_NODE_ID";
                    xtlLevels.ClearSorting();
                    xtlLevels.DataSource = oDsLevels.Tables[0];
                    xtlLevels.Columns["SL_NO"].SortOrder = SortOrder.Ascending;
                    // Guards against a table whose rows produced no tree nodes.
                    if (xtlLevels.Nodes.FirstNode != null)
                    {
                        xtlLevels.Nodes.FirstNode.Selected = true;
                        xtlLevels.Nodes.FirstNode.Expanded = true;
                    }
                    oDsLevels.Tables[0].DefaultView.Sort = "SL_NO";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Select the current item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbtnSelect_Click(object sender, EventArgs e)
        {
            SelectItem();
        }
        /// <summary>
        /// The selected item is taken into the DataSet.
        /// </summary>
        private void SelectItem()
        {
            string sErrMsg = string.Empty;
            Int32 iRetVal = -1;
            oDsSelectedItem = new DataSet();
            try
            {
                // Only the first selected node counts, even though the tree allows multi-select.
                // Nothing selected, or a NODE_TYPE other than 2, shows a warning and leaves
                // oDsSelectedItem empty with the form still open.
                if (xtlLevels.Selection.Count == 0 || System.Convert.ToInt32((xtlLevels.Selection[0]["NODE_TYPE"]).ToString()) != 2)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2768"), 1500078, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                
                }

                 // An empty CBS_LEVELS_ID leaves iRetVal at -1, so the block below is skipped and
                 // nothing is returned.
                 if (xtlLevels.Selection[0]["CBS_LEVELS_ID"].ToString() != string.Empty)
                     iRetVal = System.Convert.ToInt32(xtlLevels.Selection[0]["CBS_LEVELS_ID"].ToString());


                if (iRetVal != -1)
                {
                    // Clone copies only the schema, so the result holds just the imported row.
                    // AcceptChanges marks that row unchanged, and Close follows only after the
                    // copy succeeds.
                    oDsSelectedItem = oDsLevels.Clone();
                    oDsLevels.Tables[0].PrimaryKey = new DataColumn[] { oDsLevels.Tables[0].Columns["CBS_LEVELS_ID"] };
                    DataRow drFind = oDsLevels.Tables[0].Rows.Find(iRetVal);
                    oDsSelectedItem.Tables[0].ImportRow(drFind);
                    oDsSelectedItem.AcceptChanges();
                    Close();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // A failure while logging is swallowed so the error display is not followed by a
                // second exception.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Timesheet"); }
                catch { }
            }
        }
        /// <summary>
        /// Node type 0 uses image 0 and type 1 uses image 1. Any other node uses the image keyed by
        /// its item class text, or image 2 when there is no such key; for example, class 7 with no
        /// "7" key gives 2. An empty or null class leaves the default image. Any exception here is
        /// swallowed, so drawing never fails.
        /// </summary>
        private void xtlLevels_CustomDrawNodeImages(object sender, CustomDrawNodeImagesEventArgs e)
        {
            try
            {
                if (e.Node.GetValue(tlcNODE_TYPE).ToString() == "0")
                    e.SelectImageIndex = 0;
                else if (e.Node.GetValue(tlcNODE_TYPE).ToString() == "1")
                    e.SelectImageIndex = 1;
                else
                {
                    if (e.Node.GetValue(tlcItemClass) != null && e.Node.GetValue(tlcItemClass).ToString() != string.Empty)
                    {
                        if (imgIcons.Images.ContainsKey(e.Node.GetValue(tlcItemClass).ToString()))
                        {
                            e.SelectImageIndex = imgIcons.Images.IndexOfKey(e.Node.GetValue(tlcItemClass).ToString());
                        }
                        else
                            e.SelectImageIndex = 2;
                    }
                }
            }
            catch { }
        }
        #region Variable Declaration
        private DevExpress.XtraTreeList.TreeList xtlLevels;
        private DevExpress.XtraTreeList.Columns.TreeListColumn triIcon;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCBSID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNODE_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPARENT_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPercentage;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNODE_NAME;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNODE_STATUS;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNODE_TYPE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNODE_CODE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNODE_STRING;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSUB_LEVEL_MAX_COUNT;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLAST_EDITED_ON;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLAST_EDITED_BY;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAPPROVED_ON;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAPPROVED_BY;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcREVISED_ON;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcREVISED_BY;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ISSUE_LEVEL;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSL_NO;
        private System.Windows.Forms.ImageList imgIcons;
        private ToolStrip TS_ProjectType;
        private ToolStripButton tsbtnSearch;
        private ToolStripButton tsbtnClear;
        private ToolStripButton tsbtnSelect;
        private ToolStripButton toolStripButton3;
        private ToolStripButton tsbtnCancel;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLinkRefType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcItemClass;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNodeTypeIcon;
        /// <summary>
        /// Set only by the three-argument constructor; it supplies data access, messages, the
        /// application name and error logging.
        /// </summary>
        private Shared.Tools oTools;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRefItemSearch));
            this.xtlLevels = new DevExpress.XtraTreeList.TreeList();
            this.triIcon = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCBSID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNODE_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPARENT_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPercentage = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNODE_NAME = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNODE_STATUS = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNODE_TYPE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNODE_CODE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNODE_STRING = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSUB_LEVEL_MAX_COUNT = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLAST_EDITED_ON = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLAST_EDITED_BY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcAPPROVED_ON = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcAPPROVED_BY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcREVISED_ON = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcREVISED_BY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ISSUE_LEVEL = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSL_NO = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLinkRefType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcItemClass = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNodeTypeIcon = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imgIcons = new System.Windows.Forms.ImageList();
            this.TS_ProjectType = new System.Windows.Forms.ToolStrip();
            this.tsbtnSearch = new System.Windows.Forms.ToolStripButton();
            this.tsbtnClear = new System.Windows.Forms.ToolStripButton();
            this.tsbtnSelect = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.tsbtnCancel = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLevels)).BeginInit();
            this.TS_ProjectType.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtlLevels
            // 
            this.xtlLevels.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.triIcon,
            this.tlcCBSID,
            this.tlcNODE_ID,
            this.tlcPARENT_ID,
            this.tlcPercentage,
            this.tlcNODE_NAME,
            this.tlcNODE_STATUS,
            this.tlcNODE_TYPE,
            this.tlcNODE_CODE,
            this.tlcNODE_STRING,
            this.tlcSUB_LEVEL_MAX_COUNT,
            this.tlcLAST_EDITED_ON,
            this.tlcLAST_EDITED_BY,
            this.tlcAPPROVED_ON,
            this.tlcAPPROVED_BY,
            this.tlcREVISED_ON,
            this.tlcREVISED_BY,
            this.ISSUE_LEVEL,
            this.tlcSL_NO,
            this.tlcLinkRefType,
            this.tlcItemClass,
            this.tlcNodeTypeIcon});
            this.xtlLevels.ImageIndexFieldName = "";
            this.xtlLevels.KeyFieldName = "";
            resources.ApplyResources(this.xtlLevels, "xtlLevels");
            this.xtlLevels.Name = "xtlLevels";
            this.xtlLevels.OptionsBehavior.AutoChangeParent = false;
            this.xtlLevels.OptionsBehavior.Editable = false;
            this.xtlLevels.OptionsBehavior.PopulateServiceColumns = true;
            this.xtlLevels.OptionsMenu.EnableColumnMenu = false;
            this.xtlLevels.OptionsMenu.EnableFooterMenu = false;
            this.xtlLevels.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlLevels.OptionsSelection.MultiSelect = true;
            this.xtlLevels.OptionsView.AutoWidth = false;
            this.xtlLevels.ParentFieldName = "";
            this.xtlLevels.SelectImageList = this.imgIcons;
            this.xtlLevels.CustomDrawNodeImages += new DevExpress.XtraTreeList.CustomDrawNodeImagesEventHandler(this.xtlLevels_CustomDrawNodeImages);
            this.xtlLevels.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.xtlLevels_MouseDoubleClick);
            // 
            // triIcon
            // 
            resources.ApplyResources(this.triIcon, "triIcon");
            this.triIcon.FieldName = "NODE_STATUS";
            this.triIcon.Name = "triIcon";
            this.triIcon.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.triIcon.OptionsColumn.AllowSort = false;
            // 
            // tlcCBSID
            // 
            resources.ApplyResources(this.tlcCBSID, "tlcCBSID");
            this.tlcCBSID.FieldName = "CBS_ID";
            this.tlcCBSID.Name = "tlcCBSID";
            this.tlcCBSID.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcNODE_ID
            // 
            resources.ApplyResources(this.tlcNODE_ID, "tlcNODE_ID");
            this.tlcNODE_ID.FieldName = "NODE_ID";
            this.tlcNODE_ID.Name = "tlcNODE_ID";
            this.tlcNODE_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcPARENT_ID
            // 
            resources.ApplyResources(this.tlcPARENT_ID, "tlcPARENT_ID");
            this.tlcPARENT_ID.FieldName = "PARENT_NODE_ID";
            this.tlcPARENT_ID.Name = "tlcPARENT_ID";
            this.tlcPARENT_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcPercentage
            // 
            resources.ApplyResources(this.tlcPercentage, "tlcPercentage");
            this.tlcPercentage.FieldName = "PROGRESS_PERCENTAGE";
            this.tlcPercentage.Name = "tlcPercentage";
            // 
            // tlcNODE_NAME
            // 
            resources.ApplyResources(this.tlcNODE_NAME, "tlcNODE_NAME");
            this.tlcNODE_NAME.FieldName = "NODE_NAME";
            this.tlcNODE_NAME.Name = "tlcNODE_NAME";
            this.tlcNODE_NAME.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcNODE_STATUS
            // 
            resources.ApplyResources(this.tlcNODE_STATUS, "tlcNODE_STATUS");
            this.tlcNODE_STATUS.FieldName = "NODE_STATUS_STR";
            this.tlcNODE_STATUS.Name = "tlcNODE_STATUS";
            this.tlcNODE_STATUS.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcNODE_TYPE
            // 
            resources.ApplyResources(this.tlcNODE_TYPE, "tlcNODE_TYPE");
            this.tlcNODE_TYPE.FieldName = "NODE_TYPE";
            this.tlcNODE_TYPE.Name = "tlcNODE_TYPE";
            this.tlcNODE_TYPE.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcNODE_CODE
            // 
            resources.ApplyResources(this.tlcNODE_CODE, "tlcNODE_CODE");
            this.tlcNODE_CODE.FieldName = "NODE_CODE";
            this.tlcNODE_CODE.Name = "tlcNODE_CODE";
            this.tlcNODE_CODE.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcNODE_STRING
            // 
            resources.ApplyResources(this.tlcNODE_STRING, "tlcNODE_STRING");
            this.tlcNODE_STRING.FieldName = "NODE_STRING";
            this.tlcNODE_STRING.Name = "tlcNODE_STRING";
            this.tlcNODE_STRING.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcSUB_LEVEL_MAX_COUNT
            // 
            resources.ApplyResources(this.tlcSUB_LEVEL_MAX_COUNT, "tlcSUB_LEVEL_MAX_COUNT");
            this.tlcSUB_LEVEL_MAX_COUNT.FieldName = "SUB_LEVEL_MAX_COUNT";
            this.tlcSUB_LEVEL_MAX_COUNT.Name = "tlcSUB_LEVEL_MAX_COUNT";
            this.tlcSUB_LEVEL_MAX_COUNT.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcLAST_EDITED_ON
            // 
            resources.ApplyResources(this.tlcLAST_EDITED_ON, "tlcLAST_EDITED_ON");
            this.tlcLAST_EDITED_ON.FieldName = "LAST_EDITED_ON";
            this.tlcLAST_EDITED_ON.Name = "tlcLAST_EDITED_ON";
            this.tlcLAST_EDITED_ON.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcLAST_EDITED_BY
            // 
            resources.ApplyResources(this.tlcLAST_EDITED_BY, "tlcLAST_EDITED_BY");
            this.tlcLAST_EDITED_BY.FieldName = "LAST_EDITED_BY";
            this.tlcLAST_EDITED_BY.Name = "tlcLAST_EDITED_BY";
            this.tlcLAST_EDITED_BY.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcAPPROVED_ON
            // 
            resources.ApplyResources(this.tlcAPPROVED_ON, "tlcAPPROVED_ON");
            this.tlcAPPROVED_ON.FieldName = "APPROVED_ON";
            this.tlcAPPROVED_ON.Name = "tlcAPPROVED_ON";
            this.tlcAPPROVED_ON.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcAPPROVED_BY
            // 
            resources.ApplyResources(this.tlcAPPROVED_BY, "tlcAPPROVED_BY");
            this.tlcAPPROVED_BY.FieldName = "APPROVED_BY";
            this.tlcAPPROVED_BY.Name = "tlcAPPROVED_BY";
            this.tlcAPPROVED_BY.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcREVISED_ON
            // 
            resources.ApplyResources(this.tlcREVISED_ON, "tlcREVISED_ON");
            this.tlcREVISED_ON.FieldName = "REVISED_ON";
            this.tlcREVISED_ON.Name = "tlcREVISED_ON";
            this.tlcREVISED_ON.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcREVISED_BY
            // 
            resources.ApplyResources(this.tlcREVISED_BY, "tlcREVISED_BY");
            this.tlcREVISED_BY.FieldName = "REVISED_BY";
            this.tlcREVISED_BY.Name = "tlcREVISED_BY";
            this.tlcREVISED_BY.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // ISSUE_LEVEL
            // 
            resources.ApplyResources(this.ISSUE_LEVEL, "ISSUE_LEVEL");
            this.ISSUE_LEVEL.FieldName = "ISSUE_LEVEL";
            this.ISSUE_LEVEL.Name = "ISSUE_LEVEL";
            this.ISSUE_LEVEL.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcSL_NO
            // 
            resources.ApplyResources(this.tlcSL_NO, "tlcSL_NO");
            this.tlcSL_NO.FieldName = "SL_NO";
            this.tlcSL_NO.Name = "tlcSL_NO";
            this.tlcSL_NO.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tlcLinkRefType
            // 
            resources.ApplyResources(this.tlcLinkRefType, "tlcLinkRefType");
            this.tlcLinkRefType.FieldName = "LINK_REF_TYPE";
            this.tlcLinkRefType.Name = "tlcLinkRefType";
            this.tlcLinkRefType.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLinkRefType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcItemClass
            // 
            resources.ApplyResources(this.tlcItemClass, "tlcItemClass");
            this.tlcItemClass.FieldName = "ITEM_CLASS_ID";
            this.tlcItemClass.Name = "tlcItemClass";
            this.tlcItemClass.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcItemClass.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcNodeTypeIcon
            // 
            resources.ApplyResources(this.tlcNodeTypeIcon, "tlcNodeTypeIcon");
            this.tlcNodeTypeIcon.FieldName = "NODE_TYPE_ICON";
            this.tlcNodeTypeIcon.Name = "tlcNodeTypeIcon";
            // 
            // imgIcons
            // 
            this.imgIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgIcons.ImageStream")));
            this.imgIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imgIcons.Images.SetKeyName(0, "SYSTEM.ico");
            this.imgIcons.Images.SetKeyName(1, "Refresh.ico");
            this.imgIcons.Images.SetKeyName(2, "Cube.ico");
            // 
            // TS_ProjectType
            // 
            this.TS_ProjectType.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnSearch,
            this.tsbtnClear,
            this.tsbtnSelect,
            this.toolStripButton3,
            this.tsbtnCancel});
            resources.ApplyResources(this.TS_ProjectType, "TS_ProjectType");
            this.TS_ProjectType.Name = "TS_ProjectType";
            this.TS_ProjectType.TabStop = true;
            // 
            // tsbtnSearch
            // 
            resources.ApplyResources(this.tsbtnSearch, "tsbtnSearch");
            this.tsbtnSearch.Name = "tsbtnSearch";
            // 
            // tsbtnClear
            // 
            resources.ApplyResources(this.tsbtnClear, "tsbtnClear");
            this.tsbtnClear.Name = "tsbtnClear";
            // 
            // tsbtnSelect
            // 
            resources.ApplyResources(this.tsbtnSelect, "tsbtnSelect");
            this.tsbtnSelect.Name = "tsbtnSelect";
            this.tsbtnSelect.Click += new System.EventHandler(this.tsbtnSelect_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // tsbtnCancel
            // 
            resources.ApplyResources(this.tsbtnCancel, "tsbtnCancel");
            this.tsbtnCancel.Name = "tsbtnCancel";
            this.tsbtnCancel.Click += new System.EventHandler(this.tsbtnCancel_Click);
            // 
            // frmRefItemSearch
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TS_ProjectType);
            this.Controls.Add(this.xtlLevels);
            this.Name = "frmRefItemSearch";
            ((System.ComponentModel.ISupportInitialize)(this.xtlLevels)).EndInit();
            this.TS_ProjectType.ResumeLayout(false);
            this.TS_ProjectType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        #region Mouse Double Click
        /// <summary>
        /// Double-clicking follows the same checks and result path as the Select button.
        /// </summary>
        private void xtlLevels_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SelectItem();
        }
        #endregion

        #region Cancel CLick
        /// <summary>
        /// Closes without resetting oDsSelectedItem, which keeps whatever the last SelectItem call
        /// left there.
        /// </summary>
        private void tsbtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
