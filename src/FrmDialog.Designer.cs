namespace WelviVio
{
    public partial class FrmDialog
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
            this.lbCaption = new System.Windows.Forms.Label();
            this.lbText = new System.Windows.Forms.Label();
            this.btnAno = new System.Windows.Forms.Button();
            this.btnNe = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.lbPattern = new System.Windows.Forms.Label();
            this.tbWrite = new System.Windows.Forms.TextBox();
            this.lbOpiste = new System.Windows.Forms.Label();
            this.btnStorno = new System.Windows.Forms.Button();
            this.btnFirst = new System.Windows.Forms.Button();
            this.btnSecond = new System.Windows.Forms.Button();
            this.pb1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(220, 20);
            this.lbCaption.Text = "Nadpis";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbText
            // 
            this.lbText.Location = new System.Drawing.Point(3, 25);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(214, 62);
            // 
            // btnAno
            // 
            this.btnAno.BackColor = System.Drawing.Color.LightGreen;
            this.btnAno.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnAno.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnAno.ForeColor = System.Drawing.Color.Black;
            this.btnAno.Location = new System.Drawing.Point(65, 120);
            this.btnAno.Name = "btnAno";
            this.btnAno.Size = new System.Drawing.Size(72, 27);
            this.btnAno.TabIndex = 2;
            this.btnAno.Text = "Ano";
            this.btnAno.Click += new System.EventHandler(this.btnAno_Click);
            // 
            // btnNe
            // 
            this.btnNe.BackColor = System.Drawing.Color.LightCoral;
            this.btnNe.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnNe.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnNe.ForeColor = System.Drawing.Color.Black;
            this.btnNe.Location = new System.Drawing.Point(143, 120);
            this.btnNe.Name = "btnNe";
            this.btnNe.Size = new System.Drawing.Size(72, 27);
            this.btnNe.TabIndex = 3;
            this.btnNe.Text = "Ne";
            this.btnNe.Click += new System.EventHandler(this.btnNe_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(2, 116);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(216, 1);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.LightGray;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnOK.ForeColor = System.Drawing.Color.Black;
            this.btnOK.Location = new System.Drawing.Point(143, 120);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 27);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnStop
            // 
            this.btnStop.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btnStop.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnStop.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnStop.ForeColor = System.Drawing.Color.Black;
            this.btnStop.Location = new System.Drawing.Point(65, 120);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(150, 27);
            this.btnStop.TabIndex = 9;
            this.btnStop.Text = "Přerušit";
            this.btnStop.Visible = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // lbPattern
            // 
            this.lbPattern.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbPattern.Location = new System.Drawing.Point(3, 93);
            this.lbPattern.Name = "lbPattern";
            this.lbPattern.Size = new System.Drawing.Size(57, 20);
            this.lbPattern.Visible = false;
            // 
            // tbWrite
            // 
            this.tbWrite.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbWrite.Location = new System.Drawing.Point(143, 91);
            this.tbWrite.Name = "tbWrite";
            this.tbWrite.Size = new System.Drawing.Size(72, 23);
            this.tbWrite.TabIndex = 14;
            this.tbWrite.Visible = false;
            this.tbWrite.TextChanged += new System.EventHandler(this.tbWrite_TextChanged);
            // 
            // lbOpiste
            // 
            this.lbOpiste.Location = new System.Drawing.Point(66, 93);
            this.lbOpiste.Name = "lbOpiste";
            this.lbOpiste.Size = new System.Drawing.Size(71, 20);
            this.lbOpiste.Text = "opište";
            this.lbOpiste.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbOpiste.Visible = false;
            // 
            // btnStorno
            // 
            this.btnStorno.BackColor = System.Drawing.Color.LightCoral;
            this.btnStorno.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnStorno.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnStorno.ForeColor = System.Drawing.Color.Black;
            this.btnStorno.Location = new System.Drawing.Point(5, 120);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new System.Drawing.Size(132, 27);
            this.btnStorno.TabIndex = 16;
            this.btnStorno.Text = "Zpět";
            this.btnStorno.Visible = false;
            this.btnStorno.Click += new System.EventHandler(this.btnStorno_Click);
            // 
            // btnFirst
            // 
            this.btnFirst.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btnFirst.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnFirst.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnFirst.ForeColor = System.Drawing.Color.Black;
            this.btnFirst.Location = new System.Drawing.Point(5, 120);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(101, 27);
            this.btnFirst.TabIndex = 22;
            this.btnFirst.Text = "Hlavní";
            this.btnFirst.Visible = false;
            // 
            // btnSecond
            // 
            this.btnSecond.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btnSecond.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnSecond.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnSecond.ForeColor = System.Drawing.Color.Black;
            this.btnSecond.Location = new System.Drawing.Point(112, 120);
            this.btnSecond.Name = "btnSecond";
            this.btnSecond.Size = new System.Drawing.Size(101, 27);
            this.btnSecond.TabIndex = 23;
            this.btnSecond.Text = "Alternativní";
            this.btnSecond.Visible = false;
            // 
            // pb1
            // 
            this.pb1.Location = new System.Drawing.Point(5, 123);
            this.pb1.Maximum = 20;
            this.pb1.Name = "pb1";
            this.pb1.Size = new System.Drawing.Size(210, 20);
            this.pb1.Visible = false;
            // 
            // FrmDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Yellow;
            this.ClientSize = new System.Drawing.Size(220, 155);
            this.ControlBox = false;
            this.Controls.Add(this.pb1);
            this.Controls.Add(this.btnSecond);
            this.Controls.Add(this.btnFirst);
            this.Controls.Add(this.btnStorno);
            this.Controls.Add(this.lbOpiste);
            this.Controls.Add(this.tbWrite);
            this.Controls.Add(this.lbPattern);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnNe);
            this.Controls.Add(this.btnAno);
            this.Controls.Add(this.lbText);
            this.Controls.Add(this.lbCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(10, 97);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDialog";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmDialog_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Label lbText;
        private System.Windows.Forms.Button btnAno;
        private System.Windows.Forms.Button btnNe;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label lbPattern;
        private System.Windows.Forms.TextBox tbWrite;
        private System.Windows.Forms.Label lbOpiste;
        private System.Windows.Forms.Button btnStorno;
        private System.Windows.Forms.Button btnFirst;
        private System.Windows.Forms.Button btnSecond;
        private System.Windows.Forms.ProgressBar pb1;
    }
}
