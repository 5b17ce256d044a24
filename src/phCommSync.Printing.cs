/*
 * Prints documents and daily summaries and computes purchase and kit prices for the sync class.
 * DokladToPrint and SouhrnToPrint pick a printer-specific routine from conf.typMobilni. The
 * PrintCE routines draw in millimetres and pass a running vertical position from one row to the
 * next, and the header helpers return that position. The ESC/POS helpers build control strings
 * from comma-separated decimal byte lists, and the fill* helpers pad numbers into fixed-width
 * columns. getNakupPrice and getPriceFromKompletForCustomer read prices from local tables through
 * oiStatic.execSQL, then convert currency and VAT to suit the target document.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using Microsoft.Win32;
using InTheHand.Net;
using System.Drawing;
using System.IO.Ports;

namespace WelviVio
{
    public partial class phCommSync
    {
        /**
         * Tisk souhrnu dokladu
         */
        internal void SouhrnToPrintCEcashino(List<Dictionary<String, String>> dataTisk, int period, int group)
        {
            oiStatic.execSQL("SELECT Firma, Jmeno, Ulice, PSC, Obec, IC, DIC, Tel, mail, registr,web FROM sCompany");
            // The date label depends on period: 0 is today, 1 is yesterday, and 2 is the MINDATE
            // to MAXDATE range of the first data row. Any other period leaves the label empty.
            String prefix = "";
            if (period == 0)
            {
                prefix = DateTime.Now.ToString("dd.MM.yyyy");
            }
            else if (period == 1)
            {
                prefix = DateTime.Now.AddDays(-1).ToString("dd.MM.yyyy");
            }
            else if (period == 2)
            {
                // With no rows there are no dates to read, so a "no documents" text is used
                // instead. A single day prints as one date instead of a range like "01.03.2024 -
                // 01.03.2024".
                if (dataTisk.Count > 0)
                {
                    String d1 = dataTisk[0]["MINDATE"];
                    String d2 = dataTisk[0]["MAXDATE"];
                    if (d1 == d2)
                    {
                        prefix = d1;
                    }
                    else
                    {
                        prefix = d1 + " - " + d2;
                    }
                }
                else
                {
                    prefix = "žádné doklady";
                }
            }

            String subh = "";
            // The subheading names how the rows are grouped. A group other than 0 or 1 leaves it
            // empty, yet the column header further down still treats every non-zero group as
            // grouping by document type.
            if (group == 0)
            {
                subh = "podle forem úhrady";
            }
            else if (group == 1)
            {
                subh = "podle druhu dokladu";
            }

            PrintCE print1 = null;
            // If the PrintCE object cannot be created, the message is shown and nothing is
            // printed.
            try
            {
                print1 = new PrintCE();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error");
                return;
            }

            print1.Init("YOUR-PRINTCE-LICENSE-KEY");
            print1.Language = 0;
            print1.MeasureUnit = MeasureUnit.kMillimeters;

            // The setup uses portrait orientation, a right margin of 5 and a bottom margin of 30,
            // with page range -1 to -1.
            PrintInfo pi = new PrintInfo();
            pi.printer = 16;
            pi.port = 16;
            pi.portrait = true;
            pi.color_mode = 0;
            pi.draft_mode = false;
            pi.paper = 0;
            pi.paper_width = 0;
            pi.paper_height = 0;
            pi.start_page = pi.end_page = -1;
            pi.left_margin = pi.top_margin = 0;
            pi.right_margin = 5;
            pi.bottom_margin = 30;

            // conf.adresaBT must hold at least 12 hex digits, two per byte, or Substring or
            // byte.Parse throws. The bytes are then reversed before being stored. For example
            // "0011223344AA" gives 00 11 22 33 44 AA, which is stored as AA 44 33 22 11 00.
            byte[] adr = new byte[6];
            for (int a = 0; a < 6; a++)
            {
                adr[a] = byte.Parse(conf.adresaBT.Substring(2 * a, 2), NumberStyles.HexNumber);
            }
            Array.Reverse(adr);
            double pos = 0;

            string key = "HKEY_CURRENT_USER" + "\\" + "Software" + "\\" + "Inesoft" + "\\" + "PrintCE" + "\\" + "Bluetooth(Microsoft)";
            // The address is written to the registry before SilentPrintSetup runs, so the printer
            // setup that follows finds it already in place.
            Registry.SetValue(key, "Address", adr);

            // If setup fails, the library is uninitialised and the method returns before any
            // drawing.
            if (!print1.SilentPrintSetup(conf.parent.Handle, pi))
            {
                print1.UnInit();
                print1.UnInit();
                MessageBox.Show("SilentPrintSetup failed !", "Error");
                return;
            }

            print1.SilentMode = true;

            // These margins are set again on the print object itself, after silent setup, and they
            // govern the drawing below.
            print1.LeftMargin = 0;
            print1.RightMargin = 0;
            print1.TopMargin = 0;
            print1.BottomMargin = 30;

            // A document and page must be started before any Draw call. pos is the current y in
            // millimetres and starts at 0.
            print1.StartDoc();
            print1.StartPage();

            print1.FontSize = 12;
            print1.FontBold = true;
            // Title lines are right-aligned to x=71. Each 12 pt or 10 pt line moves pos down 5 mm,
            // and each 8 pt line moves it down 4 mm.
            print1.DrawAlignedText("Souhrn dokladů", 71, pos, TextHorAlign.hRight, TextVertAlign.vTop);
            pos += 5;

            print1.FontSize = 10;
            print1.FontBold = true;
            print1.DrawAlignedText(prefix, 71, pos, TextHorAlign.hRight, TextVertAlign.vTop);
            pos += 5;

            print1.LineWidth = 0.2;
            print1.DrawLine(0, pos, print1.PageWidth, pos);
            pos += 1;

            print1.FontSize = 8;
            print1.FontBold = false;
            // Labels are right-aligned to x=30 and their values left-aligned from x=32, which
            // leaves a 2 mm gap between them.
            print1.DrawAlignedText("Čas tisku:", 30, pos, TextHorAlign.hRight, TextVertAlign.vTop);
            print1.FontBold = true;
            print1.DrawAlignedText(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"), 32, pos, TextHorAlign.hLeft, TextVertAlign.vTop);
            pos += 4;
            print1.FontBold = false;
            print1.DrawAlignedText("Přehled:", 30, pos, TextHorAlign.hRight, TextVertAlign.vTop);
            print1.FontBold = true;
            print1.DrawAlignedText(subh, 32, pos, TextHorAlign.hLeft, TextVertAlign.vTop);

            pos += 4;

            print1.DrawLine(0, pos, print1.PageWidth, pos);
            pos += 1;

            if (group == 0)
            {
                print1.DrawAlignedText("Forma úhrady", 9, pos, TextHorAlign.hLeft, TextVertAlign.vTop);
            }
            else
            {
                print1.DrawAlignedText("Druh dokladu", 9, pos, TextHorAlign.hLeft, TextVertAlign.vTop);
            }

            // Column positions match the row drawing below. The count is right-aligned to x=8,
            // left of the description that starts at x=9. The net amount ends at 46 and the gross
            // amount at 64.
            print1.DrawAlignedText("Počet", 8, pos, TextHorAlign.hRight, TextVertAlign.vTop);
            print1.DrawAlignedText("Bez DPH", 46, pos, TextHorAlign.hRight, TextVertAlign.vTop);
            print1.DrawAlignedText("Vč. DPH", 64, pos, TextHorAlign.hRight, TextVertAlign.vTop);
            pos += 4;

            print1.DrawLine(0, pos, print1.PageWidth, pos);
            pos += 1;

            foreach (Dictionary<String, String> row in dataTisk)
            {
                // Each row needs the keys TYPDOKLADU, POPIS, COUNT, TOTAL, TOTALVAT and CURR. A
                // TYPDOKLADU that is not an integer makes int.Parse throw.
                int type = int.Parse(row["TYPDOKLADU"]);
                print1.DrawAlignedText(row["POPIS"], 9, pos, TextHorAlign.hLeft, TextVertAlign.vTop);
                print1.DrawAlignedText(row["COUNT"] + "x", 8, pos, TextHorAlign.hRight, TextVertAlign.vTop);

                // Amounts are printed unless the type is in the set "5" and conf.prevodOceneni is
                // off. Type 4 rows never show amounts. Skipped rows still print their description
                // and count and still advance 4 mm.
                if (conf.prevodOceneni || !conf.isIN(type, "5"))
                {
                    if (type != 4)
                    {
                        // These use the Double overload of fillNumX, so 1234.5 prints in ru-RU
                        // grouping as "1 234,50".
                        print1.DrawAlignedText(fillNumX(conf.parseDouble(row["TOTAL"])), 46, pos, TextHorAlign.hRight, TextVertAlign.vTop);

                        print1.DrawAlignedText(fillNumX(conf.parseDouble(row["TOTALVAT"])), 64, pos, TextHorAlign.hRight, TextVertAlign.vTop);
                        // The currency code is left-aligned from x=65, just right of the gross
                        // amount that ends at 64.
                        print1.DrawAlignedText(row["CURR"], 65, pos, TextHorAlign.hLeft, TextVertAlign.vTop);
                    }
                }
                pos += 4;
            }

            print1.LineWidth = 0.2;
            print1.DrawLine(0, pos, print1.PageWidth, pos);
            pos += 1;

            print1.FontSize = 7;
            print1.FontBold = false;

            print1.DrawAlignedText("Vytvořeno plusMobile - www.vendor.example (c)Vendor s.r.o.", 35, pos, TextHorAlign.hCenter, TextVertAlign.vTop);


            pos += 4;

            print1.LineWidth = 0.5;
            print1.DrawLine(0, pos, print1.PageWidth, pos);

            // The dot is drawn 20 mm below the last rule, so the printed content runs that far
            // past the footer.
            pos += 20;

            print1.DrawAlignedText(".", 35, pos, TextHorAlign.hCenter, TextVertAlign.vTop);


            print1.EndDoc();
            print1.UnInit();
        }

        /// <summary>
        /// Draws a document header starting at y=beg and returns the next free y. The caption and
        /// number sit at the right edge, 5 mm tall. A "page x/y" line is added only when totalPages
        /// is not 1. The header ends with a 0.2 mm rule and 1 mm of spacing. For example, beg 0 on
        /// a single page with no excise line draws the rule at 5 and returns 6, while a multi-page
        /// document draws it at 10 and returns 11. The barcode is placed at the fixed point (52,1)
        /// and does not move beg.
        /// </summary>
        internal int printPCEHeader(PrintCE print1, int thisPage, int totalPages, printHeader ph, String cislo, int beg)
        {
            print1.FontSize = 12;
            print1.FontBold = true;
            print1.DrawAlignedText(ph.caption + " " + cislo, print1.PageWidth, beg, TextHorAlign.hRight, TextVertAlign.vTop);
            beg += 5;

            if (totalPages != 1)
            {
                print1.FontSize = 10;
                print1.FontBold = false;
                print1.DrawAlignedText("Strana č. " + thisPage + "/" + totalPages, print1.PageWidth, beg, TextHorAlign.hRight, TextVertAlign.vTop);
                beg += 5;
            }

            if (conf.offBarcode && cislo != "neuvedeno")
            {
                print1.BarcodeHeight = 4;
                print1.DrawCode128(cislo, 52, 1, false, 0);
            }

            // The excise notice applies only to document types 0 and 2, and each form has its own
            // wording. It adds 4 mm.
            if (conf.PruvodniSpotrebni)
            {
                if (ph.typDokladu == 0)
                {
                    print1.FontBold = false;
                    print1.FontSize = 9;
                    print1.DrawAlignedText("Zjednodušený průvodní doklad pro účely daňové kontroly (výrobky podléhající spotřební dani)", print1.PageWidth, beg, TextHorAlign.hRight, TextVertAlign.vTop);
                    beg += 4;
                }
                else if (ph.typDokladu == 2)
                {
                    print1.FontBold = false;
                    print1.FontSize = 9;
                    print1.DrawAlignedText("Zjednodušený průvodní doklad (výrobky podléhající spotřební dani)", print1.PageWidth, beg, TextHorAlign.hRight, TextVertAlign.vTop);
                    beg += 4;
                }
            }

            print1.LineColor = Color.Black;
            print1.LineWidth = 0.2;
            print1.DrawLine(0, beg, print1.PageWidth, beg);
            return beg + 1;
        }

        /// <summary>
        /// Draws the caption and number, with an optional barcode below them at x=10, then a rule.
        /// It returns the y after the rule: 6 without a barcode, or 11 with one, since the barcode
        /// adds 5 mm. The text "neuvedeno" is never encoded as a barcode.
        /// </summary>
        internal int printPCEHeaderCashino(PrintCE print1, printHeader ph, String cislo)
        {
            int pos = 0;
            print1.FontSize = 12;
            print1.FontBold = true;
            print1.DrawAlignedText(ph.caption + " " + cislo + " ", print1.PageWidth, pos, TextHorAlign.hRight, TextVertAlign.vTop);
            pos += 5;
            if (conf.offBarcode && cislo != "neuvedeno")
            {
                print1.BarcodeHeight = 4;
                print1.DrawCode128(cislo, 10, pos, false, 0);
                pos += 5;
            }

            print1.LineColor = Color.Black;
            print1.LineWidth = 0.2;
            print1.DrawLine(0, pos, print1.PageWidth, pos);

            return pos + 1;
        }






        /// <summary>
        /// Returns true only for a non-null string that contains at least one non-whitespace
        /// character. Null, "" and "   " all give false.
        /// </summary>
        internal bool valS(String v)
        {
            if (v == null) return false;
            if (v.Trim().Length == 0) return false;
            return true;
        }

        /// <summary>
        /// Picks a numeric print-mode code for the fiscal module. A non-fiscal document always gets
        /// 2, or 3 when brief, whatever its other arguments. Document 0 with sale type 0 gets a
        /// priced mode (4, 0 or 1) unless noPrices is set. Document 18 gets 9, or 2 in training.
        /// Every other case falls back to 2, or 3 when brief.
        /// </summary>
        internal int FMgetTypProdeje(int dokladType, int prodejType, bool noPrices, bool brief, bool nonFiscal)
        {
            if (nonFiscal)
            {
                if (!brief)
                {
                    //náhled nefiskálního dokladu
                    return 2;
                }
                else
                {
                    //náhled rekapitulace nefiskálního dokladu
                    return 3;
                }
            }
            if ((dokladType == 0) && (prodejType == 0))
            {

                if (!noPrices)
                {
                    if (conf.FMtrening)
                    {
                        //trénink
                        return 4;
                    }
                    else
                        if (!conf.FMvelkoobchod)
                    {
                        //maloobchodní prodej s cenami
                        return 0;
                    }
                    else
                    {
                        //velkoobchodní prodej s cenami
                        return 1;
                    }
                }
                else if (!brief)
                {
                    //náhled dokladu
                    return 2;
                }
                else
                {
                    //náhled rekapitulace dokladu
                    return 3;
                }
            }
            if (dokladType == 18)
            {
                if (conf.FMtrening)
                    return 2;
                else return 9;
            }
            else if (!brief)
            {
                //náhled dokladu
                return 2;
            }
            else
            {
                //náhled rekapitulace dokladu
                return 3;
            }

        }

        /// <summary>
        /// Returns 1 only for document type 0 with sale types 0 to 3, or for document type 2, and
        /// only when prices are shown and the output is not brief. Every other combination,
        /// including unlisted document or sale types, returns 0.
        /// </summary>
        internal int FMgetTypRekap(int dokladType, int prodejType, bool noPrices, bool brief)
        {

            if (dokladType == 0)
            {

                if (prodejType == 0)

                {
                    if (!noPrices)
                    {
                        if (!brief)
                        {
                            //maloobchodní prodej s cenami
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        return 0;
                    }
                }
                else

                    if (prodejType == 1)
                {
                    if (!noPrices)
                    {
                        if (!brief)
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        return 0;
                    }
                }
                else

                        if (prodejType == 2)
                {
                    if (!noPrices)
                    {
                        if (!brief)
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        return 0;
                    }
                }
                else

                            if (prodejType == 3)
                {
                    if (!noPrices)
                    {
                        if (!brief)
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            else if (dokladType == 2)
            {
                if (!noPrices)
                {
                    if (!brief)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Each character is encoded on its own and preceded by two bytes of value 31. For example
        /// "AB" becomes 31, 31, the bytes of "A", then 31, 31, the bytes of "B".
        /// </summary>
        internal byte[] getBold(String input)
        {
            List<byte> bytes = new List<byte>();
            for (int a = 0; a < input.Length; a++)
            {
                bytes.Add(31);
                bytes.Add(31);
                bytes.AddRange(SmartMobileFM.getBytes("" + input[a]));
            }
            return bytes.ToArray();
        }
        internal byte[] getText(String input)
        {
            return SmartMobileFM.getBytes(input).ToArray();
        }

        /// <summary>
        /// Only the HTML path uses saveHTML, and only type 1 uses brief. The PrintCE-based types 3,
        /// 5 and 6 print directly and always report "OK". Every unlisted type falls through to HTML
        /// output.
        /// </summary>
        internal String DokladToPrint(bool saveHTML, int cislo, bool brief, bool noPrices)
        {
            if (conf.typMobilni == 3)
            {
                DokladToPrintCEcashino(cislo, noPrices);
                return "OK";
            }
            else if (conf.typMobilni == 0)
            {
                return DokladToPrintESC(cislo, noPrices);
            }
            else if (conf.typMobilni == 1)
            {
                if (brief) return DokladToPrintXTbrief(cislo, noPrices);
                else return DokladToPrintXTfull(cislo, noPrices);
            }
            else if (conf.typMobilni == 5)
            {
                DokladToPrintCE(cislo, noPrices, 0);
                return "OK";
            }
            else if (conf.typMobilni == 6)
            {
                DokladToPrintCEepson(cislo, noPrices, 0);
                return "OK";
            }
            else
            {
                return DokladToPrintHTML(cislo, noPrices, saveHTML);
            }
        }


        /// <summary>
        /// Unlike DokladToPrint, there is no HTML fallback here. An unlisted conf.typMobilni prints
        /// nothing and returns an empty string.
        /// </summary>
        internal String SouhrnToPrint(List<Dictionary<String, String>> data, int period, int group)
        {
            if (conf.typMobilni == 0)
            {
                return SouhrnToPrintESC(data, period, group);
            }
            else if (conf.typMobilni == 3)
            {
                SouhrnToPrintCEcashino(data, period, group);
                return "OK";
            }
            else if (conf.typMobilni == 1)
            {
                return SouhrnToPrintXT(data, period, group);
            }
            else if (conf.typMobilni == 5)
            {
                SouhrnToPrintCE(data, period, group);
                return "OK";
            }
            else if (conf.typMobilni == 6)
            {
                SouhrnToPrintCEepson(data, period, group);
                return "OK";
            }
            return "";
        }


        //--------------escpos------------------------------------------
        private String pCz()
        {
            // Each helper returns a control sequence as a string, built by seq from decimal byte
            // values. The result is meant to be concatenated into text sent to the printer.
            return seq("27, 116, 18");
        }

        private String pCut()
        {
            return seq("29, 86, 48");
        }
        private String pLogo(int id)
        {
            return seq("28, 112, " + id + ",0");
        }
        private String pSmall()
        {
            return seq("27, 77, 49,29,33,0,27,69,1");
        }
        private String pNormal()
        {
            return seq("27, 77, 48,29,33,0");
        }
        private String pBig()
        {
            return seq("27, 77, 49,29,33,17");
        }
        private String pRight()
        {
            return seq("27, 97, 50");
        }
        private String pCenter()
        {
            return seq("27, 97, 49");
        }
        private String pLeft()
        {
            return seq("27, 97, 48");
        }
        private String pBold()
        {
            return seq("27, 69, 1");
        }
        private String pRegular()
        {
            return seq("27, 69, 1");
        }
        private String pNL()
        {
            // Printer type 0 gets its own feed sequence instead of the plain line break used by
            // the other types.
            if (conf.typMobilni == 0)
            {
                return seq("27, 74, 40");
            }
            return seq("13, 10");
        }
        private String pLine()
        {
            return "- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - ";
        }
        private String pLine2()
        {
            return "================================================================";
        }
        private String pBC(String code, int height)
        {
            // The code is stripped of diacritics and uppercased before encoding. It follows a
            // fixed command prefix and the height, then the length and each character's code. For
            // example "ab1" becomes 65,66,49 after the length 3. A code longer than 255
            // characters, or a height above 255, makes byte.Parse in seq throw.
            code = Configuration.RemoveDiacritics2(code).ToUpper();
            String ret = "29, 104," + height + ",29,119,2,29,107,69," + code.Length + ",";
            for (int a = 0; a < code.Length; a++)
            {
                ret += ((int)code[a]) + ",";
            }
            return seq(ret.TrimEnd(new char[] { ',' }));
        }

        /// <summary>
        /// Each comma-separated item must parse as a byte from 0 to 255. byte.Parse accepts the
        /// spaces around items in lists like "27, 116, 18". Any value outside that range throws.
        /// </summary>
        private String seq(String sq)
        {
            String[] all = sq.Split(new char[] { ',' });
            byte[] b = new byte[all.Length];
            for (int a = 0; a < all.Length; a++)
            {
                b[a] = byte.Parse(all[a]);
            }
            return ASCIIEncoding.ASCII.GetString(b, 0, b.Length);
        }

        /// <summary>
        /// Pads on the right and truncates to exactly length characters, so fill("abc", 5) gives
        /// "abc  " and fill("abcdef", 4) gives "abcd".
        /// </summary>
        private String fill(String input, int length)
        {
            if (input == null) input = "";
            while (input.Length < length)
            {
                input += " ";
            }
            return input.Substring(0, length);
        }
        /// <summary>
        /// Pads on the left for right alignment and truncates from the end, so fillR("12", 4) gives
        /// "  12" and fillR("12345", 3) gives "123".
        /// </summary>
        private String fillR(String input, int length)
        {
            if (input == null)
                input = "";
            while (input.Length < length)
            {
                input = " " + input;
            }
            return input.Substring(0, length);
        }

        /// <summary>
        /// The dot is replaced by a comma before parsing, so input must parse under a comma-decimal
        /// culture. Trace "12.5" with length 7: the value 12,5 becomes "12,5", then "12,500", is
        /// cut to "12,50" and is padded to "  12,50". A whole number such as 12 takes the ",00"
        /// branch. Output longer than length is not truncated.
        /// </summary>
        private String fillNum(String input, int length)
        {
            if (input == null) input = "";
            if (input == "") input = "0";
            Double res = Double.Parse(input.Replace('.', ','));
            Double res2 = Configuration.myRound(res, 2);
            String ret = res2.ToString();
            if (!ret.Contains(","))
            {
                ret += ",00";
            }
            else
            {
                ret += "00";
            }
            ret = ret.Substring(0, ret.IndexOf(',') + 3);

            while (ret.Length < length)
            {
                ret = " " + ret;
            }
            return ret;
        }
        /// <summary>
        /// Follows the same steps as fillNum but keeps three decimals: "1.2" becomes "1,200", while
        /// 3 becomes "3,000".
        /// </summary>
        private String fillNum3(String input, int length)
        {
            if (input == null) input = "";
            if (input == "") input = "0";
            Double res = Double.Parse(input.Replace('.', ','));
            Double res2 = Configuration.myRound(res, 3);
            String ret = res2.ToString();
            if (!ret.Contains(","))
            {
                ret += ",000";
            }
            else
            {
                ret += "000";
            }
            ret = ret.Substring(0, ret.IndexOf(',') + 4);

            while (ret.Length < length)
            {
                ret = " " + ret;
            }
            return ret;
        }
        /// <summary>
        /// Same as fillNum without padding: "7.456" gives "7,46" if myRound rounds half up, and ""
        /// or null gives "0,00".
        /// </summary>
        private String fillNumX(String input)
        {
            if (input == null) input = "";
            if (input == "") input = "0";
            Double res = Double.Parse(input.Replace('.', ','));
            Double res2 = Configuration.myRound(res, 2);
            String ret = res2.ToString();
            if (!ret.Contains(","))
            {
                ret += ",00";
            }
            else
            {
                ret += "00";
            }
            ret = ret.Substring(0, ret.IndexOf(',') + 3);

            return ret;
        }

        /// <summary>
        /// Formats with two decimals in ru-RU style, using a space group separator and a decimal
        /// comma, so 1234.5 gives "1 234,50".
        /// </summary>
        private String fillNumX(Double input)
        {
            return input.ToString("N2", CultureInfo.CreateSpecificCulture("ru-RU"));
        }

        /// <summary>
        /// Negates before formatting, so "12.5" gives "-12,50". Unlike fillNum, null or empty input
        /// is not replaced with 0 and makes the parse throw.
        /// </summary>
        private String fillNumNeg(String input, int length)
        {
            Double res = -Double.Parse(input.Replace('.', ','));
            Double res2 = Configuration.myRound(res, 2);
            String ret = res2.ToString();
            if (!ret.Contains(","))
            {
                ret += ",00";
            }
            else
            {
                ret += "00";
            }
            ret = ret.Substring(0, ret.IndexOf(',') + 3);

            while (ret.Length < length)
            {
                ret = " " + ret;
            }
            return ret;
        }
        private String fillNumNeg3(String input, int length)
        {
            Double res = -Double.Parse(input.Replace('.', ','));
            Double res2 = Configuration.myRound(res, 3);
            String ret = res2.ToString();
            if (!ret.Contains(","))
            {
                ret += ",000";
            }
            else
            {
                ret += "000";
            }
            ret = ret.Substring(0, ret.IndexOf(',') + 4);

            while (ret.Length < length)
            {
                ret = " " + ret;
            }
            return ret;
        }
        /// <summary>
        /// The input is negated, and a positive result gets an explicit plus sign. So "-3" gives
        /// "+3,00" and "3" gives "-3,00".
        /// </summary>
        private String fillNumNegX(String input)
        {

            Double res = -Double.Parse(input.Replace('.', ','));
            Double res2 = Configuration.myRound(res, 2);
            String ret = res2.ToString();
            if (!ret.Contains(","))
            {
                ret += ",00";
            }
            else
            {
                ret += "00";
            }
            ret = ret.Substring(0, ret.IndexOf(',') + 3);
            if (res > 0) return "+" + ret;
            return ret;
        }
        internal String prnText(Double x, Double y, Double size, bool bold, String text)
        {
            // Numbers are turned into strings and their commas replaced with dots, so the command
            // always uses dot decimals. For example x=1,5, y=10, size 2, bold, "Hi" gives
            // "A,1.5,10,2,,1,0,0^Hi".
            return "A," + x.ToString().Replace(',', '.') + "," + y.ToString().Replace(',', '.') + "," + size.ToString().Replace(',', '.') + ",," + (bold ? "1" : "0") + ",0,0^" + text;
        }
        internal String prnLine(Double y, int thickness)
        {
            return "L,0," + y + "," + thickness + "^";
        }

        public bool parseBool(String input)
        {
            // Only "true" in any letter case, or "1", counts as true. Every other string gives
            // false.
            if (input.ToLower() == "true" || input == "1")
                return true;
            return false;
        }
        public Double parseDouble(String input)
        {
            try
            {
                // Any failure, including null input, returns 0, so a bad value cannot be told
                // apart from a real zero.
                return Double.Parse(input.Replace('.', ','));
            }
            catch { return 0; }
        }

        internal weight getWeight(int idVahy, int idSKz)
        {
            // The request is an XML "REQUEST" holding a task name, the scale id and the item id. A
            // null response returns an empty weight object.
            Dictionary<String, String> att = new Dictionary<string, string>();
            att.Add("TASK", "ASKWEIGHT");
            att.Add("IDVAHY", "" + idVahy);
            att.Add("SKZID", "" + idSKz);

            XmlDocument oReadDoc = getResponseXML(convertToXml("REQUEST", att), true);
            if (oReadDoc == null) return new weight();

            XmlNodeList nl = oReadDoc.GetElementsByTagName("WEIGHT");
            // Only the first WEIGHT element is read. Netto, brutto and tara are each taken from
            // it.
            XmlNode xn = nl[0];

            weight tw = new weight();
            tw.netto = conf.getValueDouble(xn, "NETTO");
            tw.brutto = conf.getValueDouble(xn, "BRUTTO");
            tw.tara = conf.getValueDouble(xn, "TARA");


            if (tw.netto < -999 && oReadDoc == null) return new weight();

            return tw;
        }

        //--рассчитывает цену покупки
        public cena getNakupPrice(int itemID, DATprijemvydej dp, int typPolozky)
        {
            Double cenaProdej = 0;
            String foreign = conf.mena;
            Double infoPrice = 0;
            Double infoPriceVAT = 0;
            String infoBasehead = "";
            Double rate = 1;
            String details = "Nákupní";
            int vat = 0;
            int foreignID = -1;
            double priceNC = 0;
            bool priceVATNC = false;

            // Item types 6 and 4 are kits. For documents below type 7, or with no document, the
            // price is the sum of component prices times their quantities. Kits on documents of
            // type 7 or higher fall through to the item's own price.
            if (conf.isIN(typPolozky, "6,4"))
            {
                //вытаскиваем все компоненты комплекта
                if (dp == null || dp.dokladType < 7)
                {
                    String[,] items = oiStatic.execSQL("SELECT SKzPol.RefSKz, SKzPol.ID, SKzPol.Mnozstvi FROM SKzPol WHERE SKzPol.RefAg=" + itemID + " AND SKzPol.RelTypPol=0 ORDER BY SKzPol.OrderFld");
                    for (int q = 0; q < items.GetLength(0); q++)
                    {
                        int subItemId = int.Parse(items[q, 0]);
                        int komponentID = int.Parse(items[q, 1]);//nikde nepouziva -- ratio
                        Double mnozstvi = parseDouble(items[q, 2]);
                        //берем цены на компоненты
                        cena c = getNakupPrice(subItemId, dp, 1);
                        if (c.foreign != -1)
                        {
                            String[,] mna = oiStatic.execSQL("SELECT kod from scmeny where id=" + c.foreign);
                            if (mna.GetLength(0) > 0)
                            {
                                c.foreignIDS = mna[0, 0];
                            }
                        }
                        // Components must share one currency, starting from the home currency. The
                        // first one that differs ends the method with a zero price labelled as
                        // mixed currency.
                        if (foreign != "" && foreign != c.foreignIDS)
                        {
                            return new cena(0, 0, 0, false, 0, -1, "více", 0, 0, "", "měn", 0, false);
                        }
                        foreign = c.foreignIDS;
                        infoPrice += c.infoPrice * mnozstvi;
                        infoPriceVAT += c.infoPriceVAT * mnozstvi;
                        infoBasehead = "s DPH";
                    }
                    // A kit returns no base price, VAT index 0 and no foreign currency, with only
                    // the summed info prices filled in.
                    return new cena(cenaProdej, vat, 0, priceVATNC, 0, foreignID, details, infoPrice, infoPriceVAT, infoBasehead, foreign, 0, false);
                }
            }
            //смотрим цены на саму позицию
            String[,] cen = oiStatic.execSQL("SELECT skz.nakupC, skz.NakupDPH, SKz.NakupCM, SkCs.RefCm, SkCS.SDPHNC, skz.reldphn, skcs.cmkurs FROM SKz,skcs where skz.refSkSkup=skcs.id and skz.id=" + itemID);

            // Columns are read by index from the query above: 0 net, 1 gross, 2 foreign-currency
            // price, 3 currency id, 4 VAT-included flag, 5 VAT index and 6 exchange rate. An
            // unknown itemID returns no rows and indexing throws.
            priceVATNC = parseBool(cen[0, 4]);
            if (cen[0, 6] != "")
                rate = double.Parse(cen[0, 6]);
            vat = conf.parseInt(cen[0, 5]);
            foreignID = conf.parseInt(cen[0, 3]);

            cenaProdej = 0;
            // A currency id of 0 or above selects the foreign-currency price. Otherwise the
            // VAT-included flag chooses between the gross and net column.
            if (foreignID > -1)
            {
                cenaProdej = parseDouble(cen[0, 2]);
            }
            else if (priceVATNC)
                cenaProdej = parseDouble(cen[0, 1]);
            else
                cenaProdej = parseDouble(cen[0, 0]);

            // проверяем если в доретейле есть цена для данной позиции..
            if (dp != null)
            {
                // A customer-specific price for this item replaces price, currency and VAT flag.
                // The rate is replaced only when the currency id is above 0 and a rate is stored.
                String[,] vyjimky = oiStatic.execSQL("SELECT SKzNC.NakupC, RefCM, SDPH, cmkurs FROM SKzNC Where RefAd=" + dp.customer + " And RefAg=" + itemID);
                if (vyjimky.GetLength(0) > 0)
                {
                    foreignID = conf.parseInt(vyjimky[0, 1]);
                    if (vyjimky[0, 3] != "" && foreignID > 0)
                        rate = double.Parse(vyjimky[0, 3]);
                    cenaProdej = parseDouble(vyjimky[0, 0]);
                    priceVATNC = parseBool(vyjimky[0, 2]);
                }
            }

            // Id 0 is treated like -1, meaning no foreign currency, so the lookup below finds no
            // code and the home currency stays.
            if (foreignID == 0) foreignID = -1;
            String[,] cur = oiStatic.execSQL("SELECT kod FROM sCMeny WHERE iD=" + foreignID);
            if (cur.GetLength(0) > 0)
            {
                foreign = cur[0, 0];
            }
            // Conversion runs only when the price currency differs from the document's. A foreign
            // price on a home-currency document becomes price times rate, for example 10 x 25 =
            // 250. A home price on a foreign document becomes price divided by dp.ratio, for
            // example 250 / 25 = 10. Between two foreign currencies both steps apply, for example
            // 10 x 25 / 27 ≈ 9.26.
            if ((dp == null || foreign != dp.foreign))
            {
                if (foreignID != -1 && dp != null && dp.foreign == "")
                {
                    cenaProdej *= rate;
                    foreignID = -1;
                    //prices are in foreign currency and goods are at internal
                    //set price to internal one
                    foreign = conf.mena;
                }
                else if (dp != null && foreignID == -1 && dp.foreign != "")
                {
                    //goods are set to selected foreign currency
                    cenaProdej /= dp.ratio;
                    foreign = dp.foreign;
                }
                else if (dp != null && foreignID != -1 && dp.foreign != "" && foreign != dp.foreign)
                {
                    //goods are not set to selected foreign currency 
                    //set price to internal one
                    cenaProdej *= rate;

                    cenaProdej /= dp.ratio;
                    foreign = dp.foreign;
                }
            }

            // conf.dph holds VAT fractions by index, so a rate of 0.21 gives a multiplier of 1.21.
            Double multi = 1 + conf.dph[vat];

            if (priceVATNC)
            {
                //вычисляем цены без НДС
                multi = Configuration.myRound(1 / multi, 4);
                // On a document without VAT, both info prices become the net value and the VAT
                // index drops to 0.
                if (dp != null && dp.noVAT)
                {
                    //Цена без ДПХ с Конвертом без ДПХ - забываем о НДС и цены просто переводим в валюту с фирмы
                    cenaProdej *= multi;
                    infoPrice = cenaProdej;
                    infoPriceVAT = cenaProdej;
                    priceVATNC = false;
                    vat = 0;
                }
                else
                {
                    infoPrice = cenaProdej * multi;
                    infoPriceVAT = cenaProdej;
                }
            }
            else
            {
                //цены хранятся без ДПХ
                if (dp != null && dp.noVAT)
                {
                    infoPrice = cenaProdej;
                    infoPriceVAT = cenaProdej;
                    vat = 0;
                }
                else
                {
                    infoPrice = cenaProdej;
                    infoPriceVAT = cenaProdej * multi;
                }
            }
            // The label shows the rate in percent, using the VAT index as it stands after any
            // no-VAT override.
            infoBasehead = "s DPH " + conf.dph[vat] * 100 + "%";
            return new cena(cenaProdej, vat, conf.dph[vat] * 100, priceVATNC, 0, foreignID, details, infoPrice, infoPriceVAT, infoBasehead, foreign, 0, false);
        }

        /// <summary>
        /// Returns the sale price of item itemID inside kit kompletID. It uses the document's price
        /// list when dp.cenyID is set, and otherwise the base list with RelTpCeny 0. Quotes in
        /// cenyID are doubled so they stay inside the SQL literal.
        /// </summary>
        public cena getPriceFromKompletForCustomer(int kompletID, int itemID, DATprijemvydej dp)
        {
            //вытаскиваем цены на позицию из комплекта для заказчика dp
            String sql = "";
            if (dp == null || dp.cenyID == "" || dp.cenyID == null)
            {
                sql = "SELECT SKzCnPol.ProdejC, SKCeny.SDPH, skCeny.RefCm, skcspol.UpravSEx, skcspol.sDPH, skcspol.refcm, skz.reldphp, skceny.RelTpZkr,skcspol.RelTpZkr,skceny.cmkurs ,skcspol.cmkurs FROM skz, skcspol, SKzCnPol, SkCeny where SkCeny.id=SKzCnPol.RefSkCeny and skceny.id=skcspol.refskceny and skz.refskskup=skcspol.refag and skz.id=" + itemID + " and SkCeny.id=SKzCnPol.RefSkCeny and skceny.RelTpCeny=0 AND SKzCnPol.RefAg=" + kompletID;
            }
            else
            {
                sql = "SELECT SKzCnPol.ProdejC, SKCeny.SDPH, skCeny.RefCm, skcspol.UpravSEx, skcspol.sDPH, skcspol.refcm, skz.reldphp, skceny.RelTpZkr,skcspol.RelTpZkr,skceny.cmkurs ,skcspol.cmkurs FROM skz, skcspol, SKzCnPol, SkCeny where SkCeny.id=SKzCnPol.RefSkCeny and SkCeny.id=SKcsPol.RefSkCeny and skz.refskskup=skcspol.refag and skz.id=" + itemID + "  and skceny.id='" + dp.cenyID.Replace("'", "''") + "' AND SKzCnPol.RefAg=" + kompletID;
            }
            String[,] dbdata = oiStatic.execSQL(sql);

            // When the group row's UpravSEx flag is set, its own rate, currency, VAT flag and
            // rounding (columns 10, 5, 4 and 8) replace the price list's (columns 9, 2, 1 and 7).
            // With no matching row, indexing throws.
            bool foreignPrice = parseBool(dbdata[0, 3]);
            double exchange = 1;
            int foreignID = -1;
            int vat = 0;
            bool vatInclu = false;
            int prereceptura = 0;
            if (foreignPrice == true)
            {
                if (dbdata[0, 10] != "") exchange = parseDouble(dbdata[0, 10]);
                foreignID = conf.parseInt(dbdata[0, 5]);
                vatInclu = conf.parseBool(dbdata[0, 4]);
                prereceptura = conf.parseInt(dbdata[0, 8]);
            }
            else
            {
                if (dbdata[0, 9] != "") exchange = parseDouble(dbdata[0, 9]);
                vatInclu = conf.parseBool(dbdata[0, 1]);
                foreignID = conf.parseInt(dbdata[0, 2]);
                prereceptura = conf.parseInt(dbdata[0, 7]);
            }
            String name = conf.mena;
            vat = int.Parse(dbdata[0, 6]);
            String[,] cur = oiStatic.execSQL("SELECT kod from scmeny where id=" + foreignID);
            if (cur.GetLength(0) > 0)
            {
                name = cur[0, 0];
            }
            double manInfoPrice = 0;
            manInfoPrice = parseDouble(dbdata[0, 0]);
            // Currency conversion follows the same three cases as getNakupPrice, using the chosen
            // exchange rate and dp.ratio. It runs only when a document is given.
            if (dp != null && name != dp.foreign)
            {
                if (foreignID != -1 && (dp == null || dp.foreign == ""))
                {
                    manInfoPrice *= exchange;
                    foreignID = -1;
                    name = conf.mena;
                }
                else if (foreignID == -1 && dp.foreign != "")
                {
                    manInfoPrice /= dp.ratio;
                    name = dp.foreign;
                }
                else if (foreignID != -1 && dp.foreign != "" && name != dp.foreign)
                {
                    manInfoPrice *= exchange;
                    manInfoPrice /= dp.ratio;
                    name = dp.foreign;
                }
            }

            double multi = 1 + conf.dph[vat];

            double infoPriceVAT = 0;
            double infoPrice = 0;
            if (vatInclu == true)
            {
                //вычисляем цены без НДС
                multi = Configuration.myRound(1 / multi, 4);
                if (dp != null && dp.noVAT)
                {
                    //Цена без ДПХ с Конвертом без ДПХ - забываем о НДС и цены просто переводим в валюту с фирмы
                    manInfoPrice *= multi;
                    // Rounding uses the negated prereceptura value. When VAT is dropped it is
                    // applied after taking VAT out. Otherwise it is applied to the stored price
                    // before the other price is derived.
                    manInfoPrice = Configuration.myRound(manInfoPrice, -prereceptura);
                    infoPrice = manInfoPrice;
                    infoPriceVAT = manInfoPrice;
                    vatInclu = false;
                    vat = 0;
                }
                else
                {
                    manInfoPrice = Configuration.myRound(manInfoPrice, -prereceptura);
                    infoPrice = manInfoPrice * multi;
                    infoPriceVAT = manInfoPrice;
                }
            }
            else
            {//цены хранятся без ДПХ
                manInfoPrice = Configuration.myRound(manInfoPrice, -prereceptura);
                if (dp != null && dp.noVAT)
                {
                    infoPrice = manInfoPrice;
                    infoPriceVAT = manInfoPrice;
                    vat = 0;
                }
                else
                {
                    infoPrice = manInfoPrice;
                    infoPriceVAT = manInfoPrice * multi;
                }
            }
            String info = "";
            String BCinfo = "";
            return new cena(manInfoPrice, vat, 0, vatInclu, 0, foreignID, info, infoPrice, infoPriceVAT, BCinfo, name, 9999, false);
        }
    }
}
