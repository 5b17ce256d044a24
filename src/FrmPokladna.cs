/*
 * Shows a payment screen for one document held in an XmlNode. It shows the total and the amount
 * still due, in the home currency or the document's foreign one, loads the selectable series from
 * the server, and takes the amount to pay and a note. Each change to the amount or the series runs
 * validate, which colours the fields and enables Save only for a chosen series and an amount above
 * zero and no higher than what is due. Save decides whether to print, sends a RECEIPT request
 * through pc, reports the outcome in lbHlaska and, on success, sets DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace WelviVio
{
    public class FrmPokladna : Form
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.LinkLabel label1;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbCelkova;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbZbyva;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lbMena;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbCastka;
        private System.Windows.Forms.TextBox tbText;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.Button btnKeyb;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbRada;
        private System.Windows.Forms.CheckBox cbTisk;
        private System.Windows.Forms.Label lbHlaska;
        /// <summary>
        /// Shared configuration; this form also writes lastFocused and lastPrint into it.
        /// </summary>
        private Configuration conf;
        /// <summary>
        /// Server channel; its offline flag also picks the status texts and the print rule.
        /// </summary>
        private phCommSync pc;
        /// <summary>
        /// Currency code read from the document; empty means the home currency conf.mena. It is
        /// sent unchanged as FOREIGN on save.
        /// </summary>
        private string foreign;
        private XmlNode xn;
        /// <summary>
        /// Computed once in the constructor and read again by btnFinish_Click.
        /// </summary>
        bool canPrint;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnFinish starts disabled, and cbTisk and lbHlaska start hidden. lbHlaska is added to
        /// Controls first, so it sits in front of the note box it overlaps.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBack = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.lbCelkova = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lbZbyva = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lbMena = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tbCastka = new System.Windows.Forms.TextBox();
            this.tbText = new System.Windows.Forms.TextBox();
            this.btnFinish = new System.Windows.Forms.Button();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.cbRada = new System.Windows.Forms.ComboBox();
            this.cbTisk = new System.Windows.Forms.CheckBox();
            this.lbHlaska = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 39;
            this.btnBack.Tag = "5";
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
            this.label1.TabIndex = 41;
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
            this.lbCaption.Text = "Úhrada dokladu";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(5, 105);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(230, 1);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(-2, -20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(187, 18);
            this.label2.Text = "Celková částka dokladu:";
            // 
            // lbCelkova
            // 
            this.lbCelkova.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCelkova.Location = new System.Drawing.Point(47, 41);
            this.lbCelkova.Name = "lbCelkova";
            this.lbCelkova.Size = new System.Drawing.Size(187, 22);
            this.lbCelkova.Text = "1.457,00 EUR";
            this.lbCelkova.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(10, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(187, 18);
            this.label4.Text = "Celková částka dokladu:";
            // 
            // lbZbyva
            // 
            this.lbZbyva.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbZbyva.Location = new System.Drawing.Point(47, 83);
            this.lbZbyva.Name = "lbZbyva";
            this.lbZbyva.Size = new System.Drawing.Size(187, 22);
            this.lbZbyva.Text = "1.457,00 EUR";
            this.lbZbyva.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(10, 65);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(187, 18);
            this.label6.Text = "Zbývá k úhradě:";
            // 
            // lbMena
            // 
            this.lbMena.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbMena.Location = new System.Drawing.Point(195, 145);
            this.lbMena.Name = "lbMena";
            this.lbMena.Size = new System.Drawing.Size(39, 22);
            this.lbMena.Text = "EUR";
            this.lbMena.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label8.Location = new System.Drawing.Point(10, 148);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 18);
            this.label8.Text = "Uhradit:";
            // 
            // tbCastka
            // 
            this.tbCastka.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.tbCastka.Location = new System.Drawing.Point(91, 143);
            this.tbCastka.Name = "tbCastka";
            this.tbCastka.Size = new System.Drawing.Size(100, 24);
            this.tbCastka.TabIndex = 61;
            this.tbCastka.Text = "1457";
            this.tbCastka.TextChanged += new System.EventHandler(this.tbCastka_TextChanged);
            this.tbCastka.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbCastka.LostFocus += new System.EventHandler(this.tb_LostFocus);
            // 
            // tbText
            // 
            this.tbText.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbText.Location = new System.Drawing.Point(25, 201);
            this.tbText.MaxLength = 48;
            this.tbText.Multiline = true;
            this.tbText.Name = "tbText";
            this.tbText.Size = new System.Drawing.Size(209, 36);
            this.tbText.TabIndex = 88;
            this.tbText.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbText.LostFocus += new System.EventHandler(this.tb_LostFocus);
            // 
            // btnFinish
            // 
            this.btnFinish.BackColor = System.Drawing.Color.LightGreen;
            this.btnFinish.Enabled = false;
            this.btnFinish.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnFinish.Location = new System.Drawing.Point(125, 261);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(71, 30);
            this.btnFinish.TabIndex = 89;
            this.btnFinish.Text = "Uložit";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnKeyb.Location = new System.Drawing.Point(202, 261);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 30);
            this.btnKeyb.TabIndex = 90;
            this.btnKeyb.Text = "KB";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(10, 115);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 18);
            this.label5.Text = "Řada:";
            // 
            // cbRada
            // 
            this.cbRada.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRada.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.cbRada.Location = new System.Drawing.Point(64, 112);
            this.cbRada.Name = "cbRada";
            this.cbRada.Size = new System.Drawing.Size(170, 24);
            this.cbRada.TabIndex = 100;
            this.cbRada.LostFocus += new System.EventHandler(this.cb_LostFocus);
            this.cbRada.SelectedIndexChanged += new System.EventHandler(this.cbPokladna_SelectedIndexChanged);
            this.cbRada.GotFocus += new System.EventHandler(this.cb_GotFocus);
            // 
            // cbTisk
            // 
            this.cbTisk.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.cbTisk.Location = new System.Drawing.Point(91, 173);
            this.cbTisk.Name = "cbTisk";
            this.cbTisk.Size = new System.Drawing.Size(57, 20);
            this.cbTisk.TabIndex = 111;
            this.cbTisk.Text = "Tisk";
            this.cbTisk.Visible = false;
            // 
            // lbHlaska
            // 
            this.lbHlaska.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbHlaska.Location = new System.Drawing.Point(3, 201);
            this.lbHlaska.Name = "lbHlaska";
            this.lbHlaska.Size = new System.Drawing.Size(234, 36);
            this.lbHlaska.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbHlaska.Visible = false;
            // 
            // FrmPokladna
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.lbHlaska);
            this.Controls.Add(this.cbTisk);
            this.Controls.Add(this.cbRada);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.tbText);
            this.Controls.Add(this.tbCastka);
            this.Controls.Add(this.lbMena);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lbZbyva);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lbCelkova);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmPokladna";
            this.Text = "Objednávky";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmPokladna_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public FrmPokladna(Configuration conf, phCommSync pc, XmlNode xn)
        {
            // Controls must exist before fonts are resized and before fillData writes into them.
            InitializeComponent();
            conf.StopAnimation(this);
            this.pc = pc;
            this.conf = conf;
            this.xn = xn;
            conf.resizeFonts(this);
            // && binds tighter than ||. Online, printing needs printerType above zero. Offline,
            // typMobilni 2 suffices, while 0, 1 and 3 to 6 also need a non-empty adresaBT. For
            // example, offline with typMobilni 4 and an empty adresaBT gives false.
            canPrint = (!pc.offline && conf.printerType > 0) || 
                        (pc.offline && ((conf.typMobilni == 0 || conf.typMobilni == 1 || conf.typMobilni == 3 || conf.typMobilni == 4 || conf.typMobilni == 5 || conf.typMobilni == 6) && conf.adresaBT != "" || conf.typMobilni == 2));
            // The checkbox appears only when printing is possible and dialogs are off, which is
            // the case where btnFinish_Click reads it directly.
            cbTisk.Visible = canPrint && conf.noDialog;
            cbTisk.Checked = canPrint && conf.noDialog && conf.lastPrint;
            fillData();
        }

        private void fillData()
        {
            // Runs first so that a series is already selected when the amount is validated.
            loadPokladny();
            foreign = conf.getValue(xn, "FOREIGN");
            if (foreign == "")
            {
                lbCelkova.Text = conf.getValueDoubleFormat(xn, "PRICEVAT", true, 2) + " " + conf.mena;
                lbZbyva.Text = conf.getValueDoubleFormat(xn, "LIKV", true, 2) + " " + conf.mena;
                // validate unboxes Tag with a (double) cast, so Tag must hold a boxed double.
                tbCastka.Tag = conf.getValueDouble(xn, "LIKV");
                tbCastka.Text = conf.getValueDouble(xn, "LIKV").ToString();
                lbMena.Text = conf.mena;
            }
            else
            {
                lbCelkova.Text = conf.getValueDoubleFormat(xn, "PRICEF", true, 2) + " " + foreign;
                lbZbyva.Text = conf.getValueDoubleFormat(xn, "LIKVF", true, 2) + " " + foreign;
                tbCastka.Tag = conf.getValueDouble(xn, "LIKVF");
                tbCastka.Text = conf.getValueDouble(xn, "LIKVF").ToString();
                lbMena.Text = foreign;
            }
            // The series was validated before Tag held the amount due, and a Text equal to the
            // box's initial one raises no TextChanged, so the amount is validated here.
            validate(tbCastka);
            tbCastka.SelectAll();
            tbCastka.Focus();
        }
        #region GUI
        private void tb_GotFocus(object sender, EventArgs e)
        {
            // Focus tints only replace the default background, so red and yellow validation
            // colours survive focus changes.
            conf.lastFocused = (TextBox)sender;
            if (((TextBox)sender).BackColor == SystemColors.Window)
            {
                ((TextBox)sender).BackColor = Color.LightGreen;
            }
        }

        private void tb_LostFocus(object sender, EventArgs e)
        {
            if (((TextBox)sender).BackColor == Color.LightGreen)
            {
                ((TextBox)sender).BackColor = SystemColors.Window;
            }
        }

        private void cb_GotFocus(object sender, EventArgs e)
        {
            // Unlike the text boxes, this always turns green, whatever validation colour it had.
            conf.lastFocused = (ComboBox)sender;
            ((ComboBox)sender).BackColor = Color.LightGreen;
        }

        private void cb_LostFocus(object sender, EventArgs e)
        {
            ((ComboBox)sender).BackColor = SystemColors.Window;
        }
        #endregion
        /// <summary>
        /// Fills the series list from a CRADY request for document type 18. A null response returns
        /// early and leaves the list as it was, which on first load means empty, so Save stays
        /// disabled.
        /// </summary>
        private void loadPokladny()
        {
            Dictionary<String, String> d = new Dictionary<String, String>();
            d.Add("TASK", "CRADY");
            d.Add("TYPDOKLADU", "18");
            d.Add("TYPDANOVEHO", "-1");
            XmlDocument xml = pc.getResponseXML(pc.convertToXml("REQUEST", d), true);
            if (xml == null) { return; }

            XmlNodeList xnl = xml.GetElementsByTagName("CRADA");
            cbRada.Items.Clear();
            // This loop variable is each CRADA node and hides the document field xn inside the
            // loop.
            foreach (XmlNode xn in xnl)
            {
                cbRada.Items.Add(conf.getValue(xn, "IDS"));
            }
            // Setting SelectedIndex raises SelectedIndexChanged and so runs validate.
            if (cbRada.Items.Count > 0) { cbRada.SelectedIndex = 0; }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void label1_Click(object sender, EventArgs e)
        {
            FrmDialog dlg = new FrmDialog(conf, conf.version, conf.server);
            dlg.ShowDialog();
            dlg.Dispose();
        }

        private void FrmPokladna_Load(object sender, EventArgs e)
        {
            // Places the form at the configured corner once it loads.
            Location = conf.corner;
        }

        private void cbPokladna_SelectedIndexChanged(object sender, EventArgs e)
        {
            validate(sender);
        }

        /// <summary>
        /// sender is the control that changed. It only chooses between green and the plain window
        /// colour for an accepted value. Every failure is thrown so that it lands in the outer
        /// catch, which disables Save.
        /// </summary>
        private void validate(object sender)
        {
            try
            {
                if (cbRada.SelectedItem == null)
                {
                    cbRada.BackColor = Color.LightCoral;
                    throw new Exception();
                }
                // The series turns green only when it is the control the user just changed.
                if (sender == cbRada)
                {
                    cbRada.BackColor = Color.LightGreen;
                }
                else
                {
                    cbRada.BackColor = SystemColors.Window;
                }
                try
                {
                    // Replacing '.' with ',' lets a typed "12.5" parse as 12,5 under a culture
                    // whose decimal mark is a comma.
                    double d = Double.Parse(tbCastka.Text.Replace('.', ','));
                    // Tag holds the amount still due. With 1457 due, 0 or 1500 turns red and
                    // blocks saving, while 1000 turns yellow as a partial payment and still allows
                    // saving. An empty text, which Mono's cs-CZ reads as NaN, turns red too.
                    if (d > (double)tbCastka.Tag || d <= 0 || double.IsNaN(d))
                    {
                        tbCastka.BackColor = Color.LightCoral;
                        throw new Exception();
                    }
                    else if (d < (double)tbCastka.Tag)
                    {
                        tbCastka.BackColor = Color.Yellow;
                    }
                    else
                    {
                        // An amount equal to the amount due turns green while typing and plain
                        // otherwise.
                        if (sender == tbCastka)
                        {
                            tbCastka.BackColor = Color.LightGreen;
                        }
                        else
                        {
                            tbCastka.BackColor = SystemColors.Window;
                        }
                    }
                }
                catch
                {
                    // Any failure, including an unparsable amount, turns the field red and is passed
                    // on to the outer catch, which disables the Save button.
                    tbCastka.BackColor = Color.LightCoral;
                    throw new Exception();
                }
                btnFinish.Enabled = true;
            }
            catch
            {
                btnFinish.Enabled = false;
            }
        }

        private void tbCastka_TextChanged(object sender, EventArgs e)
        {
            validate(sender);
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            // Stored so the next form can pre-check the box from conf.lastPrint.
            conf.lastPrint = cbTisk.Checked;
            Boolean isPrint = false;

            // Without printing, the only step is an optional confirmation, and any answer other
            // than Yes aborts the save.
            if (!canPrint)
            {
                if (!conf.noDialog)
                {
                    FrmDialog dlg = new FrmDialog(conf, "Odeslat doklad", "Opravdu chcete doklad odeslat do Pohody?", 1);
                    if (dlg.ShowDialog() != DialogResult.Yes) { dlg.Dispose(); return; }
                    dlg.Dispose();
                }
            }
            else if (!conf.noDialog)  //dialog s možností volby tisku
            {
                // Cancel aborts the save. Yes saves without printing, and Retry or Ignore save
                // with printing. Any other result leaves isPrint false.
                FrmPrintDialog dlg = new FrmPrintDialog(pc.offline, conf);
                DialogResult dr = dlg.ShowDialog();
                dlg.Dispose();
                if (dr == DialogResult.Cancel) { return; }
                if (dr == DialogResult.Yes) { isPrint = false; }
                if (dr == DialogResult.Retry) { isPrint = true; }
                if (dr == DialogResult.Ignore) { isPrint = true; }
            }
            else
            {
                isPrint = this.cbTisk.Checked;
            }

            lbHlaska.Visible = true;
            if (pc.offline) { lbHlaska.Text = "Probíhá uložení dokladu do fronty"; }
            else { lbHlaska.Text = "Probíhá import dokladu do Pohody"; }
            lbHlaska.ForeColor = Color.Black;
            // Repaints now so the status text shows before the blocking request that follows.
            Refresh();

            Dictionary<String, String> d = new Dictionary<String, String>();
            d.Add("TASK", "RECEIPT");
            d.Add("DOKLADID", conf.getValue(xn, "OBJID"));
            // The amount is parsed again by conf.parseDouble rather than by the Double.Parse used
            // in validate.
            d.Add("CASTKA", conf.parseDouble(tbCastka.Text).ToString());
            d.Add("RADA", cbRada.SelectedItem.ToString());
            d.Add("POZNAMKA", tbText.Text);
            d.Add("PRINT", isPrint.ToString());
            d.Add("FOREIGN", foreign);
            // A result of "ERR" is treated as failure. Anything else is shown as the document
            // number, which the offline branch allows to be empty.
            string f = pc.getNumber(pc.getResponseXMLlong(pc.convertToXml("REQUEST", d), true));
            if (f == "ERR")
            {
                if (pc.offline) { lbHlaska.Text = "Doklad se nepodařilo uložit"; }
                else { lbHlaska.Text = "Doklad se nepodařilo importovat do Pohody"; }
                lbHlaska.ForeColor = Color.Red;
                // Returning leaves the form open with Save still enabled, so the user can try
                // again.
                return;
            }
            else
            {
                if (pc.offline)
                {
                    if (f != "") { lbHlaska.Text = "Doklad č. " + f + " byl v pořádku uložen do fronty"; }
                    else { lbHlaska.Text = "Doklad byl v pořádku uložen do fronty"; }
                }
                else { lbHlaska.Text = "Doklad č. " + f + " byl v pořádku importován"; }
                lbHlaska.ForeColor = Color.Green;
                Refresh();
                // Blocks the UI thread for numberInterval seconds; for example, 3 gives
                // Sleep(3000). With 0 or less, a completion dialog is shown instead.
                if (conf.numberInterval > 0) { System.Threading.Thread.Sleep(conf.numberInterval * 1000); }
                else
                {
                    FrmDialog dlg = new FrmDialog(conf, "Dokončeno", "Doklad č. " + f + " byl v pořádku importován", 2);
                    dlg.ShowDialog();
                    dlg.Dispose();
                }
                // Setting DialogResult on a modally shown form closes it and reports success to
                // the caller.
                DialogResult = DialogResult.OK;
            }
        }
    }
}
