using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>Packing: a new package in a document, a whole package into an offline issue,
    /// filling and emptying crates (FrmBals' FrmHromadne) and pairing a parcel
    /// (FrmParovaniBaliku); put-away (FrmRoznos).</summary>
    public class PackingTests : IClassFixture<ServerProcess>
    {
        private readonly ServerProcess server;

        public PackingTests(ServerProcess server)
        {
            this.server = server;
        }

        [Fact]
        public void NewPackageInAnIssue_HoldsItsLinesAndWeight()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            conf.numberInterval = 0;
            string number = DocumentTests.Finish(new FrmSlipHeader(conf, pc, 2), "12345679", f =>
            {
                // "Nový" starts a package before the first item; FrmBalik weighs it at the end.
                if (f is FrmPriceChecker)
                    Screens.Call(f, "btnNovy_Click");
                if (!(f is FrmBalik))
                    return null;
                return () =>
                {
                    Screens.Get<TextBox>(f, "tbVaha").Text = "2,5";
                    Screens.Call(f, "btnBalikAkceOK_Click");
                };
            }, "SRB-M6", "10");
            Assert.Equal(10.0, Screens.Server(server, "SELECT p.Mnozstvi FROM Doklad d JOIN DokladPol p ON p.RefAg=d.ID WHERE d.Cislo=@p0 AND p.BalniID='BL003'", number));
            Assert.Equal(2.5, Screens.Server(server, "SELECT Brutto FROM Baliky WHERE Cislo='BL003' AND RefAD=1"));
        }

        [Fact]
        public void WholePackageGoesIntoAnOfflineIssue_UnknownOneIsRefused()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            conf.numberInterval = 0;
            string refused = null;
            List<string> seen = null;
            SaleTests.Offline(conf, pc, dir =>
            {
                // Asked with no document open, a package's content can't be inserted.
                System.Xml.XmlDocument asked = pc.getResponseXML(pc.convertToXml("REQUEST", new Dictionary<string, string> { { "TASK", "BALIK" }, { "ACTION", "ASK" }, { "CISLO", "#BAL001" } }), true);
                Assert.False(conf.getValueBool(asked.GetElementsByTagName("BALIK")[0], "MOZNO"));
                string number = DocumentTests.Finish(new FrmSlipHeader(conf, pc, 2), "12345679", f =>
                {
                    if (f is FrmPriceChecker)
                        seen = Screens.Answering(m => false, () =>
                        {
                            Screens.Enter(f, "tbEAN", "#BAL999");
                            refused = Screens.Get<Label>(f, "lbDescription").Text;
                            Screens.Enter(f, "tbEAN", "#BAL001");
                        });
                    return null;
                });
                // The unknown package is refused on the status line, with no dialog.
                Assert.Equal("Balík nenalezen nebo je již vložen!", refused);
                Assert.Empty(seen);
                // The lines are BAL001's alone (data.sql: 50 of item 101 and 10 of 102, its lines 1 and 2).
                string[,] d = pc.oiDoklady.execSQL("SELECT p.RefSKz, p.Mnozstvi, p.BalniID, p.Pozn FROM D d JOIN Dpol p ON p.RefAg=d.ID WHERE d.Cislo=@p0 ORDER BY p.RefSKz", number);
                List<string> lines = new List<string>();
                for (int i = 0; i < d.GetLength(0); i++)
                    lines.Add(d[i, 0] + " " + d[i, 1] + " " + d[i, 2] + " " + d[i, 3]);
                Assert.Equal(new[] { "101 50 1 BAL001", "102 10 2 BAL001" }, lines);
            });
        }

        private FrmHromadne Crates(Configuration conf, phCommSync pc, int direction, params string[] crates)
        {
            FrmHromadne f = new FrmHromadne(pc, conf, direction);
            f.Show();
            foreach (string c in crates)
            {
                Screens.Get<TextBox>(f, "tbBalik").Text = c;
                Screens.Call(f, "tbBalik_KeyPress", null, new KeyPressEventArgs('\r'));
            }
            return f;
        }

        [Fact]
        public void TwoCratesAreFilled_ThenEmptied()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            FrmHromadne fill = Crates(conf, pc, 0, "OB001", "#OB003");
            // Two crates of one kind: no warning of different crates.
            Assert.False(Screens.Get<Label>(fill, "lbVaries").Visible);
            Screens.Answering(f =>
            {
                Screens.Enter(f, "tbEAN", "SRB-M6");
                Screens.Enter(f, "tbNumber", "20");
                Screens.Answering(CheckTests.Confirm, () => Screens.Call(f, "btnNext_Click"));
                return true;
            }, () => Screens.Call(fill, "button3_Click"));
            fill.Dispose();
            Assert.Equal(2L, Screens.Server(server, "SELECT count(*) FROM ObalyObsah o JOIN Obaly b ON b.ID=o.RefObal WHERE b.IDS IN ('OB001', 'OB003') AND o.RefSKz=101 AND o.Mnozstvi=20"));

            // A filled crate is not filled again.
            fill = Crates(conf, pc, 0, "OB001");
            Assert.False(Screens.Get<Button>(fill, "btnInsert").Enabled);
            fill.Dispose();

            FrmHromadne empty = Crates(conf, pc, 1, "OB001", "OB003");
            Screens.Answering(CheckTests.Confirm, () => Screens.Call(empty, "button3_Click"));
            empty.Dispose();
            Assert.Equal(0L, Screens.Server(server, "SELECT count(*) FROM ObalyObsah o JOIN Obaly b ON b.ID=o.RefObal WHERE b.IDS IN ('OB001', 'OB003')"));
        }

        [Fact]
        public void ParcelIsPairedWithItsCarrier_ShowsItWhenLoadedAgain_UnknownOneIsRefused()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            using (FrmParovaniBaliku f = new FrmParovaniBaliku(conf, pc))
            {
                f.Show();
                Screens.Enter(f, "tbInternal", "BL999");
                Assert.False(Screens.Get<Panel>(f, "pnlBalik").Visible);

                // A line of partner 1's document in partner 2's parcel paints the recipient red.
                Screens.Server(server, "UPDATE DokladPol SET BalniID='BL002' WHERE RefAg=1 AND RefSKz=102");
                // A scanned '#' prefix is dropped from the code kept for the pairing too.
                Screens.Enter(f, "tbInternal", "#BL002");
                Assert.Equal("BL002", Screens.Get<TextBox>(f, "tbInternal").Tag);
                Assert.Equal("Beta Obchod a.s., Eva Malá", Screens.Get<Label>(f, "lbFirma").Text);
                Assert.Equal(System.Drawing.Color.Red, Screens.Get<Label>(f, "lbFirma").ForeColor);
                // A parcel not paired yet keeps the first carrier preselected.
                Assert.Equal("PPL", Screens.Get<ComboBox>(f, "cbPrepravce").Text);
                Screens.Get<TextBox>(f, "tbVaha").Text = "3,2";
                Screens.Get<ComboBox>(f, "cbPrepravce").SelectedIndex = 1;
                Screens.Enter(f, "tbExternal", "DPD123456");

                // Loaded again after another parcel went with another carrier, it shows its own.
                Screens.Enter(f, "tbInternal", "BL001");
                Screens.Get<ComboBox>(f, "cbPrepravce").SelectedIndex = 2;
                Screens.Enter(f, "tbExternal", "CP1");
                Screens.Enter(f, "tbInternal", "BL002");
                Assert.Equal("DPD", Screens.Get<ComboBox>(f, "cbPrepravce").Text);

                // Automatic weighing with no scale reading (no scale.txt) pairs nothing and keeps the parcel open.
                Screens.Get<CheckBox>(f, "cbAutoWeight").Checked = true;
                Screens.Enter(f, "tbExternal", "DPD999");
                Assert.True(Screens.Get<Panel>(f, "pnlBalik").Visible);
            }
            Assert.Equal("3.2 DPD123456 DPD 1", Screens.Server(server, "SELECT Brutto || ' ' || External || ' ' || Prepravce || ' ' || Sparovano FROM Baliky WHERE Cislo='BL002'"));
        }

        [Fact]
        public void PutAway_RightLocationConfirms_WrongOneIsReported_FirstOneIsAdded()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            using (FrmRoznos f = new FrmRoznos(conf, pc, false))
            {
                f.Show();
                // A refused location is reported on the status line only; no message box opens.
                List<string> seen = Screens.Answering(m => false, () =>
                {
                    Screens.Enter(f, "tbEAN", "SRB-M6");
                    Screens.Enter(f, "tbEAN", "%A-02-05");
                    Assert.Equal("Chybná pozice!", Screens.Get<Label>(f, "lbStatus").Text);
                    Screens.Enter(f, "tbEAN", "%A-01-02");
                    Assert.Equal("Položka uložena, načtěte další...", Screens.Get<Label>(f, "lbStatus").Text);
                    // An item with no location yet is placed where it is first put.
                    Screens.Enter(f, "tbEAN", "VRT-8");
                    Screens.Enter(f, "tbEAN", "%A0101");
                });
                Assert.Empty(seen);
            }
            Assert.Equal(1L, Screens.Server(server, "SELECT count(*) FROM ChybnaUmisteni WHERE RefSKz=101 AND Umisteni='A-02-05'"));
            Assert.Equal(1L, Screens.Server(server, "SELECT count(*) FROM UmistStav WHERE RefUmist=1 AND RefSKz=102"));
        }
    }
}
