/*
 * Looks up a document by the number typed into tbPairBy and shows its header: date, prices, and
 * the billing and delivery addresses. If the document is not blocked, the user can start a check,
 * which opens FrmCheckerItem. Pressing Enter in the box calls getCheckerDetails, which sends a
 * CHECKSLIP request through pc and parses the '|'-separated reply. It stores the reply's check
 * kind in kontrola, which btnNext_Click later sends with CHECKCREATE and passes to the item form.
 * The hidePrice, dodaci and fastCheck settings are read from conf, and conf saves any changes to
 * dodaci and fastCheck.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio
{
    public partial class FrmCheckerHeader : Form
    {
        Configuration conf;
        phCommSync pc;
        private int dokladType;

        public FrmCheckerHeader (Configuration conf, phCommSync pc)
	    {
            InitializeComponent();
            this.conf = conf;
            this.pc = pc;

            cbFast.Checked = conf.fastCheck;
            // The four price controls start shown or hidden together according to conf.hidePrice.
            lbPrice.Visible =lbPriceVAT.Visible = lbPriceVATcapt.Visible = lbPriceCapt.Visible = !conf.hidePrice;
        }

        private void tbPairBy_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') getCheckerDetails();
        }

        private void getCheckerDetails()
        {

            // A leading "ITF" is removed, so only the rest of the text is sent and kept in the
            // box.
            if (tbPairBy.Text.StartsWith("ITF")) tbPairBy.Text = tbPairBy.Text.Substring(3);

            string response = pc.getResponse("CHECKSLIP:" + dokladType + ":" + tbPairBy.Text);
            if (!response.StartsWith(">>"))
            {
                MessageBox.Show("Chyba komunikace");
                return;
            }

            // A reply of exactly ">>0:" means no document matched, and every field is cleared.
            if (response == ">>" + "0" + ":")
            {
                itemNotFound();
                return;
            }                       

            // The reply is ">>", a one-character check kind, one separator character, then
            // '|'-separated fields. For example, ">>2:a|b|..." gives kontrola "2" and a field list
            // starting "a", "b".
            kontrola = response.Substring(2, 1);
                        
            response = response.Substring(4);
            string[] list = response.Split('|');
            
            tbPairBy.BackColor = Color.LightGreen;
            tbPairBy.Text = list[1];
            try
            {
                customerID = int.Parse(list[10]);
            }
            catch
            {
                customerID = 0;
            }
            int blocked = 0;
            // Only the exact text "False" in field 12 counts as not blocked. Any other value
            // blocks the document and disables Next below.
            blocked = list[12] == "False" ? 0 : 2;

            // kontrola is 1-based: a kind of "2" takes namesKontrola[1].
            lbCaption.Text = conf.namesKontrola[int.Parse(kontrola) - 1];
            lbCompany.Text = list[2];
            lbName.Text = list[3];
            lbStreet.Text = list[4];
            lbCity.Text = list[5];
            lbPSC.Text = list[6];

            lbFirma2.Text = list[13];
            lbName2.Text = list[14];
            lbStreet2.Text = list[15];
            lbCity2.Text = list[16];
            lbPSC2.Text = list[17];

            if (conf.dodaci)
            {
                lbName2.Visible = true;
                lbFirma2.Visible = true;
                lbStreet2.Visible = true;
                lbCity2.Visible = true;
                lbPSC2.Visible = true;
            }

            foreign = list[18];

            // Only the text before the first space of field 7 is shown.
            lbDate.Text = list[7].Substring(0, list[7].IndexOf(' '));

            // An empty currency code in field 18 means the amounts are net and VAT-inclusive
            // prices in fields 8 and 9. Otherwise, field 19 is shown alone with that currency.
            if (list[18] == "")  // cena v CZK
            {
                lbPrice.Text = conf.FormatPrice(list[8], true);
                lbPriceVAT.Text = conf.FormatPrice(list[9], true);
                lbPriceVATcapt.Visible = !conf.hidePrice;
                lbPriceVAT.Visible = !conf.hidePrice;
            }
            else     // cena v cizí měně               
            {
                lbPrice.Text = conf.FormatPrice(list[19], list[18]);
                lbPriceVAT.Visible = false;
                lbPriceCapt.Text = "Cena (cizí měna):";
                lbPriceVATcapt.Visible = false;
            }

            if (blocked > 1)
            {
                btnNext.Enabled = false;
                tbPairBy.SelectAll();
                tbPairBy.Focus();
                return;
            }
            else
            {
                btnNext.Enabled = true;
                btnNext.Focus();
            }
        }

        /// <summary>
        /// Resets the form for a new number: it clears every label, restores the caption, disables
        /// Next and marks the box coral with its text selected for retyping.
        /// </summary>
        private void itemNotFound()
        {
            lbName.Text = "";
            lbCompany.Text = "";
            lbStreet.Text = "";
            lbCity.Text = "";
            lbDate.Text = "";
            lbPSC.Text = "";

            lbName2.Text = "";
            lbFirma2.Text = "";
            lbStreet2.Text = "";
            lbCity2.Text = "";
            lbPSC2.Text = "";

            lbPrice.Text = "";
            lbPriceVAT.Text = "";

            lbCaption.Text = "Zadejte číslo dokladu";
            btnNext.Enabled = false;
            tbPairBy.BackColor = Color.LightCoral;
            tbPairBy.SelectAll();
            tbPairBy.Focus();

        }

        private void lbCity_ParentChanged(object sender, EventArgs e)
        {

        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // The server must answer exactly "OK". Any other reply is shown to the user as is, and
            // no item form opens.
            string response = pc.getResponse("CHECKCREATE:0:" + kontrola + ":" + tbPairBy.Text);
            if (response != "OK")
            {
                MessageBox.Show(response);
                return;
            }

            FrmCheckerItem form = new FrmCheckerItem(conf, pc, int.Parse(kontrola), tbPairBy.Text);
            // OK closes this form as well. Retry clears everything for the next document. Any
            // other result keeps the number selected so it can be retried.
            DialogResult result = form.ShowDialog();

            if (result == DialogResult.OK)
            {                
                Close();
            }
            else if(result == DialogResult.Retry)
            {
                itemNotFound();
                tbPairBy.BackColor = Color.LightGreen;
                tbPairBy.Text = "";
                tbPairBy.Focus();
            }
            else
            {
                tbPairBy.SelectAll();
                tbPairBy.Focus();
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnKeyb_Click(object sender, EventArgs e)
        {
            // lastFocused is set by tbPairBy_GotFocus, and focus goes back to it after the
            // keyboard is shown. A failed cast or a null value is silently ignored.
            conf.showKeyb();
            try
            {
                ((TextBox)conf.lastFocused).Focus();
            }
            catch
            {
            }
        }

        private void tbPairBy_GotFocus(object sender, EventArgs e)
        {
            conf.lastFocused = sender;
        }

        private void lbPriceVAT_ParentChanged(object sender, EventArgs e)
        {

        }

        private void btnDodFak_Click(object sender, EventArgs e)
        {
            lbName2.Visible = !lbName2.Visible;
            lbFirma2.Visible = !lbFirma2.Visible;
            lbStreet2.Visible = !lbStreet2.Visible;
            lbCity2.Visible = !lbCity2.Visible;
            lbPSC2.Visible = !lbPSC2.Visible;

            // All five delivery labels toggle together, so lbPSC2 stands for their shared state,
            // which is saved for the next lookup.
            conf.dodaci = lbPSC2.Visible;
            conf.saveConf();

        }

        private void tbPairBy_TextChanged(object sender, EventArgs e)
        {

        }

        private string centre = "";

        private string foreign = "";

        private string actionName = "";

        private string kontrola = "0";

        private void cbFast_CheckStateChanged(object sender, EventArgs e)
        {
            // The option is saved at once, and focus goes back to the number box for the next
            // entry.
            conf.fastCheck = cbFast.Checked;
            conf.saveConf();
            tbPairBy.Focus();
        }

        private int customerID = -1;
    }
}
