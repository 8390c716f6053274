using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using ExcelX.ExcelLib;
using IntexReptServBLClDll;

namespace WPFExcelReport
{
    /// <summary>
    /// The base of the documents' data classes: the connection and the report server's client
    /// that every query goes through, the Excel agent that a report writes into, and helpers.
    /// </summary>
    public class BaseFunction
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        public ExcelAgent exAgent;
        /// <summary>The name that the log lines of BuildWBBST start with.</summary>
        public string ABPOS = "ABPOS";

        public BaseFunction()
        {
        }

        /// <summary>Creates the Excel agent, which starts Excel.</summary>
        public BaseFunction(Dictionary<string, object> dicGlobalPara)
        {
            exAgent = new ExcelAgent();
        }

        public string Right(string value, int length)
        {
            return value.Length > length ? value.Substring(value.Length - length) : value;
        }

        /// <summary>Hands the command's SQL to the report server and returns what it answers.</summary>
        public DataSet Connect2Proxy(OracleCommand command)
        {
            return proxy.QuerySQL(command.CommandText);
        }

        /// <summary>Gives each empty cell its column's default: "" for text, 0 for numbers.</summary>
        public void SetDefault(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                foreach (DataColumn column in table.Columns)
                {
                    if (row[column] != DBNull.Value) continue;
                    if (column.DataType == typeof(string)) row[column] = "";
                    else if (column.DataType.IsPrimitive || column.DataType == typeof(decimal)) row[column] = Convert.ChangeType(0, column.DataType);
                }
            }
        }

        /// <summary>Reads the article master into a table named WASTAMM.</summary>
        public DataSet GetWASTAMM(DataRow dwInput)
        {
            OracleCommand orlReadCommand = OracleDB.CreateCommand();
            orlReadCommand.CommandText = "SELECT * FROM WASTAMM";
            DataSet setResult = Connect2Proxy(orlReadCommand);
            if (setResult.Tables.Count > 0) setResult.Tables[0].TableName = "WASTAMM";
            return setResult;
        }
    }
}
