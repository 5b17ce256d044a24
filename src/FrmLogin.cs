/*
 * Shows a login dialog that checks a name and password through pc.getResponse and lets the user
 * confirm only after a check has passed. Validate sends a TRYLOGIN request and Save sends a LOGIN
 * request with the same name and password. A reply counts as success only when it is ">>" followed
 * by "OK". Editing either text box re-enables Validate and disables Save, so any change forces a
 * new check before saving. The KB button opens the keyboard through conf and returns focus to the
 * box last recorded in conf.lastFocused.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio {
    public class FrmLogin : Form {
        private Configuration conf;
        private phCommSync pc;

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox tbName;
        private Label label2;
        private TextBox tbPass;
        private Label label3;
        private Button btnValidate;
        private Label lbValidate;
        private Button btnStorno;
        private Button btnSave;
        private Button btnKeyb;

        public FrmLogin(Configuration conf, phCommSync pc) {
            InitializeComponent();
            this.conf = conf;
            this.pc = pc;
        }

        /// <summary>
        /// Refresh repaints the status label before the blocking request, so the user sees it while
        /// waiting.
        /// </summary>
        private void btnValidate_Click(object sender, EventArgs e) {
            lbValidate.Text = "ověřuji";
            this.Refresh();
            string s = pc.getResponse("TRYLOGIN:0:"+tbName.Text+":"+tbPass.Text);

            // A null reply, or one without the ">>" prefix, is a communication error and leaves
            // the buttons unchanged.
            if(s == null || !s.StartsWith(">>")) {
                MessageBox.Show("Chyba komunikace");
                return;
            }

            s = s.Substring(2);
            if(s=="OK") {
                lbValidate.Text = "v pořádku";
                btnSave.Enabled = true;
                btnValidate.Enabled = false;
                btnSave.Focus();
            }
            else {
                // A rejected login clears only the password and keeps Save disabled.
                btnSave.Enabled = false;
                lbValidate.Text = "chybné údaje";
                tbPass.Text = "";
                tbPass.Focus();
            }
        }

        /// <summary>
        /// Both text boxes use this handler, so editing either one invalidates an earlier
        /// successful check.
        /// </summary>
        private void tbName_TextChanged(object sender, EventArgs e) {
            btnValidate.Enabled = true;
            btnSave.Enabled = false;
        }

        private void btnSave_Click(object sender, EventArgs e) {
            string s = pc.getResponse("LOGIN:0:" + tbName.Text + ":" + tbPass.Text);

            if(s == null || !s.StartsWith(">>")) {
                MessageBox.Show("Chyba komunikace");
                return;
            }

            s = s.Substring(2);
            if(s=="OK") {
                // The caller sees DialogResult.OK only after the server accepted the final LOGIN
                // request.
                this.DialogResult = DialogResult.OK;
                this.Close();
            } else {
                MessageBox.Show("Chyba komunikace");
            }
        }

        private void btnKeyb_Click(object sender, EventArgs e) {
            conf.showKeyb();
            // If lastFocused is not a TextBox the cast fails and the exception is ignored, so the
            // keyboard still opens.
            try {
                ((TextBox)(conf.lastFocused)).Focus();
            } catch { }
        }

        private void tbName_GotFocus(object sender, EventArgs e) {
            conf.lastFocused = sender;
        }

        private void tbPass_GotFocus(object sender, EventArgs e) {
            conf.lastFocused = sender;
        }

        private void btnStorno_Click_1(object sender, EventArgs e) {
            Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.label1 = new Label();
            this.tbName = new TextBox();
            this.label2 = new Label();
            this.tbPass = new TextBox();
            this.label3 = new Label();
            this.btnValidate = new Button();
            this.lbValidate = new Label();
            this.btnStorno = new Button();
            this.btnSave = new Button();
            this.btnKeyb = new Button();
            this.SuspendLayout();

            this.label1.Location = new Point(11, 68);
            this.label1.Name = "label1";
            this.label1.Size = new Size(55, 20);
            this.label1.Text = "Jméno:";
            this.label1.TextAlign = ContentAlignment.TopRight;

            this.tbName.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.tbName.Location = new Point(72, 62);
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(158, 26);
            this.tbName.TabIndex = 1;
            this.tbName.TextChanged += new EventHandler(this.tbName_TextChanged);
            this.tbName.GotFocus += new EventHandler(this.tbName_GotFocus);

            this.label2.Location = new Point(11, 15);
            this.label2.Name = "label2";
            this.label2.Size = new Size(199, 37);
            this.label2.Text = "Vyplňte své přihlašovací údaje\r\ndo Pohody";

            this.tbPass.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.tbPass.Location = new Point(72, 94);
            this.tbPass.Name = "tbPass";
            this.tbPass.Size = new Size(158, 26);
            this.tbPass.TabIndex = 4;
            this.tbPass.TextChanged += new EventHandler(this.tbName_TextChanged);
            this.tbPass.GotFocus += new EventHandler(this.tbPass_GotFocus);

            this.label3.Location = new Point(11, 100);
            this.label3.Name = "label3";
            this.label3.Size = new Size(55, 20);
            this.label3.Text = "Heslo:";
            this.label3.TextAlign = ContentAlignment.TopRight;

            this.btnValidate.Location = new Point(122, 126);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new Size(108, 35);
            this.btnValidate.TabIndex = 6;
            this.btnValidate.Text = "Ověřit";
            this.btnValidate.Click += new EventHandler(this.btnValidate_Click);

            this.lbValidate.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.lbValidate.Location = new Point(3, 175);
            this.lbValidate.Name = "lbValidate";
            this.lbValidate.Size = new Size(232, 25);
            this.lbValidate.TextAlign = ContentAlignment.TopCenter;

            this.btnStorno.Location = new Point(9, 221);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new Size(88, 35);
            this.btnStorno.TabIndex = 13;
            this.btnStorno.Text = "Storno";
            this.btnStorno.Click += new EventHandler(this.btnStorno_Click_1);

            this.btnSave.Location = new Point(103, 221);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(79, 35);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "Uložit";
            this.btnSave.Enabled = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);

            this.btnKeyb.BackColor = Color.Black;
            this.btnKeyb.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnKeyb.ForeColor = Color.FromArgb(224, 224, 224);
            this.btnKeyb.Location = new Point(195, 221);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new Size(35, 35);
            this.btnKeyb.TabIndex = 53;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new EventHandler(this.btnKeyb_Click);

            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = Color.LightSteelBlue;
            this.ClientSize = new Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.btnStorno);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lbValidate);
            this.Controls.Add(this.btnValidate);
            this.Controls.Add(this.tbPass);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.label1);
            this.Name = "FrmLogin";
            this.Text = "Přihlášení";
            this.WindowState = FormWindowState.Maximized;
            this.ResumeLayout(false);
        }
    }
}
