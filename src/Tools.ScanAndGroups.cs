/*
 * Handles two jobs for the certification breakdown structure: filing scanned certificate files by
 * barcode, and creating or moving group nodes in the CBS_LEVELS tree. For scanning, a folder is
 * chosen, its files are listed into a DataSet, and each file's barcode is read and split into a
 * CBS, certificate and item ID. The certificate is then recorded as attached, and the file can be
 * moved into the ATTACHED or REJECTED subfolder. For grouping, GenerateGroup reuses groups that
 * already exist by name, creates the rest through AddGroup, and then refreshes item assignments
 * and node percentages. Most helpers return 1 on success and -1 on failure, and report the reason
 * through a ref error string or a message box.
 */
using System;
using Shared;
using System.IO;
using System.Data;
using WMsg;
using Utilities;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;

namespace CertificationBreakdownStructure
{
	public partial class Tools
	{
		#region Attach certificate to parent node.

		/// <summary>
		/// Records one scanned document against a certificate item. Both statements go to
		/// ExecuteSQL together, so the attachment row and the status change are submitted as one
		/// batch. The value 2 is used both as ATTACH_TYPE and as CERT_STATUS;
		/// GetNodeCertificateDetails reads status 2 back as 'Attached' and joins only attachments
		/// of type 2. The sCertificateType argument is not read here.
		/// </summary>
		private int AddDocToCBS(string sCertificateType, int iIDOC_ID, int iCBS_ID, int iCERT_ID, int iITEM_ID, ref string sErr)
		{
			iRet = -1;
			sErr = string.Empty;
			string sDate = string.Empty;
			int iLastAttachementId = 0;
            // A second Tools instance built from oTools supplies the counter lookup for the new
            // attachment ID.
            Tools cbsTools = new Tools (ref oTools);
            try {
				// The same date string stamps both the new attachment row and the certificate
				// update, so their edit times match.
				if (oTools.GetDate (ref sDate, ref sErr) < 0) throw new Exception (sErr);
                // Takes the next value of the NEXT_ATTACHMENT_ID counter from CBS_COUNTERS to use
                // as the primary key of the inserted row.
                if (cbsTools.Get_NextCBSObject_ID("NEXT_ATTACHMENT_ID", "CBS_COUNTERS", ref iLastAttachementId, ref sErr) < 0) throw new Exception (sErr);

                sSql = new string[2];
				string[] sArrRetStrings = new string[2];

				// Only the login name passes through CompileSQL; the numeric IDs are concatenated
				// directly because they are ints.
				sSql[0]=" INSERT INTO CBS_ITEM_CERT_ATTACHMENTS "+
				" (ATTACHMENT_ID, ITEM_ID, CERT_ID, ATTACH_IDOC_ID, ATTACH_TYPE, LAST_EDITED_ON, LAST_EDITED_BY) "+ 
				" VALUES 	"+
				" ("
				+iLastAttachementId+","+iITEM_ID+","+iCERT_ID+","+iIDOC_ID+"," 
				+2+",'"+sDate+"','" 
				+ oTools.CompileSQL (oTools.LoginName)+"')";

				// The update is limited to the exact item, CBS and certificate taken from the
				// barcode, so at most that certificate row changes status.
				sSql[1]= " UPDATE   "+
					"   CBS_ITEM_CERTIFICATES"+
					" SET "+
					" CERT_STATUS = " +2+", "+
					" LAST_EDITED_ON = '"+sDate+"', "+
					" LAST_EDITED_BY = '"+ oTools.CompileSQL (oTools.LoginName) + "'"+
					" WHERE "+
					" ITEM_ID = " + iITEM_ID+
					" AND CBS_ID = " + iCBS_ID +
					"  AND CERT_ID = " + iCERT_ID ;
				// Any failure from the batch or from the earlier lookups ends in the catch block,
				// which returns -1 with the message in sErr.
				if (oTools.ExecuteSQL (oTools.Native, sSql, ref sArrRetStrings, ref sErr) <0)
					throw new Exception (sErr);
				iRet = 1;
			}
			catch (Exception ex) 
			{
				iRet = -1;
				sErr = ex.Message;
			}
			return iRet;
		}


		#endregion

		#region Moves files from input folder to output folder

		/// <summary>
		/// Only the file name part of sFileName is kept, and it is placed under both folders. A
		/// full path from ReadFilesFromFolder therefore still works as long as the file sits in
		/// sInputFolder. Exceptions are rethrown, so the caller must catch them.
		/// </summary>
		private void	MoveFile(string sFileName, string sInputFolder, string sOutputFolder)
		{
			try
			{
				// File.Move throws if a file with the same name already exists in the output
				// folder or the source is missing.
				File.Move(sInputFolder +"\\"+ Path.GetFileName(sFileName),sOutputFolder+"\\"+ Path.GetFileName(sFileName));
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		#endregion

		#region Vlaidates Barcode

		/// <summary>
		/// Expects a barcode made of at least four parts separated by the letter X: certificate
		/// type, CBS ID, certificate ID and item ID. For example, "TX10X20X30" yields type "T", CBS
		/// 10, certificate 20 and item 30.
		/// </summary>
		private int ValidateBarcode (string sBarCode, ref string sCertificateType, ref int iCBS_ID, ref int iCERT_ID, ref int iITEM_ID, ref string sErr)
		{
			iRet = -1;
			sErr = string.Empty;
            string[] arrBarCode = new string[10];
            
            try
			{
                // Split replaces the ten-slot array. If there are fewer than four parts, the index
                // access throws and the method returns -1, and a non-numeric ID part fails in
                // Convert.ToInt32 the same way.
                arrBarCode = sBarCode.Split('X');

                sCertificateType = arrBarCode[0].ToString();
                iCBS_ID = Convert.ToInt32(arrBarCode[1].ToString());
                iCERT_ID = Convert.ToInt32(arrBarCode[2].ToString());
                iITEM_ID = Convert.ToInt32(arrBarCode[3].ToString());
                iRet = 1;
			}
			catch (Exception ex)
			{
				iRet = -1;
				sErr = ex.Message;
			}
			return iRet;
		}

		#endregion

		#region Retrieves Barcode from file.

		/// <summary>
		/// Delegates to CBarcoder.ReadBarcode and turns its FAILURE code into -1, with the reader's
		/// error text kept in sErr.
		/// </summary>
		private int ScanBarcode (string sFileName, ref string sBarCode, ref string sErr)
		{
			iRet = -1;
			sErr = string.Empty;
			CBarcoder CBR = new CBarcoder ();
		
			try
			{
				if (CBR.ReadBarcode(sFileName, ref sBarCode, ref sErr) == CBarcoder.ReturnCodes.FAILURE)
					throw new Exception (sErr);
				iRet = 1;
			}
			catch (Exception ex)
			{
				iRet = -1;
				sErr = ex.Message;
			}
			return iRet;
		}

		#endregion

		#region Reads all files from selected folder.

		/// <summary>
		/// Fills table 0 of oDsFiles with one row per file. That table must already have a FILENAME
		/// column.
		/// </summary>
		private int ReadFilesFromFolder (string sInputFolder, ref DataSet oDsFiles, ref string sErr)
		{
			iRet = -1;
			sErr = string.Empty;

			try
			{
				// Clears earlier rows first, so repeated scans do not accumulate file names from
				// previous folders.
				if (ValidateDataset(ref oDsFiles, ref sErr) < 0) throw new Exception (sErr);
				if (! Directory.Exists (sInputFolder)) throw new Exception ("Directory not Found");
		
				DirectoryInfo dirinfo = new DirectoryInfo(sInputFolder);
				// GetFiles with no pattern lists only the top level of the folder, so files in the
				// dated subfolders from earlier runs are not picked up again.
				FileInfo[] fileInfo = dirinfo.GetFiles();
				
				if (fileInfo.Length > 0)
				{
					for (int i=0; i<fileInfo.Length; i++) 
					{
						DataRow dr = oDsFiles.Tables[0].NewRow();
						dr["FILENAME"] = fileInfo[i].FullName;
						oDsFiles.Tables[0].Rows.Add(dr);
					}
					// AcceptChanges marks the new rows as unchanged, so the table carries no
					// pending additions.
					oDsFiles.AcceptChanges();
				}
				iRet = 1;
			}
			catch (Exception ex)
			{
				iRet = -1;
				sErr = ex.Message;
			}
			return iRet;
		}

		#endregion		
        		
		#region Vlaidate DataSet.

		// Vlaidate DataSet.
		private int ValidateDataset (ref DataSet oDsFiles, ref string sErr)
		{
			iRet = 1;
			sErr = string.Empty;
			
			try
			{
				// Throws, and so returns -1, when oDsFiles is null or has no tables. This is the
				// only check made before the table is filled.
				oDsFiles.Tables[0].Clear ();
				iRet = 1;
			}
			catch (Exception ex)
			{
				iRet = -1;
				sErr = ex.Message;
			}
			return iRet;
		}

		#endregion

		#region Creates sub folders.

		/// <summary>
		/// Builds a run folder named from the current time parts, without zero padding, inside the
		/// input folder. ATTACHED and REJECTED subfolders are created below it. All three paths are
		/// returned by ref whether or not creation succeeds.
		/// </summary>
		private int CreateSubFolders (string sInputFolder, ref string sNewFolder, ref string sCertificateFolder,  ref string sInvalidFolder, ref string sErr)
		{
			iRet = -1;
			sErr = string.Empty;

			// DateTime.Now is read separately for each part, and the parts are joined with
			// underscores in day, month, year, hour, minute, second order.
			string sFolderName = System.DateTime.Now.Day + "_" + System.DateTime.Now.Month + "_" + System.DateTime.Now.Year + "_" + System.DateTime.Now.Hour + "_" +System.DateTime.Now.Minute + "_" +System.DateTime.Now.Second;
			sNewFolder = sInputFolder + "\\"+ sFolderName;
			sCertificateFolder = sNewFolder + "\\" + "ATTACHED";
			sInvalidFolder = sNewFolder + "\\" + "REJECTED";

			try
			{
				// Directory.CreateDirectory does nothing if the folder already exists, so two runs
				// in the same second share one run folder.
				Directory.CreateDirectory(sNewFolder);
				Directory.CreateDirectory(sCertificateFolder);
				Directory.CreateDirectory(sInvalidFolder);
				iRet = 1;
			}
			catch (Exception ex)
			{
				iRet = -1;
				sErr = ex.Message;
			}
			return iRet;
		}

		#endregion

        #region Opens Folder Browser dialog.

        /// <summary>
        /// Shows a folder picker and writes the chosen path into sInputFolder. Cancelling is
        /// treated as an error, with the message "Select a Folder to proceed".
        /// </summary>
        private int GetFolderName (ref string sInputFolder, ref string sErr)
		{
			iRet = -1;
			sErr = string.Empty;
			try
			{
				FolderBrowserDialog oFolderBowser	= new FolderBrowserDialog();
				DialogResult oDigResult				= oFolderBowser.ShowDialog();

			
				if (oDigResult == DialogResult.OK)
					sInputFolder = oFolderBowser.SelectedPath;
				else
					throw (new Exception ("Select a Folder to proceed"));

				iRet = 1;
			}
			catch (Exception ex)
			{
				iRet = -1;
				sErr = ex.Message;
			}
			return iRet;
		}
		#endregion

		#region Code to Generate Certification Breakdown Structure Groups
		/// <summary>
		/// Creates one child node under iParentID for each non-blank comma-separated name in
		/// sGroupName. It returns 1 on success, and -1 if the parent is not found or a step fails;
		/// failures other than a missing parent are also shown in a message box.
		/// </summary>
		int AddGroup(int iParentID,string sGroupName,int iCBSID)
		{
			try
			{
				
				int i=0;
				string sParentNodePath="";
				string sParentCode="";
				int iNodeId=-1;
				int iCbsLevelsId=-1;

				string[] sSql = new string[2];
				string[] sArrRetStrings = new string[2];

				DataSet ds = new DataSet ();
				int iCount = 0;
				ArrayList alGroupItems=new ArrayList();
				string sGroupItemsQuery=string.Empty;
				int iSLNo=-1;
				string sErr=string.Empty;
				
				// Group names may arrive wrapped as "#Name#" by GenerateGroup, so the markers are
				// stripped before splitting.
				sGroupName=sGroupName.Replace("#","");
				string[] sGroups=sGroupName.Split(',');
				string sNewGrpPath=string.Empty;
				string sNewGrpCode=string.Empty;
				int iNodeLevelNo=0;

				// The first query supplies the parent's level, path, code and child counter. The
				// second supplies the highest SL_NO among its existing children.
				sSql[0]="*,Select * from CBS_LEVELS where NODE_ID="+iParentID+" and CBS_ID="+iCBSID;
				sSql[1]="*,Select max(SL_NO) as SL_NO from CBS_LEVELS where PARENT_NODE_ID="+iParentID+" and CBS_ID="+iCBSID;
				
				iSLNo=oTools.GetData(oTools.Native,sSql,ref ds,ref sErr);
				// If the parent row is missing, the method returns -1 straight away, without a
				// message and without writing anything.
				if(ds!=null && ds.Tables.Count>0 && ds.Tables[0].Rows.Count>0)
				{
					iNodeLevelNo=Convert.ToInt32(ds.Tables[0].Rows[0]["NODE_LEVEL_NO"].ToString());
					iNodeLevelNo=iNodeLevelNo+1;

					sParentNodePath=ds.Tables[0].Rows[0]["NODE_STRING"].ToString();
					sParentCode=ds.Tables[0].Rows[0]["NODE_CODE"].ToString();
					// SUB_LEVEL_MAX_COUNT is the last number used in child codes. A null value
					// starts at 1, so the first new child then gets the suffix .0002.
					if(ds.Tables[0].Rows[0]["SUB_LEVEL_MAX_COUNT"]!=System.DBNull.Value && ds.Tables[0].Rows[0]["SUB_LEVEL_MAX_COUNT"].ToString()!="")
					{
						iCount=Convert.ToInt32(ds.Tables[0].Rows[0]["SUB_LEVEL_MAX_COUNT"].ToString());
					}
					else
					{
						iCount=1;
					}
					// When no child has an SL_NO yet, i starts at 1. If the second table has no
					// rows, i stays 0, so the first new child gets SL_NO 1.
					if(ds.Tables[1].Rows.Count >0)
					{
						if(ds.Tables[1].Rows[0]["SL_NO"]!=System.DBNull.Value  && ds.Tables[1].Rows[0]["SL_NO"].ToString()!="")
						{
							i=Convert.ToInt32(ds.Tables[1].Rows[0]["SL_NO"].ToString());
						}
						else
						{
							i=1;
						}
					}
				}
				else
				{
                    // Returns before any IDs are reserved, so the counters are untouched.
                    return -1;
				}
				int iNextNodeId=0;

				// Reserves a block of IDs equal to the number of comma-separated entries, blanks
				// included. The loop then counts upward from the returned start value.
				iSLNo=Get_Set_Of_Next_IDs("CBS_COUNTERS","NEXT_NODE_ID",sGroups.Length,ref iNodeId);
                if (iSLNo != 1)
                    throw new Exception(sErr);

				// Reserves the matching block of CBS_LEVELS_ID values. Like iNodeId, it advances
				// only for names that produce a row.
				iSLNo=Get_Set_Of_Next_IDs("CBS_COUNTERS","NEXT_CBS_LEVELS_ID",sGroups.Length,ref iCbsLevelsId);

				if(iSLNo==-1)
				{
					if(iSLNo!=1)
						throw new Exception(sErr);				
				}
				string sGroup=string.Empty;

				for(int i1=0;i1<sGroups.Length;i1++)
				{
					sGroup=sGroups[i1].ToString();
					// Blank entries, such as one from a trailing comma, are skipped and consume no
					// code, SL_NO or ID.
					if(sGroup.Trim()=="")
						continue;
					//serial no is entered
					iCount++;
					i++;

					sNewGrpPath="";
					sNewGrpCode="";
					sNewGrpPath=sParentNodePath+"-->"+sGroup;
					
					// The child code is the parent code plus a four-digit counter. For example,
					// parent "0001" with a counter of 3 gives "0001.0004" for the first new group
					// and "0001.0005" for the next.
					sNewGrpCode=sParentCode+"."+iCount.ToString().PadLeft(4,'0');

					sGroupItemsQuery="insert into CBS_LEVELS(CBS_LEVELS_ID,NODE_ID,CBS_ID,PARENT_NODE_ID,NODE_CODE,NODE_NAME,NODE_TYPE,NODE_STRING,NODE_STATUS,SUB_LEVEL_MAX_COUNT,LAST_EDITED_BY,LAST_EDITED_ON,ISSUE_LEVEL,SL_NO,NODE_LEVEL_NO) VALUES(" + iCbsLevelsId+",";
					sGroupItemsQuery=sGroupItemsQuery+ iNodeId+",";
					sGroupItemsQuery=sGroupItemsQuery+ iCBSID+",";
					sGroupItemsQuery=sGroupItemsQuery+ iParentID+",'";
					sGroupItemsQuery=sGroupItemsQuery+ oTools.CompileSQL(sNewGrpCode).Trim()+"','";
					sGroupItemsQuery=sGroupItemsQuery+ oTools.CompileSQL(sGroup).Trim()+"',1,'";
					sGroupItemsQuery=sGroupItemsQuery+ oTools.CompileSQL(sNewGrpPath) .Trim()+"',0,0,'";
					sGroupItemsQuery=sGroupItemsQuery+ oTools.CompileSQL(oTools.LoginName)+"','";
					// Each row is inserted as NODE_TYPE 1 with status, max count and issue level
					// 0. Its level is one below the parent's NODE_LEVEL_NO.
					sGroupItemsQuery=sGroupItemsQuery+ this.GetDate()+"',0,"+i+","+iNodeLevelNo+ ")";

					alGroupItems.Add(sGroupItemsQuery);
					iNodeId++;
					iCbsLevelsId++;
				}

				// Stores the final counter on the parent, so later additions continue numbering
				// from the last code used here.
				sGroupItemsQuery="Update CBS_LEVELS set SUB_LEVEL_MAX_COUNT ="+iCount +" Where NODE_ID="+iParentID;
				alGroupItems.Add(sGroupItemsQuery);

				// Runs UPDATE_PARENT_LEVEL_PERCENTAGE for the parent after the inserts, in the
				// same batch.
				sGroupItemsQuery=" UPDATE_PARENT_LEVEL_PERCENTAGE "+iCBSID+","+iParentID+",'"+oTools.CompileSQL(oTools.LoginName)+"'";
				alGroupItems.Add(sGroupItemsQuery);

				sSql=new string[alGroupItems.Count];
				sArrRetStrings=new string[alGroupItems.Count];
				// The inserts, the counter update and the percentage call are copied into one
				// array and sent in a single ExecuteSQL call.
				alGroupItems.CopyTo(sSql);	
				alGroupItems.Clear();

				sErr="";

				// Only a return of -1 is treated as failure here.
				iCount=oTools.ExecuteSQL(oTools.Native,sSql,ref sArrRetStrings,ref sErr);
				if(iCount==-1)
					throw new Exception("Failed to generate new Groups. "+sErr);

				return 1;
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return -1;
			}
			
		}

		/// <summary>
		/// Moves an existing group node iCurGrpNodeID under the node whose code is sCommParentCode.
		/// It rewrites the group's parent, path, code, SL_NO and level, and increments the new
		/// parent's child counter. The new parent's ID is returned through iNewParentID.
		/// </summary>
		int UpdateExistingGroupParent(int iCBS_ID,string sCommParentCode,int iCurGrpNodeID,string sGroupName,ref int iNewParentID)
		{
			try
			{
				string sParentPath="";
				DataSet ds = new DataSet ();
				int iCount=-1;
				string strErr=string.Empty;
				string[] strSQL=new string[2];
				string[] strRet=new string[4];
				int iRet=-1;

				string sOldParentPath=string.Empty;
				string sParentCode=string.Empty;
				string sNodeCode=string.Empty;

				int iSLNo=0;

				int iNodeLevelNo=0;
				// The LIKE pattern with four underscores matches only direct children, whose codes
				// add exactly one "." and four characters to the parent code.
				strSQL[0]="*, Select NODE_ID,NODE_CODE,NODE_STRING,SUB_LEVEL_MAX_COUNT,NODE_LEVEL_NO from CBS_LEVELS where NODE_CODE='"+oTools.CompileSQL(sCommParentCode)+"' and CBS_ID="+iCBS_ID;
				strSQL[1]=" *, Select max(SL_NO) as MaxSlNo from CBS_LEVELS where  NODE_CODE like '"+oTools.CompileSQL(sCommParentCode)+".____'  and CBS_ID="+iCBS_ID;
				iRet=oTools.GetData(oTools.Native,strSQL,ref ds,ref strErr);
				if(iRet!=1)
					throw new Exception(strErr);

				if(ds!=null && ds.Tables.Count>0 && ds.Tables[0].Rows.Count>0)
				{
					if(ds.Tables[1].Rows.Count>0)
					{
						// With no SL_NO among the children, the moved node gets SL_NO 0; otherwise
						// it gets the highest SL_NO plus one.
						iSLNo=0;
						if(ds.Tables[1].Rows[0]["MaxSlNo"]!=System.DBNull.Value  && ds.Tables[1].Rows[0]["MaxSlNo"].ToString()!="")
						{
							iSLNo=Convert.ToInt32(ds.Tables[1].Rows[0]["MaxSlNo"].ToString());
							iSLNo=iSLNo+1;
						}
					}
					iNodeLevelNo=Convert.ToInt32(ds.Tables[0].Rows[0]["NODE_LEVEL_NO"].ToString());

					sOldParentPath=ds.Tables[0].Rows[0]["NODE_STRING"].ToString();
					// Unlike AddGroup, a null SUB_LEVEL_MAX_COUNT is not defaulted here.
					// Convert.ToInt32 then throws, and the method shows the error and returns -1.
					iCount=Convert.ToInt32(ds.Tables[0].Rows[0]["SUB_LEVEL_MAX_COUNT"].ToString());
					iCount=iCount+1;
					iNewParentID=Convert.ToInt32(ds.Tables[0].Rows[0]["NODE_ID"].ToString());
					sParentCode=sCommParentCode;
					// For example, parent code "0001.0002" with a counter of 5 gives the moved
					// group the code "0001.0002.0006".
					sParentCode=sParentCode+"."+iCount.ToString().PadLeft(4,'0');
				}
				else
				{
					throw new Exception("Failed to retrive Parent level details.");
				}
				iNodeLevelNo=iNodeLevelNo+1;

				// The new path is the parent's NODE_STRING, then "-->", then sGroupName. The
				// statement changes only the node's own row, not any rows below it.
				strSQL[0]="Update CBS_LEVELS set PARENT_NODE_ID="+iNewParentID+" , NODE_STRING ='"+oTools.CompileSQL(sOldParentPath) +"-->"+oTools.CompileSQL(sGroupName)+"',NODE_CODE ='"+oTools.CompileSQL(sParentCode)+"' ,SL_NO="+iSLNo+",NODE_LEVEL_NO="+iNodeLevelNo+" where NODE_ID="+iCurGrpNodeID+" and CBS_ID="+iCBS_ID;
				// Both updates go to ExecuteSQL as one pair. If it does not return 1, message
				// M_1636 is shown and -1 is returned.
				strSQL[1]="Update CBS_LEVELS set SUB_LEVEL_MAX_COUNT="+iCount+" where NODE_id="+iNewParentID+" and CBS_ID="+iCBS_ID;
				iRet=oTools.ExecuteSQL(oTools.Native,strSQL,ref strRet ,ref strErr);
                if (iRet != 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1636"), oTools.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return -1;
                }

				return 1;
			}
			catch(Exception e)
			{
                MessageBox.Show(e.Message, oTools.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return -1;
			}

		}
		/// <summary>
		/// Returns in sCommnCode the longest shared leading run of four-digit code segments between
		/// two node codes. For example, "0001.0002.0003" and "0001.0002.0007" give "0001.0002". An
		/// empty input gives an empty result, and equal codes return the code unchanged.
		/// </summary>
		void FindCommonParent(string sNodeCode1,string sNodeCode2,ref string sCommnCode)
		{
			try
			{
				sCommnCode="";
				int i=0;

				// sCommnCode is cleared first, so every early return leaves it empty except the
				// equal-codes case.
				if(sNodeCode1=="" || sNodeCode2=="")
					return;

				if (sNodeCode1== sNodeCode2)
				{		
					sCommnCode= sNodeCode2;
					return;
				}
				
				// Both codes are cut to the shorter length, so segments are compared only where
				// both codes have them.
				if(sNodeCode1.Length>sNodeCode2.Length)
				{
					sNodeCode1=sNodeCode1.Substring(0,sNodeCode2.Length);
				}
				if(sNodeCode2.Length>sNodeCode1.Length)
				{
					sNodeCode2=sNodeCode2.Substring(0,sNodeCode1.Length);
				}

				// Each segment is four digits plus a dot, so the index steps by 5. Comparison
				// stops at the first segment that differs.
				for(i=0;i<=sNodeCode1.Length;i=i+5)
				{
					
					if (sNodeCode1.Substring(i,4)==sNodeCode2.Substring(i,4)) 
					{
						if(sCommnCode!="")
							sCommnCode=sCommnCode+".";
						sCommnCode=sCommnCode+sNodeCode1.Substring(i,4);
					}
					else
						break;
				}
			}
			catch(Exception e)
			{
                MessageBox.Show(e.Message, oTools.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			
		}


        /// <summary>
        /// Links the comma-separated group names in sGroup to the parent node iParentNodeID, then
        /// reassigns items and refreshes percentages. Names that already exist as groups in the CBS
        /// are repositioned, and the rest are created through AddGroup. It returns -1 only for a
        /// short node code, an empty group list or a thrown error.
        /// </summary>
        public int GenerateGroup(string sGroup, int iCBSID, int iParentNodeID, string sNodCode)
        {
            try
            {
                string[] sSql1 = new string[2];
                string[] sSql2 = new string[2];
                DataSet dsResult = new DataSet();
                int iRet = -1;
                string sErr = string.Empty;
                string sOldGrpNames = string.Empty;
                string sCommonParent = string.Empty;
                string sParentOldGroups = string.Empty;
                string sNodCode1 = string.Empty;
                string sGroups = string.Empty;
                string sTempOldNodeCodes = string.Empty;
                int iCurGrpParentID = 0;
                int iOldNodeID = 0;
                int iParentCount = 0;
                DataRow dr;

                // sNodCode must hold at least one four-digit segment.
                if (sNodCode.Length < 4 || sGroup == "")
                {
                    return -1;
                }

                sNodCode1 = sNodCode;
                // sGroups keeps the raw "#Name#" entries, each followed by a comma, as the list
                // still to be created. Entries are removed from it as existing groups are found.
                sGroups = sGroup+",";
                string[] sGroupNames = sGroup.Split(',');
                // Each name is trimmed, stripped of '#', passed through CompileSQL and quoted, for
                // use in the SQL IN list.
                for (int iName = 0; iName < sGroupNames.Length; iName++)
                    sGroupNames[iName] = "'" + oTools.CompileSQL(sGroupNames[iName].Trim().Replace("#", "")) + "'";
                sGroup = string.Join(",", sGroupNames);
                // Upper-casing sGroups means any group created later by AddGroup gets an
                // upper-case name.
                sGroups = sGroups.ToUpper();
                sGroup = sGroup.ToUpper();

                // The first query finds existing groups (NODE_TYPE 1) in this CBS with a matching
                // name, together with their current parents. The second finds the node ID for
                // sNodCode.
                sSql1[0] = "*, select C1.NODE_ID,C1.NODE_NAME,C2.NODE_ID as PNODE_ID, C2.NODE_NAME as PNODE_NAME ,C2.NODE_CODE as PNODE_CODE " +
                    "  from CBS_LEVELS C1,CBS_LEVELS  C2 where C1.PARENT_NODE_ID=C2.NODE_ID and UPPER(C1.NODE_NAME) IN(" + sGroup.ToUpper() + ") and C1.NODE_TYPE=1 " +
                    "  AND  C1.CBS_ID=C2.CBS_ID and C1.CBS_ID=" + iCBSID;
                sSql1[1] = "*, Select NODE_ID from CBS_LEVELS where NODE_CODE ='" + oTools.CompileSQL(sNodCode) + "' and CBS_ID=" + iCBSID;

                iRet = oTools.GetData(oTools.Native, sSql1, ref dsResult, ref sErr);

                if (iRet == 1)
                {
                    if (dsResult != null && dsResult.Tables.Count > 0 && dsResult.Tables[0].Rows.Count > 0)
                    {
                        // A failed lookup (iRet other than 1) skips both the moves and the
                        // creation, but the item and percentage steps below still run.
                        foreach (DataRow drTemp in dsResult.Tables[0].Rows)
                        {
                            dr = drTemp;

                            iOldNodeID = Convert.ToInt32(dr["NODE_ID"].ToString());

                            // UpdateGroupPosition_Add receives the found group and the target
                            // parent, and returns a parent ID in iCurGrpParentID.
                            UpdateGroupPosition_Add(iOldNodeID, iParentNodeID, iCBSID, ref iCurGrpParentID);

                            iParentCount = Convert.ToInt32(dr["PNODE_ID"].ToString());

                            // Collects parent IDs as "#id#" entries. The IndexOf check keeps each
                            // ID once; for example, two moved groups under the same parent 7 add
                            // "#7#" only once.
                            if (sTempOldNodeCodes.IndexOf("#" + iCurGrpParentID + "#") == -1)
                            {
                                if (sTempOldNodeCodes != "")
                                    sTempOldNodeCodes += ",";
                                sTempOldNodeCodes += "#" + iCurGrpParentID + "#";
                            }

                            if (sTempOldNodeCodes.IndexOf("#" + iParentCount + "#") == -1)
                            {
                                if (sTempOldNodeCodes != "")
                                    sTempOldNodeCodes += ",";
                                sTempOldNodeCodes += "#" + iParentCount + "#";
                            }

                            // Removes the found group from the list to create. The second Replace
                            // covers names stored in mixed case, because sGroups is already upper
                            // case.
                            string sPartGroup = "#" + dr["NODE_NAME"].ToString() + "#,";
                            sGroups = sGroups.Replace(sPartGroup, "");
                            sGroups = sGroups.Replace(sPartGroup.ToUpper(), "");
                        }
                    }
                    // Drops empty "##," entries and then the trailing comma. For example,
                    // "#A#,#B#," with A found becomes "#B#", which AddGroup turns into "B".
                    if (sGroups.Length >= 1)
                    {
                        sGroups = sGroups.Replace("##,", "");
                        if (sGroups.Length > 0)
                            sGroups = sGroups.Substring(0, sGroups.Length - 1);
                    }

                    if (sGroups != "")
                    {
                        // The return value of AddGroup is not checked, so a failed creation still
                        // lets the method return 1.
                        AddGroup(iParentNodeID, sGroups, iCBSID);
                    }
                }
                // The item and percentage refresh runs only when sNodCode matched a node;
                // otherwise only the target parent's percentage is updated.
                if (dsResult != null && dsResult.Tables.Count > 0 && dsResult.Tables[1].Rows.Count > 0)
                {
                    int iNodeId = 0;
                    iNodeId = Convert.ToInt32(dsResult.Tables[1].Rows[0]["NODE_ID"].ToString());
                    //============================Code to update Certification index=============================================
                    string[] strList = new string[1];
                    string[] strRet = new string[1];
                    DataSet ds = new DataSet();
                    string strErr = string.Empty;

                    // UpdateGroupItems is called through GetData with the CBS and node ID. Only -1
                    // is treated as failure.
                    strList[0] = @"*,UpdateGroupItems " + iCBSID + " ," + iNodeId;

                    iRet = oTools.GetData(oTools.Native, strList, ref ds, ref strErr);
                    if (iRet == -1)
                        throw new Exception("Failed to assign Items into Groups. " + strErr);

                    // The "#id#" list becomes plain comma-separated IDs. An ID that fails to parse
                    // stays 0 and is skipped below.
                    sTempOldNodeCodes = sTempOldNodeCodes.Replace("#", "");

                    string[] varry3 = sTempOldNodeCodes.Split(',');
                    string sTemp1 = string.Empty;
                    int itemp1 = 0;
                    int itemp2 = 0;
                    for (itemp1 = 0; itemp1 < varry3.Length; itemp1++)
                    {
                        itemp2 = 0;
                        sTemp1 = varry3[itemp1].ToString();
                        if (sTemp1.Trim() == "")
                        {
                            continue;
                        }
                        else
                        {
                            try
                            {
                                itemp2 = Convert.ToInt32(sTemp1);
                            }
                            catch
                            {
                            }
                            if (itemp2 != 0)
                            {
                                UpdateNodePercentage(itemp2, iCBSID, 0, ref strErr);
                            }
                        }
                    }
                }
                else
                {
                    // Without a matching node code, only the target parent's percentage is
                    // recalculated. The error text from this call is not checked.
                    UpdateNodePercentage(iParentNodeID, iCBSID, 0, ref sErr);
                }
                return 1;

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return -1;
            }

        }
		#endregion

		#region Retrieves the Informaiton of certificate attached to a specific Node
		/// <summary>
		/// Loads each certificate linked to a node, with its master data, any type-2 attachment and
		/// that attachment's document number. Results go into oDsNodeCert, and a failure is shown
		/// in a message box and returns -1.
		/// </summary>
		public int GetNodeCertificateDetails(int iNodeId,int iCBSId,ref DataSet oDsNodeCert, ref string sErr)
		{
			try
			{				
				sErr="";
				
                string[] sSql = new string[1];
				// CERT_STATUS values 0 to 3 become text labels in ATTACH_TYPE, and any other value
				// yields NULL. The LEFT JOINs keep certificates that have no attachment, leaving
				// their attachment and document columns null.
				sSql[0] =
					"*,SELECT CN.CERT_ID,CERT_CODE,CERT_NAME,CN.CERT_STATUS,CN.WEIGHTAGE,CA.ATTACHMENT_ID,DI.DOC_NO,ATTACH_IDOC_ID,CM.TEMPLATE_FILE_ID " +
                    ", CASE CN.CERT_STATUS WHEN 0 THEN 'Planned' WHEN 1 THEN 'Printed' WHEN 2 THEN 'Attached' WHEN 3 THEN 'Punched' END AS ATTACH_TYPE " +
					" FROM CBS_NODE_CERTIFICATES CN INNER JOIN CBS_CERTIFICATES_MSTR CM ON CN.CERT_ID=CM.CERT_ID " +
					" LEFT JOIN CBS_ITEM_CERT_ATTACHMENTS CA ON CA.ITEM_ID=CN.NODE_ID AND CA.CERT_ID=CN.CERT_ID AND ATTACH_TYPE=2 " +
					" LEFT JOIN DOC_INFO DI ON CA.ATTACH_IDOC_ID=DI.IDOC_ID " +
					" WHERE NODE_ID=" + iNodeId + " AND CBS_ID= " + iCBSId;
				
				// Only a return of exactly 1 counts as success, and that 1 is what the method
				// returns.
				iRet = oTools.GetData (oTools.Native, sSql, ref oDsNodeCert, ref sErr);
				if (iRet != 1) throw new Exception (sErr);
				return iRet;
			}
			catch(Exception ex)
			{
                MessageBox.Show(ex.Message, oTools.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return -1;
			}
		}
		#endregion
	}
}
