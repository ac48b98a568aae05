/*
 * Presents a modal picker of item classifications. On load it queries the classification master
 * table through the shared Tools object into oDs and binds that table to the tree list. The user
 * can narrow the list by a class-name prefix typed in the toolbar combo. The Select button, a
 * double click or Enter copies the selected nodes' rows into coDs, which has oDs's schema, then
 * sets DialogResult OK and hides the form. The caller constructs it with the Tools overload,
 * because most handlers use oTools, and reads coDs after ShowDialog returns.
 */
namespace CertificationBreakdownStructure
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;

	public class frmSelectClassification : System.Windows.Forms.Form
	{
		private DevExpress.XtraTreeList.TreeList xtlDiscipline;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripLabel lbl_Lookfor;
		private System.Windows.Forms.ToolStripButton tsmbtnSearch;
		private System.Windows.Forms.ToolStripButton tsmbtnSelect;
		private System.Windows.Forms.ToolStripButton tsmbtnClose;
		private System.Windows.Forms.ToolStripComboBox tsmcbLookFor;
		private System.Windows.Forms.ToolStripButton tsmbtnClear;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
		/// <summary>
		/// Shared helper for data access, status messages, localization, messages and error
		/// logging. It stays null with the parameterless constructor.
		/// </summary>
		private Shared.Tools oTools;
		/// <summary>
		/// Holds the full classification table loaded by SearchClassification. Its first table gets
		/// ITEM_CLASS_ID as primary key so selected nodes can be found with Rows.Find, and its
		/// DefaultView carries the name filter.
		/// </summary>
		private DataSet oDs;
		/// <summary>
		/// Arguments of the last MouseDown, which MouseUp reads to hit-test and count clicks. It is
		/// null until the first press, and MouseUp's outer catch swallows the resulting error.
		/// </summary>
		private MouseEventArgs oMEA;
		/// <summary>
		/// Result for the caller: the schema of oDs holding only the chosen rows, with changes
		/// accepted so those rows read as Unchanged.
		/// </summary>
		public DataSet coDs;
		private System.ComponentModel.IContainer components = null;

		public int iFlag = 0;
		
		public frmSelectClassification()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Stores the caller's Tools reference, which later handlers rely on.
		/// </summary>
		public frmSelectClassification(ref Shared.Tools roTools)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			oTools = roTools;
		}
		

		/// <summary>
		/// Any exception raised during disposal is swallowed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			try
			{
				if( disposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}
			catch
			{
			}
		}

		#region " Windows Form Designer generated code "

		/// <summary>
		/// Only treeListColumn4 to 6 go into the tree, bound to SELECT, ITEM_CLASS_ID and
		/// CLASS_NAME. The check edit maps checked to 1 and unchecked to 0, matching the 0 the
		/// query supplies. The tree is not editable, so the check column only displays.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectClassification));
            this.xtlDiscipline = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.lbl_Lookfor = new System.Windows.Forms.ToolStripLabel();
            this.tsmcbLookFor = new System.Windows.Forms.ToolStripComboBox();
            this.tsmbtnSearch = new System.Windows.Forms.ToolStripButton();
            this.tsmbtnSelect = new System.Windows.Forms.ToolStripButton();
            this.tsmbtnClear = new System.Windows.Forms.ToolStripButton();
            this.tsmbtnClose = new System.Windows.Forms.ToolStripButton();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.xtlDiscipline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // xtlDiscipline
            // 
            this.xtlDiscipline.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn4,
            this.treeListColumn5,
            this.treeListColumn6});
            resources.ApplyResources(this.xtlDiscipline, "xtlDiscipline");
            this.xtlDiscipline.Name = "xtlDiscipline";
            this.xtlDiscipline.OptionsBehavior.Editable = false;
            this.xtlDiscipline.OptionsMenu.EnableColumnMenu = false;
            this.xtlDiscipline.OptionsMenu.EnableFooterMenu = false;
            this.xtlDiscipline.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlDiscipline.OptionsView.ShowFocusedFrame = false;
            this.xtlDiscipline.OptionsView.ShowRoot = false;
            this.xtlDiscipline.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit2});
            this.xtlDiscipline.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlDiscipline_FocusedNodeChanged);
            this.xtlDiscipline.SelectionChanged += new System.EventHandler(this.xtlDiscipline_SelectionChanged);
            this.xtlDiscipline.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.xtlDiscipline_MouseDoubleClick);
            this.xtlDiscipline.MouseDown += new System.Windows.Forms.MouseEventHandler(this.xtlDiscipline_MouseDown);
            this.xtlDiscipline.MouseUp += new System.Windows.Forms.MouseEventHandler(this.xtlDiscipline_MouseUp);
            // 
            // treeListColumn4
            // 
            resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
            this.treeListColumn4.ColumnEdit = this.repositoryItemCheckEdit2;
            this.treeListColumn4.FieldName = "SELECT";
            this.treeListColumn4.Name = "treeListColumn4";
            // 
            // repositoryItemCheckEdit2
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            this.repositoryItemCheckEdit2.ValueChecked = ((object)(1));
            this.repositoryItemCheckEdit2.ValueUnchecked = ((object)(0));
            // 
            // treeListColumn5
            // 
            resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
            this.treeListColumn5.FieldName = "ITEM_CLASS_ID";
            this.treeListColumn5.Name = "treeListColumn5";
            // 
            // treeListColumn6
            // 
            resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
            this.treeListColumn6.FieldName = "CLASS_NAME";
            this.treeListColumn6.Name = "treeListColumn6";
            this.treeListColumn6.OptionsColumn.AllowEdit = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbl_Lookfor,
            this.tsmcbLookFor,
            this.tsmbtnSearch,
            this.tsmbtnSelect,
            this.tsmbtnClear,
            this.tsmbtnClose});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // lbl_Lookfor
            // 
            this.lbl_Lookfor.Name = "lbl_Lookfor";
            resources.ApplyResources(this.lbl_Lookfor, "lbl_Lookfor");
            // 
            // tsmcbLookFor
            // 
            this.tsmcbLookFor.Name = "tsmcbLookFor";
            resources.ApplyResources(this.tsmcbLookFor, "tsmcbLookFor");
            this.tsmcbLookFor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tsmcbLookFor_KeyDown);
            this.tsmcbLookFor.TextChanged += new System.EventHandler(this.tsmcbLookFor_TextChanged);
            // 
            // tsmbtnSearch
            // 
            resources.ApplyResources(this.tsmbtnSearch, "tsmbtnSearch");
            this.tsmbtnSearch.Name = "tsmbtnSearch";
            this.tsmbtnSearch.Click += new System.EventHandler(this.tsmbtnSearch_Click);
            // 
            // tsmbtnSelect
            // 
            resources.ApplyResources(this.tsmbtnSelect, "tsmbtnSelect");
            this.tsmbtnSelect.Name = "tsmbtnSelect";
            this.tsmbtnSelect.Click += new System.EventHandler(this.tsmbtnSelect_Click);
            // 
            // tsmbtnClear
            // 
            resources.ApplyResources(this.tsmbtnClear, "tsmbtnClear");
            this.tsmbtnClear.Name = "tsmbtnClear";
            this.tsmbtnClear.Click += new System.EventHandler(this.tsmbtnClear_Click);
            // 
            // tsmbtnClose
            // 
            resources.ApplyResources(this.tsmbtnClose, "tsmbtnClose");
            this.tsmbtnClose.Name = "tsmbtnClose";
            this.tsmbtnClose.Click += new System.EventHandler(this.tsmbtnClose_Click);
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.ColumnEdit = this.repositoryItemCheckEdit1;
            this.treeListColumn1.FieldName = "SELECT";
            this.treeListColumn1.Name = "treeListColumn1";
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // treeListColumn2
            // 
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.FieldName = "ICHAR_ID";
            this.treeListColumn2.Name = "treeListColumn2";
            // 
            // treeListColumn3
            // 
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.FieldName = "ICHAR_NAME";
            this.treeListColumn3.Name = "treeListColumn3";
            // 
            // frmSelectClassification
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.xtlDiscipline);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectClassification";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSelectDiscipline_FormClosing);
            this.Load += new System.EventHandler(this.frmSelectDiscipline_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSelectDiscipline_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.xtlDiscipline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion	


        /// <summary>
        /// Loads the classifications into oDs and binds them to the tree. GetData reports success
        /// with 1; any other value shows lsMsg and returns before the binding changes.
        /// </summary>
        private void SearchClassification()
		{
			int liRead = -1;
			string lsMsg = "";
			string [] laret = new string[1];

			oTools.Msg("Searching...");
			Cursor.Current = Cursors.WaitCursor;

			// GetData takes an array of statements; this one holds a single query that adds a
			// constant SELECT column of 0, so every row starts unchecked.
			laret[0] = "*,SELECT 0 AS [SELECT], ITEM_CLASS_ID, CLASS_NAME FROM CBS_ITEM_CLASS_MSTR ";
				
			try
			{
				liRead = oTools.GetData(oTools.Native,laret,ref oDs,ref lsMsg);
				if(liRead != 1)
				{
					MessageBox.Show(lsMsg,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				// Disable the select button when there are no records found
				if(oDs.Tables[0].Rows.Count == 0)
				{
					
					tsmbtnSelect.Enabled = false;
				}
				// The key lets the selection code locate a node's row with Rows.Find. A duplicate
				// ITEM_CLASS_ID in the result would make this assignment throw, which lands in the
				// catch below.
				oDs.Tables[0].PrimaryKey = new DataColumn[1]{oDs.Tables[0].Columns["ITEM_CLASS_ID"]};
				xtlDiscipline.DataSource = oDs.Tables[0];
				
				xtlDiscipline.KeyFieldName = "ITEM_CLASS_Id";
				// Starts with no rows selected, so nothing is returned until the user picks one.
				if (xtlDiscipline.Nodes.Count > 0 )
					xtlDiscipline.Selection.Clear();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			finally
			{
				// Runs on every path, including the early return after a failed read, so the
				// status text and cursor are always reset.
				oTools.Msg();
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// For each selected node it looks up the row in oDs by its ITEM_CLASS_ID string and
		/// imports it into coDs, skipping nodes whose key is not found. With nothing selected it
		/// returns and the form stays open.
		/// </summary>
		private void SelectedClassification()
		{
			object[] oConIDs = new object[1];			
			try
			{
				if(xtlDiscipline.Selection.Count == 0)
					return;

				// Clone copies the schema and constraints but no rows, so coDs starts empty on
				// each call; selecting nodes with two ids yields exactly those two rows.
				coDs = oDs.Clone();
				foreach(DevExpress.XtraTreeList.Nodes.TreeListNode oSelNode in xtlDiscipline.Selection)
				{
					oConIDs[0] =  oSelNode["ITEM_CLASS_ID"].ToString();
					DataRow odr = oDs.Tables[0].Rows.Find(oConIDs);
					if(odr == null)
						continue;
					coDs.Tables[0].ImportRow(odr);
				}
				coDs.AcceptChanges();

				// The form is hidden, not closed, so the caller can still read coDs after
				// ShowDialog returns. The dialog result ends ShowDialog the way the owner is
				// enabled again (Mono leaves it disabled after a bare Hide).
				DialogResult = DialogResult.OK;
				this.Hide();
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(exc.ToString(),exc.Message,"",this.Name,"Search");	
				}
				catch
				{}
			}
		}
		
		/// <summary>
		/// Sets a RowFilter from the combo text and rebinds the tree to the filtered view. Text
		/// containing a pipe is rejected with a message and the previous filter is kept. Any other
		/// failure, such as a malformed expression, is swallowed and the tree keeps its last data.
		/// </summary>
		private void FilterDiscipline()
		{
			try
			{
				// Filtering waits until SearchClassification has loaded rows.
				if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0) return;

				if (tsmcbLookFor.Text.Contains("|"))
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2420"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				// A prefix match on the class name; empty text shows every class again.
				oDs.Tables[0].DefaultView.RowFilter = tsmcbLookFor.Text == "" ? "" : "CLASS_NAME LIKE '" + oTools.CompileSQL(tsmcbLookFor.Text) + "%'";
				// Binding to the view rather than the table is what makes the filter show.
				// SearchClassification bound the table itself.
				xtlDiscipline.DataSource = oDs.Tables[0].DefaultView;
				xtlDiscipline.Refresh();
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Resets status and cursor, localizes captions for this form's id, then loads the data.
		/// </summary>
		private void frmSelectDiscipline_Load(object sender, System.EventArgs e)
		{
			try
			{
				oTools.Msg();
				Cursor.Current = Cursors.Default;
                oTools.Localize(this,Shared.Enumerators.FormID.frmSelectDiscipline);
			    SearchClassification();
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}
		
		
		/// <summary>
		/// Uses the position and click count saved by MouseDown, not its own arguments. On a second
		/// click over a cell it rebuilds coDs from the selection the same way
		/// SelectedClassification does, without setting DialogResult or hiding the form.
		/// </summary>
		private void xtlDiscipline_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				Point pnt = new Point(oMEA.X,oMEA.Y);
				DevExpress.XtraTreeList.TreeListHitInfo hit = xtlDiscipline.CalcHitInfo(pnt);
				
				if (hit.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell)
				{
					if (oMEA.Clicks == 2)  // double click
					{	
						if (xtlDiscipline.Selection.Count > 0)
						{
							try
							{								
								coDs = oDs.Clone();
								foreach(DevExpress.XtraTreeList.Nodes.TreeListNode oSelNode in xtlDiscipline.Selection)
								{
									// Find here takes the key value directly. With a single-column
									// key, this finds the same row as the object-array form.
									DataRow odr = oDs.Tables[0].Rows.Find(oSelNode["ITEM_CLASS_ID"].ToString());
									if(odr == null)
										continue;
									coDs.Tables[0].ImportRow(odr);
								}
								coDs.AcceptChanges();
							}
							catch (Exception exc)
							{
								MessageBox.Show(exc.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
								try
								{
									oTools.ErrorLog(exc.ToString(),exc.Message,"",this.Name,"Search");
								}
								catch
								{}
								return;
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		private void xtlDiscipline_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			oMEA = e;			
		}


		private void frmSelectDiscipline_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
		}

		/// <summary>
		/// Repaints and enables Select once the tree has any node or selection, re-enabling the
		/// button after an empty search had disabled it.
		/// </summary>
		private void xtlDiscipline_SelectionChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (xtlDiscipline.Nodes.Count > 0 || xtlDiscipline.Selection.Count > 0)
				{
					xtlDiscipline.Refresh();
					tsmbtnSelect.Enabled = true;
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(exc.ToString(),exc.Message,"",this.Name,"Search");
				}
				catch
				{}
			}
		}

		/// <summary>
		/// Escape closes the form without building coDs.
		/// </summary>
		private void frmSelectDiscipline_KeyDown(object sender, KeyEventArgs e)
		{			
			if(e.KeyCode ==   Keys.Escape)
				Close();			
		}

		private void xtlDiscipline_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				if(xtlDiscipline.Selection.Count == 0)
				{
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7717"),1500072,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				SelectedClassification();
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(exc.ToString(),exc.Message,"",this.Name,"Search");
				}
				catch
				{}
			}
		}

		/// <summary>
		/// With an empty selection it warns and keeps the dialog open. Otherwise it returns the
		/// selection the same way the Select button does.
		/// </summary>
		private void xtlDiscipline_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if(xtlDiscipline.Selection.Count == 0)
				{
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7717"),1500072,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				SelectedClassification();
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(exc.ToString(),exc.Message,"",this.Name,"Search");
				}
				catch
				{}
			}
		}

		
		private void tsmSearchIn_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Applies the filter, then passes the combo to SaveSearchCombo under the SERVICES module.
		/// Any error is swallowed.
		/// </summary>
		private void tsmbtnSearch_Click(object sender, System.EventArgs e)
		{
			try
			{
                FilterDiscipline();
                Search.CommomSearch oCS = new Search.CommomSearch(ref oTools);
                oCS.SaveSearchCombo(tsmcbLookFor, Search.CommomSearch.SearhModule.SERVICES);
			}
			catch
			{}
		}

		private void tsmbtnSelect_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(xtlDiscipline.Selection.Count == 0)
				{
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2753"),1500072,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);	
					return;
				}
				SelectedClassification();
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(exc.ToString(),exc.Message,"",this.Name,"Search");
				}
				catch
				{}
			}
		
		}

		private void tsmbtnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Filters on each text change, before any Search click.
		/// </summary>
		private void tsmcbLookFor_TextChanged(object sender, System.EventArgs e)
		{	
			FilterDiscipline();
		}

		/// <summary>
		/// Enter returns the current selection as Select does, but without the empty-selection
		/// warning. Non-empty text is then saved to the search history, after
		/// SelectedClassification may already have hidden the form.
		/// </summary>
		private void tsmcbLookFor_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
                Search.CommomSearch oCS;
    			if(e.KeyCode == System.Windows.Forms.Keys.Enter)
				{
					SelectedClassification();
					if(tsmcbLookFor.Text != "")
					{
                        oCS = new Search.CommomSearch(ref oTools);						
                        oCS.SaveSearchCombo(tsmcbLookFor, Search.CommomSearch.SearhModule.SERVICES);
					}
				}
			}
			catch(Exception exc)
			{
				try
				{
					oTools.ErrorLog(exc.ToString(),exc.Message,"",this.Name,"Search");	
				}
				catch
				{}
			}
		}

		/// <summary>
		/// Setting the text normally raises TextChanged, which filters already. The explicit call
		/// also covers text that was already empty.
		/// </summary>
		private void tsmbtnClear_Click(object sender, System.EventArgs e)
		{
			try
			{
				tsmcbLookFor.Text = "";
				FilterDiscipline();
			}
			catch (Exception exc)
			{
				try
				{
					oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "Search");
				}
				catch
				{}
			}
		}

		private void xtlDiscipline_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			
		}

	}
}
