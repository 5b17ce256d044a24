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
                pc.oiDoklady.updSQL("INSERT INTO D VALUES ('5','0','0','P0041','P','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','2099-01-01','1','-1','-1','','1','-1','-1','','','-1','1','','1','0','0','100','121','','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "','','0','','-1','NULL','NULL','NULL')");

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
}
