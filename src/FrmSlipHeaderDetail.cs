/*
 * Edits the extra header options of a slip owned by the parent FrmSlipHeader: centre, activity,
 * free text, order number, foreign currency with its rate, and the zero-VAT flag. The constructor
 * copies the parent's current values into the controls. Load then fills the centre and activity
 * lists from the server through pc, and fills the currency list only when conf.CiziMena is set.
 * The ratios dictionary built from the currency reply later supplies the rate whenever another
 * currency is selected. Uložit writes everything back to the parent and to conf.lastCentre and
 * conf.lastActivity and closes with OK; Zpět closes with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Drawing;

namespace WelviVio
{
    public partial class FrmSlipHeaderDetail : Form
    {
        /// <summary>
        /// Only copies state here; the combo boxes stay empty until FrmSlipHeaderDetail_Load
        /// fetches their lists.
        /// </summary>
        public FrmSlipHeaderDetail(Configuration conf, phCommSync pc, FrmSlipHeader parent)
        {
            InitializeComponent();
            conf.StopAnimation(this);
            this.conf = conf;
            this.pc = pc;
            this.parent = parent;
            // Changing CheckState to Checked raises cbText_CheckStateChanged, which enables and
            // focuses tbText.
            cbText.CheckState = parent.userText ? CheckState.Checked : CheckState.Unchecked;
            tbText.Text = parent.text;
            cbNoVAT.Checked = parent.noVAT;
            ratios = new Dictionary<string, double>();
            
            lbDomaci.Text = conf.mena;
            ratios = new Dictionary<string, double>();

            // The financial panel is hidden for the document types in the list, and the order
            // number row is shown only for types 0 and 2.
            pnlFin.Visible = !conf.isIN(parent.dokladType, "4,5,10,11,14");
            lbOrdNumCapt.Visible = tbOrdNumber.Visible = conf.isIN(parent.dokladType, "0,2");
            tbOrdNumber.Text = parent.numOrder;
           
            conf.resizeFonts(this);
         }

        /// <summary>
        /// Sends a TASK=FOREIGN request and fills cboForeign and ratios from the CURRENCY nodes. A
        /// currency already stored on the document wins over the server list: selecting it first
        /// lets cboForeign_TextChanged_1 show the server rate, then the stored ratio overwrites it.
        /// For example, EUR stored at 25.1 with the server sending 25.365 ends showing 25.1.
        /// </summary>
        private void loadCiziMeny(string foreign, double ratio)
        {
            Dictionary<string, string> t = new Dictionary<string, string>() { { "TASK", "FOREIGN" } };
            XmlDocument p = pc.getResponseXML(pc.convertToXml("REQUEST", t), true);
            // With no reply the list is empty, and only a currency stored on the document is
            // offered, below.
            XmlNodeList curr = (p ?? new XmlDocument()).GetElementsByTagName("CURRENCY");
            if ((curr.Count > 0 || (p == null && foreign != "")) && !conf.isIN(parent.dokladType, "4,5,9,11"))
            {
                cbForeign.Enabled = true;
            }
            else
            {
                cbForeign.Enabled = false;
            }
            cboForeign.Items.Clear();
            ratios.Clear();
            foreach (XmlNode x in curr)
            {
                // Duplicate currency names are skipped, so the first node's RATIO is the one kept.
                if (!ratios.ContainsKey(conf.getValue(x, "CURRENCY")))
                {
                    cboForeign.Items.Add(conf.getValue(x, "CURRENCY"));
                    ratios.Add(conf.getValue(x, "CURRENCY"), conf.getValueDouble(x, "RATIO"));
                }
            }
            if (foreign != "")
            {
                // Checking the box raises cbForeign_CheckStateChanged, which enables the rate
                // controls only if cbForeign is enabled.
                cbForeign.CheckState = CheckState.Checked;
                if (!cboForeign.Items.Contains(foreign))
                    cboForeign.Items.Add(foreign);
                cboForeign.SelectedItem = foreign;
                llKurz.Text = ratio.ToString();
                tbKurz.Text = ratio.ToString();
            }
            else
            {
                cbForeign.CheckState = CheckState.Unchecked;
                // Preselecting the first currency fills the rate and caption even while the box is
                // unchecked, so checking it later shows a rate at once.
                if (cboForeign.Items.Count > 0)
                    cboForeign.SelectedIndex = 0;
            }
        }
            
        

        /// <summary>
        /// Requests centres, then activities, as two separate server calls. If the centres reply is
        /// null, the method returns before activities are requested, and the activity controls keep
        /// their designer state.
        /// </summary>
        private void loadCentresAndActivities()
        {
            Dictionary<string, string> t = new Dictionary<string, string>() { { "TASK", "CENTRES" } };
            XmlDocument p = pc.getResponseXML(pc.convertToXml("REQUEST", t), true);
            if (p == null) { return; }
            XmlNodeList cent = p.GetElementsByTagName("CENTRE");
            if (cent.Count > 0)
            {
                chbCentre.Enabled = true;
            }
            else
            {
                chbCentre.Enabled = false;
            }
            cbCentre.Items.Clear();
            ciselnik s;
            foreach (XmlNode x in cent)
            {

                s = new ciselnik(conf.getValueInt(x, "ID"), conf.getValue(x, "IDS"), conf.getValue(x, "STEXT"));
                cbCentre.Items.Add(s);
                // Preselects the entry whose ID matches the last used centre; if none matches, the
                // first entry is chosen below.
                if (s.ID == conf.lastCentre)
                {
                    cbCentre.SelectedItem = s;
                }
            }
            if (cbCentre.Items.Count == 0)
            {
                chbCentre.CheckState = CheckState.Unchecked;
                chbCentre.Enabled = false;
                cbCentre.Enabled = false;
            }
            else
            {
                if (cbCentre.SelectedItem == null && cbCentre.Items.Count > 0)
                    cbCentre.SelectedIndex = 0;
                // -1 means no centre. Checking the box raises chbCentre_CheckStateChanged, which
                // stores the selected ID in conf.lastCentre. So a stale lastCentre of 7 that is
                // not in the list becomes the first entry's ID.
                if (conf.lastCentre != -1)
                {
                    chbCentre.CheckState = CheckState.Checked;
                }
                else
                {
                    chbCentre.CheckState = CheckState.Unchecked;
                }
            }
            t = new Dictionary<string, string>() { { "TASK", "ACTIVITIES" } };
            p = pc.getResponseXML(pc.convertToXml("REQUEST", t), true);
            if (p == null) { return; }
            cent = p.GetElementsByTagName("ACTIVITY");
            if (cent.Count > 0)
            {
                chbActivity.Enabled = true;
            }
            else
            {
                chbActivity.Enabled = false;
            }
            cbActivity.Items.Clear();
            ciselnik ac;
            foreach (XmlNode x in cent)
            {
                ac = new ciselnik(conf.getValueInt(x, "ID"), conf.getValue(x, "IDS"), conf.getValue(x, "STEXT"));
                cbActivity.Items.Add(ac);
                if (ac.ID == conf.lastActivity)
                {
                    cbActivity.SelectedItem = ac;
                }
            }
            if (cbActivity.Items.Count == 0)
            {
                chbActivity.CheckState = CheckState.Unchecked;
                chbActivity.Enabled = false;
                cbActivity.Enabled = false;
            }
            else
            {
                if (cbActivity.SelectedItem == null && cbActivity.Items.Count > 0)
                    cbActivity.SelectedIndex = 0;
                if (conf.lastActivity != -1)
                {
                    chbActivity.CheckState = CheckState.Checked;
                }
                else
                {
                    chbActivity.CheckState = CheckState.Unchecked;
                }
            }

        }

        /// <summary>
        /// Writes the dialog's values into the parent; -1 is stored for an unchecked centre or
        /// activity. The rate is read from llKurz, so a value typed in tbKurz counts only after
        /// Enter copies it there.
        /// </summary>
        private void btnFinish_Click_1(object sender, EventArgs e)
        {
            parent.numOrder = tbOrdNumber.Text;
            parent.centreID = chbCentre.Checked ? ((ciselnik)cbCentre.SelectedItem).ID : -1;
            parent.activityID = chbActivity.Checked ? ((ciselnik)cbActivity.SelectedItem).ID : -1;
            conf.lastCentre = parent.centreID;
            conf.lastActivity = parent.activityID;
            parent.userText = cbText.Checked;
            parent.text = cbText.Checked ? tbText.Text : "";
            
            if (cbForeign.Checked)
            {
                double r;
                try { r = double.Parse(llKurz.Text); }
                catch { r = -1; }
                // An unparsable rate gives r = -1 here. The rate editor is reopened and the dialog
                // stays open without setting a result. Zero passes this check.
                if (r < 0 || double.IsNaN(r))
                {
                    llKurz_Click_1(sender, e);
                    return;
                }
                parent.ratio = r;
                parent.foreign = cboForeign.SelectedItem.ToString();
            }
            else
            {
                // Without a foreign currency the parent gets an empty currency name and ratio 1.0.
                parent.ratio = 1.0;
                parent.foreign = "";
            }
            parent.noVAT = cbNoVAT.Checked;
            
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// On OS version strings containing "NT" it starts TabTip and falls back to osk; any
        /// failure is swallowed. Other systems use conf.showKeyb.
        /// </summary>
        private void btnKeyb_Click(object sender, EventArgs e)
        {
            if (System.Environment.OSVersion.ToString().Contains("NT"))
            {
                try
                {
                    System.Diagnostics.Process.Start(@"C:\Program Files\Common Files\Microsoft Shared\ink\TabTip.exe", null);
                }
                catch { try { System.Diagnostics.Process.Start(@"c:\WINDOWS\system32\osk.exe", null); }catch{} }
            }
            else
                conf.showKeyb();
        }

        

        /// <summary>
        /// The combo follows the checkbox only while the checkbox itself is enabled. The ID goes
        /// into conf at once, so it persists even if the dialog is later cancelled. Changing the
        /// combo afterwards is picked up only by btnFinish_Click_1.
        /// </summary>
        private void chbActivity_CheckStateChanged(object sender, EventArgs e)
        {
            cbActivity.Enabled = chbActivity.Checked && chbActivity.Enabled;
            if (chbActivity.Checked && cbActivity.SelectedItem != null)
            {
                conf.lastActivity = ((ciselnik)cbActivity.SelectedItem).ID;
                cbActivity.Focus();
            }
            else
                conf.lastActivity = -1; 

        }

        /// <summary>
        /// Same rules as the activity handler, applied to the centre checkbox, combo and
        /// conf.lastCentre.
        /// </summary>
        private void chbCentre_CheckStateChanged(object sender, EventArgs e)
        {
            cbCentre.Enabled = chbCentre.Checked && chbCentre.Enabled;
            if (chbCentre.Checked && cbCentre.SelectedItem != null)
            {
                conf.lastCentre = ((ciselnik)cbCentre.SelectedItem).ID;
                cbCentre.Focus();
            }
            else
                conf.lastCentre = -1; 
        }

        private void label2_Click(object sender, EventArgs e)
        {
            // Opens a modal dialog with the configured version and server and disposes it after it
            // closes.
            FrmDialog fd = new FrmDialog(conf, conf.version, conf.server);
            fd.ShowDialog();
            fd.Dispose();
        }

        private void cbText_CheckStateChanged(object sender, EventArgs e)
        {
            tbText.Enabled = cbText.Checked;
            if (tbText.Enabled)
                tbText.Focus();
        }

        private void FrmSlipHeaderDetail_Load(object sender, EventArgs e)
        {
            // Lists are loaded here rather than in the constructor. Currencies come after centres
            // and activities, and the form is then moved to conf.corner.
            loadCentresAndActivities();
            // The currency checkbox is enabled here before the list is loaded; loadCiziMeny then
            // keeps it enabled only where the server returned CURRENCY nodes or, with no response,
            // where the document holds a currency.
            cbForeign.Enabled = conf.CiziMena && !conf.isIN(parent.dokladType, "4,5,9,11");
            if (conf.CiziMena)
                loadCiziMeny(parent.foreign, parent.ratio);
            Location = conf.corner;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void tbText_GotFocus(object sender, EventArgs e)
        {
            tbText.BackColor = Color.LightGreen;
        }

        private void tbText_LostFocus(object sender, EventArgs e)
        {
            tbText.BackColor = Color.White;
        }

        private void cb_GotFocus(object sender, EventArgs e)
        {
            ((ComboBox)sender).BackColor = Color.LightGreen;
        }

        private void cb_LostFocus(object sender, EventArgs e)
        {
            ((ComboBox)sender).BackColor = Color.White;
        }

        /// <summary>
        /// Wired to both TextChanged and SelectedIndexChanged. A currency missing from ratios, such
        /// as one added only from the document, leaves the displayed rate unchanged, but the
        /// caption still becomes, for example, "1 USD =".
        /// </summary>
        private void cboForeign_TextChanged_1(object sender, EventArgs e)
        {
            double r;
            if (ratios.TryGetValue(cboForeign.SelectedItem.ToString(), out r))
                tbKurz.Text = llKurz.Text = r.ToString();
            lbCM.Text = "1 " + cboForeign.SelectedItem.ToString() + " =";
        }

        /// <summary>
        /// Colours only and stores nothing: green when the text parses in the current culture as a
        /// non-negative number, coral otherwise.
        /// </summary>
        private void tbKurz_TextChanged_1(object sender, EventArgs e)
        {
            try
            {
                double t = double.Parse(tbKurz.Text);
                if (t < 0 || double.IsNaN(t)) throw new Exception();
                tbKurz.BackColor = Color.LightGreen;
            }
            catch
            {
                tbKurz.BackColor = Color.LightCoral;
            }
        }

        /// <summary>
        /// Enter commits the typed text to llKurz without validating it and hides tbKurz, which
        /// uncovers llKurz at the same position. btnFinish_Click_1 checks the value later.
        /// </summary>
        private void tbKurz_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                llKurz.Text = tbKurz.Text;
                tbKurz.Visible = false;
            }
        }

        private void tbKurz_GotFocus(object sender, EventArgs e)
        {
            tbKurz.BackColor = Color.LightGreen;
        }

        /// <summary>
        /// Opens tbKurz over the link label with the current rate selected, so typing replaces it.
        /// </summary>
        private void llKurz_Click_1(object sender, EventArgs e)
        {
            tbKurz.Text = llKurz.Text;
            tbKurz.Visible = true;
            tbKurz.SelectAll();
            tbKurz.Focus();
        }

        /// <summary>
        /// The rate caption, rate value, editor and home-currency label follow the same
        /// checked-and-enabled condition as the currency combo.
        /// </summary>
        private void cbForeign_CheckStateChanged(object sender, EventArgs e)
        {
            cboForeign.Enabled = cbForeign.Checked && cbForeign.Enabled;
            lbCM.Enabled = llKurz.Enabled = tbKurz.Enabled = lbDomaci.Enabled = cbForeign.Checked && cbForeign.Enabled;
        }

        private void tbKurz_KeyDown(object sender, KeyEventArgs e)
        {
            // The key code's name is compared with the configured alternative Enter key, and a
            // match is handled like Enter.
            if (e.KeyCode.ToString() == conf.altEnter)
            {
                tbKurz_KeyPress_1(sender, new KeyPressEventArgs((char)13));
            }
        }


    }
}
