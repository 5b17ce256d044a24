/*
 * Pairs a scanned internal parcel code with an external shipment number, weight, note and carrier.
 * Each server exchange builds a key/value dictionary, converts it to a REQUEST XML document and
 * sends it through pc. Enter in tbInternal, or the configured alternate key, runs validateBalik.
 * On a match, parovani fills the hidden detail panel and moves focus to tbExternal. Enter there,
 * or in the carrier list, runs saveBalik, which may weigh first through LoadWeight and then sends
 * PAIR; success resets the form through newBalik. idBaliku and tbInternal.Tag carry the matched
 * parcel from validation to saving, and each change to the weight text revalidates it.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace WelviVio
{
    public class FrmParovaniBaliku : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.LinkLabel label1;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Button btnVaha;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label26;
        internal System.Windows.Forms.Label lbPokus;
        private System.Windows.Forms.TextBox tbInternal;
        private System.Windows.Forms.TextBox tbExternal;
        private System.Windows.Forms.CheckBox cbAutoWeight;
        private System.Windows.Forms.TextBox tbPozn;
        private System.Windows.Forms.Label lbPrepravceCapt;
        private System.Windows.Forms.ComboBox cbPrepravce;
        private System.Windows.Forms.Panel pnlBalik;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbAdresa;
        private System.Windows.Forms.Label lbFirma;
        private System.Windows.Forms.TextBox tbVaha;
        private System.Windows.Forms.Label lbNacitam;
        private System.Windows.Forms.Label lbNovy;
        private System.Windows.Forms.Button btnKeyb;
        private System.Windows.Forms.Button button1;

        /// <summary>
        /// Shared settings and helpers: XML value readers, the scale number, the alternate Enter
        /// key, font scaling and the on-screen keyboard.
        /// </summary>
        private Configuration conf;
        /// <summary>
        /// Server channel used for every request and for reading the scale.
        /// </summary>
        private phCommSync pc;

        /// <summary>
        /// Sent as IDOBALU by btnPlneni_Click.
        /// </summary>
        private int idObalu;
        /// <summary>
        /// Server ID of the matched parcel, set by parovani and sent by the PAIR and VYPRAZDNI
        /// requests.
        /// </summary>
        private int idBaliku;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. pnlBalik starts hidden and holds every parcel detail field, so only
        /// tbInternal takes input until a code validates. lbNacitam sits where btnVaha is and
        /// replaces it while the scale is read.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBack = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.btnVaha = new System.Windows.Forms.Button();
            this.label33 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.lbPokus = new System.Windows.Forms.Label();
            this.tbInternal = new System.Windows.Forms.TextBox();
            this.tbExternal = new System.Windows.Forms.TextBox();
            this.cbAutoWeight = new System.Windows.Forms.CheckBox();
            this.tbPozn = new System.Windows.Forms.TextBox();
            this.lbPrepravceCapt = new System.Windows.Forms.Label();
            this.cbPrepravce = new System.Windows.Forms.ComboBox();
            this.pnlBalik = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbNacitam = new System.Windows.Forms.Label();
            this.lbAdresa = new System.Windows.Forms.Label();
            this.lbFirma = new System.Windows.Forms.Label();
            this.tbVaha = new System.Windows.Forms.TextBox();
            this.lbNovy = new System.Windows.Forms.Label();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.pnlBalik.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 14;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 303);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "plusMobile - RalleZa s.r.o. (c) 2007-2017";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(210, 20);
            this.lbCaption.Text = "Párování balíků";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnVaha
            // 
            this.btnVaha.BackColor = System.Drawing.Color.MidnightBlue;
            this.btnVaha.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnVaha.ForeColor = System.Drawing.Color.White;
            this.btnVaha.Location = new System.Drawing.Point(152, 82);
            this.btnVaha.Name = "btnVaha";
            this.btnVaha.Size = new System.Drawing.Size(84, 24);
            this.btnVaha.TabIndex = 40;
            this.btnVaha.Text = "Zvážit";
            this.btnVaha.Click += new System.EventHandler(this.btnVaha_Click);
            // 
            // label33
            // 
            this.label33.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label33.Location = new System.Drawing.Point(3, 86);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(101, 20);
            this.label33.Text = "Váha (kg):";
            // 
            // label29
            // 
            this.label29.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label29.Location = new System.Drawing.Point(4, 149);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(79, 15);
            this.label29.Text = "Číslo balíku:";
            // 
            // label26
            // 
            this.label26.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label26.Location = new System.Drawing.Point(3, 29);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(63, 15);
            this.label26.Text = "Int. číslo:";
            // 
            // lbPokus
            // 
            this.lbPokus.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbPokus.Location = new System.Drawing.Point(2, 58);
            this.lbPokus.Name = "lbPokus";
            this.lbPokus.Size = new System.Drawing.Size(81, 15);
            this.lbPokus.Text = "Poznámka:";
            // 
            // tbInternal
            // 
            this.tbInternal.BackColor = System.Drawing.Color.LightGreen;
            this.tbInternal.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.tbInternal.Location = new System.Drawing.Point(61, 22);
            this.tbInternal.Name = "tbInternal";
            this.tbInternal.Size = new System.Drawing.Size(176, 26);
            this.tbInternal.TabIndex = 50;
            this.tbInternal.GotFocus += new System.EventHandler(this.tbInternal_GotFocus);
            this.tbInternal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbInternal_KeyDown);
            this.tbInternal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbInternal_KeyPress);
            // 
            // tbExternal
            // 
            this.tbExternal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbExternal.Location = new System.Drawing.Point(75, 144);
            this.tbExternal.Name = "tbExternal";
            this.tbExternal.Size = new System.Drawing.Size(162, 23);
            this.tbExternal.TabIndex = 51;
            this.tbExternal.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbExternal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbExternal_KeyDown);
            this.tbExternal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbExternal_KeyPress);
            this.tbExternal.LostFocus += new System.EventHandler(this.tb_LostFocus);
            // 
            // cbAutoWeight
            // 
            this.cbAutoWeight.Location = new System.Drawing.Point(68, 266);
            this.cbAutoWeight.Name = "cbAutoWeight";
            this.cbAutoWeight.Size = new System.Drawing.Size(71, 20);
            this.cbAutoWeight.TabIndex = 52;
            this.cbAutoWeight.Text = "vážit";
            this.cbAutoWeight.CheckStateChanged += new System.EventHandler(this.cbAutoWeight_CheckStateChanged);
            // 
            // tbPozn
            // 
            this.tbPozn.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbPozn.Location = new System.Drawing.Point(75, 53);
            this.tbPozn.Name = "tbPozn";
            this.tbPozn.Size = new System.Drawing.Size(162, 23);
            this.tbPozn.TabIndex = 53;
            this.tbPozn.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbPozn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbPozn_KeyDown);
            this.tbPozn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbPozn_KeyPress);
            this.tbPozn.LostFocus += new System.EventHandler(this.tb_LostFocus);
            // 
            // lbPrepravceCapt
            // 
            this.lbPrepravceCapt.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbPrepravceCapt.Location = new System.Drawing.Point(4, 117);
            this.lbPrepravceCapt.Name = "lbPrepravceCapt";
            this.lbPrepravceCapt.Size = new System.Drawing.Size(79, 15);
            this.lbPrepravceCapt.Text = "Přepravce:";
            // 
            // cbPrepravce
            // 
            this.cbPrepravce.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrepravce.Location = new System.Drawing.Point(75, 112);
            this.cbPrepravce.Name = "cbPrepravce";
            this.cbPrepravce.Size = new System.Drawing.Size(162, 23);
            this.cbPrepravce.TabIndex = 60;
            this.cbPrepravce.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbPrepravce_KeyPress);
            // 
            // pnlBalik
            // 
            this.pnlBalik.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlBalik.Controls.Add(this.button1);
            this.pnlBalik.Controls.Add(this.panel1);
            this.pnlBalik.Controls.Add(this.lbNacitam);
            this.pnlBalik.Controls.Add(this.lbAdresa);
            this.pnlBalik.Controls.Add(this.lbFirma);
            this.pnlBalik.Controls.Add(this.tbVaha);
            this.pnlBalik.Controls.Add(this.tbExternal);
            this.pnlBalik.Controls.Add(this.tbPozn);
            this.pnlBalik.Controls.Add(this.cbPrepravce);
            this.pnlBalik.Controls.Add(this.lbPrepravceCapt);
            this.pnlBalik.Controls.Add(this.label29);
            this.pnlBalik.Controls.Add(this.btnVaha);
            this.pnlBalik.Controls.Add(this.label33);
            this.pnlBalik.Controls.Add(this.lbPokus);
            this.pnlBalik.Location = new System.Drawing.Point(0, 49);
            this.pnlBalik.Name = "pnlBalik";
            this.pnlBalik.Size = new System.Drawing.Size(240, 206);
            this.pnlBalik.Visible = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.MidnightBlue;
            this.button1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(85, 173);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(152, 28);
            this.button1.TabIndex = 71;
            this.button1.Text = "Zobrazit položky";
            this.button1.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(4, 51);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 1);
            // 
            // lbNacitam
            // 
            this.lbNacitam.BackColor = System.Drawing.Color.Yellow;
            this.lbNacitam.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbNacitam.Location = new System.Drawing.Point(152, 84);
            this.lbNacitam.Name = "lbNacitam";
            this.lbNacitam.Size = new System.Drawing.Size(84, 20);
            this.lbNacitam.Text = "načítám...";
            this.lbNacitam.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbNacitam.Visible = false;
            // 
            // lbAdresa
            // 
            this.lbAdresa.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbAdresa.Location = new System.Drawing.Point(4, 29);
            this.lbAdresa.Name = "lbAdresa";
            this.lbAdresa.Size = new System.Drawing.Size(232, 20);
            // 
            // lbFirma
            // 
            this.lbFirma.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbFirma.Location = new System.Drawing.Point(4, 7);
            this.lbFirma.Name = "lbFirma";
            this.lbFirma.Size = new System.Drawing.Size(232, 20);
            // 
            // tbVaha
            // 
            this.tbVaha.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbVaha.Location = new System.Drawing.Point(75, 82);
            this.tbVaha.Name = "tbVaha";
            this.tbVaha.Size = new System.Drawing.Size(71, 23);
            this.tbVaha.TabIndex = 66;
            this.tbVaha.Text = "999,99";
            this.tbVaha.TextChanged += new System.EventHandler(this.tbVaha_TextChanged);
            this.tbVaha.GotFocus += new System.EventHandler(this.tbWeight_GotFocus);
            this.tbVaha.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbVaha_KeyDown);
            this.tbVaha.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbVaha_KeyPress);
            this.tbVaha.LostFocus += new System.EventHandler(this.tbWeight_LostFocus);
            // 
            // lbNovy
            // 
            this.lbNovy.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbNovy.Location = new System.Drawing.Point(3, 94);
            this.lbNovy.Name = "lbNovy";
            this.lbNovy.Size = new System.Drawing.Size(170, 20);
            this.lbNovy.Text = "Nový balní list";
            this.lbNovy.Visible = false;
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnKeyb.Location = new System.Drawing.Point(202, 261);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 30);
            this.btnKeyb.TabIndex = 123;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click);
            // 
            // FrmParovaniBaliku
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.pnlBalik);
            this.Controls.Add(this.cbAutoWeight);
            this.Controls.Add(this.tbInternal);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lbNovy);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmParovaniBaliku";
            this.Text = "Tiskové úlohy";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmParovaniBaliku_Load);
            this.pnlBalik.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Controls must exist before the settings below touch them. resizeFonts runs last, so it
        /// scales the final set of controls.
        /// </summary>
        public FrmParovaniBaliku(Configuration conf, phCommSync pc)
        {
            InitializeComponent();
            conf.StopAnimation(this);
            this.pc = pc;
            this.conf = conf;

            // With useBHITdoprava on, the carrier list stays hidden and empty, and saveBalik sends
            // an empty PREPRAVCE.
            lbPrepravceCapt.Visible = cbPrepravce.Visible = !conf.useBHITdoprava;
            if (!conf.useBHITdoprava) fillPrepravci();

            newBalik();

            // A negative vahaBaliky hides the auto-weigh box and unchecks it, so saveBalik never
            // weighs on its own. Setting Checked raises CheckStateChanged, which writes the value
            // back to conf.lastAutoWeight.
            if (conf.vahaBaliky >= 0)
            {
                cbAutoWeight.Visible = true;
                cbAutoWeight.Checked = conf.lastAutoWeight;
            }
            else
            {
                cbAutoWeight.Visible = false;
                cbAutoWeight.Checked = false;
            }

            conf.resizeFonts(this);
        }

        /// <summary>
        /// Returns the form to its scan state. The detail panel is hidden, colors and texts are
        /// cleared, and focus goes back to tbInternal for the next code.
        /// </summary>
        void newBalik()
        {
            pnlBalik.Visible = false;
            lbNovy.Visible = false;
            tbInternal.Text = "";
            tbInternal.Tag = "";
            tbInternal.BackColor = Color.LightGreen;
            lbFirma.ForeColor = Color.Black;
            lbAdresa.ForeColor = Color.Black;
            lbFirma.Text = "";
            lbAdresa.Text = "";
            tbPozn.BackColor = System.Drawing.SystemColors.Window;
            tbExternal.BackColor = System.Drawing.SystemColors.Window;
            tbVaha.BackColor = System.Drawing.SystemColors.Window;
            tbExternal.Text = "";
            // Setting "0" raises tbVaha_TextChanged, so validateWeight enables tbExternal again if
            // an earlier bad weight had disabled it.
            tbVaha.Text = "0";
            tbPozn.Text = "";
            tbInternal.Focus();
        }

        /// <summary>
        /// Asks the server for the carriers and adds the NAZEV of each PREPRAVCE element, then
        /// selects the first one. A null response leaves the list as it was. parovani later matches
        /// the server's carrier name against these items by exact text.
        /// </summary>
        void fillPrepravci()
        {
            Dictionary<String, String> req = new Dictionary<String, String>();
            req.Add("TASK", "BALIK");
            req.Add("ACTION", "PREPRAVCI");
            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", req), true);
            if (xd == null) return;

            XmlNodeList xnl = xd.GetElementsByTagName("PREPRAVCE");
            cbPrepravce.Items.Clear();
            foreach (XmlNode xn in xnl)
            {
                cbPrepravce.Items.Add(conf.getValue(xn, "NAZEV"));
            }
            if (cbPrepravce.Items.Count > 0) cbPrepravce.SelectedIndex = 0;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void FrmParovaniBaliku_Load(object sender, EventArgs e)
        {
            Location = conf.corner;
        }

        private void tbInternal_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter starts validation; KeyDown sends the alternate key here as a synthetic
            // Enter.
            if (e.KeyChar == '\r')
            {
                String cislo = tbInternal.Text;
                validateBalik(tbInternal.Text);
            }
        }

        /// <summary>
        /// Sends VALIDATE with the code and passes only the first BALIK element to parovani. A null
        /// response and a response with no BALIK both color the box coral and select it for a
        /// rescan, but only the second hides the detail panel.
        /// </summary>
        void validateBalik(string cislo)
        {
            // A leading '#' is stripped from the text box and from the code that is sent and kept.
            if (tbInternal.Text.StartsWith("#")) tbInternal.Text = tbInternal.Text.Substring(1);
            if (cislo.StartsWith("#")) cislo = cislo.Substring(1);
            // A code that is just "#" becomes empty here and returns without a request or any
            // color change.
            if (tbInternal.Text.Length == 0) return;
            Dictionary<String, String> req = new Dictionary<String, String>();
            req.Add("TASK", "BALIK");
            req.Add("ACTION", "VALIDATE");
            req.Add("CISLO", cislo);
            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", req), true);
            // The detail panel keeps whatever it last showed.
            if (xd == null)
            {
                tbInternal.BackColor = Color.LightCoral;
                tbInternal.SelectAll();
                tbInternal.Focus();
                return;
            }
            XmlNodeList xnl = xd.GetElementsByTagName("BALIK");
            if (xnl.Count == 0)
            {
                pnlBalik.Visible = false;
                lbNovy.Visible = false;

                tbInternal.BackColor = Color.LightCoral;
                tbInternal.SelectAll();
                tbInternal.Focus();
                return;
            }

            parovani(cislo, xnl[0]);
        }

        /// <summary>
        /// Shows the panel and stores the stripped code in tbInternal.Tag, which saveBalik sends as
        /// CISLO. Editing tbInternal afterwards therefore does not change what is paired.
        /// </summary>
        private void parovani(string cislo, XmlNode xn)
        {
            pnlBalik.Visible = true;
            lbNovy.Visible = false;
            tbInternal.BackColor = SystemColors.Window;
            tbInternal.Tag = cislo;

            idBaliku = conf.getValueInt(xn, "ID");
            // The Trim, Trim(','), Trim chain removes separators left by empty parts. For example,
            // FIRMA "A" with an empty JMENO gives "A, ", then "A,", then "A". Both parts empty
            // gives an empty string.
            String firma = (conf.getValue(xn, "FIRMA") + ", " + conf.getValue(xn, "JMENO")).Trim().Trim(',').Trim();
            String adresa = (conf.getValue(xn, "ULICE") + ", " + conf.getValue(xn, "PSC") + " " + conf.getValue(xn, "OBEC")).Trim().Trim(',').Trim();
            lbFirma.Text = firma;
            lbAdresa.Text = adresa;
            // ToString uses the current culture, the same one double.Parse in validateWeight
            // reads. The assignment raises TextChanged, which revalidates the weight.
            tbVaha.Text = conf.getValueDouble(xn, "BRUTTO").ToString();
            tbExternal.Text = conf.getValue(xn, "EXTERNAL");
            // The server's carrier is selected only if it is in the list; otherwise the previous
            // selection stays.
            if (!conf.useBHITdoprava && cbPrepravce.Items.Contains(conf.getValue(xn, "PREPRAVCE"))) cbPrepravce.SelectedItem = conf.getValue(xn, "PREPRAVCE");
            tbPozn.Text = conf.getValue(xn, "POZNAMKA");
            // VARIES true paints the name and address red; otherwise they are reset to black.
            bool difadr = conf.getValueBool(xn, "VARIES");
            if (difadr) { lbFirma.ForeColor = Color.Red; lbAdresa.ForeColor = Color.Red; }
            else { lbFirma.ForeColor = Color.Black; lbAdresa.ForeColor = Color.Black; }

            tbExternal.SelectAll();
            tbExternal.Focus();
        }

        /// <summary>
        /// Shared by tbExternal and tbPozn. Selecting all lets a new scan replace the old text.
        /// </summary>
        private void tb_GotFocus(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.LightGreen;
            ((TextBox)sender).SelectAll();
        }

        private void tb_LostFocus(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = SystemColors.Window;
        }

        /// <summary>
        /// validateWeight recolors the box: coral when the text does not parse, green or window
        /// color depending on Focused.
        /// </summary>
        private void tbWeight_GotFocus(object sender, EventArgs e)
        {
            validateWeight();
            tbVaha.SelectAll();
            tbVaha.Focus();
        }

        /// <summary>
        /// Parses with the current culture. For example, "12,5" under a comma-decimal culture is
        /// 12.5, while "" or "abc" throws FormatException and lands in the catch. NaN is rejected
        /// explicitly because double.Parse accepts the NaN symbol. While the weight is invalid,
        /// tbExternal is disabled, and the coral color is what tbVaha_KeyPress checks.
        /// </summary>
        void validateWeight()
        {
            try
            {
                double d = double.Parse(tbVaha.Text);
                if (double.IsNaN(d)) throw new FormatException();
                if (tbVaha.Focused)
                {
                    tbVaha.BackColor = Color.LightGreen;
                }
                else
                {
                    tbVaha.BackColor = SystemColors.Window;
                }
                tbExternal.Enabled = true;
            }
            catch (Exception ex)
            {
                tbVaha.BackColor = Color.LightCoral;
                tbExternal.Enabled = false;
            }
        }

        /// <summary>
        /// Only green is cleared, so a coral mark stays visible after leaving the box.
        /// </summary>
        private void tbWeight_LostFocus(object sender, EventArgs e)
        {
            if (tbVaha.BackColor == Color.LightGreen) tbVaha.BackColor = SystemColors.Window;
        }

        private void btnVaha_Click(object sender, EventArgs e)
        {
            if (LoadWeight())
            {
                tbExternal.Focus();
            }
            else
            {
                tbVaha.SelectAll();
                tbVaha.Focus();
            }
        }

        /// <summary>
        /// Hides btnVaha and shows "načítám...", then reads the scale synchronously. It writes
        /// netto into tbVaha, which triggers validateWeight. A netto below -999 means failure:
        /// "Chyba!" is shown in red for 1.5 s and false is returned. For example, -1000 fails and
        /// -5 is accepted.
        /// </summary>
        private bool LoadWeight()
        {
            btnVaha.Visible = false;
            lbNacitam.Text = "načítám...";
            lbNacitam.Visible = true;
            lbNacitam.ForeColor = System.Drawing.Color.Black;
            // getWeight blocks the UI thread, so without this repaint the loading label would not
            // appear until the call returned.
            this.Refresh();
            weight w = pc.getWeight(conf.vahaBaliky, -1);
            if (w.netto < -999)
            {
                lbNacitam.Text = "Chyba!";
                lbNacitam.ForeColor = System.Drawing.Color.Red;
                this.Refresh();
                // Sleeps on the UI thread so the error text stays painted; the form does not
                // respond during this time.
                System.Threading.Thread.Sleep(1500);
                lbNacitam.Visible = false;
                btnVaha.Visible = true;
                return false;
            }
            tbVaha.Text = w.netto.ToString();
            lbNacitam.Visible = false;
            btnVaha.Visible = true;
            return true;
        }

        /// <summary>
        /// Enter in the note moves to the external number instead of saving.
        /// </summary>
        private void tbPozn_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') tbExternal.Focus();
        }

        private void tbExternal_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') saveBalik();
        }

        /// <summary>
        /// With auto-weigh checked, the scale is read again before every save, overwriting a typed
        /// weight. BRUTTO is sent as the box's text, not as the parsed number.
        /// </summary>
        void saveBalik()
        {
            if (cbAutoWeight.Checked)
            {
                bool success = LoadWeight();
                if (!success)
                {
                    tbVaha.SelectAll();
                    tbVaha.Focus();
                    return;
                }
            }
            Dictionary<String, String> req = new Dictionary<String, String>();
            req.Add("TASK", "BALIK");
            req.Add("ACTION", "PAIR");
            req.Add("ID", idBaliku.ToString());
            req.Add("CISLO", tbInternal.Tag.ToString());
            req.Add("BRUTTO", tbVaha.Text);
            req.Add("EXTERNAL", tbExternal.Text);
            req.Add("POZNAMKA", tbPozn.Text);
            if (!conf.useBHITdoprava) req.Add("PREPRAVCE", cbPrepravce.Text);
            else req.Add("PREPRAVCE", "");
            // A failed automatic weighing above sends nothing. newBalik runs only when getState
            // reports success; on failure every field keeps its value so the worker can correct it
            // and press Enter again.
            bool res = pc.getState(pc.getResponseXML(pc.convertToXml("REQUEST", req), true));
            if (res) newBalik();
        }

        /// <summary>
        /// Runs for typed and programmatic changes alike, such as those from parovani, newBalik and
        /// LoadWeight.
        /// </summary>
        private void tbVaha_TextChanged(object sender, EventArgs e)
        {
            validateWeight();
        }

        /// <summary>
        /// Enter moves on only when the last validation did not mark the weight coral.
        /// </summary>
        private void tbVaha_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (tbVaha.BackColor != Color.LightCoral) tbExternal.Focus();
            }
        }

        /// <summary>
        /// The constructor reads this value, so the next form instance starts with the same choice.
        /// </summary>
        private void cbAutoWeight_CheckStateChanged(object sender, EventArgs e)
        {
            conf.lastAutoWeight = cbAutoWeight.Checked;
        }

        /// <summary>
        /// On desktop Windows it tries TabTip, then falls back to osk, ignoring errors from both.
        /// Otherwise it opens conf's keyboard and refocuses conf.lastFocused; a failed cast is
        /// ignored.
        /// </summary>
        private void btnKeyb_Click(object sender, EventArgs e)
        {
            if (System.Environment.OSVersion.ToString().Contains("NT")) //not WinCE
            {
                try
                {
                    System.Diagnostics.Process.Start("C:\\Program Files\\Common Files\\Microsoft Shared\\ink\\TabTip.exe", null);
                }
                catch
                {
                    try { System.Diagnostics.Process.Start(@"c:\WINDOWS\system32\osk.exe", null); } catch { }
                }
            }
            else
            {
                conf.showKeyb();
                try
                {
                    ((TextBox)conf.lastFocused).Focus();
                }
                catch { }
            }
        }

        /// <summary>
        /// Only tbInternal records itself, so the keyboard button returns focus there.
        /// </summary>
        private void tbInternal_GotFocus(object sender, EventArgs e)
        {
            conf.lastFocused = sender;
        }

        /// <summary>
        /// Sends CREATE with IDOBALU -1 and the raw internal text, then opens FrmPriceChecker
        /// modally on success. If that form returns OK, conf.cyclic chooses between resetting for
        /// the next parcel and closing.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            Dictionary<String, String> req = new Dictionary<String, String>();
            req.Add("TASK", "CREATE");
            req.Add("TYPDOKLADU", "15");
            req.Add("GROUP", "1");
            req.Add("IDOBALU", "-1");
            req.Add("INTERNAL", tbInternal.Text);
            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", req), true);
            bool res = pc.getState(xd);
            if (res)
            {
                FrmPriceChecker fpc = new FrmPriceChecker(conf, pc, 15, "", 0, "", false, -1, -1);
                DialogResult dr = fpc.ShowDialog();
                fpc.Dispose();
                if (dr == DialogResult.OK)
                {
                    if (conf.cyclic) newBalik();
                    else Close();
                }
            }
        }

        /// <summary>
        /// conf.altEnter holds a key name that is compared with KeyCode's text. A match is handled
        /// as Enter by the matching KeyPress handler; the next three handlers follow the same
        /// pattern.
        /// </summary>
        private void tbInternal_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == conf.altEnter)
            {
                tbInternal_KeyPress(sender, new KeyPressEventArgs('\r'));
            }
        }

        private void tbPozn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == conf.altEnter)
            {
                tbPozn_KeyPress(sender, new KeyPressEventArgs('\r'));
            }
        }

        private void tbExternal_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == conf.altEnter)
            {
                tbExternal_KeyPress(sender, new KeyPressEventArgs('\r'));
            }
        }

        private void tbVaha_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == conf.altEnter)
            {
                tbVaha_KeyPress(sender, new KeyPressEventArgs('\r'));
            }
        }

        /// <summary>
        /// Enter in the carrier list saves directly, without passing through tbExternal.
        /// </summary>
        private void cbPrepravce_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                saveBalik();
            }
        }

        /// <summary>
        /// Sends VYPRAZDNI for the matched parcel with the current note and resets the form only
        /// when getState reports success.
        /// </summary>
        private void btnVyprazdni_Click(object sender, EventArgs e)
        {
            Dictionary<String, String> req = new Dictionary<String, String>();
            req.Add("TASK", "BALIK");
            req.Add("ACTION", "VYPRAZDNI");
            req.Add("ID", idBaliku.ToString());
            req.Add("POZNAMKA", tbPozn.Text);
            bool res = pc.getState(pc.getResponseXML(pc.convertToXml("REQUEST", req), true));
            if (res) newBalik();
        }

        /// <summary>
        /// Same flow as btnNext_Click, but it sends idObalu as IDOBALU instead of -1.
        /// </summary>
        private void btnPlneni_Click(object sender, EventArgs e)
        {
            Dictionary<String, String> req = new Dictionary<String, String>();
            req.Add("TASK", "CREATE");
            req.Add("TYPDOKLADU", "15");
            req.Add("GROUP", "1");
            req.Add("IDOBALU", idObalu.ToString());
            req.Add("INTERNAL", tbInternal.Text);
            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", req), true);
            bool res = pc.getState(xd);
            if (res)
            {
                FrmPriceChecker fpc = new FrmPriceChecker(conf, pc, 15, "", 0, "", false, -1, -1);
                DialogResult dr = fpc.ShowDialog();
                fpc.Dispose();
                if (dr == DialogResult.OK)
                {
                    if (conf.cyclic) newBalik();
                    else Close();
                }
            }
        }
    }
}
