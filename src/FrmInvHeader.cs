/*
 * Shows the inventories the server offers and lets the user open one or reset it. On load, loadInv
 * sends a LIST request through pc and fills the combo with cbItem entries (id and text),
 * preselecting any entry flagged DEFAULT. Open passes the selected id to FrmPriceChecker. The
 * tools button reveals the reset controls. Reset runs only for the user admin after a confirmation
 * dialog, then sends a RESET request for the selected id and reports the outcome from pc.getState.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

namespace WelviVio {
    public class FrmInvHeader : System.Windows.Forms.Form {
        private Configuration conf;
        private phCommSync pc;
        private System.Windows.Forms.Button btnTransfer;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnKeyb;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.LinkLabel label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbInvLst;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbNul;
        private System.Windows.Forms.Button btnTools;
        private System.Windows.Forms.Label lbInit;
        private System.Windows.Forms.Label label4;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Stores conf and pc so that the load and click handlers can build server requests and
        /// dialogs.
        /// </summary>
        public FrmInvHeader(Configuration conf, phCommSync pc) {
            this.InitializeComponent();
            conf.StopAnimation(this);
            this.pc = pc;
            this.conf = conf;
            conf.resizeFonts(this);
        }

        /// <summary>
        /// A null response returns before Clear, so any earlier items stay in the combo. If several
        /// nodes are flagged DEFAULT, the last one stays selected. If none are flagged, nothing is
        /// selected, and the Open and tools buttons then do nothing.
        /// </summary>
        private void loadInv() {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add("TASK", "INVENTURA");
            args.Add("LIST", "1");
            XmlDocument result = this.pc.getResponseXML(this.pc.convertToXml("REQUEST", args), true);
            if (result == null) {return; }

            XmlNodeList xnl = result.GetElementsByTagName("INVENTURA");
            cbInvLst.Items.Clear();
            foreach (XmlNode xn in xnl) {
                cbItem ii = new cbItem(conf.getValueInt(xn, "ID"), conf.getValue(xn, "TEXT"));
                cbInvLst.Items.Add(ii);
                if (conf.getValueBool(xn, "DEFAULT")) { cbInvLst.SelectedItem = ii; }
            }
        }

        #region "Events"
        private void btnBack_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void btnKeyb_Click(object sender, EventArgs e) { //v PPC zobrazit Windows Input Panel
            // On NT-family systems it tries the tablet keyboard first and then the on-screen
            // keyboard, ignoring failures. Otherwise conf shows its own keyboard and focus returns
            // to the last focused control; a failed cast or null there is swallowed.
            if (Environment.OSVersion.ToString().Contains("NT")) {
                try { System.Diagnostics.Process.Start("C:\\Program Files\\Common Files\\Microsoft Shared\\ink\\TabTip.exe"); } catch { try { System.Diagnostics.Process.Start("c:\\WINDOWS\\system32\\osk.exe"); } catch { } }
            } else {
                conf.showKeyb();
                try { ((TextBox)conf.lastFocused).Focus(); } catch { }
            }
        }

        private void btnReset_Click(object sender, EventArgs e) {
            // Lowercasing makes the check case-insensitive, so "Admin" also passes.
            if (conf.selectedUser.ToLower() != "admin") {
                FrmDialog df = new FrmDialog(conf, "Nedostatečné oprávnění", "Tato operace je nevratná a k jejímu provedení je oprávněn pouze uživatel 'admin'.", 2);
                df.ShowDialog(); df.Dispose();
                return;
            }
            FrmDialog fd = new FrmDialog(conf, "Potvrzení nulování", "Protože se jedná o důležitou a nevratnou operaci, je potřeba ji potvrdit opsáním čísla do pole níže.", 4);
            // Only OK from the confirmation dialog proceeds; any other result leaves the inventory
            // untouched.
            if (fd.ShowDialog() == DialogResult.OK) {
                fd.Dispose();
                if (this.resetInv() == true) {
                    FrmDialog df = new FrmDialog(conf, "Nulování inventury", "Nulování proběhlo v pořádku", 2);
                    df.ShowDialog(); df.Dispose();
                } else {
                    FrmDialog df = new FrmDialog(conf, "Chyba", "Při nulování inventury došlo k chybě", 2);
                    df.ShowDialog(); df.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads the selected item without a null check. The reset button only becomes visible
        /// through btnTools_Click, which requires a selection, and a DropDownList combo cannot be
        /// cleared by the user.
        /// </summary>
        private bool resetInv() {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add("TASK", "INVENTURA");
            args.Add("RESET", "1");
            args.Add("ID", ((cbItem)cbInvLst.SelectedItem).id.ToString());

            XmlDocument result = this.pc.getResponseXML(this.pc.convertToXml("REQUEST", args), true);
            return this.pc.getState(result);
        }

        private void btnTransfer_Click(object sender, EventArgs e) {
            if (cbInvLst.SelectedIndex == -1) { return; }

            // The selected inventory id goes in the last argument; the other arguments are fixed
            // values for this mode.
            FrmPriceChecker fpc = new FrmPriceChecker(this.conf, this.pc, 10, "", 0, "", false, -1, ((cbItem)cbInvLst.SelectedItem).id);
            fpc.ShowDialog();
        }

        private void btnTools_Click(object sender, EventArgs e) {
            if (cbInvLst.SelectedIndex == -1) { return; }
            // Once shown, these controls stay visible for the life of the form.
            lbInit.Visible = lbNul.Visible = btnReset.Visible = true;
        }

        private void label1_Click(object sender, EventArgs e) {
            // Clicking the footer shows the version and server from conf.
            FrmDialog f = new FrmDialog(conf, conf.version, conf.server);
            f.ShowDialog(); f.Dispose();
        }

        private void FrmInvHeader_Load(object sender, EventArgs e) {
            // The list is reloaded each time the form loads, after it is positioned at
            // conf.corner.
            this.Location = conf.corner;
            this.loadInv();
        }
        #endregion

        #region "Dispose"
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion
        private void InitializeComponent() {
            this.btnTransfer = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.lbCaption = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.cbInvLst = new System.Windows.Forms.ComboBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lbNul = new System.Windows.Forms.Label();
            this.btnTools = new System.Windows.Forms.Button();
            this.lbInit = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnTransfer
            // 
            this.btnTransfer.BackColor = System.Drawing.Color.LightGreen;
            this.btnTransfer.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnTransfer.Location = new System.Drawing.Point(125, 261);
            this.btnTransfer.Name = "btnTransfer";
            this.btnTransfer.Size = new System.Drawing.Size(71, 30);
            this.btnTransfer.TabIndex = 26;
            this.btnTransfer.Tag = "5";
            this.btnTransfer.Text = "Otevřít";
            this.btnTransfer.Click += new System.EventHandler(this.btnTransfer_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 27;
            this.btnBack.Tag = "5";
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnKeyb.Location = new System.Drawing.Point(202, 261);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 30);
            this.btnKeyb.TabIndex = 42;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click);
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(210, 20);
            this.lbCaption.Text = "Inventura - hlavička";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 303);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 17);
            this.label1.TabIndex = 56;
            this.label1.Text = "plusMobile - Contoso s.r.o. (c) 2007-2017";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(5, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(139, 20);
            this.label2.Text = "Výběr inventury:";
            // 
            // cbInvLst
            // 
            this.cbInvLst.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInvLst.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cbInvLst.Location = new System.Drawing.Point(5, 46);
            this.cbInvLst.Name = "cbInvLst";
            this.cbInvLst.Size = new System.Drawing.Size(229, 21);
            this.cbInvLst.TabIndex = 44;
            // 
            // btnReset
            // 
            this.btnReset.BackColor = System.Drawing.Color.Navy;
            this.btnReset.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnReset.ForeColor = System.Drawing.Color.White;
            this.btnReset.Location = new System.Drawing.Point(122, 223);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(112, 24);
            this.btnReset.TabIndex = 46;
            this.btnReset.Tag = "5";
            this.btnReset.Text = "Vynulovat";
            this.btnReset.Visible = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(116, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 20);
            this.label3.Text = "* .. zaúčtovaná";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbNul
            // 
            this.lbNul.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbNul.Location = new System.Drawing.Point(5, 158);
            this.lbNul.Name = "lbNul";
            this.lbNul.Size = new System.Drawing.Size(232, 80);
            this.lbNul.Text = "Před samotným prováděním inventury je potřeba jednorázově provést nulování Skutečných stavů a v případě Pohody E1 i stavů evidenčních čísel u jednotlivých zásob.";
            this.lbNul.Visible = false;
            // 
            // btnTools
            // 
            this.btnTools.BackColor = System.Drawing.Color.Navy;
            this.btnTools.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnTools.ForeColor = System.Drawing.Color.White;
            this.btnTools.Location = new System.Drawing.Point(72, 261);
            this.btnTools.Name = "btnTools";
            this.btnTools.Size = new System.Drawing.Size(47, 30);
            this.btnTools.TabIndex = 52;
            this.btnTools.Tag = "5";
            this.btnTools.Text = "...";
            this.btnTools.Click += new System.EventHandler(this.btnTools_Click);
            // 
            // lbInit
            // 
            this.lbInit.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbInit.Location = new System.Drawing.Point(5, 138);
            this.lbInit.Name = "lbInit";
            this.lbInit.Size = new System.Drawing.Size(163, 15);
            this.lbInit.Text = "Inicializace inventury";
            this.lbInit.Visible = false;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(5, 90);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(232, 33);
            this.label4.Text = "Jsou zobrazeny pouze inventury pro vybraný sklad.";
            // 
            // FrmInvHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbInit);
            this.Controls.Add(this.btnTools);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.lbNul);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbInvLst);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnTransfer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmInvHeader";
            this.Text = "Inventura - hlavička";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmInvHeader_Load);
            this.ResumeLayout(false);
        }
    }
}
