/*
 * Collects a batch of scanned container numbers and then either fills them (direction 0) or
 * empties them (direction 1). Each number entered in tbBalik is looked up through pc with a
 * BALIK/CASE request. If the reply holds a CASE element, the number is stored as an obal in obaly.
 * fillObaly then redraws a ten-row window of that list, newest first, and decides whether the
 * action button may be used. Scanning adds to the shared list, clicking a row's number removes it,
 * and newItem clears it; the action button passes the list to FrmHromItem for filling or sends a
 * BALIK/CLEAR request for emptying.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Xml;


namespace WelviVio {
    public class FrmHromadne : Form {

        Label[] nazev;
        LinkLabel[] cislo;
        int dokladType;
        /// <summary>
        /// 0 means filling and 1 means emptying; it picks the captions, the canOpen rule checked in
        /// fillObaly and what the action button does.
        /// </summary>
        int direction;

        Configuration conf;
        /// <summary>
        /// Number of visible rows in the list window; the row arrays and the scroll range are sized
        /// from it.
        /// </summary>
        int lines;
        phCommSync pc;

        string fanum;
        internal List<obal> obaly;

        /// <summary>
        /// Exact string comparison over the whole batch, not just the visible rows, so a number can
        /// be scanned into the batch only once.
        /// </summary>
        internal bool containsCislo(string cislo) {
            foreach (obal item in this.obaly) {
                if (item.cislo == cislo)
                    return true;
            }
            return false;
        }

        private IContainer components;
        public FrmHromadne(phCommSync pc, Configuration conf, int direction) {

            this.InitializeComponent();

            // Uses the constructor parameter, because the conf field is not assigned until a few
            // lines below.
            conf.StopAnimation(this);
            if (direction == 0) {
                this.lbCaption.Text = "Plnění obalů";
                this.btnInsert.Text = "Plnit";
            }
            if (direction == 1) {
                this.lbCaption.Text = "Čištění obalů";
                this.btnInsert.Text = "Čistit";
            }

            this.pc = pc;
            this.conf = conf;
            this.direction = direction;
            obaly = new List<obal>();

            lines = 10;
            // A page step of 9 with 10 visible rows keeps one row from the previous page on
            // screen.
            tb.LargeChange = lines - 1;
            nazev = new Label[lines];
            cislo = new LinkLabel[lines];
            for (int i = 0; i < lines; i++) {
                cislo[i] = new LinkLabel();
                // Row i sits at y = 61 + 16i, so row 0 is at 61 and row 9 at 205. Numbers take x 5
                // to 55 and names take 55 to 215, which leaves room for the trackbar at x=215.
                cislo[i].Bounds = new System.Drawing.Rectangle(5, 61 + (i * 16), 50, 16);

                cislo[i].BackColor = ((i % 2) == 0 ? Color.Gainsboro : Color.White);
                // Every row shares this handler; the obal placed in the row's Tag by fillObaly
                // tells which container was clicked.
                cislo[i].Click += new EventHandler(cislo_Click);

                nazev[i] = new Label();
                nazev[i].Bounds = new System.Drawing.Rectangle(55, 61 + (i * 16), 160, 16);

                nazev[i].BackColor = ((i % 2) == 0 ? Color.Gainsboro : Color.White);
                nazev[i].TextAlign = ContentAlignment.TopLeft;

                this.Controls.Add(nazev[i]);
                this.Controls.Add(cislo[i]);
            }

            conf.resizeFonts(this);
            // Must come after the loop, because fillObaly writes into the row arrays built there.
            this.newItem();
        }

        void cislo_Click(object sender, EventArgs e) {
            // Rows past the end of the list have a null Tag, so clicking them does nothing.
            if (((LinkLabel)sender).Tag == null) return;
            obal tag = (obal)((LinkLabel)sender).Tag;
            obaly.Remove((obal)((LinkLabel)sender).Tag);
            fillObaly(0);
        }

        private void tbBalik_KeyPress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar == '\r') {
                string balik = tbBalik.Text.Trim();
                // Drops a single leading '#' or '*', so "#123" and "123" are treated as the same
                // number for the duplicate check and the request.
                if (balik.StartsWith("#") || balik.StartsWith("*"))
                    balik = balik.Substring(1);

                // A duplicate turns the box orange and leaves its text selected, so the next scan
                // overwrites it.
                if (containsCislo(balik)) {
                    tbBalik.BackColor = Color.Orange;
                    tbBalik.SelectAll();
                    tbBalik.Focus();
                    return;
                }

                Dictionary<string, string> attrs = new Dictionary<string, string>();
                attrs.Add("TASK", "BALIK");
                attrs.Add("ACTION", "CASE");
                // Sent as the bool's text, "True" or "False".
                attrs.Add("VYROBA", cbVyroba.Checked.ToString());
                attrs.Add("CISLO", balik);

                string request = pc.convertToXml("REQUEST", attrs);
                XmlDocument response = pc.getResponseXML(request, true);
                // A missing reply or a reply without a CASE element turns the box coral and adds
                // nothing.
                if (response == null) {
                    tbBalik.BackColor = Color.LightCoral;
                    tbBalik.SelectAll();
                    tbBalik.Focus();
                    return;
                }

                XmlNodeList docs = response.GetElementsByTagName("CASE");
                if (docs.Count == 0) {
                    tbBalik.BackColor = Color.LightCoral;
                    tbBalik.SelectAll();
                    tbBalik.Focus();
                    return;
                }

                // Only the first CASE element is used.
                XmlNode doc = docs[0];

                tbBalik.BackColor = Color.LightGreen;

                obaly.Add(new obal {
                    cislo = balik,
                    idObalu = conf.getValueInt(doc, "IDOBALU"),
                    idsObalu = conf.getValue(doc, "IDSOBALU"),
                    canOpen = conf.getValueBool(doc, "CANOPEN"),
                    nazevObalu = conf.getValue(doc, "NAZEVOBALU"),
                    kapacita = conf.getValueInt(doc, "KAPACITA")
                });

                // Marks the Enter key as handled so it is not processed further by the text box.
                e.Handled = true;

                fillObaly(0);

                tbBalik.Text = "";
                tbBalik.Focus();

            }
        }

        private void fillObaly(int startPosition) {

            // The checkbox stays locked while the batch is non-empty, so every container in it was
            // looked up with the same VYROBA value that is later passed to FrmHromItem.
            cbVyroba.Enabled = obaly.Count == 0;

            // With 13 containers and 10 rows, Maximum becomes 3, so the first shown index ranges
            // from 0 to 3.
            if (obaly.Count <= lines) {
                tb.Enabled = false;
            }
            else {
                tb.Enabled = true;
                tb.Maximum = obaly.Count - lines;
            }

            bool canContinue = true;

            bool mnozstviRoste = false;
            bool kapacitaRoste = false;

            int predchozi_kapacita = -1;
            int predchozi_mnozstvi = -1;

            // Works on a reversed copy so the latest scan is at index 0, while obaly itself stays
            // in scan order.
            var qobaly = new List<obal>(obaly);
            qobaly.Reverse();

            // Every container is checked, including those scrolled out of view. The first
            // compared entry starts from -1 and raises nothing.
            foreach (obal o in qobaly) {
                // When filling, every container must have canOpen set. When emptying, none may
                // have it set.
                if (!((direction == 0 && o.canOpen) || (direction == 1 && !o.canOpen)))
                    canContinue = false;

                // For example, idObalu values 5, 5, 7 set mnozstviRoste. Kapacita values 10, 10,
                // 20 set kapacitaRoste in the same way.
                if (predchozi_mnozstvi != -1 && predchozi_mnozstvi != o.idObalu)
                    mnozstviRoste = true;

                predchozi_mnozstvi = o.idObalu;

                if (predchozi_kapacita != -1 && predchozi_kapacita != o.kapacita)
                    kapacitaRoste = true;

                predchozi_kapacita = o.kapacita;
            }

            // Fills the ten rows from startPosition onward. With startPosition 3 and 13
            // containers, the rows show indexes 3 to 12.
            for (int i = startPosition; i < startPosition + lines; i++) {
                if (qobaly.Count > i) {
                    cislo[i - startPosition].Tag = qobaly[i];
                    cislo[i - startPosition].Text = qobaly[i].cislo;
                    nazev[i - startPosition].Text = qobaly[i].idsObalu;

                    // Green marks a container that satisfies the canOpen rule for this direction,
                    // and red marks one that does not.
                    if ((direction == 0 && qobaly[i].canOpen) || (direction == 1 && !qobaly[i].canOpen)) {
                        cislo[i - startPosition].ForeColor = Color.DarkGreen;
                    }
                    else {
                        canContinue = false;
                        cislo[i - startPosition].ForeColor = Color.Red;
                    }

                }
                else {
                    // Rows beyond the list are blanked and get a null Tag, so clicks on them are
                    // ignored.
                    cislo[i - startPosition].Tag = null;
                    cislo[i - startPosition].Text = "";
                    nazev[i - startPosition].Text = "";
                    cislo[i - startPosition].ForeColor = Color.Black;
                }
            }

            this.lbInserted.Text = obaly.Count.ToString();
            // The action needs at least one container, all of them passing the canOpen rule, and
            // one common capacity. This holds in both directions, even though the warning label is
            // shown only when filling.
            this.btnInsert.Enabled = obaly.Count > 0 && (canContinue != false) && (kapacitaRoste == false);

            // A mixed capacity shows the label in red and blocks the action. Mixed idObalu with
            // equal capacity shows it in orange as a warning only.
            if (direction == 0) {
                if (kapacitaRoste) {
                    lbVaries.BackColor = Color.Red;
                    lbVaries.Visible = true;
                }
                else if (mnozstviRoste) {
                    lbVaries.BackColor = Color.Orange;
                    lbVaries.Visible = true;
                }
                else {
                    lbVaries.Visible = false;
                }
            }
            else
                lbVaries.Visible = false;


        }

        /// <summary>
        /// Resets the status line and the batch, then redraws an empty list ready for the next
        /// scan.
        /// </summary>
        private void newItem() {
            this.lbStatus.Text = "";
            this.lbStatus.ForeColor = Color.Black;
            this.lbStatus.Visible = false;
            obaly.Clear();
            fillObaly(0);

            this.tbBalik.Text = "";
            this.tbBalik.Focus();
        }

        private void tb_ValueChanged(object sender, EventArgs e) {
            // The shown start is Maximum minus Value. With Maximum 3, Value 3 shows from index 0
            // and Value 0 shows from index 3.
            fillObaly(tb.Maximum - tb.Value);
        }

        /// <summary>
        /// For filling, the batch and the checkbox state go to FrmHromItem. For emptying, the user
        /// confirms first and the clear request is sent from here.
        /// </summary>
        private void button3_Click(object sender, EventArgs e) {

            if (direction == 0) {
                FrmHromItem frm = new FrmHromItem(conf, pc, obaly, this.cbVyroba.Checked);
                DialogResult res = frm.ShowDialog();
                frm.Dispose();
                if (res == DialogResult.OK) {
                    // In cyclic mode the form clears itself for another batch instead of closing.
                    if (conf.cyclic) {
                        newItem();
                    }
                    else {
                        this.Close();
                    }

                }
            }
            else if (direction == 1) {

                FrmDialog frm2 = new FrmDialog(this.conf, "Čištění obalů", "Opravdu vyprázdnit uvedené obaly?", 1);
                if (frm2.ShowDialog() == DialogResult.Yes) {
                    frm2.Dispose();
                    // On failure the batch is kept, so the user can retry or edit it.
                    if (vyprazdniObaly()) {
                        newItem();
                    }
                }


            }

        }

        private bool vyprazdniObaly() {

            this.lbStatus.Text = "Odesílání do Pohody...";
            this.lbStatus.ForeColor = Color.Black;
            this.lbStatus.Visible = true;
            // Lets the status text paint before the blocking request is sent.
            Application.DoEvents();

            string cisla = "";

            foreach (obal item in this.obaly) {
                cisla += item.cislo + ";";
            }

            // Removes the trailing separator, so A and B become "A;B".
            cisla = cisla.Trim(';');

            Dictionary<string, string> attrs = new Dictionary<string, string>();
            attrs.Add("TASK", "BALIK");
            attrs.Add("ACTION", "CLEAR");
            attrs.Add("CASES", cisla);

            string request = pc.convertToXml("REQUEST", attrs);
            XmlDocument response = pc.getResponseXML(request, true);

            // getState reads the reply and alone decides success or failure.
            bool vysledek = pc.getState(response);

            if (vysledek) {
                this.lbStatus.Text = "V pořádku odesláno.";
                this.lbStatus.ForeColor = Color.Green;
                this.lbStatus.Visible = true;
                Application.DoEvents();
                // Blocks the form for conf.wait seconds so the result stays readable. The failure
                // branch does the same.
                System.Threading.Thread.Sleep(conf.wait * 1000);
                return true;
            }
            else {
                this.lbStatus.Text = "Chyba při odesílání.";
                this.lbStatus.ForeColor = Color.Red;
                this.lbStatus.Visible = true;
                Application.DoEvents();
                System.Threading.Thread.Sleep(conf.wait * 1000);
                return false;
            }
        }

        private void button2_Click(object sender, System.EventArgs e) {
            // Closes with Cancel and without sending anything.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnKeyb_Click_1(object sender, EventArgs e) {
            // If the OS version string contains "NT", TabTip is tried first and osk second, with
            // errors from either ignored. Otherwise conf.showKeyb is used.
            if (System.Environment.OSVersion.ToString().Contains("NT")) {
                try {
                    System.Diagnostics.Process.Start(@"C:\Program Files\Common Files\Microsoft Shared\ink\TabTip.exe", null);
                    return;
                }
                catch {
                }

                try {
                    System.Diagnostics.Process.Start(@"c:\WINDOWS\system32\osk.exe", null);
                    return;
                }
                catch {
                }

                return;
            }

            conf.showKeyb();
        }

        private void FrmHromadne_Load(object sender, EventArgs e) {
            // Overrides the designer's Location with the position stored in conf.
            this.Location = this.conf.corner;
        }

        private void label1_Click(object sender, EventArgs e) {
            // Opens a dialog with conf.version and conf.server when the footer link is clicked.
            FrmDialog frm = new FrmDialog(conf, conf.version, conf.server);
            frm.ShowDialog();
            frm.Dispose();
        }

        private void tbBalik_GotFocus(object sender, EventArgs e) {
            // Any coral or orange mark from a rejected scan is replaced with green when the box
            // gains focus.
            tbBalik.BackColor = Color.LightGreen;
        }

        #region Win Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tbBalik = new System.Windows.Forms.TextBox();
            this.tb = new System.Windows.Forms.TrackBar();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnInsert = new System.Windows.Forms.Button();
            this.lb1 = new System.Windows.Forms.Label();
            this.lbInserted = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lbVaries = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.cbVyroba = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // tbBalik
            // 
            this.tbBalik.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.tbBalik.Location = new System.Drawing.Point(4, 22);
            this.tbBalik.Name = "tbBalik";
            this.tbBalik.Size = new System.Drawing.Size(231, 26);
            this.tbBalik.TabIndex = 3;
            this.tbBalik.GotFocus += new System.EventHandler(this.tbBalik_GotFocus);
            this.tbBalik.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbBalik_KeyPress);
            // 
            // tb
            // 
            this.tb.Location = new System.Drawing.Point(215, 61);
            this.tb.Name = "tb";
            this.tb.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tb.Size = new System.Drawing.Size(20, 160);
            this.tb.TabIndex = 6;
            this.tb.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tb.Value = 10;
            this.tb.ValueChanged += new System.EventHandler(this.tb_ValueChanged);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 7;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnInsert
            // 
            this.btnInsert.BackColor = System.Drawing.Color.LightGreen;
            this.btnInsert.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnInsert.Location = new System.Drawing.Point(125, 261);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(71, 30);
            this.btnInsert.TabIndex = 8;
            this.btnInsert.Text = "Vložit";
            this.btnInsert.Click += new System.EventHandler(this.button3_Click);
            // 
            // lb1
            // 
            this.lb1.Location = new System.Drawing.Point(3, 242);
            this.lb1.Name = "lb1";
            this.lb1.Size = new System.Drawing.Size(81, 18);
            this.lb1.Text = "Počet obalů:";
            // 
            // lbInserted
            // 
            this.lbInserted.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbInserted.Location = new System.Drawing.Point(82, 242);
            this.lbInserted.Name = "lbInserted";
            this.lbInserted.Size = new System.Drawing.Size(44, 18);
            this.lbInserted.Text = "9999";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 303);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 17);
            this.label1.TabIndex = 145;
            this.label1.Text = "plusMobile - RalleZa s.r.o. (c) 2007-2017";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(210, 20);
            this.lbCaption.Text = "Hromadné operace";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnKeyb.Location = new System.Drawing.Point(202, 261);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 30);
            this.btnKeyb.TabIndex = 122;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click_1);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Black;
            this.panel3.Location = new System.Drawing.Point(2, 54);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(236, 1);
            // 
            // lbVaries
            // 
            this.lbVaries.BackColor = System.Drawing.Color.Orange;
            this.lbVaries.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbVaries.Location = new System.Drawing.Point(142, 240);
            this.lbVaries.Name = "lbVaries";
            this.lbVaries.Size = new System.Drawing.Size(93, 18);
            this.lbVaries.Text = "různé obaly!";
            this.lbVaries.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbVaries.Visible = false;
            // 
            // lbStatus
            // 
            this.lbStatus.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbStatus.Location = new System.Drawing.Point(4, 217);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(231, 19);
            this.lbStatus.Text = "label4";
            this.lbStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbStatus.Visible = false;
            // 
            // cbVyroba
            // 
            this.cbVyroba.Checked = true;
            this.cbVyroba.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbVyroba.Location = new System.Drawing.Point(6, 220);
            this.cbVyroba.Name = "cbVyroba";
            this.cbVyroba.Size = new System.Drawing.Size(190, 16);
            this.cbVyroba.TabIndex = 149;
            this.cbVyroba.Text = "plnění při výrobě";
            // 
            // FrmHromadne
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.cbVyroba);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.lbVaries);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.lbInserted);
            this.Controls.Add(this.lb1);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.tb);
            this.Controls.Add(this.tbBalik);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(10, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmHromadne";
            this.Text = "FrmSerial";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmHromadne_Load);
            this.ResumeLayout(false);

        }

        internal System.Windows.Forms.TextBox tbBalik;
        private System.Windows.Forms.TrackBar tb;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.Label lb1;
        private System.Windows.Forms.Label lbInserted;
        private System.Windows.Forms.LinkLabel label1;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Button btnKeyb;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lbVaries;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.CheckBox cbVyroba;

        #endregion
    }
}
