/*
 * Lists the item characteristics linked to one item class in a multi-select grid and returns the
 * chosen rows through the public oRow field. The constructor stores the tools object and class id.
 * Load fills the grid with a query built from that id. Select, or a double-click while rows are
 * selected, copies every selected row into oRow and closes the form. Cancel sets oRow to null.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using Shared;
using WMsg;

namespace CertificationBreakdownStructure
{
	public partial class frmCBSDefCharSelect : Form
	{
		public frmCBSDefCharSelect(Shared.Tools OoTools, int iClassId)
		{
			InitializeComponent();
			oTools = OoTools;
			itmClassId = iClassId;
		}

		private void frmCBSDefCharSelect_Load(object sender, EventArgs e)
		{
			// Any exception from filling or initialising is swallowed, so the form still opens.
			try
			{
				FillGrid();
				CWEIManager cweimgr = new CWEIManager(ref oTools);
				object OmodifiedBy = new object();
				OmodifiedBy = this;
				string sMessage = string.Empty;
				if (cweimgr.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref OmodifiedBy, ref sMessage) != 1)
				{
				}
			}
			catch
			{
			}
		}

		private void FillGrid()
		{
			dsCharDetails = new DataSet();
			string[] sField = new string[2];
			string sMessage = string.Empty;
			// itmClassId is an int, so class 7 gives "WHERE ITEM_CLASS_ID  = 7".
			sField[0] = "*,SELECT CIM.ICHAR_ID,";
            sField[0] += "CIM.ICHAR_NAME FROM CBS_ITEM_CHAR_MSTR CIM INNER JOIN CBS_ICHAR_ICLASS_LINK CIL ON  CIM.ICHAR_ID = CIL.ICHAR_ID WHERE ITEM_CLASS_ID  = " + itmClassId;
			// On -1 the error is shown and the grid stays unbound.
			if (oTools.GetData(oTools.Native, sField, ref dsCharDetails, ref sMessage) == -1)
			{
				MessageBox.Show(MsgManager.GetMessage("M_2155") + sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				return;
			}
			grdDefCharSelect.DataSource = null;
			grdDefCharSelect.DataSource = dsCharDetails.Tables[0].DefaultView;
			System.Windows.Forms.Cursor.Current = Cursors.Default;
            
		}
          
		private void btnSelect_Click(object sender, EventArgs e)
		{
			Hide();
			DevExpress.XtraGrid.Views.Grid.GridView View = grdDefCharSelect.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
			int[] iSelectedRows = new int[View.SelectedRowsCount];
			// With nothing selected, oRow becomes an empty array rather than null, unlike cancel.
			oRow = new DataRow[View.SelectedRowsCount];
			iSelectedRows = View.GetSelectedRows();
			for (int i = 0; i < View.SelectedRowsCount; i++)
			{
				// Each selected row handle is mapped back to its DataRow in dsCharDetails.
				oRow[i] = View.GetDataRow(View.GetSelectedRows()[i]);
			}
			Close();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			oRow = null;
			Close();
		}

		private void grdDefCharSelect_DoubleClick(object sender, EventArgs e)
		{
            DevExpress.XtraGrid.Views.Grid.GridView View = grdDefCharSelect.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
            int iSelectedRowsCount = View.SelectedRowsCount;
            // Without a selection the double-click does nothing and the form stays open.
            if (iSelectedRowsCount > 0)
			btnSelect_Click(sender, e);
		}
	}
}
