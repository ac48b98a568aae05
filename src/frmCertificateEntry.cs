/*
 * A dialog that validates and saves one certificate type, then mirrors the saved values into the
 * DataRow the caller passed in. Load fills the fields from that row when editing. Browse and
 * Remove change only the pending template held in the form's fields, and nothing reaches the
 * database until OK. OK checks that a code and a name are filled in. SaveCertificate then rejects
 * duplicates, stores a picked template file, inserts or updates the master row, and only then
 * writes to the caller's row.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using WMsg;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// Adds or edits one certificate type of CBS_CERTIFICATES_MSTR: its code, name, what it applies
    /// to (CERT_ITEM_TYPE 0 items, 1 groups, 2 both) and its template file, kept by FileManager
    /// (TEMPLATE_FILE_TYPE 1 an Excel, 0 a Word template). The caller's row gets the saved values;
    /// its CERT_ID is filled only when the save succeeded, which is what frmCertificationMaster
    /// tests after the dialog.
    /// </summary>
    public partial class frmCertificateEntry : Form
    {
        Shared.Tools oTools;
        Action eAction;
        DataRow oDataRow;
        DataSet oDsCertificates;
        /// <summary>
        /// Stays 0 until an edit loads the row's id or an add gets a new one. The duplicate check
        /// leaves out the certificate with this id.
        /// </summary>
        int iCertId = 0;
        // The stored template of the certificate (0: none) and a file picked to replace it.
        int iTemplateFileID = 0;
        /// <summary>
        /// 1 when the template is an Excel file, 0 otherwise; it keeps the loaded value when no new
        /// file is picked.
        /// </summary>
        int iTemplateFileType = 0;
        /// <summary>
        /// The full path of a newly picked file. Empty means the stored template, if any, is kept
        /// as it is.
        /// </summary>
        string sTemplatePath = string.Empty;

        public frmCertificateEntry(ref Shared.Tools roTools, Action eAction, ref DataRow roDataRow, DataSet oDsCertificates)
        {
            InitializeComponent();
            oTools = roTools;
            this.eAction = eAction;
            oDataRow = roDataRow;
            this.oDsCertificates = oDsCertificates;
        }

        private void frmCertificateEntry_Load(object sender, EventArgs e)
        {
            try
            {
                // The default for Add is the first entry, type 0. An edit keeps this default when
                // the stored CERT_ITEM_TYPE is outside the list.
                cmbItemType.SelectedIndex = 0;
                if (eAction == Action.Edit)
                {
                    iCertId = ToInt(oDataRow["CERT_ID"]);
                    txtCode.Text = oDataRow["CERT_CODE"].ToString();
                    txtName.Text = oDataRow["CERT_NAME"].ToString();
                    int iItemType = ToInt(oDataRow["CERT_ITEM_TYPE"]);
                    if (iItemType >= 0 && iItemType < cmbItemType.Items.Count) cmbItemType.SelectedIndex = iItemType;
                    iTemplateFileID = ToInt(oDataRow["TEMPLATE_FILE_ID"]);
                    iTemplateFileType = ToInt(oDataRow["TEMPLATE_FILE_TYPE"]);
                    // Only a stored file id above 0 shows its original file name.
                    if (iTemplateFileID > 0) txtTemplate.Text = oDataRow["ORIGINAL_F_NAME"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>A column's value as a number; NULL (no template, no type) gives 0.</summary>
        static int ToInt(object oValue)
        {
            int iValue;
            // Convert.ToString of DBNull gives an empty string, which fails to parse, so NULL
            // becomes 0, while "12" gives 12.
            return int.TryParse(Convert.ToString(oValue), out iValue) ? iValue : 0;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog oDialog = new OpenFileDialog();
                oDialog.CheckFileExists = true;
                oDialog.Multiselect = false;
                // The label names .xls and .doc, but the pattern also accepts .xlsx and .docx.
                oDialog.Filter = "Certificate templates (*.xls;*.doc)|*.xls;*.xlsx;*.doc;*.docx";
                if (oDialog.ShowDialog() == DialogResult.OK)
                {
                    // Only the path is kept; the file is read when the certificate is saved, not
                    // now.
                    sTemplatePath = oDialog.FileName;
                    txtTemplate.Text = Path.GetFileName(sTemplatePath);
                }
                oDialog.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnRemoveTemplate_Click(object sender, EventArgs e)
        {
            // The certificate loses its template when saved; the stored file itself stays.
            sTemplatePath = string.Empty;
            iTemplateFileID = 0;
            txtTemplate.Text = string.Empty;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                // A validation failure goes through the catch below: the message is shown and
                // logged, and the dialog stays open.
                if (txtCode.Text.Trim().Length == 0) throw new Exception("Enter certificate code.");
                if (txtName.Text.Trim().Length == 0) throw new Exception("Enter certificate name.");
                if (SaveCertificate(ref sErr) < 0) throw new Exception(sErr);

                MessageBox.Show(MsgManager.GetMessage(eAction == Action.Add ? "M_574" : "M_576"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // A logging failure is swallowed, so it cannot replace the message the user has
                // already seen.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnOk_Click", this.Name, "CBS");
                }
                catch { }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Refuses a code or a name that another certificate has, stores a newly picked template,
        /// writes the certificate and brings the caller's row up to date. 1, or -1 with rsErr.
        /// </summary>
        private int SaveCertificate(ref string rsErr)
        {
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            try
            {
                string sCode = txtCode.Text.Trim();
                string sName = txtName.Text.Trim();
                // COALESCE turns the sums into 0 when no other certificate exists, and one query
                // gives both counts. For example, editing certificate 7 without changing its code
                // gives CODES 0, since CERT_ID<>7 leaves out its own row.
                if (oTools.GetData("SELECT COALESCE(SUM(CASE WHEN CERT_CODE=@p0 THEN 1 ELSE 0 END),0) AS CODES, COALESCE(SUM(CASE WHEN CERT_NAME=@p1 THEN 1 ELSE 0 END),0) AS NAMES " +
                                   "FROM CBS_CERTIFICATES_MSTR WHERE CERT_ID<>@p2", ref oDs, ref sErr, sCode, sName, iCertId) < 0)
                    throw new Exception(sErr);
                if (Convert.ToInt32(oDs.Tables[0].Rows[0]["CODES"]) > 0) throw new Exception("Certificate code already exists.");
                if (Convert.ToInt32(oDs.Tables[0].Rows[0]["NAMES"]) > 0) throw new Exception("Certificate name already exists.");

                // The template file is stored before the certificate row is written, so its new id
                // can go into TEMPLATE_FILE_ID.
                if (sTemplatePath != string.Empty)
                {
                    FileManager.FileManager oFile = new FileManager.FileManager(ref oTools);
                    int iFileID = 0;
                    if (oFile.Save(ref iFileID, sTemplatePath, ref sErr, false, Shared.NucleusEnumerators.Document.DocumentType.FILE) < 1)
                        throw new Exception(sErr);
                    iTemplateFileID = iFileID;
                    string sExt = Path.GetExtension(sTemplatePath).ToLower();
                    // StartsWith maps both .xls and .xlsx to 1, while .doc and .docx give 0.
                    iTemplateFileType = sExt.StartsWith(".xls") ? 1 : 0;
                }
                // A missing template is stored as NULL, not as 0.
                object oFileID = iTemplateFileID > 0 ? (object)iTemplateFileID : DBNull.Value;

                if (eAction == Action.Add)
                {
                    int iNewId = 0;
                    // The new id comes from the NEXT_CERT_ID counter in CBS_COUNTERS, read before
                    // the insert.
                    if (oTools.GetNextID("NEXT_CERT_ID", "CBS_COUNTERS", ref iNewId, ref sErr) < 0) throw new Exception(sErr);
                    if (oTools.GetData("INSERT INTO CBS_CERTIFICATES_MSTR (CERT_ID,CERT_CODE,CERT_NAME,TEMPLATE_FILE_ID,TEMPLATE_FILE_TYPE,CERT_ITEM_TYPE,LAST_EDITED_BY,LAST_EDITED_ON) " +
                                       "VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,NOW())", ref oDs, ref sErr,
                                       iNewId, sCode, sName, oFileID, iTemplateFileType, cmbItemType.SelectedIndex, oTools.LoginName) < 0)
                        throw new Exception(sErr);
                    // iCertId is set only after the insert has worked.
                    iCertId = iNewId;
                }
                else
                {
                    if (oTools.GetData("UPDATE CBS_CERTIFICATES_MSTR SET CERT_CODE=@p1,CERT_NAME=@p2,TEMPLATE_FILE_ID=@p3,TEMPLATE_FILE_TYPE=@p4,CERT_ITEM_TYPE=@p5,LAST_EDITED_BY=@p6,LAST_EDITED_ON=NOW() " +
                                       "WHERE CERT_ID=@p0", ref oDs, ref sErr,
                                       iCertId, sCode, sName, oFileID, iTemplateFileType, cmbItemType.SelectedIndex, oTools.LoginName) < 0)
                        throw new Exception(sErr);
                }

                // The caller's row is changed only after every database step has succeeded, so a
                // failed save leaves the row as it was.
                oDataRow["CERT_CODE"] = sCode;
                oDataRow["CERT_NAME"] = sName;
                oDataRow["CERT_ITEM_TYPE"] = cmbItemType.SelectedIndex;
                // TYPE holds the list text shown for CERT_ITEM_TYPE.
                oDataRow["TYPE"] = cmbItemType.Text;
                oDataRow["TEMPLATE_FILE_ID"] = oFileID;
                oDataRow["TEMPLATE_FILE_TYPE"] = iTemplateFileType;
                // The name shown in the text box: either the picked file's name without its
                // folders, or the name loaded with the row.
                oDataRow["ORIGINAL_F_NAME"] = iTemplateFileID > 0 ? (object)txtTemplate.Text : DBNull.Value;
                oDataRow["CERT_ID"] = iCertId;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
    }
}
