// Stands in for the suite's utilities (Utilities): document viewing and ids, the help grid and the user details dialogs.
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using StandIn;

namespace Utilities
{
    public class Tools
    {
        /// <summary>Status of a certificate job (CERT_STATUS): 2 is closed (attached).</summary>
        public enum JobStatus { Open = 0, Closed = 2 }
    }

    public class DocumentTools
    {
        Shared.Tools oTools;

        public DocumentTools(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>Copies a stored file (FILE_INDEX) to the temp folder under its original name and hands it to the system's viewer. 1, or -1 with rsErr.</summary>
        public int View_File(int iFileID, ref string rsErr)
        {
            try
            {
                FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);
                string sName = string.Empty;
                if (oFM.StoredPath(iFileID, ref sName) == null) throw new Exception("File " + iFileID + " is not in the file store.");
                string sDir = Path.Combine(Path.GetTempPath(), "FileView", iFileID.ToString());
                string sDest = Path.Combine(sDir, sName == string.Empty ? iFileID.ToString() : sName);
                if (oFM.Copy(iFileID, sDest, ref rsErr) != 1) return -1;
                Open(sDest);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Opens a file with the system's viewer (xdg-open outside Windows).</summary>
        internal static void Open(string sPath)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX)
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + sPath + "\"") { UseShellExecute = false });
            else
                Process.Start(sPath);
        }

        /// <summary>The next DOC_INFO id (CONFIG_DOC.NEXT_IDOC_ID). 1, or -1 with rsErr.</summary>
        public int Get_NextDocumentObjectID(ref int riDocID, ref string rsErr)
        {
            return oTools.GetNextID("NEXT_IDOC_ID", "CONFIG_DOC", ref riDocID, ref rsErr) == 1 ? 1 : -1;
        }
    }

    /// <summary>A read-only grid of the first table of a DataSet, with a caption; the key column is not shown.</summary>
    public class frmHelpGrid : Form
    {
        DataGridView dgvHelp = new DataGridView();

        public frmHelpGrid(string sCaption, DataSet oDs, string sKeyColumn)
        {
            Text = sCaption;
            Name = "frmHelpGrid";
            Size = new Size(560, 360);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            dgvHelp.Name = "dgvHelp";
            dgvHelp.Dock = DockStyle.Fill;
            dgvHelp.ReadOnly = true;
            dgvHelp.AllowUserToAddRows = false;
            dgvHelp.AllowUserToDeleteRows = false;
            dgvHelp.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvHelp.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            if (oDs != null && oDs.Tables.Count > 0) dgvHelp.DataSource = oDs.Tables[0];
            dgvHelp.DataBindingComplete += delegate
            {
                if (sKeyColumn != null && dgvHelp.Columns.Contains(sKeyColumn)) dgvHelp.Columns[sKeyColumn].Visible = false;
            };
            Button btnClose = new Button();
            btnClose.Name = "btnClose";
            btnClose.Text = "Close";
            btnClose.Dock = DockStyle.Bottom;
            btnClose.DialogResult = DialogResult.Cancel;
            CancelButton = btnClose;
            Controls.Add(dgvHelp);
            Controls.Add(btnClose);
        }
    }

    /// <summary>The USER_MSTR row of a login, one field per line.</summary>
    public class frmBasicDetails : Form
    {
        DataGridView dgvDetails = new DataGridView();

        public frmBasicDetails(ref Shared.Tools roTools, string sLoginName)
        {
            Text = "User details - " + sLoginName;
            Name = "frmBasicDetails";
            Size = new Size(460, 360);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            DataTable oDetails = new DataTable("Details");
            oDetails.Columns.Add("Field", typeof(string));
            oDetails.Columns.Add("Value", typeof(string));
            try
            {
                DataTable oDt = Db.Query(roTools, "SELECT * FROM USER_MSTR WHERE LOGIN_NAME=@p0", sLoginName);
                if (oDt.Rows.Count == 0) oDetails.Rows.Add("LOGIN_NAME", sLoginName + " (not found)");
                else
                    foreach (DataColumn oCol in oDt.Columns)
                        oDetails.Rows.Add(oCol.ColumnName, oDt.Rows[0][oCol].ToString());
            }
            catch (Exception ex)
            {
                oDetails.Rows.Add("Error", ex.Message);
            }
            dgvDetails.Name = "dgvDetails";
            dgvDetails.Dock = DockStyle.Fill;
            dgvDetails.ReadOnly = true;
            dgvDetails.AllowUserToAddRows = false;
            dgvDetails.RowHeadersVisible = false;
            dgvDetails.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvDetails.DataSource = oDetails;
            Button btnClose = new Button();
            btnClose.Name = "btnClose";
            btnClose.Text = "Close";
            btnClose.Dock = DockStyle.Bottom;
            btnClose.DialogResult = DialogResult.Cancel;
            CancelButton = btnClose;
            Controls.Add(dgvDetails);
            Controls.Add(btnClose);
        }
    }
}
