/*
 * Drives a shown but offline FrmPriceChecker through the Screens helpers, calling its private
 * handlers and reading its private fields, to check two entry rules. A discount above the item's
 * MAXSLEVA is refused only while maxSlevaEn is on. An order line's quantity box turns red or green
 * against what remains of the line's final amount. Open builds the form and Item builds the item
 * node that showItem takes. Between entries each test changes Configuration, then reopens the
 * discount entry or reruns setLimits before checking the new outcome.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace WelviVio.Tests
{
    public class PriceCheckerTests
    {
        /// <summary>
        /// The same form set-up serves both tests; only dokladType differs, 0 for the discount test
        /// and 7 for the order line.
        /// </summary>
        static FrmPriceChecker Open(Configuration conf, int dokladType)
        {
            conf.ratio = new SizeF(1, 1);
            conf.serverIP = "127.0.0.1";
            // Offline, the order's list (LISTSLIP) gets no answer, so Load leaves the list empty.
            phCommSync pc = new phCommSync(conf, 1) { offline = true };
            FrmPriceChecker f = new FrmPriceChecker(conf, pc, dokladType, "", -1, "", false, -1, -1);
            f.Show();
            return f;
        }

        static XmlNode Item(string attrs)
        {
            XmlDocument d = new XmlDocument();
            // attrs is spliced in just before the closing slash, so it must be whole XML
            // attributes or empty. The rest of the item is fixed: ID 5, CENA 100, PERCENTVAT 21,
            // STAVZDOSTUPNE 10.
            d.LoadXml("<ITEMS><ITEM ID=\"5\" NAZEV=\"Šroub\" MJ=\"ks\" TYP=\"1\" TYPVC=\"0\" CENA=\"100\" CENASDPH=\"False\" CENADPH=\"2\" PERCENTVAT=\"21\" STAVZDOSTUPNE=\"10\" " + attrs + "/></ITEMS>");
            return d.GetElementsByTagName("ITEM")[0];
        }

        [Fact]
        public void DiscountAboveItemMaximumIsRefused()
        {
            Configuration conf = new Configuration { SlevyVydej = true, maxSlevaEn = true };
            using (FrmPriceChecker f = Open(conf, 0))
            {
                Screens.Call(f, "showItem", Item("DISCOUNT=\"0\" MAXSLEVA=\"10\""), 1.0);
                Screens.Call(f, "llDiscount_Click");

                // 15 is above MAXSLEVA 10, so the box turns LightCoral and discount keeps its
                // earlier 0.
                Screens.Enter(f, "tbDiscount", "15");
                Assert.Equal(Color.LightCoral, Screens.Get<TextBox>(f, "tbDiscount").BackColor);
                Assert.Equal(0.0, Screens.Get<double>(f, "discount"));

                // 8 is within the maximum and is stored as the discount.
                Screens.Enter(f, "tbDiscount", "8");
                Assert.Equal(8.0, Screens.Get<double>(f, "discount"));

                // Without the maximum in force the same discount goes through.
                conf.maxSlevaEn = false;
                Screens.Call(f, "llDiscount_Click");
                Screens.Enter(f, "tbDiscount", "15");
                Assert.Equal(15.0, Screens.Get<double>(f, "discount"));
            }
        }

        [Fact]
        public void OrderLineQuantityStaysWithinItsOverrunLimit()
        {
            Configuration conf = new Configuration();
            using (FrmPriceChecker f = Open(conf, 7))
            {
                // 4 is already taken against 5 final, so 1 remains. The line is put in items under
                // key 0 so that showItem for the same ID 5 yields it as actualItem.
                DATitem line = new DATitem { id = 5, RADid = 1, POLid = 1, quantity = 4, quantityFinal = 5, minLimit = double.NaN, serial = "" };
                Screens.Get<Dictionary<int, DATitem>>(f, "items").Add(0, line);
                Screens.Call(f, "setLimits", line);
                // With 4 taken against 5, setLimits leaves the line not enough.
                Assert.False(line.enough);

                // Quantity 2 would make 6 against 5, hence the LightCoral start; 1 makes exactly 5
                // and turns the box LightGreen.
                Screens.Call(f, "showItem", Item(""), 2.0);
                Assert.Same(line, Screens.Get<DATitem>(f, "actualItem"));
                Assert.Equal(Color.LightCoral, Screens.Get<TextBox>(f, "tbNumber").BackColor);
                Screens.Get<TextBox>(f, "tbNumber").Text = "1";
                Assert.Equal(Color.LightGreen, Screens.Get<TextBox>(f, "tbNumber").BackColor);

                // A 50 % overrun lets 4 + 2 through against 5 ordered, but not 4 + 4.
                conf.Prekroceni = true;
                conf.PrekroceniLimit = 50;
                // setLimits is called again so the changed Prekroceni settings reach the line
                // before the next two entries.
                Screens.Call(f, "setLimits", line);
                Screens.Get<TextBox>(f, "tbNumber").Text = "2";
                Assert.Equal(Color.LightGreen, Screens.Get<TextBox>(f, "tbNumber").BackColor);
                Screens.Get<TextBox>(f, "tbNumber").Text = "4";
                Assert.Equal(Color.LightCoral, Screens.Get<TextBox>(f, "tbNumber").BackColor);
            }
        }
    }
}
