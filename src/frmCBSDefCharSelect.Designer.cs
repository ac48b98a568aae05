using System;
using WMsg;
using System.Windows.Forms;
using System.Data;
using Shared;
using Utilities;

namespace CertificationBreakdownStructure
{
	partial class frmCBSDefCharSelect
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCBSDefCharSelect));
            this.grdDefCharSelect = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ICHAR_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.pnlforBtns = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.pnlGrid = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.grdDefCharSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.pnlforBtns.SuspendLayout();
            this.pnlGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdDefCharSelect
            // 
            resources.ApplyResources(this.grdDefCharSelect, "grdDefCharSelect");
            this.grdDefCharSelect.MainView = this.gridView1;
            this.grdDefCharSelect.Name = "grdDefCharSelect";
            this.grdDefCharSelect.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.grdDefCharSelect.DoubleClick += new System.EventHandler(this.grdDefCharSelect_DoubleClick);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.NAME,
            this.ICHAR_ID});
            this.gridView1.GridControl = this.grdDefCharSelect;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // NAME
            // 
            resources.ApplyResources(this.NAME, "NAME");
            this.NAME.FieldName = "ICHAR_NAME";
            this.NAME.Name = "NAME";
            this.NAME.OptionsColumn.AllowEdit = false;
            this.NAME.OptionsColumn.AllowFocus = false;
            this.NAME.OptionsColumn.AllowMove = false;
            this.NAME.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ICHAR_ID
            // 
            resources.ApplyResources(this.ICHAR_ID, "ICHAR_ID");
            this.ICHAR_ID.FieldName = "ICHAR_ID";
            this.ICHAR_ID.Name = "ICHAR_ID";
            // 
            // pnlforBtns
            // 
            this.pnlforBtns.Controls.Add(this.button2);
            this.pnlforBtns.Controls.Add(this.btnSelect);
            resources.ApplyResources(this.pnlforBtns, "pnlforBtns");
            this.pnlforBtns.Name = "pnlforBtns";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // pnlGrid
            // 
            this.pnlGrid.Controls.Add(this.grdDefCharSelect);
            resources.ApplyResources(this.pnlGrid, "pnlGrid");
            this.pnlGrid.Name = "pnlGrid";
            // 
            // frmCBSDefCharSelect
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlGrid);
            this.Controls.Add(this.pnlforBtns);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCBSDefCharSelect";
            this.Load += new System.EventHandler(this.frmCBSDefCharSelect_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdDefCharSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.pnlforBtns.ResumeLayout(false);
            this.pnlGrid.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraGrid.GridControl grdDefCharSelect;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Columns.GridColumn NAME;
		private DevExpress.XtraGrid.Columns.GridColumn ICHAR_ID;
		private Panel pnlforBtns;
		private Button button2;
		private Button btnSelect;
		public DataRow[] oRow = null;
		public int imaxvalue = 0;
		private DataSet dsCharDetails = null;
		Shared.Tools  oTools;
		private int itmClassId = 0;
        private Panel pnlGrid;
	}
}
