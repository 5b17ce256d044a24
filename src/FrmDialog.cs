/*
 * Shows a small modal message box whose buttons are chosen by an integer type passed to one of
 * three constructors, or builds an about box from a version and server string. Each button's click
 * handler, or the DialogResult set on it in the designer, decides the dialog result. Type 3 runs a
 * one-second countdown that closes with Cancel unless stopped. Type 4 enables OK only after the
 * user retypes a random four-digit code. FrmDialog_Load places the form using the ratio and corner
 * stored in conf, so every constructor must assign conf before the form is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio
{
    public partial class FrmDialog : Form
    {
        System.Windows.Forms.Timer tmrTimeout;
        System.Windows.Forms.Timer tmrPB;
        Configuration conf;
        int timeout;
        /// <summary>
        /// Set by the type-based constructor without a timeout when the type's tens digit is
        /// non-zero; turns the dialog orange.
        /// </summary>
        bool warn = false;

        public FrmDialog(Configuration conf, string caption, string text, int type, int timeout)
        {
            this.InitializeComponent();

            conf.StopAnimation(this);

            lbCaption.Text = caption;
            lbText.Text = text;

            btnAno.Visible = btnNe.Visible = (type == 1);
            btnOK.Visible = (type == 2 || type == 4);
            btnStop.Visible = (type == 3);

            this.timeout = timeout;
            // Worked example: timeout 5 shows "(5)" and stores 4, so ticks show 4, 3, 2 and 1, and
            // the fifth tick closes the form.
            if (type == 3) btnStop.Text = "Přerušit (" + timeout + ")";
            this.timeout--;

            if (type == 3)
            {
                this.tmrTimeout = new System.Windows.Forms.Timer();
                this.tmrTimeout.Interval = 1000;
                this.tmrTimeout.Tick += new System.EventHandler(this.tmrTimeout_Tick);
                this.tmrTimeout.Enabled = true;
            }

            if (type == 1) this.btnNe.Focus();

            conf.resizeFonts(this);

            this.conf = conf;

            this.Refresh();
        }

        public FrmDialog(Configuration conf, string verze, string server)
        {
            this.InitializeComponent();

            conf.StopAnimation(this);

            lbCaption.Text = "O aplikaci";
            lbText.Text = "plusMobile / plusSystem" + Environment.NewLine + "Verze: " + verze + Environment.NewLine + "Server: " + server + Environment.NewLine + "http://www.product-site.example";

            btnAno.Visible = btnNe.Visible = false;
            btnOK.Visible = true;
            btnStop.Visible = false;

            conf.resizeFonts(this);

            this.conf = conf;

            this.Refresh();
        }

        public FrmDialog(Configuration conf, string caption, string text, int type)
        {
            // The tens digit is a warning flag and the units digit is the layout, so 12 gives a
            // warning dialog with only OK.
            warn = (type / 10) > 0;
            type %= 10;

            this.InitializeComponent();

            conf.StopAnimation(this);

            lbCaption.Text = caption;
            lbText.Text = text;

            btnAno.Visible = btnNe.Visible = (type == 1);
            btnOK.Visible = (type == 2);
            btnStop.Visible = (type == 3);

            lbPattern.Visible = lbOpiste.Visible = tbWrite.Visible = (type == 4);
            btnStorno.Visible = (type == 4);

            btnFirst.Visible = btnSecond.Visible = (type == 5);

            if (type == 0)
            {
                pb1.Visible = false;

                this.tmrPB = new System.Windows.Forms.Timer();
                this.tmrPB.Interval = 100;
                this.tmrPB.Tick += new System.EventHandler(this.tmrPB_Tick);
                this.tmrPB.Enabled = false;
            }

            if (type == 4)
            {
                // Shrinks the text label to leave room for the code, the prompt label and the
                // input box, which sit around y 91 to 93.
                lbText.Size = new System.Drawing.Size(214, 52);
                // Next(9999) gives 0 to 9998, and the "0000" format pads it to four digits, so 7
                // appears as "0007".
                lbPattern.Text = new Random().Next(9999).ToString("0000");
                tbWrite.Focus();
            }
            else
            {
                lbText.Size = new System.Drawing.Size(214, 85);
            }

            if (type == 1) this.btnNe.Focus();
            if (type == 6)
            {
                btnAno.Visible  = btnNe.Visible = btnStorno.Visible = true;
                // Narrowed so Cancel fits at x 5 to the left of the Yes button at x 65.
                btnStorno.Size = new Size(54, 27);
            }
            
            conf.resizeFonts(this);

            this.conf = conf;

            if (warn)
            {
                this.BackColor = Color.Orange;
                conf.notifyChyba(null, Color.Orange);
            }

            // Only the message label is scaled here, by the same ratio used to place the form in
            // FrmDialog_Load.
            if (conf.isSpecResolution) this.lbText.Scale(conf.ratio);

            this.Refresh();
        }

        private void tmrTimeout_Tick(object sender, System.EventArgs e)
        {
            // Reaching zero closes with Cancel, the same result as pressing the stop button.
            if (timeout == 0)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            else
            {
                btnStop.Text = "Přerušit (" + timeout + ")";
                timeout--;
            }
        }

        private void tmrPB_Tick(object sender, System.EventArgs e)
        {
            // Counts 0 to 20, matching the designer Maximum, then wraps to 0 so the bar keeps
            // cycling.
            if (pb1.Value < 20)
            {
                pb1.Value = pb1.Value + 1;
            }
            else
            {
                pb1.Value = 0;
            }

            System.Windows.Forms.Application.DoEvents();
            pb1.Refresh();
            this.Refresh();
        }

        private void btnAno_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
        }

        private void btnNe_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Disabling the timer stops any later tick from running the countdown while the dialog
            // closes.
            if (this.tmrTimeout != null) this.tmrTimeout.Enabled = false;
            this.DialogResult = DialogResult.Cancel;
        }

        private void tbWrite_TextChanged(object sender, EventArgs e)
        {
            // Exact string match, so the OK button hides again if the user edits the text after a
            // match.
            btnOK.Visible = (tbWrite.Text == lbPattern.Text);
        }

        private void btnStorno_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void FrmDialog_Load(object sender, EventArgs e)
        {
            // Example: with ratio 2 the form sits at (20, 160) plus the corner offset.
            this.Location = new Point((int)(10 * conf.ratio.Width) + conf.corner.X, (int)(80 * conf.ratio.Height) + conf.corner.Y);
        }
    }
}
