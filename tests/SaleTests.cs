using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace WelviVio.Tests
{
    public class SaleTests : IClassFixture<ServerProcess>
    {
        private readonly ServerProcess server;

        public SaleTests(ServerProcess server)
        {
            this.server = server;
        }

        [Fact]
        public void GoodsCheckShowsPriceAndStock_OnlineAndOfflineForASerialNumberedItem()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            using (FrmPriceChecker f = new FrmPriceChecker(conf, pc, -1, "", 0, "", false, -1, -1))
            {
                f.Show();
                Screens.Enter(f, "tbEAN", "VRT-8");
                // data.sql: item 102, base price 89 without VAT (21 %), 40 in stock.
                Assert.Equal("Vrták do betonu 8 mm", Screens.Get<TextBox>(f, "tbName").Text);
                Assert.Equal("89,00", Screens.Get<LinkLabel>(f, "lbPrice").Text);
                Assert.Equal("107,69", Screens.Get<LinkLabel>(f, "lbPriceVAT").Text);
                Assert.Equal("40", Screens.Get<LinkLabel>(f, "llStock").Text);
            }

            string dir = Path.Combine(Path.GetTempPath(), "check" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                conf.staticFile = Path.Combine(dir, "static.sdf");
                conf.dokladyFile = Path.Combine(dir, "doklady.sdf");
                pc.offline = true;
                using (FrmOffline sync = new FrmOffline(conf, pc))
                    Screens.Call(sync, "btnCommUpdateAll_Click");
                // Issue 14 item 2: a serial-numbered item (104, three serial numbers in stock).
                using (FrmPriceChecker f = new FrmPriceChecker(conf, pc, -1, "", 0, "", false, -1, -1))
                {
                    f.Show();
                    Screens.Enter(f, "tbEAN", "AKU-18");
                    Assert.Equal("Vrtačka AKU 18V", Screens.Get<TextBox>(f, "tbName").Text);
                    Assert.Equal("V.č.", Screens.Get<LinkLabel>(f, "llSNcapt").Text);
                    Assert.Equal(conf.formatNumber(3490, true, 2), Screens.Get<LinkLabel>(f, "lbPrice").Text);
                    Assert.Equal("3", Screens.Get<LinkLabel>(f, "llStock").Text);
                }
            }
            finally
            {
                pc.oiStatic?.Dispose();
                pc.oiDoklady?.Dispose();
                Directory.Delete(dir, true);
            }
        }
    }
}
