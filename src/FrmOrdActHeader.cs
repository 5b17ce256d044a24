/*
 * Looks up an existing document by the number typed or scanned into tbPairBy and shows its header
 * before moving on to its items. Pressing Enter calls getOrderDetails, which sends an ORDER
 * request through pc, splits the reply on '|' into the date, price, state and billing/delivery
 * address labels, and enables btnNext only for a document that is not closed. btnNext sends a
 * CREATE request built from dokladType, customerID, foreign and the number, and on "OK" opens
 * FrmOrderItem as a dialog. customerID and foreign are filled only by a successful lookup, and
 * btnNext starts disabled, so a lookup always comes before a create.
 */
using System;
using System.Windows.Forms;

namespace WelviVio
{
    public class FrmOrdActHeader : Form
    {
        private Configuration conf;
        private phCommSync pc;
        private int dokladType;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbPSC;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Label lbCity;
        private System.Windows.Forms.Label lbStreet;
        private System.Windows.Forms.Label lbCompany;
        private System.Windows.Forms.Label lbCaptCompany;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.Label lbCaptName;
        private System.Windows.Forms.TextBox tbPairBy;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label lbDate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbPrice;
        private System.Windows.Forms.Label lbPriceVAT;
        private System.Windows.Forms.Label lbPriceVATcapt;
        private System.Windows.Forms.Label lbPriceCapt;
        private System.Windows.Forms.Label lbStav;
        private System.Windows.Forms.Button btnKeyb;
        private System.Windows.Forms.Label lbCity2;
        private System.Windows.Forms.Label lbStreet2;
        private System.Windows.Forms.Label lbFirma2;
        private System.Windows.Forms.Label lbName2;
        private System.Windows.Forms.Label lbPSC2;
        private System.Windows.Forms.Button btnDodFak;

        private string centre = "";
        private string foreign = "";

        private string actionName = "";

        public FrmOrdActHeader(Configuration conf, phCommSync pc, int dokladType)
        {
            InitializeComponent();
            this.conf = conf;
            this.pc = pc;
            this.dokladType = dokladType;

            lbPrice.Visible = lbPriceVAT.Visible = lbPriceVATcapt.Visible = lbPriceCapt.Visible = !conf.hidePrice;

            // Math.Abs lets a negative type share a caption with its positive form, e.g. -3 and 3
            // both read conf.names[3]; the signed value is still sent in requests.
            lbCaption.Text = conf.names[Math.Abs(dokladType)] + " - hlavička";
            
        }

        /// <summary>
        /// Stays -1 until a lookup succeeds; becomes 0 if field 10 of the reply is not an integer.
        /// </summary>
        private int customerID = -1;

        private void tbPairBy_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            // Only Enter ('\r') starts a lookup, so a scanner that ends its input with Enter
            // triggers it directly.
            if (e.KeyChar == '\r')
            {
                getOrderDetails();
            }
        }

        private void getOrderDetails()
        {
            // Drops an "ITF" prefix, e.g. "ITF1234" becomes "1234", before building the request.
            if (tbPairBy.Text.StartsWith("ITF"))
                tbPairBy.Text = tbPairBy.Text.Substring(3);
            string sResult = pc.getResponse("ORDER:" + dokladType + ":" + tbPairBy.Text);
            // A reply not starting with ">>" is a communication error; exactly ">>" means the
            // number was not found.
            if (!sResult.StartsWith(">>"))
            {
                MessageBox.Show("Chyba komunikace");
                return;
            }
            else if (sResult == ">>")
            {
                itemNotFound();
                return;
            }

            sResult = sResult.Substring(2);
            // Fields are read by position up to index 19, so a reply with fewer than 20 fields
            // throws IndexOutOfRangeException. Field 1 is written back into the text box.
            string[] details = sResult.Split('|');


            tbPairBy.BackColor = System.Drawing.Color.LightGreen;
            tbPairBy.Text = details[1];
            try
            {
                customerID = int.Parse(details[10]);
            }
            catch
            {
                customerID = 0;
            }

            // Field 12 equal to "False" maps to state 0, anything else to 2; only states above 1
            // disable btnNext below.
            int stav = details[12] == "False" ? 0 : 2; //uzavřené dokumenty nelze upravovat
            lbStav.Text = conf.ordStates[stav];

            lbCompany.Text = details[2];
            lbName.Text = details[3];
            lbStreet.Text = details[4];
            lbCity.Text = details[5];
            lbPSC.Text = details[6];

            lbFirma2.Text = details[13];
            lbName2.Text = details[14];
            lbStreet2.Text = details[15];
            lbCity2.Text = details[16];
            lbPSC2.Text = details[17];

            // The delivery labels sit at the same positions as the billing labels; the saved
            // conf.dodaci choice decides whether they are shown.
            if (conf.dodaci)
            {
                lbName2.Visible = true;
                lbFirma2.Visible = true;
                lbStreet2.Visible = true;
                lbCity2.Visible = true;
                lbPSC2.Visible = true;
            }

            // Kept for the CREATE request; an empty field 18 selects the domestic price display
            // below.
            foreign = details[18];

            // Keeps the text before the first space, dropping the time part; a value with no space
            // makes IndexOf return -1 and Substring throw.
            lbDate.Text = details[7].Substring(0, details[7].IndexOf(' '));
            if (details[18] == "")
            {
                lbPrice.Text = conf.FormatPrice(details[8], true);
                lbPriceVAT.Text = conf.FormatPrice(details[9], true);
                lbPriceVATcapt.Visible = !conf.hidePrice;
                lbPriceVAT.Visible = !conf.hidePrice;
            }
            else
            {
                // Foreign currency shows only field 19 formatted with the currency from field 18,
                // hiding the VAT price and its caption.
                lbPrice.Text = conf.FormatPrice(details[19], details[18]);
                lbPriceVAT.Visible = false;
                lbPriceCapt.Text = "Cena (cizí měna):";
                lbPriceVATcapt.Visible = false;
            }


            // A closed document cannot be continued: the number is selected so the next scan
            // replaces it.
            if (stav > 1)
            {
                lbStav.BackColor = System.Drawing.Color.LightCoral;
                btnNext.Enabled = false;
                tbPairBy.SelectAll();
                tbPairBy.Focus();
            }
            else
            {
                lbStav.BackColor = System.Drawing.Color.LightSteelBlue;
                btnNext.Enabled = true;
                btnNext.Focus();
            }

        }

        /// <summary>
        /// Clears every header label and disables btnNext; customerID and foreign keep their
        /// previous values, but with btnNext disabled they are not sent.
        /// </summary>
        private void itemNotFound()
        {

            lbName.Text = "";
            lbCompany.Text = "";
            lbStreet.Text = "";
            lbCity.Text = "";
            lbPSC.Text = "";
            lbStav.Text = "";
            lbFirma2.Text = "";
            lbName2.Text = "";
            lbStreet2.Text = "";
            lbCity2.Text = "";
            lbPSC2.Text = "";
            lbDate.Text = "";
            lbPrice.Text = "";
            lbPriceVAT.Text = "";
            btnNext.Enabled = false;

            lbStav.BackColor = System.Drawing.Color.LightSteelBlue;
            tbPairBy.BackColor = System.Drawing.Color.LightCoral;
            tbPairBy.SelectAll();
            tbPairBy.Focus();
        }

        private void lbCity_ParentChanged(object sender, EventArgs e)
        {

        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Fields are joined with ':'; any reply other than "OK" is shown to the user as it
            // stands and the form stays open.
            string sRet = pc.getResponse("CREATE:" + dokladType + ":" + centre + ":" + customerID + ":" + actionName + ":" + tbPairBy.Text + ":" + foreign);
            if (sRet != "OK")
            {
                MessageBox.Show(sRet);
                return;
            }
            FrmOrderItem frmItems = new FrmOrderItem(conf, pc, dokladType, tbPairBy.Text);
            // OK from the items dialog ends the whole flow; any other result returns here with the
            // number selected for the next document.
            if (frmItems.ShowDialog() == DialogResult.OK)
            {
                Close();
                return;
            }

            tbPairBy.SelectAll();
            tbPairBy.Focus();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnKeyb_Click(object sender, EventArgs e)
        {
            // After showing the keyboard, focus goes back to the last focused text box; if that is
            // null or not a TextBox, the empty catch swallows the error.
            conf.showKeyb();
            try
            {
                ((TextBox)conf.lastFocused).Focus();
            }
            catch
            {
                
            }
        }

        private void tbPairBy_GotFocus(object sender, EventArgs e)
        {
            // Recorded so btnKeyb_Click can return focus here.
            conf.lastFocused = sender;
        }

        private void lbPriceVAT_ParentChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Flips each of the five delivery labels; conf.dodaci takes the state of lbPSC2 and is
        /// saved, so getOrderDetails shows the delivery address on later lookups.
        /// </summary>
        private void btnDodFak_Click(object sender, EventArgs e)
        {
            lbName2.Visible = !lbName2.Visible;
            lbFirma2.Visible = !lbFirma2.Visible;
            lbStreet2.Visible = !lbStreet2.Visible;
            lbCity2.Visible = !lbCity2.Visible;
            lbPSC2.Visible = !lbPSC2.Visible;
            conf.dodaci = lbPSC2.Visible;
            conf.saveConf();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: btnNext starts disabled and the delivery labels start hidden, sharing
        /// coordinates with the billing labels.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lbPSC = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.lbCity = new System.Windows.Forms.Label();
            this.lbStreet = new System.Windows.Forms.Label();
            this.lbCompany = new System.Windows.Forms.Label();
            this.lbCaptCompany = new System.Windows.Forms.Label();
            this.lbName = new System.Windows.Forms.Label();
            this.lbCaptName = new System.Windows.Forms.Label();
            this.tbPairBy = new System.Windows.Forms.TextBox();
            this.lbCaption = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.lbDate = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbPrice = new System.Windows.Forms.Label();
            this.lbPriceVAT = new System.Windows.Forms.Label();
            this.lbPriceVATcapt = new System.Windows.Forms.Label();
            this.lbPriceCapt = new System.Windows.Forms.Label();
            this.lbStav = new System.Windows.Forms.Label();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.lbCity2 = new System.Windows.Forms.Label();
            this.lbStreet2 = new System.Windows.Forms.Label();
            this.lbFirma2 = new System.Windows.Forms.Label();
            this.lbName2 = new System.Windows.Forms.Label();
            this.lbPSC2 = new System.Windows.Forms.Label();
            this.btnDodFak = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(41, 252);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(194, 15);
            this.label1.Text = "LorsaTor CE - RalleZa s.r.o. (c) 2010";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbPSC
            // 
            this.lbPSC.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbPSC.Location = new System.Drawing.Point(55, 198);
            this.lbPSC.Name = "lbPSC";
            this.lbPSC.Size = new System.Drawing.Size(180, 17);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.LightCoral;
            this.button3.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.button3.Location = new System.Drawing.Point(3, 215);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(81, 35);
            this.button3.TabIndex = 41;
            this.button3.Text = "< Zpět";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // btnNext
            // 
            this.btnNext.Enabled = false;
            this.btnNext.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnNext.Location = new System.Drawing.Point(90, 215);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(99, 35);
            this.btnNext.TabIndex = 40;
            this.btnNext.Text = "Další >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lbCity
            // 
            this.lbCity.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbCity.Location = new System.Drawing.Point(55, 182);
            this.lbCity.Name = "lbCity";
            this.lbCity.Size = new System.Drawing.Size(180, 17);
            this.lbCity.ParentChanged += new System.EventHandler(this.lbCity_ParentChanged);
            // 
            // lbStreet
            // 
            this.lbStreet.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbStreet.Location = new System.Drawing.Point(55, 165);
            this.lbStreet.Name = "lbStreet";
            this.lbStreet.Size = new System.Drawing.Size(180, 17);
            // 
            // lbCompany
            // 
            this.lbCompany.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbCompany.Location = new System.Drawing.Point(55, 144);
            this.lbCompany.Name = "lbCompany";
            this.lbCompany.Size = new System.Drawing.Size(180, 20);
            // 
            // lbCaptCompany
            // 
            this.lbCaptCompany.Location = new System.Drawing.Point(3, 144);
            this.lbCaptCompany.Name = "lbCaptCompany";
            this.lbCaptCompany.Size = new System.Drawing.Size(48, 20);
            this.lbCaptCompany.Text = "Firma:";
            this.lbCaptCompany.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbName
            // 
            this.lbName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbName.Location = new System.Drawing.Point(55, 123);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(180, 20);
            // 
            // lbCaptName
            // 
            this.lbCaptName.Location = new System.Drawing.Point(0, 124);
            this.lbCaptName.Name = "lbCaptName";
            this.lbCaptName.Size = new System.Drawing.Size(51, 20);
            this.lbCaptName.Text = "Jméno:";
            this.lbCaptName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbPairBy
            // 
            this.tbPairBy.BackColor = System.Drawing.Color.LightGreen;
            this.tbPairBy.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.tbPairBy.Location = new System.Drawing.Point(47, 24);
            this.tbPairBy.Name = "tbPairBy";
            this.tbPairBy.Size = new System.Drawing.Size(110, 26);
            this.tbPairBy.TabIndex = 38;
            this.tbPairBy.GotFocus += new System.EventHandler(this.tbPairBy_GotFocus);
            this.tbPairBy.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbPairBy_KeyPress_1);
            // 
            // lbCaption
            // 
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lbCaption.Location = new System.Drawing.Point(3, 3);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(231, 20);
            this.lbCaption.Text = "Prodejka - hlavička";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Location = new System.Drawing.Point(-2, 30);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(43, 20);
            this.linkLabel1.TabIndex = 52;
            this.linkLabel1.Text = "Číslo:";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbDate
            // 
            this.lbDate.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbDate.Location = new System.Drawing.Point(55, 101);
            this.lbDate.Name = "lbDate";
            this.lbDate.Size = new System.Drawing.Size(180, 20);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(-2, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 20);
            this.label3.Text = "Datum:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbPrice
            // 
            this.lbPrice.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbPrice.Location = new System.Drawing.Point(102, 54);
            this.lbPrice.Name = "lbPrice";
            this.lbPrice.Size = new System.Drawing.Size(133, 20);
            this.lbPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbPriceVAT
            // 
            this.lbPriceVAT.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbPriceVAT.Location = new System.Drawing.Point(101, 79);
            this.lbPriceVAT.Name = "lbPriceVAT";
            this.lbPriceVAT.Size = new System.Drawing.Size(133, 20);
            this.lbPriceVAT.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lbPriceVAT.ParentChanged += new System.EventHandler(this.lbPriceVAT_ParentChanged);
            // 
            // lbPriceVATcapt
            // 
            this.lbPriceVATcapt.Location = new System.Drawing.Point(3, 82);
            this.lbPriceVATcapt.Name = "lbPriceVATcapt";
            this.lbPriceVATcapt.Size = new System.Drawing.Size(96, 20);
            this.lbPriceVATcapt.Text = "Cena vč. DPH:";
            // 
            // lbPriceCapt
            // 
            this.lbPriceCapt.Location = new System.Drawing.Point(3, 57);
            this.lbPriceCapt.Name = "lbPriceCapt";
            this.lbPriceCapt.Size = new System.Drawing.Size(96, 20);
            this.lbPriceCapt.Text = "Cena bez DPH:";
            // 
            // lbStav
            // 
            this.lbStav.Location = new System.Drawing.Point(163, 30);
            this.lbStav.Name = "lbStav";
            this.lbStav.Size = new System.Drawing.Size(75, 17);
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnKeyb.Location = new System.Drawing.Point(195, 215);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 35);
            this.btnKeyb.TabIndex = 122;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click);
            // 
            // lbCity2
            // 
            this.lbCity2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbCity2.ForeColor = System.Drawing.Color.DarkRed;
            this.lbCity2.Location = new System.Drawing.Point(55, 182);
            this.lbCity2.Name = "lbCity2";
            this.lbCity2.Size = new System.Drawing.Size(180, 17);
            this.lbCity2.Visible = false;
            // 
            // lbStreet2
            // 
            this.lbStreet2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbStreet2.ForeColor = System.Drawing.Color.DarkRed;
            this.lbStreet2.Location = new System.Drawing.Point(55, 165);
            this.lbStreet2.Name = "lbStreet2";
            this.lbStreet2.Size = new System.Drawing.Size(180, 17);
            this.lbStreet2.Visible = false;
            // 
            // lbFirma2
            // 
            this.lbFirma2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbFirma2.ForeColor = System.Drawing.Color.DarkRed;
            this.lbFirma2.Location = new System.Drawing.Point(55, 144);
            this.lbFirma2.Name = "lbFirma2";
            this.lbFirma2.Size = new System.Drawing.Size(180, 20);
            this.lbFirma2.Visible = false;
            // 
            // lbName2
            // 
            this.lbName2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbName2.ForeColor = System.Drawing.Color.DarkRed;
            this.lbName2.Location = new System.Drawing.Point(55, 123);
            this.lbName2.Name = "lbName2";
            this.lbName2.Size = new System.Drawing.Size(180, 20);
            this.lbName2.Visible = false;
            // 
            // lbPSC2
            // 
            this.lbPSC2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbPSC2.ForeColor = System.Drawing.Color.DarkRed;
            this.lbPSC2.Location = new System.Drawing.Point(55, 198);
            this.lbPSC2.Name = "lbPSC2";
            this.lbPSC2.Size = new System.Drawing.Size(180, 17);
            this.lbPSC2.Visible = false;
            // 
            // btnDodFak
            // 
            this.btnDodFak.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnDodFak.Location = new System.Drawing.Point(3, 165);
            this.btnDodFak.Name = "btnDodFak";
            this.btnDodFak.Size = new System.Drawing.Size(46, 44);
            this.btnDodFak.TabIndex = 149;
            this.btnDodFak.Text = "D/F";
            this.btnDodFak.Click += new System.EventHandler(this.btnDodFak_Click);
            // 
            // FrmOrdActHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.btnDodFak);
            this.Controls.Add(this.lbPSC2);
            this.Controls.Add(this.lbCity2);
            this.Controls.Add(this.lbStreet2);
            this.Controls.Add(this.lbFirma2);
            this.Controls.Add(this.lbName2);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.lbStav);
            this.Controls.Add(this.lbPrice);
            this.Controls.Add(this.lbPriceVAT);
            this.Controls.Add(this.lbPriceVATcapt);
            this.Controls.Add(this.lbPriceCapt);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbDate);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbPSC);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lbCity);
            this.Controls.Add(this.lbStreet);
            this.Controls.Add(this.lbCompany);
            this.Controls.Add(this.lbCaptCompany);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.lbCaptName);
            this.Controls.Add(this.tbPairBy);
            this.Controls.Add(this.lbCaption);
            this.Name = "FrmOrdActHeader";
            this.Text = "Zpracování objednávky";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }
        
    }
}
