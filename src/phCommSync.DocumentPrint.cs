/*
 * Loads one stored document, header from D and lines from Dpol, together with company, partner,
 * delivery and payment data, into a tiskDoklad. It then renders that document for one output kind:
 * HTML (optionally saved to a file), ESC/POS text, XT command text, SmartMobileFM frames, or
 * drawing through PrintCE on bluetooth printers. Prices, VAT bases and cash rounding are computed
 * once in nactiDoklad, so every format shows the same totals; the renderers only lay them out and
 * drop prices and totals when noPrices is set. When the ID is not found, each renderer gets null
 * from nactiDoklad and stops: the text formats return " ", the SmartPrinter path returns an empty
 * list, and the PrintCE paths print nothing. tiskText, tiskEET, tiskSazba and tiskAdresa supply
 * the lines that all layouts share.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;

namespace WelviVio
{
    public partial class phCommSync
    {
        //--------------tisk dokladu ulozeneho v D a Dpol------------------------------------------

        /// <summary>
        /// Radek dokladu pro tisk; cenaMJ je jednotkova cena s DPH, celkem je po sleve.
        /// </summary>
        private class tiskRadek
        {
            /// <summary>
            /// serial and pozn are printed under the item name, and only when they are not empty.
            /// </summary>
            internal string nazev, mj, serial, pozn;
            /// <summary>
            /// VAT rate index into conf.dph; a value outside 0-3 gets rate 0 and is added to no VAT
            /// bucket.
            /// </summary>
            internal int dph;
            /// <summary>
            /// mnozstvi may be negative; the SmartPrinter path sends such lines as negative items
            /// with absolute values.
            /// </summary>
            internal double mnozstvi, cenaMJ, sleva, celkem;
        }

        /// <summary>
        /// Doklad nacteny z D a Dpol; zaklad a dan jsou po sazbach 0-3 (conf.dph).
        /// </summary>
        private class tiskDoklad
        {
            internal printHeader ph;
            internal int typ, podtyp;
            internal string cislo, datum, splatnost, mena, uhrada, poznamka, fik, bkp, pkp;
            /// <summary>
            /// Set when relevantEET reports the document as not relevant; the SmartPrinter path
            /// uses it to choose the sale type.
            /// </summary>
            internal bool nonFiscal;
            /// <summary>
            /// ratio is 1 unless the document has a foreign currency; zaokrouhleni is nonzero only
            /// for type 0 after cash rounding.
            /// </summary>
            internal double ratio, celkem, zaokrouhleni;
            /// <summary>
            /// Indexed by the line's dph value, so index a holds the base and tax for rate
            /// conf.dph[a].
            /// </summary>
            internal double[] zaklad = new double[4], dan = new double[4];
            /// <summary>
            /// Filled by tiskAdresa; a list stays empty when its table has no row, which hides that
            /// block in every layout.
            /// </summary>
            internal List<string> firma = new List<string>(), partner = new List<string>(), prijemce = new List<string>();
            /// <summary>
            /// DokladToPrintPCE temporarily replaces this list with one page of lines and restores
            /// it after printing.
            /// </summary>
            internal List<tiskRadek> radky = new List<tiskRadek>();
        }

        /// <summary>
        /// Nacte doklad s ID cislo; null kdyz v D neni. Ceny pocita jako solveEET: bez printDiscount
        /// je sleva zapoctena do ceny, prodejka (typ 0) se zaokrouhli podle D.Rounding a rozdil je
        /// v zaokrouhleni.
        /// </summary>
        private tiskDoklad nactiDoklad(int cislo, bool noPrices)
        {
            // The column order of this SELECT fixes every d[0, n] index below (0 TypDokladu
            // through 15 PKP), so changing the column list means renumbering those reads.
            string[,] d = oiDoklady.execSQL("SELECT TypDokladu, TypDanoveho, Cislo, Datum, DatDo, RefAD, RefADdod, RelForUh, Poznamka, CiziMena, Ratio, PriceVAT, Rounding, FIK, BKP, PKP FROM D WHERE ID=@p0", cislo);
            if (d.GetLength(0) == 0) return null;

            tiskDoklad td = new tiskDoklad();
            // int.Parse throws on a non-numeric type, unlike the conf.parseInt calls used for the
            // other numeric fields.
            td.typ = int.Parse(d[0, 0]);
            td.podtyp = conf.parseInt(d[0, 1]);
            // The header captions depend on type, subtype and noPrices, so the same document can
            // carry different labels with and without prices.
            td.ph = conf.getHeader(td.typ, td.podtyp, noPrices);
            td.cislo = d[0, 2];
            // Both dates go through tiskDatum, so a stored value that does not parse is printed as
            // it is.
            td.datum = tiskDatum(d[0, 3], "dd.MM.yyyy HH:mm");
            td.splatnost = tiskDatum(d[0, 4], "dd.MM.yyyy");
            // nevyplnena splatnost se uklada jako 2099-01-01
            if (td.splatnost.EndsWith("2099")) td.splatnost = "";
            td.poznamka = d[0, 8];
            // A nonempty CiziMena switches both the currency code and the ratio; otherwise the
            // home currency conf.currency applies with ratio 1.
            td.mena = valS(d[0, 9]) ? d[0, 9] : conf.currency;
            td.ratio = valS(d[0, 9]) ? conf.parseDouble(d[0, 10]) : 1;
            td.fik = d[0, 13];
            td.bkp = d[0, 14];
            td.pkp = d[0, 15];
            td.nonFiscal = !relevantEET(cislo);

            // Only the first company row is used; its eleven columns make tiskAdresa prefix
            // columns 5 and 6 and append Tel, mail, registr and web without labels.
            string[,] t = oiStatic.execSQL("SELECT Firma, Jmeno, Ulice, PSC, Obec, IC, DIC, Tel, mail, registr, web FROM sCompany");
            if (t.GetLength(0) > 0) tiskAdresa(td.firma, t, "IČ: ", "DIČ: ");
            // A RefAD of 0 or an unparsable value means no partner, so td.partner stays empty.
            if (conf.parseInt(d[0, 5]) > 0)
            {
                t = oiStatic.execSQL("SELECT Firma, Jmeno, Ulice, PSC, Obec, ICO, DIC FROM AD WHERE ID=@p0", d[0, 5]);
                if (t.GetLength(0) > 0) tiskAdresa(td.partner, t, "IČ: ", "DIČ: ");
            }
            if (conf.parseInt(d[0, 6]) > 0)
            {
                // The delivery address has only five columns, so the empty prefixes passed here
                // are never used.
                t = oiStatic.execSQL("SELECT Firma2, Jmeno2, Ulice2, PSC2, Obec2 FROM ADdodaci WHERE ID=@p0", d[0, 6]);
                if (t.GetLength(0) > 0) tiskAdresa(td.prijemce, t, "", "");
            }
            td.uhrada = "";
            // RelForUh uses -1 for "none", so 0 is accepted as a valid payment form ID.
            if (conf.parseInt(d[0, 7]) > -1)
            {
                t = oiStatic.execSQL("SELECT IDS FROM sFormUh WHERE ID=@p0", d[0, 7]);
                if (t.GetLength(0) > 0) td.uhrada = t[0, 0];
            }

            // Each line triggers its own SKz lookup for unit and catalogue name.
            string[,] p = oiDoklady.execSQL("SELECT RefSKz, Mnozstvi, PriceMJ, Discount, SDPH, RelSzDPH, VCislo, SText, Pozn FROM Dpol WHERE RefAg=@p0", cislo);
            for (int i = 0; i < p.GetLength(0); i++)
            {
                tiskRadek r = new tiskRadek();
                r.nazev = p[i, 7];
                r.serial = p[i, 6];
                r.pozn = p[i, 8];
                r.mj = "";
                string[,] skz = oiStatic.execSQL("SELECT MJ, Nazev FROM SKz WHERE ID=@p0", p[i, 0]);
                if (skz.GetLength(0) > 0)
                {
                    r.mj = skz[0, 0];
                    // Text stored on the line wins; the catalogue name is used only when SText is
                    // empty.
                    if (!valS(r.nazev)) r.nazev = skz[0, 1];
                }
                r.mnozstvi = conf.parseDouble(p[i, 1]);
                double cena = conf.parseDouble(p[i, 2]);
                r.sleva = conf.parseDouble(p[i, 3]);
                // Without printDiscount the discount is folded into the price and cleared, e.g.
                // 100 at 10 % becomes 90 with sleva 0, so no discount column or line is printed
                // later.
                if (!conf.printDiscount && r.sleva != 0)
                {
                    cena = cena * (1 - r.sleva / 100);
                    r.sleva = 0;
                }
                r.dph = conf.parseInt(p[i, 5]);
                // An index outside 0-3 gets rate 0, so its price is taken as it is.
                double sazba = (r.dph >= 0 && r.dph < 4) ? conf.dph[r.dph] : 0;
                // PriceVAT marks a stored price that already includes VAT; otherwise VAT is added,
                // e.g. 90 at rate 0.21 gives 108.9.
                r.cenaMJ = parseBool(p[i, 4]) ? cena : cena * (1 + sazba);
                // Example: qty 2, cenaMJ 121, sleva 10 gives 2 × 121 × 0.9 = 217.8; with sleva
                // folded in as above the total is also 2 × 108.9 = 217.8.
                r.celkem = r.mnozstvi * r.cenaMJ * (1 - r.sleva / 100);
                if (r.dph >= 0 && r.dph < 4)
                {
                    // Base and tax are taken back out of the gross line total: 217.8 / 1.21 = 180
                    // base and 37.8 tax.
                    td.zaklad[r.dph] += r.celkem / (1 + sazba);
                    td.dan[r.dph] += r.celkem - r.celkem / (1 + sazba);
                }
                td.celkem += r.celkem;
                td.radky.Add(r);
            }

            if (td.typ == 18)
            {
                // pokladni doklad nema polozky, castka je v D
                td.celkem = conf.parseDouble(d[0, 11]);
                // The single synthetic line is named by the note, or by the type's mobilniNazev
                // when there is no note; it is not added to zaklad or dan.
                tiskRadek r = new tiskRadek();
                r.nazev = valS(td.poznamka) ? td.poznamka : td.ph.mobilniNazev;
                r.mj = r.serial = r.pozn = "";
                r.mnozstvi = 1;
                r.cenaMJ = r.celkem = td.celkem;
                td.radky.Add(r);
            }
            else if (td.typ == 0)
            {
                // Direction 1 rounds with Configuration.myRound, 2 rounds up, 3 rounds down; any
                // other value leaves the total as it is.
                int smer = conf.getRoundingSmer(d[0, 12]);
                int hal = conf.getRoundingHal(d[0, 12]);
                // The step count per unit: 2 means halves, 10 means tenths, and 1 means whole
                // units.
                double krok = hal == 1 ? 2 : (hal == 2 ? 10 : 1);
                double zaokr = td.celkem;
                if (smer == 1) zaokr = Configuration.myRound(td.celkem * krok) / krok;
                else if (smer == 2) zaokr = Math.Ceiling(td.celkem * krok) / krok;
                else if (smer == 3) zaokr = Math.Floor(td.celkem * krok) / krok;
                // Example: total 123.37, step 2, rounding up gives ceiling(246.74) / 2 = 123.5, so
                // zaokrouhleni is 0.13; rounding down gives 123 and −0.37.
                td.zaokrouhleni = zaokr - td.celkem;
                td.celkem = zaokr;
            }
            return td;
        }

        /// <summary>
        /// Parses with the current culture; when parsing fails the raw input comes back unchanged.
        /// </summary>
        private string tiskDatum(string input, string format)
        {
            try
            {
                return DateTime.Parse(input).ToString(format);
            }
            catch
            {
                return input;
            }
        }

        /// <summary>
        /// Sloupce 0-4 jsou firma, jmeno, ulice, PSC, obec; 5 a 6 (jsou-li) IC a DIC, dalsi jak jsou.
        /// Prazdne se vynechaji.
        /// </summary>
        private void tiskAdresa(List<string> output, string[,] t, string ic, string dic)
        {
            // Walks every column of the first row, so the number of columns in the SELECT decides
            // which lines appear.
            for (int a = 0; a < t.GetLength(1); a++)
            {
                string v = t[0, a];
                // PSC and Obec are merged into one line, e.g. "11000" and "Praha" give "11000
                // Praha"; Trim removes the space when either part is empty, and column 4 is then
                // skipped.
                if (a == 3) v = (t[0, 3] + " " + t[0, 4]).Trim();
                if (a == 4) continue;
                if (!valS(v)) continue;
                // The prefix is added only after the emptiness check, so an empty IC or DIC
                // produces no bare label.
                if (a == 5) v = ic + v;
                if (a == 6) v = dic + v;
                output.Add(v);
            }
        }

        /// <summary>
        /// Vicereadkovy text nastaveni (offHlavicka, offPaticka) po radcich.
        /// </summary>
        private List<string> tiskText(string text)
        {
            // Null or empty text gives an empty list; CR characters are removed so that CRLF and
            // LF text split the same way, and blank lines are kept.
            List<string> ret = new List<string>();
            if (!valS(text)) return ret;
            foreach (string s in text.Replace("\r", "").Split('\n'))
                ret.Add(s);
            return ret;
        }

        private List<string> tiskEET(tiskDoklad td)
        {
            List<string> ret = new List<string>();
            if (valS(td.fik)) ret.Add("FIK: " + td.fik);
            if (valS(td.bkp)) ret.Add("BKP: " + td.bkp);
            // PKP is printed only when there is no FIK; the mode line is added only when at least
            // one code line exists.
            if (!valS(td.fik) && valS(td.pkp)) ret.Add("PKP: " + td.pkp);
            if (ret.Count > 0) ret.Add("Režim tržby: " + (conf.eetZjednoduseny ? "zjednodušený" : "běžný"));
            return ret;
        }

        private string tiskSazba(int r)
        {
            // The rate is shown as a percentage, e.g. 0.21 becomes "21 %", using current-culture
            // number formatting.
            return (conf.dph[r] * 100).ToString() + " %";
        }

        //--------------HTML------------------------------------------

        private string h(string s)
        {
            // & is replaced first so that the entities added by the next replacements are not
            // escaped a second time.
            if (s == null) return "";
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// Vrati doklad jako HTML; se saveHTML ho navic ulozi do offHTMLpath jako typ_cislo.html
        /// (pojmenovani jako printData). Neexistujici doklad vrati " ", ktery printData netiskne.
        /// </summary>
        internal string DokladToPrintHTML(int cislo, bool noPrices, bool saveHTML)
        {
            // Every value below comes from the tiskDoklad, so the HTML matches the other formats'
            // totals.
            tiskDoklad td = nactiDoklad(cislo, noPrices);
            if (td == null) return " ";

            StringBuilder sb = new StringBuilder();
            sb.Append("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"><title>" + h(td.ph.caption + " " + td.cislo) + "</title></head><body>\n");
            foreach (string s in tiskText(conf.offHlavicka)) sb.Append(h(s) + "<br>\n");
            if (valS(conf.printHeader1)) sb.Append((conf.printHeaderBold1 ? "<b>" + h(conf.printHeader1) + "</b>" : h(conf.printHeader1)) + "<br>\n");
            if (valS(conf.printHeader2)) sb.Append((conf.printHeaderBold2 ? "<b>" + h(conf.printHeader2) + "</b>" : h(conf.printHeader2)) + "<br>\n");
            sb.Append("<h2>" + h(td.ph.caption + " " + td.cislo) + "</h2>\n");

            // Lines are joined with newlines, escaped, and only then turned into <br>, so the tags
            // added here stay unescaped.
            sb.Append("<table width=\"100%\"><tr><td valign=\"top\">" + h(string.Join("\n", td.firma.ToArray())).Replace("\n", "<br>") + "</td>");
            if (td.partner.Count > 0)
                sb.Append("<td valign=\"top\"><b>" + h(td.ph.partner) + "</b><br>" + h(string.Join("\n", td.partner.ToArray())).Replace("\n", "<br>") + "</td>");
            if (td.prijemce.Count > 0)
                sb.Append("<td valign=\"top\"><b>" + h(td.ph.prijemce) + "</b><br>" + h(string.Join("\n", td.prijemce.ToArray())).Replace("\n", "<br>") + "</td>");
            sb.Append("</tr></table>\n<p>" + h(td.ph.vystaveni + td.datum));
            // The due date is shown only when both the caption and the value exist; an unset 2099
            // due date was already cleared.
            if (valS(td.ph.dodani) && valS(td.splatnost)) sb.Append("<br>" + h(td.ph.dodani + td.splatnost));
            if (valS(td.uhrada)) sb.Append("<br>Forma úhrady: " + h(td.uhrada));
            sb.Append("</p>\n");

            sb.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"2\" width=\"100%\"><tr><th>Název</th><th>Množství</th><th>MJ</th>");
            // With noPrices the price, discount and total columns are left out of both the header
            // and each row.
            if (!noPrices) sb.Append("<th>Cena/MJ</th><th>Sleva %</th><th>Celkem</th>");
            sb.Append("</tr>\n");
            foreach (tiskRadek r in td.radky)
            {
                sb.Append("<tr><td>" + h(r.nazev));
                if (valS(r.serial)) sb.Append("<br>" + h(r.serial));
                if (valS(r.pozn)) sb.Append("<br>" + h(r.pozn));
                sb.Append("</td><td align=\"right\">" + conf.formatNumber(r.mnozstvi, false, 3) + "</td><td>" + h(r.mj) + "</td>");
                if (!noPrices)
                    sb.Append("<td align=\"right\">" + conf.formatNumber(r.cenaMJ, true, 2) + "</td><td align=\"right\">" + conf.formatNumber(r.sleva, false, 2) + "</td><td align=\"right\">" + conf.formatNumber(r.celkem, true, 2) + "</td>");
                sb.Append("</tr>\n");
            }
            sb.Append("</table>\n");

            if (!noPrices)
            {
                sb.Append("<p><table border=\"1\" cellspacing=\"0\" cellpadding=\"2\"><tr><th>Sazba DPH</th><th>Základ</th><th>DPH</th><th>Celkem</th></tr>\n");
                for (int a = 0; a < 4; a++)
                {
                    // Rates with no base and no tax are skipped, so only the rates used on the
                    // document are listed.
                    if (td.zaklad[a] == 0 && td.dan[a] == 0) continue;
                    sb.Append("<tr><td>" + tiskSazba(a) + "</td><td align=\"right\">" + conf.formatNumber(td.zaklad[a], true, 2) + "</td><td align=\"right\">" + conf.formatNumber(td.dan[a], true, 2) + "</td><td align=\"right\">" + conf.formatNumber(td.zaklad[a] + td.dan[a], true, 2) + "</td></tr>\n");
                }
                sb.Append("</table></p>\n");
                if (td.zaokrouhleni != 0) sb.Append("<p>Zaokrouhlení: " + conf.formatNumber(td.zaokrouhleni, true, 2) + "</p>\n");
                sb.Append("<h3>Celkem k úhradě: " + conf.formatNumber(td.celkem, true, 2) + " " + h(td.mena) + "</h3>\n");
            }
            // For type 18 the note is already the name of the line, so it is not repeated here.
            if (valS(td.poznamka) && td.typ != 18) sb.Append("<p>" + h(td.poznamka) + "</p>\n");
            foreach (string s in tiskEET(td)) sb.Append(h(s) + "<br>\n");
            foreach (string s in tiskText(conf.offPaticka)) sb.Append(h(s) + "<br>\n");
            if (valS(conf.printFooter1)) sb.Append((conf.printFooterBold1 ? "<b>" + h(conf.printFooter1) + "</b>" : h(conf.printFooter1)) + "<br>\n");
            if (valS(conf.printFooter2)) sb.Append((conf.printFooterBold2 ? "<b>" + h(conf.printFooter2) + "</b>" : h(conf.printFooter2)) + "<br>\n");
            if (conf.offSignature) sb.Append("<p><br><br>Podpis: ______________________</p>\n");
            sb.Append("</body></html>");
            string html = sb.ToString();

            if (saveHTML)
            {
                // Any failure while writing the file is swallowed; the HTML is still returned.
                try
                {
                    string soubor = td.cislo;
                    // An unnumbered document gets a timestamp name such as 250131_142501 instead
                    // of its number.
                    if (soubor == "neuvedeno" || soubor == "")
                        soubor = DateTime.Now.ToString("yyMMdd_HHmmss", CultureInfo.InvariantCulture);
                    // A trailing backslash is removed so that joining with "\\" gives a single
                    // separator.
                    string folder = conf.offHTMLpath.TrimEnd(new char[] { '\\' });
                    if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
                    // FileMode.Create overwrites an earlier file with the same type name and
                    // number.
                    StreamWriter sw = new StreamWriter(new FileStream(folder + "\\" + td.ph.mobilniNazev + "_" + soubor + ".html", FileMode.Create, FileAccess.Write), Encoding.UTF8);
                    sw.Write(html);
                    sw.Close();
                }
                catch
                {
                }
            }
            return html;
        }

        //--------------escpos------------------------------------------

        /// <summary>
        /// Vrati doklad jako text s ESC/POS sekvencemi (tiskarna typu 0); posila ho printData.
        /// </summary>
        internal string DokladToPrintESC(int cislo, bool noPrices)
        {
            tiskDoklad td = nactiDoklad(cislo, noPrices);
            if (td == null) return " ";

            // The receipt is built as one string in print order; each p… helper inserts a printer
            // sequence before the text it affects.
            string s = pCz();
            if (conf.offLogo1 >= 0) s += pLogo(conf.offLogo1);
            s += pCenter() + pNormal();
            foreach (string t in tiskText(conf.offHlavicka)) s += t + pNL();
            if (valS(conf.printHeader1)) s += (conf.printHeaderBold1 ? pBold() : pRegular()) + conf.printHeader1 + pNL();
            if (valS(conf.printHeader2)) s += (conf.printHeaderBold2 ? pBold() : pRegular()) + conf.printHeader2 + pNL();
            s += pBig() + pRight() + td.ph.caption + " " + td.cislo + pNL() + pNormal();
            // A barcode is printed only for a numbered document, at height 60.
            if (conf.offBarcode && td.cislo != "neuvedeno") s += pCenter() + pBC(td.cislo, 60) + pNL();
            s += pLeft() + pSmall() + pBold() + pLine() + pNL();

            s += pLeft() + pNormal() + pRegular();
            foreach (string t in td.firma) s += t + pNL();
            if (td.partner.Count > 0)
            {
                s += pBold() + td.ph.partner + pNL() + pRegular();
                foreach (string t in td.partner) s += t + pNL();
            }
            if (td.prijemce.Count > 0)
            {
                s += pBold() + td.ph.prijemce + pNL() + pRegular();
                foreach (string t in td.prijemce) s += t + pNL();
            }
            s += td.ph.vystaveni + pBold() + td.datum + pNL();
            if (valS(td.ph.dodani) && valS(td.splatnost)) s += pRegular() + td.ph.dodani + pBold() + td.splatnost + pNL();
            if (valS(td.uhrada)) s += pRegular() + "Forma úhrady: " + pBold() + td.uhrada + pNL();
            s += pLeft() + pSmall() + pBold() + pLine() + pNL();

            // The column header widths match the fillNum3, fill and fillNum widths used for each
            // item row.
            s += pLeft() + pNormal() + pBold() + (noPrices ? "  Množství MJ" : "  Množství MJ        Cena/MJ       Celkem") + pNL();
            s += pLeft() + pSmall() + pBold() + pLine() + pNL();
            foreach (tiskRadek r in td.radky)
            {
                s += pLeft() + pNormal() + pBold() + r.nazev + pNL() + pRegular();
                // Quantity is padded to 10, the unit to 4, then price to 15 and total to 13.
                s += fillNum3(r.mnozstvi.ToString(), 10) + " " + fill(r.mj, 4);
                if (!noPrices) s += fillNum(r.cenaMJ.ToString(), 15) + fillNum(r.celkem.ToString(), 13);
                s += pNL();
                if (!noPrices && r.sleva != 0)
                    s += "  Sleva " + r.sleva + " %" + fillNumNeg((r.mnozstvi * r.cenaMJ * r.sleva / 100).ToString(), 30) + pNL();
                if (valS(r.serial)) s += pSmall() + "  " + r.serial + pNL() + pNormal();
                if (valS(r.pozn)) s += pSmall() + "  " + r.pozn + pNL() + pNormal();
            }
            s += pLeft() + pSmall() + pBold() + pLine() + pNL();

            if (!noPrices)
            {
                s += pLeft() + pNormal() + pBold() + "Sazba           Základ          DPH" + pNL() + pRegular();
                for (int a = 0; a < 4; a++)
                {
                    if (td.zaklad[a] == 0 && td.dan[a] == 0) continue;
                    // The rate label is padded to 6 and base and tax to 15 each, under the "Sazba
                    // Základ DPH" header.
                    s += fillR(tiskSazba(a), 6) + fillNum(td.zaklad[a].ToString(), 15) + fillNum(td.dan[a].ToString(), 15) + pNL();
                }
                if (td.zaokrouhleni != 0) s += "Zaokrouhlení" + fillNum(td.zaokrouhleni.ToString(), 24) + pNL();
                // Padding width 0 is passed for the large right-aligned total.
                s += pBig() + pRight() + "Celkem: " + fillNum(td.celkem.ToString(), 0) + " " + td.mena + pNL() + pNormal();
                s += pLeft() + pSmall() + pBold() + pLine() + pNL();
            }

            s += pLeft() + pNormal() + pRegular();
            if (valS(td.poznamka) && td.typ != 18) s += td.poznamka + pNL();
            foreach (string t in tiskEET(td)) s += pSmall() + t + pNL() + pNormal();
            s += pCenter();
            foreach (string t in tiskText(conf.offPaticka)) s += t + pNL();
            if (valS(conf.printFooter1)) s += (conf.printFooterBold1 ? pBold() : pRegular()) + conf.printFooter1 + pNL();
            if (valS(conf.printFooter2)) s += (conf.printFooterBold2 ? pBold() : pRegular()) + conf.printFooter2 + pNL();
            if (conf.offSignature) s += pLeft() + pNL() + pNL() + "Podpis: ____________________" + pNL();
            s += pLeft() + pSmall() + pBold() + pLine2() + pNL();
            // conf.printFooterFreeLines adds empty lines before the closing logo and cut.
            for (int a = 0; a < conf.printFooterFreeLines; a++) s += pNL();
            if (conf.offLogo2 >= 0) s += pLogo(conf.offLogo2);
            // Two line feeds before the cut command move the last printed line past the cutter.
            s += pNL() + pNL() + pCut();
            return s;
        }

        //--------------XT (textove prikazy)------------------------------------------

        internal string DokladToPrintXTbrief(int cislo, bool noPrices)
        {
            // The brief and full variants differ only in the brief flag passed to DokladToPrintXT.
            return DokladToPrintXT(cislo, noPrices, true);
        }

        internal string DokladToPrintXTfull(int cislo, bool noPrices)
        {
            return DokladToPrintXT(cislo, noPrices, false);
        }

        /// <summary>
        /// Prikazy pro tiskarnu typu 1 jako SouhrnToPrintXT. Zkraceny tisk ma polozku na jednom
        /// radku bez rekapitulace DPH a odberatele jen s printPartnerOfflineBrief.
        /// </summary>
        private string DokladToPrintXT(int cislo, bool noPrices, bool brief)
        {
            tiskDoklad td = nactiDoklad(cislo, noPrices);
            if (td == null) return " ";

            StringBuilder sb = new StringBuilder();
            // line1 is the vertical position of the next command: +4 after a text line, +5 after a
            // large line, +1 after a rule.
            int line1 = 2;
            foreach (string t in tiskText(conf.offHlavicka))
            {
                sb.AppendLine(prnText(0, line1, 3, false, t)); line1 += 4;
            }
            if (valS(conf.printHeader1)) { sb.AppendLine(prnText(0, line1, 3, conf.printHeaderBold1, conf.printHeader1)); line1 += 4; }
            if (valS(conf.printHeader2)) { sb.AppendLine(prnText(0, line1, 3, conf.printHeaderBold2, conf.printHeader2)); line1 += 4; }
            // The caption is written as a raw command string rather than through prnText, and
            // advances line1 by 5.
            sb.AppendLine("A,0," + line1 + ",4,,0,0,0^" + td.ph.caption + " " + td.cislo);
            line1 += 5;
            sb.AppendLine(prnLine(line1, 1));
            line1 += 1;

            // The brief layout leaves out the company block and the delivery address; the partner
            // appears only when printPartnerOfflineBrief is set.
            if (!brief)
                foreach (string t in td.firma) { sb.AppendLine(prnText(0, line1, 3, false, t)); line1 += 4; }
            if (td.partner.Count > 0 && (!brief || conf.printPartnerOfflineBrief))
            {
                sb.AppendLine(prnText(0, line1, 3, true, td.ph.partner)); line1 += 4;
                foreach (string t in td.partner) { sb.AppendLine(prnText(0, line1, 3, false, t)); line1 += 4; }
            }
            if (td.prijemce.Count > 0 && !brief)
            {
                sb.AppendLine(prnText(0, line1, 3, true, td.ph.prijemce)); line1 += 4;
                foreach (string t in td.prijemce) { sb.AppendLine(prnText(0, line1, 3, false, t)); line1 += 4; }
            }
            sb.AppendLine(prnText(0, line1, 3, false, td.ph.vystaveni + td.datum)); line1 += 4;
            if (valS(td.ph.dodani) && valS(td.splatnost)) { sb.AppendLine(prnText(0, line1, 3, false, td.ph.dodani + td.splatnost)); line1 += 4; }
            if (valS(td.uhrada)) { sb.AppendLine(prnText(0, line1, 3, false, "Forma úhrady: " + td.uhrada)); line1 += 4; }
            sb.AppendLine(prnLine(line1, 1));
            line1 += 1;

            foreach (tiskRadek r in td.radky)
            {
                if (brief)
                {
                    // Brief layout: name padded to 24 at column 0, quantity and unit at 40, total
                    // at 58, all on one position.
                    sb.AppendLine(prnText(0, line1, 3, false, fill(r.nazev, 24)));
                    sb.AppendLine(prnText(40, line1, 3, false, conf.formatNumber(r.mnozstvi, false, 3) + " " + r.mj));
                    if (!noPrices) sb.AppendLine(prnText(58, line1, 3, false, fillNumX(r.celkem.ToString())));
                    line1 += 4;
                    continue;
                }
                sb.AppendLine(prnText(0, line1, 3, true, r.nazev)); line1 += 4;
                sb.AppendLine(prnText(2, line1, 3, false, conf.formatNumber(r.mnozstvi, false, 3) + " " + r.mj));
                if (!noPrices)
                {
                    // Full layout: the name on its own bold line, then quantity at 2, "x price" at
                    // 22, discount at 40 and total at 58.
                    sb.AppendLine(prnText(22, line1, 3, false, "x " + fillNumX(r.cenaMJ.ToString())));
                    if (r.sleva != 0) sb.AppendLine(prnText(40, line1, 3, false, "-" + r.sleva + " %"));
                    sb.AppendLine(prnText(58, line1, 3, false, fillNumX(r.celkem.ToString())));
                }
                line1 += 4;
                // Serial and note use the smaller size 2.5.
                if (valS(r.serial)) { sb.AppendLine(prnText(2, line1, 2.5, false, r.serial)); line1 += 4; }
                if (valS(r.pozn)) { sb.AppendLine(prnText(2, line1, 2.5, false, r.pozn)); line1 += 4; }
            }
            sb.AppendLine(prnLine(line1, 1));
            line1 += 1;

            if (!noPrices)
            {
                // The VAT recap is printed only in the full layout; rounding and the total appear
                // in both.
                if (!brief)
                {
                    sb.AppendLine(prnText(0, line1, 3, true, "Sazba"));
                    sb.AppendLine(prnText(20, line1, 3, true, "Základ"));
                    sb.AppendLine(prnText(40, line1, 3, true, "DPH"));
                    line1 += 4;
                    for (int a = 0; a < 4; a++)
                    {
                        if (td.zaklad[a] == 0 && td.dan[a] == 0) continue;
                        sb.AppendLine(prnText(0, line1, 3, false, tiskSazba(a)));
                        sb.AppendLine(prnText(20, line1, 3, false, fillNumX(td.zaklad[a].ToString())));
                        sb.AppendLine(prnText(40, line1, 3, false, fillNumX(td.dan[a].ToString())));
                        line1 += 4;
                    }
                }
                if (td.zaokrouhleni != 0)
                {
                    sb.AppendLine(prnText(0, line1, 3, false, "Zaokrouhlení"));
                    sb.AppendLine(prnText(40, line1, 3, false, fillNumNegX((-td.zaokrouhleni).ToString())));
                    line1 += 4;
                }
                sb.AppendLine("A,0," + line1 + ",4,,1,0,0^Celkem: " + fillNumX(td.celkem.ToString()) + " " + td.mena);
                line1 += 5;
            }

            if (valS(td.poznamka) && td.typ != 18) { sb.AppendLine(prnText(0, line1, 3, false, td.poznamka)); line1 += 4; }
            foreach (string t in tiskEET(td)) { sb.AppendLine(prnText(0, line1, 2.5, false, t)); line1 += 4; }
            foreach (string t in tiskText(conf.offPaticka)) { sb.AppendLine(prnText(0, line1, 3, false, t)); line1 += 4; }
            if (valS(conf.printFooter1)) { sb.AppendLine(prnText(0, line1, 3, conf.printFooterBold1, conf.printFooter1)); line1 += 4; }
            if (valS(conf.printFooter2)) { sb.AppendLine(prnText(0, line1, 3, conf.printFooterBold2, conf.printFooter2)); line1 += 4; }
            // The signature line is printed only in the full layout, after a gap of 8.
            if (conf.offSignature && !brief) { line1 += 8; sb.AppendLine(prnText(0, line1, 3, false, "Podpis: ____________________")); line1 += 4; }
            line1 += 4 * conf.printFooterFreeLines;
            // The closing rule is drawn with width 3, thicker than the separators drawn with width
            // 1.
            sb.AppendLine(prnLine(line1, 3));
            return sb.ToString();
        }

        //--------------SmartPrinter (fiskalni tiskarna)------------------------------------------

        /// <summary>
        /// Ramce SmartMobileFM pro tiskarnu typu 4 v poradi odesilani. Hlavicky a paticky
        /// tiskarny se posilaji vzdy, aby nezustal text predchoziho dokladu.
        /// </summary>
        internal List<byte[]> DokladToPrintSmartPrinter(int cislo, bool noPrices, bool brief)
        {
            // Frames are collected in sending order; an unknown document yields an empty list, so
            // nothing is sent.
            List<byte[]> ret = new List<byte[]>();
            tiskDoklad td = nactiDoklad(cislo, noPrices);
            if (td == null) return ret;

            SmartMobileFM fm = new SmartMobileFM();
            // The sale type depends on document type, subtype, noPrices, brief and the non-fiscal
            // flag; types 0, 1, 4 and 9 count as fiscal.
            int typProdeje = FMgetTypProdeje(td.typ, td.podtyp, noPrices, brief, td.nonFiscal);
            bool fiskalni = conf.isIN(typProdeje, "0,1,4,9");
            List<byte[]> oznameni = new List<byte[]>();
            if (valS(conf.printHeader1)) oznameni.Add(conf.printHeaderBold1 ? getBold(conf.printHeader1) : getText(conf.printHeader1));
            if (valS(conf.printHeader2)) oznameni.Add(conf.printHeaderBold2 ? getBold(conf.printHeader2) : getText(conf.printHeader2));
            // Partner lines join the announcement only in the full layout, or in brief when
            // printPartnerOfflineBrief is set.
            if (!brief || conf.printPartnerOfflineBrief)
                foreach (string t in td.partner) oznameni.Add(getText(t));

            ret.Add(fm.setPreline(td.ph.caption + " " + td.cislo));
            // For type 18 the postline is sent empty because the note is already the name of the
            // line.
            ret.Add(fm.setPostline(td.typ != 18 ? td.poznamka : ""));
            ret.Add(fm.setAdditionalHeader(conf.offHlavicka));
            ret.Add(fm.setAdditionalFooter(conf.offPaticka));
            ret.Add(fm.paragonBegin(typProdeje, 0, FMgetTypRekap(td.typ, td.podtyp, noPrices, brief), conf.offLogo1));
            // Every announcement uses the fiscal or non-fiscal command, chosen by the sale type.
            foreach (byte[] b in oznameni) ret.Add(fiskalni ? fm.printAnnouncement(b) : fm.printAnnouncementNF(b));

            foreach (tiskRadek r in td.radky)
            {
                // With noPrices each item is sent at price 0 and no discount, subtotal or payment
                // frames follow.
                double cena = noPrices ? 0 : r.cenaMJ;
                // A negative rate index is sent as "0".
                string dph = r.dph < 0 ? "0" : r.dph.ToString();
                // Example: quantity −2 at 50 is sent as a negative item with quantity 2 and amount
                // 100.
                if (r.mnozstvi < 0)
                    ret.Add(fm.itemNegative(r.nazev, Math.Abs(r.mnozstvi) * cena, dph, Math.Abs(r.mnozstvi), cena, r.mj));
                else
                    ret.Add(fm.itemSale(r.nazev, r.mnozstvi * cena, dph, r.mnozstvi, cena, r.mj));
                if (!noPrices && r.sleva != 0)
                    ret.Add(fm.itemDiscount("Sleva", 0, r.sleva, dph));
            }

            if (!noPrices)
            {
                ret.Add(fm.subTotal("Mezisoučet", FMgetTypRekap(td.typ, td.podtyp, noPrices, brief)));
                // The payment is made in the rounded total, passing the currency ratio and the
                // payment form text.
                ret.Add(fm.payment(0, td.celkem, td.celkem, td.ratio, td.uhrada));
            }
            List<byte[]> paticka = new List<byte[]>();
            foreach (string t in tiskEET(td)) paticka.Add(getText(t));
            if (valS(conf.printFooter1)) paticka.Add(conf.printFooterBold1 ? getBold(conf.printFooter1) : getText(conf.printFooter1));
            if (valS(conf.printFooter2)) paticka.Add(conf.printFooterBold2 ? getBold(conf.printFooter2) : getText(conf.printFooter2));
            // The footer lines follow the same fiscal choice as the announcements, then the
            // closing frame carries the second logo.
            foreach (byte[] b in paticka) ret.Add(fiskalni ? fm.printAnnouncement(b) : fm.printAnnouncementNF(b));
            ret.Add(fm.paragonEnd(conf.offLogo2));
            return ret;
        }

        //--------------PrintCE------------------------------------------

        /// <summary>
        /// PrintCE pripraveny k tisku na bluetooth tiskarnu conf.adresaBT jako v SouhrnToPrintCE;
        /// null kdyz se nastaveni nezdari.
        /// </summary>
        private PrintCE startPCE(PrintInfo info)
        {
            // Creating PrintCE may throw; the error is shown and null makes the caller print
            // nothing.
            PrintCE pce = null;
            try
            {
                pce = new PrintCE();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Error"); return null; }

            pce.Init("YOUR-PRINTCE-LICENSE-KEY");
            pce.Language = Language.kEnglish;
            pce.MeasureUnit = MeasureUnit.kMillimeters;

            byte[] adr = new byte[6];
            // conf.adresaBT must hold at least 12 hex digits; each pair becomes a byte, e.g.
            // "001122334455" gives 00 11 22 33 44 55 before the reversal.
            for (int i = 0; i < 6; i++) { adr[i] = byte.Parse(conf.adresaBT.Substring(i * 2, 2), NumberStyles.HexNumber); }
            //uk: Je napsana v opacnem poradi - neptejte proc //en: It is written in the opposite order - do not ask why
            Array.Reverse(adr);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\Inesoft\\PrintCE\\Bluetooth(Microsoft)", "Address", adr);
            // When silent setup fails, the instance is released, a message is shown and the caller
            // gets null.
            if (!pce.SilentPrintSetup(this.conf.parent.Handle, info))
            {
                pce.UnInit(); pce.UnInit();
                MessageBox.Show("SilentPrintSetup failed !", "Error");
                return null;
            }
            pce.SilentMode = true;
            return pce;
        }

        /// <summary>
        /// Graficka tiskarna typu 3 (uzka role, jedna strana) jako SouhrnToPrintCEcashino.
        /// </summary>
        internal void DokladToPrintCEcashino(int cislo, bool noPrices)
        {
            tiskDoklad td = nactiDoklad(cislo, noPrices);
            if (td == null) return;

            // Fixed settings for the narrow-roll printer: portrait, all pages, with a bottom
            // margin of 30 in both the setup info and the page margins.
            PrintInfo pi = new PrintInfo();
            pi.printer = 16;
            pi.port = 16;
            pi.portrait = true;
            pi.start_page = pi.end_page = -1;
            pi.right_margin = 5;
            pi.bottom_margin = 30;
            PrintCE print1 = startPCE(pi);
            if (print1 == null) return;
            print1.LeftMargin = 0;
            print1.RightMargin = 0;
            print1.TopMargin = 0;
            print1.BottomMargin = 30;
            print1.StartDoc();
            print1.StartPage();

            // The header returns the y position below it; the whole document is then drawn 71 mm
            // wide with footer font 7, with addresses and sums on the one page.
            double pos = printPCEHeaderCashino(print1, td.ph, td.cislo);
            pos = tiskPCE(print1, td, noPrices, pos, 71, 7);
            // A dot is drawn 20 mm below the last content, centred at x 35.
            print1.DrawAlignedText(".", 35, pos + 20, TextHorAlign.hCenter, TextVertAlign.vTop);
            print1.EndDoc();
            print1.UnInit();
        }

        internal void DokladToPrintCE(int cislo, bool noPrices, int kopie)
        {
            // The two wrappers differ only in the printer model passed on.
            DokladToPrintPCE(cislo, noPrices, kopie, Printer.kEpson587);
        }

        internal void DokladToPrintCEepson(int cislo, bool noPrices, int kopie)
        {
            DokladToPrintPCE(cislo, noPrices, kopie, Printer.kEpsonTM88);
        }

        /// <summary>
        /// Tiskarny typu 5 a 6 (SouhrnToPrintCE / SouhrnToPrintCEepson): strany po 40 polozkach
        /// s hlavickou printPCEHeader, loga XTheader.bmp a XTfooter.bmp vedle programu (vysky
        /// XTheaderImage a XTfooterImage mm). kopie 0 je original; s printCopy se pak vytiskne
        /// kopie 1 oznacena "Kopie".
        /// </summary>
        private void DokladToPrintPCE(int cislo, bool noPrices, int kopie, int printer)
        {
            tiskDoklad td = nactiDoklad(cislo, noPrices);
            if (td == null) return;

            PrintInfo info = new PrintInfo();
            info.printer = printer;
            info.port = PortType.kBluetooth;
            info.portrait = true;
            info.color_mode = ColorMode.kColor;
            info.draft_mode = true;
            info.paper = Paper.kLetter;
            info.start_page = info.end_page = -1;
            PrintCE pce = startPCE(info);
            if (pce == null) return;
            pce.LeftMargin = 10;
            pce.RightMargin = 10;
            pce.TopMargin = 10;
            pce.BottomMargin = 10;
            pce.StartDoc();
            pce.StartPage();

            // The executable path is taken from the CodeBase URI; the bitmaps are looked up next
            // to it by replacing the file name WelviVio.exe.
            string exe = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file:///", "").Replace("/", "\\");
            double y = 0;
            // The header image is drawn once, before page 1, and only when the file exists and
            // DrawBitmap succeeds; y then advances by XTheaderImage mm.
            if (File.Exists(exe.Replace("WelviVio.exe", "XTheader.bmp")) && pce.DrawBitmap(new Bitmap(exe.Replace("WelviVio.exe", "XTheader.bmp")), 0, y, pce.PageWidth, 0, true))
                y += conf.XTheaderImage;

            List<tiskRadek> vse = td.radky;
            // Pages of 40 lines, at least one: 85 lines give (85 + 39) / 40 = 3 pages of 40, 40
            // and 5; 0 lines give one page.
            int stran = Math.Max(1, (vse.Count + 39) / 40);
            for (int strana = 1; strana <= stran; strana++)
            {
                if (strana > 1)
                {
                    pce.EndPage();
                    pce.StartPage();
                    y = 0;
                }
                // y is cast to int for printPCEHeader, so a fractional position such as 12.5 mm is
                // passed as 12.
                y = printPCEHeader(pce, strana, stran, td.ph, td.cislo, (int)y);
                if (kopie > 0)
                {
                    pce.FontSize = 9;
                    pce.DrawAlignedText("Kopie", 0, y, TextHorAlign.hLeft, TextVertAlign.vTop);
                    y += 4;
                }
                // Only this page's slice is shown to tiskPCE; e.g. page 3 of 85 takes GetRange(80,
                // 5).
                td.radky = vse.GetRange((strana - 1) * 40, Math.Min(40, vse.Count - (strana - 1) * 40));
                // hlavicka s adresami jen na prvni strane, soucty jen na posledni
                y = tiskPCE(pce, td, noPrices, y, pce.PageWidth, 9, strana == 1, strana == stran);
            }
            if (File.Exists(exe.Replace("WelviVio.exe", "XTfooter.bmp")) && pce.DrawBitmap(new Bitmap(exe.Replace("WelviVio.exe", "XTfooter.bmp")), 0, y, pce.PageWidth, 0, true))
                y += conf.XTfooterImage;
            pce.EndDoc();
            pce.UnInit();
            // The full line list is restored so that the copy print below reloads the same data.
            td.radky = vse;

            // The copy is printed only from the original (kopie 0), so the recursion stops after
            // one copy.
            if (conf.printCopy && kopie == 0)
                DokladToPrintPCE(cislo, noPrices, 1, printer);
        }

        /// <summary>
        /// Kresli doklad pod hlavicku od y (mm) na sirku sirka a vrati y pod nim.
        /// </summary>
        private double tiskPCE(PrintCE pce, tiskDoklad td, bool noPrices, double y, double sirka, double patickaFont, bool adresy = true, bool soucty = true)
        {
            // Font size and weight are reset, so earlier header drawing does not carry over.
            pce.FontSize = 8;
            pce.FontBold = false;
            if (adresy)
            {
                foreach (string t in tiskText(conf.offHlavicka)) { pce.DrawAlignedText(t, 0, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4; }
                if (valS(conf.printHeader1)) { pce.FontBold = conf.printHeaderBold1; pce.DrawAlignedText(conf.printHeader1, 0, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4; }
                if (valS(conf.printHeader2)) { pce.FontBold = conf.printHeaderBold2; pce.DrawAlignedText(conf.printHeader2, 0, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4; }
                pce.FontBold = false;
                foreach (string t in td.firma) { pce.DrawAlignedText(t, 0, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4; }
                if (td.partner.Count > 0)
                {
                    pce.FontBold = true;
                    pce.DrawAlignedText(td.ph.partner, 0, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4;
                    pce.FontBold = false;
                    foreach (string t in td.partner) { pce.DrawAlignedText(t, 0, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4; }
                }
                if (td.prijemce.Count > 0)
                {
                    pce.FontBold = true;
                    pce.DrawAlignedText(td.ph.prijemce, 0, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4;
                    pce.FontBold = false;
                    foreach (string t in td.prijemce) { pce.DrawAlignedText(t, 0, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4; }
                }
                pce.DrawAlignedText(td.ph.vystaveni + td.datum, 0, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4;
                if (valS(td.ph.dodani) && valS(td.splatnost)) { pce.DrawAlignedText(td.ph.dodani + td.splatnost, 0, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4; }
                if (valS(td.uhrada)) { pce.DrawAlignedText("Forma úhrady: " + td.uhrada, 0, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4; }
                pce.LineWidth = 0.2;
                // A thin rule closes the address block; it spans the full page width even when
                // sirka is narrower.
                pce.DrawLine(0, y, pce.PageWidth, y); y += 1;
            }

            // mnozstvi, cena a celkem zarovnane vpravo na 30, 52 a 100 % sirky
            foreach (tiskRadek r in td.radky)
            {
                pce.FontBold = true;
                pce.DrawAlignedText(r.nazev, 0, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4;
                pce.FontBold = false;
                // Column ends for sirka 71: quantity at 21.3 mm, price at 46.15 mm, total at 71
                // mm, all right-aligned.
                pce.DrawAlignedText(conf.formatNumber(r.mnozstvi, false, 3) + " " + r.mj, sirka * 0.3, y, TextHorAlign.hRight, TextVertAlign.vTop);
                if (!noPrices)
                {
                    pce.DrawAlignedText(fillNumX(r.cenaMJ) + (r.sleva != 0 ? " -" + r.sleva + "%" : ""), sirka * 0.65, y, TextHorAlign.hRight, TextVertAlign.vTop);
                    pce.DrawAlignedText(fillNumX(r.celkem), sirka, y, TextHorAlign.hRight, TextVertAlign.vTop);
                }
                y += 4;
                if (valS(r.serial)) { pce.DrawAlignedText(r.serial, 2, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4; }
                if (valS(r.pozn)) { pce.DrawAlignedText(r.pozn, 2, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4; }
            }
            pce.LineWidth = 0.2;
            pce.DrawLine(0, y, pce.PageWidth, y); y += 1;
            // Pages other than the last stop here; VAT rows, total and footer appear only once,
            // because zaklad and dan already cover the whole document.
            if (!soucty) return y;

            if (!noPrices)
            {
                for (int a = 0; a < 4; a++)
                {
                    if (td.zaklad[a] == 0 && td.dan[a] == 0) continue;
                    // The VAT rows reuse the three right-aligned columns of the item rows.
                    pce.DrawAlignedText(tiskSazba(a), sirka * 0.3, y, TextHorAlign.hRight, TextVertAlign.vTop);
                    pce.DrawAlignedText(fillNumX(td.zaklad[a]), sirka * 0.65, y, TextHorAlign.hRight, TextVertAlign.vTop);
                    pce.DrawAlignedText(fillNumX(td.dan[a]), sirka, y, TextHorAlign.hRight, TextVertAlign.vTop);
                    y += 4;
                }
                if (td.zaokrouhleni != 0)
                {
                    pce.DrawAlignedText("Zaokrouhlení", 0, y, TextHorAlign.hLeft, TextVertAlign.vTop);
                    pce.DrawAlignedText(fillNumX(td.zaokrouhleni), sirka, y, TextHorAlign.hRight, TextVertAlign.vTop);
                    y += 4;
                }
                // The total uses size 10 bold and is reset to 8 regular afterwards, so the note
                // and EET lines print normally.
                pce.FontSize = 10;
                pce.FontBold = true;
                pce.DrawAlignedText("Celkem: " + fillNumX(td.celkem) + " " + td.mena, sirka, y, TextHorAlign.hRight, TextVertAlign.vTop);
                y += 5;
                pce.FontSize = 8;
                pce.FontBold = false;
            }
            if (valS(td.poznamka) && td.typ != 18) { pce.DrawAlignedText(td.poznamka, 0, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4; }
            foreach (string t in tiskEET(td)) { pce.DrawAlignedText(t, 0, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4; }
            // Footer font comes from the caller: 7 on the narrow roll, 9 on paged printers.
            pce.FontSize = patickaFont;
            foreach (string t in tiskText(conf.offPaticka)) { pce.DrawAlignedText(t, sirka / 2, y, TextHorAlign.hCenter, TextVertAlign.vTop); y += 4; }
            if (valS(conf.printFooter1)) { pce.FontBold = conf.printFooterBold1; pce.DrawAlignedText(conf.printFooter1, sirka / 2, y, TextHorAlign.hCenter, TextVertAlign.vTop); y += 4; }
            if (valS(conf.printFooter2)) { pce.FontBold = conf.printFooterBold2; pce.DrawAlignedText(conf.printFooter2, sirka / 2, y, TextHorAlign.hCenter, TextVertAlign.vTop); y += 4; }
            pce.FontBold = false;
            // The signature is preceded by an 8 mm gap.
            if (conf.offSignature) { y += 8; pce.DrawAlignedText("Podpis: ____________________", 0, y, TextHorAlign.hLeft, TextVertAlign.vTop); y += 4; }
            // Each free footer line adds 4 mm before the closing rule.
            y += 4 * conf.printFooterFreeLines;
            pce.LineWidth = 0.5;
            // The closing rule is 0.5 thick; the returned y is 1 mm below it, where the footer
            // bitmap is drawn.
            pce.DrawLine(0, y, pce.PageWidth, y);
            return y + 1;
        }
    }
}
