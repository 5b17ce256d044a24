using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Mono.Data.Sqlite;
using Xunit;

namespace WelviVio.Tests
{
    public class DATprijemvydejTests
    {
        private static DATprijemvydej doc(Configuration conf, bool group)
        {
            return new DATprijemvydej(null, -1, "", -1, -1, 0, -1, -1, false, "", conf, -1, 1, group, 1, -1, false, "", DateTime.Now, false, "", 1, false, "");
        }

        private static DATitem line(int id, double qty, double price, bool inclVAT, double discount, int vat)
        {
            itemInfo info = new itemInfo();
            info.name = "Zboží " + id;
            return new DATitem(id, qty, price, inclVAT, "", discount, vat, info, DateTime.MaxValue, false, "", "", 1, -1, false, 0);
        }

        private static string staticDatabase(string dir, string data)
        {
            string file = Path.Combine(dir, "static.sdf");
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "src", "schema");
            using (SqliteConnection c = new SqliteConnection("Data Source=" + file + ";Version=3;"))
            {
                c.Open();
                using (SqliteCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = File.ReadAllText(Path.Combine(root, "static.sql")) + ";" + data;
                    cmd.ExecuteNonQuery();
                }
            }
            return file;
        }

        private static XmlNode ask(phCommSync pc, string tag, params string[] attrs)
        {
            Dictionary<string, string> req = new Dictionary<string, string>();
            for (int i = 0; i < attrs.Length; i += 2)
                req.Add(attrs[i], attrs[i + 1]);
            return pc.processXML(pc.convertToXml("REQUEST", req)).GetElementsByTagName(tag)[0];
        }

        private static XmlNode addItem(phCommSync pc, string id, string qty, string price, string inclVAT, string vat)
        {
            ask(pc, "ITEM", "TASK", "ASKITEM", "TYPDOKLADU", "0", "ID", id);
            return ask(pc, "ITEM", "TASK", "ADDITEM", "TYPDOKLADU", "0", "ID", id, "QTY", qty, "PRICE", price,
                "PRICEINCLVAT", inclVAT, "VATID", vat, "DISCOUNT", "0", "SERIAL", "", "NOTE", "", "EXPIRY", "-1");
        }

        [Fact]
        public void OfflineSaleIsEnteredAndSavedIntoDAndDpol()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dp" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                Configuration conf = new Configuration();
                conf.offHTML = false;
                conf.offRoundSmer = 1;
                conf.offRoundHal = 0;
                phCommSync pc = new phCommSync(conf, 1);
                pc.offline = true;
                pc.oiStatic = new ODBCinterface(staticDatabase(dir,
                    "INSERT INTO SKz (ID, IDS, EAN, Nazev, SText, MJ, RefSklad, RelSkTyp, RelSKzVC) VALUES (1, 'R1', '8590001', 'Rohlík', '', 'ks', 1, 1, 0);" +
                    "INSERT INTO SKz (ID, IDS, EAN, Nazev, SText, MJ, RefSklad, RelSkTyp, RelSKzVC) VALUES (2, 'M2', '8590002', 'Mléko', '', 'l', 1, 1, 0);" +
                    "INSERT INTO SKzStav VALUES (1, 100, 0); INSERT INTO SKzStav VALUES (2, 100, 0);"), false);
                pc.oiDoklady = new ODBCinterface(Path.Combine(dir, "doklady.sdf"), true);
                pc.oiDoklady.updSQL("INSERT INTO sCrady (ID, IDS, Cislo, RelCrAg) VALUES (1, 'P', '0041', 25)");

                Assert.Equal("OK", ask(pc, "RESPONSE", "TASK", "CREATE", "TYPDOKLADU", "0", "ADID", "-1", "GROUP", "1",
                    "FOREIGN", "", "RATIO", "1", "NOVAT", "False").Attributes["STATE"].Value);
                Assert.Equal("True", addItem(pc, "1", "2", "10", "True", "2").Attributes["INSERTOK"].Value);
                addItem(pc, "1", "3", "10", "True", "2");     // joins the first line
                addItem(pc, "2", "1", "100", "False", "1");
                addItem(pc, "2", "4", "90", "False", "1");     // another price: a line of its own
                XmlNodeList list = pc.processXML(pc.convertToXml("REQUEST", new Dictionary<string, string> { { "TASK", "LIST" }, { "DOKLADID", "-1" } })).GetElementsByTagName("ITEM");
                Assert.Equal(3, list.Count);
                Assert.Equal("5", list[0].Attributes["QTY"].Value);
                Assert.Equal("OK", ask(pc, "RESPONSE", "TASK", "REMOVE", "IDRADKY", "2").Attributes["STATE"].Value);

                XmlNode sum = ask(pc, "SUMMARY", "TASK", "SUMMARY");
                Assert.Equal(50 / 1.21 + 100, conf.getValueDouble(sum, "PRICE"), 6);
                Assert.Equal(165, conf.getValueDouble(sum, "PRICEVAT"), 6);
                Assert.Equal(2, conf.getValueDouble(sum, "ITEMS"));
                Assert.Equal(6, conf.getValueDouble(sum, "QTY"));

                XmlNode fin = ask(pc, "RESPONSE", "TASK", "FINISH", "NOTE", "Poznámka pro O'Neila", "INTNOTE", "", "PRINT", "False",
                    "DDTYPE", "0", "PAYMETHOD", "1", "DUE", "14");
                Assert.Equal("P0041", fin.Attributes["STATE"].Value);

                string[,] d = pc.oiDoklady.execSQL("SELECT TypDokladu, Cislo, Price, PriceVAT, RelForUh, Poznamka, ID FROM D");
                Assert.Equal(1, d.GetLength(0));
                Assert.Equal(new[] { "0", "P0041" }, new[] { d[0, 0], d[0, 1] });
                Assert.Equal(141.32, conf.parseDouble(d[0, 2]), 6);
                Assert.Equal(165, conf.parseDouble(d[0, 3]), 6);
                Assert.Equal("1", d[0, 4]);
                Assert.Equal("Poznámka pro O'Neila", d[0, 5]);
                string[,] pol = pc.oiDoklady.execSQL("SELECT RefSKz, Mnozstvi, PriceMJ, SDPH, RelSzDPH, SText FROM Dpol WHERE RefAg=@p0 ORDER BY RefSKz", d[0, 6]);
                Assert.Equal(2, pol.GetLength(0));
                Assert.Equal(new[] { "1", "5", "10", "True", "2", "Rohlík" }, new[] { pol[0, 0], pol[0, 1], pol[0, 2], pol[0, 3], pol[0, 4], pol[0, 5] });
                Assert.Equal(new[] { "2", "1", "100", "False", "1", "Mléko" }, new[] { pol[1, 0], pol[1, 1], pol[1, 2], pol[1, 3], pol[1, 4], pol[1, 5] });
                Assert.Equal("0042", pc.oiDoklady.execSQL("SELECT Cislo FROM sCrady WHERE ID=1")[0, 0]);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void OnlyArticleLinesOfAGroupingDocumentJoin()
        {
            Configuration conf = new Configuration();
            DATprijemvydej dp = doc(conf, true);
            dp.addItem(line(-1, 0, 0, false, 0, 0), false);    // text lines (kit names) stay apart
            dp.addItem(line(-1, 0, 0, false, 0, 0), false);
            dp.addItem(line(7, 2, 50, false, 0, 2), false);
            dp.addItem(line(7, 3, 50, false, 0, 2), true);     // asked for a line of its own
            Assert.Equal(4, dp.items.Count);
            Assert.Equal(2, dp.getTotalItems_CE());

            DATprijemvydej apart = doc(conf, false);
            apart.addItem(line(7, 2, 50, false, 0, 2), false);
            apart.addItem(line(7, 3, 50, false, 0, 2), false);
            Assert.Equal(2, apart.items.Count);
            Assert.Equal(5, apart.getTotalQuantity(7));
        }

        [Fact]
        public void TotalsPerVatSplitPricesWithAndWithoutVat()
        {
            Configuration conf = new Configuration();
            conf.offRoundSmer = 1;
            conf.offRoundHal = 0;
            DATprijemvydej dp = doc(conf, false);
            dp.addItem(line(1, 2, 60.5, true, 0, 2), false);   // 121 with 21 % VAT
            dp.addItem(line(2, 1, 10.3, false, 0, 1), false);  // 10.3 + 15 %
            Assert.Equal(100, dp.getTotalPrice_CE(2, false), 6);
            Assert.Equal(121, dp.getTotalPriceVAT_CE(2, false), 6);
            Assert.Equal(11.845, dp.getTotalPriceVAT_CE(1, false), 6);
            Assert.Equal(132.845, dp.getTotalPriceVAT_CE(-1, false), 6);
            Assert.Equal(133, dp.getTotalPriceVAT_CE(-1, true));
            conf.offRoundSmer = 3;
            conf.offRoundHal = 1;
            Assert.Equal(132.5, dp.getTotalPriceVAT_CE(-1, true));
        }

        [Fact]
        public void DiscountsOfLinesAndDocument()
        {
            Configuration conf = new Configuration();
            DATprijemvydej dp = doc(conf, false);
            dp.addItem(line(1, 1, 100, false, 5, 2), false);
            dp.addItem(line(2, 1, 200, false, 0, 1), false);
            dp.slevaPolozky = 10;
            // A line with its own discount keeps it unless the line discount covers discounted lines.
            Assert.Equal(95 + 180, dp.getTotalPrice_CE(-1, false), 6);
            dp.slevaPolozkyZlevnene = true;
            Assert.Equal(85.5 + 180, dp.getTotalPrice_CE(-1, false), 6);

            // The document discount becomes one discount line per VAT id.
            dp.slevaDoklad = 10;
            dp.updateDiscounts();
            Assert.Equal(4, dp.items.Count);
            Assert.Equal(-8.55, dp.items.Find(d => d.isDiscount && d.rateVAT == 2).price, 6);
            Assert.Equal(0.9 * (85.5 * 1.21 + 180 * 1.15), dp.getTotalPriceVAT_CE(-1, false), 6);
            Assert.Equal(2, dp.getTotalItems_CE());
            // Removing a line recomputes it; discount 0 drops it.
            dp.deleteRows(new List<int> { 1 });
            Assert.Equal(0.9 * 85.5, dp.getTotalPrice_CE(-1, false), 6);
            dp.slevaDoklad = 0;
            dp.updateDiscounts();
            Assert.Single(dp.items);
        }
    }
}
