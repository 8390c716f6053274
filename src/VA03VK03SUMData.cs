/*
 * Reads from Oracle the sales order lines whose VKPNEUDAT falls within a date range and turns them
 * into the VA03VK03SUM table shown on screen. BuildWBBST is the entry point: it raises start and
 * stop status events around GetRawData and merges that method's result into a new DataSet.
 * GetRawData reads the range from the row's WBSRTDATE and WBENTDATE columns and runs one SQL
 * query. It then repairs the encoding of two text columns and replaces the coded article type,
 * unit and position type with display labels. Errors in either method are logged, and an empty or
 * partial DataSet is returned instead.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using ReflectionStudio.Core.Database;
using System.Diagnostics;
using System.Data.OleDb;
using System.Text;
using System.Windows.Controls;
using System.Collections;
using Corporate.Utility;
using System.Collections.Generic;
using IntexReptServBLClDll;
using ExcelX.ExcelLib;
using ReflectionStudio.Core.Events;

namespace WPFExcelReport
{
    public class VA03VK03SUMData : BaseFunction
    {
        ArrayList ListTris = new ArrayList();
        String TrisInclude = "";

        public bool flagRegenerateLastMonthData;
        List<WGSummary> ListWGSummary;
        #region MAIN PROGRAM

        private DataTable tbAB50OUTPUT;
        public int ThreadCount = 0;
        /// <summary>
        /// Only this parameterless constructor builds tbAB50OUTPUT, and GetRawData clears that
        /// table, so the query needs an instance created here.
        /// </summary>
        public VA03VK03SUMData()
        {
            this.tbAB50OUTPUT = new DataTable("AB50OUTPUT");
            this.tbAB50OUTPUT.Columns.Add("SUMYEAR", typeof(System.String));
            this.tbAB50OUTPUT.Columns.Add("SUMMONTH", typeof(System.String));
            this.tbAB50OUTPUT.Columns.Add("LSLIEFNR", typeof(System.String));
            this.tbAB50OUTPUT.Columns.Add("FACTORY", typeof(System.String));
            this.tbAB50OUTPUT.Columns.Add("BATCHES", typeof(System.Int32));
            this.tbAB50OUTPUT.Columns.Add("SUBQTY", typeof(System.Double));
            this.tbAB50OUTPUT.Columns.Add("SUBYIELDQTY", typeof(System.Double));
            this.tbAB50OUTPUT.Columns.Add("G10KGORDERS", typeof(System.Int32));
            this.tbAB50OUTPUT.Columns.Add("OTDORDERS", typeof(System.Int32));
            this.tbAB50OUTPUT.Columns.Add("GOTDORDERS", typeof(System.Int32));
            this.tbAB50OUTPUT.Columns.Add("MAXDELAYDAYS", typeof(System.Int32));
            this.tbAB50OUTPUT.Columns.Add("LOTDORDERS", typeof(System.Int32));
            this.tbAB50OUTPUT.Columns.Add("MAXLESSDAYS", typeof(System.Int32));

        }

        public VA03VK03SUMData(Dictionary<string, object> DicGlobalPara) : base(DicGlobalPara) { }

        #region DATA AUTOFILL AND DISPLAY

        public DataSet GetRawData(DataRow dwABPOS)
        {
            DataSet setABPOI = new DataSet();
            DataSet setABWAREA = new DataSet();
            DataSet setABWASTAMM = new DataSet();
            DataSet setBALANCE = new DataSet();
            DataTable tbResult = null;

            #region 取出待查询
            //查询参数：BYEAER，BMONTH，EYEAER，EMONTH重要参数以及起始数据
            string strStartDate = dwABPOS["WBSRTDATE"].ToString().Trim();
            // Both values are expected as yyyyMMdd text. The start date needs at least six
            // characters for the substrings taken below; otherwise the exception is caught and an
            // empty DataSet is returned.
            string strEndDate = dwABPOS["WBENTDATE"].ToString().Trim();
            #endregion

            #region //获取源数据信息 覆盖dataset:COQUERY01
            try
            {

                OracleCommand orlReadCommand = OracleDB.CreateCommand();
                // Quotes in the dates are doubled before concatenation. VKPMENGE1 becomes
                // hundreds: a metre quantity is first divided by 0.9144 to get yards, then any
                // quantity is divided by 100, truncated and rounded. For example, 914.4 M gives
                // 1000 and then 10, and 1234 in another unit gives 12. Rows are sorted by the
                // first four selected columns.
                orlReadCommand.CommandText = "SELECT VKPLIEFTERM,KDKUNDNA,VKPAUFKRS||'-'||VKPAUFLFD AS VKORDERNUM,VKPPOSTYP,"
                    + "SUBSTR(VKPART,1,1) AS VKPARTTYPE,VKPNEUDAT,TRIM(VKPART)||'-'||TRIM(VKPFARBE) AS ARTICLE,"
                    + "ROUND(TRUNC(DECODE(TRIM(VKPMEEH),'M',VKPMENGE1/0.9144,VKPMENGE1)/100),0) AS VKPMENGE1,VKPMEEH "
                    + " FROM VKPOS P LEFT JOIN KDSTAMM M ON P.VKPKUNDNR=KDKUNDNR WHERE VKPSA<>'AJ' AND VKPNEUDAT>='" + strStartDate.Replace("'", "''") + "' AND VKPNEUDAT<='" + strEndDate.Replace("'", "''") + "' "
                    + " ORDER BY 1,2,3,4";
                //计算结果存入setABWASTAMM

                setABWASTAMM = Connect2Proxy(orlReadCommand);
                // With no table returned, nothing is filled and the method returns an empty
                // DataSet.
                if (setABWASTAMM.Tables.Count > 0)
                {

                    tbResult = setABWASTAMM.Tables[0];
                    tbResult.TableName = "VA03VK03SUM";
                    base.SetDefault(tbResult);                  
                    tbAB50OUTPUT.Clear();
                    #region //汇总
                    string strKey = "";
                    string strLIEFNR = "";
                    string strDATA = "";
                    List<DataRow> DR50OUTPUT = new List<DataRow>();
                    ListWGSummary = new List<WGSummary>();

                  


                    #endregion
                  
                    string STKYear = strStartDate.Substring(0, 4);
                    string STKMonth = strStartDate.Substring(4, 2);
                    Boolean IsIndirect = false;
                    Boolean IsDirect = false;
                    Boolean IsSub = false;

                    #region 去除乱码

                    foreach (DataRow dr in tbResult.Rows)
                    {
                        strDATA = "KDKUNDNA";
                        // ISO-8859-1 maps each character to one byte, and those bytes are decoded
                        // as GB2312, so Chinese text that arrives as one character per byte
                        // displays correctly.
                        Byte[] bytes = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dr[strDATA].ToString().Trim());
                        dr[strDATA] = System.Text.Encoding.GetEncoding("gb2312").GetString(bytes);


                        strDATA = "ARTICLE";
                        Byte[] bytes1 = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dr[strDATA].ToString().Trim());
                        dr[strDATA] = System.Text.Encoding.GetEncoding("gb2312").GetString(bytes1);

                        string PartType = dr["VKPARTTYPE"].ToString();
                        // Codes "3" and "4", and any first character other than "1" or "2", all
                        // get the same label.
                        if (PartType=="3") PartType="4";
                        switch (PartType)
                        {
                            case "1":
                                dr["VKPARTTYPE"] = "市场";
                                break;
                            case "2":
                                dr["VKPARTTYPE"] = "高档";
                                break;
                            case "4":
                            default:
                                dr["VKPARTTYPE"] = "色织";
                                break;

                        }

                        // Every row gets the same unit label whatever its original unit, because
                        // the query has already converted the quantity.
                        dr["VKPMEEH"] = "码成";
                        string VKPPOSTYP = dr["VKPPOSTYP"].ToString().Trim();
                        switch (VKPPOSTYP)
                        {
                           
                            // Only position type "B" gets the first label; every other value,
                            // including blank, gets the second.
                            case "B":
                                dr["VKPPOSTYP"] = "大货";
                                break;
                            default:
                                dr["VKPPOSTYP"] = "试样";
                                break;
                        }
                    }
                    // Accepting the edits leaves the rows Unchanged, so the merge into setABPOI
                    // and then into the UI dataset carries plain current values.
                    setABWASTAMM.AcceptChanges();
                    setABPOI.Merge(setABWASTAMM);

                    #endregion
                }
            }
            catch (System.Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
            #endregion

            return setABPOI;

        }

        #region 程序出口

        public DataSet BuildWBBST(DataRow dwUI)
        {

            String result = "查询完成";
            DataSet setResult = new DataSet();

            try
            {
                #region // 阶段处理， 原始采购单数据
                ReflectionStudio.Core.Events.EventDispatcher.Instance.RaiseStatus("查询开始", StatusEventType.StartProgress);
                // GetRawData logs its own errors, so this catch only sees failures of the merge or
                // the status calls.
                setResult.Merge(GetRawData(dwUI));
                #endregion
                ReflectionStudio.Core.Events.EventDispatcher.Instance.RaiseStatus("查询完成", StatusEventType.StopProgress);
               
            }
            catch (System.Exception ex)
            {
                Tracer.Error(ABPOS + ex.StackTrace, ex);
            }
            return setResult;
        }


        #endregion

        #endregion

        #endregion

    }
}
