namespace WelviVio {
    partial class FrmTransferHeader {
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbSourceStore0;
        private System.Windows.Forms.Label lbTargetStore;
        private System.Windows.Forms.Label lbSrcStore;
        private System.Windows.Forms.ComboBox cbTargetStore;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbSrcCentre;
        private System.Windows.Forms.ComboBox cbTargetCentre;
        private System.Windows.Forms.ComboBox cbSrcStore;
        private System.Windows.Forms.Button btnUmisteni;
        private System.Windows.Forms.Label lbUmisteni;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lbCaption = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lbSourceStore0 = new System.Windows.Forms.Label();
            this.lbTargetStore = new System.Windows.Forms.Label();
            this.lbSrcStore = new System.Windows.Forms.Label();
            this.cbTargetStore = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cbSrcCentre = new System.Windows.Forms.ComboBox();
            this.cbTargetCentre = new System.Windows.Forms.ComboBox();
            this.cbSrcStore = new System.Windows.Forms.ComboBox();
            this.btnUmisteni = new System.Windows.Forms.Button();
            this.lbUmisteni = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbCaption
            // 
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lbCaption.Location = new System.Drawing.Point(3, 3);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(227, 20);
            this.lbCaption.Text = "Převod - hlavička";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnNext
            // 
            this.btnNext.Enabled = false;
            this.btnNext.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnNext.Location = new System.Drawing.Point(90, 215);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(99, 35);
            this.btnNext.TabIndex = 23;
            this.btnNext.Text = "Další >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.LightCoral;
            this.button3.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.button3.Location = new System.Drawing.Point(3, 215);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(81, 35);
            this.button3.TabIndex = 24;
            this.button3.Text = "< Zpět";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(41, 252);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(194, 15);
            this.label1.Text = "LorsaTor CE - Sample Soft s.r.o. (c) 2010";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbSourceStore0
            // 
            this.lbSourceStore0.Location = new System.Drawing.Point(3, 37);
            this.lbSourceStore0.Name = "lbSourceStore0";
            this.lbSourceStore0.Size = new System.Drawing.Size(81, 20);
            this.lbSourceStore0.Text = "Zdroj. sklad:";
            // 
            // lbTargetStore
            // 
            this.lbTargetStore.Location = new System.Drawing.Point(3, 66);
            this.lbTargetStore.Name = "lbTargetStore";
            this.lbTargetStore.Size = new System.Drawing.Size(66, 20);
            this.lbTargetStore.Text = "Cíl. sklad:";
            // 
            // lbSrcStore
            // 
            this.lbSrcStore.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbSrcStore.Location = new System.Drawing.Point(87, 37);
            this.lbSrcStore.Name = "lbSrcStore";
            this.lbSrcStore.Size = new System.Drawing.Size(143, 20);
            // 
            // cbTargetStore
            // 
            this.cbTargetStore.Location = new System.Drawing.Point(90, 62);
            this.cbTargetStore.Name = "cbTargetStore";
            this.cbTargetStore.Size = new System.Drawing.Size(145, 23);
            this.cbTargetStore.TabIndex = 126;
            this.cbTargetStore.SelectedIndexChanged += new System.EventHandler(this.cbSrcStore_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 145);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 20);
            this.label4.Text = "Cíl. střed.:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 115);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(91, 20);
            this.label5.Text = "Zdroj. střed.:";
            // 
            // cbSrcCentre
            // 
            this.cbSrcCentre.Location = new System.Drawing.Point(100, 111);
            this.cbSrcCentre.Name = "cbSrcCentre";
            this.cbSrcCentre.Size = new System.Drawing.Size(135, 23);
            this.cbSrcCentre.TabIndex = 136;
            // 
            // cbTargetCentre
            // 
            this.cbTargetCentre.Location = new System.Drawing.Point(100, 141);
            this.cbTargetCentre.Name = "cbTargetCentre";
            this.cbTargetCentre.Size = new System.Drawing.Size(135, 23);
            this.cbTargetCentre.TabIndex = 137;
            // 
            // cbSrcStore
            // 
            this.cbSrcStore.Location = new System.Drawing.Point(90, 32);
            this.cbSrcStore.Name = "cbSrcStore";
            this.cbSrcStore.Size = new System.Drawing.Size(145, 23);
            this.cbSrcStore.TabIndex = 138;
            this.cbSrcStore.SelectedIndexChanged += new System.EventHandler(this.cbSrcStore_SelectedIndexChanged);
            // 
            // btnUmisteni
            // 
            this.btnUmisteni.Location = new System.Drawing.Point(3, 174);
            this.btnUmisteni.Name = "btnUmisteni";
            this.btnUmisteni.Size = new System.Drawing.Size(232, 35);
            this.btnUmisteni.TabIndex = 146;
            this.btnUmisteni.Text = "Změna umístění v rámci skladu";
            this.btnUmisteni.Click += new System.EventHandler(this.btnUmisteni_Click);
            // 
            // lbUmisteni
            // 
            this.lbUmisteni.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbUmisteni.Location = new System.Drawing.Point(3, 49);
            this.lbUmisteni.Name = "lbUmisteni";
            this.lbUmisteni.Size = new System.Drawing.Size(232, 20);
            this.lbUmisteni.Text = "Změna umístění v rámci skladu";
            this.lbUmisteni.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbUmisteni.Visible = false;
            // 
            // FrmTransferHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.lbUmisteni);
            this.Controls.Add(this.btnUmisteni);
            this.Controls.Add(this.cbSrcStore);
            this.Controls.Add(this.cbTargetCentre);
            this.Controls.Add(this.cbSrcCentre);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbTargetStore);
            this.Controls.Add(this.lbSrcStore);
            this.Controls.Add(this.lbTargetStore);
            this.Controls.Add(this.lbSourceStore0);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lbCaption);
            this.Name = "FrmTransferHeader";
            this.Text = "Převodka";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
