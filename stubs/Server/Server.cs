// Stand-in for the program's server (the warehouse server that the terminal's phCommSync talks to).
// Listens on 127.0.0.1; builds its databases at start from static.sql, server.sql and data.sql.
// Usage: mono Server.exe [port] [-data folder] [-cert file] [-key file] [-version v]
// The scale (ASKWEIGHT, any IDVAHY) reads "netto brutto tara" from <data folder>/scale.txt.
// The update (FILE, FILE4) serves WelviVio.exe, updTool.exe and zp_sdk.dll of the data folder, DLL4
// the named file there; the program asks for it when -version differs from its own.
// An item's images (DETAILS) are the files <IDS>.* of <data folder>/img/, where the data set's own
// (img/ beside the exe) are copied when missing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Mono.Data.Sqlite;

namespace WelviVio.Server
{
    /// <summary>
    /// Runs a loopback TCP server that answers the terminal from SQLite databases rebuilt at every
    /// start: Main reads the arguments, copies missing images into the data folder, calls Build and
    /// then starts a background thread for each accepted connection. Serve reads one request per
    /// connection and passes it on by its first byte. A '*' marks a text command for Text, while
    /// '&lt;' marks base64 ciphertext for OfflineFile or Handle, whose switch turns each TASK into
    /// queries through Q, V and X. Session state (user, doc, stock, fill) is kept per client IP
    /// address in the sessions map, so clients behind one address share it. The connections db
    /// (server.db with static.db attached as st) and erp (static.db with a temporary AD view) are
    /// shared by all threads, and each request is answered inside dbLock, one at a time. Replies
    /// are a length, a '|' and then the text or bytes; XML replies go out encrypted, and OFFLINE
    /// file actions send raw bytes.
    /// </summary>
    internal class Session
    {
        public string user;
        public long doc = -1;
        public int stock = -1;
        public List<string[]> fill = new List<string[]>();
    }

    internal static partial class Program
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture, Cz = new CultureInfo("cs-CZ");
        static string version = "5.4.5", dataDir, staticFile, certFile, keyFile;
        static SqliteConnection db, erp;
        static readonly object dbLock = new object();
        static readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();

        static void Main(string[] args)
        {
            int port = 3700;
            string exeDir = AppDomain.CurrentDomain.BaseDirectory;
            dataDir = exeDir;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-data") dataDir = args[++i];
                else if (args[i] == "-cert") certFile = args[++i];
                else if (args[i] == "-key") keyFile = args[++i];
                else if (args[i] == "-version") version = args[++i];
                else port = int.Parse(args[i]);
            }
            string img = Directory.CreateDirectory(Path.Combine(dataDir, "img")).FullName;
            foreach (string f in Directory.GetFiles(Path.Combine(exeDir, "img")))
                if (!File.Exists(Path.Combine(img, Path.GetFileName(f)))) File.Copy(f, Path.Combine(img, Path.GetFileName(f)));
            certFile = certFile ?? Path.Combine(exeDir, "cert.cer");
            keyFile = keyFile ?? Path.Combine(exeDir, "cert.key");
            Build(exeDir);
            TcpListener l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            Console.WriteLine("Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient c = l.AcceptTcpClient();
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }

        /// <summary>Fresh databases from the schemas and the data set: static.db (handed over whole
        /// by OFFLINE ACTION=DATA) and server.db with the server's own tables.</summary>
        static void Build(string exeDir)
        {
            staticFile = Path.Combine(dataDir, "static.db");
            string serverFile = Path.Combine(dataDir, "server.db");
            File.Delete(staticFile);
            File.Delete(serverFile);
            using (SqliteConnection st = Open(staticFile))
                Run(st, File.ReadAllText(Path.Combine(exeDir, "static.sql")));
            db = Open(serverFile);
            Run(db, File.ReadAllText(Path.Combine(exeDir, "server.sql")));
            X("ATTACH @p0 AS st", staticFile);
            Run(db, File.ReadAllText(Path.Combine(exeDir, "data.sql")));
            // The SQL text command speaks the server database's own column names.
            erp = Open(staticFile);
            Run(erp, "CREATE TEMP VIEW AD AS SELECT ID, ICO, DIC, Firma, Jmeno, Ulice, Obec, PSC, Firma2, Jmeno2, Ulice2, Obec2, PSC2, " +
                "(SELECT IDS FROM main.SkCeny c WHERE c.ID=a.CenyIDS) AS CenyIDS, Splatnost AS ADsplat, Pozn, Tel, GSM, Email, " +
                "RelFormUh AS RelForUh, Cislo, Utvar, Utvar2, Toler AS ADToler, Kredit AS ADKredit, MaxSleva, Zprava, NULL AS RefAD FROM main.AD a");
        }

        static SqliteConnection Open(string file)
        {
            SqliteConnection c = new SqliteConnection("Data Source=" + file + ";Version=3;");
            c.Open();
            return c;
        }

        static void Run(SqliteConnection c, string sql)
        {
            using (SqliteCommand cmd = c.CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
        }

        static SqliteCommand Cmd(SqliteConnection c, string sql, object[] a)
        {
            SqliteCommand cmd = c.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < a.Length; i++) cmd.Parameters.AddWithValue("@p" + i, a[i] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>Rows of a query on the server's connection; parameters are @p0, @p1, ...</summary>
        static List<Dictionary<string, object>> Q(string sql, params object[] a)
        {
            var res = new List<Dictionary<string, object>>();
            using (SqliteCommand cmd = Cmd(db, sql, a))
            using (SqliteDataReader r = cmd.ExecuteReader())
                while (r.Read())
                {
                    var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < r.FieldCount; i++) row[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
                    res.Add(row);
                }
            return res;
        }

        static object V(string sql, params object[] a)
        {
            var r = Q(sql, a);
            return r.Count == 0 ? null : r[0].Values.First();
        }

        static int X(string sql, params object[] a)
        {
            using (SqliteCommand cmd = Cmd(db, sql, a)) return cmd.ExecuteNonQuery();
        }

        static long LastId() { return (long)V("SELECT last_insert_rowid()"); }

        static string S(object o)
        {
            if (o == null || o is DBNull) return "";
            if (o is double || o is float || o is decimal) return Math.Round(Convert.ToDouble(o), 6).ToString(Inv);
            if (o is bool) return (bool)o ? "True" : "False";
            if (o is DateTime) return ((DateTime)o).Ticks.ToString();
            return Convert.ToString(o, Inv);
        }

        static double D(object o)
        {
            if (o == null || o is DBNull) return 0;
            if (o is string)
            {
                double d;
                return double.TryParse(((string)o).Replace(',', '.'), NumberStyles.Float, Inv, out d) ? d : 0;
            }
            if (o is bool) return (bool)o ? 1 : 0;
            return Convert.ToDouble(o);
        }

        static int I(object o, int def = -1)
        {
            double d = D(o);
            return o == null || o is DBNull || (o is string && ((string)o).Trim() == "") ? def : (int)d;
        }

        static bool B(object o) { return o is bool ? (bool)o : (o is string ? ((string)o).ToLower() == "true" || (string)o == "1" : D(o) != 0); }

        static long Ticks(object o, long none)
        {
            if (o is DateTime) return ((DateTime)o).Ticks;
            DateTime d;
            return o is string && DateTime.TryParse((string)o, Inv, DateTimeStyles.None, out d) ? d.Ticks : none;
        }

        static string A(XmlElement r, string n) { return r.GetAttribute(n); }
        static int AI(XmlElement r, string n) { return I(A(r, n)); }
        static double AD(XmlElement r, string n) { return D(A(r, n)); }
        static bool AB(XmlElement r, string n) { return B(A(r, n)); }

        static Dictionary<string, string> Row(params object[] kv)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i + 1 < kv.Length; i += 2) d[(string)kv[i]] = S(kv[i + 1]);
            return d;
        }

        /// <summary>A reply document: the root carries the version, which the client compares with
        /// its own before anything else.</summary>
        static string Reply(string root, string elem, IEnumerable<Dictionary<string, string>> rows)
        {
            XmlDocument d = new XmlDocument();
            d.AppendChild(d.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            XmlElement r = d.CreateElement(root);
            r.SetAttribute("version", version);
            d.AppendChild(r);
            foreach (var row in rows)
            {
                XmlElement e = d.CreateElement(elem);
                foreach (var kv in row) e.SetAttribute(kv.Key, kv.Value ?? "");
                r.AppendChild(e);
            }
            return d.OuterXml;
        }

        static string One(string root, string elem, Dictionary<string, string> row) { return Reply(root, elem, new[] { row }); }

        static string State(string s) { return One("DATA", "RESPONSE", Row("STATE", s)); }

        /// <summary>One request per connection. Encrypted requests ("<" + base64) end where their
        /// text decrypts to XML; text requests ("*CMD:...") end with '>' (SQL) or when the client
        /// falls silent.</summary>
        static void Serve(TcpClient client)
        {
            using (client)
                try
                {
                    Socket s = client.Client;
                    s.ReceiveTimeout = 15000;
                    List<byte> data = new List<byte>();
                    byte[] buf = new byte[65536];
                    XmlDocument req = null;
                    while (req == null)
                    {
                        if (data.Count > 0 && !s.Poll(data[0] == '<' ? 3000000 : 300000, SelectMode.SelectRead)) break;
                        int n = s.Receive(buf);
                        if (n == 0) break;
                        data.AddRange(buf.Take(n));
                        if (data[0] == '<') req = TryXml(data);
                        else if (data[data.Count - 1] == '>') break;
                    }
                    if (data.Count == 0) return;
                    Session ss;
                    string ip = ((IPEndPoint)s.RemoteEndPoint).Address.ToString();
                    byte[] reply;
                    lock (dbLock)
                    {
                        if (!sessions.TryGetValue(ip, out ss)) sessions[ip] = ss = new Session();
                        if (data[0] == '*')
                        {
                            string p = "  " + Text(ss, Encoding.GetEncoding(1250).GetString(data.ToArray(), 1, data.Count - 1));
                            reply = Encoding.GetEncoding(1250).GetBytes(p.Length + "|" + p);
                        }
                        else
                        {
                            XmlElement r = req.DocumentElement;
                            byte[] raw = A(r, "TASK") == "OFFLINE" ? OfflineFile(A(r, "ACTION")) : null;
                            if (raw != null)
                                reply = Encoding.ASCII.GetBytes(raw.Length + "|").Concat(raw).ToArray();
                            else
                            {
                                string e = WelviVio.Crypto.EncryptNEW(Handle(ss, r));
                                reply = Encoding.ASCII.GetBytes(e.Length + "|" + e);
                            }
                        }
                    }
                    s.Send(reply);
                    s.Shutdown(SocketShutdown.Send);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
        }

        static XmlDocument TryXml(List<byte> data)
        {
            string b64 = Encoding.ASCII.GetString(data.ToArray(), 1, data.Count - 1);
            if (b64.Length % 4 != 0) return null;
            try
            {
                XmlDocument d = new XmlDocument();
                d.LoadXml(WelviVio.Crypto.DecryptNEW(b64));
                return d;
            }
            catch { return null; }
        }

        static string Handle(Session ss, XmlElement r)
        {
            string task = A(r, "TASK");
            Console.WriteLine(task + " " + A(r, "ACTION"));
            if (ss.stock == -1) ss.stock = I(Setting("stockid"), 1);
            try
            {
                switch (task)
                {
                    case "PAYMETHODS": return Reply("PAYMETHODS", "PAYMETHOD", Q("SELECT * FROM sFormUh ORDER BY ID").Select(x =>
                        Row("ID", x["ID"], "NAZEV", x["IDS"], "PARAGON", B(x["UseInAgPH"]), "POZNAMKA", x["Pozn"])));
                    case "SKLADY": return Sklady(ss, r);
                    case "SETTINGS":
                        var set = Q("SELECT Nazev, Hodnota FROM Settings").ToDictionary(x => (string)x["Nazev"], x => (string)x["Hodnota"]);
                        set["presnyCas"] = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss", Inv);
                        return One("SETTINGS", "SETTING", set);
                    case "LOGIN": return One("USERS", "USER", Row("USERNAME", ss.user ?? ""));
                    case "VERSION": return One("VERSIONS", "VERSION", Row("VERSION", version));
                    case "FILE": case "FILE4": return One("FILES", "FILE", Row("UPDATE", Served("WelviVio.exe"), "TOOL", Served("updTool.exe"), "XT", Served("zp_sdk.dll")));
                    case "DLL4": return One("FILES", "DLL", Row("FILECONTENT", Served(Path.GetFileName(A(r, "FILENAME").Replace('\\', '/')))));
                    case "OFFLINE": return One("INFOS", "INFO", Row("SIZE", new FileInfo(staticFile).Length));
                    case "UPLOAD": return Upload(r);
                    case "ARES": return Ares(r);
                    case "SEARCH": return Search(ss, r);
                    case "ASKITEM": return AskItem(ss, r);
                    case "ASKHEADER": return AskHeader(r);
                    case "ASKORDER": return AskOrder(r);
                    case "ASKINVOICE": return AskOrder(r);
                    case "ASKCHECKER": return AskChecker(r);
                    case "ASKRECEIPT": return AskReceipt(r);
                    case "ASKDODACI": return Reply("DODACIS", "DODACI", Q(AI(r, "DODID") > 0 ? "SELECT * FROM ADdodaci WHERE ID=@p0" :
                        "SELECT * FROM ADdodaci WHERE RefAg=@p1 ORDER BY Vychozi DESC", AI(r, "DODID"), AI(r, "ADID")).Select(x =>
                        Row("ID", x["ID"], "FIRMA", x["Firma2"], "JMENO", x["Jmeno2"], "ULICE", x["Ulice2"], "PSC", x["PSC2"], "OBEC", x["Obec2"])));
                    case "CREATE": return Create(ss, r);
                    case "ADDITEM": return AddItem(ss, r);
                    case "REMOVE":
                        foreach (string id in A(r, "IDRADKY").Split(',').Where(x => x != "")) X("DELETE FROM DokladPol WHERE ID=@p0 AND RefAg=@p1", int.Parse(id), ss.doc);
                        return State("OK");
                    case "LIST": return List(ss, r);
                    case "LISTSLIP": return ListSlip(ss);
                    case "UPDATE": return Update(ss, r);
                    case "UPDATEHEADER":
                        if (AI(r, "CENTRE") != -1) X("UPDATE Doklad SET Str=@p0 WHERE ID=@p1", AI(r, "CENTRE"), ss.doc);
                        if (AI(r, "ACTIVITY") != -1) X("UPDATE Doklad SET Cin=@p0 WHERE ID=@p1", AI(r, "ACTIVITY"), ss.doc);
                        if (AB(r, "USETEXT")) X("UPDATE Doklad SET Text=@p0 WHERE ID=@p1", A(r, "TEXT"), ss.doc);
                        return State("OK");
                    case "SUMMARY": return Summary(ss);
                    case "FINISH": return Finish(ss, r);
                    case "RECEIPT": return Receipt(r);
                    case "FOREIGN": return Reply("CURRENCYS", "CURRENCY", Q("SELECT Kod, Kurs FROM sCmeny ORDER BY Kod").Select(x => Row("CURRENCY", x["Kod"], "RATIO", x["Kurs"])));
                    case "CRADY":
                        int ag = Agenda(AI(r, "TYPDOKLADU"), AI(r, "TYPDANOVEHO"));
                        return Reply("CRADY", "CRADA", Series(ag, AI(r, "TYPDANOVEHO")).Select(x => Row("IDS", x["IDS"])));
                    case "UCTY": return Reply("UCTY", "UCET", Q("SELECT IDS FROM sUcet").Select(x => Row("IDS", x["IDS"])));
                    case "CENTRES": return Reply("CENTRES", "CENTRE", Q("SELECT * FROM sSTR ORDER BY IDS").Select(x => Row("ID", x["ID"], "IDS", x["IDS"], "STEXT", x["SText"])));
                    case "ACTIVITIES": return Reply("ACTIVITIES", "ACTIVITY", Q("SELECT * FROM sCIN ORDER BY IDS").Select(x => Row("ID", x["ID"], "IDS", x["IDS"], "STEXT", x["SText"])));
                    case "SERIAL": return Serials(ss, r);
                    case "VALIDATESERIAL": return ValidateSerial(ss, r);
                    case "DETAILS":
                        // The images (MODE 0) in name order: CURRENT moves by DIR (1 on, 0 back, round), and the
                        // image's bytes follow unless NOIMG (the client holds it).
                        var it = Q("SELECT Nazev, IDS, Popis FROM SKz WHERE ID=@p0", AI(r, "SKZID"));
                        return Reply("DETAILS", "DETAIL", it.Select(x =>
                        {
                            string[] img = Directory.GetFiles(Path.Combine(dataDir, "img"), S(x["IDS"]) + ".*").OrderBy(f => f).ToArray();
                            int cur = img.Length == 0 ? 0 : (AI(r, "CURRENT") + (AI(r, "DIR") == 1 ? 1 : -1) + img.Length) % img.Length;
                            byte[] b = img.Length == 0 || AI(r, "MODE") != 0 || AB(r, "NOIMG") ? new byte[0] : File.ReadAllBytes(img[cur]);
                            return Row("TEXT", x["IDS"] + " " + x["Nazev"], "POPIS", S(x["Popis"]), "CURRENT", cur, "COUNT", img.Length,
                                "IMGLNG", b.Length, "IMG", Encoding.GetEncoding(437).GetString(b));
                        }));
                    case "PRINT": return Print(r);
                    case "BALIK": return Balik(ss, r);
                    case "CHVALUE": return State(ChangeEan(AI(r, "ID"), A(r, "EAN")) ? "OK" : "ERR");
                    case "ASKWEIGHT": return Weight();
                    case "INVENTURA":
                        if (AB(r, "RESET"))
                        {
                            X("UPDATE SKzInv SET StavZsk=0 WHERE RefAg=@p0", AI(r, "ID"));
                            X("UPDATE SKzInvVC SET StavZsk=0 WHERE RefInvPol IN (SELECT ID FROM SKzInv WHERE RefAg=@p0)", AI(r, "ID"));
                            return State("OK");
                        }
                        return Reply("INVENTURY", "INVENTURA", Q("SELECT * FROM SKzInvLst ORDER BY ID").Select((x, i) =>
                            Row("ID", x["ID"], "TEXT", x["Cislo"] + " " + x["SText"], "DEFAULT", i == 0)));
                    case "LOCATION": case "LOCATION2": return Location(r);
                }
                Console.Error.WriteLine("Unknown task " + task);
                return State("ERR");
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return State("ERR");
            }
        }

        static string Setting(string name) { return (string)V("SELECT Hodnota FROM Settings WHERE Nazev=@p0", name); }

        /// <summary>The older text protocol: TRYLOGIN, LOGIN and SQL (the partner query of
        /// DataStore.downloadAD; rows end with char 28, columns with char 27).</summary>
        static string Text(Session ss, string cmd)
        {
            Console.WriteLine(cmd);
            string[] p = cmd.Split(new[] { ':' }, 3);
            if (p[0] == "TRYLOGIN" || p[0] == "LOGIN")
            {
                string[] up = (p.Length > 2 ? p[2] : "").Split(new[] { ':' }, 2);
                bool ok = up.Length == 2 && V("SELECT ID FROM Users WHERE Jmeno=@p0 AND Heslo=@p1", up[0], up[1]) != null;
                if (ok && p[0] == "LOGIN") ss.user = up[0];
                return ok ? ">>OK" : (p[0] == "LOGIN" ? ">>ERR" : ">>BAD");
            }
            if (p[0] == "SQL" && p.Length > 2)
            {
                string sql = p[2].TrimEnd('>');
                if (!sql.TrimStart().StartsWith("SELECT", StringComparison.OrdinalIgnoreCase)) return "";
                StringBuilder sb = new StringBuilder();
                using (SqliteCommand c = Cmd(erp, sql, new object[0]))
                using (SqliteDataReader rd = c.ExecuteReader())
                    while (rd.Read())
                    {
                        for (int i = 0; i < rd.FieldCount; i++) sb.Append(S(rd.IsDBNull(i) ? null : rd.GetValue(i))).Append((char)27);
                        sb.Append((char)28);
                    }
                return sb.ToString();
            }
            return ">>ERR";
        }

        /// <summary>Files that OFFLINE hands over raw; null for ACTION=INFO, which is XML.</summary>
        static byte[] OfflineFile(string action)
        {
            switch (action)
            {
                case "DATA":
                    X("UPDATE st.skonfig SET lastFull=@p0", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    using (FileStream f = new FileStream(staticFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        MemoryStream m = new MemoryStream();
                        f.CopyTo(m);
                        return m.ToArray();
                    }
                case "LOGOHEAD": return Logo(V("SELECT Firma FROM sCompany") as string ?? "");
                case "LOGOFOOT": return Logo("Děkujeme za nákup");
                case "CERT": return File.Exists(certFile) ? File.ReadAllBytes(certFile) : new byte[0];
                case "KEY": return File.Exists(keyFile) ? File.ReadAllBytes(keyFile) : new byte[0];
            }
            return null;
        }

        /// <summary>A file of the data folder as the program writes it back (Configuration.performUpdate):
        /// one code page 437 character a byte; empty when the folder has no such file.</summary>
        static string Served(string name)
        {
            string f = Path.Combine(dataDir, name);
            return File.Exists(f) ? Encoding.GetEncoding(437).GetString(File.ReadAllBytes(f)) : "";
        }

        static byte[] Logo(string text)
        {
            using (var bmp = new System.Drawing.Bitmap(240, 32))
            using (var g = System.Drawing.Graphics.FromImage(bmp))
            using (var font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12))
            {
                g.Clear(System.Drawing.Color.White);
                g.DrawString(text, font, System.Drawing.Brushes.Black, 4, 6);
                MemoryStream m = new MemoryStream();
                bmp.Save(m, System.Drawing.Imaging.ImageFormat.Bmp);
                return m.ToArray();
            }
        }

        static string Weight()
        {
            string f = Path.Combine(dataDir, "scale.txt");
            string[] w = File.Exists(f) ? File.ReadAllText(f).Split(new[] { ' ', ';', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
            if (w.Length == 0) return One("WEIGHTS", "WEIGHT", Row("NETTO", -1000.0, "BRUTTO", -1000.0, "TARA", 0.0));
            double n = D(w[0]), t = w.Length > 2 ? D(w[2]) : 0;
            return One("WEIGHTS", "WEIGHT", Row("NETTO", n, "BRUTTO", w.Length > 1 ? D(w[1]) : n + t, "TARA", t));
        }
    }
}
