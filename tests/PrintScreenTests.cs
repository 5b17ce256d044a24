/*
 * Tests FrmListOffline, the list of documents to reprint with its summaries, against a server
 * process and against local SQLite files. Online, a reprint through the detail screen sets the
 * document's printed flag on the server. Offline, a sale written into a fresh doklady database is
 * reprinted to an HTML file and marked printed. After printing it can no longer be deleted, and it
 * is counted in the summaries both by payment form and by document type. Database builds each
 * local file from a schema script plus test rows, and PrintTests reuses it; Detail and
 * Screens.Answering act on modal screens while they are open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>"Tisk a souhrny" (FrmListOffline): a document reprinted through FrmPrintDetail
    /// online and offline, and the offline summaries (FrmSouhrn).</summary>
    public class PrintScreenTests : IClassFixture<ServerProcess>
    {
        /// <summary>
        /// With IClassFixture, xUnit shares one server process among all tests of this class.
        /// </summary>
        private readonly ServerProcess server;

        public PrintScreenTests(ServerProcess server)
        {
            this.server = server;
        }

        /// <summary>Opens the list's first document in FrmPrintDetail, which answer drives; the
        /// list leaves the detail undisposed, so it is disposed here.</summary>
        private static void Detail(FrmListOffline list, Func<Form, bool> answer)
        {
            // The callback assigns detail, so once Answering returns it holds the form opened by
            // clicking the first row's number link, passed as sender.
            Form detail = null;
            Screens.Answering(f => answer(detail = f), () => Screens.Call(list, "llsDoklad_Click", Screens.Get<LinkLabel[]>(list, "llsNumber")[0], EventArgs.Empty));
            detail.Dispose();
        }

        [Fact]
        public void OnlineReprint_PrintsOnTheChosenPrinter()
        {
            Configuration conf;
            // SignIn returns the signed-in connection and fills conf for that session.
            phCommSync pc = Screens.SignIn(server, out conf);
            // A cash receipt lists its amount unrounded.
            Screens.Server(server, "INSERT INTO Doklad (ID, Typ, Cislo, Sklad, Stav) VALUES (0, 18, 'PD250001', 1, 1); " +
                "INSERT INTO DokladPol (RefAg, RefSKz, Mnozstvi, Cena, SDPH, RelDPH) VALUES (0, -1, 1, 120.5, 1, 0)");
            using (FrmListOffline list = new FrmListOffline(conf, pc))
            {
                list.Show();
                // The first row is VY250099, which the server already holds. The 120.5 inserted
                // above appears in the second row as 120,50.
                Assert.Equal("VY250099", Screens.Get<LinkLabel[]>(list, "llsNumber")[0].Text);
                Assert.Equal("120,50", Screens.Get<Label[]>(list, "lbsPriceVAT")[1].Text);
                string report = null;
                Detail(list, f =>
                {
                    // The report preselected for this document is captured before printing and
                    // checked once the detail is closed.
                    report = Screens.Get<ComboBox>(f, "cbReports").Text;
                    // Index 1 picks the second printer, so the combo must list at least two.
                    Screens.Get<ComboBox>(f, "cbPrinters").SelectedIndex = 1;
                    Screens.Call(f, "btnPrint_Click");
                    return false;
                });
                Assert.Equal("Dodací list", report);
            }
            // The server's Vytisteno for VY250099 is read after the list is disposed and must be
            // true after the reprint.
            Assert.Equal(true, Screens.Server(server, "SELECT Vytisteno FROM Doklad WHERE Cislo='VY250099'"));
        }

        internal static string Database(string dir, string name, string schema, string data, params object[] values)
        {
            string file = Path.Combine(dir, name);
            using (SqliteConnection c = new SqliteConnection("Data Source=" + file + ";Version=3;"))
            {
                c.Open();
                using (SqliteCommand cmd = c.CreateCommand())
                {
                    // The ';' between script and data lets the script end without one, while data
                    // must be complete statements.
                    cmd.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "src", "schema", schema)) + ";" + data;
                    for (int i = 0; i < values.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, values[i]);
                    cmd.ExecuteNonQuery();
                }
            }
            return file;
        }

        [Fact]
        public void OfflineReprintWritesTheDocument_SummariesByPaymentAndType()
        {
            // A unique temp folder holds both databases and the HTML output and is removed in
            // finally.
            string dir = Path.Combine(Path.GetTempPath(), "reprint" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Configuration conf = new Configuration { typMobilni = 2, folderHTML = dir };
            phCommSync pc = new phCommSync(conf, 1) { offline = true };
            // The static rows supply item 1, partner 5, payment form 1 named Hotově and the
            // selling company. The @p0 below fills both date columns of the sale with the current
            // local time.
            pc.oiStatic = new ODBCinterface(Database(dir, "static.sdf", "static.sql",
                "INSERT INTO SKz (ID, IDS, Nazev, MJ) VALUES (1, 'R1', 'Rohlík', 'ks'); INSERT INTO AD (ID, Firma, Obec) VALUES (5, 'Pekárna Novák', 'Brno');" +
                "INSERT INTO sFormUh VALUES (1, 'Hotově', 1, '', 1); INSERT INTO sCompany (Firma, IC) VALUES ('Prodejce s.r.o.', '87654321')"), false);
            // A cash sale made offline today, not sent yet.
            pc.oiDoklady = new ODBCinterface(Database(dir, "doklady.sdf", "doklady.sql",
                "INSERT INTO D VALUES ('7','0','0','P0042','P',@p0,'2099-01-01','5','-1','-1','','1','-1','-1','','','-1','1','','1','0','0','200','242','',@p0,'','0','','-1',NULL,NULL,NULL);" +
                "INSERT INTO Dpol VALUES ('7','1','2','121','0','1','2','','9999-01-01','Rohlík','','')", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), true);
            List<string> rows = new List<string>();
            try
            {
                using (FrmListOffline list = new FrmListOffline(conf, pc))
                {
                    list.Show();
                    // Starts true, so the assertion only passes once the callback has actually
                    // read btnDel.
                    bool deletable = true;
                    Detail(list, f =>
                    {
                        Screens.Call(f, "btnPrint_Click");
                        // btnDel is read right after printing, while the detail is still open.
                        deletable = Screens.Get<Button>(f, "btnDel").Enabled;
                        return false;
                    });
                    // A printed document can't be deleted.
                    Assert.False(deletable);

                    // The summary first shows its rows by payment form; rbDoklad then regroups
                    // them by document type, and each time the first row is read, giving the two
                    // strings checked at the end.
                    Screens.Answering(f =>
                    {
                        rows.Add(Row(Screens.Get<Panel>(f, "pnlList")));
                        Screens.Get<RadioButton>(f, "rbDoklad").Checked = true;
                        rows.Add(Row(Screens.Get<Panel>(f, "pnlList")));
                        return false;
                    }, () => Screens.Call(list, "btnSouhrny_Click"));
                }
                // Once the list is closed, the sale's printed column reads True and an HTML file
                // ending in P0042 contains the number.
                Assert.Equal("True", pc.oiDoklady.execSQL("SELECT printed FROM D WHERE ID=7")[0, 0]);
                Assert.Contains("P0042", File.ReadAllText(Directory.GetFiles(dir, "*P0042.html")[0]));
            }
            finally
            {
                // The databases are closed before the folder holding their files is deleted.
                pc.oiStatic.Dispose();
                pc.oiDoklady.Dispose();
                Directory.Delete(dir, true);
            }
            // The one sale's 200 and 242 appear under both groupings: as Hotově by payment and as
            // Prodejka by type.
            Assert.Equal(new[] { "Hotově 1 Kč 200,00 242,00", "Prodejka 1 Kč 200,00 242,00" }, rows);
        }

        /// <summary>The texts of the summary's first row.</summary>
        private static string Row(Panel list)
        {
            List<string> texts = new List<string>();
            foreach (Control c in list.Controls[0].Controls)
                texts.Add(c.Text);
            return string.Join(" ", texts);
        }
    }
}
