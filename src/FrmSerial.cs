/*
 * Collects serial or batch identifiers for one stock item until their quantities add up to a
 * target, optionally with expiry dates. Entry runs from the quantity field to the identifier combo
 * box, then to the date picker when expiry is used, and each Enter handler passes control to the
 * next step; a barcode parsed by info128 can fill several fields at once. exists decides, partly
 * through server requests sent via pc, whether an identifier is rejected, merged into an existing
 * line or appended. addSerial stores the line, and newItem resets the inputs and redraws the list.
 * The caller reads serials after DialogResult.OK.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;


namespace WelviVio
{
    public partial class FrmSerial : System.Windows.Forms.Form
    {

        /// <summary>
        /// Row controls for the visible slice of entered lines, created in FrmSerial_Load; index 0
        /// is the top row, which shows the newest line when loadSerials is called with from 0.
        /// </summary>
        Label[] mj;
        Label[] expirace;
        LinkLabel[] serial;
        /// <summary>
        /// Behaviour is selected by value 1, 2 or 9: which barcode field becomes the identifier,
        /// whether the combo list shows status and expiry, and whether each entry is fixed to a
        /// single unit of quantity.
        /// </summary>
        int typVC;
        /// <summary>
        /// Quantity to distribute; it may be negative, and then remaining() is negative too and
        /// button3_Click flips its sign.
        /// </summary>
        double targetMJ;
        double totalMJ;
        int dokladType;
        /// <summary>
        /// Compared with 0, 1 and 2 in exists and validateSN to choose which server checks apply
        /// and how quantities already entered count against availability.
        /// </summary>
        int direction;
        Configuration conf;
        int itemID;
        /// <summary>
        /// Number of visible rows: 4 when each row needs a second line for the expiry, otherwise 8;
        /// both fill the same 128 pixels from y=112 beside the trackbar.
        /// </summary>
        int lines;
        private phCommSync pc;
        string fanum;
        /// <summary>
        /// When non-empty, only this identifier is accepted in tbSN_KeyPress, and the no-serial
        /// button stays hidden.
        /// </summary>
        string desiredSerial = "";
        /// <summary>
        /// Identifier being entered. It comes from the constructor, a parsed barcode or the combo
        /// text and is cleared by addSerial; while it is non-empty, newItem refills tbSN with it
        /// and tbMJ_KeyPress submits it without waiting for identifier input.
        /// </summary>
        string serialZadany = "";
        /// <summary>
        /// Note attached to the next added line, taken from the last parsed barcode.
        /// </summary>
        string note = "";
        bool usesExpiry;
        /// <summary>
        /// Chooses whether a barcode's net weight or its count replaces the typed quantity.
        /// </summary>
        internal bool isWeight;
        /// <summary>
        /// Holds the constructor's skzinvid and is sent as SKZINVID with both server requests.
        /// </summary>
        private int SKZinvID = -1;
        /// <summary>
        /// One entered line. Because it is a struct, reading it from the list gives a copy, so
        /// changes must be written back, as addSerial does when merging; Remove in FrmSerial_Click
        /// finds an entry by comparing all four fields.
        /// </summary>
        internal struct line
        {
            internal double mj;
            internal string serial;
            internal string note;
            /// <summary>
            /// DateTime.MaxValue marks a line without expiry; loadSerials shows fixed text instead
            /// of a date for it.
            /// </summary>
            internal DateTime expirace;
        }
        /// <summary>
        /// Lines in the order entered; remaining() sums their quantities, and loadSerials shows
        /// them newest first.
        /// </summary>
        internal List<line> serials;
        /// <summary>
        /// First expiry seen for each identifier, from the server list or from added lines, so a
        /// known identifier can be added without asking for a date.
        /// </summary>
        Dictionary<String, DateTime> expirations;

        /// <summary>
        /// Last parsed barcode, or null after newItem; while it is valid, tbMJ_TextChanged does not
        /// limit the quantity to the remaining amount.
        /// </summary>
        private info128 info;

        /// <summary>
        /// Stores the context and sizes the row arrays, but the row controls themselves are only
        /// created in FrmSerial_Load. Expiry input is used only when the configuration enables it,
        /// typVC is 2 or 9, and dokladType is one of the listed values.
        /// </summary>
        public FrmSerial(int itemID, int typVC, double targetMJ, bool comp, Configuration conf, int dokladType, phCommSync pc, int direction, string fanum, string desiredSerial, string serialZadany, int skzinvid, bool isWeight)
        {
            InitializeComponent();

            conf.StopAnimation(this);
            expirations = new Dictionary<string, DateTime>();
            // Captions differ for typVC 2 and 9; typVC 1 keeps the designer caption.
            if (typVC == 2)
                lbCaption.Text = "Zadej šarže";
            if (typVC == 9)
                lbCaption.Text = "Zadej !v.č.";
            if (conf.Expirace)
            {
                if (typVC == 2 || typVC == 9)
                {
                    if (conf.isIN(dokladType, "0,1,2,7,8,4,16"))
                        usesExpiry = true;
                }
            }
            dtpExpirace.Visible = lbExpiraceCapt.Visible = btnNoExp.Visible = usesExpiry;
            this.serialZadany = serialZadany;
            this.dokladType = dokladType;
            this.pc = pc;
            this.conf = conf;
            this.desiredSerial = desiredSerial;
            this.fanum = fanum;
            SKZinvID = skzinvid;
            this.direction = direction;
            this.itemID = itemID;
            this.isWeight = isWeight;

            // The no-serial button is hidden when comp is set and whenever a specific identifier
            // is required.
            this.btnNoSerial.Visible = !comp && desiredSerial == "";
            this.serials = new List<line>();

            lines = usesExpiry ? 4 : 8;
            // A large step scrolls by one row less than a page, so one row of overlap stays on
            // screen.
            tb.LargeChange = lines - 1;
            mj = new Label[lines];
            expirace = new Label[lines];
            serial = new LinkLabel[lines];

            this.typVC = typVC;
            this.targetMJ = targetMJ;

            conf.resizeFonts(this);
        }

        /// <summary>
        /// Asks the server for the item's identifiers and fills the combo list, with all sent as
        /// the ALL flag. A null response leaves the list as it was. typVC 1 adds the bare
        /// identifier, while 2 and 9 add a ' (status)' suffix, plus a date after '|' when EXPIRY is
        /// not -1; the input handlers strip that suffix again by cutting before the last '(' and
        /// the space in front of it.
        /// </summary>
        private void fillSN(bool all)
        {
            Dictionary<string, string> task = new Dictionary<string, string>();
            task.Add("TASK", "SERIAL");
            task.Add("LIST", "1");
            task.Add("ALL", all.ToString());
            task.Add("SKZID", itemID.ToString());
            task.Add("SKZINVID", SKZinvID.ToString());

            XmlDocument respXml = pc.getResponseXML(pc.convertToXml("REQUEST", task),true);
            if (respXml == null)
                return;

            XmlNodeList sn = respXml.GetElementsByTagName("SERIAL");
            tbSN.Items.Clear();

            string serial;
            foreach (XmlNode node in sn)
            {
                serial = conf.getValue(node, "SERIAL");

                if (typVC == 1)
                    tbSN.Items.Add(serial);
                else if (typVC == 2)
                {
                    long expiry = conf.getValueLong(node, "EXPIRY");

                    if (expiry == -1)
                        tbSN.Items.Add(serial + " (" + conf.getValue(node, "STAVVC") + ")");
                    else
                    {
                        // EXPIRY is read as a tick count for the DateTime constructor; only the
                        // first expiry for each identifier is kept.
                        DateTime expDate = new DateTime(expiry);
                        tbSN.Items.Add(serial + " (" + conf.getValue(node, "STAVVC") + ") | " + expDate.ToString("d.M.yyyy"));
                        if (!expirations.ContainsKey(serial))
                            expirations.Add(serial, expDate);
                    }
                }
                else if (typVC == 9)
                {
                    long expiry = conf.getValueLong(node, "EXPIRY");

                    if (expiry == -1)
                        tbSN.Items.Add(serial + " (" + conf.getValue(node, "STAVVC") + ")");
                    else
                    {
                        DateTime expDate = new DateTime(expiry);
                        tbSN.Items.Add(serial + " (" + conf.getValue(node, "STAVVC") + ") | " + expDate.ToString("d.M.yyyy"));
                        if (!expirations.ContainsKey(serial))
                            expirations.Add(serial, expDate);
                    }

                }
            }


            tbSN.Focus();
        }

        /// <summary>
        /// Returns how much of the identifier can still be used: the server's AVAILABLE, or 0 when
        /// it is missing, adjusted by the quantities already entered for it in this form. It
        /// returns NaN when the server does not report the identifier as belonging to the item and
        /// dokladType is not 1 or 8. A null response or a missing VALIDATESERIAL element throws,
        /// and exists turns that into a rejection.
        /// </summary>
        double validateSN(int itemID, string serial)
        {
            Dictionary<string, string> task = new Dictionary<string, string>();
            task.Add("TASK", "VALIDATESERIAL");
            task.Add("TYPDOKLADU", dokladType.ToString());
            task.Add("SKZID", itemID.ToString());
            task.Add("SKZINVID", SKZinvID.ToString());
            task.Add("SERIAL", serial);
            XmlDocument respXml = pc.getResponseXML(pc.convertToXml("REQUEST", task),true);
            if (respXml == null)
                throw new Exception();

            XmlNodeList sn = respXml.GetElementsByTagName("VALIDATESERIAL");
            if  (sn.Count==0)
                throw new Exception();
            XmlNode node = sn[0];
            bool belongs = false;
            if (node.Attributes["BELONG"] != null)
                belongs = conf.getValueBool(node, "BELONG");
            
            if (!belongs && !conf.isIN(dokladType, "1,8"))
                return double.NaN;
                
                
            double mj = 0;
            if (node.Attributes["AVAILABLE"] != null)
                mj = conf.getValueDouble(node, "AVAILABLE");

            double ret = 0;
            try
            {
                double inserts = 0;

                foreach (line l in serials)
                {
                    if (l.serial == serial)
                        inserts += l.mj;
                }
                // Example: AVAILABLE 5 with 2 already entered gives 3 for other directions, but 7
                // when direction is 0 or dokladType is 10, so any earlier entry makes the result
                // positive there and exists reports a duplicate.
                if (direction == 0 || dokladType == 10)
                    ret = mj + inserts;
                else
                    ret = mj - inserts;
            }
            catch
            {
                new FrmDialog(conf, "Chyba ověřění", "Chyba při ověřování výrobního čísla", 2);
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Clicking a list row takes that line back out for editing: it is removed, the inputs are
        /// reset, and its quantity and identifier go back into the fields. Empty rows have a null
        /// Tag and are ignored.
        /// </summary>
        private void FrmSerial_Click(object sender, EventArgs e)
        {
            if (((LinkLabel)sender).Tag == null)
                return;

            line removed = (line)((LinkLabel)sender).Tag;
            serials.Remove(removed);
            newItem();
            // Set after newItem, which would otherwise overwrite these fields with its defaults.
            tbMJ.Text = removed.mj.ToString();
            tbSN.Text = removed.serial;
            tbMJ.SelectAll();
        }

        /// <summary>
        /// Target minus every entered quantity; for example, a target of 10 with lines of 3 and 4
        /// leaves 3. The result can be negative when the entries overshoot.
        /// </summary>
        private double remaining()
        {
            double rem = targetMJ;
            foreach (line lin in serials)
            {
                rem -= lin.mj;
            }
            return rem;
        }

        /// <summary>
        /// from counts lines back from the newest one; for example, 10 lines, 8 rows and from 2
        /// show list indices 7 down to 0. When there are no more lines than rows, the trackbar is
        /// disabled and from is forced to 0.
        /// </summary>
        private void loadSerials(int from)
        {
            if (serials.Count <= lines)
            {
                from = 0;
                tb.Enabled = false;
            }
            else
            {
                if (from == 0)
                {
                    // Only a call with from 0, made after each change, resets the range; the
                    // maximum value stands for the newest line because tb_ValueChanged passes
                    // Maximum minus Value.
                    tb.Enabled = true;
                    tb.Minimum = 0;
                    tb.Maximum = serials.Count - lines;
                    tb.Value = tb.Maximum;
                }
                // Clamps from so the last page is still full of rows.
                if (from > (serials.Count - lines))
                    from = (serials.Count - lines);
                
            }

            int to = from + lines;
            if (to > serials.Count)
                to = serials.Count;

            for (int i = from; i < to; i++)
            {
                double v = serials[serials.Count-i-1].mj;
                mj[i - from].Text = v.ToString() + "×";
                serial[i - from].Text = serials[serials.Count-i-1].serial;
                serial[i - from].Tag = serials[serials.Count-i-1];
                if (usesExpiry)
                {
                    if (serials[serials.Count - i - 1].expirace != DateTime.MaxValue)
                        expirace[i - from].Text = serials[serials.Count - i - 1].expirace.ToString("d.M.yyyy");
                    else
                        expirace[i - from].Text = "expirace neuvedena";
                }

            }
            // Clears the rows beyond the data; their null Tag makes FrmSerial_Click ignore them.
            for (int i = to; i < from + lines; i++)
            {
                mj[i - from].Text = "";
                serial[i - from].Text = "";
                serial[i - from].Tag = null;
                if (usesExpiry)
                    expirace[i - from].Text = "";
            }
        }

        /// <summary>
        /// Enter in the quantity field first tries to read the text as a barcode, and a valid one
        /// can supply the expiry, the identifier and, depending on isWeight, the quantity. The
        /// handler then either moves on to the identifier or reports an error.
        /// </summary>
        private void tbMJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' )
            {
                if (!conf.disableEAN128)
                {
                    info = new info128(null, tbMJ.Text, true, conf.serIgnoreZero128, conf.ignoreBrackets128, ' ');
                    if (info.valid)
                    {
                        // DateTime.MaxValue means the barcode carried no such date, and the
                        // expiration date takes precedence over best-before.
                        if (info.expiration != DateTime.MaxValue)
                            dtpExpirace.Value = info.expiration;
                        else if (info.bestbefore != DateTime.MaxValue)
                            dtpExpirace.Value = info.bestbefore;

                        if (typVC == 2)
                            serialZadany = info.batch;
                        else if (typVC == 9)
                            serialZadany = info.serial;
                        else if (typVC == 1)
                            serialZadany = info.serial;

                        tbSN.Text = serialZadany;

                        // Writing the quantity runs tbMJ_TextChanged again, which skips the limit
                        // check because info is valid.
                        if ((isWeight && info.nettoSpec) || (!isWeight && info.countSpec))
                        {
                            if (isWeight)
                                tbMJ.Text = info.netto.ToString();
                            else
                                tbMJ.Text = info.count.ToString();
                        }
                    }
                }

                // The background colour is the validity flag set by tbMJ_TextChanged.
                if (tbMJ.BackColor != Color.LightCoral)
                {
                    // A known identifier is submitted directly; the null sender tells
                    // tbSN_KeyPress to keep serialZadany instead of re-reading the combo text.
                    if (serialZadany != null && serialZadany != "")
                        tbSN_KeyPress(null, new KeyPressEventArgs('\r'));
                    else
                    {
                        tbSN.Enabled = true;
                        tbSN.Focus();
                    }
                    btnNoSerial.Enabled = !conf.EvidPovinne;
                }
                else
                {
                    conf.notifyChyba(this,tbMJ.BackColor);
                    serialZadany = null;
                    tbMJ.SelectAll();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Rewrites shortcut prefixes, then marks the quantity valid (green) or invalid (coral).
        /// For example, '005' becomes '-5', a leading ';' turns into '-', and a leading q or Q is
        /// dropped. Each rewrite sets Text again, which re-enters this handler.
        /// </summary>
        private void tbMJ_TextChanged(object sender, EventArgs e)
        {
            if (tbMJ.Text.StartsWith("00"))
            {
                tbMJ.Text = "-" + tbMJ.Text.Substring(2);
                tbMJ.SelectionStart=1;
            }

            if (tbMJ.Text.StartsWith(";"))
            {
                // Replace changes every ';' in the text, not only the leading one.
                tbMJ.Text = tbMJ.Text.Replace(";", "-");
                tbMJ.SelectionStart = 1;
            }

            if (tbMJ.Text.ToLower().StartsWith("q"))
            {
                tbMJ.Text = tbMJ.Text.Substring(1);
                tbMJ.SelectionStart = 0;
            }

            try
            {
                // Dots become commas before parsing, so with a culture that uses the decimal comma
                // either key can serve as the separator.
                double newv = double.Parse(tbMJ.Text.Replace('.', ','));
                // The value is invalid when parsing fails, on NaN, or when its absolute value
                // exceeds the absolute remaining amount and no valid barcode is held; for example,
                // with 3 remaining, 5 is rejected while -2 passes.
                if (double.IsNaN(newv) || Math.Abs(newv) > Math.Abs(remaining()) && (info == null || !info.valid))
                    throw new Exception();
                tbMJ.BackColor = Color.LightGreen;
            }
            catch
            {
                tbMJ.BackColor = Color.LightCoral;
            }
        }

        /// <summary>
        /// Enter on a non-empty identifier resolves serialZadany, checks it against desiredSerial,
        /// and then either adds the line or asks for an expiry. Typed or scanned text, with no list
        /// item selected, is tried as a barcode; a selected list item, or disabled barcode parsing,
        /// takes the text with its ' (status)' suffix removed. A null sender, used by
        /// tbMJ_KeyPress, keeps serialZadany as it is.
        /// </summary>
        private void tbSN_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' && tbSN.Text != "")
            {
                if (!conf.disableEAN128 && sender!=null && tbSN.SelectedIndex == -1 )
                {
                    info = new info128(null, tbSN.Text, true, conf.serIgnoreZero128, conf.ignoreBrackets128, ' ');
                    // A barcode must carry the field that typVC needs: the batch for 2, and the
                    // serial for 1 and 9.
                    if (info != null && info.valid && ((typVC==1 && info.serial != null)
                        || (typVC==2 && info.batch != null)
                        || (typVC==9 && info.serial != null)))
                    {
                        if (info.expiration != DateTime.MaxValue)
                            dtpExpirace.Value = info.expiration;
                        else if (info.bestbefore != DateTime.MaxValue)
                            dtpExpirace.Value = info.bestbefore;

                        if (typVC == 2)
                            serialZadany = info.batch;
                        else if (typVC == 9)
                            serialZadany = info.serial;
                        else if (typVC == 1)
                            serialZadany = info.serial;

                        // With spisoveFunkce, the note joins the x91, note and x92 values with ' |
                        // ' and trims the separators; for example, only a note 'N' gives ' | N',
                        // which is trimmed to 'N'.
                        if (conf.spisoveFunkce)
                        {
                            note = "";
                            if (info.x91 != null && info.x91 != "")
                                note += info.x91;
                            if (info.note != null && info.note != "")
                                note += " | " + info.note;
                            if (info.x92 != null && info.x92 != "")
                                note += " | " + info.x92;
                            note = note.Trim(' ', '|');
                        }
                        else
                            note = info.note;

                        tbSN.Text = serialZadany;
                    }
                    else if (info != null && info.valid)
                    {
                        tbSN.Focus();
                        tbSN.SelectAll();
                        tbSN.BackColor = Color.LightCoral;
                        conf.notifyChyba(this,tbSN.BackColor);
                        return;
                    }
                    else
                    {
                        // Not a barcode, so the text is taken with its ' (status)' suffix cut off;
                        // for example, 'ABC (X)' gives 'ABC'.
                        serialZadany = tbSN.Text;
                        if (serialZadany.LastIndexOf('(') > 0)
                            serialZadany = serialZadany.Substring(0, serialZadany.LastIndexOf('(') - 1);
                    }

                    
                }
                else if (sender != null)
                {
                    serialZadany = tbSN.Text;
                    if (serialZadany.LastIndexOf('(') > 0)
                        serialZadany = serialZadany.Substring(0, serialZadany.LastIndexOf('(') - 1);
                }

                e.Handled = true;

                if (desiredSerial != "" && desiredSerial != serialZadany)
                {
                    tbSN.Focus();
                    tbSN.SelectAll();
                    tbSN.BackColor = Color.LightCoral;
                    conf.notifyChyba(this,tbSN.BackColor);
                    return;
                }

                // Expiry is taken in this order: a date from the barcode, then a date already
                // known for the identifier; otherwise the picker is enabled, and
                // dtpExpirace_KeyPress or btnNoExp_Click finish the entry.
                if (usesExpiry)
                {
                    btnNoSerial.Enabled = false;
                    if (info != null && info.valid && serialZadany != null && serialZadany != ""
                        && (info.expiration != DateTime.MaxValue || info.bestbefore != DateTime.MaxValue))
                    {
                        e.Handled = true;
                        if (info.expiration != DateTime.MaxValue)
                            addSerial(exists(serialZadany, info.expiration), info.expiration, note);
                        else if (info.bestbefore != DateTime.MaxValue)
                            addSerial(exists(serialZadany, info.bestbefore), info.bestbefore, note);
                    }
                    else if (expirations.ContainsKey(serialZadany))
                    {
                        dtpExpirace.Value = expirations[serialZadany];
                        e.Handled = true;
                        addSerial(exists(serialZadany, dtpExpirace.Value.Date), dtpExpirace.Value.Date, note);
                        // Remembered in the configuration like a manually picked date.
                        conf.lastExp = dtpExpirace.Value.Date;
                    }
                    else
                    {
                        dtpExpirace.Enabled = true;
                        btnNoExp.Enabled = true;
                        dtpExpirace.Focus();
                    }
                    

                }
                else
                {
                    // For typVC 1 and 9 an identifier may not repeat: exists returning either an
                    // index or -2 marks the field, and with dokladType 9 exists is not called at
                    // all. Accepted entries are appended as new lines, while typVC 2 merges its
                    // quantity into an existing line for the same identifier.
                    if (typVC == 1 || typVC == 9)
                    {
                        if (dokladType != 9 && exists(serialZadany, DateTime.MaxValue) != -1)
                        {
                            tbSN.Focus();
                            tbSN.SelectAll();
                            tbSN.BackColor = Color.LightCoral;
                        }
                        else
                        {
                            // With spisoveFunkce, a barcode's expiration is stored even without
                            // expiry input; it may be DateTime.MaxValue.
                            if (conf.spisoveFunkce && info != null)
                                addSerial(-1, info.expiration, note);
                            else
                                addSerial(-1, DateTime.MaxValue, note);
                        }
                    }
                    else
                        addSerial(exists(serialZadany, DateTime.MaxValue), DateTime.MaxValue, note);
                }
            }
        }

        /// <summary>
        /// pos comes from exists: -2 rejects the entry and leaves the inputs as they are, -1
        /// appends, and any other value is the index of a line whose quantity grows by the typed
        /// amount while its expiry and note stay. A zero quantity adds nothing and only resets the
        /// inputs.
        /// </summary>
        private void addSerial(int pos, DateTime expirace, string note)
        {
            if (pos == -2)
                return;

            string serial1;
            // For typVC 2 and 9 the ' (status)' suffix from the combo list is cut off; the
            // placeholder NEDEF. is taken as it is.
            if ( (typVC==2 || typVC==9) && tbSN.Text != "NEDEF." && tbSN.Text.LastIndexOf('(') > 0)
                serial1 = tbSN.Text.Substring(0, tbSN.Text.LastIndexOf('(') - 1);
            else
                serial1 = tbSN.Text;

            if (double.Parse(tbMJ.Text.Replace('.', ',')) == 0)
            {
                newItem();
                return;
            }

            if (pos == -1)
            {
                serials.Add(new line() { mj = double.Parse(tbMJ.Text.Replace('.', ',')), serial = serial1, expirace = expirace,note=note});
            }
            else
            {
                line lin = serials[pos];
                lin.mj = lin.mj + double.Parse(tbMJ.Text.Replace('.', ','));
                // Writes the modified copy back, because the struct in the list is not changed in
                // place.
                serials[pos] = lin;
            }
            // Records the first expiry for this identifier so a later entry can reuse it without
            // the picker.
            if (expirace != DateTime.MaxValue && !expirations.ContainsKey(serial1))
                expirations.Add(serial1, expirace);

            // Cleared so that newItem does not put the identifier back into tbSN.
            serialZadany = "";
            newItem();
        }

        /// <summary>
        /// Resets the inputs for the next line, redraws the list from its newest end and updates
        /// the counters; for example, a target of 10 with 4 entered shows '/6' and '4/10'. It then
        /// decides where input continues.
        /// </summary>
        private void newItem()
        {

            info = null;
            tbSN.Text = "";
            btnNoExp.Enabled = false;
            btnNoSerial.Enabled = false;
            dtpExpirace.Enabled = false;
            tbSN.Enabled = false;
            if (serialZadany != null && serialZadany != "")
            {
                tbSN.Text = serialZadany;
                tbSN.Enabled = false;
                btnNoSerial.Enabled = false;
            }
            loadSerials(0);
            double remain = remaining();
            lbRemain.Text = "/" + remain.ToString();
            lbInserted.Text = (targetMJ - remain).ToString() + "/" + targetMJ.ToString();
            // For typVC 1 and 9 the quantity is locked to one unit with the sign of the remaining
            // amount, for example -1 when -3 remain, so only the identifier is entered; the zero
            // branch keeps the division from running when nothing remains.
            if (typVC == 1 || typVC == 9)
            {
                tbMJ.BackColor = Color.White;
                tbMJ.Enabled = false;
                if (remain == 0)
                {
                    tbMJ.Text = "0";
                    tbSN.Enabled = false;
                    btnInsert.Focus();
                }
                else
                {
                    btnNoSerial.Enabled = !conf.EvidPovinne;
                    tbMJ.Text = ((int)(remain / Math.Abs(remain))).ToString();
                    tbSN.Enabled = true;
                    tbSN.Focus();
                }
            }
            else
            {
                if (remain == 0)
                {
                    tbMJ.Text = "0";
                    tbMJ.Enabled = false;
                    tbSN.Enabled = false;
                    tbMJ.BackColor = Color.White;
                    tbSN.BackColor = Color.White;
                    btnInsert.Focus();
                }
                else
                {
                    // Other types prefill the whole remaining amount and select it for overtyping.
                    tbMJ.Enabled = true;
                    tbMJ.Text = remaining().ToString();

                    tbMJ.Focus();
                    tbMJ.SelectAll();
                }
            }
        }

        private void tbSN_TextChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Decides how an identifier is stored: it returns the index of an existing line to merge
        /// into, -1 to append, or -2 to reject after showing a dialog. Without server validation it
        /// only looks for a line with the same identifier; otherwise the result of validateSN is
        /// checked against the document type and direction.
        /// </summary>
        private int exists(string serial, DateTime expirace)
        {
            // For typVC 1 and 9, the placeholder NEDEF. merges with an earlier placeholder line,
            // so units without an identifier collect in one line.
            if (serial == "NEDEF.")
            {
                if (typVC == 1 || typVC == 9)
                {
                    for (int i = 0; i < serials.Count; i++)
                    {
                        if (serials[i].serial == serial)
                            return i;
                    }
                    return -1;
                }
            }

            // Only a local lookup runs when offline, for the placeholder, or when the
            // configuration flags for this direction and type skip server checking.
            if (pc.offline
                || serial == "NEDEF."
                || (conf.EvidPrijem && direction == 0)
                || (!conf.valSerCHECK && direction == 2)
                || (!conf.EvidVydej && direction == 1)
                || (direction == 0 && typVC == 2))
            {
                for (int i = 0; i < serials.Count; i++)
                {
                    if (serials[i].serial == serial)
                        return i;
                }
                return -1;
            }

            double mj;
            try
            {
                mj = validateSN(itemID, serial);
            }
            catch
            {
                FrmDialog dial = new FrmDialog(conf, "Chyba ověřění", "Chyba při ověřování výrobního čísla", 2);
                dial.ShowDialog();
                dial.Dispose();
                return -2;
            }
            // NaN means the identifier is not registered for the item; the listed document types
            // accept it anyway.
            if (double.IsNaN(mj) && !conf.isIN(dokladType,"1,4,8,10,14"))
            {
                FrmDialog dial = new FrmDialog(conf, "Chybné výrobní číslo", "Uvedené výrobní číslo není u zásoby evidováno.", 2);
                dial.ShowDialog();
                dial.Dispose();
                return -2;
            }

            // dokladType 10 never merges, and for typVC 1 and 9 any positive amount, which
            // includes quantities already entered in this form, counts as a duplicate.
            if (dokladType == 10)
            {
                if (mj > 0 && (typVC == 1 || typVC == 9))
                {
                    FrmDialog dial = new FrmDialog(conf, "Duplicita výr.č.", "Zadané výrobní číslo již bylo do inventury zadáno.", 2);
                    dial.ShowDialog();
                    dial.Dispose();
                    return -2;
                }
                return -1;
            }

            // For direction 0, a positive amount means the identifier is already known, so it is
            // refused.
            if (direction == 0 && !conf.isIN(dokladType, "9,14"))
            {
                if (mj > 0)
                {
                    FrmDialog dial = new FrmDialog(conf, "Duplicita výr.č.", "Zadané výrobní číslo již bylo přijato.", 2);
                    dial.ShowDialog();
                    dial.Dispose();
                    return -2;
                }
                return -1;
            }

            // validateSN has already subtracted what this form holds, so with 5 available and 2
            // entered, a request for 4 is refused. A NaN amount compares false and never triggers
            // this refusal.
            if (direction == 1 && dokladType != 9)
            {
                double inserted = double.Parse(tbMJ.Text.Replace('.', ','));
                if (inserted > mj)
                {
                    FrmDialog dial = new FrmDialog(conf, "Chyba výdeje", "Požadované množství zásoby není na skladě.", 2);
                    dial.ShowDialog();
                    dial.Dispose();
                    return -2;
                }


                for (int i = 0; i < serials.Count; i++)
                {
                    if (serials[i].serial == serial)
                        return i;
                }
                return -1;
            }


            // The remaining directions apply the same limit, except for dokladType 9.
            double inserted2 = double.Parse(tbMJ.Text.Replace('.', ','));
            if (inserted2 > mj && dokladType != 9)
            {
                FrmDialog dial = new FrmDialog(conf, "Chyba výr. čísla", "Zadané výrobní číslo již bylo použito.", 2);
                dial.ShowDialog();
                dial.Dispose();
                return -2;
            }

            for (int i = 0; i < serials.Count; i++)
            {
                if (serials[i].serial == serial)
                    return i;
            }
            return -1;
        }

        private void tb_ValueChanged(object sender, System.EventArgs e)
        {
            // A Value equal to Maximum shows the newest lines, and each step away from it shows
            // one older line.
            loadSerials(tb.Maximum - tb.Value);
        }

        /// <summary>
        /// Finishes with OK when nothing remains, comparing with the sign of the target so negative
        /// targets work the same way; for example, a target of -5 with -3 entered leaves -2,
        /// flipped to 2, so the user is asked whether to accept the incomplete amount.
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e)
        {
            if ((targetMJ < 0 ? -remaining() : remaining()) <= 0)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                FrmDialog dial = new FrmDialog(conf, "Nekompletní ev. čísla", "Nebyl zadán požadovaný počet evidenčních čísel, vložit nekompletní množství?", 1);
                if (dial.ShowDialog() == DialogResult.Yes)
                {
                    dial.Dispose();
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                    dial.Dispose();
            }
        }

        /// <summary>
        /// Focus colours overwrite the validity colour set by tbMJ_TextChanged, and the no-serial
        /// and no-expiry buttons are disabled while the quantity is being edited.
        /// </summary>
        private void tb_GotFocus(object sender, EventArgs e)
        {
            btnNoSerial.Enabled = btnNoExp.Enabled = false;
            ((TextBox)sender).BackColor = Color.LightGreen;
            ((TextBox)sender).SelectAll();
        }

        /// <summary>
        /// While the identifier box has focus the no-serial button is enabled; on leaving,
        /// cb_LostFocus sets it from EvidPovinne.
        /// </summary>
        private void cb_GotFocus(object sender, EventArgs e)
        {
            btnNoSerial.Enabled = true;
            ((ComboBox)sender).BackColor = Color.LightGreen;
            ((ComboBox)sender).SelectAll();
        }

        private void tb_LostFocus(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.White;
            btnNoSerial.Enabled = false;

        }
        private void cb_LostFocus(object sender, EventArgs e)
        {
            ((ComboBox)sender).BackColor = Color.White;
            btnNoSerial.Enabled = !conf.EvidPovinne;
        }

        /// <summary>
        /// Stores the pending quantity under the placeholder NEDEF.; for typVC 1 and 9, exists
        /// merges it with an earlier placeholder line.
        /// </summary>
        private void btnNoSerial_Click(object sender, EventArgs e)
        {
            tbSN.Text = "NEDEF.";
            addSerial(exists("NEDEF.", DateTime.MaxValue), DateTime.MaxValue, note);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void cbAll_CheckStateChanged(object sender, EventArgs e)
        {

            // A checked box asks for the list with ALL set to false, and an unchecked box with ALL
            // set to true.
            fillSN(!cbAll.Checked);
        }

        private void btnKeyb_Click(object sender, EventArgs e)
        {

        }

        private void dtpExpirace_GotFocus(object sender, EventArgs e)
        {
            ((DateTimePicker)sender).BackColor =Color.LightGreen;
        }

        private void dtpExpirace_LostFocus(object sender, EventArgs e)
        {
            ((DateTimePicker)sender).BackColor = Color.White;
        }

        /// <summary>
        /// Enter in the date picker adds the pending identifier with the date part of the picked
        /// value and remembers that date in conf.lastExp.
        /// </summary>
        private void dtpExpirace_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' )
            {

                string serial=tbSN.Text;
                if (serial.LastIndexOf('(') > 0)
                    serial=serial.Substring(0, serial.LastIndexOf('(') - 1);
                e.Handled=true;

                addSerial(exists(serial, dtpExpirace.Value.Date), dtpExpirace.Value.Date, note);
                conf.lastExp = dtpExpirace.Value.Date;
            }

        }

        /// <summary>
        /// Adds the pending identifier without expiry, which is stored as DateTime.MaxValue.
        /// </summary>
        private void btnNoExp_Click(object sender, EventArgs e)
        {

            string serial = tbSN.Text;
            if (serial.LastIndexOf('(') > 0)
                serial = serial.Substring(0, serial.LastIndexOf('(') - 1);

            addSerial(exists(serial,DateTime.MaxValue),DateTime.MaxValue, note);
        }

        /// <summary>
        /// On NT-based systems this starts the touch keyboard, falls back to the on-screen keyboard
        /// and ignores a second failure; elsewhere the configuration shows its own keyboard.
        /// </summary>
        private void btnKeyb_Click_1(object sender, EventArgs e)
        {
            if (Environment.OSVersion.ToString().Contains("NT"))
            {
                try
                {
                    Process.Start(@"C:\Program Files\Common Files\Microsoft Shared\ink\TabTip.exe");
                }
                catch
                {
                    try
                    {
                        Process.Start(@"c:\WINDOWS\system32\osk.exe");
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                conf.showKeyb();
            }
        }

        /// <summary>
        /// A preset identifier is handled first; then the list rows are built, the combo list is
        /// loaded when offering is enabled, and newItem sets up the first entry.
        /// </summary>
        private void FrmSerial_Load(object sender, EventArgs e)
        {
            if (serialZadany != null && serialZadany != "" && expirations.ContainsKey(serialZadany))
            {
                addSerial(exists(serialZadany, expirations[serialZadany]), expirations[serialZadany], note);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else if (serialZadany != null && serialZadany != "")
            {
                // Replays Enter in the quantity field so the preset identifier goes through the
                // normal entry path.
                tbMJ_KeyPress(tbMJ, new KeyPressEventArgs('\r'));
            }
            Location = conf.corner;
          
            for (int i = 0; i < lines; i++)
            {
                mj[i] = new Label();
                // Rows start at y=112 below the separator, and with expiry each row takes 32
                // pixels, the lower half holding the expiry label; for example, row 2 sits at 176
                // with its date at 192. Bounds are given in 96-dpi units and then scaled by
                // conf.ratio.
                mj[i].Bounds = new Rectangle(5, 112 + i * (usesExpiry ? 32 : 16), 50, 16);
                mj[i].Font = new Font(FontFamily.GenericSansSerif, 9 * conf.fontRatio, FontStyle.Regular);
                mj[i].BackColor = i % 2 == 0 ? Color.Gainsboro : Color.White;
                mj[i].TextAlign = ContentAlignment.TopRight;
                mj[i].Scale(conf.ratio);
                serial[i] = new LinkLabel();
                serial[i].Bounds = new Rectangle(55, 112 + i * (usesExpiry ? 32 : 16), 160, 16);
                serial[i].Font = new Font(FontFamily.GenericSansSerif, 9*conf.fontRatio, FontStyle.Regular);
                serial[i].BackColor = i % 2 == 0 ? Color.Gainsboro : Color.White;
                // Clicking an identifier reopens its line through FrmSerial_Click.
                serial[i].Click += new EventHandler(FrmSerial_Click);
                serial[i].Scale(conf.ratio);
               
                if (usesExpiry)
                {
                    expirace[i] = new Label();
                    expirace[i].Bounds = new Rectangle(5, 112 + i * 32 + 16, 210, 16);
                    expirace[i].Font = new Font(FontFamily.GenericSansSerif, 9 * conf.fontRatio, FontStyle.Regular);
                    expirace[i].TextAlign = ContentAlignment.TopRight;
                    expirace[i].BackColor = i % 2 == 0 ? Color.Gainsboro : Color.White;
                    expirace[i].Scale(conf.ratio);
                    Controls.Add(expirace[i]);
                }
                Controls.Add(mj[i]);
                Controls.Add(serial[i]);
            }
                // The combo list is offered only when the configuration allows it and the document
                // type is listed or expiry is used; types 1, 4, 8 and 9 end up unchecked, and the
                // others checked.
                if (conf.EvidNabizet && (conf.isIN(dokladType, "0,2,5,10,7,14,4,15,16,9") || usesExpiry))
                {
                    cbAll.Visible = true;
                    if (dokladType == 9)
                        cbAll.Checked = false;
                    // Setting CheckState to a new value raises CheckStateChanged (on Mono too, unlike
                    // Checked), which calls fillSN; fillSN is called directly only when the value
                    // already matches, so the list loads once either way.
                    if (cbAll.Checked == (!conf.isIN(dokladType, "1,4,8,9")))
                        fillSN(!cbAll.Checked);
                    else
                        cbAll.CheckState = conf.isIN(dokladType, "1,4,8,9") ? CheckState.Unchecked : CheckState.Checked;
                }
            
            

            // Prepares the first entry and draws the empty or preset list.
            newItem();
        }

        private void label1_Click(object sender, EventArgs e)
        {
            // Shows the version and server in a dialog.
            FrmDialog dial = new FrmDialog(conf, conf.version, conf.server);
            dial.ShowDialog();
            dial.Dispose();

        }
        private void dtpExpirace_KeyDown(object sender, KeyEventArgs e)
        {
            // A key whose name matches conf.altEnter acts as Enter in the date picker.
            if (e.KeyCode.ToString() == conf.altEnter)
            {
                dtpExpirace_KeyPress(sender, new KeyPressEventArgs('\r'));
            }
        }
    }
}
#pragma warning restore 1591
