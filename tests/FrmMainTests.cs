using System;
using System.IO;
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
}
