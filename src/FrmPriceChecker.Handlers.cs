/*
 * Item entry for every document type. A scan in tbEAN is decoded as a weighed EAN, an
 * internal-separator code or a GS1 code, then looked up with ASKITEM, with FrmChoose settling
 * ambiguous matches. showItem fills the details and, on a document, opens the quantity entry.
 * insertItem checks the quantity against the document's rules and sends ADDITEM through sendItem,
 * once per number when FrmSerial supplies serial or batch numbers. For order-driven types,
 * loadList fetches the lines and setLimits derives their state; filter, applyFilter and showList
 * page them through tbList. Per-item state (xn, itemID, serial, exp, info, actualItem, qtyMode) is
 * set per scan and cleared by newItem. The current package is tracked by llBalik, balikNotEmpty
 * and balikVaha and is closed before a new one starts or the summary opens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace WelviVio
{
    public partial class FrmPriceChecker
    {
        /// <summary>
        /// Passed as INVID with ASKITEM and as SKZINVID with ADDITEM.
        /// </summary>
        private int invListID;
        /// <summary>
        /// -1 means no TARGETSTORE is sent with the line.
        /// </summary>
        private int targetStoreID;
        /// <summary>
        /// -1 while no item is shown; showItem sets it and clearItem resets it.
        /// </summary>
        private int itemID = -1;
        /// <summary>
        /// Number of visible list rows, fixed by createList. It stays 0 on non-list documents, and
        /// applyFilter then does nothing.
        /// </summary>
        private int lines;
        /// <summary>
        /// Whether the list rows carry the price line; decided once in the constructor.
        /// </summary>
        private bool prices;
        /// <summary>
        /// True while code fills the price boxes, so tbPrice_TextChanged does not recompute one box
        /// from the other.
        /// </summary>
        private bool priceSync;
        /// <summary>
        /// Sum of the weighed quantities added to the current package, offered to FrmBalik on
        /// closing.
        /// </summary>
        private double balikVaha;
        /// <summary>
        /// Consumed once in Load and then set to null.
        /// </summary>
        private string firstScan;

        /// <summary>
        /// Item entry of every document. dokladType -1 is the goods check, which only shows the
        /// scanned item; 10 counts a stock-take (invListID); 7, 8, 9, 16, 17 and 19 list the lines
        /// of the order or document being fulfilled. OK means the document was finished.
        /// </summary>
        public FrmPriceChecker(Configuration conf, phCommSync pc, int dokladType, string table, int relTpXX, string firstScan, bool vratka, int targetStoreID, int invListID)
        {
            InitializeComponent();
            conf.StopAnimation(this);

            this.conf = conf;
            this.pc = pc;
            this.typ = dokladType;
            this.table = table;
            this.vratka = vratka;
            this.targetStoreID = targetStoreID;
            this.invListID = invListID;
            this.firstScan = firstScan;

            items = new Dictionary<int, DATitem>();
            itemsFiltered = new Dictionary<int, DATitem>();
            exp = DateTime.MaxValue;
            serial = "";

            setCaption();

            // Prices are hidden where the document carries none, as in the summary.
            pnlPrice.Visible = typ != 10 && !conf.hidePrice && !conf.isIN(typ, "4,14,15,17,19") && (typ != 5 || conf.prevodOceneni);
            pnlInventura.Visible = typ == 10;
            btnNext.Visible = typ != -1 && typ != 10;
            cbAutoInsert.Visible = typ != -1;
            cbAutoInsert.Checked = conf.autoMark;

            // Only one of the two bars fits the slot: the current package of a packing list, or
            // the scan of full packages and crates into an issue.
            bool balik = typ == 15 || (!pc.offline && conf.useBaliky && conf.isIN(typ, "0,2,4,5,7,11"));
            pnlBalik.Visible = balik;
            pnlPrepravka.Visible = !balik && conf.useBaliky && conf.isIN(typ, "0,2,5,7,11");

            btnVrat.Visible = conf.easyVrat && !conf.disableVratka && conf.isIN(typ, "0,2,5");
            // The advanced button takes over whenever the return button is hidden, except in the
            // goods check and the stock-take.
            btnAdvanced.Visible = !btnVrat.Visible && typ != -1 && typ != 10;

            if (conf.useScale)
                sci = new ScaleInterface(conf);

            conf.resizeFonts(this);

            // The row controls are built here, before Load. setFilter with still-empty items only
            // blanks the rows until loadList fills them.
            if (isList())
            {
                prices = !conf.hidePrice && !conf.hidePriceInList && !conf.isIN(typ, "9,15,16,17,19");
                createList();
                setFilter(btnAktual, false, false, false, !conf.hidePartial);
            }
        }

        private bool isList()
        {
            return conf.isIN(typ, "7,8,9,16,17,19");
        }

        private void setCaption()
        {
            lbCaption.Text = conf.names[typ] + (vratka ? " - vratka" : "");
            this.Text = lbCaption.Text;
            btnVrat.Text = vratka ? "Vrat." : "...";
        }

        private void FrmPriceChecker_Load(object sender, EventArgs e)
        {
            this.Location = conf.corner;
            if (isList())
            {
                loadList();
                pnlQueue.Visible = true;
                // The list panel was added last, so it lies under the item details.
                pnlQueue.BringToFront();
            }
            // The code that opened the document from its header is entered as the first item.
            if (!string.IsNullOrEmpty(firstScan))
            {
                tbEAN.Text = firstScan;
                firstScan = null;
                // Routed through the normal key handler, so the first code goes through exactly
                // the same decoding and lookup as a typed one.
                tbEAN_KeyPress(tbEAN, new KeyPressEventArgs('\r'));
            }
            else
                tbEAN.Focus();
        }

        #region Scan

        private void tbEAN_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
                return;
            e.Handled = true;
            string code = tbEAN.Text.Trim();
            if (code == "")
                return;

            // With the crate bar shown, a code goes to insertBalik instead of the item lookup when
            // the checkbox is on, the code starts with '#', or it starts with one of the
            // configured prefixes.
            if (pnlPrepravka.Visible && (cbPlneBaliky.Checked || code.StartsWith("#") || isBalnikPrefix(code)))
            {
                insertBalik(code);
                return;
            }

            // All per-scan state is reset here, so values from the previous item cannot leak into
            // this lookup.
            string lookup = "";
            double qty = 1;
            qtySpec = false;
            info = null;
            serial = "";
            exp = DateTime.MaxValue;

            if (conf.VazeneEAN && code.Length == 13 && (code.StartsWith("28") || code.StartsWith("29") || (conf.VazeneEAN27 && code.StartsWith("27"))))
            {
                // A weighed code: the article is the six-digit prefix, digits 8 to 12 are the
                // amount with conf.wEdecimal decimals.
                lookup = code.Substring(0, 6) + "0000000";
                // For example, 2912340012507 looks up 2912340000000. Characters 7 to 11, "01250",
                // give 1250, which with wEdecimal 3 becomes 1.25. The seventh digit is skipped.
                qty = double.Parse(code.Substring(7, 5)) / Math.Pow(10, conf.wEdecimal);
                qtySpec = true;
            }
            else
            {
                // An internal code must start with the configured separator and is parsed with
                // that character. Otherwise the GS1 parser runs unless it is disabled.
                if (conf.useInterni && conf.oddelovacInterni.Length > 0 && code.StartsWith(conf.oddelovacInterni) && code.Split(conf.oddelovacInterni[0]).Length > 1)
                    info = new info128(null, code, false, conf.serIgnoreZero128, conf.ignoreBrackets128, conf.oddelovacInterni[0]);
                else if (!conf.disableEAN128)
                    info = new info128(null, code, true, conf.serIgnoreZero128, conf.ignoreBrackets128, ' ');

                if (info != null && info.valid)
                {
                    // The item's own GTIN is preferred, then the GTIN of the contained items.
                    if (!string.IsNullOrEmpty(info.GTIN))
                        lookup = info.GTIN;
                    else if (!string.IsNullOrEmpty(info.GTINcontained))
                        lookup = info.GTINcontained;
                    if (info.nettoSpec || info.countSpec)
                    {
                        qty = info.nettoSpec ? info.netto : info.count;
                        qtySpec = true;
                    }
                    // A serial number takes precedence over a batch. The expiration date takes
                    // precedence over best-before when the code carries one.
                    serial = info.serial ?? info.batch ?? "";
                    exp = info.expiration != DateTime.MaxValue ? info.expiration : info.bestbefore;
                }
                else
                {
                    // An unparsable code is looked up as it was scanned.
                    info = null;
                    lookup = code;
                }
            }

            // askItem gives a new dictionary every time, because Add throws on a key that is
            // already present.
            Dictionary<string, string> d = askItem();
            d.Add("LOOKUP", lookup);
            if (info != null)
            {
                d.Add("SERIAL", info.serial ?? "");
                d.Add("BATCH", info.batch ?? "");
            }
            XmlNodeList xnl = requestItem(d);
            // A null answer means no response arrived; the screen is left as it was.
            if (xnl == null)
                return;
            if (xnl.Count == 0)
            {
                itemNotFound();
                return;
            }
            // More than one match opens FrmChoose, seeded with how the server found them and the
            // lookup text. The chosen ID is then asked for directly, carrying any scanned serial.
            if (conf.getValueInt(xnl[0], "MORERESULTS") > 1)
            {
                fch = new FrmChoose(conf, pc, typ == 10 ? "INV" : "SKZ", conf.getValue(xnl[0], "FOUNDBY"), lookup, typ, invListID);
                DialogResult dr = fch.ShowDialog();
                string id = fch.id;
                fch.Dispose();
                fch = null;
                if (dr != DialogResult.OK)
                {
                    tbEAN.SelectAll();
                    tbEAN.Focus();
                    return;
                }
                d = askItem();
                d.Add("ID", id);
                if (serial != "")
                    d.Add("SERIAL", serial);
                xnl = requestItem(d);
                if (xnl == null)
                    return;
                // In the second answer, a MORERESULTS of -1 is treated like an empty result.
                if (xnl.Count == 0 || conf.getValueInt(xnl[0], "MORERESULTS") == -1)
                {
                    itemNotFound();
                    return;
                }
            }
            showItem(xnl[0], qty);
        }

        private bool isBalnikPrefix(string code)
        {
            // The prefixes come as a comma-separated list, and blank entries are ignored. For
            // example, "BAL, PR" matches BAL123 and PR7.
            foreach (string p in conf.balniPrefixy.Split(','))
            {
                if (p.Trim() != "" && code.StartsWith(p.Trim()))
                    return true;
            }
            return false;
        }

        private Dictionary<string, string> askItem()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            d.Add("TASK", "ASKITEM");
            d.Add("TYPDOKLADU", typ.ToString());
            d.Add("INVID", invListID.ToString());
            d.Add("FULL", "1");
            return d;
        }

        private XmlNodeList requestItem(Dictionary<string, string> d)
        {
            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", d), true);
            if (xd == null)
                return null;
            return xd.GetElementsByTagName("ITEM");
        }

        private void itemNotFound()
        {
            itemNotFound("");
        }

        private void itemNotFound(string message)
        {
            conf.notifyChyba(this, Color.LightCoral);
            tbEAN.BackColor = Color.LightCoral;
            // With xn cleared, insertItem and the item links have nothing to act on until a new
            // item is shown.
            clearItem();
            lbDescription.Text = message;
            tbEAN.SelectAll();
            tbEAN.Focus();
        }

        private void clearItem()
        {
            xn = null;
            itemID = -1;
            tbName.Text = lbIDS.Text = llEAN.Text = lbDescription.Text = "";
            lbBatch.Text = llSNcapt.Text = llTypKarty.Text = llStock.Text = llBal.Text = "";
            lbPrice.Text = lbPriceVAT.Text = llDiscount.Text = llCenaIDS.Text = lbCaptVAT.Text = "";
            lbEvid.Text = lbSkut.Text = "";
            btnVaha.Visible = btnReset.Visible = false;
            lbTara.Visible = lbTaraCapt.Visible = lbBrutto.Visible = lbBruttoCapt.Visible = false;
        }

        /// <summary>
        /// Shows the ITEM answer of ASKITEM and, on a document, opens the quantity entry with qty.
        /// </summary>
        private void showItem(XmlNode node, double qty)
        {
            xn = node;
            itemID = conf.getValueInt(xn, "ID");
            tbEAN.BackColor = Color.LightGreen;
            pnlChange.Visible = false;
            tbName.Text = conf.getValue(xn, "NAZEV");
            lbIDS.Text = conf.getValue(xn, "IDS");
            llEAN.Text = conf.getValue(xn, "EAN") != "" ? conf.getValue(xn, "EAN") : "NEDEFINOVÁN";
            lbDescription.Text = conf.getValue(xn, "STEXT");

            // Negative values count as 0, meaning the item needs no serial or batch number.
            typVC = Math.Max(0, conf.getValueInt(xn, "TYPVC"));
            llSNcapt.Text = typVC == 2 ? "Šarže" : (typVC > 0 ? "V.č." : "");
            // A number from the server replaces the one decoded from the scanned code.
            if (conf.getValue(xn, "EVCISLO") != "")
                serial = conf.getValue(xn, "EVCISLO");
            long lexp = conf.getValueLong(xn, "EXPIRY");
            // The server's expiry is used only when the code gave none, and only within the range
            // a DateTime can hold.
            if (lexp > 0 && lexp < DateTime.MaxValue.Ticks && exp == DateTime.MaxValue)
                exp = new DateTime(lexp);
            lbBatch.Text = serial + (exp != DateTime.MaxValue ? " " + exp.ToString("d.M.yyyy") : "");
            if (typVC > 0 && serial != "" && conf.getValue(xn, "STAVVC") != "")
                lbBatch.Text += " (" + conf.getValueDoubleFormat(xn, "STAVVC", false, 3) + ")";

            int typKarty = conf.getValueInt(xn, "TYP");
            llTypKarty.Text = typKarty > 0 && typKarty < conf.typZasoby.Length ? conf.typZasoby[typKarty] : "";
            // Available stock is shown when the server sends it, else the total stock.
            llStock.Text = conf.getValueDoubleFormat(xn, xn.Attributes["STAVZDOSTUPNE"] != null ? "STAVZDOSTUPNE" : "STAVZ", false, 3);
            lbMJ.Text = conf.getValue(xn, "MJ");
            double pkg = conf.getValueDouble(xn, "PACKAGESIZE");
            // Shown only for a real package size other than 1, as in "bal. 12 ks". It is also what
            // lets llBal_Click toggle package mode.
            llBal.Text = !double.IsNaN(pkg) && pkg != 1 ? "bal. " + conf.formatNumber(pkg, false, 3) + " " + conf.getValue(xn, "PACKAGEMJ") : "";
            qtyMode = false;

            price = conf.getValueDouble(xn, "CENA");
            if (double.IsNaN(price)) price = 0;
            priceInclVAT = conf.getValueBool(xn, "CENASDPH");
            levelVAT = Math.Max(0, conf.getValueInt(xn, "CENADPH"));
            percentVAT = conf.getValueDouble(xn, "PERCENTVAT");
            // Without a percentage from the server, the rate comes from the VAT table. For
            // example, a table value of 0.21 gives 21.
            if ((double.IsNaN(percentVAT) || percentVAT == 0) && levelVAT < conf.dph.Length)
                percentVAT = conf.dph[levelVAT] * 100;
            discount = conf.getValueDouble(xn, "DISCOUNT");
            if (double.IsNaN(discount)) discount = 0;
            maxSleva = conf.getValueDouble(xn, "MAXSLEVA");
            // Without a limit from the server, any discount up to 100 % is allowed.
            if (double.IsNaN(maxSleva)) maxSleva = 100;
            isIndividual = conf.getValueBool(xn, "ISINDIVIDUAL");
            vnakup = conf.getValueDouble(xn, "VNAKUP");
            lbCaptVAT.Text = conf.getValue(xn, "INFORATEVAT");
            llCenaIDS.Text = conf.getValue(xn, "CENAIDS");
            showPrices();

            lbEvid.Text = conf.getValueDoubleFormat(xn, "STAVZ", false, 3);
            // The Tag holds the counted quantity as a boxed double. sendItem casts it back, so it
            // must always be a double, which num guarantees.
            lbSkut.Tag = num(conf.getValueDouble(xn, "CONTAINED"));
            lbSkut.Text = conf.formatNumber((double)lbSkut.Tag, false, 3);

            // Treated as weighed when the unit is kg or the scanned code carried a net weight.
            isWeight = lbMJ.Text.ToLower() == "kg" || (info != null && info.nettoSpec);
            btnVaha.Visible = isWeight && typ != -1 && (sci != null || conf.enabledScales != "");
            btnReset.Visible = typ == 10;

            if (typ == -1)
            {
                tbEAN.SelectAll();
                tbEAN.Focus();
                return;
            }

            if (isList())
            {
                // Matches the scan against the document's lines; see findLine for which line wins.
                actualItem = findLine(itemID, serial);
                if (actualItem == null)
                {
                    // An item outside the order is refused unless extra items are allowed, and
                    // then confirmed unless they go in without asking.
                    if (!conf.Navic)
                    {
                        itemNotFound("Položka není na dokladu!");
                        return;
                    }
                    if (!conf.NavicBez)
                    {
                        FrmDialog fd = new FrmDialog(conf, "Položka navíc", "Položka není na dokladu. Vložit ji navíc?", 1);
                        DialogResult dr = fd.ShowDialog();
                        fd.Dispose();
                        if (dr != DialogResult.Yes)
                        {
                            newItem();
                            return;
                        }
                    }
                }
                pnlQueue.Visible = false;
            }
            else
                actualItem = null;

            pnlInsert.Visible = true;
            lbNacitam.Visible = false;
            // TextChanged is raised by hand so the box colour is valid before the automatic insert
            // below reads it.
            tbNumber.Text = qty.ToString();
            tbNumber_TextChanged(tbNumber, null);
            showLeft();
            tbNumber.SelectAll();
            tbNumber.Focus();

            // Automatic insert is skipped when the item needs a serial or batch that the scan did
            // not supply, so FrmSerial is not opened unasked, and when the quantity is invalid.
            if (cbAutoInsert.Checked && (typVC == 0 || serial != "") && tbNumber.BackColor != Color.LightCoral)
                insertItem();
        }

        private void showLeft()
        {
            if (actualItem != null && actualItem.RADid != -1)
                lbLeft.Text = "zb. " + conf.formatNumber(actualItem.quantityFinal - actualItem.quantity, false, 3);
            else if (typ == 10)
                lbLeft.Text = lbSkut.Text;
            else
                lbLeft.Text = "";
        }

        private double priceBez()
        {
            // For example, 121 including VAT at 21 % gives 100 without VAT. priceS does the
            // reverse.
            return priceInclVAT ? price / (1 + percentVAT / 100) : price;
        }

        private double priceS()
        {
            return priceInclVAT ? price : price * (1 + percentVAT / 100);
        }

        private void showPrices()
        {
            lbPrice.Text = conf.formatNumber(priceBez(), true, 2);
            lbPriceVAT.Text = conf.formatNumber(priceS(), true, 2);
            llDiscount.Text = conf.formatNumber(discount, false, 2) + "%";
            // The discount stays visible when it is 0 only if it can be edited, so the user has
            // something to tap.
            llDiscount.Visible = lbDiscCapt.Visible = discount != 0 || canEditDiscount();
        }

        private bool canEditPrice()
        {
            if (xn == null || typ == -1)
                return false;
            // Receipt types follow conf.CenyPrijem and issue types follow conf.CenyVydej. All
            // other types never allow a price change.
            if (conf.isIN(typ, "1,6,8"))
                return conf.CenyPrijem;
            if (conf.isIN(typ, "0,2,3,7,11,13"))
                return conf.CenyVydej;
            return false;
        }

        private bool canEditDiscount()
        {
            return xn != null && conf.SlevyVydej && conf.isIN(typ, "0,2,3,7,11,13") && !(conf.noSlevaInd && isIndividual);
        }

        private DATitem findLine(int id, string ser)
        {
            DATitem found = null;
            foreach (DATitem it in items.Values)
            {
                // A serial filters only when both the scan and the line carry one. A line without
                // a serial matches any number.
                if (it.id != id || (ser != "" && it.serial != "" && it.serial != ser))
                    continue;
                // The first line still missing something wins, else the first line of the item.
                if (!it.enough && !it.hidden)
                    return it;
                if (found == null)
                    found = it;
            }
            return found;
        }

        #endregion

        #region Quantity and insert

        private double getQty()
        {
            // Dots are turned into commas before parsing, so both separators are accepted.
            double q = double.Parse(tbNumber.Text.Replace('.', ','));
            // Mono's cs-CZ reads an empty text as NaN: refused like text that doesn't parse.
            if (double.IsNaN(q))
                throw new FormatException();
            if (qtyMode)
            {
                double pkg = conf.getValueDouble(xn, "PACKAGESIZE");
                // In package mode the text counts packages. For example, 2 with PACKAGESIZE 12
                // gives 24 base units.
                if (!double.IsNaN(pkg)) q *= pkg;
            }
            return q;
        }

        private void tbNumber_TextChanged(object sender, EventArgs e)
        {
            // "00" and ";" at the start stand for a minus from a numeric keypad, "q" is dropped.
            if (tbNumber.Text.StartsWith("00"))
            {
                // For example, "005" becomes "-5". Each of these assignments raises this handler
                // again, and the second pass validates the corrected text.
                tbNumber.Text = "-" + tbNumber.Text.Substring(2);
                tbNumber.SelectionStart = tbNumber.Text.Length;
            }
            if (tbNumber.Text.StartsWith(";"))
            {
                tbNumber.Text = "-" + tbNumber.Text.Substring(1);
                tbNumber.SelectionStart = tbNumber.Text.Length;
            }
            if (tbNumber.Text.ToLower().StartsWith("q"))
                tbNumber.Text = tbNumber.Text.Substring(1);
            try
            {
                double q = getQty();
                // Only the stock-take accepts 0 (a count of nothing). Anything beyond ±99999 is
                // taken as a misread.
                if (Math.Abs(q) > 99999 || (q == 0 && typ != 10))
                    throw new Exception();
                // Without an unlimited overrun the line may not go over its limit.
                if (actualItem != null && actualItem.RADid != -1 && !vratka && actualItem.quantity + q > actualItem.maxLimit)
                    throw new Exception();
                tbNumber.BackColor = Color.LightGreen;
            }
            catch
            {
                tbNumber.BackColor = Color.LightCoral;
            }
        }

        private void tbNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
                return;
            e.Handled = true;
            insertItem();
        }

        private void tbNumber_KeyDown(object sender, KeyEventArgs e)
        {
            // conf.altEnter names a hardware key that acts as Enter.
            if (e.KeyCode.ToString() == conf.altEnter)
                tbNumber_KeyPress(sender, new KeyPressEventArgs('\r'));
        }

        private void tbNumber_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape drops the item without inserting it.
            if (e.KeyCode == Keys.Escape)
                newItem();
        }

        private void tbNumber_GotFocus(object sender, EventArgs e)
        {
            conf.lastFocused = sender;
            tbNumber.SelectAll();
        }

        private void tbNumber_LostFocus(object sender, EventArgs e)
        {
            // An emptied box falls back to 1, and the assignment revalidates it through
            // TextChanged.
            if (tbNumber.Text == "")
                tbNumber.Text = "1";
        }

        private void cbAutoInsert_CheckStateChanged(object sender, EventArgs e)
        {
            // Remembered in the configuration, so the next form starts with the same choice.
            conf.autoMark = cbAutoInsert.Checked;
            if (!pnlInsert.Visible)
                tbEAN.Focus();
        }

        /// <summary>
        /// Checks the quantity against the document's rules, asks for serial or batch numbers and
        /// sends the line (or one line per number) with ADDITEM.
        /// </summary>
        private void insertItem()
        {
            if (xn == null || typ == -1)
                return;
            if (tbNumber.BackColor == Color.LightCoral)
            {
                conf.notifyChyba(this, Color.LightCoral);
                tbNumber.SelectAll();
                tbNumber.Focus();
                return;
            }
            // Can be parsed safely because a red box has already been refused above.
            double qty = getQty();
            if (vratka)
                qty = -qty;

            // Only positive issues of cards of TYP 1 are checked, and only when issuing below zero
            // is not allowed. A NaN stock skips the check.
            if (qty > 0 && conf.isIN(typ, "0,2,5,7,11") && !conf.VydejDoZaporu && conf.getValueInt(xn, "TYP") == 1)
            {
                double stav = conf.getValueDouble(xn, "STAVZDOSTUPNE");
                if (!double.IsNaN(stav) && qty > stav)
                {
                    ask("Nedostatek zboží", "Na skladě je jen " + conf.formatNumber(stav, false, 3) + " " + lbMJ.Text + ". Výdej do záporu není povolen.", 2);
                    focusEntry();
                    return;
                }
            }
            if (conf.warnVNakup && !double.IsNaN(vnakup) && conf.isIN(typ, "0,2,7,11,13"))
            {
                // The net price after discount is compared. For example, a price of 100 with 10 %
                // discount is 90, which is below a purchase price of 95 and needs confirmation.
                if (priceBez() * (1 - discount / 100) < vnakup && !ask("Cena pod nákupní", "Prodejní cena je nižší než nákupní. Pokračovat?", 1))
                    return;
            }
            // This warns about exceeding the required quantity even where the limit allows an
            // overrun.
            if (conf.upozornitPrekroceni && actualItem != null && actualItem.RADid != -1 && actualItem.quantity + qty > actualItem.quantityFinal)
            {
                if (!ask("Překročení", "Množství překračuje požadované " + conf.formatNumber(actualItem.quantityFinal, false, 3) + ". Pokračovat?", 1))
                    return;
            }

            bool ok;
            if (typVC > 0 && !(typ == 10 && conf.invNoEVC))
            {
                // 0 into the store, 1 out of it, 2 a check; a return turns the way round.
                int direction = conf.isIN(typ, "9,15,17,19") ? 2 : (conf.isIN(typ, "1,4,6,8,10,14") != vratka ? 0 : 1);
                string desired = actualItem != null && actualItem.serial != null ? actualItem.serial : "";
                FrmSerial fs = new FrmSerial(itemID, typVC, qty, false, conf, typ, pc, direction, "", desired, serial, invListID, isWeight);
                DialogResult dr = fs.ShowDialog();
                List<FrmSerial.line> lns = fs.serials;
                fs.Dispose();
                // A cancelled dialog, or one with no numbers, keeps the item open for another try.
                if (dr != DialogResult.OK || lns.Count == 0)
                {
                    tbNumber.SelectAll();
                    tbNumber.Focus();
                    return;
                }
                ok = true;
                // &= evaluates sendItem for every line, so all numbers are sent even after one
                // fails. ok ends false if any failed. "NEDEF." stands for a line without a number.
                foreach (FrmSerial.line l in lns)
                    ok &= sendItem(l.mj, l.serial == "NEDEF." ? "" : l.serial, l.expirace, l.note ?? "", false);
            }
            else
                ok = sendItem(qty, serial, exp, "", false);

            if (ok)
                newItem();
            else
            {
                tbNumber.SelectAll();
                tbNumber.Focus();
            }
        }

        private bool ask(string caption, string text, int type)
        {
            FrmDialog fd = new FrmDialog(conf, caption, text, type);
            DialogResult dr = fd.ShowDialog();
            fd.Dispose();
            // Only Yes counts. Callers that show a plain notice ignore the result.
            return dr == DialogResult.Yes;
        }

        private bool sendItem(double qty, string ser, DateTime expiry, string note, bool invReset)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            d.Add("TASK", "ADDITEM");
            d.Add("TYPDOKLADU", typ.ToString());
            d.Add("ID", itemID.ToString());
            d.Add("QTY", qty.ToString());
            d.Add("SKZINVID", invListID.ToString());
            d.Add("INVRESET", invReset.ToString());
            d.Add("SERIAL", ser ?? "");
            d.Add("NOTE", note);
            d.Add("PRICE", price.ToString());
            d.Add("PRICEINCLVAT", priceInclVAT.ToString());
            d.Add("VATID", levelVAT.ToString());
            d.Add("POLID", (actualItem != null ? actualItem.POLid : -1).ToString());
            d.Add("RADID", (actualItem != null ? actualItem.RADid : -1).ToString());
            d.Add("TYPVC", typVC.ToString());
            d.Add("RELSKTYP", conf.getValueInt(xn, "TYP").ToString());
            // Expiry travels as DateTime ticks, or -1 for none, the form FrmListSerials reads
            // back.
            d.Add("EXPIRY", expiry == DateTime.MaxValue ? "-1" : expiry.Ticks.ToString());
            d.Add("ISINDIVIDUAL", isIndividual.ToString());
            d.Add("MAXSLEVA", maxSleva.ToString());
            d.Add("DISCOUNT", discount.ToString());
            if (targetStoreID != -1)
                d.Add("TARGETSTORE", targetStoreID.ToString());
            if (pnlBalik.Visible && llBalik.Text != "NEDEF.")
                d.Add("BALIK", llBalik.Text);

            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", d), true);
            bool ok = false;
            if (xd != null)
            {
                XmlNodeList xnl = xd.GetElementsByTagName("ITEM");
                // An ITEM answer decides by INSERTOK. Otherwise the general state of the response
                // decides.
                ok = xnl.Count > 0 ? conf.getValueBool(xnl[0], "INSERTOK") : pc.getState(xd);
            }
            // On failure no local total, line or package weight changes, so the screen stays
            // consistent with the server.
            if (!ok)
            {
                lbDescription.Text = "Položka nebyla vložena!";
                conf.notifyChyba(this, Color.LightCoral);
                return false;
            }

            if (typ == 10)
            {
                // Keeps the stock-take's counted total. A reset sets it to 0 instead of adding.
                lbSkut.Tag = invReset ? 0 : (double)lbSkut.Tag + qty;
                lbSkut.Text = conf.formatNumber((double)lbSkut.Tag, false, 3);
            }
            if (actualItem == null && isList())
            {
                // A line added beyond the order joins the list so that it shows as such.
                actualItem = new DATitem(itemID, 0, price, priceInclVAT, ser, discount, levelVAT, new itemInfo(), expiry, false, "", "", 1, -1, isIndividual, maxSleva);
                actualItem.RADid = -1;
                actualItem.POLid = -1;
                actualItem.ids = lbIDS.Text;
                actualItem.ean = llEAN.Text;
                actualItem.name = tbName.Text;
                actualItem.maxLimit = double.MaxValue;
                items.Add(nextKey(), actualItem);
            }
            if (actualItem != null)
            {
                actualItem.quantity += qty;
                // Recomputes enough, minReached and maxReached, so the list colours and the
                // missing count follow the new quantity.
                setLimits(actualItem);
            }
            if (pnlBalik.Visible)
            {
                balikNotEmpty = true;
                // Only weighed quantities add to the package weight; counted pieces do not.
                if (isWeight)
                    balikVaha += qty;
                lbVahaBaliku.Text = conf.formatNumber(balikVaha, false, 2);
            }
            return true;
        }

        private void newItem()
        {
            pnlInsert.Visible = false;
            pnlChange.Visible = false;
            info = null;
            qtySpec = false;
            qtyMode = false;
            serial = "";
            exp = DateTime.MaxValue;
            actualItem = null;
            // In a stock-take the reset button stays, because each shown item can be reset.
            if (typ != 10)
                btnReset.Visible = false;
            if (isList())
            {
                // The list is refiltered so that lines which just became complete leave or change
                // colour.
                applyFilter();
                pnlQueue.Visible = true;
                pnlQueue.BringToFront();
            }
            tbEAN.Text = "";
            tbEAN.BackColor = Color.LightGreen;
            tbEAN.Focus();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            if (xn == null)
                return;
            if (!ask("Nulovat", "Opravdu vynulovat napočítané množství položky " + tbName.Text + "?", 1))
                return;
            // Sends a zero quantity with INVRESET, and sendItem then sets the counted total to 0.
            sendItem(0, "", DateTime.MaxValue, "", true);
            showLeft();
            tbEAN.Focus();
        }

        #endregion

        #region Scale

        private void btnVaha_Click(object sender, EventArgs e)
        {
            btnVaha.Visible = false;
            lbNacitam.Text = "načítám z váhy...";
            lbNacitam.ForeColor = Color.Black;
            lbNacitam.Visible = true;
            // Repaints before the blocking scale read, so the "reading" text is visible while it
            // waits.
            Refresh();
            // -1000 or below marks a failed reading from either source.
            double wg = -1000;
            if (sci != null)
            {
                scale s = sci.getWeight();
                if (s.wg > -1000)
                    wg = s.wg;
            }
            else
            {
                // Without a local scale, the first scale in conf.enabledScales is asked through
                // the server.
                weight w = pc.getWeight(conf.parseInt(conf.enabledScales.Split(',')[0].Trim()), itemID);
                if (!double.IsNaN(w.netto) && w.netto > -999)
                {
                    wg = w.netto;
                    lbTara.Text = conf.formatNumber(w.tara, false, 3);
                    lbBrutto.Text = conf.formatNumber(w.brutto, false, 3);
                    // Tara and brutto take the slot of the buttons that this document does not use.
                    lbTara.Visible = lbTaraCapt.Visible = lbBrutto.Visible = lbBruttoCapt.Visible = !btnNext.Visible && !btnReset.Visible;
                }
            }
            if (wg <= -1000)
            {
                lbNacitam.Text = "Chyba vážení!";
                lbNacitam.ForeColor = Color.Red;
                Refresh();
                // Holds the error on screen for 1.5 s; this blocks the form.
                System.Threading.Thread.Sleep(1500);
            }
            else
            {
                // A weight is always in the base unit, so package mode is switched off before it
                // is entered.
                qtyMode = false;
                tbNumber.Text = wg.ToString();
            }
            lbNacitam.Visible = false;
            btnVaha.Visible = true;
            tbNumber.SelectAll();
            tbNumber.Focus();
        }

        #endregion

        #region Price and discount

        private void lbPrice_Click(object sender, EventArgs e)
        {
            startPriceEdit(tbPrice);
        }

        private void lbPriceVAT_Click(object sender, EventArgs e)
        {
            startPriceEdit(tbPriceVAT);
        }

        private void startPriceEdit(TextBox focus)
        {
            if (!canEditPrice())
                return;
            // Both boxes are filled under the guard, so the rounded values are not recomputed from
            // each other.
            priceSync = true;
            tbPrice.Text = Math.Round(priceBez(), 2).ToString();
            tbPriceVAT.Text = Math.Round(priceS(), 2).ToString();
            priceSync = false;
            tbPrice.BackColor = tbPriceVAT.BackColor = Color.LightGreen;
            tbPrice.Visible = tbPriceVAT.Visible = true;
            lbPrice.Visible = lbPriceVAT.Visible = false;
            focus.SelectAll();
            focus.Focus();
        }

        /// <summary>
        /// Both price boxes share this handler: the edited one recomputes the other by the VAT rate.
        /// </summary>
        private void tbPrice_TextChanged(object sender, EventArgs e)
        {
            if (priceSync)
                return;
            TextBox tb = (TextBox)sender;
            TextBox other = tb == tbPrice ? tbPriceVAT : tbPrice;
            try
            {
                double v = double.Parse(tb.Text.Replace('.', ','));
                if (v < 0 || double.IsNaN(v))
                    throw new Exception();
                double koef = 1 + percentVAT / 100;
                priceSync = true;
                // For example, 100 in the net box gives 121 in the other at 21 %, and 121 in the
                // VAT box gives 100.
                other.Text = Math.Round(tb == tbPrice ? v * koef : v / koef, 2).ToString();
                priceSync = false;
                tb.BackColor = other.BackColor = Color.LightGreen;
            }
            catch
            {
                // Clears the guard on failure too, otherwise later edits would stop recomputing.
                priceSync = false;
                tb.BackColor = Color.LightCoral;
            }
        }

        private void endPriceEdit(TextBox tb, bool accept)
        {
            // Returns when the boxes are already hidden. Enter hides them and moves focus, which
            // raises LostFocus, and this guard keeps that second call from doing anything.
            if (!tb.Visible)
                return;
            if (accept && tb.BackColor != Color.LightCoral)
            {
                price = double.Parse(tb.Text.Replace('.', ','));
                // The price is taken from the edited box, and the VAT flag records which box that
                // was, so price keeps its meaning.
                priceInclVAT = tb == tbPriceVAT;
            }
            tbPrice.Visible = tbPriceVAT.Visible = false;
            lbPrice.Visible = lbPriceVAT.Visible = true;
            showPrices();
        }

        private void tbPrice_KeyPress(object sender, KeyPressEventArgs e)
        {
            priceKeyPress(tbPrice, e);
        }

        private void tbPriceVAT_KeyPress(object sender, KeyPressEventArgs e)
        {
            priceKeyPress(tbPriceVAT, e);
        }

        private void priceKeyPress(TextBox tb, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
                return;
            e.Handled = true;
            if (tb.BackColor == Color.LightCoral)
            {
                conf.notifyChyba(this, Color.LightCoral);
                tb.SelectAll();
                return;
            }
            endPriceEdit(tb, true);
            focusEntry();
        }

        private void tbPrice_LostFocus(object sender, EventArgs e)
        {
            // Leaving the box also accepts the value; a red value is simply dropped.
            endPriceEdit(tbPrice, true);
        }

        private void tbPriceVAT_LostFocus(object sender, EventArgs e)
        {
            endPriceEdit(tbPriceVAT, true);
        }

        private void llDiscount_Click(object sender, EventArgs e)
        {
            if (!canEditDiscount())
                return;
            tbDiscount.Text = discount.ToString();
            tbDiscount.Visible = true;
            llDiscount.Visible = false;
            tbDiscount.SelectAll();
            tbDiscount.Focus();
        }

        /// <summary>
        /// A discount outside 0 to 100, or above the item's maximum when conf.maxSlevaEn, turns
        /// the box red and is refused.
        /// </summary>
        private void tbDiscount_TextChanged(object sender, EventArgs e)
        {
            try
            {
                double d = double.Parse(tbDiscount.Text.Replace('.', ','));
                // For example, with conf.maxSlevaEn on and a MAXSLEVA of 15, a discount of 20
                // turns the box red.
                if (double.IsNaN(d) || d < 0 || d > 100 || (conf.maxSlevaEn && d > maxSleva))
                    throw new Exception();
                tbDiscount.BackColor = Color.LightGreen;
            }
            catch
            {
                tbDiscount.BackColor = Color.LightCoral;
            }
        }

        private void tbDiscount_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
                return;
            e.Handled = true;
            if (tbDiscount.BackColor == Color.LightCoral)
            {
                conf.notifyChyba(this, Color.LightCoral);
                tbDiscount.SelectAll();
                return;
            }
            endDiscountEdit(true);
            focusEntry();
        }

        private void tbDiscount_LostFocus(object sender, EventArgs e)
        {
            // Leaving the box keeps a valid discount and drops an invalid one.
            endDiscountEdit(tbDiscount.BackColor != Color.LightCoral);
        }

        private void endDiscountEdit(bool accept)
        {
            if (!tbDiscount.Visible)
                return;
            if (accept)
                discount = double.Parse(tbDiscount.Text.Replace('.', ','));
            tbDiscount.Visible = false;
            showPrices();
        }

        private void focusEntry()
        {
            if (pnlInsert.Visible)
            {
                tbNumber.SelectAll();
                tbNumber.Focus();
            }
            else
                tbEAN.Focus();
        }

        #endregion

        #region Item links

        private void llStock_Click(object sender, EventArgs e)
        {
            // The locations come from the server only.
            if (xn == null || conf.zakazKlikSklad || pc.offline)
                return;
            FrmListLocation fl = new FrmListLocation(conf, pc, itemID, "", lbIDS.Text, llEAN.Text, tbName.Text, false, serial);
            fl.ShowDialog();
            fl.Dispose();
            focusEntry();
        }

        private void llTypKarty_Click(object sender, EventArgs e)
        {
            if (xn == null)
                return;
            FrmDetail fd = new FrmDetail(conf, pc, itemID);
            fd.ShowDialog();
            fd.Dispose();
            focusEntry();
        }

        private void llSNcapt_Click(object sender, EventArgs e)
        {
            if (xn == null || typVC == 0)
                return;
            // -1 asks for the stock outside any stock-take.
            FrmListSerials fls = new FrmListSerials(conf, pc, itemID, lbIDS.Text, llEAN.Text, tbName.Text, typVC, -1);
            fls.ShowDialog();
            fls.Dispose();
            focusEntry();
        }

        /// <summary>
        /// Switches the quantity between the base unit and the package from the scanned code.
        /// </summary>
        private void llBal_Click(object sender, EventArgs e)
        {
            if (xn == null || llBal.Text == "" || !conf.ZmenaBaleni)
                return;
            // Each tap flips between the base unit and the package unit, and the label shows the
            // current unit.
            qtyMode = !qtyMode;
            lbMJ.Text = qtyMode ? conf.getValue(xn, "PACKAGEMJ") : conf.getValue(xn, "MJ");
            // The underline marks base-unit mode and offers the switch to packages.
            llBal.Font = new Font(llBal.Font, qtyMode ? FontStyle.Bold : FontStyle.Bold | FontStyle.Underline);
            // Revalidates, because the same text now means a different quantity.
            tbNumber_TextChanged(tbNumber, null);
            focusEntry();
        }

        private void llEAN_Click(object sender, EventArgs e)
        {
            if (xn == null || !conf.ZmenaEAN)
                return;
            tbNewValue.Text = "";
            pnlChange.Visible = true;
            pnlChange.BringToFront();
            tbNewValue.Focus();
        }

        private void tbNewValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
                return;
            e.Handled = true;
            if (tbNewValue.Text == "")
                return;
            Dictionary<string, string> d = new Dictionary<string, string>();
            d.Add("TASK", "CHVALUE");
            d.Add("ID", itemID.ToString());
            d.Add("EAN", tbNewValue.Text);
            // Only a successful CHVALUE answer updates the shown EAN. A failure keeps the box open
            // for a correction.
            if (pc.getState(pc.getResponseXML(pc.convertToXml("REQUEST", d), true)))
            {
                llEAN.Text = tbNewValue.Text;
                pnlChange.Visible = false;
                focusEntry();
            }
            else
            {
                conf.notifyChyba(this, Color.LightCoral);
                tbNewValue.SelectAll();
            }
        }

        private void tbNewValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == conf.altEnter)
                tbNewValue_KeyPress(sender, new KeyPressEventArgs('\r'));
        }

        private void btnStorno_Click(object sender, EventArgs e)
        {
            pnlChange.Visible = false;
            focusEntry();
        }

        #endregion

        #region List of the document's lines

        private void createList()
        {
            // Rows are 28 px, plus 14 with prices and plus 14 with notes. For example, a 200 px
            // list with both gives 200 / 56 = 3 rows.
            int height = 28 + (prices ? 14 : 0) + (conf.poznList ? 14 : 0);
            lines = pnlList.Height / height;
            lbListQty = new Label[lines];
            lbListQtyFinal = new Label[lines];
            lbListSerial = new Label[lines];
            lbListUnitPrice = new Label[lines];
            lbListPrice = new Label[lines];
            lbListPriceVAT = new Label[lines];
            lbListDiscount = new Label[lines];
            lbListPozn = new Label[lines];
            llListNazev = new LinkLabel[lines];
            cbListHide = new CheckBox[lines];
            Font f = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
            for (int i = 0; i < lines; i++)
            {
                Panel p = new Panel();
                p.BackColor = i % 2 == 0 ? Color.White : Color.Gainsboro;
                p.Bounds = new Rectangle(0, height * i, 213, height);

                llListNazev[i] = new LinkLabel();
                llListNazev[i].Font = f;
                llListNazev[i].Bounds = new Rectangle(0, 0, 195, 14);
                llListNazev[i].Click += new EventHandler(llListNazev_Click);
                p.Controls.Add(llListNazev[i]);

                cbListHide[i] = new CheckBox();
                cbListHide[i].Bounds = new Rectangle(197, 0, 16, 14);
                cbListHide[i].Click += new EventHandler(cbListHide_Click);
                p.Controls.Add(cbListHide[i]);

                lbListQty[i] = newListLabel(p, f, 0, 14, 65, ContentAlignment.TopRight);
                lbListQtyFinal[i] = newListLabel(p, f, 65, 14, 80, ContentAlignment.TopLeft);
                lbListSerial[i] = newListLabel(p, f, 145, 14, 68, ContentAlignment.TopRight);
                int y = 28;
                if (prices)
                {
                    lbListUnitPrice[i] = newListLabel(p, f, 0, y, 70, ContentAlignment.TopRight);
                    lbListDiscount[i] = newListLabel(p, f, 75, y, 50, ContentAlignment.TopRight);
                    lbListPrice[i] = newListLabel(p, f, 125, y, 70, ContentAlignment.TopRight);
                    lbListPriceVAT[i] = newListLabel(p, new Font("Tahoma", 8 * conf.fontRatio, FontStyle.Regular), 195, y, 18, ContentAlignment.TopLeft);
                    y += 14;
                }
                if (conf.poznList)
                    lbListPozn[i] = newListLabel(p, new Font("Tahoma", 8 * conf.fontRatio, FontStyle.Regular), 0, y, 213, ContentAlignment.TopLeft);
                // Rows are laid out in unscaled units and then scaled as a whole.
                p.Scale(conf.ratio);
                pnlList.Controls.Add(p);
            }
            // A page jump moves one row less than a full page, so one row stays visible across the
            // jump.
            tbList.LargeChange = Math.Max(1, lines - 1);
        }

        private Label newListLabel(Panel p, Font f, int x, int y, int w, ContentAlignment align)
        {
            Label l = new Label();
            l.Font = f;
            l.Bounds = new Rectangle(x, y, w, 14);
            l.TextAlign = align;
            p.Controls.Add(l);
            return l;
        }

        private int nextKey()
        {
            int k = 0;
            // One more than the largest key, or 0 for an empty list. For example, keys 0, 1 and 2
            // give 3.
            foreach (int key in items.Keys)
                if (key >= k) k = key + 1;
            return k;
        }

        /// <summary>
        /// Reads the lines of the order or document being fulfilled: QTY entered so far, QTYFINAL
        /// required, QTYMIN the least that counts as complete; RADID -1 is a line added beyond it.
        /// </summary>
        private void loadList()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            d.Add("TASK", "LISTSLIP");
            d.Add("TYPDOKLADU", typ.ToString());
            d.Add("TYPPRODEJE", "-1");
            d.Add("DOKLADID", "-1");
            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", d), true);
            if (xd == null)
                return;
            // Cleared only after an answer has arrived, so a failed request keeps the old lines.
            items.Clear();
            int key = 0;
            foreach (XmlNode n in xd.GetElementsByTagName("ITEM"))
            {
                DATitem it = new DATitem();
                it.id = conf.getValueInt(n, "ID");
                it.RADid = conf.getValueInt(n, "RADID");
                it.POLid = conf.getValueInt(n, "POLID");
                it.ids = conf.getValue(n, "IDS");
                it.ean = conf.getValue(n, "EAN");
                it.name = conf.getValue(n, "NAZEV");
                it.note = conf.getValue(n, "POZN");
                it.serial = conf.getValue(n, "SERIAL");
                it.typVC = conf.getValueInt(n, "TYPVC");
                it.quantity = num(conf.getValueDouble(n, "QTY"));
                it.quantityFinal = num(conf.getValueDouble(n, "QTYFINAL"));
                // Kept as NaN when missing, unlike the other numbers, so setLimits can tell that
                // no minimum was sent.
                it.minLimit = conf.getValueDouble(n, "QTYMIN");
                it.price = num(conf.getValueDouble(n, "PRICE"));
                it.priceFinal = num(conf.getValueDouble(n, "PRICEFINAL"));
                it.inclVAT = conf.getValueBool(n, "PRICEINCLVAT");
                it.discount = num(conf.getValueDouble(n, "DISCOUNT"));
                it.hidden = conf.getValueBool(n, "HIDDEN");
                it.expirace = DateTime.MaxValue;
                setLimits(it);
                items.Add(key++, it);
            }
            applyFilter();
        }

        private static double num(double v)
        {
            return double.IsNaN(v) ? 0 : v;
        }

        /// <summary>
        /// The upper limit is the required quantity, raised by conf.PrekroceniLimit percent when
        /// an overrun is allowed and without limit when it is unlimited. Without QTYMIN the line
        /// counts as complete at conf.ChybejiciProcenta percent missing.
        /// </summary>
        private void setLimits(DATitem it)
        {
            // For example, quantityFinal 10 with an overrun limit of 20 gives maxLimit 12. Without
            // QTYMIN and with ChybejiciProcenta 10, the minimum is 9. A quantity of 9 is then
            // minReached but not enough.
            if (it.RADid == -1 || conf.PrekroceniNeomezene)
                it.maxLimit = double.MaxValue;
            else if (conf.Prekroceni)
                it.maxLimit = it.quantityFinal * (1 + conf.PrekroceniLimit / 100);
            else
                it.maxLimit = it.quantityFinal;
            double min = double.IsNaN(it.minLimit) || it.minLimit < 0 ? it.quantityFinal * (1 - conf.ChybejiciProcenta / 100) : it.minLimit;
            // Lines added beyond the order are never enough but always minReached, so they never
            // count as missing.
            it.enough = it.RADid != -1 && it.quantity >= it.quantityFinal;
            it.minReached = it.RADid == -1 || it.quantity >= min;
            it.maxReached = it.quantity >= it.maxLimit;
            it.canBeAdded = !it.maxReached;
        }

        private bool filter(DATitem it)
        {
            // Hidden plus enough shows everything. Hidden alone shows only hidden lines. Enough
            // shows complete lines, plus extra lines when showAdd. The default shows open order
            // lines and drops those at their minimum unless showMinReached.
            if (showHidden && showEnough)
                return true;
            if (showHidden)
                return it.hidden;
            if (it.hidden)
                return false;
            if (showEnough)
                return it.enough || (showAdd && it.RADid == -1);
            return !it.enough && it.RADid != -1 && (showMinReached || !it.minReached);
        }

        private void applyFilter()
        {
            if (lines == 0)
                return;
            itemsFiltered.Clear();
            foreach (KeyValuePair<int, DATitem> kv in items)
            {
                if (filter(kv.Value))
                    itemsFiltered.Add(kv.Key, kv.Value);
            }
            if (itemsFiltered.Count > lines)
            {
                // Keeps the previous scroll position where it still fits. For example, 10 filtered
                // lines and 4 rows give Maximum 6, and a lastfrom of 8 is clamped to 6, which is
                // Value 0.
                int from = Math.Min(lastfrom, itemsFiltered.Count - lines);
                tbList.Visible = true;
                tbList.Maximum = itemsFiltered.Count - lines;
                // Value is set before the list is drawn, so the handler does not draw a stale
                // offset.
                tbList.Tag = "";
                tbList.Value = tbList.Maximum - from;
                tbList.Tag = null;
                showList(from);
            }
            else
            {
                tbList.Visible = false;
                showList(0);
            }
        }

        private void showList(int from)
        {
            // Remembered so the next applyFilter, after an insert or hide, keeps the same
            // position.
            lastfrom = from;
            int row = 0;
            int count = 0;
            foreach (KeyValuePair<int, DATitem> kv in itemsFiltered)
            {
                if (count++ < from)
                    continue;
                if (row >= lines)
                    break;
                fillRow(row++, kv.Key, kv.Value);
            }
            for (; row < lines; row++)
                fillRow(row, -1, null);
        }

        private void fillRow(int row, int key, DATitem it)
        {
            Control p = llListNazev[row].Parent;
            // Unused rows hide their whole panel, and their Tags are cleared so clicks on them are
            // ignored.
            p.Visible = it != null;
            if (it == null)
            {
                llListNazev[row].Tag = cbListHide[row].Tag = null;
                return;
            }
            Color back = row % 2 == 0 ? Color.White : Color.Gainsboro;
            // Both Tags hold the key in items. itemsFiltered uses the same keys.
            llListNazev[row].Tag = cbListHide[row].Tag = key;
            llListNazev[row].Text = it.name;
            cbListHide[row].Checked = it.hidden;
            lbListQty[row].Text = conf.formatNumber(it.quantity, false, 3) + "×";
            if (it.RADid == -1)
            {
                lbListQty[row].BackColor = Color.Khaki;
                lbListQtyFinal[row].Text = "navíc";
            }
            else
            {
                // Green means complete, yellow means at least the minimum, and the plain
                // background means still missing.
                lbListQty[row].BackColor = it.enough ? Color.LightGreen : (it.minReached ? Color.Yellow : back);
                double left = it.quantityFinal - it.quantity;
                lbListQtyFinal[row].Text = "/" + conf.formatNumber(it.quantityFinal, false, 3) + (left > 0 ? " zb. " + conf.formatNumber(left, false, 3) : "");
            }
            lbListQtyFinal[row].BackColor = lbListQty[row].BackColor;
            lbListSerial[row].Text = it.serial != null && it.serial != "" ? "#" + it.serial : "";
            if (prices)
            {
                lbListUnitPrice[row].Text = conf.formatNumber(it.price, true, 2);
                lbListDiscount[row].Text = it.discount != 0 ? conf.formatNumber(it.discount, false, 0) + "%" : "";
                // For example, a price of 50 × 3 with 10 % discount shows 135.
                lbListPrice[row].Text = conf.formatNumber(it.price * it.quantity * (1 - it.discount / 100), true, 2);
                lbListPriceVAT[row].Text = it.inclVAT ? "vč." : "bez";
            }
            if (conf.poznList)
                lbListPozn[row].Text = it.note;
        }

        private void llListNazev_Click(object sender, EventArgs e)
        {
            if (((LinkLabel)sender).Tag == null)
                return;
            DATitem it = itemsFiltered[(int)((LinkLabel)sender).Tag];
            Dictionary<string, string> d = askItem();
            d.Add("ID", it.id.ToString());
            // RADID and POLID make the server answer for that exact line.
            d.Add("RADID", it.RADid.ToString());
            d.Add("POLID", it.POLid.ToString());
            if (it.serial != null && it.serial != "")
                d.Add("SERIAL", it.serial);
            XmlNodeList xnl = requestItem(d);
            if (xnl == null)
                return;
            if (xnl.Count == 0)
            {
                itemNotFound();
                return;
            }
            info = null;
            qtySpec = false;
            serial = "";
            exp = DateTime.MaxValue;
            double left = it.quantityFinal - it.quantity;
            // Proposes the quantity still missing on the line, or 1 for an extra line or a line
            // already full.
            showItem(xnl[0], left > 0 && it.RADid != -1 ? left : 1);
            // The picked line is the one filled, not the first open line of the item.
            if (pnlInsert.Visible)
            {
                actualItem = it;
                showLeft();
                // Revalidates against the picked line's limit, which can differ from the line
                // findLine chose.
                tbNumber_TextChanged(tbNumber, null);
            }
        }

        private void cbListHide_Click(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            if (cb.Tag == null)
                return;
            // Only the local flag changes; no request is sent.
            items[(int)cb.Tag].hidden = cb.Checked;
            applyFilter();
        }

        private void tbList_ValueChanged_1(object sender, EventArgs e)
        {
            if (!tbList.Visible || tbList.Tag != null)
                return;
            // The top position is Maximum, so the distance from the top is the first line shown.
            showList(tbList.Maximum - tbList.Value);
        }

        private void setFilter(Button active, bool hidden, bool enough, bool add, bool minReached)
        {
            showHidden = hidden;
            showEnough = enough;
            showAdd = add;
            showMinReached = minReached;
            foreach (Button b in new Button[] { btnAktual, btnHidden, btnVykryte, btnAll })
                b.Font = new Font("Tahoma", 9 * conf.fontRatio, b == active ? FontStyle.Bold : FontStyle.Regular);
            // A new filter always starts at the top of the list.
            lastfrom = 0;
            applyFilter();
        }

        private void btnAktual_Click(object sender, EventArgs e)
        {
            setFilter(btnAktual, false, false, false, !conf.hidePartial);
        }

        private void btnHidden_Click(object sender, EventArgs e)
        {
            setFilter(btnHidden, true, false, false, false);
        }

        private void btnVykryte_Click(object sender, EventArgs e)
        {
            setFilter(btnVykryte, false, true, true, true);
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            setFilter(btnAll, true, true, true, true);
        }

        #endregion

        #region Packages

        /// <summary>
        /// Puts the whole content of a prepared package or crate into the document.
        /// </summary>
        private void insertBalik(string cislo)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            d.Add("TASK", "BALIK");
            d.Add("ACTION", "ASK");
            d.Add("CISLO", cislo);
            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", d), true);
            if (xd == null)
                return;
            XmlNodeList xnl = xd.GetElementsByTagName("BALIK");
            if (xnl.Count == 0)
            {
                itemNotFound("Balík nenalezen nebo je již vložen!");
                return;
            }
            if (!conf.getValueBool(xnl[0], "MOZNO"))
            {
                itemNotFound("Obsah balíku nelze vložit!");
                return;
            }
            // The same dictionary is reused for the insert. The number is sent as CISLOINSERT
            // without a leading '#'.
            d["ACTION"] = "INSERT";
            d.Remove("CISLO");
            d.Add("CISLOINSERT", cislo.TrimStart('#'));
            if (!pc.getState(pc.getResponseXML(pc.convertToXml("REQUEST", d), true)))
            {
                itemNotFound();
                return;
            }
            clearItem();
            tbName.Text = "Balík " + cislo.TrimStart('#');
            // POCET comes from the ASK answer, because the INSERT answer is only checked for
            // success.
            lbDescription.Text = "Vloženo položek: " + conf.getValue(xnl[0], "POCET");
            newItem();
        }

        private void cbPlneBaliky_CheckStateChanged(object sender, EventArgs e)
        {
            tbEAN.BackColor = cbPlneBaliky.Checked ? Color.Khaki : Color.LightGreen;
            tbEAN.Focus();
        }

        private void llBalik_Click(object sender, EventArgs e)
        {
            tbBalik.Text = "";
            tbBalik.Visible = true;
            llBalik.Visible = false;
            tbBalik.Focus();
        }

        private void tbBalik_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
                return;
            e.Handled = true;
            string cislo = tbBalik.Text.Trim().TrimStart('#');
            // Entering the current number again changes nothing. A different number first closes
            // the current package, and if that is refused the edit box stays open.
            if (cislo != "" && cislo != llBalik.Text)
            {
                if (!closeBalik())
                    return;
                setBalik(cislo);
            }
            tbBalik.Visible = false;
            llBalik.Visible = true;
            focusEntry();
        }

        private void tbBalik_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == conf.altEnter)
                tbBalik_KeyPress(sender, new KeyPressEventArgs('\r'));
        }

        private void setBalik(string cislo)
        {
            llBalik.Text = cislo;
            balikNotEmpty = false;
            balikVaha = 0;
            lbVahaBaliku.Text = "";
        }

        /// <summary>
        /// A package with items gets its weight (FrmBalik) and is closed on the server.
        /// </summary>
        private bool closeBalik()
        {
            // An empty or undefined package needs no closing.
            if (!balikNotEmpty || llBalik.Text == "NEDEF.")
                return true;
            FrmBalik fb = new FrmBalik(conf, pc, llBalik.Text, balikVaha, balikVaha);
            DialogResult dr = fb.ShowDialog();
            double w = fb.weight;
            fb.Dispose();
            if (dr != DialogResult.OK)
                return false;
            Dictionary<string, string> d = new Dictionary<string, string>();
            d.Add("TASK", "BALIK");
            d.Add("ACTION", "CLOSE");
            d.Add("CISLO", llBalik.Text);
            d.Add("WEIGHT", w.ToString());
            if (!pc.getState(pc.getResponseXML(pc.convertToXml("REQUEST", d), true)))
            {
                conf.notifyChyba(this, Color.LightCoral);
                return false;
            }
            // After closing, no package is current until a new number is set.
            setBalik("NEDEF.");
            return true;
        }

        private void btnNovy_Click(object sender, EventArgs e)
        {
            if (!closeBalik())
                return;
            // With automatic numbering, the server hands out the next number. If that fails, the
            // manual entry opens as it would without it.
            if (conf.balAutoNumber)
            {
                Dictionary<string, string> d = new Dictionary<string, string>();
                d.Add("TASK", "BALIK");
                d.Add("ACTION", "NEW");
                XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", d), true);
                if (xd != null && xd.GetElementsByTagName("BALIK").Count > 0)
                {
                    setBalik(conf.getValue(xd.GetElementsByTagName("BALIK")[0], "CISLO"));
                    focusEntry();
                    return;
                }
            }
            llBalik_Click(sender, e);
        }

        #endregion

        #region Buttons

        private void tbEAN_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == conf.altEnter)
                tbEAN_KeyPress(sender, new KeyPressEventArgs('\r'));
        }

        private void tbEAN_GotFocus(object sender, EventArgs e)
        {
            conf.lastFocused = sender;
            tbEAN.SelectAll();
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            fch = new FrmChoose(conf, pc, typ == 10 ? "INV" : "SKZ", null, null, typ, invListID);
            DialogResult dr = fch.ShowDialog();
            string id = fch.id;
            string ser = fch.serial;
            fch.Dispose();
            fch = null;
            if (dr != DialogResult.OK)
            {
                tbEAN.SelectAll();
                tbEAN.Focus();
                return;
            }
            info = null;
            qtySpec = false;
            exp = DateTime.MaxValue;
            serial = ser ?? "";
            Dictionary<string, string> d = askItem();
            d.Add("ID", id);
            if (serial != "")
                d.Add("SERIAL", serial);
            XmlNodeList xnl = requestItem(d);
            if (xnl == null)
                return;
            if (xnl.Count == 0)
                itemNotFound();
            else
                showItem(xnl[0], 1);
        }

        private void btnKeyb_Click(object sender, EventArgs e)
        {
            // On NT-based Windows, the touch keyboard is started, with the on-screen keyboard as
            // the fallback. Other systems use conf.showKeyb.
            if (Environment.OSVersion.ToString().Contains("NT"))
            {
                try
                {
                    System.Diagnostics.Process.Start(@"C:\Program Files\Common Files\Microsoft Shared\ink\TabTip.exe", null);
                }
                catch
                {
                    try
                    {
                        System.Diagnostics.Process.Start(@"c:\WINDOWS\system32\osk.exe", null);
                    }
                    catch { }
                }
                return;
            }
            conf.showKeyb();
            try
            {
                ((TextBox)conf.lastFocused).Focus();
            }
            catch { }
        }

        /// <summary>
        /// The lines entered so far, where some can be removed.
        /// </summary>
        private void btnAdvanced_Click(object sender, EventArgs e)
        {
            FrmList fl = new FrmList(conf, pc, typ, -1, -1);
            // Reloads only if lines were deleted, so quantities on the list match the server.
            if (fl.ShowDialog() == DialogResult.OK && fl.hasDeleted && isList())
                loadList();
            fl.Dispose();
            focusEntry();
        }

        private void btnVrat_Click(object sender, EventArgs e)
        {
            vratka = !vratka;
            setCaption();
            btnVrat.BackColor = vratka ? Color.LightCoral : Color.Yellow;
            // Revalidates, because the limit check does not apply to returns.
            tbNumber_TextChanged(tbNumber, null);
            focusEntry();
        }

        /// <summary>
        /// Before the summary: the current package is closed, and an incomplete document is
        /// refused unless missing items are allowed (then confirmed when conf.ChybejiciNabizet).
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (pnlBalik.Visible)
            {
                // A packing list with a mandatory package cannot finish before a package has been
                // set or filled.
                if (conf.balikPovinny && llBalik.Text == "NEDEF." && !balikNotEmpty && typ == 15)
                {
                    ask("Balík", "Není zadán balík.", 2);
                    return;
                }
                if (!closeBalik())
                    return;
            }
            if (isList())
            {
                int missing = 0;
                // Counts lines that are not hidden and have not reached their minimum. Extra lines
                // never count.
                foreach (DATitem it in items.Values)
                    if (!it.hidden && !it.minReached)
                        missing++;
                if (missing > 0)
                {
                    if (!conf.ChybejiciOK)
                    {
                        ask("Nekompletní doklad", "Chybí " + missing + " položek, doklad nelze dokončit.", 2);
                        // After refusing, the list switches to the open lines so the missing ones
                        // are in view.
                        btnAktual_Click(null, null);
                        return;
                    }
                    if (conf.ChybejiciNabizet && !ask("Nekompletní doklad", "Chybí " + missing + " položek. Pokračovat?", 1))
                    {
                        btnAktual_Click(null, null);
                        return;
                    }
                }
            }
            frmSumm = new FrmSlipSummary(conf, pc, typ, table);
            DialogResult dr = frmSumm.ShowDialog();
            bool deleted = frmSumm.hasDeleted;
            frmSumm.Dispose();
            frmSumm = null;
            if (dr == DialogResult.OK)
            {
                // A finished summary closes this form with OK as well.
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            if (deleted && isList())
                loadList();
            focusEntry();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Leaving a document asks for confirmation; the goods check and the stock-take close
            // without asking.
            if (typ != -1 && typ != 10 && !ask("Ukončit", "Opravdu opustit doklad bez dokončení?", 1))
                return;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void label1_Click(object sender, EventArgs e)
        {
            FrmDialog fd = new FrmDialog(conf, conf.version, conf.server);
            fd.ShowDialog();
            fd.Dispose();
        }

        #endregion
    }
}
