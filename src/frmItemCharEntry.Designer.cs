using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace CertificationBreakdownStructure
{
    partial class frmItemCharEntry
    {
        private IContainer components = null;

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbDataType;
        private System.Windows.Forms.TextBox txt_ICHAR_NAME;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown spinSize;
        private System.Windows.Forms.NumericUpDown spinDecimal;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmItemCharEntry));
        this.btnOk = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.cmbDataType = new System.Windows.Forms.ComboBox();
        this.txt_ICHAR_NAME = new System.Windows.Forms.TextBox();
        this.label2 = new System.Windows.Forms.Label();
        this.spinSize = new System.Windows.Forms.NumericUpDown();
        this.spinDecimal = new System.Windows.Forms.NumericUpDown();
        this.label3 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        ((System.ComponentModel.ISupportInitialize)(this.spinSize)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.spinDecimal)).BeginInit();
        this.groupBox1.SuspendLayout();
        this.SuspendLayout();
        // 
        // btnOk
        // 
        resources.ApplyResources(this.btnOk, "btnOk");
        this.btnOk.Name = "btnOk";
        this.btnOk.UseVisualStyleBackColor = true;
        this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
        // 
        // btnCancel
        // 
        resources.ApplyResources(this.btnCancel, "btnCancel");
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // label1
        // 
        resources.ApplyResources(this.label1, "label1");
        this.label1.Name = "label1";
        // 
        // cmbDataType
        // 
        this.cmbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbDataType.FormattingEnabled = true;
        this.cmbDataType.Items.AddRange(new object[] {
            resources.GetString("cmbDataType.Items"),
            resources.GetString("cmbDataType.Items1")});
        resources.ApplyResources(this.cmbDataType, "cmbDataType");
        this.cmbDataType.Name = "cmbDataType";
        this.cmbDataType.SelectedIndexChanged += new System.EventHandler(this.cmbDataType_SelectedIndexChanged);
        // 
        // txt_ICHAR_NAME
        // 
        resources.ApplyResources(this.txt_ICHAR_NAME, "txt_ICHAR_NAME");
        this.txt_ICHAR_NAME.Name = "txt_ICHAR_NAME";
        // 
        // label2
        // 
        resources.ApplyResources(this.label2, "label2");
        this.label2.Name = "label2";
        this.label2.Click += new System.EventHandler(this.label2_Click);
        // 
        // spinSize
        // 
        resources.ApplyResources(this.spinSize, "spinSize");
        this.spinSize.Maximum = new decimal(new int[] {
            128,
            0,
            0,
            0});
        this.spinSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        this.spinSize.Name = "spinSize";
        this.spinSize.Value = new decimal(new int[] {
            64,
            0,
            0,
            0});
        // 
        // spinDecimal
        // 
        resources.ApplyResources(this.spinDecimal, "spinDecimal");
        this.spinDecimal.Maximum = new decimal(new int[] {
            38,
            0,
            0,
            0});
        this.spinDecimal.Name = "spinDecimal";
        // 
        // label3
        // 
        resources.ApplyResources(this.label3, "label3");
        this.label3.Name = "label3";
        // 
        // label4
        // 
        resources.ApplyResources(this.label4, "label4");
        this.label4.Name = "label4";
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.cmbDataType);
        this.groupBox1.Controls.Add(this.btnCancel);
        this.groupBox1.Controls.Add(this.btnOk);
        this.groupBox1.Controls.Add(this.label3);
        this.groupBox1.Controls.Add(this.label4);
        this.groupBox1.Controls.Add(this.spinDecimal);
        this.groupBox1.Controls.Add(this.label1);
        this.groupBox1.Controls.Add(this.spinSize);
        this.groupBox1.Controls.Add(this.txt_ICHAR_NAME);
        this.groupBox1.Controls.Add(this.label2);
        resources.ApplyResources(this.groupBox1, "groupBox1");
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.TabStop = false;
        // 
        // frmItemCharEntry
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.groupBox1);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmItemCharEntry";
        this.ShowInTaskbar = false;
        this.Load += new System.EventHandler(this.frmItemCharEntry_Load);
        ((System.ComponentModel.ISupportInitialize)(this.spinSize)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.spinDecimal)).EndInit();
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.ResumeLayout(false);
    }
        #endregion
    }
}
