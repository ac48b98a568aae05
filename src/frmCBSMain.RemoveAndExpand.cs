/*
 * Handles the context-menu, nav-bar and toolbar actions of the CBS main form on the xtlLevels tree
 * and the gvLevels grid: removing selected levels, groups and items, deleting the whole CBS,
 * pasting items, expanding or collapsing nodes, and opening reports and dialogs. Most actions read
 * the current selection of xtlLevels and the form-wide iCBS_ID. Changes that touch data first pass
 * the two checks SM_CheckSecurity and GetCBSRights, which share the form field bRight. After a
 * change, the tree is reloaded between SaveTreeGridState and LoadTreeGridState, and then a node is
 * selected again. iActiveView chooses whether expand and collapse act on the tree or on the grid.
 */
using System;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Nodes;
using Shared;
using WSecurity;
using static Shared.NucleusEnumerators;
using WMsg;
using Utilities;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace CertificationBreakdownStructure
{
	public partial class frmCBSMain : Form
	{
		#region Right Click Menu Events
	 
		/// <summary>
		/// Removes every node in the tree selection. Each node is checked first (rights, children,
		/// group progress), and ItemRemove is called only for the nodes that pass. Nodes that fail
		/// and come with a message are collected in dsDel and shown together in one grid dialog at
		/// the end. The tree is then reloaded and the parent of the last node handled is selected.
		/// </summary>
		private void RemoveLGItems()
		{
			try
			{
				string sMessage = string.Empty;
				string sItemName = string.Empty;
				string sGroupLevelName = string.Empty;
				int iMode = -1;
				bool bListRecord = false;

				Tools ocbsTools = new Tools(ref oTools);
				string[] sSQL = new string[2];

				int iItemID = 0;
				int iNodeStatus = -1;
				int iNodeType = -1;
				int iLinkRefType = -1;
				int iCbsLevelID = -1;
				int iParentNodeID = -1;

				int iCount = -1;

				// dsDel is the list of nodes that could not be removed. Its columns match the rows
				// added in the loop, and NODE_ID is later used as the grid key.
				DataSet dsTemp = new DataSet();
				DataSet dsDel = new DataSet();
				dsDel.Tables.Add();
				dsDel.Tables[0].Columns.Add("NODE_ID", typeof(int));
				dsDel.Tables[0].Columns.Add("NODE_TYPE", typeof(string));
				dsDel.Tables[0].Columns.Add("NODE_NAME", typeof(string));
				dsDel.Tables[0].Columns.Add("DESCRIPTION", typeof(string));	
				dsDel.AcceptChanges();

				DataRow dr = null;

				string sNodeType = string.Empty;
				int iRet = -1;

				frmHelpGrid oSearch;

				// With nothing selected there is nothing to confirm, so no prompt is shown.
				if (xtlLevels.Selection.Count == 0)
					return;

				if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_747"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{ 
					// The user confirms once, and the loop then handles every selected node. A
					// column that is empty leaves its variable as it was, either the starting -1
					// or the value from the previous node.
					foreach (TreeListNode node in xtlLevels.Selection)
                    {
                        if (node["NODE_ID"].ToString() != string.Empty)
							iItemID = Convert.ToInt32(node["NODE_ID"].ToString());

						if (node["NODE_STATUS"].ToString() != string.Empty)
							iNodeStatus = Convert.ToInt32(node["NODE_STATUS"].ToString());

						if (node["NODE_TYPE"].ToString() != string.Empty)
							iNodeType = Convert.ToInt32(node["NODE_TYPE"].ToString());

						if (node["LINK_REF_TYPE"].ToString() != string.Empty)
							iLinkRefType = Convert.ToInt32(node["LINK_REF_TYPE"].ToString());

						if (node["CBS_LEVELS_ID"].ToString() != string.Empty)
							iCbsLevelID = Convert.ToInt32(node["CBS_LEVELS_ID"].ToString());

						if (node["PARENT_NODE_ID"].ToString() != string.Empty)
							iParentNodeID = Convert.ToInt32(node["PARENT_NODE_ID"].ToString());

						if (node["NODE_NAME"].ToString() != string.Empty)
							sItemName = node["NODE_NAME"].ToString();

						// The type number becomes the readable label in the failure list: 0 is
						// Level, 1 is Group, 2 is Item.
						if (iNodeType == 0)
							sNodeType = "Level"; 

						if (iNodeType == 1)
							sNodeType = "Group";

						if (iNodeType == 2)
							sNodeType = "Item"; 

						// iMode is 0 while checks are pending, 1 when removal is allowed and -1
						// when it is refused.
						iMode = 0;

						#region security
                            //Security 

						bRight = false;

						// The rights are checked again for each node. A refusal returns from the
						// method at once, so no later node is handled, and neither the failure
						// list nor the tree refresh happens.
						bRight = oNewSecurity.SM_CheckSecurity((Nucleus_Objects)17, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Delete, ref sMessage);
						if (!bRight)
						{
							if (sMessage.Trim().Length > 0)
								MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

							iMode = -1;
							return;
						}

						//Get CBS Access
						bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sMessage);
						if (!bRight)
						{
							if (sMessage.Trim().Length > 0)
								MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

							iMode = -1;
							return;
						}
						#endregion
						if (iMode != 1)
						{
							if (iNodeType != 2)
							{
								// A level or group can be removed only if no CBS_LEVELS row names
								// it as parent in this CBS. The count comes back in column CNT.
								sSQL[0] = " *, Select count(*) CNT from CBS_LEVELS where PARENT_NODE_ID=" + iItemID + " and CBS_ID=" + iCBS_ID;
								iCount = oTools.GetData(oTools.Native, sSQL, ref dsTemp, ref sMessage);

								// Any result count other than 1 counts as a failed query. The node
								// is refused, and message M_6123 is put in front of the tool's own
								// message.
								if (iCount != 1)
								{
									iMode = -1;
									sMessage = WMsg.MsgManager.GetMessage("M_6123") + sMessage;
								}

								if (iCount == 1)
								{
									if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
									{ //check level,group level
										// For example, if a group has 3 child rows, CNT is 3,
										// M_6370 becomes the message and the node is listed as not
										// deleted. If CNT is 0, iMode is set to 1.
										if (dsTemp.Tables[0].Rows[0]["CNT"] != DBNull.Value && Convert.ToInt32(dsTemp.Tables[0].Rows[0]["CNT"].ToString()) > 0)
										{
											sMessage = WMsg.MsgManager.GetMessage("M_6370");
											iMode = -1;
										}
										else iMode = 1;	//Can delete group or level folder
									}
								}   
							}
							else
							{ // check item
								// An item with link type 1 is blocked when the parent of the first
								// selected node is a group with progress above 0. That return ends
								// the whole removal at once, without any refresh.
								if (iLinkRefType == 1)
								{
									TreeListNode parentnode = xtlLevels.Selection[0].ParentNode;
									if (Convert.ToInt32(parentnode["NODE_TYPE"].ToString()) == (int)CBSTreeNodes.Group
										&& parentnode["PROGRESS_PERCENTAGE"] != DBNull.Value
										&& Convert.ToInt32(parentnode["PROGRESS_PERCENTAGE"].ToString()) > 0)
										{
									 
										MessageBox.Show(WMsg.MsgManager.GetMessage("M_4606"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

										return;
									}
									iMode = 1;
								}
								else
								{
									iMode = 1;
								}
							}
						}

						if (iMode == 1)
						{
							// ItemRemove gets the link type, level id, node type and node id of
							// this node. A return of 1 means it was removed.
							iRet = ocbsTools.ItemRemove(iLinkRefType, iCbsLevelID, iNodeType, iItemID, iCBS_ID, ref sMessage);
						}
						else
						{
							iRet = -1;
						}

						// A failure is listed only if there is a message for it. A refused node
						// with an empty message is skipped without a note.
						if (iRet != 1 && sMessage != "")
						{
							dr = dsDel.Tables[0].NewRow();
							dr["NODE_ID"] = iItemID;
							dr["NODE_TYPE"] = sNodeType;
							dr["NODE_NAME"] = sItemName;
							dr["DESCRIPTION"] = sMessage;
							dsDel.Tables[0].Rows.Add(dr);
							dsDel.AcceptChanges();
							bListRecord = true;
						}
					}
					
					if (bListRecord)
					{
						if (dsDel != null && dsDel.Tables.Count > 0 && dsDel.Tables[0].Rows.Count > 0)
						{
							// Only the headings shown to the user are renamed. NODE_ID keeps its
							// name because the dialog uses it as the key column.
							dsDel.Tables[0].Columns["NODE_NAME"].ColumnName = "Node Name";
							dsDel.Tables[0].Columns["NODE_TYPE"].ColumnName = "Node Type";
							dsDel.Tables[0].Columns["DESCRIPTION"].ColumnName = "Description";
							dsDel.AcceptChanges();

							oSearch = new frmHelpGrid("The following nodes could not be deleted.", dsDel, "NODE_ID");
							oSearch.ShowDialog(this);
						}
					}

					// The tree is reloaded after the removals. Its expansion state is saved before
					// and loaded after, so the user's view is kept.
					SaveTreeGridState();
					DisplayDetails();
					LoadTreeGridState();				
				}

				// The parent of the last node handled is selected and focused. If no node with
				// that id is found, the exception falls into the empty catch and nothing is
				// selected.
				try
				{
					xtlLevels.Selection.Clear();
					xtlLevels.FindNodeByFieldValue("NODE_ID", iParentNodeID).Selected = true;

					xtlLevels.FocusedNode = xtlLevels.Selection[0];
				}
				catch
				{
				}
			}
			catch (Exception ex)
			{
				// Any error from the checks, queries or removal is shown as a message and ends the
				// operation.
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			
		}

		#endregion

		#region NAVBAR EVENTS

		/// <summary>
		/// A drop on the drop box needs the same two rights checks. For now it only shows dropped
		/// text in a message box, and any error is swallowed.
		/// </summary>
		private void lblDropBox_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				string sMessage = string.Empty;

				#region security
                            //Security 

				bRight = false;

				bRight = oNewSecurity.SM_CheckSecurity((Nucleus_Objects)17, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Delete, ref sMessage);
				if (!bRight)
				{
					if (sMessage.Trim().Length > 0)
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					return;
				}

				//Get CBS Access
				bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sMessage);
				if (!bRight)
				{
					if (sMessage.Trim().Length > 0)
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					return;
				}
				#endregion

                // Only string data is shown, and only when the drop effect is Copy or Move.
                if (e.Data.GetDataPresent(typeof(string)))
                {
                    object dropFilesFile = e.Data.GetData(typeof(string));
                    if (e.Effect == DragDropEffects.Copy || e.Effect == DragDropEffects.Move)
                    {
                        MessageBox.Show(dropFilesFile.ToString());
                    }
                }
			}
			catch
			{ 
			}
		}

		/// <summary>
		/// Prints the CBS status report for the loaded CBS. An empty file name is passed. A
		/// negative return is turned into an exception so that its message is shown by the catch
		/// below.
		/// </summary>
		private void nbiStatusReport_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			string sMessage = string.Empty;
			string fileName=string.Empty;
			CBSReports cbsReports= new CBSReports(ref oTools);

			try
			{
				#region security
                            //Security 

				bRight = false;

				bRight = oNewSecurity.SM_CheckSecurity((Nucleus_Objects)17, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Delete, ref sMessage);
				if (!bRight)
				{
					if (sMessage.Trim().Length > 0)
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					return;
				}

				//Get CBS Access
				bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sMessage);
				if (!bRight)
				{
					if (sMessage.Trim().Length > 0)
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					return;
				}
				#endregion

				if (cbsReports.PrintCBSStatusReport(iCBS_ID,fileName,ref sMessage)<0)
					throw new Exception(sMessage);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			finally
			{
				// The references are cleared whether the report succeeded or not.
				sMessage = null;
				cbsReports= null;
			}
		}

		/// <summary>
		/// These four nav-bar handlers only pass the call on and show any exception as a message.
		/// </summary>
		private void nbiCbsExpandAll_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			try
			{
				ExpandAllLevel();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void nbiCbsCollapseAll_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			try
			{
				CollapseAllLevel();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void nbiExpand_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			try
			{
				ExpandSelected();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void nbiCollapse_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			try
			{
				CollapseSelected();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Shows a wait message and the wait cursor while every node is expanded. In view 0 the
		/// tree is expanded; in any other view all grid groups are.
		/// </summary>
		private void ExpandAllLevel()
		{
			this.oTools.Msg("Processing, please wait...");
			Cursor.Current = Cursors.WaitCursor;

			if (iActiveView == 0)
			{
				xtlLevels.ExpandAll();
			}
			else
			{
				gvLevels.ExpandAllGroups();
			}

			// Msg with no argument clears the wait message once the work is done.
			this.oTools.Msg();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Works like ExpandAllLevel, but collapses, again on the tree in view 0 or on the grid
		/// groups otherwise.
		/// </summary>
		private void CollapseAllLevel()
		{
			this.oTools.Msg("Processing, please wait...");
			Cursor.Current = Cursors.WaitCursor;

			if (iActiveView == 0)
			{
				xtlLevels.CollapseAll();
			}
			else
			{
				gvLevels.CollapseAllGroups();
			}
			this.oTools.Msg();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Expands only the first selected node together with its whole subtree, or the first
		/// selected grid group row in view 1. Errors such as an empty selection are swallowed.
		/// </summary>
		private void ExpandSelected()
		{
			try
			{
				if (iActiveView == 0)
				{
					if (xtlLevels.Selection[0] != null)
						xtlLevels.Selection[0].ExpandAll();					
				}
				else if (iActiveView == 1)
				{
					if (gvLevels.RowCount > 0 && gvLevels.SelectedRowsCount > 0)
						gvLevels.ExpandGroupRow(gvLevels.GetSelectedRows()[0]);
				}
			}
			catch { }
		}

		/// <summary>
		/// Collapses only the first selected node itself, so its children keep their own expanded
		/// state. In view 1 it collapses the first selected group row instead.
		/// </summary>
		private void CollapseSelected()
		{
			try
			{
				if (iActiveView == 0)
				{
					if (xtlLevels.Selection[0] != null)
						xtlLevels.Selection[0].Expanded = false;				
				}
				else if (iActiveView == 1)
				{
					if (gvLevels.RowCount > 0 && gvLevels.SelectedRowsCount > 0)
						gvLevels.CollapseGroupRow(gvLevels.GetSelectedRows()[0]);
				}
			}
			catch { }
		}

		#endregion

		#region - Events -
		
		/// <summary>
		/// Deletes the whole loaded CBS. This needs Full access rather than Delete access, and the
		/// CBS must have no punch list attached.
		/// </summary>
		private void tsbRemove_Click(object sender, EventArgs e)
		{
			int iRet = 0;
			string sMessage = string.Empty;
			string[] sSQL = new string[9];
			string[] sNew = new string[9];
						
			try
			{ 						
				#region security
                            //Security 

				bRight = false;

				bRight = oNewSecurity.SM_CheckSecurity((Nucleus_Objects)17, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Full, ref sMessage);
				if (!bRight)
				{
					if (sMessage.Trim().Length > 0)
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					return;
				}

				//Get CBS Access
				bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sMessage);
				if (!bRight)
				{
					if (sMessage.Trim().Length > 0)
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					return;
				}
				#endregion           
				                                                 

				if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_764"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}

				//check record if attached
				bool bAttached = true;
				iRet = oCBSSecTools.IsRecord_PunchList_Attached(iCBS_ID, 0, ref bAttached, ref sMessage);

				if (bAttached)
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_640"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				// Dependent tables are deleted first, then levels, then the header. Attachments go
				// before CBS_ITEM_DETAILS because their EXISTS filter finds this CBS through the
				// detail rows.
				sSQL[0] = "DELETE FROM CBS_ITEM_CERT_ATTACHMENTS where  exists(select CBS_ITEM_DETAILS.ITEM_ID FROM  CBS_ITEM_DETAILS   where CBS_ITEM_DETAILS.ITEM_ID=CBS_ITEM_CERT_ATTACHMENTS.ITEM_ID and CBS_ID=" + iCBS_ID + ")";
				sSQL[1] = "DELETE FROM CBS_ITEM_CERTIFICATES where CBS_ID=" + iCBS_ID;
				sSQL[2] = "DELETE FROM CBS_ITEM_DETAILS where CBS_ID=" + iCBS_ID;
				sSQL[3] = "DELETE FROM CBS_NODE_CERTIFICATES where CBS_ID=" + iCBS_ID;
				sSQL[4] = "DELETE FROM CBS_PRINT_DTL where CBS_ID=" + iCBS_ID;
				sSQL[5] = "DELETE FROM CBS_RESOURCES where CBS_ID=" + iCBS_ID;
				sSQL[6] = "DELETE FROM CBS_SETTINGS where CBS_ID=" + iCBS_ID;

				sSQL[7] = "DELETE FROM CBS_LEVELS where CBS_ID=" + iCBS_ID;
				sSQL[8] = "DELETE FROM  CBS_HEADER where CBS_ID=" + iCBS_ID;

				// All nine statements are sent in one ExecuteSQL call. Any return other than 1
				// shows M_1055 and leaves the screen as it was.
				iRet = oTools.ExecuteSQL(oTools.Native, sSQL, ref sNew, ref sMessage);

				if (iRet != 1)
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_1055"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}

				MessageBox.Show(WMsg.MsgManager.GetMessage("M_641"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				// Once the delete succeeds, the explorer view is told, iCBS_ID is reset to 0 so
				// that no later action targets the deleted CBS, and the form is cleared and its
				// controls updated.
				UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.DELETE);

				iCBS_ID = 0;

				Clear_Screen();

				EnableDisableObjects();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			finally
			{
				sSQL = null;
				sNew = null;
			}
		}

		#endregion

		/// <summary>
		/// Switches the context menu and the open nav-bar group to match the type of the first
		/// selected node. Name editing is turned off first and turned back on only for levels and
		/// groups while saving is enabled.
		/// </summary>
		private void xtlLevels_Click(object sender, EventArgs e)
		{
			try
			{
				tlcNODE_NAME.OptionsColumn.AllowEdit = false;

				// Leaves only when the tree has no nodes and nothing is selected. The index below
				// can then still throw, and the empty catch takes that.
				if (xtlLevels.Nodes.Count < 1 && xtlLevels.Selection.Count < 1)
					return;

				//This will verify selection on first selection and second selection.
				//if not on same level return
				if (!XTreeTools.IsSelectionFromSameLevel(xtlLevels.Selection))
					return;

				// check selected node type
				if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == (int)Shared.Tools.TreeNodeType.Item)
				{
					xtlLevels.ContextMenuStrip = cmnuItemMenu;
					nbgItem.Expanded = true;
					nbgLevels.Expanded = false;
				}
				else if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) != (int)Shared.Tools.TreeNodeType.Item)
				{
					xtlLevels.ContextMenuStrip = cmnuLevelMenu;
					nbgItem.Expanded = false;
					nbgLevels.Expanded = true;

					// Names of non-item nodes can be edited only while tsbSave is enabled.
					if (tsbSave.Enabled)
					{
						tlcNODE_NAME.OptionsColumn.AllowEdit = true;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Opens the group plan dialog for the current CBS and waits for it to close. The form is
		/// then closed and disposed.
		/// </summary>
		private void nbiAssignCertGroup_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			try
			{
				frmGroupPlan GPlan = new frmGroupPlan(ref oTools,this.iCBS_ID);
				GPlan.ShowDialog();
				GPlan.Close();
				GPlan.Dispose();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Deletes from the nav bar. Only a level or group that has a parent id above 0 goes on to
		/// RemoveLGItems; top nodes get M_4610 and items get M_4537.
		/// </summary>
		private void nbiDelete_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			if (xtlLevels.Selection.Count < 1)
				return;

			// check selected node type
			if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) != (int)Shared.Tools.TreeNodeType.Item)
			{
				if (Convert.ToInt32(xtlLevels.Selection[0]["PARENT_NODE_ID"].ToString()) > 0)
				{
					RemoveLGItems();

				}
				else
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_4610"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			else
			{
				MessageBox.Show(WMsg.MsgManager.GetMessage("M_4537"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
        
		/// <summary>
		/// Opens details only when the first selected node is an item; otherwise M_2766 is shown.
		/// </summary>
		private void nbiEditItem_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			if (xtlLevels.Selection.Count < 1)
				return;
 
			// check selected node type
			if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == (int)Shared.Tools.TreeNodeType.Item)
			{
				Details();
			}
			else
			{
				MessageBox.Show(WMsg.MsgManager.GetMessage("M_2766"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
        
		/// <summary>
		/// A level opens its details and a group opens its records in view mode. Items do nothing.
		/// </summary>
		private void mnuViewLevel_Click(object sender, EventArgs e)
		{
			if (xtlLevels.Selection.Count < 1)
				return;

			// check selected node type
			if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == (int)Shared.Tools.TreeNodeType.Level)
			{
				ViewDetails();
			}
			else if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == (int)Shared.Tools.TreeNodeType.Group)
			{
				AssignGrpRecords(Tools.OperationMode.View);
			}
		}
        
		private void mnuAddLevel_Click(object sender, EventArgs e)
		{
			AddLevel();
		}
        
		/// <summary>
		/// Works like nbiDelete, but a top node gets M_4608, and for an item nothing happens.
		/// </summary>
		private void tsmDelete_Click(object sender, EventArgs e)
		{
			if (xtlLevels.Selection.Count < 1)
				return;

			// check selected node type
			if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) != (int)Shared.Tools.TreeNodeType.Item)
			{
				if (Convert.ToInt32(xtlLevels.Selection[0]["PARENT_NODE_ID"].ToString()) > 0)
				{
					RemoveLGItems();

				}
				else
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_4608"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}
        
		private void tsmImportLevelItems_Click(object sender, EventArgs e)
		{
			ImportItems();
		}
        
		/// <summary>
		/// Errors while printing are swallowed without any message, here and in the nav-bar handler
		/// at the end.
		/// </summary>
		private void tsmPrintLevelCertificates_Click(object sender, EventArgs e)
		{
			try
			{
				PrintLevelGroupCertificates();
			}
			catch (Exception)
			{				
			}
		}

		private void mnuEditItem_Click(object sender, EventArgs e)
		{
			if (xtlLevels.Selection.Count < 1)
				return;

			// check selected node type
			if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == (int)Shared.Tools.TreeNodeType.Item)
			{
				Details();
			}
		}
        
		private void mnuCopyItem_Click(object sender, EventArgs e)
		{
			CopyItems();
		}
        
		private void mnuPasteItem_DisplayStyleChanged(object sender, EventArgs e)
		{

		}
        
		/// <summary>
		/// Pastes copied items under the selected node, after the same two rights checks used by
		/// RemoveLGItems.
		/// </summary>
		private void mnuPasteItem_Click(object sender, EventArgs e)
		{
			try
			{
				int iParentID = 0;
				string sMessage = string.Empty;

				if (xtlLevels.Selection.Count < 1)
					return;

				#region security
                            //Security 

				bRight = false;

				bRight = oNewSecurity.SM_CheckSecurity((Nucleus_Objects)17, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Delete, ref sMessage);
				if (!bRight)
				{
					if (sMessage.Trim().Length > 0)
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					return;
				}

				//Get CBS Access
				bRight = oCBSSecTools.GetCBSRights(iCBS_ID, oTools.LoginName, ref sMessage);
				if (!bRight)
				{
					if (sMessage.Trim().Length > 0)
						MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					return;
				}
				#endregion

				int iChildNodeId = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
				int iChildLevelId = -1;
				string sNodeCode = xtlLevels.Selection[0]["NODE_CODE"].ToString();

				// The paste needs a selected node with a nonzero id and a node code, and a CBS
				// that is loaded.
				if (iChildNodeId == 0 || iCBS_ID == 0 || sNodeCode == "")
					return;

				// An item is pasted next to itself under its parent, while a level or group takes
				// the paste as its own child.
				if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == (int)Shared.Tools.TreeNodeType.Item)
				{ 
					iParentID = Convert.ToInt32(xtlLevels.Selection[0]["PARENT_NODE_ID"].ToString());
				}
				else
				{
					iParentID = Convert.ToInt32(xtlLevels.Selection[0]["NODE_ID"].ToString());
				}

				this.PasteItem(true, iParentID);

				// The tree is reloaded only while a CBS is still loaded, keeping its expansion
				// state.
				if (iCBS_ID > 0)
				{
					SaveTreeGridState();
					DisplayDetails();
					LoadTreeGridState();
					try
					{
						xtlLevels.Selection.Clear();
						// Selects the last child of the target parent, which is taken to be the
						// pasted item. A missing node ends up in the empty catch.
						xtlLevels.FindNodeByFieldValue("NODE_ID", iParentID).LastNode.Selected = true;
										 
						xtlLevels.FocusedNode = xtlLevels.Selection[0];
					}
					catch
					{
					}
				}
			}
			catch (Exception ex)
			{ 
				MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
			}
		}
        
		/// <summary>
		/// Removes only when the first selected node is an item. RemoveLGItems then handles the
		/// whole selection.
		/// </summary>
		private void mnuDeleteItem_Click(object sender, EventArgs e)
		{
			if (xtlLevels.Selection.Count < 1)
				return;

			// check selected node type
			if (Convert.ToInt32(xtlLevels.Selection[0]["NODE_TYPE"].ToString()) == (int)Shared.Tools.TreeNodeType.Item)
			{
				RemoveLGItems();
			}
		}
        
		private void mnuPrintItemRecords_Click(object sender, EventArgs e)
		{
			PrintItemCertificates();
		}

		/// <summary>
		/// Does the same as tsmPrintLevelCertificates_Click, from the nav bar.
		/// </summary>
		private void nbiLevelCertificates_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			try
			{
				PrintLevelGroupCertificates();
			}
			catch (Exception)
			{
			}
		}

    }
}
