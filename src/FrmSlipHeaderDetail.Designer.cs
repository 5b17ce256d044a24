namespace WelviVio
{
    partial class FrmSlipHeaderDetail
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnKeyb;
        internal System.Windows.Forms.CheckBox chbCentre;
        internal System.Windows.Forms.ComboBox cbCentre;
        private System.Windows.Forms.LinkLabel label2;
        private System.Windows.Forms.Label lbCaption;

        private Configuration conf;
        private phCommSync pc;
        private FrmSlipHeader parent;
        private System.Windows.Forms.Button btnFinish;
        internal System.Windows.Forms.ComboBox cbActivity;
        internal System.Windows.Forms.CheckBox chbActivity;

        internal System.Windows.Forms.CheckBox cbText;
        private System.Windows.Forms.TextBox tbText;
        private System.Windows.Forms.TextBox tbKurz;
        private System.Windows.Forms.Label lbDomaci;
        private System.Windows.Forms.LinkLabel llKurz;
        private System.Windows.Forms.Label lbCM;
        internal System.Windows.Forms.ComboBox cboForeign;
        internal System.Windows.Forms.CheckBox cbForeign;
        private System.Windows.Forms.CheckBox cbNoVAT;
        private System.Windows.Forms.Panel pnlFin;
        public string text = "";
        private System.Collections.Generic.Dictionary<string, double> ratios;
        private System.Windows.Forms.TextBox tbOrdNumber;
        private System.Windows.Forms.Label lbOrdNumCapt;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBack = new System.Windows.Forms.Button();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.chbCentre = new System.Windows.Forms.CheckBox();
            this.cbCentre = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.btnFinish = new System.Windows.Forms.Button();
            this.cbActivity = new System.Windows.Forms.ComboBox();
            this.chbActivity = new System.Windows.Forms.CheckBox();
            this.cbText = new System.Windows.Forms.CheckBox();
            this.tbText = new System.Windows.Forms.TextBox();
            this.tbKurz = new System.Windows.Forms.TextBox();
            this.lbDomaci = new System.Windows.Forms.Label();
            this.llKurz = new System.Windows.Forms.LinkLabel();
            this.lbCM = new System.Windows.Forms.Label();
            this.cboForeign = new System.Windows.Forms.ComboBox();
            this.cbForeign = new System.Windows.Forms.CheckBox();
            this.cbNoVAT = new System.Windows.Forms.CheckBox();
            this.pnlFin = new System.Windows.Forms.Panel();
            this.tbOrdNumber = new System.Windows.Forms.TextBox();
            this.lbOrdNumCapt = new System.Windows.Forms.Label();
            this.pnlFin.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 26;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnKeyb.Location = new System.Drawing.Point(202, 261);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 30);
            this.btnKeyb.TabIndex = 53;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click);
            // 
            // chbCentre
            // 
            this.chbCentre.Location = new System.Drawing.Point(3, 32);
            this.chbCentre.Name = "chbCentre";
            this.chbCentre.Size = new System.Drawing.Size(93, 20);
            this.chbCentre.TabIndex = 56;
            this.chbCentre.Text = "středisko";
            this.chbCentre.CheckStateChanged += new System.EventHandler(this.chbCentre_CheckStateChanged);
            // 
            // cbCentre
            // 
            this.cbCentre.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCentre.Enabled = false;
            this.cbCentre.Location = new System.Drawing.Point(102, 29);
            this.cbCentre.Name = "cbCentre";
            this.cbCentre.Size = new System.Drawing.Size(133, 23);
            this.cbCentre.TabIndex = 57;
            this.cbCentre.LostFocus += new System.EventHandler(this.cb_LostFocus);
            this.cbCentre.GotFocus += new System.EventHandler(this.cb_GotFocus);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(0, 303);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(240, 17);
            this.label2.TabIndex = 84;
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
            this.lbCaption.Text = "Další možnosti";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnFinish
            // 
            this.btnFinish.BackColor = System.Drawing.Color.LightGreen;
            this.btnFinish.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnFinish.Location = new System.Drawing.Point(125, 261);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(71, 30);
            this.btnFinish.TabIndex = 64;
            this.btnFinish.Text = "Uložit";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click_1);
            // 
            // cbActivity
            // 
            this.cbActivity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbActivity.Enabled = false;
            this.cbActivity.Location = new System.Drawing.Point(102, 58);
            this.cbActivity.Name = "cbActivity";
            this.cbActivity.Size = new System.Drawing.Size(133, 23);
            this.cbActivity.TabIndex = 66;
            this.cbActivity.LostFocus += new System.EventHandler(this.cb_LostFocus);
            this.cbActivity.GotFocus += new System.EventHandler(this.cb_GotFocus);
            // 
            // chbActivity
            // 
            this.chbActivity.Location = new System.Drawing.Point(3, 61);
            this.chbActivity.Name = "chbActivity";
            this.chbActivity.Size = new System.Drawing.Size(93, 20);
            this.chbActivity.TabIndex = 65;
            this.chbActivity.Text = "činnost";
            this.chbActivity.CheckStateChanged += new System.EventHandler(this.chbActivity_CheckStateChanged);
            // 
            // cbText
            // 
            this.cbText.Location = new System.Drawing.Point(3, 90);
            this.cbText.Name = "cbText";
            this.cbText.Size = new System.Drawing.Size(141, 20);
            this.cbText.TabIndex = 86;
            this.cbText.Text = "text dokladu";
            this.cbText.CheckStateChanged += new System.EventHandler(this.cbText_CheckStateChanged);
            // 
            // tbText
            // 
            this.tbText.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbText.Location = new System.Drawing.Point(26, 116);
            this.tbText.MaxLength = 48;
            this.tbText.Multiline = true;
            this.tbText.Name = "tbText";
            this.tbText.Size = new System.Drawing.Size(209, 36);
            this.tbText.TabIndex = 87;
            this.tbText.GotFocus += new System.EventHandler(this.tbText_GotFocus);
            this.tbText.LostFocus += new System.EventHandler(this.tbText_LostFocus);
            // 
            // tbKurz
            // 
            this.tbKurz.Enabled = false;
            this.tbKurz.Location = new System.Drawing.Point(134, 26);
            this.tbKurz.Name = "tbKurz";
            this.tbKurz.Size = new System.Drawing.Size(62, 23);
            this.tbKurz.TabIndex = 99;
            this.tbKurz.Visible = false;
            this.tbKurz.TextChanged += new System.EventHandler(this.tbKurz_TextChanged_1);
            this.tbKurz.GotFocus += new System.EventHandler(this.tbKurz_GotFocus);
            this.tbKurz.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbKurz_KeyDown);
            this.tbKurz.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbKurz_KeyPress_1);
            // 
            // lbDomaci
            // 
            this.lbDomaci.Enabled = false;
            this.lbDomaci.Location = new System.Drawing.Point(198, 28);
            this.lbDomaci.Name = "lbDomaci";
            this.lbDomaci.Size = new System.Drawing.Size(35, 20);
            this.lbDomaci.Text = "CZK";
            // 
            // llKurz
            // 
            this.llKurz.Enabled = false;
            this.llKurz.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
            this.llKurz.Location = new System.Drawing.Point(134, 26);
            this.llKurz.Name = "llKurz";
            this.llKurz.Size = new System.Drawing.Size(58, 20);
            this.llKurz.TabIndex = 98;
            this.llKurz.Text = "25,365";
            this.llKurz.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.llKurz.Click += new System.EventHandler(this.llKurz_Click_1);
            // 
            // lbCM
            // 
            this.lbCM.Enabled = false;
            this.lbCM.Location = new System.Drawing.Point(64, 28);
            this.lbCM.Name = "lbCM";
            this.lbCM.Size = new System.Drawing.Size(64, 20);
            this.lbCM.Text = "1 EUR =";
            this.lbCM.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cboForeign
            // 
            this.cboForeign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboForeign.Enabled = false;
            this.cboForeign.Location = new System.Drawing.Point(149, 2);
            this.cboForeign.Name = "cboForeign";
            this.cboForeign.Size = new System.Drawing.Size(86, 23);
            this.cboForeign.TabIndex = 97;
            this.cboForeign.TextChanged += new System.EventHandler(this.cboForeign_TextChanged_1);
            this.cboForeign.SelectedIndexChanged += new System.EventHandler(this.cboForeign_TextChanged_1);
            // 
            // cbForeign
            // 
            this.cbForeign.Location = new System.Drawing.Point(3, 5);
            this.cbForeign.Name = "cbForeign";
            this.cbForeign.Size = new System.Drawing.Size(145, 20);
            this.cbForeign.TabIndex = 96;
            this.cbForeign.Text = "doklad v cizí měně";
            this.cbForeign.CheckStateChanged += new System.EventHandler(this.cbForeign_CheckStateChanged);
            // 
            // cbNoVAT
            // 
            this.cbNoVAT.Location = new System.Drawing.Point(3, 51);
            this.cbNoVAT.Name = "cbNoVAT";
            this.cbNoVAT.Size = new System.Drawing.Size(230, 20);
            this.cbNoVAT.TabIndex = 102;
            this.cbNoVAT.Text = "vkládat položky s 0% DPH";
            // 
            // pnlFin
            // 
            this.pnlFin.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlFin.Controls.Add(this.cboForeign);
            this.pnlFin.Controls.Add(this.cbNoVAT);
            this.pnlFin.Controls.Add(this.cbForeign);
            this.pnlFin.Controls.Add(this.tbKurz);
            this.pnlFin.Controls.Add(this.lbCM);
            this.pnlFin.Controls.Add(this.lbDomaci);
            this.pnlFin.Controls.Add(this.llKurz);
            this.pnlFin.Location = new System.Drawing.Point(0, 158);
            this.pnlFin.Name = "pnlFin";
            this.pnlFin.Size = new System.Drawing.Size(240, 72);
            // 
            // tbOrdNumber
            // 
            this.tbOrdNumber.Location = new System.Drawing.Point(111, 233);
            this.tbOrdNumber.MaxLength = 32;
            this.tbOrdNumber.Name = "tbOrdNumber";
            this.tbOrdNumber.Size = new System.Drawing.Size(122, 23);
            this.tbOrdNumber.TabIndex = 106;
            this.tbOrdNumber.Visible = false;
            // 
            // lbOrdNumCapt
            // 
            this.lbOrdNumCapt.Location = new System.Drawing.Point(4, 236);
            this.lbOrdNumCapt.Name = "lbOrdNumCapt";
            this.lbOrdNumCapt.Size = new System.Drawing.Size(106, 20);
            this.lbOrdNumCapt.Text = "Číslo objednávky";
            // 
            // FrmSlipHeaderDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.tbOrdNumber);
            this.Controls.Add(this.lbOrdNumCapt);
            this.Controls.Add(this.pnlFin);
            this.Controls.Add(this.tbText);
            this.Controls.Add(this.cbText);
            this.Controls.Add(this.cbActivity);
            this.Controls.Add(this.chbActivity);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.cbCentre);
            this.Controls.Add(this.chbCentre);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.btnBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSlipHeaderDetail";
            this.Text = "Poznámka";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmSlipHeaderDetail_Load);
            this.pnlFin.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
