/*
 * Drives a form that collects stock items and quantities to be packed into the obal list passed
 * in, then sends them to the server in one run. A scanned or typed code, or a pick from FrmChoose,
 * loads an item and sets typVC, which decides the next step: a quantity alone, a serial or batch,
 * or a serial plus an expiry date. Each confirmed entry goes through addItem into items, which
 * recomputes used and calls newItem to reset the inputs for the next scan. btnNext_Click sends
 * TRANSSTART, then one FILL per collected line, and sends TRANSFER only if every FILL succeeded.
 * The capacity limit comes from the first obal with a positive kapacita.
 */
namespace WelviVio {
    using Microsoft.WindowsCE.Forms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Media;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;

    public class FrmHromItem : Form {
        private Configuration conf;
        private phCommSync pc;
        /// <summary>
        /// Expiry dates keyed by the serial text as it appears before the " (" suffix in tbSN;
        /// lookups in tbSN_KeyPress use that same stripped text.
        /// </summary>
        private Dictionary<String, DateTime> expirations = new Dictionary<String, DateTime>();
        /// <summary>
        /// -1 means no item is loaded; getItemDetails sets it from the response and itemNotFound
        /// and newItem reset it.
        /// </summary>
        private int itemID = -1;
        private List<hromItem> items = new List<hromItem>();
        internal List<obal> obaly;
        /// <summary>
        /// Stays -1 unless some obal has a positive kapacita, so it is either -1 or greater than
        /// zero, and the "&gt; -1" and "&gt; 0" tests in this class pick the same cases.
        /// </summary>
        private int maxCap = -1;
        /// <summary>
        /// Sum of qty over items, rebuilt from scratch in addItem instead of being adjusted in
        /// place.
        /// </summary>
        private int used;
        /// <summary>
        /// 0 means quantity only, 1 a serial, 2 and 9 a serial with an optional expiry; other
        /// positive values show the serial box but match no entry branch in tbSN_KeyPress.
        /// </summary>
        private int typVC;
        private bool vyroba;
        private XmlDocument xd;
        private XmlNode xn;
        private IContainer components;
        private TextBox tbEAN;
        private Button btnBack;
        private Button btnKeyb;
        private Button btnFind;
        private LinkLabel label2;
        private Label lbCaption;
        private Label lbVumisteni;
        private TextBox tbName;
        private Label lbDescription;
        private Panel panel3;
        private Label lbIDS;
        private Panel panel1;
        private LinkLabel llEAN;
        private TextBox tbNumber;
        private Label lbOpCapt;
        private Label lbLeft;
        private Button btnNoExp;
        private DateTimePicker dtpExpirace;
        private Label lbExpiraceCapt;
        private Label lbEVCcapt;
        private ComboBox tbSN;
        private Button btnNoSerial;
        private Button btnNext;
        private Label label1;
        private Label label3;
        private Label lbObalCount;
        private Label lbStatus;

        /// <summary>
        /// maxCap takes the kapacita of the first obal whose kapacita is above zero, and later
        /// obaly are not checked. With no such obal, lbLeft shows only the used count; with
        /// kapacita 10 it shows "0/10".
        /// </summary>
        public FrmHromItem(Configuration conf, phCommSync pc, List<obal> obaly, bool vyroba) {
            this.InitializeComponent();
            conf.StopAnimation(this);
            this.conf = conf;
            this.pc = pc;
            this.obaly = obaly;
            this.vyroba = vyroba;
            this.lbObalCount.Text = obaly.Count.ToString();
            foreach (obal _obal in obaly) {
                if (_obal.kapacita > 0) {
                    this.maxCap = _obal.kapacita;
                    break;
                }
            }
            if (this.maxCap > -1) {
                this.lbLeft.Text = this.used + "/" + this.maxCap;
            }
            else {
                this.lbLeft.Text = this.used.ToString();
            }
            conf.resizeFonts(this);
        }

        /// <summary>
        /// Loads serials or batches for the current item into tbSN. Types 2 and 9 also store each
        /// listed expiry in expirations. Only the first expiry seen for a serial is kept, and
        /// entries are cleared when a new item is loaded.
        /// </summary>
        private void fillSN(bool all) {
            Dictionary<string, string> ht = new Dictionary<string, string>();
            ht.Add("TASK", "SERIAL");
            ht.Add("LIST", "1");
            ht.Add("ALL", all.ToString());
            ht.Add("SKZID", this.itemID.ToString());
            // The serial list for itemID is requested. A null response returns before the Clear
            // below, so tbSN keeps whatever list it held before.
            var xmlDoc = this.pc.getResponseXML(this.pc.convertToXml("REQUEST", ht), true);
            if (xmlDoc == null) {
                return;
            }
            XmlNodeList xnlOb = xmlDoc.GetElementsByTagName("SERIAL");
            this.tbSN.Items.Clear();
            foreach (XmlNode xn in xnlOb) {
                string serial = this.conf.getValue(xn, "SERIAL");
                // Type 1 lists the bare serial. Types 2 and 9 append the STAVVC value in
                // parentheses and, when EXPIRY is not -1, a date built from EXPIRY as ticks and
                // formatted d.M.yyyy.
                if (this.typVC == 1) {
                    this.tbSN.Items.Add(serial);
                }
                else if (this.typVC == 2) {
                    long expiry = this.conf.getValueLong(xn, "EXPIRY");
                    if (expiry == -1) {
                        this.tbSN.Items.Add(serial + " (" + this.conf.getValue(xn, "STAVVC") + ")");
                    }
                    else {
                        DateTime exp = new DateTime(expiry);
                        this.tbSN.Items.Add(serial + " (" + this.conf.getValue(xn, "STAVVC") + ") | " + exp.ToString("d.M.yyyy"));
                        if (!this.expirations.ContainsKey(serial)) {
                            this.expirations.Add(serial, exp);
                        }
                    }
                }
                else if (this.typVC == 9) {
                    long expiry = this.conf.getValueLong(xn, "EXPIRY");
                    if (expiry == -1) {
                        this.tbSN.Items.Add(serial + " (" + this.conf.getValue(xn, "STAVVC") + ")");
                    }
                    else {
                        DateTime exp = new DateTime(expiry);
                        this.tbSN.Items.Add(serial + " (" + this.conf.getValue(xn, "STAVVC") + ") | " + exp.ToString("d.M.yyyy"));
                        if (!this.expirations.ContainsKey(serial)) {
                            this.expirations.Add(serial, exp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on Enter, or on the configured altEnter key through tbEAN_KeyDown. MORERESULTS
        /// equal to 1 means the lookup matched one item, which is loaded at once; any other value
        /// opens FrmChoose so the user can pick, and the picked ID is fetched with a second
        /// request.
        /// </summary>
        private void tbEAN_KeyPress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar != '\r') {
                return;
            }
            if (this.tbEAN.Text == "") {
                return;
            }
            string cmd = this.tbEAN.Text;
            Dictionary<string, string> ht = new Dictionary<string, string>();
            ht.Add("TASK", "ASKITEM");
            ht.Add("TYPDOKLADU", "-1");
            ht.Add("PLNENI", true.ToString());
            ht.Add("LOOKUP", cmd);
            ht.Add("FULL", "0");
            if (this.itemID == -1 && this.tbEAN.Text == "") {
                return;
            }
            // The response is kept in xd; xn later points into it so getItemDetails can read the
            // item's fields.
            this.xd = this.pc.getResponseXML(this.pc.convertToXml("REQUEST", ht), true);
            if (this.xd == null) {
                return;
            }
            XmlNodeList xnlO = this.xd.GetElementsByTagName("ITEM");
            if (xnlO.Count == 0) {
                this.itemNotFound();
            }
            else if (this.conf.getValueInt(xnlO[0], "MORERESULTS") == 1) {
                this.xn = xnlO[0];
                this.getItemDetails();
            }
            else {
                FrmChoose frmC = new FrmChoose(this.conf, this.pc, "SKZ", this.conf.getValue(xnlO[0], "FOUNDBY"), cmd, -1, -1);
                if (frmC.ShowDialog() == DialogResult.OK) {
                    ht.Clear();
                    ht.Add("TASK", "ASKITEM");
                    ht.Add("TYPDOKLADU", "-1");
                    ht.Add("ID", frmC.id);
                    ht.Add("FULL", "0");
                    this.xd = this.pc.getResponseXML(this.pc.convertToXml("REQUEST", ht), true);
                    if (this.xd == null) {
                        return;
                    }
                    xnlO = this.xd.GetElementsByTagName("ITEM");
                    // On the second lookup, MORERESULTS of -1 counts as not found. With more than
                    // one ITEM node nothing is loaded and the form stays as it was.
                    if (xnlO.Count == 0 || this.conf.getValueInt(xnlO[0], "MORERESULTS") == -1) {
                        this.itemNotFound();
                    }
                    else if (xnlO.Count == 1) {
                        this.xn = xnlO[0];
                        this.getItemDetails();
                    }
                }
                // The chooser is disposed whether or not the user confirmed a choice.
                frmC.Dispose();
            }
        }

        /// <summary>
        /// Copies the fields of xn into the form and prepares the quantity input. Expirations from
        /// a previous item are cleared before fillSN refills them, so stale dates cannot be matched
        /// to a new item's serials.
        /// </summary>
        private void getItemDetails() {
            this.btnNext.Enabled = false;
            this.itemID = this.conf.getValueInt(this.xn, "ID");
            this.tbName.ReadOnly = true;
            this.tbName.Text = this.conf.getValue(this.xn, "NAZEV");
            this.typVC = this.conf.getValueInt(this.xn, "TYPVC");
            this.tbEAN.BackColor = Color.LightGreen;
            this.lbIDS.Text = this.conf.getValue(this.xn, "IDS");
            this.llEAN.Text = this.conf.getValue(this.xn, "EAN");
            this.expirations.Clear();
            if (this.typVC > 0) {
                this.fillSN(true);
            }
            if (this.llEAN.Text == "") {
                this.llEAN.Text = "NEDEFINOVÁN";
            }
            // The suggested quantity is the remaining capacity; with maxCap 10 and used 4 it shows
            // "4/10" and prefills 6. With no capacity it prefills 1.
            if (this.maxCap > -1) {
                this.lbLeft.Text = this.used + "/" + this.maxCap;
                this.tbNumber.Text = (this.maxCap - this.used).ToString();
            }
            else {
                this.lbLeft.Text = this.used.ToString();
                this.tbNumber.Text = "1";
            }
            this.lbOpCapt.Visible = this.tbNumber.Visible = true;
            // Setting Text may already raise TextChanged, but calling the handler directly makes
            // the prefilled value always get its green or coral check.
            this.tbNumber_TextChanged(this.tbNumber, null);
            this.tbNumber.SelectAll();
            this.tbNumber.Focus();
        }

        /// <summary>
        /// Clears the item display and sets itemID to -1 so no later step runs against the previous
        /// item, then returns focus to tbEAN for a new scan.
        /// </summary>
        private void itemNotFound() {
            SystemSounds.Exclamation.Play();
            this.tbEAN.BackColor = Color.LightCoral;
            this.lbVumisteni.BackColor = Color.LightSteelBlue;
            this.tbName.Text = "";
            this.lbDescription.Text = "";
            this.itemID = -1;
            this.llEAN.Text = "";
            this.lbIDS.Text = "";
            this.lbVumisteni.Text = "";
            this.tbEAN.SelectAll();
            this.tbEAN.Focus();
        }

        private void btnClose_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Hides the quantity, serial and expiry inputs so each entry starts again from a scan.
        /// Once used reaches a positive maxCap, tbEAN is disabled and focus moves to btnNext, so
        /// nothing more can be scanned. btnNext stays disabled while used is 0.
        /// </summary>
        private void newItem() {
            this.lbEVCcapt.Visible = this.tbSN.Visible = this.btnNoSerial.Visible = false;
            this.lbExpiraceCapt.Visible = this.dtpExpirace.Visible = this.btnNoExp.Visible = false;
            this.lbOpCapt.Visible = this.tbNumber.Visible = false;
            this.btnBack.Enabled = true;
            this.tbEAN.BackColor = Color.LightGreen;
            this.tbEAN.Text = "";
            this.tbName.Text = "";
            this.lbDescription.Text = "";
            this.llEAN.Text = "";
            this.lbIDS.Text = "";
            this.lbVumisteni.Text = "";
            this.lbVumisteni.Visible = false;
            this.itemID = -1;
            if (this.maxCap > 0 && this.used == this.maxCap) {
                this.tbEAN.Enabled = false;
                this.btnNext.Enabled = true;
                this.btnNext.Focus();
            }
            else {
                this.tbEAN.Focus();
                this.tbEAN.SelectAll();
                this.btnNext.Enabled = true;
            }
            if (this.used == 0) {
                this.btnNext.Enabled = false;
            }
        }

        private void btnBack_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// When the OS version string contains "NT", a desktop on-screen keyboard is started, with
        /// a second program tried if the first fails. Otherwise the configuration's keyboard is
        /// shown and focus returns to the last focused input; a failed cast of lastFocused to
        /// TextBox is ignored.
        /// </summary>
        private void btnKeyb_Click(object sender, EventArgs e) {
            if (Environment.OSVersion.ToString().Contains("NT")) {
                try {
                    Process.Start(@"C:\Program Files\Common Files\Microsoft Shared\ink\TabTip.exe", null);
                }
                catch {
                    try {
                        Process.Start(@"c:\WINDOWS\system32\osk.exe", null);
                    }
                    catch { }
                }
                return;
            }
            this.conf.showKeyb();
            try {
                ((TextBox)this.conf.lastFocused).Focus();
            }
            catch { }
        }

        /// <summary>
        /// Shared by tbEAN and tbNumber; it records the sender in conf.lastFocused, which
        /// btnKeyb_Click focuses again after showing the keyboard.
        /// </summary>
        private void input_GotFocus(object sender, EventArgs e) {
            this.conf.lastFocused = sender;
            ((TextBox)sender).BackColor = Color.LightGreen;
        }

        private void btnStorno_Click_1(object sender, EventArgs e) {
            this.newItem();
        }

        private void tbEAN_LostFocus(object sender, EventArgs e) {
            ((TextBox)sender).BackColor = Color.White;
        }

        private void btnClear_Click(object sender, EventArgs e) {
            this.newItem();
        }

        private void btnFind_Click(object sender, EventArgs e) {
            FrmChoose frmC = new FrmChoose(this.conf, this.pc, "SKZ", null, null, -1, -1);
            if (frmC.ShowDialog() == DialogResult.OK) {
                Dictionary<string, string> ht = new Dictionary<string, string>();
                ht.Add("TASK", "ASKITEM");
                ht.Add("TYPDOKLADU", "-1");
                ht.Add("ID", frmC.id);
                ht.Add("FULL", "0");
                XmlDocument xd = this.pc.getResponseXML(this.pc.convertToXml("REQUEST", ht), true);
                if (xd == null) {
                    return;
                }
                XmlNodeList xnlO = xd.GetElementsByTagName("ITEM");
                if (xnlO.Count == 0) {
                    this.itemNotFound();
                }
                else if (xnlO.Count == 1) {
                    this.xn = xnlO[0];
                    this.getItemDetails();
                }
            }
            else {
                this.tbEAN.SelectAll();
                this.tbEAN.Focus();
            }
            frmC.Dispose();
        }

        private void btnStorno_Click(object sender, EventArgs e) {
            this.tbEAN.SelectAll();
            this.tbEAN.Focus();
        }

        /// <summary>
        /// Green marks an accepted quantity and coral a rejected one, and tbNumber_KeyPress reads
        /// only this colour. "0" is accepted before parsing. Text that int.Parse rejects, values
        /// above 99999, or a total over a positive maxCap fall into the catch; with maxCap 10 and
        /// used 8, typing 3 gives 11 and turns coral.
        /// </summary>
        private void tbNumber_TextChanged(object sender, EventArgs e) {
            try {
                if (this.tbNumber.Text == "0") {
                    this.tbNumber.BackColor = Color.LightGreen;
                    return;
                }
                double qty = this.getQty();
                if (qty > 99999) {
                    throw new Exception();
                }
                if (this.maxCap > 0 && this.used + qty > this.maxCap) {
                    throw new Exception();
                }
                this.tbNumber.BackColor = Color.LightGreen;
            }
            catch {
                this.tbNumber.BackColor = Color.LightCoral;
            }
        }

        /// <summary>
        /// int.Parse throws on empty or non-numeric text; callers either catch that or run only
        /// after the colour check has passed.
        /// </summary>
        private int getQty() {
            return int.Parse(this.tbNumber.Text);
        }

        /// <summary>
        /// Enter is ignored while the quantity is coral. Type 0 is added at once with no serial and
        /// DateTime.MaxValue as the no-expiry marker. Any positive type opens the serial box, and
        /// btnNoSerial is shown and enabled only when conf.EvidPovinne is false.
        /// </summary>
        private void tbNumber_KeyPress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar != '\r') {
                return;
            }
            if (this.tbNumber.BackColor == Color.LightCoral) {
                return;
            }
            if (this.typVC == 0) {
                this.addItem("", DateTime.MaxValue, this.tbName.Text);
            }
            if (this.typVC > 0) {
                this.lbEVCcapt.Visible = this.tbSN.Visible = true;
                this.btnNoSerial.Visible = this.btnNoSerial.Enabled = !this.conf.EvidPovinne;
                this.tbSN.Focus();
            }
        }

        /// <summary>
        /// Merges the current quantity into a matching line or appends a new one. Type 0 matches on
        /// id only; type 1 on id and serial; type 2 on id and serial, and only against a line with
        /// no expiry. For other types no line matches, so every entry adds a new line.
        /// </summary>
        private void addItem(string serial, DateTime exp, string name) {
            bool found = false;
            for (int i = 0; i < this.items.Count; i++) {
                if (this.typVC == 0) {
                    if (this.items[i].id == this.itemID) {
                        this.items[i].qty += this.getQty();
                        found = true;
                        break;
                    }
                }
                else if (this.typVC == 1) {
                    if (this.items[i].id == this.itemID && this.items[i].serial == serial) {
                        this.items[i].qty += this.getQty();
                        found = true;
                        break;
                    }
                }
                else if (this.typVC == 2) {
                    if (this.items[i].id == this.itemID && this.items[i].serial == serial && this.items[i].exp == DateTime.MaxValue) {
                        this.items[i].qty += this.getQty();
                        found = true;
                        break;
                    }
                }
            }
            if (!found) {
                this.items.Add(new hromItem {
                    id = this.itemID,
                    qty = this.getQty(),
                    exp = exp,
                    serial = serial,
                    name = name
                });
            }
            // used is recomputed from every line, then the label and the suggested remaining
            // quantity are refreshed before newItem resets the inputs.
            this.used = 0;
            foreach (hromItem h in this.items) {
                this.used += h.qty;
            }
            if (this.maxCap > -1) {
                this.lbLeft.Text = this.used + "/" + this.maxCap;
                this.tbNumber.Text = (this.maxCap - this.used).ToString();
            }
            else {
                this.lbLeft.Text = this.used.ToString();
                this.tbNumber.Text = "1";
            }
            this.newItem();
        }

        /// <summary>
        /// The footer label opens a dialog showing the configured version and server.
        /// </summary>
        private void label2_Click(object sender, EventArgs e) {
            FrmDialog frm = new FrmDialog(this.conf, this.conf.version, this.conf.server);
            frm.ShowDialog();
            frm.Dispose();
        }

        private void FrmHromItem_Load(object sender, EventArgs e) {
            this.Location = this.conf.corner;
        }

        /// <summary>
        /// A key whose KeyCode name equals conf.altEnter is treated as Enter.
        /// </summary>
        private void tbNumber_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode.ToString() == this.conf.altEnter) {
                this.tbNumber_KeyPress(sender, new KeyPressEventArgs('\r'));
            }
        }

        private void tbEAN_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode.ToString() == this.conf.altEnter) {
                this.tbEAN_KeyPress(sender, new KeyPressEventArgs('\r'));
            }
        }

        private void tbSN_GotFocus(object sender, EventArgs e) {
            ((ComboBox)sender).BackColor = Color.LightGreen;
            ((ComboBox)sender).SelectAll();
        }

        private void tbSN_LostFocus(object sender, EventArgs e) {
            ((ComboBox)sender).BackColor = Color.White;
        }

        /// <summary>
        /// Enter with non-empty text confirms a serial. Text after the last '(' is removed with the
        /// character before it, so the list entry "S1 (X)" becomes "S1"; a '(' at index 0 is left
        /// in place.
        /// </summary>
        private void tbSN_KeyPress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar != '\r' || this.tbSN.Text == "") {
                return;
            }
            e.Handled = true;
            String serial = this.tbSN.Text;
            if (serial.LastIndexOf('(') > 0) {
                serial = serial.Substring(0, serial.LastIndexOf('(') - 1);
            }
            // Type 1, or type 2 or 9 when expiry tracking is off in the configuration, needs no expiry.
            if (typVC == 1 || ((typVC == 2 || typVC == 9) && !this.conf.Expirace)) {
                this.addItem(serial, DateTime.MaxValue, this.tbName.Text);
                return;
            }
            // If an expiry for this serial came from fillSN, it is placed in the picker and the
            // entry is added at once with its date part; otherwise the picker is enabled and
            // focused for manual input.
            if (typVC == 2 || typVC == 9) {
                this.lbExpiraceCapt.Visible = this.dtpExpirace.Visible = this.btnNoExp.Visible = true;
                // btnNoSerial is disabled here so a serial-less entry cannot be added while an
                // expiry is being asked for.
                this.btnNoSerial.Enabled = false;
                if (this.expirations.ContainsKey(serial)) {
                    this.dtpExpirace.Value = this.expirations[serial];
                    e.Handled = true;
                    this.addItem(serial, this.dtpExpirace.Value.Date, this.tbName.Text);
                    return;
                }
                this.dtpExpirace.Enabled = true;
                this.btnNoExp.Enabled = true;
                this.dtpExpirace.Focus();
            }
        }

        private void dtpExpirace_GotFocus(object sender, EventArgs e) {
            ((DateTimePicker)sender).BackColor = Color.LightGreen;
        }

        private void dtpExpirace_LostFocus(object sender, EventArgs e) {
            ((DateTimePicker)sender).BackColor = Color.White;
        }

        /// <summary>
        /// Enter in the picker adds the entry with the picked date, time of day dropped. The serial
        /// is stripped the same way as in tbSN_KeyPress so it matches the expirations key.
        /// </summary>
        private void dtpExpirace_KeyPress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar != '\r') {
                return;
            }
            String serial = this.tbSN.Text;
            if (serial.LastIndexOf('(') > 0) {
                serial = serial.Substring(0, serial.LastIndexOf('(') - 1);
            }
            e.Handled = true;
            this.addItem(serial, this.dtpExpirace.Value.Date, this.tbName.Text);
        }

        /// <summary>
        /// Adds the current serial with DateTime.MaxValue, which btnNext_Click sends as EXP "0".
        /// </summary>
        private void btnNoExp_Click(object sender, EventArgs e) {
            String serial = this.tbSN.Text;
            if (serial.LastIndexOf('(') > 0) {
                serial = serial.Substring(0, serial.LastIndexOf('(') - 1);
            }
            this.addItem(serial, DateTime.MaxValue, this.tbName.Text);
        }

        /// <summary>
        /// Adds the item with an empty serial and no expiry; the button is enabled only when
        /// conf.EvidPovinne is false.
        /// </summary>
        private void btnNoSerial_Click(object sender, EventArgs e) {
            this.addItem("", DateTime.MaxValue, this.tbName.Text);
        }

        /// <summary>
        /// Lists every collected line for confirmation; lines with a serial show it in parentheses.
        /// A packing short of a positive maxCap uses the dialog variant 11 with the used/maxCap
        /// count in its title, and anything else uses variant 1. Only a Yes answer continues.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e) {
            StringBuilder sbItems = new StringBuilder();
            foreach (hromItem i in this.items) {
                if (i.serial != "") {
                    sbItems.AppendLine(i.qty + "x" + i.name + "(" + i.serial + ")");
                }
                else {
                    sbItems.AppendLine(i.qty + "x" + i.name);
                }
            }
            FrmDialog frmD;
            if (this.used != this.maxCap && this.maxCap > 0) {
                frmD = new FrmDialog(this.conf, "Nekompletní balení " + this.used + "/" + this.maxCap, "Opravdu vložit " + Environment.NewLine + sbItems.ToString() + "do " + this.obaly.Count + " obalů?", 11);
            }
            else {
                frmD = new FrmDialog(this.conf, "Potvrzení", "Opravdu vložit " + Environment.NewLine + sbItems.ToString() + "do " + this.obaly.Count + " obalů?", 1);
            }
            if (frmD.ShowDialog() != DialogResult.Yes) {
                frmD.Dispose();
                return;
            }
            this.lbStatus.Text = "Odesílání do Pohody...";
            this.lbStatus.ForeColor = Color.Black;
            this.lbStatus.Visible = true;
            // DoEvents lets the status label paint before the blocking server calls below.
            Application.DoEvents();
            string cislaObaly = "";
            foreach (obal _obal in this.obaly) {
                string cislaObaly2 = cislaObaly;
                cislaObaly = cislaObaly2 + _obal.cislo + ";";
            }
            // Each cislo is followed by ';' and the last one is trimmed, so cisla "A" and "B" give
            // "A;B".
            cislaObaly = cislaObaly.Trim(new char[] {
                ';'
            });
            int ok = 0;
            var htAction = new Dictionary<string, string>();
            htAction.Add("TASK", "BALIK");
            htAction.Add("ACTION", "TRANSSTART");
            // TRANSSTART uses getResponseXMLlong, as TRANSFER does below, while each FILL uses
            // getResponseXML. If it fails, nothing else is sent and the form stays open.
            var trans = this.pc.getState(this.pc.getResponseXMLlong(this.pc.convertToXml("REQUEST", htAction), true));
            if (!trans) {
                this.lbStatus.Text = "Chyba při odesílání.";
                this.lbStatus.ForeColor = Color.Red;
                this.lbStatus.Visible = true;
                Application.DoEvents();
                return;
            }
            // Every line is sent even after a failed FILL; ok counts successes, and TRANSFER is
            // sent only when all of them succeeded.
            foreach (hromItem j in this.items) {
                htAction = new Dictionary<string, string>();
                htAction.Add("TASK", "BALIK");
                htAction.Add("ACTION", "FILL");
                htAction.Add("VYROBA", this.vyroba.ToString());
                htAction.Add("CASES", cislaObaly);
                htAction.Add("ID", j.id.ToString());
                htAction.Add("QTY", j.qty.ToString());
                htAction.Add("SERIAL", j.serial.ToString());
                // DateTime.MaxValue is sent as "0" and any other date as its tick count.
                if (j.exp == DateTime.MaxValue) {
                    htAction.Add("EXP", "0");
                }
                else {
                    htAction.Add("EXP", j.exp.Ticks.ToString());
                }
                var fill = this.pc.getState(this.pc.getResponseXML(this.pc.convertToXml("REQUEST", htAction), true));
                if (fill) {
                    ok++;
                }
            }
            if (ok == this.items.Count) {
                htAction = new Dictionary<string, string>();
                htAction.Add("TASK", "BALIK");
                htAction.Add("ACTION", "TRANSFER");
                htAction.Add("VYROBA", this.vyroba.ToString());
                var transfer = this.pc.getState(this.pc.getResponseXMLlong(this.pc.convertToXml("REQUEST", htAction), true));
                // After a successful TRANSFER the form shows the result for conf.wait seconds on
                // the UI thread, then closes with OK. On any failure it stays open and items are
                // kept unchanged.
                if (transfer) {
                    this.lbStatus.Text = "V pořádku odesláno.";
                    this.lbStatus.ForeColor = Color.Green;
                    this.lbStatus.Visible = true;
                    Application.DoEvents();
                    Thread.Sleep(this.conf.wait * 1000);
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    return;
                }
                this.lbStatus.Text = "Chyba při odesílání.";
                this.lbStatus.ForeColor = Color.Red;
                this.lbStatus.Visible = true;
                Application.DoEvents();
                return;
            }
            this.lbStatus.Text = "Chyba při odesílání.";
            this.lbStatus.ForeColor = Color.Red;
            this.lbStatus.Visible = true;
            Application.DoEvents();
        }

        /// <summary>
        /// Disposes the designer container, if one was created, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls and wires their events. tbEAN and tbNumber share
        /// input_GotFocus and tbEAN_LostFocus, so both turn green on focus and white on leaving.
        /// The serial, expiry and quantity inputs start hidden and btnNext starts disabled, and
        /// later steps show or enable them.
        /// </summary>
        private void InitializeComponent() {
            this.tbEAN = new TextBox();
            this.btnBack = new Button();
            this.btnKeyb = new Button();
            this.btnFind = new Button();
            this.label2 = new LinkLabel();
            this.lbCaption = new Label();
            this.lbVumisteni = new Label();
            this.tbName = new TextBox();
            this.lbDescription = new Label();
            this.panel3 = new Panel();
            this.lbIDS = new Label();
            this.panel1 = new Panel();
            this.llEAN = new LinkLabel();
            this.tbNumber = new TextBox();
            this.lbOpCapt = new Label();
            this.lbLeft = new Label();
            this.btnNoExp = new Button();
            this.dtpExpirace = new DateTimePicker();
            this.lbExpiraceCapt = new Label();
            this.lbEVCcapt = new Label();
            this.tbSN = new ComboBox();
            this.btnNoSerial = new Button();
            this.btnNext = new Button();
            this.label1 = new Label();
            this.label3 = new Label();
            this.lbObalCount = new Label();
            this.lbStatus = new Label();
            base.SuspendLayout();
            this.tbEAN.BackColor = Color.LightGreen;
            this.tbEAN.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.tbEAN.Location = new Point(4, 22);
            this.tbEAN.Name = "tbEAN";
            this.tbEAN.Size = new Size(191, 26);
            this.tbEAN.TabIndex = 1;
            this.tbEAN.GotFocus += new EventHandler(this.input_GotFocus);
            this.tbEAN.KeyDown += new KeyEventHandler(this.tbEAN_KeyDown);
            this.tbEAN.KeyPress += new KeyPressEventHandler(this.tbEAN_KeyPress);
            this.tbEAN.LostFocus += new EventHandler(this.tbEAN_LostFocus);
            this.btnBack.BackColor = Color.LightCoral;
            this.btnBack.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnBack.Location = new Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(63, 30);
            this.btnBack.TabIndex = 105;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            this.btnKeyb.BackColor = Color.Black;
            this.btnKeyb.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnKeyb.ForeColor = Color.FromArgb(224, 224, 224);
            this.btnKeyb.Location = new Point(202, 261);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new Size(35, 30);
            this.btnKeyb.TabIndex = 121;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new EventHandler(this.btnKeyb_Click);
            this.btnFind.BackColor = Color.LightGray;
            this.btnFind.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnFind.Location = new Point(201, 22);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new Size(34, 26);
            this.btnFind.TabIndex = 227;
            this.btnFind.Text = "?";
            this.btnFind.Click += new EventHandler(this.btnFind_Click);
            this.label2.BackColor = Color.Black;
            this.label2.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(0, 303);
            this.label2.Name = "label2";
            this.label2.Size = new Size(240, 17);
            this.label2.TabIndex = 344;
            this.label2.Text = "plusMobile - Contoso s.r.o. (c) 2007-2017";
            this.label2.TextAlign = ContentAlignment.TopRight;
            this.label2.Click += new EventHandler(this.label2_Click);
            this.lbCaption.BackColor = Color.Black;
            this.lbCaption.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.lbCaption.ForeColor = Color.White;
            this.lbCaption.Location = new Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new Size(210, 20);
            this.lbCaption.Text = "Plnění obalů";
            this.lbCaption.TextAlign = ContentAlignment.TopCenter;
            this.lbVumisteni.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.lbVumisteni.Location = new Point(173, 98);
            this.lbVumisteni.Name = "lbVumisteni";
            this.lbVumisteni.Size = new Size(61, 20);
            this.lbVumisteni.TextAlign = ContentAlignment.TopCenter;
            this.tbName.BackColor = Color.LightSteelBlue;
            this.tbName.BorderStyle = BorderStyle.None;
            this.tbName.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.tbName.Location = new Point(4, 74);
            this.tbName.Multiline = true;
            this.tbName.Name = "tbName";
            this.tbName.ReadOnly = true;
            this.tbName.Size = new Size(234, 40);
            this.tbName.TabIndex = 287;
            this.lbDescription.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lbDescription.Location = new Point(303, 206);
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new Size(234, 29);
            this.panel3.BackColor = Color.Black;
            this.panel3.Location = new Point(2, 117);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(236, 1);
            this.lbIDS.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lbIDS.Location = new Point(4, 50);
            this.lbIDS.Name = "lbIDS";
            this.lbIDS.Size = new Size(116, 20);
            this.panel1.BackColor = Color.Black;
            this.panel1.Location = new Point(2, 71);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(236, 1);
            this.llEAN.Font = new Font("Tahoma", 10F, FontStyle.Bold | FontStyle.Underline);
            this.llEAN.Location = new Point(109, 50);
            this.llEAN.Name = "llEAN";
            this.llEAN.Size = new Size(126, 20);
            this.llEAN.TabIndex = 308;
            this.llEAN.TabStop = false;
            this.llEAN.TextAlign = ContentAlignment.TopRight;
            this.tbNumber.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.tbNumber.Location = new Point(55, 147);
            this.tbNumber.Name = "tbNumber";
            this.tbNumber.Size = new Size(71, 26);
            this.tbNumber.TabIndex = 36;
            this.tbNumber.Visible = false;
            this.tbNumber.TextChanged += new EventHandler(this.tbNumber_TextChanged);
            this.tbNumber.GotFocus += new EventHandler(this.input_GotFocus);
            this.tbNumber.KeyDown += new KeyEventHandler(this.tbNumber_KeyDown);
            this.tbNumber.KeyPress += new KeyPressEventHandler(this.tbNumber_KeyPress);
            this.tbNumber.LostFocus += new EventHandler(this.tbEAN_LostFocus);
            this.lbOpCapt.Location = new Point(7, 151);
            this.lbOpCapt.Name = "lbOpCapt";
            this.lbOpCapt.Size = new Size(48, 20);
            this.lbOpCapt.Text = "Vložit:";
            this.lbOpCapt.Visible = false;
            this.lbLeft.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lbLeft.Location = new Point(170, 125);
            this.lbLeft.Name = "lbLeft";
            this.lbLeft.Size = new Size(64, 20);
            this.lbLeft.TextAlign = ContentAlignment.TopRight;
            this.btnNoExp.BackColor = Color.LightGray;
            this.btnNoExp.Enabled = false;
            this.btnNoExp.Location = new Point(201, 211);
            this.btnNoExp.Name = "btnNoExp";
            this.btnNoExp.Size = new Size(34, 23);
            this.btnNoExp.TabIndex = 368;
            this.btnNoExp.Text = "BEZ";
            this.btnNoExp.Visible = false;
            this.btnNoExp.Click += new EventHandler(this.btnNoExp_Click);
            this.dtpExpirace.CustomFormat = "dd.MM.yyyy";
            this.dtpExpirace.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.dtpExpirace.Format = DateTimePickerFormat.Custom;
            this.dtpExpirace.Location = new Point(84, 211);
            this.dtpExpirace.Name = "dtpExpirace";
            this.dtpExpirace.Size = new Size(112, 27);
            this.dtpExpirace.TabIndex = 367;
            this.dtpExpirace.Visible = false;
            this.dtpExpirace.GotFocus += new EventHandler(this.dtpExpirace_GotFocus);
            this.dtpExpirace.KeyPress += new KeyPressEventHandler(this.dtpExpirace_KeyPress);
            this.dtpExpirace.LostFocus += new EventHandler(this.dtpExpirace_LostFocus);
            this.lbExpiraceCapt.Location = new Point(2, 215);
            this.lbExpiraceCapt.Name = "lbExpiraceCapt";
            this.lbExpiraceCapt.Size = new Size(73, 20);
            this.lbExpiraceCapt.Text = "Expirace:";
            this.lbExpiraceCapt.TextAlign = ContentAlignment.TopRight;
            this.lbExpiraceCapt.Visible = false;
            this.lbEVCcapt.Location = new Point(4, 182);
            this.lbEVCcapt.Name = "lbEVCcapt";
            this.lbEVCcapt.Size = new Size(45, 20);
            this.lbEVCcapt.Text = "Ev.č.:";
            this.lbEVCcapt.TextAlign = ContentAlignment.TopRight;
            this.lbEVCcapt.Visible = false;
            this.tbSN.DropDownStyle = ComboBoxStyle.DropDown;
            this.tbSN.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.tbSN.Location = new Point(55, 179);
            this.tbSN.Name = "tbSN";
            this.tbSN.Size = new Size(140, 26);
            this.tbSN.TabIndex = 366;
            this.tbSN.Visible = false;
            this.tbSN.LostFocus += new EventHandler(this.tbSN_LostFocus);
            this.tbSN.KeyPress += new KeyPressEventHandler(this.tbSN_KeyPress);
            this.tbSN.GotFocus += new EventHandler(this.tbSN_GotFocus);
            this.btnNoSerial.BackColor = Color.LightGray;
            this.btnNoSerial.Enabled = false;
            this.btnNoSerial.Location = new Point(201, 179);
            this.btnNoSerial.Name = "btnNoSerial";
            this.btnNoSerial.Size = new Size(34, 23);
            this.btnNoSerial.TabIndex = 365;
            this.btnNoSerial.Text = "BEZ";
            this.btnNoSerial.Visible = false;
            this.btnNoSerial.Click += new EventHandler(this.btnNoSerial_Click);
            this.btnNext.BackColor = Color.LightGreen;
            this.btnNext.Enabled = false;
            this.btnNext.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnNext.Location = new Point(125, 261);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(71, 30);
            this.btnNext.TabIndex = 371;
            this.btnNext.Text = "Odeslat";
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            this.label1.Location = new Point(97, 126);
            this.label1.Name = "label1";
            this.label1.Size = new Size(67, 20);
            this.label1.Text = "Naplněno:";
            this.label1.TextAlign = ContentAlignment.TopRight;
            this.label3.Location = new Point(7, 126);
            this.label3.Name = "label3";
            this.label3.Size = new Size(48, 20);
            this.label3.Text = "Obalů:";
            this.lbObalCount.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lbObalCount.Location = new Point(60, 125);
            this.lbObalCount.Name = "lbObalCount";
            this.lbObalCount.Size = new Size(34, 20);
            this.lbObalCount.TextAlign = ContentAlignment.TopRight;
            this.lbStatus.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lbStatus.Location = new Point(3, 240);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new Size(231, 19);
            this.lbStatus.Text = "label4";
            this.lbStatus.TextAlign = ContentAlignment.TopCenter;
            this.lbStatus.Visible = false;
            base.AutoScaleDimensions = new SizeF(96F, 96F);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.LightSteelBlue;
            base.ClientSize = new Size(240, 320);
            base.ControlBox = false;
            base.Controls.Add(this.lbStatus);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.lbObalCount);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.btnNext);
            base.Controls.Add(this.btnNoExp);
            base.Controls.Add(this.dtpExpirace);
            base.Controls.Add(this.lbExpiraceCapt);
            base.Controls.Add(this.lbEVCcapt);
            base.Controls.Add(this.tbSN);
            base.Controls.Add(this.btnNoSerial);
            base.Controls.Add(this.lbLeft);
            base.Controls.Add(this.tbNumber);
            base.Controls.Add(this.lbOpCapt);
            base.Controls.Add(this.llEAN);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.lbIDS);
            base.Controls.Add(this.panel3);
            base.Controls.Add(this.tbName);
            base.Controls.Add(this.lbDescription);
            base.Controls.Add(this.lbVumisteni);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.lbCaption);
            base.Controls.Add(this.btnFind);
            base.Controls.Add(this.btnKeyb);
            base.Controls.Add(this.btnBack);
            base.Controls.Add(this.tbEAN);
            base.FormBorderStyle = FormBorderStyle.None;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmHromItem";
            this.Text = "Položka";
            base.WindowState = FormWindowState.Maximized;
            base.Load += new EventHandler(this.FrmHromItem_Load);
            base.ResumeLayout(false);
        }
    }
}
