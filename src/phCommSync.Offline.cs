/*
 * Answers one XML request per call. The TASK attribute of the first REQUEST element picks a
 * branch, and that branch reads its parameters from the node through the conf helpers. It queries
 * oiStatic or oiDoklady and builds the reply with convertToXml or writeXML(XmlResponse(...)).
 * Branches share the dp field: CREATE and RECEIPT assign it, ADDITEM, REMOVE, UPDATE,
 * UPDATEHEADER, SUMMARY and LIST work on it, and FINISH saves, prints and clears it, so CREATE
 * must come before the item tasks. Conf values such as stockid, lastDate and lastUcet also carry
 * over between calls, and unmatched tasks or actions return null.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace WelviVio
{
    public partial class phCommSync
    {
        /// <summary>
        /// Read an XMLDocument and process Requests
        /// </summary>
        /// <param name="data">XMLDocument</param>
        /// <returns>XMLDocument</returns>
        internal XmlDocument processXML(string data)
        {
            // Loading XML file in a string
            XmlDocument doc = new XmlDocument();
            // Malformed request text makes LoadXml throw, and nothing in this method catches it,
            // so the exception leaves processXML.
            doc.LoadXml(data);
            // Only the first REQUEST element is read and any later ones are ignored. With none
            // present the indexer yields null and reading Attributes on the next line throws.
            XmlNode nodeReq = doc.GetElementsByTagName("REQUEST")[0];
            // The comparisons below are exact and case-sensitive, so an unknown or differently
            // cased TASK passes every branch and reaches the null return at the end.
            string task = ((XmlNode)nodeReq.Attributes["TASK"]).Value;

            if (task == "ASKRECEIPT")
            {
                int typDok = conf.getValueInt(nodeReq, "TYPDOKLADU");
                string lookup = conf.getValue(nodeReq, "LOOKUP");
                int dokladId = conf.getValueInt(nodeReq, "ID");
                string sfull = conf.getValue(nodeReq, "FULL");
                // FULL counts only as the exact text "1"; any other value, including an absent
                // one, limits the answer to the first row.
                bool full = sfull == "1";
                string[,] doklady = null;
                string nadpis = "";
                // Each row is read below by fixed column index from 0 to 20, so the column order
                // of getReceiptDetailInfo has to stay in step with these indexes.
                doklady = oiStatic.execSQL(sqlCommandSet.getReceiptDetailInfo(lookup, dokladId));
                List<Dictionary<string, string>> paragony = new List<Dictionary<string, string>>();

                // No matching rows gives an empty SLIPS document rather than null.
                if (doklady.GetLength(0) == 0) return convertToXml("SLIPS", "SLIP", paragony);

                if (doklady.GetLength(0) > 0)
                {
                    for (int i = 0; i < doklady.GetLength(0); i++)
                    {
                        // Column 20 feeds two keys: it is turned into NADPIS through
                        // conf.getFakturaTyp and is also sent raw as RELTPFAK.
                        nadpis = conf.getFakturaTyp(doklady[i, 20]);
                        Dictionary<string, string> paragon = new Dictionary<string, string>();
                        // REFCM keeps column 15 as stored, and the next line then overwrites that
                        // same cell with the code from getCiziMenyKod, which FOREIGN sends.
                        // Swapping the two lines would send the code under both keys. An empty
                        // cell skips the lookup, so both keys get empty text.
                        paragon.Add("REFCM", doklady[i, 15]);
                        if (doklady[i, 15] != "") doklady[i, 15] = oiStatic.execSQL(sqlCommandSet.getCiziMenyKod(doklady[i, 15]))[0, 0];
                        // Sums pricevat over rows with TypDokladu 18 whose DokladID points at this
                        // receipt; the sum is taken off both LIKV and LIKVF below.
                        string[,] dobropisy = oiDoklady.execSQL("SELECT SUM(pricevat) from D where TypDokladu=18 and DokladID=" + doklady[i, 0]);
                        double dobropista = 0;
                        // When there are no matching rows the sum comes back empty and the
                        // deduction stays 0. A dot is swapped for a comma before double.Parse,
                        // which uses the current culture.
                        if (dobropisy.GetLength(0) > 0 && dobropisy[0, 0] != "")
                            dobropista = double.Parse(dobropisy[0, 0].Replace('.', ','));
                        paragon.Add("OBJID", doklady[i, 0]);
                        paragon.Add("OBJCISLO", doklady[i, 1]);
                        paragon.Add("FIRMA", doklady[i, 2]);
                        paragon.Add("JMENO", doklady[i, 3]);
                        paragon.Add("ULICE", doklady[i, 4]);
                        paragon.Add("PSC", doklady[i, 5]);
                        paragon.Add("OBEC", doklady[i, 6]);
                        // DATUM is sent as DateTime ticks, not text, after parsing column 7 with
                        // the current culture.
                        paragon.Add("DATUM", DateTime.Parse(doklady[i, 7]).Ticks.ToString());
                        paragon.Add("PRICE", doklady[i, 8]);
                        paragon.Add("PRICEVAT", doklady[i, 9]);
                        paragon.Add("FIRMA2", doklady[i, 10]);
                        paragon.Add("JMENO2", doklady[i, 11]);
                        paragon.Add("ULICE2", doklady[i, 12]);
                        paragon.Add("PSC2", doklady[i, 13]);
                        paragon.Add("OBEC2", doklady[i, 14]);
                        paragon.Add("FOREIGN", doklady[i, 15]);
                        paragon.Add("PRICEF", doklady[i, 16]);
                        paragon.Add("STEXT", doklady[i, 17]);
                        paragon.Add("NADPIS", nadpis);
                        paragon.Add("RELTPFAK", doklady[i, 20]);

                        // LIKV is column 18 minus the credit sum and LIKVF is column 19 minus the
                        // same sum. For example, 1200 with 300 in credits gives 900. Both go
                        // through the comma swap and current-culture parse.
                        paragon.Add("LIKV", ((double.Parse(doklady[i, 18].Replace('.', ',')) - dobropista)).ToString());
                        paragon.Add("LIKVF", ((double.Parse(doklady[i, 19].Replace('.', ',')) - dobropista)).ToString());
                        paragony.Add(paragon);
                        // Without FULL the loop stops after adding the first row, so at most one
                        // SLIP is returned.
                        if (!full) break;
                    }
                    return convertToXml("SLIPS", "SLIP", paragony);

                }
            }
            else if (task == "RECEIPT")
            {
                int dokladId = conf.getValueInt(nodeReq, "DOKLADID");
                double castka = conf.getValueDouble(nodeReq, "CASTKA");
                string rada = conf.getValue(nodeReq, "RADA");
                string poznamka = conf.getValue(nodeReq, "POZNAMKA");
                bool print = conf.getValueBool(nodeReq, "PRINT");
                string foreign = conf.getValue(nodeReq, "FOREIGN");

                // Replaces dp with a new DATprijemvydej built from the request and dated now; any
                // unfinished document held in dp is dropped here.
                dp = new DATprijemvydej(conf, oiStatic, dokladId, poznamka, DateTime.Now, foreign, castka, rada, print);
                // The text returned by saveDP is the error marker, the value passed to printData,
                // and the reply sent back.
                string trov = saveDP();
                // On "ERR" the method answers at once, prints nothing, and leaves dp set.
                if (trov == "ERR") return writeXML(XmlResponse(trov));
                string result = null;
                
                //prirava na tisk dokladu
                if (conf.offHTML) DokladToPrintHTML(dp.cislo, false, true);
                // With conf.offHTML an HTML rendering is made before this check, whatever PRINT
                // says. dp.print carries the PRINT value that was handed to the constructor above.
                if (dp.print)
                {
                    // solveEET runs for the saved number before the header and any print data are
                    // built.
                    solveEET(dp.cislo, false);
                    // The header's mobilniNazev is passed to printData on the text path below.
                    printHeader ph = conf.getHeader(dp.dokladType, dp.prodejType, false);

                    // typMobilni 4 uses byte output from DokladToPrintSmartPrinter with the
                    // List<byte[]> overload of printData. Every other value takes the text path in
                    // the else branch.
                    if (conf.typMobilni == 4)
                    {                    
                        // testPrint records whether a full print has succeeded. Until one has,
                        // answering Yes retries the full document and marks it printed on success.
                        // After that, Yes sends only SmartMobileFM.repeatParagon().
                        bool testPrint = false;
                        List<byte[]> para = DokladToPrintSmartPrinter(dp.cislo, false, false);
                        if (printData(para, true))
                        {
                            // printed=1 is written only after printData reports success.
                            oiDoklady.updSQL("update d set printed=1 where id=" + dp.cislo);
                            testPrint = true;
                        }
                        FrmDialog dl;
                        // Each round builds a new FrmDialog and disposes it on Yes. The dialog
                        // whose answer ends the loop is disposed after the loop.
                        do
                        {
                            dl = new FrmDialog(conf, "Tisk", "Chcete vytisknout další kopii dokladu?", 1);
                            if (dl.ShowDialog() == DialogResult.Yes)
                            {
                                dl.Dispose();
                                if (testPrint)
                                {
                                    List<byte[]> kopieParagonu = new List<byte[]>();
                                    kopieParagonu.Add(SmartMobileFM.repeatParagon());
                                    printData(kopieParagonu, true);
                                }
                                else if (printData(para, true))
                                {
                                    oiDoklady.updSQL("update d set printed=1 where id=" + dp.cislo);
                                    testPrint = true;
                                }
                                
                                
                            }
                            else { break; }
                        } while (true);
                        dl.Dispose();
                    }
                    else
                    {
                        // DokladToPrint returns "OK" when it has printed by itself; any other text
                        // is print data for printData. The || short-circuits, so printData is
                        // skipped after "OK".
                        result = DokladToPrint(false, dp.cislo, false, false);
                        if (result == "OK" || printData(result, ph.mobilniNazev, trov))
                        {
                            oiDoklady.updSQL("update d set printed=1 where id=" + dp.cislo);
                            
                        }
                        // typMobilni 2 offers no copies. Otherwise the question repeats until the
                        // answer is not Yes, and copies never touch printed.
                        while (conf.typMobilni != 2)
                        {
                            FrmDialog dl = new FrmDialog(conf, "Tisk", "Chcete vytisknout další kopii dokladu?", 1);
                            if (dl.ShowDialog() == DialogResult.Yes)
                            {
                                dl.Dispose();
                                // For typMobilni 3, 5 and 6 a copy is rendered again through
                                // DokladToPrint; the others resend the text kept in result.
                                if (conf.isIN(conf.typMobilni, "3,5,6"))
                                    DokladToPrint(false, dp.cislo, false, false);
                                else
                                    printData(result, ph.mobilniNazev, trov);
                            }
                            else { dl.Dispose(); break; }
                        }
                    }
                }
                // dp is cleared after a successful save whatever happened during printing, so any
                // later task that reads dp needs a new CREATE first.
                dp = null;
                return writeXML(XmlResponse(trov));
            }
            else if (task == "FOREIGN")
            {
                List<Dictionary<string, string>> foreignList = new List<Dictionary<string, string>>();
                // Each currency row becomes one CURRENCY, with the code from column 0 and RATIO
                // from column 1 as stored text. No rows gives an empty CURRENCYS document.
                string[,] cm = oiStatic.execSQL(sqlCommandSet.getCiziMeny());
                for (int i = 0; i < cm.GetLength(0); i++)
                {
                    Dictionary<string, string> foreign = new Dictionary<string, string>();
                    foreign.Add("CURRENCY", cm[i, 0]);
                    foreign.Add("RATIO", cm[i, 1]);
                    foreignList.Add(foreign);
                }
                return convertToXml("CURRENCYS", "CURRENCY", foreignList);
            }
            else if (task == "PAYMETHODS")
            {
                // Column 3 is used twice: as the number appended to the name and as POZNAMKA.
                string[,] payMethodsRes = oiStatic.execSQL(sqlCommandSet.getFormyUhrady());
                List<Dictionary<string, string>> payMethods = new List<Dictionary<string, string>>();
                for (int i = 0; i < payMethodsRes.GetLength(0); i++)
                {
                    Dictionary<string, string> payMethod = new Dictionary<string, string>();
                    payMethod.Add("ID", payMethodsRes[i, 0]);
                    string nazev = payMethodsRes[i, 1];
                    if (conf.priplatkyFormyUhrady)
                    {
                        // With conf.priplatkyFormyUhrady the column 3 number is negated and, when
                        // non-zero, appended to the name in brackets with a percent sign. A stored
                        // -5 becomes 5 and gets "(+" in front. A stored 5 becomes -5 and gets no
                        // plus sign.
                        double priplatek = conf.parseDouble(payMethodsRes[i, 3]) * -1;
                        if (priplatek != 0) nazev = nazev + "(" + ((priplatek > 0) ? "+" : "") + conf.formatNumber(priplatek, false, 1) + "%)";
                    }
                    payMethod.Add("NAZEV", nazev);
                    payMethod.Add("PARAGON", payMethodsRes[i, 2]);
                    // POZNAMKA sends column 3 as stored, not negated.
                    payMethod.Add("POZNAMKA", payMethodsRes[i, 3]);
                    payMethods.Add(payMethod);
                }
                return convertToXml("PAYMETHODS", "PAYMETHOD", payMethods);
            }
            else if (task == "CRADY")
            {
                int typdok = conf.getValueInt(nodeReq, "TYPDOKLADU");
                int typdanoveho = conf.getValueInt(nodeReq, "TYPDANOVEHO");
                // getIdRady turns TYPDOKLADU and TYPDANOVEHO into the id passed to getCiselneRady.
                // Only column 0 of each row is returned, under IDS.
                string[,] payMethodsRes = oiDoklady.execSQL(sqlCommandSet.getCiselneRady(getIdRady(typdok,typdanoveho), typdanoveho, false));
                List<Dictionary<string, string>> payMethods = new List<Dictionary<string, string>>();
                for (int i = 0; i < payMethodsRes.GetLength(0); i++)
                {
                    Dictionary<string, string> payMethod = new Dictionary<string, string>();
                    payMethod.Add("IDS", payMethodsRes[i, 0]);
                    payMethods.Add(payMethod);
                }

                return convertToXml("CRADY", "CRADA", payMethods);
            }
            else if (task == "OFFSUMMARY")
            {
                // PERIOD 0 selects today, 1 selects yesterday, and any other value selects every
                // row with sent=0 regardless of date.
                int obdobi = conf.getValueInt(nodeReq, "PERIOD");
                int agrup = conf.getValueInt(nodeReq, "GROUP");
                bool print = conf.getValueBool(nodeReq, "PRINT");
                string dtbfilter = "";
                // Dates are compared as SQL Server style 104 text (dd.mm.yyyy), so only the
                // calendar day of datum counts, never the time.
                if (obdobi == 0)
                    dtbfilter = "CONVERT(nVARCHAR(10), datum, 104) = CONVERT(nVARCHAR(10), getdate(), 104)";
                else if (obdobi == 1)
                    dtbfilter = "CONVERT(nVARCHAR(10), datum, 104) = CONVERT(nVARCHAR(10), DATEADD(day, - 1, getdate()), 104)";
                else
                    dtbfilter = "sent=0";

                string sqlama = "";
                // GROUP 0 groups by RelForUh and currency, leaves out RelForUh -1, and fills the
                // first two columns with -1 and 0. GROUP 1 groups by TypDokladu, TypDanoveho and
                // currency, with 0 in column 2. Both keep the same nine columns, so the loop reads
                // them by the same indexes.
                if (agrup == 0)
                {
                    sqlama = "SELECT -1,0,RelForUh, ciziMena, count(id), sum(price), sum(pricevat), CONVERT(nVARCHAR(10), min(datum), 104), CONVERT(nVARCHAR(10), max(datum), 104) FROM D WHERE " + dtbfilter + " AND RelForUh<> -1 GROUP BY RelForUh, CiziMena";
                }
                else if (agrup == 1)
                {
                    sqlama = "SELECT TypDokladu,TypDanoveho,0, ciziMena, count(id), sum(price), sum(pricevat), CONVERT(nVARCHAR(10), min(datum), 104), CONVERT(nVARCHAR(10), max(datum), 104) FROM D WHERE " + dtbfilter + " GROUP BY TypDokladu, TypDanoveho, CiziMena";
                }

                string[,] docs = oiDoklady.execSQL(sqlama);
                List<Dictionary<string, string>> outputs = new List<Dictionary<string, string>>();
                for (int i = 0; i < docs.GetLength(0); i++)
                {
                    Dictionary<string, string> output = new Dictionary<string, string>();
                    output.Add("TYPDOKLADU", docs[i, 0]);
                    if (agrup == 0)
                    {
                        // For GROUP 0 the description is the IDS of the sFormUh row whose ID
                        // equals column 2, or "neuvedeno" when no row matches.
                        string[,] idsForm = oiStatic.execSQL("select IDS from sFormUh WHERE ID=" + docs[i, 2]);
                        if (idsForm.GetLength(0) > 0) output.Add("POPIS", idsForm[0, 0]);
                        else output.Add("POPIS", "neuvedeno");
                    }
                    else if (agrup == 1)
                    {
                        // For GROUP 1 the description is the mobilniNazev of the header chosen by
                        // the two type columns.
                        output.Add("POPIS", conf.getHeader(conf.parseInt(docs[i, 0]), conf.parseInt(docs[i, 1]), false).mobilniNazev);
                    }
                    // An empty currency column is reported as conf.currency.
                    if (docs[i, 3] == "") output.Add("CURR", conf.currency);
                    else output.Add("CURR", docs[i, 3]);
                    output.Add("COUNT", docs[i, 4]);
                    output.Add("TOTAL", docs[i, 5]);
                    output.Add("TOTALVAT", docs[i, 6]);
                    output.Add("MINDATE", docs[i, 7]);
                    output.Add("MAXDATE", docs[i, 8]);

                    outputs.Add(output);
                }

                // Printing happens only when PRINT is set and typMobilni is neither 4 nor 2. The
                // reply is then just OK or ERR and the rows themselves are not sent; otherwise
                // they return as OFFSUMM.
                if (print == true && !conf.isIN(conf.typMobilni, "4,2") )
                {
                    // SouhrnToPrint follows the same convention as DokladToPrint: "OK" means
                    // already printed, and any other text is handed to printData.
                    string o = SouhrnToPrint(outputs, obdobi, agrup);
                    if (o == "OK") return writeXML(XmlResponse("OK"));
                    if (printData(o, "", "")) return writeXML(XmlResponse("OK"));
                    else return writeXML(XmlResponse("ERR"));
                }
                return convertToXml("OFFSUMM", "ITEM", outputs);
            }
            else if (task == "CENTRES")
            {
                // Each row supplies three columns in this order: ID, IDS and STEXT.
                string[,] strediskaRes = oiStatic.execSQL(sqlCommandSet.getStrediska());
                List<Dictionary<string, string>> strediska = new List<Dictionary<string, string>>();
                for (int i = 0; i < strediskaRes.GetLength(0); i++)
                {
                    Dictionary<string, string> stredisko = new Dictionary<string, string>();
                    stredisko.Add("ID", strediskaRes[i, 0]);
                    stredisko.Add("IDS", strediskaRes[i, 1]);
                    stredisko.Add("STEXT", strediskaRes[i, 2]);
                    strediska.Add(stredisko);
                }
                return convertToXml("CENTRES", "CENTRE", strediska);
            }
            else if (task == "ACTIVITIES")
            {
                // Same three-column shape as CENTRES, taken from getCinnosti.
                string[,] strediskaRes = oiStatic.execSQL(sqlCommandSet.getCinnosti());
                List<Dictionary<string, string>> strediska = new List<Dictionary<string, string>>();
                for (int i = 0; i < strediskaRes.GetLength(0); i++)
                {
                    Dictionary<string, string> stredisko = new Dictionary<string, string>();
                    stredisko.Add("ID", strediskaRes[i, 0]);
                    stredisko.Add("IDS", strediskaRes[i, 1]);
                    stredisko.Add("STEXT", strediskaRes[i, 2]);
                    strediska.Add(stredisko);
                }
                return convertToXml("ACTIVITIES", "ACTIVITY", strediska);
            }
            else if (task == "UCTY")
            {
                // Only column 0 is sent, as IDS.
                string[,] uctyRes = oiStatic.execSQL(sqlCommandSet.getUcty());
                List<Dictionary<string, string>> ucty = new List<Dictionary<string, string>>();
                for (int i = 0; i < uctyRes.GetLength(0); i++)
                {
                    Dictionary<string, string> stredisko = new Dictionary<string, string>();
                    stredisko.Add("IDS", uctyRes[i, 0]);
                    ucty.Add(stredisko);
                }
                return convertToXml("UCTY", "UCET", ucty);
            }
            else if (task == "SKLADY")
            {
                string[,] skladyRes = oiStatic.execSQL(sqlCommandSet.getStocks());
                List<Dictionary<string, string>> sklady = new List<Dictionary<string, string>>();

                // DEFAULT set means list only the currently selected stock. SELECT set skips the
                // listing entirely and just stores STOCKID.
                bool vsechnySklady = conf.getValueBool(nodeReq, "DEFAULT");
                bool select = conf.getValueBool(nodeReq, "SELECT");
                int stockid = conf.getValueInt(nodeReq, "STOCKID");
                if (select)
                {
                    // conf.stockid persists across calls and becomes the default stock for
                    // ASKITEM, SEARCH, CREATE and BALIK.
                    conf.stockid = stockid;
                    return writeXML(XmlResponse("OK"));
                }

                Dictionary<string, string> sklad = new Dictionary<string, string>();
                // With conf.canAllStores a pseudo-stock with ID 0 and IDS "@" stands for all
                // stocks, and its DEFAULT is "True" when conf.stockid is 0. Under the DEFAULT
                // filter it is listed only while 0 is selected.
                if (conf.canAllStores)
                {
                    sklad.Add("ID", "0");
                    sklad.Add("IDS", "@");
                    sklad.Add("NAZEV", "VŠECHNY SKLADY");
                    sklad.Add("DEFSRC", (conf.defSrcStock == 0).ToString());
                    sklad.Add("DEFTARGET", "0");
                    sklad.Add("DEFAULT", (conf.stockid == 0).ToString());
                    if (!vsechnySklady || conf.stockid == 0) sklady.Add(sklad);
                }


                for (int i = 0; i < skladyRes.GetLength(0); i++)
                {
                    Dictionary<string, string> sklady1 = new Dictionary<string, string>();
                    sklady1.Add("ID", skladyRes[i, 0]);
                    sklady1.Add("IDS", skladyRes[i, 1]);
                    sklady1.Add("NAZEV", skladyRes[i, 2]);
                    // Each flag compares a conf id with column 0 parsed by int.Parse, so a
                    // non-numeric id throws. The flags are sent as "True" or "False".
                    sklady1.Add("DEFSRC", (conf.defSrcStock == int.Parse(skladyRes[i, 0])).ToString());
                    sklady1.Add("DEFTARGET", (conf.defTargetStock == int.Parse(skladyRes[i, 0])).ToString());
                    sklady1.Add("DEFAULT", (conf.stockid == int.Parse(skladyRes[i, 0])).ToString());
                    // Under the DEFAULT filter only the row whose id equals conf.stockid is kept;
                    // without the filter every row is listed.
                    if (!vsechnySklady || conf.stockid == int.Parse(skladyRes[i, 0])) sklady.Add(sklady1);
                }

                // If the filter left nothing, the all-stocks entry is added back. When
                // canAllStores is off that dictionary is empty, so, for example, a selected stock
                // 7 missing from the table yields one SKLAD with no fields.
                if (sklady.Count == 0) sklady.Add(sklad);

                return convertToXml("SKLADY", "SKLAD", sklady);
            }

            else if (task == "REMOVE")
            {
                // IDRADKY is a comma list of row ids and each part goes through int.Parse, so an
                // empty part, such as one left by a trailing comma, throws.
                string idRadky = conf.getValue(nodeReq, "IDRADKY");
                string[] ids = idRadky.Split(',');
                List<int> idsInt = new List<int>();
                // Ids are collected in reverse, so "3,7,9" reaches dp.deleteRows as 9, 7, 3.
                for (int i = ids.Length - 1; i >= 0; i--)
                {
                    idsInt.Add(int.Parse(ids[i]));
                }
                // Needs a dp set up by CREATE; after FINISH or RECEIPT it is null.
                dp.deleteRows(idsInt);
                return writeXML(XmlResponse("OK"));
            }
            else if (task == "ASKITEM")
            {
                int typDok = conf.getValueInt(nodeReq, "TYPDOKLADU");
                string lookup = conf.getValue(nodeReq, "LOOKUP");
                // '#' and '*' in the lookup are replaced by '-' before any search step uses it.
                if (lookup != null) lookup = lookup.Replace('#', '-').Replace('*', '-');

                string fromSize = null;
                string toSize = null;
                string[] rangeSplit = new string[] { };
                string id = conf.getValue(nodeReq, "ID");
                // ID may carry a size range after 'x' or ':'. "12x3:5" gives id 12, fromSize "3"
                // and toSize "5", while a plain "12" gives id 12 and no range.
                if (id != null) rangeSplit = id.Split(new char[] { 'x', ':' });

                int iid = -1;
                if (rangeSplit.Length > 0)
                {
                    // A non-numeric first part is swallowed and leaves iid at -1, which sends the
                    // request into the text search cascade below.
                    try
                    {
                        iid = int.Parse(rangeSplit[0]);
                    }
                    catch { }
                }

                // The range is used only when all three parts exist; "12x3" leaves fromSize and
                // toSize null.
                if (rangeSplit.Length > 2)
                {
                    fromSize = rangeSplit[1];
                    toSize = rangeSplit[2];
                }




                string serialize = conf.getValue(nodeReq, "SERIAL");
                string batch = conf.getValue(nodeReq, "BATCH");
                string size = conf.getValue(nodeReq, "SIZE");

                string sklAgendaLocation = conf.getValue(nodeReq, "LOCATION");
                int radId = conf.getValueInt(nodeReq, "RADID");
                int polId = conf.getValueInt(nodeReq, "POLID");
                int invId = conf.getValueInt(nodeReq, "INVID");
                string sfull = conf.getValue(nodeReq, "FULL");
                bool full = sfull == "1";

                // TYPDOKLADU 4 sets the forceLotIndividual argument passed to every search call
                // below.
                bool forceLotIndividual = typDok == 4;
                // defaultQuantity "1" is handed unchanged to getItemInfo for the single match.
                string defaultQuantity = "1";
                List<Dictionary<string, string>> output = new List<Dictionary<string, string>>();
                int customerId = -1;
                int sklId;
                // For types other than -1 and 10 the customer and stock are taken from dp, which
                // must already exist. For -1 and 10 the stock is conf.stockid and customerId stays
                // -1.
                if (typDok != -1 && typDok != 10)
                {
                    customerId = dp.customer;
                    sklId = dp.srcStore;
                }
                else
                {
                    sklId = conf.stockid;
                }
                // Starting with an empty array lets the first step's "still empty" test pass.
                string[,] nalezen = new string[0, 0];
                string foundby = "";

                // Without a numeric id the cascade runs. Each step fires only while nalezen is
                // still empty, in the order written, and foundby keeps the source tried last even
                // when that step also finds nothing.
                if (iid == -1)
                {

                    if (nalezen.GetLength(0) == 0 && lookup != "")
                    {
                        foundby = "EAN";
                        // First try: an exact EAN match on the lookup in the chosen stock, capped
                        // at conf.maxSearchedItems rows.
                        nalezen = oiStatic.execSQL(sqlCommandSet.getSkzID("EAN", lookup, true, sklId, forceLotIndividual, typDok, invId, conf.maxSearchedItems, false));
                    }

                    //hack pro porovnávky
                    if (nalezen.GetLength(0) == 0 && (lookup.Length == 13 && lookup.StartsWith("2") && lookup.EndsWith("0000000")) && conf.VazeneEAN)
                    {
                        // With conf.VazeneEAN, a 13-character code starting with "2" and ending in
                        // seven zeros is retried as its first six characters plus "xH". For
                        // example, "2123450000000" becomes "212345xH".
                        foundby = "EAN";
                        nalezen = oiStatic.execSQL(sqlCommandSet.getSkzID("EAN",
                            lookup.Substring(0, 6) + "xH", true, sklId, forceLotIndividual, typDok, invId, conf.maxSearchedItems, false));
                    }

                    if (nalezen.GetLength(0) == 0 && conf.EAN13add && lookup.Length == 13)
                    {
                        // With conf.EAN13add, a 13-character lookup is retried with the exact flag
                        // off; foundby then reads "EAN*".
                        foundby = "EAN*";
                        nalezen = oiStatic.execSQL(sqlCommandSet.getSkzID("EAN", lookup, false, sklId, forceLotIndividual, typDok, invId, conf.maxSearchedItems, false));
                    }

                    if (nalezen.GetLength(0) == 0 && lookup != "")
                    {
                        // Next the lookup is tried as an exact IDS.
                        foundby = "IDS";
                        nalezen = oiStatic.execSQL(sqlCommandSet.getSkzID("IDS", lookup, true, sklId, forceLotIndividual, typDok, invId, conf.maxSearchedItems, false));
                    }


                    if (nalezen.GetLength(0) == 0 && lookup != "")
                    {
                        foundby = "EAN";
                        // getSkzIDsecondEANE1 also returns columns 1 and 2 of its first row, and
                        // these replace any size range taken from ID.
                        nalezen = oiStatic.execSQL(sqlCommandSet.getSkzIDsecondEANE1(lookup, sklId, forceLotIndividual, typDok, invId, conf.maxSearchedItems, false));

                        if (nalezen.GetLength(0) > 0)
                        {
                            fromSize = nalezen[0, 1];
                            toSize = nalezen[0, 2];
                        }
                    }
                    //hack pro porovnávky
                    if ((nalezen.GetLength(0) == 0) && (lookup.StartsWith("2") && lookup.EndsWith("0000000")) && conf.VazeneEAN)
                    {
                        // Same weighed-code rewrite as above, now for the second-EAN search, and
                        // here without the 13-character length test.
                        foundby = "EAN";

                        nalezen = oiStatic.execSQL(sqlCommandSet.getSkzIDsecondEANE1(lookup.Substring(0, 6) + "xH", sklId, forceLotIndividual, typDok, invId, conf.maxSearchedItems, false));
                        if (nalezen.GetLength(0) > 0)
                        {
                            fromSize = nalezen[0, 1];
                            toSize = nalezen[0, 2];
                        }
                    }

                    if (nalezen.GetLength(0) == 0 && conf.povSecEAN)
                    {
                        foundby = "EAN";
                        // getSkzIDsecondEANtext returns a text in column 1 made of "/code:size"
                        // segments. The segment after "/"+lookup is cut at the next "/" and the
                        // part after ':' is parsed as fromSize. For "/111:6/222:12" and lookup
                        // "222" fromSize is "12"; a segment with no ':' or an unparsable size
                        // gives "1".
                        nalezen = oiStatic.execSQL(sqlCommandSet.getSkzIDsecondEANtext(lookup, sklId, forceLotIndividual, typDok, invId, conf.maxSearchedItems, false));
                        if (nalezen.GetLength(0) > 0)
                        {
                            string tx = nalezen[0, 1];
                            tx = tx.Substring(tx.IndexOf("/" + lookup) + 1);
                            if (tx.Contains("/")) tx = tx.Substring(0, tx.IndexOf('/'));
                            string[] tsplit = tx.Split(":".ToCharArray());
                            try { fromSize = double.Parse(tsplit[1]).ToString(); }
                            catch { fromSize = "1"; }
                            toSize = nalezen[0, 2];
                        }
                    }

                    if (nalezen.GetLength(0) == 0 && conf.searchEVC && lookup != "")
                    {
                        foundby = "EVC";
                        // With conf.searchEVC the lookup is tried through getSkzIDevc. serialize
                        // and batch are overwritten with the lookup whether or not a match is
                        // found, so getItemInfo and the next two steps see that value.
                        nalezen = oiStatic.execSQL(sqlCommandSet.getSkzIDevc(lookup, sklId, forceLotIndividual, typDok, invId, conf.maxSearchedItems, false));
                        serialize = lookup;
                        batch = lookup;
                    }

                    // The SERIAL and then BATCH values are tried the same way; after the step
                    // above has run they already hold the lookup.
                    if (nalezen.GetLength(0) == 0 && conf.searchEVC && serialize != "")
                    {
                        foundby = "EVC";
                        nalezen = oiStatic.execSQL(sqlCommandSet.getSkzIDevc(serialize, sklId, forceLotIndividual, typDok, invId, conf.maxSearchedItems, false));
                    }

                    if (nalezen.GetLength(0) == 0 && conf.searchEVC && batch != "")
                    {
                        foundby = "EVC";
                        nalezen = oiStatic.execSQL(sqlCommandSet.getSkzIDevc(batch, sklId, forceLotIndividual, typDok, invId, conf.maxSearchedItems, false));
                    }


                }
                else
                {
                    // A numeric id skips the cascade and fetches that card directly, with the
                    // document type and INVID.
                    nalezen = oiStatic.execSQL(sqlCommandSet.getSkzID(iid.ToString(), typDok, invId));
                }

                // No match gives an empty ITEMS document.
                if (nalezen.GetLength(0) == 0)
                    return convertToXml("ITEMS", "ITEM", output);
                else
                {

                    Dictionary<string, string> how = new Dictionary<string, string>();
                    // Several matches return one ITEM holding only MORERESULTS (the row count) and
                    // FOUNDBY, with no item detail.
                    if (nalezen.GetLength(0) > 1)
                    {
                        how.Add("MORERESULTS", nalezen.GetLength(0).ToString());
                        how.Add("FOUNDBY", foundby);
                        output.Add(how);
                        return convertToXml("ITEMS", "ITEM", output);
                    }

                    // The single match's column 0 replaces iid, including an id that came from the
                    // request.
                    iid = int.Parse(nalezen[0, 0]);
                    // Type -1 uses ratio 1 and noVAT false; types below 7, plus 13 and 14, use
                    // dp.ratio and dp.noVAT. For any other type, 10 included, nothing is added and
                    // ITEMS comes back empty.
                    if (typDok == -1)
                        output.Add(getItemInfo(iid, customerId, serialize, batch, sklAgendaLocation, fromSize, toSize, lookup, size, defaultQuantity, typDok, 1, false));
                    else if (typDok < 7 || typDok == 13 || typDok == 14)
                        output.Add(getItemInfo(iid, customerId, serialize, batch, sklAgendaLocation, fromSize, toSize, lookup, size, defaultQuantity, typDok, dp.ratio, dp.noVAT));
                    return convertToXml("ITEMS", "ITEM", output);
                }
            }
            else if (task == "ASKHEADER")
            {
                int typDok = conf.getValueInt(nodeReq, "TYPDOKLADU");
                string lookup = conf.getValue(nodeReq, "LOOKUP");
                string refad = conf.getValue(nodeReq, "ADID");
                int dodid = conf.getValueInt(nodeReq, "DODID");
                string refzak = conf.getValue(nodeReq, "ZAKID");
                string sfull = conf.getValue(nodeReq, "FULL");
                bool full = sfull == "1";
                string[,] adresarRes = new string[0, 0];
                string[,] zakRes = new string[0, 0];
                string foundby = "";
                // A given ADID fetches that address directly with DODID, otherwise a given ZAKID
                // fetches that record. Only when both are empty does the lookup cascade run.
                if (refad != "")
                    adresarRes = oiStatic.execSQL(sqlCommandSet.getADInfoID(refad, dodid));
                else if (refzak != "")
                    zakRes = oiStatic.execSQL(sqlCommandSet.getZAKInfoID(refzak));
                else
                {
                    foundby = "AD";
                    // The cascade tries ICO exact, CISLO exact, then FIRMA and JMENO with the
                    // exact flag off, and last a ZAK CISLO exact search. Each step runs only while
                    // nothing has been found.
                    adresarRes = oiStatic.execSQL(sqlCommandSet.getADID("ICO", lookup, true));
                    if (adresarRes.GetLength(0) == 0)
                    {
                        foundby = "AD";
                        adresarRes = oiStatic.execSQL(sqlCommandSet.getADID("CISLO", lookup, true));
                    }
                    if (adresarRes.GetLength(0) == 0)
                    {
                        foundby = "AD";
                        adresarRes = oiStatic.execSQL(sqlCommandSet.getADID("FIRMA", lookup, false));
                    }
                    if (adresarRes.GetLength(0) == 0)
                    {
                        foundby = "AD";
                        adresarRes = oiStatic.execSQL(sqlCommandSet.getADID("JMENO", lookup, false));
                    }
                    if (adresarRes.GetLength(0) == 0)
                    {
                        foundby = "AD";
                        adresarRes = oiStatic.execSQL(sqlCommandSet.getADID("JMENO", lookup, false));
                    }
                    if (adresarRes.GetLength(0) == 0)
                    {
                        foundby = "ZAK";
                        zakRes = oiStatic.execSQL(sqlCommandSet.getZAKID("CISLO", lookup, true));
                    }

                }
                List<Dictionary<string, string>> output = new List<Dictionary<string, string>>();
                // With neither address nor ZAK rows the reply is an empty PARTNERS document.
                if (adresarRes.GetLength(0) + zakRes.GetLength(0) == 0)
                    return convertToXml("PARTNERS", "PARTNER", output);
                else
                {
                    // Address matches take precedence: when any exist, ZAK rows are never
                    // reported.
                    if (adresarRes.GetLength(0) > 0)
                    {
                        for (int i = 0; i < adresarRes.GetLength(0); i++)
                        {
                            // Each match is read again in full by getADInfoID with DODID, and its
                            // delivery rows are counted; only row 0 of each result is used.
                            string[,] adresar = oiStatic.execSQL(sqlCommandSet.getADInfoID(adresarRes[i, 0], dodid));

                            string[,] dodaci = oiStatic.execSQL(sqlCommandSet.getADpocetDodacichID(adresarRes[i, 0]));
                            Dictionary<string, string> subject = new Dictionary<string, string>();
                            subject.Add("ADID", adresar[0, 0]);
                            subject.Add("DODID", dodid.ToString());
                            subject.Add("ADCISLO", adresar[0, 1]);
                            subject.Add("FIRMA", adresar[0, 2]);
                            subject.Add("JMENO", adresar[0, 3]);
                            subject.Add("ULICE", adresar[0, 4]);
                            subject.Add("PSC", adresar[0, 5]);
                            subject.Add("OBEC", adresar[0, 6]);
                            subject.Add("ICO", adresar[0, 7]);
                            subject.Add("DIC", adresar[0, 8]);
                            subject.Add("FIRMA2", adresar[0, 9]);
                            subject.Add("JMENO2", adresar[0, 10]);
                            subject.Add("ULICE2", adresar[0, 11]);
                            subject.Add("PSC2", adresar[0, 12]);
                            subject.Add("OBEC2", adresar[0, 13]);
                            subject.Add("ZPRAVA", adresar[0, 14]);
                            // An empty KREDIT is sent as "-1".
                            if (adresar[0, 16] == "") adresar[0, 16] = "-1";
                            subject.Add("KREDIT", adresar[0, 16]);
                            // DODACI is the count parsed as int and written back out, so a
                            // non-numeric count throws.
                            subject.Add("DODACI", int.Parse(dodaci[0, 0]).ToString());
                            subject.Add("MORERESULTS", adresarRes.GetLength(0).ToString());
                            subject.Add("FOUNDBY", foundby);

                            // Balance fields are added only with conf.offSaldo and a document type
                            // other than 1 and 4. CHECKSPLAT tells the client which case applies.
                            if (!conf.isIN(typDok, "1,4") && conf.offSaldo)
                            {
                                subject.Add("CHECKSPLAT", "True");
                                int toler = conf.toler;
                                // A tolerance stored on the address in column 15 overrides
                                // conf.toler.
                                if (adresar[0, 15] != "")
                                {
                                    toler = int.Parse(adresar[0, 15]);
                                }
                                // Credit total is the pricevat sum of TypDokladu 18 rows for this
                                // address; it is subtracted from all three balance values below.
                                string[,] dobropisy = oiDoklady.execSQL("SELECT SUM(pricevat) from D where TypDokladu=18 and RefAD=" + adresar[0, 0]);
                                double dobropista = 0;
                                if (dobropisy.GetLength(0) > 0)
                                    dobropista = conf.parseDouble(dobropisy[0, 0]);

                                // Advance total is the pricevat sum of TypDokladu 0 rows with
                                // TypDanoveho 1 or 2; only SALDO adds it.
                                string[,] zalohy = oiDoklady.execSQL("SELECT SUM(pricevat) from D where TypDokladu=0 and TypDanoveho in (1,2) and RefAD=" + adresar[0, 0]);
                                double zalohyDouble = 0;
                                if (zalohy.GetLength(0) > 0)
                                    zalohyDouble = conf.parseDouble(zalohy[0, 0]);

                                string[,] posplat = oiStatic.execSQL(sqlCommandSet.getADsplatInfoSplat(adresar[0, 0]));
                                double posplat1 = conf.parseDouble(posplat[0, 0]);
                                // POSPLAT is the getADsplatInfoSplat value minus the credit total.
                                subject.Add("POSPLAT", (posplat1 - dobropista).ToString());
                                //toler
                                posplat = oiStatic.execSQL(sqlCommandSet.getADsplatInfoToler(adresar[0, 0], toler));
                                // POTOLER uses getADsplatInfoToler with the tolerance chosen
                                // above, again minus credits.
                                posplat1 = conf.parseDouble(posplat[0, 0]);
                                subject.Add("POTOLER", (posplat1 - dobropista).ToString());

                                //total
                                posplat = oiStatic.execSQL(sqlCommandSet.getADsplatInfoFA(adresar[0, 0]));
                                // SALDO is getADsplatInfoFA plus advances minus credits. For
                                // example, 5000, 1000 and 500 give 5500.
                                posplat1 = conf.parseDouble(posplat[0, 0]) + zalohyDouble;
                                subject.Add("SALDO", (posplat1 - dobropista).ToString());
                            }
                            else subject.Add("CHECKSPLAT", "False");


                            output.Add(subject);
                            // Without FULL only the first match is sent, though MORERESULTS still
                            // carries the full count.
                            if (!full) break;
                        }
                        return convertToXml("PARTNERS", "PARTNER", output);
                    }
                    if (zakRes.GetLength(0) > 0)
                    {
                        for (int i = 0; i < zakRes.GetLength(0); i++)
                        {

                            // Each ZAK match is read again with getZAKInfoID; column 14 is sent as
                            // REFAD and column 15 as STEXT.
                            string[,] zak = oiStatic.execSQL(sqlCommandSet.getZAKInfoID(zakRes[i, 0]));
                            Dictionary<string, string> zakazka = new Dictionary<string, string>();
                            zakazka.Add("ZAKID", zak[0, 0]);
                            zakazka.Add("ZAKCISLO", zak[0, 1]);
                            zakazka.Add("FIRMA", zak[0, 2]);
                            zakazka.Add("JMENO", zak[0, 3]);
                            zakazka.Add("ULICE", zak[0, 4]);
                            zakazka.Add("PSC", zak[0, 5]);
                            zakazka.Add("OBEC", zak[0, 6]);
                            zakazka.Add("ICO", zak[0, 7]);
                            zakazka.Add("DIC", zak[0, 8]);
                            zakazka.Add("FIRMA2", zak[0, 9]);
                            zakazka.Add("JMENO2", zak[0, 10]);
                            zakazka.Add("ULICE2", zak[0, 11]);
                            zakazka.Add("PSC2", zak[0, 12]);
                            zakazka.Add("OBEC2", zak[0, 13]);
                            zakazka.Add("REFAD", zak[0, 14]);
                            zakazka.Add("STEXT", zak[0, 15]);
                            zakazka.Add("MORERESULTS", zakRes.GetLength(0).ToString());
                            zakazka.Add("FOUNDBY", foundby);

                            output.Add(zakazka);
                            if (!full) break;
                        }
                        return convertToXml("PARTNERS", "PARTNER", output);
                    }

                }
            }
            else if (task == "ASKDODACI")
            {
                string refad = conf.getValue(nodeReq, "ADID");
                int id = conf.getValueInt(nodeReq, "DODID");
                // Rows of getADdodaci for address ADID and DODID, six columns each, in the order
                // sent below.
                string[,] dodaciRes = oiStatic.execSQL(sqlCommandSet.getADdodaci(refad, id));

                List<Dictionary<string, string>> output = new List<Dictionary<string, string>>();
                for (int i = 0; i < dodaciRes.GetLength(0); i++)
                {
                    Dictionary<string, string> dodaci = new Dictionary<string, string>();
                    dodaci.Add("ID", dodaciRes[i, 0]);
                    dodaci.Add("FIRMA", dodaciRes[i, 1]);
                    dodaci.Add("JMENO", dodaciRes[i, 2]);
                    dodaci.Add("ULICE", dodaciRes[i, 3]);
                    dodaci.Add("PSC", dodaciRes[i, 4]);
                    dodaci.Add("OBEC", dodaciRes[i, 5]);
                    output.Add(dodaci);
                }
                return convertToXml("DODACIS", "DODACI", output);
            }

            else if (task == "SEARCH")
            {
                // The document type matters only to the SKZ agenda, where it chooses the stock and
                // the forceLotIndividual flag.
                int typDok = conf.getValueInt(nodeReq, "TYPDOKLADU");
                List<Dictionary<string, string>> output = new List<Dictionary<string, string>>();
                if (conf.getValue(nodeReq, "AGENDA") == "PPD")
                {
                    // Searches by LOOKUP, capped at conf.maxSearchedItems rows; with no rows the
                    // reply is an empty SEARCHS.
                    string[,] vysledkyRes = oiStatic.execSQL(sqlCommandSet.searchPPD(conf.getValue(nodeReq, "LOOKUP"), conf.maxSearchedItems));
                    if (vysledkyRes.GetLength(0) == 0) return convertToXml("SEARCHS", "RESULT", output);

                    for (int i = 0; i < vysledkyRes.GetLength(0); i++)
                    {
                        Dictionary<string, string> vysledek = new Dictionary<string, string>();
                        vysledek.Add("FAID", vysledkyRes[i, 0]);
                        vysledek.Add("CISLO", vysledkyRes[i, 1]);
                        vysledek.Add("DATUM", getDatum(vysledkyRes[i, 2]));
                        vysledek.Add("RELTPFAK", vysledkyRes[i, 3]);
                        double cel = 0;
                        // When column 4 is empty, FOREIGN gets that empty value, CELKEM gets
                        // column 5 and the LIKV amount comes from column 7. Otherwise FOREIGN is
                        // conf.mena, CELKEM is column 6 and the amount is column 8.
                        if (vysledkyRes[i, 4] == "")
                        {
                            vysledek.Add("FOREIGN", vysledkyRes[i, 4]);
                            vysledek.Add("CELKEM", vysledkyRes[i, 5]);
                            if (vysledkyRes[i, 7] != "")
                                cel = double.Parse(vysledkyRes[i, 7].Replace('.', ','));
                        }
                        else
                        {
                            vysledek.Add("FOREIGN", conf.mena);
                            vysledek.Add("CELKEM", vysledkyRes[i, 6]);
                            if (vysledkyRes[i, 8] != "")
                                cel = double.Parse(vysledkyRes[i, 8].Replace('.', ','));
                        }
                        //dobropis
                        string[,] dobropisy = oiDoklady.execSQL("SELECT SUM(pricevat) from D where TypDokladu=18 and DokladID=" + vysledkyRes[i, 0]);
                        // This is the same credit deduction as in ASKRECEIPT: the pricevat sum of
                        // TypDokladu 18 rows pointing at this result through DokladID.
                        double dobropista = 0;
                        if (dobropisy.GetLength(0) > 0 && dobropisy[0, 0] != "")
                            dobropista = double.Parse(dobropisy[0, 0].Replace('.', ','));
                        vysledek.Add("LIKV", (cel - dobropista).ToString());

                        string dodaci = "";
                        // conf.ADsearchDodaci picks columns 9 to 12 instead of 13 to 16 for the
                        // name. Non-empty parts are joined with ", " and the ends trimmed of
                        // commas and spaces, so "A", "", "B" becomes "A, B".
                        if (conf.ADsearchDodaci)
                        {
                            if (vysledkyRes[i, 9] != "") dodaci = dodaci + vysledkyRes[i, 9] + ", ";
                            if (vysledkyRes[i, 10] != "") dodaci = dodaci + vysledkyRes[i, 10] + ", ";
                            if (vysledkyRes[i, 11] != "") dodaci = dodaci + vysledkyRes[i, 11] + ", ";
                            if (vysledkyRes[i, 12] != "") dodaci = dodaci + vysledkyRes[i, 12] + ", ";
                        }
                        else
                        {
                            if (vysledkyRes[i, 13] != "") dodaci = dodaci + vysledkyRes[i, 13] + ", ";
                            if (vysledkyRes[i, 14] != "") dodaci = dodaci + vysledkyRes[i, 14] + ", ";
                            if (vysledkyRes[i, 15] != "") dodaci = dodaci + vysledkyRes[i, 15] + ", ";
                            if (vysledkyRes[i, 16] != "") dodaci = dodaci + vysledkyRes[i, 16] + ", ";
                        }
                        dodaci = dodaci.Trim(new char[] { ',', ' ' });
                        vysledek.Add("FIRMA", dodaci);

                        output.Add(vysledek);
                        // The limit is checked after adding, so up to conf.maxSearchedItems + 2
                        // rows are returned. With a limit of 10, rows 0 to 11 go out.
                        if (i > conf.maxSearchedItems) break;
                    }
                    return convertToXml("SEARCHS", "RESULT", output);
                }
                else if (conf.getValue(nodeReq, "AGENDA") == "AD")
                {
                    if (conf.getValue(nodeReq, "KEY") == "AD")
                    {
                        // The flag for searchAD reads a lower-case "key", a different name from
                        // the upper-case KEY that chose this branch, and is true only when that
                        // value is "1".
                        string[,] vysledkyRes = oiStatic.execSQL(sqlCommandSet.searchAD(conf.getValue(nodeReq, "LOOKUP"), conf.getValue(nodeReq, "key") == "1", conf.maxSearchedItems));
                        if (vysledkyRes.GetLength(0) == 0) return convertToXml("SEARCHS", "RESULT", output);

                        for (int i = 0; i < vysledkyRes.GetLength(0); i++)
                        {
                            Dictionary<string, string> vysledek = new Dictionary<string, string>();
                            vysledek.Add("ADID", vysledkyRes[i, 0]);
                            string firma = "";
                            // FIRMA joins non-empty columns 1 to 3 and ADRESA joins columns 4 to 6
                            // with ", ". Unlike PPD, the trailing separator is kept.
                            if (vysledkyRes[i, 1] != "") firma = firma + vysledkyRes[i, 1] + ", ";
                            if (vysledkyRes[i, 2] != "") firma = firma + vysledkyRes[i, 2] + ", ";
                            if (vysledkyRes[i, 3] != "") firma = firma + vysledkyRes[i, 3] + ", ";

                            string adrsa = "";
                            if (vysledkyRes[i, 4] != "") adrsa = adrsa + vysledkyRes[i, 4] + ", ";
                            if (vysledkyRes[i, 5] != "") adrsa = adrsa + vysledkyRes[i, 5] + ", ";
                            if (vysledkyRes[i, 6] != "") adrsa = adrsa + vysledkyRes[i, 6] + ", ";
                            vysledek.Add("FIRMA", firma);
                            vysledek.Add("ADRESA", adrsa);
                            output.Add(vysledek);
                            if (i > conf.maxSearchedItems) break;
                        }
                        return convertToXml("SEARCHS", "RESULT", output);
                    }
                    else if (conf.getValue(nodeReq, "KEY") == "DOD")
                    {
                        string[,] vysledkyRes = oiStatic.execSQL(sqlCommandSet.searchADdodaci(conf.getValue(nodeReq, "LOOKUP"), conf.getValue(nodeReq, "key") == "1", conf.maxSearchedItems));
                        if (vysledkyRes.GetLength(0) == 0) return convertToXml("SEARCHS", "RESULT", output);

                        for (int i = 0; i < vysledkyRes.GetLength(0); i++)
                        {
                            Dictionary<string, string> vysledek = new Dictionary<string, string>();
                            vysledek.Add("ADID", vysledkyRes[i, 0]);
                            // DOD rows also carry the delivery id from column 7.
                            vysledek.Add("DODID", vysledkyRes[i, 7]);
                            string firma = "";
                            if (vysledkyRes[i, 1] != "") firma = firma + vysledkyRes[i, 1] + ", ";
                            if (vysledkyRes[i, 2] != "") firma = firma + vysledkyRes[i, 2] + ", ";
                            if (vysledkyRes[i, 3] != "") firma = firma + vysledkyRes[i, 3] + ", ";

                            string adrsa = "";
                            if (vysledkyRes[i, 4] != "") adrsa = adrsa + vysledkyRes[i, 4] + ", ";
                            if (vysledkyRes[i, 5] != "") adrsa = adrsa + vysledkyRes[i, 5] + ", ";
                            if (vysledkyRes[i, 6] != "") adrsa = adrsa + vysledkyRes[i, 6] + ", ";
                            vysledek.Add("FIRMA", firma);
                            vysledek.Add("ADRESA", adrsa);
                            output.Add(vysledek);
                            if (i > conf.maxSearchedItems) break;
                        }
                        return convertToXml("SEARCHS", "RESULT", output);
                    }
                    else if (conf.getValue(nodeReq, "KEY") == "ZAK")
                    {
                        string[,] vysledkyRes = oiStatic.execSQL(sqlCommandSet.searchZAK(conf.getValue(nodeReq, "LOOKUP"), conf.maxSearchedItems));
                        if (vysledkyRes.GetLength(0) == 0) return convertToXml("SEARCHS", "RESULT", output);

                        for (int i = 0; i < vysledkyRes.GetLength(0); i++)
                        {
                            Dictionary<string, string> vysledek = new Dictionary<string, string>();
                            vysledek.Add("ZAKID", vysledkyRes[i, 0]);
                            vysledek.Add("CISLO", vysledkyRes[i, 1]);
                            // FIRMA falls back to column 3 when column 2 is empty.
                            vysledek.Add("FIRMA", vysledkyRes[i, 2] == "" ? vysledkyRes[i, 3] : vysledkyRes[i, 2]);
                            vysledek.Add("TEXT", vysledkyRes[i, 4]);
                            output.Add(vysledek);
                            if (i > conf.maxSearchedItems) break;
                        }
                        return convertToXml("SEARCHS", "RESULT", output);
                    }
                }
                else if (conf.getValue(nodeReq, "AGENDA") == "SKZ")
                {
                    // Same stock choice as ASKITEM: dp.srcStore, except for types -1 and 10, which
                    // use conf.stockid.
                    int sklId;
                    if (!conf.isIN(typDok, "-1,10"))
                    {
                        sklId = dp.srcStore;
                    }
                    else
                    {
                        sklId = conf.stockid;
                    }

                    int typSkz = conf.getValueInt(nodeReq, "INVID");
                    // Both maps are keyed by card id and filled only by the second-EAN searches,
                    // with the size text and the unit. A duplicate id in one result makes Add
                    // throw.
                    Dictionary<string, string> velikostiPoBalenich = new Dictionary<string, string>();
                    Dictionary<string, string> mjBaleni = new Dictionary<string, string>();

                    string[,] vysledkyRes = new string[0, 0];
                    // KEY EVC searches through getSkzIDevc, LOCATION runs no search and so always
                    // returns an empty SEARCHS, and any other KEY is passed as the field name to
                    // getSkzID.
                    if (conf.getValue(nodeReq, "KEY") != "EVC" && conf.getValue(nodeReq, "KEY") != "LOCATION")
                    {
                        // EXACT, JENSKLADEM and INVID go straight to getSkzID, and TYPDOKLADU 4
                        // sets forceLotIndividual as in ASKITEM.
                        vysledkyRes = oiStatic.execSQL(sqlCommandSet.getSkzID(conf.getValue(nodeReq, "KEY"), conf.getValue(nodeReq, "LOOKUP"), conf.getValueBool(nodeReq, "EXACT"), sklId, typDok == 4, typDok, typSkz, conf.maxSearchedItems, conf.getValueBool(nodeReq, "JENSKLADEM")));

                        // For KEY EAN the ASKITEM fallbacks follow in order. First the weighed
                        // 13-character code becomes its first six characters plus "xH", then the
                        // second EAN, the weighed second EAN, and with conf.povSecEAN the
                        // second-EAN text.
                        if (vysledkyRes.GetLength(0) == 0 && conf.getValue(nodeReq, "KEY") == "EAN" && conf.getValue(nodeReq, "LOOKUP").Length == 13 && conf.getValue(nodeReq, "LOOKUP").StartsWith("2") && conf.getValue(nodeReq, "LOOKUP").EndsWith("0000000") && conf.VazeneEAN)
                        {
                            vysledkyRes = oiStatic.execSQL(sqlCommandSet.getSkzID(conf.getValue(nodeReq, "KEY"), conf.getValue(nodeReq, "LOOKUP").Substring(0, 6) + "xH", conf.getValueBool(nodeReq, "EXACT"), sklId, typDok == 4, typDok, typSkz, conf.maxSearchedItems, conf.getValueBool(nodeReq, "JENSKLADEM")));
                        }

                        if (vysledkyRes.GetLength(0) == 0 && conf.getValue(nodeReq, "KEY") == "EAN")
                        {
                            // The second-EAN fallbacks always pass false for forceLotIndividual.
                            vysledkyRes = oiStatic.execSQL(sqlCommandSet.getSkzIDsecondEANE1(conf.getValue(nodeReq, "LOOKUP"), sklId, false, typDok, typSkz, conf.maxSearchedItems, conf.getValueBool(nodeReq, "JENSKLADEM")));
                            for (int i = 0; i < vysledkyRes.GetLength(0); i++)
                            {
                                velikostiPoBalenich.Add(vysledkyRes[i, 0], vysledkyRes[i, 1]);
                                mjBaleni.Add(vysledkyRes[i, 0], vysledkyRes[i, 2]);
                            }


                        }


                        if (vysledkyRes.GetLength(0) == 0 && conf.getValue(nodeReq, "LOOKUP").StartsWith("2") && conf.getValue(nodeReq, "LOOKUP").EndsWith("0000000") && conf.VazeneEAN && conf.getValue(nodeReq, "KEY") == "EAN")
                        {
                            vysledkyRes = oiStatic.execSQL(sqlCommandSet.getSkzIDsecondEANE1(conf.getValue(nodeReq, "LOOKUP").Substring(0, 6) + "xH", sklId, false, typDok, typSkz, conf.maxSearchedItems, conf.getValueBool(nodeReq, "JENSKLADEM")));
                            for (int i = 0; i < vysledkyRes.GetLength(0); i++)
                            {
                                velikostiPoBalenich.Add(vysledkyRes[i, 0], vysledkyRes[i, 1]);
                                mjBaleni.Add(vysledkyRes[i, 0], vysledkyRes[i, 2]);
                            }

                        }

                        if (vysledkyRes.GetLength(0) == 0 && conf.povSecEAN && conf.getValue(nodeReq, "KEY") == "EAN")
                        {
                            vysledkyRes = oiStatic.execSQL(sqlCommandSet.getSkzIDsecondEANtext(conf.getValue(nodeReq, "LOOKUP"), sklId, false, typDok, typSkz, conf.maxSearchedItems, conf.getValueBool(nodeReq, "JENSKLADEM")));
                            for (int i = 0; i < vysledkyRes.GetLength(0); i++)
                            {
                                velikostiPoBalenich.Add(vysledkyRes[i, 0], vysledkyRes[i, 1]);
                                mjBaleni.Add(vysledkyRes[i, 0], vysledkyRes[i, 2]);
                            }
                        }
                    }
                    else if (conf.getValue(nodeReq, "KEY") != "LOCATION")
                        vysledkyRes = oiStatic.execSQL(sqlCommandSet.getSkzIDevc(conf.getValue(nodeReq, "LOOKUP"), sklId, typDok == 4, typDok, typSkz, conf.maxSearchedItems, conf.getValueBool(nodeReq, "JENSKLADEM")));

                    // Nothing found gives an empty SEARCHS.
                    if (vysledkyRes.GetLength(0) == 0)
                        return convertToXml("SEARCHS", "RESULT", output);

                    string[,] details;
                    // Details come from searchSKZ, or for EVC from searchSKZevc, which also
                    // receives the lookup and EXACT. Both are ordered by conf.skzSort, and an
                    // empty detail set also returns an empty SEARCHS.
                    if (conf.getValue(nodeReq, "KEY") != "EVC")
                        details = oiStatic.execSQL(sqlCommandSet.searchSKZ(vysledkyRes, conf.skzSort));
                    else
                        details = oiStatic.execSQL(sqlCommandSet.searchSKZevc(vysledkyRes, conf.getValue(nodeReq, "LOOKUP"), conf.getValueBool(nodeReq, "EXACT"), conf.skzSort));

                    if (details.GetLength(0) == 0)
                        return convertToXml("SEARCHS", "RESULT", output);


                    for (int i = 0; i < details.GetLength(0); i++)
                    {
                        Dictionary<string, string> radaZasoby = new Dictionary<string, string>();
                        // Columns are read out of order: STEXT is 9, TYPVC 7 and QTY 8; columns 5
                        // and 6 are not sent.
                        radaZasoby.Add("SKZID", details[i, 0]);
                        radaZasoby.Add("IDS", details[i, 1]);
                        radaZasoby.Add("EAN", details[i, 2]);
                        radaZasoby.Add("NAZEV", details[i, 3]);
                        radaZasoby.Add("STEXT", details[i, 9]);
                        radaZasoby.Add("SKLAD", details[i, 4]);
                        radaZasoby.Add("TYPVC", details[i, 7]);
                        radaZasoby.Add("QTY", details[i, 8]);
                        if (velikostiPoBalenich.ContainsKey(details[i, 0]))
                        {
                            // Package fields appear only for cards found by a second-EAN search.
                            // zjistiVelikostBaleni receives the stored size text together with the
                            // lookup.
                            radaZasoby.Add("PACKAGESIZE", zjistiVelikostBaleni(velikostiPoBalenich[details[i, 0]], conf.getValue(nodeReq, "LOOKUP")));
                            radaZasoby.Add("PACKAGEMJ", mjBaleni[details[i, 0]]);
                        }
                        output.Add(radaZasoby);
                        if (i > conf.maxSearchedItems) break;
                    }
                    return convertToXml("SEARCHS", "RESULT", output);
                }


            }
            else if (task == "CREATE")
            {

                int typDok = conf.getValueInt(nodeReq, "TYPDOKLADU");
                int refAD = conf.getValueInt(nodeReq, "ADID");
                string aDic = conf.getValue(nodeReq, "ADIC");
                int refADDodaci = conf.getValueInt(nodeReq, "ADDODACIID");
                int refZAK = conf.getValueInt(nodeReq, "ZAKID");
                int refDoklad = conf.getValueInt(nodeReq, "OBJID");
                int strediskoId = conf.getValueInt(nodeReq, "CENTRE");
                int cinnostId = conf.getValueInt(nodeReq, "ACTIVITY");
                bool usetext = conf.getValueBool(nodeReq, "USETEXT");
                string text = conf.getValue(nodeReq, "TEXT");
                string sforeign = conf.getValue(nodeReq, "FOREIGN");
                double ratio = conf.getValueDouble(nodeReq, "RATIO");
                bool novat = conf.getValueBool(nodeReq, "NOVAT");
                string tbl = conf.getValue(nodeReq, "TABLE");

                bool group = conf.getValueBool(nodeReq, "GROUP");
                bool overlimit = conf.getValueBool(nodeReq, "LIMIT");
                bool prepocitat = conf.getValueBool(nodeReq, "ROZPAD");
                int srcStore = conf.getValueInt(nodeReq, "SRCSTORE");
                int targetStore = conf.getValueInt(nodeReq, "TARGETSTORE");
                string numordr = conf.getValue(nodeReq, "NUMORDER");
                DateTime datumDokladu = DateTime.Now;
                // With saveDate 2, a remembered date earlier than now is first moved up to now.
                // With any non-zero saveDate and conf.canChangeDate, the document takes
                // conf.lastDate, so saveDate 1 with yesterday's lastDate dates the new document
                // yesterday.
                if (conf.lastDate < DateTime.Now && conf.saveDate == 2) conf.lastDate = DateTime.Now;
                if (conf.saveDate != 0 && conf.canChangeDate) datumDokladu = conf.lastDate;
                // Type 5 stores its two stocks as defaults, which SKLADY then reports as DEFSRC
                // and DEFTARGET.
                if (typDok == 5)
                {
                    conf.defSrcStock = srcStore;
                    conf.defTargetStock = targetStore;
                }
                // The standard ADDITEM path reads nameBuffer[id], so after this clear it only
                // finds entries put in later.
                nameBuffer.Clear();
                // Types 5 and 14 take both stocks from the request, with no OBJID link, no
                // currency, ratio 1 and no recalculation. All other types use conf.stockid as
                // source, -1 as target, and OBJID, ROZPAD, FOREIGN and RATIO. Any unfinished dp is
                // replaced.
                if (conf.isIN(typDok, "5,14")) dp = new DATprijemvydej(oiStatic, refAD, aDic, refADDodaci, -1, typDok, strediskoId, cinnostId, usetext, text, conf, refZAK, conf.getXMLno(), group, srcStore, targetStore, overlimit, tbl, datumDokladu, false, "", 1, novat, numordr);
                else dp = new DATprijemvydej(oiStatic, refAD, aDic, refADDodaci, refDoklad, typDok, strediskoId, cinnostId, usetext, text, conf, refZAK, conf.getXMLno(), group, conf.stockid, -1, overlimit, tbl, datumDokladu, prepocitat, sforeign, ratio, novat, numordr);
                return writeXML(XmlResponse("OK"));
            }
            else if (task == "ADDITEM")
            {

                int typDoklad = conf.getValueInt(nodeReq, "TYPDOKLADU");
                int id = conf.getValueInt(nodeReq, "ID");
                double quantity = conf.getValueDouble(nodeReq, "QTY");
                int skzinvId = conf.getValueInt(nodeReq, "SKZINVID");
                bool skzinvReset = conf.getValueBool(nodeReq, "INVRESET");
                string serial = conf.getValue(nodeReq, "SERIAL");
                string note = conf.getValue(nodeReq, "NOTE");
                double cenaPolozky = conf.getValueDouble(nodeReq, "PRICE");
                bool priceInclVat = conf.getValueBool(nodeReq, "PRICEINCLVAT");
                int vatId = conf.getValueInt(nodeReq, "VATID");
                int polId = conf.getValueInt(nodeReq, "POLID");
                int radId = conf.getValueInt(nodeReq, "RADID");
                int typVc = conf.getValueInt(nodeReq, "TYPVC");
                int relSkt = conf.getValueInt(nodeReq, "RELSKTYP");
                long LExpiry = conf.getValueLong(nodeReq, "EXPIRY");
                bool isIndividual = conf.getValueBool(nodeReq, "ISINDIVIDUAL");
                double maxSleva = conf.getValueDouble(nodeReq, "MAXSLEVA");

                // EXPIRY -1 means no expiry and is stored as DateTime.MaxValue; any other value is
                // taken as ticks.
                DateTime expiry = LExpiry == -1 ? DateTime.MaxValue : new DateTime(LExpiry);
                double discount = conf.getValueDouble(nodeReq, "DISCOUNT");

                //pokud jde o sadu -> rozpadni sadu na jednotlivy
                if (conf.isIN(relSkt, "6,4") && dp.dokladType < 7)
                {
                    // RELSKTYP 6 or 4 on a document type below 7 expands the card into its
                    // components instead of adding it. With conf.nazvyPolozkovych a text-only line
                    // is added first: id -1, zero quantity and price, the set's info and note.
                    if (conf.nazvyPolozkovych)
                    {
                        itemInfo ii = dp.getItemInfo(id);
                        dp.addItem(new DATitem(-1, 0, 0, false, "", 0, 0, ii, DateTime.MaxValue, false, ii.note, dp.foreign, dp.ratio, -1, false, 0), false);
                    }
                    //sada se rozpadne na jednotlive skladove karty a ty se pridaji
                    string[,] rozpad = oiStatic.execSQL("SELECT SKzPol.RefSKz, SKzPol.ID, SKzPol.Mnozstvi FROM SKzPol WHERE SKzPol.RefAg=" + id + " AND SKzPol.RelTypPol=0" + " ORDER BY SKzPol.OrderFld");
                    // The component rows are SKzPol rows with RelTypPol 0, in OrderFld order.
                    // Column 0 is the component card, 1 the SKzPol row id, and 2 the quantity per
                    // set.
                    for (int i = 0; i < rozpad.GetLength(0); i++)
                    {
                        int skzId = int.Parse(rozpad[i, 1]);
                        int candidateSkzId = int.Parse(rozpad[i, 0]);
                        // Line quantity is the requested quantity times this multiplier, so 2 sets
                        // of a component with Mnozstvi 3 add 6.
                        double musetNasobit = conf.parseDouble(rozpad[i, 2]);
                        itemInfo rozpadInfo = dp.getItemInfo(candidateSkzId);

                        cena priceInfo;
                        // Types 1 and 6 take getNakupPrice. RELSKTYP 4 prices from the set row
                        // through getPriceFromKompletForCustomer, and otherwise the customer price
                        // is used. PRICE, DISCOUNT and VATID from the request are ignored on this
                        // path.
                        if (conf.isIN(dp.dokladType, "1,6"))
                            priceInfo = getNakupPrice(candidateSkzId, dp, 1);
                        else if (relSkt == 4)
                            priceInfo = getPriceFromKompletForCustomer(skzId, candidateSkzId, dp);
                        else
                            priceInfo = getPriceForCustomer(candidateSkzId, dp, 1);

                        //foreign currency
                        if (priceInfo.foreign != -1)
                        {
                            // A price carrying a currency id gets its code from scmeny in
                            // priceInfo.foreignIDS, but the line is still created in dp.foreign at
                            // dp.ratio.
                            string[,] cm = oiStatic.execSQL("SELECT kod from scmeny where id=" + priceInfo.foreign);
                            if (cm.GetLength(0) > 0) priceInfo.foreignIDS = cm[0, 0];
                        }

                        // The component line has no serial and expiry DateTime.MaxValue, and its
                        // price, VAT flag, discount, rate and maximum discount all come from
                        // priceInfo.
                        dp.addItem(new DATitem(candidateSkzId, quantity * musetNasobit, priceInfo.price, priceInfo.payVAT, "", priceInfo.discount, priceInfo.rateVAT, rozpadInfo, DateTime.MaxValue, false, rozpadInfo.note, dp.foreign, dp.ratio, -1, priceInfo.isIndividual, priceInfo.maxSleva), false);
                    }
                    
                }
                else
                {
                    //standardni pridani zbozi
                    dp.addItem(new DATitem(id, quantity, cenaPolozky, priceInclVat, serial, discount, vatId, nameBuffer[id], expiry, false, note, dp.foreign, dp.ratio, -1, isIndividual, maxSleva), false);
                    // The standard path adds the requested line with the request's values and the
                    // name from nameBuffer[id]. With conf.vkladatSvazane, linked cards (SKzPol
                    // RelTypPol 1) follow: for types 1 and 6 those with prijemsz=1, otherwise
                    // those with nevysklsz=0.
                    if (conf.vkladatSvazane)
                    {
                        string bw = "";
                        if (conf.isIN(dp.dokladType, "1,6")) bw = "skzpol.prijemsz=1";
                        else bw = "skzpol.nevysklsz=0";
                        string[,] pripojene = oiStatic.execSQL("SELECT SKzPol.RefSKz, SKzPol.ID, SKzPol.Mnozstvi FROM SKzPol WHERE SKzPol.RefAg=" + id + " AND SKzPol.RelTypPol=1 AND " + bw + " ORDER BY SKzPol.OrderFld");
                        for (int i = 0; i < pripojene.GetLength(0); i++)
                        {
                            int pripojFromId = int.Parse(pripojene[i, 1]);
                            int pripojId = int.Parse(pripojene[i, 0]);
                            // Linked quantity scales the same way as set components, requested
                            // quantity times the row's Mnozstvi. Prices use getNakupPrice or the
                            // customer price, never the set-row variant.
                            double pripojQty = conf.parseDouble(pripojene[i, 2]);
                            itemInfo pripojInfo = dp.getItemInfo(pripojId);


                            cena priceInfo;
                            if (conf.isIN(dp.dokladType, "1,6"))
                                priceInfo = getNakupPrice(pripojId, dp, 1);
                            else
                                priceInfo = getPriceForCustomer(pripojId, dp, 1);
                            if (priceInfo.foreign != -1)
                            {
                                string[,] cm = oiStatic.execSQL("SELECT kod from scmeny where id=" + priceInfo.foreign);
                                if (cm.GetLength(0) > 0) priceInfo.foreignIDS = cm[0, 0];
                            }


                            dp.addItem(new DATitem(pripojId, quantity * pripojQty, priceInfo.price, priceInfo.payVAT, "", priceInfo.discount, priceInfo.rateVAT, pripojInfo, DateTime.MaxValue, false, pripojInfo.note, dp.foreign, dp.ratio, -1, priceInfo.isIndividual, priceInfo.maxSleva), false);

                        }
                    }
                }
                

                Dictionary<string, string> output = new Dictionary<string, string>();
                // INSERTOK is always "True" once execution gets here; failures surface as
                // exceptions instead.
                output.Add("INSERTOK", true.ToString());
                return convertToXml("ADDITEM", "ITEM", output);
            }
            else if (task == "SUMMARY")
            {
                Dictionary<string, string> output = new Dictionary<string, string>();
                // Totals come from dp's _CE methods called with -1 and false; COMPLETESKLAD and
                // COMPLETETOTAL are fixed at "True".
                output.Add("PRICE", dp.getTotalPrice_CE(-1,false).ToString());
                output.Add("PRICEVAT", dp.getTotalPriceVAT_CE(-1, false).ToString());
                output.Add("ITEMS", dp.getTotalItems_CE().ToString());
                output.Add("QTY", dp.getTotalPieces_CE().ToString());
                output.Add("COMPLETESKLAD", "True");
                output.Add("COMPLETETOTAL", "True");
                output.Add("FOREIGN", dp.foreign);
                output.Add("RATIO", dp.ratio.ToString());
                // DATE is sent as ticks, which UPDATE reads back through new DateTime(long).
                output.Add("DATE", dp.date.Ticks.ToString());
                output.Add("CRADA", dp.forceCisRada);
                output.Add("UCET", dp.ucet);
                output.Add("SLEVADOKLAD", dp.slevaDoklad.ToString());
                output.Add("SLEVAPOLOZKY", dp.slevaPolozky.ToString());
                output.Add("SLEVAZLEVNENE", dp.slevaPolozkyZlevnene.ToString());
                
                
                

                // Only document type 0 gets payment data. When dp has a customer, that customer's
                // own form is used first: UHRADA from column 0, SPLATNOST from column 1, each only
                // when non-empty.
                if (dp.dokladType == 0)
                {
                    if (dp.customer > -1)
                    {
                        string[,] formaUhrady = oiStatic.execSQL(sqlCommandSet.getFormaUhradyAD(dp.customer));
                        if (formaUhrady.GetLength(0) > 0)
                        {
                            if (formaUhrady[0, 0] != "")
                            {
                                bool isEET = conf.parseBool(formaUhrady[0, 2]);
                                output.Add("UHRADA", formaUhrady[0, 0]);
                                // TYPDOKL is added only together with UHRADA. The flag in column
                                // 2, read with conf.parseBool, chooses conf.vychoziHotovost or
                                // conf.vychoziOstatni.
                                output.Add("TYPDOKL", (isEET ? conf.vychoziHotovost : conf.vychoziOstatni).ToString());
                            }
                            if (formaUhrady[0, 1] != "")
                            {
                                output.Add("SPLATNOST", formaUhrady[0, 1]);
                            }
                        }
                    }

                    // Missing values fall back to config. TYPDOKL takes conf.typPohledavky, UHRADA
                    // takes formaProdejka when typPohledavky is 0 and formaFaktura otherwise, and
                    // SPLATNOST takes splatnostFaktura. A customer with a form but an empty due
                    // column gets their form and the default due.
                    if (!output.ContainsKey("TYPDOKL")) output.Add("TYPDOKL", conf.typPohledavky.ToString());
                    if (!output.ContainsKey("UHRADA"))
                    {
                        if (conf.typPohledavky == 0)
                            output.Add("UHRADA", conf.formaProdejka.ToString());
                        else
                            output.Add("UHRADA", conf.formaFaktura.ToString());
                    }
                    if (!output.ContainsKey("SPLATNOST"))
                    {
                        output.Add("SPLATNOST", conf.splatnostFaktura.ToString());
                    }
                }

                return convertToXml("SUMMARYS", "SUMMARY", output);
            }
            else if (task == "UPDATE")
            {
                // Header values are written before the item loop because the conversion below
                // reads the new dp.foreign and dp.ratio.
                dp.slevaDoklad = conf.getValueDouble(nodeReq, "SLEVADOKLAD");
                dp.slevaPolozky = conf.getValueDouble(nodeReq, "SLEVAPOLOZKY");
                dp.slevaPolozkyZlevnene = conf.getValueBool(nodeReq, "SLEVAZLEVNENE");
                dp.date = new DateTime(conf.getValueLong(nodeReq, "DATE"));
                // Stored in conf.lastDate so the next CREATE can reuse this date.
                conf.lastDate = dp.date;
                dp.foreign = conf.getValue(nodeReq, "FOREIGN");
                dp.ratio = conf.getValueDouble(nodeReq, "RATIO");
                dp.forceCisRada = conf.getValue(nodeReq, "CRADA");
                string lUcet = conf.getValue(nodeReq, "UCET");
                dp.ucet = lUcet;
                // A non-empty account is remembered, and FINISH falls back to it when dp.ucet is
                // empty.
                if (lUcet != "") conf.lastUcet = dp.ucet;
                //prevod ceny na/z cudzi menu
                foreach (DATitem dt in dp.items)
                {
                    // Only lines whose currency code differs from the document's are converted; a
                    // line with the same code but a different ratio keeps its price. A line at 10
                    // with ratio 25 becomes 250, then 12.5 when the document ratio is 20.
                    if (dt.foreign != dp.foreign)
                    {
                        //prevod z x na kc
                        if (dt.foreign != "")
                        {
                            dt.price *= dt.ratio;
                            dt.foreign = "";
                        }
                        //prevod z kc na x
                        if (dp.foreign != "")
                        {
                            dt.price = dt.price / dp.ratio;
                            dt.ratio = dp.ratio;
                            dt.foreign = dp.foreign;
                        }
                    }
                }
                // Discounts are recomputed after prices may have changed.
                dp.updateDiscounts();
                return writeXML(XmlResponse("OK"));

            }
            else if (task == "UPDATEHEADER")
            {
                // CENTRE or ACTIVITY of -1 leaves the current value unchanged. The text is
                // replaced only when USETEXT is set.
                if (conf.getValueInt(nodeReq, "CENTRE") != -1) dp.srcCentre = conf.getValueInt(nodeReq, "CENTRE");
                if (conf.getValueInt(nodeReq, "ACTIVITY") != -1) dp.activity = conf.getValueInt(nodeReq, "ACTIVITY");
                if (conf.getValueBool(nodeReq, "USETEXT"))
                {
                    dp.userText = true;
                    dp.text = conf.getValue(nodeReq, "TEXT");
                }
                return writeXML(XmlResponse("OK"));
            }
            else if (task == "LIST")
            {
                int listid = conf.getValueInt(nodeReq, "DOKLADID");
                int typDoklad = conf.getValueInt(nodeReq, "TYPDOKLADU");
                int typPohledavky = conf.getValueInt(nodeReq, "TYPPRODEJE");
                bool onlyAdd = conf.getValueBool(nodeReq, "ONLYADD");
                // DOKLADID -1 lists the open dp, passing ONLYADD on. Any other id lists the
                // history of that saved document, using TYPDOKLADU and TYPPRODEJE.
                if (listid == -1)
                    return convertToXml("LIST", "ITEM", dp.getList(onlyAdd));
                else
                    return convertToXml("LIST", "ITEM", getListHistory(typDoklad, typPohledavky, listid));
            }

            else if (task == "FINISH")
            {
                // An empty NOTE keeps the existing dp.poznamka, while INTNOTE always overwrites.
                if (conf.getValue(nodeReq, "NOTE").Length > 0) dp.poznamka = conf.getValue(nodeReq, "NOTE");
                dp.intPoznamka = conf.getValue(nodeReq, "INTNOTE");
                dp.print = conf.getValueBool(nodeReq, "PRINT");
                bool brief = conf.getValueBool(nodeReq, "BRIEF");
                // Type 0 also takes the sale type and payment method, and dateDue is DUE days
                // after dp.date. A DUE of 14 gives a date 14 days after the document date.
                if (dp.dokladType == 0)
                {
                    dp.prodejType = conf.getValueInt(nodeReq, "DDTYPE");
                    dp.paymentMethod = conf.getValueInt(nodeReq, "PAYMETHOD");
                    dp.dateDue = dp.date.AddDays(conf.getValueInt(nodeReq, "DUE"));
                }
                if (dp.ucet == "" && conf.lastUcet != "")
                    dp.ucet = conf.lastUcet;


                // With conf.priplatkyFormyUhrady on types 0, 2 and 3, the Pozn of the chosen
                // sFormUh row becomes slevaPolozkyForma. Otherwise, or when no row matches, it is
                // 0; either way it is set before saveDP runs.
                if (conf.priplatkyFormyUhrady && conf.isIN(dp.dokladType, "0,2,3"))
                {
                    string[,] priplatek = oiStatic.execSQL("SELECT Pozn FROM sFormUh where ID=" + dp.paymentMethod);
                    if (priplatek.GetLength(0) > 0) dp.slevaPolozkyForma = conf.parseDouble(priplatek[0, 0]);
                    else dp.slevaPolozkyForma = 0;
                }
                else dp.slevaPolozkyForma = 0;

                // From here the flow mirrors RECEIPT: save, optional HTML, printing and copies,
                // then dp cleared. On "ERR" dp is kept.
                string trov = saveDP();
                if (trov == "ERR") return writeXML(XmlResponse(trov));
                string result = null;

                //prirava na tisk dokladu
                if (conf.offHTML) DokladToPrintHTML(dp.cislo, false, true);
                if (dp.print)
                {
                    solveEET(dp.cislo, false);
                    printHeader ph = conf.getHeader(dp.dokladType, dp.prodejType, false);

                    if (conf.typMobilni == 4)
                    {                    
                        // Unlike RECEIPT this passes conf.offNoPrices and BRIEF. Copies always use
                        // SmartMobileFM.repeatParagon(), even when the first print failed.
                        List<byte[]> para = DokladToPrintSmartPrinter(dp.cislo, conf.offNoPrices, brief);
                        if (printData(para, true))
                        {
                            oiDoklady.updSQL("update d set printed=1 where id=" + dp.cislo);
                        }
                        FrmDialog dl;
                        do
                        {
                            dl = new FrmDialog(conf, "Tisk", "Chcete vytisknout další kopii dokladu?", 1);
                            if (dl.ShowDialog() == DialogResult.Yes)
                            {
                                dl.Dispose();
                                List<byte[]> kopieParagonu = new List<byte[]>();
                                kopieParagonu.Add(SmartMobileFM.repeatParagon());
                                printData(kopieParagonu, true);
                            }
                            else { break; }

                        } while (true);
                        dl.Dispose();
                    }
                    else
                    {
                        // The first print uses BRIEF and conf.offNoPrices; copies for typMobilni
                        // 3, 5 and 6 are rendered again without them.
                        result = DokladToPrint(false, dp.cislo, brief, conf.offNoPrices);
                        if (result == "OK" || printData(result, ph.mobilniNazev, trov))
                        {
                            oiDoklady.updSQL("update d set printed=1 where id=" + dp.cislo);
                        
                        }
                        while (conf.typMobilni != 2)
                        {
                            FrmDialog dl = new FrmDialog(conf, "Tisk", "Chcete vytisknout další kopii dokladu?", 1);
                            if (dl.ShowDialog() == DialogResult.Yes)
                            {
                                dl.Dispose();
                                if (conf.isIN(conf.typMobilni, "3,5,6"))
                                    DokladToPrint(false, dp.cislo, false, false);
                                else
                                    printData(result, ph.mobilniNazev, trov);
                            }
                            else { dl.Dispose(); break; }
                        }
                    }
                }
                // Reached only after a successful save; the answer is the saveDP text.
                dp = null;
                return writeXML(XmlResponse(trov));
            }
            else if (task == "SERIAL")
            {
                bool list = conf.getValueBool(nodeReq, "LIST");
                bool all = conf.getValueBool(nodeReq, "ALL");
                int typDok = conf.getValueInt(nodeReq, "TYPDOKLADU");
                int skzId = conf.getValueInt(nodeReq, "SKZID");
                int typSkl = conf.getValueInt(nodeReq, "SKZINVID");
                // Only LIST set produces a reply; otherwise the branch ends and the method returns
                // null.
                if (list)
                {
                    List<string> kAktualizaci = new List<string>();
                    string[,] serialy;
                    // Type 10 reads the serials of inventory line SKZINVID. Other types read those
                    // of card SKZID, with ALL passed through.
                    if (typDok != 10)
                        serialy = oiStatic.execSQL(sqlCommandSet.getSerials(skzId, all));
                    else
                        serialy = oiStatic.execSQL(sqlCommandSet.getSerialsInv(typSkl));
                    
                    int typ = 0;
                    List<Dictionary<string, string>> vysledek = new List<Dictionary<string, string>>();
                    for (int i = 0; i < serialy.GetLength(0); i++)
                    {
                        typ = conf.parseInt(serialy[i, 0]);
                        Dictionary<string, string> output = new Dictionary<string, string>();
                        output.Add("TYP", typ.ToString());
                        
                        output.Add("STAVVC", zjistiStavVC(serialy[i, 2], skzId).ToString());
                        output.Add("SERIAL", serialy[i, 2]);
                        // Expiry is built from columns 5, 4 and 3 as year, month and day and sent
                        // as ticks; it is skipped when column 3 is empty.
                        if (serialy[i, 3] != "") output.Add("EXPIRY", new DateTime(int.Parse(serialy[i, 5]), int.Parse( serialy[i,4]), int.Parse( serialy[i,3])).Ticks.ToString());
                        vysledek.Add(output);
                        // Serials already sent are collected here so the next two sources add only
                        // new ones.
                        kAktualizaci.Add(serialy[i, 2]);
                    }

                    //dorize se i to, co je v rozpracovanem
                    serialy = oiDoklady.execSQL("SELECT Dpol.VCislo from D,Dpol where D.ID=DPol.RefAg and DPol.VCislo is not null and DPol.VCislo<>'' and dpol.refskz=" + skzId);
                    // Serials on lines of this card in documents held in oiDoklady come next. TYP
                    // reuses the last value from the first loop, or 0 when it found nothing, and
                    // expiry comes from zjistiExpiraci.
                    for (int i = 0; i < serialy.GetLength(0); i++)
                    {
                        if (!kAktualizaci.Contains(serialy[i, 0]))
                        {
                            Dictionary<string, string> output = new Dictionary<string, string>();
                            output.Add("TYP", typ.ToString());
                           
                            output.Add("STAVVC", zjistiStavVC(serialy[i, 0], skzId).ToString());
                            output.Add("SERIAL", serialy[i, 0]);
                            if (serialy[i, 0] != "") output.Add("EXPIRY", zjistiExpiraci(serialy[i, 0], skzId).Ticks.ToString());
                            vysledek.Add(output);
                            kAktualizaci.Add(serialy[i, 0]);
                        }
                    }
                    //dorize se i to, co je v rozpracovanem
                    if (dp != null && conf.isIN(dp.dokladType, "1,8"))
                    {
                        // With an open dp of type 1 or 8, its lines are added too: STAVVC is the
                        // line quantity, and a line is added when its serial was not among those
                        // collected above.
                        foreach (DATitem i in dp.items)
                        {
                            Dictionary<string, string> output = new Dictionary<string, string>();
                            output.Add("TYP", i.typVC.ToString());
                            output.Add("STAVVC", i.quantity.ToString());
                            output.Add("SERIAL", i.serial);
                            if (i.serial != "") output.Add("EXPIRY", i.expirace.Ticks.ToString());
                            if (!kAktualizaci.Contains(i.serial)) vysledek.Add(output);
                        }
                    }

                    return convertToXml("SERIALS", "SERIAL", vysledek);
                }
            }
            else if (task == "VALIDATESERIAL")
            {
                int skz = conf.getValueInt(nodeReq, "SKZID");
                int skzinv = conf.getValueInt(nodeReq, "SKZINVID");
                string serial = conf.getValue(nodeReq, "SERIAL");
                int typDok = conf.getValueInt(nodeReq, "TYPDOKLADU");
                // A null serial becomes empty and single quotes are doubled before the value goes
                // into the SQL text.
                string serialSql = (serial ?? "").Replace("'", "''");
                string[,] qty;
                // Type 10 reads stavZsk of inventory line SKZINVID; other types read stavvc of
                // card SKZID.
                if (typDok != 10)
                {
                    qty = oiStatic.execSQL("SELECT stavvc from skzvc where refag=" + skz + " and vcislo='" + serialSql + "'");
                }
                else
                {
                    qty = oiStatic.execSQL("SELECT stavZsk from skzinvvc where refinvpol=" + skzinv + " and vcislo='" + serialSql + "'");
                }
                double sklqty = 0;
                bool belongs = false;
                if (qty.GetLength(0) > 0)
                {
                    // BELONG is true when a stock row exists, and AVAILABLE starts from its
                    // quantity, parsed after the comma swap.
                    sklqty = double.Parse(qty[0, 0].Replace('.', ','));
                    belongs = true;
                }
                // Quantities on the open dp are then applied: type 5 and types whose text appears
                // in "027" (0, 2, 7) subtract, and types 1, 4 and 8 add. With 3 in stock and 1
                // already on a type 0 document, AVAILABLE is 2. These types need dp set.
                if (typDok == 5) sklqty -= dp.getItemsSerial(skz, serial);
                if (conf.isIN(typDok, "1,4,8")) sklqty += dp.getItemsSerial(skz, serial);
                if ("027".Contains(typDok.ToString())) sklqty -= dp.getItemsSerial(skz, serial);

                Dictionary<string, string> output = new Dictionary<string, string>();


                output.Add("AVAILABLE", sklqty.ToString());
                output.Add("BELONG", belongs.ToString());
                return convertToXml("VALIDATESERIALS", "VALIDATESERIAL", output);

            }
            else if (task == "PRINT")
            {
                string action = conf.getValue(nodeReq, "ACTION");
                int id = conf.getValueInt(nodeReq, "ID");
                bool delete = conf.getValueBool(nodeReq, "DELETE");
                bool brief = conf.getValueBool(nodeReq, "BRIEF");

                // LIST returns documents with sent=0, newest first: all of them, or only the one
                // with the given ID.
                if (action == "LIST")
                {
                    string[,] doklady;
                    if (id != -1)
                    {
                        doklady = oiDoklady.execSQL("select d.cislo, datum, d.refad, 0, price, pricevat, printed, d.id, d.typdokladu, d.typDanoveho, d.ciziMena, d.FIK from d where d.sent=0 and d.id= " + id + " order by d.datum DESC");
                    }
                    else
                    {

                        doklady = oiDoklady.execSQL("select d.cislo, datum, d.refad, 0, price, pricevat, printed, d.id, d.typdokladu, d.typDanoveho, d.ciziMena, d.FIK from d where d.sent=0 order by d.datum DESC");

                    }
                    List<Dictionary<string, string>> output = new List<Dictionary<string, string>>();
                    for (int i = 0; i < doklady.GetLength(0); i++)
                    {

                        // The name comes from the address row for refad, as jmeno and firma joined
                        // by a space and trimmed; with no row it is "bez vazby".
                        string[,] ad = oiStatic.execSQL("select ad.jmeno, ad.firma from ad where id=" + doklady[i, 2]);

                        Dictionary<string, string> dok = new Dictionary<string, string>();
                        dok.Add("CISLO", doklady[i, 0]);
                        if (ad.GetLength(0) > 0) dok.Add("FIRMA", (ad[0, 0] + " " + ad[0, 1]).Trim());
                        else dok.Add("FIRMA", "bez vazby");
                        // DATUM keeps the text before the first space; a value with no space makes
                        // Substring throw.
                        dok.Add("DATUM", doklady[i, 1].Substring(0, doklady[i, 1].IndexOf(' ')));
                        dok.Add("PRICE", conf.formatNumber(double.Parse(doklady[i, 4].Replace('.', ',')), true, 2));
                        dok.Add("PRICEVAT", conf.formatNumber(double.Parse(doklady[i, 5].Replace('.', ',')), true, 2));
                        dok.Add("PRINTED", doklady[i, 6]);
                        dok.Add("ID", doklady[i, 7]);
                        //12.3.2013 doadded dokladtypes to support Test print of delivery note/slip
                        dok.Add("DOKLADTYPE", doklady[i, 8]);
                        dok.Add("DOKLADSUBTYPE", doklady[i, 9]);
                        // FOREIGN is column 10. NOEET, added next, is "True" when conf.eetUse is
                        // on, relevantEET holds for the id, and column 11 (FIK) is empty.
                        dok.Add("FOREIGN", doklady[i, 10]);
                        //16.5.2016: eet support into printing
                        dok.Add("NOEET", (conf.eetUse && relevantEET(conf.parseInt(doklady[i,7])) && doklady[i, 11] == "").ToString());

                        output.Add(dok);
                    }
                    return convertToXml("PRINTS", "PRINT", output);
                }
                //0.66 - opakovany tisk
                else if (action == "PRINT" && id != -1)
                {
                    // Reprints a saved document. NOPRICES picks the header variant and is passed
                    // on; the type and number come from its row in D, which must exist.
                    bool hideprices = conf.getValueBool(nodeReq, "NOPRICES");
                    string trovaLoaded = "SELECT D.TypDokladu, D.TypDanoveho, D.Cislo FROM D WHERE ID=" + id;
                    string[,] headerMd = oiDoklady.execSQL(trovaLoaded);
                    printHeader ph = conf.getHeader(int.Parse(headerMd[0, 0]), int.Parse(headerMd[0, 1]), hideprices);
                    // The smart printer path marks the document printed and answers OK on success,
                    // ERR otherwise, and never calls solveEET.
                    if (conf.typMobilni == 4)
                    {

                        List<byte[]> para = DokladToPrintSmartPrinter(id, hideprices, brief);
                        if (printData(para, true))
                        {
                            oiDoklady.updSQL("update d set printed=1 where id=" + id);

                            return writeXML(XmlResponse("OK"));
                        }
                        else return writeXML(XmlResponse("ERR"));
                    }
                    else
                    {
                        // solveEET runs only for a full print, not a BRIEF one.
                        if (!brief)
                        {
                            solveEET(id, false);
                        }
                        string result = DokladToPrint(false, id, brief, hideprices);
                        // Same "OK" convention as above; the document's number from its row is the
                        // third argument to printData.
                        if (result == "OK" || printData(result, ph.mobilniNazev, headerMd[0, 2]))
                        {
                            oiDoklady.updSQL("update d set printed=1 where id=" + id);
                            return writeXML(XmlResponse("OK"));
                        }
                        else return writeXML(XmlResponse("ERR"));
                    }

                }
            }

            else if (task == "BALIK")
            {
                string action = conf.getValue(nodeReq, "ACTION");
                string balikCislo = conf.getValue(nodeReq, "CISLO");
                int balikId = conf.getValueInt(nodeReq, "ID");
                // All leading '#' characters are stripped from CISLO.
                if (balikCislo != null)
                    balikCislo = balikCislo.TrimStart('#');
                if (action == "ASK")
                {
                    Dictionary<string, string> output = new Dictionary<string, string>();
                    // Single quotes are doubled and a null number becomes empty. With no package
                    // of that number the reply is an empty BALIKY.
                    string sqlama = "SELECT Balni.ID from Balni WHERE Cislo='" + (balikCislo ?? "").Replace("'", "''") + "'";
                    string[,] balik = oiStatic.execSQL(sqlama);
                    if (balik.GetLength(0) == 0)
                    {
                        return convertToXml("BALIKY", "BALIK", new List<Dictionary<string, string>>());
                    }

                    // Collects every package line id already used in any document. DPol.BalniID
                    // holds comma lists, so "4,7," yields 4 and 7, and empty parts are skipped.
                    string[,] dokladyPol = oiDoklady.execSQL("SELECT distinct DPol.BalniID from DPol");

                    List<int> idInDoklad = new List<int>();
                    for (int d = 0; d < dokladyPol.GetLength(0); d++)
                    {
                        string[] idball = dokladyPol[d, 0].Split(',');
                        foreach (string id in idball)
                        {
                            if (id != "")
                            {
                                int bid = int.Parse(id);
                                if (!idInDoklad.Contains(bid)) idInDoklad.Add(bid);
                            }
                        }
                    }
                    int sklId = conf.stockid;
                    // Package lines are matched to cards in conf.stockid, or in dp.srcStore for an
                    // open type 5 document.
                    if (dp != null && dp.dokladType == 5) sklId = dp.srcStore;
                    sqlama = "SELECT SKz.ID, BalniPol.Mnozstvi,BalniPol.VCislo, SKz.RelSKzVC, BalniPol.ID FROM Balni left join BalniPol on balnipol.refag=balni.id left join SKz on skz.ids=balnipol.IDS WHERE Balni.id='" + balik[0, 0] + "' AND SKz.RefSklad=" + sklId;
                    string[,] items = oiStatic.execSQL(sqlama);


                    int count = 0;
                    // Only lines whose BalniPol.ID is not already used are counted. A count of 0
                    // returns an empty BALIKY.
                    for (int i = 0; i < items.GetLength(0); i++)
                    {
                        if (!idInDoklad.Contains(int.Parse(items[i, 4])))
                            count++;
                    }
                    output.Add("POCET", count.ToString());
                    if (count == 0)
                    {
                        return convertToXml("BALIKY", "BALIK", new List<Dictionary<string, string>>());
                    }
                    if (items.GetLength(0) > 0)
                    {
                        // MOZNO is "False" without an open dp; otherwise it is the result of
                        // dp.validateBalik.
                        output.Add("MOZNO", (dp != null && dp.validateBalik(items, balikCislo, this, idInDoklad)).ToString());
                    }
                    return convertToXml("BALIKY", "BALIK", output);

                }
                else if (action == "INSERT")
                {
                    // INSERT looks the package up by CISLOINSERT, not CISLO, with inner joins, so
                    // lines without a card in the stock are left out. dp.insertBalik needs an open
                    // document.
                    string cislo = conf.getValue(nodeReq, "CISLOINSERT");
                    Dictionary<string, string> output = new Dictionary<string, string>();
                    int sklId = conf.stockid;
                    if (dp != null && dp.dokladType == 5) sklId = dp.srcStore;
                    string sqlama = "SELECT SKz.ID, BalniPol.Mnozstvi,BalniPol.VCislo, SKz.RelSKzVC, BalniPol.ID FROM Balni, BalniPol,SKz WHERE SKz.IDS=BalniPol.IDS AND BalniPol.RefAg=Balni.ID AND Balni.Cislo='" + (cislo ?? "").Replace("'", "''") + "' AND SKz.RefSklad=" + sklId;
                    string[,] items = oiStatic.execSQL(sqlama);
                    if (items.GetLength(0) > 0)
                    {
                        dp.insertBalik(items, cislo, this);
                    }
                    // Answers OK even when no lines matched and nothing was inserted.
                    return writeXML(XmlResponse("OK"));
                }
            }

            // Reached by unknown tasks and by sub-branches that build nothing: SEARCH with another
            // agenda or key, SERIAL without LIST, PRINT with another action or PRINT with ID -1,
            // and BALIK with another action.
            return null;
        }

	}
}
