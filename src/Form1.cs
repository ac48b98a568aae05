/*
 * Windows form with a reference-number text box and an OK button; the constructor that takes a
 * Shared.Tools keeps that instance in oTools.
 */
using System;
using System.Windows.Forms;
using Shared;
namespace CertificationBreakdownStructure
{
    public partial class Form1 : Form
    {
        #region Variables

        private Shared.Tools oTools;
        string sErr = string.Empty;
        int iRet = 0;
        #endregion

        #region Constructors

        public Form1()
        {
            InitializeComponent();
        }
        public Form1(Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }
        #endregion

        #region Methods
        private void btnOK_Click(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
