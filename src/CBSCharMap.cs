/*
 * Fills certificate templates for a batch of request rows. Each row is sorted by its CATEGORY
 * value, and its template is copied to the row's print path. Word templates get a barcode of the
 * certificate name in the footer, and characteristic values read through the shared Tools are
 * written into the copy. GetCertificates runs the four category passes in the order 0, 1, 2, 3,
 * and each later pass runs only while the running status is 1 and no pass has ended on an empty
 * fill table. IsApplicationExists is called before a template is stamped or filled, to confirm the
 * application for its extension is installed.
 */
using System;
using System.Data;
using AppLink;
using WSecurity;
using Shared;
using System.IO;
using Workflow;
using WMsg;
using FileManager;
namespace CertificationBreakdownStructure
{
	public class CBSCharMap
	{
		/// <summary>
		/// Shared tools handle supplied by the caller; every query, message lookup and error log in
		/// this class goes through it.
		/// </summary>
		private Shared.Tools oTools=null;
		private string sErr=string.Empty;
		/// <summary>
		/// Keeps the caller's Tools and does nothing else, so the instance is ready for
		/// GetCertificates as soon as it is built.
		/// </summary>
		public CBSCharMap(ref Shared.Tools roTools)
		{
			oTools=roTools;
		}
		/// <summary>
		/// Returns -1 on any exception, with sErr set to the exception message. Returns 1 when the
		/// pass ends with retVal 1, or when a certificate yields no fill rows.
		/// Otherwise it keeps the initial -1. Any failure inside a category loop breaks that loop,
		/// so the remaining certificates in the request are not processed.
		/// </summary>
		public int GetCertificates(ref DataSet oDsCertDetails,string PrintFrom,ref string sErr)
		{
			DataSet oDsFetch=new DataSet();
			DataSet oDsCharIdTemp=new DataSet();
			DataSet oDsCategory=new DataSet();
			DataSet oDsCategoryGroup=new DataSet();
			DataSet oDsCategoryClass=new DataSet();
			DataSet oDsCBSData=new DataSet();
			DataSet oDsCBSCAtegoryData=new DataSet();
			// Fill table handed to the Word or Excel setter, one row per field with CONTAINER,
			// LOCATION, VALUE and CHAR_MODE. Its columns are added once the reference data loads,
			// and it is cleared before each certificate is filled so earlier values are not
			// written again.
			DataSet oDsCBSDataToBeFilled=new DataSet();
			DataSet oDsCBSLevelsData=new DataSet();
			DataSet oDsChildNodeData=new DataSet();
			DataTable oDtGroupChar=new DataTable();
			string []sSql=new string[1];
			// Columns that make a category 1 row distinct; two request rows equal in all five are
			// filled only once.
			string []sColoumnNames={"ITEM_CHAR_NODE_ID","TEMPLATE_FILE_ID","TEMPLATE_FILE_TYPE","CERT_NAME","PRINT_FROM"};
			DataRow[] CBSDataRow;
            cWorkFlow oCWrkFlow = new cWorkFlow(ref oTools);
			Word_Interface oWord=new Word_Interface();
			Excel_Interface oExcel=new Excel_Interface();

			FileManager.FileManager oFileManager=new FileManager.FileManager(ref oTools);
			CBarcoder CBarcode=new CBarcoder();
			
			string []sSql1=new string[2];

             string[] sSql3 = new string[2];
            
			string appName=string.Empty;
			string driveName=string.Empty;
			string barcodepath=string.Empty;
			string CADFileExtn=string.Empty;

			// retVal carries the status of the most recent step, while flag is the value finally
			// returned and starts at -1.
			int retVal=-1;
			int flag=-1;
			int ItemId=0;
            int CertId = 0;
			int NodeId=0;
			int TempFileId=0;
			int TempFileType=0;

			try
			{
				//Collect DataById if only type is 0
				oDsCategory.Merge(oDsCertDetails.Tables[0].Select("CATEGORY ="+0));
				// Each Select copies the rows for one CATEGORY value into its own set: 0 by item,
				// 1 by group, 2 by item class, 3 by child node. Rows with any other CATEGORY value
				// fall into none of these sets and are not processed.
				oDsCategoryGroup.Merge(oDsCertDetails.Tables[0].Select("CATEGORY ="+1));
				oDsCategoryClass.Merge(oDsCertDetails.Tables[0].Select("CATEGORY ="+2));
                oDsCBSCAtegoryData.Merge(oDsCertDetails.Tables[0].Select("CATEGORY =" + 3));
				//Collect CertTempData
				sSql3[0]="*,SELECT * FROM CBS_ITEM_DETAILS";
                // Loads reference data in one call: the first query fills Tables[0] with item
                // details used for column lookups, the second fills Tables[1] with levels used for
                // NODE_NAME and NODE_STRING values.
                sSql3[1] = "*,SELECT * FROM CBS_LEVELS";
                retVal = oTools.GetData(oTools.Native, sSql3, ref oDsCBSData, ref sErr);
				// If this load fails, none of the passes run, flag stays -1, and sErr is left as
				// GetData set it.
				if(retVal==1 && oDsCertDetails!=null && oDsCertDetails.Tables.Count>=1)
				{
					oDsCBSDataToBeFilled=new DataSet();
					oDsCBSDataToBeFilled.Tables.Add();
					oDsCBSDataToBeFilled.Tables[0].Columns.Add("FIELD_NAME",typeof(string));
					oDsCBSDataToBeFilled.Tables[0].Columns.Add("CONTAINER",typeof(string));
					oDsCBSDataToBeFilled.Tables[0].Columns.Add("LOCATION",typeof(string));
					oDsCBSDataToBeFilled.Tables[0].Columns.Add("VALUE",typeof(string));
					oDsCBSDataToBeFilled.Tables[0].Columns.Add("CHAR_MODE",typeof(int));
					oDsCBSDataToBeFilled.Tables[0].Columns.Add("TARGET_EXISTS",typeof(string));
					oDsCBSDataToBeFilled.Tables[0].Columns.Add("EXCEPTION",typeof(string));

				//For Category 0
				if(oDsCategory!=null && oDsCategory.Tables.Count>0)
				{
					// For a category 0 row, ITEM_CHAR_NODE_ID is the item whose own detail and
					// level values fill the certificate.
					foreach(DataRow DatarowById in oDsCategory.Tables[0].Rows)
					{
						//Code Start
						CertId=Convert.ToInt32(DatarowById["CERT_ID"].ToString());
						NodeId=Convert.ToInt32(DatarowById["ITEM_CHAR_NODE_ID"].ToString());
						TempFileId=Convert.ToInt32(DatarowById["TEMPLATE_FILE_ID"].ToString());
						TempFileType=Convert.ToInt32(DatarowById["TEMPLATE_FILE_TYPE"].ToString());
						PrintFrom=DatarowById["PRINT_FROM"].ToString();
						sErr = string.Empty;
						//Copy the Temp
						retVal = oFileManager.Copy(TempFileId, PrintFrom, ref sErr);
						if (retVal != 1)
						{
							sErr = WMsg.MsgManager.GetMessage("M_6737") + sErr.ToString() + ")";
							break;
						}

						if(TempFileId==0)
						{
							sErr = WMsg.MsgManager.GetMessage("M_6739");
							break ;
						}
						// Type 0 is a Word template and type 1 an Excel one, which is refused here
						// with M_6740. For any other type CADFileExtn keeps its earlier value; on
						// the first row that value is empty, so the M_6738 check below stops the
						// loop.
						if(TempFileType==0)
							CADFileExtn=".DOC";
						else
						{
							if(TempFileType==1)
							{
								CADFileExtn=".XLS";
								sErr = WMsg.MsgManager.GetMessage("M_6740");
								retVal= -1;
								break ;
							}
						}
						if(CADFileExtn.Equals(""))
						{
							sErr = WMsg.MsgManager.GetMessage("M_6738");
							break ;
						}

						if (IsApplicationExists(CADFileExtn,ref sErr) !=1)
						{
							sErr = WMsg.MsgManager.GetMessage("M_6737") + sErr.ToString() + ")";
							break;
						}
						// Barcode trace: PrintFrom Out\Cert.doc gives Out\Image001.bmp; the image
						// is built from CERT_NAME and then placed in the document footer. Both
						// steps must return 1, otherwise the loop stops with M_6741.
						if(TempFileType==0)
						{
							barcodepath=string.Empty;
							barcodepath=Path.GetDirectoryName(PrintFrom)+"\\Image001.bmp";
							retVal = (int) CBarcode.MakeBarcode(DatarowById["CERT_NAME"].ToString(),ref barcodepath,ref sErr);
							if(retVal==1)
							{
								retVal= (int) CBarcode.ExportBarCodeToWordDocument(barcodepath,PrintFrom,CBarcoder.BCLocation.FOOTER,ref sErr);
							}
							if(retVal !=1)
							{
								sErr = WMsg.MsgManager.GetMessage("M_6741");
								break ;
							}
						}
						//Collect the data from DataSource
						sSql1[0]="*, SELECT CBS_ITEM_CHAR_MSTR.ICHAR_NAME, CBS_ITEM_CHAR_MSTR.ICHAR_FIELD_NAME,"+
							"CBS_CERT_CHAR_MAP.CONTAINER AS LOCATION,CBS_CERT_CHAR_MAP.LOCATION AS CONTAINER"+
                            ",CBS_CERTIFICATE_ICLASS_LINK.CERT_ID, CBS_ITEM_DETAILS.ITEM_ID, CBS_ITEM_DETAILS.CBS_ID,CBS_ITEM_DETAILS.ITEM_CLASS_ID" +
                            "  FROM CBS_CERTIFICATE_ICLASS_LINK INNER JOIN " +
							"  CBS_CERT_CHAR_MAP_MSTR INNER JOIN " +
							"  CBS_CERT_CHAR_MAP ON "+
							"  CBS_CERT_CHAR_MAP_MSTR.CBS_CERT_CHAR_MAP_ID = CBS_CERT_CHAR_MAP.CBS_CERT_CHAR_MAP_ID INNER JOIN "+
							"  CBS_ITEM_CHAR_MSTR ON CBS_CERT_CHAR_MAP.ICHAR_ID = CBS_ITEM_CHAR_MSTR.ICHAR_ID ON " +
							"  CBS_CERTIFICATE_ICLASS_LINK.CERT_ICLASS_LINK_ID = CBS_CERT_CHAR_MAP_MSTR.CERT_ICLASS_LINK_ID INNER JOIN "+
							"  CBS_ITEM_DETAILS ON CBS_CERTIFICATE_ICLASS_LINK.ITEM_CLASS_ID = CBS_ITEM_DETAILS.ITEM_CLASS_ID"+
                            " WHERE CBS_ITEM_DETAILS.ITEM_ID = " + NodeId + " AND CBS_CERTIFICATE_ICLASS_LINK.CERT_ID=" + CertId + " AND " +
                            " CBS_CERTIFICATE_ICLASS_LINK.CERT_REFERENCE_TYPE =" + 0 + "";

						// Reads the characteristic map for item NodeId under certificate CertId
						// with reference type 0. The query names the map's CONTAINER column
						// LOCATION and its LOCATION column CONTAINER, and the fill rows take them
						// by these aliases.
						retVal=oTools.GetData(oTools.Native,sSql1,ref oDsFetch,ref sErr);
						if (retVal!=1)
						{
							flag=-1;
							break;
						}
						// A successful query with no rows ends the pass with flag 1, and that flag
						// also keeps categories 1 to 3 from running.
						if (oDsFetch==null || oDsFetch.Tables.Count<1 || oDsFetch.Tables[0].Rows.Count<1)
						{
							flag=1;
							break;
						}
						oDsCBSDataToBeFilled.Clear();
						foreach(DataRow DatarowFetch in oDsFetch.Tables[0].Rows)
						{
							DataRow drTarget=oDsCBSDataToBeFilled.Tables[0].NewRow();
							// If the field name is a column of the item details table, the value
							// comes from that item's row. Otherwise only NODE_NAME and NODE_STRING
							// are taken from the levels table, and any other field gets no fill
							// row.
							if(oDsCBSData.Tables[0].Columns.Contains(DatarowFetch["ICHAR_FIELD_NAME"].ToString()))
							{
								CBSDataRow=null;
								// If no details row has ITEM_ID equal to NodeId, indexing [0]
								// below throws and the method returns -1 through the catch.
								CBSDataRow=oDsCBSData.Tables[0].Select("ITEM_ID="+NodeId);
								drTarget["FIELD_NAME"]		=DatarowFetch["ICHAR_FIELD_NAME"];
								drTarget["CONTAINER"]		=DatarowFetch["CONTAINER"];
								// An empty LOCATION is stored as 1; any other value is copied
								// unchanged. CHAR_MODE is always 0 for these rows.
								drTarget["LOCATION"]		=(DatarowFetch["LOCATION"].ToString()=="")?1:DatarowFetch["LOCATION"];
								drTarget["VALUE"]			=CBSDataRow[0][drTarget["FIELD_NAME"].ToString()];
								drTarget["CHAR_MODE"]		=0;
								oDsCBSDataToBeFilled.Tables[0].Rows.Add(drTarget);
								oDsCBSDataToBeFilled.AcceptChanges();
							}
							else
							{
								if(DatarowFetch["ICHAR_FIELD_NAME"].ToString()=="NODE_NAME" || DatarowFetch["ICHAR_FIELD_NAME"].ToString()=="NODE_STRING")
								{
									CBSDataRow=null;
									CBSDataRow=oDsCBSData.Tables[1].Select("NODE_ID="+NodeId);
									drTarget["FIELD_NAME"]		=DatarowFetch["ICHAR_FIELD_NAME"].ToString();
									drTarget["CONTAINER"]		=DatarowFetch["CONTAINER"];
									drTarget["LOCATION"]		=(DatarowFetch["LOCATION"].ToString()=="")?1:DatarowFetch["LOCATION"];
									drTarget["VALUE"]			=CBSDataRow[0][DatarowFetch["ICHAR_FIELD_NAME"].ToString()];
									drTarget["CHAR_MODE"]		=0;
									oDsCBSDataToBeFilled.Tables[0].Rows.Add(drTarget);
									oDsCBSDataToBeFilled.AcceptChanges();
								}
							}
						}
						// An empty table here means none of the mapped fields matched a details
						// column or a node field.
						if (oDsCBSDataToBeFilled!=null&&oDsCBSDataToBeFilled.Tables[0].Rows.Count>0)
						{
							//Set Values down here
							if(TempFileType==0)
							{
								retVal=oWord.Word_SetValues(PrintFrom, ref oDsCBSDataToBeFilled, ref sErr);
							}
							if(TempFileType==1)
							{
								retVal=oExcel.Excel_SetValues(PrintFrom, ref oDsCBSDataToBeFilled, ref sErr);
							}
							if (retVal!=1)
							{
								// A setter failure is wrapped in M_6403 with the setter's own
								// message and stops the loop with flag still -1.
								sErr = WMsg.MsgManager.GetMessage("M_6403") + sErr.ToString() + ")";
								break;
							}
						}
						else
						{
							flag=1;
							break;
						}

						//Code End
					}//DgChar loop End
				}//DgChar End
				//For Category 1
				if(retVal==1 && flag!=1 && oDsCategoryGroup!=null && oDsCategoryGroup.Tables.Count>0)
				{
					// Reset before the group pass; it is refilled by the level query below.
					oDsFetch = null;
					// Grouped certificates are taken from the distinct category 1 rows of the
					// request table. Here ITEM_CHAR_NODE_ID is read as a
					// GROUP_CHAR_ID.
					oDtGroupChar=oCWrkFlow.SelectDistinct(oDsCategoryGroup.Tables[0],sColoumnNames);

					foreach(DataRow DatarowByGrpId in oDtGroupChar.Rows)
					{
						TempFileId=Convert.ToInt32(DatarowByGrpId["TEMPLATE_FILE_ID"].ToString());
						TempFileType=Convert.ToInt32(DatarowByGrpId["TEMPLATE_FILE_TYPE"].ToString());
						PrintFrom=DatarowByGrpId["PRINT_FROM"].ToString();
                        //Copy the Template
                        retVal = oFileManager.Copy(TempFileId, PrintFrom, ref sErr);
                        sSql[0] = "*,SELECT ITEM_ID FROM "
                        +" CBS_CERTIFICATE_ICLASS_LINK INNER JOIN CBS_ITEM_DETAILS "
                        +" ON CBS_CERTIFICATE_ICLASS_LINK.ITEM_CLASS_ID = CBS_ITEM_DETAILS.ITEM_CLASS_ID "						
						+" WHERE CBS_CERTIFICATE_ICLASS_LINK.GROUP_CHAR_ID = "+Convert.ToInt32(DatarowByGrpId["ITEM_CHAR_NODE_ID"].ToString())+"";

						retVal=oTools.GetData(oTools.Native,sSql,ref oDsChildNodeData,ref sErr);
						// Only the first linked item's ITEM_ID is used to read level values. An
						// empty result makes Rows[0] throw, so the method returns -1.
						ItemId=Convert.ToInt32(oDsChildNodeData.Tables[0].Rows[0]["ITEM_ID"].ToString());

						string []sSqlNew=new string[1];

						// Same type rule as category 0: an Excel template ends the pass with
						// M_6740.
						if(TempFileType==0)
							CADFileExtn=".DOC";
						else
						{
							if(TempFileType==1)
							{
								CADFileExtn=".XLS";
								sErr = WMsg.MsgManager.GetMessage("M_6740");
								retVal= -1;
								break ;
							}
						}

						// A missing application stops the loop with only the IsApplicationExists
						// message in sErr, without the M_6737 prefix used in category 0.
						if (IsApplicationExists(CADFileExtn,ref sErr) !=1)
						{
							break;
						}
						if(TempFileType==0)
						{
							barcodepath=string.Empty;
							// retVal here is the status of the group item query, so the barcode is
							// stamped only when that query returned 1.
							if(retVal==1)
							{
								barcodepath=Path.GetDirectoryName(PrintFrom)+"\\Image001.bmp";
								retVal = (int) CBarcode.MakeBarcode(DatarowByGrpId["CERT_NAME"].ToString(),ref barcodepath,ref sErr);
								if(retVal==1)
								{
									retVal= (int) CBarcode.ExportBarCodeToWordDocument(barcodepath,PrintFrom,CBarcoder.BCLocation.FOOTER,ref sErr);
								}
								if(retVal !=1)
								{
									sErr = WMsg.MsgManager.GetMessage("M_6741");
									break ;
								}
							}
						}
						// The level query depends only on ItemId, so each pass sends the same
						// text; the loop ends early once a result holds more than one row.
						// NODE_VALUE is NODE_STRING for map entries with ICHAR_ID -1 and NODE_NAME
						// for -2, and only those two ids are selected.
						foreach(DataRow DatarowItemId in oDsChildNodeData.Tables[0].Rows)
						{
							//Collect the data from DataSource
							sSqlNew[0]="*,SELECT DISTINCT CBS_LEVELS.NODE_ID,CBS_LEVELS.NODE_NAME, "+
							" CASE WHEN CBS_CERT_CHAR_MAP.ICHAR_ID= "+-1+" THEN CBS_LEVELS.NODE_STRING "+
							" WHEN CBS_CERT_CHAR_MAP.ICHAR_ID= "+-2+" THEN CBS_LEVELS.NODE_NAME END AS NODE_VALUE, "+
							" CBS_LEVELS.NODE_STRING,CBS_CERT_CHAR_MAP.ICHAR_ID, CBS_CERT_CHAR_MAP.LOCATION AS CONTAINER, "+
							" CBS_CERT_CHAR_MAP.CONTAINER AS LOCATION "+
							" FROM CBS_CERT_CHAR_MAP_MSTR INNER JOIN "+
							" CBS_CERTIFICATE_ICLASS_LINK ON "+
							" CBS_CERT_CHAR_MAP_MSTR.CERT_ICLASS_LINK_ID = CBS_CERTIFICATE_ICLASS_LINK.CERT_ICLASS_LINK_ID "+
							" INNER JOIN CBS_CERT_CHAR_MAP ON "+
							" CBS_CERT_CHAR_MAP_MSTR.CBS_CERT_CHAR_MAP_ID = CBS_CERT_CHAR_MAP.CBS_CERT_CHAR_MAP_ID "+
							" INNER JOIN CBS_ITEM_DETAILS ON CBS_CERTIFICATE_ICLASS_LINK.ITEM_CLASS_ID = CBS_ITEM_DETAILS.ITEM_CLASS_ID "+
							" INNER JOIN CBS_LEVELS ON CBS_ITEM_DETAILS.ITEM_ID = CBS_LEVELS.NODE_ID "+
							" WHERE (CBS_CERT_CHAR_MAP.ICHAR_ID = "+-1+" OR CBS_CERT_CHAR_MAP.ICHAR_ID = "+-2+" ) "+
							" AND CBS_LEVELS.NODE_ID = "+ItemId+"";

							retVal=oTools.GetData(oTools.Native,sSqlNew,ref oDsFetch,ref sErr);
							if (oDsFetch!=null && oDsFetch.Tables.Count>0 && oDsFetch.Tables[0].Rows.Count>1)
							{
								break;
							}
						}
						oDsCBSDataToBeFilled.Clear();
						foreach(DataRow DatarowFetch in oDsFetch.Tables[0].Rows)
						{
							// Group fill rows carry CONTAINER, LOCATION and VALUE only; FIELD_NAME
							// stays null.
							DataRow drTarget=oDsCBSDataToBeFilled.Tables[0].NewRow();
							drTarget["CONTAINER"]		=DatarowFetch["CONTAINER"];
							drTarget["LOCATION"]		=(DatarowFetch["LOCATION"].ToString()=="")?1:DatarowFetch["LOCATION"];
							drTarget["VALUE"]			=DatarowFetch["NODE_VALUE"].ToString();
							drTarget["CHAR_MODE"]		=0;
							oDsCBSDataToBeFilled.Tables[0].Rows.Add(drTarget);
							oDsCBSDataToBeFilled.AcceptChanges();
						}
						// Error and empty handling match category 0: a setter failure stops with
						// M_6403, and no fill rows sets flag 1.
						if (oDsCBSDataToBeFilled!=null && oDsCBSDataToBeFilled.Tables[0].Rows.Count>0)
						{
							//Set Values down here
							if(TempFileType==0)
							{
								retVal=oWord.Word_SetValues(PrintFrom, ref oDsCBSDataToBeFilled, ref sErr);
							}
							if(TempFileType==1)
							{
								retVal=oExcel.Excel_SetValues(PrintFrom, ref oDsCBSDataToBeFilled, ref sErr);
							}
							if (retVal!=1)
							{
								sErr = WMsg.MsgManager.GetMessage("M_6403") + sErr.ToString() + ")";
								break ;
							}
						}
						else
						{
							flag=1;
							break;
						}
					}
				}//CategoryGroup End
				//For Category 2
				if(retVal==1 && flag!=1 && oDsCategoryClass!=null && oDsCategoryClass.Tables.Count>0)
				{
					oDsFetch=null;
					oDtGroupChar=oCWrkFlow.SelectDistinct(oDsCertDetails.Tables[0],sColoumnNames);

					foreach(DataRow DatarowByItemId in oDsCategoryClass.Tables[0].Rows)
					{
						TempFileId=Convert.ToInt32(DatarowByItemId["TEMPLATE_FILE_ID"].ToString());
						TempFileType=Convert.ToInt32(DatarowByItemId["TEMPLATE_FILE_TYPE"].ToString());
						PrintFrom=DatarowByItemId["PRINT_FROM"].ToString();
                        //Copy the Template
                        retVal = oFileManager.Copy(TempFileId, PrintFrom, ref sErr);
						// ITEM_CHAR_NODE_ID is read here as an item class id and filters the link
						// table in the level query below.
						ItemId=Convert.ToInt32(DatarowByItemId["ITEM_CHAR_NODE_ID"].ToString());

						string []sSqlInvalid=new string[1];
						if(TempFileType==0)
							CADFileExtn=".DOC";
						else
						{
							if(TempFileType==1)
							{
								CADFileExtn=".XLS";
								sErr = WMsg.MsgManager.GetMessage("M_6740");
								retVal= -1;
								break ;
							}
						}
						if (IsApplicationExists(CADFileExtn,ref sErr) !=1)
						{
							break;
						}
						if(TempFileType==0)
						{
							barcodepath=string.Empty;
							// The setter runs here with an empty fill table, before the barcode is
							// stamped. The barcode is added only if this call returns 1.
							oDsCBSDataToBeFilled.Clear();
							retVal=oWord.Word_SetValues(PrintFrom, ref oDsCBSDataToBeFilled, ref sErr);
							if(retVal==1)
							{
								barcodepath=Path.GetDirectoryName(PrintFrom)+"\\Image001.bmp";
								retVal = (int) CBarcode.MakeBarcode(DatarowByItemId["CERT_NAME"].ToString(),ref barcodepath,ref sErr);
								if(retVal==1)
								{
									retVal= (int) CBarcode.ExportBarCodeToWordDocument(barcodepath,PrintFrom,CBarcoder.BCLocation.FOOTER,ref sErr);
								}
								if(retVal !=1)
								{
									sErr = WMsg.MsgManager.GetMessage("M_6741");
									break ;
								}
							}
						}
						//Collect the data from DataSource
						sSql1[0]="*, SELECT DISTINCT CBS_LEVELS.NODE_ID,CBS_LEVELS.NODE_NAME, "+
							" CBS_CERTIFICATE_ICLASS_LINK.ITEM_CLASS_ID, "+
							" CASE WHEN CBS_CERT_CHAR_MAP.ICHAR_ID=  "+-1+"  THEN CBS_LEVELS.NODE_STRING "+
							" WHEN CBS_CERT_CHAR_MAP.ICHAR_ID= "+-2+"  THEN CBS_LEVELS.NODE_NAME END AS NODE_VALUE, "+
							" CBS_LEVELS.NODE_STRING,CBS_CERT_CHAR_MAP.ICHAR_ID, CBS_CERT_CHAR_MAP.LOCATION AS CONTAINER, "+
							" CBS_CERT_CHAR_MAP.CONTAINER AS LOCATION  "+
							" FROM CBS_CERT_CHAR_MAP_MSTR INNER JOIN "+
							" CBS_CERTIFICATE_ICLASS_LINK ON "+
							"	CBS_CERT_CHAR_MAP_MSTR.CERT_ICLASS_LINK_ID = CBS_CERTIFICATE_ICLASS_LINK.CERT_ICLASS_LINK_ID "+
							" INNER JOIN CBS_CERT_CHAR_MAP ON "+
							" CBS_CERT_CHAR_MAP_MSTR.CBS_CERT_CHAR_MAP_ID = CBS_CERT_CHAR_MAP.CBS_CERT_CHAR_MAP_ID "+
							" INNER JOIN CBS_ITEM_DETAILS ON  "+
							" CBS_CERTIFICATE_ICLASS_LINK.ITEM_CLASS_ID = CBS_ITEM_DETAILS.ITEM_CLASS_ID "+
							" INNER JOIN CBS_LEVELS ON CBS_ITEM_DETAILS.ITEM_ID = CBS_LEVELS.NODE_ID "+
							" WHERE (CBS_CERT_CHAR_MAP.ICHAR_ID =" +-1+"  OR CBS_CERT_CHAR_MAP.ICHAR_ID =" +-2+" ) "+
							" AND CBS_CERTIFICATE_ICLASS_LINK.ITEM_CLASS_ID = "+ItemId;

						// Selects NODE_VALUE for every level node whose item belongs to class
						// ItemId, for map entries -1 and -2; each distinct row becomes one fill
						// row.
						retVal=oTools.GetData(oTools.Native,sSql1,ref oDsFetch,ref sErr);
						//Add All values to rows
						oDsCBSDataToBeFilled.Clear();
						foreach(DataRow DatarowFetch in oDsFetch.Tables[0].Rows)
						{
							DataRow drTarget=oDsCBSDataToBeFilled.Tables[0].NewRow();
							drTarget["CONTAINER"]		=DatarowFetch["CONTAINER"];
							drTarget["LOCATION"]		=(DatarowFetch["LOCATION"].ToString()=="")?1:DatarowFetch["LOCATION"];
							drTarget["VALUE"]			=DatarowFetch["NODE_VALUE"].ToString();
							drTarget["CHAR_MODE"]		=0;
							oDsCBSDataToBeFilled.Tables[0].Rows.Add(drTarget);
							oDsCBSDataToBeFilled.AcceptChanges();
						}
						// Same outcome rules as the earlier passes: a setter failure stops with
						// M_6403, and an empty table sets flag 1 and stops the loop.
						if (oDsCBSDataToBeFilled!=null && oDsCBSDataToBeFilled.Tables[0].Rows.Count>0)
						{
							//Set Values down here
							if(TempFileType==0)
							{
								retVal=oWord.Word_SetValues(PrintFrom, ref oDsCBSDataToBeFilled, ref sErr);
							}
							if(TempFileType==1)
							{
								retVal=oExcel.Excel_SetValues(PrintFrom, ref oDsCBSDataToBeFilled, ref sErr);
							}
							if (retVal!=1)
							{
								sErr = WMsg.MsgManager.GetMessage("M_6403")  + sErr.ToString() + ")";
								break ;
							}
						}
						else
						{
							flag=1;
							break;
						}
					}//End Of DgChar
				}//End Of CategoryClass
				//For Category 3
				if(retVal==1 && flag!=1 && oDsCBSCAtegoryData!=null && oDsCBSCAtegoryData.Tables.Count>0)
				{
					// Child-node certificates only get a template copy, an empty fill table
					// written to it, and a barcode. No values are read from the database for them.
					oDsCBSDataToBeFilled.Clear();
					// Any failing step ends this loop; no empty-fill check sets flag here, so the
					// result depends on retVal after the last row.
					foreach(DataRow DatarowByNodeId in oDsCBSCAtegoryData.Tables[0].Rows)
					{
						TempFileId=Convert.ToInt32(DatarowByNodeId["TEMPLATE_FILE_ID"].ToString());
						TempFileType=Convert.ToInt32(DatarowByNodeId["TEMPLATE_FILE_TYPE"].ToString());
						PrintFrom=DatarowByNodeId["PRINT_FROM"].ToString();
						//Copy the Template
						retVal = oFileManager.Copy(TempFileId, PrintFrom, ref sErr);
						ItemId=Convert.ToInt32(DatarowByNodeId["ITEM_CHAR_NODE_ID"].ToString());

						if(TempFileType==0)
							CADFileExtn=".DOC";
						else
						{
							if(TempFileType==1)
							{
								CADFileExtn=".XLS";
								sErr = WMsg.MsgManager.GetMessage("M_6740");
								retVal= -1;
								break ;
							}
						}
						if (IsApplicationExists(CADFileExtn,ref sErr) !=1)
						{
							break;
						}
						if(TempFileType==0)
						{
							barcodepath=string.Empty;
							retVal=oWord.Word_SetValues(PrintFrom, ref oDsCBSDataToBeFilled, ref sErr);
							if(retVal==1)
							{
								barcodepath=Path.GetDirectoryName(PrintFrom)+"\\Image001.bmp";
								retVal = (int) CBarcode.MakeBarcode(DatarowByNodeId["CERT_NAME"].ToString(),ref barcodepath,ref sErr);
								if(retVal==1)
								{
									retVal= (int) CBarcode.ExportBarCodeToWordDocument(barcodepath,PrintFrom,CBarcoder.BCLocation.FOOTER,ref sErr);
								}
								if(retVal !=1)
								{
									sErr = WMsg.MsgManager.GetMessage("M_6741");
									break ;
								}
							}
						}
					}
				}//End Of Category 3
                    // Runs after the passes on every path that reaches it, whether or not they
                    // ended in success.
                    oDsCertDetails.AcceptChanges(); 
			
				// retVal holds the status of the last step that ran. Only a status of 1
				// makes the method return 1.
				if(retVal==1)
				{
					flag=1;
				}
				}
			}
			catch(Exception Ex)
			{
				// Logging runs in its own try so that a failure while logging cannot escape the
				// handler.
				try
				{
					string filename="CBSCharMap.cs";
					string moduleName="CertificationBreakdownStructure";
					oTools.ErrorLog(Ex.ToString(),Ex.Message,"",filename,moduleName);
				}
				catch{}
				sErr = Ex.Message;
				return -1;
			}
			return flag;
		}

		/// <summary>
		/// Maps a template extension to the application it needs: .DWG to AutoCAD, .DOC to Word,
		/// .XLS to Excel. A missing application throws with the text from GetMessage, which is
		/// logged, copied to rsErr and returned as -1. Any other extension, an empty one included,
		/// returns 1 without a check.
		/// </summary>
		public int IsApplicationExists(string FileType,ref string rsErr)
		{
			try
			{
				
				switch(FileType)
				{
					case ".DWG":
						if(!oTools.Is_ApplicationExists(Shared.Tools.ExternalApplication.AutoCAD))
							throw(new Exception(oTools.GetMessage("You may need AutoCAD to do this operation, Please install AutoCAD or contact your Administrator",2020180,true)));
						break;
					case ".DOC":
						if(!oTools.Is_ApplicationExists(Shared.Tools.ExternalApplication.MSWord))
							throw(new Exception(oTools.GetMessage("You may need MS Word 2003 to do this operation, Please install MS Word 2003 [Office 2003] or contact your Administrator",2020181,true)));
						break;
					case ".XLS":
						if(!oTools.Is_ApplicationExists(Shared.Tools.ExternalApplication.MSExcel))
							throw(new Exception(oTools.GetMessage("You may need MS Excel 2003 to do this operation, Please install MS Excel 2003 [Office 2003] or contact your Administrator",2020182,true)));
						break;
				}
				// Reached when the needed application is present or the extension is none of the
				// three listed.
				return 1;
			}
			catch(Exception ex)
			{
				rsErr=ex.Message;
				try
				{
					string filename="CBSCharMap.cs";
					string moduleName="CertificationBreakdownStructure";
					oTools.ErrorLog(ex.ToString(),ex.Message,"",filename,moduleName);
				}
				catch{}
				return -1;
			}
		}

	}//End Of Class
}
