/*
 * Runs sale scenarios against a shared server process, both online and on local databases filled
 * by a full offline synchronisation. The goods check shows price and stock and picks a batch. An
 * EAN change is refused when another item already uses the code. An online sale is stored with its
 * payment form, discount and text. An offline cash sale registered with a local EET service keeps
 * its codes, lowers the local stock and is printed to HTML. Offline wraps a body in the
 * synchronisation, the offline flag and clean-up, while modal screens are driven through
 * Screens.Answering callbacks.
 */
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

        /// <summary>Runs body offline on the local databases of a complete synchronisation in a new
        /// folder (given to body), then closes them and removes the folder.</summary>
        internal static void Offline(Configuration conf, phCommSync pc, Action<string> body)
        {
            // Each call gets its own folder for the synchronised static and doklady files, so runs
            // never share local data.
            string dir = Path.Combine(Path.GetTempPath(), "offline" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // The file paths and the offline flag are set before btnCommUpdateAll_Click, so
                // the synchronisation fills these files and body already runs offline.
                conf.staticFile = Path.Combine(dir, "static.sdf");
                conf.dokladyFile = Path.Combine(dir, "doklady.sdf");
                pc.offline = true;
                using (FrmOffline sync = new FrmOffline(conf, pc))
                    Screens.Call(sync, "btnCommUpdateAll_Click");
                body(dir);
            }
            finally
            {
                // The null-conditional calls let clean-up proceed when a local interface was never
                // created.
                pc.oiStatic?.Dispose();
                pc.oiDoklady?.Dispose();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void GoodsCheckShowsPriceAndStock_OnlineAndOffline_ItsSearchPicksABatch()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            using (FrmPriceChecker f = new FrmPriceChecker(conf, pc, -1, "", 0, "", false, -1, -1))
            {
                f.Show();
                Screens.Enter(f, "tbEAN", "SRB-M6");
                // data.sql: item 101, base price 2.90 without VAT (21 %), 500 in stock of which 20 reserved.
                Assert.Equal("Šroub M6x40", Screens.Get<TextBox>(f, "tbName").Text);
                // 2.90 × 1.21 = 3.509, shown as 3,51; the stock 480 is 500 less the 20 reserved.
                Assert.Equal("2,90", Screens.Get<LinkLabel>(f, "lbPrice").Text);
                Assert.Equal("3,51", Screens.Get<LinkLabel>(f, "lbPriceVAT").Text);
                Assert.Equal("480", Screens.Get<LinkLabel>(f, "llStock").Text);
            }

            Offline(conf, pc, dir =>
            {
                // Offline the local database answers: a serial-numbered item (104, three in stock).
                using (FrmPriceChecker f = new FrmPriceChecker(conf, pc, -1, "", 0, "", false, -1, -1))
                {
                    f.Show();
                    Screens.Enter(f, "tbEAN", "AKU-18");
                    Assert.Equal("Vrtačka AKU 18V", Screens.Get<TextBox>(f, "tbName").Text);
                    Assert.Equal("V.č.", Screens.Get<LinkLabel>(f, "llSNcapt").Text);
                    // The expected price is formatted by conf itself, so the check follows
                    // whatever number format conf uses.
                    Assert.Equal(conf.formatNumber(3490, true, 2), Screens.Get<LinkLabel>(f, "lbPrice").Text);
                    Assert.Equal("3", Screens.Get<LinkLabel>(f, "llStock").Text);
                    // The locations come from the server only: offline, a tap on the stock opens nothing.
                    Assert.Empty(Screens.Answering(s => false, () => Screens.Call(f, "llStock_Click")));

                    // An item with batches (103): the search lists those in stock; a tap picks one.
                    Screens.Enter(f, "tbEAN", "BAR-B1");
                    // rows collects serial, count and expiry of the first two batches and then the
                    // third link's Tag. The expected text ends after the second entry, so that Tag
                    // must be empty or null.
                    string rows = "", picked = null;
                    // Answering returns the type names of the screens it met, so exactly one
                    // FrmListSerials must open.
                    Assert.Equal(new[] { "FrmListSerials" }, Screens.Answering(s =>
                    {
                        for (int i = 0; i < 2; i++)
                            rows += Screens.Get<LinkLabel[]>(s, "llsSerial")[i].Text + " " + Screens.Get<Label[]>(s, "lbsNumber")[i].Text + " " + Screens.Get<Label[]>(s, "lbsExpiry")[i].Text + "; ";
                        rows += Screens.Get<LinkLabel[]>(s, "llsSerial")[2].Tag;
                        // Clicking the second link picks B2602, which is then read from the list
                        // screen's serial field.
                        Screens.Call(s, "llSerial_Click", Screens.Get<LinkLabel[]>(s, "llsSerial")[1], EventArgs.Empty);
                        picked = Screens.Get<string>(s, "serial");
                        return picked != "";
                    }, () => Screens.Call(f, "llSNcapt_Click")));
                    Assert.Equal("B2601 20 exp. 30.6.2027; B2602 10 exp. 31.12.2027; ", rows);
                    Assert.Equal("B2602", picked);
                }
            });
        }

        [Fact]
        public void OfflineCashSale_IsQueuedWithItsEetCodes_LowersTheLocalStock_AndIsPrintedAsHtml()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            string url;
            using (EetTests.Service(out url))
                Offline(conf, pc, dir =>
                {
                    // The stock as the goods check shows it from the local database.
                    Func<string> stock = () =>
                    {
                        // A new goods check is built on every call so the stock is read afresh
                        // from the local database.
                        using (FrmPriceChecker f = new FrmPriceChecker(conf, pc, -1, "", 0, "", false, -1, -1))
                        {
                            f.Show();
                            Screens.Enter(f, "tbEAN", "CHL-K");
                            return Screens.Get<LinkLabel>(f, "llStock").Text;
                        }
                    };
                    string before = stock();
                    // Printing offline writes HTML files.
                    conf.typMobilni = 2;
                    conf.folderHTML = dir;
                    conf.eetUrlTest = url;
                    conf.numberInterval = 0;
                    // Finish takes the header, the text 12345679, this callback and item CHL-K
                    // with quantity 2, and returns the new document's number. The callback returns
                    // an action for the print dialog and FrmEET, and returns null after setting
                    // FrmSlipSummary's fields directly.
                    string number = DocumentTests.Finish(new FrmSlipHeader(conf, pc, 0), "12345679", f =>
                    {
                        if (f is FrmPrintDialog)
                            return () => f.DialogResult = DialogResult.Retry;
                        // The registration runs from the screen's own timer, which closes it when done.
                        if (f is FrmEET)
                            return () =>
                            {
                                // Waits up to 300 × 100 ms, about 30 seconds, pumping messages so
                                // the screen's timer can run and set DialogResult.
                                for (int i = 0; i < 300 && f.DialogResult == DialogResult.None; i++)
                                {
                                    Application.DoEvents();
                                    System.Threading.Thread.Sleep(100);
                                }
                            };
                        if (f is FrmSlipSummary)
                        {
                            // A receipt (Prodejka) paid in cash.
                            Screens.Get<ComboBox>(f, "cbTypDokladu").SelectedIndex = 0;
                            ComboBox pay = Screens.Get<ComboBox>(f, "cbPayMethod");
                            foreach (payMethod m in pay.Items)
                                if (m.id == 1)
                                    pay.SelectedItem = m;
                        }
                        return null;
                    }, "CHL-K", "2");

                    // One line; the partner, the cash payment and the codes of the registration.
                    string[,] d = pc.oiDoklady.execSQL("SELECT d.TypDanoveho, d.RefAD, d.RelForUh, p.RefSKz, p.Mnozstvi, d.FIK, d.BKP FROM D d JOIN Dpol p ON p.RefAg=d.ID WHERE d.Cislo=@p0", number);
                    // Expected: one row, TypDanoveho 0, RefAD 1, RelForUh 1, item 105 and quantity
                    // 2.
                    Assert.Equal("1: 0 1 1 105 2", d.GetLength(0) + ": " + d[0, 0] + " " + d[0, 1] + " " + d[0, 2] + " " + d[0, 3] + " " + d[0, 4]);
                    // FIK must end in a dash and two lower-case hex digits, BKP must be five
                    // dash-separated groups of eight upper-case hex digits, and the FIK must
                    // appear in the sale's HTML file.
                    Assert.Matches("-[0-9a-f]{2}$", d[0, 5]);
                    Assert.Matches("^([0-9A-F]{8}-){4}[0-9A-F]{8}$", d[0, 6]);
                    Assert.Contains(d[0, 5], File.ReadAllText(Directory.GetFiles(dir, "*" + number + ".html")[0]));
                    // Both stock readings are parsed with conf's number format, and the second
                    // must be exactly 2 lower.
                    Assert.Equal(conf.parseDouble(before) - 2, conf.parseDouble(stock()));
                });
        }

        [Fact]
        public void GoodsCheckChangesAnItemsEan_AnotherItemsEanIsRefused()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            using (FrmPriceChecker f = new FrmPriceChecker(conf, pc, -1, "", 0, "", false, -1, -1))
            {
                f.Show();
                Screens.Enter(f, "tbEAN", "KNI-S");
                // llEAN_Click opens the change panel for the item just found.
                Screens.Call(f, "llEAN_Click");
                // 8594000100010 is item 101's EAN.
                Screens.Enter(f, "tbNewValue", "8594000100010");
                // Item 101 already uses this EAN, so the panel stays open and the change is
                // refused.
                Assert.True(Screens.Get<Panel>(f, "pnlChange").Visible);
                Screens.Enter(f, "tbNewValue", "8594000199999");
                // An unused EAN closes the panel: the change is taken.
                Assert.False(Screens.Get<Panel>(f, "pnlChange").Visible);

                Screens.Enter(f, "tbEAN", "8594000199999");
                Assert.Equal("Kniha Skladník", Screens.Get<TextBox>(f, "tbName").Text);
                Screens.Enter(f, "tbEAN", "8594000100065");
                // After the change, 8594000100065 does not lead to this item.
                Assert.NotEqual("Kniha Skladník", Screens.Get<TextBox>(f, "tbName").Text);
            }
        }

        [Fact]
        public void OnlineSaleIsStoredWithItsPaymentFormAndDiscount()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            string done = "";
            Func<Form, bool> answer = null;
            // A modal screen opened from a handler is answered by a timer of its own.
            Action<Form, string> click = (f, handler) => Screens.Answering(answer, () => Screens.Call(f, handler));
            // answer is declared null first so click can capture it, and answer calls click itself
            // for screens opened from within a handled screen.
            answer = f =>
            {
                if (f is FrmPriceChecker)
                {
                    Screens.Enter(f, "tbEAN", "CHL-K");
                    Screens.Enter(f, "tbNumber", "2");
                    click(f, "btnNext_Click");
                }
                else if (f is FrmSlipSummary)
                {
                    // A receipt (Prodejka) paid by card instead of the partner's invoice by transfer.
                    Screens.Get<ComboBox>(f, "cbTypDokladu").SelectedIndex = 0;
                    ComboBox pay = Screens.Get<ComboBox>(f, "cbPayMethod");
                    foreach (payMethod m in pay.Items)
                        if (m.id == 3)
                            pay.SelectedItem = m;
                    click(f, "btnClear_Click");
                    click(f, "btnFinish_Click");
                    // After finishing, lbHlaska holds the import message; its third word is the
                    // document number.
                    done = Screens.Get<Label>(f, "lbHlaska").Text;
                }
                else if (f is FrmSlipHeaderDetail)
                {
                    Screens.Get<CheckBox>(f, "cbText").CheckState = CheckState.Checked;
                    Screens.Get<TextBox>(f, "tbText").Text = "Predem";
                    Screens.Call(f, "btnFinish_Click_1");
                }
                else if (f is FrmNote)
                {
                    Screens.Get<CheckBox>(f, "cbSlevaDoklad").Checked = true;
                    Screens.Get<TextBox>(f, "tbSlevaDoklad").Text = "10";
                    Screens.Call(f, "btnFinish_Click_1");
                }
                else
                    f.DialogResult = DialogResult.Yes;
                return true;
            };
            using (FrmSlipHeader header = new FrmSlipHeader(conf, pc, 0))
            {
                header.Show();
                // A text entered in "Detaily" before the partner is chosen stays with the document.
                click(header, "btnDetails_Click");
                Screens.Enter(header, "tbText", "12345679");
                click(header, "btnNext_Click");
            }
            Assert.EndsWith("byl v pořádku importován", done);
            string number = done.Split(' ')[2];
            // Expected: RefAD 1, FormUh 3 as picked in the summary, SlevaDoklad 10.0 from FrmNote,
            // Podtyp 0 and the detail text Predem.
            Assert.Equal("1/3/10.0/0/Predem", Screens.Server(server, "SELECT RefAD || '/' || FormUh || '/' || SlevaDoklad || '/' || Podtyp || '/' || Text FROM Doklad WHERE Typ=0 AND Cislo=@p0", number));
            // The document has a single line, item 105 × 2.0.
            Assert.Equal("105x2.0", Screens.Server(server, "SELECT group_concat(RefSKz || 'x' || Mnozstvi) FROM DokladPol WHERE RefAg=(SELECT ID FROM Doklad WHERE Cislo=@p0)", number));
        }
    }
}
