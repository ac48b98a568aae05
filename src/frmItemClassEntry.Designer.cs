namespace CertificationBreakdownStructure
{
    partial class frmItemClassEntry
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmItemClassEntry));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblImagePath = new System.Windows.Forms.Label();
            this.imgClass = new System.Windows.Forms.PictureBox();
            this.linkLabelRemoveIcon = new System.Windows.Forms.LinkLabel();
            this.linkLabelSetIcon = new System.Windows.Forms.LinkLabel();
            this.txtClassName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.toolTip2 = new System.Windows.Forms.ToolTip();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgClass)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblImagePath);
            this.groupBox1.Controls.Add(this.imgClass);
            this.groupBox1.Controls.Add(this.linkLabelRemoveIcon);
            this.groupBox1.Controls.Add(this.linkLabelSetIcon);
            this.groupBox1.Controls.Add(this.txtClassName);
            this.groupBox1.Controls.Add(this.label3);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lblImagePath
            // 
            resources.ApplyResources(this.lblImagePath, "lblImagePath");
            this.lblImagePath.Name = "lblImagePath";
            // 
            // imgClass
            // 
            resources.ApplyResources(this.imgClass, "imgClass");
            this.imgClass.Name = "imgClass";
            this.imgClass.TabStop = false;
            // 
            // linkLabelRemoveIcon
            // 
            resources.ApplyResources(this.linkLabelRemoveIcon, "linkLabelRemoveIcon");
            this.linkLabelRemoveIcon.Name = "linkLabelRemoveIcon";
            this.linkLabelRemoveIcon.TabStop = true;
            this.linkLabelRemoveIcon.Click += new System.EventHandler(this.linkLabelRemoveIcon_Click);
            // 
            // linkLabelSetIcon
            // 
            resources.ApplyResources(this.linkLabelSetIcon, "linkLabelSetIcon");
            this.linkLabelSetIcon.Name = "linkLabelSetIcon";
            this.linkLabelSetIcon.TabStop = true;
            this.linkLabelSetIcon.Click += new System.EventHandler(this.linkLabelSetIcon_Click);
            // 
            // txtClassName
            // 
            resources.ApplyResources(this.txtClassName, "txtClassName");
            this.txtClassName.Name = "txtClassName";
            this.toolTip2.SetToolTip(this.txtClassName, resources.GetString("txtClassName.ToolTip"));
            this.txtClassName.TextChanged += new System.EventHandler(this.txtClassName_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnOk, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // frmItemClassEntry
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmItemClassEntry";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmItemClassEntry_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgClass)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblImagePath;
        private System.Windows.Forms.PictureBox imgClass;
        private System.Windows.Forms.LinkLabel linkLabelRemoveIcon;
        private System.Windows.Forms.LinkLabel linkLabelSetIcon;
        private System.Windows.Forms.TextBox txtClassName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ToolTip toolTip2;
    }
}
