using System;
using System.Windows.Forms;
using Xunit;

namespace WelviVio.Tests
{
    public class OrderTests : IClassFixture<ServerProcess>
    {
        private readonly ServerProcess server;
        private readonly Configuration conf;
        private readonly phCommSync pc;

        public OrderTests(ServerProcess server)
        {
            this.server = server;
            pc = Screens.SignIn(server, out conf);
            conf.numberInterval = 0;
        }

        /// <summary>FrmOrders as the menu opens it, going on with one of its buttons.</summary>
        private string Orders(string button, string lookup, Func<Form, Action> fill, params string[] items)
        {
            return DocumentTests.Finish(new FrmOrders(conf, pc), lookup, f => f is FrmOrders
                ? () => Screens.Call(f, button == "btnOrderRecv" ? "btnChoose_Click" : "btnDealOrder_Click", Screens.Get<Button>(f, button), EventArgs.Empty)
                : fill == null ? null : fill(f), items);
        }

        private object Server(string sql, params object[] values)
        {
            return DocumentTests.Server(server, sql, values);
        }

        [Fact]
        public void NewOrder_IsStoredWithThePartnersPrices_AndIsFoundForFulfilment()
        {
            double stock = (double)Server("SELECT Stav FROM SKzStav WHERE SKzID=101");
            string number = Orders("btnOrderRecv", "12345679", null, "SRB-M6", "50", "VRT-8", "4");

            Assert.Equal("OP260001", number);
            Assert.Equal("3 1: 101 50.0 2.4, 102 4.0 89.0", Server("SELECT d.Typ || ' ' || d.RefAD || ': ' || group_concat(p.RefSKz || ' ' || p.Mnozstvi || ' ' || p.Cena, ', ') " +
                "FROM DokladPol p JOIN Doklad d ON d.ID=p.RefAg WHERE d.Cislo=@p0", number));
            Assert.Equal(stock, (double)Server("SELECT Stav FROM SKzStav WHERE SKzID=101"));

            // The issue on order finds it and offers it as open.
            string found = "";
            Orders("btnIssFromOrd", null, f => f is FrmSlipHeader ? () =>
            {
                Screens.Enter(f, "tbText", number);
                found = Screens.Get<Label>(f, "lbTypDokladu").Text + ", " + Screens.Get<Label>(f, "lbStav").Text;
                Screens.Call(f, "button3_Click");
            } : (Action)null);
            Assert.Equal("Objednávka přijatá č. OP260001, otevřená", found);
        }

        [Fact]
        public void Fulfilment_RecordsTheFulfilledQuantitiesAtTheOrdersPrices()
        {
            string number = Orders("btnIssFromOrd", "OP250010", f =>
            {
                if (f is FrmSerial)
                    DocumentTests.Batch(f, "5", "B2601");
                return null;
            }, "SRB-M6", "200", "BAR-B1", "5");

            Assert.Equal("200.0 5.0 1", Server("SELECT group_concat(Plneno, ' ') || ' ' || (SELECT Vyrizeno FROM Obj WHERE ID=1) FROM ObjPol WHERE RefAg=1"));
            Assert.Equal("300.0 25.0 15.0", Server("SELECT (SELECT Stav FROM SKzStav WHERE SKzID=101) || ' ' || (SELECT Stav FROM SKzStav WHERE SKzID=103) || ' ' || " +
                "(SELECT StavVC FROM SKzVC WHERE RefAG=103 AND VCislo='B2601')"));
            Assert.Equal("101 200.0 2.9, 103 5.0 199.0", Server("SELECT group_concat(p.RefSKz || ' ' || p.Mnozstvi || ' ' || p.Cena, ', ') FROM DokladPol p " +
                "JOIN Doklad d ON d.ID=p.RefAg WHERE d.Cislo=@p0", number));
        }
    }
}
