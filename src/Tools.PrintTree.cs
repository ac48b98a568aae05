/*
 * Builds a SQL Server query that lists one CBS's certificates as a parent-child print tree, and
 * loads it into a caller-supplied DataSet through CAccessGateway.GetData. The Print value chooses
 * the query. Print.All returns the single documents, characteristic wise, class wise and group
 * wise branches. LevelWise and GroupWise return only the group branch, filtered by node. ItemWise
 * returns the first three branches, filtered to one item. The chosen text is concatenated with the
 * numeric ids placed in its WHERE clauses and stored in a one-element array for GetData. Every
 * failure goes through one catch that writes the message to rsErr and returns -1.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Security;
using WBizLogics;
using WSecurity;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using Utilities;

namespace CertificationBreakdownStructure
{
    public partial class Tools
    {
        /// <summary>
        /// Loads the print tree for one CBS into roDsPrint and returns 1 on success or -1 on
        /// failure, with the message left in rsErr. The query has several UNION ALL branches, and
        /// every row carries the same column list in the same order, ending in DISP_CERT_NAME. ID
        /// and PARENT_ID link the rows into a tree. Headers and grouping rows have LEVEL 0 and 1,
        /// and printable leaves have LEVEL 2 with LAST_LEVEL 1. CATEGORY marks the branch: 0 is
        /// single documents, 1 is characteristic wise, 2 is class wise and 3 is group wise. TYPE is
        /// 1 only on the MULTIPLE DOCUMENTS root. riCBS_Node_Item_ID is read only by LevelWise, as
        /// a parent node id, by GroupWise, as a group node id, and by ItemWise, as an item id.
        /// Print.All ignores it.
        /// </summary>
        public int Get_Cert_Print_Details(int riCBSId, int riCBS_Node_Item_ID, ref DataSet roDsPrint, Print PrintType, ref string rsErr)
        //Function to Get last updated print details.
        {
            // Holds the whole query text in its only slot, and GetData receives the whole array.
            // Each branch below writes slot 0. For a Print value that none of the branches
            // matches, the slot is still null when GetData is called.
            string[] saPrimaryKeys = new string[1];

            // Starts at RC_DEFAULT and is then replaced by the GetData result. Only RC_SUCCESS is
            // accepted afterwards, so a value left at the default would also count as a failure.
            CEnum.ReturnCodes retCode_v1 = CEnum.ReturnCodes.RC_DEFAULT;
            // All the work, from building the query to checking the result, runs inside this try.
            // Any exception, including the one raised for a non-success code, ends in the catch
            // and becomes a -1 return with its message in rsErr.
            try
            {
                ///Check whether the print type is all or Level wise/Item wise

                if (PrintType == Tools.Print.All)  // ALL (SINGLE,MULTIPLE,CLASS AND GROUP)
                {
                    // The tree built here, by ID and PARENT_ID, is 10 -> 100 -> each item id ->
                    // leaves 1000; 20 -> 200 -> each group characteristic id -> leaves 2000; 20 ->
                    // 300 -> each item class id -> leaves 3000; and 400 -> each node id -> leaves
                    // 4000. Leaves share a constant ID, so CERT_NAME tells them apart. Header rows
                    // select only constants from CBS_ITEM_CERTIFICATES (CBS_LEVELS for 400) with
                    // DISTINCT. Each header therefore appears once whenever that table has any
                    // row, whatever the CBS, and not at all when the table is empty.
                    // CONVERT(VARCHAR(10)) shortens node, characteristic and class names to ten
                    // characters.
                    saPrimaryKeys[0] = " *, select DISTINCT 10 AS ID,NULL AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE, 0 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,0 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,0 AS CBS_ID,0 AS MAP_STATUS,null AS ERROR_DESC ,  "
                                            + " '' AS PRINT_STATUS, 'SINGLE DOCUMENTS' AS CERT_NAME ,   'SINGLE DOCUMENTS' AS DISP_CERT_NAME  from CBS_ITEM_CERTIFICATES   UNION ALL  "
                                            + " select DISTINCT 100 AS ID,10 AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE,0 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,0 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,0 AS CBS_ID ,0 AS MAP_STATUS,null AS ERROR_DESC ,  "
                                            + " '' AS PRINT_STATUS, 'ITEM WISE' AS CERT_NAME ,   'ITEM WISE' AS DISP_CERT_NAME  from CBS_ITEM_CERTIFICATES UNION ALL  "
                                            + " select DISTINCT CIC.ITEM_ID AS ID,100 AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE,0 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,1 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,CIC.CBS_ID ,0 AS MAP_STATUS,CPD.ERROR_DESC ,  "
                                            + " '' as PRINT_STATUS,   CONVERT(VARCHAR(10),CL.NODE_NAME)  AS CERT_NAME ,    CONVERT(VARCHAR(10),CL.NODE_NAME)  AS DISP_CERT_NAME "
                                            + " from CBS_ITEM_CERTIFICATES  CIC  "
                                            + " INNER JOIN CBS_CERTIFICATE_ICLASS_LINK CCI ON  CIC.ITEM_CLASS_ID=CCI.ITEM_CLASS_ID  AND  CIC.CERT_ID=CCI.CERT_ID "
                                            + " INNER JOIN CBS_CERTIFICATES_MSTR CCM ON   CCM.CERT_ID = CIC.CERT_ID  "
                                            + " INNER JOIN CBS_LEVELS CL ON CIC.ITEM_ID=CL.NODE_ID AND CL.LINK_REF_TYPE=0  "
                                            + " LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON  CPD.CBS_ID=CIC.CBS_ID AND  CPD.ITEM_CHAR_NODE_ID=CIC.ITEM_ID AND CPD.CERT_ID=CCI.CERT_ID   "
                                            + " WHERE CIC.CBS_ID= " + riCBSId + " AND  CERT_REFERENCE_TYPE =0  UNION ALL  "
                                            + " select DISTINCT 1000 AS ID,CIC.ITEM_ID AS PARENT_ID,	CIC.ITEM_CLASS_ID,CIC.CERT_ID ,  "
                                            + " CCI.CERT_REFERENCE_TYPE,CCI.GROUP_CHAR_ID,  CCM.CERT_CODE,0 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,1 AS LAST_LEVEL,CONVERT(VARCHAR(10),CIC.ITEM_ID) AS ITEM_CHAR_NODE_ID ,"
                                            + " 0 AS SELECTED,2 AS LEVEL,CCM.TEMPLATE_FILE_TYPE,CCM.TEMPLATE_FILE_ID,CIC.CBS_ID ,0 AS MAP_STATUS,CPD.ERROR_DESC ,  "
                                            + " (select case CPD.IS_PRINTED when 1 then 'Printed' when -1 then 'Print Failed' else 'Not Printed' end) as PRINT_STATUS,"
                                            + " 'S'+'X'+  CONVERT(VARCHAR(10),CIC.CBS_ID) +'X'+ "
                                            + " CONVERT(VARCHAR(10),CIC.CERT_ID) +'X'+ CONVERT(VARCHAR(10),CIC.ITEM_ID)   AS CERT_NAME ,   "
                                            + " 'S'+ CONVERT(VARCHAR(10),CIC.CBS_ID) + CONVERT(VARCHAR(10),CIC.CERT_ID) + CONVERT(VARCHAR(10),CIC.ITEM_ID)"
                                            + " + ' (' + CCM.CERT_CODE + ' )' AS DISP_CERT_NAME "
                                            + " from CBS_ITEM_CERTIFICATES  CIC "
                                            + " INNER JOIN CBS_CERTIFICATE_ICLASS_LINK CCI ON  CIC.ITEM_CLASS_ID=CCI.ITEM_CLASS_ID  AND  CIC.CERT_ID=CCI.CERT_ID  "
                                            + " INNER JOIN CBS_CERTIFICATES_MSTR CCM ON   CCM.CERT_ID = CIC.CERT_ID  "
                                            + " INNER JOIN CBS_LEVELS CL ON CIC.ITEM_ID=CL.NODE_ID AND CL.LINK_REF_TYPE=0  "
                                            + " LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON  CPD.CBS_ID=CIC.CBS_ID AND  CPD.ITEM_CHAR_NODE_ID=CIC.ITEM_ID AND CPD.CERT_ID=CCI.CERT_ID  "
                                            + " WHERE CIC.CBS_ID= " + riCBSId + " AND  CERT_REFERENCE_TYPE =0 UNION ALL   "
                                            + " select DISTINCT 20 AS ID,NULL AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE, 1 AS CATEGORY,1 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID ,0 AS SELECTED, 0 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,0 AS CBS_ID ,0 AS MAP_STATUS,null AS ERROR_DESC ,  "
                                            + " '' AS PRINT_STATUS, 'MULTIPLE DOCUMENTS' AS CERT_NAME ,   'MULTIPLE DOCUMENTS' AS DISP_CERT_NAME  from CBS_ITEM_CERTIFICATES   UNION ALL  "
                                            + " select DISTINCT 200 AS ID,20 AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE,1 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID ,  0 AS SELECTED,0 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,0 AS CBS_ID ,0 AS MAP_STATUS,null AS ERROR_DESC ,  "
                                            + " '' AS PRINT_STATUS, 'CHARACTERISTIC WISE' AS CERT_NAME ,   'CHARACTERISTIC WISE' AS  DISP_CERT_NAME  from CBS_ITEM_CERTIFICATES UNION ALL   "
                                            + " select DISTINCT CCI.GROUP_CHAR_ID AS ID,200 AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE, 1 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,1 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,CIC.CBS_ID ,0 AS MAP_STATUS,CPD.ERROR_DESC ,  "
                                            + " '' as PRINT_STATUS,   CONVERT(VARCHAR(10),CICM.ICHAR_NAME) AS CERT_NAME ,    CONVERT(VARCHAR(10),CICM.ICHAR_NAME) AS DISP_CERT_NAME "
                                            + " from CBS_ITEM_CERTIFICATES  CIC  "
                                            + " INNER JOIN CBS_CERTIFICATE_ICLASS_LINK CCI ON  CIC.ITEM_CLASS_ID=CCI.ITEM_CLASS_ID  AND  CIC.CERT_ID=CCI.CERT_ID "
                                            + " INNER JOIN CBS_CERTIFICATES_MSTR CCM ON   CCM.CERT_ID = CIC.CERT_ID  "
                                            + " INNER JOIN CBS_ITEM_CHAR_MSTR CICM ON  CICM.ICHAR_ID=CCI.GROUP_CHAR_ID  "
                                            + " LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON  CPD.CBS_ID=CIC.CBS_ID AND  CPD.ITEM_CHAR_NODE_ID=CIC.ITEM_ID AND CPD.CERT_ID=CCI.CERT_ID   "
                                            + " WHERE  CIC.CBS_ID= " + riCBSId + " AND CERT_REFERENCE_TYPE =1  GROUP BY   CIC.ITEM_CLASS_ID,CIC.CERT_ID ,CIC.CBS_ID,  "
                                            + " CCI.CERT_REFERENCE_TYPE,CCI.GROUP_CHAR_ID,  CCM.CERT_CODE,CCI.GROUP_CHAR_ID,CCM.CERT_CODE,CICM.ICHAR_NAME,TEMPLATE_FILE_TYPE,TEMPLATE_FILE_ID,CPD.IS_PRINTED,CPD.ERROR_DESC UNION ALL  "
                                            + " select DISTINCT 2000 AS ID,CCI.GROUP_CHAR_ID AS PARENT_ID,	0 AS ITEM_CLASS_ID,CIC.CERT_ID ,  "
                                            + " CCI.CERT_REFERENCE_TYPE,CCI.GROUP_CHAR_ID,  CCM.CERT_CODE,1 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,1 AS LAST_LEVEL,"
                                            + " CONVERT(VARCHAR(10),CCI.GROUP_CHAR_ID) AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,2 AS LEVEL,CCM.TEMPLATE_FILE_TYPE,CCM.TEMPLATE_FILE_ID,CIC.CBS_ID ,0 AS MAP_STATUS,CPD.ERROR_DESC ,  "
                                            + " (select case CPD.IS_PRINTED when 1 then 'Printed' when -1 then 'Print Failed' else 'Not Printed' end) as PRINT_STATUS,"
                                            + " 'M'+'X'+CONVERT(VARCHAR(10),CIC.CBS_ID)+'X'+CONVERT(VARCHAR(10),CIC.CERT_ID) +'X'+CONVERT(VARCHAR(10),CCI.GROUP_CHAR_ID)  AS CERT_NAME ,   "
                                            + " 'M'+CONVERT(VARCHAR(10),CIC.CBS_ID)+CONVERT(VARCHAR(10),CIC.CERT_ID) + CONVERT(VARCHAR(10),CCI.GROUP_CHAR_ID)+ ' (' + CCM.CERT_CODE + ' )' "
                                            + " AS DISP_CERT_NAME"
                                            + " from CBS_ITEM_CERTIFICATES  CIC  INNER JOIN CBS_CERTIFICATE_ICLASS_LINK CCI ON  CIC.ITEM_CLASS_ID=CCI.ITEM_CLASS_ID  AND "
                                            + " CIC.CERT_ID=CCI.CERT_ID "
                                            + " INNER JOIN CBS_CERTIFICATES_MSTR CCM ON   CCM.CERT_ID = CIC.CERT_ID  "
                                            + " INNER JOIN CBS_ITEM_CHAR_MSTR CICM ON  CICM.ICHAR_ID=CCI.GROUP_CHAR_ID  "
                                            + " LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON  CPD.CBS_ID=CIC.CBS_ID AND  CPD.ITEM_CHAR_NODE_ID=CIC.ITEM_ID AND CPD.CERT_ID=CCI.CERT_ID   "
                                            + " WHERE  CIC.CBS_ID= " + riCBSId + " AND CERT_REFERENCE_TYPE =1    GROUP BY   CIC.ITEM_CLASS_ID,CIC.CERT_ID ,CIC.CBS_ID,  "
                                            + " CCI.CERT_REFERENCE_TYPE,CCI.GROUP_CHAR_ID,  CCM.CERT_CODE,CCI.GROUP_CHAR_ID,CCM.CERT_CODE,CCM.TEMPLATE_FILE_TYPE,CCM.TEMPLATE_FILE_ID,CPD.IS_PRINTED,CPD.ERROR_DESC UNION ALL  "
                                            + " select DISTINCT 300 AS ID,20 AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID , "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE,2 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,0 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,0 AS CBS_ID ,0 AS MAP_STATUS,null AS ERROR_DESC ,  "
                                            + " '' AS PRINT_STATUS, 'CLASS WISE' AS CERT_NAME ,   'CLASS WISE' AS DISP_CERT_NAME  from CBS_ITEM_CERTIFICATES UNION ALL  "
                                            + " select DISTINCT CIC.ITEM_CLASS_ID AS ID,300 AS PARENT_ID,CIC.ITEM_CLASS_ID AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,0 AS GROUP_CHAR_ID,  '' AS CERT_CODE,2 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL, "
                                            + " CONVERT(VARCHAR(10),CIC.ITEM_CLASS_ID) AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,1 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,CIC.CBS_ID ,0 AS MAP_STATUS,null AS ERROR_DESC ,  "
                                            + "  (select case CPD.IS_PRINTED when 1 then 'Printed' when -1 then 'Print Failed' else 'Not Printed' end) as PRINT_STATUS,"
                                            + "  CONVERT(VARCHAR(10),CICM1.CLASS_NAME) AS CERT_NAME ,    CONVERT(VARCHAR(10),CICM1.CLASS_NAME) AS DISP_CERT_NAME "
                                            + " from CBS_ITEM_CERTIFICATES  CIC  INNER JOIN CBS_CERTIFICATE_ICLASS_LINK CCI ON  CIC.ITEM_CLASS_ID=CCI.ITEM_CLASS_ID  AND  CIC.CERT_ID=CCI.CERT_ID "
                                            + " INNER JOIN CBS_CERTIFICATES_MSTR CCM ON   CCM.CERT_ID = CIC.CERT_ID "
                                            + "  INNER JOIN CBS_ITEM_CLASS_MSTR CICM1 ON CICM1.ITEM_CLASS_ID=CIC.ITEM_CLASS_ID "
                                            + " LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON  CPD.CBS_ID=CIC.CBS_ID AND  CPD.ITEM_CHAR_NODE_ID=CIC.ITEM_CLASS_ID AND CPD.CERT_ID=CCI.CERT_ID   "
                                            + " WHERE  CIC.CBS_ID= " + riCBSId + " AND CERT_REFERENCE_TYPE =1  AND CCI.GROUP_CHAR_ID=0  GROUP BY   CIC.ITEM_CLASS_ID,CIC.CERT_ID ,CIC.CBS_ID,  "
                                            + " CCI.CERT_REFERENCE_TYPE,  CCM.CERT_CODE,CCM.CERT_CODE ,CICM1.CLASS_NAME,TEMPLATE_FILE_TYPE,TEMPLATE_FILE_ID,CPD.IS_PRINTED UNION ALL  "
                                            + " select DISTINCT 3000 AS ID,CIC.ITEM_CLASS_ID AS PARENT_ID,	0 AS ITEM_CLASS_ID,CIC.CERT_ID ,  "
                                            + " CCI.CERT_REFERENCE_TYPE,0 AS GROUP_CHAR_ID,  CCM.CERT_CODE,2 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,1 AS LAST_LEVEL, "
                                            + " CONVERT(VARCHAR(10),CIC.ITEM_CLASS_ID) AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,2 AS LEVEL,CCM.TEMPLATE_FILE_TYPE,CCM.TEMPLATE_FILE_ID,CIC.CBS_ID , 0 AS MAP_STATUS,CPD.ERROR_DESC ,  "
                                            + "  (select case CPD.IS_PRINTED when 1 then 'Printed' when -1 then 'Print Failed' else 'Not Printed' end) as PRINT_STATUS,"
                                            + " 'M'+'X'+CONVERT(VARCHAR(10),CIC.CBS_ID)+'X'+CONVERT(VARCHAR(10),CIC.CERT_ID) +'X'+CONVERT(VARCHAR(10),CIC.ITEM_CLASS_ID)  "
                                            + " AS CERT_NAME ,   'M'+CONVERT(VARCHAR(10),CIC.CBS_ID)+CONVERT(VARCHAR(10),CIC.CERT_ID) +CONVERT(VARCHAR(10),CIC.ITEM_CLASS_ID)+ ' (' + CCM.CERT_CODE + ' )'  "
                                            + " AS DISP_CERT_NAME"
                                            + " from CBS_ITEM_CERTIFICATES  CIC  "
                                            + " INNER JOIN CBS_CERTIFICATE_ICLASS_LINK CCI ON  CIC.ITEM_CLASS_ID=CCI.ITEM_CLASS_ID  AND  CIC.CERT_ID=CCI.CERT_ID "
                                            + " INNER JOIN CBS_CERTIFICATES_MSTR CCM ON   CCM.CERT_ID = CIC.CERT_ID "
                                            + " INNER JOIN CBS_ITEM_CLASS_MSTR CICM1 ON CICM1.ITEM_CLASS_ID=CIC.ITEM_CLASS_ID  LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON  CPD.CBS_ID=CIC.CBS_ID AND "
                                            + " CPD.ITEM_CHAR_NODE_ID=CIC.ITEM_CLASS_ID AND CPD.CERT_ID=CCI.CERT_ID   "
                                            + " WHERE  CIC.CBS_ID= " + riCBSId + " AND CERT_REFERENCE_TYPE =1  AND CCI.GROUP_CHAR_ID=0    GROUP BY   CIC.ITEM_CLASS_ID,CIC.CERT_ID ,CIC.CBS_ID,  "
                                            + " CCI.CERT_REFERENCE_TYPE,  CCM.CERT_CODE,CCM.CERT_CODE,CCM.TEMPLATE_FILE_TYPE,CCM.TEMPLATE_FILE_ID,CPD.IS_PRINTED,CPD.ERROR_DESC UNION ALL  "
                                            + " select DISTINCT 400 AS ID,NULL AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE, 3 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,0 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID, 0 AS CBS_ID ,0 AS MAP_STATUS,null AS ERROR_DESC ,  "
                                            + " '' AS PRINT_STATUS, 'GROUP WISE' AS CERT_NAME ,   'GROUP WISE' AS DISP_CERT_NAME  from CBS_LEVELS UNION ALL  "
                                            + " select DISTINCT CNC.NODE_ID AS ID,400 AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE, 3 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,1 AS LEVEL ,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID, CNC.CBS_ID ,0 AS MAP_STATUS,null AS ERROR_DESC ,  "
                                            + " '' AS PRINT_STATUS,  CONVERT(VARCHAR(10),CL.NODE_NAME) AS CERT_NAME ,    CONVERT(VARCHAR(10),CL.NODE_NAME) AS DISP_CERT_NAME  "
                                            + " from CBS_NODE_CERTIFICATES  CNC  "
                                            + " INNER JOIN CBS_LEVELS CL ON CNC.NODE_ID=CL.NODE_ID  LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON    CPD.ITEM_CHAR_NODE_ID=CL.NODE_ID "
                                            + " AND CPD.CERT_ID=CNC.CERT_ID AND CPD.CATEGORY=3 WHERE CNC.CBS_ID= " + riCBSId + " AND ISNULL(CPD.IS_PRINTED,0) <> 1 UNION ALL   "
                                            + " select DISTINCT 4000 AS ID,CNC.NODE_ID AS PARENT_ID,	'' AS ITEM_CLASS_ID,CNC.CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  CCM.CERT_CODE, 3 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,1 AS LAST_LEVEL,CONVERT(VARCHAR(10),CNC.NODE_ID) "
                                            + " AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,2 AS LEVEL,CCM.TEMPLATE_FILE_TYPE,CCM.TEMPLATE_FILE_ID, CNC.CBS_ID ,0 AS MAP_STATUS,CPD.ERROR_DESC ,   "
                                            + "  (select case CPD.IS_PRINTED when 1 then 'Printed' when -1 then 'Print Failed' else 'Not Printed' end) as PRINT_STATUS,"
                                            + " 'LG'+'X'+ CONVERT(VARCHAR(10),CNC.CBS_ID) +'X'+ CONVERT(VARCHAR(10),CNC.CERT_ID) +'X'+ CONVERT(VARCHAR(10),CNC.NODE_ID) AS CERT_NAME ,   "
                                            + " 'LG'+ CONVERT(VARCHAR(10),CNC.CBS_ID) + CONVERT(VARCHAR(10),CNC.CERT_ID) +"
                                            + " CONVERT(VARCHAR(10),CNC.NODE_ID) + ' (' + CCM.CERT_CODE + ' )' AS DISP_CERT_NAME "
                                            + " from CBS_NODE_CERTIFICATES  CNC  "
                                            + " INNER JOIN CBS_CERTIFICATES_MSTR CCM ON   CCM.CERT_ID = CNC.CERT_ID  "
                                            + " INNER JOIN CBS_LEVELS CL ON CNC.NODE_ID=CL.NODE_ID  LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON    CPD.ITEM_CHAR_NODE_ID=CL.NODE_ID "
                                            + " AND CPD.CERT_ID=CNC.CERT_ID AND CPD.CATEGORY=3 WHERE   CNC.CBS_ID= " + riCBSId + " AND ISNULL(CPD.IS_PRINTED,0) <> 1 ";


                }
                else if (PrintType == Tools.Print.LevelWise || PrintType == Tools.Print.GroupWise) // LEVEL WISE / GROUP WISE (GROUP ONLY)
                {
                    // LevelWise returns only the group branch under header 400, limited to levels
                    // whose PARENT_NODE_ID equals riCBS_Node_Item_ID; GroupWise limits it to the
                    // group whose NODE_ID is riCBS_Node_Item_ID. Both the level rows and the
                    // certificate leaves repeat the same filter, so a level and its leaves are
                    // kept or dropped together. The rule from Print.All still applies: printed
                    // certificates (IS_PRINTED 1) are left out, so an already printed level
                    // returns only the header row.
                    string sNodeFilter = PrintType == Tools.Print.GroupWise ? "CNC.NODE_ID" : "CL.PARENT_NODE_ID";
                    // sNodeFilter names the column that is compared with riCBS_Node_Item_ID. For
                    // example, GroupWise with 57 gives "AND CNC.NODE_ID = 57" and LevelWise gives
                    // "AND CL.PARENT_NODE_ID = 57". Header 400 is not filtered. Leaf names join a
                    // prefix with the CBS, certificate and node ids. CBS 5, certificate 12, node
                    // 57 and code 'ABC' give CERT_NAME 'LGX5X12X57' and DISP_CERT_NAME 'LG51257
                    // (ABC )', and only CERT_NAME keeps the X separators. The S and M leaves in
                    // the other branches follow the same pattern. The status join here matches
                    // node, certificate and CATEGORY 3, but not CBS_ID.
                    saPrimaryKeys[0] = " *,  select DISTINCT 400 AS ID,NULL AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE, 3 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,0 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID, 0 AS CBS_ID ,0 AS MAP_STATUS,null AS ERROR_DESC ,  "
                                            + " '' AS PRINT_STATUS, 'GROUP WISE' AS CERT_NAME ,   'GROUP WISE' AS DISP_CERT_NAME  from CBS_LEVELS UNION ALL  "
					       + " select DISTINCT CNC.NODE_ID AS ID,400 AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE, 3 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,1 AS LEVEL ,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID, CNC.CBS_ID ,0 AS MAP_STATUS,null AS ERROR_DESC ,  "
                                            + " '' AS PRINT_STATUS,  CONVERT(VARCHAR(10),CL.NODE_NAME) AS CERT_NAME ,    CONVERT(VARCHAR(10),CL.NODE_NAME) AS DISP_CERT_NAME " 
                                            + " from CBS_NODE_CERTIFICATES  CNC  INNER JOIN CBS_LEVELS CL ON CNC.NODE_ID=CL.NODE_ID  LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON    CPD.ITEM_CHAR_NODE_ID=CL.NODE_ID "
                                            + " AND CPD.CERT_ID=CNC.CERT_ID AND CPD.CATEGORY=3 WHERE CNC.CBS_ID= " + riCBSId + " AND " + sNodeFilter + " = " + riCBS_Node_Item_ID + " AND ISNULL(CPD.IS_PRINTED,0) <> 1 UNION ALL   "
                                            + " select DISTINCT 4000 AS ID,CNC.NODE_ID AS PARENT_ID,	'' AS ITEM_CLASS_ID,CNC.CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  CCM.CERT_CODE, 3 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,1 AS LAST_LEVEL,CONVERT(VARCHAR(10),CNC.NODE_ID) "
                                            + " AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,2 AS LEVEL,CCM.TEMPLATE_FILE_TYPE,CCM.TEMPLATE_FILE_ID, CNC.CBS_ID ,0 AS MAP_STATUS,CPD.ERROR_DESC ,   "
                                            + " (select case CPD.IS_PRINTED when 1 then 'Printed' when -1 then 'Print Failed' else 'Not Printed' end) as PRINT_STATUS,"
                                            + " 'LG'+'X'+ CONVERT(VARCHAR(10),CNC.CBS_ID) +'X'+ CONVERT(VARCHAR(10),CNC.CERT_ID) +'X'+ CONVERT(VARCHAR(10),CNC.NODE_ID)"
                                            + " AS CERT_NAME ,   'LG'+ CONVERT(VARCHAR(10),CNC.CBS_ID) +  " 
                                            + " CONVERT(VARCHAR(10),CNC.CERT_ID) + CONVERT(VARCHAR(10),CNC.NODE_ID) + ' (' + CCM.CERT_CODE + ' )' AS DISP_CERT_NAME "
                                            + " from CBS_NODE_CERTIFICATES  CNC  "
                                            + " INNER JOIN CBS_CERTIFICATES_MSTR CCM ON   CCM.CERT_ID = CNC.CERT_ID  "
                                            + " INNER JOIN CBS_LEVELS CL ON CNC.NODE_ID=CL.NODE_ID  LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON    CPD.ITEM_CHAR_NODE_ID=CL.NODE_ID "
                                            + " AND CPD.CERT_ID=CNC.CERT_ID AND CPD.CATEGORY=3 WHERE   CNC.CBS_ID= " + riCBSId + " AND " + sNodeFilter + " = " + riCBS_Node_Item_ID + " AND ISNULL(CPD.IS_PRINTED,0) <> 1 ";


                }
                else if (PrintType == Tools.Print.ItemWise) //ITEM WISE (SINGLE,MULTIPLE AND CLASS WISE)
                {
                    // Repeats the single documents, characteristic wise and class wise branches of
                    // Print.All, adding CIC.ITEM_ID = riCBS_Node_Item_ID to each data branch;
                    // headers 10, 100, 20, 200 and 300 stay unfiltered. Type 0 links go under the
                    // item. Type 1 links go under their characteristic when CBS_ITEM_CHAR_MSTR has
                    // it, and type 1 links with GROUP_CHAR_ID 0 go under their class. Printed
                    // certificates stay in the result. Leaf status maps IS_PRINTED 1 to 'Printed',
                    // -1 to 'Print Failed' and anything else, including NULL when no detail row
                    // matches, to 'Not Printed'. On the item row, only 0 gives 'Not Printed' and
                    // everything else gives an empty status.
                    saPrimaryKeys[0] = " *, select DISTINCT 10 AS ID,NULL AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID , "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE, 0 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,0 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,0 AS CBS_ID,0 AS MAP_STATUS,null AS ERROR_DESC ,  "
                                            + " '' AS PRINT_STATUS, 'SINGLE DOCUMENTS' AS CERT_NAME ,   'SINGLE DOCUMENTS' AS DISP_CERT_NAME  from CBS_ITEM_CERTIFICATES   UNION ALL  "
                                            + " select DISTINCT 100 AS ID,10 AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE,0 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,0 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,0 AS CBS_ID ,0 AS MAP_STATUS,null AS ERROR_DESC ,  "
                                            + " '' AS PRINT_STATUS, 'ITEM WISE' AS CERT_NAME ,   'ITEM WISE' AS DISP_CERT_NAME  from CBS_ITEM_CERTIFICATES UNION ALL  "
                                            + " select DISTINCT CIC.ITEM_ID AS ID,100 AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE,0 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,1 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,CIC.CBS_ID ,0 AS MAP_STATUS,CPD.ERROR_DESC ,  "
                                            + " (SELECT CASE  CPD.IS_PRINTED when 0 then 'Not Printed' else '' end) as PRINT_STATUS,   CONVERT(VARCHAR(10),CL.NODE_NAME)  AS CERT_NAME ,    CONVERT(VARCHAR(10),CL.NODE_NAME)  AS DISP_CERT_NAME"
                                            + " from CBS_ITEM_CERTIFICATES  CIC  "
                                            + " INNER JOIN CBS_CERTIFICATE_ICLASS_LINK CCI ON  CIC.ITEM_CLASS_ID=CCI.ITEM_CLASS_ID " 
                                            + " AND  CIC.CERT_ID=CCI.CERT_ID  INNER JOIN CBS_CERTIFICATES_MSTR CCM ON   CCM.CERT_ID = CIC.CERT_ID  "
                                            + " INNER JOIN CBS_LEVELS CL ON CIC.ITEM_ID=CL.NODE_ID AND CL.LINK_REF_TYPE=0  LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON  CPD.CBS_ID=CIC.CBS_ID "
                                            + " AND  CPD.ITEM_CHAR_NODE_ID=CIC.ITEM_ID AND CPD.CERT_ID=CCI.CERT_ID   WHERE CIC.CBS_ID= " + riCBSId + " AND CIC.ITEM_ID = " + riCBS_Node_Item_ID + " AND  CERT_REFERENCE_TYPE =0  UNION ALL  "
                                            + " select DISTINCT 1000 AS ID,CIC.ITEM_ID AS PARENT_ID,	CIC.ITEM_CLASS_ID,CIC.CERT_ID ,  "
                                            + " CCI.CERT_REFERENCE_TYPE,CCI.GROUP_CHAR_ID,  CCM.CERT_CODE,0 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,1 AS LAST_LEVEL,CONVERT(VARCHAR(10),CIC.ITEM_ID) AS ITEM_CHAR_NODE_ID , "
                                            + " 0 AS SELECTED,2 AS LEVEL,CCM.TEMPLATE_FILE_TYPE,CCM.TEMPLATE_FILE_ID,CIC.CBS_ID ,0 AS MAP_STATUS,CPD.ERROR_DESC ,  "
                                            + " (select case CPD.IS_PRINTED when 1 then 'Printed' when -1 then 'Print Failed' else 'Not Printed' end) as PRINT_STATUS,"
                                            + " 'S'+'X'+  CONVERT(VARCHAR(10),CIC.CBS_ID) +'X'+ CONVERT(VARCHAR(10),CIC.CERT_ID) +'X'+ CONVERT(VARCHAR(10),CIC.ITEM_ID)   AS CERT_NAME ,   "
                                            + " 'S'+ CONVERT(VARCHAR(10),CIC.CBS_ID) + CONVERT(VARCHAR(10),CIC.CERT_ID) + CONVERT(VARCHAR(10),CIC.ITEM_ID)"
                                            + " + ' (' + CCM.CERT_CODE + ' )' AS DISP_CERT_NAME "
                                            + " from CBS_ITEM_CERTIFICATES  CIC  INNER JOIN CBS_CERTIFICATE_ICLASS_LINK CCI ON  CIC.ITEM_CLASS_ID=CCI.ITEM_CLASS_ID  AND"
                                            + "  CIC.CERT_ID=CCI.CERT_ID  INNER JOIN CBS_CERTIFICATES_MSTR CCM ON   CCM.CERT_ID = CIC.CERT_ID  "
                                            + "  INNER JOIN CBS_LEVELS CL ON CIC.ITEM_ID=CL.NODE_ID AND CL.LINK_REF_TYPE=0  "
                                            + "  LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON  CPD.CBS_ID=CIC.CBS_ID AND  CPD.ITEM_CHAR_NODE_ID=CIC.ITEM_ID AND CPD.CERT_ID=CCI.CERT_ID "
                                            + "  WHERE CIC.CBS_ID= " + riCBSId + " AND CIC.ITEM_ID = " + riCBS_Node_Item_ID + " AND  CERT_REFERENCE_TYPE =0 UNION ALL   "
                                            + " select DISTINCT 20 AS ID,NULL AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE, 1 AS CATEGORY,1 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID ,0 AS SELECTED, 0 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,0 AS CBS_ID ,0 AS MAP_STATUS,null AS ERROR_DESC ,  "
                                            + " '' AS PRINT_STATUS, 'MULTIPLE DOCUMENTS' AS CERT_NAME ,   'MULTIPLE DOCUMENTS' AS DISP_CERT_NAME  from CBS_ITEM_CERTIFICATES   UNION ALL  "
                                            + " select DISTINCT 200 AS ID,20 AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE,1 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID ,  0 AS SELECTED,0 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,0 AS CBS_ID ,0 AS MAP_STATUS,null AS ERROR_DESC ,  "
                                            + " '' AS PRINT_STATUS, 'CHARACTERISTIC WISE' AS CERT_NAME ,   'CHARACTERISTIC WISE' AS  DISP_CERT_NAME  from CBS_ITEM_CERTIFICATES UNION ALL   "
                                            + " select DISTINCT CCI.GROUP_CHAR_ID AS ID,200 AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE, 1 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,1 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,CIC.CBS_ID ,0 AS MAP_STATUS,CPD.ERROR_DESC ,  "
                                            + " (select case CPD.IS_PRINTED when 1 then 'Printed' when -1 then 'Print Failed' else 'Not Printed' end) as PRINT_STATUS,"
                                            + " CONVERT(VARCHAR(10),CICM.ICHAR_NAME) AS CERT_NAME ,    CONVERT(VARCHAR(10),CICM.ICHAR_NAME) AS DISP_CERT_NAME "
                                            + " from CBS_ITEM_CERTIFICATES  CIC  INNER JOIN CBS_CERTIFICATE_ICLASS_LINK CCI ON  CIC.ITEM_CLASS_ID=CCI.ITEM_CLASS_ID  AND"
                                            + "  CIC.CERT_ID=CCI.CERT_ID  INNER JOIN CBS_CERTIFICATES_MSTR CCM ON   CCM.CERT_ID = CIC.CERT_ID "
                                            + "  INNER JOIN CBS_ITEM_CHAR_MSTR CICM ON  CICM.ICHAR_ID=CCI.GROUP_CHAR_ID "
                                            + " LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON  CPD.CBS_ID=CIC.CBS_ID AND "
                                            + " CPD.ITEM_CHAR_NODE_ID=CIC.ITEM_ID AND CPD.CERT_ID=CCI.CERT_ID   " 
                                            + " WHERE  CIC.CBS_ID= " + riCBSId + " AND CIC.ITEM_ID = " + riCBS_Node_Item_ID + " AND CERT_REFERENCE_TYPE =1  GROUP BY   CIC.ITEM_CLASS_ID,CIC.CERT_ID ,"
                                            + " CIC.CBS_ID,  CCI.CERT_REFERENCE_TYPE,CCI.GROUP_CHAR_ID,  CCM.CERT_CODE,CCI.GROUP_CHAR_ID,"
                                            + " CCM.CERT_CODE,CICM.ICHAR_NAME,TEMPLATE_FILE_TYPE,TEMPLATE_FILE_ID,CPD.IS_PRINTED,CPD.ERROR_DESC UNION ALL "
                                            + " select DISTINCT 2000 AS ID,CCI.GROUP_CHAR_ID AS PARENT_ID,	0 AS ITEM_CLASS_ID,CIC.CERT_ID ,"
                                            + "  CCI.CERT_REFERENCE_TYPE,CCI.GROUP_CHAR_ID,  CCM.CERT_CODE,1 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,1 AS LAST_LEVEL, "
                                            + " CONVERT(VARCHAR(10),CCI.GROUP_CHAR_ID) AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,2 AS LEVEL,CCM.TEMPLATE_FILE_TYPE,"
                                            + " CCM.TEMPLATE_FILE_ID,CIC.CBS_ID ,0 AS MAP_STATUS,CPD.ERROR_DESC ,  "
                                            + " (select case CPD.IS_PRINTED when 1 then 'Printed' when -1 then 'Print Failed' else 'Not Printed' end) as PRINT_STATUS,"
                                            + " 'M'+'X'+CONVERT(VARCHAR(10),CIC.CBS_ID)+'X'+CONVERT(VARCHAR(10),CIC.CERT_ID) +'X'+CONVERT(VARCHAR(10),CCI.GROUP_CHAR_ID)  AS CERT_NAME ,   "
                                            + " 'M'+CONVERT(VARCHAR(10),CIC.CBS_ID)+CONVERT(VARCHAR(10),CIC.CERT_ID) + CONVERT(VARCHAR(10),CCI.GROUP_CHAR_ID)+ ' (' + CCM.CERT_CODE + ' )' "
                                            + " AS DISP_CERT_NAME "
                                            + " from CBS_ITEM_CERTIFICATES  CIC  INNER JOIN CBS_CERTIFICATE_ICLASS_LINK CCI ON  CIC.ITEM_CLASS_ID=CCI.ITEM_CLASS_ID  AND   CIC.CERT_ID=CCI.CERT_ID  "
                                            + " INNER JOIN CBS_CERTIFICATES_MSTR CCM ON   CCM.CERT_ID = CIC.CERT_ID  "
                                            + " INNER JOIN CBS_ITEM_CHAR_MSTR CICM ON  CICM.ICHAR_ID=CCI.GROUP_CHAR_ID  LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON  CPD.CBS_ID=CIC.CBS_ID "
                                            + " AND  CPD.ITEM_CHAR_NODE_ID=CIC.ITEM_ID AND CPD.CERT_ID=CCI.CERT_ID   "
                                            + " WHERE  CIC.CBS_ID= " + riCBSId + " AND CIC.ITEM_ID = " + riCBS_Node_Item_ID + " AND CERT_REFERENCE_TYPE =1    GROUP BY "
                                            + "   CIC.ITEM_CLASS_ID,CIC.CERT_ID ,CIC.CBS_ID,  CCI.CERT_REFERENCE_TYPE,CCI.GROUP_CHAR_ID,  CCM.CERT_CODE,CCI.GROUP_CHAR_ID,"
                                            + " CCM.CERT_CODE,CCM.TEMPLATE_FILE_TYPE,CCM.TEMPLATE_FILE_ID,CPD.IS_PRINTED,CPD.ERROR_DESC UNION ALL"
                                            + " select DISTINCT 300 AS ID,20 AS PARENT_ID,	'' AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,'' AS GROUP_CHAR_ID,  '' AS CERT_CODE,2 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " '' AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,0 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,0 AS CBS_ID ,0 AS MAP_STATUS,null AS ERROR_DESC ,  "
                                            + " '' AS PRINT_STATUS, 'CLASS WISE' AS CERT_NAME ,   'CLASS WISE' AS DISP_CERT_NAME  from CBS_ITEM_CERTIFICATES UNION ALL  "
                                            + " select DISTINCT CIC.ITEM_CLASS_ID AS ID,300 AS PARENT_ID,CIC.ITEM_CLASS_ID AS ITEM_CLASS_ID,'' AS CERT_ID ,  "
                                            + " '' AS CERT_REFERENCE_TYPE,0 AS GROUP_CHAR_ID,  '' AS CERT_CODE,2 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,0 AS LAST_LEVEL,"
                                            + " CONVERT(VARCHAR(10),CIC.ITEM_CLASS_ID) AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,1 AS LEVEL,0 AS TEMPLATE_FILE_TYPE,0 AS TEMPLATE_FILE_ID,CIC.CBS_ID ,0 AS MAP_STATUS,null AS ERROR_DESC ,   "
                                            + " (select case CPD.IS_PRINTED when 1 then 'Printed' when -1 then 'Print Failed' else 'Not Printed' end) as PRINT_STATUS,"
                                            + " CONVERT(VARCHAR(10),CICM1.CLASS_NAME) AS CERT_NAME ,    CONVERT(VARCHAR(10),CICM1.CLASS_NAME) AS DISP_CERT_NAME "
                                            + " from CBS_ITEM_CERTIFICATES  CIC  INNER JOIN CBS_CERTIFICATE_ICLASS_LINK CCI ON  CIC.ITEM_CLASS_ID=CCI.ITEM_CLASS_ID  AND "
                                            + " CIC.CERT_ID=CCI.CERT_ID  INNER JOIN CBS_CERTIFICATES_MSTR CCM ON   CCM.CERT_ID = CIC.CERT_ID  "
                                            + " INNER JOIN CBS_ITEM_CLASS_MSTR CICM1 ON CICM1.ITEM_CLASS_ID=CIC.ITEM_CLASS_ID  LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON "
                                            + " CPD.CBS_ID=CIC.CBS_ID AND  CPD.ITEM_CHAR_NODE_ID=CIC.ITEM_CLASS_ID AND CPD.CERT_ID=CCI.CERT_ID   "
                                            + " WHERE  CIC.CBS_ID= " + riCBSId + " AND CIC.ITEM_ID = " + riCBS_Node_Item_ID + " AND CERT_REFERENCE_TYPE =1  AND CCI.GROUP_CHAR_ID=0  GROUP BY   CIC.ITEM_CLASS_ID,CIC.CERT_ID ,CIC.CBS_ID,  "
                                            + " CCI.CERT_REFERENCE_TYPE,  CCM.CERT_CODE,CCM.CERT_CODE ,CICM1.CLASS_NAME,TEMPLATE_FILE_TYPE,TEMPLATE_FILE_ID,CPD.IS_PRINTED UNION ALL  "
                                            + " select DISTINCT 3000 AS ID,CIC.ITEM_CLASS_ID AS PARENT_ID,	0 AS ITEM_CLASS_ID,CIC.CERT_ID ,  "
                                            + " CCI.CERT_REFERENCE_TYPE,0 AS GROUP_CHAR_ID,  CCM.CERT_CODE,2 AS CATEGORY,0 AS TYPE, 0 AS PRINTED,1 AS LAST_LEVEL, "
                                            + " CONVERT(VARCHAR(10),CIC.ITEM_CLASS_ID) AS ITEM_CHAR_NODE_ID , 0 AS SELECTED,2 AS LEVEL,CCM.TEMPLATE_FILE_TYPE,CCM.TEMPLATE_FILE_ID,CIC.CBS_ID , 0 AS MAP_STATUS,CPD.ERROR_DESC ,   "
                                            + " (select case CPD.IS_PRINTED when 1 then 'Printed' when -1 then 'Print Failed' else 'Not Printed' end) as PRINT_STATUS,"
                                            + " 'M'+'X'+CONVERT(VARCHAR(10),CIC.CBS_ID)+'X'+CONVERT(VARCHAR(10),CIC.CERT_ID) +'X'+CONVERT(VARCHAR(10),CIC.ITEM_CLASS_ID)   AS CERT_NAME ,  "
                                            + " 'M'+CONVERT(VARCHAR(10),CIC.CBS_ID)+CONVERT(VARCHAR(10),CIC.CERT_ID) +CONVERT(VARCHAR(10),CIC.ITEM_CLASS_ID)+ ' ("
                                            + "' + CCM.CERT_CODE + ' )'   AS DISP_CERT_NAME"
                                            + " from CBS_ITEM_CERTIFICATES  CIC  INNER JOIN CBS_CERTIFICATE_ICLASS_LINK CCI ON  CIC.ITEM_CLASS_ID=CCI.ITEM_CLASS_ID  AND "
                                            + " CIC.CERT_ID=CCI.CERT_ID "
                                            + " INNER JOIN CBS_CERTIFICATES_MSTR CCM ON   CCM.CERT_ID = CIC.CERT_ID  "
                                            + " INNER JOIN CBS_ITEM_CLASS_MSTR CICM1 ON CICM1.ITEM_CLASS_ID=CIC.ITEM_CLASS_ID  "
                                            + " LEFT OUTER JOIN  CBS_PRINT_DTL CPD ON  CPD.CBS_ID=CIC.CBS_ID AND  CPD.ITEM_CHAR_NODE_ID=CIC.ITEM_CLASS_ID "
                                            + " AND CPD.CERT_ID=CCI.CERT_ID   WHERE  CIC.CBS_ID= " + riCBSId + " AND CIC.ITEM_ID = " + riCBS_Node_Item_ID + " AND CERT_REFERENCE_TYPE =1  AND CCI.GROUP_CHAR_ID=0    GROUP BY   "
                                            + " CIC.ITEM_CLASS_ID,CIC.CERT_ID ,CIC.CBS_ID,  CCI.CERT_REFERENCE_TYPE,  "
                                            + " CCM.CERT_CODE,CCM.CERT_CODE,CCM.TEMPLATE_FILE_TYPE,CCM.TEMPLATE_FILE_ID,CPD.IS_PRINTED,CPD.ERROR_DESC ";


                }

                // Passes the query slot to CAccessGateway.GetData, together with roDsPrint and
                // rsErr by reference. Whatever data set the call leaves in roDsPrint is what the
                // caller gets back, because nothing here touches it again.
                retCode_v1 = CAccessGateway.GetData(saPrimaryKeys, ref roDsPrint, ref rsErr);
                // Any result other than RC_SUCCESS is treated as a failure, including codes that
                // are not explicit errors.
                if (retCode_v1 != CEnum.ReturnCodes.RC_SUCCESS)
                {
                    // Throwing sends this failure into the same catch as unexpected exceptions.
                    // The catch copies the message back, so rsErr ends with the text GetData
                    // supplied.
                    throw new System.Exception(rsErr);
                }
                // 1 is the only success value. Callers should test for it rather than rely on
                // roDsPrint, which is not cleared when the call fails.
                return 1;
            }
            catch (System.Exception eErrExp)
            {
                // Overwrites rsErr with the exception message, so after any failure it holds that
                // text. roDsPrint is left as it stands.
                rsErr = eErrExp.Message;
                // -1 is the only failure value, and the caller tells it apart from 1.
                return -1;
            }
            finally
            {
            }
        }
    }
}
