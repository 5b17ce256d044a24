using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>Document check (9) with its record, preparation (17) and the multi-document check
    /// (19), as FrmMain.slip(9) opens them.</summary>
    public class CheckTests : IClassFixture<ServerProcess>
    {
        private readonly ServerProcess server;

        public CheckTests(ServerProcess server)
        {
            this.server = server;
        }

        /// <summary>A value from the stand-in's databases, its static one (items, stock) attached.</summary>
        internal static object Data(ServerProcess server, string sql, params object[] values)
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "server-test-" + server.port, "static.db");
            return Screens.Server(server, "ATTACH '" + file + "' AS st; " + sql, values);
        }

        /// <summary>Answers a dialog with Yes, or OK (typing the code that a dialog of type 4 asks for).</summary>
        internal static bool Confirm(Form f)
        {
            if (Screens.Get<TextBox>(f, "tbWrite").Visible)
                Screens.Get<TextBox>(f, "tbWrite").Text = Screens.Get<Label>(f, "lbPattern").Text;
            Screens.Call(f, Screens.Get<Button>(f, "btnAno").Visible ? "btnAno_Click" : "btnOK_Click");
            return true;
        }

        /// <summary>A screen that has set its own result is left to close with it (else Answering
        /// closes it with Cancel).</summary>
        private static bool Closing(Form f)
        {
            return f.DialogResult != DialogResult.None;
        }

        /// <summary>Answers the screens of a document: item entry scans the given codes with their
        /// quantities and goes on to the summary, which finishes; dialogs are confirmed. Each form
        /// goes to other first, which returns true where it has answered it.</summary>
        internal static Func<Form, bool> Checker(List<string> seen, Func<Form, bool> other, params string[] scans)
        {
            Func<Form, bool> answer = null;
            answer = f =>
            {
                if (other != null && other(f))
                    return true;
                if (f is FrmDialog)
                    return Confirm(f);
                if (f is FrmPrintDialog)
                {
                    // Send without printing.
                    f.DialogResult = DialogResult.Yes;
                    return true;
                }
                if (f is FrmPriceChecker)
                {
                    seen.AddRange(Screens.Answering(answer, () =>
                    {
                        for (int i = 0; i < scans.Length; i += 2)
                        {
                            Screens.Enter(f, "tbEAN", scans[i]);
                            Screens.Enter(f, "tbNumber", scans[i + 1]);
                        }
                    }));
                    seen.AddRange(Screens.Answering(answer, () => Screens.Call(f, "btnNext_Click")));
                    return Closing(f);
                }
                if (f is FrmSlipSummary)
                {
                    seen.AddRange(Screens.Answering(answer, () => Screens.Call(f, "btnFinish_Click")));
                    return Closing(f);
                }
                return false;
            };
            return answer;
        }

        [Fact]
        public void CheckWithItsRecord_MarksTheDocumentChecked()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            using (FrmSlipHeader header = new FrmSlipHeader(conf, pc, 9))
            {
                header.Show();
                Screens.Enter(header, "tbText", "VY250099");
                Screens.Answering(f =>
                {
                    Screens.Get<CheckBox>(f, "chbCentre").Checked = true;
                    Screens.Get<ComboBox>(f, "cbCentre").SelectedIndex = 1;
                    Screens.Get<CheckBox>(f, "chbActivity").Checked = true;
                    Screens.Get<ComboBox>(f, "cbActivity").SelectedIndex = 1;
                    Screens.Get<CheckBox>(f, "cbText").Checked = true;
                    Screens.Get<TextBox>(f, "tbText").Text = "rampa 2";
                    Screens.Call(f, "btnFinish_Click");
                    return true;
                }, () => Screens.Call(header, "btnDetails_Click"));

                // One line short: the check can't be finished; then the whole document.
                List<string> seen = new List<string>();
                Screens.Answering(Checker(seen, null, "8594000100010", "10"), () => Screens.Call(header, "btnNext_Click"));
                Assert.Equal(new[] { "FrmDialog: Chybí 1 položek, doklad nelze dokončit." }, seen);
                Assert.Equal(0, Screens.Server(server, "SELECT Kontrola FROM Doklad WHERE Cislo='VY250099'"));
                Screens.Answering(Checker(seen, null, "8594000100010", "10", "VRT-8", "2"), () => Screens.Call(header, "btnNext_Click"));
                Assert.True(header.IsDisposed);
            }
            Assert.Equal(2, Screens.Server(server, "SELECT Kontrola FROM Doklad WHERE Cislo='VY250099'"));
            Assert.Equal("2 2 rampa 2", Screens.Server(server, "SELECT Str || ' ' || Cin || ' ' || Text FROM Doklad WHERE Typ=9 AND Stav=1"));

            // A checked document is shown as such and is not checked again.
            using (FrmSlipHeader header = new FrmSlipHeader(conf, pc, 9))
            {
                header.Show();
                Screens.Enter(header, "tbText", "VY250099");
                Assert.False(Screens.Get<Button>(header, "btnNext").Visible);
            }
        }

        [Fact]
        public void Preparation_RecordsTheDocumentsLines()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            using (FrmSlipHeader header = new FrmSlipHeader(conf, pc, 9))
            {
                header.Show();
                // "@" switches the check to preparation.
                Screens.Enter(header, "tbText", "@VY250099");
                Screens.Answering(Checker(new List<string>(), null, "8594000100010", "10", "VRT-8", "2"), () => Screens.Call(header, "btnNext_Click"));
            }

            Assert.Equal(12.0, Screens.Server(server, "SELECT sum(p.Mnozstvi) FROM DokladPol p JOIN Doklad d ON d.ID=p.RefAg " +
                "WHERE d.Typ=17 AND d.Stav=1 AND p.RadID IN (SELECT ID FROM DokladPol WHERE RefAg=1)"));
        }

        [Fact]
        public void MultiDocumentCheck_MarksEachDocumentChecked()
        {
            // Two issued documents besides VY250099 (which the check test checks).
            Screens.Server(server, "INSERT INTO Doklad (ID, Typ, Cislo, Datum, RefAD, Sklad, Stav) VALUES (50, 2, 'VY250100', '2025-12-31', 2, 1, 1), " +
                "(51, 2, 'VY250101', '2025-12-31', 1, 1, 1); INSERT INTO DokladPol (RefAg, RefSKz, Mnozstvi, Cena, SDPH, RelDPH) VALUES (50, 105, 3, 39.9, 0, 1), (51, 101, 20, 2.9, 0, 2)");
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            using (FrmKontrola f = new FrmKontrola(conf, pc))
            {
                f.Show();
                Screens.Enter(f, "tbSearch", "VY250100");
                Screens.Enter(f, "tbSearch", "VY250101");
                Screens.Answering(Checker(new List<string>(), null, "CHL-K", "3", "8594000100010", "20"), () => Screens.Call(f, "btnNext_Click"));
                Assert.True(f.IsDisposed);
            }

            Assert.Equal(2L, Screens.Server(server, "SELECT count(*) FROM Doklad WHERE Cislo IN ('VY250100', 'VY250101') AND Kontrola=2"));
        }
    }
}
