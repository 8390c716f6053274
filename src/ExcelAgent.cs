using System.IO;
using Corporate.Utility;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

namespace ExcelX.ExcelLib
{
    /// <summary>
    /// The project's Excel automation: opens a report template, makes the report workbook from one
    /// of its sheets, fills it, and saves, prints or closes it.
    /// </summary>
    public class ExcelAgent
    {
        public Application _app;
        public string Company;
        public string strExcelFile;
        Workbook template;
        Workbook report;

        public ExcelAgent()
        {
            _app = new Application();
        }

        public void Open(string path)
        {
            template = _app.Workbooks.Open(path);
        }

        /// <summary>
        /// Saves a new workbook at xlsFilePath under the application folder, making its folder where
        /// missing, with a copy of the template's sheet templateSheet named sheetName, replacing a
        /// file saved there before without asking. The last two arguments are not used; the
        /// callers pass them empty.
        /// </summary>
        public void CreateNewSheet(string xlsFilePath, string templateSheet, string sheetName, string reserve1, string reserve2)
        {
            string path = Path.Combine(PathHelper.ApplicationPath, xlsFilePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            ((Worksheet)template.Worksheets[templateSheet]).Copy();
            report = _app.ActiveWorkbook;
            ((Worksheet)report.Worksheets[1]).Name = sheetName;
            _app.DisplayAlerts = false;
            report.SaveAs(path);
            _app.DisplayAlerts = true;
        }

        /// <summary>Writes each row of the table from the cell at row and column on, its columns in order.</summary>
        public void DataTableToExcel(DataTable table, int row, int column)
        {
            Worksheet sheet = (Worksheet)report.Worksheets[1];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                for (int j = 0; j < table.Columns.Count; j++)
                {
                    ((Range)sheet.Cells[row + i, column + j]).Value2 = table.Rows[i][j];
                }
            }
        }

        public void PrintOut()
        {
            report.PrintOut();
        }

        public void Save()
        {
            report.Save();
        }

        public void Close()
        {
            _app.Quit();
        }
    }
}
