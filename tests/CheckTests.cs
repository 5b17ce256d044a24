using System;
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

        /// <summary>Answers a dialog with Yes, or OK (typing the code that a dialog of type 4 asks for).</summary>
        internal static bool Confirm(Form f)
        {
            if (Screens.Get<TextBox>(f, "tbWrite").Visible)
                Screens.Get<TextBox>(f, "tbWrite").Text = Screens.Get<Label>(f, "lbPattern").Text;
            Screens.Call(f, Screens.Get<Button>(f, "btnAno").Visible ? "btnAno_Click" : "btnOK_Click");
            return true;
        }

        [Fact]
        public void CheckWithItsRecord_MarksTheDocumentChecked()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            // One line short: the check can't be finished.
            Assert.Contains("FrmDialog: Chybí 1 položek, doklad nelze dokončit.", DocumentTests.Finish(new FrmSlipHeader(conf, pc, 9), "VY250099", null, "8594000100010", "10"));
            Assert.Equal(0, Screens.Server(server, "SELECT Kontrola FROM Doklad WHERE Cislo='VY250099'"));

            // The whole document, with the check's own record.
            DocumentTests.Finish(new FrmSlipHeader(conf, pc, 9), null, f =>
            {
                if (f is FrmSlipHeader)
                    return () =>
                    {
                        Screens.Enter(f, "tbText", "VY250099");
                        Screens.Call(f, "btnDetails_Click");
                        Screens.Call(f, "btnNext_Click");
                    };
                if (!(f is FrmCheckerDetail))
                    return null;
                return () =>
                {
                    Screens.Get<CheckBox>(f, "chbCentre").Checked = true;
                    Screens.Get<ComboBox>(f, "cbCentre").SelectedIndex = 1;
                    Screens.Get<CheckBox>(f, "chbActivity").Checked = true;
                    Screens.Get<ComboBox>(f, "cbActivity").SelectedIndex = 1;
                    Screens.Get<CheckBox>(f, "cbText").Checked = true;
                    Screens.Get<TextBox>(f, "tbText").Text = "rampa 2";
                    Screens.Call(f, "btnFinish_Click");
                };
            }, "8594000100010", "10", "VRT-8", "2");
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
            // "@" switches the check to preparation.
            DocumentTests.Finish(new FrmSlipHeader(conf, pc, 9), "@VY250099", null, "8594000100010", "10", "VRT-8", "2");

            Assert.Equal(12.0, Screens.Server(server, "SELECT sum(p.Mnozstvi) FROM DokladPol p JOIN Doklad d ON d.ID=p.RefAg " +
                "WHERE d.Typ=17 AND d.Stav=1 AND p.RadID IN (SELECT ID FROM DokladPol WHERE RefAg=1)"));
        }

        [Fact]
        public void MultiDocumentCheck_MarksEachDocumentByItsOwnLines()
        {
            // Three issued documents besides VY250099 (which the check test checks).
            Screens.Server(server, "INSERT INTO Doklad (ID, Typ, Cislo, Datum, RefAD, Sklad, Stav) VALUES (50, 2, 'VY250100', '2025-12-31', 2, 1, 1), " +
                "(51, 2, 'VY250101', '2025-12-31', 1, 1, 1), (52, 2, 'VY250102', '2025-12-31', 1, 1, 1); " +
                "INSERT INTO DokladPol (RefAg, RefSKz, Mnozstvi, Cena, SDPH, RelDPH) VALUES (50, 105, 3, 39.9, 0, 1), (51, 101, 20, 2.9, 0, 2), (52, 102, 1, 89, 0, 2)");
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            // One document's line short: that one is incomplete, the other checked; the third,
            // taken off the list by a tap on its row, is left out of the check. With every row
            // off, Next is hidden; a second tap puts a row back. The rows are laid out at the
            // terminal's size, as FrmMain sets it.
            conf.ChybejiciOK = true;
            conf.ratio = new System.Drawing.SizeF(1, 1);
            bool allOffHidesNext = false;
            DocumentTests.Finish(new FrmKontrola(conf, pc), null, f => !(f is FrmKontrola) ? null : (Action)(() =>
            {
                // A tap on a document's row as the window gets it: the button goes down and up on the link.
                Action<string> tap = number =>
                {
                    foreach (Control row in Screens.Get<Panel>(f, "pnlList").Controls)
                        if (row.Controls[0].Text == number)
                        {
                            foreach (int message in new[] { 0x201, 0x202 })
                                typeof(Control).GetMethod("WndProc", Screens.Priv).Invoke(row.Controls[0], new object[] { Message.Create(row.Controls[0].Handle, message, (IntPtr)1, (IntPtr)0x50005) });
                            break;
                        }
                };
                string[] numbers = { "VY250100", "VY250101", "VY250102" };
                foreach (string number in numbers)
                    Screens.Enter(f, "tbSearch", number);
                foreach (string number in numbers)
                    tap(number);
                allOffHidesNext = !Screens.Get<Button>(f, "btnNext").Visible;
                tap("VY250100");
                tap("VY250101");
                Screens.Call(f, "btnNext_Click");
            }), "CHL-K", "3", "8594000100010", "19");

            Assert.True(allOffHidesNext);
            Assert.Equal("2 1 0", Screens.Server(server, "SELECT (SELECT Kontrola FROM Doklad WHERE Cislo='VY250100') || ' ' || (SELECT Kontrola FROM Doklad WHERE Cislo='VY250101') || ' ' || " +
                "(SELECT Kontrola FROM Doklad WHERE Cislo='VY250102')"));
        }
    }
}
