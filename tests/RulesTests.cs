/*
 * Checks small building blocks the document code relies on. These are the SmartMobileFM
 * fiscal-printer frames with their trailing check character and running line number, the rounding
 * of totals by Configuration's direction and unit settings, and reading a GS1 code into item
 * number, expiry and batch. No server or database is involved.
 */
using System;
using System.Text;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>Rules of the terminal's own code that the documents rest on.</summary>
    public class RulesTests
    {
        [Fact]
        public void FiscalPrinterFramesCarryTheirChecksumAndLineNumber()
        {
            SmartMobileFM fm = new SmartMobileFM();
            // paragonBegin comes first, and the item frames after it are numbered from 0 as
            // asserted below.
            fm.paragonBegin(0, 0, 0, -1);
            string first = Encoding.Default.GetString(fm.itemSale("Šroub", 12.5, "2", 2, 6.25, "ks"));
            string second = Encoding.Default.GetString(fm.itemSale("Matka", 3, "1", 1, 3, "ks"));

            foreach (string frame in new[] { first, second })
            {
                // The last character must equal getBCC over every character before it.
                string body = frame.Substring(0, frame.Length - 1);
                Assert.Equal(SmartMobileFM.getBCC(body), frame[frame.Length - 1]);
            }
            Assert.Contains("Sroub", first);
            Assert.Contains("12.50", first);
            // Each item frame takes the next line number.
            Assert.Equal('0', first[3]);
            Assert.Equal('1', second[3]);
        }

        [Fact]
        public void TotalsAreRoundedByTheDirectionAndUnitOfTheSettings()
        {
            // Worked cases: direction 1 takes 272.5 up to 273, direction 3 takes 272.9 down to
            // 272, and direction 2 with unit 1 takes 273.05 to 273,50. myRound with -1 rounds to
            // tens, so -123.4 gives -120.
            Configuration conf = new Configuration { offRoundSmer = 1, offRoundHal = 0 };
            Assert.Equal("273", conf.formatNumberRound(272.5, false, 2));
            conf.offRoundSmer = 3;
            Assert.Equal("272", conf.formatNumberRound(272.9, false, 2));
            conf.offRoundSmer = 2;
            conf.offRoundHal = 1;
            Assert.Equal("273,50", conf.formatNumberRound(273.05, true, 2));
            Assert.Equal(-120, Configuration.myRound(-123.4, -1), 6);
        }

        [Fact]
        public void Gs1CodeGivesItemBatchAndExpiry()
        {
            // GS1 application identifiers: 01 carries the 14-digit GTIN, whose leading 0 is
            // dropped to give 8594000000019. 17 carries the expiry 271231, that is 31.12.2027. 10
            // carries the batch 12AB up to the end of the string.
            info128 info = new info128(null, "0108594000000019172712311012AB", true, false, false, '-');
            Assert.True(info.valid);
            Assert.Equal("8594000000019", info.GTIN);
            Assert.Equal(new DateTime(2027, 12, 31), info.expiration);
            Assert.Equal("12AB", info.batch);
        }
    }
}
