/*
 * Checks that one stored offline sale, P0042, comes out right in each print format of phCommSync:
 * the HTML file and string, the ESC text, the full and brief XT texts, and the smart-printer
 * frames. The constructor builds fresh static and doklady SQLite files in a temp folder through
 * PrintScreenTests.Database and marks the connection offline. xUnit makes a new instance for each
 * test, and Dispose removes that instance's folder. The tests look for fixed fragments of each
 * output rather than whole documents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Sale P0042 as saveDP stores it: 2 × 121 with VAT at 21 % and 3 × 10 without VAT at 15 % less
    /// 10 %, so 242 + 31,05 = 273,05, rounded to whole crowns 273,00.
    /// </summary>
    public class PrintTests : IDisposable
    {
        /// <summary>
        /// Unique per instance, so tests never share databases or output files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "print" + Guid.NewGuid().ToString("N"));
        private readonly Configuration conf = new Configuration();
        private readonly phCommSync pc;

        public PrintTests()
        {
            Directory.CreateDirectory(dir);
            // printDiscount and offHTMLpath are set on conf before any print call reads them; the
            // HTML file lands in dir.
            conf.printDiscount = true;
            conf.offHTMLpath = dir;
            pc = new phCommSync(conf, 1);
            pc.offline = true;
            pc.oiStatic = new ODBCinterface(PrintScreenTests.Database(dir, "static.sdf", "static.sql",
                "INSERT INTO SKz (ID, IDS, Nazev, MJ) VALUES (1, 'R1', 'Rohlík', 'ks'); INSERT INTO SKz (ID, IDS, Nazev, MJ) VALUES (2, 'M2', 'Mléko', 'l');" +
                "INSERT INTO AD (ID, Firma, Obec, ICO) VALUES (5, 'Pekárna Novák', 'Brno', '12345678');" +
                "INSERT INTO sFormUh VALUES (1, 'Hotově', 1, '', 1); INSERT INTO sCompany (Firma, IC) VALUES ('Prodejce s.r.o.', '87654321')"), false);
            // The two Dpol rows are the lines the class summary describes, and the D row stores
            // totals 227 and 273 with its header data.
            pc.oiDoklady = new ODBCinterface(PrintScreenTests.Database(dir, "doklady.sdf", "doklady.sql",
                "INSERT INTO D VALUES ('7','0','0','P0042','P','2026-12-13 10:15:00','2099-01-01','5','-1','-1','','1','-1','-1','Díky','','-1','1','','1','0','0','227','273','','2026-12-13 10:15:00.000','','0','math2one','-1',NULL,NULL,NULL);" +
                "INSERT INTO Dpol VALUES ('7','1','2','121','0','1','2','','9999-01-01','Rohlík','','');" +
                "INSERT INTO Dpol VALUES ('7','2','3','10','10','0','1','','9999-01-01','Mléko','','')"), true);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void HtmlFileHoldsHeaderLinesVatRecapAndTotals()
        {
            // With these arguments the call writes Prodejka_P0042.html into offHTMLpath, named
            // from the document type and number.
            pc.DokladToPrintHTML(7, false, true);
            string html = File.ReadAllText(Path.Combine(dir, "Prodejka_P0042.html"));
            // Worked recap: milk 3 × 10 less 10 % gives a 27,00 base, 15 % of it is 4,05, and 27 +
            // 4,05 = 31,05. Its unit price with VAT is 10 × 1,15 = 11,50. Bread gives a 200,00
            // base with 42,00 VAT.
            foreach (string part in new[] { "Prodejka č. P0042", "Prodejce s.r.o.", "Pekárna Novák", "13.12.2026 10:15", "Hotově",
                "Rohlík", "121,00", "242,00", "Mléko", "11,50", "31,05",
                "<td>21 %</td><td align=\"right\">200,00</td><td align=\"right\">42,00</td>",
                "<td>15 %</td><td align=\"right\">27,00</td><td align=\"right\">4,05</td>",
                "Zaokrouhlení: -0,05", "Celkem k úhradě: 273,00 Kč", "Díky" })
                Assert.Contains(part, html);

            // without prices: delivery-note caption, no prices or totals
            html = pc.DokladToPrintHTML(7, true, false);
            // The same method returns the text as a string, so this variant is checked without
            // reading a file.
            Assert.Contains("DL k prodejce č. P0042", html);
            Assert.DoesNotContain("242,00", html);
            Assert.DoesNotContain("Celkem", html);
        }

        [Fact]
        public void EscAndXtTextsHoldTheLinesAndTotals()
        {
            conf.typMobilni = 0;
            string esc = pc.DokladToPrintESC(7, false);
            foreach (string part in new[] { "Prodejka č. P0042", "Rohlík", "     2,000 ks           121,00       242,00", "Sleva 10 %",
                "  15 %          27,00           4,05", "Celkem: 273,00 Kč" })
                Assert.Contains(part, esc);
            // The ESC text must end with this fixed three-character control sequence.
            Assert.EndsWith("\x1d\x56\x30", esc);

            string full = pc.DokladToPrintXTfull(7, false);
            // Each XT field's text follows a ^. Item rows carry ,3,,1,0,0 before it and the total
            // row ,4,,1,0,0.
            foreach (string part in new[] { "^Prodejka č. P0042", ",3,,1,0,0^Rohlík", "^x 121,00", "^242,00", "^31,05", "^200,00", "^-0,05", ",4,,1,0,0^Celkem: 273,00 Kč" })
                Assert.Contains(part, full);
            // brief: one row per line and no VAT recapitulation
            string brief = pc.DokladToPrintXTbrief(7, false);
            // In the brief layout, Rohlík is padded with spaces to a fixed width.
            Assert.Contains("^Rohlík                  ", brief);
            Assert.Contains("^242,00", brief);
            Assert.Contains("^Celkem: 273,00 Kč", brief);
            Assert.DoesNotContain("^200,00", brief);
        }

        [Fact]
        public void SmartPrinterFramesHoldTheLinesDiscountAndPayment()
        {
            List<byte[]> frames = pc.DokladToPrintSmartPrinter(7, false, false);
            // Decoded as UTF-8, the frames show names without diacritics (Rohlik, Mleko, Hotov),
            // prices with a decimal point and NUL characters between fields.
            List<string> text = frames.ConvertAll(f => Encoding.UTF8.GetString(f));
            Assert.Contains(text, t => t.StartsWith("\x1c\x20$") && t.Contains("Rohlik\0" + "242.00\0" + "2\0" + "2\0" + "121.00\0ks"));
            // Milk shows 34.50 = 3 × 11.50, its amount with VAT before the 10 % discount, which
            // comes in a separate frame.
            Assert.Contains(text, t => t.StartsWith("\x1c\x20$") && t.Contains("Mleko\0" + "34.50\0" + "1\0" + "3\0" + "11.50\0l"));
            Assert.Contains(text, t => t.StartsWith("\x1c\x20&") && t.Contains("Sleva\0" + "0\0" + "10\0" + "1"));
            // The payment frame carries the rounded 273.00 twice, then payment form 1 and the
            // start of its name.
            Assert.Contains(text, t => t.StartsWith("\x1c\x20" + "0") && t.Contains("273.00\0" + "273.00\0" + "1\0Hotov"));
            // the fiscal sale (type 0) with VAT recapitulation (1) opens the receipt, the end closes it
            Assert.Contains(text, t => t.StartsWith("\x1c\x20 0\0" + "0\0" + "0\0" + "0\0" + "1\0"));
            Assert.StartsWith("\x1c\x20\"", text[text.Count - 1]);
        }
    }
}
