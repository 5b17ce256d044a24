using System;
using System.IO;
using Xunit;

namespace WelviVio.Tests
{
    public class FrmMainTests
    {
        [Fact]
        public void SavedSettingsAreReadFromTheWorkingFolderFirst_ThenBesideTheProgram_ElseDefaults()
        {
            string dir = Path.Combine(Path.GetTempPath(), "welvivio-conf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string cwd = Environment.CurrentDirectory;
            string exeConf = typeof(FrmMain).Assembly.Location.Replace(".exe", ".conf");
            try
            {
                Environment.CurrentDirectory = dir;
                new Configuration { serverPort = 3799 }.saveConf();
                File.WriteAllText(exeConf, File.ReadAllText(exeConf).Replace("<serverPort>3799<", "<serverPort>3798<"));
                Assert.Equal(3799, FrmMain.loadSavedConf().serverPort);
                File.Delete(Path.Combine(dir, "phm_conf.xml"));
                Assert.Equal(3798, FrmMain.loadSavedConf().serverPort);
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
}
