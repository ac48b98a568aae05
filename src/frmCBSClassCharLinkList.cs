/*
 * Lists item classifications in a master grid with two detail levels under each class: its linked
 * characteristics and its linked certificates. From here the user can search the list, add, change
 * or remove a classification, and open the characteristic and certificate link editors. FillGrid
 * loads three result sets into the shared DataSet oDs, relates tables 1 and 2 to table 0 by
 * ITEM_CLASS_ID, and binds table 0's default view. Each editing handler checks a right through
 * oNewSecurity, reads ITEM_CLASS_ID from the first selected row of gridView1 and opens a modal
 * form. The two link editors need an earlier mouse press on the grid, which grdClassChar_MouseDown
 * stores in oMEA.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using WSecurity;
using WMsg;


namespace CertificationBreakdownStructure
{
    public partial class frmCBSClassCharLinkList : Form
    {
        WSecurity.Tools oSecurity;
        /// <summary>
        /// Rights checker. Load creates it, and each handler creates it again from oTools if it is
        /// still null, for example when Load failed before building it.
        /// </summary>
        WSecurity.CSecurity oNewSecurity = null;
        Shared.Tools oTools;
        DataRow[] oCurRow;
        DataRow oDr;
        /// <summary>
        /// Statement and status arrays passed to oTools.ExecuteSQL by the remove handler, which
        /// creates them again on every call.
        /// </summary>
        string[] sSql;
        string[] sStatus;

        /// <summary>
        /// Last mouse-down on the grid, from any button. It stays null until the grid is first
        /// pressed, and the link editors refuse to open while it is null. Its X and Y are
        /// hit-tested to restore the focused row after a reload.
        /// </summary>
        MouseEventArgs oMEA = null;

        /// <summary>
        /// Holds three tables: 0 for classes, 1 for characteristic links and 2 for certificate
        /// links. FillGrid fills it, and the entry forms receive it by ref.
        /// </summary>
        System.Data.DataSet oDs = new DataSet();
        string sOldValue = string.Empty;
        /// <summary>
        /// ITEM_CLASS_ID of the row the last handler acted on; each handler overwrites it.
        /// </summary>
        int iClassID = 0;
        int iCERT_ICLASS_LINK_ID = 0;
        bool bRight = false;
        /// <summary>
        /// Shared by the handlers: the security check writes its message here, and a denial shows
        /// it only when it is non-blank. Load and FillGrid declare their own local sErr instead.
        /// </summary>
        String sErr = string.Empty;
        #region Constructor
        public frmCBSClassCharLinkList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The parameterless constructor leaves oTools null, while Load and every handler read
        /// oTools.
        /// </summary>
        public frmCBSClassCharLinkList(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }
        #endregion

        /// <summary>
        /// Any failure here, including a negative result from FillGrid, is shown in a message box,
        /// and the rest of the setup is skipped.
        /// </summary>
        private void frmClassCharLinkList_Load(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string sErr = string.Empty;
         
            oSecurity = new WSecurity.Tools(ref oTools);
            try
            {
                oNewSecurity = new CSecurity(ref oTools);
               
                // FillGrid returns -1 and puts its message in sErr, which is rethrown so the catch
                // below shows it.
                iRetVal = FillGrid(ref sErr);
                if (iRetVal < 0)
                {
                    throw new Exception(sErr);
                }

              

                Shared.CWEIManager oManager = null;
                object oForm;
                string sCaption;
                oManager = new Shared.CWEIManager(ref oTools);
                oForm = this;
                sCaption = string.Empty;
                // Receives the module name and form name, plus the form and caption by ref. A
                // result other than 1 leads to no action, and the returned caption is not used
                // here.
                if (oManager.Initialise(
                    System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oForm, ref sCaption) != 1)
                {
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Checks Add access, opens the class entry form in Add mode on oDs, and afterwards moves
        /// focus toward the last row of the focused view. It does not call FillGrid.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {              
                 #region Add new entry, clicked from menu
                try
            {
                    if (oNewSecurity == null) oNewSecurity = new CSecurity(ref oTools);
            bRight = false;
                    // Uses the CLASSIFICATION object and the AddClassification state with Add
                    // access. Edit, the characteristic editor and the certificate editor use
                    // Change access and removal uses Delete, all on the same object and state.
                    bRight = oNewSecurity.SM_CheckSecurity((Shared.NucleusEnumerators.Nucleus_Objects)Shared.NucleusEnumerators.CertificationBreakdownStructure.CLASSIFICATION, (int)Shared.NucleusEnumerators.CertificationBreakdownStructureStates.AddClassification, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Add, ref sErr);
                    if (!bRight)
                    {
                        // A denial that comes with an empty message returns without any prompt.
                        if (sErr.Trim().Length > 0)
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                   
                    frmItemClassEntry oCCL;

                oCCL = new frmItemClassEntry(ref oTools, ref oDs,NumberGenerator.NumberGen.DBOperation.Add);
                oCCL.ShowDialog();    
                int rHandle = -1;
                if (oDs.Tables[0].Rows.Count > 0)
                {
                    DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdClassChar.FocusedView;
                    gridView.ClearSelection();
                    // Asks gridView1 for the handle at an index equal to the focused view's row
                    // count. The int.MinValue test skips the refocus when no row answers to that
                    // index. Focus goes to rHandle - 1, while scrolling and selection use rHandle
                    // itself.
                    rHandle = gridView1.GetRowHandle(gridView.RowCount);    // where the last row is end row. 
                    if (rHandle != int.MinValue)    // the row exists
                    {
                        gridView.FocusedRowHandle = rHandle - 1;
                        gridView.MakeRowVisible(rHandle, false);
                        gridView.SelectRow(rHandle);
                    }
                }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }              


            #endregion Add new entry, clicked from menu
        }


        /// <summary>
        /// Returns silently on an empty grid, and reports that no row is selected through the
        /// catch. It then checks Change access and opens the entry form in Change mode for the
        /// first selected class. It does not reload the grid afterwards.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {

            #region Entry Change, clicked from menu           
            sErr = string.Empty;
            try
            {
                if (gridView1.RowCount == 0) return;
                if (gridView1.SelectedRowsCount == 0) throw new Exception("Please select an entry.");
                if (oNewSecurity == null) oNewSecurity = new CSecurity(ref oTools);
                bRight = false;
                bRight = oNewSecurity.SM_CheckSecurity((Shared.NucleusEnumerators.Nucleus_Objects)Shared.NucleusEnumerators.CertificationBreakdownStructure.CLASSIFICATION, (int)Shared.NucleusEnumerators.CertificationBreakdownStructureStates.AddClassification, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Change, ref sErr);
                if (!bRight)
                {
                    if (sErr.Trim().Length > 0)
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Only element 0 is filled. The array length equals the selection count, which is
                // at least 1 at this point, so the Length test below always passes.
                DataRow[] sel = new DataRow[gridView1.SelectedRowsCount];
                sel[0] = gridView1.GetDataRow(gridView1.GetSelectedRows()[0]);
                if (sel.Length > 0)
                {
                    iClassID = Convert.ToInt32(sel[0]["ITEM_CLASS_ID"].ToString());
                }   

                #region Entry Change

                frmItemClassEntry oCCL;
                oCCL = new frmItemClassEntry(ref oTools, iClassID, ref oDs, NumberGenerator.NumberGen.DBOperation.Change);
                oCCL.ShowDialog();

               
                #endregion


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            #endregion


        }
        /// <summary>
        /// Opens Form1 modally with oTools; the sErr parameter is not touched.
        /// </summary>
        private void test(ref string sErr)
        {
           Form1 oform1 = new Form1(oTools);
           oform1.ShowDialog();

    }

        #region Expand and Collapse Functionality

        /// <summary>
        /// Expands the groups of whichever view has focus, which may be a detail view, and then
        /// those of gridView1. Any exception is swallowed.
        /// </summary>
        private void btnExpandAll_Click(object sender, EventArgs e)
        {

            try
            {
                ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdClassChar.FocusedView).ExpandAllGroups();
                gridView1.ExpandAllGroups();

            }
            catch { }

        }

        /// <summary>
        /// Collapses only the focused view. Errors, such as a focused view that is not a GridView,
        /// are ignored.
        /// </summary>
        private void btnCollapse_Click(object sender, EventArgs e)
        {
            try
            {
                ((DevExpress.XtraGrid.Views.Grid.GridView)this.grdClassChar.FocusedView).CollapseAllGroups();
            }
            catch { }
        }
        #endregion Expand and Collapse Functionality

                      


        /// <summary>
        /// This method populates data to grid
        /// </summary>
        public int FillGrid(ref string rsErr)
        {
            int iRetval = -1;
            string sErr = "";
            // All three queries go to the database in one GetData call, and each result becomes
            // one table of oDs, in this order.
            string[] saSql = new string[3];
            try
            {
                // One row per class. The left joins keep classes that have no links but repeat a
                // class once per link pair. For example, 3 characteristic links × 2 certificate
                // links give 6 joined rows, and DISTINCT reduces them to 1 because only class
                // columns are selected.
                saSql[0] = "*,SELECT DISTINCT CBS_ITEM_CLASS_MSTR.CLASS_NAME, CBS_ITEM_CLASS_MSTR.ITEM_CLASS_ID,"
                      + "CBS_ITEM_CLASS_MSTR.ICON_FILE_ID "
                      + "FROM         CBS_ITEM_CLASS_MSTR LEFT OUTER JOIN "
                      + "CBS_ICHAR_ICLASS_LINK ON CBS_ITEM_CLASS_MSTR.ITEM_CLASS_ID = CBS_ICHAR_ICLASS_LINK.ITEM_CLASS_ID "
                      + "LEFT OUTER JOIN "
                       + "CBS_CERTIFICATE_ICLASS_LINK ON CBS_ITEM_CLASS_MSTR.ITEM_CLASS_ID = CBS_CERTIFICATE_ICLASS_LINK.ITEM_CLASS_ID "
                      + "ORDER BY CBS_ITEM_CLASS_MSTR.CLASS_NAME  ";


                // Every characteristic link with its characteristic name. The inner join drops
                // links whose ICHAR_ID has no row in the characteristic master.
                saSql[1] = "*,SELECT CBS_ITEM_CHAR_MSTR.ICHAR_NAME, CBS_ICHAR_ICLASS_LINK.IS_LEVEL_IN_CBS_TREE, CBS_ICHAR_ICLASS_LINK.IS_GROUPING_FIELD,  "
                      + "CBS_ICHAR_ICLASS_LINK.CLASS_CHAR_LINK_ID, CBS_ICHAR_ICLASS_LINK.ITEM_CLASS_ID, CBS_ICHAR_ICLASS_LINK.ICHAR_ID,  "
                      + "CBS_ICHAR_ICLASS_LINK.SEQUENCE_NO, CBS_ICHAR_ICLASS_LINK.WBS_TASK_CHAR_FIELD, CBS_ICHAR_ICLASS_LINK.IS_MANDATORY "
                      + "FROM         CBS_ICHAR_ICLASS_LINK INNER JOIN  "
                      + "CBS_ITEM_CHAR_MSTR ON CBS_ICHAR_ICLASS_LINK.ICHAR_ID = CBS_ITEM_CHAR_MSTR.ICHAR_ID ";

                // Every certificate link with the certificate's code and name, keyed by
                // CERT_ICLASS_LINK_ID.
                saSql[2] = "*,SELECT     CBS_CERTIFICATES_MSTR.CERT_CODE, CBS_CERTIFICATES_MSTR.CERT_NAME, CBS_CERTIFICATE_ICLASS_LINK.WEIGHTAGE,  "
  + "CBS_CERTIFICATE_ICLASS_LINK.CERT_REFERENCE_TYPE, CBS_CERTIFICATES_MSTR.CERT_ID,  "
  + "CBS_CERTIFICATE_ICLASS_LINK.CERT_ICLASS_LINK_ID, CBS_CERTIFICATE_ICLASS_LINK.ITEM_CLASS_ID "
 + "FROM         CBS_CERTIFICATES_MSTR INNER JOIN  "
  + "CBS_CERTIFICATE_ICLASS_LINK ON CBS_CERTIFICATES_MSTR.CERT_ID = CBS_CERTIFICATE_ICLASS_LINK.CERT_ID ";

                iRetval = oTools.GetData(oTools.Native, saSql, ref oDs, ref sErr);
                // Only a return of exactly 1 counts as success; any other value raises sErr.
                if (iRetval != 1) throw new Exception(sErr);

                DataTable parent = oDs.Tables[0];
                // Setting a primary key throws if the column already holds duplicates, so each
                // table needs unique values in its key column. Table 0 meets this only while
                // CLASS_NAME and ICON_FILE_ID are single-valued per class.
                parent.PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["ITEM_CLASS_ID"] };

                DataTable child = oDs.Tables[1];
                child.PrimaryKey = new DataColumn[] { oDs.Tables[1].Columns["CLASS_CHAR_LINK_ID"] };

                  DataTable child1 = oDs.Tables[2];
                child1.PrimaryKey = new DataColumn[] { oDs.Tables[2].Columns["CERT_ICLASS_LINK_ID"] };
                
                DataColumn[] oDcParent = new DataColumn[1];
                DataColumn[] oDcChild = new DataColumn[1];
                oDcParent[0] = oDs.Tables[0].Columns["ITEM_CLASS_ID"];
                oDcChild[0] = oDs.Tables[1].Columns["ITEM_CLASS_ID"];
                // These relation names must match the RelationName of the grid level nodes
                // ("Characteristics" and "Records"), or the detail levels will not use gridView2
                // and gridView3. Adding a relation also adds constraints, so a child ITEM_CLASS_ID
                // that is missing from table 0 makes Add throw.
                DataRelation relation = new DataRelation("Characteristics", oDcParent, oDcChild);
                oDs.Relations.Add(relation);

                oDcParent = new DataColumn[1];
                oDcChild = new DataColumn[1];
                oDcParent[0] = oDs.Tables[0].Columns["ITEM_CLASS_ID"];
                oDcChild[0] = oDs.Tables[2].Columns["ITEM_CLASS_ID"];
                DataRelation relation1 = new DataRelation("Records", oDcParent, oDcChild);
                oDs.Relations.Add(relation1);
                

                // Binding the DefaultView lets the search RowFilter narrow the master rows; detail
                // rows follow their parent.
                grdClassChar.DataSource = oDs.Tables[0].DefaultView;
                grdClassChar.Refresh();

                iRetval = 1;
            }
            catch (Exception ex)
            {
                // Any failure returns -1 with the message in rsErr; on success rsErr is left
                // unchanged.
                iRetval = -1;
                rsErr = ex.Message;
            }
            return iRetval;
        }

        /// <summary>
        /// The designer wires this handler to tSBClear. It empties the search box and removes the
        /// master filter. AcceptChanges also marks every pending row change in oDs as unchanged.
        /// </summary>
        private void tSBAdd_Click(object sender, EventArgs e)
        {
            try
            {
                txtSearch.Clear();
                if (oDs.Tables.Count > 0)
                {
                    oDs.Tables[0].DefaultView.RowFilter = "";
                    oDs.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Opens the characteristic link editor for the first selected class in Change mode, with 0
        /// passed for i. It then reloads the grid whether or not a row was selected, and refocuses
        /// the row that was under the last mouse press.
        /// </summary>
        private void tSBChar_Click(object sender, EventArgs e)
        {
           

            try
            {
                int i = 0;
                iClassID = 0;
                iCERT_ICLASS_LINK_ID = 0;

                if (oMEA == null)
                {
                   
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2778"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (oNewSecurity == null) oNewSecurity = new CSecurity(ref oTools);
                bRight = false;
                
                bRight = oNewSecurity.SM_CheckSecurity((Shared.NucleusEnumerators.Nucleus_Objects)Shared.NucleusEnumerators.CertificationBreakdownStructure.CLASSIFICATION, (int)Shared.NucleusEnumerators.CertificationBreakdownStructureStates.AddClassification, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Change, ref sErr);
                if (!bRight)
                {
                    if (sErr.Trim().Length > 0)
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }


                System.Drawing.Point point = new Point(oMEA.X, oMEA.Y);
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info;
                // The hit test runs before the dialog because FillGrid rebinds the grid; its
                // RowHandle is used after the reload.
                info = gridView1.CalcHitInfo(point);
                if (gridView1.SelectedRowsCount > 0)
                {
                    DataRow[] sel = new DataRow[gridView1.SelectedRowsCount];
                    sel[0] = gridView1.GetDataRow(gridView1.GetSelectedRows()[0]);
                    if (sel.Length > 0)
                    {
                        iClassID = Convert.ToInt32(sel[0]["ITEM_CLASS_ID"].ToString());
                    }

                        frmCBSClassCharLinkEdit oCCL;
                        oCCL = new frmCBSClassCharLinkEdit(oTools,
                            iClassID, ref oDs, i, NumberGenerator.NumberGen.DBOperation.Change);
                        oCCL.ShowDialog();
                }

                if (FillGrid(ref sErr) < 0)
                    throw new Exception(sErr);
                gridView1.FocusedRowHandle = info.RowHandle;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }
        /// <summary>
        /// Like the characteristic editor, but it passes the selected DataRow itself to
        /// frmLinkCertificates and then reloads the grid.
        /// </summary>
        private void tsBCert_Click(object sender, EventArgs e)
        {


            try
            {
                    DataRow oRow ;
                    // Sized to the selection count. With nothing selected it is empty and is not
                    // read.
                    System.Data.DataRow[] oRows = new DataRow[gridView1.SelectedRowsCount];

                    if (oMEA == null)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2778"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    if (oNewSecurity == null) oNewSecurity = new CSecurity(ref oTools);
                    bRight = false;

                    bRight = oNewSecurity.SM_CheckSecurity((Shared.NucleusEnumerators.Nucleus_Objects)Shared.NucleusEnumerators.CertificationBreakdownStructure.CLASSIFICATION, (int)Shared.NucleusEnumerators.CertificationBreakdownStructureStates.AddClassification, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Change, ref sErr);
                    if (!bRight)
                    {
                        if (sErr.Trim().Length > 0)
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }


                    System.Drawing.Point point = new Point(oMEA.X, oMEA.Y);
                    DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info;
                    info = gridView1.CalcHitInfo(point);

                    if (gridView1.SelectedRowsCount > 0)
                    {
                        oRows[0] = gridView1.GetDataRow(gridView1.GetSelectedRows()[0]);


                        oRow = oRows[0];
                        frmLinkCertificates oLC = new frmLinkCertificates(ref oTools,oRow);
                        oLC.ShowDialog();
                    }
                    if (FillGrid(ref sErr) < 0)
                        throw new Exception(sErr);
                    gridView1.FocusedRowHandle = info.RowHandle;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Rejects text that contains '|'. Otherwise it filters classes by name prefix: a
        /// CompileSQL result of Pu gives CLASS_NAME LIKE 'Pu%'.
        /// </summary>
        private void tSBSearch_Click(object sender, EventArgs e)
        {
            string sSearchTxt;
            try
            {
                sSearchTxt = string.Empty;
                sSearchTxt = txtSearch.Text;

                if (sSearchTxt.Contains("|"))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2419"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                else
                {
                    oDs.Tables[0].DefaultView.RowFilter = "CLASS_NAME LIKE '" + oTools.CompileSQL(sSearchTxt) + "%'";
                    oDs.AcceptChanges();
                }
            }         
            catch (System.Data.EvaluateException)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2419"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception ex)
            {
                if (ex.Message.ToUpper().StartsWith("ERROR IN LIKE OPERATOR: THE STRING PATTERN"))
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1885"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Runs test and shows any exception it raises.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                test(ref sErr);
               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Removes the first selected class after checking Delete access, refusing while any loaded
        /// characteristic or certificate link row references it. It then asks for confirmation,
        /// deletes the master row and reloads.
        /// </summary>
        private void tSBRemove_Click(object sender, EventArgs e)
        {
            try
            {
                if (gridView1.RowCount == 0) return;
                if (gridView1.SelectedRowsCount == 0) throw new Exception("Please select an entry.");
                if (oNewSecurity == null) oNewSecurity = new CSecurity(ref oTools);
                bRight = false;
                
                bRight = oNewSecurity.SM_CheckSecurity((Shared.NucleusEnumerators.Nucleus_Objects)Shared.NucleusEnumerators.CertificationBreakdownStructure.CLASSIFICATION, (int)Shared.NucleusEnumerators.CertificationBreakdownStructureStates.AddClassification, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Delete, ref sErr);
                if (!bRight)
                {
                    if (sErr.Trim().Length > 0)
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                DataRow[] sel = new DataRow[gridView1.SelectedRowsCount];                
                sel[0] = gridView1.GetDataRow(gridView1.GetSelectedRows()[0]);
                if (sel.Length > 0)
                {
                    iClassID = Convert.ToInt32(sel[0]["ITEM_CLASS_ID"].ToString());
                }        

                // The link check reads the tables as loaded in oDs, not the database, so links
                // added since the last FillGrid are not seen.
                if (oDs.Tables[1].Select(("ITEM_CLASS_ID = " + iClassID)).Length >0)
                {
                    throw new Exception("The selected classification cannot be removed as there are Characteristics linked.");                    
                }
                if (oDs.Tables[2].Select(("ITEM_CLASS_ID = " + iClassID)).Length > 0)                    
                {
                    throw new Exception("The selected classification cannot be removed as there are Records linked.");                    
                }
                // Button2 makes No the default answer, so pressing Enter cancels the removal.
                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_318"), oTools.ApplicationName,
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;

                sSql = new string[1];
                sStatus = new string[1];
                sSql[0] = "delete from CBS_ITEM_CLASS_MSTR where ITEM_CLASS_ID = " + iClassID;



                // A negative result raises sErr, and the grid is not reloaded.
                if (oTools.ExecuteSQL(oTools.Native,sSql, ref sStatus, ref sErr) < 0)
                    throw new Exception(sErr);
                
                if (FillGrid(ref sErr) < 0)
                    throw new Exception(sErr);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }   

        /// <summary>
        /// Enter in the search box runs the search; other keys do nothing.
        /// </summary>
        private void txtSearch_KeyUp(object sender, KeyEventArgs e)
        {
           
                if (e.KeyCode == Keys.Return)
                {
                    tSBSearch_Click(sender, e);
                }
            
        }

        private void grdClassChar_MouseDown(object sender, MouseEventArgs e)
        {
            // Replaced on every press, so the link editors use the most recent position.
            oMEA = e;
        }

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            oTools.ShowHelp_Event();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container only when disposing is true; base
            // cleanup runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
