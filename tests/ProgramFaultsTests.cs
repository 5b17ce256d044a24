/*
 * Covers three set-up cases against a shared server process. FrmPriceChecker opened with type 2
 * and useBaliky shows only the package bar. An online FrmPrintDetail built with printerType 0
 * keeps its print button disabled. A FrmMain whose configured server does not answer at start
 * saves the right port through its settings dialog and ends up signed in online. Each test builds
 * its own Configuration and connection. The last one moves the process's current directory, then
 * restores it and deletes the written .conf file in finally.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace WelviVio.Tests
{
    public class ProgramFaultsTests : IClassFixture<ServerProcess>
    {
        private readonly ServerProcess server;

        public ProgramFaultsTests(ServerProcess server)
        {
            this.server = server;
        }

        [Fact]
        public void IssueWithPackages_ShowsThePackageBarAlone()
        {
            Configuration conf = new Configuration { useBaliky = true, ratio = new SizeF(1, 1) };
            // No login is made; only the panels' visibility after Show is checked.
            using (FrmPriceChecker f = new FrmPriceChecker(conf, new phCommSync(conf, 1), 2, "", -1, "", false, -1, -1))
            {
                f.Show();
                Assert.True(Screens.Get<Panel>(f, "pnlBalik").Visible);
                Assert.False(Screens.Get<Panel>(f, "pnlPrepravka").Visible);
            }
        }

        [Fact]
        public void OnlineReprint_WithoutPrinting_CanNotBeStarted()
        {
            Configuration conf = new Configuration { serverIP = "127.0.0.1", serverPort = server.port, ratio = new SizeF(1, 1) };
            phCommSync pc = new phCommSync(conf, 1);
            // The detail screen works on a signed-in session, so the login must answer >>OK first.
            Assert.Equal(">>OK", pc.getResponse("LOGIN:0:novak:heslo"));
            // printerType 0 is set after login and before the screen is built; with it, btnPrint
            // stays disabled.
            conf.printerType = 0;
            using (FrmPrintDetail f = new FrmPrintDetail(conf, pc, new printItem(2, 0, "VY250099", 1)))
            {
                Assert.Equal("VY250099", Screens.Get<Label>(f, "lbCisloDokladu").Text);
                Assert.False(Screens.Get<Button>(f, "btnPrint").Enabled);
            }
        }

        [Fact]
        public void ServerDownAtStart_SavedSettingsStartAgainWithTheirAddress()
        {
            string dir = Path.Combine(Path.GetTempPath(), "faults" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string cwd = Environment.CurrentDirectory;
            // The current directory is moved to the temp folder for the start and restored in
            // finally, even when an assertion fails.
            Environment.CurrentDirectory = dir;
            try
            {
                using (FrmMain main = new FrmMain())
                {
                    // No server answers on port 1, so start's first connection fails.
                    // enableOffline false and the empty password lead start through the dialogs
                    // listed below.
                    Configuration conf = new Configuration { serverIP = "127.0.0.1", serverPort = 1, enableOffline = false, password = "", staticFile = Path.Combine(dir, "static.sdf") };
                    conf.parent = main;
                    // start works from the private conf field, so it is replaced by reflection
                    // before start runs.
                    typeof(FrmMain).GetField("conf", Screens.Priv).SetValue(main, conf);
                    // The dialogs of the start: "Server neodpovídá", the password, the settings
                    // (the stand-in's port saved), the sign-in (left).
                    Screens.Answering(f =>
                    {
                        FrmSettings s = f as FrmSettings;
                        if (s == null)
                            return f.GetType() == typeof(Form) && (f.DialogResult = DialogResult.OK) == DialogResult.OK;
                        // The settings screen gets the live server's port and saves it.
                        Screens.Get<TextBox>(s, "tbPort").Text = server.port.ToString();
                        Screens.Call(s, "btnSave_Click_1");
                        return true;
                    }, () => typeof(FrmMain).GetMethod("start", Screens.Priv).Invoke(main, null));
                    // conf.server must now read serverIP and the saved port as ip:port, and the
                    // session must be online with payment forms and a warehouse loaded.
                    Assert.Equal("127.0.0.1:" + server.port, conf.server);
                    Assert.False(Screens.Get<phCommSync>(main, "pc").offline);
                    Assert.NotEmpty(conf.payMethods);
                    Assert.NotEqual("", conf.selectedSklad);
                }
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                // The settings are saved beside the program, as a .conf file named after its
                // assembly, so that file is removed too.
                File.Delete(typeof(FrmMain).Assembly.Location.Replace(".exe", ".conf"));
                Directory.Delete(dir, true);
            }
        }
    }
}
