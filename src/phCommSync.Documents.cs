/*
 * Handles sales documents for the mobile register: it registers them with the EET service, stores
 * a loaded document, reads a stored document's items back, and prints receipts. solveEET rebuilds
 * the VAT buckets, either from a linked FA row or from the document's items, then passes them to
 * the FrmEET dialog and writes the returned FIK, BKP and PKP back into D. saveDP writes the
 * in-memory document dp into D and Dpol and then advances the number series in sCrady. The two
 * printData overloads send text or byte commands over a Bluetooth serial port, an external program
 * or an HTML file, depending on conf. The methods share conf, the oiDoklady and oiStatic
 * connections, and the class members endPoint and bsp.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.IO;
using InTheHand.Net.Ports;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Globalization;
using System.IO.Ports;
using InTheHand.Net.Sockets;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace WelviVio
{
    public partial class phCommSync
    {
        /// <summary>
        /// Returns true only when the ID matches a D row of type 18, or of type 0 with TypDanoveho
        /// 0, whose Cislo is non-empty, and, for a type other than 18, whose RelForUh points at a
        /// SFormUh row with ForEET=1; unlike solveEET it ignores PKP and FIK, so it also answers
        /// true for documents already registered.
        /// </summary>
        private bool relevantEET(int idDokladu)
        {
            // musi byt faktura na predajne - jine by se tu neprisly
            string[,] zfm = oiDoklady.execSQL("SELECT ID, RelForUh,TypDokladu, Cislo FROM D where (TypDokladu=18 OR (TypDokladu=0 AND TypDanoveho=0)) AND ID=" + idDokladu);
            // No matching row, for example a document of another type, means the document is not
            // an EET document.
            if (zfm.GetLength(0) == 0) return false;
            if (zfm[0, 3] == "") return false;

            // pokud je to od FA s reverse charge, tak to v TrzbyEET neevidovat
            if (zfm[0, 2] != "18")
            {
                // Only type 0 documents depend on the form series flag; type 18 documents skip
                // this lookup.
                string[,] tm = oiStatic.execSQL("SELECT ID From SFormUh where id=" + zfm[0, 1] + " AND ForEET=1");
                if (tm.GetLength(0) == 0) return false;
            }

            return true;
        }

        /// <summary>
        /// Pokusi se odeslat do EET doklad, ktery nema vyplneny kod PKP, nebo ho odeslat pokud je predany parametr true
        /// </summary>
        internal bool solveEET(int idDokladu, bool sending)
        {
            // With EET switched off in conf, the method reports success without reading or
            // touching the document.
            if (!conf.eetUse) return true;

            // nacist doklad z DB, musi byt vyplnena formularova rada
            string[,] fm = oiDoklady.execSQL("SELECT RelForUh, Cislo, Datum, CiziMena, Ratio, Rounding, priceVAT, TypDokladu,PKP,FIK, BKP, DokladID FROM D where (TypDokladu=18 OR (TypDokladu=0 AND TypDanoveho=0)) AND (PKP is null OR FIK is null) AND ID=" + idDokladu);
            // The query matches only documents still missing PKP or FIK, so fully registered
            // documents and other types return true here, as does a row with an empty Cislo on the
            // next line.
            if (fm.GetLength(0) == 0) return true;
            if (fm[0, 1] == "") return true;

            // pokud je to od FA s reverse charge, tak to v TrzbyEET neevidovat
            if (fm[0, 7] != "18")
            {
                // Type 0 documents whose form series lacks ForEET=1 are left unregistered, and
                // that still counts as success.
                string[,] tm = oiStatic.execSQL("SELECT ID From SFormUh where id=" + fm[0, 0] + " AND ForEET=1");
                if (tm.GetLength(0) == 0) return true;
            }

            // Columns are read by position: fikSended holds the PKP column, fikReceived the FIK
            // column and bkpDB the BKP column of the SELECT above, so reordering that SELECT
            // breaks these indexes.
            string fikSended = fm[0, 8];
            string fikReceived = fm[0, 9];
            string bkpDB = fm[0, 10];

            // Three cases end or pause the method: PKP present without FIK, in the normal mode and
            // outside a forced send, asks the user whether to retry; PKP present in the simplified
            // mode outside a forced send is left alone; and a FIK already present needs nothing.
            // Every other state, including a forced send, goes on to the dialog.
            if (fikSended != "" && fikReceived == "" && !conf.eetZjednoduseny && !sending)
            {
                // byl odeslany ale bez odpovedi, zeptej se jestli bude odesilat znovu
                var dlg = new FrmDialog(conf, "Ověření offline", "Doklad byl zaevidován offline, chcete se jej pokusit opakovaně odeslat?", 1);
                // Answering No returns true, so the caller treats the skipped retry as no error.
                if (dlg.ShowDialog() == DialogResult.No)
                {
                    dlg.Dispose();
                    return true; // pouze se nepokusime, ale chyba to neni
                }
                dlg.Dispose();
            }
            else if (fikSended != "" && conf.eetZjednoduseny && !sending)
            {
                // doklad byl odeslany ve zjednodusenem rezimu, neposilat znovu
                return true;
            }
            else if (fikReceived != null && fikReceived != "")
            {
                // nemelo by se ocitnout
                return true;
            }

            string frUh = fm[0, 1];
            DateTime dokdat = DateTime.Parse(fm[0, 2]);
            string ciziMena = fm[0, 3];         // cizi mena nebo prazdny retezec
            string rounding = fm[0, 5];
            // Without a foreign currency the ratio is fixed at 1 and the stored ratio column is
            // not parsed.
            double ratio = ciziMena=="" ? 1 : conf.parseDouble(fm[0, 4]);   // kurs protoze je zobrazen a ulozen do DB jako double s desetinou teckou
            double priceVAT = conf.parseDouble(fm[0, 6]); // cena zaokrouhlena
            double freePriceVAT = 0;   //celkova 0% cena
            double lowPriceVAT = 0;    //celkova DPH sniz. sazba cena
            double lowPriceVATVAT = 0; //celkova DPH sniz. sazba dan
            double normalPriceVAT = 0; //celkova DPH zakl. sazba cena
            double normalPriceVATVAT = 0; //celkova DPH zakl. sazba dan
            double normalPriceVATNEW1 = 0;    //celkova DPH druha sniz. sazba cena
            double normalPriceVATNEW2 = 0;    //celkova DPH druha sniz. sazba dan

            // Starts as the stored rounded total; type 0 documents replace it below with the
            // recomputed, rounded item sum, while type 18 documents pass it on unchanged.
            double vylsledekNew = priceVAT; //vstupni cena Dokladu ulozena v D.priceVAT


            // Existuje-li zalohova faktura, vytahnu z ni castky a prevedu tak jak jsou v dokladu, nelze evidovat zauctovane
            if (fm[0, 7] == "18")
            {
                
                // Amounts from the FA row linked through DokladID are scaled by fCoef so that its
                // buckets add up to this document's priceVAT. For example, priceVAT 500 against
                // KcCelkem 1000 gives fCoef 0.5 and halves every bucket. When there is no FA row
                // or KcCelkem is empty, all buckets stay 0.
                string[,] zf =
                oiStatic.execSQL("SELECT FA.Kc0, Kc1, Kc1DPH, Kc2, Kc2DPH, Kc3, Kc3DPH, KcCelkem FROM FA WHERE ID=" + fm[0, 11]);
                if (zf.GetLength(0) > 0 && zf[0, 7] != "" && zf[0, 7] != null)
                {
                    double fCoef = priceVAT / conf.parseDouble(zf[0, 7]);
                freePriceVAT = conf.parseDouble(zf[0, 0]) * fCoef;      //celkova 0% cena
                lowPriceVAT = conf.parseDouble(zf[0, 1]) * fCoef;       //celkova DPH sniz. sazba cena
                    lowPriceVATVAT = conf.parseDouble(zf[0, 2]) * fCoef;    //celkova DPH sniz. sazba dan
                    normalPriceVAT = conf.parseDouble(zf[0, 3]) * fCoef;    //celkova DPH zakl. sazba cena
                    normalPriceVATVAT = conf.parseDouble(zf[0, 4]) * fCoef; //celkova DPH zakl. sazba dan
                    normalPriceVATNEW1 = conf.parseDouble(zf[0, 5]) * fCoef;    //celkova DPH druha sniz. sazba cena
                    normalPriceVATNEW2 = conf.parseDouble(zf[0, 6]) * fCoef;    //celkova DPH druha sniz. sazba dan

                }
            }

            // v poli SDPH je ulozeno zda se jedna o cenu s DPH, dale je treba pocitat s tym ze muze 
            // byt rabat na polozce, a ze vychozi zaokrouhleni je penize na cele cislo
            // pokud jsou polozky platcovske s bezplatcovskymi, pak se to chova zvlastne, finalni
            // zaokrouhleni pak nema vyznam a vysledek je vcelku kabrnet, nicmene pokuste se 
            // to co nejvice priblizit
            if (fm[0, 7] == "0")
            {
                // Each DPol row adds its net amount and VAT to the bucket chosen by RelSzDPH: 0 is
                // the zero rate, 1 the reduced rate, 2 the base rate and 3 the second reduced
                // rate. A row with any other value adds to no bucket, but conf.dph is still
                // indexed with it.
                string[,] radky = oiDoklady.execSQL("SELECT Dpol.Mnozstvi, Dpol.PriceMJ, Dpol.Discount, Dpol.SDPH, Dpol.RelSzDPH from DPol where dpol.refag=" + idDokladu);
                for (int i = 0, count = radky.GetLength(0); i < count; i++)
                {
                    // Dots are swapped for commas before double.Parse, so these columns parse as
                    // decimals only under a culture whose decimal separator is a comma.
                    double priceMJ = double.Parse(radky[i, 1].Replace('.', ','));
                    double discount = double.Parse(radky[i, 2].Replace('.', ','));
                    // When discounts are not printed, the discount is folded into the unit price
                    // (100 at 10 % becomes 90) and then set to 0, so it is not applied a second
                    // time through discountMM.
                    if (!conf.printDiscount && discount != 0)
                    {
                        priceMJ = priceMJ * (1 - discount / 100);
                        discount = 0;
                    }

                    double radekBezDPH = 0;
                    double radekJenDPH = 0;
                    double radekVcDPH = 0;

                    double quantity = double.Parse(radky[i, 0].Replace('.', ','));
                    double discountMM = double.Parse(radky[i, 2].Replace('.', ','));
                    // The value parsed on the line above is replaced by the multiplier 1 −
                    // discount/100, which uses the discount after any folding into the price.
                    discountMM = (1 - discount / 100);

                    // Example with conf.dph[2] = 0.21, quantity 2, price 121 including VAT and no
                    // discount: gross 242, net 242/1.21 = 200, VAT 0.21·242/1.21 = 42. If the
                    // price excludes VAT, the same inputs give net 242, VAT 50.82 and gross
                    // 292.82.
                    if (parseBool(radky[i, 3]))     //cena je vcetne DPH
                    {
                        radekVcDPH += discountMM * quantity * priceMJ;
                        radekBezDPH += discountMM * (quantity * priceMJ) / (1 + conf.dph[int.Parse(radky[i, 4])]);
                        radekJenDPH += discountMM * conf.dph[int.Parse(radky[i, 4])] * (quantity * priceMJ) / (1 + conf.dph[int.Parse(radky[i, 4])]);
                    }
                    else
                    {
                        radekBezDPH += discountMM * quantity * priceMJ;
                        radekJenDPH += discountMM * conf.dph[int.Parse(radky[i, 4])] * quantity * priceMJ;
                        radekVcDPH += discountMM * (1 + conf.dph[int.Parse(radky[i, 4])]) * quantity * priceMJ;

                    }
                    if (radky[i, 4] == "0")
                        freePriceVAT += radekBezDPH;
                    else if (radky[i, 4] == "1")
                    {
                        lowPriceVAT += radekBezDPH;
                        lowPriceVATVAT += radekJenDPH;
                    }
                    else if (radky[i, 4] == "2")
                    {
                        normalPriceVAT += radekBezDPH;
                        normalPriceVATVAT += radekJenDPH;
                    }
                    else if (radky[i, 4] == "3")
                    {
                        normalPriceVATNEW1 += radekBezDPH;
                        normalPriceVATNEW2 += radekJenDPH;
                    }
                }


                // tohle jsou ceny v CZK
                double zkPriceVAT = freePriceVAT + lowPriceVAT + lowPriceVATVAT + normalPriceVAT + normalPriceVATVAT + normalPriceVATNEW1 + normalPriceVATNEW2;

                double totalPriceVAT = zkPriceVAT;
                // v mobilni pokladne neni pouziti zaokrouhleni v dokladu toto pominout a doklad zaokrouhlit kazdy zvlast, pokud je zadano
                // generuje se vzdy do korun a rozdil se pripocte/odecte u 0%, kdyz by se to mohlo lisit tak to pote opravit
                //nejdrive vytahnu zaokrouhleni z dokladu
                vylsledekNew = totalPriceVAT;

                // getRoundingSmer gives the direction (1 nearest through myRound, 2 up, 3 down; 0
                // or less leaves the total unrounded) and getRoundingHal gives the step (0 whole
                // units, 1 halves, 2 tenths). For example, direction 2 with step 1 turns 123.37
                // into Ceiling(246.74)/2 = 123.5.
                int roundingA = conf.getRoundingSmer(rounding);
                int roundingB = conf.getRoundingHal(rounding);
                if (roundingA > 0)
                {
                    if (roundingB == 0)//zaokrouhleni na celou
                    {
                        if (roundingA == 1)	// matematicke zaokrouhleni
                            vylsledekNew = Configuration.myRound((totalPriceVAT));
                        else if (roundingA == 2)	// matematicke zaokrouhleni nahoru
                            vylsledekNew = Math.Ceiling((totalPriceVAT));
                        else if (roundingA == 3)// matematicke zaokrouhleni dolu
                            vylsledekNew = Math.Floor((totalPriceVAT));
                    }
                    else if (roundingB == 1)//zaokrouhleni na 0.5CZK
                    {
                        if (roundingA == 1)	// matematicke zaokrouhleni
                            vylsledekNew = Configuration.myRound((totalPriceVAT * 2)) / 2;
                        else if (roundingA == 2)	// matematicke zaokrouhleni nahoru
                            vylsledekNew = Math.Ceiling((totalPriceVAT * 2)) / 2;
                        else if (roundingA == 3)// matematicke zaokrouhleni dolu
                            vylsledekNew = Math.Floor((totalPriceVAT * 2)) / 2;
                    }
                    else if (roundingB == 2)//zaokrouhleni na 0.1 CZK
                    {
                        if (roundingA == 1)	// matematicke zaokrouhleni
                            vylsledekNew = Configuration.myRound((totalPriceVAT * 10)) / 10;
                        else if (roundingA == 2)	// matematicke zaokrouhleni nahoru
                            vylsledekNew = Math.Ceiling((totalPriceVAT * 10)) / 10;
                        else if (roundingA == 3)// matematicke zaokrouhleni dolu
                            vylsledekNew = Math.Floor((totalPriceVAT * 10)) / 10;
                    }
                }

                // The rounding difference is booked into the zero-rate bucket, so the buckets
                // again add up to the rounded total sent to EET; in the example above, 0.13 is
                // added to freePriceVAT.
                double roundDif = vylsledekNew - totalPriceVAT;
                freePriceVAT += roundDif;


            }

            
            

            // dialogove okno EET
            // musi se tady uchovavat hodnoty v plne forme, tzn nezaokrouhlovat kvuli error #039
            string fileDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", ""));
            // FrmEET receives the unrounded bucket amounts, the final total, the stored BKP, the
            // value held in fikSended and the sending flag. Its FIK, BKP and PKP properties are
            // read only after the modal dialog closes. The certificate is taken from cert.cer and
            // cert.key beside the running assembly, and the stored password is decrypted first.
            var eet = new FrmEET(conf, conf.eetTest, conf.eetDicPopl, conf.eetDicPover, conf.eetNazevProvoz, conf.eetNazevPokladny, frUh, dokdat, conf.eetZjednoduseny?1:0, fileDir + @"\cert.cer", fileDir + @"\cert.key",  Crypto.Decrypt(conf.eetCertPass), freePriceVAT, lowPriceVAT, lowPriceVATVAT, normalPriceVAT, normalPriceVATVAT, normalPriceVATNEW1, normalPriceVATNEW2, vylsledekNew, bkpDB, fikSended, sending);
            eet.ShowDialog();
			eet.Visible = false;
			eet.Refresh();
			Application.DoEvents();

            // ulozit FIK do DB
            int changes = 0;
            // Only non-empty results are written, so an empty result never clears a stored value;
            // FIK and PKP count as changes, BKP does not.
            if (eet.FIK != null && eet.FIK != "")
            {
                // The codes go through s with length 0, which doubles quotes for the SQL literal
                // without cutting.
                oiDoklady.updSQL("UPDATE D SET FIK='" + s(eet.FIK, 0) + "' WHERE ID=" + idDokladu);
                changes += 1;
            }

            // ulozit BKP do DB
            if (eet.BKP != null && eet.BKP != "")
            {
                oiDoklady.updSQL("UPDATE D SET BKP='" + s(eet.BKP, 0) + "' WHERE ID=" + idDokladu);
            }

            // ulozit PKP do DB
            if (eet.PKP != null && eet.PKP != "")
            {
                oiDoklady.updSQL("UPDATE D SET PKP='" + s(eet.PKP, 0) + "' WHERE ID=" + idDokladu);
                changes += 1;
            }

            eet.Dispose();

            // True when FIK or PKP was stored; false tells the caller that the dialog produced
            // neither.
            if (changes > 0)
                return true;

            return false;
        }


        /// <summary>
        /// vrati seznam polozek predchozi operace v dictionary
        /// </summary>
        internal List<Dictionary<string, string>> getListHistory(int dokladTyp, int dokladSubTyp, int dokladID)
        {
            // Builds one dictionary per row of D left-joined to Dpol for dokladID. An unknown ID
            // gives an empty list, and because of the left join a document without items still
            // yields one row.
            List<Dictionary<string, string>> rval = new List<Dictionary<string, string>>();

            string sq = "SELECT Dpol.RefSKz, Dpol.Mnozstvi, Dpol.Stext, DPol.Pozn, Dpol.PriceMJ, Dpol.Discount, Dpol.SDPH,Dpol.RelSzDPH, Dpol.VCislo, D.CiziMena from D left join Dpol on D.ID=Dpol.RefAg WHERE D.ID=" + dokladID;
            string[,] re = oiDoklady.execSQL(sq);

            for (int i = 0; i < re.GetLength(0); i++)
            {
                // Item master data (IDS, name, EAN) is looked up for each row by RefSKz; when no
                // SKz row matches, IDS and EAN become empty strings.
                string[,] dtm = oiStatic.execSQL("SELECT SKz.IDS, SKz.Nazev, SKz.EAN FROM SKz WHERE ID=" + re[i, 0]);

                Dictionary<string, string> dict = new Dictionary<string, string>();
                double qty = 0;
                double discount = 0;
                // IDRADEK is always -1, QTYFINAL always 0 and HIDDEN always False for history
                // rows, while RADID is the row's position in the result set rather than a database
                // key.
                dict.Add("IDRADEK", "-1");
                dict.Add("RADID", i.ToString()); //id radku z DPol
                dict.Add("ID", re[i, 0]);
                dict.Add("QTY", re[i, 1]);
                qty = conf.parseDouble(re[i, 1]);
                dict.Add("DISCOUNT", re[i, 5]);
                discount = conf.parseDouble(re[i, 5]);
                dict.Add("QTYFINAL", "0");
                if (dtm.GetLength(0) > 0)
                {
                    dict.Add("IDS", dtm[0, 0]);
                    dict.Add("EAN", dtm[0, 2]);
                }
                else
                {
                    dict.Add("IDS", "");
                    dict.Add("EAN", "");
                }

                dict.Add("NAZEV", re[i, 2]);
                dict.Add("POZN", re[i, 3]);
                dict.Add("HIDDEN", false.ToString());

                double rup_cost = 0;
                dict.Add("PRICE", re[i, 4]);
                rup_cost = conf.parseDouble(re[i, 4]);
                // PRICEF carries the D.CiziMena column, the document's currency field, and not a
                // price.
                dict.Add("PRICEF", re[i, 9]);                
                // PRICEFINAL is unit price × quantity × (1 − discount/100), formatted with the
                // current culture; for example, 100 × 3 at 10 % gives 270.
                dict.Add("PRICEFINAL", (rup_cost * qty * (1 - discount / 100)).ToString());
                dict.Add("PRICEINCLVAT", re[i, 6]);
                dict.Add("SERIAL", re[i, 8]);
                dict.Add("VATID", re[i, 7]);

                rval.Add(dict);
            }

            return rval;
        }


        /// <summary>
        /// ulozi nacteny doklad do tabulek D a Dpol
        /// vrati cislo dokladu, pri chybe ERR
        /// </summary>
        private string saveDP()
        {
            // Probes the database's decimal handling: if the CAST query returns no rows,
            // decimalOnlyComma is true and numbers are written with the culture's own ToString;
            // otherwise commas in the formatted numbers are replaced with dots.
            bool decimalOnlyComma = oiDoklady.execSQL("SELECT CAST('82.6' AS float)").GetLength(0) == 0;


            // Existing D and Dpol rows for dp.cislo are removed first, so saving the same document
            // again replaces it instead of duplicating it; dp.cislo also becomes the new row's ID
            // in column 0.
            oiDoklady.updSQL("DELETE FROM D WHERE ID='" + dp.cislo + "'");
            oiDoklady.updSQL("DELETE FROM Dpol WHERE RefAG='" + dp.cislo + "'");


            //generovat cislo dokladu z sCrad
            string curCislo = getCislo();


            // One D row of 33 values placed by position, so the order must match what rawInsert
            // expects for table D; column 3 holds the number from the series, and columns 30 to 32
            // are passed as NULL.
            string[,] t = new string[1, 33];
            t[0, 0] = dp.cislo.ToString();
            t[0, 1] = dp.dokladType.ToString();
            t[0, 2] = dp.prodejType.ToString();
            t[0, 3] = curCislo;
            t[0, 4] = dp.forceCisRada;
            t[0, 5] = dp.date.ToString("yyyy-MM-dd HH:mm:ss");
            t[0, 6] = dp.dateDue.ToString("yyyy-MM-dd");
            // An unset due date (DateTime.MinValue) is stored as a fixed far-future date instead.
            if (t[0, 6] == "0001-01-01")
                t[0, 6] = "2099-01-01";

            t[0, 7] = dp.customer.ToString();
            t[0, 8] = dp.dodaciID.ToString();
            t[0, 9] = dp.zakazka.ToString();


            // Text is cut to 255 characters; rawInsert doubles the quotes for the SQL literal.
            if (dp.text.Length > 255) dp.text = dp.text.Substring(0, 255);
            t[0, 10] = dp.text;
            t[0, 11] = dp.paymentMethod.ToString();
            t[0, 12] = dp.srcCentre.ToString();
            t[0, 13] = dp.activity.ToString();

            // The note and the internal note are cut to 255 characters like the text. The creation
            // stamp is prepended before cutting, so a long internal note loses its end and not the
            // stamp.
            if (dp.poznamka.Length > 255) dp.poznamka = dp.poznamka.Substring(0, 255);
            t[0, 14] = dp.poznamka;

            if (conf.createDateToNote)
                dp.intPoznamka = (string.Format("Vytvořeno: {0:G}", DateTime.Now)) + (dp.intPoznamka);

            if (dp.intPoznamka.Length > 255) dp.intPoznamka = dp.intPoznamka.Substring(0, 255);
            t[0, 15] = dp.intPoznamka;
            t[0, 16] = dp.targetStore.ToString();
            t[0, 17] = dp.srcStore.ToString();
            t[0, 18] = dp.foreign;
            // Decimal values follow the separator chosen by the probe above; if ToString gives
            // 25,5 and the database accepts dots, 25.5 is written.
            if (decimalOnlyComma)
                t[0, 19] = dp.ratio.ToString();
            else
                t[0, 19] = dp.ratio.ToString().Replace(',', '.');
            t[0, 20] = "0";
            t[0, 21] = (dp.userText ? 1 : 0).ToString();

            //pro prodejky resim je stejne udaje podle polozek
            if (dp.dokladType == 18) // faktura
            {
                if (decimalOnlyComma)
                {
                    t[0, 22] = dp.amount.ToString();
                    t[0, 23] = dp.amount.ToString();
                }
                else
                {
                    t[0, 22] = dp.amount.ToString().Replace(',', '.');
                    t[0, 23] = dp.amount.ToString().Replace(',', '.');
                }
            }
            else
            {
                if (decimalOnlyComma)
                {
                    t[0, 22] = dp.getTotalPrice_CE(-1, true).ToString();
                    t[0, 23] = dp.getTotalPriceVAT_CE(-1, true).ToString();
                }
                else
                {
                    t[0, 22] = dp.getTotalPrice_CE(-1, true).ToString().Replace(',', '.');
                    t[0, 23] = dp.getTotalPriceVAT_CE(-1, true).ToString().Replace(',', '.');
                }
            }

            t[0, 24] = dp.ucet;
            t[0, 25] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            t[0, 26] = dp.numberOrder;
            t[0, 27] = "0";
            t[0, 28] = conf.getRoundingXML();
            t[0, 29] = dp.dokladID.ToString();
            t[0, 30] = "NULL";
            t[0, 31] = "NULL";
            t[0, 32] = "NULL";
            // rawInsert returns a count; 0 means the header was not stored, and the method returns
            // ERR without writing items.
            int revalue = rawInsert(oiDoklady, "D", t, false);

            if (revalue == 0)
            {
                return "ERR";
            }

            //zapsat polozky
            if (dp.items != null)
            {
                int itemsAdded = 0;
                // All item rows are collected first and inserted with a single rawInsert, whose
                // result must equal the number of items or the method returns ERR.
                string[,] tp = new string[dp.items.Count, 12];
                DATitem item;
                for (int i = 0; i < dp.items.Count; i++)
                {

                    item = (DATitem)dp.items[i];


                    tp[itemsAdded, 0] = dp.cislo.ToString();
                    tp[itemsAdded, 1] = item.id.ToString();

                    //pro fix na jinych nez CE kalkulackach je treba i zde kontrolovat decimalOnlyComma
                    if (decimalOnlyComma)
                    {
                        tp[itemsAdded, 2] = item.quantity.ToString();
                        tp[itemsAdded, 3] = item.price.ToString();
                        // The stored discount is the item's total discount, produced by
                        // getTotalDiscount from the document-level discount settings and the
                        // configured limits.
                        tp[itemsAdded, 4] = item.getTotalDiscount(dp.slevaPolozky, dp.slevaPolozkyZlevnene, dp.slevaPolozkyForma, conf.maxSlevaEn, conf.noSlevaInd).ToString();
                    }
                    else
                    {
                        tp[itemsAdded, 2] = item.quantity.ToString().Replace(',', '.');
                        tp[itemsAdded, 3] = item.price.ToString().Replace(',', '.');
                        tp[itemsAdded, 4] = item.getTotalDiscount(dp.slevaPolozky, dp.slevaPolozkyZlevnene, dp.slevaPolozkyForma, conf.maxSlevaEn, conf.noSlevaInd).ToString().Replace(',', '.');
                    }

                    tp[itemsAdded, 5] = item.inclVAT.ToString();
                    tp[itemsAdded, 6] = item.rateVAT.ToString();
                    // The serial number and the note are cut to 64 characters and the name to 90.
                    tp[itemsAdded, 7] = s(item.serial, 64, false);
                    tp[itemsAdded, 8] = item.expirace.ToString("yyyy-MM-dd");

                    // An unset expiry date is likewise replaced by a fixed far-future date.
                    if (tp[itemsAdded, 8] == "0001-01-01")
                        tp[itemsAdded, 8] = "9999-01-01";

                    tp[itemsAdded, 9] = s(item.info.name, 90, false);

                    //serializuj seznam baleni
                    String pkgs = "";
                    // Package IDs are serialised as a comma-separated list: 3, 5 and 8 give
                    // "3,5,8", and an empty list gives an empty string.
                    foreach (int p in item.pkgs)
                    {
                        pkgs += p + ",";
                    }
                    pkgs = pkgs.TrimEnd(new char[] { ',' });
                    tp[itemsAdded, 10] = pkgs;
                    tp[itemsAdded, 11] = s(item.note, 64, false);
                    itemsAdded++;
                }

                //vlozi do tabulky najednou
                int polvalue = rawInsert(oiDoklady, "Dpol", tp, false);
                if (itemsAdded != polvalue)
                {
                    return "ERR";
                }
            }


            string returnCislo = curCislo;

            //vse uspesne probehlo let's doladit cislo dokladu
            if (revalue == 1)
            {
                if (curCislo != "neuvedeno")
                {
                    string newCislo = "";
                    // The series is found by matching IDS against dp.forceCisRada, and the [0, 0]
                    // index throws if no series matches.
                    string refurhId = oiDoklady.execSQL("SELECT ID FROM sCrady where IDS like '" + s(dp.forceCisRada, 0) + "'")[0, 0];
                    while (newCislo.Length == 0)
                    {
                        {
                            // The counter is incremented and padded back to its width with leading
                            // zeros, so 0041 becomes 0042; a counter that outgrows its width
                            // simply gets longer, so 999 becomes 1000.
                            string[,] lastCisloT = oiDoklady.execSQL("SELECT Cislo FROM sCrady where ID = " + refurhId);
                            int moc = lastCisloT[0, 0].Length; // sirka cisla
                            newCislo = (int.Parse(lastCisloT[0, 0]) + 1).ToString();
                            while (newCislo.Length < moc) newCislo = "0" + newCislo;
                        }
                    }
                    oiDoklady.updSQL("UPDATE sCrady set Cislo='" + newCislo + "' where id = " + refurhId);

                    // The update is repeated until the stored value has the same length as
                    // newCislo, so a value read back with a different width is written again.
                    while (oiDoklady.execSQL("SELECT Cislo FROM sCrady where ID=" + refurhId)[0, 0].Length != newCislo.Length)
                    {
                        oiDoklady.updSQL("UPDATE sCrady set Cislo='" + newCislo + "' where id = " + refurhId);
                    }
                }
                // The connection is closed and reopened after a successful save, before the series
                // number is returned.
                oiDoklady.disconnect();
                oiDoklady.connect();
                return returnCislo;
            }
            return "ERR";
        }


        /// <summary>
        /// With quote, doubles single quotes for SQL string literals ("O'Neil" becomes "O''Neil");
        /// cuts to length only when length &gt; 0. Null gives "".
        /// </summary>
        private string s(string s, int length, bool quote = true)
        {
            if (s == null) return "";
            // Values for rawInsert are not doubled here: rawInsert doubles them itself.
            if (quote) s = s.Replace("'", "''");
            // A length of 0 or less means no cut, as in the calls made with 0 for the EET codes
            // and the series ID.
            if (length > 0 && s.Length > length) s = s.Substring(0, length);
            return s;
        }


        /// <summary>
        /// Converts a date-time string to d.M.yyyy. A value with more than two space-separated
        /// parts, such as day, month, year and time each followed by a space, uses the spaced
        /// pattern. Each pattern is tried first with a two-digit year and then with a four-digit
        /// year. Empty input gives an empty string, and if every attempt fails the current date is
        /// returned.
        /// </summary>
        private string getDatum(string p)
        {
            if (p == "") return "";

            DateTime t = DateTime.Now;
            try
            {
                if (p.Split(' ').Length > 2)
                    t = DateTime.ParseExact(p, "d. M. yy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                else
                    t = DateTime.ParseExact(p, "d.M.yy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                try
                {
                    if (p.Split(' ').Length > 2)
                        t = DateTime.ParseExact(p, "d. M. yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    else
                        t = DateTime.ParseExact(p, "d.M.yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                }
            }
            return t.ToString("d.M.yyyy");
        }


       /// <summary>
        /// zkusi vytisknout doklad na bluetooth tiskarnu
       /// </summary>
       internal bool printData(string data, string typDokladu, string cislo)
       {
            // The error dialog appears only when neither a Bluetooth address nor an HTML folder is
            // configured; either one passes this check, even when the selected mode needs the
            // other.
            if (conf.adresaBT == "" && conf.folderHTML == "") //pokud nemam zadane ani BT ani mam zadane HTML slozku _> chyba
            {
                FrmDialog fr = new FrmDialog(conf, "Chyba při tisku", "Není definována žádná tiskárna!", 2);
                fr.ShowDialog();
                fr.Dispose();
               return false;
            }

            // conf.typMobilni picks the output: 0 and 3 write to the Bluetooth serial port, 1 runs
            // zp_print.exe, and 2 writes an HTML file; other values return false.
            if (conf.typMobilni == 0 || conf.typMobilni == 3)
            {
                //pokus se zapnout bluetooth a navazat spojeni s tiskarnou
                SerialPort serialPort = null;
                try
                {
                    //overit existenci bluetooth ovladace
                    bool existBT = Win32Bluetooth.ExistBluetooth();
                    // When no Bluetooth stack is found, the driver is unloaded and reloaded with
                    // pauses while an info form stays on screen; errors here are swallowed and
                    // printing is attempted anyway.
                    if (!existBT)
                    {
                        //odinstalovat driver bluetooth (v primu kompatibilni)
                        FrmDialog frmInfo = new FrmDialog(conf, "Spouštění bluetooth", "Spouští se bluetooth a navazuje se spojení s tiskárnou, vyčkejte prosím...", 0);
                        frmInfo.Show();
                        Application.DoEvents();
                        try
                        {
                            bluetooth_unload();
                        }
                        catch
                        {
                        }
                        Thread.Sleep(1000);
                        bluetooth_load();
                        Thread.Sleep(2000);
                        int i = 10;
                        while (!Win32Bluetooth.ExistBluetooth() && i++ < 10) Thread.Sleep(500);
                        Thread.Sleep(500);
                        frmInfo.Dispose();
                        Application.DoEvents();
                    }
                }
                catch (Exception)
                {
                }

                try
                {
                    if (conf.typMobilni == 3)
                    {
                        // Mode 3 strips diacritics before the text is encoded for the printer.
                        data = Configuration.RemoveDiacritics2(data);
                    }


                    try
                    {
                        //vse potrebne inicializovat
                        endPoint = new BluetoothEndPoint(BluetoothAddress.Parse(conf.adresaBT), BluetoothService.SerialPort);
                        bsp = BluetoothSerialPort.CreateClient("COM9", endPoint);
                    }
                    catch (Exception)
                    {
                    }




                    serialPort = new SerialPort("COM9", 115200);
                    Thread.Sleep(100);
                    serialPort.Open();
                    Thread.Sleep(200);
                    serialPort.Write(""); // nutny koncovy symbol
                    Thread.Sleep(200);

                    List<string> radky = new List<string>();

                    //po 200 znacich jinak mi to nekdy nesprave vytiskne

                    while (data.Length > 200)
                    {
                        // Data goes out in chunks of at most 200 characters, with a pause after
                        // each; 450 characters become chunks of 200, 200 and 50.
                        radky.Add(data.Substring(0, 200));
                        data = data.Substring(200);
                    }

                    radky.Add(data);
                    foreach (string s in radky)
                    {
                        // Each chunk is converted from code page 1250 to code page 852 before
                        // writing. Both are single-byte code pages, so the byte count equals
                        // s.Length.
                        serialPort.Write(Encoding.Convert(Encoding.GetEncoding(1250), Encoding.GetEncoding(852), Encoding.GetEncoding(1250).GetBytes(s)), 0, s.Length);//kod 243(EE) 25(JK)
                        Thread.Sleep(150); //nutno
                    }

                    serialPort.WriteLine("");

                    serialPort.Close();

                    return true;

                }
                catch (Exception)
                {
                    // On failure the serial port and bsp are closed, ignoring further errors, and
                    // after the error dialog the method falls through to return false.
                    try
                    {
                        serialPort.Close();
                        bsp.Close();
                    }
                    catch
                    {
                    }
                    FrmDialog ufrFR = new FrmDialog(conf, "Chyba při tisku", "Nezdařila se komunikace s tiskárnou.", 2);
                    ufrFR.ShowDialog();
                    ufrFR.Dispose();
                }
            }
            else if (conf.typMobilni == 1 && data != " ")
            {
                //pokus se zapnout bluetooth a navazat spojeni s tiskarnou
                try
                {
                    //overit existenci bluetooth ovladace
                    bool existBT = Win32Bluetooth.ExistBluetooth();
                    if (!existBT)
                    {
                        //odinstalovat driver bluetooth (v primu kompatibilni)
                        FrmDialog frmInfo = new FrmDialog(conf, "Spouštění bluetooth", "Spouští se bluetooth a navazuje se spojení s tiskárnou, vyčkejte prosím...", 0);
                        frmInfo.Show();
                        Application.DoEvents();
                        try
                        {
                            bluetooth_unload();
                        }
                        catch
                        {
                        }
                        Thread.Sleep(1000);
                        bluetooth_load();
                        Thread.Sleep(2000);
                        int i = 10;
                        while (!Win32Bluetooth.ExistBluetooth() && i++ < 10) Thread.Sleep(500);
                        Thread.Sleep(500);
                        frmInfo.Dispose();
                        Application.DoEvents();
                    }
                }
                catch (Exception)
                {
                }

                // Mode 1 writes the text as UTF-8 to ph_print.tmp in the current directory and
                // runs zp_print.exe from beside WelviVio.exe with the Bluetooth address and that
                // file name; exit code 0 means success. A data value of a single space skips
                // printing and returns false.
                FileStream fs = new FileStream(@"ph_print.tmp", FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                sw.Write(data);
                sw.Close();
                fs.Close();

                Process response = new Process();
           
                // The program path comes from the assembly code base with the file URI prefix
                // removed, slashes turned into backslashes, and WelviVio.exe replaced by
                // zp_print.exe.
                response.StartInfo = new ProcessStartInfo(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file://", "").Replace("/", @"\").Replace("WelviVio.exe", "zp_print.exe"), conf.adresaBT + " ph_print.tmp");
                response.Start();
                response.WaitForExit();
                return response.ExitCode == 0;
            }
            else if (conf.typMobilni == 2 && data != " ")
            {
                try
                {
                    // Mode 2 writes the data as type_number.html in folderHTML, creating the
                    // folder if needed. When the document has no number, a timestamp in
                    // yyMMdd_HHmmss form replaces it. Any exception returns false without a
                    // dialog.
                    if (cislo == "neuvedeno" || cislo == "")
                    {
                        DateTime t0 = DateTime.Now;
                        cislo = t0.ToString("yyMMdd_HHmmss", CultureInfo.InvariantCulture);
                    }

                    if (!Directory.Exists(conf.folderHTML.TrimEnd(new char[] { '\\' })))
                    {
                        Directory.CreateDirectory(conf.folderHTML.TrimEnd(new char[] { '\\' }));
                    }

                    string filename = conf.folderHTML.TrimEnd(new char[] { '\\' }) + "\\" + typDokladu + "_" + cislo + ".html";

                    FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                    sw.Write(data);
                    sw.Close();
                    fs.Close();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// zkusi vytisknout byty na bluetooth tiskarnu FPrint5200
        /// </summary>
        internal bool printData(List<byte[]> data, bool retry)
        {
            // Uses the same configuration check as the text overload, although this overload
            // always prints over Bluetooth.
            if (conf.adresaBT == "" && conf.folderHTML == "") //pokud nemam zadane ani BT ani mam zadane HTML slozku _> chyba
            {
                FrmDialog fr = new FrmDialog(conf, "Chyba při tisku", "Není definována žádná tiskárna!", 2);
                fr.ShowDialog();
                fr.Dispose();
                return false;
            }


            //pokus se zapnout bluetooth a navazat spojeni s tiskarnou
            SerialPort serialPort = null;
            // The outer try covers the whole print, so any exception, including a null reply, ends
            // in the retry logic below.
            try
            {
                try
                {
                    //overit existenci bluetooth ovladace
                    bool existBT = Win32Bluetooth.ExistBluetooth();
                    if (!existBT)
                    {
                        //odinstalovat driver bluetooth (v primu kompatibilni)
                        FrmDialog frmInfo = new FrmDialog(conf, "Spouštění bluetooth", "Spouští se bluetooth a navazuje se spojení s tiskárnou, vyčkejte prosím...", 0);
                        frmInfo.Show();
                        Application.DoEvents();
                        try
                        {
                            bluetooth_unload();
                        }
                        catch
                        {
                        }
                        Thread.Sleep(1000);
                        bluetooth_load();
                        Thread.Sleep(2000);
                        int i = 10;
                        while (!Win32Bluetooth.ExistBluetooth() && i++ < 10) Thread.Sleep(500);
                        Thread.Sleep(500);
                        frmInfo.Dispose();
                        Application.DoEvents();
                    }
                }
                catch (Exception)
                {
                }

                try
                {
                    //vse potrebne inicializovat
                    endPoint = new BluetoothEndPoint(BluetoothAddress.Parse(conf.adresaBT), BluetoothService.SerialPort);
                    bsp = BluetoothSerialPort.CreateClient("COM9", endPoint);
                }
                catch (Exception)
                {
                }




                // The fiscal printer link uses 9600 baud, 8 data bits, no parity and one stop bit,
                // with 5-second read and write timeouts.
                serialPort = new SerialPort("COM9", 9600, Parity.None, 8, StopBits.One);
                serialPort.ReadTimeout = 5000;
                serialPort.WriteTimeout = 5000;
                Thread.Sleep(500);
                serialPort.Open();

                // tisk
                byte[] response = new byte[2];
                // Each command is sent through SmartMobileFM.getResponse, and response keeps the
                // reply to the last one. With an empty command list, the initial two zero bytes
                // remain and the print counts as successful.
                foreach (byte[] command in data)
                {
                    response = SmartMobileFM.getResponse(command, serialPort);
                    if (response == null)
                        throw new Exception();
                }

                // tiskarna odmitla, zrusit otevrenou uctenku a poslat znovu
                if (response[0] == 21)
                {
                    // When the last reply starts with 21, the open receipt is cancelled with
                    // destroyParagon; if that reply starts with 6, the full command list is sent
                    // once more.
                    response = SmartMobileFM.getResponse(SmartMobileFM.destroyParagon(), serialPort);
                    if (response[0] == 6)
                    {
                        foreach (byte[] command in data)
                        {
                            response = SmartMobileFM.getResponse(command, serialPort);
                            if (response == null)
                                throw new Exception();
                        }
                    }
                }

                serialPort.Close();

                // The final check looks only at the last reply: a first byte of 21 fails the
                // print, and any other value counts as success.
                if (response[0] == 21)
                    throw new Exception();

                return true;

            }
            catch (Exception)
            {
                try
                {
                    serialPort.Close();
                    bsp.Close();
                }
                catch
                {
                }
                // nejlepe nejdrive pokus znova
                if (!retry)
                {
                    // Without retry, the user sees an error dialog and the method returns false.
                    FrmDialog ufrFR = new FrmDialog(conf, "Chyba při tisku", "Nezdařila se komunikace s tiskárnou.", 2);
                    ufrFR.ShowDialog();
                    ufrFR.Dispose();
                    return false;
                }
                else
                {
                    // With retry, a Bluetooth device discovery limited to one device runs while an
                    // info form is shown. The print is then repeated once with retry set to false,
                    // so a second failure ends with the error dialog.
                    FrmDialog frmInfo = new FrmDialog(conf, "Spouštění bluetooth", "Spouští se bluetooth a navazuje se spojení s tiskárnou, vyčkejte prosím...", 0);
                    frmInfo.Show();
                    Application.DoEvents();

                    BluetoothClient boc = new BluetoothClient();
                    boc.DiscoverDevices(1);

                    frmInfo.Dispose();
                    Application.DoEvents();

                    return printData(data, false);
                }
            }
        }
    }
}
