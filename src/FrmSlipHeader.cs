/*
 * Runs the header step of building a document: the constructor shows or hides panels, checkboxes
 * and buttons by document type, loads stores where the type needs them, and builds a shared
 * chooser. Enter in tbText sends the typed or scanned text to one lookup method picked by
 * dokladType. Each lookup sends a key/value request through pc and, on a match, passes the first
 * returned node to getCustomerDetails. That method fills the labels and the shared fields
 * (partner, job, document, delivery address, currency); with no match, itemNotFound resets them
 * through clear. btnNext_Click checks those fields, may first create the partner through the ARES
 * request, and then sends a CREATE request and opens FrmPriceChecker, or FrmPokladna for type 18.
 * After a successful run the form clears itself for the next document when conf.cyclic is set, and
 * closes otherwise.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace WelviVio
{
    public partial class FrmSlipHeader : Form
    {
        Configuration conf;
        phCommSync pc;

        /// <summary>
        /// Stays -1 until a partner is loaded. The value 0 together with a non-empty customerIC is
        /// the case in which btnNext_Click first creates the partner through the ARES request.
        /// </summary>
        int customerID = -1;
        string customerIC = "";
        /// <summary>
        /// Above -1 once a job is loaded; btnNext_Click then sends ZAKID instead of ADID and no
        /// longer demands a partner.
        /// </summary>
        int zakazkaID = -1;
        /// <summary>
        /// -1 means no document is loaded. btnNext_Click refuses to continue with -1 for types 7,
        /// 8, 9, 11, 16 and 17, and sends the value as OBJID in the CREATE request.
        /// </summary>
        internal int dokladID = -1;
        /// <summary>
        /// Read from RELTPXX only when a document is loaded, and passed unchanged to
        /// FrmPriceChecker.
        /// </summary>
        int relTpXX = -1;

        /// <summary>
        /// userText and text go into the CREATE request as USETEXT and TEXT. getCustomerDetails
        /// sets them from a job or a document, and clear empties them.
        /// </summary>
        internal bool userText = false;
        internal string numOrder = "";
        internal int centreID = -1;
        internal int activityID = -1;
        internal string text = "";
        // What the last lookup put in text (a job's number, a document's text).
        string lookupText = null;
        /// <summary>
        /// An empty foreign means the home currency, with ratio 1. Both are sent as FOREIGN and
        /// RATIO, and type 18 refuses to continue with a non-empty foreign.
        /// </summary>
        internal string foreign = "";
        internal double ratio = 1;
        /// <summary>
        /// Filled from the TABLE value of the loaded node. "SKMV" shows cbRozpad, and "SKMV" or
        /// "SKMP" hides the price labels.
        /// </summary>
        internal string table = "";
        internal bool noVAT = false;
        /// <summary>
        /// Can change while the form is open, because cbRezimPripravy_CheckStateChanged switches it
        /// between 9 and 17. Every later branch reads the switched value.
        /// </summary>
        internal int dokladType;

        /// <summary>
        /// The node last passed to getCustomerDetails. The address buttons and btnVybratDodaci read
        /// from it, and FrmPokladna receives it. It stays null until a lookup succeeds, and clear
        /// does not reset it.
        /// </summary>
        XmlNode loadedInfo = null;
        /// <summary>
        /// The DODACI node for dodaciID, fetched in getCustomerDetails or returned by
        /// FrmListDodaci. btnDodaci_Click shows it only while dodaciID is not -1.
        /// </summary>
        XmlNode loadedDodaci = null;

        /// <summary>
        /// Built once in the constructor, with a format that depends on the type. btnFind_Click
        /// reuses it, and button3_Click disposes it. getADHeader and getItemID declare their own
        /// local choosers under the same name.
        /// </summary>
        FrmChoose fch;
        /// <summary>
        /// The VYRIZENO value of the last type 9 document. btnNext_Click asks extra questions for
        /// the values 3 and 4. clear does not reset it.
        /// </summary>
        int stavKontroly;

        /// <summary>
        /// -1 means btnDodaci_Click shows the second set of address fields of loadedInfo instead of
        /// loadedDodaci. It is sent as ADDODACIID.
        /// </summary>
        int dodaciID = -1;
        /// <summary>
        /// Keeps the scanned text when getOrderHeader found the order through an item. It is handed
        /// to FrmPriceChecker only when conf.preskakovatHlavicku is set.
        /// </summary>
        string byloPrvni = "";

        public FrmSlipHeader(Configuration conf, phCommSync pc, int dokladType)
        {
            // The designer controls must exist before the visibility and text settings below touch
            // them.
            InitializeComponent();

            conf.StopAnimation(this);

            this.pc = pc;
            this.conf = conf;

            // conf.names is indexed by dokladType, so the type must be a valid index into it.
            this.Text = conf.names[dokladType] + " - hlavička";
            lbCaption.Text = conf.names[dokladType] + " - hlavička";
            // Type 18 never groups. All other types start from the saved conf.Sdruzovani, and
            // cbGroup_CheckStateChanged saves every later change.
            cbGroup.Visible = !conf.isIN(dokladType, "18");
            cbGroup.Checked = !conf.isIN(dokladType, "18") && conf.Sdruzovani;
            cbVratka.Visible = conf.isIN(dokladType, "0,2,5") && !conf.disableVratka; 
            cbRezimPripravy.Visible = (dokladType == 9) && conf.pripravaEnable;
            cbLimit.Checked = conf.VybranySklad;
            cbLimit.Visible = conf.isIN(dokladType, "7,8,11");
            // These types cannot go on until a document has been looked up. getCustomerDetails
            // shows the button again, and clear applies the same rule.
            btnNext.Visible = !conf.isIN(dokladType, "7,8,9,11,16,17,18");
            btnDetails.Visible = (!conf.isIN(dokladType, "9") || conf.checkerZaznam) && (dokladType != 18);
            // The search button stays for types outside the list. Types 7 and 16 get it back only
            // with conf.searchObj, and type 8 only with conf.searchObjVyd.
            btnFind.Visible = !conf.isIN(dokladType, "7,8,9,11,14,17") || (conf.isIN(dokladType, "7,16") && conf.searchObj) || (conf.isIN(dokladType, "8") && conf.searchObjVyd);
            btnKontrolaVice.Visible = (dokladType == 9) && conf.kontrolaVice;

            this.dokladType = dokladType;
            
            // pnlPrevod, pnlPrevodObj, pnlInv, pnlDoklad and pnlPickUp all sit at (0,53). The type
            // decides which one shows, and pnlPickUp is taller and reaches the checkbox row.
            pnlPrevod.Visible = dokladType == 5;
            pnlPrevodObj.Visible = dokladType == 16;
            pnlInv.Visible = dokladType == 14;
            pnlDoklad.Visible = conf.isIN(dokladType, "7,8,9,11,17,18");
            pnlPickUp.Visible = dokladType == 20;

            // The chained assignment hides or shows the price caption and both price labels
            // together.
            lbCena.Visible = lbPrice.Visible = lbPriceVAT.Visible = !conf.hidePrice;
            tbText.Visible = !conf.isIN(dokladType, "14");

            // A collection group from conf replaces the document caption. getCustomerDetails
            // overwrites it when a document loads, and clear writes it back.
            if (conf.skupina != "")
            {
                lbTypDokladu.Text = "Svoz. skupina: " + conf.skupina;
            }

            // Only types 5, 14 and 16 have store combo boxes. loadSklady sends a request, so the
            // constructor waits for that reply.
            if (conf.isIN(dokladType, "5,14,16"))
            {
                loadSklady();
            }

            // The chooser format follows the type: "OBJ" for 7, 8 and 16, "PPD" for 18, and "AD"
            // for every other type.
            if (conf.isIN(dokladType, "7,8,16"))
            {
                fch = new FrmChoose(conf, pc, "OBJ", null, null, dokladType, -1);
            } else if (conf.isIN(dokladType, "18"))
            {
                fch = new FrmChoose(conf, pc, "PPD", null, null, dokladType, -1);
            } else
            {
                fch = new FrmChoose(conf, pc, "AD", null, null, dokladType, -1);
            }

            conf.resizeFonts(this);
        }

        /// <summary>
        /// Sends one SKLADY request and turns each SKLAD node into one sklad object. That same
        /// object goes into several combo boxes, so the stores btnNext_Click compares are the same
        /// objects. Stores with an id of 0 or less go only into the source and inventory lists,
        /// never into the target lists. If several nodes carry the same default flag, the last one
        /// wins.
        /// </summary>
        private void loadSklady()
        {
            Dictionary<string, string> dd = new Dictionary<string, string>();
            dd.Add("TASK", "SKLADY");

            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", dd), true);
            // With no reply the method returns before clearing, so the combo boxes keep whatever
            // items they already had.
            if (xd == null) return;

            XmlNodeList xnl = xd.GetElementsByTagName("SKLAD");
            cbSrc.Items.Clear();
            cbTarget.Items.Clear();
            cbInvSklad.Items.Clear();
            cbPrevObjCilSklad.Items.Clear();

            sklad s;

            foreach (XmlNode xn in xnl)
            {
                s = new sklad(conf.getValueInt(xn, "ID"), conf.getValue(xn, "IDS"), conf.getValue(xn, "NAZEV"));
                cbSrc.Items.Add(s);
                cbInvSklad.Items.Add(s);
                // The DEFAULT flag preselects the inventory store even when its id is 0 or less.
                if (conf.getValueBool(xn, "DEFAULT")) cbInvSklad.SelectedItem = s;
                if (s.id > 0)
                {
                    cbTarget.Items.Add(s);
                    cbPrevObjCilSklad.Items.Add(s);
                }
                if (conf.getValueBool(xn, "DEFSRC")) cbSrc.SelectedItem = s;
                // DEFTARGET selects a store in both target lists, but only for an id above 0,
                // because only those stores were added there.
                if (conf.getValueBool(xn, "DEFTARGET") && s.id > 0) 
                {
                    cbTarget.SelectedItem = s;
                    cbPrevObjCilSklad.SelectedItem = s;
                }
            }
        }

        /// <summary>
        /// Disposes the shared chooser first, because it lives as long as the form, and then closes
        /// without setting a DialogResult.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            fch.Dispose();
            this.Close();
        }

        private void FrmSlipHeader_Load(object sender, EventArgs e)
        {
            // Type 5 starts with focus on Next, because loadSklady may already have preselected
            // both stores. Every other type starts in tbText.
            this.Location = conf.corner;
            if (dokladType == 5)
                btnNext.Focus();
            else tbText.Focus();
        }

        private void tbText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter (char 13) acts here. Setting Handled stops the key from going on to the
            // text box.
            if (e.KeyChar == (char)13)
            {
                e.Handled = true;

                // An empty text never sends a lookup.
                if (tbText.Text == "") return;

                // For types 9 and 17 with preparation enabled, a leading "@" forces preparation
                // mode on and "#" forces it off, and both lock the checkbox. Changing the check
                // state runs cbRezimPripravy_CheckStateChanged, which sets dokladType to 17 or 9
                // before the dispatch below. For example, "@123" reaches getCheckerHeader as type
                // 17 with the lookup "123". TrimStart removes every leading mark, so "@@12"
                // becomes "12".
                if (conf.isIN(dokladType, "9,17") && conf.pripravaEnable)
                {
                    if (tbText.Text.StartsWith("@"))
                    {
                        cbRezimPripravy.CheckState = CheckState.Checked;
                        cbRezimPripravy.Enabled = false;
                        tbText.Text = tbText.Text.TrimStart('@');
                    } else if (tbText.Text.StartsWith("#"))
                    {
                        cbRezimPripravy.CheckState = CheckState.Unchecked;
                        cbRezimPripravy.Enabled = false;
                        tbText.Text = tbText.Text.TrimStart('#');
                    } else
                    {
                        // Text with no prefix turns preparation mode off and unlocks the checkbox
                        // for a manual choice.
                        cbRezimPripravy.CheckState = CheckState.Unchecked;
                        cbRezimPripravy.Enabled = true;
                    }
                }


                // Dispatch by type: types below 7 and type 13 look up a partner, 7, 8 and 16 an
                // order, 9 and 17 a checker slip, 11 an invoice, and 18 a receipt. Any other type,
                // such as 14 or 20, sends nothing here.
                if ((dokladType < 7) || (dokladType == 13))
                {
                    getADHeader();
                } else if (conf.isIN(dokladType, "7,8,16"))
                {
                    getOrderHeader(-1);
                } else if (conf.isIN(dokladType, "9,17"))
                {
                    getCheckerHeader();
                } else if (dokladType == 11)
                {
                    getInvoiceHeader();
                }
                else if (dokladType == 18)
                {
                    getReceiptHeader(-1);
                }

                // With conf.openDodaci set, the address view switches to the delivery address
                // after the lookup, but only if that button is visible and enabled.
                if (conf.openDodaci && btnDodaci.Visible && btnDodaci.Enabled)
                    btnDodaci_Click(null, null);
            }
        }

        /// <summary>
        /// Sends ASKHEADER with the text. Three cases follow: no PARTNER node (which may lead to
        /// the ARES lookup), a single result, or several results, from which the user picks in
        /// FrmChoose.
        /// </summary>
        private void getADHeader()
        {
            Dictionary<string, string> dd;
            dd = new Dictionary<string, string>();
            dd.Add("TASK", "ASKHEADER");
            dd.Add("TYPDOKLADU", this.dokladType.ToString());
            dd.Add("LOOKUP", tbText.Text);
            dd.Add("FULL", "0");

            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", dd), true);
            if (xd == null) return;

            XmlNodeList xnl = xd.GetElementsByTagName("PARTNER");

            if (xnl.Count == 0)
            {
                // záznam ani podle IČ nenalezen
                if (conf.ares && tbText.Text.Length == 8) 
                {
                    // od nuly jej zkus vytáhnout z ARESu, pokud má uživatel právo
                    FrmDialog d = new FrmDialog(conf, "Načíst z ARESu?", "Partner s daným IČ nebyl v databázi Pohody nalezen, chcete jej vyhledat on-line v ARESu?", 1);
                    
                    // conf.noDialog skips the question and goes straight to the online lookup.
                    if (conf.noDialog || d.ShowDialog() == DialogResult.Yes)
                    {
                        d.Dispose();

                        // The dialog is shown without blocking. DoEvents and Refresh paint it
                        // before the blocking getResponseOnline call starts.
                        FrmDialog d2 = new FrmDialog(conf, "Načítání on-line", "Probíhá vyhledávání v ARESu, operace může podle zatížení serveru trvat i několik desítek vteřin.", 0);
                        d2.Show();
                        Application.DoEvents();
                       
                        this.Refresh();

                        dd = new Dictionary<string, string>();
                        dd.Add("TASK", "ARES");
                        dd.Add("ACTION", "LOOKUP");
                        dd.Add("ICO", tbText.Text);

                        // This request goes through getResponseOnline rather than getResponseXML,
                        // unlike the address book lookup above.
                        xd = pc.getResponseOnline(pc.convertToXml("REQUEST", dd), true);
                        d2.Dispose();
                        if (xd == null)
                        {
                            FrmDialog d3 = new FrmDialog(conf, "Chyba spojení", "Nelze se spojit s PHsystem Serverem.", 2);
                            d3.ShowDialog();
                            d3.Dispose();
                            // Passing the current tbText colour with notify false means
                            // itemNotFound raises no error notice for this failure.
                            itemNotFound(tbText.BackColor, false);
                            return;
                        }

                        xnl = xd.GetElementsByTagName("PARTNER");

                        if (xnl.Count == 0)
                        {
                            itemNotFound(tbText.BackColor, false);
                            return;
                        }
                        // tady by mely byt "full" data.

                        XmlNode xn = xnl[0];

                        // The server uses ADID -1 and -2 as error codes. Any other value,
                        // including 0 for a subject not yet in the address book, goes to
                        // getCustomerDetails. With ADID 0 and an ICO, btnNext_Click later creates
                        // the partner.
                        int aid = conf.getValueInt(xn, "ADID");
                        // číselné kódy chybových stavů vrací pouze server. Nula je OK.
                        if (aid == -1)
                        {
                            FrmDialog d3 = new FrmDialog(conf, "Chyba spojení", "Nelze se spojit se službou ARES.", 2);
                            d3.ShowDialog();
                            d3.Dispose();
                            itemNotFound(tbText.BackColor, false);
                            return;
                        } else if (aid == -2)
                        {
                            FrmDialog d3 = new FrmDialog(conf, "Záznam nenalezen", "Nelze v ARESu nelze najít subjekt s uvedeným IČ " + tbText.Text, 2);
                            d3.ShowDialog();
                            d3.Dispose();
                            itemNotFound(tbText.BackColor, false);
                            return;
                        }

                        // máme aid, můžem dál.
                        getCustomerDetails(xn);
                    }
                }
                else
                {
                    // nenalezen a není IČ nebo nemá vyhledávat, odejdeme
                    itemNotFound(tbText.BackColor, false);
                }
            }
            else
            {
                // MORERESULTS 1 marks a single result. With conf.preskakovatHlavicku set and Next
                // visible, the header step is skipped at once.
                if (conf.getValueInt(xnl[0], "MORERESULTS") == 1)
                {
                    getCustomerDetails(xnl[0]);
                    if (conf.preskakovatHlavicku && btnNext.Visible)
                        btnNext_Click(null, null);
                }
                else // mame vic vysledku, nechame vybrat uzivatele
                {
                    // FOUNDBY and the typed text let the chooser repeat the same search and list
                    // every hit.
                    FrmChoose fch = new FrmChoose(conf, pc, "AD", conf.getValue(xnl[0], "FOUNDBY"), this.tbText.Text, this.dokladType, -1);

                    if (fch.ShowDialog() == DialogResult.OK)
                    {
                        // uzivatel vybral, nactu spravny partner

                        dd.Clear();
                        // The dictionary is reused. The second ASKHEADER asks by the chosen ADID
                        // or ZAKID, depending on the chooser format, and sends no TYPDOKLADU.
                        dd.Add("TASK", "ASKHEADER");

                        if (fch.format == "AD")
                            dd.Add("ADID", fch.id);

                        if (fch.format == "ZAK")
                            dd.Add("ZAKID", fch.id);

                        fch.Dispose();
                        dd.Add("FULL", "0");
                        xd = pc.getResponseXML(pc.convertToXml("REQUEST", dd), true);
                        if (xd == null) return;
                        xnl = xd.GetElementsByTagName("PARTNER");
                        // No partner means not found, and exactly one is loaded. A reply with more
                        // than one PARTNER leaves the form as it was.
                        if (xnl.Count == 0)
                        {
                            itemNotFound(tbText.BackColor, false);
                        }
                        else if (xnl.Count == 1)
                        {
                            getCustomerDetails(xnl[0]);
                            if (conf.preskakovatHlavicku && btnNext.Visible)
                                btnNext_Click(null, null);
                        }
                    } 
                    fch.Dispose();
                }
            }

        }

        /// <summary>
        /// Turns tbText.Text into a lookup value and returns an item ID, or -1 when there is no
        /// reply, no ITEM, or the chooser is cancelled. The first matching rule wins: weighted
        /// codes, then a leading "-", then the GTIN form, then the text as it stands.
        /// </summary>
        internal int getItemID()
        {
            string searchVal = "";

            // varianta vazeny kod
            if (conf.VazeneEAN && (tbText.Text.StartsWith("28") || tbText.Text.StartsWith("29") || (conf.VazeneEAN27 && tbText.Text.StartsWith("27"))) && tbText.Text.Length == 13)
            {
                // A 13-character weighted code keeps its first 6 characters and fills the rest
                // with zeros. For example, "2912345678901" becomes "2912340000000". The prefix 27
                // counts only with conf.VazeneEAN27.
                searchVal = tbText.Text.Substring(0, 6) + "0000000";
            }
            else if (tbText.Text.StartsWith("-")) // varianta cislo z adresare
            {
                // The part after the first "-" is used. "-123" gives "123", and "-123-4" also
                // gives "123".
                string[] result;
                result = tbText.Text.Split('-');
                searchVal = result[1];
            }
            else if (tbText.Text.Length >= 16 && tbText.Text.StartsWith("01")) // varianta zkodováni AI vyuzivajici GTIN
            {
                // Characters 2 to 15 are the 14-digit number after the leading "01", and anything
                // after them is ignored. Only one of the three strips below applies, removing 6, 2
                // or 1 leading zeros. For example, "0100012345678905" gives num1 "00012345678905",
                // which does not start with six zeros, so the search value is "012345678905".
                string sample = tbText.Text;

                string num1 = sample.Substring(2, 14);
                sample = sample.Substring(16);

                if (num1.StartsWith("000000"))
                {
                    searchVal = num1.Substring(6);
                }
                else if (num1.StartsWith("00"))
                {
                    searchVal = num1.Substring(2);
                }
                else if (num1.StartsWith("0"))
                {
                    searchVal = num1.Substring(1);
                }
                else
                {
                    searchVal = num1;
                }
            }
            else
            {
                searchVal = this.tbText.Text;
            }

            Dictionary<string, string> dd;
            dd = new Dictionary<string, string>();
            dd.Add("TASK", "ASKITEM");
            dd.Add("TYPDOKLADU", "-1");
            dd.Add("LOOKUP", searchVal);
            dd.Add("FULL", "0");
            
            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", dd), true);
            if (xd == null) return -1;

            XmlNodeList xnl = xd.GetElementsByTagName("ITEM");

            if (xnl.Count == 0)
                return -1;

            // pokud dostanu jen jeden vysledek, vratim jej
            if (conf.getValueInt(xnl[0], "MORERESULTS") == 1)
            {
                // A single match returns its ID without showing the chooser.
                XmlNode xn = xnl[0];
                return conf.getValueInt(xn, "ID");
            }
            else // jinak otevru prohlizec vysledku
            {
                // Several matches open the "SKZ" chooser. OK returns the chosen id parsed as an
                // int, and cancel returns -1.
                FrmChoose fch = new FrmChoose(conf, pc, "SKZ", conf.getValue(xnl[0], "FOUNDBY"), searchVal, this.dokladType, -1);

                if (fch.ShowDialog() == DialogResult.OK)
                {
                    // ok, mame id
                    fch.Dispose();
                    return int.Parse(fch.id);
                } else fch.Dispose();
                    return -1;
            }                    
        }

        private void getOrderHeader(int id)
        {
            Dictionary<string, string> dd = new Dictionary<string, string>();
            XmlDocument xd = null;
            XmlNodeList xnl = null;

            // With prvniPolozkou on type 7 and no order chosen (id -1), the scanned text is first
            // treated as an item and the order is looked up by that item. If that finds nothing,
            // the text is looked up as an order number. byloPrvni keeps the item text only when
            // the item lookup succeeded.
            if (conf.prvniPolozkou && dokladType == 7 && id == -1)
            {
                // getItemID may open a chooser and returns -1 when nothing is found. That -1 is
                // still sent as SKZID, and an empty reply falls through to the order lookup below.
                int firstID = getItemID();
                dd = new Dictionary<string, string>();
                dd.Add("TASK", "ASKORDER");
                dd.Add("TYPDOKLADU", this.dokladType.ToString());
                dd.Add("SKZID", firstID.ToString());
                dd.Add("SKUP", conf.skupina);
                dd.Add("FULL", "0");


                xd = pc.getResponseXML(pc.convertToXml("REQUEST", dd), true);
                // A missing reply ends the method without trying the order number lookup.
                if (xd == null) return;
                xnl = xd.GetElementsByTagName("ORDER");


                this.byloPrvni = tbText.Text;
            }

            // Sends the text as an order number, together with OBJID. The id is -1 from Enter, or
            // the id picked in btnFind_Click.
            if (xnl == null || xnl.Count == 0)
            {

                dd.Clear();
                dd.Add("TASK", "ASKORDER");
                dd.Add("TYPDOKLADU", this.dokladType.ToString());
                dd.Add("LOOKUP", tbText.Text);
                dd.Add("OBJID", id.ToString());
                dd.Add("FULL", "0");

                xd = pc.getResponseXML(pc.convertToXml("REQUEST", dd), true);
                if (xd == null) return;
                xnl = xd.GetElementsByTagName("ORDER");

                this.byloPrvni = "";
            }

            if (xnl.Count == 0)
            {
                this.byloPrvni = "";
                // Unlike the partner lookup, a missing order raises an error notice in the colour
                // tbText had before.
                itemNotFound(tbText.BackColor, true);
            }
            else
            {
                getCustomerDetails(xnl[0]);
                // Skipping ahead depends here on the order not being marked VYRIZENO, not on Next
                // being visible.
                if (conf.preskakovatHlavicku && !conf.getValueBool(xnl[0], "VYRIZENO"))
                    btnNext_Click(null, null);
            }
        }

        /// <summary>
        /// Sends ASKINVOICE with the text. conf.prvniPolozkou changes only how a miss is reported:
        /// without it a miss raises a notice, and with it the miss reaches the second check and is
        /// reported without one.
        /// </summary>
        private void getInvoiceHeader()
        {
            Dictionary<string, string> dd;
            dd = new Dictionary<string, string>();
            dd.Add("TASK", "ASKINVOICE");
            dd.Add("TYPDOKLADU", this.dokladType.ToString());
            dd.Add("LOOKUP", tbText.Text);
            dd.Add("FULL", "0");

            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", dd), true);
            if (xd == null) return;

            XmlNodeList xnl = xd.GetElementsByTagName("INVOICE");

            // not first flag na faktuře nemá smysl
            if (xnl.Count == 0 && !conf.prvniPolozkou)
            {
                // No invoice and prvniPolozkou off: a notice is raised in the current colour.
                itemNotFound(tbText.BackColor, true);
            }
            else
            {
                // Runs again on the same reply. With prvniPolozkou on and no INVOICE, the count is
                // still 0, so itemNotFound runs with notify false.
                if (xd == null) return;

                xnl = xd.GetElementsByTagName("INVOICE");

                if (xnl.Count == 0)
                {
                    itemNotFound(tbText.BackColor, false);
                }
                else
                {
                    getCustomerDetails(xnl[0]);
                    // As with orders, skipping ahead depends on VYRIZENO being false.
                    if (conf.preskakovatHlavicku && !conf.getValueBool(xnl[0], "VYRIZENO"))
                        btnNext_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Sends ASKCHECKER with the text and no document type, so types 9 and 17 send the same
        /// request. The difference between them appears only in the CREATE request.
        /// </summary>
        private void getCheckerHeader()
        {
            Dictionary<string, string> dd;
            dd = new Dictionary<string, string>();
            dd.Add("TASK", "ASKCHECKER");
            dd.Add("LOOKUP", tbText.Text);
            dd.Add("FULL", "0");

            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", dd), true);
            if (xd == null) return;

            XmlNodeList xnl = xd.GetElementsByTagName("SLIP");

            if (xnl.Count == 0)
            {
                itemNotFound(tbText.BackColor, true);
            }
            else
            {
                // A found slip goes through getCustomerDetails, which handles the type 9 status
                // values.
                getCustomerDetails(xnl[0]);

                if (conf.preskakovatHlavicku && btnNext.Visible)
                    btnNext_Click(null, null);
            }
        }


        /// <summary>
        /// Sends ASKRECEIPT with the text and an ID. The ID is -1 from Enter, or the id picked in
        /// btnFind_Click.
        /// </summary>
        private void getReceiptHeader(int id)
        {
            Dictionary<string, string> dd;
            dd = new Dictionary<string, string>();
            dd.Add("TASK", "ASKRECEIPT");
            dd.Add("LOOKUP", tbText.Text);
            dd.Add("ID", id.ToString());
            dd.Add("FULL", "0");

            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", dd), true);
            if (xd == null) return;

            XmlNodeList xnl = xd.GetElementsByTagName("SLIP");

            if (xnl.Count == 0)
            {
                itemNotFound(tbText.BackColor, true);
            }
            else
            {
                getCustomerDetails(xnl[0]);

                if (conf.preskakovatHlavicku && btnNext.Visible)
                    btnNext_Click(null, null);
            }
        }

        /// <summary>
        /// Every successful lookup ends here. It stores the node, reloads the shared fields, draws
        /// the address, balance, job and document panels, and decides whether Next is shown and
        /// whether focus goes to Next or back to tbText for a new scan.
        /// </summary>
        private void getCustomerDetails(XmlNode xn)
        {
            loadedInfo = xn;
            // A text that an earlier lookup put there is not carried to the next partner; one
            // entered in "Detaily" stays.
            if (text == lookupText)
            {
                userText = false;
                text = "";
            }
            pnlAddress.Visible = true;
            // The colour is reset first, so that a status below can turn it yellow again.
            tbText.BackColor = Color.LightGreen;

            customerID = conf.getValueInt(xn, "ADID"); // v zakazkach by melo jit jen o poradi, nahrazuju
            dodaciID = conf.getValueInt(xn, "DODID");

            // A delivery address id starts a second request. A missing reply or no DODACI node
            // sets dodaciID back to -1, so btnDodaci_Click falls back to the second set of address
            // fields in the partner node.
            if (dodaciID != -1)
            {
                Dictionary<string, string> dd;
                dd = new Dictionary<string, string>();
                dd.Add("TASK", "ASKDODACI");
                dd.Add("DODID", dodaciID.ToString());

                XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", dd), true);
                if (xd == null)
                {
                    dodaciID = -1;
                }
                else
                {
                    XmlNodeList xnl = xd.GetElementsByTagName("DODACI");
                    if (xnl.Count == 0)
                    {
                        dodaciID = -1;
                    }
                    else
                    {
                        loadedDodaci = xnl[0];
                    }
                }
            }

            customerIC = conf.getValue(xn, "ICO");
            zakazkaID = conf.getValueInt(xn, "ZAKID");
            dokladID = conf.getValueInt(xn, "OBJID");
            table = conf.getValue(xn, "TABLE");

            lbJmeno.Text = conf.getValue(xn, "JMENO");
            lbFirma.Text = conf.getValue(xn, "FIRMA");
            lbUlice.Text = conf.getValue(xn, "ULICE");
            lbObec.Text = conf.getValue(xn, "PSC") + " " + conf.getValue(xn, "OBEC");
            // The billing address is shown first. Its button is drawn bold to mark the active
            // view, and the fonts scale with conf.fontRatio.
            btnFakturacni.Font = new Font("Tahoma", 10 * conf.fontRatio, System.Drawing.FontStyle.Bold);
            btnDodaci.Font = new Font("Tahoma", 10 * conf.fontRatio, System.Drawing.FontStyle.Regular);
            btnVybratDodaci.Font = new Font("Tahoma", 10 * conf.fontRatio, System.Drawing.FontStyle.Regular);
            pnlAddress.Visible = true;

            btnVybratDodaci.Visible = false;

            // Assigning Checked fires cbRozpad_CheckStateChanged when the state changes, which
            // saves conf again with the same value.
            cbRozpad.Visible = (table == "SKMV");
            cbRozpad.Checked = conf.Rozpad;

            // CHECKSPLAT decides whether the two balance bars and their captions show at all.
            bool zobrazit = conf.getValueBool(xn, "CHECKSPLAT");
            lbSpl.Visible = lbSplC.Visible = lbKre.Visible = lbKreC.Visible = zobrazit;

            if (zobrazit)
            {
                int kredit = conf.getValueInt(xn, "KREDIT");
                double potol = conf.getValueDouble(xn, "POTOLER");
                double splat = conf.getValueDouble(xn, "POSPLAT");
                double saldo = conf.getValueDouble(xn, "SALDO");

                // The bar shows the POSPLAT value "/" the POTOLER value, with no decimals. It
                // turns green when the first is 0, orange when only the second is 0, and red when
                // both are non-zero.
                lbSpl.Text = conf.formatNumber(splat, false, 0) + "/" + conf.formatNumber(potol, false, 0);
                if (splat == 0) lbSpl.BackColor = Color.LimeGreen;
                else if (potol == 0) lbSpl.BackColor = Color.Orange;
                else lbSpl.BackColor = Color.Red;
                lbSplC.BackColor = lbSpl.BackColor;

                // A KREDIT of -1 shows only the negated SALDO, in green. Otherwise it shows the
                // remaining limit over the limit. For example, KREDIT 10000 and SALDO 12000 show
                // -2000 over 10000 in orange, because the limit is not above the saldo.
                if (kredit != -1)
                {
                    lbKre.Text = conf.formatNumber(kredit - saldo, false, 0) + "/" + conf.formatNumber(kredit, false, 0);
                    if (kredit > saldo) lbKre.BackColor = Color.LimeGreen;
                    else lbKre.BackColor = Color.Orange;
                } else
                {
                    lbKre.Text = conf.formatNumber(-saldo, false, 0);
                    lbKre.BackColor = Color.LimeGreen;
                }
                lbKreC.BackColor = lbKre.BackColor;

            }
            // nactu zakazku                   
            if (zakazkaID > -1)
            {
                // ZAKCISLO and STEXT fill the job panel, which shares its place with the document
                // panels.
                lbZakazka.Text = "Zakázka č. " + conf.getValue(xn, "ZAKCISLO");
                lbZakazkaText.Text = conf.getValue(xn, "STEXT");
                pnlZakazka.Visible = true;

                // With conf.indZakazky, the looked-up text becomes the document text. It is also
                // stored in lookupText, so the next lookup drops it. Without it, loading a job
                // clears any text, even one entered in the details form.
                if (conf.indZakazky)
                {
                    // ke stejnemu partnerovi muzu mit vice zakazek, uzivatel musi zadat cislo dokladu vlastnim lisem
                    userText = true;
                    text = lookupText = tbText.Text;
                }
                else
                {
                    userText = false;
                    text = "";
                }
            }
            else 
                pnlZakazka.Visible = false;

            // An empty FOREIGN means the home currency: ratio 1 and the currency label taken from
            // conf.
            if (conf.getValue(xn, "FOREIGN") == "")
            {
                ratio = 1;
                foreign = "";
                lbForeign.Text = conf.currency;
            } else 
            {
                ratio = conf.getValueDouble(xn, "RATIO");
                foreign = conf.getValue(xn, "FOREIGN");
                lbForeign.Text = foreign;
            }

            if (dokladID > -1)
            {
                // The text box now holds the document number, so pressing Enter again looks up
                // that number.
                tbText.Text = conf.getValue(xn, "OBJCISLO");
                lbTypDokladu.Text = conf.getValue(xn, "NADPIS") + " č. " + conf.getValue(xn, "OBJCISLO");
                // SKMV and SKMP hide the prices even when conf.hidePrice is off.
                if ((table == "SKMV") || (table == "SKMP")) // výrobky a pevné PH nemaj ceny
                {
                    lbPrice.Visible = lbPriceVAT.Visible = lbCena.Visible = false;
                }
                else
                {
                    lbPrice.Visible = lbPriceVAT.Visible = lbCena.Visible = !conf.hidePrice;

                    // In a foreign currency, lbPrice shows the currency code and lbPriceVAT the
                    // PRICEF amount.
                    if (conf.getValue(xn, "FOREIGN") == "")
                    {
                        lbPrice.Text = conf.getValueDoubleFormat(xn, "PRICE", true, 2);
                        lbPriceVAT.Text = conf.getValueDoubleFormat(xn, "PRICEVAT", true, 2);
                    } else
                    {
                        lbPrice.Text = conf.getValue(xn, "FOREIGN");
                        lbPriceVAT.Text = conf.getValueDoubleFormat(xn, "PRICEF", true, 2);
                    }
                }
                lbDatum.Text = conf.getValueDateFormat(xn, "DATUM");
                lbText.Text = conf.getValue(xn, "STEXT");

                relTpXX = conf.getValueInt(xn, "RELTPXX");

                // With conf.textToText, the document's STEXT becomes the text sent with CREATE. It
                // is remembered in lookupText so that the next lookup drops it.
                userText = conf.textToText;
                if (userText)
                    text = lookupText = conf.getValue(xn, "STEXT");

                if (dokladType == 9) // kontrola doplnu tady pro uzivatelske rozhrani
                {
                    // Only type 9 reaches this branch, and its VYRIZENO is read as a number: 5
                    // means cancelled, 2 and 4 done, 1 and 3 incomplete, and any other value not
                    // yet checked. Type 17 goes through the VYRIZENO and STORNO checks below
                    // instead.
                    int stav = conf.getValueInt(xn, "VYRIZENO");
                    stavKontroly = stav;
                    if (stav == 5) // storno doklad
                    {
                        lbStav.Text = "STORNO";
                        lbStav.ForeColor = Color.Red;
                        tbText.BackColor = Color.Yellow;
                        btnNext.Visible = false;
                        conf.notifyChyba(this, Color.Yellow);
                        tbText.SelectAll();
                        tbText.Focus();
                    }
                    else if (stav == 2 || stav == 4) // zkontrolovano, maze se
                    {
                        // Next stays available only for 4. For that value, btnNext_Click then asks
                        // whether to check the document again.
                        lbStav.Text = "OK";
                        lbStav.ForeColor = Color.Green;
                        tbText.BackColor = Color.Yellow;
                        btnNext.Visible = stav == 4;
                        conf.notifyChyba(this, Color.Yellow);
                        tbText.SelectAll();
                        tbText.Focus();
                    }
                    else if (stav == 1 || stav == 3) // nekompletni
                    {
                        // State 3 later lets btnNext_Click offer to check only the missing items.
                        lbStav.Text = "nekompletní";
                        lbStav.ForeColor = Color.Red;
                        tbText.BackColor = Color.Yellow;
                        btnNext.Visible = true;
                        btnNext.Focus();
                    }
                    else // nezkontrolovano, plno polozek
                    {
                        lbStav.Text = "";
                        btnNext.Visible = true;
                        btnNext.Focus();
                    }
                } else if (dokladType == 18) // likvidace
                {
                    // Outstanding amounts are read from LIKV in the home currency and from LIKVF
                    // in a foreign one. A non-zero amount is shown and Next is allowed. Zero marks
                    // the document as paid and hides Next.
                    if ((foreign == "" && conf.getValueDouble(xn, "LIKV") != 0) || (foreign != "" && conf.getValueDouble(xn, "LIKVF") != 0))
                    {
                        if (foreign == "")
                            lbStav.Text = conf.getValueDoubleFormat(xn, "LIKV", true, 2);
                        else
                            lbStav.Text = conf.getValueDoubleFormat(xn, "LIKVF", true, 2) + " " + foreign;
                        lbStav.ForeColor = Color.Red;
                        tbText.BackColor = Color.LightGreen;
                        btnNext.Visible = true;
                        btnNext.Focus();
                    }
                    else
                    {
                        lbStav.Text = "uhrazená";
                        lbStav.ForeColor = Color.Black;
                        tbText.BackColor = Color.Yellow;
                        btnNext.Visible = false;
                        tbText.SelectAll();
                        tbText.Focus();
                    }
                }
                else if (conf.getValueBool(xn, "VYRIZENO")) 
                {
                    // A finished document can still be processed only when conf.Navic is set.
                    lbStav.Text = "vyřízeno";
                    lbStav.ForeColor = Color.Red;
                    tbText.BackColor = Color.Yellow;
                    btnNext.Visible = conf.Navic; // povolit doklady navic
                    tbText.SelectAll();
                    tbText.Focus();
                }
                else if (conf.getValue(xn, "STORNO") != "")
                {
                    // Any non-empty STORNO value marks the document as cancelled and hides Next.
                    lbStav.Text = "stornovaná";
                    lbStav.ForeColor = Color.Red;
                    tbText.BackColor = Color.Yellow;
                    btnNext.Visible = false;
                    tbText.SelectAll();
                    tbText.Focus();
                }
                else
                {
                    lbStav.Text = "otevřená";
                    lbStav.ForeColor = Color.Green;
                    tbText.BackColor = Color.LightGreen;
                    btnNext.Visible = true;
                    btnNext.Focus();
                }

                // The panel used by type 16 mirrors the status, caption and date. pnlDoklad is
                // then shown for every type that loaded a document.
                lbPrevObjStav.Text = lbStav.Text;
                lbPrevObjCapt.Text = lbTypDokladu.Text;
                lbPrevObjDat.Text = lbDatum.Text;
                pnlDoklad.Visible = true;

                // kdyz je target dany, vyberu jej ve vyberu - teda pokud je ve vyberu - a omezim na read-only
                if (dokladType == 16)
                {
                    // A TARGET other than 1 selects the matching target store and locks the list
                    // unless conf.prevObjSkladZmena is set. If no store has that id, the selection
                    // and the lock stay as they were.
                    if (conf.getValueInt(xn, "TARGET") != 1)
                    {
                        int cilID = conf.getValueInt(xn, "TARGET");
                        foreach (sklad s in cbPrevObjCilSklad.Items)
                            if (s.id == cilID)
                            {
                                cbPrevObjCilSklad.SelectedItem = s;
                                if (!conf.prevObjSkladZmena)
                                    cbPrevObjCilSklad.Enabled = false; else cbPrevObjCilSklad.Enabled = true;
                                break;
                            }
                    }
                    else // prevod obj ale bez cile, nechavam ve vychozim stavu
                        cbPrevObjCilSklad.Enabled = true;
                }
            }
            else
            {
                // No document was loaded, so Next is shown for a partner or a job alone.
                pnlDoklad.Visible = false;
                btnNext.Visible = true;
                btnNext.Focus();
            }

            if (conf.ShowMessages && conf.getValue(xn, "ZPRAVA") != "" && dokladType != 9)
            {
                // The server message shows for every type except 9, and only with
                // conf.ShowMessages.
                FrmDialog d = new FrmDialog(conf, "Zpráva", conf.getValue(xn, "ZPRAVA"), 2);
                d.ShowDialog();
                d.Dispose();
            }
        }

        /// <summary>
        /// The text stays, so the user can correct it. clear(false) resets the fields and panels,
        /// the box turns coral and Next is hidden. The optional notice uses the colour passed in,
        /// which callers take from tbText before it turns coral.
        /// </summary>
        private void itemNotFound(Color color, bool notify)
        {
            clear(false);

            tbText.BackColor = Color.LightCoral;
            btnNext.Visible = false;

            if (notify)
                conf.notifyChyba(this, color);

            tbText.SelectAll();
            tbText.Focus();
        }

        private void clear(bool all)
        {
            // Unchecking fires cbRezimPripravy_CheckStateChanged, so a form left in type 17 goes
            // back to type 9.
            if (conf.isIN(dokladType, "9,17"))
            {
                cbRezimPripravy.CheckState = CheckState.Unchecked;
                cbRezimPripravy.Enabled = true;
            }

            lbJmeno.Text = "";
            lbFirma.Text = "";
            lbUlice.Text = "";
            lbObec.Text = "";
            lbTypDokladu.Text = lbPrice.Text = lbPriceVAT.Text = lbDatum.Text = lbStav.Text = lbText.Text = "";
            lbPrevObjCapt.Text = lbPrevObjDat.Text = lbPrevObjStav.Text = "";

            // Resets the values that the CREATE request reads. loadedInfo, customerIC, table,
            // relTpXX, stavKontroly and byloPrvni are not reset here.
            customerID = -1;
            dodaciID = -1;
            loadedDodaci = null;
            zakazkaID = -1;
            dokladID = -1;
            numOrder = "";
            foreign = "";
            ratio = 1;
            noVAT = false;
            userText = false;
            text = "";

            cbRozpad.Visible = false;
            pnlZakazka.Visible = false;
            pnlDoklad.Visible = false;
            // The panel is hidden first and then shown again for the types in this list. That list
            // is not the same as the constructor's list.
            pnlDoklad.Visible = conf.isIN(dokladType, "7,8,9,16,17");
            if (conf.skupina != "")
            {
                lbTypDokladu.Text = "Svoz. skupina: " + conf.skupina;
            }
            pnlAddress.Visible = false;
            btnNext.Visible = !conf.isIN(dokladType, "7,8,9,11,16,17,18");
            // all is true only after a finished document in cyclic mode. It also empties tbText
            // and resets its colour for the next scan.
            if (all)
            {
                tbText.Text = "";
                tbText.BackColor = Color.LightGreen;
            }

            tbText.SelectAll();
            tbText.Focus();
        }

        /// <summary>
        /// The checks run in order and each failure returns with focus back in tbText. They cover
        /// stores, the partner or job, the document, and the repeat questions for checker slips.
        /// After them come the optional ARES partner creation, the separate path for type 18, and
        /// finally the CREATE request.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (dokladType == 5) // kontrola, jestli je zdrojovej a cilovej sklad 
            {
                // Type 5 needs both stores chosen before the identity check below can run.
                if ((sklad)cbSrc.SelectedItem == null || (sklad)cbTarget.SelectedItem == null)
                {
                    FrmDialog d = new FrmDialog(conf, "Není vybrán sklad", "Nevybrali jste zdrojový nebo cílový sklad!", 2);
                    d.ShowDialog();
                    d.Dispose();
                    return;
                }
            }

            if (dokladType == 14) // kontrola, jestli je inventurni sklad
            {
                if ((sklad)cbInvSklad.SelectedItem == null)
                {
                    FrmDialog d = new FrmDialog(conf, "Není vybrán sklad", "Nevybrali jste sklad pro inventurní seznam!", 2);
                    d.ShowDialog();
                    d.Dispose();
                    return;
                }
            }

            // nelze vydat zbozi mezi identickyma skladama
            if (dokladType == 5 && ((sklad)cbSrc.SelectedItem == (sklad)cbTarget.SelectedItem))
            {
                // The stores are compared as objects. This works because loadSklady puts the same
                // sklad object into both lists.
                FrmDialog d = new FrmDialog(conf, "Shodný sklad", "Vybrali jste shodný zdrojový i cílový sklad!", 2);
                d.ShowDialog();
                d.Dispose();
                return;
            }

            // tedy, je vyber partnera povinnej? na vyskladnovani a prodejky neni
            if ((customerID == -1) && (zakazkaID == -1) && (!conf.isIN(dokladType, "5,3,6,7,8,9,11,13,14,17,18")) && !conf.noDialog)
            {
                // Types outside the list may go on without a partner after a Yes. conf.noDialog
                // skips the question and allows it.
                FrmDialog d = new FrmDialog(conf, "Není vybrán partner", "Nevybrali jste žádného partnera, chcete opravdu vytvořit doklad bez vazby na adresář?", 1);
                if (d.ShowDialog() == DialogResult.No)
                {
                    d.Dispose();
                    tbText.SelectAll();
                    tbText.Focus();
                    return;
                }
                d.Dispose();
            }

            // pro obj je to padla
            if ((customerID == -1) && (zakazkaID == -1) && (conf.isIN(dokladType, "3,6")))
            {
                // Types 3 and 6 need a partner or a job, with no way around it.
                FrmDialog d = new FrmDialog(conf, "Není vybrán partner", "Nelze vytvořit objednávku bez vazby na adresář. Vyberte prosím partnera.", 2);
                d.ShowDialog();
                d.Dispose();
                tbText.SelectAll();
                tbText.Focus();
                return;
            }

            if ((customerID == -1) && (zakazkaID == -1) && (conf.isIN(dokladType, "13")))
            {
                FrmDialog d = new FrmDialog(conf, "Není vybrán partner", "Nelze vytvořit nabídku bez vazby na adresář. Vyberte prosím partnera.", 2);
                d.ShowDialog();
                d.Dispose();
                tbText.SelectAll();
                tbText.Focus();
                return;
            }

            // Document-based types cannot create anything without a loaded document.
            if ((dokladID == -1) && (conf.isIN(dokladType, "7,8,9,11,16,17"))) // tady by krome ID melo byt cislo dokladu, jinak to tvori akorat chybu ve vysledku.             
            {
                FrmDialog d = new FrmDialog(conf, "Není vybrán doklad", "Nevybrali jste žádný doklad ke zpracování.", 2);
                d.ShowDialog();
                d.Dispose();
                tbText.SelectAll();
                tbText.Focus();
                return;
            }

            // nactu tedy identifikace klienta a delam pozadavek na vytvoreni
            bool missing = false;

            // For type 9, state 3 offers to check only the missing items and sets MISSING. State 4
            // asks for confirmation before checking again.
            if (dokladType == 9)
            {
                if (stavKontroly == 3)
                {
                    FrmDialog d = new FrmDialog(conf, "Nekompletní kontrola", "Doklad byl již částečně zkontrolován jako nekompletní. Chcete kontrolovat pouze chybějící položky (ANO) nebo celý doklad (NE)?", 1);
                    if (d.ShowDialog() == DialogResult.Yes)
                        missing = true;
                    d.Dispose();
                }

                if (stavKontroly == 4)
                {
                    FrmDialog d = new FrmDialog(conf, "Opakovaná kontrola", "Doklad byl již zkontrolován jako kompletní, chcete jej zkontrolovat znovu?", 1);
                    if (d.ShowDialog() == DialogResult.No)
                    {
                        tbText.SelectAll();
                        tbText.Focus();
                        return;
                    }
                    d.Dispose();
                }
            }

            // zalozim partnera, pokud jsme stahly jen IČ, je to Ares a může se udělat i celý dodavatel
            if ((customerID == 0) && (customerIC != null) && (customerIC != ""))
            {
                // customerID 0 with an ICO comes from the ARES lookup in getADHeader. Every
                // failure below sets customerID to -1, so the document is created without a
                // partner link.
                FrmDialog d2 = new FrmDialog(conf, "Zakládání v adresáři", "Probíhá založení záznamu v adresáři podle ARESu, prosím vyčkejte...", 0);
                d2.Show();
                Application.DoEvents();
                this.Refresh();
                
                Dictionary<string, string> dd = new Dictionary<string, string>();
                dd.Add("TASK", "ARES");
                dd.Add("ACTION", "CREATE");
                dd.Add("ICO", customerIC.ToString());

                XmlDocument xd = pc.getResponseOnline(pc.convertToXml("REQUEST", dd), true);

                d2.Dispose();

                if (xd == null || xd.GetElementsByTagName("ARES").Count == 0)
                {
                    FrmDialog d3 = new FrmDialog(conf, "Chyba komunikace", "Nepodařilo se založit zákazníka v Pohodě, doklad bude vytvořen bez vazby.", 2);
                    d3.ShowDialog();
                    d3.Dispose();
                    customerID = -1;
                }
                else
                {
                    XmlNode xn = xd.GetElementsByTagName("ARES")[0];
                    int aid = conf.getValueInt(xn, "ADID");
                    if (aid == -1)
                    {
                        FrmDialog d3 = new FrmDialog(conf, "Chyba komunikace", "Nepodařilo se založit zákazníka v Pohodě, doklad bude vytvořen bez vazby.", 2);
                        d3.ShowDialog();
                        d3.Dispose();
                        customerID = -1;
                    }


                    // When pc.offline is set, the new partner is also downloaded into the local
                    // DataStore. customerID takes the new ID only if that download succeeds.
                    if (pc.offline) // data store se vytvoří jen tehdy, kdyz jsem loadedkeyfile, jinak se to tahá z timeru
                    {
                        // download
                        DataStore ds = new DataStore(conf, pc, null);
                        if (!ds.downloadAD(aid))
                        {
                            FrmDialog d3 = new FrmDialog(conf, "Chyba komunikace", "Nepodařilo se založit zákazníka v databázi, doklad bude vytvořen bez vazby.", 2);
                            d3.ShowDialog();
                            d3.Dispose();
                            customerID = -1;
                        }
                        else customerID = aid;

                    } else customerID = aid;
                }
            }

            // Type 18 never sends CREATE. Foreign currency is refused, and otherwise FrmPokladna
            // works on loadedInfo, with OK leading to a clear or a close, just as after CREATE.
            if (dokladType == 18)
            {
                if (foreign != null && foreign != "")
                {
                    FrmDialog d = new FrmDialog(conf, "Likvidace v cizí měně", "Likvidaci nelze provést, Pohoda neumožňuje likvidaci v cizí měně přes komunikační rozhraní.", 2);
                    d.ShowDialog();
                    d.Dispose();
                    tbText.SelectAll();
                    tbText.Focus();
                    return;
                }

                FrmPokladna fp = new FrmPokladna(conf, pc, (XmlNode)this.loadedInfo);
                if (fp.ShowDialog() == DialogResult.OK)
                {
                    if (conf.cyclic) this.clear(true);
                    else this.Close();
                }
                return;


            }


            // The bool values are sent as "True" or "False" through ToString, while the three
            // checkbox values are sent as "1" or "0".
            Dictionary<string, string> req = new Dictionary<string, string>();
            req.Add("TASK", "CREATE");
            req.Add("TYPDOKLADU", this.dokladType.ToString());
            req.Add("TABLE", table.ToString());
            req.Add("MISSING", missing.ToString());
            req.Add("ADIC", this.customerIC);
            req.Add("OBJID", dokladID.ToString());
            req.Add("GROUP", cbGroup.Checked ? "1" : "0");
            req.Add("ROZPAD", cbRozpad.Checked ? "1" : "0");
            req.Add("LIMIT", cbLimit.Checked ? "1" : "0");
            // Stays -1 unless the type is 5. It is passed to FrmPriceChecker.
            int TargetStoreID = -1;
            if (dokladType == 5)
            {
                req.Add("SRCSTORE", ((sklad)cbSrc.SelectedItem).id.ToString());
                req.Add("TARGETSTORE", ((sklad)cbTarget.SelectedItem).id.ToString());
                TargetStoreID = ((sklad)cbTarget.SelectedItem).id;
            }
            if (dokladType == 16)
            {
                // Type 16 sends source store 0 and takes the target from its own panel.
                req.Add("SRCSTORE", "0");
                req.Add("TARGETSTORE", ((sklad)cbPrevObjCilSklad.SelectedItem).id.ToString());
            }
            if (dokladType == 14)
            {
                req.Add("SRCSTORE", ((sklad)cbInvSklad.SelectedItem).id.ToString());
            }
            // A job takes precedence: ZAKID is sent instead of ADID.
            if (this.zakazkaID > -1)
                req.Add("ZAKID", zakazkaID.ToString());
            else req.Add("ADID", this.customerID.ToString());
            req.Add("ADDODACIID", dodaciID.ToString());
            // The last centre and activity come from conf, not from the centreID and activityID
            // fields.
            req.Add("CENTRE", conf.lastCentre.ToString());
            req.Add("ACTIVITY", conf.lastActivity.ToString());
            req.Add("NUMORDER", numOrder);
            req.Add("USETEXT", userText.ToString());
            req.Add("TEXT", text);
            req.Add("FOREIGN", foreign);
            req.Add("RATIO", ratio.ToString());
            req.Add("NOVAT", noVAT.ToString());

            XmlDocument res = null;
            // conf.longCreate switches the request to getResponseXMLlong.
            if (conf.longCreate == true)
                res = pc.getResponseXMLlong(pc.convertToXml("REQUEST", req), true);
            else res = pc.getResponseXML(pc.convertToXml("REQUEST", req), true);

            if (pc.getState(res))
            {
                // FrmPriceChecker receives byloPrvni only with conf.preskakovatHlavicku set, along
                // with the return flag and TargetStoreID. An OK result clears the form in cyclic
                // mode and closes it otherwise.
                FrmPriceChecker fpc = new FrmPriceChecker(conf, pc, this.dokladType, this.table, this.relTpXX, (conf.preskakovatHlavicku ? byloPrvni : ""), this.cbVratka.Checked, TargetStoreID, -1); 
                DialogResult result = fpc.ShowDialog();
                fpc.Dispose();
                if (result == DialogResult.OK)
                {
                    if (conf.cyclic) this.clear(true);
                    else this.Close();
                }
            }
        }

        private void btnKeyb_Click(object sender, EventArgs e)
        {
            // When the OS version string contains "NT", the tablet keyboard is started from a
            // fixed path, with osk.exe as a fallback. Failures are ignored, and the method returns
            // without using conf.showKeyb.
            if (Environment.OSVersion.ToString().Contains("NT"))
            {
                try 
                {                    
                    System.Diagnostics.Process.Start(@"C:\Program Files\Common Files\Microsoft Shared\ink\TabTip.exe", null);
                } catch
                {
                    try
                    {
                        System.Diagnostics.Process.Start(@"c:\WINDOWS\system32\osk.exe", null);
                    } catch
                    {
                    }
                }
                return;
            }
            // After conf.showKeyb, focus goes back to the control saved by tbText_GotFocus. A
            // failed cast or focus call is ignored.
            conf.showKeyb();
            try
            {
                ((TextBox)conf.lastFocused).Focus();
            }
            catch
            {
            }
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            // fch already exists from the constructor. This block rebuilds it only if it is null.
            if (fch == null)
            {
                if (conf.isIN(dokladType, "7,8,16"))
                {
                    fch = new FrmChoose(conf, pc, "OBJ", null, null, dokladType, -1);
                } if (conf.isIN(dokladType, "18"))
                {
                    fch = new FrmChoose(conf, pc, "PPD", null, null, dokladType, -1);
                }
                else
                {
                    fch = new FrmChoose(conf, pc, "AD", null, null, dokladType, -1);
                }
            }

            // Order and receipt types reload by the chosen id through their own lookups. Every
            // other type sends ASKHEADER by the chooser format: ADID, ADID with DODID for "DOD",
            // or ZAKID.
            if (fch.ShowDialog() == DialogResult.OK)
            {
                if (conf.isIN(dokladType, "7,8,16"))
                {
                    getOrderHeader(int.Parse(fch.id));
                    return;
                }
                else if (conf.isIN(dokladType, "18"))
                {
                    getReceiptHeader(int.Parse(fch.id));
                    return;
                }

                // jinak
                Dictionary<string, string> dd = new Dictionary<string, string>();
                dd.Add("TASK", "ASKHEADER");
                dd.Add("TYPDOKLADU", this.dokladType.ToString());
                if (fch.format == "AD")
                    dd.Add("ADID", fch.id);
                if (fch.format == "DOD")
                {
                    dd.Add("ADID", fch.id);
                    dd.Add("DODID", fch.idDodaci);
                }
                if (fch.format == "ZAK")
                    dd.Add("ZAKID", fch.id);
                dd.Add("FULL", "0");
                XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", dd), true);
                if (xd == null) return;
                XmlNodeList xnl = xd.GetElementsByTagName("PARTNER");
                if (xnl.Count == 0)
                {
                    itemNotFound(tbText.BackColor, false);
                    return;
                }

                // Exactly one PARTNER is loaded. More than one leaves the form as it was.
                if (xnl.Count == 1)
                {
                    getCustomerDetails(xnl[0]);
                }
            }
        }

        /// <summary>
        /// Redraws the billing address from loadedInfo and marks its button bold. The delivery
        /// address picker is hidden in this view.
        /// </summary>
        private void btnFakturacni_Click(object sender, EventArgs e)
        {
            lbJmeno.Text = conf.getValue(loadedInfo, "JMENO");
            lbFirma.Text = conf.getValue(loadedInfo, "FIRMA");
            lbUlice.Text = conf.getValue(loadedInfo, "ULICE");
            lbObec.Text = conf.getValue(loadedInfo, "PSC") + " " + conf.getValue(loadedInfo, "OBEC");
            btnFakturacni.Font = new Font("Tahoma", 10 * conf.fontRatio, System.Drawing.FontStyle.Bold);
            btnDodaci.Font = new Font("Tahoma", 10 * conf.fontRatio, System.Drawing.FontStyle.Regular);
            btnVybratDodaci.Visible = false;
        }

        private void btnDodaci_Click(object sender, EventArgs e)
        {
            // Without a separate delivery record, the second set of address fields in the partner
            // node is shown. Otherwise the fields come from loadedDodaci.
            if (dodaciID == -1)
            {
                lbJmeno.Text = conf.getValue(loadedInfo, "JMENO2");
                lbFirma.Text = conf.getValue(loadedInfo, "FIRMA2");
                lbUlice.Text = conf.getValue(loadedInfo, "ULICE2");
                lbObec.Text = conf.getValue(loadedInfo, "PSC2") + " " + conf.getValue(loadedInfo, "OBEC2");
            }
            else
            {
                lbJmeno.Text = conf.getValue(loadedDodaci, "JMENO");
                lbFirma.Text = conf.getValue(loadedDodaci, "FIRMA");
                lbUlice.Text = conf.getValue(loadedDodaci, "ULICE");
                lbObec.Text = conf.getValue(loadedDodaci, "PSC") + " " + conf.getValue(loadedDodaci, "OBEC");
            }

            btnFakturacni.Font = new Font("Tahoma", 10 * conf.fontRatio, System.Drawing.FontStyle.Regular);
            btnDodaci.Font = new Font("Tahoma", 10 * conf.fontRatio, System.Drawing.FontStyle.Bold);
            // The picker shows only when the partner node reports more than 0 delivery addresses
            // and the type is one of 0, 2, 3, 4, 5 and 13.
            btnVybratDodaci.Visible = conf.getValueInt(loadedInfo, "DODACI") > 0 && conf.isIN(dokladType, "0,2,3,4,5,13");

        }

        private void btnVybratDodaci_Click(object sender, EventArgs e)
        {
            // The name passed on is "firm, name" with the edge commas and spaces trimmed. With an
            // empty firm and the name "Jan", ", Jan" becomes "Jan". The PSC and OBEC are joined
            // with two spaces.
            FrmListDodaci fld = new FrmListDodaci(conf, pc, conf.getValueInt(loadedInfo, "ADID"), conf.getValue(loadedInfo, "ICO"), conf.getValue(loadedInfo, "ADCISLO"), (this.conf.getValue(loadedInfo, "FIRMA").Trim() + ", " + conf.getValue(loadedInfo, "JMENO").Trim()).Trim().Trim(',').Trim(), conf.getValue(loadedInfo, "ULICE").Trim(), (conf.getValue(loadedInfo, "PSC").Trim() + "  " + conf.getValue(loadedInfo, "OBEC").Trim()).Trim());
            // Cancel keeps the current delivery address and only redraws the delivery view.
            if (fld.ShowDialog() == DialogResult.Cancel)
            {
                fld.Dispose();
                btnDodaci_Click(btnDodaci, null);
                return;
            }

            fld.Dispose();
            // The chosen id and node are read from the dialog after Dispose, and the delivery view
            // is then redrawn from them.
            dodaciID = fld.selectedID;
            loadedDodaci = fld.loadedDodaci;
            btnDodaci_Click(btnDodaci, null);
        }

        private void tbText_GotFocus(object sender, EventArgs e)
        {
            // Saved so that btnKeyb_Click can put focus back into the text box.
            conf.lastFocused = (TextBox)sender;
        }

        private void cbGroup_CheckStateChanged(object sender, EventArgs e)
        {
            // Every change of the checkbox is saved to the configuration at once. The Checked
            // assignment in the constructor fires this as well whenever it changes the state.
            conf.Sdruzovani = cbGroup.Checked;
            conf.saveConf();
        }

        private void cbLimit_CheckStateChanged(object sender, EventArgs e)
        {
            conf.VybranySklad = cbLimit.Checked;
            conf.saveConf();
        }

        private void cbRozpad_CheckStateChanged(object sender, EventArgs e)
        {
            conf.Rozpad = cbRozpad.Checked;
            conf.saveConf();
        }

        private void label1_Click(object sender, EventArgs e)
        {
            // Clicking the footer label shows the version and server from conf.
            FrmDialog d = new FrmDialog(conf, conf.version, conf.server);
            d.ShowDialog();
            d.Dispose();
        }

        private void btnDetails_Click(object sender, EventArgs e)
        {
            // Type 9 opens FrmCheckerDetail and returns focus to tbText. Every other type opens
            // FrmSlipHeaderDetail. Both forms receive this form.
            if (dokladType == 9)
            {
                FrmCheckerDetail fch = new FrmCheckerDetail(conf, pc, this);
                fch.ShowDialog();
                fch.Dispose();
                tbText.SelectAll();
                tbText.Focus();
                return;
            }
            FrmSlipHeaderDetail fsh = new FrmSlipHeaderDetail(conf, pc, this);
            fsh.ShowDialog();
            fsh.Dispose();
        }

        /// <summary>
        /// Shared by all four store combo boxes. On Enter it looks for a store whose IDS equals the
        /// typed text, ignoring case and any "%" signs, so "%hl" matches "HL". A match selects that
        /// store and moves focus to Next. No match turns the box coral, beeps and selects the text
        /// again.
        /// </summary>
        private void cbStore_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                e.Handled = true;

                bool found = false;
                foreach (sklad s in ((ComboBox)sender).Items)
                {
                    if (s.IDS.ToLower() == ((ComboBox)sender).Text.Replace("%", "").ToLower())
                    {
                        ((ComboBox)sender).SelectedItem = s;
                        found = true;
                        ((ComboBox)sender).BackColor = Color.White;
                        btnNext.Focus();
                        break;
                    }
                }
                if (!found)
                {
                    ((ComboBox)sender).BackColor = Color.LightCoral;
                    System.Media.SystemSounds.Exclamation.Play();
                    ((ComboBox)sender).SelectAll();
                    ((ComboBox)sender).Focus();
                }

            }
        }

        private void tbText_TextChanged(object sender, EventArgs e)
        {

        }

        private void cbStore_KeyDown(object sender, KeyEventArgs e)
        {
            // A key whose enum name equals conf.altEnter is treated as Enter.
            if (e.KeyCode.ToString() == conf.altEnter)
                cbStore_KeyPress(sender, new KeyPressEventArgs((char)13));
        }

        private void tbText_KeyDown(object sender, KeyEventArgs e)
        {
            // Same alternate Enter key as for the store combo boxes, so the configured key also
            // starts the text lookup.
            if (e.KeyCode.ToString() == conf.altEnter)
                tbText_KeyPress(sender, new KeyPressEventArgs((char)13));
        }

        private void cbRezimPripravy_CheckStateChanged(object sender, EventArgs e)
        {
            // Only types 9 and 17 switch. The checkbox selects 17 and clearing it selects 9, and
            // nothing else on the form changes with the type.
            if (conf.isIN(dokladType, "9,17"))
            {
                if (cbRezimPripravy.Checked)
                    dokladType = 17;
                else dokladType = 9;
            }
        }

        private void btnKontrolaVice_Click(object sender, EventArgs e)
        {
            // Closes the form with Retry instead of OK or Cancel, so the calling code can tell
            // this exit apart from the others.
            this.DialogResult = DialogResult.Retry;
            this.Close();
        }
    }
}
