using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WelviVio.Tests
{
    public class SettingsTests
    {
        /// <summary>The system settings' password box (FrmMain.askPassword).</summary>
        static bool Password(Form f, string password)
        {
            f.Controls.OfType<TextBox>().Single().Text = password;
            f.DialogResult = DialogResult.OK;
            return true;
        }

        [Fact]
        public void SystemSettingsRefuseABadPortAndSaveAGoodOne_UserSettingsAreSaved()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sett" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string cwd = Environment.CurrentDirectory;
            string exeConf = typeof(FrmMain).Assembly.Location.Replace(".exe", ".conf");
            try
            {
                Environment.CurrentDirectory = dir;
                new Configuration().saveConf();
                using (FrmMain main = new FrmMain())
                {
                    // The menu as FrmMain's Load shows it before the start.
                    typeof(FrmMain).GetMethod("showState", Screens.Priv).Invoke(main, null);
                    // They open only with the settings' password (0000 unless the server's settings say otherwise).
                    Assert.Equal(new[] { "Form" }, StartTests.Menu(main, "Systémové nastavení", f => Password(f, "1")));

                    List<string> opened = StartTests.Menu(main, "Systémové nastavení", f =>
                    {
                        if (!(f is FrmSettings))
                            return Password(f, "0000");
                        Screens.Get<TextBox>(f, "tbPort").Text = "70000";
                        Assert.Equal(new[] { "MessageBoxForm" }, Screens.Answering(m => false, () => Screens.Call(f, "btnSave_Click_1")));
                        Assert.Equal(3700, FrmMain.loadSavedConf().serverPort);
                        Screens.Get<TextBox>(f, "tbPort").Text = "3800";
                        Screens.Call(f, "btnSave_Click_1");
                        return true;
                    });
                    Assert.Equal(new[] { "Form", "FrmSettings" }, opened);
                    Assert.Equal(3800, FrmMain.loadSavedConf().serverPort);

                    Assert.False(FrmMain.loadSavedConf().noDialog);
                    StartTests.Menu(main, "Uživatelské nastavení", f =>
                    {
                        Screens.Get<CheckBox>(f, "cbNoDialog").Checked = true;
                        Screens.Call(f, "btnSave_Click");
                        return true;
                    });
                    Assert.True(FrmMain.loadSavedConf().noDialog);
                }
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                File.Delete(exeConf);
                Directory.Delete(dir, true);
            }
        }
    }

    public class UpdateTests
    {
        const string Child = "WELVIVIO_UPDATE_PORT";

        /// <summary>An accepted update ends the process (Process.Kill after starting the update tool),
        /// so the update runs in a second test runner, against a stand-in that offers version 5.4.6
        /// with a new program and an update tool in its data folder.</summary>
        [Fact]
        public void AcceptedUpdateWritesTheServedProgramAndTool()
        {
            if (Environment.GetEnvironmentVariable(Child) != null)
            {
                // The child: FrmMain.goOnline's first step. The newer version in the reply asks for the
                // update ("Aktualizace systému": "Ano"); where starting the tool fails, the question of
                // the version check that follows is declined, which ends the process as well.
                Configuration conf = new Configuration { serverIP = "127.0.0.1", serverPort = int.Parse(Environment.GetEnvironmentVariable(Child)) };
                Screens.Answering(f => { f.DialogResult = DialogResult.Yes; return f is FrmDialog; }, () => conf.performUpdate(new phCommSync(conf, 1), false, false));
                return;
            }
            string bin = Path.GetDirectoryName(typeof(FrmMain).Assembly.Location);
            byte[] program = File.ReadAllBytes(typeof(FrmMain).Assembly.Location);
            byte[] tool = Enumerable.Range(0, 256).Select(b => (byte)b).ToArray();
            using (ServerProcess server = new ServerProcess("-version 5.4.6"))
                try
                {
                    File.WriteAllBytes(Path.Combine(server.data, "WelviVio.exe"), program);
                    File.WriteAllBytes(Path.Combine(server.data, "updTool.exe"), tool);
                    ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Environment.GetCommandLineArgs()[0] + "\" \"" + typeof(UpdateTests).Assembly.Location +
                        "\" -noshadow -method WelviVio.Tests.UpdateTests.AcceptedUpdateWritesTheServedProgramAndTool") { UseShellExecute = false, RedirectStandardOutput = true };
                    psi.EnvironmentVariables[Child] = server.port.ToString();
                    using (Process child = Process.Start(psi))
                    {
                        child.StandardOutput.ReadToEnd();
                        Assert.True(child.WaitForExit(120000));
                    }
                    Assert.Equal(program, File.ReadAllBytes(Path.Combine(bin, "WelviVio.exe.new")));
                    Assert.Equal(tool, File.ReadAllBytes(Path.Combine(bin, "updTool.exe")));
                    // The stand-in has no XT library, so none is written.
                    Assert.False(File.Exists(Path.Combine(bin, "zp_sdk.dll")));
                }
                finally
                {
                    File.Delete(Path.Combine(bin, "WelviVio.exe.new"));
                    File.Delete(Path.Combine(bin, "updTool.exe"));
                }
        }
    }
}
