// Stands in for Word automation (AppLink.WrenchWordLink, Word_Interface): no Word here; the values and pictures meant for a document are kept and written to a text file beside it.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace AppLink
{
    public class WrenchWordLink
    {
        public enum ReturnCodes { FAILURE = -1, SUCCESS = 1 }
        public enum ShowMode { MODE_HIDDEN, MODE_NORMAL }
        public enum DocLocation { HEADER, FOOTER }
        public enum SaveMode { DONT_SAVE, SAVE }

        bool bStarted;
        string sDocument;
        /// <summary>Pictures inserted into the open document: "HEADER: path" / "FOOTER: path".</summary>
        public List<string> Pictures = new List<string>();

        /// <summary>No Word instance runs to connect to: FAILURE.</summary>
        public ReturnCodes ConnectToWord(ShowMode eMode, ref string rsErr)
        {
            rsErr = "No running Word instance.";
            return ReturnCodes.FAILURE;
        }

        public ReturnCodes StartWord(ShowMode eMode, ref string rsErr)
        {
            bStarted = true;
            return ReturnCodes.SUCCESS;
        }

        public ReturnCodes OpenDocument(string sPath, ref string rsErr)
        {
            if (!bStarted) { rsErr = "Word is not started."; return ReturnCodes.FAILURE; }
            if (!File.Exists(sPath)) { rsErr = sPath + " does not exist."; return ReturnCodes.FAILURE; }
            sDocument = sPath;
            Pictures.Clear();
            return ReturnCodes.SUCCESS;
        }

        public ReturnCodes InsertPicture(string sPicture, DocLocation eLocation, ref string rsErr)
        {
            if (sDocument == null) { rsErr = "No document is open."; return ReturnCodes.FAILURE; }
            if (!File.Exists(sPicture)) { rsErr = sPicture + " does not exist."; return ReturnCodes.FAILURE; }
            Pictures.Add(eLocation + ": " + sPicture);
            return ReturnCodes.SUCCESS;
        }

        /// <summary>Writes what the document received to "sPath.word.txt".</summary>
        public ReturnCodes SaveDocument(string sPath, ref string rsErr)
        {
            try
            {
                if (sDocument == null) throw new Exception("No document is open.");
                File.WriteAllLines(sPath + ".word.txt", Pictures.ToArray());
                return ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return ReturnCodes.FAILURE;
            }
        }

        public ReturnCodes CloseDocument(SaveMode eMode, ref string rsErr)
        {
            sDocument = null;
            return ReturnCodes.SUCCESS;
        }

        public ReturnCodes QuitApplication(ref string rsErr)
        {
            sDocument = null;
            bStarted = false;
            return ReturnCodes.SUCCESS;
        }
    }

    /// <summary>Fills a Word template's fields: the values are kept (Values) and written to "path.values.txt" beside the document.</summary>
    public class Word_Interface
    {
        /// <summary>"CONTAINER/LOCATION/FIELD_NAME" → value of the last fill.</summary>
        public Dictionary<string, string> Values = new Dictionary<string, string>();

        /// <summary>Rows of table 0: FIELD_NAME, CONTAINER, LOCATION, VALUE; TARGET_EXISTS gets Y. 1, or -1 with rsErr.</summary>
        public int Word_SetValues(string sPath, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                if (!File.Exists(sPath)) throw new FileNotFoundException(sPath + " does not exist.");
                Values.Clear();
                StringBuilder sb = new StringBuilder();
                foreach (DataRow oRow in roDs.Tables[0].Rows)
                {
                    string sKey = oRow["CONTAINER"] + "/" + oRow["LOCATION"] + "/" + oRow["FIELD_NAME"];
                    Values[sKey] = oRow["VALUE"].ToString();
                    sb.AppendLine(sKey + " = " + oRow["VALUE"]);
                    if (roDs.Tables[0].Columns.Contains("TARGET_EXISTS")) oRow["TARGET_EXISTS"] = "Y";
                }
                File.WriteAllText(sPath + ".values.txt", sb.ToString());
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
