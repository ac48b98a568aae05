using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// Prints the certificates ticked in a print tree (Tools.Get_Cert_Print_Details). Each ticked
    /// leaf (LAST_LEVEL 1) is filled from its template into the chosen folder by CBSCharMap, one
    /// certificate at a time, and its result is kept in CBS_PRINT_DTL (Save_Print_Details first
    /// marks all of them as not printed, Update_Print_Details then records each outcome), so the
    /// next print tree shows what was printed or failed.
    /// </summary>
    public partial class frmPrintCertificate : Form
    {
        #region Variable declaration
        private Shared.Tools oTools;
        private int iCBSId = 0;
        private DataSet oDsPrintTree = null;
        #endregion

        #region Constructor
        /// <summary>
        /// roDsPrintTree is the tree the caller built; its first table is shown and its rows get
        /// the new print status after a print.
        /// </summary>
        public frmPrintCertificate(ref Shared.Tools roTools, int iCBSId, ref DataSet roDsPrintTree)
        {
            InitializeComponent();
            oTools = roTools;
            this.iCBSId = iCBSId;
            oDsPrintTree = roDsPrintTree;
        }
        #endregion

        #region Methods
        /// <summary>Shows in the status line whether certificates of an earlier print still wait to be printed.</summary>
        private void ShowLastPrint(string sPrefix)
        {
            string sErr = string.Empty;
            Tools oCBSTools = new Tools(ref oTools);
            lblStatus.Text = sPrefix + (oCBSTools.Is_Last_Print_Success(iCBSId, ref sErr) == 0 ? "Certificates of an earlier print are still waiting to be printed." : string.Empty);
        }

        /// <summary>Ticks or clears every node below roNode.</summary>
        private void SelectChildren(TreeListNode roNode, object oValue)
        {
            foreach (TreeListNode oChild in roNode.Nodes)
            {
                oChild.SetValue(tlcSelect, oValue);
                SelectChildren(oChild, oValue);
            }
        }

        /// <summary>
        /// Prints the ticked leaves into sFolder and returns how many were printed; iFailed gets
        /// how many failed. Each leaf's PRINT_STATUS and ERROR_DESC in the tree show its result.
        /// </summary>
        private int PrintCertificates(DataRow[] roSelected, string sFolder, ref int iFailed, ref string rsErr)
        {
            Tools oCBSTools = new Tools(ref oTools);
            CBSCharMap oCharMap = new CBSCharMap(ref oTools);
            DataSet oDsPrint = new DataSet();
            int iPrinted = 0;

            // The certificates to print, each with the file it is filled into (PRINT_FROM).
            oDsPrint.Tables.Add(oDsPrintTree.Tables[0].Clone());
            oDsPrint.Tables[0].Columns.Add("PRINT_FROM", typeof(string));
            foreach (DataRow drSelected in roSelected)
            {
                oDsPrint.Tables[0].ImportRow(drSelected);
                oDsPrint.Tables[0].Rows[oDsPrint.Tables[0].Rows.Count - 1]["PRINT_FROM"] = Path.Combine(sFolder,
                    oTools.RemoveIllegalCharacters_In_FileNames(drSelected["CERT_NAME"].ToString()) + (drSelected["TEMPLATE_FILE_TYPE"].ToString() == "1" ? ".xls" : ".doc"));
            }
            if (oCBSTools.Save_Print_Details(oDsPrint, ref rsErr) != 1)
                return -1;

            for (int i = 0; i < roSelected.Length; i++)
            {
                DataRow drPrint = oDsPrint.Tables[0].Rows[i];
                DataSet oDsCert = new DataSet();
                string sErr = string.Empty, sErrorDesc = string.Empty;
                oDsCert.Tables.Add(oDsPrint.Tables[0].Clone());
                oDsCert.Tables[0].ImportRow(drPrint);
                if (oCharMap.GetCertificates(ref oDsCert, drPrint["PRINT_FROM"].ToString(), ref sErr) != 1)
                    sErrorDesc = sErr.Trim() != string.Empty ? sErr : "(" + drPrint["DISP_CERT_NAME"] + ") - Not Printed";
                if (oCBSTools.Update_Print_Details(drPrint["CBS_ID"].ToString(), drPrint["CERT_NAME"].ToString(), sErrorDesc, ref sErr) != 1)
                    sErrorDesc = sErr;
                roSelected[i]["PRINT_STATUS"] = sErrorDesc == string.Empty ? "Printed" : "Print Failed";
                roSelected[i]["ERROR_DESC"] = sErrorDesc == string.Empty ? (object)DBNull.Value : sErrorDesc;
                if (sErrorDesc == string.Empty) iPrinted++; else iFailed++;
            }
            return iPrinted;
        }
        #endregion

        #region Events
        private void frmPrintCertificate_Load(object sender, EventArgs e)
        {
            try
            {
                if (oDsPrintTree != null && oDsPrintTree.Tables.Count > 0)
                {
                    xtlPrint.DataSource = oDsPrintTree.Tables[0];
                    xtlPrint.ExpandAll();
                }
                ShowLastPrint(string.Empty);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>Ticking a header or grouping row ticks the certificates below it.</summary>
        private void xtlPrint_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            if (e.Column == tlcSelect && e.Node != null)
                SelectChildren(e.Node, e.Node.GetValue(tlcSelect));
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog oDlg = new FolderBrowserDialog())
            {
                oDlg.SelectedPath = txtFolder.Text;
                if (oDlg.ShowDialog(this) == DialogResult.OK)
                    txtFolder.Text = oDlg.SelectedPath;
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            int iPrinted = 0, iFailed = 0;
            try
            {
                xtlPrint.CloseEditor();
                DataRow[] drSelected = oDsPrintTree == null || oDsPrintTree.Tables.Count == 0 ? new DataRow[0]
                    : oDsPrintTree.Tables[0].Select("LAST_LEVEL = 1 AND SELECTED = 1");
                if (drSelected.Length == 0)
                {
                    MessageBox.Show("Tick the certificates to print.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (txtFolder.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Choose the folder to print into.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtFolder.Focus();
                    return;
                }
                Directory.CreateDirectory(txtFolder.Text.Trim());
                Cursor = Cursors.WaitCursor;
                iPrinted = PrintCertificates(drSelected, txtFolder.Text.Trim(), ref iFailed, ref sErr);
                Cursor = Cursors.Default;
                if (iPrinted < 0)
                    throw new Exception(sErr);
                foreach (DataRow drRow in oDsPrintTree.Tables[0].Rows)
                    drRow["SELECTED"] = 0;
                ShowLastPrint(iPrinted + " printed, " + iFailed + " failed. ");
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CertificationBreakdownStructure");
                }
                catch { }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
