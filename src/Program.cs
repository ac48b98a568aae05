/*
 * Starts the application with a single Tools session and opens the screen that the first
 * command-line argument names. CreateScreen maps the arguments to a form. ControlSettingsHost
 * wraps the control settings form as a child with OK and Cancel buttons, and on OK it runs that
 * form's statements through the same Tools session.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// The host's part: the session from App.config, and the screen that the arguments name.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The dialogs these screens show, such as the save dialog of the dossier export, need a
        /// single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Shared.Tools oTools = new Shared.Tools();
            // The whole run is the one form that CreateScreen returns. An exception from
            // CreateScreen, such as an unknown screen name, ends Main before any window opens.
            Application.Run(CreateScreen(ref oTools, args));
        }

        /// <summary>
        /// No argument: the main window for a new CBS; a number: that CBS; else a master screen by name.
        /// </summary>
        public static Form CreateScreen(ref Shared.Tools oTools, string[] args)
        {
            int iCBSId;
            if (args.Length == 0) return new frmCBSMain(ref oTools);
            if (int.TryParse(args[0], out iCBSId)) return new frmCBSMain(ref oTools, iCBSId);
            // Names compare without case, so Certificates and certificates open the same screen.
            switch (args[0].ToLowerInvariant())
            {
                case "itemclasses": return new frmItemClassMaster(ref oTools);
                case "classifications": return new frmCBSClassCharLinkList(ref oTools);
                case "characteristics": return new frmItemCharList(ref oTools);
                case "certificates": return new frmCertificationMaster(ref oTools);
                case "controlsettings": return new ControlSettingsHost(ref oTools);
                case "functionalsecurity": return new frmCBSFunctionalSecurity(ref oTools);
                // Needs two more integer arguments; when they are missing or are not numbers, the
                // array index or int.Parse throws.
                case "refitemsearch": return new frmRefItemSearch(ref oTools, int.Parse(args[1]), int.Parse(args[2]));
            }
            throw new ArgumentException("Unknown screen: " + args[0]);
        }
    }

    /// <summary>
    /// The host's settings window around frmCRMSControlSettings, which has no save button of its own:
    /// OK runs the statements that the form's GetQueryForExecution returns, Cancel leaves them.
    /// </summary>
    public class ControlSettingsHost : Form
    {
        Shared.Tools oTools;
        public readonly frmCRMSControlSettings Settings;
        public readonly Button btnOK = new Button { Text = "OK" }, btnCancel = new Button { Text = "Cancel" };

        public ControlSettingsHost(ref Shared.Tools roTools)
        {
            oTools = roTools;
            Settings = new frmCRMSControlSettings(ref roTools);
            // Taken before the form is docked, so the host's client area can be the settings
            // form's own size plus the button strip.
            System.Drawing.Size oSize = Settings.ClientSize;
            Settings.TopLevel = false;
            Settings.FormBorderStyle = FormBorderStyle.None;
            Settings.Dock = DockStyle.Fill;
            Settings.Visible = true;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            // With right-to-left flow, the first control added, Cancel, sits at the right edge and
            // OK sits to its left.
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOK);
            Controls.Add(Settings);
            // The panel, added last, is docked first and takes the bottom strip; the Fill control
            // gets the rest.
            Controls.Add(pnlButtons);
            Text = Settings.Text;
            ClientSize = new System.Drawing.Size(oSize.Width, oSize.Height + pnlButtons.Height);
            MaximizeBox = MinimizeBox = false;
            // Enter clicks OK and Escape clicks Cancel.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            btnOK.Click += btnOK_Click;
            btnCancel.Click += (s, e) => Close();
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            ArrayList oSql = new ArrayList();
            string sErr = "";
            string[] saResult = null;
            // When GetQueryForExecution fails, nothing is executed. Either failure shows sErr and
            // leaves the window open, so the user can try again or cancel.
            if (Settings.GetQueryForExecution(ref oSql, ref sErr) != 1
                || oTools.ExecuteSQL(oTools.Native, (string[])oSql.ToArray(typeof(string)), ref saResult, ref sErr) != 1)
            {
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // DialogResult is set to OK only after the statements ran, so a caller of ShowDialog
            // can tell a saved close from Cancel.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
