using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace WelviVio.Tests
{
    public class PriceCheckerTests
    {
        const BindingFlags Priv = BindingFlags.Instance | BindingFlags.NonPublic;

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

        static object Call(FrmPriceChecker f, string name, params object[] args)
        {
            return typeof(FrmPriceChecker).GetMethod(name, Priv).Invoke(f, args);
        }

        static T Get<T>(FrmPriceChecker f, string name)
        {
            return (T)typeof(FrmPriceChecker).GetField(name, Priv).GetValue(f);
        }

        static XmlNode Item(string attrs)
        {
            XmlDocument d = new XmlDocument();
            d.LoadXml("<ITEMS><ITEM ID=\"5\" NAZEV=\"Šroub\" MJ=\"ks\" TYP=\"1\" TYPVC=\"0\" CENA=\"100\" CENASDPH=\"False\" CENADPH=\"2\" PERCENTVAT=\"21\" STAVZDOSTUPNE=\"10\" " + attrs + "/></ITEMS>");
            return d.GetElementsByTagName("ITEM")[0];
        }

        static void Type(FrmPriceChecker f, string box, string text, bool enter)
        {
            TextBox tb = Get<TextBox>(f, box);
            tb.Text = text;
            if (enter)
                Call(f, box + "_KeyPress", tb, new KeyPressEventArgs('\r'));
        }

        [Fact]
        public void DiscountAboveItemMaximumIsRefused()
        {
            Configuration conf = new Configuration { SlevyVydej = true, maxSlevaEn = true };
            using (FrmPriceChecker f = Open(conf, 0))
            {
                Call(f, "showItem", Item("DISCOUNT=\"0\" MAXSLEVA=\"10\""), 1.0);
                Call(f, "llDiscount_Click", null, EventArgs.Empty);

                Type(f, "tbDiscount", "15", true);
                Assert.Equal(Color.LightCoral, Get<TextBox>(f, "tbDiscount").BackColor);
                Assert.Equal(0.0, Get<double>(f, "discount"));

                Type(f, "tbDiscount", "8", true);
                Assert.Equal(8.0, Get<double>(f, "discount"));

                // Without the maximum in force the same discount goes through.
                conf.maxSlevaEn = false;
                Call(f, "llDiscount_Click", null, EventArgs.Empty);
                Type(f, "tbDiscount", "15", true);
                Assert.Equal(15.0, Get<double>(f, "discount"));
            }
        }

        [Fact]
        public void OrderLineQuantityStaysWithinItsOverrunLimit()
        {
            Configuration conf = new Configuration();
            using (FrmPriceChecker f = Open(conf, 7))
            {
                DATitem line = new DATitem { id = 5, RADid = 1, POLid = 1, quantity = 4, quantityFinal = 5, minLimit = double.NaN, serial = "" };
                Get<Dictionary<int, DATitem>>(f, "items").Add(0, line);
                Call(f, "setLimits", line);
                Assert.False(line.enough);

                Call(f, "showItem", Item(""), 2.0);
                Assert.Same(line, Get<DATitem>(f, "actualItem"));
                Assert.Equal(Color.LightCoral, Get<TextBox>(f, "tbNumber").BackColor);
                Type(f, "tbNumber", "1", false);
                Assert.Equal(Color.LightGreen, Get<TextBox>(f, "tbNumber").BackColor);

                // A 50 % overrun lets 4 + 2 through against 5 ordered, but not 4 + 4.
                conf.Prekroceni = true;
                conf.PrekroceniLimit = 50;
                Call(f, "setLimits", line);
                Type(f, "tbNumber", "2", false);
                Assert.Equal(Color.LightGreen, Get<TextBox>(f, "tbNumber").BackColor);
                Type(f, "tbNumber", "4", false);
                Assert.Equal(Color.LightCoral, Get<TextBox>(f, "tbNumber").BackColor);
            }
        }
    }
}
