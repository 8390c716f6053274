using System.Collections;
using System.Collections.Generic;
using System.Data;
using ExcelX.ExcelLib;

namespace WPFExcelReport
{
    /// <summary>
    /// The base of the documents' reports: a report writes dsSource into the workbook of exAgent,
    /// then WriteExcelReport finishes it as PrintType says.
    /// </summary>
    public class BaseReport
    {
        public ArrayList columns = new ArrayList();
        public DataSet dsSource;
        public string PrintType;
        public ExcelAgent exAgent;

        public BaseReport()
        {
        }

        public BaseReport(Dictionary<string, object> dicParamater)
        {
        }

        public string Right(string value, int length)
        {
            return value.Length > length ? value.Substring(value.Length - length) : value;
        }

        /// <summary>
        /// JustExcel saves the report and closes Excel; DirectPrint prints it, saves it and closes
        /// Excel; OpenExcel saves it and shows Excel with it, left open for the user.
        /// </summary>
        public virtual void WriteExcelReport(string fileType)
        {
            if (PrintType == "DirectPrint") exAgent.PrintOut();
            exAgent.Save();
            if (PrintType == "OpenExcel") exAgent._app.Visible = true;
            else exAgent.Close();
        }
    }
}
