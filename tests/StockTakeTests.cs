using System;
using System.Windows.Forms;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>Stock-take (FrmInvHeader, 10) and the inventory list (14), as the menu opens them.</summary>
    public class StockTakeTests : IClassFixture<ServerProcess>
    {
        /// <summary>
        /// Server fixture shared by the tests in this class; Counted and both sign-ins query it.
        /// </summary>
        private readonly ServerProcess server;

        public StockTakeTests(ServerProcess server)
        {
            this.server = server;
        }

        /// <summary>
        /// Returns the counted quantity (StavZsk) of the item with the given IDS, limited to RefAg
        /// 1. The value comes back as an object, so the tests compare it with doubles such as 38.0.
        /// </summary>
        private object Counted(string ids)
        {
            return DocumentTests.Server(server, "SELECT i.StavZsk FROM SKzInv i JOIN SKz s ON s.ID=i.RefSKz WHERE i.RefAg=1 AND s.IDS=@p0", ids);
        }

        [Fact]
        public void StockTake_CountsAddUp_ItemAndListResets()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            object counted = null, reset = null;
            Form entry = null;
            using (FrmInvHeader header = new FrmInvHeader(conf, pc))
            {
                header.Show();
                // This callback handles the item-entry form that btnTransfer_Click opens. The
                // counts are read while that form is still open.
                Screens.Answering(f =>
                {
                    entry = f;
                    Screens.Enter(f, "tbEAN", "SRB-M6");
                    Screens.Enter(f, "tbNumber", "480");
                    // The later assertion expects 500 for SRB-M6, which is 480 plus 20, so this
                    // barcode entry must add to that item's count rather than replace it.
                    Screens.Enter(f, "tbEAN", "8594000100010");
                    Screens.Enter(f, "tbNumber", "20");
                    Screens.Enter(f, "tbEAN", "VRT-8");
                    Screens.Enter(f, "tbNumber", "38");
                    // Read before the reset so that counted and reset hold the before and after
                    // values, 38 and 0.
                    counted = Counted("VRT-8");
                    // The item's count is reset from the item entry.
                    Screens.Answering(CheckTests.Confirm, () => Screens.Call(f, "btnReset_Click"));
                    reset = Counted("VRT-8");
                    return false;
                }, () => Screens.Call(header, "btnTransfer_Click"));
                // FrmInvHeader leaves the item entry undisposed.
                entry.Dispose();
                Assert.Equal(new object[] { 38.0, 0.0, 500.0 }, new[] { counted, reset, Counted("SRB-M6") });

                // Only admin may reset the whole list.
                Screens.Call(header, "btnTools_Click");
                // A whole-list reset by a non-admin user must show this dialog. The next assertion
                // then finds SRB-M6 still at 500, so nothing was cleared.
                Assert.Contains("FrmDialog: Tato operace je nevratná a k jejímu provedení je oprávněn pouze uživatel 'admin'.",
                    Screens.Answering(CheckTests.Confirm, () => Screens.Call(header, "btnReset_Click")));
                Assert.Equal(500.0, Counted("SRB-M6"));
            }
            // A second sign-in as admin is needed for the whole-list reset, after which SRB-M6
            // drops from 500 to 0.
            pc = Screens.SignIn(server, out conf, "admin", "1234");
            using (FrmInvHeader header = new FrmInvHeader(conf, pc))
            {
                header.Show();
                Screens.Call(header, "btnTools_Click");
                Screens.Answering(CheckTests.Confirm, () => Screens.Call(header, "btnReset_Click"));
            }
            Assert.Equal(0.0, Counted("SRB-M6"));
        }

        [Fact]
        public void InventoryList_IsStoredForTheChosenStore()
        {
            Configuration conf;
            phCommSync pc = Screens.SignIn(server, out conf);
            conf.numberInterval = 0;
            // Finish gets a callback that acts only on the FrmSlipHeader form and returns null for
            // any other, followed by the item and the quantity to enter.
            Assert.Equal("IN260001", DocumentTests.Finish(new FrmSlipHeader(conf, pc, 14), null, f => !(f is FrmSlipHeader) ? null : (Action)(() =>
            {
                ComboBox store = Screens.Get<ComboBox>(f, "cbInvSklad");
                store.Text = "PRO";
                // Setting Text does not raise KeyPress, so Enter is passed to the handler directly
                // to make the form take the typed store.
                Screens.Call(f, "cbStore_KeyPress", store, new KeyPressEventArgs('\r'));
                Screens.Call(f, "btnNext_Click");
            }), "SRB-M6", "95"));

            // Its line is on the store's own card of the item.
            Assert.Equal("201 95.0", Screens.Server(server, "SELECT p.RefSKz || ' ' || p.Mnozstvi FROM Doklad d JOIN DokladPol p ON p.RefAg=d.ID WHERE d.Cislo='IN260001'"));
        }
    }
}
