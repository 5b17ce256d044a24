using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;

namespace WelviVio
{
    public partial class FrmCheckerDetail : Form
    {
        /// <summary>
        /// Header details of a document check (type 9): centre, activity and the record's own
        /// text, the only parts of FrmSlipHeaderDetail that the check's CREATE request uses.
        /// They are written back to the parent only when Save is pressed.
        /// </summary>
        public FrmCheckerDetail(Configuration conf, phCommSync pc, FrmSlipHeader parent)
        {
            InitializeComponent();
            conf.StopAnimation(this);
            this.conf = conf;
            this.pc = pc;
            this.parent = parent;
            cbText.Checked = parent.userText;
            tbText.Text = parent.text;
            // As in loadCiselnik, the state is not left to CheckStateChanged alone.
            tbText.Enabled = cbText.Checked;

            conf.resizeFonts(this);
        }

        /// <summary>
        /// Fills one combo from CENTRES or ACTIVITIES. As in FrmSlipHeaderDetail, the remembered
        /// ID (-1 = none) is preselected and decides the checkbox; an empty list disables both.
        /// </summary>
        private bool loadCiselnik(string task, string tag, CheckBox chb, ComboBox cb, int last)
        {
            Dictionary<string, string> t = new Dictionary<string, string>() { { "TASK", task } };
            XmlDocument p = pc.getResponseXML(pc.convertToXml("REQUEST", t), true);
            if (p == null) { return false; }
            cb.Items.Clear();
            foreach (XmlNode x in p.GetElementsByTagName(tag))
            {
                ciselnik s = new ciselnik(conf.getValueInt(x, "ID"), conf.getValue(x, "IDS"), conf.getValue(x, "STEXT"));
                cb.Items.Add(s);
                if (s.ID == last)
                    cb.SelectedItem = s;
            }
            if (cb.Items.Count == 0)
            {
                chb.Checked = false;
                chb.Enabled = false;
                cb.Enabled = false;
            }
            else
            {
                chb.Enabled = true;
                if (cb.SelectedItem == null)
                    cb.SelectedIndex = 0;
                chb.Checked = last != -1;
                // Set here as well: Mono raises no CheckStateChanged for a Checked set in code.
                cb.Enabled = chb.Checked;
            }
            return true;
        }

        private void FrmCheckerDetail_Load(object sender, EventArgs e)
        {
            // Activities are asked for only when the centres request succeeded.
            if (loadCiselnik("CENTRES", "CENTRE", chbCentre, cbCentre, conf.lastCentre))
                loadCiselnik("ACTIVITIES", "ACTIVITY", chbActivity, cbActivity, conf.lastActivity);
            Location = conf.corner;
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            parent.centreID = chbCentre.Checked ? ((ciselnik)cbCentre.SelectedItem).ID : -1;
            parent.activityID = chbActivity.Checked ? ((ciselnik)cbActivity.SelectedItem).ID : -1;
            // FrmSlipHeader sends CENTRE and ACTIVITY from these two.
            conf.lastCentre = parent.centreID;
            conf.lastActivity = parent.activityID;
            parent.userText = cbText.Checked;
            parent.text = cbText.Checked ? tbText.Text : "";
            DialogResult = DialogResult.OK;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnKeyb_Click(object sender, EventArgs e)
        {
            if (System.Environment.OSVersion.ToString().Contains("NT"))
            {
                try
                {
                    System.Diagnostics.Process.Start(@"C:\Program Files\Common Files\Microsoft Shared\ink\TabTip.exe", null);
                }
                catch { try { System.Diagnostics.Process.Start(@"c:\WINDOWS\system32\osk.exe", null); } catch { } }
            }
            else
                conf.showKeyb();
        }

        private void label2_Click(object sender, EventArgs e)
        {
            FrmDialog fd = new FrmDialog(conf, conf.version, conf.server);
            fd.ShowDialog();
            fd.Dispose();
        }

        private void chbCentre_CheckStateChanged(object sender, EventArgs e)
        {
            cbCentre.Enabled = chbCentre.Checked && chbCentre.Enabled;
            if (cbCentre.Enabled)
                cbCentre.Focus();
        }

        private void chbActivity_CheckStateChanged(object sender, EventArgs e)
        {
            cbActivity.Enabled = chbActivity.Checked && chbActivity.Enabled;
            if (cbActivity.Enabled)
                cbActivity.Focus();
        }

        private void cbText_CheckStateChanged(object sender, EventArgs e)
        {
            // As in loadCiselnik, the state is not left to CheckStateChanged alone.
            tbText.Enabled = cbText.Checked;
            if (tbText.Enabled)
                tbText.Focus();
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
    }
}
