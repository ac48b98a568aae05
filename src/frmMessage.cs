/*
 * Builds a fixed-size dialog in code: a label fills the window with the attach counts and folders,
 * and an OK button below it closes the dialog with DialogResult.OK.
 */
using System.Windows.Forms;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// Reports a certificate attach run: how many files were accepted and rejected, and the folders
    /// that hold each kind.
    /// </summary>
    public class frmMessage : Form
    {
        public frmMessage(Shared.Tools oTools, int iAccepted, int iRejected, string sAcceptedFolder, string sRejectedFolder, Tools.MessageFrom eFrom)
        {
            Label lblMessage = new Label();
            Button btnOK = new Button();
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.Padding = new Padding(10);
            // Any eFrom other than BulkAttach is labelled a dossier attach; with 3 accepted, the
            // text shows "Files attached: 3" and the accepted folder on the next line.
            lblMessage.Text = (eFrom == Tools.MessageFrom.BulkAttach ? "Bulk attach" : "Dossier attach") + " finished.\n\n"
                + "Files attached: " + iAccepted + "\n" + sAcceptedFolder + "\n\n"
                + "Files rejected: " + iRejected + "\n" + sRejectedFolder;
            btnOK.Text = "OK";
            btnOK.Dock = DockStyle.Bottom;
            btnOK.DialogResult = DialogResult.OK;
            Controls.Add(lblMessage);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            ClientSize = new System.Drawing.Size(420, 220);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Text = oTools.ApplicationName;
        }
    }
}
