/*
 * Shows a document's summary before it is sent to the server, and then finishes the document. On
 * Load, getSummary sends a SUMMARY request and fills the totals, completeness colours and package
 * count from the returned node. That node is kept in xn and reused by FrmNote, by the defaults in
 * Load and by the finish step. For document types 0 and 7, a panel lets the user pick the document
 * variant and payment method, and a payment-method percentage is previewed on the totals.
 * btnFinish_Click validates, asks about printing or confirmation unless bypassDialog or
 * conf.noDialog is set, and sends a FINISH request whose reply handling depends on dokladType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using System.Threading;



namespace WelviVio
{
    /// <summary>
    /// Setting DialogResult closes the form when it is shown modally. It becomes OK after a
    /// successful finish, and Cancel on Back or when the summary cannot be loaded at start.
    /// </summary>
    public class FrmSlipSummary : Form
    {
        // nutne komponenty
        private IContainer components;

        // konfigurace aplikace
        private Configuration conf;

        // komunikace se serverem
        private phCommSync pc;

        // label pro zobrazeni poctu a jiz vyskladnenych polozek
        private Label label1;
        private Label lbItems;
        private Label lbPieces;
        private Label label5;

        //zobrazeni aktualniho poctu polozek
        private Label lbPrice;
        private Label lbPriceVAT;
        private Button btnShowItems;

        private Button btnBack;
        private Button btnFinish;
        private Button btnLoadFromInventory;
        private LinkLabel label2;
        private Label lbCaption;

        //mozny typ dokladu v prodejce
        int dokladType;
        /// <summary>
        /// Copied from FrmList only when that dialog returns OK, so the owner can see whether items
        /// were removed while browsing the list.
        /// </summary>
        internal bool hasDeleted;
        private Button btnAdvanced;
        private ComboBox cbTypDokladu;
        private Panel pnlProdej;
        private ComboBox cbPayMethod;
        private TextBox tbNote;
        private Label label6;
        private Button btnKeyb;
        private Panel panel2;
        private Panel panel1;
        private Label label8;
        private Label label9;
        private Panel pnlPrice;
        /// <summary>
        /// defPayMethod and defDokl hold the summary's UHRADA and TYPDOKL values. They must be set
        /// before any combo selection, because loadPaymethods and llPayMethod_Click select items by
        /// them.
        /// </summary>
        private int defPayMethod;
        private int defDokl;
        private LinkLabel llPayMethod;
        private TextBox tbSplatnost;
        private Label lbForma;
        private Panel pnlHlaska;
        private Label lbHlaska;
        private Label lbBalikCapt;
        private Panel panel3;
        private Panel pnlBalik;
        private Label lbCompleteSklad;
        private Label lbCompleteTotal;
        /// <summary>
        /// The SUMMARY node from the last successful getSummary. FrmNote, the foreign-currency
        /// check in btnFinish_Click and the defaults in Load all read it.
        /// </summary>
        private XmlNode xn;
        private FrmNote frmNote;
        private Label lbForeign;
        private Label lbDate;
        private CheckBox cbInterni;
        private string table;

        /// <summary>
        /// The auto-finish timer sets this, so btnFinish_Click skips the print and confirmation
        /// dialogs and takes the print choice from cbTisk.
        /// </summary>
        public bool bypassDialog;
        /// <summary>
        /// Computed once in the constructor from the connection mode and printer settings; it
        /// decides whether btnFinish_Click offers printing at all.
        /// </summary>
        private bool canPrint;
        private CheckBox cbTisk;
        /// <summary>
        /// Meaningful only for types 9 and 17. It is set in getSummary and, for type 9, also gates
        /// printing in btnFinish_Click.
        /// </summary>
        private bool canPrintKontrola;
        private Label lbPocBalCapt;
        private Label lbPocBal;
        private TextBox tbBalik;

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Among the event wiring here, btnAdvanced's click goes to btnClear_Click, and
        /// tbNote_GotFocus is shared by tbNote, tbSplatnost and tbBalik.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lbItems = new System.Windows.Forms.Label();
            this.lbPieces = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbPrice = new System.Windows.Forms.Label();
            this.lbPriceVAT = new System.Windows.Forms.Label();
            this.btnShowItems = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnFinish = new System.Windows.Forms.Button();
            this.btnLoadFromInventory = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.btnAdvanced = new System.Windows.Forms.Button();
            this.cbTypDokladu = new System.Windows.Forms.ComboBox();
            this.pnlProdej = new System.Windows.Forms.Panel();
            this.llPayMethod = new System.Windows.Forms.LinkLabel();
            this.tbSplatnost = new System.Windows.Forms.TextBox();
            this.lbForma = new System.Windows.Forms.Label();
            this.cbPayMethod = new System.Windows.Forms.ComboBox();
            this.tbNote = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.pnlPrice = new System.Windows.Forms.Panel();
            this.lbForeign = new System.Windows.Forms.Label();
            this.pnlHlaska = new System.Windows.Forms.Panel();
            this.lbHlaska = new System.Windows.Forms.Label();
            this.lbBalikCapt = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlBalik = new System.Windows.Forms.Panel();
            this.tbBalik = new System.Windows.Forms.TextBox();
            this.lbCompleteSklad = new System.Windows.Forms.Label();
            this.lbCompleteTotal = new System.Windows.Forms.Label();
            this.lbDate = new System.Windows.Forms.Label();
            this.cbInterni = new System.Windows.Forms.CheckBox();
            this.cbTisk = new System.Windows.Forms.CheckBox();
            this.lbPocBalCapt = new System.Windows.Forms.Label();
            this.lbPocBal = new System.Windows.Forms.Label();
            this.pnlProdej.SuspendLayout();
            this.pnlPrice.SuspendLayout();
            this.pnlHlaska.SuspendLayout();
            this.pnlBalik.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 20);
            this.label1.Text = "Položek:";
            // 
            // lbItems
            // 
            this.lbItems.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbItems.Location = new System.Drawing.Point(65, 22);
            this.lbItems.Name = "lbItems";
            this.lbItems.Size = new System.Drawing.Size(57, 18);
            this.lbItems.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbPieces
            // 
            this.lbPieces.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbPieces.Location = new System.Drawing.Point(166, 22);
            this.lbPieces.Name = "lbPieces";
            this.lbPieces.Size = new System.Drawing.Size(68, 18);
            this.lbPieces.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(128, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 20);
            this.label5.Text = "MJ:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbPrice
            // 
            this.lbPrice.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbPrice.Location = new System.Drawing.Point(49, 16);
            this.lbPrice.Name = "lbPrice";
            this.lbPrice.Size = new System.Drawing.Size(91, 20);
            this.lbPrice.Text = "99.999,99";
            this.lbPrice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbPriceVAT
            // 
            this.lbPriceVAT.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbPriceVAT.Location = new System.Drawing.Point(146, 16);
            this.lbPriceVAT.Name = "lbPriceVAT";
            this.lbPriceVAT.Size = new System.Drawing.Size(91, 20);
            this.lbPriceVAT.Text = "99.999,99";
            this.lbPriceVAT.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnShowItems
            // 
            this.btnShowItems.BackColor = System.Drawing.Color.LightGray;
            this.btnShowItems.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnShowItems.Location = new System.Drawing.Point(3, 132);
            this.btnShowItems.Name = "btnShowItems";
            this.btnShowItems.Size = new System.Drawing.Size(74, 30);
            this.btnShowItems.TabIndex = 24;
            this.btnShowItems.Text = "Položky";
            this.btnShowItems.Click += new System.EventHandler(this.btnShowItems_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 25;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnFinish
            // 
            this.btnFinish.BackColor = System.Drawing.Color.LightGreen;
            this.btnFinish.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnFinish.Location = new System.Drawing.Point(125, 261);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(71, 30);
            this.btnFinish.TabIndex = 40;
            this.btnFinish.Text = "Odeslat";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // btnLoadFromInventory
            // 
            this.btnLoadFromInventory.BackColor = System.Drawing.Color.LightGray;
            this.btnLoadFromInventory.Enabled = false;
            this.btnLoadFromInventory.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnLoadFromInventory.Location = new System.Drawing.Point(351, 110);
            this.btnLoadFromInventory.Name = "btnLoadFromInventory";
            this.btnLoadFromInventory.Size = new System.Drawing.Size(227, 25);
            this.btnLoadFromInventory.TabIndex = 55;
            this.btnLoadFromInventory.Text = "Načíst inventurní rozdíly";
            this.btnLoadFromInventory.Visible = false;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(0, 303);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(240, 17);
            this.label2.TabIndex = 189;
            this.label2.Text = "plusMobile - RalleZa s.r.o. (c) 2007-2017";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(210, 20);
            this.lbCaption.Text = "Prodejka / faktura";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnAdvanced
            // 
            this.btnAdvanced.BackColor = System.Drawing.Color.MidnightBlue;
            this.btnAdvanced.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnAdvanced.ForeColor = System.Drawing.Color.White;
            this.btnAdvanced.Location = new System.Drawing.Point(72, 261);
            this.btnAdvanced.Name = "btnAdvanced";
            this.btnAdvanced.Size = new System.Drawing.Size(47, 30);
            this.btnAdvanced.TabIndex = 172;
            this.btnAdvanced.Text = "...";
            this.btnAdvanced.Visible = false;
            this.btnAdvanced.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // cbTypDokladu
            // 
            this.cbTypDokladu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTypDokladu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cbTypDokladu.Items.Add("Prodejka");
            this.cbTypDokladu.Items.Add("Faktura");
            this.cbTypDokladu.Location = new System.Drawing.Point(2, 3);
            this.cbTypDokladu.Name = "cbTypDokladu";
            this.cbTypDokladu.Size = new System.Drawing.Size(84, 21);
            this.cbTypDokladu.TabIndex = 176;
            this.cbTypDokladu.SelectedIndexChanged += new System.EventHandler(this.cbTypDokladu_SelectedIndexChanged);
            // 
            // pnlProdej
            // 
            this.pnlProdej.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlProdej.Controls.Add(this.llPayMethod);
            this.pnlProdej.Controls.Add(this.tbSplatnost);
            this.pnlProdej.Controls.Add(this.lbForma);
            this.pnlProdej.Controls.Add(this.cbPayMethod);
            this.pnlProdej.Controls.Add(this.cbTypDokladu);
            this.pnlProdej.Location = new System.Drawing.Point(0, 80);
            this.pnlProdej.Name = "pnlProdej";
            this.pnlProdej.Size = new System.Drawing.Size(240, 47);
            this.pnlProdej.Visible = false;
            // 
            // llPayMethod
            // 
            this.llPayMethod.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
            this.llPayMethod.Location = new System.Drawing.Point(107, 27);
            this.llPayMethod.Name = "llPayMethod";
            this.llPayMethod.Size = new System.Drawing.Size(125, 16);
            this.llPayMethod.TabIndex = 182;
            this.llPayMethod.Text = "příkazem (15)";
            this.llPayMethod.Click += new System.EventHandler(this.llPayMethod_Click);
            // 
            // tbSplatnost
            // 
            this.tbSplatnost.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbSplatnost.Location = new System.Drawing.Point(202, 3);
            this.tbSplatnost.Name = "tbSplatnost";
            this.tbSplatnost.Size = new System.Drawing.Size(35, 21);
            this.tbSplatnost.TabIndex = 181;
            this.tbSplatnost.GotFocus += new System.EventHandler(this.tbNote_GotFocus);
            // 
            // lbForma
            // 
            this.lbForma.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbForma.Location = new System.Drawing.Point(2, 27);
            this.lbForma.Name = "lbForma";
            this.lbForma.Size = new System.Drawing.Size(100, 16);
            this.lbForma.Text = "Forma úh. zák.:";
            this.lbForma.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cbPayMethod
            // 
            this.cbPayMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPayMethod.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cbPayMethod.Location = new System.Drawing.Point(92, 3);
            this.cbPayMethod.Name = "cbPayMethod";
            this.cbPayMethod.Size = new System.Drawing.Size(104, 21);
            this.cbPayMethod.TabIndex = 177;
            this.cbPayMethod.SelectedIndexChanged += new System.EventHandler(this.cbPayMethod_SelectedIndexChanged);
            // 
            // tbNote
            // 
            this.tbNote.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbNote.Location = new System.Drawing.Point(3, 181);
            this.tbNote.Multiline = true;
            this.tbNote.Name = "tbNote";
            this.tbNote.Size = new System.Drawing.Size(234, 35);
            this.tbNote.TabIndex = 184;
            this.tbNote.GotFocus += new System.EventHandler(this.tbNote_GotFocus);
            this.tbNote.LostFocus += new System.EventHandler(this.tbNote_LostFocus);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(3, 164);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 14);
            this.label6.Text = "Poznámka:";
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnKeyb.Location = new System.Drawing.Point(202, 261);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 30);
            this.btnKeyb.TabIndex = 186;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click_1);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Black;
            this.panel2.Location = new System.Drawing.Point(2, 78);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(236, 1);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(2, 128);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(236, 1);
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(49, 1);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(91, 13);
            this.label8.Text = "Celkem bez DPH";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label9.Location = new System.Drawing.Point(146, 1);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(91, 13);
            this.label9.Text = "Celkem s DPH";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pnlPrice
            // 
            this.pnlPrice.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlPrice.Controls.Add(this.lbForeign);
            this.pnlPrice.Controls.Add(this.lbPriceVAT);
            this.pnlPrice.Controls.Add(this.label9);
            this.pnlPrice.Controls.Add(this.lbPrice);
            this.pnlPrice.Controls.Add(this.label8);
            this.pnlPrice.Location = new System.Drawing.Point(0, 41);
            this.pnlPrice.Name = "pnlPrice";
            this.pnlPrice.Size = new System.Drawing.Size(240, 37);
            // 
            // lbForeign
            // 
            this.lbForeign.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbForeign.Location = new System.Drawing.Point(3, 16);
            this.lbForeign.Name = "lbForeign";
            this.lbForeign.Size = new System.Drawing.Size(40, 20);
            // 
            // pnlHlaska
            // 
            this.pnlHlaska.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlHlaska.Controls.Add(this.lbHlaska);
            this.pnlHlaska.Location = new System.Drawing.Point(0, 164);
            this.pnlHlaska.Name = "pnlHlaska";
            this.pnlHlaska.Size = new System.Drawing.Size(240, 51);
            this.pnlHlaska.Visible = false;
            // 
            // lbHlaska
            // 
            this.lbHlaska.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbHlaska.Location = new System.Drawing.Point(3, 10);
            this.lbHlaska.Name = "lbHlaska";
            this.lbHlaska.Size = new System.Drawing.Size(234, 41);
            this.lbHlaska.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbBalikCapt
            // 
            this.lbBalikCapt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbBalikCapt.Location = new System.Drawing.Point(3, 1);
            this.lbBalikCapt.Name = "lbBalikCapt";
            this.lbBalikCapt.Size = new System.Drawing.Size(100, 14);
            this.lbBalikCapt.Text = "Číslo balíku:";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Black;
            this.panel3.Location = new System.Drawing.Point(2, 216);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(236, 1);
            // 
            // pnlBalik
            // 
            this.pnlBalik.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlBalik.Controls.Add(this.tbBalik);
            this.pnlBalik.Controls.Add(this.lbBalikCapt);
            this.pnlBalik.Location = new System.Drawing.Point(0, 217);
            this.pnlBalik.Name = "pnlBalik";
            this.pnlBalik.Size = new System.Drawing.Size(240, 43);
            // 
            // tbBalik
            // 
            this.tbBalik.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbBalik.Location = new System.Drawing.Point(3, 18);
            this.tbBalik.Name = "tbBalik";
            this.tbBalik.Size = new System.Drawing.Size(234, 23);
            this.tbBalik.TabIndex = 197;
            this.tbBalik.GotFocus += new System.EventHandler(this.tbNote_GotFocus);
            this.tbBalik.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbBalik_KeyDown);
            this.tbBalik.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbBalik_KeyPress);
            this.tbBalik.LostFocus += new System.EventHandler(this.tbNote_LostFocus);
            // 
            // lbCompleteSklad
            // 
            this.lbCompleteSklad.BackColor = System.Drawing.Color.LightGreen;
            this.lbCompleteSklad.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lbCompleteSklad.Location = new System.Drawing.Point(144, 132);
            this.lbCompleteSklad.Name = "lbCompleteSklad";
            this.lbCompleteSklad.Size = new System.Drawing.Size(94, 14);
            this.lbCompleteSklad.Text = "za sklad";
            this.lbCompleteSklad.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCompleteTotal
            // 
            this.lbCompleteTotal.BackColor = System.Drawing.Color.LightCoral;
            this.lbCompleteTotal.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lbCompleteTotal.Location = new System.Drawing.Point(144, 148);
            this.lbCompleteTotal.Name = "lbCompleteTotal";
            this.lbCompleteTotal.Size = new System.Drawing.Size(94, 14);
            this.lbCompleteTotal.Text = "za objednávku";
            this.lbCompleteTotal.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbDate
            // 
            this.lbDate.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lbDate.Location = new System.Drawing.Point(134, 164);
            this.lbDate.Name = "lbDate";
            this.lbDate.Size = new System.Drawing.Size(100, 14);
            this.lbDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cbInterni
            // 
            this.cbInterni.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.cbInterni.Location = new System.Drawing.Point(168, 164);
            this.cbInterni.Name = "cbInterni";
            this.cbInterni.Size = new System.Drawing.Size(71, 16);
            this.cbInterni.TabIndex = 195;
            this.cbInterni.Text = "interní";
            // 
            // cbTisk
            // 
            this.cbTisk.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.cbTisk.Location = new System.Drawing.Point(83, 138);
            this.cbTisk.Name = "cbTisk";
            this.cbTisk.Size = new System.Drawing.Size(57, 20);
            this.cbTisk.TabIndex = 1;
            this.cbTisk.Text = "Tisk";
            this.cbTisk.Visible = false;
            // 
            // lbPocBalCapt
            // 
            this.lbPocBalCapt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbPocBalCapt.Location = new System.Drawing.Point(131, 218);
            this.lbPocBalCapt.Name = "lbPocBalCapt";
            this.lbPocBalCapt.Size = new System.Drawing.Size(75, 14);
            this.lbPocBalCapt.Text = "Počet balíků:";
            // 
            // lbPocBal
            // 
            this.lbPocBal.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lbPocBal.Location = new System.Drawing.Point(199, 218);
            this.lbPocBal.Name = "lbPocBal";
            this.lbPocBal.Size = new System.Drawing.Size(38, 14);
            this.lbPocBal.Text = "0";
            // 
            // FrmSlipSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.lbPocBal);
            this.Controls.Add(this.cbTisk);
            this.Controls.Add(this.lbPocBalCapt);
            this.Controls.Add(this.cbInterni);
            this.Controls.Add(this.pnlHlaska);
            this.Controls.Add(this.lbDate);
            this.Controls.Add(this.lbCompleteTotal);
            this.Controls.Add(this.lbCompleteSklad);
            this.Controls.Add(this.pnlBalik);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.pnlPrice);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbNote);
            this.Controls.Add(this.pnlProdej);
            this.Controls.Add(this.btnAdvanced);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnLoadFromInventory);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnShowItems);
            this.Controls.Add(this.lbPieces);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lbItems);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnFinish);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSlipSummary";
            this.Text = "Přehled";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmSlipSummary_Load);
            this.pnlProdej.ResumeLayout(false);
            this.pnlPrice.ResumeLayout(false);
            this.pnlHlaska.ResumeLayout(false);
            this.pnlBalik.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Vytvoreni formu
        /// <summary>
        /// Only stores dependencies and sets visibility that depends on configuration. Server data
        /// arrives later in Load, so the price labels show the designer placeholder text until
        /// getSummary runs. The price panel is hidden when prices are hidden in configuration, for
        /// several document types and for the SKMV and SKMP tables.
        /// </summary>
        public FrmSlipSummary(Configuration conf, phCommSync pc, int dokladType, string table)
        {
            //nutne zakladni metody
            InitializeComponent();
            conf.StopAnimation(this);

            //nastaveni komunikace a typu dokladu
            this.pc = pc;
            this.dokladType = dokladType;

            this.conf = conf;
            this.table = table;

            // ladici polozky
            this.Text = conf.names[dokladType] + " - shrnutí";
            lbCaption.Text = conf.names[dokladType] + " - shrnutí";

            //cena skryta v konfiguraci => new vse skryjeme
            pnlPrice.Visible = (!conf.hidePrice && (dokladType != 5 || conf.prevodOceneni) && dokladType != 4 && dokladType != 14 && dokladType != 15 && table != "SKMV" && table != "SKMP" && dokladType != 19);

            // Online, printing needs a configured printer type and any type other than 14.
            // Offline, it needs typMobilni 0, 1, 3, 4, 5 or 6 with a non-empty adresaBT, or
            // typMobilni 2. Types 15, 17 and 19 never print, and type 9 prints only if
            // povolitTiskZkontroly is set.
            canPrint = ((!pc.offline && conf.printerType > 0 && dokladType != 14) || (pc.offline && ((conf.typMobilni == 0 || conf.typMobilni == 1 || conf.typMobilni == 3 || conf.typMobilni == 4 || conf.typMobilni == 5 || conf.typMobilni == 6) && conf.adresaBT != "" || (conf.typMobilni == 2)))) && dokladType != 17 && (dokladType != 9 || (dokladType == 9 && conf.povolitTiskZkontroly)) && dokladType != 15 && dokladType != 19;
            // The Tisk checkbox replaces the print dialog, so it appears only with noDialog. It is
            // pre-ticked from the last choice stored in conf.lastPrint.
            cbTisk.Visible = canPrint && conf.noDialog;
            cbTisk.Checked = canPrint && conf.noDialog && conf.lastPrint;

            // With noteIntComp the note is always sent as an internal note, and the user cannot
            // untick the box.
            if (conf.noteIntComp)
            {
                cbInterni.Checked = true;
                cbInterni.Enabled = false;
            }
            else
            {
                cbInterni.Checked = conf.lastInt;
                cbInterni.Enabled = true;
            }

            // Runs last, so it sees every control after its visibility and text are set.
            conf.resizeFonts(this);            

        }

        /// <summary>
        /// Returns false only when the server gives no response. In that case labels and xn keep
        /// their previous values, and callers disable btnFinish.
        /// </summary>
        internal bool getSummary()
        {
            //na server se odesle dotaz na detail polozky
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("TASK", "SUMMARY");

            //vytvori se strom z odpovedi serveru
            XmlDocument xd = pc.getResponseXML(pc.convertToXml("REQUEST", dic), true);

            //pri chybe ukonceni (neprisla odpoved) 
            if (xd == null)
                return false;

            // This local shadows the field; the field is updated only at the end, after all labels
            // are filled.
            XmlNode xn = xd.GetElementsByTagName("SUMMARY")[0];
            //vytahnu si z ni odpoved a pouziju ji k orientacne informaci pro okamzite provedeni

            lbItems.Text = conf.getValueDoubleFormat(xn, "ITEMS",false,3);
            lbPieces.Text = conf.getValueDoubleFormat(xn, "QTY", false, 3);
            lbPrice.Text = conf.getValueDoubleFormat(xn, "PRICE",true,2);
            // The raw numbers go into Tag so cbPayMethod_SelectedIndexChanged can recompute the
            // displayed totals from the original server values.
            lbPrice.Tag=conf.getValueDouble(xn, "PRICE");
            lbForeign.Text = conf.getValue(xn, "FOREIGN");
            // DATE is read as a tick count, so the server value must be .NET ticks, not a Unix
            // time.
            lbDate.Text = new DateTime(conf.getValueLong(xn, "DATE")).ToString("d.M.yyyy");
            lbPriceVAT.Tag=conf.getValueDouble(xn, "PRICEVAT");
            lbPriceVAT.Text = conf.formatNumberRound(Convert.ToDouble(lbPriceVAT.Tag),true,2);
            // These colours are read back as state: btnFinish_Click treats a LightCoral
            // lbCompleteTotal as an incompletely covered order.
            lbCompleteSklad.BackColor = conf.getValueBool(xn, "COMPLETESKLAD") ? Color.LightGreen : Color.LightCoral;
            lbCompleteTotal.BackColor = conf.getValueBool(xn, "COMPLETETOTAL") ? Color.LightGreen : Color.LightCoral;

            // For type 17, printing is always off. For type 9, an incomplete document may be
            // printed only when povolitTiskNekompletni allows it.
            if (conf.isIN(dokladType, "9,17"))
            {
                if (dokladType == 17)
                    canPrintKontrola = false;
                else
                    if (!conf.getValueBool(xn, "COMPLETETOTAL") && !conf.povolitTiskNekompletni)
                    {
                        canPrintKontrola = false;
                    }
                    else
                    {
                        canPrintKontrola = true;
                    }

                // The remembered print choice is pre-ticked only for a complete document, even
                // when printing an incomplete one is allowed.
                cbTisk.Checked = canPrintKontrola && canPrint && conf.noDialog && conf.lastPrint && conf.getValueBool(xn, "COMPLETETOTAL");
                cbTisk.Enabled = canPrintKontrola;

            }
            else
            {
                cbTisk.Enabled = true;
            }


            lbCompleteSklad.Visible = conf.isIN(dokladType, "7,8");
            lbCompleteTotal.Visible = conf.isIN(dokladType, "7,8,9,17,19");
            lbCompleteTotal.Text = conf.isIN(dokladType, "7,8") ? "za objednávku" : "za doklad";

            // The package count is shown only online with useBaliky, for types 0, 2, 4, 5, 7, 11
            // and 15, or for type 9 on the listed tables.
            if (!pc.offline && conf.useBaliky && (conf.isIN(dokladType, "0,2,4,5,7,11,15") || (conf.isIN(dokladType, "9") && conf.isIN(table, "SKPV,FA,PH,SKMP,SKMV"))))
            {
                lbPocBal.Visible = lbPocBalCapt.Visible = true;
                lbPocBal.Text = conf.getValue(xn, "BALIKY");
            }
            else
                lbPocBal.Visible = lbPocBalCapt.Visible = false;

            this.xn = xn;

            // při správně provedeném dotazu se vrací true
            return true;
        }

        /// <summary>
        /// Rebuilds the payment-method combo for a variant index of cbTypDokladu. Adding and
        /// selecting items fires cbPayMethod_SelectedIndexChanged, which re-evaluates the due-days
        /// box and the price preview.
        /// </summary>
        internal void loadPaymethods(int typDokladu)
        {
            cbPayMethod.Visible = true;
            cbPayMethod.Items.Clear();
            //nahraju do comboboxu vsechny platebni metody
            foreach (payMethod pm in conf.payMethods)
            {
                // Variant index 0 lists only methods flagged paragon. The other indices list every
                // method.
                if (typDokladu == 0 && !pm.paragon)
                    continue;

                //do comboboxu se prida polozka jmena platebni metody
                cbPayMethod.Items.Add(pm);
                //pokud metoda pm je metodou defDokl, vybere se v comboboxu
                if (pm.id == defPayMethod)
                {
                    //hodnota comboboxu se nastavi na jmeno vybrane platebni metody
                    cbPayMethod.SelectedItem = pm;
                }

            }
            // When defPayMethod is not among the listed methods, the configured default for index
            // 0 or for higher indices is used instead. If neither matches, nothing stays selected.
            if (cbPayMethod.SelectedIndex == -1)
            {
                foreach (payMethod pm in conf.payMethods)
                {
                    if ((typDokladu == 0 && pm.id == conf.formaProdejka) || (typDokladu >= 1 && pm.id == conf.formaFaktura))
                        cbPayMethod.SelectedItem = pm;
                }
            }

            tbSplatnost.Visible = conf.isIN(typDokladu, "1,2");
            // llPayMethod.Tag is read here, so Load must set it before the first selection of
            // cbTypDokladu fires this method.
            tbSplatnost.Text = llPayMethod.Tag.ToString();
            // Only the enabled state depends on noSplatnZmena; the box is still shown and filled.
            tbSplatnost.Enabled = !conf.noSplatnZmena;

            llPayMethod.Visible = true;
            lbForma.Visible = true;
        }
        #endregion

        #region Obsluha udalosti

        #region Akce spojene s GUI

        /// <summary>
        /// Leaves without sending; whatever the server already holds for the document is left as it
        /// is.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnKeyb_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Runs when Load sets the default variant as well as on user changes. The visibility rule
        /// below overrides the one in loadPaymethods: for type 7 only index 1 shows the due-days
        /// box, for type 0 indices 1 and 2, and for any other type it stays hidden.
        /// </summary>
        private void cbTypDokladu_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadPaymethods(cbTypDokladu.SelectedIndex);

            llPayMethod.Visible = true;
            lbForma.Visible = true;


            // nastavení label 'Splatnost'
            if ((dokladType == 7 && conf.isIN(cbTypDokladu.SelectedIndex, "1")) || (dokladType == 0 && conf.isIN(cbTypDokladu.SelectedIndex, "1,2")))
                //pri faktuře nebo tranferu
                tbSplatnost.Visible = true;
            else
                tbSplatnost.Visible = false;

        }

        /// <summary>
        /// Repeats the due-days visibility rule, because selecting a method inside loadPaymethods
        /// may run before the variant handler finishes.
        /// </summary>
        private void cbPayMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dokladType == 0)
                tbSplatnost.Visible = ((cbTypDokladu.SelectedIndex > 0) && (cbTypDokladu.SelectedIndex < 3));
            else
                if (dokladType==7)
                    tbSplatnost.Visible = (cbTypDokladu.SelectedIndex==1);

            if (!conf.priplatkyFormyUhrady || cbPayMethod.SelectedItem == null)
                return;

            double priplatek=conf.parseDouble(((payMethod)cbPayMethod.SelectedItem).poznamka);
            // A zero percentage, which is also what a note without a number may parse to, restores
            // the plain server totals without the asterisk.
            if (priplatek == 0)
            {
                 lbPrice.Text = conf.formatNumber(Convert.ToDouble(lbPrice.Tag), true, 2);
                lbPriceVAT.Text = conf.formatNumberRound(Convert.ToDouble(lbPriceVAT.Tag), true, 2);
            }
            else
            {
                // The payment method's poznamka holds its discount percentage p, so a surcharge
                // is negative (the offline list shows p = -2 as "(+2%)", and the save takes p as
                // the payment method's discount). It is applied as (1 - p/100) to the untouched
                // server totals kept in Tag: 1000 with p = -2 shows "*1 020,00", with p = 5
                // "*950,00". The "*" marks an adjusted figure, and starting from Tag each time
                // keeps repeated selections from compounding.
                lbPrice.Text = "*" + conf.formatNumber(Convert.ToDouble(lbPrice.Tag) * (1 - priplatek / 100), true, 2);
                lbPriceVAT.Text = "*" + conf.formatNumberRound(Convert.ToDouble(lbPriceVAT.Tag) * (1 - priplatek / 100), true,2);
            }
        }

        /// <summary>
        /// Restores the server defaults: selecting defDokl reloads the methods through the variant
        /// handler, then defPayMethod is re-selected and the original due days are written back.
        /// </summary>
        private void llPayMethod_Click(object sender, EventArgs e)
        {
            cbTypDokladu.SelectedIndex = defDokl;
            foreach (payMethod item in cbPayMethod.Items)
            {
                if (item.id == defPayMethod)
                {
                    cbPayMethod.SelectedItem = item;
                    break;
                }
            }
            tbSplatnost.Text = llPayMethod.Tag.ToString();
        }

        /// <summary>
        /// Opens the note form for the current summary and variant. On OK the summary is fetched
        /// again, and sending stays possible only if that reload succeeds.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            frmNote.fillTable(xn, cbTypDokladu.SelectedIndex);
            if (frmNote.ShowDialog() == DialogResult.OK)
            {
                //nacte se vse znovu
                if (getSummary())
                {
                    //kvuli z velmi spechajici cloveci nelze nahravat dokud neni spravne nactena hlavicka
                    btnFinish.Enabled = true;
                }
                else
                {
                    //jinak se pouze zneviditelni tlacitko Dokonceni
                    btnFinish.Enabled = false;
                }
            }

        }
        #endregion

        #region Operace nad dokladem

        /// <summary>
        /// The list form edits the document on the server, so the summary is reloaded only after OK
        /// with deletions; otherwise the shown totals are kept.
        /// </summary>
        private void btnShowItems_Click(object sender, EventArgs e)
        {
            //vytvoreni formu se seznamem polozek
            FrmList fl = new FrmList(conf, pc, dokladType, -1, -1);
            //pokud doslo v nasledujicim forumu k editaci mnozstvi skladnych veci, je treba provest obnovu stavu
            if (fl.ShowDialog() == DialogResult.OK)
            {
                //pokud se odebira mnozstvi, je treba posledni provedenou operaci zrusit a nastavit nelze prenos
                if (fl.hasDeleted)
                {
                    if (!getSummary())
                        btnFinish.Enabled = false;
                    else
                        btnFinish.Enabled = true;
                }
                // Overwritten on every OK, so a later OK without deletions clears an earlier true.
                hasDeleted = fl.hasDeleted;
            }
            fl.Dispose();
        }

        /// <summary>
        /// On an NT-based system it tries the tablet input panel and then the on-screen keyboard,
        /// and failures to start either are ignored. Otherwise it opens the app's own keyboard and
        /// returns focus to the last focused text box.
        /// </summary>
        private void btnKeyb_Click_1(object sender, EventArgs e)
        {            
            if(Environment.OSVersion.ToString().Contains("NT"))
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

            // If lastFocused is null or not a TextBox, the cast or Focus call throws, and the
            // empty catch swallows it.
            conf.showKeyb();
            try
            {
                ((TextBox)conf.lastFocused).Focus();
            }
            catch { }
        }

        /// <summary>
        /// Records the box so the keyboard button can refocus it, and highlights it. The LostFocus
        /// handler resets the colour to white.
        /// </summary>
        private void tbNote_GotFocus(object sender, EventArgs e)
        {
            this.conf.lastFocused = (TextBox)sender;
            ((TextBox)sender).BackColor = Color.LightGreen;
        }

        private void tbNote_LostFocus(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = Color.White;
        }
        /// <summary>
        /// Sends the document to the server. The form stays open with an error message on failure
        /// and closes with OK on success.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            // The print choice is stored before any validation, so it is remembered even if
            // sending is cancelled.
            conf.lastPrint = cbTisk.Checked;

            //provede se finalne dokonceni prenosu, vse se posle na server
            bool print = false, momPrint = false, vyriditNekompl = false;

            // Relies on getSummary's colour: LightCoral means the order is not fully covered.
            // Answering Yes sends VYRIZENO=True and also lets an empty document pass the empty
            // check.
            if (conf.canVyriditNekompl && conf.isIN(dokladType, "7,8,16") && lbCompleteTotal.BackColor == Color.LightCoral)
            {
                FrmDialog fd = new FrmDialog(conf, "Vyřízení dokladu", "Objednávka nebyla úplně vykryta, chcete ji označit jako vyřízenou?", 1);
                if (fd.ShowDialog() == DialogResult.Yes)
                {
                    vyriditNekompl = true;
                }
                fd.Dispose();
            }

            // Type 15 skips every check and dialog and goes straight to saving.
            if (dokladType == 15)
            {
                lbHlaska.Text = "Ukládají se balní listy";
                lbHlaska.ForeColor = Color.Black;
                pnlHlaska.Visible = true;
                pnlHlaska.BringToFront();
                Refresh();
            }
            else
            {
                // A non-empty FOREIGN means a foreign currency, and variant 0 cannot be created in
                // one. For types without the variant combo, SelectedIndex is -1, so the check does
                // not apply.
                if (conf.getValue(xn, "FOREIGN") != "" && cbTypDokladu.SelectedIndex == 0)
                {
                    FrmDialog fd = new FrmDialog(conf, "Prodejka v cizí měně", "Není možné vytvořit prodejku v cizí měně.", 2);
                    fd.ShowDialog();
                    fd.Dispose();
                    return;
                }

                // kontrola na prazdnost dokladu
                if (dokladType != 9 && lbItems.Text == "0" && !vyriditNekompl)
                {
                    FrmDialog fd = new FrmDialog(conf, "Doklad bez položek", "Doklad neobsahuje žádné položky, není tak možné jej odeslat do Pohody.", 2);
                    fd.ShowDialog();
                    fd.Dispose();
                    return;
                }

                // Type 9 reaches the print dialog only when getSummary allowed printing it.
                if (canPrint && dokladType != 17 && (dokladType != 9 || (dokladType == 9 && canPrintKontrola)))
                {
                    if (!bypassDialog && !conf.noDialog)
                    {                        
                        FrmPrintDialog fpd = new FrmPrintDialog(pc.offline, conf);
                        DialogResult dr = fpd.ShowDialog();
                        fpd.Dispose();
                        if (dr == DialogResult.Cancel)
                            return;
                        // The dialog results map to three choices. Yes sends without printing,
                        // Retry prints in full (PRINT=True, BRIEF=False), Ignore prints the brief
                        // form (both True), and Cancel aborts.
                        if (dr == DialogResult.Yes)
                        {
                            print = false;
                            momPrint = false;
                        }
                        if (dr == DialogResult.Retry) { print = true; momPrint = false; }
                        if (dr == DialogResult.Ignore) { print = true; momPrint = true; }
                    }
                    else
                        print = cbTisk.Checked;
                }
                else
                    if (!bypassDialog && !conf.noDialog)
                    {
                        FrmDialog fd = new FrmDialog(conf, "Odeslat doklad", "Opravdu chcete doklad odeslat do Pohody?", 1);
                        if (fd.ShowDialog() != DialogResult.Yes)
                        {
                            fd.Dispose();
                            return;
                        }
                        fd.Dispose();
                    }

                if (dokladType == 9 || dokladType == 19)
                    lbHlaska.Text = "Ukládá se záznam kontroly";
                else if (dokladType == 17)
                    lbHlaska.Text = "Ukládá se záznam přípravy";
                else if (pc.offline)
                    lbHlaska.Text = "Probíhá uložení dokladu do fronty";
                else
                    lbHlaska.Text = "Probíhá import dokladu do Pohody";

                lbHlaska.ForeColor = Color.Black;
                pnlHlaska.Visible = true;
                pnlHlaska.BringToFront();
                // Refresh paints the status panel before the blocking server call that follows.
                Refresh();
            }

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("TASK", "FINISH");
            // With internal checked, the text goes to INTNOTE and NOTE is sent empty. Type 9
            // always sends it as NOTE.
            if(cbInterni.Checked && dokladType!=9)
            {
                dic.Add("INTNOTE",tbNote.Text);
                dic.Add("NOTE", "");
            }
            else
            {
                dic.Add("NOTE", tbNote.Text);
                dic.Add("INTNOTE", "");
            }
            conf.lastInt = cbInterni.Checked;
            // tbBalik collects numbers separated by commas, so surrounding commas are trimmed:
            // "123,456," becomes "123,456".
            dic.Add("TRACKING", tbBalik.Text.Trim(','));
            dic.Add("PRINT", print.ToString());
            dic.Add("BRIEF", momPrint.ToString());
            dic.Add("VYRIZENO", vyriditNekompl.ToString());
            // Only types 0 and 7 have the variant panel, so only they send the variant, payment
            // method and due days. The payment cast assumes a method is selected.
            if (dokladType == 0 || dokladType == 7)
            {
                dic.Add("DDTYPE", cbTypDokladu.SelectedIndex.ToString());
                dic.Add("PAYMETHOD", ((payMethod)cbPayMethod.SelectedItem).id.ToString());
                dic.Add("DUE", tbSplatnost.Text);
            }

            //radek podle typu dokladu
            if (conf.isIN(dokladType, "9,19"))
            {
                // Types 9 and 19 use the long-response call and only check the returned state; on
                // failure the form stays open showing the message.
                if (!pc.getState(pc.getResponseXMLlong(pc.convertToXml("REQUEST", dic), true)))
                {
                    lbHlaska.Text = "Kontrolu se nepodařilo dokončit";
                    lbHlaska.ForeColor = Color.Black;
                    return;
                }

                lbHlaska.Text = "Kontrola byla dokončena";
                lbHlaska.ForeColor = Color.Green;
                Refresh();

                // A positive numberInterval replaces the confirmation dialog with a pause in
                // seconds, for example 3 gives 3000 ms. The UI thread is blocked for that time,
                // which is why Refresh runs first.
                if (conf.numberInterval > 0)
                    Thread.Sleep(conf.numberInterval * 1000);
                else
                {
                    FrmDialog fd = new FrmDialog(conf, "Dokončeno", "Kontrola dokladu byla zaznamenána", 2);
                    fd.ShowDialog();
                    fd.Dispose();
                }
                DialogResult = DialogResult.OK;
                return;
            }
            else if (dokladType == 17)
            {
                //nemel by se vratit vysledek
                if (!pc.getState(pc.getResponseXML(pc.convertToXml("REQUEST", dic), true)))
                {
                    lbHlaska.Text = "Přípravu se nepodařilo dokončit";
                    lbHlaska.ForeColor = Color.Black;
                    return;
                }

                lbHlaska.Text = "Příprava byla dokončena";
                lbHlaska.ForeColor = Color.Green;
                Refresh();

                if (conf.numberInterval > 0)
                    Thread.Sleep(conf.numberInterval * 1000);
                else
                {
                    FrmDialog fd = new FrmDialog(conf, "Dokončeno", "Příprava dokladu byla zaznamenána", 2);
                    fd.ShowDialog();
                    fd.Dispose();
                }
                DialogResult = DialogResult.OK;
                return;
            }
            else if (dokladType == 15)
            {
                if (!pc.getState(pc.getResponseXML(pc.convertToXml("REQUEST", dic), true)))
                {
                    lbHlaska.Text = "Balní listy se nepodařilo uložit";
                    lbHlaska.ForeColor = Color.Black;
                    return;
                }

                lbHlaska.Text = "Balní listy byly uloženy";
                lbHlaska.ForeColor = Color.Green;
                Refresh();

                if (conf.numberInterval > 0)
                    Thread.Sleep(conf.numberInterval * 1000);
                else
                {
                    FrmDialog fd = new FrmDialog(conf, "Dokončeno", "Balní listy byly v pořádku importovány", 2);
                    fd.ShowDialog();
                    fd.Dispose();
                }
                DialogResult = DialogResult.OK;
                return;
            }
            else
            {
                //v pripade chyby se vrati ERR => vypise se chybejici hodnota, jinak jde o cislo vyskladneni nebo prazdny retezec
                string res = pc.getNumber(pc.getResponseXMLlong(pc.convertToXml("REQUEST", dic),true));
                // getNumber yields "ERR" on failure, otherwise the document number or an empty
                // string.
                if (res == "ERR")
                {
                    if(pc.offline)
                        lbHlaska.Text = "Doklad se nepodařilo uložit";
                    else
                        lbHlaska.Text = "Doklad se nepodařilo importovat do Pohody";
                    
                    lbHlaska.ForeColor = Color.Black;
                    
                    return;
                }

                if (pc.offline)
                {
                    if (res != "")
                    {
                        lbHlaska.Text = "Doklad č. " + res + " byl v pořádku uložen do fronty";
                    }
                    else
                        lbHlaska.Text = "Doklad byl v pořádku uložen do fronty";
                }
                else
                {
                    // A trailing "*" on the number marks a warning about items that may not have
                    // been in stock. The warning dialog appears here only when numberInterval is
                    // non-zero, and "123*" is shown as document 123 with a warning.
                    if (res.EndsWith("*") && conf.numberInterval!=0)
                    {
                        FrmDialog fd = new FrmDialog(conf, "Varování", "Některé položky možná nebyly odeslány, protože nebyly skladem!", 2);
                        fd.ShowDialog();
                        fd.Dispose();
                        lbHlaska.Text = "Doklad č. " + res.TrimEnd('*') + " byl importován s varováním!";
                    }
                    else
                        lbHlaska.Text = "Doklad č. " + res + " byl v pořádku importován";
                }
                lbHlaska.ForeColor = Color.Green;
                Refresh();

                if (conf.numberInterval > 0)
                    Thread.Sleep(conf.numberInterval * 1000);
                else
                {
                    // With numberInterval 0 no warning dialog was shown above, so the final dialog
                    // carries the warning instead.
                    if (res.EndsWith("*"))
                    {
                        FrmDialog fd = new FrmDialog(conf, "Dokončeno", "Doklad č. " + res.TrimEnd('*') + " byl importován s varováním!", 2);
                        fd.ShowDialog();
                        fd.Dispose();
                    }
                    else
                    {
                        FrmDialog fd = new FrmDialog(conf, "Dokončeno", "Doklad č. " + res + " byl v pořádku importován", 2);
                        fd.ShowDialog();
                        fd.Dispose();
                    }
                }
            }
            DialogResult = DialogResult.OK;
        }
        #endregion

        #endregion

        #region vlakno - automaticke odeslani dokladu

        /// <summary>
        /// If getSummary fails, Cancel is set but the rest still runs. Setting DialogResult during
        /// Load closes the form only after this handler returns.
        /// </summary>
        private void FrmSlipSummary_Load(object sender, EventArgs e)
        {
            if (!this.getSummary())
            {
                DialogResult=DialogResult.Cancel;
            }

            // The package-number panel is shown only for type 9.
            pnlBalik.Visible = conf.isIN(dokladType, "9");

            bool disAdvanced = conf.isIN(dokladType, "9,15");
            btnAdvanced.Visible = !disAdvanced;

            // The note form is created once, with the xn read at load; btnClear_Click later passes
            // the current xn through fillTable.
            frmNote = new FrmNote(conf, pc, xn, dokladType);
          
            defPayMethod = conf.getValueInt(xn, "UHRADA");
            defDokl = conf.getValueInt(xn, "TYPDOKL");
            // The server defaults are stored before any cbTypDokladu selection below, because
            // those selections fire handlers that read them.
            llPayMethod.Tag = conf.getValueInt(xn, "SPLATNOST");

            // Type 0 offers four variants: indices 0 to 3, the last two added here. The Contains
            // checks keep them from being added twice.
            if (dokladType == 0)
            {
                //nahraju do comboboxu velikosti - podle typu dokladu
                if (!cbTypDokladu.Items.Contains("ODD"))
                    cbTypDokladu.Items.Add("ODD");
                if (!cbTypDokladu.Items.Contains("Výdejka"))
                    cbTypDokladu.Items.Add("Výdejka");
                // Setting the index fires cbTypDokladu_SelectedIndexChanged, which already loads
                // the payment methods once.
                cbTypDokladu.SelectedIndex = defDokl;

                // Index 3 leaves the payment list untouched. For indices 1 and 2 the link text
                // appends the due days, for example a method with 14 days shows its name followed
                // by "(14)".
                if (cbTypDokladu.SelectedIndex != 3)
                {
                    loadPaymethods(cbTypDokladu.SelectedIndex);
                    //k orientacnimu cislu velikosti se nahraje patricny text
                    try
                    {
                        //jde o ko, na zaklade toho se urcuji pizlivy upravy
                        if (cbTypDokladu.SelectedIndex > 0 && cbTypDokladu.SelectedIndex < 3) //jde o typ faktura nebo trazakce
                            llPayMethod.Text = cbPayMethod.SelectedItem.ToString() + "(" + conf.getValueInt(xn, "SPLATNOST") + ")";
                        else
                            llPayMethod.Text = cbPayMethod.SelectedItem.ToString();
                    }
                    catch
                    {
                        //pokud nastala chyba, znamena to nejspise, ze databaze neobsahuje patricne data pro formu uhrady
                        llPayMethod.Text = "CHYBA! NEDEFINOVÁNO!";
                        // If no method could be selected, the ToString call throws, and the link
                        // is disabled so its click cannot reset to missing defaults.
                        llPayMethod.Enabled = false;
                    }
                }
                pnlProdej.Visible = true;

            }
            if (dokladType == 7)
            {
                if (!cbTypDokladu.Items.Contains("Výdejka"))
                    cbTypDokladu.Items.Add("Výdejka");

                //v nastaveni konfigurace se urci, ktera uroven pohledu se ma pouzit
                //1 = vzdy zobrazit VY => index 2
                if (conf.typVydej == 0)
                {
                    // Type 7 has no entry at index 2 of type 0's list, so server values above 2
                    // shift down by one: TYPDOKL 3 selects index 2, the last item added here.
                    int sel = defDokl;
                    if (sel > 2)
                        sel--;
                    cbTypDokladu.SelectedIndex = sel;
                }
                else
                    cbTypDokladu.SelectedIndex = 2;
                loadPaymethods(cbTypDokladu.SelectedIndex);
                if (cbPayMethod.SelectedItem != null)
                //k orientacnimu cislu velikosti se nahraje patricny text
                   if (cbTypDokladu.SelectedIndex > 0 && cbTypDokladu.SelectedIndex < 2) //jde o typ faktura
                        llPayMethod.Text = cbPayMethod.SelectedItem.ToString() + "(" + conf.getValueInt(xn, "SPLATNOST") + ")";
                    else
                        llPayMethod.Text = cbPayMethod.SelectedItem.ToString();

                //faktura => + panel s pokroky prenosu
                pnlProdej.Visible = true;
            }

            // Places the form at the configured screen corner rather than the default position.
            Location = conf.corner;

            if (conf.autoFinish)
            {
                System.Windows.Forms.Timer auto = new System.Windows.Forms.Timer();
                // A 20 ms one-shot timer lets the form finish showing before the countdown dialog
                // opens.
                auto.Interval = 20;
                auto.Tick += new EventHandler(tmrAuto_Tick);
                auto.Enabled = true;
            }
        }

        /// <summary>
        /// The timer disables itself first, so the countdown runs only once. On OK the finish runs
        /// without dialogs; otherwise bypassDialog is cleared and the user continues manually.
        /// </summary>
        private void tmrAuto_Tick(object sender, EventArgs e)
        {
            ((System.Windows.Forms.Timer)sender).Enabled = false;

            FrmDialog fdb = new FrmDialog(conf, "Automatické odeslání dokladu", "Odeslání můžete přerušit tlačítkem níže", 3, conf.autoFinishInterval);
            if (fdb.ShowDialog() == DialogResult.OK)
            {
                fdb.Dispose();
                bypassDialog = true;
                btnFinish_Click(null, null);
                return;
            }

            fdb.Dispose();
            bypassDialog = false;
        }

        #endregion

        /// <summary>
        /// Enter, or a scanner suffix sending it, appends one comma separator at most. The caret
        /// moves to the end so the next scan is appended after the separator.
        /// </summary>
        private void tbBalik_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (!tbBalik.Text.EndsWith(","))
                    tbBalik.Text = tbBalik.Text + ",";
                tbBalik.SelectionStart = tbBalik.Text.Length;
            }
        }

        /// <summary>
        /// The footer link shows a dialog built from the configured version and server values.
        /// </summary>
        private void label2_Click(object sender, EventArgs e)
        {
            FrmDialog fd = new FrmDialog(conf, conf.version, conf.server);
            fd.ShowDialog();
            fd.Dispose();
        }

        /// <summary>
        /// A key whose Keys name equals conf.altEnter is handled as Enter.
        /// </summary>
        private void tbBalik_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == conf.altEnter)
                tbBalik_KeyPress(sender, new KeyPressEventArgs('\r'));
        }
    }
}
