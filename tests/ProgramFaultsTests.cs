using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WelviVio.Tests
{
    public class ProgramFaultsTests : IClassFixture<ServerProcess>
    {
        const BindingFlags Priv = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly ServerProcess server;

        public ProgramFaultsTests(ServerProcess server)
        {
            this.server = server;
        }

        static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Priv).GetValue(o);
        }

        static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, Priv).Invoke(o, args);
        }

        [Fact]
        public void IssueWithPackages_ShowsThePackageBarAlone()
        {
            Configuration conf = new Configuration { useBaliky = true, ratio = new SizeF(1, 1) };
            using (FrmPriceChecker f = new FrmPriceChecker(conf, new phCommSync(conf, 1), 2, "", -1, "", false, -1, -1))
            {
                f.Show();
                Assert.True(Get<Panel>(f, "pnlBalik").Visible);
                Assert.False(Get<Panel>(f, "pnlPrepravka").Visible);
            }
        }

        [Fact]
        public void OfflineGoodsCheck_ShowsASerialItem_AndNoLocations()
        {
            string dir = Path.Combine(Path.GetTempPath(), "faults" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Configuration conf = new Configuration { ratio = new SizeF(1, 1) };
            phCommSync pc = new phCommSync(conf, 1) { offline = true };
            pc.oiStatic = new ODBCinterface(OfflineTests.StaticDatabase(dir, "static.sdf",
                "INSERT INTO SKz (ID, IDS, EAN, Nazev, MJ, RefSklad, RelDPHn, RelDPHp, RelSkTyp, RelSKzVC) VALUES (104, 'AKU-18', '8594000100041', 'Vrtačka AKU 18V', 'ks', 1, 2, 2, 1, 1);" +
                "INSERT INTO SKzStav VALUES (104, 3, 0);"), false);
            pc.oiDoklady = new ODBCinterface(Path.Combine(dir, "doklady.sdf"), true);
            using (FrmPriceChecker f = new FrmPriceChecker(conf, pc, -1, "", 0, "", false, -1, -1))
            {
                f.Show();
                Get<TextBox>(f, "tbEAN").Text = "AKU-18";
                Call(f, "tbEAN_KeyPress", null, new KeyPressEventArgs('\r'));
                Assert.Equal("Vrtačka AKU 18V", Get<TextBox>(f, "tbName").Text);
                // The locations come from the server only: nothing opens offline.
                Call(f, "llStock_Click", null, EventArgs.Empty);
            }
            pc.oiStatic.Dispose();
            pc.oiDoklady.Dispose();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void OnlineReprint_WithoutPrinting_CanNotBeStarted()
        {
            Configuration conf = new Configuration { serverIP = "127.0.0.1", serverPort = server.port, ratio = new SizeF(1, 1) };
            phCommSync pc = new phCommSync(conf, 1);
            Assert.Equal(">>OK", pc.getResponse("LOGIN:0:novak:heslo"));
            conf.printerType = 0;
            using (FrmPrintDetail f = new FrmPrintDetail(conf, pc, new printItem(2, 0, "VY250099", 1)))
            {
                Assert.Equal("VY250099", Get<Label>(f, "lbCisloDokladu").Text);
                Assert.False(Get<Button>(f, "btnPrint").Enabled);
            }
        }

        [Fact]
        public void ServerDownAtStart_SavedSettingsStartAgainWithTheirAddress()
        {
            string dir = Path.Combine(Path.GetTempPath(), "faults" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                using (FrmMain main = new FrmMain())
                {
                    Configuration conf = new Configuration { serverIP = "127.0.0.1", serverPort = 1, enableOffline = false, password = "", staticFile = Path.Combine(dir, "static.sdf") };
                    conf.parent = main;
                    typeof(FrmMain).GetField("conf", Priv).SetValue(main, conf);
                    // The dialogs of the start: "Server neodpovídá", the password, the settings
                    // (the stand-in's port saved), the sign-in (left).
                    Timer answer = new Timer { Interval = 300 };
                    answer.Tick += delegate
                    {
                        foreach (Form f in Application.OpenForms)
                        {
                            FrmSettings s = f as FrmSettings;
                            if (s != null)
                            {
                                Get<TextBox>(s, "tbPort").Text = server.port.ToString();
                                Call(s, "btnSave_Click_1", null, EventArgs.Empty);
                            }
                            else if (!(f is FrmMain))
                                f.DialogResult = f.GetType() == typeof(Form) ? DialogResult.OK : DialogResult.Cancel;
                            if (!(f is FrmMain))
                                break;
                        }
                    };
                    answer.Start();
                    Call(main, "start");
                    answer.Stop();
                    Assert.Equal("127.0.0.1:" + server.port, conf.server);
                    Assert.False(Get<phCommSync>(main, "pc").offline);
                    Assert.NotEmpty(conf.payMethods);
                    Assert.NotEqual("", conf.selectedSklad);
                }
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                File.Delete(typeof(FrmMain).Assembly.Location.Replace(".exe", ".conf"));
                Directory.Delete(dir, true);
            }
        }
    }
}
