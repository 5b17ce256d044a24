namespace WelviVio
{
    partial class FrmKontrola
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlList = new System.Windows.Forms.Panel();
            this.tbList = new System.Windows.Forms.TrackBar();
            this.cbGroup = new System.Windows.Forms.CheckBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnKontrolaVice = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbSearch
            // 
            this.tbSearch.BackColor = System.Drawing.Color.LightGreen;
            this.tbSearch.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.tbSearch.Location = new System.Drawing.Point(4, 22);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(192, 26);
            this.tbSearch.TabIndex = 6;
            this.tbSearch.GotFocus += new System.EventHandler(this.tbSearch_GotFocus);
            this.tbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSearch_KeyDown);
            this.tbSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSearch_KeyPress);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 19;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click_1);
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnKeyb.Location = new System.Drawing.Point(202, 261);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 30);
            this.btnKeyb.TabIndex = 37;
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
            this.label4.TabIndex = 43;
            this.label4.Text = "plusMobile - Sample Software s.r.o. (c) 2007-2017";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label4.Click += new System.EventHandler(this.label4_Click);
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(210, 20);
            this.lbCaption.Text = "Kontrola více dokladů";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Black;
            this.panel3.Location = new System.Drawing.Point(2, 52);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(236, 1);
            // 
            // pnlList
            // 
            this.pnlList.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlList.Location = new System.Drawing.Point(2, 57);
            this.pnlList.Name = "pnlList";
            this.pnlList.Size = new System.Drawing.Size(213, 170);
            // 
            // tbList
            // 
            this.tbList.Location = new System.Drawing.Point(215, 57);
            this.tbList.Name = "tbList";
            this.tbList.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbList.Size = new System.Drawing.Size(25, 170);
            this.tbList.TabIndex = 39;
            this.tbList.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbList.Visible = false;
            this.tbList.ValueChanged += new System.EventHandler(this.tbList_ValueChanged);
            // 
            // cbGroup
            // 
            this.cbGroup.Location = new System.Drawing.Point(147, 241);
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.Size = new System.Drawing.Size(90, 20);
            this.cbGroup.TabIndex = 170;
            this.cbGroup.Text = "sdružovat";
            this.cbGroup.CheckStateChanged += new System.EventHandler(this.cbGroup_CheckStateChanged);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.LightGreen;
            this.btnNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnNext.Location = new System.Drawing.Point(125, 261);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(71, 30);
            this.btnNext.TabIndex = 168;
            this.btnNext.Text = "Další >";
            this.btnNext.Visible = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnKontrolaVice
            // 
            this.btnKontrolaVice.BackColor = System.Drawing.Color.LightGray;
            this.btnKontrolaVice.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnKontrolaVice.Location = new System.Drawing.Point(201, 22);
            this.btnKontrolaVice.Name = "btnKontrolaVice";
            this.btnKontrolaVice.Size = new System.Drawing.Size(34, 26);
            this.btnKontrolaVice.TabIndex = 210;
            this.btnKontrolaVice.Text = "!";
            this.btnKontrolaVice.Click += new System.EventHandler(this.btnKontrolaVice_Click);
            // 
            // FrmKontrola
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btnKontrolaVice);
            this.Controls.Add(this.cbGroup);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.tbList);
            this.Controls.Add(this.pnlList);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.btnBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmKontrola";
            this.Text = "Hledání";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmKontrola_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnKeyb;
        private System.Windows.Forms.LinkLabel label4;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel pnlList;
        private System.Windows.Forms.TrackBar tbList;
        private System.Windows.Forms.CheckBox cbGroup;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnKontrolaVice;
    }
}
