/*
 * Builds a document summary for printing in four ways and also prints a PrintCE sample page.
 * SouhrnToPrintESC returns one string made from the p... formatting helpers. SouhrnToPrintXT
 * returns newline-separated text and line commands, each placed at a running vertical position.
 * The two SouhrnToPrintCE methods draw directly through PrintCE on a Bluetooth printer. All four
 * summary builders take the same inputs: rows of string dictionaries, a period code that picks the
 * date caption and a group code that picks the grouping caption; MINDATE and MAXDATE are read from
 * the first row only. The PrintCE paths follow a fixed order: construct, Init, set units,
 * configure the printer, set margins, StartDoc and StartPage, draw while advancing a running y,
 * then EndDoc and UnInit.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.IO;
using WelviVio;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Data.Common;
using Microsoft.Win32;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;

namespace WelviVio
{
    public partial class phCommSync
    {
        //uk: metoda pro tisk
        private void Print(bool silent)
        {
            //print object Inesoft PrintCE http://www.inesoft.com/docs/PrintCE-en.html
            PrintCE pce = null;
            // Vertical drawing position in inches (see the unit set below); each drawn item
            // advances it so the next one starts lower.
            double y = 0;

            // If the constructor throws, the method shows the message and returns before Init, so
            // there is nothing to UnInit.
            try
            {
                pce = new PrintCE();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Error"); return; }

            //license key
            pce.Init("My license key");
            pce.Language = Language.kEnglish;

            // Every coordinate, margin and line width in this method is in inches because of this
            // setting; the summary methods below use millimetres instead.
            pce.MeasureUnit = MeasureUnit.kInches;

            // The silent branch configures the printer in code and skips any dialog; the other
            // branch lets the user choose through SetupDlg.
            if (silent)
            {
                //SilentPrintSetup method printing silently Before printing, we needs Printer port and
                //Address if Bluetooth printer.
                //StartDoc method show printing progress window
                PrintInfo info = new PrintInfo();
                // Printer model, Bluetooth port, orientation, colour, draft mode and paper go to
                // SilentPrintSetup; the page range and margins are left at the -1 and 0 values set
                // here, and document margins are set later through pce properties.
                info.printer = Printer.kEpson587;
                info.port = PortType.kBluetooth;
                info.portrait = true;
                info.color_mode = ColorMode.kColor;
                info.draft_mode = true;
                info.paper = Paper.kLetter;
                info.paper_width = info.paper_height = 0;
                info.start_page = info.end_page = -1;
                info.left_margin = info.right_margin = info.top_margin = info.bottom_margin = 0;
               //uk: Set addres for bluetooth printer manually
                byte[] adr = new byte[6] { 0x74, 0x46, 0xA0, 0xd3, 0x0E, 0xFB };
                //uk: Je napsana v opacnem poradi - neptejte proc //en: It is written in the opposite order - do not ask why
                Array.Reverse(adr);
                // Registry.SetValue stores a byte array as a binary value. The reversed address is
                // written under this HKEY_CURRENT_USER key before SilentPrintSetup runs, so it is
                // in place when setup is called.
                const string ekey = "HKEY_CURRENT_USER\\Software\\Inesoft\\PrintCE\\Bluetooth(Microsoft)";
                Registry.SetValue(ekey, "Address", adr);
                // When setup reports false, the method uninitialises, shows an error and returns
                // without drawing anything.
                if (!pce.SilentPrintSetup(this.conf.parent.Handle, info))
                {
                    pce.UnInit(); pce.UnInit();
                    MessageBox.Show("SilentPrintSetup failed !", "Error");
                    return;
                }
                // SilentMode is switched on only after setup has succeeded.
                pce.SilentMode = true;
            }
            else
            {
                //SetupDlg - standard printer setup
                //StartDoc method show printing progress window
                if (!pce.SetupDlg(this.conf.parent.Handle)) { pce.UnInit(); return; }
            }

            //Create a document
            pce.LeftMargin = 1;
            pce.RightMargin = 1;
            pce.TopMargin = 0.7;
            pce.BottomMargin = 0.7;

            // StartDoc and then StartPage must come before any Draw call; everything below lands
            // on this single page.
            pce.StartDoc();
            pce.StartPage();
            
            //First page
            pce.FontSize = 14;
            pce.FontBold = true;
            // Passing half the page width with hCenter centres the title horizontally; y is 0, the
            // top of the printable area.
            pce.DrawAlignedText("PrintCE for Pocket PC", pce.PageWidth / 2, y, TextHorAlign.hCenter, TextVertAlign.vTop);
            // y moves down by the measured height of the same string at the current 14-point bold
            // font, so the bitmap starts right under the title.
            y += pce.GetTextHeight("PrintCE for Pocket PC");
            // The resource is looked up in the calling assembly by its full manifest name; when it
            // is not found the stream is null, the picture is skipped and y stays where it was.
            Stream stream = Assembly.GetCallingAssembly().GetManifestResourceStream("Sample_PrintCE.tiger.bmp");
            if (stream != null)
            {
                Bitmap bitmap = new Bitmap(stream);
                // y advances by 0.9 only if DrawBitmap reports success, which is 0.1 more than the
                // 0.8 passed to it.
                if (pce.DrawBitmap(bitmap, 0, y, 0.8, 0, true))
                    y += 0.9;
            }
            
            pce.LineColor = System.Drawing.Color.Blue;
            pce.LineWidth = 0.05;
            // Three blue lines, 0.05 thick, of lengths 2, 1.5 and 1 inch are spaced 0.3 apart; if
            // y were 0.5 they would lie at 0.5, 0.8 and 1.1, and y would end at 1.4.
            pce.DrawLine(0, y, 2, y);
            y += 0.3;
            pce.DrawLine(0, y, 1.5, y);
            y += 0.3;
            pce.DrawLine(0, y, 1, y);
            y += 0.3;

            pce.LineColor = System.Drawing.Color.Yellow;
            pce.FillColor = System.Drawing.Color.Green;
            // The rectangle spans y to y + 0.5 with a yellow outline and green fill; y is not
            // advanced, so the red ellipse at 112 sits inside it, inset 0.05 at top and bottom and
            // running from x 0.5 to 1.5.
            pce.DrawRect(0, y, 2, y + 0.5);

            pce.LineWidth = 0.01;
            pce.LineColor = System.Drawing.Color.Black;
            pce.FillColor = System.Drawing.Color.Red;
            pce.DrawEllipse(0.5, y + 0.05, 1.5, y + 0.45);
            // 0.9 covers the 0.5 rectangle plus a 0.4 gap before the footer text.
            y += 0.9;

        	pce.FontBold = false;
            pce.FontSize = 9;
            pce.DrawText("http:\\\\www.inesoft.com", 0, y);
            
            // EndDoc closes the document before UnInit releases the library.
            pce.EndDoc();
            
            //Free resources.
            pce.UnInit();
            // The confirmation is shown only after silent printing.
            if (silent)
                MessageBox.Show("Silent printing done !","Sample PrintCE");
        }

        //uk: fce pro tisk souhrnu

        //uk: tisk printerem pres ESC
        internal string SouhrnToPrintESC(List<Dictionary<string, string>> dataTisk, int period, int group)
        {
            //uk: Nacteni hlavicky       
            oiStatic.execSQL("SELECT Firma, " +
                "Jmeno, Ulice, PSC, Obec, IC, DIC, " +
                "Tel, mail, registr,web FROM sCompany");

            //ut: data
            string scoita = "";
            // The result is plain string concatenation, so the order of the appends is the order
            // of the printed output; it begins with whatever pCz() returns.
            scoita += pCz();
            //uk: tiskni se: souhrn dokladu  nebo od-do, nebo den,nbo dva dny zpet        
            string strDatumRange = "";
            // Period 0 prints today's date, 1 prints yesterday's, 2 takes the range from the data;
            // any other value leaves the caption empty.
            if (period == 0)
            {
                //dnes
                strDatumRange = DateTime.Now.ToString("dd.MM.yyyy");

            }
            else if (period == 1)
            {
                //vcera
                strDatumRange = DateTime.Now.AddDays(-1).ToString("dd.MM.yyyy");
            }
            else if (period == 2)
            {
                //z filtru

                //nastaveni tisku za libovolne obdobi 

                //uk: pokud tam neco neni
                if (dataTisk.Count > 0)
                {

                    // Only the first row's MINDATE and MAXDATE are used; if either key is missing
                    // the dictionary lookup throws KeyNotFoundException.
                    string mindate = dataTisk[0]["MINDATE"];
                    string maxdate = dataTisk[0]["MAXDATE"];

                    //uk: vybrany od-do
                    if (mindate == maxdate)
                    {
                        // When both ends are equal, a single date is shown instead of a range.
                        strDatumRange = mindate;
                    }
                    else
                    {
                        // For example, MINDATE "A" and MAXDATE "B" give the caption "A - B".
                        strDatumRange = mindate + " - " + maxdate;
                    }
                }
                else
                {
                    // With period 2 and no rows, the caption is this fixed text instead of a date.
                    strDatumRange = "žádné doklady";
                }
            }

            //uk: zprava z filters
            string STR_TISK_ZPRAVA = "";

            // Group 0 and 1 choose the overview text; any other value leaves it empty.
            if (group == 0)
            {
                STR_TISK_ZPRAVA = "podle forem úhrady";
            }
            else if (group == 1)
            {
                STR_TISK_ZPRAVA = "podle druhu dokladu";
            }





            //uk: Kniha tisku (EPSON) sinteza vyse uvedenych textu 






            scoita += pBig()
                //uk: Nazev doklady(predvolba?)
            + pRight() + "Souhrn dokladů" + pNL() + pNL() + pNormal()
                //uk: od_do
            + pBig() + pRight() + strDatumRange + pNL()
            + pNL() + pNormal()
                //uk: tisk zlava
            + pLeft()

                //uk: row tisk
            + pNormal() + pRegular() + "Čas tisku: " + pBold()
                //uk: Datum a cas tisku
            + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + pNL()

            + pLeft()

                //uk: row tisk
            + pNormal() + pRegular() + "Přehled: " + pBold()
            + STR_TISK_ZPRAVA + pNL()

            + pLeft() + pSmall() + pBold() + pLine() + pNL();


            // This header tests only group == 0, so any other group value, including ones with an
            // empty overview text, gets the second heading.
            if (group == 0)
            {
                scoita += pLeft() + pNormal() + pBold() + "Forma úhrady" + pNL();
            }
            else
            {
                scoita += pLeft() + pNormal() + pBold() + "Druh dokladu" + pNL();
            }


            // The spaces in this header line up with the row widths used below: 4 for the count,
            // then two 17-wide amount fields.
            scoita += pLeft() + pNormal() + pBold() +
            "Počet            bez DPH          vč. DPH měna" + pNL();



            scoita += pLeft() + pSmall() + pBold() + pLine() + pNL();


            // Each row adds a label line from POPIS followed by a count line, which also carries
            // the amounts when the rule below allows.
            foreach (Dictionary<string, string> row in dataTisk)
            {

                // int.Parse throws FormatException on a non-numeric TYPDOKLADU, which aborts the
                // whole summary.
                int typDokladu = int.Parse(row["TYPDOKLADU"]);

                //uk: Text
                scoita += pLeft() + pNormal() + pBold() + row["POPIS"] + pNL();


                // Amounts are printed when conf.prevodOceneni is true, or when conf.isIN(type,
                // "5") is false; for example, with prevodOceneni false and a type for which isIN
                // returns true, only the count is shown.
                if ((conf.prevodOceneni == true) || (!conf.isIN(typDokladu, "5")))
                {

                    // Type 4 never gets amounts, even when the outer test passes.
                    if (typDokladu != 4)
                    {

                        // Count is padded by fillR to width 4, followed by "x  ", then TOTAL and
                        // TOTALVAT through fillNum at width 17 each, a space, and the currency in
                        // regular weight.
                        scoita += pLeft() + pNormal() + pBold() +
                            fillR(row["COUNT"], 4) + "x  " +
                            fillNum(row["TOTAL"], 17) +
                            fillNum(row["TOTALVAT"], 17)+" "
                            +pRegular()
                            + row["CURR"] + pNL();
                    }
                    else
                    {
                        scoita += pLeft() + pNormal() + pBold() +
                            fillR(row["COUNT"], 4) + "x  " + pNL();
                    }

                }
                else//uk: pouze pocet
                {
                    // Same count-only line as for type 4.
                    scoita += pLeft() + pNormal() + pBold() +
                        fillR(row["COUNT"], 4) + "x  " + pNL();
                }
            }

            // The footer adds a rule, a small credit line, a second rule from pLine2 and three
            // blank line feeds.
            scoita += pLeft() + pSmall() + pBold() + pLine() + pNL()
            + pLeft() + pSmall() + " Vytvořeno plusMobile www.zaldetec.example (c)RalleZa s.r.o." + pNL()
            +pLeft() + pSmall() + pBold() + pLine2() + pNL()
            + pNL()
            + pNL()
            + pNL()
            ;

            // Only the built text is returned; sending it to a printer is left to the caller.
            return scoita;
        }
        //uk: data v textu - kovertor do IN
        internal string SouhrnToPrintXT(List<Dictionary<string, string>> dataTisk, int period, int group)
        {
            //uk: Nacteni hlavicky       
            oiStatic.execSQL("SELECT Firma, " +
                "Jmeno, Ulice, PSC, Obec, IC, DIC, " +
                "Tel, mail, registr,web FROM sCompany");

            //ut: data
            string strDatumRange = "";
            //uk: tiskni se: souhrn dokladu  nebo od-do, nebo den,nbo dva dny zpet        
            
            if (period == 0)
            {
                //dnes
                strDatumRange = DateTime.Now.ToString("dd.MM.yyyy");

            }
            else if (period == 1)
            {
                //vcera
                strDatumRange = DateTime.Now.AddDays(-1).ToString("dd.MM.yyyy");
            }
            else if (period == 2)
            {
                //z filtru

                //nastaveni tisku za libovolne obdobi 

                //uk: pokud tam neco neni
                if (dataTisk.Count > 0)
                {

                    string mindate = dataTisk[0]["MINDATE"];
                    string maxdate = dataTisk[0]["MAXDATE"];

                    //uk: vybrany od-do
                    if (mindate == maxdate)
                    {
                        strDatumRange = mindate;
                    }
                    else
                    {
                        strDatumRange = mindate + " - " + maxdate;
                    }
                }
                else
                {
                    strDatumRange = "žádné doklady";
                }
            }

            //uk: zprava z filters
            string STR_TISK_ZPRAVA = "";

            if (group == 0)
            {
                STR_TISK_ZPRAVA = "podle forem úhrady";
            }
            else if (group == 1)
            {
                STR_TISK_ZPRAVA = "podle druhu dokladu";
            }





            //uk: Kniha tisku (EPSON) sinteza vyse uvedenych textu 

            System.Text.StringBuilder scoita = new System.Text.StringBuilder();

            // line1 is the vertical position written into every command. Traced: title at 7, date
            // at 12, rule at 17, print time at 18, overview at 22, rule at 26, group heading at
            // 27, column headers at 31, rule at 35, first row at 36.
            int line1 = 7;
            // These "A," and "L," lines are written as literal command text; the later lines come
            // from prnText and prnLine.
            scoita.AppendLine("A,0," + line1 + ",4,,0,0,0^Souhrn dokladů");
            line1 += 5;



            scoita.AppendLine("A,15," + line1 + ",4,,0,0,0^" + strDatumRange);
            line1 += 5;




            scoita.AppendLine("L,0," + line1 + ",1^");
            line1 += 1;



            // prnText gets an x position, the current line1, a size value of 3, a false flag and
            // the text to print.
            scoita.AppendLine(prnText(0, line1, 3, false, "Čas tisku: " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss")));
            line1 += 4;


            scoita.AppendLine(prnText(0, line1, 3, false, "Přehled: " + STR_TISK_ZPRAVA));
            line1 += 4;


            scoita.AppendLine(prnLine(line1, 1));
            line1 += 1;

            // As in the ESC version, only group == 0 selects the first heading.
            if (group == 0)
            {
                scoita.AppendLine(prnText(0, line1, 3, false, "Forma úhrady"));
            }
            else
            {
                scoita.AppendLine(prnText(0, line1, 3, false, "Druh dokladu"));
            }


            line1 += 4;


            // All four column headings share one line1, at x 2, 20, 40 and 60; the row values
            // below reuse those x positions.
            scoita.AppendLine(prnText(2, line1, 3, false, "Počet"));
            scoita.AppendLine(prnText(20, line1, 3, false, "bez DPH"));
            scoita.AppendLine(prnText(40, line1, 3, false, "vč. DPH"));
            scoita.AppendLine(prnText(60, line1, 3, false, "měna"));

            line1 += 4;


            scoita.AppendLine(prnLine(line1, 1));


            line1 += 1;


            // Each row takes 8 units: the label at line1 and the count line at line1 + 4. Row n
            // (from 0) therefore starts at 36 + 8n, and with N rows the closing rule lands at 36 +
            // 8N.
            foreach (Dictionary<string, string> row in dataTisk)
            {

                int typDokladu = int.Parse(row["TYPDOKLADU"]);

                //uk: Text

                scoita.AppendLine(prnText(0, line1, 3, false, row["POPIS"]));
                line1 += 4;


                // The count is printed for every row; only the amounts and currency depend on the
                // test below.
                scoita.AppendLine(prnText(2, line1, 3, false, row["COUNT"] + "x"));

                if ((conf.prevodOceneni == true) || (!conf.isIN(typDokladu, "5")))
                {
                    if (typDokladu != 4)
                    {
                        // Here fillNumX receives the raw TOTAL string, whereas the PrintCE methods
                        // pass the value returned by conf.parseDouble.
                        scoita.AppendLine(prnText(20, line1, 3, false, fillNumX(row["TOTAL"])));
                        scoita.AppendLine(prnText(40, line1, 3, false, fillNumX(row["TOTALVAT"])));
                        scoita.AppendLine(prnText(60, line1, 3, false, row["CURR"]));
                    }
                }
                // The increment happens whether or not amounts were printed, so every row uses the
                // same height.
                line1 += 4;
            }

            // Footer: rule at the current line1, credit text one unit lower at size 2.5, then a
            // closing prnLine with 3 as its second argument four units further down.
            scoita.AppendLine(prnLine(line1, 1));
            line1 += 1;


            scoita.AppendLine(prnText(5, line1, 2.5, false, " Vytvořeno plusMobile www.zaldetec.example (c)RalleZa s.r.o."));
            line1 += 4;


            scoita.AppendLine(prnLine(line1, 3));
            line1 += 1;

            // Each command ends with the newline added by AppendLine.
            return scoita.ToString();
        }

        //uk: Tisk pres PrintCE (netestovano tım co je pouze pres bluetooth)
        internal void SouhrnToPrintCE(List<Dictionary<string, string>> dataTisk, int period, int group)
        {
            //uk: Nacteni hlavicky       
            oiStatic.execSQL("SELECT Firma, " +
                "Jmeno, Ulice, PSC, Obec, IC, DIC, " +
                "Tel, mail, registr,web FROM sCompany");

            //ut: data
            string strDatumRange = "";
            //uk: tiskni se: souhrn dokladu  nebo od-do, nebo den,nbo dva dny zpet        
            if (period == 0)
            {
                //dnes
                strDatumRange = DateTime.Now.ToString("dd.MM.yyyy");

            }
            else if (period == 1)
            {
                //vcera
                strDatumRange = DateTime.Now.AddDays(-1).ToString("dd.MM.yyyy");
            }
            else if (period == 2)
            {
                //z filtru

                //nastaveni tisku za libovolne obdobi 

                //uk: pokud tam neco neni
                if (dataTisk.Count > 0)
                {

                    string mindate = dataTisk[0]["MINDATE"];
                    string maxdate = dataTisk[0]["MAXDATE"];

                    //uk: vybrany od-do
                    if (mindate == maxdate)
                    {
                        strDatumRange = mindate;
                    }
                    else
                    {
                        strDatumRange = mindate + " - " + maxdate;
                    }
                }
                else
                {
                    strDatumRange = "žádné doklady";
                }
            }

            //uk: zprava z filters
            string STR_TISK_ZPRAVA = "";

            if (group == 0)
            {
                STR_TISK_ZPRAVA = "podle forem úhrady";
            }
            else if (group == 1)
            {
                STR_TISK_ZPRAVA = "podle druhu dokladu";
            }

            //uk: printer object Inesoft PrintCE http://www.inesoft.com/docs/PrintCE-en.html
            PrintCE pce = null;
            // Constructor failure ends the method with a message box before Init is called.
            try
            {
                pce = new PrintCE();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Error"); return; }

            //license key
            pce.Init("YOUR-PRINTCE-LICENSE-KEY");
            pce.Language = Language.kEnglish;

            // Margins, positions, line widths and y steps below are all in millimetres.
            pce.MeasureUnit = MeasureUnit.kMillimeters;


            //SilentPrintSetup method printing silently Before printing, we needs Printer port and
            //Address if Bluetooth printer.
            //StartDoc method show printing progress window
            PrintInfo info = new PrintInfo();
            // Printer settings as in Print's silent branch, except that the Bluetooth address
            // comes from configuration instead of a fixed array.
            info.printer = Printer.kEpson587;
            info.port = PortType.kBluetooth;
            info.portrait = true;
            info.color_mode = ColorMode.kColor;
            info.draft_mode = true;
            info.paper = Paper.kLetter;
            info.paper_width = info.paper_height = 0;
            info.start_page = info.end_page = -1;
            info.left_margin = info.right_margin = info.top_margin = info.bottom_margin = 0;
            //uk: Set addres for bluetooth printer manually
            byte[] adr = new byte[6];
            // conf.adresaBT is read as six two-character hex pairs p0..p5 into adr[0]..adr[5]; a
            // string shorter than 12 characters makes Substring throw ArgumentOutOfRangeException,
            // and a non-hex pair makes byte.Parse throw FormatException.
            for (int i = 0; i < 6; i++) { adr[i] = byte.Parse(conf.adresaBT.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);}
            
            //uk: Je napsana v opacnem poradi - neptejte proc //en: It is written in the opposite order - do not ask why
            Array.Reverse(adr);
            // Running vertical position in millimetres from the top of the printable area.
            double y = 0;

            const string ekey = "HKEY_CURRENT_USER\\Software\\Inesoft\\PrintCE\\Bluetooth(Microsoft)";

            // After the reversal, adr holds p5..p0; it is stored before SilentPrintSetup so setup
            // can find it.
            Registry.SetValue(ekey, "Address", adr);
            // On failure nothing is drawn; the method uninitialises, reports and returns.
            if (!pce.SilentPrintSetup(this.conf.parent.Handle, info))
            {
                pce.UnInit(); pce.UnInit();
                MessageBox.Show("SilentPrintSetup failed !", "Error");
                return;
            }

            pce.SilentMode = true;

            //Create a document
            pce.LeftMargin = 10;
            pce.RightMargin = 10;
            pce.TopMargin = 10;
            pce.BottomMargin = 10;

            // Document and page must be opened before any drawing; the whole summary is drawn on
            // this one page.
            pce.StartDoc();
            pce.StartPage();

            //uk: tisk
            pce.FontSize = 12;
            pce.FontBold = true;

            // Right-aligned at PageWidth. The y steps trace to: title 0, date 6, rule 12, time and
            // overview 14, rule and column headers 20, rule 24, first row 25.
            pce.DrawAlignedText("Souhrn dokladů", pce.PageWidth, y, TextHorAlign.hRight, TextVertAlign.vTop); y += 6;
            pce.FontSize = 10;
            pce.FontBold = true;
            pce.DrawAlignedText(strDatumRange, pce.PageWidth, y, TextHorAlign.hRight, TextVertAlign.vTop); y += 6;
            pce.LineWidth = 0.2;
            pce.DrawLine(0, y, pce.PageWidth, y); y += 2;
            pce.FontBold = false;

            pce.DrawAlignedText("Čas tisku: " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"), 0, y, TextHorAlign.hLeft, TextVertAlign.vTop);
            // Print time and overview share one line, with the overview starting 100 mm from the
            // left.
            pce.DrawAlignedText("Přehled: " + STR_TISK_ZPRAVA, 100, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 6;
            // The rule and the column headings use the same y, so the headings hang just below the
            // line because of vTop alignment.
            pce.DrawLine(0, y, pce.PageWidth, y);
            if (group == 0)
                pce.DrawAlignedText("Forma úhrady", 0, y, TextHorAlign.hLeft, TextVertAlign.vTop);
            else
                pce.DrawAlignedText("Druh dokladu", 0, y, TextHorAlign.hLeft, TextVertAlign.vTop);

            // Count, net and gross are right-aligned to x 70, 100 and 130; currency starts
            // left-aligned at 140.
            pce.DrawAlignedText("Počet", 70, y, TextHorAlign.hRight, TextVertAlign.vTop);
            pce.DrawAlignedText("Bez DPH", 100, y, TextHorAlign.hRight, TextVertAlign.vTop);
            pce.DrawAlignedText("Vč. DPH", 130, y, TextHorAlign.hRight, TextVertAlign.vTop);
            pce.DrawAlignedText("Měna", 140, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4;
            pce.DrawLine(0, y, pce.PageWidth, y);
            y += 1;

            // Each row is 4 mm high; with three rows they sit at 25, 29 and 33, and the closing
            // rule lands at 37.
            foreach (Dictionary<string, string> row in dataTisk)
            {

                int typDokladu = int.Parse(row["TYPDOKLADU"]);

                //uk: Text
                pce.DrawAlignedText(row["POPIS"], 0, y, TextHorAlign.hLeft, TextVertAlign.vTop);
                pce.DrawAlignedText(row["COUNT"] + "x", 70, y, TextHorAlign.hRight, TextVertAlign.vTop);

                // Same amount rule as the other builders: type 4 never shows amounts, and the
                // others show them when prevodOceneni is true or isIN(type, "5") is false.
                if ((conf.prevodOceneni == true) || (!conf.isIN(typDokladu, "5")))
                {
                    if (typDokladu != 4)
                    {
                        // TOTAL and TOTALVAT are converted with conf.parseDouble before fillNumX
                        // formats them.
                        pce.DrawAlignedText(fillNumX(conf.parseDouble(row["TOTAL"])), 100, y, TextHorAlign.hRight, TextVertAlign.vTop);
                        pce.DrawAlignedText(fillNumX(conf.parseDouble(row["TOTALVAT"])), 130, y, TextHorAlign.hRight, TextVertAlign.vTop);
                        pce.DrawAlignedText(row["CURR"], 140, y, TextHorAlign.hLeft, TextVertAlign.vTop);
                    }
                }

                y += 4;
            }

            // A thicker 0.5 mm rule closes the table, and the 7-point credit line goes 1 mm below
            // it, right-aligned.
            pce.LineWidth = 0.5;
            pce.DrawLine(0, y, pce.PageWidth, y);
            y += 1;
            pce.FontSize = 7;
            pce.FontBold = false;
            pce.DrawAlignedText("Vytvořeno systémem plusMobile - nadstavby nad Pohodu / www.zaldetec.example (c)RalleZa s.r.o.", pce.PageWidth, y, TextHorAlign.hRight, TextVertAlign.vTop);

            // EndDoc closes the document; UnInit then releases the library.
            pce.EndDoc();

            //Free resources.
            pce.UnInit();
        }

        //uk:copy with setting pocked 8 mm na Epson
        internal void SouhrnToPrintCEepson(List<Dictionary<string, string>> dataTisk, int period, int group)
        {
            //uk: Nacteni hlavicky       
            oiStatic.execSQL("SELECT Firma, " +
                "Jmeno, Ulice, PSC, Obec, IC, DIC, " +
                "Tel, mail, registr,web FROM sCompany");

            //ut: data
            string strDatumRange = "";
            //uk: tiskni se: souhrn dokladu  nebo od-do, nebo den,nbo dva dny zpet        
            if (period == 0)
            {
                //dnes
                strDatumRange = DateTime.Now.ToString("dd.MM.yyyy");

            }
            else if (period == 1)
            {
                //vcera
                strDatumRange = DateTime.Now.AddDays(-1).ToString("dd.MM.yyyy");
            }
            else if (period == 2)
            {
                //z filtru

                //nastaveni tisku za libovolne obdobi 

                //uk: pokud tam neco neni
                if (dataTisk.Count > 0)
                {

                    string mindate = dataTisk[0]["MINDATE"];
                    string maxdate = dataTisk[0]["MAXDATE"];

                    //uk: vybrany od-do
                    if (mindate == maxdate)
                    {
                        strDatumRange = mindate;
                    }
                    else
                    {
                        strDatumRange = mindate + " - " + maxdate;
                    }
                }
                else
                {
                    strDatumRange = "žádné doklady";
                }
            }

            //uk: zprava z filters
            string STR_TISK_ZPRAVA = "";

            if (group == 0)
            {
                STR_TISK_ZPRAVA = "podle forem úhrady";
            }
            else if (group == 1)
            {
                STR_TISK_ZPRAVA = "podle druhu dokladu";
            }

            //uk: printer object Inesoft PrintCE http://www.inesoft.com/docs/PrintCE-en.html
            PrintCE pce = null;
            try
            {
                pce = new PrintCE();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Error"); return; }

            //license key
            pce.Init("YOUR-PRINTCE-LICENSE-KEY");
            pce.Language = Language.kEnglish;

            pce.MeasureUnit = MeasureUnit.kMillimeters;


            //SilentPrintSetup method printing silently Before printing, we needs Printer port and
            //Address if Bluetooth printer.
            //StartDoc method show printing progress window
            PrintInfo info = new PrintInfo();
            // This method draws the same summary as SouhrnToPrintCE; it differs in this printer
            // model and in the 9-point footer font.
            info.printer = Printer.kEpsonTM88;
            info.port = PortType.kBluetooth;
            info.portrait = true;
            info.color_mode = ColorMode.kColor;
            info.draft_mode = true;
            info.paper = Paper.kLetter;
            info.paper_width = info.paper_height = 0;
            info.start_page = info.end_page = -1;
            info.left_margin = info.right_margin = info.top_margin = info.bottom_margin = 0;
            //uk: Set addres for bluetooth printer manually
            byte[] adr = new byte[6];
            // Same hex-pair parsing of conf.adresaBT, with the same exceptions on a short or
            // non-hex string.
            for (int i = 0; i < 6; i++) { adr[i] = byte.Parse(conf.adresaBT.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber); }

            //uk: Je napsana v opacnem poradi - neptejte proc //en: It is written in the opposite order - do not ask why
            Array.Reverse(adr);
            double y = 0;

            const string ekey = "HKEY_CURRENT_USER\\Software\\Inesoft\\PrintCE\\Bluetooth(Microsoft)";

            // The address must be stored before SilentPrintSetup is called.
            Registry.SetValue(ekey, "Address", adr);
            if (!pce.SilentPrintSetup(this.conf.parent.Handle, info))
            {
                pce.UnInit(); pce.UnInit();
                MessageBox.Show("SilentPrintSetup failed !", "Error");
                return;
            }

            pce.SilentMode = true;

            //Create a document
            pce.LeftMargin = 10;
            pce.RightMargin = 10;
            pce.TopMargin = 10;
            pce.BottomMargin = 10;

            // Drawing steps and y positions match SouhrnToPrintCE: first data row at y 25, each
            // row 4 mm high.
            pce.StartDoc();
            pce.StartPage();

            //uk: tisk
            pce.FontSize = 12;
            pce.FontBold = true;

            pce.DrawAlignedText("Souhrn dokladů", pce.PageWidth, y, TextHorAlign.hRight, TextVertAlign.vTop); y += 6;
            pce.FontSize = 10;
            pce.FontBold = true;
            pce.DrawAlignedText(strDatumRange, pce.PageWidth, y, TextHorAlign.hRight, TextVertAlign.vTop); y += 6;
            pce.LineWidth = 0.2;
            pce.DrawLine(0, y, pce.PageWidth, y); y += 2;
            pce.FontBold = false;

            pce.DrawAlignedText("Čas tisku: " + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"), 0, y, TextHorAlign.hLeft, TextVertAlign.vTop);
            pce.DrawAlignedText("Přehled: " + STR_TISK_ZPRAVA, 100, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 6;
            pce.DrawLine(0, y, pce.PageWidth, y);
            if (group == 0)
                pce.DrawAlignedText("Forma úhrady", 0, y, TextHorAlign.hLeft, TextVertAlign.vTop);
            else
                pce.DrawAlignedText("Druh dokladu", 0, y, TextHorAlign.hLeft, TextVertAlign.vTop);

            pce.DrawAlignedText("Počet", 70, y, TextHorAlign.hRight, TextVertAlign.vTop);
            pce.DrawAlignedText("Bez DPH", 100, y, TextHorAlign.hRight, TextVertAlign.vTop);
            pce.DrawAlignedText("Vč. DPH", 130, y, TextHorAlign.hRight, TextVertAlign.vTop);
            pce.DrawAlignedText("Měna", 140, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4;
            pce.DrawLine(0, y, pce.PageWidth, y);
            y += 1;

            foreach (Dictionary<string, string> row in dataTisk)
            {

                int typDokladu = int.Parse(row["TYPDOKLADU"]);

                //uk: Text
                pce.DrawAlignedText(row["POPIS"], 0, y, TextHorAlign.hLeft, TextVertAlign.vTop);
                pce.DrawAlignedText(row["COUNT"] + "x", 70, y, TextHorAlign.hRight, TextVertAlign.vTop);

                // Amounts appear when prevodOceneni is true or isIN(type, "5") is false, and never
                // for type 4.
                if ((conf.prevodOceneni == true) || (!conf.isIN(typDokladu, "5")))
                {
                    if (typDokladu != 4)
                    {
                        pce.DrawAlignedText(fillNumX(conf.parseDouble(row["TOTAL"])), 100, y, TextHorAlign.hRight, TextVertAlign.vTop);
                        pce.DrawAlignedText(fillNumX(conf.parseDouble(row["TOTALVAT"])), 130, y, TextHorAlign.hRight, TextVertAlign.vTop);
                        pce.DrawAlignedText(row["CURR"], 140, y, TextHorAlign.hLeft, TextVertAlign.vTop);
                    }
                }

                y += 4;
            }

            pce.LineWidth = 0.5;
            pce.DrawLine(0, y, pce.PageWidth, y);
            y += 1;
            // Footer font is 9 points here, against 7 in SouhrnToPrintCE.
            pce.FontSize = 9;
            pce.FontBold = false;
            pce.DrawAlignedText("Vytvořeno systémem plusMobile - nadstavby nad Pohodu / www.zaldetec.example (c)RalleZa s.r.o.", pce.PageWidth, y, TextHorAlign.hRight, TextVertAlign.vTop);

            // Close the document before releasing the library.
            pce.EndDoc();

            //Free resources.
            pce.UnInit();
        }


    }
}
