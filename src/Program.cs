using System;
using System.Windows.Forms;

namespace CertificationBreakdownStructure
{
    /// <summary>
    /// The host's part: the session from App.config, and the screen that the arguments name.
    /// </summary>
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Shared.Tools oTools = new Shared.Tools();
            Application.Run(CreateScreen(ref oTools, args));
        }

        /// <summary>
        /// No argument: the main window for a new CBS; a number: that CBS; else a master screen by name.
        /// </summary>
        public static Form CreateScreen(ref Shared.Tools oTools, string[] args)
        {
            int iCBSId;
            if (args.Length == 0) return new frmCBSMain(ref oTools);
            if (int.TryParse(args[0], out iCBSId)) return new frmCBSMain(ref oTools, iCBSId);
            switch (args[0].ToLowerInvariant())
            {
                case "itemclasses": return new frmItemClassMaster(ref oTools);
                case "classifications": return new frmCBSClassCharLinkList(ref oTools);
                case "characteristics": return new frmItemCharList(ref oTools);
                case "certificates": return new frmCertificationMaster(ref oTools);
                case "functionalsecurity": return new frmCBSFunctionalSecurity(ref oTools);
                case "refitemsearch": return new frmRefItemSearch(ref oTools, int.Parse(args[1]), int.Parse(args[2]));
            }
            throw new ArgumentException("Unknown screen: " + args[0]);
        }
    }
}
