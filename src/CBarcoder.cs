using System;
using System.IO;
using Shared;
using WMsg;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// Wraps barcode creation and insertion of a barcode image into a Word document; the codes in
    /// ReturnCodes are what callers test against.
    /// </summary>
    public class CBarcoder
    {
        public enum ReturnCodes
        {
            SUCCESS = 1,
            FAILURE = -1,
            EMPTY = 0,
            ALREADY_EXISTING = 2
        };

        public enum BCLocation
        {
            HEADER,
            FOOTER
        };

        /// <summary>
        /// Always returns SUCCESS and leaves rsBCFile and rsErr untouched.
        /// </summary>
        public CBarcoder.ReturnCodes MakeBarcode(string vsBC, ref string rsBCFile, ref string rsErr)
        {
            return ReturnCodes.SUCCESS;
        }

        /// <summary>
        /// Always returns SUCCESS and leaves rsBC and rsErr untouched.
        /// </summary>
        public CBarcoder.ReturnCodes ReadBarcode(string vsBCFile, ref string rsBC, ref string rsErr)
        {
            return ReturnCodes.SUCCESS;
        }

        /// <summary>
        /// Returns SUCCESS only when the document and image both exist, Word can be reached, the
        /// picture is inserted and the save succeeds; every other path leaves FAILURE with a
        /// message in rsErr.
        /// </summary>
        public CBarcoder.ReturnCodes ExportBarCodeToWordDocument(string vsBCPath, string vsDocPath, CBarcoder.BCLocation viLocation, ref string rsErr)
        {
            AppLink.WrenchWordLink objWrenchWordLink = new AppLink.WrenchWordLink();

            CBarcoder.ReturnCodes iStatus = ReturnCodes.FAILURE;
            try
            {
                if (System.IO.File.Exists(vsDocPath))
                {
                    if (System.IO.File.Exists(vsBCPath))
                    {
                        // An already running Word instance is reused first; a new hidden one is
                        // started only when connecting returns -1.
                        if ((int)objWrenchWordLink.ConnectToWord(AppLink.WrenchWordLink.ShowMode.MODE_HIDDEN, ref rsErr) == -1)
                        {
                            if ((int)objWrenchWordLink.StartWord(AppLink.WrenchWordLink.ShowMode.MODE_HIDDEN, ref rsErr) == -1)
                                throw new Exception("MS Word application could not be started. Please check the MS Office installation.");
                        }
                        if (objWrenchWordLink.OpenDocument(vsDocPath, ref rsErr) == AppLink.WrenchWordLink.ReturnCodes.SUCCESS)
                        {
                            // Any location other than FOOTER puts the barcode in the header.
                            if (viLocation == BCLocation.FOOTER)
                            {
                                if (objWrenchWordLink.InsertPicture(vsBCPath, AppLink.WrenchWordLink.DocLocation.FOOTER, ref rsErr) == AppLink.WrenchWordLink.ReturnCodes.SUCCESS)
                                {
                                    if (objWrenchWordLink.SaveDocument(vsDocPath, ref rsErr) == AppLink.WrenchWordLink.ReturnCodes.SUCCESS)
                                        iStatus = ReturnCodes.SUCCESS;
                                    else
                                    {
                                        // Each failure message is put in front of rsErr so the
                                        // detail from the Word link is kept after it.
                                        rsErr = WMsg.MsgManager.GetMessage("M_5410") + rsErr;
                                    }
                                }
                                else
                                {
                                    rsErr = WMsg.MsgManager.GetMessage("M_6266") + rsErr;
                                }
                            }
                            else
                            {
                                if (objWrenchWordLink.InsertPicture(vsBCPath, AppLink.WrenchWordLink.DocLocation.HEADER, ref rsErr) == AppLink.WrenchWordLink.ReturnCodes.SUCCESS)
                                {
                                    if (objWrenchWordLink.SaveDocument(vsDocPath, ref rsErr) == AppLink.WrenchWordLink.ReturnCodes.SUCCESS)
                                        iStatus = ReturnCodes.SUCCESS;
                                    else
                                    {
                                        rsErr = WMsg.MsgManager.GetMessage("M_5410") + rsErr;
                                    }
                                }
                                else
                                {
                                    rsErr = WMsg.MsgManager.GetMessage("M_6266") + rsErr;
                                }
                            }
                            // The document is explicitly saved before this point, so it is closed
                            // without saving; a failed insert therefore leaves the file on disk as
                            // it was.
                            objWrenchWordLink.CloseDocument(AppLink.WrenchWordLink.SaveMode.DONT_SAVE, ref rsErr);

                        }
                        else
                        {
                            rsErr = WMsg.MsgManager.GetMessage("M_5598") + vsDocPath + " could not be opened. ERROR : \r\n" + rsErr;
                        }
                    }
                    else
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_7042");
                    }

                }
                else
                {
                    rsErr = WMsg.MsgManager.GetMessage("M_7102") + vsDocPath + " does not exist!";
                }
            }
            catch (Exception ex)
            {
                rsErr = WMsg.MsgManager.GetMessage("M_7360") + ex.Message;
            }

            // Word is quit on every path, including after an exception, and this call can
            // overwrite the message built in rsErr above.
            objWrenchWordLink.QuitApplication(ref rsErr);
            objWrenchWordLink = null;
            return iStatus;
        }
    }
}
