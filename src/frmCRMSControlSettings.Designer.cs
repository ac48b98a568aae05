namespace CertificationBreakdownStructure
{
    partial class frmCRMSControlSettings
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCRMSControlSettings));
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.btnBrowseNumGen = new System.Windows.Forms.Button();
            this.txtCBSNumGen = new System.Windows.Forms.TextBox();
            this.btnRemCBSGen = new System.Windows.Forms.Button();
            this.btnCBSGen = new System.Windows.Forms.Button();
            this.txtCBSGenealogy = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.btnBrowseNumGen);
            this.panel1.Controls.Add(this.txtCBSNumGen);
            this.panel1.Controls.Add(this.btnRemCBSGen);
            this.panel1.Controls.Add(this.btnCBSGen);
            this.panel1.Controls.Add(this.txtCBSGenealogy);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnBrowseNumGen
            // 
            resources.ApplyResources(this.btnBrowseNumGen, "btnBrowseNumGen");
            this.btnBrowseNumGen.Name = "btnBrowseNumGen";
            this.btnBrowseNumGen.Click += new System.EventHandler(this.btnBrowseNumGen_Click);
            // 
            // txtCBSNumGen
            // 
            resources.ApplyResources(this.txtCBSNumGen, "txtCBSNumGen");
            this.txtCBSNumGen.Name = "txtCBSNumGen";
            this.txtCBSNumGen.ReadOnly = true;
            // 
            // btnRemCBSGen
            // 
            resources.ApplyResources(this.btnRemCBSGen, "btnRemCBSGen");
            this.btnRemCBSGen.Name = "btnRemCBSGen";
            this.btnRemCBSGen.Click += new System.EventHandler(this.btnRemCBSGen_Click);
            // 
            // btnCBSGen
            // 
            resources.ApplyResources(this.btnCBSGen, "btnCBSGen");
            this.btnCBSGen.Name = "btnCBSGen";
            this.btnCBSGen.Click += new System.EventHandler(this.btnCBSGen_Click);
            // 
            // txtCBSGenealogy
            // 
            resources.ApplyResources(this.txtCBSGenealogy, "txtCBSGenealogy");
            this.txtCBSGenealogy.Name = "txtCBSGenealogy";
            this.txtCBSGenealogy.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // frmCRMSControlSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "frmCRMSControlSettings";
            this.Load += new System.EventHandler(this.frmCRMSControlSettings_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnRemCBSGen;
        private System.Windows.Forms.Button btnCBSGen;
        private System.Windows.Forms.TextBox txtCBSGenealogy;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnBrowseNumGen;
        private System.Windows.Forms.TextBox txtCBSNumGen;
    }
}
