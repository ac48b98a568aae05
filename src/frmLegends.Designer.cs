namespace CertificationBreakdownStructure
{
    partial class frmLegends
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lvLegends = new System.Windows.Forms.ListView();
            this.chSymbol = new System.Windows.Forms.ColumnHeader();
            this.chMeaning = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            this.chSymbol.Text = "Symbol";
            this.chSymbol.Width = 150;
            this.chMeaning.Text = "Meaning";
            this.chMeaning.Width = 260;
            this.lvLegends.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chSymbol, this.chMeaning });
            this.lvLegends.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLegends.FullRowSelect = true;
            this.lvLegends.Name = "lvLegends";
            this.lvLegends.View = System.Windows.Forms.View.Details;
            this.ClientSize = new System.Drawing.Size(430, 180);
            this.Controls.Add(this.lvLegends);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmLegends";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Legend";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView lvLegends;
        private System.Windows.Forms.ColumnHeader chSymbol;
        private System.Windows.Forms.ColumnHeader chMeaning;
    }
}
