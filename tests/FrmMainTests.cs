using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WelviVio.Tests
{
    public class FrmMainTests
    {
        [Fact]
        public void SavedSettingsAreReadBackAtTheNextStart()
        {
            string dir = Path.Combine(Path.GetTempPath(), "welvivio-conf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string cwd = Environment.CurrentDirectory;
            string exeConf = typeof(FrmMain).Assembly.Location.Replace(".exe", ".conf");
            try
            {
                Environment.CurrentDirectory = dir;
                Configuration conf = new Configuration { serverIP = "127.0.0.1", serverPort = 3799, enableOffline = true, lastOffline = true };
                conf.saveConf();

                Configuration read = FrmMain.loadSavedConf();
                Assert.Equal("127.0.0.1", read.serverIP);
                Assert.Equal(3799, read.serverPort);
                Assert.True(read.enableOffline && read.lastOffline);

                // Without the working folder's copy, the one beside the exe is read.
                File.Delete(Path.Combine(dir, "phm_conf.xml"));
                Assert.Equal(3799, FrmMain.loadSavedConf().serverPort);

                File.Delete(exeConf);
                Assert.Equal(3700, FrmMain.loadSavedConf().serverPort);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                File.Delete(exeConf);
                Directory.Delete(dir, true);
            }
        }
    }

    public class FrmMainMenuTests : IClassFixture<ServerProcess>
    {
        private readonly ServerProcess server;

        public FrmMainMenuTests(ServerProcess server)
        {
            this.server = server;
        }

        [Fact]
        public void EveryMenuEntryOpensItsScreen()
        {
            string dir = Path.Combine(Path.GetTempPath(), "menu" + Guid.NewGuid().ToString("N"));
            Configuration conf = new Configuration { serverIP = "127.0.0.1", serverPort = server.port, staticFile = Path.Combine(dir, "static.sdf"), dokladyFile = Path.Combine(dir, "doklady.sdf") };
            Directory.CreateDirectory(dir);
            phCommSync pc = new phCommSync(conf, 1);
            Assert.Equal(">>OK", pc.getResponse("LOGIN:0:novak:heslo"));
            Assert.True(conf.loadConf(pc, false));

            using (FrmMain main = new FrmMain())
            {
                BindingFlags priv = BindingFlags.NonPublic | BindingFlags.Instance;
                typeof(FrmMain).GetField("conf", priv).SetValue(main, conf);
                typeof(FrmMain).GetField("pc", priv).SetValue(main, pc);
                typeof(FrmMain).GetMethod("showState", priv).Invoke(main, null);
                Panel menu = (Panel)typeof(FrmMain).GetField("pnlMenu", priv).GetValue(main);

                // Each screen opened by an entry is noted and closed again.
                List<string> opened = new List<string>();
                Timer closer = new Timer { Interval = 400 };
                closer.Tick += delegate
                {
                    List<Form> forms = new List<Form>();
                    foreach (Form f in Application.OpenForms)
                        forms.Add(f);
                    foreach (Form f in forms)
                        if (!(f is FrmMain))
                        {
                            opened.Add(f.GetType().Name);
                            f.DialogResult = DialogResult.Cancel;
                            f.Close();
                        }
                };
                closer.Start();
                List<string> entries = new List<string>();
                foreach (Control c in menu.Controls)
                {
                    if (c.Text == "Konec" || c.Text == "Pracovat offline")
                        continue;
                    opened.Clear();
                    typeof(Button).GetMethod("OnClick", priv).Invoke(c, new object[] { EventArgs.Empty });
                    entries.Add(c.Text + ": " + (opened.Count > 0 ? opened[0] : "-"));
                }
                closer.Stop();
                Assert.All(entries, e => Assert.DoesNotContain(": -", e));
                Assert.Contains("Daňový doklad: FrmSlipHeader", entries);
                Assert.Contains("Kontrola zboží: FrmPriceChecker", entries);
                Assert.Contains("Synchronizace: FrmOffline", entries);
                Assert.Contains("Uživatelské nastavení: FrmUserSett", entries);
            }
        }
    }
}
