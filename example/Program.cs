using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Windows;
using IntexReptServBLClDll;
using WPFExcelReport;

namespace Example
{
    /// <summary>
    /// The shortest host that does the suite shell's part: it creates the document, calls SetUp
    /// with the suite's parameters and shows the document in a window under its Title.
    /// Its one argument is the SQLite file that the report server's stand-in reads.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            VA03VK03SUM document = new VA03VK03SUM();
            document.SetUp(new Dictionary<string, object>
            {
                // Never opened: the data comes through the proxy.
                { "OracleDB", new OracleConnection() },
                { "proxy", new IntexReptServBLClient("Data Source=" + args[0]) },
                { "Company", "ZENVAREL" },
                { "ExcelFile", @"ZENVAREL\ZENVARELProduction.xls" },
            });
            new Application().Run(new Window { Title = document.Title, Content = document });
        }
    }
}
