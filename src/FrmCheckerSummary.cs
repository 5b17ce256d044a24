/*
 * Shows a summary of one check document fetched from the server through pc, lets the user review
 * and remove checked items, then collects finishing details in FrmCheckerFinish and sends them
 * back. The constructor fetches the summary unless conf.fastCheck is set; in that case Load opens
 * the finish dialog at once. The caller reads the outcome from DialogResult: Cancel for back,
 * Abort after a communication error or when a new check is requested, OK otherwise.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace WelviVio
{
    public partial class FrmCheckerSummary : Form
    {
        private Configuration conf;

        private phCommSync pc;
        private int dokladType;
        private string pT = "";
        string[] orderStates = { "kompletní", "neúplná" };
        FrmCheckerItem item;
        FrmCheckerFinish frmCheckerFinish;
       
        public FrmCheckerSummary(Configuration conf, phCommSync pc, int dokladType, FrmCheckerItem item)
        {

            InitializeComponent();
            this.pc = pc;
            this.item = item;
            this.dokladType = dokladType;
            this.conf = conf;
          
            // dokladType is 1-based here, so type 1 takes the first entry of namesKontrola.
            this.Text = conf.namesKontrola[dokladType - 1];
            lbCaption.Text = conf.namesKontrola[dokladType - 1] + " - shrnutí";
       
            this.chPrint.Checked = conf.defaultPrint;
            btnFinish.Visible = true;
            
            if (!conf.fastCheck)
                updateTable();
           
        }

        internal void updateTable()
        {
            // A valid reply is ">>" followed by '|'-separated fields: state flag, item count, unit
            // count. For example, ">>0|3|4.5" shows "kompletní" in green, then 3 and 4,5.
            string response = pc.getResponse("CHECKERSUMMARY:" + dokladType + ":");

            if (!response.StartsWith(">>"))
            {
                MessageBox.Show("Chyba komunikace");

                DialogResult = DialogResult.Abort;
                Close();
                return;
            }
            response = response.Substring(2);
            String[] s = response.Split('|');
            if (s[0] == "0")
            {
                lbCheck.Text = orderStates[0];
                lbCheck.ForeColor = Color.Green;
            }
            else
            {
                lbCheck.Text = orderStates[1];
                lbCheck.ForeColor = Color.Red;
            }
            // Decimal points become commas for display.
            lbItems.Text = s[1].Replace('.', ',');
            lbPieces.Text = s[2].Replace('.', ',');
      

        }

      
       

        private void btnBack_Click(object sender, EventArgs e)
        {
           
            this.DialogResult = DialogResult.Cancel;
            this.Close();

        }

        void finish()
        {
            string s = "";
            // Fields are joined with ':', so colons in the date become '#'. This needs
            // frmCheckerFinish, which btnFinish_Click creates before calling here.
            s = pc.getResponse("CHECKERFINISH:"+ dokladType+":0:" + (string)frmCheckerFinish.lbStatus.Tag + ":" + frmCheckerFinish.lbDate.Text.Replace(":", "#") + ":" + frmCheckerFinish.lbUser.Text + ":" +  frmCheckerFinish.tbParcel.Text + ":" + frmCheckerFinish.tbNote.Text);

            if (s != ">>OK")
            {
                lbStatus.Visible = true;
                lbStatus.Text = "Chyba při ukládání!";
                lbStatus.Refresh();

                return;
            }
            lbStatus.Visible = true;

            lbStatus.Text = "Kontrola dokončena";
            lbStatus.Refresh();
            // Sleeps on the UI thread for conf.wait seconds; the Refresh above draws the message
            // first, because nothing repaints during the sleep.
            System.Threading.Thread.Sleep(conf.wait * 1000);

            // Abort tells the caller to start a new check rather than end.
            if (frmCheckerFinish.cbNewChecker.Checked)
                this.DialogResult = DialogResult.Abort;
            else
                this.DialogResult = DialogResult.OK;
            this.Close();

        }


        private void btnShowItems_Click(object sender, EventArgs e)
        {
            FrmListChecker frm = new FrmListChecker(conf, pc, dokladType);
            DialogResult dr = frm.ShowDialog();
            if (dr == DialogResult.OK)
            {

                // Each returned row with a non-empty column 6 is deleted on the server by its
                // column 0 key. The matching row in item.tableContent gets column 2 set to "0",
                // and the summary is then fetched again.
                for (int i = frm.tableContent.GetLength(0) - 1; i >= 0; i--)
                {
                    if (frm.tableContent[i, 6] != "")
                    {
                        pc.getResponse("DELITEMCHECKER:" + dokladType + ":" + frm.tableContent[i, 0]);

                        for (int j = 0; j < item.tableContent.GetLength(0); j++)
                        {
                            if (item.tableContent[j, 0] == frm.tableContent[i, 0])
                            {
                                item.tableContent[j, 2] = "0";
                                break;
                            }
                        }
                    }
                }
                updateTable();
            }
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            frmCheckerFinish = new FrmCheckerFinish(conf, pc, this.dokladType);
           
            DialogResult dr = frmCheckerFinish.ShowDialog();
            if (dr == DialogResult.OK)
            {
                
                this.Refresh();
               
                finish();
            }
        }

        private void FrmCheckerSummary_Load(object sender, EventArgs e)
        {
            // In fast check mode the summary is never shown; the finish dialog opens as soon as
            // the form loads.
            if (conf.fastCheck)
                btnFinish_Click(null, null);
        }


    }
}
