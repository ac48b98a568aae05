namespace CertificationBreakdownStructure
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Shared;
    using Nucleus_GateWay;
    using System.Reflection;

    public class frmCBSFunctionalSecurity : System.Windows.Forms.Form
    {
        #region Controls

        private System.Windows.Forms.TabControl tcFunctionalSecurity;
        private System.Windows.Forms.TabPage tpGroup;
        private System.Windows.Forms.GroupBox gboSecuritySettings;
        private System.Windows.Forms.CheckBox chkReportView;
        private System.Windows.Forms.CheckBox chkRegret;
        private System.Windows.Forms.CheckBox chkBypass;
        private System.Windows.Forms.CheckBox chkreassignresources;
        private System.Windows.Forms.Button btnunSp;
        private System.Windows.Forms.Button btnDeselect;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.CheckBox chkRemove;
        private System.Windows.Forms.CheckBox chkRelease;
        private System.Windows.Forms.CheckBox chkMaintain;
        private System.Windows.Forms.CheckBox chkCreate;
        private System.Windows.Forms.Label lblListofFunctions;
        private DevExpress.XtraTreeList.TreeList xtlListOfFunctions;
        private System.Windows.Forms.TabControl tcCBSFunctionalSecurity;
        private System.Windows.Forms.TabPage tpCBSGroup;
        private System.Windows.Forms.GroupBox gboCBSSecuritySettings;
        private System.Windows.Forms.Button btnCBSunSp;
        private System.Windows.Forms.Button btnCBSDeselect;
        private System.Windows.Forms.Button btnCBSSelect;
        private System.Windows.Forms.CheckBox chkCBSRemove;
        private System.Windows.Forms.CheckBox chkCBSRevise;
        private System.Windows.Forms.CheckBox chkCBSMaintain;
        private System.Windows.Forms.CheckBox chkCBSCreate;
        private DevExpress.XtraTreeList.TreeList xtlCBSUserGroups;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGroupCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGroupDesc;
        private System.Windows.Forms.Label lblListofUserGrp;
        private System.Windows.Forms.TabPage tpCBSUser;
        private System.Windows.Forms.GroupBox gboCBSUser;
        private DevExpress.XtraTreeList.TreeList xtlCBSUser;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLoginName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcUserName;
        private System.Windows.Forms.ComboBox cboCBSUserGroup;
        private System.Windows.Forms.Label lblUserGroup;
        private System.Windows.Forms.Button btnCBSFilter;
        private System.Windows.Forms.GroupBox gboSecurity;
        private System.Windows.Forms.Button btnCBSUnSpecify;
        private System.Windows.Forms.Button btnCBSdeselectall;
        private System.Windows.Forms.Button btnCBSselectall;
        private System.Windows.Forms.CheckBox chkCBSURemove;
        private System.Windows.Forms.CheckBox chkCBSURevise;
        private System.Windows.Forms.CheckBox chkCBSUMaintain;
        private System.Windows.Forms.CheckBox chkCBSUCreate;
        private System.Windows.Forms.Button btnCBSExit;
        private System.Windows.Forms.Button btnCBSSaveGrp;

        /// <summary>
        /// Shared tools used for data access, messages and logging
        /// </summary>
        private Shared.Tools oTools;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion Controls

        #region Class Level Declarations

        /// <summary>
        /// oDs Dataset is used to get and set data from Table.
        /// </summary>
        private DataSet oDs = new DataSet();
        /// <summary>
        /// Dataset class to hold values 
        /// </summary>
        private DataSet oDsFillValues = null;

        /// <summary>
        /// Used to minimize value recalculation while Tab page is clicked 
        /// </summary>
        private bool bflag = false;

        /// <summary>
        /// Only an administrator may save the rights; the Save button stays disabled for others
        /// </summary>
        private bool bAdmin = false;

        /// <summary>
        /// Ddcument category used for Minimizing recalculation if it s same
        /// </summary>
        private string sDoccat = "";

        /// <summary>
        /// To Hold Group Security settings
        /// </summary>
        private DataSet oDs_Group_Security = null;

        /// <summary>
        /// To Hold User Security settings
        /// </summary>
        private DataSet oDs_User_Security = null;
        /// <summary>
        /// The Default fun security.
        /// </summary>
        public DefaultFunSecurity oCBSDFS = DefaultFunSecurity.CBS;
        /// <summary>
        /// The security - create
        /// </summary>
        public int iCreate = 0;
        /// <summary>
        /// The security - manage
        /// </summary>
        private int iManage = 0;
        /// <summary>
        /// The security - print
        /// </summary>
        public int iPrint = 0;
        /// <summary>
        /// The security - remove
        /// </summary>
        private int iRemove = 0;
        /// <summary>
        /// The security - UCreate
        /// </summary>
        public int iUCreate = 0;
        /// <summary>
        /// The security - UManage
        /// </summary>
        private int iUManage = 0;
        /// <summary>
        /// The security - UApprove
        /// </summary>
        public int iUApprove = 0;
        /// <summary>
        /// The security - URemove
        /// </summary>
        private int iURemove = 0;
        #endregion Class Level Declarations
        /// <summary>
        /// Initializes a new instance of the FrmFunctionalSecurityForm class.
        /// </summary>
        /// <param name="roTools">Shared.Tools parameter</param>
        public frmCBSFunctionalSecurity(ref Shared.Tools roTools)
        {
            //// To support the Windows Form Designer
            InitializeComponent();

            this.oTools = roTools;
        }//// End of Method FrmFunctionalSecurityForm Constructor

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCBSFunctionalSecurity));
            this.tcFunctionalSecurity = new System.Windows.Forms.TabControl();
            this.tpGroup = new System.Windows.Forms.TabPage();
            this.gboSecuritySettings = new System.Windows.Forms.GroupBox();
            this.chkReportView = new System.Windows.Forms.CheckBox();
            this.chkRegret = new System.Windows.Forms.CheckBox();
            this.chkBypass = new System.Windows.Forms.CheckBox();
            this.chkreassignresources = new System.Windows.Forms.CheckBox();
            this.btnunSp = new System.Windows.Forms.Button();
            this.btnDeselect = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.chkRemove = new System.Windows.Forms.CheckBox();
            this.chkRelease = new System.Windows.Forms.CheckBox();
            this.chkMaintain = new System.Windows.Forms.CheckBox();
            this.chkCreate = new System.Windows.Forms.CheckBox();
            this.lblListofFunctions = new System.Windows.Forms.Label();
            this.xtlListOfFunctions = new DevExpress.XtraTreeList.TreeList();
            this.tcCBSFunctionalSecurity = new System.Windows.Forms.TabControl();
            this.tpCBSGroup = new System.Windows.Forms.TabPage();
            this.btnCBSunSp = new System.Windows.Forms.Button();
            this.gboCBSSecuritySettings = new System.Windows.Forms.GroupBox();
            this.chkCBSRemove = new System.Windows.Forms.CheckBox();
            this.chkCBSRevise = new System.Windows.Forms.CheckBox();
            this.chkCBSMaintain = new System.Windows.Forms.CheckBox();
            this.chkCBSCreate = new System.Windows.Forms.CheckBox();
            this.btnCBSDeselect = new System.Windows.Forms.Button();
            this.btnCBSSelect = new System.Windows.Forms.Button();
            this.xtlCBSUserGroups = new DevExpress.XtraTreeList.TreeList();
            this.tlcGroupCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGroupDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.lblListofUserGrp = new System.Windows.Forms.Label();
            this.tpCBSUser = new System.Windows.Forms.TabPage();
            this.btnCBSUnSpecify = new System.Windows.Forms.Button();
            this.btnCBSdeselectall = new System.Windows.Forms.Button();
            this.gboCBSUser = new System.Windows.Forms.GroupBox();
            this.xtlCBSUser = new DevExpress.XtraTreeList.TreeList();
            this.tlcLoginName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcUserName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cboCBSUserGroup = new System.Windows.Forms.ComboBox();
            this.lblUserGroup = new System.Windows.Forms.Label();
            this.btnCBSFilter = new System.Windows.Forms.Button();
            this.btnCBSselectall = new System.Windows.Forms.Button();
            this.gboSecurity = new System.Windows.Forms.GroupBox();
            this.chkCBSURemove = new System.Windows.Forms.CheckBox();
            this.chkCBSURevise = new System.Windows.Forms.CheckBox();
            this.chkCBSUMaintain = new System.Windows.Forms.CheckBox();
            this.chkCBSUCreate = new System.Windows.Forms.CheckBox();
            this.btnCBSExit = new System.Windows.Forms.Button();
            this.btnCBSSaveGrp = new System.Windows.Forms.Button();
            this.tpGroup.SuspendLayout();
            this.gboSecuritySettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlListOfFunctions)).BeginInit();
            this.tcCBSFunctionalSecurity.SuspendLayout();
            this.tpCBSGroup.SuspendLayout();
            this.gboCBSSecuritySettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlCBSUserGroups)).BeginInit();
            this.tpCBSUser.SuspendLayout();
            this.gboCBSUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlCBSUser)).BeginInit();
            this.gboSecurity.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcFunctionalSecurity
            // 
            resources.ApplyResources(this.tcFunctionalSecurity, "tcFunctionalSecurity");
            this.tcFunctionalSecurity.Name = "tcFunctionalSecurity";
            this.tcFunctionalSecurity.SelectedIndex = 0;
            // 
            // tpGroup
            // 
            this.tpGroup.Controls.Add(this.gboSecuritySettings);
            this.tpGroup.Controls.Add(this.lblListofFunctions);
            resources.ApplyResources(this.tpGroup, "tpGroup");
            this.tpGroup.Name = "tpGroup";
            // 
            // gboSecuritySettings
            // 
            this.gboSecuritySettings.Controls.Add(this.chkReportView);
            this.gboSecuritySettings.Controls.Add(this.chkRegret);
            this.gboSecuritySettings.Controls.Add(this.chkBypass);
            this.gboSecuritySettings.Controls.Add(this.chkreassignresources);
            this.gboSecuritySettings.Controls.Add(this.btnunSp);
            this.gboSecuritySettings.Controls.Add(this.btnDeselect);
            this.gboSecuritySettings.Controls.Add(this.btnSelect);
            this.gboSecuritySettings.Controls.Add(this.chkRemove);
            this.gboSecuritySettings.Controls.Add(this.chkRelease);
            this.gboSecuritySettings.Controls.Add(this.chkMaintain);
            this.gboSecuritySettings.Controls.Add(this.chkCreate);
            resources.ApplyResources(this.gboSecuritySettings, "gboSecuritySettings");
            this.gboSecuritySettings.Name = "gboSecuritySettings";
            this.gboSecuritySettings.TabStop = false;
            // 
            // chkReportView
            // 
            resources.ApplyResources(this.chkReportView, "chkReportView");
            this.chkReportView.Checked = true;
            this.chkReportView.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.chkReportView.Name = "chkReportView";
            this.chkReportView.UseVisualStyleBackColor = true;
            // 
            // chkRegret
            // 
            resources.ApplyResources(this.chkRegret, "chkRegret");
            this.chkRegret.Name = "chkRegret";
            this.chkRegret.ThreeState = true;
            // 
            // chkBypass
            // 
            resources.ApplyResources(this.chkBypass, "chkBypass");
            this.chkBypass.Name = "chkBypass";
            this.chkBypass.ThreeState = true;
            // 
            // chkreassignresources
            // 
            resources.ApplyResources(this.chkreassignresources, "chkreassignresources");
            this.chkreassignresources.Name = "chkreassignresources";
            this.chkreassignresources.ThreeState = true;
            // 
            // btnunSp
            // 
            resources.ApplyResources(this.btnunSp, "btnunSp");
            this.btnunSp.Name = "btnunSp";
            // 
            // btnDeselect
            // 
            resources.ApplyResources(this.btnDeselect, "btnDeselect");
            this.btnDeselect.Name = "btnDeselect";
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            // 
            // chkRemove
            // 
            resources.ApplyResources(this.chkRemove, "chkRemove");
            this.chkRemove.Name = "chkRemove";
            this.chkRemove.ThreeState = true;
            // 
            // chkRelease
            // 
            resources.ApplyResources(this.chkRelease, "chkRelease");
            this.chkRelease.Name = "chkRelease";
            this.chkRelease.ThreeState = true;
            // 
            // chkMaintain
            // 
            resources.ApplyResources(this.chkMaintain, "chkMaintain");
            this.chkMaintain.Name = "chkMaintain";
            this.chkMaintain.ThreeState = true;
            // 
            // chkCreate
            // 
            resources.ApplyResources(this.chkCreate, "chkCreate");
            this.chkCreate.Name = "chkCreate";
            this.chkCreate.ThreeState = true;
            // 
            // lblListofFunctions
            // 
            resources.ApplyResources(this.lblListofFunctions, "lblListofFunctions");
            this.lblListofFunctions.Name = "lblListofFunctions";
            // 
            // xtlListOfFunctions
            // 
            resources.ApplyResources(this.xtlListOfFunctions, "xtlListOfFunctions");
            this.xtlListOfFunctions.Name = "xtlListOfFunctions";
            // 
            // tcCBSFunctionalSecurity
            // 
            this.tcCBSFunctionalSecurity.Controls.Add(this.tpCBSGroup);
            this.tcCBSFunctionalSecurity.Controls.Add(this.tpCBSUser);
            resources.ApplyResources(this.tcCBSFunctionalSecurity, "tcCBSFunctionalSecurity");
            this.tcCBSFunctionalSecurity.Name = "tcCBSFunctionalSecurity";
            this.tcCBSFunctionalSecurity.SelectedIndex = 0;
            this.tcCBSFunctionalSecurity.Selected += new System.Windows.Forms.TabControlEventHandler(this.tcCBSFunctionalSecurity_Selected);
            // 
            // tpCBSGroup
            // 
            this.tpCBSGroup.Controls.Add(this.btnCBSunSp);
            this.tpCBSGroup.Controls.Add(this.gboCBSSecuritySettings);
            this.tpCBSGroup.Controls.Add(this.btnCBSDeselect);
            this.tpCBSGroup.Controls.Add(this.btnCBSSelect);
            this.tpCBSGroup.Controls.Add(this.xtlCBSUserGroups);
            this.tpCBSGroup.Controls.Add(this.lblListofUserGrp);
            resources.ApplyResources(this.tpCBSGroup, "tpCBSGroup");
            this.tpCBSGroup.Name = "tpCBSGroup";
            // 
            // btnCBSunSp
            // 
            resources.ApplyResources(this.btnCBSunSp, "btnCBSunSp");
            this.btnCBSunSp.Name = "btnCBSunSp";
            this.btnCBSunSp.Click += new System.EventHandler(this.btnCBSunSp_Click);
            // 
            // gboCBSSecuritySettings
            // 
            this.gboCBSSecuritySettings.Controls.Add(this.chkCBSRemove);
            this.gboCBSSecuritySettings.Controls.Add(this.chkCBSRevise);
            this.gboCBSSecuritySettings.Controls.Add(this.chkCBSMaintain);
            this.gboCBSSecuritySettings.Controls.Add(this.chkCBSCreate);
            resources.ApplyResources(this.gboCBSSecuritySettings, "gboCBSSecuritySettings");
            this.gboCBSSecuritySettings.Name = "gboCBSSecuritySettings";
            this.gboCBSSecuritySettings.TabStop = false;
            // 
            // chkCBSRemove
            // 
            resources.ApplyResources(this.chkCBSRemove, "chkCBSRemove");
            this.chkCBSRemove.Name = "chkCBSRemove";
            this.chkCBSRemove.ThreeState = true;
            this.chkCBSRemove.CheckStateChanged += new System.EventHandler(this.chkCBSRemove_CheckStateChanged);
            // 
            // chkCBSRevise
            // 
            resources.ApplyResources(this.chkCBSRevise, "chkCBSRevise");
            this.chkCBSRevise.Name = "chkCBSRevise";
            this.chkCBSRevise.ThreeState = true;
            this.chkCBSRevise.CheckStateChanged += new System.EventHandler(this.chkCBSRevise_CheckStateChanged);
            // 
            // chkCBSMaintain
            // 
            resources.ApplyResources(this.chkCBSMaintain, "chkCBSMaintain");
            this.chkCBSMaintain.Name = "chkCBSMaintain";
            this.chkCBSMaintain.ThreeState = true;
            this.chkCBSMaintain.CheckStateChanged += new System.EventHandler(this.chkCBSMaintain_CheckStateChanged);
            // 
            // chkCBSCreate
            // 
            resources.ApplyResources(this.chkCBSCreate, "chkCBSCreate");
            this.chkCBSCreate.Name = "chkCBSCreate";
            this.chkCBSCreate.ThreeState = true;
            this.chkCBSCreate.CheckStateChanged += new System.EventHandler(this.chkCBSCreate_CheckStateChanged);
            // 
            // btnCBSDeselect
            // 
            resources.ApplyResources(this.btnCBSDeselect, "btnCBSDeselect");
            this.btnCBSDeselect.Name = "btnCBSDeselect";
            this.btnCBSDeselect.Click += new System.EventHandler(this.btnCBSDeselect_Click);
            // 
            // btnCBSSelect
            // 
            resources.ApplyResources(this.btnCBSSelect, "btnCBSSelect");
            this.btnCBSSelect.Name = "btnCBSSelect";
            this.btnCBSSelect.Click += new System.EventHandler(this.btnCBSSelect_Click);
            // 
            // xtlCBSUserGroups
            // 
            this.xtlCBSUserGroups.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcGroupCode,
            this.tlcGroupDesc});
            resources.ApplyResources(this.xtlCBSUserGroups, "xtlCBSUserGroups");
            this.xtlCBSUserGroups.Name = "xtlCBSUserGroups";
            this.xtlCBSUserGroups.OptionsBehavior.Editable = false;
            this.xtlCBSUserGroups.OptionsMenu.EnableColumnMenu = false;
            this.xtlCBSUserGroups.OptionsMenu.EnableFooterMenu = false;
            this.xtlCBSUserGroups.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlCBSUserGroups.OptionsSelection.MultiSelect = true;
            this.xtlCBSUserGroups.OptionsView.ShowFocusedFrame = false;
            this.xtlCBSUserGroups.OptionsView.ShowRoot = false;
            this.xtlCBSUserGroups.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.xtCBSUserGroups_AfterFocusNode);
            this.xtlCBSUserGroups.SelectionChanged += new System.EventHandler(this.xtCBSUserGroups_SelectionChanged);
            this.xtlCBSUserGroups.Click += new System.EventHandler(this.xtCBSUserGroups_Click);
            // 
            // tlcGroupCode
            // 
            resources.ApplyResources(this.tlcGroupCode, "tlcGroupCode");
            this.tlcGroupCode.FieldName = "GROUP_CODE";
            this.tlcGroupCode.Name = "tlcGroupCode";
            this.tlcGroupCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGroupCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcGroupDesc
            // 
            resources.ApplyResources(this.tlcGroupDesc, "tlcGroupDesc");
            this.tlcGroupDesc.FieldName = "GROUP_DESC";
            this.tlcGroupDesc.Name = "tlcGroupDesc";
            this.tlcGroupDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGroupDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // lblListofUserGrp
            // 
            resources.ApplyResources(this.lblListofUserGrp, "lblListofUserGrp");
            this.lblListofUserGrp.Name = "lblListofUserGrp";
            // 
            // tpCBSUser
            // 
            this.tpCBSUser.Controls.Add(this.btnCBSUnSpecify);
            this.tpCBSUser.Controls.Add(this.btnCBSdeselectall);
            this.tpCBSUser.Controls.Add(this.gboCBSUser);
            this.tpCBSUser.Controls.Add(this.btnCBSselectall);
            this.tpCBSUser.Controls.Add(this.gboSecurity);
            resources.ApplyResources(this.tpCBSUser, "tpCBSUser");
            this.tpCBSUser.Name = "tpCBSUser";
            this.tpCBSUser.Click += new System.EventHandler(this.tpCBSUser_Click);
            // 
            // btnCBSUnSpecify
            // 
            resources.ApplyResources(this.btnCBSUnSpecify, "btnCBSUnSpecify");
            this.btnCBSUnSpecify.Name = "btnCBSUnSpecify";
            this.btnCBSUnSpecify.Click += new System.EventHandler(this.btnCBSUnSpecify_Click);
            // 
            // btnCBSdeselectall
            // 
            resources.ApplyResources(this.btnCBSdeselectall, "btnCBSdeselectall");
            this.btnCBSdeselectall.Name = "btnCBSdeselectall";
            this.btnCBSdeselectall.Click += new System.EventHandler(this.btnCBSdeselectall_Click);
            // 
            // gboCBSUser
            // 
            this.gboCBSUser.Controls.Add(this.xtlCBSUser);
            this.gboCBSUser.Controls.Add(this.cboCBSUserGroup);
            this.gboCBSUser.Controls.Add(this.lblUserGroup);
            this.gboCBSUser.Controls.Add(this.btnCBSFilter);
            resources.ApplyResources(this.gboCBSUser, "gboCBSUser");
            this.gboCBSUser.Name = "gboCBSUser";
            this.gboCBSUser.TabStop = false;
            // 
            // xtlCBSUser
            // 
            this.xtlCBSUser.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcLoginName,
            this.tlcUserName});
            resources.ApplyResources(this.xtlCBSUser, "xtlCBSUser");
            this.xtlCBSUser.Name = "xtlCBSUser";
            this.xtlCBSUser.OptionsBehavior.Editable = false;
            this.xtlCBSUser.OptionsMenu.EnableColumnMenu = false;
            this.xtlCBSUser.OptionsMenu.EnableFooterMenu = false;
            this.xtlCBSUser.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlCBSUser.OptionsSelection.MultiSelect = true;
            this.xtlCBSUser.OptionsView.ShowFocusedFrame = false;
            this.xtlCBSUser.OptionsView.ShowRoot = false;
            this.xtlCBSUser.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlCBSUser_AfterFocusNode);
            this.xtlCBSUser.SelectionChanged += new System.EventHandler(this.xtlCBSUser_SelectionChanged);
            this.xtlCBSUser.Click += new System.EventHandler(this.xtlCBSUser_Click);
            // 
            // tlcLoginName
            // 
            resources.ApplyResources(this.tlcLoginName, "tlcLoginName");
            this.tlcLoginName.FieldName = "LOGIN_NAME";
            this.tlcLoginName.Name = "tlcLoginName";
            this.tlcLoginName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLoginName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcUserName
            // 
            resources.ApplyResources(this.tlcUserName, "tlcUserName");
            this.tlcUserName.FieldName = "USER_NAME";
            this.tlcUserName.Name = "tlcUserName";
            this.tlcUserName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcUserName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // cboCBSUserGroup
            // 
            this.cboCBSUserGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCBSUserGroup.FormattingEnabled = true;
            resources.ApplyResources(this.cboCBSUserGroup, "cboCBSUserGroup");
            this.cboCBSUserGroup.Name = "cboCBSUserGroup";
            // 
            // lblUserGroup
            // 
            resources.ApplyResources(this.lblUserGroup, "lblUserGroup");
            this.lblUserGroup.Name = "lblUserGroup";
            // 
            // btnCBSFilter
            // 
            resources.ApplyResources(this.btnCBSFilter, "btnCBSFilter");
            this.btnCBSFilter.Name = "btnCBSFilter";
            this.btnCBSFilter.Click += new System.EventHandler(this.btnCBSFilter_Click);
            // 
            // btnCBSselectall
            // 
            resources.ApplyResources(this.btnCBSselectall, "btnCBSselectall");
            this.btnCBSselectall.Name = "btnCBSselectall";
            this.btnCBSselectall.Click += new System.EventHandler(this.btnCBSselectall_Click);
            // 
            // gboSecurity
            // 
            this.gboSecurity.Controls.Add(this.chkCBSURemove);
            this.gboSecurity.Controls.Add(this.chkCBSURevise);
            this.gboSecurity.Controls.Add(this.chkCBSUMaintain);
            this.gboSecurity.Controls.Add(this.chkCBSUCreate);
            resources.ApplyResources(this.gboSecurity, "gboSecurity");
            this.gboSecurity.Name = "gboSecurity";
            this.gboSecurity.TabStop = false;
            // 
            // chkCBSURemove
            // 
            resources.ApplyResources(this.chkCBSURemove, "chkCBSURemove");
            this.chkCBSURemove.Name = "chkCBSURemove";
            this.chkCBSURemove.ThreeState = true;
            this.chkCBSURemove.CheckStateChanged += new System.EventHandler(this.chkCBSURemove_CheckStateChanged);
            // 
            // chkCBSURevise
            // 
            resources.ApplyResources(this.chkCBSURevise, "chkCBSURevise");
            this.chkCBSURevise.Name = "chkCBSURevise";
            this.chkCBSURevise.ThreeState = true;
            this.chkCBSURevise.CheckStateChanged += new System.EventHandler(this.chkCBSURevise_CheckStateChanged);
            // 
            // chkCBSUMaintain
            // 
            resources.ApplyResources(this.chkCBSUMaintain, "chkCBSUMaintain");
            this.chkCBSUMaintain.Name = "chkCBSUMaintain";
            this.chkCBSUMaintain.ThreeState = true;
            this.chkCBSUMaintain.CheckStateChanged += new System.EventHandler(this.chkCBSUMaintain_CheckStateChanged);
            // 
            // chkCBSUCreate
            // 
            resources.ApplyResources(this.chkCBSUCreate, "chkCBSUCreate");
            this.chkCBSUCreate.Name = "chkCBSUCreate";
            this.chkCBSUCreate.ThreeState = true;
            this.chkCBSUCreate.CheckStateChanged += new System.EventHandler(this.chkCBSUCreate_CheckStateChanged);
            // 
            // btnCBSExit
            // 
            resources.ApplyResources(this.btnCBSExit, "btnCBSExit");
            this.btnCBSExit.Name = "btnCBSExit";
            this.btnCBSExit.Click += new System.EventHandler(this.btnCBSExit_Click);
            // 
            // btnCBSSaveGrp
            // 
            resources.ApplyResources(this.btnCBSSaveGrp, "btnCBSSaveGrp");
            this.btnCBSSaveGrp.Name = "btnCBSSaveGrp";
            this.btnCBSSaveGrp.Click += new System.EventHandler(this.btnCBSSaveGrp_Click);
            // 
            // frmCBSFunctionalSecurity
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCBSExit);
            this.Controls.Add(this.btnCBSSaveGrp);
            this.Controls.Add(this.tcCBSFunctionalSecurity);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCBSFunctionalSecurity";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmCBSFunctionalSecurity_Load);
            this.tpGroup.ResumeLayout(false);
            this.gboSecuritySettings.ResumeLayout(false);
            this.gboSecuritySettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlListOfFunctions)).EndInit();
            this.tcCBSFunctionalSecurity.ResumeLayout(false);
            this.tpCBSGroup.ResumeLayout(false);
            this.gboCBSSecuritySettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlCBSUserGroups)).EndInit();
            this.tpCBSUser.ResumeLayout(false);
            this.gboCBSUser.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlCBSUser)).EndInit();
            this.gboSecurity.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        #region Defaults

        /// <summary>
        /// The default fun security.
        /// </summary>
        public enum DefaultFunSecurity : int
        {
            /// <summary>
            /// The project.
            /// </summary>
            Project = 0,
            /// <summary>
            /// The wbs.
            /// </summary>
            WBS = 1,
            /// <summary>
            /// The transmittal.
            /// </summary>
            Transmittal = 2,
            /// <summary>
            /// The mom.
            /// </summary>
            MOM = 3,
            /// <summary>
            /// The dcr.
            /// </summary>
            DCR = 4,
            /// <summary>
            /// The dcn.
            /// </summary>
            DCN = 5,
            /// <summary>
            /// The work flow.
            /// </summary>
            WorkFlow = 6,
            /// <summary>
            /// The timesheet.
            /// </summary>
            Timesheet = 7,
            /// <summary>
            /// The report.
            /// </summary>
            Report = 8,
            /// <summary>
            /// The cbs.
            /// </summary>
            CBS = 9
        }


        /// <summary>
        /// The functional modules.
        /// </summary>
        public static class FunctionalModules
        {
            /// <summary>
            /// The fm_ wb s_ rights.
            /// </summary>
            public const string FM_WBS_Rights = "Work Break Down Structure";
            /// <summary>
            /// The fm_ project_ rights.
            /// </summary>
            public const string FM_PROJECT_Rights = "Project Management";
            /// <summary>
            /// The fm_ transmittal_ rights.
            /// </summary>
            public const string FM_TRANSMITTAL_Rights = "Document Transmittal";
            /// <summary>
            /// The fm_ mom_ rights.
            /// </summary>
            public const string FM_MOM_Rights = "MOM";
            /// <summary>
            /// The fm_ dcr_ rights.
            /// </summary>
            public const string FM_DCR_Rights = "CR";
            /// <summary>
            /// The fm_ dcn_ rights.
            /// </summary>
            public const string FM_DCN_Rights = "CN";
            /// <summary>
            /// The fm_ workflow_ rights.
            /// </summary>
            public const string FM_WORKFLOW_Rights = "Work Flow";
            /// <summary>
            /// The fm_ timesheet_ rights.
            /// </summary>
            public const string FM_TIMESHEET_Rights = "TimeSheet";
            /// <summary>
            /// The fm_ report_ rights.
            /// </summary>
            public const string FM_REPORT_Rights = "Report";
            /// <summary>
            /// The fm_ cbs_ rights.
            /// </summary>
            public const string FM_CBS_Rights = "Certification Break Down Structure";
        }

        #endregion Defaults
        //// Fills teh paramaters for user and group security
        #region Method_Fill_UserGrpSec
        /// <summary>
        /// This function is used to fill the values with respect to Group Functional Security.
        /// </summary>
        /// <returns>
        /// 1 for success
        /// </returns>
        public int fInsertCheckBoxValuesUserGrpSec()
        {
            // Each checkbox state maps to a stored right: Checked gives 1 (allowed), Indeterminate
            // gives 2 (unspecified), and Unchecked gives 0 (denied). The load methods read the
            // same encoding back.
            if (this.chkCBSCreate.CheckState == CheckState.Checked)
            {
                this.iCreate = 1;
            }
            else if (this.chkCBSCreate.CheckState == CheckState.Indeterminate)
            {
                this.iCreate = 2;
            }
            else
            {
                this.iCreate = 0;
            }

            if (this.chkCBSMaintain.CheckState == CheckState.Checked)
            {
                this.iManage = 1;
            }
            else if (this.chkCBSMaintain.CheckState == CheckState.Indeterminate)
            {
                this.iManage = 2;
            }
            else
            {
                this.iManage = 0;
            }

            if (this.chkCBSRemove.CheckState == CheckState.Checked)
            {
                this.iRemove = 1;
            }
            else if (this.chkCBSRemove.CheckState == CheckState.Indeterminate)
            {
                this.iRemove = 2;
            }
            else
            {
                this.iRemove = 0;
            }

            // The Revise checkbox supplies the print right (iPrint), which is saved to CAN_PRINT.
            if (this.chkCBSRevise.CheckState == CheckState.Checked)
            {
                this.iPrint = 1;
            }
            else if (this.chkCBSRevise.CheckState == CheckState.Indeterminate)
            {
                this.iPrint = 2;
            }
            else
            {
                this.iPrint = 0;
            }

            return 1;
        }

        #endregion Method_Fill_UserGrpSec

        #region Method_Fill_UserSec

        /// <summary>
        /// This function is used to fill the values with respect to User Functional Security.
        /// </summary>
        /// <returns>
        /// 1 for success
        /// </returns>
        public int fInsertCheckBoxValuesUserSec()
        {
            // This uses the same 1/2/0 encoding as the group method, applied to the user-tab
            // checkboxes.
            if (this.chkCBSUCreate.CheckState == CheckState.Checked)
            {
                this.iUCreate = 1;
            }
            else if (this.chkCBSUCreate.CheckState == CheckState.Indeterminate)
            {
                this.iUCreate = 2;
            }
            else
            {
                this.iUCreate = 0;
            }

            if (this.chkCBSUMaintain.CheckState == CheckState.Checked)
            {
                this.iUManage = 1;
            }
            else if (this.chkCBSUMaintain.CheckState == CheckState.Indeterminate)
            {
                this.iUManage = 2;
            }
            else
            {
                this.iUManage = 0;
            }

            if (this.chkCBSURemove.CheckState == CheckState.Checked)
            {
                this.iURemove = 1;
            }
            else if (this.chkCBSURemove.CheckState == CheckState.Indeterminate)
            {
                this.iURemove = 2;
            }
            else
            {
                this.iURemove = 0;
            }

            // The user Revise checkbox supplies the user print right, which is held in iUApprove
            // and saved to CAN_PRINT.
            if (this.chkCBSURevise.CheckState == CheckState.Checked)
            {
                this.iUApprove = 1;
            }
            else if (this.chkCBSURevise.CheckState == CheckState.Indeterminate)
            {
                this.iUApprove = 2;
            }
            else
            {
                this.iUApprove = 0;
            }

            return 1;
        }

        #endregion Method_Fill_UserSec

        #region Event_frmFunctionalSecurityForm_Load
        /// <summary>
        /// Event  Thats called on Form Lod 
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void frmCBSFunctionalSecurity_Load(object sender, System.EventArgs e)
        {
            //// to diaplay initilizing in the status bar
            this.oTools.Msg("Initilising...");

            //// changes the cursor to wait cursor
            Cursor.Current = Cursors.WaitCursor;

            int iRevertValue = -1;
            string sErr = "";
            try
            {
                //// Get admin access for tbe given modulenretrun ,if ==0 then not a admin, if ==1 then admin, ==-1 error
                WSecurity.Tools oSecTools = new WSecurity.Tools(ref this.oTools);
                // A result of 0 means a non-admin user, 1 means an admin, and -1 means the check
                // failed. A non-admin user can still view the settings but cannot change them.
                iRevertValue = oSecTools.GetAdminAccess(this.oTools.LoginName, ref sErr);
                this.bAdmin = iRevertValue == 1;

                if (iRevertValue == 0)
                {
                    //Disable the editing buttons
                    this.btnCBSDeselect.Enabled = false;
                    this.btnCBSdeselectall.Enabled = false;
                    this.btnCBSFilter.Enabled = false;
                    this.btnCBSSaveGrp.Enabled = false;
                    this.btnCBSSelect.Enabled = false;
                    this.btnCBSselectall.Enabled = false;
                    this.btnCBSunSp.Enabled = false;
                    this.btnCBSUnSpecify.Enabled = false;

                }

                // An error from the admin check aborts all loading, so the trees stay empty.
                if (iRevertValue == -1)
                {
                    MessageBox.Show(this.oTools.GetMessage(sErr.ToString(), 1600047, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }
                //// On Form load opens tpCBSGroup tab page
                this.tpCBSGroup.Select();

                //// Get the Detail of the given 
                this.GetExistingGroupSecurity();
                // Both the group and user security snapshots are read here, and again after each
                // save, so the displayed values reflect what is stored.
                this.GetExistingUserSecuritySettings();

                //// Fill the values for the xtSecuritySettingsList
                iRevertValue = this.FillTreelistUserGroup(this.xtlCBSUserGroups);

                if (iRevertValue == -1)
                {
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1063"), 1600048, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }

                //// For checking if it s the first time on the form 
                this.bflag = true;
                Shared.CWEIManager oFunSecCrm = null;
                object loWEIManager = null;
                oFunSecCrm = new Shared.CWEIManager(ref this.oTools);
                loWEIManager = this;


                string ErrorString = string.Empty;
                // A failed initialise is ignored, and the form remains usable.
                if (oFunSecCrm.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref loWEIManager, ref ErrorString) != 1)
                {
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        labelexit:
            //// clears the status bar
            this.oTools.Msg();
            Cursor.Current = Cursors.Default;
        }//// End of Event frmFunctionalSecurityForm_Load
        #endregion Event_frmFunctionalSecurityForm_Load

        #region Method_Fill_TreelistUserGroup
        /// <summary>
        /// Fills The TreelistUser group With Existing values
        /// </summary>
        /// <param name="xtCBSUserGroups">Its a Treelist Names as xtCBSUseGroup</param>
        /// <returns>if -1 Then Failed Other wise Success</returns>
        public int FillTreelistUserGroup(DevExpress.XtraTreeList.TreeList xtCBSUserGroups)
        {
            int iRevertValue = -1;
            string sErr = "";
            string[] soFunctionG_SQL = new string[1];
            DataSet oDs = new DataSet();

            // The tree is cleared before the query, so a failed load leaves it empty rather than
            // showing stale groups.
            xtCBSUserGroups.ClearNodes();

            try
            {
                //// Populating User Group Grid 
                soFunctionG_SQL[0] = "*,SELECT DISTINCT GROUP_CODE,GROUP_DESC FROM USER_GROUP_MSTR";
                iRevertValue = this.oTools.GetData(this.oTools.Native, soFunctionG_SQL, ref oDs, ref sErr);

                // This reads Tables[0] before the result code and the table count are checked. A
                // failed query with no table throws here and is handled by the catch.
                int cnt = oDs.Tables[0].Rows.Count;
                if (cnt.Equals(0))
                {
                    // When there are no groups, the group checkboxes are reset to denied.
                    checkGroup();

                }

                if (iRevertValue != 1)
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iRevertValue;
                }

                //// if TreeList null
                if (!(oDs != null && oDs.Tables.Count != 0))
                {
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4083"), 1600039, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iRevertValue;
                }
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    return iRevertValue;
                }


                // The primary key on GROUP_CODE makes duplicate group codes fail here rather than
                // appear twice in the tree.
                oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["GROUP_CODE"] };
                oDs.AcceptChanges();

                //// Binding the value
                xtCBSUserGroups.KeyFieldName = "GROUP_CODe";
                xtCBSUserGroups.DataSource = oDs.Tables[0].DefaultView;
                iRevertValue = 1;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iRevertValue = -1;

            }
            return iRevertValue;
        }
        #endregion Method_Fill_TreelistUserGroup

        #region Event_tcFunctionalSecurity_Selected
        /// <summary>
        /// Event_tcFunctionalSecurity_Selected
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">TabControlEventArgs as e</param>
        private void tcCBSFunctionalSecurity_Selected(object sender, System.Windows.Forms.TabControlEventArgs e)
        {
            try
            {
                // Tab changes during loading are ignored. After the first change, bflag stays
                // true, and each later change reloads the chosen tab from the database.
                if (this.bflag)
                {
                    //// Event is Executed when user is group tab page is selected
                    if (e.TabPage.Name.Equals("tpCBSGroup"))
                    {
                        this.oTools.Msg("Initilising...");
                        Cursor.Current = Cursors.WaitCursor;
                        this.FillTreelistUserGroup(this.xtlCBSUserGroups);
                    }
                    else if (e.TabPage.Name.Equals("tpCBSUser"))
                    {                       
                        this.oTools.Msg("Initilising...");
                        Cursor.Current = Cursors.WaitCursor;
                        this.FillTreelistUsers(this.xtlCBSUser);
                        // The user list is reloaded in full, and the group filter combo is
                        // refilled and reset to <ALL>.
                        this.FillComboUserGroup();
                    }
                }

                //// placing the cursors back and setting the initialization flag
                this.bflag = true;
                this.oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }
        #endregion Event_tcFunctionalSecurity_Selected

        #region Method_Fill_ComboUserGroup

        /// <summary>
        /// Fill the combo User Group where List of all user group configured in the System
        /// </summary>
        /// <returns>if -1 Then Failed Other wise Success</returns>
        public int FillComboUserGroup()
        {
            int iRevertValue = -1;
            string sErr = "";
            string[] soFunctionG_SQL = new string[1];
            DataSet oDs = new DataSet();
            try
            {
                //// Populating User Group Grid 
                soFunctionG_SQL[0] = "*, SELECT GROUP_CODE,GROUP_DESC FROM USER_GROUP_MSTR";
                iRevertValue = this.oTools.GetData(this.oTools.Native, soFunctionG_SQL, ref oDs, ref sErr);


                if (iRevertValue != 1)
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }
                //// if TreeList null
                if (!(oDs != null && !oDs.Tables.Count.Equals(0)))
                {
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4083"), 1600042, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }
                ////Adding ALL 
                DataRow dr = oDs.Tables[0].NewRow();
                dr["GROUP_CODE"] = 0;
                dr["GROUP_DESC"] = "<ALL>";
                oDs.Tables[0].Rows.Add(dr);
                oDs.AcceptChanges();

                this.cboCBSUserGroup.DataSource = oDs.Tables[0];
                this.cboCBSUserGroup.ValueMember = "GROUP_CODE";
                this.cboCBSUserGroup.DisplayMember = "GROUP_DESC";

                // The <ALL> row was added last, so selecting the last index makes it the default
                // choice.
                if (this.cboCBSUserGroup.Items.Count > 0)
                {
                    // This selects the last row, which is the <ALL> entry added above.
                    this.cboCBSUserGroup.SelectedIndex = oDs.Tables[0].Rows.Count - 1;
                }


            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iRevertValue = -1;
                goto labelexit;
            }

            ////Method ExecutionCompletion
            iRevertValue = 1;
        //// Label exit
        labelexit:
            //// return the value to the calling method
            return iRevertValue;
        }
        #endregion Method_Fill_ComboUserGroup

        #region Event_xtCBSUserGroups_Click

        /// <summary>
        /// Function Will be called when ever on any Node in Groups is clicked
        /// </summary>
        /// <param name="sender">Object as a sender</param>
        /// <param name="e">EventArgs  as a e </param>
        private void xtCBSUserGroups_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clicks during loading are ignored so that the checkboxes are not filled before
                // the security data exists.
                if (this.bflag)
                {
                    //// Enable the SaveGrp button for an administrator
                    this.btnCBSSaveGrp.Enabled = this.bAdmin;
                    //// if any node is selected
                    if (this.xtlCBSUserGroups.Selection.Count > 0)
                    {
                        // A single group shows its stored rights. Several groups show every right
                        // as unspecified, because their stored values may differ.
                        if (this.xtlCBSUserGroups.Selection.Count == 1)
                        {
                            //// if single Node is selected
                            this.fcheckboxselectGroup();

                        }
                        else if (this.xtlCBSUserGroups.Selection.Count > 1)
                        {
                            //// if multi Nodes are selected
                            CheckUnspecifiedMultiGrp();
                        }
                    }
                    else
                    {
                        //// if no node is selected 
                        this.checkGroup();
                    }
                }
            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "Security");
                }
                catch
                {
                }
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            //// clasrs status bar
            this.oTools.Msg();
            Cursor.Current = Cursors.Default;
        }//// End of Event xtCBSUserGroups_Click

        #endregion Event_xtCBSUserGroups_Click

        #region Method_checkGroup
        /// <summary>
        /// Method for Checking the groups
        /// </summary>
        private void checkGroup()
        {
            try
            {
                // Setting Checked to false gives Unchecked, which saves as 0 (denied) and not as
                // unspecified.
                this.chkCBSCreate.Checked = false;
                this.chkCBSMaintain.Checked = false;
                this.chkCBSRevise.Checked = false;
                this.chkCBSRemove.Checked = false;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion Method_checkGroup

        #region Method_GetExistingGroupSecurity
        /// <summary>
        /// Fetching the Existing Fields and the Security assigned.
        /// </summary>
        public void GetExistingGroupSecurity()
        {
            cSecurity oCSecurity = null;
            DataSet oInDs = null;
            DataRow oDr = null;

            int iModuleID = -1;
            int iUserGroupID = -1;
            bool bCreateExecutionInput = false;
            string sErrorDescription = string.Empty;

            try
            {
                //// creating obejct of cSecurity
                oCSecurity = new cSecurity(ref this.oTools);
                //// the ID of the module
                iModuleID = 17;
                //// passing the user group id as -1 as we want all group and all users colmn lables
                iUserGroupID = -1;

                //// Dataset to maintain input params
                oInDs = new DataSet();
                //// Getting the input schema 
                if (oCSecurity.GetSchemaForFetchSecurityDetails(ref oInDs, bCreateExecutionInput, 4, ref sErrorDescription) != 
                    NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(sErrorDescription);
                }

                //// Filling input params
                //// creating a new row for input_main table
                oDr = oInDs.Tables["INPUT_MAIN"].NewRow();
                oDr["USER_GROUP_ID"] = iUserGroupID;
                oDr["MODULE_ID"] = iModuleID;
                //// passing values to input_main
                oInDs.Tables["INPUT_MAIN"].Rows.Add(oDr);
                oInDs.AcceptChanges();

                //initializing dataset to get output params from methoid
                this.oDs_Group_Security = new DataSet();

                //// storing the output params from the method to output dataset
                //// storing the detail to the oDs_Group_Security dataset
                if (oCSecurity.GetSecurityDetails(ref oInDs, ref oDs_Group_Security, 4, ref sErrorDescription) != 
                    NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(sErrorDescription);
                }

            }
            catch (Exception err)
            {
                // If loading fails, the error is only shown, and oDs_Group_Security may be left
                // empty or null. Later selects report missing data, and saves throw.
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion Method_GetExistingGroupSecurity

        #region Method_fcheckboxselectGroup
        /// <summary>
        /// Method for checking the group behind check boxes
        /// </summary>
        /// <returns>Returns integer</returns>
        public int fcheckboxselectGroup()
        {
            //// Initial error value
            int iRevertValue = -1;
            string sErr = "";
            string[] asSql = new string[1];

            DataSet sdt = new DataSet();

            int create = -1;
            int preview = -1;
            int delet = -1;
            int print = -1;
            int approve = -1;
            try
            {
                //// chking whether the dataset is null or count is 0
                if (oDs_Group_Security == null || oDs_Group_Security.Tables.Count.Equals(0))
                {
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4083"), 1600043, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }

                // When no group has any stored rights, every checkbox shows unspecified, which
                // saves as 2.
                if (oDs_Group_Security.Tables[0].Rows.Count.Equals(0))
                {
                    this.CheckUnspecufiedGroup();
                    goto labelexit;
                }

                ////When there are blank rows in the database in this case is on unspecified
                checkGroup();

                ////filters the value from the gorup security dataset which the group code is equal to the selected group code
                oDs_Group_Security.Tables[0].DefaultView.RowFilter = "USER_GROUP_ID = " + Convert.ToInt16(this.xtlCBSUserGroups.Selection[0]["GROUP_CODE"].ToString().Trim());

                DataTable oratable = new DataTable();
                oratable = oDs_Group_Security.Tables[0].DefaultView.ToTable();

                //Gets the value from the filtered record
                if (oratable.Rows.Count > 0)
                {
                    int.TryParse(oratable.Rows[0]["CAN_ADD"].ToString(), out create);
                    // CAN_EDIT drives the Maintain checkbox. A null or non-numeric value makes
                    // TryParse yield 0, which shows as denied.
                    int.TryParse(oratable.Rows[0]["CAN_EDIT"].ToString(), out approve);
                    int.TryParse(oratable.Rows[0]["CAN_DELETE"].ToString(), out delet);
                    int.TryParse(oratable.Rows[0]["CAN_PRINT"].ToString(), out print);


                }

                //// Puting the value to check boxes if the column value of create  in the security table is 1 the calling checked checkbox
                //// else if do the same for 2  and if contains 0(zero) then calling checked false.
                if (create.Equals(1))
                    this.chkCBSCreate.CheckState = CheckState.Checked;
                else if ((create.Equals(2) || oratable.Rows.Count == 0))
                    this.chkCBSCreate.CheckState = CheckState.Indeterminate;
                else if (create.Equals(0))
                    this.chkCBSCreate.CheckState = CheckState.Unchecked;
                ////preview
                if (approve.Equals(1))
                    this.chkCBSMaintain.CheckState = CheckState.Checked;
                else if ((approve.Equals(2) || oratable.Rows.Count == 0))
                    this.chkCBSMaintain.CheckState = CheckState.Indeterminate;
                else if (approve.Equals(0))
                    this.chkCBSMaintain.CheckState = CheckState.Unchecked;


                // CAN_PRINT drives the Revise checkbox, which pairs with the save mapping to
                // iPrint.
                if (print.Equals(1))
                    this.chkCBSRevise.CheckState = CheckState.Checked;
                else if ((print.Equals(2) || oratable.Rows.Count == 0))
                    this.chkCBSRevise.CheckState = CheckState.Indeterminate;
                else if (print.Equals(0))
                    this.chkCBSRevise.CheckState = CheckState.Unchecked;


                ////delete
                if (delet.Equals(1))
                    this.chkCBSRemove.CheckState = CheckState.Checked;
                else if ((delet.Equals(2) || oratable.Rows.Count == 0))
                    this.chkCBSRemove.CheckState = CheckState.Indeterminate;
                else if (delet.Equals(0))
                    this.chkCBSRemove.CheckState = CheckState.Unchecked;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iRevertValue = -1;
            }


        //// Label exit
        labelexit:
            ////method execution completion
            return iRevertValue;
        }
        #endregion Method_fcheckboxselectGroup

        #region Method_CheckUnspecufiedGroup
        /// <summary>
        /// Sets all group checkboxes to unspecified
        /// </summary>
        private void CheckUnspecufiedGroup()
        {
            try
            {
                //// All checkbox are get indeterminate
                this.chkCBSCreate.CheckState = CheckState.Indeterminate;
                this.chkCBSMaintain.CheckState = CheckState.Indeterminate;
                this.chkCBSRevise.CheckState = CheckState.Indeterminate;
                this.chkCBSRemove.CheckState = CheckState.Indeterminate;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion Method_CheckUnspecufiedGroup

        #region Method CheckUnspecifiedMultiGrp
        /// <summary>
        /// Method if multiple user groups are selected
        /// </summary>
        private void CheckUnspecifiedMultiGrp()
        {
            try
            {
                // The Save button is disabled here, but any later change to a checkbox's state
                // re-enables it for an administrator through the CheckStateChanged handlers.
                if (this.xtlCBSUserGroups.Selection.Count > 1)
                    this.btnCBSSaveGrp.Enabled = false;

                //// Set all given checkboxes to unspecified
                this.chkCBSCreate.CheckState = CheckState.Indeterminate;
                this.chkCBSMaintain.CheckState = CheckState.Indeterminate;
                this.chkCBSRevise.CheckState = CheckState.Indeterminate;
                this.chkCBSRemove.CheckState = CheckState.Indeterminate;
            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "CheckUnspecifiedMultiGrp", this.Name, "CRMS");
                }
                catch
                {
                }
            }
        }
        #endregion Method CheckUnspecifiedMultiGrp

        #region Method CheckUnspecifiedMultiUserGrp
        /// <summary>
        /// CheckUnspecifiedMultiUserGrp
        /// </summary>
        private void CheckUnspecifiedMultiUserGrp()
        {
            try
            {
                if (this.xtlCBSUser.Selection.Count > 1)
                    this.btnCBSSaveGrp.Enabled = false;

                //// CheckUnspecifiedUser checkboxes
                this.chkCBSUCreate.CheckState = CheckState.Indeterminate;
                this.chkCBSUMaintain.CheckState = CheckState.Indeterminate;
                this.chkCBSURevise.CheckState = CheckState.Indeterminate;
                this.chkCBSURemove.CheckState = CheckState.Indeterminate;
            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "CheckUnspecifiedMultiUserGrp", this.Name, "CRMS");
                }
                catch
                {
                }
            }
        }
        #endregion Method CheckUnspecifiedMultiUserGrp

        #region Event_xtCBSUserGroups_AfterFocusNode

        /// <summary>
        /// we need this event so that whenever a focus is set to the node then it should be executed
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">NodeEventArgs as e</param>
        private void xtCBSUserGroups_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            // Focusing a node sets bflag, so a node focused during loading already counts as
            // interactive.
            this.bflag = true;//// flag for clicking only if user group tab is clicked
            this.xtCBSUserGroups_Click(sender, e);
        }
        #endregion Event_xtCBSUserGroups_AfterFocusNode

        #region Event_xtCBSUserGroups_SelectionChanged
        /// <summary>
        /// This event is called even when selection is changed
        /// </summary>
        /// <param name="sender">sender as an Object</param>
        /// <param name="e">EventArgs as e</param>
        private void xtCBSUserGroups_SelectionChanged(object sender, System.EventArgs e)
        {
            // A selection change repeats the click handling, so the checkboxes always follow the
            // current selection.
            this.xtCBSUserGroups_Click(sender, e);
        }
        #endregion Event_xtCBSUserGroups_SelectionChanged

        #region Method_btnCBSSelect_Click
        /// <summary>
        /// When the main group(Query) button is clicked
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void btnCBSSelect_Click(object sender, System.EventArgs e)
        {
            //// Checking checkbox when selected
            this.checkGroup();
            this.chkCBSCreate.Checked = true;
            this.chkCBSMaintain.Checked = true;
            this.chkCBSRevise.Checked = true;
            this.chkCBSRemove.Checked = true;
        }
        #endregion Method_btnCBSSelect_Click

        #region Method_btnCBSSaveGrp_Click
        /// <summary>
        /// Storing all selected node in the Db. 
        /// Atlease one row should be selected 
        /// otherwise user can not use save button
        /// </summary>
        /// <param name="sender">sender as an Object</param>
        /// <param name="e">EventArgs as e</param>
        private void btnCBSSaveGrp_Click(object sender, System.EventArgs e)
        {
            ////initialize the statusbar and cursor
            this.oTools.Msg("Saving Security details...");
            Cursor.Current = Cursors.WaitCursor;

            //// error string
            string sErrorDescription = string.Empty;
            cSecurity oCSecurity = new cSecurity(ref this.oTools);
            //// dataset to hold input params
            DataSet oInDs = null;
            //// data row used to fill the param values in dataset
            DataRow oDr = null;
            //// Return code
            NucleusEnumerators.ReturnCode_Nucleus eReturnCode = NucleusEnumerators.ReturnCode_Nucleus.Failure;
            //// Counter to get the number of seleted nodes
            int iSelectedCount = -1;
            //// process selection counter
            int iProcessNumber = 0;
            int iModuleID = -1;
            //// Process id
            int iEProcessId = 1;
            //// For identifing current securitysecurity_id
            int iSecurityID = -1;


            try
            {
                //// Get schema manage security method to get the entire dataset ready as an input parameter
                if (oCSecurity.GetSchemaManageSecurity(4, ref oInDs, ref sErrorDescription) == NucleusEnumerators.ReturnCode_Nucleus.Failure)
                {
                    MessageBox.Show(sErrorDescription, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                //// checking which tab is selected
                if (this.tcCBSFunctionalSecurity.SelectedIndex == 0)
                {
                    //// Check for the selection of rows in treelist
                    if (this.xtlCBSUserGroups.Selection.Count <= 0)
                        goto labelexit;

                    //// Fill the value operate with respect to group
                    this.fInsertCheckBoxValuesUserGrpSec();

                    //// Module ID
                    iModuleID = 17;
                    //// To get and Validade Specified Security Feild 
                    iEProcessId = iModuleID; //// Process Id

                    iSelectedCount = this.xtlCBSUserGroups.Selection.Count;

                    //// fill in all the xml nodes with values selected and row count
                    for (int iSelectedRowCount = 0; iSelectedRowCount < iSelectedCount; iSelectedRowCount++)
                    {
                        oDr = oInDs.Tables["INPUT_MAIN"].NewRow();
                        iProcessNumber = iProcessNumber + 1;
                        oDr["PROCESS_ID"] = iProcessNumber;
                        oDr["MODULE_ID"] = iModuleID;
                        oInDs.Tables["INPUT_MAIN"].Rows.Add(oDr);


                        oDr = oInDs.Tables["INPUT_GROUPS"].NewRow();
                        oDr["PROCESS_ID"] = iProcessNumber;
                        oDr["GROUP_ID"] = this.xtlCBSUserGroups.Selection[iSelectedRowCount]["GROUP_CODE"];
                        oInDs.Tables["INPUT_GROUPS"].Rows.Add(oDr);

                        //// For each n every column in main group security dataset
                        for (int iCount = 0; iCount < this.oDs_Group_Security.Tables[0].Columns.Count; iCount++)
                        {
                            //// Assigning the value if does not contain following fields
                            string scoulmnname = string.Empty;
                            scoulmnname = this.oDs_Group_Security.Tables[0].Columns[iCount].ColumnName;
                            // Key and audit columns are skipped. Only right columns are looked up
                            // as security fields.
                            if (scoulmnname != "MODULE_ID" && scoulmnname != "USER_GROUP_ID" && scoulmnname != "GROUP_DESC" && scoulmnname != "LOGIN_NAME" && scoulmnname != "LAST_EDITED_BY" && scoulmnname != "LAST_EDITED_ON")
                            {
                                //// retrunning the security feid for sql query
                                iSecurityID = -1;

                                //// execution of get security acces fiels id method gives the id for each feild
                                iSecurityID = oCSecurity.GetSecurityAccessFieldID(4, iEProcessId, scoulmnname);
                                //// checking if the returned vallue is not -1
                                if (iSecurityID != -1)
                                {
                                    oDr = oInDs.Tables["INPUT_SECURITY_DETAILS"].NewRow();
                                    oDr["PROCESS_ID"] = iProcessNumber;
                                    oDr["SECURITY_ID"] = iSecurityID;
                                    //// according to the selection the values are being concated and stored in variable
                                    switch (scoulmnname)
                                    {
                                        case "CAN_ADD":
                                            oDr["VALUE"] = this.iCreate;
                                            break;
                                        case "CAN_EDIT":
                                            oDr["VALUE"] = this.iManage;
                                            break;
                                        case "CAN_DELETE":
                                            oDr["VALUE"] = this.iRemove;
                                            break;
                                        // The print right is taken from the Revise checkbox
                                        // through iPrint.
                                        case "CAN_PRINT":
                                            oDr["VALUE"] = this.iPrint;
                                            break;
                                        default:
                                            break;
                                    }
                                    //// Updating input_security_details with security_id selected and value according to the security id
                                    oInDs.Tables["INPUT_SECURITY_DETAILS"].Rows.Add(oDr);
                                }
                            }
                        }
                    }
                }
                else if (this.tcCBSFunctionalSecurity.SelectedIndex == 1)
                {
                    //// Selection count to check if no nodes are selected then not to execute the rest of the method
                    if (this.xtlCBSUser.Selection.Count <= 0)
                        goto labelexit;
                    //// it will go to method to operate with respect to selected radiobuttons and return the values 
                    this.fInsertCheckBoxValuesUserSec();

                    //// Note Id 17 is used because functional securty module it s ID is 17
                    iModuleID = 17;

                    //// module id
                    iEProcessId = iModuleID;

                    iSelectedCount = this.xtlCBSUser.Selection.Count;
                    //// n for each selected row
                    for (int iSelectedCount1 = 0; iSelectedCount1 < iSelectedCount; iSelectedCount1++)
                    {
                        oDr = oInDs.Tables["INPUT_MAIN"].NewRow();
                        iProcessNumber = iProcessNumber + 1;
                        oDr["PROCESS_ID"] = iProcessNumber;
                        oDr["MODULE_ID"] = iModuleID;
                        oInDs.Tables["INPUT_MAIN"].Rows.Add(oDr);


                        oDr = oInDs.Tables["INPUT_USERS"].NewRow();
                        oDr["PROCESS_ID"] = iProcessNumber;
                        oDr["LOGIN_NAME"] = this.xtlCBSUser.Selection[iSelectedCount1]["LOGIN_NAME"];
                        oInDs.Tables["INPUT_USERS"].Rows.Add(oDr);

                        //// for eung column in security 
                        for (int iCount1 = 0; iCount1 < this.oDs_User_Security.Tables[0].Columns.Count; iCount1++)
                        {
                            string scoulmnname = string.Empty;
                            scoulmnname = this.oDs_User_Security.Tables[0].Columns[iCount1].ColumnName;
                            //// check if the feilds are equal to any of the follwing
                            if (scoulmnname != "MODULE_ID" && scoulmnname != "LOGIN_NAME" && scoulmnname != "LAST_EDITED_BY" && scoulmnname != "LAST_EDITED_ON")
                            {
                                //// set id to -1
                                iSecurityID = -1;

                                //// get the id from security field 
                                iSecurityID = oCSecurity.GetSecurityAccessFieldID(4, iEProcessId, scoulmnname);
                                //// chek if id is not -1
                                if (iSecurityID != -1)
                                {

                                    oDr = oInDs.Tables["INPUT_SECURITY_DETAILS"].NewRow();
                                    oDr["PROCESS_ID"] = iProcessNumber;
                                    oDr["SECURITY_ID"] = iSecurityID;
                                    //// according to the selection the values are being concated and stored in variable
                                    switch (scoulmnname)
                                    {
                                        case "CAN_ADD":
                                            oDr["VALUE"] = this.iUCreate;
                                            break;
                                        case "CAN_EDIT":
                                            oDr["VALUE"] = this.iUManage;
                                            break;
                                        case "CAN_DELETE":
                                            oDr["VALUE"] = this.iURemove;
                                            break;
                                        case "CAN_PRINT":
                                            // The user print right is taken from the Revise
                                            // checkbox through iUApprove.
                                            oDr["VALUE"] = this.iUApprove;
                                            break;
                                        default:
                                            break;
                                    }
                                    //// add to the row
                                    oInDs.Tables["INPUT_SECURITY_DETAILS"].Rows.Add(oDr);
                                }
                            }
                        }
                    }
                }

                ////  put indataset in managesecurity method then save the content to db
                if (oInDs != null && oInDs.Tables.Count > 0 && oInDs.Tables[0].Rows.Count > 0 && oInDs.Tables[3].Rows.Count > 0)
                {
                    eReturnCode = oCSecurity.ManageSecurity(4, ref oInDs, ref sErrorDescription);
                    ////Condition executed if any error occurs during insertion
                    if (eReturnCode == NucleusEnumerators.ReturnCode_Nucleus.Failure)
                    {
                        MessageBox.Show(sErrorDescription, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        this.GetExistingGroupSecurity();
                        this.GetExistingUserSecuritySettings();
                    }
                }
            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "Security");
                }
                catch
                {
                }
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        // This point is reached on an empty selection as well as after a save, so the status bar
        // and cursor are always reset.
        labelexit:
            //// Clears the Asttus bar
            this.oTools.Msg();
            Cursor.Current = Cursors.Default;
        }

        #endregion Method_btnCBSSaveGrp_Click

        #region Method_CheckExistGroup
        /// <summary>
        /// Method checks wether the given module exists in Groups
        /// </summary>
        /// <returns>Returns an Integer</returns>
        public int CheckExistGroup()
        {
            //// Initial error value
            int iRevertValue = -1;
            //// Error string
            string sErrorDescription = "";
            //// String array sql
            string[] soSql = new string[1];
            DataSet oTempDS = new DataSet();

            try
            {
                // The group code is placed directly into the SQL text without CompileSQL. Only the
                // first selected group is checked.
                soSql[0] = "*,SELECT * FROM SEC_MODULE_USER_GRP where USER_GROUP_ID=" + this.xtlCBSUserGroups.Selection[0]["GROUP_CODE"] + " AND MODULE_ID = 17";

                //// remote call to chek the module exists
                iRevertValue = this.oTools.GetData(this.oTools.Native, soSql, ref oTempDS, ref sErrorDescription);

                if (iRevertValue != 1)
                {
                    MessageBox.Show(sErrorDescription, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }

                //// to check whether dataset is not null
                if (oTempDS == null || oTempDS.Tables.Count.Equals(0))
                {
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4083"), 1600044, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }

                // Whether the stored row is inserted or updated is decided by whether a row
                // already exists for this group and module 17.
                if (oTempDS.Tables[0].Rows.Count.Equals(0))
                {
                    this.fUserGroupFuncInsertion();
                }
                else
                {
                    this.fUserGroupFuncUpdation();
                }

            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "Security");
                }
                catch
                {
                }
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iRevertValue = -1;

            }

        //// label exit
        labelexit:
            ////Method execution completion
            return iRevertValue;
        }//// End of Method CheckExistGroup
        #endregion Method_CheckExistGroup

        #region Method_fUserGroupFuncInsertion
        /// <summary>
        /// Method that is called if there is not module foung in the secmoduleusergroup
        /// </summary>
        /// <returns>
        /// Returns -1 or 1
        /// </returns>
        public int fUserGroupFuncInsertion()
        {
            //// Initial error value
            int iRevertValue = -1;
            //// Error String 
            string sErrorDescription = "";
            //// Get login_name from oscapp
            string loginname;
            //// get today date
            string sDatetoday;
            //// Sql query declaration 
            string[] soSql = new string[1];
            string[] soReturn= new string[1];
            try
            {
                //// Get login_name as param for following query
                loginname = this.oTools.LoginName;
                sDatetoday = this.fGetDate();

                this.fInsertCheckBoxValuesUserGrpSec();

                // The column order is CAN_ADD, CAN_EDIT, CAN_PRINT, CAN_DELETE. The value order
                // iCreate, iManage, iPrint, iRemove must stay aligned with it.
                soSql[0] = " INSERT INTO SEC_MODULE_USER_GRP (" +
                    "USER_GROUP_ID, CAN_ADD, CAN_EDIT,  CAN_PRINT, CAN_DELETE,  " +
                    "LAST_EDITED_BY, LAST_EDITED_ON, MODULE_ID, IS_MODIFIED) VALUES(" +
                    this.xtlCBSUserGroups.Selection[0]["GROUP_CODE"].ToString().Trim() + "," + this.iCreate + "," + this.iManage + "," + this.iPrint + "," + this.iRemove + ",'" + this.oTools.CompileSQL(loginname) + "','" + this.oTools.CompileSQL(sDatetoday) + "',17,0 )";

                iRevertValue = this.oTools.ExecuteSQL(this.oTools.Native, soSql, ref soReturn, ref sErrorDescription);
                if (iRevertValue == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3194"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Failure is reported after the success check. Only one of the two messages can
                // appear.
                if (iRevertValue != 1)
                {
                    MessageBox.Show(sErrorDescription, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        //// Label exit
        labelexit:
            //// Method execution completion
            return iRevertValue;
        }//// End of Method fUserGroupFuncInsertion
        #endregion Method_fUserGroupFuncInsertion

        #region Method_fGetDate
        /// <summary>
        /// Gets today's date from DB in String
        /// </summary>
        /// <returns>
        /// string date
        /// </returns>
        public string fGetDate()
        {
            //// Initial error value
            int iRevertValue = -1;
            //// Error string
            string sErrorDescription = "";
            //// Date defined
            string sDate = "";

            try
            {
                iRevertValue = this.oTools.GetDate(ref sDate, ref sErrorDescription);
                if (iRevertValue != 1)
                {
                    MessageBox.Show(sErrorDescription, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // On an exception, the literal "Error" is returned in place of a date, and callers
                // store it as LAST_EDITED_ON. On a failed GetDate, an empty string is returned
                // instead.
                return "Error";
            }

            //// Label exit
        labelexit:
            //// Method execution completion
            return sDate;
        }
        #endregion Method_fGetDate

        #region Method_fUserGroupFuncUpdation
        /// <summary>
        /// Updates the database with the values if a record with the module id is present
        /// </summary>
        /// <returns>Returns an Integer</returns>
        public int fUserGroupFuncUpdation()
        {
            //// Initial error value
            int iRevertValue = -1;
            //// Error String 
            string sErrorDescription = "";
            //// Get login_name from oscapp
            string loginname;
            //// get today date
            string sDatetoday;
            //// Sql query declaration 
            string[] soSql = new string[1];
            string[] soReturn = new string[1];

            try
            {
                //// Get login_name as param for following query
                loginname = this.oTools.LoginName;
                sDatetoday = this.fGetDate();

                this.fInsertCheckBoxValuesUserGrpSec();

                // Only the four rights are updated here. LAST_EDITED_BY and LAST_EDITED_ON keep
                // their old values even though a date was fetched.
                soSql[0] = "UPDATE SEC_MODULE_USER_GRP SET CAN_ADD =" + this.iCreate + ", CAN_PRINT =" + this.iPrint + ",CAN_EDIT\t=" + this.iManage + ",CAN_DELETE =" + this.iRemove + " WHERE USER_GROUP_ID=" + this.xtlCBSUserGroups.Selection[0]["GROUP_CODE"].ToString().Trim() + " AND MODULE_ID= 17";


                iRevertValue = this.oTools.ExecuteSQL(this.oTools.Native, soSql, ref soReturn, ref sErrorDescription);
                if (iRevertValue == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3194"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                if (iRevertValue != 1)
                {
                    MessageBox.Show(sErrorDescription, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                goto labelexit;
            }
            iRevertValue = 1;
        //// Label exit
        labelexit:
            //// Method execution completion
            return iRevertValue;
        }//// End of Method fUserGroupFuncUpdation
        #endregion Method_fUserGroupFuncUpdation

        #region Method_GetCRMSMultiQuery
        /// <summary>
        /// Query for multiple group
        /// </summary>
        /// <param name="sUpdate">String as a sUpdate</param> 
        /// <param name="sInsert1">String as a sInsert1</param>
        /// <param name="sInsert2">String as a sInsert2</param>
        /// <param name="sErr">String as a sErr</param>
        private void GetCRMSMultiQuery(ref string sUpdate, ref string sInsert1, ref string sInsert2, ref string sErr)
        {
            try
            {
                int RetVal = -1;
                string sDate = string.Empty;
                int iCreate = -1;
                int iManage = -1;
                int iRemove = -1;
                int iPreview = -1;
                int iValue = -1;
                RetVal = this.oTools.GetDate(ref sDate, ref sErr);
                string sLoginName = this.oTools.LoginName;

                // The tab decides whether the group or user values are used, and which table is
                // written.
                if (this.tcCBSFunctionalSecurity.SelectedIndex == 0)
                {
                    iValue = 0;
                    iCreate = this.iCreate;
                    iManage = this.iManage;
                    iRemove = this.iRemove;
                    iPreview = this.iPrint;
                }
                else if (this.tcCBSFunctionalSecurity.SelectedIndex == 1)
                {
                    iValue = 1;
                    iCreate = this.iUCreate;
                    iManage = this.iUManage;
                    iRemove = this.iURemove;
                    iPreview = this.iUApprove;
                }
                // Only specified rights (0 or 1) are included, so an unspecified right is left
                // unchanged on update and is omitted on insert. Example: create=1, edit=2,
                // delete=0, print=2 gives "CAN_ADD = 1,CAN_DELETE = 0".
                if (iCreate == 0 || iCreate == 1)
                {
                    sUpdate = sUpdate + "CAN_ADD = " + iCreate;

                    sInsert1 = "CAN_ADD ";
                    sInsert2 = iCreate.ToString();
                }
                // Separators are added only when an earlier right was already written, so the list
                // never begins with a comma.
                if (iManage == 0 || iManage == 1)
                {
                    if (sUpdate.Trim().Length > 0)
                    {
                        sUpdate = sUpdate + ",";
                        sInsert1 = sInsert1 + ",";
                        sInsert2 = sInsert2 + ",";
                    }
                    sUpdate = sUpdate + "CAN_EDIT\t = " + iManage;
                    sInsert1 = sInsert1 + "CAN_EDIT\t ";
                    sInsert2 = sInsert2 + iManage.ToString();
                }
                if (iRemove == 0 || iRemove == 1)
                {
                    if (sUpdate.Trim().Length > 0)
                    {
                        sUpdate = sUpdate + ",";
                        sInsert1 = sInsert1 + ",";
                        sInsert2 = sInsert2 + ",";
                    }
                    sUpdate = sUpdate + "CAN_DELETE = " + iRemove;
                    sInsert1 = sInsert1 + "CAN_DELETE";
                    sInsert2 = sInsert2 + iRemove.ToString();
                }
                if (iPreview == 0 || iPreview == 1)
                {
                    if (sUpdate.Trim().Length > 0)
                    {
                        sUpdate = sUpdate + ",";
                        sInsert1 = sInsert1 + ",";
                        sInsert2 = sInsert2 + ",";
                    }
                    sUpdate = sUpdate + "CAN_PRINT = " + iPreview;
                    sInsert1 = sInsert1 + "CAN_PRINT";
                    sInsert2 = sInsert2 + iPreview.ToString();
                }

                // If every right is unspecified, all three parts stay as bare lists, or stay
                // empty, and no statement prefix is added.
                if (sUpdate.Trim().Length > 0)
                {
                    if (iValue == 0)
                    {
                        // The insert parts are left open. The caller appends the key columns,
                        // MODULE_ID and IS_MODIFIED, and then the key values.
                        sInsert1 = " INSERT INTO SEC_MODULE_USER_GRP ( " + sInsert1 + ",LAST_EDITED_ON,LAST_EDITED_BY,";
                        sInsert2 = "VALUES(" + sInsert2 + ",'" + this.oTools.CompileSQL(sDate) + "','" + this.oTools.CompileSQL(sLoginName) + "',";
                        // sUpdate ends with WHERE so that the caller can append the row key.
                        sUpdate = "UPDATE SEC_MODULE_USER_GRP SET " + sUpdate + " WHERE ";
                    }
                    else if (iValue == 1)
                    {
                        sInsert1 = " INSERT INTO SEC_MODULE_USER (" + sInsert1 + ",LAST_EDITED_ON,LAST_EDITED_BY,";
                        sInsert2 = "VALUES(" + sInsert2 + ",'" + this.oTools.CompileSQL(sDate) + "','" + this.oTools.CompileSQL(sLoginName) + "',";
                        sUpdate = "UPDATE SEC_MODULE_USER SET " + sUpdate + " WHERE ";
                    }
                }
            }
            catch (Exception err)
            {
                sErr = err.Message;
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "GetCRMSMultiQuery", this.Name, "CRMS");
                }
                catch
                {
                }
            }
        }
        #endregion Method_GetCRMSMultiQuery

        #region Method_UpdateMultyGrpSec  (Update Multiple Group Security)
        /// <summary>
        /// Update Multiple Group ecurity
        /// </summary>
        public void UpdateMultyGrpSec()
        {
            //// Initial error value
            int iRevertValue = -1;
            //// counter to keep track of the no. of selected nodes
            int iSelectionCount = -1; 

            //// Strings to hold the action to be executed with respect to sql query
            string sErr = string.Empty;
            string sUpdate = string.Empty;

            //// string to select all and sub query 
            string sqlgrp = string.Empty;

            //// strings to hold the columns and values with respect to insert in sql query
            string sInsert1 = string.Empty;
            string sInsert2 = string.Empty;

            //// Array to maintain multiple insert update query 
            string[] sMultipul = null;

            //// Array to hold the execution result
            string[] soReturn= new string[1];
            ////varialbe For Transaction
            DataSet oDfSt = new DataSet();

            try
            {
                //// select all the columns from The  group table
                sqlgrp = "SELECT * FROM SEC_MODULE_USER_GRP where ";

                //// Fill the values with respect to the group selected and build the query parts
                this.fInsertCheckBoxValuesUserGrpSec();
                this.GetCRMSMultiQuery(ref sUpdate, ref sInsert1, ref sInsert2, ref sErr);

                //// Counter
                iSelectionCount = this.xtlCBSUserGroups.Selection.Count;
                sMultipul = new string[iSelectionCount];

                for (int i = 0; i < iSelectionCount; i++)
                {
                    // Each statement updates the row if it exists and inserts it otherwise. One
                    // statement is built per selected group, and all of them are sent in a single
                    // ExecuteSQL call. The group code is not passed through CompileSQL.
                    sMultipul[i] = "IF EXISTS(" + sqlgrp + "USER_GROUP_ID=" +
                            this.xtlCBSUserGroups.Selection[i]["GROUP_CODE"].ToString().Trim() + " AND MODULE_ID= 17) " +
                            sUpdate + "USER_GROUP_ID=" +
                            this.xtlCBSUserGroups.Selection[i]["GROUP_CODE"].ToString().Trim() + " AND MODULE_ID= 17 else" +
                            sInsert1 + "USER_GROUP_ID,MODULE_ID,IS_MODIFIED )" + sInsert2 + this.xtlCBSUserGroups.Selection[i]["GROUP_CODE"].ToString().Trim() + ",17,0)";
                }

                iRevertValue = this.oTools.ExecuteSQL(this.oTools.Native, sMultipul, ref soReturn, ref sErr);
                if (iRevertValue == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3194"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                if (iRevertValue != 1)
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
            catch (Exception err)
            {

                sErr = err.Message; //// The management exception stored in variable
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "UpdateMultyGrpSec", this.Name, "CRMS");
                }
                catch
                {
                }
                iRevertValue = -1;

            }
            finally
            {
                this.oTools.Msg(); //// this clears the statusbar
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion Method_UpdateMultyGrpSec

        #region Method_UpdateMultyGrpSec  (Update Multiple User Security)

        /// <summary>
        /// UpdateMultyUserSec Update Multiple User Security
        /// </summary>
        public void UpdateMultyUserSec()
        {
            //// Initial error value
            int iRevertValue = -1;
            //// counter to keep track of the no. of selected nodes
            int iSelectionCount;
            //// Strings to hold the action to be executed with respect to sql query
            string sErr = string.Empty;
            string sUpdate = string.Empty;

            //// string to select all and sub query 
            string sqluser = string.Empty;

            //// strings to hold the columns and values with respect to insert in sql query
            string sInsert1 = string.Empty;
            string sInsert2 = string.Empty;

            //// Array to maintain multiple insert update query 
            string[] sMultipul = null;

            string[] scres = new string[1];
            DataSet loadFormDs = new DataSet();

            try
            {
                //// select all from users and user group
                sqluser = "SELECT * FROM SEC_MODULE_USER where ";

                //// Fill the values with respect to the user selected and build the query parts
                this.fInsertCheckBoxValuesUserSec();
                this.GetCRMSMultiQuery(ref sUpdate, ref sInsert1, ref sInsert2, ref sErr);

                //// Counter
                iSelectionCount = this.xtlCBSUser.Selection.Count;
                sMultipul = new string[iSelectionCount];

                for (int i = 0; i < iSelectionCount; i++)
                {
                    // This follows the same pattern as the group case, keyed on LOGIN_NAME. The
                    // login name is passed through CompileSQL because it is quoted text.
                    sMultipul[i] = "IF EXISTS(" + sqluser + "LOGIN_NAME='" +
                            this.oTools.CompileSQL(this.xtlCBSUser.Selection[i]["LOGIN_NAME"].ToString()) + "' AND MODULE_ID= 17 ) " +
                            sUpdate + "LOGIN_NAME='" +
                            this.oTools.CompileSQL(this.xtlCBSUser.Selection[i]["LOGIN_NAME"].ToString()) + "' AND MODULE_ID= 17  else" +
                            sInsert1 + "LOGIN_NAME,MODULE_ID,IS_MODIFIED )" + sInsert2 + "'" + this.oTools.CompileSQL(this.xtlCBSUser.Selection[i]["LOGIN_NAME"].ToString()) + "',17,0)";
                }

                iRevertValue = this.oTools.ExecuteSQL(this.oTools.Native, sMultipul, ref scres, ref sErr);
                if (iRevertValue == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3194"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                if (iRevertValue != 1)
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
            catch (Exception err)
            {
                sErr = err.Message; //// The management exception stored in variable
                try
                {
                    // The method name logged here is the group method's name, even though this is
                    // the user path.
                    this.oTools.ErrorLog(err.ToString(), err.Message, "UpdateMultyGrpSec", this.Name, "CRMS");
                }
                catch
                {
                }
                iRevertValue = -1;
            }
            finally
            {
                this.oTools.Msg(); //// this clears the statusbar
                Cursor.Current = Cursors.Default;
            }


        }//// End of Method UpdateMultyUserSec

        #endregion Method_UpdateMultyGrpSec

        #region Method_CheckExistUser
        /// <summary>
        /// Method checks wether the given module exists in Users
        /// </summary>
        /// <returns>Returns an Integer</returns>
        public int CheckExistUser()
        {
            //// Initial error value
            int iRevertValue = -1;
            //// Error string
            string sErrorDescription = "";
            //// String array SQL
            string[] soSql = new string[1];
            DataSet loadFormDs = new DataSet();
            try
            {
                // Only the first selected user is checked, and the insert or update that follows
                // is chosen from that user's row alone.
                soSql[0] = "*,SELECT * FROM SEC_MODULE_USER where LOGIN_NAME='" +
                    this.oTools.CompileSQL(this.xtlCBSUser.Selection[0]["LOGIN_NAME"].ToString().Trim()) + "' AND MODULE_ID = 17 ";

                //// remote call to chek the module exists
                iRevertValue = this.oTools.GetData(this.oTools.Native, soSql, ref loadFormDs, ref sErrorDescription);

                if (iRevertValue != 1)
                {
                    MessageBox.Show(sErrorDescription, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }

                //// weather dataset not is null
                if (!(loadFormDs != null && !loadFormDs.Tables.Count.Equals(0)))
                {
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4083"), 1600045, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }

                if (loadFormDs.Tables[0].Rows.Count.Equals(0))
                {
                    this.fUserFuncInsertion();
                }
                else
                {
                    this.fUserFuncUpdation();
                }

            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "Security");
                }
                catch
                {
                }
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iRevertValue = -1;

            }

        //// label exit
        labelexit:
            //// return execution completion
            return iRevertValue;
        }//// End of Method CheckExistUser
        #endregion Method_CheckExistUser

        #region Method fUserFuncInsertion
        /// <summary>
        /// Inserts values in the Users_In_Group when the module is not present
        /// </summary>
        /// <returns>Returns an Integer</returns>
        public int fUserFuncInsertion()
        {
            //// Initial error value
            int iRevertValue = -1;
            //// Error String 
            string sErrorDescription = "";
            //// Get login_name from oscapp
            string loginname;
            //// get today date
            string sDatetoday;
            //// Sql query declaration 
            string[] soSql = new string[1];
            string[] soReturn = new string[1];
            try
            {
                //// Get login_name as param for following query
                loginname = this.oTools.LoginName;
                sDatetoday = this.fGetDate();


                this.fInsertCheckBoxValuesUserSec();

                // The column order is CAN_ADD, CAN_EDIT, CAN_PRINT, CAN_DELETE. The values
                // iUCreate, iUManage, iUApprove, iURemove follow that order.
                soSql[0] = " INSERT INTO SEC_MODULE_USER (LOGIN_NAME, CAN_ADD,  CAN_EDIT , CAN_PRINT,CAN_DELETE,  LAST_EDITED_BY, LAST_EDITED_ON, MODULE_ID, IS_MODIFIED) VALUES('" +
                    this.oTools.CompileSQL(this.xtlCBSUser.Selection[0]["LOGIN_NAME"].ToString().Trim()) + "'," + this.iUCreate + "," + this.iUManage + "," + this.iUApprove + "," + this.iURemove + ",'" + this.oTools.CompileSQL(loginname) + "','" + this.oTools.CompileSQL(sDatetoday) + "', 17,0 )";

                iRevertValue = this.oTools.ExecuteSQL(this.oTools.Native, soSql, ref soReturn, ref sErrorDescription);
                if (iRevertValue == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3194"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                if (iRevertValue != 1)
                {
                    MessageBox.Show(sErrorDescription, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        //// Label exit
        labelexit:
            //// Method execution completion
            return iRevertValue;
        }//// End of Method fUserFuncInsertion
        #endregion Method fUserFuncInsertion

        #region Method fUserFuncUpdation
        /// <summary>
        /// Updates the users when an entry is present for that user-module 
        /// </summary>
        /// <returns>Returns an Integer</returns>
        public int fUserFuncUpdation()
        {
            //// Intial error value
            int iRevertValue = -1;
            //// Error String 
            string sErrorDescription = "";
            //// Get login_name from oscapp
            string loginname;
            //// get today date
            string sDatetoday;
            //// Sql query declaration 
            string[] soSql = new string[1];
            string[] soReturn = new string[1];
            try
            {
                //// Get login_name as param for following query
                loginname = this.oTools.LoginName;
                sDatetoday = this.fGetDate();
                this.fInsertCheckBoxValuesUserSec();

                // This updates the four rights only and leaves the edit audit columns unchanged.
                soSql[0] = "UPDATE SEC_MODULE_USER SET CAN_ADD =" + this.iUCreate + ", CAN_PRINT =" + this.iUApprove + ",CAN_EDIT\t=" + this.iUManage + ",CAN_DELETE =" + this.iURemove + " WHERE LOGIN_NAME='" + this.oTools.CompileSQL(this.xtlCBSUser.Selection[0]["LOGIN_NAME"].ToString().Trim()) + "' AND MODULE_ID= 17  ";


                iRevertValue = this.oTools.ExecuteSQL(this.oTools.Native, soSql, ref soReturn, ref sErrorDescription);
                if (iRevertValue == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3194"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                if (iRevertValue != 1)
                {
                    MessageBox.Show(sErrorDescription, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                goto labelexit;
            }
            iRevertValue = 1;
        //// Label exit
        labelexit:
            //// Method execution completion
            return iRevertValue;
        }//// End of Method fUserFuncUpdation
        #endregion Method_fUserFuncUpdation

        #region Event_btnCBSExit_Click
        /// <summary>
        /// Used to close form on click of exit button
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void btnCBSExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        #endregion Event_btnCBSExit_Click

        #region Event_cboCBSUserGroup_SelectedIndexChanged
        /// <summary>
        /// Event_cboCBSUserGroup_SelectedIndexChanged
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void cboCBSUserGroup_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
        #endregion Event_cboCBSUserGroup_SelectedIndexChanged

        #region Event_btnCBSFilter_Click
        /// <summary>
        /// Called on Click event of Filter button
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void btnCBSFilter_Click(object sender, System.EventArgs e)
        {
            try
            {
                // SelectedValue is boxed as whatever type GROUP_CODE has. Equals(0) is true only
                // when that type is Int32, so the <ALL> row leads to the full list only in that
                // case. If no item is selected, this throws.
                if (this.cboCBSUserGroup.SelectedValue.Equals(0))
                {

                    this.gboCBSUser.Text = "List Of User Names (Full List)";
                    this.FillTreelistUsers(this.xtlCBSUser);
                }
                else
                {
                    //// Filtering the list of users according to users selected in combobox
                    this.gboCBSUser.Text = "List Of User Names (Filtered)";
                    this.FilterUser(this.xtlCBSUser);
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            this.oTools.Msg();
            Cursor.Current = Cursors.Default;
        }//// End of Event btnCBSFilter_Click

        #endregion Event_btnCBSFilter_Click

        #region Method_FilterUser
        /// <summary>
        /// Method is used to filter the users according to the combobox values
        /// </summary>
        /// <param name="xtlCBSUser">The user treelist.</param>
        /// <returns>returns -1 or Value</returns>
        public int FilterUser(DevExpress.XtraTreeList.TreeList xtlCBSUser)
        {
            //// Initial error value
            int iRevertValue = -1;
            //// Erro String
            string sErr = "";
            //// Sql array declaration
            string[] oascSql = new string[1];
            DataSet ods = new DataSet();
            // The list is cleared before the query, so a failed filter leaves it empty.
            xtlCBSUser.ClearNodes();


            try
            {
                //// Query Population
                oascSql[0] = "*,SELECT DISTINCT USERS_IN_GROUP.LOGIN_NAME, USER_MSTR.USER_NAME " +
                    " FROM USER_MSTR,USERS_IN_GROUP " +
                    " WHERE USER_MSTR.LOGIN_NAME = USERS_IN_GROUP.LOGIN_NAME " +
                    " AND USERS_IN_GROUP.GROUP_CODE=" + this.cboCBSUserGroup.SelectedValue.ToString().Trim();


                iRevertValue = this.oTools.GetData(this.oTools.Native, oascSql, ref ods, ref sErr);

                // This reads Tables[0] before the result is checked, so a failed query throws here
                // and is handled by the catch.
                int cnt = ods.Tables[0].Rows.Count;
                if (cnt.Equals(0))
                {
                    this.checkUser();
                }

                if (iRevertValue != 1)
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }

                if (!(ods != null && ods.Tables.Count != 0))
                {
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4083"), 1600041, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }

                //// Binding the values to thre Treelist 
                xtlCBSUser.KeyFieldName = "LOGIN_NAMe";
                xtlCBSUser.DataSource = ods.Tables[0].DefaultView;

                // The key is set after binding, and a duplicate LOGIN_NAME throws here even though
                // the rows are already shown.
                ods.Tables[0].PrimaryKey = new DataColumn[] { ods.Tables[0].Columns["LOGIN_NAME"] };

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iRevertValue = -1;
                goto labelexit;
            }

            //// Method execution completion
            iRevertValue = 1;
        //// label exit
        labelexit:
            //// return the value to calling method
            return iRevertValue;
        }

        #endregion Method_FilterUser

        #region Method_FillTreelistUsers
        /// <summary>
        /// Fills The TreelistUser with Existing values
        /// </summary>
        /// <param name="xtlCBSUser"> It s an Object of type Treelist and Name it as treelistUser</param>
        /// <returns>if -1 Then Failed Other wise Success</returns>
        public int FillTreelistUsers(DevExpress.XtraTreeList.TreeList xtlCBSUser)
        {
            int iRevertValue = -1;
            string sErr = "";
            string[] soFunctionG_SQL = new string[1];
            DataSet ods = new DataSet();
            xtlCBSUser.ClearNodes();

            try
            {
                //// Populating User List Grid
                soFunctionG_SQL[0] = "*,SELECT DISTINCT LOGIN_NAME,USER_NAME FROM USER_MSTR ORDER BY USER_NAME";

                iRevertValue = this.oTools.GetData(this.oTools.Native, soFunctionG_SQL, ref ods, ref sErr);

                int cnt = ods.Tables[0].Rows.Count;
                if (cnt.Equals(0))
                {
                    this.checkUser();

                }

                if (iRevertValue != 1)
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }

                // Here an empty user list is treated as an error and shows a message, whereas the
                // group list returns silently when empty.
                if (!(ods != null && ods.Tables[0].Rows.Count != 0))
                {
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4083"), 1600040, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }


                //// Binding Treelist With existing values 
                xtlCBSUser.KeyFieldName = "LOGIN_NAMe";
                xtlCBSUser.DataSource = ods.Tables[0].DefaultView;
                ods.Tables[0].PrimaryKey = new DataColumn[] { ods.Tables[0].Columns["LOGIN_NAME"] };
            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "Security");
                }
                catch
                {
                }
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iRevertValue = -1;

            }
            labelexit:
            return iRevertValue;
        }
        #endregion Method_FillTreelistUsers

        #region Method_checkUser
        /// <summary>
        /// Method for unchecking the user checkboxes
        /// </summary>
        private void checkUser()
        {
            try
            {
                this.chkCBSUCreate.Checked = false;
                this.chkCBSUMaintain.Checked = false;
                this.chkCBSURevise.Checked = false;
                this.chkCBSURemove.Checked = false;
            }
            catch
            {
            }
        }
        #endregion Method_checkUser

        #region Event_btnCBSUnSpecify_Click
        /// <summary>
        /// Event when unspecified is checked
        /// </summary>
        /// <param name="sender">sender as An Object</param>
        /// <param name="e">EventArgs as e</param>
        private void btnCBSUnSpecify_Click(object sender, System.EventArgs e)
        {
            CheckUnspecifiedUser();
        }
        #endregion Event_btnCBSUnSpecify_Click

        #region Method_CheckUnspecifiedUser
        /// <summary>
        /// Method for Unspecified users
        /// </summary>
        private void CheckUnspecifiedUser()
        {
            try
            {
                //// Set all given checkboxes to unspecified
                this.chkCBSUCreate.CheckState = CheckState.Indeterminate;
                this.chkCBSUMaintain.CheckState = CheckState.Indeterminate;
                this.chkCBSURevise.CheckState = CheckState.Indeterminate;
                this.chkCBSURemove.CheckState = CheckState.Indeterminate;
            }
            catch
            {
            }
        }
        #endregion Method_CheckUnspecifiedUser

        #region Event_btnCBSdeselectall_Click
        /// <summary>
        /// UnCheck all the given values
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void btnCBSdeselectall_Click(object sender, System.EventArgs e)
        {
            this.checkUser();
        }
        #endregion Event_btnCBSdeselectall_Click

        #region Event_btnCBSselectall_Click

        /// <summary>
        /// Selects all the checkboxes
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void btnCBSselectall_Click(object sender, System.EventArgs e)
        {
            // Each box is first reset to Unchecked so that setting Checked is a real state change
            // that fires the handler.
            this.checkUser();
            this.chkCBSUCreate.Checked = true;
            this.chkCBSUMaintain.Checked = true;
            this.chkCBSURevise.Checked = true;
            this.chkCBSURemove.Checked = true;
        }
        #endregion Event_btnCBSselectall_Click

        #region Event_btnCBSunSp_Click
        /// <summary>
        /// On Click Unspecified Group Function Security button 
        /// </summary>
        /// <param name="sender">sendeer as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void btnCBSunSp_Click(object sender, System.EventArgs e)
        {
            this.CheckUnspecufiedGroup();
        } 
        #endregion Event_btnCBSunSp_Click

        #region Event_btnCBSDeselect_Click
        /// <summary>
        /// When the group deselect button is clicked
        /// </summary>
        /// <param name="sender">sender as an Object</param>
        /// <param name="e">EventArgs as e</param>
        private void btnCBSDeselect_Click(object sender, System.EventArgs e)
        {
            this.checkGroup();
        }
        #endregion Event_btnCBSDeselect_Click

        #region Event_xtlCBSUser_AfterFocusNode
        /// <summary>
        /// Called whenever a focus is set to a user node
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">NodeEventArgs as e</param>
        private void xtlCBSUser_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
        }
        #endregion Event_xtlCBSUser_AfterFocusNode

        #region Event_xtlCBSUser_Click

        /// <summary>
        /// Click event of xtlCBSUser treelist
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void xtlCBSUser_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.bflag)
                {
                    // This enables the same Save button that the group tab uses. The save code
                    // chooses group or user data by the selected tab index.
                    this.btnCBSSaveGrp.Enabled = this.bAdmin;

                    if (this.xtlCBSUser.Selection.Count > 0)
                    {
                        if (this.xtlCBSUser.Selection.Count == 1)
                        {
                            //// if used is selected
                            this.fcheckboxselectUSer();

                        }
                        else if (this.xtlCBSUser.Selection.Count > 1)
                        {
                            //// if multiple users are selected
                            CheckUnspecifiedMultiUserGrp();
                        }
                    }
                    else
                    {
                        //// if none is selected
                        this.checkUser();
                    }
                }
            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "Security");
                }
                catch
                {
                }
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            this.oTools.Msg();
            Cursor.Current = Cursors.Default;
        }
        #endregion Event_xtlCBSUser_Click

        #region Method_GetExistingUserSecuritySettings
        /// <summary>
        /// GetExistingUserSecuritySettings 
        /// Fetching the Existing Fields and the Security assigned.
        /// </summary>
        public void GetExistingUserSecuritySettings()
        {
            cSecurity oWkrSafetyCSecurity = null;
            DataSet oInDs = null;
            DataRow oDr = null;

            int iModuleID = -1;
            bool bCreateExecutionInput = true;
            string sLoginName = string.Empty;
            string sErrorDescription = string.Empty;

            try
            {
                //// creat obejct for cSecurity 
                oWkrSafetyCSecurity = new cSecurity(ref this.oTools);
                //// ID of the module
                iModuleID = 17;
                //// passinf the values as empty 
                sLoginName = string.Empty;

                //// Dataset to maintain input params
                oInDs = new DataSet();
                //// getting the input schema 
                if (oWkrSafetyCSecurity.GetSchemaForFetchSecurityDetails(ref oInDs, bCreateExecutionInput, 4, ref sErrorDescription) != 
                    NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(sErrorDescription);
                }

                //// Filling input params
                //// creating a new row in input_main
                oDr = oInDs.Tables["INPUT_MAIN"].NewRow();
                oDr["LOGIN_NAME"] = sLoginName;
                oDr["MODULE_ID"] = iModuleID;
                //// getting the data to inp_main table
                oInDs.Tables["INPUT_MAIN"].Rows.Add(oDr);
                oInDs.AcceptChanges();

                //// initializing dataset to get output params from methoid
                this.oDs_User_Security = new DataSet();

                ////securty details to get the data 
                if (oWkrSafetyCSecurity.GetSecurityDetails(ref oInDs, ref this.oDs_User_Security, 4, ref sErrorDescription) != 
                    NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(sErrorDescription);
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }



        }
        #endregion Method_GetExistingUserSecuritySettings

        #region Method_fcheckboxselectUSer
        /// <summary>
        /// Method checks the selected user in checkboxes
        /// </summary>
        /// <returns>Return an Integer</returns>
        public int fcheckboxselectUSer()
        {
            //// Initial error value
            int iRevertValue = -1;
            //// Error string
            string sErrorDescription = "";
            string[] soSql = new string[1];
            int create = -1;
            int preview = -1;
            int delet = -1;
            int print = -1;
            try
            {
                //// to chek whether dataset is not null
                if (this.oDs_User_Security == null || oDs_User_Security.Tables.Count.Equals(0))
                {
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4083"), 1600046, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto labelexit;
                }

                if (oDs_User_Security.Tables[0].Rows.Count.Equals(0))
                {
                    this.CheckUnspecifiedUser();
                    goto labelexit;
                }
                this.checkUser();

                // The login name is escaped with CompileSQL before it is put into the RowFilter
                // expression. The filter stays set on the shared view.
                oDs_User_Security.Tables[0].DefaultView.RowFilter = "LOGIN_NAME = '" + this.oTools.CompileSQL(this.xtlCBSUser.Selection[0]["LOGIN_NAME"].ToString().Trim()) + "'";

                DataTable oratable = new DataTable();
                oratable = oDs_User_Security.Tables[0].DefaultView.ToTable();

                if (oratable.Rows.Count > 0)
                {
                    int.TryParse(oratable.Rows[0]["CAN_ADD"].ToString(), out create);
                    int.TryParse(oratable.Rows[0]["CAN_EDIT"].ToString(), out preview);
                    int.TryParse(oratable.Rows[0]["CAN_DELETE"].ToString(), out delet);
                    int.TryParse(oratable.Rows[0]["CAN_PRINT"].ToString(), out print);
                }

                // A user who has no stored row shows as unspecified on all four rights.
                if (create.Equals(1))
                    this.chkCBSUCreate.CheckState = CheckState.Checked;
                else if ((create.Equals(2) || oratable.Rows.Count == 0))
                    this.chkCBSUCreate.CheckState = CheckState.Indeterminate;
                else if (create.Equals(0))
                    this.chkCBSUCreate.CheckState = CheckState.Unchecked;

                if (preview.Equals(1))
                    this.chkCBSUMaintain.CheckState = CheckState.Checked;
                else if ((preview.Equals(2) || oratable.Rows.Count == 0))
                    this.chkCBSUMaintain.CheckState = CheckState.Indeterminate;
                else if (preview.Equals(0))
                    this.chkCBSUMaintain.CheckState = CheckState.Unchecked;

                if (print.Equals(1))
                    this.chkCBSURevise.CheckState = CheckState.Checked;
                else if ((print.Equals(2)|| oratable.Rows.Count == 0))
                    this.chkCBSURevise.CheckState = CheckState.Indeterminate;
                else if (print.Equals(0))
                    this.chkCBSURevise.CheckState = CheckState.Unchecked;

                if (delet.Equals(1))
                    this.chkCBSURemove.CheckState = CheckState.Checked;
                else if ((delet.Equals(2) || oratable.Rows.Count == 0))
                    this.chkCBSURemove.CheckState = CheckState.Indeterminate;
                else if (delet.Equals(0))
                    this.chkCBSURemove.CheckState = CheckState.Unchecked;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iRevertValue = -1;
            }
        //// label exit
        labelexit:
            return iRevertValue;
        }
        #endregion Method_fcheckboxselectUSer

        #region Event_tpCBSUser_Click

        /// <summary>
        /// Click event for tab page
        /// </summary>
        /// <param name="sender"> sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void tpCBSUser_Click(object sender, System.EventArgs e)
        {
        }
        #endregion Event_tpCBSUser_Click

        #region Event_xtlCBSUser_SelectionChanged
        /// <summary>
        /// This event is called even when selection is changed
        /// </summary>
        /// <param name="sender">sender as an Object</param>
        /// <param name="e">EventArgs as e</param>
        private void xtlCBSUser_SelectionChanged(object sender, System.EventArgs e)
        {
            this.xtlCBSUser_Click(sender, e);
        }
        #endregion Event_xtlCBSUser_SelectionChanged

        #region Event_chkCBSCreate_CheckStateChanged
        /// <summary>
        /// Function to  Query_CreatePreview_CheckStateChanged
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void chkCBSCreate_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {
                int iRevertValue = -1;

                //// Disable save button only when every value is unspecified while several groups are selected
                if (this.chkCBSCreate.CheckState != CheckState.Indeterminate)
                    this.btnCBSSaveGrp.Enabled = this.bAdmin;
                else
                {
                    if (this.chkCBSMaintain.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSRevise.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSRemove.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    // With a single group, or none, Save stays enabled even when every right is
                    // unspecified, so the value 2 can be stored for one group.
                    if (iRevertValue == 1 || !(this.xtlCBSUserGroups.Selection.Count > 1))
                        this.btnCBSSaveGrp.Enabled = this.bAdmin;
                    else
                        this.btnCBSSaveGrp.Enabled = false;
                }
            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "chkCBSCreate_CheckStateChanged", this.Name, "Security");
                }
                catch
                {
                }
            }
        }
        #endregion Event_chkCBSCreate_CheckStateChanged

        #region Event_chkCBSMaintain_CheckStateChanged

        /// <summary>
        /// Called if state of checkbox Maintain is changed
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void chkCBSMaintain_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {
                int iRevertValue = -1;

                //// Disable save button only when every value is unspecified while several groups are selected
                if (this.chkCBSMaintain.CheckState != CheckState.Indeterminate)
                    this.btnCBSSaveGrp.Enabled = this.bAdmin;
                else
                {
                    if (this.chkCBSCreate.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSRevise.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSRemove.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (iRevertValue == 1 || !(this.xtlCBSUserGroups.Selection.Count > 1))
                        this.btnCBSSaveGrp.Enabled = this.bAdmin;
                    else
                        this.btnCBSSaveGrp.Enabled = false;
                }
            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "chkCBSMaintain_CheckStateChanged", this.Name, "Security");
                }
                catch
                {
                }
            }
        }
        #endregion Event_chkCBSMaintain_CheckStateChanged

        #region Event_chkCBSRevise_CheckStateChanged
        /// <summary>
        /// Called after checkbox value is changed
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void chkCBSRevise_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {
                int iRevertValue = -1;

                //// Disable save button only when every value is unspecified while several groups are selected
                if (this.chkCBSRevise.CheckState != CheckState.Indeterminate)
                    this.btnCBSSaveGrp.Enabled = this.bAdmin;
                else
                {
                    if (this.chkCBSCreate.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSMaintain.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSRemove.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (iRevertValue == 1 || !(this.xtlCBSUserGroups.Selection.Count > 1))
                        this.btnCBSSaveGrp.Enabled = this.bAdmin;
                    else
                        this.btnCBSSaveGrp.Enabled = false;
                }
            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "chkCBSRevise_CheckStateChanged", this.Name, "Security");
                }
                catch
                {
                }
            }
        }
        #endregion Event_chkCBSRevise_CheckStateChanged

        #region Event_chkCBSRemove_CheckStateChanged
        /// <summary>
        /// Called when state of checkbox Remove is changed
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void chkCBSRemove_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {
                int iRevertValue = -1;

                //// Disable save button only when every value is unspecified while several groups are selected
                if (this.chkCBSRemove.CheckState != CheckState.Indeterminate)
                    this.btnCBSSaveGrp.Enabled = this.bAdmin;
                else
                {
                    if (this.chkCBSCreate.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSMaintain.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSRevise.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (iRevertValue == 1 || !(this.xtlCBSUserGroups.Selection.Count > 1))
                        this.btnCBSSaveGrp.Enabled = this.bAdmin;
                    else
                        this.btnCBSSaveGrp.Enabled = false;
                }
            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "chkCBSRemove_CheckStateChanged", this.Name, "Security");
                }
                catch
                {
                }
            }
        }
        #endregion Event_chkCBSRemove_CheckStateChanged

        #region Event_chkCBSUCreate_CheckStateChanged
        /// <summary>
        /// This method  Query_UserCreateSec_CheckStateChanged
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void chkCBSUCreate_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {
                int iRevertValue = -1;

                //// Disable save button only when every value is unspecified while several users are selected
                if (this.chkCBSUCreate.CheckState != CheckState.Indeterminate)
                    this.btnCBSSaveGrp.Enabled = this.bAdmin;
                else
                {
                    if (this.chkCBSUMaintain.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSURevise.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSURemove.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    // This is the same rule as on the group tab, counted against the user
                    // selection.
                    if (iRevertValue == 1 || !(this.xtlCBSUser.Selection.Count > 1))
                        this.btnCBSSaveGrp.Enabled = this.bAdmin;
                    else
                        this.btnCBSSaveGrp.Enabled = false;
                }
            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "chkCBSUCreate_CheckStateChanged", this.Name, "Security");
                }
                catch
                {
                }
            }
        }
        #endregion Event_chkCBSUCreate_CheckStateChanged

        #region Event_chkCBSUMaintain_CheckStateChanged
        /// <summary>
        /// chkCBSUMaintain_CheckStateChanged
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void chkCBSUMaintain_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {
                int iRevertValue = -1;

                //// Disable save button only when every value is unspecified while several users are selected
                if (this.chkCBSUMaintain.CheckState != CheckState.Indeterminate)
                    this.btnCBSSaveGrp.Enabled = this.bAdmin;
                else
                {
                    if (this.chkCBSUCreate.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSURevise.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSURemove.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (iRevertValue == 1 || !(this.xtlCBSUser.Selection.Count > 1))
                        this.btnCBSSaveGrp.Enabled = this.bAdmin;
                    else
                        this.btnCBSSaveGrp.Enabled = false;
                }
            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "chkCBSUMaintain_CheckStateChanged", this.Name, "Security");
                }
                catch
                {
                }
            }
        }
        #endregion Event_chkCBSUMaintain_CheckStateChanged

        #region Event_chkCBSURevise_CheckStateChanged
        /// <summary>
        /// chkCBSURevise_CheckStateChanged
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void chkCBSURevise_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {
                int iRevertValue = -1;

                //// Disable save button only when every value is unspecified while several users are selected
                if (this.chkCBSURevise.CheckState != CheckState.Indeterminate)
                    this.btnCBSSaveGrp.Enabled = this.bAdmin;
                else
                {
                    if (this.chkCBSUCreate.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSUMaintain.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSURemove.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (iRevertValue == 1 || !(this.xtlCBSUser.Selection.Count > 1))
                        this.btnCBSSaveGrp.Enabled = this.bAdmin;
                    else
                        this.btnCBSSaveGrp.Enabled = false;
                }
            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "chkCBSRUevise_CheckStateChanged", this.Name, "Security");
                }
                catch
                {
                }
            }
        }
        #endregion Event_chkCBSURevise_CheckStateChanged

        #region Event_chkCBSURemove_CheckStateChanged
        /// <summary>
        /// chkCBSURemove_CheckStateChanged
        /// </summary>
        /// <param name="sender">sender as Object</param>
        /// <param name="e">EventArgs as e</param>
        private void chkCBSURemove_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {
                int iRevertValue = -1;

                //// Disable save button only when every value is unspecified while several users are selected
                if (this.chkCBSURemove.CheckState != CheckState.Indeterminate)
                    this.btnCBSSaveGrp.Enabled = this.bAdmin;
                else
                {
                    if (this.chkCBSUCreate.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSUMaintain.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (this.chkCBSURevise.CheckState != CheckState.Indeterminate)
                        iRevertValue = 1;
                    if (iRevertValue == 1 || !(this.xtlCBSUser.Selection.Count > 1))
                        this.btnCBSSaveGrp.Enabled = this.bAdmin;
                    else
                        this.btnCBSSaveGrp.Enabled = false;
                }
            }
            catch (Exception err)
            {
                try
                {
                    this.oTools.ErrorLog(err.ToString(), err.Message, "chkCBSURemove_CheckStateChanged", this.Name, "Security");
                }
                catch
                {
                }
            }
        }

        #endregion Event_chkCBSURemove_CheckStateChanged
    }
}
