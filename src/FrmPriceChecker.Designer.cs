using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;

namespace WelviVio
{
	public partial class FrmPriceChecker : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox tbEAN;
		private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Button btnVaha;
        /// <summary>
        /// Sits at the same spot and size as btnClose, so at most one of the two should be visible
        /// at a time.
        /// </summary>
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.LinkLabel llStock;
        private System.Windows.Forms.Label lbStockCapt;
        private System.Windows.Forms.Label lbDescription;
        private System.Windows.Forms.Button btnKeyb;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.Label lbBatch;
        private System.Windows.Forms.Label lbIDS;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Shares its location and size with pnlInventura, so the two panels replace each other in
        /// one slot.
        /// </summary>
        private System.Windows.Forms.Panel pnlPrice;
        private System.Windows.Forms.TextBox tbDiscount;
        /// <summary>
        /// Shares its TextChanged handler with tbPrice, so that handler runs for edits to either
        /// price box.
        /// </summary>
        private System.Windows.Forms.TextBox tbPriceVAT;
        /// <summary>
        /// Overlays lbPrice at the same x and width. The edit box and the link appear to take turns
        /// in one place.
        /// </summary>
        private System.Windows.Forms.TextBox tbPrice;
        private System.Windows.Forms.LinkLabel lbPriceVAT;
        private System.Windows.Forms.LinkLabel lbPrice;
        private System.Windows.Forms.Label lbCaptVAT;
        private System.Windows.Forms.Label lbDiscCapt;
        private System.Windows.Forms.LinkLabel llDiscount;
        private System.Windows.Forms.LinkLabel llCenaIDS;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.LinkLabel label1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel pnlInsert;
        private System.Windows.Forms.Label lbNacitam;
        private System.Windows.Forms.Label lbMJ;
        private System.Windows.Forms.Label lbLeft;
        private System.Windows.Forms.TextBox tbNumber;
        private System.Windows.Forms.Label lbVlozit;
        /// <summary>
        /// Shares its slot with btnReset, and lbTara and lbBrutto also fall inside it.
        /// </summary>
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Panel pnlQueue;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel pnlList;
        private System.Windows.Forms.TrackBar tbList;
        private System.Windows.Forms.Button btnAll;
        private System.Windows.Forms.Button btnVykryte;
        private System.Windows.Forms.Button btnAktual;
        private System.Windows.Forms.Button btnHidden;
        private System.Windows.Forms.CheckBox cbAutoInsert;
        private System.Windows.Forms.LinkLabel llEAN;
        private System.Windows.Forms.Panel pnlChange;
        private System.Windows.Forms.Button btnStorno;
        private System.Windows.Forms.TextBox tbNewValue;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pnlInventura;
        private System.Windows.Forms.Label lbEvidCapt;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lbSkut;
        private System.Windows.Forms.Label lbEvid;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.LinkLabel llBal;
        private System.Windows.Forms.LinkLabel llSNcapt;
        private System.Windows.Forms.LinkLabel llTypKarty;
        private System.Windows.Forms.Label lbTaraCapt;
        private System.Windows.Forms.Label lbBruttoCapt;
        private System.Windows.Forms.Label lbBrutto;
        private System.Windows.Forms.Label lbTara;
        private System.Windows.Forms.Panel pnlBal;
        /// <summary>
        /// Shares its location and size with pnlPrepravka, so only one of the two bars can be
        /// usable at once.
        /// </summary>
        private System.Windows.Forms.Panel pnlBalik;
        private System.Windows.Forms.Label lbVahaBaliku;
        private System.Windows.Forms.Button btnNovy;
        private System.Windows.Forms.TextBox tbBalik;
        private System.Windows.Forms.LinkLabel llBalik;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnAdvanced;
        /// <summary>
        /// Occupies the same place as btnAdvanced.
        /// </summary>
        private System.Windows.Forms.Button btnVrat;
        private System.Windows.Forms.Panel pnlPrepravka;
        private System.Windows.Forms.CheckBox cbPlneBaliky;

        /// <summary>
        /// Lays out a fixed 240x320 screen at 96 DPI and scales it by DPI. Several controls share
        /// the same spot, so the Visible flags set elsewhere decide which one shows. Keep their
        /// positions in step when moving any of them.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbEAN = new System.Windows.Forms.TextBox();
            this.tbName = new System.Windows.Forms.TextBox();
            this.btnVaha = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.llStock = new System.Windows.Forms.LinkLabel();
            this.lbStockCapt = new System.Windows.Forms.Label();
            this.lbDescription = new System.Windows.Forms.Label();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.btnFind = new System.Windows.Forms.Button();
            this.lbBatch = new System.Windows.Forms.Label();
            this.lbIDS = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlPrice = new System.Windows.Forms.Panel();
            this.tbDiscount = new System.Windows.Forms.TextBox();
            this.tbPriceVAT = new System.Windows.Forms.TextBox();
            this.tbPrice = new System.Windows.Forms.TextBox();
            this.lbPriceVAT = new System.Windows.Forms.LinkLabel();
            this.lbPrice = new System.Windows.Forms.LinkLabel();
            this.lbCaptVAT = new System.Windows.Forms.Label();
            this.lbDiscCapt = new System.Windows.Forms.Label();
            this.llDiscount = new System.Windows.Forms.LinkLabel();
            this.llCenaIDS = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlInsert = new System.Windows.Forms.Panel();
            this.lbNacitam = new System.Windows.Forms.Label();
            this.lbMJ = new System.Windows.Forms.Label();
            this.lbLeft = new System.Windows.Forms.Label();
            this.tbNumber = new System.Windows.Forms.TextBox();
            this.lbVlozit = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.pnlQueue = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pnlList = new System.Windows.Forms.Panel();
            this.tbList = new System.Windows.Forms.TrackBar();
            this.btnAll = new System.Windows.Forms.Button();
            this.btnVykryte = new System.Windows.Forms.Button();
            this.btnAktual = new System.Windows.Forms.Button();
            this.btnHidden = new System.Windows.Forms.Button();
            this.cbAutoInsert = new System.Windows.Forms.CheckBox();
            this.llEAN = new System.Windows.Forms.LinkLabel();
            this.pnlChange = new System.Windows.Forms.Panel();
            this.btnStorno = new System.Windows.Forms.Button();
            this.tbNewValue = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlInventura = new System.Windows.Forms.Panel();
            this.lbEvidCapt = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lbSkut = new System.Windows.Forms.Label();
            this.lbEvid = new System.Windows.Forms.Label();
            this.btnReset = new System.Windows.Forms.Button();
            this.llBal = new System.Windows.Forms.LinkLabel();
            this.llSNcapt = new System.Windows.Forms.LinkLabel();
            this.llTypKarty = new System.Windows.Forms.LinkLabel();
            this.lbTaraCapt = new System.Windows.Forms.Label();
            this.lbBruttoCapt = new System.Windows.Forms.Label();
            this.lbBrutto = new System.Windows.Forms.Label();
            this.lbTara = new System.Windows.Forms.Label();
            this.pnlBal = new System.Windows.Forms.Panel();
            this.pnlBalik = new System.Windows.Forms.Panel();
            this.lbVahaBaliku = new System.Windows.Forms.Label();
            this.btnNovy = new System.Windows.Forms.Button();
            this.tbBalik = new System.Windows.Forms.TextBox();
            this.llBalik = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnAdvanced = new System.Windows.Forms.Button();
            this.btnVrat = new System.Windows.Forms.Button();
            this.pnlPrepravka = new System.Windows.Forms.Panel();
            this.cbPlneBaliky = new System.Windows.Forms.CheckBox();
            this.pnlPrice.SuspendLayout();
            this.pnlInsert.SuspendLayout();
            this.pnlQueue.SuspendLayout();
            this.pnlChange.SuspendLayout();
            this.pnlInventura.SuspendLayout();
            this.pnlBalik.SuspendLayout();
            this.pnlPrepravka.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbEAN
            // 
            this.tbEAN.BackColor = System.Drawing.Color.LightGreen;
            this.tbEAN.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.tbEAN.Location = new System.Drawing.Point(4, 22);
            this.tbEAN.Name = "tbEAN";
            this.tbEAN.Size = new System.Drawing.Size(165, 26);
            this.tbEAN.TabIndex = 1;
            this.tbEAN.GotFocus += new System.EventHandler(this.tbEAN_GotFocus);
            this.tbEAN.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbEAN_KeyDown);
            this.tbEAN.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbEAN_KeyPress);
            // 
            // tbName
            // 
            this.tbName.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbName.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.tbName.Location = new System.Drawing.Point(3, 73);
            this.tbName.Multiline = true;
            this.tbName.Name = "tbName";
            this.tbName.ReadOnly = true;
            this.tbName.Size = new System.Drawing.Size(234, 40);
            this.tbName.TabIndex = 3;
            // 
            // btnVaha
            // 
            this.btnVaha.BackColor = System.Drawing.Color.Yellow;
            this.btnVaha.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnVaha.Location = new System.Drawing.Point(190, 118);
            this.btnVaha.Name = "btnVaha";
            this.btnVaha.Size = new System.Drawing.Size(47, 30);
            this.btnVaha.TabIndex = 14;
            this.btnVaha.Text = "Váha";
            this.btnVaha.Visible = false;
            this.btnVaha.Click += new System.EventHandler(this.btnVaha_Click);
            // 
            // btnSave
            // 
            this.btnSave.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnSave.Location = new System.Drawing.Point(3, 261);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(63, 30);
            this.btnSave.TabIndex = 22;
            this.btnSave.Text = "Uložit";
            this.btnSave.Visible = false;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.LightCoral;
            this.btnClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnClose.Location = new System.Drawing.Point(3, 261);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(63, 30);
            this.btnClose.TabIndex = 24;
            this.btnClose.Text = "< Zpět";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // llStock
            // 
            this.llStock.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.llStock.ForeColor = System.Drawing.Color.Black;
            this.llStock.Location = new System.Drawing.Point(32, 217);
            this.llStock.Name = "llStock";
            this.llStock.Size = new System.Drawing.Size(91, 20);
            this.llStock.TabIndex = 196;
            this.llStock.TabStop = false;
            this.llStock.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.llStock.Click += new System.EventHandler(this.llStock_Click);
            // 
            // lbStockCapt
            // 
            this.lbStockCapt.Location = new System.Drawing.Point(4, 220);
            this.lbStockCapt.Name = "lbStockCapt";
            this.lbStockCapt.Size = new System.Drawing.Size(27, 20);
            this.lbStockCapt.Text = "St:";
            // 
            // lbDescription
            // 
            this.lbDescription.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbDescription.Location = new System.Drawing.Point(3, 117);
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new System.Drawing.Size(234, 31);
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnKeyb.Location = new System.Drawing.Point(202, 261);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 30);
            this.btnKeyb.TabIndex = 52;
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
            this.btnFind.TabIndex = 67;
            this.btnFind.Text = "?";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // lbBatch
            // 
            this.lbBatch.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbBatch.Location = new System.Drawing.Point(39, 198);
            this.lbBatch.Name = "lbBatch";
            this.lbBatch.Size = new System.Drawing.Size(140, 20);
            // 
            // lbIDS
            // 
            this.lbIDS.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbIDS.Location = new System.Drawing.Point(3, 50);
            this.lbIDS.Name = "lbIDS";
            this.lbIDS.Size = new System.Drawing.Size(116, 20);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(3, 149);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(236, 1);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Black;
            this.panel2.Location = new System.Drawing.Point(3, 196);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(236, 1);
            // 
            // pnlPrice
            // 
            this.pnlPrice.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlPrice.Controls.Add(this.tbDiscount);
            this.pnlPrice.Controls.Add(this.tbPriceVAT);
            this.pnlPrice.Controls.Add(this.tbPrice);
            this.pnlPrice.Controls.Add(this.lbPriceVAT);
            this.pnlPrice.Controls.Add(this.lbPrice);
            this.pnlPrice.Controls.Add(this.lbCaptVAT);
            this.pnlPrice.Controls.Add(this.lbDiscCapt);
            this.pnlPrice.Controls.Add(this.llDiscount);
            this.pnlPrice.Controls.Add(this.llCenaIDS);
            this.pnlPrice.Location = new System.Drawing.Point(0, 152);
            this.pnlPrice.Name = "pnlPrice";
            this.pnlPrice.Size = new System.Drawing.Size(240, 42);
            // 
            // tbDiscount
            // 
            this.tbDiscount.BackColor = System.Drawing.Color.LightGreen;
            this.tbDiscount.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.tbDiscount.Location = new System.Drawing.Point(5, 17);
            this.tbDiscount.Name = "tbDiscount";
            this.tbDiscount.Size = new System.Drawing.Size(47, 24);
            this.tbDiscount.TabIndex = 262;
            this.tbDiscount.Visible = false;
            this.tbDiscount.TextChanged += new System.EventHandler(this.tbDiscount_TextChanged);
            this.tbDiscount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDiscount_KeyPress);
            this.tbDiscount.LostFocus += new System.EventHandler(this.tbDiscount_LostFocus);
            // 
            // tbPriceVAT
            // 
            this.tbPriceVAT.BackColor = System.Drawing.Color.LightGreen;
            this.tbPriceVAT.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.tbPriceVAT.Location = new System.Drawing.Point(146, 17);
            this.tbPriceVAT.Name = "tbPriceVAT";
            this.tbPriceVAT.Size = new System.Drawing.Size(88, 24);
            this.tbPriceVAT.TabIndex = 259;
            this.tbPriceVAT.Visible = false;
            this.tbPriceVAT.TextChanged += new System.EventHandler(this.tbPrice_TextChanged);
            this.tbPriceVAT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbPriceVAT_KeyPress);
            this.tbPriceVAT.LostFocus += new System.EventHandler(this.tbPriceVAT_LostFocus);
            // 
            // tbPrice
            // 
            this.tbPrice.BackColor = System.Drawing.Color.LightGreen;
            this.tbPrice.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.tbPrice.Location = new System.Drawing.Point(52, 17);
            this.tbPrice.Name = "tbPrice";
            this.tbPrice.Size = new System.Drawing.Size(88, 24);
            this.tbPrice.TabIndex = 258;
            this.tbPrice.Visible = false;
            this.tbPrice.TextChanged += new System.EventHandler(this.tbPrice_TextChanged);
            this.tbPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbPrice_KeyPress);
            this.tbPrice.LostFocus += new System.EventHandler(this.tbPrice_LostFocus);
            // 
            // lbPriceVAT
            // 
            this.lbPriceVAT.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Underline | System.Drawing.FontStyle.Bold);
            this.lbPriceVAT.ForeColor = System.Drawing.Color.Black;
            this.lbPriceVAT.Location = new System.Drawing.Point(146, 22);
            this.lbPriceVAT.Name = "lbPriceVAT";
            this.lbPriceVAT.Size = new System.Drawing.Size(88, 20);
            this.lbPriceVAT.TabIndex = 257;
            this.lbPriceVAT.TabStop = false;
            this.lbPriceVAT.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lbPriceVAT.Click += new System.EventHandler(this.lbPriceVAT_Click);
            // 
            // lbPrice
            // 
            this.lbPrice.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Underline | System.Drawing.FontStyle.Bold);
            this.lbPrice.ForeColor = System.Drawing.Color.Black;
            this.lbPrice.Location = new System.Drawing.Point(52, 22);
            this.lbPrice.Name = "lbPrice";
            this.lbPrice.Size = new System.Drawing.Size(88, 20);
            this.lbPrice.TabIndex = 256;
            this.lbPrice.TabStop = false;
            this.lbPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lbPrice.Click += new System.EventHandler(this.lbPrice_Click);
            // 
            // lbCaptVAT
            // 
            this.lbCaptVAT.Location = new System.Drawing.Point(169, 1);
            this.lbCaptVAT.Name = "lbCaptVAT";
            this.lbCaptVAT.Size = new System.Drawing.Size(65, 16);
            this.lbCaptVAT.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbDiscCapt
            // 
            this.lbDiscCapt.Location = new System.Drawing.Point(2, 1);
            this.lbDiscCapt.Name = "lbDiscCapt";
            this.lbDiscCapt.Size = new System.Drawing.Size(55, 16);
            this.lbDiscCapt.Text = "Sleva %";
            this.lbDiscCapt.Visible = false;
            // 
            // llDiscount
            // 
            this.llDiscount.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Underline | System.Drawing.FontStyle.Bold);
            this.llDiscount.ForeColor = System.Drawing.Color.Black;
            this.llDiscount.Location = new System.Drawing.Point(2, 22);
            this.llDiscount.Name = "llDiscount";
            this.llDiscount.Size = new System.Drawing.Size(50, 20);
            this.llDiscount.TabIndex = 254;
            this.llDiscount.TabStop = false;
            this.llDiscount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.llDiscount.Visible = false;
            this.llDiscount.Click += new System.EventHandler(this.llDiscount_Click);
            // 
            // llCenaIDS
            // 
            this.llCenaIDS.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline);
            this.llCenaIDS.Location = new System.Drawing.Point(57, 1);
            this.llCenaIDS.Name = "llCenaIDS";
            this.llCenaIDS.Size = new System.Drawing.Size(82, 16);
            this.llCenaIDS.TabIndex = 237;
            this.llCenaIDS.TabStop = false;
            this.llCenaIDS.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(210, 20);
            this.lbCaption.Text = "Kontrola zboží";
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
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Black;
            this.panel3.Location = new System.Drawing.Point(2, 71);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(236, 1);
            // 
            // pnlInsert
            // 
            this.pnlInsert.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlInsert.Controls.Add(this.lbNacitam);
            this.pnlInsert.Controls.Add(this.lbMJ);
            this.pnlInsert.Controls.Add(this.lbLeft);
            this.pnlInsert.Controls.Add(this.tbNumber);
            this.pnlInsert.Controls.Add(this.lbVlozit);
            this.pnlInsert.Location = new System.Drawing.Point(0, 20);
            this.pnlInsert.Name = "pnlInsert";
            this.pnlInsert.Size = new System.Drawing.Size(240, 28);
            this.pnlInsert.Visible = false;
            // 
            // lbNacitam
            // 
            this.lbNacitam.BackColor = System.Drawing.Color.Khaki;
            this.lbNacitam.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbNacitam.Location = new System.Drawing.Point(5, 5);
            this.lbNacitam.Name = "lbNacitam";
            this.lbNacitam.Size = new System.Drawing.Size(137, 20);
            this.lbNacitam.Text = "načítám z váhy...";
            this.lbNacitam.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbNacitam.Visible = false;
            // 
            // lbMJ
            // 
            this.lbMJ.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbMJ.Location = new System.Drawing.Point(125, 7);
            this.lbMJ.Name = "lbMJ";
            this.lbMJ.Size = new System.Drawing.Size(30, 20);
            // 
            // lbLeft
            // 
            this.lbLeft.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbLeft.Location = new System.Drawing.Point(152, 7);
            this.lbLeft.Name = "lbLeft";
            this.lbLeft.Size = new System.Drawing.Size(85, 20);
            this.lbLeft.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbNumber
            // 
            this.tbNumber.AcceptsTab = true;
            this.tbNumber.BackColor = System.Drawing.Color.LightGreen;
            this.tbNumber.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.tbNumber.Location = new System.Drawing.Point(57, 2);
            this.tbNumber.Multiline = true;
            this.tbNumber.Name = "tbNumber";
            this.tbNumber.Size = new System.Drawing.Size(62, 26);
            this.tbNumber.TabIndex = 36;
            this.tbNumber.TextChanged += new System.EventHandler(this.tbNumber_TextChanged);
            this.tbNumber.GotFocus += new System.EventHandler(this.tbNumber_GotFocus);
            this.tbNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbNumber_KeyDown);
            this.tbNumber.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbNumber_KeyUp);
            this.tbNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbNumber_KeyPress);
            this.tbNumber.LostFocus += new System.EventHandler(this.tbNumber_LostFocus);
            // 
            // lbVlozit
            // 
            this.lbVlozit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbVlozit.Location = new System.Drawing.Point(3, 7);
            this.lbVlozit.Name = "lbVlozit";
            this.lbVlozit.Size = new System.Drawing.Size(50, 20);
            this.lbVlozit.Text = "Vložit:";
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.LightGreen;
            this.btnNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnNext.Location = new System.Drawing.Point(125, 261);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(71, 30);
            this.btnNext.TabIndex = 91;
            this.btnNext.Text = "Další >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // pnlQueue
            // 
            this.pnlQueue.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlQueue.Controls.Add(this.panel4);
            this.pnlQueue.Controls.Add(this.pnlList);
            this.pnlQueue.Controls.Add(this.tbList);
            this.pnlQueue.Controls.Add(this.btnAll);
            this.pnlQueue.Controls.Add(this.btnVykryte);
            this.pnlQueue.Controls.Add(this.btnAktual);
            this.pnlQueue.Controls.Add(this.btnHidden);
            this.pnlQueue.Location = new System.Drawing.Point(0, 49);
            this.pnlQueue.Name = "pnlQueue";
            this.pnlQueue.Size = new System.Drawing.Size(240, 191);
            this.pnlQueue.Visible = false;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Black;
            this.panel4.Location = new System.Drawing.Point(197, 2);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1, 22);
            // 
            // pnlList
            // 
            this.pnlList.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlList.Location = new System.Drawing.Point(2, 23);
            this.pnlList.Name = "pnlList";
            this.pnlList.Size = new System.Drawing.Size(213, 168);
            // 
            // tbList
            // 
            this.tbList.LargeChange = 4;
            this.tbList.Location = new System.Drawing.Point(217, 23);
            this.tbList.Name = "tbList";
            this.tbList.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbList.Size = new System.Drawing.Size(25, 168);
            this.tbList.TabIndex = 40;
            this.tbList.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbList.Visible = false;
            this.tbList.ValueChanged += new System.EventHandler(this.tbList_ValueChanged_1);
            // 
            // btnAll
            // 
            this.btnAll.BackColor = System.Drawing.Color.LightGray;
            this.btnAll.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btnAll.Location = new System.Drawing.Point(201, 0);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(36, 22);
            this.btnAll.TabIndex = 43;
            this.btnAll.Text = "Vše";
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // btnVykryte
            // 
            this.btnVykryte.BackColor = System.Drawing.Color.LightGray;
            this.btnVykryte.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btnVykryte.Location = new System.Drawing.Point(128, 0);
            this.btnVykryte.Name = "btnVykryte";
            this.btnVykryte.Size = new System.Drawing.Size(65, 22);
            this.btnVykryte.TabIndex = 45;
            this.btnVykryte.Text = "Vykr.";
            this.btnVykryte.Click += new System.EventHandler(this.btnVykryte_Click);
            // 
            // btnAktual
            // 
            this.btnAktual.BackColor = System.Drawing.Color.LightGray;
            this.btnAktual.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnAktual.Location = new System.Drawing.Point(2, 0);
            this.btnAktual.Name = "btnAktual";
            this.btnAktual.Size = new System.Drawing.Size(73, 22);
            this.btnAktual.TabIndex = 41;
            this.btnAktual.Text = "Aktuální";
            this.btnAktual.Click += new System.EventHandler(this.btnAktual_Click);
            // 
            // btnHidden
            // 
            this.btnHidden.BackColor = System.Drawing.Color.LightGray;
            this.btnHidden.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btnHidden.Location = new System.Drawing.Point(75, 0);
            this.btnHidden.Name = "btnHidden";
            this.btnHidden.Size = new System.Drawing.Size(53, 22);
            this.btnHidden.TabIndex = 42;
            this.btnHidden.Text = "Skryté";
            this.btnHidden.Click += new System.EventHandler(this.btnHidden_Click);
            // 
            // cbAutoInsert
            // 
            this.cbAutoInsert.Location = new System.Drawing.Point(173, 25);
            this.cbAutoInsert.Name = "cbAutoInsert";
            this.cbAutoInsert.Size = new System.Drawing.Size(22, 20);
            this.cbAutoInsert.TabIndex = 110;
            this.cbAutoInsert.CheckStateChanged += new System.EventHandler(this.cbAutoInsert_CheckStateChanged);
            // 
            // llEAN
            // 
            this.llEAN.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Underline | System.Drawing.FontStyle.Bold);
            this.llEAN.Location = new System.Drawing.Point(109, 50);
            this.llEAN.Name = "llEAN";
            this.llEAN.Size = new System.Drawing.Size(126, 20);
            this.llEAN.TabIndex = 129;
            this.llEAN.TabStop = false;
            this.llEAN.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.llEAN.Click += new System.EventHandler(this.llEAN_Click);
            // 
            // pnlChange
            // 
            this.pnlChange.BackColor = System.Drawing.Color.Wheat;
            this.pnlChange.Controls.Add(this.btnStorno);
            this.pnlChange.Controls.Add(this.tbNewValue);
            this.pnlChange.Controls.Add(this.label3);
            this.pnlChange.Location = new System.Drawing.Point(5, 105);
            this.pnlChange.Name = "pnlChange";
            this.pnlChange.Size = new System.Drawing.Size(230, 96);
            this.pnlChange.Visible = false;
            // 
            // btnStorno
            // 
            this.btnStorno.BackColor = System.Drawing.Color.LightCoral;
            this.btnStorno.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnStorno.Location = new System.Drawing.Point(164, 62);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new System.Drawing.Size(63, 30);
            this.btnStorno.TabIndex = 25;
            this.btnStorno.Text = "Storno";
            this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
            // 
            // tbNewValue
            // 
            this.tbNewValue.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbNewValue.Location = new System.Drawing.Point(4, 33);
            this.tbNewValue.Name = "tbNewValue";
            this.tbNewValue.Size = new System.Drawing.Size(223, 23);
            this.tbNewValue.TabIndex = 2;
            this.tbNewValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbNewValue_KeyDown);
            this.tbNewValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbNewValue_KeyPress);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(3, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(194, 20);
            this.label3.Text = "Zadejte nový čárový kód:";
            // 
            // pnlInventura
            // 
            this.pnlInventura.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlInventura.Controls.Add(this.lbEvidCapt);
            this.pnlInventura.Controls.Add(this.label7);
            this.pnlInventura.Controls.Add(this.label8);
            this.pnlInventura.Controls.Add(this.lbSkut);
            this.pnlInventura.Controls.Add(this.lbEvid);
            this.pnlInventura.Location = new System.Drawing.Point(0, 152);
            this.pnlInventura.Name = "pnlInventura";
            this.pnlInventura.Size = new System.Drawing.Size(240, 42);
            this.pnlInventura.Visible = false;
            // 
            // lbEvidCapt
            // 
            this.lbEvidCapt.Location = new System.Drawing.Point(48, 3);
            this.lbEvidCapt.Name = "lbEvidCapt";
            this.lbEvidCapt.Size = new System.Drawing.Size(92, 20);
            this.lbEvidCapt.Text = "evidovaný";
            this.lbEvidCapt.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(169, 3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 20);
            this.label7.Text = "skutečný";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(2, 23);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 16);
            this.label8.Text = "Stav";
            this.label8.Visible = false;
            // 
            // lbSkut
            // 
            this.lbSkut.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbSkut.Location = new System.Drawing.Point(146, 22);
            this.lbSkut.Name = "lbSkut";
            this.lbSkut.Size = new System.Drawing.Size(88, 20);
            this.lbSkut.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbEvid
            // 
            this.lbEvid.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbEvid.Location = new System.Drawing.Point(52, 22);
            this.lbEvid.Name = "lbEvid";
            this.lbEvid.Size = new System.Drawing.Size(88, 20);
            this.lbEvid.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnReset
            // 
            this.btnReset.BackColor = System.Drawing.Color.Yellow;
            this.btnReset.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnReset.Location = new System.Drawing.Point(125, 261);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(71, 30);
            this.btnReset.TabIndex = 147;
            this.btnReset.Text = "Nulovat";
            this.btnReset.Visible = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // llBal
            // 
            this.llBal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Underline | System.Drawing.FontStyle.Bold);
            this.llBal.ForeColor = System.Drawing.Color.Black;
            this.llBal.Location = new System.Drawing.Point(130, 217);
            this.llBal.Name = "llBal";
            this.llBal.Size = new System.Drawing.Size(103, 20);
            this.llBal.TabIndex = 148;
            this.llBal.TabStop = false;
            this.llBal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.llBal.Click += new System.EventHandler(this.llBal_Click);
            // 
            // llSNcapt
            // 
            this.llSNcapt.Location = new System.Drawing.Point(4, 199);
            this.llSNcapt.Name = "llSNcapt";
            this.llSNcapt.Size = new System.Drawing.Size(35, 18);
            this.llSNcapt.TabIndex = 169;
            this.llSNcapt.TabStop = false;
            this.llSNcapt.Click += new System.EventHandler(this.llSNcapt_Click);
            // 
            // llTypKarty
            // 
            this.llTypKarty.Location = new System.Drawing.Point(185, 199);
            this.llTypKarty.Name = "llTypKarty";
            this.llTypKarty.Size = new System.Drawing.Size(55, 18);
            this.llTypKarty.TabIndex = 186;
            this.llTypKarty.TabStop = false;
            this.llTypKarty.Click += new System.EventHandler(this.llTypKarty_Click);
            // 
            // lbTaraCapt
            // 
            this.lbTaraCapt.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbTaraCapt.Location = new System.Drawing.Point(125, 259);
            this.lbTaraCapt.Name = "lbTaraCapt";
            this.lbTaraCapt.Size = new System.Drawing.Size(18, 20);
            this.lbTaraCapt.Text = "T:";
            this.lbTaraCapt.Visible = false;
            // 
            // lbBruttoCapt
            // 
            this.lbBruttoCapt.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbBruttoCapt.Location = new System.Drawing.Point(125, 279);
            this.lbBruttoCapt.Name = "lbBruttoCapt";
            this.lbBruttoCapt.Size = new System.Drawing.Size(18, 20);
            this.lbBruttoCapt.Text = "B:";
            this.lbBruttoCapt.Visible = false;
            // 
            // lbBrutto
            // 
            this.lbBrutto.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbBrutto.Location = new System.Drawing.Point(146, 279);
            this.lbBrutto.Name = "lbBrutto";
            this.lbBrutto.Size = new System.Drawing.Size(52, 20);
            this.lbBrutto.Text = "0";
            this.lbBrutto.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lbBrutto.Visible = false;
            // 
            // lbTara
            // 
            this.lbTara.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbTara.Location = new System.Drawing.Point(146, 259);
            this.lbTara.Name = "lbTara";
            this.lbTara.Size = new System.Drawing.Size(52, 20);
            this.lbTara.Text = "0";
            this.lbTara.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lbTara.Visible = false;
            // 
            // pnlBal
            // 
            this.pnlBal.BackColor = System.Drawing.Color.Black;
            this.pnlBal.Location = new System.Drawing.Point(130, 220);
            this.pnlBal.Name = "pnlBal";
            this.pnlBal.Size = new System.Drawing.Size(1, 16);
            // 
            // pnlBalik
            // 
            this.pnlBalik.BackColor = System.Drawing.Color.Khaki;
            this.pnlBalik.Controls.Add(this.lbVahaBaliku);
            this.pnlBalik.Controls.Add(this.btnNovy);
            this.pnlBalik.Controls.Add(this.tbBalik);
            this.pnlBalik.Controls.Add(this.llBalik);
            this.pnlBalik.Controls.Add(this.label2);
            this.pnlBalik.Location = new System.Drawing.Point(2, 241);
            this.pnlBalik.Name = "pnlBalik";
            this.pnlBalik.Size = new System.Drawing.Size(236, 19);
            // 
            // lbVahaBaliku
            // 
            this.lbVahaBaliku.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbVahaBaliku.Location = new System.Drawing.Point(130, 2);
            this.lbVahaBaliku.Name = "lbVahaBaliku";
            this.lbVahaBaliku.Size = new System.Drawing.Size(52, 17);
            this.lbVahaBaliku.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnNovy
            // 
            this.btnNovy.BackColor = System.Drawing.Color.MediumBlue;
            this.btnNovy.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnNovy.ForeColor = System.Drawing.Color.White;
            this.btnNovy.Location = new System.Drawing.Point(188, 0);
            this.btnNovy.Name = "btnNovy";
            this.btnNovy.Size = new System.Drawing.Size(47, 19);
            this.btnNovy.TabIndex = 266;
            this.btnNovy.Text = "Nový";
            this.btnNovy.Click += new System.EventHandler(this.btnNovy_Click);
            // 
            // tbBalik
            // 
            this.tbBalik.BackColor = System.Drawing.Color.LightGreen;
            this.tbBalik.Location = new System.Drawing.Point(46, 0);
            this.tbBalik.Multiline = true;
            this.tbBalik.Name = "tbBalik";
            this.tbBalik.Size = new System.Drawing.Size(75, 19);
            this.tbBalik.TabIndex = 265;
            this.tbBalik.Visible = false;
            this.tbBalik.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbBalik_KeyDown);
            this.tbBalik.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbBalik_KeyPress);
            // 
            // llBalik
            // 
            this.llBalik.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Underline | System.Drawing.FontStyle.Bold);
            this.llBalik.Location = new System.Drawing.Point(45, 2);
            this.llBalik.Name = "llBalik";
            this.llBalik.Size = new System.Drawing.Size(81, 16);
            this.llBalik.TabIndex = 1;
            this.llBalik.Text = "NEDEF.";
            this.llBalik.Click += new System.EventHandler(this.llBalik_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(1, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.Text = "Balík:";
            // 
            // btnAdvanced
            // 
            this.btnAdvanced.BackColor = System.Drawing.Color.MidnightBlue;
            this.btnAdvanced.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnAdvanced.ForeColor = System.Drawing.Color.White;
            this.btnAdvanced.Location = new System.Drawing.Point(72, 261);
            this.btnAdvanced.Name = "btnAdvanced";
            this.btnAdvanced.Size = new System.Drawing.Size(47, 30);
            this.btnAdvanced.TabIndex = 268;
            this.btnAdvanced.Text = "...";
            this.btnAdvanced.Visible = false;
            this.btnAdvanced.Click += new System.EventHandler(this.btnAdvanced_Click);
            // 
            // btnVrat
            // 
            this.btnVrat.BackColor = System.Drawing.Color.Yellow;
            this.btnVrat.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnVrat.ForeColor = System.Drawing.Color.Black;
            this.btnVrat.Location = new System.Drawing.Point(72, 261);
            this.btnVrat.Name = "btnVrat";
            this.btnVrat.Size = new System.Drawing.Size(47, 30);
            this.btnVrat.TabIndex = 288;
            this.btnVrat.Text = "...";
            this.btnVrat.Visible = false;
            this.btnVrat.Click += new System.EventHandler(this.btnVrat_Click);
            // 
            // pnlPrepravka
            // 
            this.pnlPrepravka.BackColor = System.Drawing.Color.Khaki;
            this.pnlPrepravka.Controls.Add(this.cbPlneBaliky);
            this.pnlPrepravka.Location = new System.Drawing.Point(2, 241);
            this.pnlPrepravka.Name = "pnlPrepravka";
            this.pnlPrepravka.Size = new System.Drawing.Size(236, 19);
            this.pnlPrepravka.Visible = false;
            // 
            // cbPlneBaliky
            // 
            this.cbPlneBaliky.Location = new System.Drawing.Point(71, 0);
            this.cbPlneBaliky.Name = "cbPlneBaliky";
            this.cbPlneBaliky.Size = new System.Drawing.Size(157, 20);
            this.cbPlneBaliky.TabIndex = 0;
            this.cbPlneBaliky.Text = "plné obaly/přepravky";
            this.cbPlneBaliky.CheckStateChanged += new System.EventHandler(this.cbPlneBaliky_CheckStateChanged);
            // 
            // FrmPriceChecker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.pnlPrepravka);
            this.Controls.Add(this.btnVrat);
            this.Controls.Add(this.btnAdvanced);
            this.Controls.Add(this.pnlBalik);
            this.Controls.Add(this.pnlBal);
            this.Controls.Add(this.lbBrutto);
            this.Controls.Add(this.lbTara);
            this.Controls.Add(this.lbBruttoCapt);
            this.Controls.Add(this.lbTaraCapt);
            this.Controls.Add(this.llTypKarty);
            this.Controls.Add(this.llSNcapt);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.llEAN);
            this.Controls.Add(this.pnlInsert);
            this.Controls.Add(this.cbAutoInsert);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.pnlPrice);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lbIDS);
            this.Controls.Add(this.lbBatch);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.llStock);
            this.Controls.Add(this.lbStockCapt);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.tbEAN);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnVaha);
            this.Controls.Add(this.lbDescription);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.llBal);
            this.Controls.Add(this.pnlInventura);
            this.Controls.Add(this.pnlChange);
            this.Controls.Add(this.pnlQueue);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmPriceChecker";
            this.Text = "Kontrola ceny ";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmPriceChecker_Load);
            this.pnlPrice.ResumeLayout(false);
            this.pnlInsert.ResumeLayout(false);
            this.pnlQueue.ResumeLayout(false);
            this.pnlChange.ResumeLayout(false);
            this.pnlInventura.ResumeLayout(false);
            this.pnlBalik.ResumeLayout(false);
            this.pnlPrepravka.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	}
}
