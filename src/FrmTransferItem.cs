/*
 * Enters items into a transfer or, when isManipulation is set, into a manipulation document, one
 * scanned code at a time. Enter in tbEAN runs getItemDetails, which parses the code, asks pc for
 * the item with ASKITEM, fills the item fields from the '|'-separated reply and puts a quantity
 * into tbNumber. Enter in tbNumber then sends the item with ADDITEM or ADDTRANITEM, first
 * collecting serials through FrmSerial when the item needs them. itemID, typEvCisla and
 * serialNumber are set by the lookup and read by the add methods, so a lookup must come before an
 * add. The "Další >" button opens FrmTransferSummary, and an OK there closes this form with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;

namespace WelviVio
{
    public partial class FrmTransferItem : Form
    {
        private Configuration conf;
        private phCommSync pc;
        /// <summary>
        /// Item id from reply field 1; sent with every add.
        /// </summary>
        private int itemID;
        private bool isManipulation;
        /// <summary>
        /// Reply field 16; when nonzero, with conf.useBatch and no scanned serial, Enter in
        /// tbNumber opens FrmSerial.
        /// </summary>
        private int typEvCisla;

        public FrmTransferItem(Configuration conf, phCommSync pc, bool isManipulation)
        {
            InitializeComponent();
            this.conf = conf;
            this.pc = pc;
            // If conf.autoMark is true, this changes the box state and so runs
            // cbAuto_CheckStateChanged_1, which writes the same value back and saves the
            // configuration.
            this.cbAuto.Checked = conf.autoMark;
            this.isManipulation = isManipulation;
            this.llCinS.Visible = this.lbCinCaptS.Visible = isManipulation;
            lbBatch.Visible = lbSNcapt.Visible = conf.useBatch;
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                getItemDetails();
            }
        }

        /// <summary>
        /// Fills the form from a reply that has already been fetched (btnFind_Click passes an
        /// ASKITEMID reply with qty "1"). Unlike the other overload, it never submits automatically
        /// when autoMark is on.
        /// </summary>
        private void getItemDetails(string result, string qty, string text)
        {
            // Drops the leading ">>".
            result = result.Substring(2);
            string[] itemInfo = result.Split('|');
            itemID = int.Parse(itemInfo[1]);
            tbName.Text = itemInfo[3];
            tbNote.Text = itemInfo[11];
            tbEAN.Text = text;
            // Shows field 8 with field 10 in parentheses; tbNumber_TextChanged reads the part
            // before '(' as the stock limit.
            lbStock.Text = conf.FormatNumber(itemInfo[8]) + "(" + conf.FormatNumber(itemInfo[10]) + ")";
            lbBal.Text = conf.FormatNumber(itemInfo[12]);
            typEvCisla = int.Parse(itemInfo[16]);

            btnNext.Enabled = false;
            tbNumber.Enabled = true;
            // With batches, qty replaces the package count and tbNumber stays 1; otherwise qty
            // goes to tbNumber and the package count is 1. The product tbNumber × lbBal is the
            // quantity sent.
            if (conf.useBatch)
            {
                tbNumber.Text = "1";
                lbBal.Text = qty;
            }
            else
            {
                tbNumber.Text = qty;
                lbBal.Text = "1";
            }

            lbBatch.Text = serialNumber;
            tbNumber.SelectAll();
            tbNumber.Focus();
            // Setting tbNumber.Text validated against the old lbBal, so this call validates again
            // with the final values.
            tbNumber_TextChanged(tbNumber, null);
        }
        /// <summary>
        /// Serial read from a '-' code; newItem resets it. Empty means no serial was scanned.
        /// </summary>
        private string serialNumber = "";

        private void getItemDetails()
        {
            // In manipulation mode with batches, a '%' code sets the source location instead of an
            // item, e.g. "%A12" puts "A12" on llCinS.
            if (tbEAN.Text.StartsWith("%") && conf.useBatch && this.isManipulation)
            {
                llCinS.Text = tbEAN.Text.Replace("%", "");
                tbEAN.Text = "";
                tbEAN.Focus();
                return;
            }
            tbEAN.BackColor = Color.WhiteSmoke;
            string eanCode = "";
            string qty = "";
            // A 13-character code starting with '2' carries a quantity: the first six characters
            // plus seven zeros form the lookup code, and characters 7 to 11 hold the quantity with
            // conf.decimals decimals.
            if ((tbEAN.Text.StartsWith("2") || tbEAN.Text.StartsWith("2")) && tbEAN.Text.Length == 13)
            {
                eanCode = tbEAN.Text.Substring(0, 6) + "0000000";
                // With decimals 3 and a code ending "…6050000", the parts are "05" and "000",
                // giving "05,000", then "5," after trimming zeros.
                qty = (tbEAN.Text.Substring(7, 5 - conf.decimals) + "," + tbEAN.Text.Substring(12 - conf.decimals, conf.decimals)).TrimStart('0').TrimEnd('0');
                if (qty.StartsWith(",")) qty = "0" + qty;
                // "5," becomes "5"; a result like ",15" becomes "0,15" on the line above.
                if (qty.EndsWith(",")) qty = qty.TrimEnd(',');
            }
            else if (tbEAN.Text.StartsWith("-") && conf.useBatch)
            {
                // Layout "-code-qty-serial": values[0] is empty, so "-8590001-3-X77" gives code
                // "8590001", qty "3", serial "X77".
                string[] values = tbEAN.Text.Split('-');
                eanCode = values[1];
                qty = values[2];
                serialNumber = values[3];
            }
            else
            {
                eanCode = tbEAN.Text;
                qty = "1";
            }
            // Document type 2 in manipulation mode, 5 otherwise. A reply not starting with ">>" is
            // a communication error, and a bare ">>" means no item.
            string res = pc.getResponse("ASKITEM:" + (isManipulation ? 2:5) + ":" + eanCode);
            if (!res.StartsWith(">>"))
            {
                MessageBox.Show("Chyba komunikace");
                return;
            }
            if (res == ">>")
            {
                this.itemNotFound();
                return;
            }
            res = res.Substring(2);
            string[] itemInfo = res.Split('|');
            itemID = int.Parse(itemInfo[1]);
            tbName.Text = itemInfo[3];
            tbNote.Text = itemInfo[11];
            // For a quantity code, the box now shows the zeroed lookup code instead of the scan.
            tbEAN.Text = eanCode;
            lbStock.Text = conf.FormatNumber(itemInfo[8]) + "(" + conf.FormatNumber(itemInfo[10]) + ")";
            lbBal.Text = conf.FormatNumber(itemInfo[12]);
            btnNext.Enabled = false;
            tbNumber.Enabled = true;
            typEvCisla = int.Parse(itemInfo[16]);
            tbNumber.Text = qty;
            lbBatch.Text = serialNumber;
            tbNumber.SelectAll();
            tbNumber.Focus();
            // Submits at once by faking Enter; if tbNumber was marked invalid, tbNumber_KeyPress
            // ignores it.
            if (conf.autoMark)
            {
                tbNumber.Text = tbNumber.Text.Replace('.', ',');
                KeyPressEventArgs ee = new KeyPressEventArgs('\r');
                this.tbNumber_KeyPress(tbNumber, ee);
            }
        }

        /// <summary>
        /// Clears the item fields and disables quantity entry, but itemID and typEvCisla keep their
        /// previous values.
        /// </summary>
        private void itemNotFound()
        {
            System.Media.SystemSounds.Exclamation.Play();
            tbEAN.BackColor = Color.LightCoral;
            tbName.Text = "";
            tbNote.Text = "";
            lbStock.Text = "";
            lbBal.Text = "";
            tbNumber.Enabled = false;
            btnNext.Enabled = true;
            tbEAN.SelectAll();
            tbEAN.Focus();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void tbNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // LightCoral marks a quantity rejected by tbNumber_TextChanged; Enter does nothing
                // then.
                if (tbNumber.BackColor != Color.LightCoral)
                {
                    tbNumber.Text = tbNumber.Text.Replace('.', ',');
                    if (typEvCisla != 0 && conf.useBatch && serialNumber == "")
                    {
                        // FrmSerial receives the total quantity tbNumber × lbBal; each returned
                        // line is then added with its own quantity.
                        FrmSerial frmSerial = new FrmSerial(itemID, typEvCisla, double.Parse(tbNumber.Text.Replace('.', ',')) * double.Parse(lbBal.Text), conf.compSerial, conf, 5, pc, 1,"");
                        if (frmSerial.ShowDialog() == DialogResult.OK)
                        {
                            foreach (FrmSerial.line l in frmSerial.serials)
                            {
                                this.addItemSerial(l.mj, l.serial.Replace("NEDEF.", ""));
                            }
                            // addItemSerial does not reset the form, so the reset happens here
                            // once all lines are sent, whether or not each add succeeded.
                            this.newItem();
                        }
                    }
                    else
                    {
                        this.addItem();
                    }
                }
            }
        }

        private string activityS = "";
        private string activityT = "";

        /// <summary>
        /// A quantity of "0" skips sending and just resets the form.
        /// </summary>
        private void addItemSerial(double qty, string serial)
        {
            if (tbNumber.Text == "0")
            {
                this.newItem();
                return;
            }
            string res;
            if (this.isManipulation)
            {
                // The location link text with its "NEDEF." placeholder removed.
                activityS = llCinS.Text.Replace("NEDEF.", "");
                // Manipulation sends two ADDITEM lines, +qty with activityS then -qty with
                // activityT; res keeps the second reply, which is the one compared with OK below.
                res = pc.getResponse("ADDITEM:" + 2 + ":1:" + itemID + ":" +
                    qty.ToString().Replace('.', ',') + ":" + 0 + ":" + 0 + ":" + 0 + ":" + serial + ":" + activityS + ":0");
                res = pc.getResponse("ADDITEM:" + 2 + ":1:" + itemID + ":" +
                    (-1 * qty).ToString().Replace('.', ',') + ":" + 0 + ":" + 0 + ":" + 0 + ":" + serial + ":" + this.activityT + ":0");
            }
            else
            {
                // ADDTRANITEM takes the quantity with '.' as separator, while ADDITEM takes ','.
                res = pc.getResponse("ADDTRANITEM:5:" + itemID + ":" + qty.ToString().Replace(',', '.') + ":" + serial);
            }
            if (res != "OK")
            {
                MessageBox.Show("Chyba při vkládání položky");
            }
        }

        private void addItem()
        {
            if (tbNumber.Text == "0")
            {
                this.newItem();
                return;
            }
            string res= "";
            if (this.isManipulation)
            {
                activityS = llCinS.Text.Replace("NEDEF.", "");
                // Quantity is tbNumber × lbBal, e.g. 2 × 6 = 12.
                res = pc.getResponse("ADDITEM:" + 2 + ":1:" + itemID + ":" +
                    (double.Parse(tbNumber.Text.Replace('.', ',')) * double.Parse(lbBal.Text.Replace('.',',' ))).ToString().Replace('.', ',') + ":" + 0 + ":" + 0 + ":" + 0 + ":" + serialNumber + ":" + activityS + ":0");
                res = pc.getResponse("ADDITEM:" + 2 + ":1:" + itemID + ":" +
                    (-1 * double.Parse(tbNumber.Text.Replace('.', ',')) * double.Parse(lbBal.Text.Replace('.', ','))).ToString().Replace('.', ',') + ":" + 0 + ":" + 0 + ":" + 0 + ":" + serialNumber + ":" + this.activityT + ":0");
            }
            else
            {
                res = pc.getResponse("ADDTRANITEM:5:" + itemID + ":" + (double.Parse(tbNumber.Text.Replace('.', ',')) * double.Parse(lbBal.Text.Replace('.', ','))).ToString().Replace(',', '.') + ":" + serialNumber);
            }
            if (res != "OK")
            {
                // On failure the item stays on screen so Enter can retry.
                MessageBox.Show("Chyba při vkládání položky");
                return;
            }
            this.newItem();
        }

        private void newItem()
        {
            // Unchecking cbEnableBack runs its handler if it was checked.
            this.btnBack.Enabled = this.cbEnableBack.Checked = false;
            tbEAN.BackColor = Color.LightGreen;
            // Clearing the serial lets the next item without a serial code go through FrmSerial.
            serialNumber = "";
            tbEAN.Text = "";
            tbName.Text = "";
            tbNote.Text = "";
            lbStock.Text = "";
            tbNumber.Text = "";
            lbBatch.Text = "";
            tbNumber.BackColor = Color.WhiteSmoke;
            lbBal.Text = "";
            this.lbCinCaptS.Visible = this.llCinS.Visible = isManipulation;
            this.lbSNcapt.Visible = this.lbBatch.Visible = conf.useBatch;
            btnNext.Enabled = true;
            tbEAN.Focus();
        }

        private string lastNumber = "1";

        private void tbNumber_TextChanged(object sender, EventArgs e)
        {
            lastNumber = tbNumber.Text.Replace('.', ',');
            try
            {
                // Any exception marks the field red: more than six characters, a total above the
                // stock shown before '(' (only when conf.canIssueToMinus is false), or text that
                // does not parse, which includes empty lbBal or lbStock. Example: "3" × bal "6" =
                // 18 against stock "10(2)" is red.
                if (tbNumber.Text.Length > 6) throw (new Exception(""));
                if (( double.Parse(tbNumber.Text.Replace('.', ',')) * double.Parse(lbBal.Text.Replace('.', ','))) > 
                    double.Parse(lbStock.Text.Replace("*", "").Substring(0, lbStock.Text.Replace("*", "").IndexOf('('))) && !conf.canIssueToMinus) throw new Exception("");
                double.Parse(lastNumber);
                tbNumber.BackColor = Color.LightGreen;
            }
            catch { tbNumber.BackColor = Color.LightCoral; }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            this.addItem();
        }

        private void tbNumber_GotFocus(object sender, EventArgs e)
        {
            tbNumber.BackColor = Color.LightGreen;
            // Remembered so btnKeyb_Click can return focus here.
            conf.lastFocused = sender;
        }

        private void tbNumber_LostFocus(object sender, EventArgs e)
        {
            if (tbNumber.BackColor != Color.LightCoral) tbNumber.BackColor = Color.WhiteSmoke;
        }

        /// <summary>
        /// Wired to btnNext ("Další &gt;"); opens the summary for type 5 and, unless it returns OK,
        /// goes back to scanning.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            FrmTransferSummary showTransfer = new FrmTransferSummary(conf, pc, 5, this.isManipulation);
            if (showTransfer.ShowDialog() == DialogResult.OK)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                tbEAN.BackColor = Color.LightGreen;
                tbEAN.SelectAll();
                tbEAN.Focus();
            }
        }

        /// <summary>
        /// Reachable only after cbEnableBack is checked and its warning is shown.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void tbEAN_TextChanged(object sender, EventArgs e)
        {
            // The summary button is enabled only while the code box is empty.
            if (tbEAN.Text != "")
            {
                btnNext.Enabled = false;
            }
            else
            {
                btnNext.Enabled = true;
            }
        }

        private void btnKeyb_Click(object sender, EventArgs e)
        {
            conf.showKeyb();
            try
            {
                ((TextBox)conf.lastFocused).Focus();
            }
            catch { }
        }

        private void tbEAN_LostFocus(object sender, EventArgs e)
        {
        }

        private void input_GotFocus(object sender, EventArgs e)
        {
            conf.lastFocused = sender;
        }

        private void cbEnableBack_CheckStateChanged_1(object sender, EventArgs e)
        {
            if (cbEnableBack.Checked)
            {
                MessageBox.Show("Stisknutím tlačítka Zpět zahodíte položky rozdělaného dokladu!");
            }
            btnBack.Enabled = cbEnableBack.Checked;
            // A green code box means no item is loaded, so focus goes back to it; otherwise it
            // goes to the quantity.
            if (tbEAN.BackColor == Color.LightGreen)
            {
                tbEAN.Focus();
            }
            else
            {
                tbNumber.Focus();
            }
        }

        private void cbAuto_CheckStateChanged_1(object sender, EventArgs e)
        {
            tbEAN.Focus();
            conf.autoMark = cbAuto.Checked;
            // The choice is saved at once.
            conf.saveConf();
        }

        private void llCin_Click(object sender, EventArgs e)
        {
            FrmCinnost frmCin = new FrmCinnost(((LinkLabel)sender).Text);
            frmCin.ShowDialog();
            llCinS.Text = frmCin.tbCin.Text.Replace("%", "");
            // "NEDEF." is the placeholder the add methods remove before sending.
            if (llCinS.Text == "") llCinS.Text = "NEDEF.";
        }

        private void FrmTransferItem_Load(object sender, EventArgs e)
        {

        }

        private void btnFind_Click_1(object sender, EventArgs e)
        {

        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            FrmSearch fs = new FrmSearch(conf, pc, 5, true, true);
            // Yes from the search form means an item was chosen; it is fetched by id with the same
            // error handling as a scan.
            if (fs.ShowDialog() == DialogResult.Yes)
            {
                tbEAN.Text = "";
                tbEAN.BackColor = Color.WhiteSmoke;
                string res = pc.getResponse("ASKITEMID:" + (isManipulation ? 2 : 5) + ":" + fs.selectedID);
                if (!res.StartsWith(">>"))
                {
                    MessageBox.Show("Chyba komunikace");
                    return;
                }
                if (res == ">>")
                {
                    this.itemNotFound();
                    return;
                }
                getItemDetails(res, "1", "");
            }
        }
    }
}
