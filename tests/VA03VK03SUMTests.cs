/*
 * Runs the report document's query, article lookup and Excel output on a SQLite database built
 * from sample.sql, joining the data and report classes as the document's control does. xUnit makes
 * a new instance for each test, so each test gets its own temporary database, starts with no
 * report file and adds a trace listener whose log catches errors written through Tracer. Query
 * feeds Report, and SavedSheet reopens the saved .xls with NPOI, so a check of the file only holds
 * after Report has run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using IntexReptServBLClDll;
using Mono.Data.Sqlite;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using ReflectionStudio.Core.Database;
using ReflectionStudio.Core.Events;
using WPFExcelReport;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The document's jobs as its control joins them, on the sample database made from
    /// stubs/sample.sql, whose order lines fall in the current month.
    /// </summary>
    public class VA03VK03SUMTests : IDisposable
    {
        static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string Month = DateTime.Now.ToString("yyyyMM");
        /// <summary>
        /// ExcelAgent saves under the application folder, which is Base, so this is where the
        /// report lands; the name carries today's date.
        /// </summary>
        static readonly string ReportFile = Path.Combine(Base, "Production", "销售", "大货试样下单情况" + DateTime.Now.ToString("yyyyMMdd") + ".xls");
        /// <summary>
        /// GetTempFileName creates an empty file, which SQLite then fills from the sample script;
        /// Dispose deletes it.
        /// </summary>
        readonly string dbFile = Path.GetTempFileName();
        readonly StringWriter log = new StringWriter();
        readonly TextWriterTraceListener listener;
        readonly Dictionary<string, object> dicParamater;

        public VA03VK03SUMTests()
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + dbFile))
            using (SqliteCommand command = connection.CreateCommand())
            {
                connection.Open();
                // The whole sample script goes in as one command.
                command.CommandText = File.ReadAllText(Path.Combine(Base, "sample.sql"));
                command.ExecuteNonQuery();
            }
            dicParamater = new Dictionary<string, object>
            {
                { "OracleDB", new OracleConnection() },
                { "proxy", new IntexReptServBLClient("Data Source=" + dbFile) },
                { "Company", "ZENVAREL" },
                { "ExcelFile", @"ZENVAREL\ZENVARELProduction.xls" },
            };
            // Deleting first means a report left by an earlier test can't pass this test's file
            // checks.
            File.Delete(ReportFile);
            listener = new TextWriterTraceListener(log);
            // Trace.Listeners is static and shared, so the listener must come off again in
            // Dispose.
            Trace.Listeners.Add(listener);
        }

        public void Dispose()
        {
            Trace.Listeners.Remove(listener);
            File.Delete(dbFile);
        }

        // As SetUp and GenerateReport join it.
        VA03VK03SUMData Data(VA03VK03SUMData data)
        {
            // The parameterless constructor sets no Excel agent, so the query paths need no Excel.
            data.OracleDB = (OracleConnection)dicParamater["OracleDB"];
            data.proxy = (IntexReptServBLClient)dicParamater["proxy"];
            return data;
        }

        // As btnQuery_Click joins it.
        INTEXDataSet Query(string start, string end)
        {
            DataTable tableUI = new DataTable("UIData");
            tableUI.Columns.Add("WBSRTDATE", typeof(string));
            tableUI.Columns.Add("WBENTDATE", typeof(string));
            DataRow dwUI = tableUI.NewRow();
            dwUI["WBSRTDATE"] = start;
            dwUI["WBENTDATE"] = end;
            INTEXDataSet setUI = new INTEXDataSet();
            setUI.Merge(Data(new VA03VK03SUMData()).BuildWBBST(dwUI));
            return setUI;
        }

        INTEXDataSet QueryThisMonth()
        {
            // Runs from the month's 01 to its last day, which DaysInMonth gives, for example 29
            // for a leap-year February.
            return Query(Month + "01", Month + DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
        }

        // As GenerateReport joins it.
        VA03VK03SUMReport Report(string printType, DataSet setUI)
        {
            VA03VK03SUMData dataX = Data(new VA03VK03SUMData(dicParamater));
            // Visible starts false, so afterwards it shows whether OpenExcel left Excel open.
            dataX.exAgent._app.Visible = false;
            VA03VK03SUMReport rpt = new VA03VK03SUMReport(dicParamater);
            rpt.dsSource = setUI;
            rpt.PrintType = printType;
            rpt.exAgent = dataX.exAgent;
            rpt.WriteExcelReport("EXCEL");
            return rpt;
        }

        /// <summary>
        /// Expects one sheet, named by the two-digit month followed by 月份, with the title in its
        /// first cell.
        /// </summary>
        static ISheet SavedSheet()
        {
            using (FileStream stream = File.OpenRead(ReportFile))
            {
                HSSFWorkbook book = new HSSFWorkbook(stream);
                Assert.Equal(1, book.NumberOfSheets);
                ISheet sheet = book.GetSheetAt(0);
                Assert.Equal(DateTime.Now.ToString("MM") + "月份", sheet.SheetName);
                Assert.Equal("大货/试样下单情况", sheet.GetRow(0).GetCell(0).StringCellValue);
                return sheet;
            }
        }

        [Fact]
        public void OpenReadsTheArticleMaster()
        {
            INTEXDataSet setUI = new INTEXDataSet();
            setUI.Merge(Data(new VA03VK03SUMData()).GetWASTAMM(null));
            // The sample holds exactly two articles, expected in this order.
            Assert.Equal(new[] { "1001", "3003" }, setUI.Tables["WASTAMM"].Rows.Cast<DataRow>().Select(r => r["WAART"]));
        }

        [Fact]
        public void QueryGivesTheLinesOfTheRangeDecodedAndLabelled()
        {
            List<StatusEventType> statuses = new List<StatusEventType>();
            // Only the event types are recorded; Instance is static, so the handler is removed
            // right after the query.
            EventHandler<StatusEventArgs> handler = (sender, e) => statuses.Add(e.Type);
            EventDispatcher.Instance.OnStatusChange += handler;
            INTEXDataSet setUI = QueryThisMonth();
            EventDispatcher.Instance.OnStatusChange -= handler;

            Assert.Equal(new[] { StatusEventType.StartProgress, StatusEventType.StopProgress }, statuses.ToArray());
            // The rows are expected in the order shown, not sorted by order number; an empty
            // customer name leaves the line starting with the separator.
            Assert.Equal(new[]
            {
                "华丰纺织|A1-0003|大货|色织|3003-白色|20|码成",
                "华丰纺织|A1-0001|大货|市场|1001-红色|10|码成",
                "|A1-0004|试样|色织|5004-黑色|10|码成",
                "东方制衣|A1-0002|试样|高档|2002-蓝色|5|码成",
            }, setUI.Tables["VA03VK03SUM"].Rows.Cast<DataRow>().Select(r => string.Join("|",
                r["KDKUNDNA"], r["VKORDERNUM"], r["VKPPOSTYP"], r["VKPARTTYPE"], r["ARTICLE"], r["VKPMENGE1"], r["VKPMEEH"])));
        }

        [Fact]
        public void QueryWithAnEmptyYearGivesNothingAndLogsTheError()
        {
            // The start is given as "MM01", with no year; the test expects no result table and the
            // error logged, not thrown.
            INTEXDataSet setUI = Query(DateTime.Now.ToString("MM") + "01", Month + "28");
            Assert.Null(setUI.Tables["VA03VK03SUM"]);
            Assert.Contains("ArgumentOutOfRangeException", log.ToString());
        }

        [Fact]
        public void ReportSavesTheQueriedLinesUnderTheTemplatesHeader()
        {
            Report("JustExcel", QueryThisMonth());
            ISheet sheet = SavedSheet();
            Assert.Equal("订单号", sheet.GetRow(1).GetCell(2).StringCellValue);
            // LastRowNum counts from 0, so 5 means the two template rows plus the four queried
            // lines.
            Assert.Equal(5, sheet.LastRowNum);
            Assert.Equal("A1-0003", sheet.GetRow(2).GetCell(2).StringCellValue);
            Assert.Equal(20, sheet.GetRow(2).GetCell(7).NumericCellValue);
            Assert.Equal("东方制衣", sheet.GetRow(5).GetCell(1).StringCellValue);
        }

        [Fact]
        public void PrintPrintsTheReportAndPreviewLeavesExcelOpen()
        {
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            // PrintOut writes the rows to standard output, so it is caught here and restored in
            // finally even if the check fails.
            Console.SetOut(printed);
            try
            {
                // DirectPrint closes Excel, so Visible stays false.
                Assert.False(Report("DirectPrint", QueryThisMonth()).exAgent._app.Visible);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("华丰纺织\tA1-0003\t大货\t色织", printed.ToString());
            // Printing also saves the file with all four lines.
            Assert.Equal(5, SavedSheet().LastRowNum);

            // Before any query: the report is made empty below the header, and the error logged.
            Assert.True(Report("OpenExcel", new INTEXDataSet()).exAgent._app.Visible);
            // 1 means only the title and header rows remain.
            Assert.Equal(1, SavedSheet().LastRowNum);
            Assert.Contains("NullReferenceException", log.ToString());
        }
    }
}
