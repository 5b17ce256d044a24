using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace WelviVio.Tests
{
    public class OfflineTests
    {
        [Fact]
        public void CashReceipt_IsQueuedInItsSeries_AndLowersWhatIsLeftToPay()
        {
            string dir = Path.Combine(Path.GetTempPath(), "off" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Configuration conf = new Configuration { numberInterval = 0 };
            phCommSync pc = new phCommSync(conf, 1) { offline = true };
            pc.oiStatic = new ODBCinterface(PrintScreenTests.Database(dir, "static.sdf", "static.sql", "INSERT INTO AD (ID, Firma, Jmeno) VALUES (1, 'Pekárna', 'Jan');" +
                "INSERT INTO FA (ID, Cislo, Datum, RelTpFak, RefAD, KcCelkemBez, KcCelkem, CmCelkem, KcLikv, CmLikv) VALUES (7, 'FA001', '2024-03-01', 1, 1, 413.22, 500, 0, 500, 0), " +
                "(8, 'FA002', '2024-03-01', 1, 1, 1204.13, 1457, 0, 1457, 0)"), false);
            pc.oiDoklady = new ODBCinterface(Path.Combine(dir, "doklady.sdf"), true);
            pc.oiDoklady.updSQL("INSERT INTO sCrady VALUES ('1','PP','0001','3','0','NULL')");
            try
            {
                Assert.Equal("PP0001", DocumentTests.Finish(new FrmSlipHeader(conf, pc, 18), "FA001", f =>
                {
                    if (f is FrmPokladna)
                        Screens.Get<TextBox>(f, "tbCastka").Text = "200";
                    return null;
                }));
                // An amount due equal to the box's initial text (1457) opens with Save enabled.
                bool enabled = false;
                DocumentTests.Finish(new FrmSlipHeader(conf, pc, 18), "FA002", f =>
                {
                    if (f is FrmPokladna)
                        enabled = Screens.Get<Button>(f, "btnFinish").Enabled;
                    return null;
                });
                Assert.True(enabled);
                using (FrmSlipHeader header = new FrmSlipHeader(conf, pc, 18))
                {
                    header.Show();
                    Screens.Enter(header, "tbText", "FA001");
                    Assert.Equal("300,00", Screens.Get<Label>(header, "lbStav").Text);

                    // In cyclic mode the paid receipt is cleared and Next waits for the next one;
                    // the series' counter grows by a digit (9999 gives 10000).
                    conf.cyclic = true;
                    pc.oiDoklady.updSQL("UPDATE sCrady SET Cislo='9999'");
                    Screens.Answering(f =>
                    {
                        Screens.Get<TextBox>(f, "tbCastka").Text = "100";
                        Screens.Answering(d => { d.DialogResult = DialogResult.Yes; return true; }, () => Screens.Call(f, "btnFinish_Click"));
                        return true;
                    }, () => Screens.Call(header, "btnNext_Click"));
                    Assert.Equal("10000", pc.oiDoklady.execSQL("SELECT Cislo FROM sCrady")[0, 0]);
                    Assert.Equal("1", pc.oiDoklady.execSQL("SELECT count(*) FROM D WHERE Cislo='PP9999'")[0, 0]);
                    Assert.False(Screens.Get<Button>(header, "btnNext").Visible);
                }
            }
            finally
            {
                pc.oiStatic.Dispose();
                pc.oiDoklady.Dispose();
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
