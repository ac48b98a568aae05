/*
 * A dialog that adds or edits one item characteristic, held both as a row in CBS_ITEM_CHAR_MSTR
 * and as a matching column in CBS_ITEM_DETAILS. The caller passes the shared tools, the
 * characteristic id, its DataSet (table 0 is the characteristic list) and whether to Add or
 * Modify. On load the form copies the matching row into the controls. On OK it validates the name
 * and sizes, then AddChar or UpdateChar runs two SQL statements together: the master insert or
 * update and an ALTER TABLE on the details table. The same change is then mirrored into the
 * caller's DataSet. The methods share the iRet and sErr fields, and cmbDataType.Tag carries the
 * numeric type code 0–3 between the type handler, the SQL and GetDataTypeString.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using Shared;

using WMsg;

namespace CertificationBreakdownStructure
{
    public partial class frmItemCharEntry : System.Windows.Forms.Form
    {
        #region Declarations

        /// <summary>
        /// Supplies database calls (GetData, ExecuteSQL, GetNextID, GetDate), text helpers and the
        /// application name for message boxes; only the parameterised constructor sets it.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Statement and status arrays, reallocated by each method to the number of statements it
        /// runs.
        /// </summary>
        string[] sSql;
        string[] sStatus;
        /// <summary>
        /// Result code shared by every worker method: -1 means failure, 1 means success; each
        /// method resets it, so a later call overwrites an earlier value.
        /// </summary>
        int iRet = -1;
        string sErr = string.Empty;
        /// <summary>
        /// Id of the characteristic shown; used in DataTable filters and in the WHERE clause of
        /// UpdateChar.
        /// </summary>
        int iCharId = 0;
        /// <summary>
        /// Replaced by the caller's DataSet in the parameterised constructor; AddChar and
        /// UpdateChar write into its table 0, so the caller sees the change without reloading.
        /// </summary>
        DataSet oDs = new DataSet();

        /// <summary>
        /// Chooses the path in Load and OK: Modify locks the type and updates, Add inserts.
        /// </summary>
        NumberGenerator.NumberGen.DBOperation oDBOperation;
       
        #endregion

        #region Constructors
        
        /// <summary>
        /// Builds the controls only; every data field keeps its default.
        /// </summary>
        public frmItemCharEntry()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fields are stored before InitializeComponent; the DataSet arrives by ref and is kept as
        /// the caller's object.
        /// </summary>
        public frmItemCharEntry(Shared.Tools roTools, int riCharId, ref DataSet roDs, NumberGenerator.NumberGen.DBOperation roDBOperation)
        {
            oTools = roTools;
            iCharId = riCharId;
            oDs = roDs;
            oDBOperation = roDBOperation;
            InitializeComponent();
        }


        #endregion

        #region Controlling Events

        private void frmItemCharEntry_Load(object sender, System.EventArgs e)
        {
            try
            {
                 // The type stays fixed on Modify, so UpdateChar rebuilds the column with the
                 // stored type and changes only its size or precision.
                 if(oDBOperation == NumberGenerator.NumberGen.DBOperation.Modify)
                     cmbDataType.Enabled = false ;

                // The return code is not acted on here; a failure leaves its text in sErr.
                iRet = FillControls(ref sErr);
                CWEIManager oCWEIManager = null;
                object oObject = null;

                oCWEIManager = new CWEIManager(ref oTools);
                oObject = this;
                string sCompileErr = string.Empty;

                // Hands the form to CWEIManager by module and form name; any error text comes back
                // in sCompileErr.
                oCWEIManager.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oObject, ref sCompileErr);
            }
            catch (Exception Ex)
            {

                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private int FillControls(ref string sErr)
        {
            iRet = -1 ;
            try
            {
                // An empty table leaves the controls at the designer defaults (size 64, decimal
                // 0).
                if (oDs.Tables[0].Rows.Count > 0)
                {
                    // An id not found in the list, as on Add, falls to the else branch and
                    // preselects Text.
                    DataRow[] dr = oDs.Tables[0].Select("ICHAR_ID = " + iCharId);
                    if (dr.Length > 0)
                    {
                        txt_ICHAR_NAME.Text = dr[0]["ICHAR_NAME"].ToString();
                        txt_ICHAR_NAME.Tag = dr[0]["ICHAR_NAME"].ToString();
                        // Maps the DATA_TYPE text to the combo text and Tag code: Text 0, Number
                        // 1, Decimal 2, Date 3; any other string leaves both unchanged.
                        if (dr[0]["DATA_TYPE"].ToString() == "Text")
                        {
                            cmbDataType.Text = CharDataType.Text.ToString();
                            cmbDataType.Tag = 0;
                        }
                        if (dr[0]["DATA_TYPE"].ToString() == "Number")
                        {
                            cmbDataType.Text = CharDataType.Number.ToString();
                            cmbDataType.Tag = 1;
                        }
                        if (dr[0]["DATA_TYPE"].ToString() == "Decimal")
                        {
                            cmbDataType.Text = CharDataType.Decimal.ToString();
                            cmbDataType.Tag = 2;
                        }
                        if (dr[0]["DATA_TYPE"].ToString() == "Date")
                        {
                            cmbDataType.Text = CharDataType.Date.ToString();
                            cmbDataType.Tag = 3;
                        }
                        // Setting the combo text may raise SelectedIndexChanged, which resets the
                        // spinners to type defaults; the stored sizes are assigned afterwards, so
                        // they win. The Tags keep the loaded values.
                        spinSize.Value = Convert.ToInt32(dr[0]["ICHAR_SIZE"].ToString());
                        spinSize.Tag = spinSize.Value;
                        spinDecimal.Value = Convert.ToInt32(dr[0]["ICHAR_DECIMAL_SIZE"].ToString());
                        spinDecimal.Tag = spinDecimal.Value;
                        iRet = 1;
                    }
                    else
                        cmbDataType.Text = CharDataType.Text.ToString();
                }
            }
            catch (Exception Ex)
            {
                iRet = -1;
                sErr = Ex.Message;
            }
            return iRet;
        }

        



        private void btnOk_Click(object sender, System.EventArgs e)
        {
            iRet = -1;
            sErr = string.Empty;
            try
            {
                // A validation failure becomes an exception, so every error reaches the single
                // message box below.
                if (validate_data(ref sErr) < 0)
                        throw new Exception(sErr);

                // The type handler enables spinDecimal only for Decimal. Example: size 10 with
                // decimal 10 is rejected, while decimal 2 passes; size 40 is rejected even though
                // the spinner allows up to 128.
                if (spinDecimal.Enabled)
                {
                    if (Int32.Parse(spinDecimal.Value.ToString()) >= Int32.Parse(spinSize.Value.ToString()))
                    {
                        throw new Exception("Invalid decimal size.");
                    }

                    if (Int32.Parse(spinSize.Value.ToString()) > 38)
                    {
                        throw new Exception("Maximum characteristic size allowed is 38.");
                    }

                }
                
                if (oDBOperation == NumberGenerator.NumberGen.DBOperation.Add)
                {
                    iRet = AddChar(ref sErr);
                }
                if (oDBOperation == NumberGenerator.NumberGen.DBOperation.Modify)
                {
                    iRet = UpdateChar(ref sErr);
                }

                if (iRet < 0)
                {
                    throw new Exception(sErr); 
                }
                // The form closes only after a successful save; any error keeps it open with the
                // message shown.
                this.Close();


            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message , oTools.ApplicationName , MessageBoxButtons.OK , MessageBoxIcon.Asterisk);
            }
        }

        private int validate_data(ref string sErr)
        {
            try
            {
                // The name must come back unchanged from RemoveIllegalCharacters_In_FileNames; if
                // any character is removed, the name is refused.
                string svalidCharName = oTools.RemoveIllegalCharacters_In_FileNames(txt_ICHAR_NAME.Text);
                if (!svalidCharName.Equals(txt_ICHAR_NAME.Text))
                {
                    throw new Exception("Special characters cannot be included in Characteristic Code.");
                }
                // A name made only of whitespace counts as empty.
                if (txt_ICHAR_NAME.Text.ToString().Trim().Length == 0)
                    throw new Exception("Enter characteristic name.");
                if (cmbDataType.Text.ToString().Trim().Length == 0)
                    throw new Exception("Enter characteristic type.");
                
                
                if (spinSize.Value <= 0)
                    throw new Exception("Enter characteristic type.");
                if (oDs != null && oDs.Tables.Count > 0)
                {
                    // On Add, any row already holding this name blocks the insert.
                    DataRow[] rows = oDs.Tables[0].Select("ICHAR_NAME = '" + oTools.CompileSQL(this.txt_ICHAR_NAME.Text) + "'");

                    if (oDBOperation == NumberGenerator.NumberGen.DBOperation.Add)
                    {
                        if (oDs.Tables.Count > 0)
                        {
                            if (rows.Length > 0)
                                throw new Exception("Characteristic name is already existing.");
                        }
                    }
                    
                    if(oDBOperation == NumberGenerator.NumberGen.DBOperation.Modify)
                    {
                        // On Modify, the row being edited is excluded, so keeping its own name
                        // passes, but a name used by another id fails.
                        DataRow[] rowsnew =oDs.Tables[0].Select("ICHAR_ID <>" + iCharId + " AND ICHAR_NAME ='" + oTools.CompileSQL(this.txt_ICHAR_NAME.Text) + "'");
                        if (rowsnew.Length > 0)
                    	{
                         throw new Exception("Characteristic name is already existing.");
                        }
                    
                    }
                   


                }
                
                iRet = 1;
               
            }
            catch(Exception Ex)
            {
                sErr = Ex.Message;
                iRet = -1;
            }
            return iRet;

        }
        #endregion

        #region Updation and Deation
        private int UpdateChar(ref string rsErr)
        {
            iRet = -1;
            sErr = string.Empty;
            try
            {
                string sDataType  = string.Empty ;
                string sFinalDataType = string.Empty ;
                int iSize = 0;
                int iDecSize = 0;
                string sFieldName = string.Empty;
                DataSet dsTemp = new DataSet();

                sSql = new string[1] ;
                // Reads the details column name stored for this characteristic; ALTER COLUMN needs
                // it.
                sSql[0] = "*,SELECT  ICHAR_FIELD_NAME   FROM   CBS_ITEM_CHAR_MSTR WHERE     ICHAR_ID = " + iCharId; 
            
                iRet = oTools.GetData(oTools.Native, sSql, ref dsTemp, ref sErr);
                if (iRet < 0)
                    throw new Exception(sErr);

                if (dsTemp != null && dsTemp.Tables.Count > 0)
                {
                    if (dsTemp.Tables[0].Rows.Count > 0)
                    {
                        // With no row returned, sFieldName stays empty.
                        sFieldName = dsTemp.Tables[0].Rows[0][0].ToString();

                    }
                }
                // Builds the column type from the selection: Number gives INT, Text with size 64
                // gives NVARCHAR(64), Decimal with size 10 and decimal 2 gives DECIMAL(10,2), and
                // Date gives DATETIME.
                switch (cmbDataType.Text.ToUpper())
                {
                    case "NUMBER":
                        sDataType = "INT";
                        sFinalDataType = "INT";
                        break;

                    case "TEXT":
                        iSize = Int32.Parse(spinSize.Value.ToString());
                        sDataType = "NVARCHAR";
                        sFinalDataType = "NVARCHAR(" + iSize.ToString().Trim() + ")";
                        break;
                    case "DECIMAL":
                        sDataType = "DECIMAL";
                        iSize = Int32.Parse(spinSize.Value.ToString());
                        iDecSize = Int32.Parse(spinDecimal.Value.ToString());
                        sFinalDataType = "DECIMAL(" + iSize.ToString().Trim() + "," + iDecSize.ToString().Trim() + ")";
                        break;
                    case "DATE":

                        sDataType = "DATETIME";
                        sFinalDataType = "DATETIME";
                        break;
                    default:
                        break;
                }

                sSql = new string[2];
                sStatus = new string[2];

                // Updates the name and sizes only; ICHAR_DATA_TYPE is left alone because Modify
                // locks the type.
                sSql[0] = " UPDATE    CBS_ITEM_CHAR_MSTR SET  ICHAR_NAME = '" + oTools.CompileSQL(this.txt_ICHAR_NAME.Text.ToString()) + "', ICHAR_SIZE = " + spinSize.Value + ", ICHAR_DECIMAL_SIZE = " + spinDecimal.Value + " where ICHAR_ID = " + iCharId;

                // Resizes the existing column. Example: Text size 64 raised to 100 runs ALTER
                // COLUMN … NVARCHAR(100).
                sSql[1] = " ALTER TABLE CBS_ITEM_DETAILS ALTER COLUMN " + sFieldName + " " + sFinalDataType;

                // Both statements go to ExecuteSQL in one call; a negative result aborts before
                // the DataSet is touched.
                iRet = oTools.ExecuteSQL(oTools.Native , sSql , ref sStatus , ref sErr);
                if (iRet < 0)
                    throw new Exception(sErr);

                // Mirrors the saved values into the caller's row. DATA_TYPE is derived from the
                // Tag code through GetDataTypeString, and AcceptChanges marks the row unchanged.
                DataRow[] dr = oDs.Tables[0].Select("ICHAR_ID = " + iCharId);
                dr[0]["ICHAR_NAME"] = this.txt_ICHAR_NAME.Text.ToString();
                dr[0]["ICHAR_DATA_TYPE"] = cmbDataType.Tag;
                dr[0]["DATA_TYPE"] = GetDataTypeString(Int32.Parse(cmbDataType.Tag.ToString()));
                dr[0]["ICHAR_SIZE"] = spinSize.Value;
                dr[0]["ICHAR_DECIMAL_SIZE"] = spinDecimal.Value;
                oDs.AcceptChanges();

                // The confirmation text is looked up by message id through MsgManager.
                MessageBox.Show(MsgManager.GetMessage("M_537"), oTools.ApplicationName , MessageBoxButtons.OK , MessageBoxIcon.Asterisk);

                iRet = 1;
               


            }
            catch (Exception Ex)
            {
                iRet = -1;
                rsErr = Ex.Message;
            }
            return iRet;
        }

        private int AddChar(ref string rsErr)
        {
            iRet = -1;
            sErr = string.Empty;

            int iCharId_L = 0;
            try
            {
                string sDataType = string.Empty;
                string sFinalDataType = string.Empty;
                int iSize = 0;
                int iDecSize = 0;

                // Same type mapping as UpdateChar, but it also sets the Tag, because the insert
                // stores the Tag as ICHAR_DATA_TYPE.
                switch (cmbDataType.Text.ToUpper())
                {
                    case "NUMBER":
                        sDataType = "INT";
                        sFinalDataType = "INT";
                        cmbDataType.Tag = 1;
                        break;

                    case "TEXT":
                        iSize = Int32.Parse(spinSize.Value.ToString());
                        sDataType = "NVARCHAR";
                        sFinalDataType = "NVARCHAR(" + iSize.ToString().Trim() + ")";
                        cmbDataType.Tag = 0;
                        break;
                    case "DECIMAL":
                        sDataType = "DECIMAL";
                        iSize = Int32.Parse(spinSize.Value.ToString());
                        iDecSize = Int32.Parse(spinDecimal.Value.ToString());
                        sFinalDataType = "DECIMAL(" + iSize.ToString().Trim() + "," + iDecSize.ToString().Trim() + ")";
                        cmbDataType.Tag = 2;
                        break;
                    case "DATE":

                        sDataType = "DATETIME";
                        sFinalDataType = "DATETIME";
                        cmbDataType.Tag = 3;
                        break;
                    default:
                        break;
                }
                
                

                // Fills iCharId_L from the NEXT_CBS_ITEM_CHAR_ID counter in CBS_COUNTERS; it
                // becomes the new id and the suffix of the column name.
                iRet = oTools.GetNextID("NEXT_CBS_ITEM_CHAR_ID" , "CBS_COUNTERS" ,ref iCharId_L , ref sErr);
                if(iRet < 0)
                {
                	throw new Exception(sErr);
                }

                // Example: Decimal with id 57 gives COL_DECIMAL_57; Text gives COL_NVARCHAR_57;
                // Date gives COL_DATETIME_57.
                string sFieldName  = "COL_" + sDataType.Trim() + "_" + iCharId_L.ToString().Trim() ;
              
                string sDate = string.Empty;
                // A GetDate failure aborts before any SQL runs.
                iRet = oTools.GetDate(ref sDate, ref sErr);
                if(iRet < 0)
                    throw new Exception(sErr);

                sSql = new string[2];
                sStatus = new string[2];

                // Sizes are cast to int for the statement; the column name from above is stored so
                // UpdateChar can find the column later.
                sSql[0] = "INSERT INTO CBS_ITEM_CHAR_MSTR " +
                " (ICHAR_ID, ICHAR_NAME, " +
               "ICHAR_DATA_TYPE, ICHAR_SIZE, ICHAR_DECIMAL_SIZE, ICHAR_FIELD_NAME " +
               ") VALUES     " +
               "(" + iCharId_L + ",'" + oTools.CompileSQL(this.txt_ICHAR_NAME.Text.ToString()) + "'," + cmbDataType.Tag + "," + (int)spinSize.Value + "," +
               (int)spinDecimal.Value + ",'" + sFieldName + "'" + ")";


                // Adds the details column with the full type, such as DECIMAL(10,2), under the
                // generated name.
                sSql[1] = "ALTER TABLE CBS_ITEM_DETAILS ADD " + sFieldName + " " + sFinalDataType ;



                iRet = oTools.ExecuteSQL(oTools.Native, sSql, ref sStatus, ref sErr);
                if (iRet < 0)
                    throw new Exception(sErr);

                // Appends the new characteristic to the caller's table 0, with the same columns
                // UpdateChar writes.
                DataRow dr = oDs.Tables[0].NewRow();
                dr["ICHAR_ID"] = iCharId_L;
                dr["ICHAR_NAME"] = this.txt_ICHAR_NAME.Text.ToString();
                dr["DATA_TYPE"] = GetDataTypeString(Int32.Parse(cmbDataType.Tag.ToString()));
                dr["ICHAR_DATA_TYPE"] = cmbDataType.Tag;
                dr["ICHAR_SIZE"] = spinSize.Value;
                dr["ICHAR_DECIMAL_SIZE"] = spinDecimal.Value;
                oDs.Tables[0].Rows.Add(dr);
                oDs.AcceptChanges();

                MessageBox.Show(MsgManager.GetMessage("M_536"), oTools.ApplicationName , MessageBoxButtons.OK , MessageBoxIcon.Asterisk);

                iRet = 1;

            }
            catch (Exception Ex)
            {
                iRet = -1;
                rsErr = Ex.Message;
            }
            return iRet;
        }

        /// <summary>
        /// Reverses the Tag codes used above; any code outside 0–3 gives an empty string.
        /// </summary>
        private string GetDataTypeString(Int32 iDatatype)
        {
            if (iDatatype == 0) return CharDataType.Text.ToString();
            if (iDatatype == 1) return CharDataType.Number.ToString();
            if (iDatatype == 2) return CharDataType.Decimal.ToString();
            if (iDatatype == 3) return CharDataType.Date.ToString();
            return "";
        }
        #endregion

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Sets the Tag and default sizes for each type: Text gets size 64, Number gets 8, and both
        /// get decimal 0 with decimal disabled; Decimal gets size 8 and keeps its current decimal
        /// value; Date gets size 1 and disables both spinners.
        /// </summary>
        private void cmbDataType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (cmbDataType.Text.ToString() == CharDataType.Text.ToString())
                {
                    cmbDataType.Tag = 0;
                    spinSize.Enabled = true;
                    spinSize.Value = 64;
                    spinDecimal.Value = 0;
                    spinDecimal.Enabled = false;
                }

                if (cmbDataType.Text.ToString() == CharDataType.Number.ToString())
                {
                    cmbDataType.Tag = 1;
                    spinSize.Enabled = true;
                    spinSize.Value = 8;
                    spinDecimal.Value = 0;
                    spinDecimal.Enabled = false;
                }
                if (cmbDataType.Text.ToString() == CharDataType.Decimal.ToString())
                {
                    cmbDataType.Tag = 2;
                   spinSize.Value = 8;
                   spinSize.Enabled = true;
                    spinDecimal.Enabled = true;
                }

                if (cmbDataType.Text.ToString() == CharDataType.Date.ToString())
                {
                    cmbDataType.Tag = 3;
                    spinSize.Value = 1;
                    spinDecimal.Value = 0;
                    spinSize.Enabled = false;
                    spinDecimal.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Wired to label2's Click in the designer; it has no body.
        /// </summary>
        private void label2_Click(object sender, EventArgs e)
        {

        }
    }
}
