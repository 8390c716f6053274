// A stand-in for the client of the suite's report server, which runs the suite's SQL on its
// Oracle database; neither can be had here. It runs the SQL on a SQLite file instead (Mono's
// Mono.Data.Sqlite), with Oracle's DECODE and TRUNC added, since the suite's SQL uses both.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace IntexReptServBLClDll
{
    public class IntexReptServBLClient
    {
        readonly string connectionString;

        static IntexReptServBLClient()
        {
            SqliteFunction.RegisterFunction(typeof(Decode));
            SqliteFunction.RegisterFunction(typeof(Trunc));
        }

        /// <summary>connectionString names the SQLite file, as "Data Source=sample.db".</summary>
        public IntexReptServBLClient(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>Runs the SQL and answers its rows as the first table of a DataSet.</summary>
        public DataSet QuerySQL(string sql)
        {
            DataSet set = new DataSet();
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            {
                new SqliteDataAdapter(sql, connection).Fill(set);
            }
            return set;
        }

        /// <summary>DECODE(expr, search, result, ..., default): the result of the first search
        /// equal to expr (NULL equals NULL), else default, else NULL.</summary>
        [SqliteFunction(Name = "DECODE", Arguments = -1, FuncType = FunctionType.Scalar)]
        class Decode : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                int i = 1;
                for (; i + 1 < args.Length; i += 2)
                {
                    if (Equals(args[0], args[i])) return args[i + 1];
                }
                return i < args.Length ? args[i] : DBNull.Value;
            }
        }

        /// <summary>TRUNC(n): n with its fraction cut off, toward zero.</summary>
        [SqliteFunction(Name = "TRUNC", Arguments = 1, FuncType = FunctionType.Scalar)]
        class Trunc : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return args[0] is DBNull ? args[0] : Math.Truncate(Convert.ToDouble(args[0]));
            }
        }
    }
}
