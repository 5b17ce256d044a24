using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace WelviVio.Tests
{
    public class DocumentTests : IClassFixture<ServerProcess>
    {
        private readonly ServerProcess server;
        private readonly Configuration conf;
        private readonly phCommSync pc;

        public DocumentTests(ServerProcess server)
        {
            this.server = server;
            pc = Screens.SignIn(server, out conf);
            // The finished document's number is confirmed in a dialog instead of a pause.
            conf.numberInterval = 0;
        }

        /// <summary>Goes through the screens that the first one opens: a header looks up the
        /// partner or document and goes on, item entry takes each code with its quantity and goes
        /// to the summary, which sends the document; FrmSerial and FrmPokladna are confirmed, every
        /// question answered yes. fill may enter more into a screen first, or give the action that
        /// goes on from it. Returns the document's number from the closing dialog, else what opened.</summary>
        internal static string Finish(Form first, string lookup, Func<Form, Action> fill, params string[] items)
        {
            List<string> opened = new List<string>();
            Func<Form, bool> answer = null;
            Action<Action> answered = a => opened.AddRange(Screens.Answering(answer, a));
            answer = f =>
            {
                Action next = fill == null ? null : fill(f);
                if (next == null && f is FrmSlipHeader && lookup != null)
                    answered(() => Screens.Enter(f, "tbText", lookup));
                if (next == null && f is FrmPriceChecker)
                    for (int i = 0; i < items.Length; i += 2)
                    {
                        answered(() => Screens.Enter(f, "tbEAN", items[i]));
                        answered(() => Screens.Enter(f, "tbNumber", items[i + 1]));
                    }
                string handler = f is FrmSlipHeader || f is FrmPriceChecker ? "btnNext_Click" : f is FrmSlipSummary || f is FrmPokladna ? "btnFinish_Click"
                    : f is FrmSerial ? "button3_Click" : null;
                if (next != null || handler != null)
                    answered(next ?? (() => Screens.Call(f, handler)));
                else
                    f.DialogResult = DialogResult.Yes;
                // A screen left open without a result (a refused step) is cancelled.
                return f.DialogResult != DialogResult.None;
            };
            answered(() => { first.ShowDialog(); first.Dispose(); });
            foreach (string o in opened)
                if (o.StartsWith("FrmDialog: Doklad č. "))
                    return o.Split(' ')[3];
            return string.Join(" | ", opened);
        }

        /// <summary>A value from the stand-in's databases: its own and the static one (stock, batches).</summary>
        internal static object Server(ServerProcess server, string sql, params object[] values)
        {
            List<object> v = new List<object>(values);
            v.Add(Path.Combine(server.data, "static.db"));
            return Screens.Server(server, "ATTACH @p" + values.Length + " AS st; " + sql, v.ToArray());
        }

        private object Server(string sql, params object[] values)
        {
            return Server(server, sql, values);
        }

        private string Lines(string number)
        {
            return (string)Server("SELECT group_concat(p.RefSKz || ' ' || p.Mnozstvi || ' ' || p.VCislo || ' ' || ifnull(date(p.Expirace), '-'), ', ') " +
                "FROM DokladPol p JOIN Doklad d ON d.ID=p.RefAg WHERE d.Cislo=@p0 AND d.Stav=1", number);
        }

        private double Stock(int item)
        {
            return (double)Server("SELECT Stav FROM SKzStav WHERE SKzID=@p0", item);
        }

        /// <summary>Types a quantity and a serial or batch number into FrmSerial.</summary>
        internal static void Batch(Form f, string qty, string serial)
        {
            KeyPressEventArgs enter = new KeyPressEventArgs('\r');
            ((FrmSerial)f).tbMJ.Text = qty;
            Screens.Call(f, "tbMJ_KeyPress", f, enter);
            Screens.Get<ComboBox>(f, "tbSN").Text = serial;
            Screens.Call(f, "tbSN_KeyPress", f, enter);
        }

        [Fact]
        public void Receipt_TakesAKnownBatchWithItsExpiryAndANewOneAsEntered()
        {
            string number = Finish(new FrmSlipHeader(conf, pc, 1), "87654326", f =>
            {
                if (!(f is FrmSerial))
                    return null;
                Batch(f, "3", "B2601");
                Batch(f, "2", "B2603");
                DateTimePicker exp = Screens.Get<DateTimePicker>(f, "dtpExpirace");
                exp.Value = new DateTime(2028, 3, 31);
                Screens.Call(f, "dtpExpirace_KeyPress", exp, new KeyPressEventArgs('\r'));
                return null;
            }, "BAR-B1", "5");

            Assert.Equal("103 3.0 B2601 2027-06-30, 103 2.0 B2603 2028-03-31", Lines(number));
            Assert.Equal(35, Stock(103));
            Assert.Equal("23.0 2.0 2028-03-31", Server("SELECT (SELECT StavVC FROM SKzVC WHERE RefAG=103 AND VCislo='B2601') || ' ' || StavVC || ' ' || date(DatExp) " +
                "FROM SKzVC WHERE RefAG=103 AND VCislo='B2603'"));
        }

        [Fact]
        public void Issue_LowersStock_ItsReturnRaisesIt()
        {
            string issue = Finish(new FrmSlipHeader(conf, pc, 2), "12345679", null, "VRT-8", "3");
            string back = Finish(new FrmSlipHeader(conf, pc, 2), "12345679", f =>
            {
                if (f is FrmSlipHeader)
                    Screens.Get<CheckBox>(f, "cbVratka").Checked = true;
                return null;
            }, "VRT-8", "1");

            Assert.Equal("102 3.0  -", Lines(issue));
            Assert.Equal("102 -1.0  -", Lines(back));
            Assert.Equal(38, Stock(102));
        }

        [Fact]
        public void Issue_InACurrencyPickedInTheHeaderDetail_IsStoredAtItsRate()
        {
            string number = Finish(new FrmSlipHeader(conf, pc, 2), null, f =>
            {
                if (f is FrmSlipHeader)
                    return () =>
                    {
                        Screens.Enter(f, "tbText", "12345679");
                        Screens.Call(f, "btnDetails_Click");
                        Screens.Call(f, "btnNext_Click");
                    };
                if (!(f is FrmSlipHeaderDetail))
                    return null;
                Screens.Get<CheckBox>(f, "cbForeign").CheckState = CheckState.Checked;
                Screens.Get<ComboBox>(f, "cboForeign").SelectedItem = "USD";
                return () => Screens.Call(f, "btnFinish_Click_1");
            }, "SRB-M6", "1");

            Assert.Equal("USD 23.0", Server("SELECT Mena || ' ' || Kurs FROM Doklad WHERE Cislo=@p0", number));
        }

        [Fact]
        public void Production_RaisesStockOfTheProduct()
        {
            string number = Finish(new FrmSlipHeader(conf, pc, 4), null, null, "CHL-K", "10");

            Assert.Equal("105 10.0  -", Lines(number));
            Assert.Equal(35, Stock(105));
        }

        [Fact]
        public void Transfer_MovesStockFromTheSourceToTheTargetStore()
        {
            double[] before = { Stock(101), Stock(201) };
            string number = Finish(new FrmSlipHeader(conf, pc, 5), null, null, "SRB-M6", "20");

            Assert.Equal("101 20.0  -", Lines(number));
            Assert.Equal(new[] { before[0] - 20, before[1] + 20 }, new[] { Stock(101), Stock(201) });
        }

        [Fact]
        public void IssueToInvoice_FindsTheInvoicesAndTakesTheInvoicesPrices()
        {
            double before = Stock(101);
            string amounts = "";
            string number = Finish(new FrmSlipHeader(conf, pc, 11), null, f =>
            {
                if (!(f is FrmSlipHeader))
                    return null;
                return () =>
                {
                    foreach (string invoice in new[] { "ZF250001", "FV250102", "FV250101" })
                    {
                        Screens.Enter(f, "tbText", invoice);
                        amounts += (Screens.Get<Label>(f, "lbPrice").Text + " / " + Screens.Get<Label>(f, "lbPriceVAT").Text + ", ").Replace('\u00a0', ' ');
                    }
                    Screens.Call(f, "btnNext_Click");
                };
            }, "SRB-M6", "10");

            Assert.Equal("500,00 / 605,00, 2 000,00 / 2 420,00, 1 000,00 / 1 210,00, ", amounts);
            Assert.Equal("101 10.0 2.9", Server("SELECT group_concat(p.RefSKz || ' ' || p.Mnozstvi || ' ' || p.Cena) FROM DokladPol p JOIN Doklad d ON d.ID=p.RefAg WHERE d.Cislo=@p0", number));
            Assert.Equal(before - 10, Stock(101));
        }
    }
}
