// Part of the SQL Server stand-in: one in-memory SQLite database shared by all connections, taught
// just the T-SQL that LINQ to SQL sends for 014_Tip28: CHARINDEX, DATALENGTH and CONVERT.
using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    class Database
    {
        readonly SqliteConnection connection = new SqliteConnection("Data Source=:memory:");

        public Database()
        {
            connection.Open();
            // SQL Server's default collation ignores case, and so does its CHARINDEX.
            connection.CreateFunction("CHARINDEX", (string find, string search) =>
                find == null || search == null ? (long?)null : search.IndexOf(find, StringComparison.OrdinalIgnoreCase) + 1);
            // nvarchar holds two bytes a character.
            connection.CreateFunction("DATALENGTH", (string value) => value == null ? (long?)null : 2L * value.Length);
        }

        /// <summary>
        /// Runs T-SQL with its parameters and hands the reader on; one statement at a time over all
        /// connections.
        /// </summary>
        public void Run(string sql, IDictionary<string, object> parameters, Action<SqliteDataReader> read)
        {
            lock (connection)
            {
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = ToSqlite(sql);
                    foreach (KeyValuePair<string, object> parameter in parameters)
                    {
                        command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
                    }
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        read(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites each CONVERT(type, value), which SQLite cannot parse, as CAST(value AS type).
        /// </summary>
        static string ToSqlite(string sql)
        {
            int start;
            while ((start = sql.IndexOf("CONVERT(", StringComparison.OrdinalIgnoreCase)) >= 0)
            {
                int open = start + "CONVERT(".Length, comma = -1, depth = 0, end = open;
                for (; depth > 0 || sql[end] != ')'; end++)
                {
                    if (sql[end] == '(')
                        depth++;
                    else if (sql[end] == ')')
                        depth--;
                    else if (sql[end] == ',' && depth == 0 && comma < 0)
                        comma = end;
                }
                sql = sql.Substring(0, start) + "CAST(" + sql.Substring(comma + 1, end - comma - 1) + " AS "
                    + sql.Substring(open, comma - open) + ")" + sql.Substring(end + 1);
            }
            return sql;
        }
    }
}
