// Part of the System.Data.SqlServerCe stand-in: rewrites the SQL Server Compact dialect that the
// program sends into SQLite's, supplies its date functions, and turns SQLite's values back into
// the types SQL Server Compact returns for the declared column types.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeDialect
    {
        private static bool registered;
        private static readonly CultureInfo cz = new CultureInfo("cs-CZ");
        private const RegexOptions ic = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        /// <summary>Functions are bound to connections opened after their registration.</summary>
        internal static void Register()
        {
            if (registered) return;
            SqliteFunction.RegisterFunction(typeof(GetDate));
            SqliteFunction.RegisterFunction(typeof(DateAdd));
            SqliteFunction.RegisterFunction(typeof(DateDiff));
            SqliteFunction.RegisterFunction(typeof(DatePart));
            SqliteFunction.RegisterFunction(typeof(Convert104));
            registered = true;
        }

        internal static string Translate(string sql)
        {
            sql = JoinStrings(sql);
            // datepart(day, x), dateadd(d, n, x), datediff(day, 0, x): the unit becomes a literal.
            sql = Regex.Replace(sql, @"\b(datepart|dateadd|datediff)\s*\(\s*([a-z]+)\s*,", "$1('$2',", ic);
            // CONVERT(nvarchar(n), x, style) -> convert(x, style)
            sql = Regex.Replace(sql, @"\bconvert\s*\(\s*n?varchar\s*\(\s*\d+\s*\)\s*,", "convert(", ic);

            // ALTER TABLE t ADD a type null, b type null: SQLite adds one column per statement.
            Match alter = Regex.Match(sql, @"^\s*ALTER\s+TABLE\s+(\S+)\s+ADD\s+(.*)$", ic);
            if (alter.Success)
                sql = "ALTER TABLE " + alter.Groups[1].Value + " ADD " + string.Join("; ALTER TABLE " + alter.Groups[1].Value + " ADD ", SplitTopLevel(alter.Groups[2].Value));

            // ORDER BY a bare name takes the select list's column of that name (SQLite would call
            // it ambiguous where joined tables share the name).
            Match order = Regex.Match(sql, @"\bORDER\s+BY\s+(\w+)\b(?!\s*\.)", ic);
            Match from = Regex.Match(sql, @"\bFROM\b", ic);
            if (order.Success && from.Success)
            {
                Match column = Regex.Match(sql.Substring(0, from.Index), @"\b\w+\." + order.Groups[1].Value + @"\b", ic);
                if (column.Success)
                    sql = sql.Substring(0, order.Groups[1].Index) + column.Value + sql.Substring(order.Groups[1].Index + order.Groups[1].Length);
            }

            Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s*\(?\s*(\d+)\s*\)?", ic);
            if (top.Success)
                sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            return sql;
        }

        /// <summary>A '+' beside a string literal joins strings: it becomes '||'.</summary>
        private static string JoinStrings(string sql)
        {
            if (sql.IndexOf('+') < 0) return sql;
            StringBuilder sb = new StringBuilder();
            bool inText = false;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'') inText = !inText;
                if (c == '+' && !inText)
                {
                    int p = i - 1, n = i + 1;
                    while (p >= 0 && char.IsWhiteSpace(sql[p])) p--;
                    while (n < sql.Length && char.IsWhiteSpace(sql[n])) n++;
                    if ((p >= 0 && sql[p] == '\'') || (n < sql.Length && sql[n] == '\''))
                    {
                        sb.Append("||");
                        continue;
                    }
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        private static string[] SplitTopLevel(string list)
        {
            System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i] == '(') depth++;
                else if (list[i] == ')') depth--;
                else if (list[i] == ',' && depth == 0)
                {
                    parts.Add(list.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            parts.Add(list.Substring(start).Trim());
            return parts.ToArray();
        }

        /// <summary>Stored dates are ISO text ("2024-03-05 10:00:00") or the device's form
        /// ("5.3.2024 10:00:00"); numbers count days from 1.1.1900 as in SQL Server.</summary>
        internal static bool ToDate(object value, out DateTime date)
        {
            date = DateTime.MinValue;
            if (value == null || value is DBNull) return false;
            if (value is DateTime) { date = (DateTime)value; return true; }
            if (value is long || value is double)
            {
                date = new DateTime(1900, 1, 1).AddDays(System.Convert.ToDouble(value));
                return true;
            }
            string text = value.ToString().Trim();
            if (Regex.IsMatch(text, @"^\d{4}-"))
                return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
            return DateTime.TryParse(text, cz, DateTimeStyles.None, out date);
        }

        private static string Iso(DateTime date)
        {
            return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Non-text values come back through the reader, which maps the declared type itself.
        /// Text stored in a date, bit or number column is converted as SQL Server Compact would
        /// have stored it; what does not convert comes back as text, an empty text as NULL.
        /// </summary>
        internal static object Value(SqliteDataReader reader, int i)
        {
            if (reader.IsDBNull(i)) return DBNull.Value;
            string text;
            try
            {
                text = reader.GetString(i);
            }
            catch (InvalidCastException)
            {
                return reader.GetValue(i);
            }
            string type = (reader.GetDataTypeName(i) ?? "").ToLowerInvariant();
            if (type == "" || type.Contains("char") || type.Contains("text")) return text;
            if (text.Trim() == "") return DBNull.Value;
            if (type.StartsWith("date"))
            {
                DateTime date;
                if (ToDate(text, out date)) return date;
            }
            else if (type == "bit")
            {
                if (text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
                if (text == "0" || text.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
            }
            else if (type.Contains("int"))
            {
                long number;
                if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                    return (int)number;
            }
            else
            {
                double number;
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                    || double.TryParse(text, NumberStyles.Float, cz, out number))
                    return number;
            }
            return text;
        }

        [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
        private class GetDate : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return Iso(DateTime.Now);
            }
        }

        /// <summary>The code adds days only: dateadd(day|d, n, x).</summary>
        [SqliteFunction(Name = "dateadd", Arguments = 3, FuncType = FunctionType.Scalar)]
        private class DateAdd : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                DateTime date;
                if (!ToDate(args[2], out date) || args[1] == null || args[1] is DBNull) return null;
                return Iso(date.AddDays(System.Convert.ToInt32(args[1])));
            }
        }

        [SqliteFunction(Name = "datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
        private class DateDiff : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                DateTime from, to;
                if (!ToDate(args[1], out from) || !ToDate(args[2], out to)) return null;
                return (long)(to.Date - from.Date).TotalDays;
            }
        }

        [SqliteFunction(Name = "datepart", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class DatePart : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                DateTime date;
                if (!ToDate(args[1], out date)) return null;
                string unit = args[0].ToString().ToLowerInvariant();
                if (unit.StartsWith("y")) return (long)date.Year;
                if (unit.StartsWith("m")) return (long)date.Month;
                return (long)date.Day;
            }
        }

        /// <summary>convert(x, 104) gives "dd.MM.yyyy", convert(x, 108) "HH:mm:ss".</summary>
        [SqliteFunction(Name = "convert", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class Convert104 : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                DateTime date;
                if (!ToDate(args[0], out date)) return args[0];
                return date.ToString(System.Convert.ToInt32(args[1]) == 108 ? "HH:mm:ss" : "dd.MM.yyyy", CultureInfo.InvariantCulture);
            }
        }
    }
}
