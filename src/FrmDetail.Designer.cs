namespace WelviVio
{
    partial class FrmDetail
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
            this.btnBack = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.btnPopis = new System.Windows.Forms.Button();
            this.btnObrazky = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.lbText = new System.Windows.Forms.Label();
            this.pbObr = new System.Windows.Forms.PictureBox();
            this.lbCapt = new System.Windows.Forms.Label();
            this.lbPopis = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 16;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Black;
            this.label8.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(0, 303);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(240, 17);
            this.label8.TabIndex = 0;
            this.label8.Text = "plusMobile - Sample Software s.r.o. (c) 2007-2017";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label8.Click += new System.EventHandler(this.label8_Click);
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(210, 20);
            this.lbCaption.Text = "Detail skladové karty";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnPopis
            // 
            this.btnPopis.BackColor = System.Drawing.Color.LightGray;
            this.btnPopis.Location = new System.Drawing.Point(99, 23);
            this.btnPopis.Name = "btnPopis";
            this.btnPopis.Size = new System.Drawing.Size(76, 20);
            this.btnPopis.TabIndex = 196;
            this.btnPopis.Text = "Popis";
            this.btnPopis.Click += new System.EventHandler(this.btnPopis_Click);
            // 
            // btnObrazky
            // 
            this.btnObrazky.BackColor = System.Drawing.Color.LightGray;
            this.btnObrazky.Location = new System.Drawing.Point(3, 23);
            this.btnObrazky.Name = "btnObrazky";
            this.btnObrazky.Size = new System.Drawing.Size(96, 20);
            this.btnObrazky.TabIndex = 195;
            this.btnObrazky.Text = "Obrázky";
            this.btnObrazky.Click += new System.EventHandler(this.btnObrazky_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.BackColor = System.Drawing.Color.Gold;
            this.btnPrev.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnPrev.Location = new System.Drawing.Point(157, 261);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(37, 30);
            this.btnPrev.TabIndex = 197;
            this.btnPrev.Text = "<";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.Gold;
            this.btnNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnNext.Location = new System.Drawing.Point(200, 261);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(37, 30);
            this.btnNext.TabIndex = 198;
            this.btnNext.Text = ">";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lbText
            // 
            this.lbText.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbText.Location = new System.Drawing.Point(3, 46);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(234, 212);
            // 
            // pbObr
            // 
            this.pbObr.Location = new System.Drawing.Point(3, 48);
            this.pbObr.Name = "pbObr";
            this.pbObr.Size = new System.Drawing.Size(234, 190);
            this.pbObr.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // lbCapt
            // 
            this.lbCapt.Location = new System.Drawing.Point(72, 267);
            this.lbCapt.Name = "lbCapt";
            this.lbCapt.Size = new System.Drawing.Size(79, 20);
            this.lbCapt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbPopis
            // 
            this.lbPopis.Location = new System.Drawing.Point(3, 238);
            this.lbPopis.Name = "lbPopis";
            this.lbPopis.Size = new System.Drawing.Size(234, 20);
            // 
            // FrmDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.lbPopis);
            this.Controls.Add(this.lbCapt);
            this.Controls.Add(this.pbObr);
            this.Controls.Add(this.lbText);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnPopis);
            this.Controls.Add(this.btnObrazky);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDetail";
            this.Text = "plusScanner";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmDetail_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.LinkLabel label8;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Button btnPopis;
        private System.Windows.Forms.Button btnObrazky;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Label lbText;
        private System.Windows.Forms.PictureBox pbObr;
        private System.Windows.Forms.Label lbCapt;
        private System.Windows.Forms.Label lbPopis;
    }
}
