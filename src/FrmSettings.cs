/*
 * Edits the shared Configuration object in place. Load copies its settings into the controls, and
 * save validates the inputs and writes them back. Save then calls saveConf and closes with
 * DialogResult.OK. Four header buttons switch between four overlapping panels and bold the active
 * button. The keyboard button opens an on-screen keyboard, then refocuses the text box that
 * input_GotFocus last stored in conf.lastFocused. The printer combo box chooses between the MAC
 * address sub-panel and the HTML folder sub-panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Diagnostics;


namespace WelviVio
{
    public partial class FrmSettings : Form
    {
        Configuration conf;
        phCommSync pc;

		/// <summary>
		/// The controls are created before conf.resizeFonts receives the form. StopAnimation is
		/// called on the parameter before the field is assigned.
		/// </summary>
		public FrmSettings(Configuration conf,phCommSync pc)
        {
            InitializeComponent();
            conf.StopAnimation(this);
            this.conf = conf;
            this.pc = pc;
            conf.resizeFonts(this);
        }

        private void FrmSettings_Load(object sender, EventArgs e)
        {
            cbUseScale.Checked = conf.useScale;
            // SelectedIndex accepts only -1 up to the item count minus one, so a stored scaleType
            // outside -1..2 throws here.
            cbScaleType.SelectedIndex = conf.scaleType;
            tbScalePort.Text = conf.scalePort;
            tbStaticFile.Text = conf.staticFile;
            tbDokladyFile.Text = conf.dokladyFile;
            tbIP.Text = conf.serverIP;
            tbPort.Text = conf.serverPort.ToString();
            tbPass1.Text = conf.password;
            tbPass2.Text = conf.password;
            tbIP2.Text = conf.serverIP2;
            tbPort2.Text = "" + conf.serverPort2;
            cbCommAlt.Checked = conf.useSecondServer;
            cbCommAlt3.Checked = conf.useThirdServer;
            tbIP3.Text = conf.serverIP3;
            tbPort3.Text = "" + conf.serverPort3;
            tbNazev3.Text = conf.serverName3;
            tbNazev2.Text = conf.serverName2;
            tbNazev.Text = conf.serverName;
            tbMAC.Text = conf.adresaBT;
            tbHTMLoutput.Text = conf.folderHTML;
            cbTest.Checked = conf.wakeNet;
            // Combo index is typMobilni + 1, so -1 (none) selects item 0 and 2 selects item 3
            // (HTML). The index changes from its initial -1, so SelectedIndexChanged fires and
            // shows the matching sub-panel.
            cbTisk.SelectedIndex = conf.typMobilni + 1;
            // Sizes scale with conf.fontRatio, so a ratio of 1.2 gives 12 pt. Komunikace starts
            // bold because pnlKomunikace is the panel visible at start.
            btnHeslo.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Regular);
            btnKomunikace.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Bold);
            btnServer2.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Regular);

            Location = conf.corner;
        }


        /// <summary>
        /// The checks run in order: IPs, ports, printer, then passwords. Any failure shows a
        /// message and returns with the form still open and saveConf not called. Values assigned to
        /// conf before the failing check remain in conf.
        /// </summary>
        private void btnSave_Click_1(object sender, EventArgs e)
        {
            conf.useScale = cbUseScale.Checked;
            conf.scaleType = cbScaleType.SelectedIndex;
            conf.scalePort = tbScalePort.Text;
            conf.dokladyFile = tbDokladyFile.Text;
            conf.staticFile = tbStaticFile.Text;
            conf.useSecondServer = cbCommAlt.Checked;
            try
            {
                if (tbIP.Text != "") IPAddress.Parse(tbIP.Text);
                conf.serverIP = tbIP.Text;
            }
            catch { MessageBox.Show("Chybný formát IP adresy hlavního serveru"); return; }

            try
            {
                if (tbIP2.Text != "") IPAddress.Parse(tbIP2.Text);
                conf.serverIP2 = tbIP2.Text;
            }
            catch { MessageBox.Show("Chybný formát IP adresy alternativního serveru"); return; }

            try
            {
                if (tbIP3.Text != "") IPAddress.Parse(tbIP3.Text);
                conf.serverIP3 = tbIP3.Text;
            }
            catch { MessageBox.Show("Chybný formát IP adresy třetího serveru"); return; }

            conf.useThirdServer = cbCommAlt3.Checked;
            conf.serverName3 = tbNazev3.Text;
            conf.serverName2 = tbNazev2.Text;
            conf.serverName = tbNazev.Text;
            try
            {
                // Ports get no empty exemption. Non-numeric, empty or out-of-range text such as
                // "0" or "70000" all end in the catch.
                int px = int.Parse(tbPort.Text);
                if (px < 1 || px > 65535) throw new Exception();
                conf.serverPort = int.Parse(tbPort.Text);
            }
            catch { MessageBox.Show("Chybný port hlavního serveru"); return; }
            try
            {
                int px = int.Parse(tbPort2.Text);
                if (px < 1 || px > 65535) throw new Exception();
                conf.serverPort2 = int.Parse(tbPort2.Text);
            }
            catch { MessageBox.Show("Chybný port alternativního serveru"); return; }

            try
            {
                int px = int.Parse(tbPort3.Text);
                if (px < 1 || px > 65535) throw new Exception();
                conf.serverPort3 = int.Parse(tbPort3.Text);
            }
            catch { MessageBox.Show("Chybný port třetího serveru"); return; }

            // These indices are the printers that need an address. The address text must be empty
            // or exactly 12 characters, and only its length is checked. Each branch below stores
            // SelectedIndex - 1, for example index 5 gives 4, which is the inverse of the mapping
            // on load.
            if (cbTisk.SelectedIndex == 1 || cbTisk.SelectedIndex == 2 || cbTisk.SelectedIndex == 4 || cbTisk.SelectedIndex == 5 || cbTisk.SelectedIndex == 6 || cbTisk.SelectedIndex == 7)
            {
                try
                {
                    string strMAC = tbMAC.Text;
                    if (strMAC.Length != 0 && strMAC.Length != 12) throw new Exception();
                    conf.adresaBT = strMAC;

                    if (cbTisk.SelectedIndex == 1) conf.typMobilni = 0; //mp300
                    if (cbTisk.SelectedIndex == 2) conf.typMobilni = 1; //XT4131A
                    if (cbTisk.SelectedIndex == 4) conf.typMobilni = 3; //PTP-3 graphical
                    if (cbTisk.SelectedIndex == 5) conf.typMobilni = 4; //SmartPrinter
                    if (cbTisk.SelectedIndex == 6) conf.typMobilni = 5; //Desktop HP printer
                    if (cbTisk.SelectedIndex == 7) conf.typMobilni = 6; //Desktop Epson printer
                }
                catch { MessageBox.Show("Chybná adresa tiskárny"); return; }
            }
            else if (cbTisk.SelectedIndex == 3)
            {
                try
                {
                    String strHTML = tbHTMLoutput.Text;
                    // Directory.Exists is false for an empty or missing path, so the HTML option
                    // needs an existing folder.
                    if (!Directory.Exists(strHTML)) throw new Exception();
                    conf.folderHTML = strHTML;
                    conf.typMobilni = 2;
                }
                catch { MessageBox.Show("Složka pro vystavené doklady pro tisk neexistuje."); return; }
            }
            else
                conf.typMobilni = -1; //none

            // Matching empty fields pass the check and store an empty password.
            if (tbPass1.Text != tbPass2.Text)
            {
                MessageBox.Show("Zadaná hesla nesouhlasí");
                return;
            }

            conf.password = tbPass1.Text;
            conf.wakeNet = cbTest.Checked;
            conf.saveConf();
            // Setting DialogResult lets the caller tell a save apart from the back button, which
            // only closes the form.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnStorno_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnKeyb_Click_1(object sender, EventArgs e)
        {
            // A desktop OS version string contains "NT". The code tries TabTip first, falls back
            // to osk, and silently ignores failure of both.
            if (Environment.OSVersion.ToString().Contains("NT"))	// Desktop PC
            {
                try { Process.Start(@"C:\Program Files\Common Files\Microsoft Shared\ink\TabTip.exe",null); }
                catch 
                { 
                    try { Process.Start(@"c:\WINDOWS\system32\osk.exe", null); } catch { }
                }
            }
            else	// Pocket PC/Windows 
            {
                // After the keyboard appears, focus returns to the last recorded text box. A null
                // or non-TextBox value makes the cast throw, and the empty catch swallows it.
                conf.showKeyb();
                try
                {
                    ((TextBox)conf.lastFocused).Focus();
                }
                catch
                {
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            conf.showKeyb();
            try
            {
                ((TextBox)conf.lastFocused).Focus();
            }
            catch
            {
            }
        }
        /// <summary>
        /// In the designer only tbIP and tbPort are wired to this handler, so focus on other fields
        /// leaves conf.lastFocused unchanged.
        /// </summary>
        private void input_GotFocus(object sender, EventArgs e)
        {
            conf.lastFocused = sender;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            conf.performUpdate(pc,true,true);
        }

        /// <summary>
        /// All four panels sit at the same location with the same size, so each switch hides the
        /// other three. Each switch also resets the four header button fonts, with only the
        /// matching button bold.
        /// </summary>
        private void btnKomunikace_Click(object sender, EventArgs e)
        {
            pnlDalsi.Visible = false;
            pnlServer2.Visible = false;
            pnlOffline.Visible = false;
            pnlKomunikace.Visible = true;
            btnHeslo.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Regular);
            btnKomunikace.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Bold);
            btnServer2.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Regular);
            btnOff.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Regular);
            
        }

        private void btnHeslo_Click(object sender, EventArgs e)
        {
            pnlDalsi.Visible = true;
            pnlKomunikace.Visible = false;
            pnlServer2.Visible = false;
            btnHeslo.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Bold);
            btnKomunikace.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Regular);
            btnServer2.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Regular);
            btnOff.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Regular);
            pnlOffline.Visible = false;
        }

        /// <summary>
        /// Opens a modal dialog given the version and server from conf, and disposes it once the
        /// dialog closes.
        /// </summary>
        private void label4_Click(object sender, EventArgs e)
        {
            FrmDialog d = new FrmDialog(conf,conf.version,conf.server);
            d.ShowDialog();
            d.Dispose();
        }

        private void btnServer2_Click(object sender, EventArgs e)
        {
            pnlDalsi.Visible = false;
            pnlKomunikace.Visible = false;
            pnlServer2.Visible = true;
            pnlOffline.Visible = false;
            btnHeslo.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Regular);
            btnKomunikace.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Regular);
            btnServer2.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Bold);
            btnOff.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Regular);
            
        }

        /// <summary>
        /// The dialog starts at the current path. Only an OK result changes the text box, and the
        /// dialog is disposed either way.
        /// </summary>
        private void btnDataFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.FileName = tbStaticFile.Text;
            dlgOpen.Filter = "Compact SQL database (*.sdf) |*.sdf";
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                tbStaticFile.Text = dlgOpen.FileName;
            }
            dlgOpen.Dispose();
        }

        /// <summary>
        /// This is the btnOff click handler. It shows the panel with the two database paths.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            pnlDalsi.Visible = false;
            pnlKomunikace.Visible = false;
            pnlServer2.Visible = false;
            pnlOffline.Visible = true;
            btnHeslo.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Regular);
            btnKomunikace.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Regular);
            btnServer2.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Regular);
            btnOff.Font = new Font("Tahoma", 10.0F * conf.fontRatio, FontStyle.Bold);
        }

        /// <summary>
        /// Both sub-panels share one location. Index 3 shows the folder panel. Any other index
        /// except 0, including -1, shows the MAC panel.
        /// </summary>
        private void cbTisk_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnlHTML.Visible = cbTisk.SelectedIndex == 3;
            pnlXT.Visible = cbTisk.SelectedIndex != 3 && cbTisk.SelectedIndex != 0;
        }

        /// <summary>
        /// Same pattern as btnDataFile_Click, applied to the documents database path.
        /// </summary>
        private void btnDokladyFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.FileName = tbDokladyFile.Text;
            dlgOpen.Filter = "Compact SQL database (*.sdf) |*.sdf";
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                tbDokladyFile.Text = dlgOpen.FileName;
            }
            dlgOpen.Dispose();
        }
    }
}
