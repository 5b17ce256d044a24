// Stand-in for System.Data.SqlServerCe (SQL Server Compact, the terminal's local database engine).
// It hands on to SQLite through Mono.Data.Sqlite; the SQL that the program sends is rewritten
// from the SQL Server Compact dialect to SQLite's by SqlCeDialect.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Commands run on the connection's inner SqliteConnection after SqlCeDialect.Translate
    /// rewrites their text, Open registers the dialect's functions first, and reader values pass
    /// through SqlCeDialect.Value. Only the Data Source part of the connection string is read, so a
    /// Password is ignored, unlike SQL Server Compact, which uses it to open the database.
    /// </summary>
    public class SqlCeConnection : IDisposable
    {
        internal SqliteConnection inner;

        /// <summary>The SQL Server Compact form: "Data Source=file;Password=...;...".</summary>
        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return inner == null ? ConnectionState.Closed : inner.State; }
        }

        internal static string FileOf(string connectionString)
        {
            foreach (string part in (connectionString ?? "").Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    return part.Substring(eq + 1).Trim().Replace('\\', System.IO.Path.DirectorySeparatorChar);
            }
            throw new InvalidOperationException("The connection string names no Data Source");
        }

        public void Open()
        {
            string file = FileOf(ConnectionString);
            if (!System.IO.File.Exists(file))
                throw new System.IO.FileNotFoundException("The database file does not exist", file);
            if (inner != null) inner.Dispose();
            SqlCeDialect.Register();
            inner = new SqliteConnection("Data Source=" + file + ";Version=3;");
            inner.Open();
        }

        public void Close()
        {
            if (inner != null) inner.Close();
        }

        public void Dispose()
        {
            if (inner != null) inner.Dispose();
            inner = null;
        }
    }

    public class SqlCeEngine : IDisposable
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void CreateDatabase()
        {
            string file = SqlCeConnection.FileOf(connectionString);
            if (System.IO.File.Exists(file))
                throw new System.IO.IOException("The database file already exists: " + file);
            SqliteConnection.CreateFile(file);
        }

        public void Dispose() { }
    }

    public class SqlCeCommand : IDisposable
    {
        public SqlCeConnection Connection { get; set; }
        public string CommandText { get; set; }
        public int CommandTimeout { get; set; }
        public SqlCeParameterCollection Parameters { get; } = new SqlCeParameterCollection();

        private SqliteCommand Build(string sql)
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The connection is not open");
            SqliteCommand cmd = Connection.inner.CreateCommand();
            cmd.CommandText = sql;
            foreach (var p in Parameters)
                cmd.Parameters.AddWithValue(p.Key, p.Value);
            return cmd;
        }

        /// <summary>
        /// An empty body here, where SQL Server Compact prepares the command on the data source.
        /// </summary>
        public void Prepare() { }

        /// <summary>SQLite's own count repeats the last change for DDL; the difference of
        /// total_changes() is the real count.</summary>
        public int ExecuteNonQuery()
        {
            using (SqliteCommand before = Build("SELECT total_changes()"))
            using (SqliteCommand cmd = Build(SqlCeDialect.Translate(CommandText)))
            {
                long start = (long)before.ExecuteScalar();
                cmd.ExecuteNonQuery();
                return (int)((long)before.ExecuteScalar() - start);
            }
        }

        public SqlCeDataReader ExecuteReader()
        {
            SqliteCommand cmd = Build(SqlCeDialect.Translate(CommandText));
            try
            {
                return new SqlCeDataReader(cmd, cmd.ExecuteReader());
            }
            catch
            {
                cmd.Dispose();
                throw;
            }
        }

        public void Dispose() { }
    }

    /// <summary>The command's values by name ("@p0"), handed on to SQLite's parameters.</summary>
    public class SqlCeParameterCollection : System.Collections.Generic.Dictionary<string, object>
    {
        public void AddWithValue(string name, object value) { this[name] = value; }
    }

    public class SqlCeDataReader
    {
        private readonly SqliteCommand command;
        private readonly SqliteDataReader reader;

        internal SqlCeDataReader(SqliteCommand command, SqliteDataReader reader)
        {
            this.command = command;
            this.reader = reader;
        }

        public int FieldCount { get { return reader.FieldCount; } }

        public bool Read() { return reader.Read(); }

        public object GetValue(int i) { return SqlCeDialect.Value(reader, i); }

        public void Close()
        {
            reader.Close();
            command.Dispose();
        }
    }
}
