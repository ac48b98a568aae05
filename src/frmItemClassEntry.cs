/*
 * A dialog for adding or renaming one item class and attaching an optional .ICO icon to it. The
 * caller passes in a shared Tools object, a DataSet whose first table lists the classes, and an
 * Add or Modify operation. On Load the form fills itself from that table, and btnOk_Click checks
 * the name, then calls InsertData or UpdateData. Those methods check the database for duplicate
 * names, call SaveImage to store any chosen icon through FileManager, write the row with SQL and
 * then mirror the change into the caller's DataSet. The icon's state is held in imgClass.Tag (a
 * stored file ID) and lblImagePath.Tag (a local file path), which the link-label handlers set or
 * clear.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Shared;
using FileManager;

using Nucleus_GateWay;

namespace CertificationBreakdownStructure
{
    public partial class frmItemClassEntry : Form
    {
        /// <summary>
        /// Shared helper from the caller; it supplies SQL execution, IDs, dates, logging and the
        /// login name. The parameterless constructor leaves it null.
        /// </summary>
        private Shared.Tools oTools;

        //this value is 0 for adding records
        //and other than 0 is for editing
        private int iItemClassID=0;

        //this dataset is for operation
        private DataSet oDs = new DataSet();
        /// <summary>
        /// Chooses between InsertData and UpdateData in btnOk_Click and picks the success message
        /// shown afterwards.
        /// </summary>
        private NumberGenerator.NumberGen.DBOperation dbOper;
        /// <summary>
        /// One-statement arrays in the shape ExecuteSQL expects, reallocated before each use.
        /// </summary>
        private string[] sSql;
        private string[] sStatus;
        /// <summary>
        /// File ID of the icon. Load reads it from the class row, and InsertData passes it to
        /// SaveImage to receive the new file's ID.
        /// </summary>
        private int iFileID;

        public frmItemClassEntry()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor for adding a class. iItemClassID stays 0, so Load finds no row unless the
        /// table holds ID 0. The caller's DataSet is kept by reference, so rows added here are
        /// visible to the caller.
        /// </summary>
        public frmItemClassEntry(ref Shared.Tools roTools, ref DataSet roDs,NumberGenerator.NumberGen.DBOperation rdbOper)
        {
            oDs = roDs;
            dbOper = rdbOper;
            oTools = roTools;
            InitializeComponent();
        }
        /// <summary>
        /// Constructor for editing the class whose ID is riItemClassID; Load reads its name and
        /// icon from roDs.
        /// </summary>
        public frmItemClassEntry(ref Shared.Tools roTools, int riItemClassID,ref DataSet roDs,NumberGenerator.NumberGen.DBOperation rdbOper)
        {
            iItemClassID = riItemClassID;
            oDs = roDs;
            dbOper = rdbOper;
            oTools = roTools;
            InitializeComponent();
        }

        /// <summary>
        /// Returns ExecuteSQL's result, or -1 with sErr set. btnOk_Click treats only 1 as success
        /// worth announcing.
        /// </summary>
        private int UpdateData(ref string sErr)
        {
            int iRet = -1;
            //this purpose is for seeing if the class have a file icon
            //if it has, update and use the same fileID else
            //save the file first before updating
            int iFileID = 0;

            // This local iFileID hides the field of the same name, so an update never changes the
            // field.
            sSql = new string[1];
            sStatus = new string[1];
            int iCount = 0;
            string sSearch = string.Empty;
            int iRetVal = 0;

            try
            {
                // Excludes the class's own ID, so saving an unchanged name is not counted as a
                // duplicate.
                sSearch = "CBS_ITEM_CLASS_MSTR.CLASS_NAME ='" + oTools.CompileSQL(txtClassName.Text.ToString()) + "' and ITEM_CLASS_ID <> " + iItemClassID;
                iRetVal = (int)WBizLogics.CAccessGateway.GetCount("CBS_ITEM_CLASS_MSTR", sSearch, ref iCount, ref sErr);
                if ((iCount > 0))
                {
                    throw new Exception("Class Name already exists.");
                }

                // A non-empty Tag already holds a file ID and is written as is. After Remove Icon
                // it is 0, which clears ICON_FILE_ID. Picking a new icon sets Tag to null, so
                // control falls to SaveImage, which stores the file and returns its new ID.
                if (imgClass.Tag != null && imgClass.Tag.ToString().Trim() != "")
                {
                    iFileID = Convert.ToInt32(imgClass.Tag.ToString().Trim());
                }
                else
                {
                    if (SaveImage(ref iFileID) == -1)
                    {
                        throw new Exception("Unable to save user image.");
                    }
                }

                sSql[0] = "UPDATE CBS_ITEM_CLASS_MSTR SET CLASS_NAME= '" + oTools.CompileSQL(txtClassName.Text.ToString()) +
                    "', ICON_FILE_ID=" + iFileID +
                                        " WHERE ITEM_CLASS_ID=" + iItemClassID ;

                iRet = oTools.ExecuteSQL(oTools.Native, sSql, ref sStatus, ref sErr);

                if (iRet < 0) throw new Exception(sErr);
                else
                {
                    //reflect the changes to categoryDataSet

                    DataRow[] rows = oDs.Tables[0].Select("ITEM_CLASS_ID = " + iItemClassID);

                    // Only the first matching row is changed. AcceptChanges marks the edits as
                    // committed so the DataSet shows no pending changes.
                    if (rows.Length > 0)
                    {
                        rows[0]["CLASS_NAME"] = txtClassName.Text.ToString();
                        rows[0]["ICON_FILE_ID"] = iFileID;
                        oDs.AcceptChanges();
                    }
                }

                return iRet; 
            }
            catch (Exception exc)
            {
                iRet = -1;
                sErr = exc.Message;
                return iRet;
            }
        }

        /// <summary>
        /// Returns 1 on success, or -1 with sErr set. The new ID comes from the NEXT_ITEM_CLASS_ID
        /// counter in CBS_COUNTERS, and the last-edited fields come from oTools.GetDate and
        /// oTools.LoginName.
        /// </summary>
        private int InsertData(ref string sErr)
        {
            int iRet = -1;
            int iID = 0;
            DataSet oLocalDataSet = new DataSet();
            string Search = string.Empty;

            int iCount = 0;
            try
            {
                Search = "CBS_ITEM_CLASS_MSTR.CLASS_NAME ='" + oTools.CompileSQL(txtClassName.Text.ToString()) + "'";
                iRet = (int)WBizLogics.CAccessGateway.GetCount("CBS_ITEM_CLASS_MSTR", Search, ref iCount, ref sErr);
                if ((iCount > 0))
                {
                    throw new Exception("Class Name already exists.");
                }

                sSql = new string[1];
                iRet = oTools.GetNextID("NEXT_ITEM_CLASS_ID",
                                        "CBS_COUNTERS",
                                        ref iID,
                                        ref sErr);
                if (iRet == -1)
                {
                    throw new Exception(sErr);
                }
                string sDate = string.Empty;

                iRet = oTools.GetDate(ref sDate, ref sErr);
                // Fills the iFileID field. It stays 0 when no icon file was chosen, so the row is
                // inserted with ICON_FILE_ID 0. The return value is not checked here.
                SaveImage(ref iFileID);
                sStatus = new string[1];

                sSql[0] = "INSERT INTO CBS_ITEM_CLASS_MSTR  (ITEM_CLASS_ID,CLASS_NAME,ICON_FILE_ID,LAST_EDITED_ON,LAST_EDITED_BY ) VALUES (" +
                    iID + ",'"
                    + oTools.CompileSQL(txtClassName.Text.ToString()) +
                    "'," + iFileID + ",'" + sDate + "','" + oTools.LoginName + "')";
                iRet = oTools.ExecuteSQL(oTools.Native, sSql, ref sStatus, ref sErr);

                if (iRet < 0) throw new Exception(sErr);
                else
                {
                    //reflect the changes to categoryDataSet

                    DataRow row;
                    // Adds the new class to the caller's table so that the caller can show it
                    // without querying again.
                    row = oDs.Tables[0].NewRow();
                    row["ITEM_CLASS_ID"] = iID;
                    row["CLASS_NAME"] = txtClassName.Text.ToString();
                    row["ICON_FILE_ID"] = iFileID;
                    oDs.Tables[0].Rows.Add(row);
                    oDs.AcceptChanges();
                    iRet = 1;

                    return iRet;
                }
            }
            catch (Exception exc)
            {
                iRet = -1;
                sErr = exc.Message;
                return iRet;
            }
        }

        /// <summary>
        /// Saves the User Image
        /// </summary>
        /// <param name="iImageFileID">
        /// Returns the File Id of the Saved Image File
        /// </param>

        private int SaveImage(ref int iImageFileID)
        {
            string sMsg = string.Empty;
            try
            {
                // Reset first so callers get 0 whenever no new file is saved.
                iImageFileID = 0;
                FileManager.FileManager oFile = new FileManager.FileManager(ref oTools);
                oTools.Msg("Saving your Image Files...");
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                if (lblImagePath.Tag != null &&
                    !(lblImagePath.Tag.ToString().Trim().Equals(string.Empty)) &&
                    System.IO.File.Exists(lblImagePath.Tag.ToString().Trim()))
                {
                    if (imgClass.Tag != null && imgClass.Tag.ToString() != "" && Convert.ToInt32(imgClass.Tag) > 0)
                    {
                        if (oFile.Overwrite(Convert.ToInt32(imgClass.Tag), lblImagePath.Tag.ToString(), ref sMsg) < 1)
                            throw new Exception(sMsg);
                    }
                    else
                    {
                        if (oFile.Save(ref iImageFileID, lblImagePath.Tag.ToString(), ref sMsg, false, NucleusEnumerators.Document.DocumentType.Item_Class_Icon) < 1)
                            throw new Exception(sMsg);
                        imgClass.Tag = iImageFileID.ToString();
                    }
                }

                return 1;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName,
                      System.Windows.Forms.MessageBoxButtons.OK,
                      System.Windows.Forms.MessageBoxIcon.Warning);
                // Logging failures are ignored so that the warning and the -1 result still stand.
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "SaveImage", this.Name, "Masters");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// In Add mode the lookup uses ID 0. A found row fills the name box and, when ICON_FILE_ID
        /// is above 0, the picture through ShowSavedImage.
        /// </summary>
        private void frmItemClassEntry_Load(object sender, EventArgs e)
        {
            try
            {
                //if only new class is coming in
                DataRow[] rows = oDs.Tables[0].Select("ITEM_CLASS_ID=" + iItemClassID);

                if (rows.Length > 0)
                {
                    //display values as keyed in          
                    txtClassName.Text = rows[0]["CLASS_NAME"].ToString();

                    iFileID = Convert.ToInt32(rows[0]["ICON_FILE_ID"].ToString());

                    if (iFileID > 0)
                    {
                        //Image loaded 
                        ShowSavedImage(iFileID.ToString());
                    }
                }
                // Passes the form itself, the module name and the form name to
                // CWEIManager.Initialise. The sMsg it returns is not examined.
                CWEIManager WEIManager = null;
                object myObjParent = null;
                string sMsg = string.Empty;
                WEIManager = new CWEIManager(ref oTools);
                myObjParent = this;
                WEIManager.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name,
                    this.Name, ref myObjParent, ref sMsg);

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName,
                      System.Windows.Forms.MessageBoxButtons.OK,
                      System.Windows.Forms.MessageBoxIcon.Warning);
            }
            
        }

        /// <summary>
        /// Same steps as linkLabelSetIcon_Click: it clears imgClass.Tag and records the chosen path
        /// in lblImagePath.Tag.
        /// </summary>
        private void linkLabelSetIcon_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                OpenFileDialog OD = new OpenFileDialog();
                OD.RestoreDirectory = true;
                OD.CheckFileExists = true;
                OD.CheckPathExists = true;
                OD.Multiselect = false;
                OD.Filter = "(*.ICO)|*.ICO";

                if (OD.ShowDialog() == DialogResult.OK)
                {
                    string sFileName = OD.FileName;
                    OD.Dispose();
                    //Reset Tag
                    imgClass.Tag = null;
                    //Show the image
                    imgClass.ImageLocation = sFileName;
                    lblImagePath.Tag = sFileName;
                }

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName,
                      System.Windows.Forms.MessageBoxButtons.OK,
                      System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        private void linkLabelRemoveIcon_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            
        }

        /// <summary>
        /// Turns a stored file ID into a preview. "" or "0" means no icon, so nothing is shown and
        /// the method returns 1. Otherwise the file is copied to a new temp file, which becomes the
        /// picture's source. imgClass.Tag becomes the ID on success and "-1" when the copy fails. A
        /// non-numeric ID throws inside Convert, is logged and returns -1.
        /// </summary>
        private int ShowSavedImage(string sFileID)
        {
            try
            {
                int iSavedImageFileID = -1;
                string sTempPath = string.Empty;
                string sMsg = string.Empty;
                string[] sStatus = new string[1];
                DataSet oData = new DataSet();
                
                oTools.Msg("Displaying image...");
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                if ((sFileID != "") && (sFileID != "0"))
                    iSavedImageFileID = Convert.ToInt32(sFileID);

                FileManager.FileManager oFile = new FileManager.FileManager(ref oTools);

                if (iSavedImageFileID != -1)
                {
                    oTools.Msg("Downloading image file...");
                    sTempPath = System.IO.Path.GetTempFileName();

                    if (oFile.Copy(iSavedImageFileID, sTempPath, ref sMsg) != 1)
                        imgClass.Tag = "-1";
                    else
                        imgClass.Tag = iSavedImageFileID.ToString();

                    imgClass.ImageLocation = sTempPath;
                }
                return 1;
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "Masters");
                }
                catch { }
                return -1;
            }
            finally
            {
                // Runs on every path, so the status message and the cursor are always restored
                // after the wait cursor was set.
                oTools.Msg();
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Validates in this order: the name must not be blank, and it must pass
        /// RemoveIllegalCharacters_In_FileNames unchanged. Then it checks the in-memory table for a
        /// duplicate before InsertData or UpdateData checks the database. Any failure is shown as a
        /// message and the form stays open. Success closes the form.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            string sFiltered = string.Empty;
            int iRet = -1;
            try
            {
                if (txtClassName.Text.ToString().Trim().Length == 0)
                {
                    throw new Exception("Enter classification name.");
                }

                sFiltered = oTools.RemoveIllegalCharacters_In_FileNames(txtClassName.Text);
                if (!sFiltered.Equals(txtClassName.Text))
                {
                    throw new Exception("Special characters cannot be included in Classfication Name.");
                }

                switch (dbOper)
                {
                    case NumberGenerator.NumberGen.DBOperation.Add:
                        if ((oDs.Tables.Count > 0) && (oDs.Tables[0].Rows.Count > 0))
                        {
                            DataRow[] rows = oDs.Tables[0].Select("CLASS_NAME = '" + oTools.CompileSQL(txtClassName.Text) + "'");
                            if (rows.Length > 0)
                            {
                                throw new Exception("Classification name is already existing.");
                            }
                        }
                        iRet = InsertData(ref sErr);
                        if (iRet < 0)
                            throw new Exception(sErr);
                        break;

                    case NumberGenerator.NumberGen.DBOperation.Modify:
                        if ((oDs.Tables.Count > 0) && (oDs.Tables[0].Rows.Count > 0))
                        {
                            // ITEM_CLASS_ID is excluded so the edited class does not count as its
                            // own duplicate. The name is escaped with CompileSQL before it goes
                            // into the filter expression.
                            DataRow[] rows = oDs.Tables[0].Select("ITEM_CLASS_ID <>" + iItemClassID + " AND CLASS_NAME = '" + oTools.CompileSQL(txtClassName.Text) + "'");
                            if (rows.Length > 0)
                            {
                                throw new Exception("Classification name is already existing.");
                            }
                        }
                        iRet = UpdateData(ref sErr);
                        if (iRet < 0)
                            throw new Exception(sErr);
                        break;
                }
                // With an operation other than Add or Modify, iRet stays -1, so the form closes
                // without a message.
                if (iRet == 1)
                {
                    switch (dbOper)
                    {
                        case NumberGenerator.NumberGen.DBOperation.Add:
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_574"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        case NumberGenerator.NumberGen.DBOperation.Modify:
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_576"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                    }
                }
                Close();
            }
            catch (Exception exc)
            {
                // An exception with an empty message is swallowed without notice, and the dialog
                // stays open.
                if (exc.Message.ToString() != "")
                {
                    MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    try
                    {
                        oTools.ErrorLog(exc.ToString(), exc.Message, "btnOk_Click", this.Name, "Masters");
                    }
                    catch { }
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Lets the user pick a single existing .ICO file and previews it. Clearing imgClass.Tag
        /// makes the next save store the file as new rather than overwrite the previous one.
        /// </summary>
        private void linkLabelSetIcon_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog OD = new OpenFileDialog();
                OD.RestoreDirectory = true;
                OD.CheckFileExists = true;
                OD.CheckPathExists = true;
                OD.Multiselect = false;
                OD.Filter = "(*.ICO)|*.ICO";

                if (OD.ShowDialog() == DialogResult.OK)
                {
                    string sFileName = OD.FileName;
                    OD.Dispose();
                    //Reset Tag
                    imgClass.Tag = null;
                    //Show the image
                    imgClass.ImageLocation = sFileName;
                    lblImagePath.Tag = sFileName;
                }

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName,
                      System.Windows.Forms.MessageBoxButtons.OK,
                      System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Clears the preview and the chosen path, and sets Tag to 0. UpdateData then writes
        /// ICON_FILE_ID 0, and SaveImage has no file to store.
        /// </summary>
        private void linkLabelRemoveIcon_Click(object sender, EventArgs e)
        {
            try
            {
                imgClass.Image = null;
                imgClass.ImageLocation = null;
                imgClass.Tag = 0;
                lblImagePath.Tag = null;
            }
            catch
            { }

        }
        /// <summary>
        /// Cleans the text as it is typed. Leading spaces and the nine characters removed by
        /// RemoveIllegalCharacters are stripped, then one leading apostrophe, and the caret moves
        /// to the end. Example: " 'a:b" becomes "ab".
        /// </summary>
        private void txtClassName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (txtClassName.Text == string.Empty)
                    return;
                string sFiltered = string.Empty;
                string str = string.Empty;
                int cPosition = txtClassName.SelectionStart;

                sFiltered = RemoveIllegalCharacters(txtClassName.Text.ToString().TrimStart());
                // Throws when filtering leaves an empty string, for example when only ":" was
                // typed. The catch then leaves the text as typed, and btnOk_Click rejects it
                // later.
                str = sFiltered.Substring(0, 1);

                if (str == "'")
                {
                    sFiltered = sFiltered.Substring(1, sFiltered.Length - 1);
                }

                // Assigning Text may raise this handler again on the cleaned value, which removes
                // any further leading apostrophe.
                txtClassName.Text = sFiltered;
                txtClassName.SelectionStart = sFiltered.Length;

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Deletes every occurrence of / \ : * ? " &lt; &gt; and |. Example: "a/b:c" returns "abc".
        /// Any exception is ignored, and the string as processed so far is returned.
        /// </summary>
        public string RemoveIllegalCharacters(string ToBeCorrected)
        {
            try
            {
                ToBeCorrected = ToBeCorrected.Replace("/", "");
                ToBeCorrected = ToBeCorrected.Replace(@"\", "");
                ToBeCorrected = ToBeCorrected.Replace(":", "");
                ToBeCorrected = ToBeCorrected.Replace("*", "");
                ToBeCorrected = ToBeCorrected.Replace("?", "");
                ToBeCorrected = ToBeCorrected.Replace("\"", "");
                ToBeCorrected = ToBeCorrected.Replace("<", "");
                ToBeCorrected = ToBeCorrected.Replace(">", "");
                ToBeCorrected = ToBeCorrected.Replace("|", "");
            }
            catch { }
            return ToBeCorrected;
        }
    }
}
