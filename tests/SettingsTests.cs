using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WelviVio.Tests
{
    public class SettingsTests
    {
        static List<string> Menu(FrmMain main, string entry, Func<Form, bool> answer)
        {
            foreach (Control c in Screens.Get<Panel>(main, "pnlMenu").Controls)
                if (c.Text == entry)
                    return Screens.Answering(answer, () => typeof(Button).GetMethod("OnClick", Screens.Priv).Invoke(c, new object[] { EventArgs.Empty }));
            throw new ArgumentException(entry);
        }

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
                    Assert.Equal(new[] { "Form" }, Menu(main, "Systémové nastavení", f => Password(f, "1")));

                    List<string> opened = Menu(main, "Systémové nastavení", f =>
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
                    Menu(main, "Uživatelské nastavení", f =>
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
}
