/*
 * Builds a price record (cena) for a catalogue item, optionally for the customer and currency of a
 * document, by reading rows through oiStatic.execSQL. Kit types 6 and 4 are priced as the
 * quantity-weighted sum of their components, either by recursing into getPriceForCustomer or by
 * calling getPriceFromKompletForCustomer per kit line. Ordinary items start from the base
 * price-list row and are then overridden by the customer's price list, a group discount and an
 * individual item price. The result is then converted between currencies and split into net and
 * gross values using conf.dph. The remaining helpers rewrite columns of string query results in
 * place (numbers, dates, lengths) and read a pack size out of a secondary EAN string.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Xml.Serialization;

namespace WelviVio
{
    public partial class phCommSync
    {
        #region samotne funkce pro pripojnei k radici a ke eshopu

        //getPriceForCustomer - funkce pro vrácení ceny katalogového zboží pro zadaného zákazníka.
        public cena getPriceForCustomer(int itemID, DATprijemvydej dp, int typPolozky)
        {
            // For kits this ends as the smallest discount limit among the components; for a single
            // item it comes from conf or the customer's AD row.
            double maxSleva = 0;
            // Set when any component, group discount or individual item price applies.
            bool isIndividual = false;

            //musíme si zjistit jestli je typ komplet nebo katalogové zboží
            // 6 - 4 - novy komplet
            if (conf.isIN(typPolozky, "6,4"))
            {
                // kompletace cena pro odpis je jen soucetem cen podpolozek
                if (dp == null || dp.dokladType < 7)
                {
                    // Kit branch runs only for types 6 and 4 with no document or a dokladType
                    // below 7; other cases fall through to single-item pricing. Columns are 0
                    // RefSKz, 1 line ID, 2 quantity.
                    string[,] data = oiStatic.execSQL("SELECT SKzPol.RefSKz, SKzPol.ID, SKzPol.Mnozstvi FROM SKzPol WHERE  SKzPol.Mnozstvi<>0 and SKzPol.RefAg=" + itemID + " AND SKzPol.RelTypPol=0 ORDER BY SKzPol.OrderFld");

                    double sumPrice = 0;
                    double sumPriceVAT = 0;
                    string cenaDesc2 = "";
                    string foreignIDS = "";

                    // An empty kit skips the loop and returns zero sums, an empty currency code
                    // and maxSleva 0.
                    for (int i = 0; i < data.GetLength(0); i++)
                    {

                        double mnozstvi = parseDouble(data[i, 2]);
                        int id = int.Parse(data[i, 1]);
                        int refag = int.Parse(data[i, 0]);


                        cena tmp;
                        // Type 6 recurses with type 1, which cannot re-enter the kit branch; type
                        // 4 prices each kit line by its line ID.
                        if (typPolozky == 4)
                        {
                            // pokud jsme v nacitani komplet cena je slozena nasledovne:
                            // infoPrice = soucet vsech polozek kompletu * jejich mnozstvi v kompletu tam ulozenej
                            tmp = getPriceFromKompletForCustomer(id, refag, dp);
                        }
                        else
                        {
                            // v dalsim kroku si z nich spocitame cenu:
                            tmp = getPriceForCustomer(refag, dp, 1);

                        }

                        // A component currency of -1 has no code lookup, so its foreignIDS stays
                        // as returned by the recursive call.
                        if (tmp.foreign != -1)
                        {
                            string[,] mena = oiStatic.execSQL("SELECT kod from scmeny where id=" + tmp.foreign);
                            if (mena.GetLength(0) > 0)
                            {
                                tmp.foreignIDS = mena[0, 0];
                            }

                        }


                        // Once a non-empty code has been recorded, any component in a different
                        // currency aborts the whole kit with a zero record marked "více" / "měn".
                        if (foreignIDS != "" && foreignIDS != tmp.foreignIDS)
                        {
                            return new cena(0, 0, 0, false, 0, -1, "více", 0, 0, "", "měn", 0, false);
                        }

                        foreignIDS = tmp.foreignIDS;
                        // Example: components at 100 × 2 and 50 × 1 give sumPrice 250.
                        sumPrice		+= tmp.infoPrice * mnozstvi;
                        sumPriceVAT	+= tmp.infoPriceVAT * mnozstvi;
                        cenaDesc2 = "s DPH";

                        isIndividual = isIndividual || tmp.isIndividual;

                        // The first component seeds the minimum, so a later component with a lower
                        // limit replaces it.
                        if (i == 0 || tmp.maxSleva < maxSleva)
                        {
                            maxSleva = tmp.maxSleva;
                        }
                    }

                    // The sums go into the same argument positions that the single-item path fills
                    // with cenaForegnPrice and cenaForegnPriceVAT; the leading price arguments
                    // stay zero.
                    return new cena(0, 0, 0, false, 0, -1, "", sumPrice, sumPriceVAT, cenaDesc2, foreignIDS, maxSleva, isIndividual);
                }
                
            
            }

            // Base price row: columns 0 price, 1 list VAT flag, 2 VAT index, 3 list currency, 4
            // ids, 5 group override flag, 6 group VAT flag, 7 group currency, 8 and 9 rounding, 10
            // and 11 exchange rate. Only the first row is used.
            string[,] data2 = oiStatic.execSQL("SELECT skzcn.Price, skceny.sdph, skz.reldphp, skceny.refcm, skceny.ids, skcspol.UpravSEx, skcspol.sDPH, skcspol.refcm, skceny.RelTpZkr,skcspol.RelTpZkr,skceny.cmkurs ,skcspol.cmkurs from skcspol, skzcn, skceny, skz where skz.refskskup=skcspol.refag and skcspol.refskceny=skceny.id and skz.id=skzcn.SKzID and skzcn.priceid=skceny.id and skceny.relTpCeny=0 and skzcn.SKzID=" + itemID);

            // Without a base price row the item is reported as "NESYNC" before any customer logic
            // runs.
            if (data2.GetLength(0) == 0) return new cena(0, 0, 0, false, 0, -1, "NESYNC", 0, 0, "", "",0 , false);
            string cenaIDS = data2[0, 4];
            // Column 5 chooses whether VAT flag, currency, rounding and rate come from the group
            // columns (6, 7, 9, 11) or the price-list columns (1, 3, 8, 10); the price itself is
            // always column 0.
            bool cenaZeSkupiny = parseBool(data2[0, 5]);

            double sleva = 0;
            // Rate stays 1 when the chosen rate column is empty.
            double kurz = 1;
            int relDPH2 = 0;


            // cislo cenyForegn rikam, jestli se ma pouzit cenaForegn z PL nebo z Ag (0-nepouzij,1-pouzij)
            // toto pak souvisi s dodavatelem.
            double infoPrice = parseDouble(data2[0, 0]);
            // Index into conf.dph; forced to 0 later for VAT-free documents.
            int infoDPH = conf.parseInt(data2[0, 2]);
            bool isSDPH;
            int cenaForegn;
            if (cenaZeSkupiny)
            {
                isSDPH = conf.parseBool(data2[0, 6]);
                cenaForegn = conf.parseInt(data2[0, 7]);
                relDPH2 = conf.parseInt(data2[0, 9]);
                if (data2[0, 11] != "")
                {
                    kurz = parseDouble(data2[0, 11]);
                }
            }
            else
            {
                isSDPH = conf.parseBool(data2[0, 1]);
                cenaForegn = conf.parseInt(data2[0, 3]);
                relDPH2 = conf.parseInt(data2[0, 8]);
                if (data2[0, 10] != "")
                {
                    kurz = parseDouble(data2[0, 10]);
                }
            }


            string cenaForegnIDS = conf.mena;
            double cenaForegnPrice = 0;
            double cenaForegnPriceVAT = 0;
            string cenaDesc = "";

            bool tpIndividual = false;

            // Customer rules are applied in sequence, so a later match overwrites an earlier one:
            // customer price list, discount limit, group discount (relagid 22), individual item
            // price (relagid 20).
            if (dp != null)
            {   
                // konkretni zakaznik a cena definovana jeho ceníkem:
                string sql = "SELECT skzcn.Price,skceny.sdph,skceny.refcm, skceny.ids, skceny.reltpceny from skzcn, ad, skceny where ad.id=" + dp.customer + " and ad.cenyIDS=skceny.id and skzcn.priceid=skceny.id and skzcn.skzid=" + itemID;

                string[,] data3 = oiStatic.execSQL(sql);
                if (data3.GetLength(0) > 0)
                {
                    infoPrice = conf.parseDouble(data3[0, 0]);
                    isSDPH = conf.parseBool(data3[0, 1]);
                    cenaForegn = conf.parseInt(data3[0, 2]);
                    //0-Price
                    //1-sDPH
                    //2-RefCM
                    //3-IDS

                    cenaIDS = data3[0, 3];

                    // When the customer's list is of an individual type, later discounts apply to
                    // that list's price instead of the base price.
                    tpIndividual = conf.parseBool(data3[0, 4]);
                }

                // Customer -1 takes the limit from conf.maxSlevaField; a parse failure is
                // swallowed and the limit stays 0.
                if (dp.customer == -1)
                {
                    try
                    {
                        maxSleva = conf.parseDouble(conf.maxSlevaField);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    sql = "SELECT MaxSleva FROM AD WHERE ID=" + dp.customer;
                    string[,] dataSleva = oiStatic.execSQL(sql);
                    if (dataSleva.GetLength(0) > 0)
                    {
                        maxSleva = conf.parseDouble(dataSleva[0, 0]);
                    }
                }

                // The group discount is matched through the item's stock group (refskskup).
                sql = "SELECT adcn.sleva from adcn, skz where skz.refskskup=adcn.skzid and adcn.relagid=22 and adcn.adid=" + dp.customer + " and skz.id=" + itemID;

                string[,] data4 = oiStatic.execSQL(sql);
                if (data4.GetLength(0) > 0)
                {
                    if (tpIndividual)
                    {
                        sleva = conf.parseDouble(data4[0, 0]);
                    }
                    else
                    {
                        // A non-individual customer list is discarded here and the discount
                        // applies to the base price-list values.
                        infoPrice = parseDouble(data2[0, 0]);
                        isSDPH = parseBool(data2[0, 1]);
                        cenaForegn = conf.parseInt(data2[0, 3]);
                        sleva = parseDouble(data4[0, 0]);
                    }
                    cenaIDS = "Ind. skup.";
                    isIndividual = true;
                }



                // An empty discount column means a fixed individual price in home currency
                // (currency -1) with no discount. Otherwise the discount applies to the individual
                // customer list price, if one was found, or to the base price.
                sql = "SELECT adcn.sleva, adcn.price, adcn.sdph from adcn where adcn.relagid=20 and adcn.adid=" + dp.customer + " and adcn.skzid=" + itemID;
                string[,] data5 = oiStatic.execSQL(sql);

                if (data5.GetLength(0) > 0)
                {
                    cenaIDS = "Ind.";
                    if (data5[0, 0] == "")
                    {
                        infoPrice = parseDouble(data5[0, 1]);
                        isSDPH = parseBool(data5[0, 2]);
                        cenaForegn = -1;
                        sleva = 0;
                    }
                    else
                    {
                        if (tpIndividual && data3.GetLength(0) > 0)
                        {
                            infoPrice = parseDouble(data3[0, 0]);
                            isSDPH = parseBool(data3[0, 1]);
                            cenaForegn = conf.parseInt(data3[0, 2]);
                            sleva = parseDouble(data5[0, 0]);
                        }
                        else
                        {
                            infoPrice = parseDouble(data2[0, 0]);
                            isSDPH = parseBool(data2[0, 1]);
                            cenaForegn = conf.parseInt(data2[0, 3]);
                            sleva = parseDouble(data5[0, 0]);
                        }
                    }
                    isIndividual = true;
                }
            }   // konec vypoctu individu a zakazniku

            // With discounts not shown separately, the discount is folded into the price: 200 with
            // sleva 10 becomes 180 and sleva becomes 0.
            if (!conf.uvadetSlevu)
            {
                infoPrice = infoPrice * (1 - sleva / 100);
                sleva = 0;
            }

            // If no currency row matches, cenaForegnIDS keeps conf.mena.
            string[,] mena23 = oiStatic.execSQL("SELECT kod FROM sCMeny WHERE iD=" + cenaForegn);
            if (mena23.GetLength(0) > 0)
            {
                cenaForegnIDS = mena23[0, 0];
            }
            

                
            // Conversion runs only when a document is given and its currency code differs.
            // Example: a foreign price of 10 with kurz 25 on a home-currency document becomes 250.
            if (dp != null && cenaForegnIDS != dp.foreign)
            { 
                // jsme v cizi mene nez v ceniku, nebo v Kc
                // nebo cena je v cizi mene nez zakaznik
                if (cenaForegn != -1 && dp != null && dp.foreign == "")
                {
                    infoPrice *= kurz;
                    cenaForegn = -1;
                    cenaForegnIDS = conf.mena;
                }
                else if (cenaForegn == -1 && dp.foreign != "")		// je v Kc, zakaznik je v EUR
                {
                    // Home-currency price to document currency: 250 with dp.ratio 25 gives 10.
                    infoPrice = infoPrice / dp.ratio;
                    cenaForegnIDS = dp.foreign;
                }
                else if (cenaForegn != -1 && dp.foreign != "" && cenaForegnIDS != dp.foreign)
                {
                    // Foreign to a different foreign currency goes through home currency: multiply
                    // by kurz, then divide by dp.ratio.
                    infoPrice *= kurz;						// od NE9 kurzem k Kc
                    infoPrice /= dp.ratio;						// od Kc kurzem k EUR10
                    cenaForegnIDS = dp.foreign;
                }
            }
            // z aktualni meny prepoctu do supervýslednky (bez dane);
            double dph = 1 + conf.dph[conf.parseInt(data2[0,2])];

            // dph is 1 plus the rate at the VAT index, e.g. 0.21 gives 1.21.
            if (isSDPH)
            {
                // For a price stored with VAT, the factor becomes the rounded reciprocal, 1/1.21 →
                // 0.8264, used to derive the net value.
                dph = Configuration.myRound(1 / dph, 4);
                if (dp != null && dp.noVAT)
                {
                    // A VAT-free document turns the gross price into net and reports both values
                    // equal; rounding digits come from the negated rounding setting.
                    infoPrice = Configuration.myRound(infoPrice * dph, -relDPH2);
                    cenaForegnPriceVAT = infoPrice;
                    cenaForegnPrice = infoPrice;
                    isSDPH = false;
                    infoDPH = 0;
                }
                else
                {
                     // The gross price is kept rounded and net is derived: 121 × 0.8264 ≈ 100.
                     infoPrice = Configuration.myRound(infoPrice, -relDPH2);
                     cenaForegnPrice = infoPrice * dph;
                     cenaForegnPriceVAT = infoPrice;
                }
            }
            else
            {
                // A net price is rounded, and gross is net × dph unless the document is VAT-free.
                infoPrice = Configuration.myRound(infoPrice, -relDPH2);
                if (dp != null && dp.noVAT)
                {
                    cenaForegnPriceVAT = infoPrice;
                    cenaForegnPrice = infoPrice;
                    infoDPH = 0;
                }
                else
                {
                    cenaForegnPrice = infoPrice;
                    cenaForegnPriceVAT = infoPrice * dph;
                }
            }

            // Uses infoDPH, so VAT-free documents show the rate stored at index 0.
            cenaDesc = "s DPH " + (conf.dph[infoDPH]*100) + "%";

            return new cena(infoPrice, infoDPH, conf.dph[infoDPH] * 100, isSDPH, sleva, cenaForegn, cenaIDS, cenaForegnPrice, cenaForegnPriceVAT, cenaDesc, cenaForegnIDS, maxSleva, isIndividual);
        }

        /// <summary>
        /// In place: empty cells become "0" and decimal commas become dots.
        /// </summary>
        internal void corrNum(string[,] data, int col)
        {
            for (int i = 0; i < data.GetLength(0); i++)
                if (data[i, col] == "")
                    data[i, col] = "0";
                else
                    data[i, col] = data[i, col].Replace(',','.');
        }

        /// <summary>
        /// In place: non-empty cells in "d.M.yy H:mm:ss" form are rewritten as "yyyy-MM-dd"; empty
        /// cells are left alone.
        /// </summary>
        internal void corrDate(string[,] data, int col)
        {
            for (int i = 0; i < data.GetLength(0); i++)
            {
                if (data[i, col] != "")
                {
                    // Spaced dates lose the space after each dot: "5. 3. 2021 10:00:00" becomes
                    // "5.3.2021 10:00:00".
                    if (data[i, col].Split(' ').Length > 2)
                    {
                        data[i, col] = data[i, col].Replace(". ", ".");
                    }
                    // ROK 2000 problem
                    if (data[i, col].Contains(".20"))
                    {
                        // Shortens a four-digit year to fit "yy": "5.3.2021" becomes "5.3.21";
                        // every ".20" in the cell is removed.
                        data[i, col] = data[i, col].Replace(".20", ".");
                    }
                    if (data[i, col].Contains(".9999"))
                    {
                        // "1.1.9999" becomes "1.1.99"; every ".99" occurrence is removed.
                        data[i, col] = data[i, col].Replace(".99", ".");
                    }

                    // ParseExact throws on any other layout, leaving earlier rows already
                    // converted.
                    DateTime aspMeeting = DateTime.ParseExact(data[i, col],
                                          "d.M.yy H:mm:ss",System.Globalization.CultureInfo.InvariantCulture);
                
                    data[i, col] = aspMeeting.ToString("yyyy-MM-dd");
                }
            }
        }

        /// <summary>
        /// In place: cells longer than length are cut to their first length characters.
        /// </summary>
        internal void corrString(string[,] data, int col, int length)
        {
            for (int i = 0; i < data.GetLength(0); i++)
                if (data[i, col].Length > length)
                    data[i, col] = data[i, col].Substring(0, length);
        }

        

      

        internal void tryMoveDoklady()
        {
        }


        /// <summary>
        /// Reads a "/seq:value/seq:value" string. Example: "/1:6/2:12.5" with seq "2" becomes
        /// "1:6/2:12.5/", then "2:12.5/", then "12.5/", and returns "12,5". Null or a missing seq
        /// gives "1"; a string without "/" is returned unchanged.
        /// </summary>
        private string zjistiVelikostBaleni(string secondEAN, string seq)
        {
            if (secondEAN != null && secondEAN.Contains("/"))
            {
                secondEAN = secondEAN.TrimStart('/') + "/";
                int index = secondEAN.IndexOf(seq + ":");
                if (index == -1) { return "1"; }
                secondEAN = secondEAN.Substring(index);

                secondEAN = secondEAN.Replace(seq + ":", "");

                secondEAN = secondEAN.Substring(0, secondEAN.IndexOf('/')).Replace('.', ',');
                return secondEAN;
            }
            else if (secondEAN == null) return "1";
            else return secondEAN;
        }


        #endregion

    }
}
