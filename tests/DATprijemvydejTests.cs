using System;
using System.Collections.Generic;
using Xunit;

namespace WelviVio.Tests
{
    public class DATprijemvydejTests
    {
        private static DATprijemvydej doc(Configuration conf, bool group)
        {
            return new DATprijemvydej(null, -1, "", -1, -1, 0, -1, -1, false, "", conf, -1, 1, group, 1, -1, false, "", DateTime.Now, false, "", 1, false, "");
        }

        private static DATitem line(int id, double qty, double price, bool inclVAT, double discount, int vat)
        {
            itemInfo info = new itemInfo();
            info.name = "Zboží " + id;
            return new DATitem(id, qty, price, inclVAT, "", discount, vat, info, DateTime.MaxValue, false, "", "", 1, -1, false, 0);
        }

        [Fact]
        public void OnlyArticleLinesOfAGroupingDocumentJoin()
        {
            Configuration conf = new Configuration();
            DATprijemvydej dp = doc(conf, true);
            dp.addItem(line(-1, 0, 0, false, 0, 0), false);    // text lines (kit names) stay apart
            dp.addItem(line(-1, 0, 0, false, 0, 0), false);
            dp.addItem(line(7, 2, 50, false, 0, 2), false);
            dp.addItem(line(7, 3, 50, false, 0, 2), true);     // asked for a line of its own
            Assert.Equal(4, dp.items.Count);
            // The second line of item 7 asked for a line of its own, so nothing merges and all
            // four lines remain.
            Assert.Equal(2, dp.getTotalItems_CE());

            DATprijemvydej apart = doc(conf, false);
            apart.addItem(line(7, 2, 50, false, 0, 2), false);
            apart.addItem(line(7, 3, 50, false, 0, 2), false);
            Assert.Equal(2, apart.items.Count);
            Assert.Equal(5, apart.getTotalQuantity(7));
        }

        [Fact]
        public void TotalsPerVatSplitPricesWithAndWithoutVat()
        {
            Configuration conf = new Configuration();
            conf.offRoundSmer = 1;
            conf.offRoundHal = 0;
            DATprijemvydej dp = doc(conf, false);
            dp.addItem(line(1, 2, 60.5, true, 0, 2), false);   // 121 with 21 % VAT
            dp.addItem(line(2, 1, 10.3, false, 0, 1), false);  // 10.3 + 15 %
            // 2 × 60.5 = 121 includes 21 %, so 121 / 1.21 = 100 without VAT.
            Assert.Equal(100, dp.getTotalPrice_CE(2, false), 6);
            Assert.Equal(121, dp.getTotalPriceVAT_CE(2, false), 6);
            Assert.Equal(11.845, dp.getTotalPriceVAT_CE(1, false), 6);
            // 121 + 11.845 = 132.845 over all VAT ids (-1).
            Assert.Equal(132.845, dp.getTotalPriceVAT_CE(-1, false), 6);
            // With these settings 132.845 rounds to 133; offRoundSmer 3 with offRoundHal 1 gives
            // 132.5 instead.
            Assert.Equal(133, dp.getTotalPriceVAT_CE(-1, true));
            conf.offRoundSmer = 3;
            conf.offRoundHal = 1;
            Assert.Equal(132.5, dp.getTotalPriceVAT_CE(-1, true));
        }

        [Fact]
        public void DiscountsOfLinesAndDocument()
        {
            Configuration conf = new Configuration();
            DATprijemvydej dp = doc(conf, false);
            dp.addItem(line(1, 1, 100, false, 5, 2), false);
            dp.addItem(line(2, 1, 200, false, 0, 1), false);
            dp.slevaPolozky = 10;
            // A line with its own discount keeps it unless the line discount covers discounted lines.
            Assert.Equal(95 + 180, dp.getTotalPrice_CE(-1, false), 6);
            dp.slevaPolozkyZlevnene = true;
            // Now both discounts stack: 100 × 0.95 × 0.9 = 85.5.
            Assert.Equal(85.5 + 180, dp.getTotalPrice_CE(-1, false), 6);

            // The document discount becomes one discount line per VAT id.
            dp.slevaDoklad = 10;
            dp.updateDiscounts();
            // Two article lines plus two discount lines, one for VAT id 2 and one for VAT id 1.
            Assert.Equal(4, dp.items.Count);
            // 10 % of the 85.5 line, which carries VAT id 2.
            Assert.Equal(-8.55, dp.items.Find(d => d.isDiscount && d.rateVAT == 2).price, 6);
            Assert.Equal(0.9 * (85.5 * 1.21 + 180 * 1.15), dp.getTotalPriceVAT_CE(-1, false), 6);
            // Discount lines are not counted.
            Assert.Equal(2, dp.getTotalItems_CE());
            // Removing a line recomputes it; discount 0 drops it.
            dp.deleteRows(new List<int> { 1 });
            // With row 1 gone, only the 85.5 line and its 10 % document discount remain.
            Assert.Equal(0.9 * 85.5, dp.getTotalPrice_CE(-1, false), 6);
            dp.slevaDoklad = 0;
            dp.updateDiscounts();
            Assert.Single(dp.items);
        }
    }
}
