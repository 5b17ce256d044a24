namespace WelviVio
{
    partial class FrmSettings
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
            this.btnSave = new System.Windows.Forms.Button();
            this.btnStorno = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.cbTest = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbIP = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbPort = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tbPass1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbPass2 = new System.Windows.Forms.TextBox();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.LinkLabel();
            this.label9 = new System.Windows.Forms.Label();
            this.btnKomunikace = new System.Windows.Forms.Button();
            this.btnHeslo = new System.Windows.Forms.Button();
            this.pnlKomunikace = new System.Windows.Forms.Panel();
            this.cbTisk = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.pnlXT = new System.Windows.Forms.Panel();
            this.tbMAC = new System.Windows.Forms.TextBox();
            this.lbMAC = new System.Windows.Forms.Label();
            this.pnlHTML = new System.Windows.Forms.Panel();
            this.btnBrowseHTML = new System.Windows.Forms.Button();
            this.tbHTMLoutput = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlDalsi = new System.Windows.Forms.Panel();
            this.tbScalePort = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cbScaleType = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbUseScale = new System.Windows.Forms.CheckBox();
            this.btnServer2 = new System.Windows.Forms.Button();
            this.pnlServer2 = new System.Windows.Forms.Panel();
            this.tbNazev = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbNazev3 = new System.Windows.Forms.TextBox();
            this.cbCommAlt3 = new System.Windows.Forms.CheckBox();
            this.tbPort3 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbIP3 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbNazev2 = new System.Windows.Forms.TextBox();
            this.cbCommAlt = new System.Windows.Forms.CheckBox();
            this.tbPort2 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tbIP2 = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.pnlOffline = new System.Windows.Forms.Panel();
            this.btnDokladyFile = new System.Windows.Forms.Button();
            this.tbDokladyFile = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.btnDataFile = new System.Windows.Forms.Button();
            this.tbStaticFile = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.btnOff = new System.Windows.Forms.Button();
            this.pnlKomunikace.SuspendLayout();
            this.pnlXT.SuspendLayout();
            this.pnlHTML.SuspendLayout();
            this.pnlDalsi.SuspendLayout();
            this.pnlServer2.SuspendLayout();
            this.pnlOffline.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.LightGreen;
            this.btnSave.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnSave.Location = new System.Drawing.Point(97, 261);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(99, 30);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "Uložit";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click_1);
            // 
            // btnStorno
            // 
            this.btnStorno.BackColor = System.Drawing.Color.LightCoral;
            this.btnStorno.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnStorno.Location = new System.Drawing.Point(3, 261);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new System.Drawing.Size(63, 30);
            this.btnStorno.TabIndex = 11;
            this.btnStorno.Text = "< Zpět";
            this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(1, 57);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(232, 16);
            this.label5.Text = "pouze pro GSM připojení, nefunkční na Windows CE";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cbTest
            // 
            this.cbTest.Location = new System.Drawing.Point(5, 37);
            this.cbTest.Name = "cbTest";
            this.cbTest.Size = new System.Drawing.Size(220, 20);
            this.cbTest.TabIndex = 66;
            this.cbTest.Text = "Připojit k internetu při spuštění";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 20);
            this.label1.Text = "IP:";
            // 
            // tbIP
            // 
            this.tbIP.Location = new System.Drawing.Point(28, 6);
            this.tbIP.Name = "tbIP";
            this.tbIP.Size = new System.Drawing.Size(109, 23);
            this.tbIP.TabIndex = 1;
            this.tbIP.GotFocus += new System.EventHandler(this.input_GotFocus);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(143, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 20);
            this.label2.Text = "Port:";
            // 
            // tbPort
            // 
            this.tbPort.Location = new System.Drawing.Point(180, 6);
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new System.Drawing.Size(45, 23);
            this.tbPort.TabIndex = 3;
            this.tbPort.GotFocus += new System.EventHandler(this.input_GotFocus);
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label10.Location = new System.Drawing.Point(1, 127);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(206, 20);
            this.label10.Text = "Změna hesla sys. nastavení";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(88, 180);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(61, 20);
            this.label8.Text = "podruhé:";
            // 
            // tbPass1
            // 
            this.tbPass1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbPass1.Location = new System.Drawing.Point(155, 150);
            this.tbPass1.Name = "tbPass1";
            this.tbPass1.PasswordChar = '*';
            this.tbPass1.Size = new System.Drawing.Size(70, 21);
            this.tbPass1.TabIndex = 64;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(71, 153);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 20);
            this.label3.Text = "Nové heslo:";
            // 
            // tbPass2
            // 
            this.tbPass2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbPass2.Location = new System.Drawing.Point(155, 177);
            this.tbPass2.Name = "tbPass2";
            this.tbPass2.PasswordChar = '*';
            this.tbPass2.Size = new System.Drawing.Size(70, 21);
            this.tbPass2.TabIndex = 65;
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnKeyb.Location = new System.Drawing.Point(202, 261);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 30);
            this.btnKeyb.TabIndex = 38;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click_1);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Black;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(0, 303);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(240, 17);
            this.label4.TabIndex = 45;
            this.label4.Text = "plusMobile - RalleZa s.r.o. (c) 2007-2017";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label4.Click += new System.EventHandler(this.label4_Click);
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Black;
            this.label9.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(0, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(210, 20);
            this.label9.Text = "Konfigurace systému";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnKomunikace
            // 
            this.btnKomunikace.BackColor = System.Drawing.Color.LightGray;
            this.btnKomunikace.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKomunikace.Location = new System.Drawing.Point(3, 24);
            this.btnKomunikace.Name = "btnKomunikace";
            this.btnKomunikace.Size = new System.Drawing.Size(63, 20);
            this.btnKomunikace.TabIndex = 43;
            this.btnKomunikace.Text = "Komun.";
            this.btnKomunikace.Click += new System.EventHandler(this.btnKomunikace_Click);
            // 
            // btnHeslo
            // 
            this.btnHeslo.BackColor = System.Drawing.Color.LightGray;
            this.btnHeslo.Location = new System.Drawing.Point(73, 24);
            this.btnHeslo.Name = "btnHeslo";
            this.btnHeslo.Size = new System.Drawing.Size(50, 20);
            this.btnHeslo.TabIndex = 44;
            this.btnHeslo.Text = "Heslo";
            this.btnHeslo.Click += new System.EventHandler(this.btnHeslo_Click);
            // 
            // pnlKomunikace
            // 
            this.pnlKomunikace.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlKomunikace.Controls.Add(this.cbTisk);
            this.pnlKomunikace.Controls.Add(this.label20);
            this.pnlKomunikace.Controls.Add(this.label5);
            this.pnlKomunikace.Controls.Add(this.cbTest);
            this.pnlKomunikace.Controls.Add(this.tbPort);
            this.pnlKomunikace.Controls.Add(this.label2);
            this.pnlKomunikace.Controls.Add(this.tbIP);
            this.pnlKomunikace.Controls.Add(this.label1);
            this.pnlKomunikace.Controls.Add(this.pnlXT);
            this.pnlKomunikace.Controls.Add(this.pnlHTML);
            this.pnlKomunikace.Location = new System.Drawing.Point(2, 52);
            this.pnlKomunikace.Name = "pnlKomunikace";
            this.pnlKomunikace.Size = new System.Drawing.Size(236, 204);
            // 
            // cbTisk
            // 
            this.cbTisk.Items.Add("Nepoužívat");
            this.cbTisk.Items.Add("MP300 (BT)");
            this.cbTisk.Items.Add("XT4131A (BT)");
            this.cbTisk.Items.Add("Uložit HTML soubor");
            this.cbTisk.Items.Add("PTP-3 (BT) graf.");
            this.cbTisk.Items.Add("SmartPrinter Fiskální (BT)");
            this.cbTisk.Items.Add("A4 tiskárna (HP PCL)");
            this.cbTisk.Items.Add("A4 tiskárna (Epson LX)");
            this.cbTisk.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTisk.Location = new System.Drawing.Point(83, 73);
            this.cbTisk.Name = "cbTisk";
            this.cbTisk.Size = new System.Drawing.Size(150, 23);
            this.cbTisk.TabIndex = 63;
            this.cbTisk.SelectedIndexChanged += new System.EventHandler(this.cbTisk_SelectedIndexChanged);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(2, 76);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(81, 20);
            this.label20.Text = "Mobilní tisk:";
            // 
            // pnlXT
            // 
            this.pnlXT.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlXT.Controls.Add(this.tbMAC);
            this.pnlXT.Controls.Add(this.lbMAC);
            this.pnlXT.Location = new System.Drawing.Point(0, 113);
            this.pnlXT.Name = "pnlXT";
            this.pnlXT.Size = new System.Drawing.Size(236, 50);
            // 
            // tbMAC
            // 
            this.tbMAC.Location = new System.Drawing.Point(95, 8);
            this.tbMAC.Name = "tbMAC";
            this.tbMAC.Size = new System.Drawing.Size(137, 23);
            this.tbMAC.TabIndex = 73;
            // 
            // lbMAC
            // 
            this.lbMAC.Location = new System.Drawing.Point(5, 10);
            this.lbMAC.Name = "lbMAC";
            this.lbMAC.Size = new System.Drawing.Size(90, 20);
            this.lbMAC.Text = "MAC adresa:";
            // 
            // pnlHTML
            // 
            this.pnlHTML.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlHTML.Controls.Add(this.btnBrowseHTML);
            this.pnlHTML.Controls.Add(this.tbHTMLoutput);
            this.pnlHTML.Controls.Add(this.label16);
            this.pnlHTML.Location = new System.Drawing.Point(0, 113);
            this.pnlHTML.Name = "pnlHTML";
            this.pnlHTML.Size = new System.Drawing.Size(236, 50);
            this.pnlHTML.Visible = false;
            // 
            // btnBrowseHTML
            // 
            this.btnBrowseHTML.BackColor = System.Drawing.Color.LightGray;
            this.btnBrowseHTML.Location = new System.Drawing.Point(209, 24);
            this.btnBrowseHTML.Name = "btnBrowseHTML";
            this.btnBrowseHTML.Size = new System.Drawing.Size(20, 23);
            this.btnBrowseHTML.TabIndex = 7;
            this.btnBrowseHTML.Text = "...";
            this.btnBrowseHTML.Visible = false;
            // 
            // tbHTMLoutput
            // 
            this.tbHTMLoutput.Location = new System.Drawing.Point(29, 24);
            this.tbHTMLoutput.Name = "tbHTMLoutput";
            this.tbHTMLoutput.Size = new System.Drawing.Size(177, 23);
            this.tbHTMLoutput.TabIndex = 6;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(5, 4);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(115, 20);
            this.label16.Text = "Výstupní složka:";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Black;
            this.panel2.Location = new System.Drawing.Point(2, 49);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(236, 1);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(2, 258);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(236, 1);
            // 
            // pnlDalsi
            // 
            this.pnlDalsi.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlDalsi.Controls.Add(this.tbScalePort);
            this.pnlDalsi.Controls.Add(this.label11);
            this.pnlDalsi.Controls.Add(this.cbScaleType);
            this.pnlDalsi.Controls.Add(this.label6);
            this.pnlDalsi.Controls.Add(this.cbUseScale);
            this.pnlDalsi.Controls.Add(this.label8);
            this.pnlDalsi.Controls.Add(this.label10);
            this.pnlDalsi.Controls.Add(this.tbPass2);
            this.pnlDalsi.Controls.Add(this.tbPass1);
            this.pnlDalsi.Controls.Add(this.label3);
            this.pnlDalsi.Location = new System.Drawing.Point(2, 52);
            this.pnlDalsi.Name = "pnlDalsi";
            this.pnlDalsi.Size = new System.Drawing.Size(236, 204);
            this.pnlDalsi.Visible = false;
            // 
            // tbScalePort
            // 
            this.tbScalePort.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tbScalePort.Location = new System.Drawing.Point(95, 77);
            this.tbScalePort.Name = "tbScalePort";
            this.tbScalePort.Size = new System.Drawing.Size(131, 21);
            this.tbScalePort.TabIndex = 72;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(5, 78);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(90, 20);
            this.label11.Text = "Port/IP váhy:";
            // 
            // cbScaleType
            // 
            this.cbScaleType.Items.Add("WIFIT – ETH MODULES");
            this.cbScaleType.Items.Add("CAS seriová");
            this.cbScaleType.Items.Add("T-scale seriová");
            this.cbScaleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbScaleType.Location = new System.Drawing.Point(71, 38);
            this.cbScaleType.Name = "cbScaleType";
            this.cbScaleType.Size = new System.Drawing.Size(155, 23);
            this.cbScaleType.TabIndex = 69;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(5, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(68, 20);
            this.label6.Text = "Typ váhy:";
            // 
            // cbUseScale
            // 
            this.cbUseScale.Location = new System.Drawing.Point(6, 9);
            this.cbUseScale.Name = "cbUseScale";
            this.cbUseScale.Size = new System.Drawing.Size(198, 20);
            this.cbUseScale.TabIndex = 67;
            this.cbUseScale.Text = "používat připojenou váhu";
            // 
            // btnServer2
            // 
            this.btnServer2.BackColor = System.Drawing.Color.LightGray;
            this.btnServer2.Location = new System.Drawing.Point(169, 24);
            this.btnServer2.Name = "btnServer2";
            this.btnServer2.Size = new System.Drawing.Size(68, 20);
            this.btnServer2.TabIndex = 48;
            this.btnServer2.Text = "2. server";
            this.btnServer2.Click += new System.EventHandler(this.btnServer2_Click);
            // 
            // pnlServer2
            // 
            this.pnlServer2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlServer2.Controls.Add(this.tbNazev);
            this.pnlServer2.Controls.Add(this.label14);
            this.pnlServer2.Controls.Add(this.tbNazev3);
            this.pnlServer2.Controls.Add(this.cbCommAlt3);
            this.pnlServer2.Controls.Add(this.tbPort3);
            this.pnlServer2.Controls.Add(this.label12);
            this.pnlServer2.Controls.Add(this.tbIP3);
            this.pnlServer2.Controls.Add(this.label13);
            this.pnlServer2.Controls.Add(this.tbNazev2);
            this.pnlServer2.Controls.Add(this.cbCommAlt);
            this.pnlServer2.Controls.Add(this.tbPort2);
            this.pnlServer2.Controls.Add(this.label15);
            this.pnlServer2.Controls.Add(this.tbIP2);
            this.pnlServer2.Controls.Add(this.label19);
            this.pnlServer2.Location = new System.Drawing.Point(2, 52);
            this.pnlServer2.Name = "pnlServer2";
            this.pnlServer2.Size = new System.Drawing.Size(236, 204);
            this.pnlServer2.Visible = false;
            // 
            // tbNazev
            // 
            this.tbNazev.Location = new System.Drawing.Point(143, 114);
            this.tbNazev.Name = "tbNazev";
            this.tbNazev.Size = new System.Drawing.Size(89, 23);
            this.tbNazev.TabIndex = 85;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 117);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(133, 20);
            this.label14.Text = "Název hl. serveru:";
            // 
            // tbNazev3
            // 
            this.tbNazev3.Location = new System.Drawing.Point(143, 58);
            this.tbNazev3.Name = "tbNazev3";
            this.tbNazev3.Size = new System.Drawing.Size(89, 23);
            this.tbNazev3.TabIndex = 81;
            // 
            // cbCommAlt3
            // 
            this.cbCommAlt3.Location = new System.Drawing.Point(8, 61);
            this.cbCommAlt3.Name = "cbCommAlt3";
            this.cbCommAlt3.Size = new System.Drawing.Size(133, 20);
            this.cbCommAlt3.TabIndex = 80;
            this.cbCommAlt3.Text = "3. server, název:";
            // 
            // tbPort3
            // 
            this.tbPort3.Location = new System.Drawing.Point(194, 84);
            this.tbPort3.Name = "tbPort3";
            this.tbPort3.Size = new System.Drawing.Size(38, 23);
            this.tbPort3.TabIndex = 79;
            this.tbPort3.Text = "3708";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(157, 87);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(35, 20);
            this.label12.Text = "port:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbIP3
            // 
            this.tbIP3.Location = new System.Drawing.Point(42, 84);
            this.tbIP3.Name = "tbIP3";
            this.tbIP3.Size = new System.Drawing.Size(109, 23);
            this.tbIP3.TabIndex = 78;
            this.tbIP3.Text = "256.256.256.256";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(5, 87);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(31, 20);
            this.label13.Text = "IP:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbNazev2
            // 
            this.tbNazev2.Location = new System.Drawing.Point(143, 3);
            this.tbNazev2.Name = "tbNazev2";
            this.tbNazev2.Size = new System.Drawing.Size(89, 23);
            this.tbNazev2.TabIndex = 75;
            // 
            // cbCommAlt
            // 
            this.cbCommAlt.Location = new System.Drawing.Point(8, 6);
            this.cbCommAlt.Name = "cbCommAlt";
            this.cbCommAlt.Size = new System.Drawing.Size(141, 20);
            this.cbCommAlt.TabIndex = 71;
            this.cbCommAlt.Text = "2. server, název:";
            // 
            // tbPort2
            // 
            this.tbPort2.Location = new System.Drawing.Point(194, 29);
            this.tbPort2.Name = "tbPort2";
            this.tbPort2.Size = new System.Drawing.Size(38, 23);
            this.tbPort2.TabIndex = 3;
            this.tbPort2.Text = "3708";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(157, 32);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(35, 20);
            this.label15.Text = "port:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbIP2
            // 
            this.tbIP2.Location = new System.Drawing.Point(42, 29);
            this.tbIP2.Name = "tbIP2";
            this.tbIP2.Size = new System.Drawing.Size(109, 23);
            this.tbIP2.TabIndex = 1;
            this.tbIP2.Text = "256.256.256.256";
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(5, 32);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(31, 20);
            this.label19.Text = "IP:";
            this.label19.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pnlOffline
            // 
            this.pnlOffline.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlOffline.Controls.Add(this.btnDokladyFile);
            this.pnlOffline.Controls.Add(this.tbDokladyFile);
            this.pnlOffline.Controls.Add(this.label7);
            this.pnlOffline.Controls.Add(this.btnDataFile);
            this.pnlOffline.Controls.Add(this.tbStaticFile);
            this.pnlOffline.Controls.Add(this.label21);
            this.pnlOffline.Location = new System.Drawing.Point(2, 52);
            this.pnlOffline.Name = "pnlOffline";
            this.pnlOffline.Size = new System.Drawing.Size(236, 204);
            this.pnlOffline.Visible = false;
            // 
            // btnDokladyFile
            // 
            this.btnDokladyFile.BackColor = System.Drawing.Color.LightGray;
            this.btnDokladyFile.Location = new System.Drawing.Point(210, 101);
            this.btnDokladyFile.Name = "btnDokladyFile";
            this.btnDokladyFile.Size = new System.Drawing.Size(20, 23);
            this.btnDokladyFile.TabIndex = 7;
            this.btnDokladyFile.Text = "...";
            this.btnDokladyFile.Click += new System.EventHandler(this.btnDokladyFile_Click);
            // 
            // tbDokladyFile
            // 
            this.tbDokladyFile.Location = new System.Drawing.Point(30, 101);
            this.tbDokladyFile.Name = "tbDokladyFile";
            this.tbDokladyFile.Size = new System.Drawing.Size(177, 23);
            this.tbDokladyFile.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(6, 81);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(198, 20);
            this.label7.Text = "Cesta k databázi s doklady:";
            // 
            // btnDataFile
            // 
            this.btnDataFile.BackColor = System.Drawing.Color.LightGray;
            this.btnDataFile.Location = new System.Drawing.Point(210, 52);
            this.btnDataFile.Name = "btnDataFile";
            this.btnDataFile.Size = new System.Drawing.Size(20, 23);
            this.btnDataFile.TabIndex = 3;
            this.btnDataFile.Text = "...";
            this.btnDataFile.Click += new System.EventHandler(this.btnDataFile_Click);
            // 
            // tbStaticFile
            // 
            this.tbStaticFile.Location = new System.Drawing.Point(30, 52);
            this.tbStaticFile.Name = "tbStaticFile";
            this.tbStaticFile.Size = new System.Drawing.Size(177, 23);
            this.tbStaticFile.TabIndex = 2;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(6, 32);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(198, 20);
            this.label21.Text = "Cesta k databázi s číselníky:";
            // 
            // btnOff
            // 
            this.btnOff.BackColor = System.Drawing.Color.LightGray;
            this.btnOff.Location = new System.Drawing.Point(128, 24);
            this.btnOff.Name = "btnOff";
            this.btnOff.Size = new System.Drawing.Size(35, 20);
            this.btnOff.TabIndex = 56;
            this.btnOff.Text = "OFF";
            this.btnOff.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // FrmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btnOff);
            this.Controls.Add(this.btnServer2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnlKomunikace);
            this.Controls.Add(this.btnHeslo);
            this.Controls.Add(this.btnKomunikace);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.btnStorno);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.pnlServer2);
            this.Controls.Add(this.pnlDalsi);
            this.Controls.Add(this.pnlOffline);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSettings";
            this.Text = "Konfigurace";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmSettings_Load);
            this.pnlKomunikace.ResumeLayout(false);
            this.pnlXT.ResumeLayout(false);
            this.pnlHTML.ResumeLayout(false);
            this.pnlDalsi.ResumeLayout(false);
            this.pnlServer2.ResumeLayout(false);
            this.pnlOffline.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnStorno;
        private System.Windows.Forms.Button btnKeyb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbIP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbPort;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox cbTest;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbPass1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbPass2;
        private System.Windows.Forms.LinkLabel label4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnKomunikace;
        private System.Windows.Forms.Button btnHeslo;
        private System.Windows.Forms.Panel pnlKomunikace;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlDalsi;
        private System.Windows.Forms.Button btnServer2;
        private System.Windows.Forms.Panel pnlServer2;
        private System.Windows.Forms.TextBox tbPort2;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox tbIP2;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.CheckBox cbCommAlt;
        private System.Windows.Forms.TextBox tbMAC;
        private System.Windows.Forms.Label lbMAC;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Panel pnlOffline;
        private System.Windows.Forms.Button btnDataFile;
        private System.Windows.Forms.TextBox tbStaticFile;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button btnOff;
        private System.Windows.Forms.ComboBox cbTisk;
        private System.Windows.Forms.Panel pnlXT;
        private System.Windows.Forms.Panel pnlHTML;
        private System.Windows.Forms.Button btnBrowseHTML;
        private System.Windows.Forms.TextBox tbHTMLoutput;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox tbScalePort;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cbScaleType;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox cbUseScale;
        private System.Windows.Forms.TextBox tbNazev2;
        private System.Windows.Forms.TextBox tbNazev3;
        private System.Windows.Forms.CheckBox cbCommAlt3;
        private System.Windows.Forms.TextBox tbPort3;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox tbIP3;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tbNazev;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button btnDokladyFile;
        private System.Windows.Forms.TextBox tbDokladyFile;
        private System.Windows.Forms.Label label7;
    }
}
