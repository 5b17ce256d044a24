/*
 * Drives a type-18 slip through DocumentTests.Finish, typing amounts into tbCastka on FrmPokladna,
 * then reads the server for the stored lines and FA row 2's KcLikv.
 */
using System.Windows.Forms;
using Xunit;

namespace WelviVio.Tests
{
    public class CashTests : IClassFixture<ServerProcess>
    {
        private readonly ServerProcess server;

        public CashTests(ServerProcess server)
        {
            this.server = server;
        }

        [Fact]
        public void PartPayment_IsStoredAndLowersWhatIsLeftToPay_MoreThanLeftOrNothingIsRefused()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            conf.numberInterval = 0;
            bool refused = false;

            string number = DocumentTests.Finish(new FrmSlipHeader(conf, pc, 18), "FV250102", f =>
            {
                if (f is FrmPokladna)
                {
                    Screens.Get<TextBox>(f, "tbCastka").Text = "500";
                    refused = !Screens.Get<Button>(f, "btnFinish").Enabled;
                    Screens.Get<TextBox>(f, "tbCastka").Text = "";
                    // refused stays true only if Finish is disabled for both 500 and the empty
                    // amount.
                    refused &= !Screens.Get<Button>(f, "btnFinish").Enabled;
                    Screens.Get<TextBox>(f, "tbCastka").Text = "200";
                }
                return null;
            });

            Assert.True(refused);
            // Type, RefObj and the line total are joined, so this expects type 18, RefObj 2 and
            // lines summing to 200.
            Assert.Equal("18 2 200.0", Screens.Server(server, "SELECT d.Typ || ' ' || d.RefObj || ' ' || sum(p.Cena * p.Mnozstvi) FROM Doklad d " +
                "JOIN DokladPol p ON p.RefAg=d.ID WHERE d.Cislo=@p0", number));
            Assert.Equal(220.0, DocumentTests.Server(server, "SELECT KcLikv FROM FA WHERE ID=2"));
        }
    }
}
