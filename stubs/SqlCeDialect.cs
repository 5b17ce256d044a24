// Part of the System.Data.SqlServerCe stand-in: rewrites the SQL Server Compact dialect that the
// program sends into SQLite's, and turns SQLite's values back into the types SQL Server Compact
// returns.
using System;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeDialect
    {
        internal static void Register(SqliteConnection connection) { }

        internal static string Translate(string sql)
        {
            Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            return sql;
        }

        internal static object Value(SqliteDataReader reader, int i)
        {
            return reader.GetValue(i);
        }
    }
}
