namespace WelviVio
{
    partial class FrmSlipHeader
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tbText = new System.Windows.Forms.TextBox();
            this.lbJmeno = new System.Windows.Forms.Label();
            this.lbFirma = new System.Windows.Forms.Label();
            this.lbUlice = new System.Windows.Forms.Label();
            this.lbObec = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.lbZakazkaText = new System.Windows.Forms.Label();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.btnFind = new System.Windows.Forms.Button();
            this.cbGroup = new System.Windows.Forms.CheckBox();
            this.lbZakazka = new System.Windows.Forms.Label();
            this.pnlAddress = new System.Windows.Forms.Panel();
            this.lbForeign = new System.Windows.Forms.Label();
            this.lbSplC = new System.Windows.Forms.Label();
            this.lbKreC = new System.Windows.Forms.Label();
            this.lbKre = new System.Windows.Forms.Label();
            this.lbSpl = new System.Windows.Forms.Label();
            this.btnVybratDodaci = new System.Windows.Forms.Button();
            this.btnDodaci = new System.Windows.Forms.Button();
            this.btnFakturacni = new System.Windows.Forms.Button();
            this.pnlDoklad = new System.Windows.Forms.Panel();
            this.lbCena = new System.Windows.Forms.Label();
            this.lbText = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbStav = new System.Windows.Forms.Label();
            this.lbPriceVAT = new System.Windows.Forms.Label();
            this.lbPrice = new System.Windows.Forms.Label();
            this.lbTypDokladu = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbDatum = new System.Windows.Forms.Label();
            this.pnlZakazka = new System.Windows.Forms.Panel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnDetails = new System.Windows.Forms.Button();
            this.cbLimit = new System.Windows.Forms.CheckBox();
            this.pnlPrevod = new System.Windows.Forms.Panel();
            this.cbTarget = new System.Windows.Forms.ComboBox();
            this.cbSrc = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbRozpad = new System.Windows.Forms.CheckBox();
            this.cbVratka = new System.Windows.Forms.CheckBox();
            this.pnlInv = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.cbInvSklad = new System.Windows.Forms.ComboBox();
            this.pnlPrevodObj = new System.Windows.Forms.Panel();
            this.lbPrevObjStav = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lbPrevObjCapt = new System.Windows.Forms.Label();
            this.lbPrevObjDat = new System.Windows.Forms.Label();
            this.cbPrevObjCilSklad = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbRezimPripravy = new System.Windows.Forms.CheckBox();
            this.btnKontrolaVice = new System.Windows.Forms.Button();
            this.pnlPickUp = new System.Windows.Forms.Panel();
            this.pnlAddress.SuspendLayout();
            this.pnlDoklad.SuspendLayout();
            this.pnlZakazka.SuspendLayout();
            this.pnlPrevod.SuspendLayout();
            this.pnlInv.SuspendLayout();
            this.pnlPrevodObj.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbText
            // 
            this.tbText.BackColor = System.Drawing.Color.LightGreen;
            this.tbText.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.tbText.Location = new System.Drawing.Point(4, 22);
            this.tbText.Name = "tbText";
            this.tbText.Size = new System.Drawing.Size(192, 26);
            this.tbText.TabIndex = 4;
            this.tbText.TextChanged += new System.EventHandler(this.tbText_TextChanged);
            this.tbText.GotFocus += new System.EventHandler(this.tbText_GotFocus);
            this.tbText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbText_KeyDown);
            this.tbText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbText_KeyPress);
            // 
            // lbJmeno
            // 
            this.lbJmeno.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbJmeno.Location = new System.Drawing.Point(3, 20);
            this.lbJmeno.Name = "lbJmeno";
            this.lbJmeno.Size = new System.Drawing.Size(180, 20);
            // 
            // lbFirma
            // 
            this.lbFirma.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbFirma.Location = new System.Drawing.Point(3, 38);
            this.lbFirma.Name = "lbFirma";
            this.lbFirma.Size = new System.Drawing.Size(180, 20);
            // 
            // lbUlice
            // 
            this.lbUlice.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbUlice.Location = new System.Drawing.Point(3, 56);
            this.lbUlice.Name = "lbUlice";
            this.lbUlice.Size = new System.Drawing.Size(180, 20);
            // 
            // lbObec
            // 
            this.lbObec.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbObec.Location = new System.Drawing.Point(3, 74);
            this.lbObec.Name = "lbObec";
            this.lbObec.Size = new System.Drawing.Size(180, 20);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.LightGreen;
            this.btnNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnNext.Location = new System.Drawing.Point(125, 261);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(71, 30);
            this.btnNext.TabIndex = 23;
            this.btnNext.Text = "Další >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.LightCoral;
            this.button3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.button3.Location = new System.Drawing.Point(3, 261);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(63, 30);
            this.button3.TabIndex = 24;
            this.button3.Text = "< Zpět";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // lbZakazkaText
            // 
            this.lbZakazkaText.Location = new System.Drawing.Point(3, 22);
            this.lbZakazkaText.Name = "lbZakazkaText";
            this.lbZakazkaText.Size = new System.Drawing.Size(234, 45);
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
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click);
            // 
            // btnFind
            // 
            this.btnFind.BackColor = System.Drawing.Color.LightGray;
            this.btnFind.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnFind.Location = new System.Drawing.Point(201, 22);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(34, 26);
            this.btnFind.TabIndex = 154;
            this.btnFind.Text = "?";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // cbGroup
            // 
            this.cbGroup.Location = new System.Drawing.Point(147, 241);
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.Size = new System.Drawing.Size(90, 20);
            this.cbGroup.TabIndex = 167;
            this.cbGroup.Text = "sdružovat";
            this.cbGroup.CheckStateChanged += new System.EventHandler(this.cbGroup_CheckStateChanged);
            // 
            // lbZakazka
            // 
            this.lbZakazka.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbZakazka.Location = new System.Drawing.Point(3, 4);
            this.lbZakazka.Name = "lbZakazka";
            this.lbZakazka.Size = new System.Drawing.Size(234, 20);
            this.lbZakazka.Text = "Zakázka";
            this.lbZakazka.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pnlAddress
            // 
            this.pnlAddress.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlAddress.Controls.Add(this.lbForeign);
            this.pnlAddress.Controls.Add(this.lbSplC);
            this.pnlAddress.Controls.Add(this.lbKreC);
            this.pnlAddress.Controls.Add(this.lbKre);
            this.pnlAddress.Controls.Add(this.lbSpl);
            this.pnlAddress.Controls.Add(this.btnVybratDodaci);
            this.pnlAddress.Controls.Add(this.lbJmeno);
            this.pnlAddress.Controls.Add(this.btnDodaci);
            this.pnlAddress.Controls.Add(this.btnFakturacni);
            this.pnlAddress.Controls.Add(this.lbFirma);
            this.pnlAddress.Controls.Add(this.lbUlice);
            this.pnlAddress.Controls.Add(this.lbObec);
            this.pnlAddress.Location = new System.Drawing.Point(0, 130);
            this.pnlAddress.Name = "pnlAddress";
            this.pnlAddress.Size = new System.Drawing.Size(240, 110);
            this.pnlAddress.Visible = false;
            // 
            // lbForeign
            // 
            this.lbForeign.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbForeign.Location = new System.Drawing.Point(189, 20);
            this.lbForeign.Name = "lbForeign";
            this.lbForeign.Size = new System.Drawing.Size(48, 20);
            this.lbForeign.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbSplC
            // 
            this.lbSplC.BackColor = System.Drawing.Color.Red;
            this.lbSplC.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbSplC.Location = new System.Drawing.Point(3, 95);
            this.lbSplC.Name = "lbSplC";
            this.lbSplC.Size = new System.Drawing.Size(14, 14);
            this.lbSplC.Text = "S:";
            // 
            // lbKreC
            // 
            this.lbKreC.BackColor = System.Drawing.Color.LimeGreen;
            this.lbKreC.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbKreC.Location = new System.Drawing.Point(121, 95);
            this.lbKreC.Name = "lbKreC";
            this.lbKreC.Size = new System.Drawing.Size(14, 14);
            this.lbKreC.Text = "K:";
            // 
            // lbKre
            // 
            this.lbKre.BackColor = System.Drawing.Color.LimeGreen;
            this.lbKre.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lbKre.Location = new System.Drawing.Point(120, 95);
            this.lbKre.Name = "lbKre";
            this.lbKre.Size = new System.Drawing.Size(117, 14);
            this.lbKre.Text = "888 888/888 888";
            this.lbKre.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbSpl
            // 
            this.lbSpl.BackColor = System.Drawing.Color.Red;
            this.lbSpl.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lbSpl.Location = new System.Drawing.Point(2, 95);
            this.lbSpl.Name = "lbSpl";
            this.lbSpl.Size = new System.Drawing.Size(117, 14);
            this.lbSpl.Text = "888 888/888 888";
            this.lbSpl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnVybratDodaci
            // 
            this.btnVybratDodaci.BackColor = System.Drawing.Color.LemonChiffon;
            this.btnVybratDodaci.Location = new System.Drawing.Point(172, 0);
            this.btnVybratDodaci.Name = "btnVybratDodaci";
            this.btnVybratDodaci.Size = new System.Drawing.Size(68, 20);
            this.btnVybratDodaci.TabIndex = 195;
            this.btnVybratDodaci.Text = "Vybrat";
            this.btnVybratDodaci.Click += new System.EventHandler(this.btnVybratDodaci_Click);
            // 
            // btnDodaci
            // 
            this.btnDodaci.BackColor = System.Drawing.Color.LightGray;
            this.btnDodaci.Location = new System.Drawing.Point(96, 0);
            this.btnDodaci.Name = "btnDodaci";
            this.btnDodaci.Size = new System.Drawing.Size(76, 20);
            this.btnDodaci.TabIndex = 194;
            this.btnDodaci.Text = "Dodací";
            this.btnDodaci.Click += new System.EventHandler(this.btnDodaci_Click);
            // 
            // btnFakturacni
            // 
            this.btnFakturacni.BackColor = System.Drawing.Color.LightGray;
            this.btnFakturacni.Location = new System.Drawing.Point(0, 0);
            this.btnFakturacni.Name = "btnFakturacni";
            this.btnFakturacni.Size = new System.Drawing.Size(96, 20);
            this.btnFakturacni.TabIndex = 193;
            this.btnFakturacni.Text = "Fakturační";
            this.btnFakturacni.Click += new System.EventHandler(this.btnFakturacni_Click);
            // 
            // pnlDoklad
            // 
            this.pnlDoklad.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlDoklad.Controls.Add(this.lbCena);
            this.pnlDoklad.Controls.Add(this.lbText);
            this.pnlDoklad.Controls.Add(this.label3);
            this.pnlDoklad.Controls.Add(this.lbStav);
            this.pnlDoklad.Controls.Add(this.lbPriceVAT);
            this.pnlDoklad.Controls.Add(this.lbPrice);
            this.pnlDoklad.Controls.Add(this.lbTypDokladu);
            this.pnlDoklad.Controls.Add(this.label5);
            this.pnlDoklad.Controls.Add(this.lbDatum);
            this.pnlDoklad.Location = new System.Drawing.Point(0, 53);
            this.pnlDoklad.Name = "pnlDoklad";
            this.pnlDoklad.Size = new System.Drawing.Size(240, 73);
            this.pnlDoklad.Visible = false;
            // 
            // lbCena
            // 
            this.lbCena.Location = new System.Drawing.Point(3, 19);
            this.lbCena.Name = "lbCena";
            this.lbCena.Size = new System.Drawing.Size(51, 16);
            this.lbCena.Text = "Částka:";
            this.lbCena.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbText
            // 
            this.lbText.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbText.Location = new System.Drawing.Point(58, 59);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(179, 16);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 16);
            this.label3.Text = "Text:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbStav
            // 
            this.lbStav.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbStav.Location = new System.Drawing.Point(131, 38);
            this.lbStav.Name = "lbStav";
            this.lbStav.Size = new System.Drawing.Size(107, 16);
            this.lbStav.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbPriceVAT
            // 
            this.lbPriceVAT.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbPriceVAT.Location = new System.Drawing.Point(148, 19);
            this.lbPriceVAT.Name = "lbPriceVAT";
            this.lbPriceVAT.Size = new System.Drawing.Size(90, 16);
            this.lbPriceVAT.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbPrice
            // 
            this.lbPrice.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbPrice.Location = new System.Drawing.Point(55, 19);
            this.lbPrice.Name = "lbPrice";
            this.lbPrice.Size = new System.Drawing.Size(90, 16);
            this.lbPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbTypDokladu
            // 
            this.lbTypDokladu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbTypDokladu.Location = new System.Drawing.Point(17, 1);
            this.lbTypDokladu.Name = "lbTypDokladu";
            this.lbTypDokladu.Size = new System.Drawing.Size(221, 16);
            this.lbTypDokladu.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 39);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(51, 16);
            this.label5.Text = "Datum:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbDatum
            // 
            this.lbDatum.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbDatum.Location = new System.Drawing.Point(60, 38);
            this.lbDatum.Name = "lbDatum";
            this.lbDatum.Size = new System.Drawing.Size(65, 16);
            this.lbDatum.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pnlZakazka
            // 
            this.pnlZakazka.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlZakazka.Controls.Add(this.lbZakazka);
            this.pnlZakazka.Controls.Add(this.lbZakazkaText);
            this.pnlZakazka.Location = new System.Drawing.Point(0, 53);
            this.pnlZakazka.Name = "pnlZakazka";
            this.pnlZakazka.Size = new System.Drawing.Size(240, 71);
            this.pnlZakazka.Visible = false;
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(210, 20);
            this.lbCaption.Text = "Příjemka";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 303);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 17);
            this.label1.TabIndex = 189;
            this.label1.Text = "plusMobile - RalleZa s.r.o. (c) 2007-2017";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(2, 127);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(236, 1);
            // 
            // btnDetails
            // 
            this.btnDetails.BackColor = System.Drawing.Color.MidnightBlue;
            this.btnDetails.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnDetails.ForeColor = System.Drawing.Color.White;
            this.btnDetails.Location = new System.Drawing.Point(72, 261);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Size = new System.Drawing.Size(47, 30);
            this.btnDetails.TabIndex = 171;
            this.btnDetails.Text = "...";
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // cbLimit
            // 
            this.cbLimit.Location = new System.Drawing.Point(3, 241);
            this.cbLimit.Name = "cbLimit";
            this.cbLimit.Size = new System.Drawing.Size(138, 20);
            this.cbLimit.TabIndex = 178;
            this.cbLimit.Text = "omezit na sklad";
            this.cbLimit.CheckStateChanged += new System.EventHandler(this.cbLimit_CheckStateChanged);
            // 
            // pnlPrevod
            // 
            this.pnlPrevod.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlPrevod.Controls.Add(this.cbTarget);
            this.pnlPrevod.Controls.Add(this.cbSrc);
            this.pnlPrevod.Controls.Add(this.label4);
            this.pnlPrevod.Controls.Add(this.label2);
            this.pnlPrevod.Location = new System.Drawing.Point(0, 53);
            this.pnlPrevod.Name = "pnlPrevod";
            this.pnlPrevod.Size = new System.Drawing.Size(240, 73);
            this.pnlPrevod.Visible = false;
            // 
            // cbTarget
            // 
            this.cbTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cbTarget.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cbTarget.Location = new System.Drawing.Point(34, 38);
            this.cbTarget.Name = "cbTarget";
            this.cbTarget.Size = new System.Drawing.Size(203, 21);
            this.cbTarget.TabIndex = 14;
            this.cbTarget.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbStore_KeyPress);
            this.cbTarget.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbStore_KeyDown);
            // 
            // cbSrc
            // 
            this.cbSrc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cbSrc.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cbSrc.Location = new System.Drawing.Point(34, 11);
            this.cbSrc.Name = "cbSrc";
            this.cbSrc.Size = new System.Drawing.Size(203, 21);
            this.cbSrc.TabIndex = 13;
            this.cbSrc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbStore_KeyPress);
            this.cbSrc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbStore_KeyDown);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 41);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(25, 16);
            this.label4.Text = "Na";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(25, 16);
            this.label2.Text = "Z";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cbRozpad
            // 
            this.cbRozpad.Location = new System.Drawing.Point(3, 241);
            this.cbRozpad.Name = "cbRozpad";
            this.cbRozpad.Size = new System.Drawing.Size(142, 20);
            this.cbRozpad.TabIndex = 186;
            this.cbRozpad.Text = "rozpad výrobků";
            this.cbRozpad.Visible = false;
            this.cbRozpad.CheckStateChanged += new System.EventHandler(this.cbRozpad_CheckStateChanged);
            // 
            // cbVratka
            // 
            this.cbVratka.Location = new System.Drawing.Point(3, 241);
            this.cbVratka.Name = "cbVratka";
            this.cbVratka.Size = new System.Drawing.Size(142, 20);
            this.cbVratka.TabIndex = 194;
            this.cbVratka.Text = "vratka zboží";
            this.cbVratka.Visible = false;
            // 
            // pnlInv
            // 
            this.pnlInv.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlInv.Controls.Add(this.label6);
            this.pnlInv.Controls.Add(this.cbInvSklad);
            this.pnlInv.Location = new System.Drawing.Point(0, 53);
            this.pnlInv.Name = "pnlInv";
            this.pnlInv.Size = new System.Drawing.Size(240, 73);
            this.pnlInv.Visible = false;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 15);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 20);
            this.label6.Text = "Sklad:";
            // 
            // cbInvSklad
            // 
            this.cbInvSklad.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cbInvSklad.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cbInvSklad.Location = new System.Drawing.Point(34, 38);
            this.cbInvSklad.Name = "cbInvSklad";
            this.cbInvSklad.Size = new System.Drawing.Size(203, 21);
            this.cbInvSklad.TabIndex = 14;
            this.cbInvSklad.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbStore_KeyPress);
            this.cbInvSklad.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbStore_KeyDown);
            // 
            // pnlPrevodObj
            // 
            this.pnlPrevodObj.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlPrevodObj.Controls.Add(this.lbPrevObjStav);
            this.pnlPrevodObj.Controls.Add(this.label9);
            this.pnlPrevodObj.Controls.Add(this.lbPrevObjCapt);
            this.pnlPrevodObj.Controls.Add(this.lbPrevObjDat);
            this.pnlPrevodObj.Controls.Add(this.cbPrevObjCilSklad);
            this.pnlPrevodObj.Controls.Add(this.label7);
            this.pnlPrevodObj.Location = new System.Drawing.Point(0, 53);
            this.pnlPrevodObj.Name = "pnlPrevodObj";
            this.pnlPrevodObj.Size = new System.Drawing.Size(240, 73);
            this.pnlPrevodObj.Visible = false;
            // 
            // lbPrevObjStav
            // 
            this.lbPrevObjStav.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbPrevObjStav.Location = new System.Drawing.Point(157, 18);
            this.lbPrevObjStav.Name = "lbPrevObjStav";
            this.lbPrevObjStav.Size = new System.Drawing.Size(81, 16);
            this.lbPrevObjStav.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(3, 19);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(51, 16);
            this.label9.Text = "Datum:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbPrevObjCapt
            // 
            this.lbPrevObjCapt.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbPrevObjCapt.Location = new System.Drawing.Point(17, 1);
            this.lbPrevObjCapt.Name = "lbPrevObjCapt";
            this.lbPrevObjCapt.Size = new System.Drawing.Size(221, 16);
            this.lbPrevObjCapt.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbPrevObjDat
            // 
            this.lbPrevObjDat.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbPrevObjDat.Location = new System.Drawing.Point(60, 18);
            this.lbPrevObjDat.Name = "lbPrevObjDat";
            this.lbPrevObjDat.Size = new System.Drawing.Size(81, 16);
            this.lbPrevObjDat.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cbPrevObjCilSklad
            // 
            this.cbPrevObjCilSklad.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cbPrevObjCilSklad.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cbPrevObjCilSklad.Location = new System.Drawing.Point(34, 38);
            this.cbPrevObjCilSklad.Name = "cbPrevObjCilSklad";
            this.cbPrevObjCilSklad.Size = new System.Drawing.Size(203, 21);
            this.cbPrevObjCilSklad.TabIndex = 14;
            this.cbPrevObjCilSklad.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbStore_KeyPress);
            this.cbPrevObjCilSklad.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbStore_KeyDown);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 41);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(25, 16);
            this.label7.Text = "Na";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cbRezimPripravy
            // 
            this.cbRezimPripravy.Location = new System.Drawing.Point(3, 241);
            this.cbRezimPripravy.Name = "cbRezimPripravy";
            this.cbRezimPripravy.Size = new System.Drawing.Size(142, 20);
            this.cbRezimPripravy.TabIndex = 200;
            this.cbRezimPripravy.Text = "režim přípravy";
            this.cbRezimPripravy.Visible = false;
            this.cbRezimPripravy.CheckStateChanged += new System.EventHandler(this.cbRezimPripravy_CheckStateChanged);
            // 
            // btnKontrolaVice
            // 
            this.btnKontrolaVice.BackColor = System.Drawing.Color.LightGray;
            this.btnKontrolaVice.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnKontrolaVice.Location = new System.Drawing.Point(201, 22);
            this.btnKontrolaVice.Name = "btnKontrolaVice";
            this.btnKontrolaVice.Size = new System.Drawing.Size(34, 26);
            this.btnKontrolaVice.TabIndex = 209;
            this.btnKontrolaVice.Text = "!";
            this.btnKontrolaVice.Visible = false;
            this.btnKontrolaVice.Click += new System.EventHandler(this.btnKontrolaVice_Click);
            // 
            // pnlPickUp
            // 
            this.pnlPickUp.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlPickUp.Location = new System.Drawing.Point(0, 53);
            this.pnlPickUp.Name = "pnlPickUp";
            this.pnlPickUp.Size = new System.Drawing.Size(240, 208);
            this.pnlPickUp.Visible = false;
            // 
            // FrmSlipHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.pnlPickUp);
            this.Controls.Add(this.pnlPrevodObj);
            this.Controls.Add(this.btnKontrolaVice);
            this.Controls.Add(this.cbRezimPripravy);
            this.Controls.Add(this.pnlInv);
            this.Controls.Add(this.cbVratka);
            this.Controls.Add(this.cbRozpad);
            this.Controls.Add(this.cbLimit);
            this.Controls.Add(this.btnDetails);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.cbGroup);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.tbText);
            this.Controls.Add(this.pnlAddress);
            this.Controls.Add(this.pnlZakazka);
            this.Controls.Add(this.pnlPrevod);
            this.Controls.Add(this.pnlDoklad);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmSlipHeader";
            this.Text = "Prodejka";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmSlipHeader_Load);
            this.pnlAddress.ResumeLayout(false);
            this.pnlDoklad.ResumeLayout(false);
            this.pnlZakazka.ResumeLayout(false);
            this.pnlPrevod.ResumeLayout(false);
            this.pnlInv.ResumeLayout(false);
            this.pnlPrevodObj.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TextBox tbText;
        private System.Windows.Forms.Label lbJmeno;
        private System.Windows.Forms.Label lbFirma;
        private System.Windows.Forms.Label lbUlice;
        private System.Windows.Forms.Label lbObec;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label lbZakazkaText;
        private System.Windows.Forms.Button btnKeyb;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.CheckBox cbGroup;
        private System.Windows.Forms.Label lbZakazka;
        private System.Windows.Forms.Panel pnlAddress;
        private System.Windows.Forms.Button btnVybratDodaci;
        private System.Windows.Forms.Button btnDodaci;
        private System.Windows.Forms.Button btnFakturacni;
        private System.Windows.Forms.Panel pnlDoklad;
        private System.Windows.Forms.Label lbDatum;
        private System.Windows.Forms.Panel pnlZakazka;
        private System.Windows.Forms.Label lbTypDokladu;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.LinkLabel label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnDetails;
        private System.Windows.Forms.Label lbPriceVAT;
        private System.Windows.Forms.Label lbPrice;
        private System.Windows.Forms.Label lbStav;
        private System.Windows.Forms.Label lbText;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbLimit;
        private System.Windows.Forms.Label lbCena;
        private System.Windows.Forms.Panel pnlPrevod;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbSrc;
        private System.Windows.Forms.ComboBox cbTarget;
        private System.Windows.Forms.CheckBox cbRozpad;
        private System.Windows.Forms.CheckBox cbVratka;
        private System.Windows.Forms.Label lbSpl;
        private System.Windows.Forms.Label lbSplC;
        private System.Windows.Forms.Label lbKreC;
        private System.Windows.Forms.Label lbKre;
        private System.Windows.Forms.Panel pnlInv;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbInvSklad;
        private System.Windows.Forms.Panel pnlPrevodObj;
        private System.Windows.Forms.Label lbPrevObjStav;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lbPrevObjCapt;
        private System.Windows.Forms.Label lbPrevObjDat;
        private System.Windows.Forms.ComboBox cbPrevObjCilSklad;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox cbRezimPripravy;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnKontrolaVice;
        private System.Windows.Forms.Label lbForeign;
        private System.Windows.Forms.Panel pnlPickUp;
    }
}
