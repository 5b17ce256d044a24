namespace WelviVio
{
    partial class FrmChoose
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
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.cbPairBy = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlList = new System.Windows.Forms.Panel();
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.tbList = new System.Windows.Forms.TrackBar();
            this.lbLimit = new System.Windows.Forms.Label();
            this.cbJenSkladem = new System.Windows.Forms.CheckBox();
            this.pnlSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbSearch
            // 
            this.tbSearch.BackColor = System.Drawing.Color.LightGreen;
            this.tbSearch.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbSearch.Location = new System.Drawing.Point(61, 3);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(114, 23);
            this.tbSearch.TabIndex = 6;
            this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
            this.tbSearch.GotFocus += new System.EventHandler(this.tbSearch_GotFocus);
            this.tbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSearch_KeyDown);
            this.tbSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSearch_KeyPress);
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.LightGray;
            this.btnSearch.Location = new System.Drawing.Point(181, 32);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(56, 21);
            this.btnSearch.TabIndex = 14;
            this.btnSearch.Text = ">>";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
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
            this.label4.Text = "plusMobile - RalleZa s.r.o. (c) 2007-2017";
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
            this.lbCaption.Text = "Výběr / vyhledávání";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cbPairBy
            // 
            this.cbPairBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPairBy.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cbPairBy.Location = new System.Drawing.Point(61, 32);
            this.cbPairBy.Name = "cbPairBy";
            this.cbPairBy.Size = new System.Drawing.Size(114, 21);
            this.cbPairBy.TabIndex = 7;
            this.cbPairBy.SelectedIndexChanged += new System.EventHandler(this.cbPairBy_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(52, 20);
            this.label5.Text = "Hledat:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 33);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 20);
            this.label6.Text = "Podle:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Black;
            this.panel3.Location = new System.Drawing.Point(2, 78);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(236, 1);
            // 
            // pnlList
            // 
            this.pnlList.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlList.Location = new System.Drawing.Point(2, 85);
            this.pnlList.Name = "pnlList";
            this.pnlList.Size = new System.Drawing.Size(213, 170);
            // 
            // pnlSearch
            // 
            this.pnlSearch.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlSearch.Controls.Add(this.cbJenSkladem);
            this.pnlSearch.Controls.Add(this.tbSearch);
            this.pnlSearch.Controls.Add(this.btnSearch);
            this.pnlSearch.Controls.Add(this.cbPairBy);
            this.pnlSearch.Controls.Add(this.label6);
            this.pnlSearch.Controls.Add(this.label5);
            this.pnlSearch.Location = new System.Drawing.Point(0, 21);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(240, 55);
            // 
            // tbList
            // 
            this.tbList.Location = new System.Drawing.Point(215, 85);
            this.tbList.Name = "tbList";
            this.tbList.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbList.Size = new System.Drawing.Size(25, 170);
            this.tbList.TabIndex = 39;
            this.tbList.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbList.Visible = false;
            this.tbList.ValueChanged += new System.EventHandler(this.tbList_ValueChanged);
            // 
            // lbLimit
            // 
            this.lbLimit.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbLimit.ForeColor = System.Drawing.Color.DarkRed;
            this.lbLimit.Location = new System.Drawing.Point(72, 262);
            this.lbLimit.Name = "lbLimit";
            this.lbLimit.Size = new System.Drawing.Size(124, 33);
            this.lbLimit.Text = "zobrazeno prvních 30 položek";
            this.lbLimit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbLimit.Visible = false;
            // 
            // cbJenSkladem
            // 
            this.cbJenSkladem.Location = new System.Drawing.Point(181, 6);
            this.cbJenSkladem.Name = "cbJenSkladem";
            this.cbJenSkladem.Size = new System.Drawing.Size(56, 20);
            this.cbJenSkladem.TabIndex = 45;
            this.cbJenSkladem.Text = "skl.";
            this.cbJenSkladem.Visible = false;
            this.cbJenSkladem.CheckStateChanged += new System.EventHandler(this.cbJenSkladem_CheckStateChanged);
            // 
            // FrmChoose
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.lbLimit);
            this.Controls.Add(this.tbList);
            this.Controls.Add(this.pnlSearch);
            this.Controls.Add(this.pnlList);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.btnBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmChoose";
            this.Text = "Hledání";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmChoose_Load);
            this.pnlSearch.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnKeyb;
        private System.Windows.Forms.LinkLabel label4;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbPairBy;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel pnlList;
        private System.Windows.Forms.Panel pnlSearch;
        private System.Windows.Forms.TrackBar tbList;
        private System.Windows.Forms.Label lbLimit;
        private System.Windows.Forms.CheckBox cbJenSkladem;
    }
}
