/*
 * Edits one item's EAN in a maximized dialog. The constructor fills the labels and text box, and
 * keeps the caller's link label, table and row index. Save sends a CHVALUE command through
 * pc.getResponse. On a reply starting with ">>", it copies the new EAN into the link label and
 * tc[i, 3], shows success for two seconds and closes with OK. Storno closes without changing
 * anything.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace WelviVio
{
    public class FrmSetEAN : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button btnStorno;
        private Button btnSave;
        private TextBox tbEAN;
        private Label label6;
        private Label lbIDS;
        private Label label5;
        private Label lbNazev;
        private Label label4;
        private Button btnKeyb;
        private Label lbCaption;
        private Label lbStatus;

        string id;
        phCommSync pc;
        LinkLabel llTmp;
        Configuration conf;
        string[,] tc;
        int i;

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
            this.btnStorno = new Button();
            this.btnSave = new Button();
            this.tbEAN = new TextBox();
            this.label6 = new Label();
            this.lbIDS = new Label();
            this.label5 = new Label();
            this.lbNazev = new Label();
            this.label4 = new Label();
            this.btnKeyb = new Button();
            this.lbCaption = new Label();
            this.lbStatus = new Label();
            this.SuspendLayout();
            // 
            // btnStorno
            // 
            this.btnStorno.BackColor = Color.LightCoral;
            this.btnStorno.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnStorno.Location = new Point(6, 144);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new Size(81, 30);
            this.btnStorno.TabIndex = 49;
            this.btnStorno.Text = "Storno";
            this.btnStorno.Click += new EventHandler(this.btnStorno_Click);
            // 
            // btnSave
            // 
            this.btnSave.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnSave.Location = new Point(93, 144);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(99, 30);
            this.btnSave.TabIndex = 50;
            this.btnSave.Text = "Uložit";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // tbEAN
            // 
            this.tbEAN.BackColor = Color.LightGreen;
            this.tbEAN.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.tbEAN.Location = new Point(52, 94);
            this.tbEAN.Name = "tbEAN";
            this.tbEAN.Size = new Size(181, 26);
            this.tbEAN.TabIndex = 48;
            this.tbEAN.GotFocus += new EventHandler(this.tbEAN_GotFocus);
            // 
            // label6
            // 
            this.label6.Location = new Point(1, 99);
            this.label6.Name = "label6";
            this.label6.Size = new Size(35, 20);
            this.label6.Text = "EAN:";
            // 
            // lbIDS
            // 
            this.lbIDS.Location = new Point(52, 27);
            this.lbIDS.Name = "lbIDS";
            this.lbIDS.Size = new Size(169, 20);
            this.lbIDS.Text = "-";
            // 
            // label5
            // 
            this.label5.Location = new Point(1, 27);
            this.label5.Name = "label5";
            this.label5.Size = new Size(35, 20);
            this.label5.Text = "Kód:";
            // 
            // lbNazev
            // 
            this.lbNazev.Location = new Point(52, 47);
            this.lbNazev.Name = "lbNazev";
            this.lbNazev.Size = new Size(169, 44);
            this.lbNazev.Text = "-";
            // 
            // label4
            // 
            this.label4.Location = new Point(1, 47);
            this.label4.Name = "label4";
            this.label4.Size = new Size(47, 20);
            this.label4.Text = "Název:";
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = Color.Black;
            this.btnKeyb.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnKeyb.ForeColor = Color.FromArgb(224, 224, 224);
            this.btnKeyb.Location = new Point(198, 144);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new Size(35, 30);
            this.btnKeyb.TabIndex = 56;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new EventHandler(this.btnKeyb_Click);
            // 
            // lbCaption
            // 
            this.lbCaption.Font = new Font("Tahoma", 10F, FontStyle.Bold | FontStyle.Italic);
            this.lbCaption.Location = new Point(6, 7);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new Size(227, 20);
            this.lbCaption.Text = "Změna EAN";
            this.lbCaption.TextAlign = ContentAlignment.TopRight;
            // 
            // lbStatus
            // 
            this.lbStatus.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.lbStatus.ForeColor = Color.FromArgb(0, 64, 0);
            this.lbStatus.Location = new Point(34, 121);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new Size(199, 20);
            // 
            // FrmSetEAN
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = Color.LightSteelBlue;
            this.ClientSize = new Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.btnStorno);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tbEAN);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lbIDS);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lbNazev);
            this.Controls.Add(this.label4);
            this.Name = "FrmSetEAN";
            this.Text = "Změna EAN";
            this.WindowState = FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        public FrmSetEAN(Configuration conf, phCommSync pc, String id, String ids, String EAN, String name, LinkLabel llTmp, string[,] tc, int i)
        {
            InitializeComponent();
            this.pc = pc;
            this.conf = conf;
            lbIDS.Text = ids;
            this.llTmp = llTmp;
            this.id = id;
            this.i = i;
            this.tc = tc;
            lbNazev.Text = name;
            this.tbEAN.Text = EAN;
            tbEAN.SelectAll();
            tbEAN.Focus();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string s;
            s = pc.getResponse("CHVALUE:0:0:" + id + ":" + tbEAN.Text);
            // Any reply not starting with ">>" counts as failure, and the form stays open with the
            // entered text.
            if (!s.StartsWith(">>"))
            {
                lbStatus.Text = "Chyba při změně EAN";
                return;
            }
            s = s.Substring(2);
            lbStatus.Text = "EAN úspěšně změněn";
            llTmp.Text = tbEAN.Text;
            tc[i, 3] = tbEAN.Text;
            // Refresh paints the status text before Thread.Sleep blocks the UI thread for two
            // seconds.
            lbStatus.Refresh();
            Thread.Sleep(2000);
            this.DialogResult = DialogResult.OK;
            this.Close();
            this.Close();
        }

        private void btnStorno_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnKeyb_Click(object sender, EventArgs e)
        {
            conf.showKeyb();
            // Errors from the cast or Focus, such as a null or non-TextBox lastFocused, are
            // ignored.
            try
            {
                ((TextBox)(conf.lastFocused)).Focus();
            }
            catch { }
        }

        private void tbEAN_GotFocus(object sender, EventArgs e)
        {
            // This is recorded so that btnKeyb_Click can return focus to this box after showing
            // the keyboard.
            conf.lastFocused = sender;
        }

    }
}
