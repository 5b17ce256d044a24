using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Mono.Data.Sqlite;
using Xunit;

namespace WelviVio.Tests
{
    public class OfflineTests
    {
        internal static string StaticDatabase(string dir, string name, string data)
        {
            string file = Path.Combine(dir, name);
            string schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "src", "schema", "static.sql");
            using (SqliteConnection c = new SqliteConnection("Data Source=" + file + ";Version=3;"))
            {
                c.Open();
                using (SqliteCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = File.ReadAllText(schema) + ";" + data;
                    cmd.ExecuteNonQuery();
                }
            }
            return file;
        }

        static XmlNodeList Ask(phCommSync pc, string tag, params string[] attrs)
        {
            Dictionary<string, string> req = new Dictionary<string, string>();
            for (int i = 0; i < attrs.Length; i += 2)
                req.Add(attrs[i], attrs[i + 1]);
            return pc.processXML(pc.convertToXml("REQUEST", req)).GetElementsByTagName(tag);
        }

        static string Attr(XmlNode n, string name)
        {
            return n.Attributes[name].Value;
        }

        [Fact]
        public void CashReceiptAndSale_AreSummarizedByPaymentAndType_AndListed()
        {
            string dir = Path.Combine(Path.GetTempPath(), "off" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                Configuration conf = new Configuration();
                conf.offHTML = false;
                phCommSync pc = new phCommSync(conf, 1);
                pc.offline = true;
                pc.oiStatic = new ODBCinterface(StaticDatabase(dir, "static.sdf",
                    "INSERT INTO AD (ID, Firma, Jmeno) VALUES (1, 'Pekárna', 'Jan');" +
                    "INSERT INTO FA (ID, Cislo, Datum, RelTpFak, RefAD, KcCelkemBez, KcCelkem, CmCelkem, KcLikv, CmLikv) VALUES (7, 'FA001', '2024-03-01', 1, 1, 413.22, 500, 0, 500, 0);" +
                    "INSERT INTO sFormUh (ID, IDS, UseInAgPH, ForEET) VALUES (1, 'Hotově', 1, 1);"), false);
                pc.oiDoklady = new ODBCinterface(Path.Combine(dir, "doklady.sdf"), true);
                pc.oiDoklady.updSQL("INSERT INTO sCrady VALUES ('1','PP','0001','3','0','NULL')");

                Assert.Equal("500", Attr(Ask(pc, "SLIP", "TASK", "ASKRECEIPT", "LOOKUP", "FA001", "ID", "-1")[0], "LIKV"));
                Assert.Equal("PP", Attr(Ask(pc, "CRADA", "TASK", "CRADY", "TYPDOKLADU", "18", "TYPDANOVEHO", "-1")[0], "IDS"));
                Assert.Equal("PP0001", Attr(Ask(pc, "RESPONSE", "TASK", "RECEIPT", "DOKLADID", "7", "CASTKA", "200",
                    "RADA", "PP", "POZNAMKA", "", "PRINT", "False", "FOREIGN", "")[0], "STATE"));
                Assert.Equal("300", Attr(Ask(pc, "SLIP", "TASK", "ASKRECEIPT", "LOOKUP", "FA001", "ID", "-1")[0], "LIKV"));

                // a sale as saveDP stores it, paid in cash
                // Paid by transfer: the sale needs no EET registration before it is sent.
                pc.oiDoklady.updSQL("INSERT INTO D VALUES ('5','0','0','P0041','P',@p0,'2099-01-01','1','-1','-1','','1','-1','-1','','','-1','1','','1','0','0','100','121','',@p1,'','0','','-1','NULL','NULL','NULL')", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));

                XmlNodeList byPayment = Ask(pc, "ITEM", "TASK", "OFFSUMMARY", "PERIOD", "0", "GROUP", "0", "PRINT", "0");
                // a cash receipt has no payment form (-1) and is left out here
                Assert.Equal(1, byPayment.Count);
                Assert.Equal(new[] { "Hotově", "121" }, new[] { Attr(byPayment[0], "POPIS"), Attr(byPayment[0], "TOTALVAT") });
                XmlNodeList byType = Ask(pc, "ITEM", "TASK", "OFFSUMMARY", "PERIOD", "2", "GROUP", "1", "PRINT", "0");
                Assert.Equal(new[] { "0", "18" }, new[] { Attr(byType[0], "TYPDOKLADU"), Attr(byType[1], "TYPDOKLADU") });
                Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy"), Attr(byType[1], "MINDATE"));

                XmlNodeList list = Ask(pc, "PRINT", "TASK", "PRINT", "ACTION", "LIST");
                Assert.Equal(2, list.Count);
                Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy"), Attr(list[0], "DATUM"));
                Assert.Contains("Pekárna", Attr(list[0], "FIRMA") + Attr(list[1], "FIRMA"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }

    public class OfflineSyncTests : IClassFixture<ServerProcess>
    {
        private readonly ServerProcess server;

        public OfflineSyncTests(ServerProcess server)
        {
            this.server = server;
        }

        [Fact]
        public void FullSync_FillsTheStaticDatabase_AndSentDocumentsAreUploadedAndCleanedUp()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sync" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                Configuration conf = new Configuration();
                conf.serverIP = "127.0.0.1";
                conf.serverPort = server.port;
                conf.staticFile = Path.Combine(dir, "static.sdf");
                conf.dokladyFile = Path.Combine(dir, "doklady.sdf");
                phCommSync pc = new phCommSync(conf, 1);
                pc.offline = true;
                FrmOffline f = new FrmOffline(conf, pc);

                Screens.Call(f, "btnCommUpdateAll_Click");
                Assert.NotEqual("0", pc.oiStatic.execSQL("SELECT count(*) FROM SKz")[0, 0]);
                Assert.Equal(pc.oiStatic.execSQL("SELECT count(*) FROM sCrady")[0, 0], pc.oiDoklady.execSQL("SELECT count(*) FROM sCrady")[0, 0]);
                Assert.True(pc.offline);

                string skz = pc.oiStatic.execSQL("SELECT TOP(1) ID FROM SKz")[0, 0];
                // Paid by transfer: the sale needs no EET registration before it is sent.
                pc.oiDoklady.execSQL("INSERT INTO D VALUES ('5','0','0','P0041','P',@p0,'2099-01-01','-1','-1','-1','','2','-1','-1','','','-1','1','','1','0','0','100','121','',@p1,'','1','','-1',NULL,NULL,NULL)", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                pc.oiDoklady.execSQL("INSERT INTO Dpol VALUES ('5',@p0,'2','60.5','0','True','2','','9999-12-31','','','')", skz);
                Screens.Call(f, "btnCommSendSlips_Click");
                Assert.Equal("True", pc.oiDoklady.execSQL("SELECT Sent FROM D WHERE ID=5")[0, 0]);
                Assert.True(pc.offline);
                Assert.Equal(1L, Screens.Server(server, "SELECT count(*) FROM Doklad, DokladPol WHERE DokladPol.RefAg=Doklad.ID AND Doklad.Cislo='P0041' AND DokladPol.Cena=60.5"));

                Screens.Call(f, "btnCommUpdateAll_Click");
                Assert.Equal("0", pc.oiDoklady.execSQL("SELECT count(*) FROM D")[0, 0]);
                Assert.Equal("0", pc.oiDoklady.execSQL("SELECT count(*) FROM Dpol")[0, 0]);
                f.Dispose();
                pc.oiStatic.Dispose();
                pc.oiDoklady.Dispose();
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
