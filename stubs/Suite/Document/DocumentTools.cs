// Stands in for the suite's document register (Document): DOC_INFO rows, each pointing at a stored file (FILE_INDEX).
using System;
using System.Collections.Generic;
using System.Data;
using StandIn;

namespace Document
{
    public class DocumentTools
    {
        Shared.Tools oTools;

        public DocumentTools(ref Shared.Tools roTools) { oTools = roTools; }

        /// <summary>
        /// Lets the user pick documents of the register (several at once). roDs gets one table (IDOC_ID, DOC_NO,
        /// DOC_DESCRIPTION, REV_NO_VALUE, FILE_ID, ORDER_ID) holding the picked rows, none when cancelled. 1, or -1 with rsErr.
        /// </summary>
        public int Get_Documents(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataTable oDt = Db.Query(oTools, "SELECT IDOC_ID,DOC_NO,DOC_DESCRIPTION,REV_NO_VALUE,FILE_ID,ORDER_ID FROM DOC_INFO ORDER BY DOC_NO");
                List<DataRow> oRows = PickDialog.Pick("Select documents", oDt, true, "FILE_ID", "ORDER_ID");
                roDs = new DataSet();
                roDs.Tables.Add(PickDialog.Subset(oDt, oRows));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Whether a DOC_INFO row with this id exists. 1, or -1 with rsErr.</summary>
        public int IsDocumentExists(int iDocID, ref bool rbExists, ref string rsErr)
        {
            try
            {
                rbExists = Convert.ToInt32(Db.Scalar(oTools, "SELECT COUNT(*) FROM DOC_INFO WHERE IDOC_ID=@p0", iDocID)) > 0;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>Opens the document's file with the system's viewer. 1, or -1 with rsErr.</summary>
        public int View(int iDocID, ref string rsErr)
        {
            try
            {
                object o = Db.Scalar(oTools, "SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID=@p0", iDocID);
                if (o == null) throw new Exception("Document " + iDocID + " does not exist.");
                if (o == DBNull.Value) throw new Exception("Document " + iDocID + " has no file.");
                return new Utilities.DocumentTools(ref oTools).View_File(Convert.ToInt32(o), ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Removes a document: its DOC_INFO row, then its stored file. 1 when removed, 0 when no such document,
        /// -1 with rsErr on failure. bFlag and sMode: every caller passes true and "remove"; they change nothing here.
        /// </summary>
        public int Remove(int iDocID, bool bFlag, ref string rsErr, string sMode)
        {
            try
            {
                object o = Db.Scalar(oTools, "SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID=@p0", iDocID);
                if (o == null) return 0;
                Db.Execute(oTools, "DELETE FROM DOC_INFO WHERE IDOC_ID=@p0", iDocID);
                if (o != DBNull.Value && Convert.ToInt32(o) > 0)
                {
                    string sName = string.Empty;
                    FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);
                    if (oFM.StoredPath(Convert.ToInt32(o), ref sName) != null && oFM.Delete(Convert.ToInt32(o), ref rsErr) != 1) return -1;
                }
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
