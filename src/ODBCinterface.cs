/*
 * Wraps one SQL Server Compact connection and one shared command object, through which every query
 * and update runs. The constructor opens the database file in shared read mode. For the documents
 * database (doklady) it creates a missing file from an embedded script and then brings the schema
 * version stored in skonfig up to dokladyVerze. If opening fails with a message mentioning PInvoke
 * or versions, it unpacks and installs a SQL CE cab that sits beside the executable and retries.
 * Queries come back as string grids, and updates return affected-row counts. Failures are absorbed
 * into empty grids or 0 rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using ICSharpCode.SharpZipLib.Zip;

namespace WelviVio
{
    public class ODBCinterface
    {
        /// <summary>
        /// The one connection used by all methods: opened by the constructor, reopened on demand by
        /// execSQL, closed by disconnect.
        /// </summary>
        internal SqlCeConnection oleCon;
        /// <summary>
        /// Shared by every call, so CommandText is overwritten each time and parameters stay
        /// attached until something clears them.
        /// </summary>
        internal SqlCeCommand oleComm;
        private SqlCeDataReader oleDR;
        /// <summary>
        /// Marks the documents database; it switches on creation of a missing file and the schema
        /// check in the constructor and connect.
        /// </summary>
        internal bool doklady;
        /// <summary>
        /// Target schema version; upgradeDB writes it into skonfig.verze after its steps.
        /// </summary>
        internal int dokladyVerze = 104;

        #region inicializace, deaktivace a připojování

        public ODBCinterface(string file, bool doklady)
        {
            this.doklady = doklady;

            try
            {
                oleCon = new SqlCeConnection();
                oleCon.ConnectionString = "Data Source=" + file + ";Password=DB_PASSWORD_PLACEHOLDER;File Mode=shared read;Persist Security Info=False";

                oleComm = new SqlCeCommand();
                oleComm.Connection = oleCon;
                // 0 means no time limit for commands.
                oleComm.CommandTimeout = 0;

                // createDB opens and closes the connection itself, which is why it is opened again
                // on the next line.
                if (doklady && !File.Exists(file))
                {
                    createDB();
                }
                oleCon.Open();
            }
            catch (Exception exc)
            {
                // Only these two message texts trigger the runtime install; any other exception is
                // dropped here, leaving the connection closed while checkDB below still runs.
                if (exc.Message.Contains("PInvoke") || exc.Message.Contains("versions"))
                {
                    Application.DoEvents();
                    string zip = Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", "\\").Replace("WelviVio.exe", "sqlce.wce5.armv4i.zip");
                    // Keeps the trailing backslash, because unzip joins path and entry name by
                    // plain concatenation.
                    string filePath = zip.Replace("sqlce.wce5.armv4i.zip", "");
                    unzip(zip, filePath);
                    string cabFile = zip.Replace("sqlce.wce5.armv4i.zip", "sqlce.wce5.armv4i.cab");
                    Process p = new Process();
                    Application.DoEvents();
                    // wceload installs the cab silently. Without it the cab file itself is
                    // started. WaitForExit makes the retry below happen only after installation
                    // ends.
                    if (File.Exists(@"\Windows\wceload.exe"))
                    {
                        p.StartInfo = new ProcessStartInfo(@"\Windows\wceload.exe", "/silent \"" + cabFile + "\"");
                        p.Start();
                        p.WaitForExit();
                    }
                    else
                    {
                        p.StartInfo = new ProcessStartInfo(cabFile, "");
                        p.Start();
                        p.WaitForExit();
                    }

                    // Retries with fresh objects; a second failure is only shown in a message box
                    // and construction continues.
                    try
                    {
                        oleCon = new SqlCeConnection();
                        oleCon.ConnectionString = "Data Source=" + file + ";Password=DB_PASSWORD_PLACEHOLDER;File Mode=shared read;Persist Security Info=False;";

                        oleComm = new SqlCeCommand();
                        oleComm.Connection = oleCon;
                        oleComm.CommandTimeout = 0;

                        oleCon.Open();
                    }
                    catch (Exception exc2)
                    {
                        MessageBox.Show(exc2.Message);
                    }
                }
            }

            // Runs even if opening failed, since execSQL tries to reopen the connection.
            if (doklady)
            {
                checkDB();
            }
        }

        /// <summary>
        /// Creates the documents database from its schema (src/schema/doklady.sql, current version).
        /// </summary>
        private void createDB()
        {
            // Creates the file with the same connection string used for opening, so later opens
            // match it.
            new SqlCeEngine(oleCon.ConnectionString).CreateDatabase();
            oleCon.Open();
            using (StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("doklady.sql")))
            {
                // Each ';'-separated piece runs as its own statement, so the script must not
                // contain ';' inside literals. Blank pieces, such as the one after the final ';',
                // are skipped. Statements go through updSQL, so its NULL rewriting applies and
                // failures are not reported.
                foreach (string command in sr.ReadToEnd().Split(';'))
                {
                    if (command.Trim() != "")
                        updSQL(command);
                }
            }
            oleCon.Close();
        }

        internal void checkDB()
        {
            // Reads only the first row. A failed query yields a 0x0 grid, Length is 0, and no
            // upgrade happens.
            string[,] dt = execSQL("SELECT verze from skonfig");
            if (dt.Length > 0)
            {
                int verze = int.Parse(dt[0, 0]);
                upgradeDB(verze, dokladyVerze);
            }
        }

        /// <summary>
        /// Steps fall through with goto case. For example, ver 102 adds RefCrUc and DokladID, then
        /// FIK/BKP/PKP, then sets verze to now. Any other value, including the current 104, skips
        /// straight to the version update.
        /// </summary>
        private void upgradeDB(int ver, int now)
        {
            try
            {
                switch (ver)
                {
                    case 100:
                        updSQL("ALTER TABLE Dpol add Pozn nvarchar(64) null");
                        goto case 101;
                    case 101:
                        updSQL("ALTER TABLE D add Rounding nvarchar(16) null");
                        goto case 102;
                    case 102:
                        updSQL("ALTER TABLE sCrady add RefCrUc int null");
                        updSQL("ALTER TABLE D add DokladID int null");
                        goto case 103;
                    case 103:
                        updSQL("ALTER TABLE D ADD FIK nvarchar(64) null, BKP nvarchar(64) null, PKP nvarchar (400) null");
                        break;
                }
                // Runs whether or not the ALTERs succeeded, because updSQL returns 0 on failure
                // instead of throwing.
                updSQL("update skonfig set verze=" + now);
            }
            catch (Exception)
            {
                MessageBox.Show("Aktualizace databáze se nezdařila, příčinou může být např. vícekrát spuštěná aplikace.");
            }
        }

        /// <summary>
        /// Reads the column's type and length from INFORMATION_SCHEMA. If the type differs
        /// (case-insensitive), it drops and re-adds the column, discarding its values. If the
        /// column is missing, it adds it. If an nvarchar's length differs, it alters it. Otherwise
        /// it returns true. Example: nvarchar 64 over an existing nvarchar(32) runs ALTER COLUMN
        /// with nvarchar(64).
        /// </summary>
        internal bool addOrChangeColumn(string table, string name, string datatype, int length, bool canNull)
        {
            string lengthEnd = "(" + length + ")";
            // Length 0 means no size suffix, for types such as int.
            if (lengthEnd == "(0)")
            {
                lengthEnd = "";
            }
            string[,] dt = execSQL("SELECT DATA_TYPE, CHARACTER_MAXIMUM_LENGTH FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME='" + table + "' AND COLUMN_NAME='" + name + "'");
            // A failed lookup returns no rows and falls into the add branch.
            if (dt.GetLength(0) == 1 && dt[0, 0].ToLower() != datatype.ToLower())
            {
                int i = 0;
                i += (updSQLtry("ALTER TABLE " + table + " DROP COLUMN " + name) != 0) ? 1 : 0;
                i += (updSQLtry("ALTER TABLE " + table + " ADD " + name + " " + datatype + lengthEnd + ((canNull) ? " null" : " not null") + "") != 0) ? 1 : 0;
                // True only if both the drop and the add returned nonzero.
                return (i == 2);
            }
            else if (dt.GetLength(0) == 0)
            {
                int i = 0;
                i += (updSQLtry("ALTER TABLE " + table + " ADD " + name + " " + datatype + lengthEnd + ((canNull) ? " null" : " not null") + "") != 0) ? 1 : 0;
                return (i == 1);
            }
            else if (datatype == "nvarchar" && length != int.Parse(dt[0, 1]))
            {
                int i = 0;
                i += (updSQLtry("ALTER TABLE " + table + " ALTER COLUMN " + name + " " + datatype + lengthEnd + ((canNull) ? " null" : " not null")) != 0) ? 1 : 0;
                return (i == 1);
            }
            return true;
        }

        /// <summary>
        /// Writes every entry flat into path + entry name, overwriting existing files, copying in
        /// 2048-byte chunks until Read returns 0.
        /// </summary>
        internal void unzip(string filename, string path)
        {
            // read from zipstream and write file
            using (ZipInputStream ss = new ZipInputStream(File.OpenRead(filename)))
            {
                ZipEntry entry;
                while ((entry = ss.GetNextEntry()) != null)
                {
                    using (FileStream ts = File.Create(path + entry.Name))
                    {
                        int size = 2048;
                        byte[] data = new byte[2048];
                        while (true)
                        {
                            size = ss.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                ts.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// The class does not implement IDisposable, so callers must call this explicitly.
        /// Exceptions from disposal are ignored.
        /// </summary>
        public void Dispose()
        {
            try
            {
                oleComm.Dispose();
                oleCon.Dispose();
            }
            catch { }
        }

        #endregion

        #region SQL
        /// <summary>
        /// With command such as "SELECT name FROM foruse". Returns string[rows,columns].
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public string[,] execSQL(string command)
        {
            // pokud je spojení uzavřeno, tak se pokusíme o znovuotevření
            if (oleCon.State != ConnectionState.Open)
            {
                // A failed reopen is ignored; the command below then fails and yields the empty
                // grid.
                try
                {
                    oleCon.Open();
                }
                catch { }
            }

            
            oleComm.CommandText = command;

            // pokud se spojení otevírá, tak chvíli počkáme
            for (int i = 0; oleCon.State != ConnectionState.Open && i < 20; i++)
            {
                // Polls at most 20 times at 10 ms, about 200 ms in all, then runs the command
                // whatever the state.
                System.Threading.Thread.Sleep(10);
            }

            
            try
            {
                // Any parameters set by the overload are still attached to oleComm and are used
                // here.
                oleDR = oleComm.ExecuteReader();

                List<string[]> arrList = new List<string[]>();
                int kolikSloupcu = 0;
                // Width comes from the reader, so zero rows of two columns gives string[0,2],
                // whose Length is still 0.
                kolikSloupcu = oleDR.FieldCount;

                object objo = "";
                string[] vstup;
                int j;
                while (oleDR.Read())
                {
                    vstup = new string[kolikSloupcu];
                    for (j = 0; j < kolikSloupcu; j++)
                    {
                        objo = oleDR.GetValue(j);
                        // NULL becomes "", so callers cannot tell NULL from an empty string.
                        if (objo != DBNull.Value)
                            vstup[j] = objo.ToString();
                        else
                            vstup[j] = "";
                    }
                    arrList.Add(vstup);
                }
                oleDR.Close();

                string[,] output = new string[arrList.Count, kolikSloupcu];
                for (int i = 0; i < arrList.Count; i++)
                {
                    for (int x = 0; x < kolikSloupcu; x++)
                    {
                        output[i, x] = arrList[i][x];
                    }
                }
                return output;
            }
            catch (Exception)
            {
                // Any failure gives string[0,0], which callers checking Length see the same as an
                // empty result.
                return new string[0, 0];
            }
        }

        /// <summary>
        /// Commands like update Plan set TACITEM=10 where ID=3
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public int updSQL(string command)
        {
            try
            {
                // workaround bloku pro empty hodnoty
                command = command.Replace(",,", ",NULL,");
                command = command.Replace("'NULL'", "NULL");
                command = command.Replace("=,", "=NULL,");
                // konec workaround
                oleComm.CommandText = command;
                oleComm.Prepare();
                // Returns the affected-row count, or 0 on any exception, so a failure looks like a
                // statement that touched no rows.
                int i = oleComm.ExecuteNonQuery();
                return i;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Same rewriting, Prepare and execution as updSQL; only the catch clause differs.
        /// </summary>
        public int updSQLtry(string command)
        {
            try
            {
            // workaround bloku pro empty hodnoty
            command = command.Replace(",,", ",NULL,");
            command = command.Replace("'NULL'", "NULL");
            command = command.Replace("=,", "=NULL,");
            // konec workaround
            oleComm.CommandText = command;
            oleComm.Prepare();
            int i = oleComm.ExecuteNonQuery();
            return i;
            }
            catch
            {
                // updSQLtry returns 1 or more per affected row, but ALTER statements usually
                // return -1, so addOrChangeColumn counts any result other than this 0 as done.
                return 0;
            }
        }

        /// <summary>
        /// execSQL with the values handed to the command as parameters @p0, @p1, ...
        /// </summary>
        public string[,] execSQL(string command, params object[] values)
        {
            // Values bind in order to @p0, @p1, and so on. Clearing afterwards keeps later calls
            // on the shared command from inheriting them.
            setParameters(values);
            string[,] output = execSQL(command);
            oleComm.Parameters.Clear();
            return output;
        }

        private void setParameters(object[] values)
        {
            // Clears first so stale parameters from an earlier call are removed.
            oleComm.Parameters.Clear();
            for (int i = 0; i < values.Length; i++)
                oleComm.Parameters.AddWithValue("@p" + i, values[i]);
        }

        /// <summary>
        /// execSQL reopens a closed connection, but updSQL and tryUpdSQL do not; they fail and
        /// return 0.
        /// </summary>
        public void disconnect()
        {
            oleCon.Close();
        }

        public void connect()
        {
            // Unlike the constructor, exceptions from Open reach the caller here.
            oleCon.Open();

            if (oleCon.State == ConnectionState.Open && doklady)
            {
                checkDB();
            }
        }

        /// <summary>
        /// Runs the text unchanged, with no NULL rewriting and no Prepare. The error message goes
        /// to the console, and 0 is returned.
        /// </summary>
        public int tryUpdSQL(string command)
        {
            oleComm.CommandText = command;

            int i;
            try
            {
                i = oleComm.ExecuteNonQuery();
                return i;
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
                return 0;
            }
        }
        #endregion
    }

}
