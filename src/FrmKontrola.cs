/*
 * Lets a user collect several documents for one check: each lookup typed into tbSearch is sent as
 * an ASKCHECKER request, and the first SLIP element of the reply is added to the newest-first
 * doklady list. A result is rejected if its VYRIZENO value is 2, 4 or 5, or if its TABLE and OBJID
 * pair is already listed. showList draws up to lines rows into pnlList, starting at the row chosen
 * by the tbList trackbar or the Up and Down keys. Tapping a row's number toggles its disabled
 * flag. btnNext sends the enabled documents in a CREATE request and then opens FrmPriceChecker.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace WelviVio
{
    public partial class FrmKontrola : Form
    {
        Configuration conf;
        phCommSync pc;

        /// <summary>
        /// The constructor sets linesInPanel to 2, so lines = 12 / 2 = 6 rows per page; at 28
        /// pixels per row, six rows take 168 of pnlList's 170 pixels.
        /// </summary>
        int linesInPanel;
        int lines = 6;

        #region Constructor
        /// <summary>
        /// conf is used before it is stored in the field, so it must not be null. If
        /// conf.Sdruzovani is true, setting Checked below changes the check state and so runs
        /// cbGroup_CheckStateChanged, which writes the same value back and calls conf.saveConf.
        /// </summary>
        internal FrmKontrola(Configuration conf, phCommSync pc)
		{
			InitializeComponent();
            conf.StopAnimation(this);

            linesInPanel = 2;
            lines = 12 / linesInPanel;

            this.conf = conf;
            this.pc = pc;
            cbGroup.Visible = true;
            cbGroup.Checked = conf.Sdruzovani;

            conf.resizeFonts(this);
        }
		#endregion

        /// <summary>
        /// Reached through tbSearch_KeyPress with null arguments, so it must not use sender or e.
        /// The background of tbSearch reports the result: green when added, coral when nothing was
        /// found, yellow for a rejected state and orange for a duplicate.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> dRequest = new Dictionary<string, string>();
            dRequest.Add("TASK", "ASKCHECKER");
            dRequest.Add("LOOKUP", tbSearch.Text);
            dRequest.Add("FULL", "0");

            // A null reply returns without changing the field's color or the list.
            XmlDocument response = pc.getResponseXML(pc.convertToXml("REQUEST", dRequest), true);
            if (response == null)
                return;

            XmlNodeList nl = response.GetElementsByTagName("SLIP");
            // No SLIP element means the lookup found nothing; Next stays usable if earlier
            // documents are listed and not all taken off.
            if (nl.Count == 0)
            {
                tbSearch.BackColor = Color.LightCoral;
                btnNext.Visible = doklady.Exists(delegate (CheckerDoklad d) { return !d.disabled; });
                conf.notifyChyba(this, Color.LightCoral);
                tbSearch.SelectAll();
                tbSearch.Focus();
                return;
            }

            // Only the first SLIP is used, even if the lookup matches more than one.
            XmlNode doklad = nl[0];
            int dokladID = conf.getValueInt(doklad, "OBJID");
            string dokladTable = conf.getValue(doklad, "TABLE");

            // Non-empty parts are joined in a fixed order. For example, FIRMA "A", ULICE "B", PSC
            // "123" and OBEC "X" give "A,B,123 X ", including the trailing space.
            string addr = "";
            if (conf.getValue(doklad, "FIRMA") != "")
                addr = addr + conf.getValue(doklad, "FIRMA") + ",";
            if (conf.getValue(doklad, "JMENO") != "")
                addr = addr + conf.getValue(doklad, "JMENO") + ",";
            if (conf.getValue(doklad, "ULICE") != "")
                addr = addr + conf.getValue(doklad, "ULICE") + ",";
            if (conf.getValue(doklad, "PSC") != "")
                addr = addr + conf.getValue(doklad, "PSC") + " ";
            if (conf.getValue(doklad, "OBEC") != "")
                addr = addr + conf.getValue(doklad, "OBEC") + " ";

            string cislo = conf.getValue(doklad, "OBJCISLO");
            string typ = conf.getValue(doklad, "NADPIS");
            int stav = conf.getValueInt(doklad, "VYRIZENO");

            // A rejected document hides btnNext even if enabled documents are listed; the button's
            // state is set again at the next showList.
            if (stav == 2 || stav == 4 || stav == 5)
            {
                tbSearch.BackColor = Color.Yellow;
                btnNext.Visible = false;
                conf.notifyChyba(this, Color.Yellow);
                tbSearch.SelectAll();
                tbSearch.Focus();
                return;
            }

            if (addDoklad(dokladTable, dokladID, addr, cislo, typ, stav))
            {
                tbSearch.Text = "";
                tbSearch.BackColor = Color.LightGreen;
                tbSearch.Focus();
            }
            else
            {
                tbSearch.SelectAll();
                tbSearch.BackColor = Color.Orange;
                tbSearch.Focus();
            }
        }

        /// <summary>
        /// Newest entries are at index 0. An entry is identified by its table and dokladID
        /// together.
        /// </summary>
        List<CheckerDoklad> doklady = new List<CheckerDoklad>();

        /// <summary>
        /// Returns false, without redrawing, when the pair is already listed. Otherwise it resets
        /// the trackbar to its maximum, which shows from row 0, so the new entry is visible at the
        /// top. For example, with lines = 6 the seventh entry sets Maximum to 1 and Value to 1, so
        /// showList(0) runs.
        /// </summary>
        internal bool addDoklad(string table, int dokladID, string addr, string cislo, string typDokladu, int stav)
        {
            foreach (CheckerDoklad cd in doklady)
            {
                if ((cd.table == table) && (cd.dokladID == dokladID))
                    return false;
            }
            this.doklady.Insert(0, new CheckerDoklad() { table = table, dokladID = dokladID, adresa = addr, cislo = cislo, dokladTyp = typDokladu, disabled = false, stav = stav });
            if (doklady.Count == 0)
            {
                pnlList.Controls.Clear();
                tbList.Visible = false;
            }
            else if (doklady.Count > lines)
            {
                int oldValue = tbList.Value;
                tbList.Visible = true;
                tbList.Maximum = doklady.Count - lines;
                tbList.Value = tbList.Maximum;

                showList(tbList.Maximum - tbList.Value);
            }
            else
            {
                tbList.Visible = false;
                showList(0);
            }
            return true;
        }

        /// <summary>
        /// id is the position inside the visible window, not the index in doklady, and it sets both
        /// the row's top (28 * id) and the alternating background. Each row creates three Font
        /// objects that showList disposes later. The link's Tag holds the document so that
        /// llLine1_Click can find it.
        /// </summary>
        internal Panel getPanel(CheckerDoklad doklad, int id)
        {
            // A row taken off the check (tapped) shows red.
            Color bgColor = doklad.disabled ? Color.LightCoral : ((id % 2) == 0) ? Color.White : Color.Gainsboro;

            var pnl = new System.Windows.Forms.Panel();
            pnl.Bounds = new Rectangle(0, 28 * id, 213, 28);
            pnl.BackColor = bgColor;

            var llLine1 = new System.Windows.Forms.LinkLabel();
            llLine1.Font = new System.Drawing.Font("Tahoma", 9F * conf.fontRatio, System.Drawing.FontStyle.Bold);
            llLine1.Bounds = new System.Drawing.Rectangle(2, 0, 80, 14);
            llLine1.Tag = doklad;
            llLine1.Click += new System.EventHandler(this.llLine1_Click);
            llLine1.Text = doklad.cislo;

            var lbRop = new System.Windows.Forms.Label();
            lbRop.Font = new System.Drawing.Font("Tahoma", 9F * conf.fontRatio, System.Drawing.FontStyle.Regular);
            lbRop.Bounds = new System.Drawing.Rectangle(82, 0, 127, 14);
            lbRop.Text = doklad.dokladTyp;
            
            var lbAddr = new System.Windows.Forms.Label();
            lbAddr.Font = new System.Drawing.Font("Tahoma", 9F * conf.fontRatio, System.Drawing.FontStyle.Regular);
            lbAddr.Bounds = new System.Drawing.Rectangle(2, 14, 209, 14);
            lbAddr.Text = doklad.adresa;

            pnl.Controls.Add(llLine1);
            pnl.Controls.Add(lbRop);
            pnl.Controls.Add(lbAddr);

            return pnl;
        }

        /// <summary>
        /// The document is matched by reference. The list is then redrawn from lastFrom so that the
        /// scroll position stays the same.
        /// </summary>
        private void llLine1_Click(object sender, EventArgs e)
        {
            foreach (CheckerDoklad cd in doklady)
            {
                if (cd == ((sender as LinkLabel).Tag as CheckerDoklad))
                    cd.disabled = !cd.disabled;
            }
            showList(lastFrom);
        }

        private int lastFrom;
        // Rows taken off the list are disposed at the next redraw: a tap on a row redraws the list
        // while that row's link still handles the tap.
        private List<Control> oldRows = new List<Control>();
        /// <summary>
        /// Rows removed by the previous call are disposed here. The current rows are then only
        /// detached and kept until the next call. Fonts are collected before a row is disposed and
        /// freed after it, because getPanel gives each label its own Font.
        /// </summary>
        private void showList(int startPosition)
        {
            lastFrom = startPosition;
            pnlList.SuspendLayout();
            foreach (Control row in oldRows)
            {
                List<Font> oldFonts = new List<Font>();
                foreach (Control c in row.Controls) oldFonts.Add(c.Font);
                row.Dispose();
                foreach (Font f in oldFonts) f.Dispose();
            }
            oldRows.Clear();
            foreach (Control c in pnlList.Controls) oldRows.Add(c);
            pnlList.Controls.Clear();
            int lineNo = 0;
            foreach (CheckerDoklad doklad in this.doklady)
            {
                if (lineNo < startPosition)
                {
                    lineNo++;
                    continue;
                }

                Panel pnlLine = getPanel(doklad, lineNo - startPosition);
                // getPanel lays rows out in unscaled units, and each row is then scaled by
                // conf.ratio.
                pnlLine.Scale(conf.ratio);

                pnlList.Controls.Add(pnlLine);
                lineNo++;
                if ((lineNo - startPosition) >= lines)
                    break;
            }

            pnlList.ResumeLayout();

            // Next is shown only while at least one listed document is not disabled.
            btnNext.Visible = doklady.Exists(delegate (CheckerDoklad d) { return !d.disabled; });
            tbSearch.SelectAll();
            tbSearch.Focus();
        }

        private void btnBack_Click_1(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// When the OS version string contains "NT", TabTip.exe is started, or osk.exe if that
        /// fails, and any failure is ignored. Otherwise conf.showKeyb runs and focus returns to the
        /// last focused control; if that control is not a TextBox, the as cast gives null and the
        /// resulting exception is swallowed.
        /// </summary>
        private void btnKeyb_Click_1(object sender, EventArgs e)
        {
            if (Environment.OSVersion.ToString().Contains("NT"))
            {
                try { System.Diagnostics.Process.Start(@"C:\Program Files\Common Files\Microsoft Shared\ink\TabTip.exe", null); }
                catch
                {
                    try { System.Diagnostics.Process.Start(@"c:\WINDOWS\system32\osk.exe", null); }
                    catch { }
                }
            }
            else
            {
                conf.showKeyb();
                try { (conf.lastFocused as TextBox).Focus(); }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Records the focused field so that the keyboard button can give focus back to it.
        /// </summary>
        private void tbSearch_GotFocus(object sender, EventArgs e)
        {
            conf.lastFocused = sender;
        }

        /// <summary>
        /// Character 13 (Enter) runs the lookup.
        /// </summary>
        private void tbSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btnSearch_Click(null, null);
            }
        }

        /// <summary>
        /// The mapping is inverted: Value = Maximum shows from row 0, and each step down starts one
        /// row later.
        /// </summary>
        private void tbList_ValueChanged(object sender, EventArgs e)
        {
            showList(tbList.Maximum - tbList.Value);
            tbSearch.SelectAll();
            tbSearch.Focus();
        }

        private void label4_Click(object sender, EventArgs e)
        {
            FrmDialog frm = new FrmDialog(conf, conf.version, conf.server);
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// A key whose KeyCode name equals conf.altEnter is treated as Enter. Other keys page the
        /// list, but only while the trackbar is both enabled and visible.
        /// </summary>
        private void tbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == conf.altEnter)
            {
                tbSearch_KeyPress(sender, new KeyPressEventArgs((char)13));
            }
            else
            {
                if (!tbList.Enabled)
                    return;

                if (!tbList.Visible)
                    return;

                try
                {
                    // Down lowers Value by lines - 1, which moves the view down one page
                    // while keeping one row of overlap; the value is clamped to Minimum.
                    if (e.KeyCode == Keys.Down)
                        if (tbList.Value > tbList.Minimum)
                        {
                            if ((tbList.Value - (lines - 1)) >= tbList.Minimum)
                            {
                                tbList.Value -= (lines - 1);
                            }
                            else tbList.Value = tbList.Minimum;
                        }
                    // Up does the reverse, clamped to Maximum.
                    if (e.KeyCode == Keys.Up)
                        if (tbList.Value < tbList.Maximum)
                        {
                            if ((tbList.Value + (lines - 1)) <= tbList.Maximum)
                            {
                                tbList.Value += (lines - 1);
                            }
                            else tbList.Value = tbList.Maximum;
                        }
                }
                catch { }
                // Every key that reaches this point is marked as handled, not only Up and Down.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Places the form at conf.corner each time it loads.
        /// </summary>
        private void FrmKontrola_Load(object sender, EventArgs e)
        {
            Location = conf.corner;
        }

        /// <summary>
        /// If any listed document has stav 3, a Yes in the dialog sets MISSING to "True"; otherwise
        /// it is "False", the result of bool.ToString. Disabled documents are left out of DOKLADY.
        /// For example, enabled ids 5 and 7 in table X give "X.5,X.7".
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            bool isNekompletni = false;
            bool missingOnly = false;
            foreach (CheckerDoklad cd in this.doklady) { if (cd.stav == 3) { isNekompletni = true; break; } }
            if (isNekompletni) //dotaz na cast nekompletnich
            {
                using (FrmDialog missingChoise = new FrmDialog(conf, "Nekompletní kontrola", "Alespoň jeden doklad byl již částečně zkontrolován jako nekompletní. Chcete kontrolovat pouze chybějící položky (ANO) nebo celý doklad (NE)?", 1))
                {
                    if (missingChoise.ShowDialog() == DialogResult.Yes)
                    {
                        missingOnly = true;
                    }
                }
            }
            Dictionary<string, string> dRequest = new Dictionary<string, string>();
            dRequest.Add("TASK", "CREATE");
            dRequest.Add("TYPDOKLADU", "19");
            string doklady = "";
            foreach (CheckerDoklad doklad in this.doklady)
            {
                if (doklad.disabled)
                    continue;
                doklady += doklad.table + "." + doklad.dokladID + ",";
            }
            doklady = doklady.TrimEnd(',');
            dRequest.Add("DOKLADY", doklady);
            dRequest.Add("MISSING", missingOnly.ToString());
            dRequest.Add("GROUP", cbGroup.Checked ? "1" : "0");
            XmlDocument response = pc.getResponseXML(pc.convertToXml("REQUEST", dRequest), true);

            // FrmPriceChecker opens only when pc.getState returns true for the reply. An OK result
            // either clears the list for another round (conf.cyclic) or closes the form; any other
            // result keeps the list.
            if (pc.getState(response))
            {
                using (FrmPriceChecker frmCheck = new FrmPriceChecker(conf, pc, 19, "", -1, "", false, -1, -1))
                {
                    DialogResult dr = frmCheck.ShowDialog();
                    if (dr == DialogResult.OK)
                    {
                        if (conf.cyclic) clear(true);
                        else Close();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the list and redraws it. The old rows are detached and wait for the next
        /// showList to dispose them.
        /// </summary>
        private void clear(bool p)
        {
            this.doklady = new List<CheckerDoklad>();
            showList(0);
            tbSearch.Text = "";
            tbSearch.BackColor = Color.LightGreen;
            tbSearch.Focus();
        }

        /// <summary>
        /// Returns Retry so that the caller can tell this button apart from Back, which returns
        /// Cancel.
        /// </summary>
        private void btnKontrolaVice_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Retry;
            Close();
        }

        /// <summary>
        /// Saves the grouping choice as soon as it changes; btnNext_Click sends the same value as
        /// GROUP.
        /// </summary>
        private void cbGroup_CheckStateChanged(object sender, EventArgs e)
        {
            conf.Sdruzovani = cbGroup.Checked;
            conf.saveConf();
        }
    }
}
