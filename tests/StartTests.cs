using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace WelviVio.Tests
{
    public class StartTests : IClassFixture<ServerProcess>
    {
        private readonly ServerProcess server;

        public StartTests(ServerProcess server)
        {
            this.server = server;
        }

        /// <summary>Runs FrmMain's start as its Load does, answering the screens it opens.</summary>
        static List<string> Start(FrmMain main, Func<Form, bool> answer)
        {
            // start is private, so reflection calls it just as Load would, while the timer answers
            // the forms.
            return Screens.Answering(answer, () => typeof(FrmMain).GetMethod("start", Screens.Priv).Invoke(main, null));
        }

        /// <summary>Clicks a menu entry, answering the screens it opens.</summary>
        internal static List<string> Menu(FrmMain main, string entry, Func<Form, bool> answer)
        {
            // Entries are found by their visible text; a text that matches no control throws, so a
            // renamed entry fails the test instead of passing silently.
            foreach (Control c in Screens.Get<Panel>(main, "pnlMenu").Controls)
                if (c.Text == entry)
                    return Screens.Answering(answer, () => typeof(Button).GetMethod("OnClick", Screens.Priv).Invoke(c, new object[] { EventArgs.Empty }));
            throw new ArgumentException(entry);
        }

        /// <summary>Signs in on FrmLogin; false on another screen, or where the password is refused
        /// (its confirmation stays disabled).</summary>
        static bool SignIn(Form f, string user, string password)
        {
            if (!(f is FrmLogin))
                return false;
            Screens.Get<TextBox>(f, "tbName").Text = user;
            Screens.Get<TextBox>(f, "tbPass").Text = password;
            Screens.Call(f, "btnValidate_Click");
            // btnValidate_Click enables btnSave only for an accepted password, so a disabled
            // button here means the password was refused.
            if (!Screens.Get<Button>(f, "btnSave").Enabled)
                return false;
            // Any message box that saving raises is declined, so saving cannot stay blocked on it.
            Screens.Answering(m => false, () => Screens.Call(f, "btnSave_Click"));
            return true;
        }

        /// <summary>Runs body in a new working folder (given to body), where FrmMain reads its saved
        /// settings; then removes the folder and the settings saved beside the program.</summary>
        static void InWorkingFolder(Action<string> body)
        {
            string dir = Path.Combine(Path.GetTempPath(), "start" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string cwd = Environment.CurrentDirectory;
            try
            {
                // FrmMain.loadSavedConf reads from the current directory, which is why the
                // settings each test saves land in its own folder.
                Environment.CurrentDirectory = dir;
                body(dir);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                // Settings that loading or saving also writes beside the program are removed, so
                // no test inherits another's server address.
                File.Delete(typeof(FrmMain).Assembly.Location.Replace(".exe", ".conf"));
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void About_ShowsTheVersionAndTheServerInUse()
        {
            InWorkingFolder(dir =>
            {
                new Configuration { serverIP = "127.0.0.1", serverPort = server.port }.saveConf();
                using (FrmMain main = new FrmMain())
                {
                    // The sign-in is left, so the stand-in's session for this address stays signed out.
                    Start(main, f => false);
                    // Exactly one form is expected, and Answering reports a dialog as its type
                    // name followed by its text.
                    string about = Assert.Single(Screens.Answering(f => false, () => Screens.Call(main, "llAbout_Click")));
                    Assert.Contains("Verze: " + Screens.Get<Configuration>(main, "conf").version + Environment.NewLine, about);
                    Assert.Contains("Server: 127.0.0.1:" + server.port + Environment.NewLine, about);
                }
            });
        }

        [Fact]
        public void StartsOnlineWithTheServersSettings_SignsOut_AndStartsOfflineWhenTheServerIsDown()
        {
            InWorkingFolder(dir =>
            {
                new Configuration { serverIP = "127.0.0.1", serverPort = server.port, staticFile = Path.Combine(dir, "static.sdf"), dokladyFile = Path.Combine(dir, "doklady.sdf") }.saveConf();
                using (FrmMain main = new FrmMain())
                {
                    // The first try's wrong password is refused, the right one signs in.
                    int tries = 0;
                    bool refused = false;
                    // On the first form, tries goes from 0 to 1, the wrong password is tried and
                    // refused sets refused to true, and then the right password signs in. If the
                    // wrong one were accepted, the expression would be false and the form would be
                    // cancelled. Any later form goes straight to the right password.
                    Assert.Equal(new[] { "FrmLogin" }, Start(main, f => (tries++ > 0 || (refused = !SignIn(f, "novak", "wrong"))) && SignIn(f, "novak", "heslo")));
                    Assert.True(refused);
                    Configuration conf = Screens.Get<Configuration>(main, "conf");
                    Assert.Equal(3, conf.payMethods.Count);
                    Assert.Contains("HL", conf.selectedSklad);
                    Assert.Equal(0.21, conf.dph[2]);
                    Assert.Equal("novak", Screens.Get<Label>(main, "lbUser").Text);
                    Assert.All(Screens.Get<List<Button>>(main, "onlineOnly"), b => Assert.True(b.Enabled));
                    List<string> entries = new List<string>();
                    foreach (Control c in Screens.Get<Panel>(main, "pnlMenu").Controls)
                        entries.Add(c.Text);
                    // Every other entry must open at least one form, which is cancelled at once.
                    // The sign-in and synchronisation entries are exercised below instead.
                    foreach (string entry in entries)
                        if (entry != "Konec" && entry != "Pracovat offline" && entry != "Přihlášení" && entry != "Synchronizace")
                            Assert.True(Menu(main, entry, f => false).Count > 0, entry + " opens nothing");

                    // Sign-out: the entry forgets the user and asks for a sign-in; left, nobody is signed in.
                    Assert.Equal(new[] { "FrmLogin" }, Menu(main, "Přihlášení", f => false));
                    Assert.Equal("nepřihlášen", Screens.Get<Label>(main, "lbUser").Text);
                    Menu(main, "Přihlášení", f => SignIn(f, "admin", "1234"));
                    Assert.Equal("admin", conf.selectedUser);

                    // The local databases for offline work come with the complete synchronisation.
                    Assert.Equal(new[] { "FrmOffline" }, Menu(main, "Synchronizace", f => { Screens.Call(f, "btnCommUpdateAll_Click"); return false; }));
                    // Releases the local databases that the synchronisation created in the working
                    // folder before that folder is removed.
                    Screens.Get<phCommSync>(main, "pc").oiStatic.Dispose();
                    Screens.Get<phCommSync>(main, "pc").oiDoklady.Dispose();
                }

                // The server is down: the saved settings point where nothing listens.
                Configuration saved = FrmMain.loadSavedConf();
                // The complete synchronisation left offline work enabled in the saved settings.
                Assert.True(saved.enableOffline);
                // Port 0 yields a free port; once the listener stops, nothing listens there, so
                // the connection is refused.
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                saved.serverPort = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                saved.saveConf();
                using (FrmMain main = new FrmMain())
                {
                    // The single question, whether to work offline, is answered Yes.
                    List<string> opened = Start(main, f => { f.DialogResult = DialogResult.Yes; return true; });
                    Assert.EndsWith("neodpovídá. Pracovat offline?", Assert.Single(opened));
                    Configuration conf = Screens.Get<Configuration>(main, "conf");
                    // Offline, the payment methods and warehouse still come from the local
                    // databases, while every online-only button stays disabled.
                    Assert.True(Screens.Get<phCommSync>(main, "pc").offline);
                    Assert.Equal(3, conf.payMethods.Count);
                    Assert.Contains("HL", conf.selectedSklad);
                    Assert.StartsWith("OFFLINE", Screens.Get<Label>(main, "lbUser").Text);
                    Assert.All(Screens.Get<List<Button>>(main, "onlineOnly"), b => Assert.False(b.Enabled));
                    Screens.Get<phCommSync>(main, "pc").oiStatic.Dispose();
                    Screens.Get<phCommSync>(main, "pc").oiDoklady.Dispose();
                }
            });
        }
    }
}
