/*
 * Shows a full-screen menu of order actions. Each button's Tag string is parsed to an integer and
 * passed, with the shared Configuration and phCommSync objects, to a modal FrmSlipHeader, and then
 * this menu closes itself. The three "by order" buttons are disabled while the sync object reports
 * offline.
 */
namespace WelviVio
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using InTheHand.Net.Sockets;

    public class FrmOrders : System.Windows.Forms.Form
    {
        private IContainer components = null;

        private Button btnBack;
        private Button btnRecvFromOrd;
        private Button btnIssFromOrd;
        private Label lbCaption;
        private Button btnOrderRecv;
        private Button btnOrdIssued;
        private LinkLabel label1;
        private Button btnPrevodDleObj;
        private Button btnNabidka;
        private Configuration conf;
        private phCommSync pc;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnBack = new System.Windows.Forms.Button();
            this.btnRecvFromOrd = new System.Windows.Forms.Button();
            this.btnIssFromOrd = new System.Windows.Forms.Button();
            this.btnOrderRecv = new System.Windows.Forms.Button();
            this.btnOrdIssued = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.btnPrevodDleObj = new System.Windows.Forms.Button();
            this.btnNabidka = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 39;
            this.btnBack.Tag = "5";
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnRecvFromOrd
            // 
            this.btnRecvFromOrd.BackColor = System.Drawing.Color.LightGray;
            this.btnRecvFromOrd.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnRecvFromOrd.Location = new System.Drawing.Point(5, 188);
            this.btnRecvFromOrd.Name = "btnRecvFromOrd";
            this.btnRecvFromOrd.Size = new System.Drawing.Size(229, 30);
            this.btnRecvFromOrd.TabIndex = 38;
            this.btnRecvFromOrd.Tag = "8";
            this.btnRecvFromOrd.Text = "Příjem podle objednávky";
            this.btnRecvFromOrd.Click += new System.EventHandler(this.btnDealOrder_Click);
            // 
            // btnIssFromOrd
            // 
            this.btnIssFromOrd.BackColor = System.Drawing.Color.LightGray;
            this.btnIssFromOrd.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnIssFromOrd.Location = new System.Drawing.Point(5, 223);
            this.btnIssFromOrd.Name = "btnIssFromOrd";
            this.btnIssFromOrd.Size = new System.Drawing.Size(229, 30);
            this.btnIssFromOrd.TabIndex = 36;
            this.btnIssFromOrd.Tag = "7";
            this.btnIssFromOrd.Text = "Výdej podle objednávky";
            this.btnIssFromOrd.Click += new System.EventHandler(this.btnDealOrder_Click);
            // 
            // btnOrderRecv
            // 
            this.btnOrderRecv.BackColor = System.Drawing.Color.LightGray;
            this.btnOrderRecv.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnOrderRecv.Location = new System.Drawing.Point(123, 83);
            this.btnOrderRecv.Name = "btnOrderRecv";
            this.btnOrderRecv.Size = new System.Drawing.Size(111, 30);
            this.btnOrderRecv.TabIndex = 35;
            this.btnOrderRecv.Tag = "3";
            this.btnOrderRecv.Text = "Přijatá o.";
            this.btnOrderRecv.Click += new System.EventHandler(this.btnChoose_Click);
            // 
            // btnOrdIssued
            // 
            this.btnOrdIssued.BackColor = System.Drawing.Color.LightGray;
            this.btnOrdIssued.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnOrdIssued.Location = new System.Drawing.Point(5, 83);
            this.btnOrdIssued.Name = "btnOrdIssued";
            this.btnOrdIssued.Size = new System.Drawing.Size(111, 30);
            this.btnOrdIssued.TabIndex = 34;
            this.btnOrdIssued.Tag = "6";
            this.btnOrdIssued.Text = "Vydaná o.";
            this.btnOrdIssued.Click += new System.EventHandler(this.btnChoose_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 303);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 17);
            this.label1.TabIndex = 41;
            this.label1.Text = "plusMobile - RalleZa s.r.o. (c) 2007-2017";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(210, 20);
            this.lbCaption.Text = "Objednávky";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnPrevodDleObj
            // 
            this.btnPrevodDleObj.BackColor = System.Drawing.Color.LightGray;
            this.btnPrevodDleObj.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnPrevodDleObj.Location = new System.Drawing.Point(5, 153);
            this.btnPrevodDleObj.Name = "btnPrevodDleObj";
            this.btnPrevodDleObj.Size = new System.Drawing.Size(229, 30);
            this.btnPrevodDleObj.TabIndex = 43;
            this.btnPrevodDleObj.Tag = "16";
            this.btnPrevodDleObj.Text = "Převod podle objednávky";
            this.btnPrevodDleObj.Click += new System.EventHandler(this.btnDealOrder_Click);
            // 
            // btnNabidka
            // 
            this.btnNabidka.BackColor = System.Drawing.Color.LightGray;
            this.btnNabidka.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnNabidka.Location = new System.Drawing.Point(5, 48);
            this.btnNabidka.Name = "btnNabidka";
            this.btnNabidka.Size = new System.Drawing.Size(229, 30);
            this.btnNabidka.TabIndex = 45;
            this.btnNabidka.Tag = "13";
            this.btnNabidka.Text = "Nabídka";
            this.btnNabidka.Click += new System.EventHandler(this.btnNabidka_Click);
            // 
            // FrmOrders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btnNabidka);
            this.Controls.Add(this.btnPrevodDleObj);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnRecvFromOrd);
            this.Controls.Add(this.btnIssFromOrd);
            this.Controls.Add(this.btnOrderRecv);
            this.Controls.Add(this.btnOrdIssued);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmOrders";
            this.Text = "Objednávky";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmOrders_Load);
            this.ResumeLayout(false);

        }

        #endregion

        public FrmOrders(Configuration conf, phCommSync pc)
        {
            InitializeComponent();
            conf.StopAnimation(this);
            this.pc = pc;
            this.conf = conf;
            // This must follow InitializeComponent, because the buttons are still null before that
            // call.
            btnRecvFromOrd.Enabled = btnIssFromOrd.Enabled = btnPrevodDleObj.Enabled = !this.pc.offline;
            conf.resizeFonts(this);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            // The Tag picks the slip kind, so the received-orders button passes 3 and the
            // issued-orders button passes 6. A Tag that is not a numeric string throws here, and
            // Close runs only after the dialog returns.
            FrmSlipHeader sh = new FrmSlipHeader(conf, pc, int.Parse((string)((Button)sender).Tag));
            sh.ShowDialog();
            Close();
        }

        private void btnDealOrder_Click(object sender, EventArgs e)
        {
            // Three buttons share this handler and pass Tags 8, 7 and 16.
            FrmSlipHeader sh = new FrmSlipHeader(conf, pc, int.Parse((string)((Button)sender).Tag));
            sh.ShowDialog();
            Close();
        }

        private void btnKeyb_Click(object sender, EventArgs e)
        {
            // On NT-family Windows this tries TabTip, falls back to osk and swallows both
            // failures. Other systems use the configuration's own keyboard and refocus the last
            // focused control.
            if (((string)Environment.OSVersion.ToString()).Contains("NT"))
            {
                try
                {
                    System.Diagnostics.Process.Start(@"C:\Program Files\Common Files\Microsoft Shared\ink\TabTip.exe", null);
                }
                catch
                {
                    try { System.Diagnostics.Process.Start("c:\\WINDOWS\\system32\\osk.exe", null); }
                    catch { }
                }
                return;
            }
            conf.showKeyb();
            try
            {
                ((TextBox)conf.lastFocused).Focus();
            }
            catch { }
        }

        private void tbChoose_GotFocus(object sender, EventArgs e)
        {
            // The control is recorded so the keyboard handler can give focus back to it.
            conf.lastFocused = sender;
        }

        private void label1_Click(object sender, EventArgs e)
        {
            FrmDialog fr = new FrmDialog(conf, conf.version, conf.server);
            fr.ShowDialog();
            // A form shown with ShowDialog is only hidden when closed, so it is disposed here.
            fr.Dispose();
        }

        private void btnNabidka_Click(object sender, EventArgs e)
        {
            FrmSlipHeader sh = new FrmSlipHeader(conf, pc, int.Parse((string)((Button)sender).Tag));
            sh.ShowDialog();
            Close();
        }

        private void FrmOrders_Load(object sender, EventArgs e)
        {
            this.Location = conf.corner;
        }
    }
}
