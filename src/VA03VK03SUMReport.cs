/*
 * Writes the queried order lines into an Excel workbook based on a fixed template under the
 * application's Report folder. WriteExcelReport opens the template and creates a new dated sheet
 * file. It then copies the VA03VK03SUM table into the sheet through FillInExcelData and finally
 * hands over to the base class with the chosen file type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using ReflectionStudio.Core.Events;
using System.Windows;
using Corporate.Utility;
using ReflectionStudio.Core;
using System.Windows.Controls;
using ExcelX.ExcelLib;

namespace WPFExcelReport
{
    public class VA03VK03SUMReport : BaseReport
    {
        private String strCompany = "ZENVAREL";
        private String strExcelFile = "";
        private string sheetName = "";
        private string Standard = "VA03VK03SUM";
        private string filePath = Path.Combine(PathHelper.ApplicationPath, "Report\\" + "ZENVAREL\\ZENVARELProduction.xls");
        public VA03VK03SUMReport()
        {
        }
        public VA03VK03SUMReport(Dictionary<string, object> dicParamater)
            : base(dicParamater)
        {
            // Both keys must exist in the dictionary; ExcelFile is read but then replaced by the
            // fixed template path.
            strCompany = dicParamater["Company"].ToString().Trim();
            strExcelFile = dicParamater["ExcelFile"].ToString().Trim();
            strExcelFile = @"ZENVAREL\ZENVARELProduction.xls";

            columns.Add("ARTICLE");

        }

        public void FillInExcelData(ArrayList columns, DataSet setSource, int xStart = 2, int yStart = 1)
        {
            try
            {
                int Curr_Row = xStart;
                int Curr_Col = yStart;

                DataTable dtSource = setSource.Tables["VA03VK03SUM"];

                // The start position is fixed at 3 and 1, whatever xStart and yStart hold.
                exAgent.DataTableToExcel(dtSource, 3, 1);
               

            }
            catch (System.Exception objException)
            {
                Tracer.Error(objException.StackTrace, objException);
            }
        }

        public override void WriteExcelReport(string fileType)
        {
            string XlsFilePath = "";
            string SheetName = "";

            String fileName = "VA03VK03SUM";
            strExcelFile = @"ZENVAREL\ZENVARELProduction.xls";
            string filePath = Path.Combine(PathHelper.ApplicationPath, "Report\\" + strExcelFile);
            exAgent.Open(filePath);
            exAgent.Company = strCompany;
            exAgent.strExcelFile = strExcelFile;
            string strDate = DateTime.Now.Year.ToString() +
                           Right("00" + DateTime.Now.Month.ToString(), 2) +
                           Right("00" + DateTime.Now.Day.ToString(), 2);
            // The output name carries today's date as yyyyMMdd, and the sheet is named after the
            // current month, e.g. month 3 gives 03月份.
            XlsFilePath = @"Production\销售\大货试样下单情况" + strDate + ".xls";
            SheetName = Right("00" + DateTime.Now.Month.ToString(), 2) + "月份";



            // 创建一个EXCEL到某个路径
            exAgent.CreateNewSheet(XlsFilePath, fileName, SheetName, "", "");
            FillInExcelData(columns, dsSource, 4, 1);
            // This runs last, after the data has been written into the sheet.
            base.WriteExcelReport(fileType);

        }

    }
}
