/*
 * Shows a small topmost progress dialog that registers one sale with EET through an EetRequest
 * built from the constructor arguments. Shortly after loading, a one-shot timer runs the steps in
 * a fixed order: load the PKCS#12 certificate, compute BKP and PKP, then build the SOAP request,
 * send it and read FIK from the reply. Each step's label turns bold black while it runs, then
 * green or red. The simplified mode skips the network steps unless a resend is requested. FIK, BKP
 * and PKP are public fields holding the results once the dialog has closed with OK or Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace WelviVio
{
    public class FrmEET : System.Windows.Forms.Form
    {
        private Configuration conf;

        /// <summary>
        /// BKP and PKP start with the values passed to the constructor and are overwritten once the
        /// codes are computed; FIK is assigned only after a reply has been parsed, so otherwise it
        /// stays null.
        /// </summary>
        public string FIK, BKP, PKP;
        private EetRequest request;
        private bool test;
        /// <summary>
        /// When set, the network steps run even in simplified mode, and a failed network step fails
        /// the dialog instead of ending as OFF-LINE.
        /// </summary>
        private bool odeslaniNepovedenych;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lbCert;
        private System.Windows.Forms.Label lbCode;
        private System.Windows.Forms.Label lbGenReq;
        private System.Windows.Forms.Label lbSendReq;
        private System.Windows.Forms.Label lbProResp;
        private System.Windows.Forms.Label lbStav;
        /// <summary>
        /// The work is started from this timer rather than from Load, so the form can appear before
        /// the blocking steps run on the UI thread.
        /// </summary>
        private System.Windows.Forms.Timer tmrStart = new System.Windows.Forms.Timer();

        public FrmEET(Configuration conf, bool test, string DicPopl, string DicPover, string IdProvoz, string IdPokl, string PoradCislo, DateTime DatTrzby, int Rezim, string CertFile, string KeyFile, string KeyPass, double Z0, double Z1, double D1, double Z2, double D2, double Z3, double D3, double Celkem, string bkp, string pkp, bool odeslaniNepovedenych)
        {
            InitializeComponent();            
            this.conf = conf;
            conf.StopAnimation(this);
            conf.resizeFonts(this);
            this.test = test;
            this.BKP = bkp;
            this.PKP = pkp;
            this.odeslaniNepovedenych = odeslaniNepovedenych;
            // The three network-step labels are shown only when Rezim is 0 or when resending,
            // matching when provedEET reaches those steps.
            lbGenReq.Visible = lbSendReq.Visible = lbProResp.Visible = Rezim == 0 || odeslaniNepovedenych;

            this.request = new EetRequest(conf);
            this.request.DicPopl = DicPopl;
            // An empty string is stored as null, so the request carries no DicPoverujiciho value.
            if (DicPover == "") this.request.DicPoverujiciho = null;
            else this.request.DicPoverujiciho = DicPover;
            this.request.IdProvoz = IdProvoz;
            this.request.IdPokl = IdPokl;
            this.request.PoradCis = PoradCislo;
            this.request.DatTrzby = DatTrzby;
            this.request.ZaklNepodlDph = Z0;
            this.request.ZaklDan1 = Z1;
            this.request.ZaklDan2 = Z2;
            this.request.ZaklDan3 = Z3;
            this.request.Dan1 = D1;
            this.request.Dan2 = D2;
            this.request.Dan3 = D3;
            this.request.CelkTrzba = Celkem;
            this.request.Rezim = (RezimEnum)Rezim;            
            this.request.CertFile = CertFile;
            this.request.PrivateKeyFile = KeyFile;
            this.request.Pkcs12Password = KeyPass;
            Refresh();
        }

        private void tmrStart_Tick(object sender, EventArgs e)
        {
            // The timer is disabled first so the EET steps run only once.
            tmrStart.Enabled = false;
            if (provedEET())
            {
                lbStav.Visible = true;
                this.Refresh();
                // Refresh paints the status before this one-second pause; after it, setting
                // DialogResult closes the dialog with OK.
                System.Threading.Thread.Sleep(1000);
                DialogResult = DialogResult.OK;
            }
            else
            {
                lbStav.Text = "CHYBA!";
                lbStav.ForeColor = Color.Red;
                // On failure the dialog stays open until the OK button is clicked, which closes it
                // with Cancel.
                btnOK.Visible = true;
            } 
        }
        /// <summary>
        /// Returns false only when the certificate or code step fails, or when a network step fails
        /// while resending; every other outcome returns true with lbStav showing ON-LINE or
        /// OFF-LINE.
        /// </summary>
        public bool provedEET()
        {            
            // Everything runs on the UI thread, so DoEvents and the Refresh calls are what let
            // each label repaint before the next blocking call.
            Application.DoEvents();
            Refresh();
            lbCert.Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
            lbCert.ForeColor = Color.Black;
            Refresh();
            // prusmyk cert
            try
            {
                request.LoadP12();                
                lbCert.ForeColor = Color.Green;
            }
            catch
            {
                lbCert.ForeColor = Color.Red;
                return false;
            }

            lbCode.Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
            lbCode.ForeColor = Color.Black;
            Refresh();
            // prusmyk BKP, PKP
            try
            {
                request.ComputeCodes();

                BKP = request.FormatBkp();
                PKP = request.FormatPkp();
                // Null codes are turned into an exception so the catch below marks the step red.
                if (BKP==null || PKP==null) throw new Exception();
                lbCode.ForeColor = Color.Green;
            }
            catch
            {
                lbCode.ForeColor = Color.Red;
                return false;
            }

            // Simplified mode without a resend ends here: the codes are ready, nothing is sent,
            // and the status shows OFF-LINE in green.
            if(request.Rezim==RezimEnum.Zjednoduseny && !odeslaniNepovedenych){
                lbStav.Text = "OFF-LINE";
                lbStav.ForeColor = Color.Green;
                return true;
            }

            lbGenReq.Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
            lbGenReq.ForeColor = Color.Black;
            Refresh();
            
            // prusmyk tvorby SOAP
            string reqstr = "";
            try
            {
                reqstr = request.GenerateSoapRequest();
                if (reqstr == null) throw new Exception();
                lbGenReq.ForeColor = Color.Green;
            }
            catch
            {
                lbGenReq.ForeColor = Color.Red;
                lbStav.Text = "OFF-LINE";
                lbStav.ForeColor = Color.Blue;
                // The sale counts as completed offline (true, blue OFF-LINE), except during a
                // resend, where the failure is returned.
                if ( odeslaniNepovedenych) return false;
                else return true;
            }

            lbSendReq.Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
            lbSendReq.ForeColor = Color.Black;
            Refresh();
            // prusmyk odeslani
            string response;
            try
            {
                // The test flag picks the test or production endpoint URL from the configuration.
                if (test == true)
                    response = request.SendRequest(reqstr, conf.eetUrlTest);
                else
                    response = request.SendRequest(reqstr, conf.eetUrlProd);
                if (response == null || response == "") throw new Exception();
                // A reply without the confirmation marker is handled like a failed send.
                if (response.IndexOf("Potvrzeni fik=") < 0) throw new Exception();
                lbSendReq.ForeColor = Color.Green;
            }
            catch
            {
                lbSendReq.ForeColor = Color.Red;
                lbStav.Text = "OFF-LINE";
                lbStav.ForeColor = Color.Blue;
                if (odeslaniNepovedenych) return false;
                else return true;
            }
            
            lbProResp.Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
            lbProResp.ForeColor = Color.Black;
            Refresh();
            try
            {
                // "Potvrzeni fik=" is 14 characters, so the opening quote sits right after it and
                // the search for the closing quote starts one past it. Example: marker at 10,
                // opening quote at 24 gives from 25; closing quote at 32 gives a 7-character FIK.
                // With no quote, to is -1 and Substring throws into the catch.
                int from = response.IndexOf("\"", response.IndexOf("Potvrzeni fik=")) + 1;
                int to = response.IndexOf("\"", response.IndexOf("Potvrzeni fik=") + 15);
                FIK = response.Substring(from, to - from);
                lbProResp.ForeColor = Color.Green;
                lbStav.Text = "ON-LINE";
                lbStav.ForeColor = Color.Green;
                return true;
            }
            catch
            {
                lbProResp.ForeColor = Color.Red;
                lbStav.Text = "OFF-LINE";
                lbStav.ForeColor = Color.Blue;
                if ( odeslaniNepovedenych) return false;
                else return true;
            }
        }

        private void FrmEET_Load(object sender, EventArgs e)
        {
            // The form is placed 10 by 50 units from conf.corner, scaled by conf.ratio.
            Location = new Point((int)(10 * conf.ratio.Width) + conf.corner.X, (int)(50 * conf.ratio.Height) + conf.corner.Y);
            
            // The 300 ms delay gives the form time to appear before the timer's first tick starts
            // the work.
            tmrStart.Interval = 300;
            tmrStart.Tick += new EventHandler(tmrStart_Tick);
            tmrStart.Enabled = true;
        }
        private void Bad()
        {
            btnOK.Visible = true;
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbCaption = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.lbCert = new System.Windows.Forms.Label();
            this.lbCode = new System.Windows.Forms.Label();
            this.lbGenReq = new System.Windows.Forms.Label();
            this.lbSendReq = new System.Windows.Forms.Label();
            this.lbProResp = new System.Windows.Forms.Label();
            this.lbStav = new System.Windows.Forms.Label();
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
            this.lbCaption.Text = "Generování EET";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(2, 110);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(216, 1);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.LightGray;
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnOK.Location = new System.Drawing.Point(149, 115);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(68, 30);
            this.btnOK.TabIndex = 35;
            this.btnOK.Text = "OK";
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lbCert
            // 
            this.lbCert.Location = new System.Drawing.Point(16, 22);
            this.lbCert.Name = "lbCert";
            this.lbCert.Size = new System.Drawing.Size(159, 20);
            this.lbCert.Text = "načítám certifikát...";
            // 
            // lbCode
            // 
            this.lbCode.Location = new System.Drawing.Point(16, 38);
            this.lbCode.Name = "lbCode";
            this.lbCode.Size = new System.Drawing.Size(180, 20);
            this.lbCode.Text = "počítám kódy BKP a PKP...";
            // 
            // lbGenReq
            // 
            this.lbGenReq.Location = new System.Drawing.Point(16, 54);
            this.lbGenReq.Name = "lbGenReq";
            this.lbGenReq.Size = new System.Drawing.Size(180, 20);
            this.lbGenReq.Text = "generuji požadavek...";
            // 
            // lbSendReq
            // 
            this.lbSendReq.Location = new System.Drawing.Point(16, 70);
            this.lbSendReq.Name = "lbSendReq";
            this.lbSendReq.Size = new System.Drawing.Size(180, 20);
            this.lbSendReq.Text = "odesílám požadavek...";
            // 
            // lbProResp
            // 
            this.lbProResp.Location = new System.Drawing.Point(16, 86);
            this.lbProResp.Name = "lbProResp";
            this.lbProResp.Size = new System.Drawing.Size(180, 20);
            this.lbProResp.Text = "zpracovávám odpověď...";
            // 
            // lbStav
            // 
            this.lbStav.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbStav.Location = new System.Drawing.Point(16, 120);
            this.lbStav.Name = "lbStav";
            this.lbStav.Size = new System.Drawing.Size(127, 20);
            this.lbStav.Text = "ONLINE";
            this.lbStav.Visible = false;
            // 
            // FrmEET
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Yellow;
            this.ClientSize = new System.Drawing.Size(220, 152);
            this.ControlBox = false;
            this.Controls.Add(this.lbStav);
            this.Controls.Add(this.lbProResp);
            this.Controls.Add(this.lbSendReq);
            this.Controls.Add(this.lbGenReq);
            this.Controls.Add(this.lbCode);
            this.Controls.Add(this.lbCert);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lbCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(10, 97);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmEET";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmEET_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Releases the designer component container, if there is one, before the base form
        /// disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
