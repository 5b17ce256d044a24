/*
 * A menu form for package and crate tasks. Each button opens a modal child form, passes it the
 * shared Configuration and phCommSync objects, and disposes it once it closes. Configuration flags
 * decide at construction which crate buttons show, and on load the form moves to the position in
 * conf.corner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio
{
    public class FrmBals : Form
    {
        private Configuration conf;
        private phCommSync pc;
        private System.ComponentModel.IContainer components;
        private Button btnBack;
        private Button btnHromadne;
        private LinkLabel label1;
        private Label lbCaption;
        private Button btnCisteni;
        private Label label2;
        private Label label3;
        private Panel panel1;
        private Button btnParovani;

        public FrmBals(Configuration conf, phCommSync pc)
        {
            InitializeComponent();
            conf.StopAnimation(this);
            this.pc = pc;
            this.conf = conf;
            btnHromadne.Visible = conf.balniPredbalovani;
            btnCisteni.Visible = conf.balniCisteni;
            // Called after InitializeComponent so that the controls it may reach already exist.
            conf.resizeFonts(this);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void label1_Click(object sender, EventArgs e)
        {
            FrmDialog frm = new FrmDialog(conf, conf.version, conf.server);
            // ShowDialog blocks until the dialog closes, and a form shown modally is not disposed
            // when it closes, so Dispose follows.
            frm.ShowDialog();
            frm.Dispose();
        }

        private void btnParovani_Click(object sender, EventArgs e)
        {
            FrmParovaniBaliku frm = new FrmParovaniBaliku(conf, pc);
            frm.ShowDialog();
            frm.Dispose();
        }

        private void FrmBals_Load(object sender, EventArgs e)
        {
            Location = conf.corner;
        }

        private void btnHromadne_Click(object sender, EventArgs e)
        {
            // The third argument selects the movement type: 0 here for filling, and 1 in
            // btnCisteni_Click for cleaning.
            FrmHromadne frm = new FrmHromadne(pc, conf, 0);
            frm.ShowDialog();
            frm.Dispose();
        }

        private void btnCisteni_Click(object sender, EventArgs e)
        {
            FrmHromadne frm = new FrmHromadne(pc, conf, 1); //typ pohybu = cisteni balu
            frm.ShowDialog();
            frm.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container here. The child controls are released by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnBack = new Button();
            this.btnHromadne = new Button();
            this.label1 = new LinkLabel();
            this.lbCaption = new Label();
            this.btnCisteni = new Button();
            this.label2 = new Label();
            this.label3 = new Label();
            this.panel1 = new Panel();
            this.btnParovani = new Button();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.BackColor = Color.LightCoral;
            this.btnBack.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnBack.Location = new Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(63, 30);
            this.btnBack.TabIndex = 39;
            this.btnBack.Tag = "5";
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // 
            // btnHromadne
            // 
            this.btnHromadne.BackColor = Color.LightGray;
            this.btnHromadne.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnHromadne.Location = new Point(5, 188);
            this.btnHromadne.Name = "btnHromadne";
            this.btnHromadne.Size = new Size(229, 30);
            this.btnHromadne.TabIndex = 38;
            this.btnHromadne.Tag = "8";
            this.btnHromadne.Text = "Plnění obalů";
            this.btnHromadne.Click += new EventHandler(this.btnHromadne_Click);
            // 
            // label1
            // 
            this.label1.BackColor = Color.Black;
            this.label1.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(0, 303);
            this.label1.Name = "label1";
            this.label1.Size = new Size(240, 17);
            this.label1.TabIndex = 41;
            this.label1.Text = "plusMobile - Example Soft s.r.o. (c) 2007-2017";
            this.label1.TextAlign = ContentAlignment.TopRight;
            this.label1.Click += new EventHandler(this.label1_Click);
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = Color.Black;
            this.lbCaption.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.lbCaption.ForeColor = Color.White;
            this.lbCaption.Location = new Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new Size(210, 20);
            this.lbCaption.Text = "Balní listy";
            this.lbCaption.TextAlign = ContentAlignment.TopCenter;
            // 
            // btnCisteni
            // 
            this.btnCisteni.BackColor = Color.LightGray;
            this.btnCisteni.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnCisteni.Location = new Point(5, 224);
            this.btnCisteni.Name = "btnCisteni";
            this.btnCisteni.Size = new Size(229, 30);
            this.btnCisteni.TabIndex = 47;
            this.btnCisteni.Tag = "8";
            this.btnCisteni.Text = "Čištění obalů";
            this.btnCisteni.Click += new EventHandler(this.btnCisteni_Click);
            // 
            // label2
            // 
            this.label2.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.label2.Location = new Point(0, 34);
            this.label2.Name = "label2";
            this.label2.Size = new Size(234, 43);
            this.label2.Text = "Párování interních čísel balíků na sledovací čísla přepravců";
            this.label2.TextAlign = ContentAlignment.TopCenter;
            // 
            // label3
            // 
            this.label3.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.label3.Location = new Point(3, 129);
            this.label3.Name = "label3";
            this.label3.Size = new Size(234, 56);
            this.label3.Text = "Hromadné plnění / čištění balíků (přepravek) pro opakované použití";
            this.label3.TextAlign = ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.Black;
            this.panel1.Location = new Point(5, 116);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(230, 1);
            // 
            // btnParovani
            // 
            this.btnParovani.BackColor = Color.LightGray;
            this.btnParovani.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnParovani.Location = new Point(5, 80);
            this.btnParovani.Name = "btnParovani";
            this.btnParovani.Size = new Size(229, 30);
            this.btnParovani.TabIndex = 45;
            this.btnParovani.Tag = "13";
            this.btnParovani.Text = "Párování balíků";
            this.btnParovani.Click += new EventHandler(this.btnParovani_Click);
            // 
            // FrmBals
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.LightSteelBlue;
            this.ClientSize = new Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCisteni);
            this.Controls.Add(this.btnParovani);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnHromadne);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmBals";
            this.Text = "Objednávky";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.FrmBals_Load);
            this.ResumeLayout(false);
        }
    }
}
