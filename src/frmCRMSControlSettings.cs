/*
 * Edits the CBS configuration held in CONFIG_CBS. On load, it reads the stored genealogy and
 * numbering-template keys into two read-only text boxes; buttons let the user pick new values
 * through search dialogs or clear them. Each box shows a description in Text and keeps its key in
 * Tag, and the Tag is the value that gets saved. A workflow calls GetQueryForExecution to receive
 * an INSERT or UPDATE built from those Tags, and blnEditing, set during load, decides which.
 * Handlers show errors in a message box and log them through the shared Tools object.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace CertificationBreakdownStructure
{
    public partial class frmCRMSControlSettings : Form
    {
        #region Userdefined declarations
        /// <summary>
        /// Shared helper handed in by the constructor; it supplies data access, the application
        /// name for message boxes and the error log, so every handler depends on it.
        /// </summary>
        Shared.Tools oTools;
        #endregion
        
        #region Userdefined Methods
        public frmCRMSControlSettings(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }
        #endregion

        private void btnCBSGen_Click(object sender, EventArgs e)
        {
            try
            {
                int iGeneaKey = 0;
                DataTable dtTemp = new DataTable();
                string sGenealogy = string.Empty;
                string sErr = string.Empty;
                Search.CommomSearch ofrmComSearch = new Search.CommomSearch(ref oTools);
                // A return of 1 means the user chose a genealogy; its string is looked up in the
                // returned table by key, and if no row matches, the [0] index throws and the error
                // is shown.
                if (ofrmComSearch.Get_Genealogy(default(Shared.Enumerators.Objects), ref iGeneaKey, ref dtTemp, ref sGenealogy) == 1)
                {
                    // Tag here holds an int, while the load step stores a string and the clear
                    // button an empty string; GetQueryForExecution accepts all three through
                    // ToString and Convert.ToInt32.
                    txtCBSGenealogy.Tag = iGeneaKey;
                    txtCBSGenealogy.Text = dtTemp.Select("GENO_KEY=" + iGeneaKey)[0]["GENEALOGY_STRING"].ToString();                
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        private void btnRemCBSGen_Click(object sender, EventArgs e)
        {
            try
            {
                txtCBSGenealogy.Text = "";
                // Tag becomes an empty string rather than null; the save step treats both as key
                // 0.
                txtCBSGenealogy.Tag = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// True once a stored CONFIG_CBS row was found at load, which switches the save statement
        /// from INSERT to UPDATE; nothing in this form sets it back to false.
        /// </summary>
        bool blnEditing = false;
        private void ShowControlSettings()
        {
            int iRetVal = -1;
            string sErr = "";
            string[] saQuery = new string[2];
            DataSet ds = new DataSet();
            try
            {
                saQuery[0] = "*, Select TEMPLATE_ID AS TMPL_ID,TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC FROM NGEN_TEMPLATE_MASTER WHERE MODULE_ID=" + Convert.ToInt32(Shared.Enumerators.Modules.CBS);
                // The second query returns the stored keys with the genealogy string and template
                // description joined in; the LEFT JOINs keep the row even when a key has no match,
                // leaving those text columns empty.
                saQuery[1] = "*,SELECT CC.GENO_KEY,CC.CBS_NUM_TEMPLATE,TEMPLATE_DESC AS TMPL_DESC,GENEALOGY_STRING FROM CONFIG_CBS CC " +
                " LEFT JOIN GENEALOGY G ON CC.GENO_KEY=G.GENO_KEY " +
                " LEFT JOIN NGEN_TEMPLATE_MASTER NG ON CC.CBS_NUM_TEMPLATE=NG.TEMPLATE_ID";
                iRetVal=oTools.GetData(oTools.Native, saQuery, ref ds, ref sErr);
                if (iRetVal != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (ds == null || ds.Tables.Count == 0)
                    return;
                // Only the first row of the second result set is read; with no row, blnEditing
                // stays false and a later save inserts.
                if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                {
                    blnEditing = true;
                    txtCBSGenealogy.Text = ds.Tables[1].Rows[0]["GENEALOGY_STRING"].ToString().Trim();
                    txtCBSGenealogy.Tag = ds.Tables[1].Rows[0]["GENO_KEY"].ToString();
                    // The template box is filled only when the join found a description, so an
                    // unmatched CBS_NUM_TEMPLATE leaves its Tag null and it is saved as 0.
                    if (ds.Tables[1].Rows[0]["TMPL_DESC"].ToString() != string.Empty)
                    {
                        txtCBSNumGen.Tag = ds.Tables[1].Rows[0]["CBS_NUM_TEMPLATE"].ToString();
                        txtCBSNumGen.Text = ds.Tables[1].Rows[0]["TMPL_DESC"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }
        private void frmCRMSControlSettings_Load(object sender, EventArgs e)
        {
            try
            {
                // Stored settings load first; the security manager is then given this form
                // instance, its result is ignored, and any exception in this block is swallowed
                // without a message.
                ShowControlSettings();
                #region // To Enable Control Level Security - DO NOT CHANGE THIS SECTION //
                Shared.CWEIManager oWEIManager = null;
                object o = null;

                oWEIManager = new Shared.CWEIManager(ref oTools);
                o = this;
                string sErrMsg = string.Empty;
                if (oWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref o, ref sErrMsg) == 1)
                {
                }
                else
                {
                }
                #endregion
            }
            catch
            {
                //No need to bind the exception here to the catch block, if we  fail here - it means to the CWEI manager has initialise.
            }
        }

        #region Methods called from the workflow
        /// <summary>
        /// Adds the statement that saves the genealogy and numbering template settings.
        /// </summary>
        /// <returns></returns>
        public int GetQueryForExecution(ref ArrayList roArLstSQL, ref string rsErr)
        {
            // Appends one statement to roArLstSQL for the caller to run and returns 1, or returns
            // -1 with rsErr set and adds nothing. Each key comes from a Tag, with null or empty
            // mapped to 0. Example: genealogy Tag 15 from a search, template Tag "" after
            // clearing, and blnEditing true give UPDATE CONFIG_CBS SET GENO_KEY=15,
            // CBS_NUM_TEMPLATE=0.
            int iRetVal = -1;
            string sSQL = string.Empty;
            string[] saQuery =new string[1];
            DataSet ds = new DataSet();
            try
            {
                // A Tag that Convert.ToInt32 cannot parse throws here, so the method returns -1
                // with the exception message.
                if (blnEditing)
                {
                    sSQL = "UPDATE CONFIG_CBS SET GENO_KEY=" + (txtCBSGenealogy.Tag != null && txtCBSGenealogy.Tag.ToString() != string.Empty ? Convert.ToInt32(txtCBSGenealogy.Tag) : 0) + ", CBS_NUM_TEMPLATE=" + (txtCBSNumGen.Tag != null && txtCBSNumGen.Tag.ToString() != string.Empty ? Convert.ToInt32(txtCBSNumGen.Tag) : 0);
                }
                else
                {
                    sSQL = "INSERT INTO CONFIG_CBS (GENO_KEY,CBS_NUM_TEMPLATE) VALUES (" + (txtCBSGenealogy.Tag != null && txtCBSGenealogy.Tag.ToString() != string.Empty ? Convert.ToInt32(txtCBSGenealogy.Tag) : 0) + "," + (txtCBSNumGen.Tag != null && txtCBSNumGen.Tag.ToString() != string.Empty ? Convert.ToInt32(txtCBSNumGen.Tag) : 0) + ")";
                }
                roArLstSQL.Add(sSQL);
                iRetVal = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                iRetVal = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            return iRetVal;
        }
        #endregion

        private void btnBrowseNumGen_Click(object sender, EventArgs e)
        {
            try
            {
                int iOutKey = 0;
                string sOutDesc = string.Empty;
                string sOutStructure = string.Empty;
                string sErr = string.Empty;

                NumberGenerator.NumberGen frmNumGen = new NumberGenerator.NumberGen(ref oTools);
                // A result above 0 means a template was chosen; its key goes to Tag and its
                // description to Text.
                if (frmNumGen.GetNumGenTemplate(ref iOutKey, ref sOutStructure, ref sOutDesc, ref sErr) > 0)
                {
                    txtCBSNumGen.Tag = iOutKey;
                    txtCBSNumGen.Text = sOutDesc;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the numbering template the same way btnRemCBSGen clears the genealogy,
                // leaving an empty-string Tag that saves as 0.
                txtCBSNumGen.Text = "";
                txtCBSNumGen.Tag = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }
    }
}
