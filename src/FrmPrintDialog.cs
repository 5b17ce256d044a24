/*
 * Offers a choice of send only, send and print, or send and internal print, plus a back button.
 * Each button's preset DialogResult (Yes, Retry, Ignore, Cancel) becomes the ShowDialog result.
 * The constructor adapts the caption to the offline flag and shows the internal-print button only
 * when typMobilni is 1 and offline is true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio
{
    public partial class FrmPrintDialog : Form
    {
        Configuration conf;
        public FrmPrintDialog(bool offline, Configuration conf)
        {
            this.InitializeComponent();
            conf.StopAnimation(this);
            bool gp = conf.typMobilni == 1; 

            lbTrening.Visible = conf.typMobilni == 4 && conf.FMtrening;

            //uprava textu caption label podle toho odkud byla zavolana
            if (offline) { lbCaption.Text = "Uložení a tisk dokladu"; } else { lbCaption.Text = "Odeslání a tisk dokladu"; }

            btnSendPrintInternal.Visible = gp && offline; 

            //přeskálování fontů
            conf.resizeFonts(this);
            this.conf = conf;

            this.Refresh();
        }

        private void FrmPrintDialog_Load(object sender, EventArgs e)
        {
            // Offsets of 10 and 70 are scaled by conf.ratio and added to conf.corner. For example,
            // a ratio of 2 by 1.5 with corner (0,26) gives (20,131).
            this.Location = new Point((int)(10 * conf.ratio.Width) + conf.corner.X, (int)(70 * conf.ratio.Height) + conf.corner.Y);
        }
    }
}
