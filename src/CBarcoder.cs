/*
 * Turns a text value into a Code 39 barcode bitmap and places a barcode image file into the header
 * or footer of an existing Word document. MakeBarcode builds a string of wide, narrow and gap
 * elements, sizes a bitmap from that string, paints the bars and saves the file.
 * ExportBarCodeToWordDocument drives Word through the link object in a fixed order: connect or
 * start, open, insert picture, save, close, and quit only when it started Word itself. Both
 * methods report through a ReturnCodes value and pass messages back in a ref string.
 */
using System;
using System.IO;
using Shared;
using WMsg;

namespace CertificationBreakdownStructure
{
    public class CBarcoder
    {
        /// <summary>
        /// Result values of the public methods; the code here returns only SUCCESS and FAILURE.
        /// </summary>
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

        // Code 39: the nine elements of each character, bar and space in turn, w wide and n narrow;
        // '*' starts and ends the code.
        private const string sCode39Chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. *";
        /// <summary>
        /// Indexed in parallel with sCode39Chars: a character's pattern sits at the same position
        /// as that character in the string, so both must keep the same order and length.
        /// </summary>
        private static readonly string[] saCode39 = {
            "nnnwwnwnn", "wnnwnnnnw", "nnwwnnnnw", "wnwwnnnnn", "nnnwwnnnw", "wnnwwnnnn", "nnwwwnnnn", "nnnwnnwnw", "wnnwnnwnn", "nnwwnnwnn",
            "wnnnnwnnw", "nnwnnwnnw", "wnwnnwnnn", "nnnnwwnnw", "wnnnwwnnn", "nnwnwwnnn", "nnnnnwwnw", "wnnnnwwnn", "nnwnnwwnn", "nnnnwwwnn",
            "wnnnnnnww", "nnwnnnnww", "wnwnnnnwn", "nnnnwnnww", "wnnnwnnwn", "nnwnwnnwn", "nnnnnnwww", "wnnnnnwwn", "nnwnnnwwn", "nnnnwnwwn",
            "wwnnnnnnw", "nwwnnnnnw", "wwwnnnnnn", "nwnnwnnnw", "wwnnwnnnn", "nwwnwnnnn", "nwnnnnwnw", "wwnnnnwnn", "nwwnnnwnn", "nwnnwnwnn" };

        /// <summary>
        /// Draws vsBC as a Code 39 barcode into the bitmap file rsBCFile; characters that Code 39
        /// has no pattern for are left out. Returns SUCCESS, or FAILURE with the message in rsErr.
        /// </summary>
        public CBarcoder.ReturnCodes MakeBarcode(string vsBC, ref string rsBCFile, ref string rsErr)
        {
            try
            {
                // Collects each character's nine-element pattern followed by a 'g', so the string
                // holds only the letters w, n and g.
                System.Text.StringBuilder sbPattern = new System.Text.StringBuilder();
                // Input is upper-cased and stripped of '*', so the only asterisks are the added
                // start and stop marks; characters missing from sCode39Chars are dropped without
                // error, and a null vsBC throws and ends as FAILURE.
                foreach (char c in "*" + vsBC.ToUpperInvariant().Replace("*", "") + "*")
                    if (sCode39Chars.IndexOf(c) >= 0) sbPattern.Append(saCode39[sCode39Chars.IndexOf(c)]).Append('g');
                // Width is 20 px of margin plus 6 px for each w and 2 px for each n or g; a
                // pattern with three wide elements costs 18+12=30 px plus 2 for its gap, so an
                // empty vsBC (just the two asterisks) gives 20+2*32=84 px.
                int iWidth = 20;
                foreach (char c in sbPattern.ToString()) iWidth += c == 'w' ? 6 : 2;
                using (System.Drawing.Bitmap oBmp = new System.Drawing.Bitmap(iWidth, 60))
                using (System.Drawing.Graphics oGr = System.Drawing.Graphics.FromImage(oBmp))
                {
                    oGr.Clear(System.Drawing.Color.White);
                    // x starts at 10 to leave half the margin on the left; i counts elements
                    // within the current character, with even positions being bars and odd ones
                    // spaces.
                    int x = 10, i = 0;
                    foreach (char c in sbPattern.ToString())
                    {
                        // 'g' is the narrow gap between characters; the next character starts on a bar.
                        if (c == 'g') { x += 2; i = 0; continue; }
                        // Only bars are painted, 50 px tall from y=5 in the 60 px bitmap; spaces
                        // stay the white background, but x still advances by their width.
                        if (i++ % 2 == 0) oGr.FillRectangle(System.Drawing.Brushes.Black, x, 5, c == 'w' ? 6 : 2, 50);
                        x += c == 'w' ? 6 : 2;
                    }
                    // FileMode.Create replaces any file already at rsBCFile; the path is only read
                    // here, never changed.
                    using (FileStream oFs = new FileStream(rsBCFile, FileMode.Create, FileAccess.Write))
                        oBmp.Save(oFs, System.Drawing.Imaging.ImageFormat.Bmp);
                }
                return ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return ReturnCodes.FAILURE;
            }
        }

        public CBarcoder.ReturnCodes ReadBarcode(string vsBCFile, ref string rsBC, ref string rsErr)
        {
            return ReturnCodes.SUCCESS;
        }

        public CBarcoder.ReturnCodes ExportBarCodeToWordDocument(string vsBCPath, string vsDocPath, CBarcoder.BCLocation viLocation, ref string rsErr)
        {
            // The link object wraps Word automation; each call on it reports errors through rsErr,
            // which the failure branches below then prefix with a catalog message.
            AppLink.WrenchWordLink objWrenchWordLink = new AppLink.WrenchWordLink();

            // Stays FAILURE unless the picture is inserted and the document saved, so every other
            // path returns FAILURE with rsErr set.
            CBarcoder.ReturnCodes iStatus = ReturnCodes.FAILURE;
            bool bStartedWord = false;
            try
            {
                if (System.IO.File.Exists(vsDocPath))
                {
                    if (System.IO.File.Exists(vsBCPath))
                    {
                        // A result of -1 from ConnectToWord means no running instance was
                        // attached, so a hidden one is started and flagged for quitting at the
                        // end.
                        if ((int)objWrenchWordLink.ConnectToWord(AppLink.WrenchWordLink.ShowMode.MODE_HIDDEN, ref rsErr) == -1)
                        {
                            bStartedWord = true;
                            if ((int)objWrenchWordLink.StartWord(AppLink.WrenchWordLink.ShowMode.MODE_HIDDEN, ref rsErr) == -1)
                                throw new Exception("MS Word application could not be started. Please check the MS Office installation.");
                        }
                        if (objWrenchWordLink.OpenDocument(vsDocPath, ref rsErr) == AppLink.WrenchWordLink.ReturnCodes.SUCCESS)
                        {
                            // Any value other than FOOTER places the picture in the header.
                            if (viLocation == BCLocation.FOOTER)
                            {
                                if (objWrenchWordLink.InsertPicture(vsBCPath, AppLink.WrenchWordLink.DocLocation.FOOTER, ref rsErr) == AppLink.WrenchWordLink.ReturnCodes.SUCCESS)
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
                            // The document was already saved to vsDocPath above, so it is closed
                            // without saving, whether insertion and saving succeeded or not.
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

            // Word is quit only when it was started here, including after an exception, and this
            // call can overwrite the message built in rsErr above.
            if (bStartedWord)
                objWrenchWordLink.QuitApplication(ref rsErr);
            objWrenchWordLink = null;
            return iStatus;
        }
    }
}
