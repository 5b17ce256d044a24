/*
 * Runs a two-step scanning workflow on a full-screen form. First a barcode is resolved to an item
 * through the server. Then a location code prefixed with '%' is scanned to record or confirm where
 * that item is put. All the logic sits in the Enter handler of tbEAN, which switches between the
 * two steps with the umistuje flag: getItemDetails sets it and a successful placement clears it.
 * Requests go through pc as dictionaries converted to REQUEST XML, and replies are read as ITEM or
 * LOCATION elements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Media;
using System.Diagnostics;

namespace WelviVio {
  public class FrmRoznos : Form {
    private Configuration conf;
    private phCommSync pc;
    /// <summary>
    /// -1 means no item is loaded; the placement step sends this value as ID.
    /// </summary>
    private int itemID = -1;
    /// <summary>
    /// ITEM node of the last lookup; it must be set before getItemDetails runs, because that method
    /// reads everything from it.
    /// </summary>
    private XmlNode xn;
    private bool virt;
    private XmlDocument xd;
    private info128 info;
    /// <summary>
    /// Locations the server already lists for the current item; this list decides whether a scanned
    /// location is added, verified or rejected.
    /// </summary>
    private List<string> locations = new List<string>();
    /// <summary>
    /// False while an item barcode is expected, true while a '%' location scan is expected.
    /// </summary>
    private bool umistuje;

    #region Controls
    private TextBox tbEAN;
    private Button btnBack;
    private Button btnKeyb;
    private Button btnFind;
    private LinkLabel label2;
    private Label lbCaption;
    private TextBox tbName;
    private Panel panel3;
    private Label lbIDS;
    private Panel panel1;
    private LinkLabel llEAN;
    private ListBox lboLocations;
    private Label lbStatus;
    #endregion
    private IContainer components;

    /// <summary>
    /// InitializeComponent runs first so that the controls exist before conf adjusts their fonts.
    /// </summary>
    public FrmRoznos(Configuration conf, phCommSync pc, bool virt) {
      this.InitializeComponent();
      conf.StopAnimation(this);
      this.conf = conf;
      this.pc = pc;
      this.virt = virt;
      conf.resizeFonts(this);
    }

    /// <summary>
    /// Only Enter is handled, and empty input is ignored; the two guards below reject a scan of the
    /// wrong kind for the current step without changing any state.
    /// </summary>
    private void tbEAN_KeyPress(object sender, KeyPressEventArgs e) {
      if (e.KeyChar == '\r') {
        if (tbEAN.Text == "") return;
        string strEAN = "";
        double mn = 1;
        bool autoInsert = true;
        if (umistuje && !tbEAN.Text.StartsWith("%")) {
          lbStatus.Text = "Nejprve umístěte předchozí položku!";
          lbStatus.BackColor = Color.LightCoral;
          SystemSounds.Exclamation.Play();
          tbEAN.BackColor = Color.LightCoral;
          tbEAN.SelectAll();
          tbEAN.Focus();
          return;
        }
        if (!umistuje && tbEAN.Text.StartsWith("%")) {
          lbStatus.Text = "Nejprve načtěte položku k umístění!";
          lbStatus.BackColor = Color.LightCoral;
          SystemSounds.Exclamation.Play();
          tbEAN.BackColor = Color.LightCoral;
          tbEAN.SelectAll();
          tbEAN.Focus();
          return;
        }
        if (!umistuje) {
          strEAN = "";
          info = null;
          if (conf.VazeneEAN) {
            // Weighted barcodes take this path only at 13 characters. For example, with wEdecimal
            // 3, "2812345012345" is looked up as "2812340000000" with quantity 12345 / 10^3 =
            // 12.345. Other lengths fall through to the parsing below.
            if (tbEAN.Text.StartsWith("28") || tbEAN.Text.StartsWith("29") || (conf.VazeneEAN27 && tbEAN.Text.StartsWith("27"))) {
              if (tbEAN.Text.Length == 13) {
                strEAN = tbEAN.Text.Substring(0, 6) + "0000000";
                mn = (double.Parse(tbEAN.Text.Substring(7, 5)) / Math.Pow(10, conf.wEdecimal));
                goto nextStep;
              }
            }
          }
          // Kontrola interního oddělovače globálních vlastností (pokud je povolen)
          if ((conf.useInterni) && (conf.oddelovacInterni.Length > 0) && (tbEAN.Text.StartsWith(conf.oddelovacInterni))) {
            // The input must contain the internal separator at least once past its prefix, so that
            // splitting yields more than one part; otherwise it falls through to the standard
            // parsing.
            if (tbEAN.Text.Split(conf.oddelovacInterni[0]).Length > 1) {
              info = new info128(info, tbEAN.Text, false, conf.serIgnoreZero128, conf.ignoreBrackets128, conf.oddelovacInterni[0]);
              goto nextStep;
            }
          }
          // The parser's flag and separator differ from the internal branch above.
          if (!conf.disableEAN128) {
            info = new info128(info, tbEAN.Text, true, conf.serIgnoreZero128, conf.ignoreBrackets128, ' ');
          }
        nextStep:
          if ((info != null) && (info.valid)) {
            if ((info.GTIN != null) && (info.GTIN != "")) {
              strEAN = info.GTIN;
            } else if ((info.GTINcontained != null) && (info.GTINcontained != "")) {
              strEAN = info.GTINcontained;
            }
          }
          // Raw input with quantity 1 is the fallback only when no parse succeeded.
          if (strEAN == "") {
            if ((info == null) || (!info.valid)) {
              strEAN = tbEAN.Text;
              mn = 1;
            }
          }
          Dictionary<string, string> d = new Dictionary<string, string>();
          d.Add("TASK", "ASKITEM");
          d.Add("TYPDOKLADU", "-1");
          d.Add("LOOKUP", strEAN);
          d.Add("FULL", "0");
          if ((itemID == -1) && (tbEAN.Text == "")) return;
          // A null reply ends handling silently, leaving the form as it was.
          xd = pc.getResponseXML(pc.convertToXml("REQUEST", d), true);
          if (xd == null) return;
          XmlNodeList xnl = xd.GetElementsByTagName("ITEM");
          if (xnl.Count == 0) {
            itemNotFound();
            return;
          }
          // When MORERESULTS is 1, the first ITEM is taken directly; any other value opens the
          // chooser for the user to pick one.
          if (conf.getValueInt(xnl[0], "MORERESULTS") == 1) {
            xn = xnl[0];
            getItemDetails(mn, autoInsert);
          } else {
            FrmChoose choose;
            choose = new FrmChoose(conf, pc, "SKZ", conf.getValue(xnl[0], "FOUNDBY"), strEAN, -1, -1);
            if (choose.ShowDialog() == DialogResult.OK) {
              d.Clear();
              d.Add("TASK", "ASKITEM");
              d.Add("TYPDOKLADU", "-1");
              d.Add("ID", choose.id);
              d.Add("FULL", "0");
              xd = pc.getResponseXML(pc.convertToXml("REQUEST", d), true);
              if (xd == null) return;
              xnl = xd.GetElementsByTagName("ITEM");
              // The re-query by the chosen ID treats MORERESULTS -1 like an empty reply.
              if ((xnl.Count == 0) || (conf.getValueInt(xnl[0], "MORERESULTS") == -1)) {
                itemNotFound();              
              } else if (xnl.Count == 1) {
                xn = xnl[0];
                getItemDetails(mn, false);
              }
            }
            choose.Dispose();  
          }

        } else {
          // postavení na pozici
          if ((locations.Count == 0) || (locations.Contains(tbEAN.Text.TrimStart('%')))) {

            Dictionary<string, string> d = new Dictionary<string, string>();
            d.Add("TASK", "LOCATION");
            d.Add("LOCATION", tbEAN.Text.TrimStart('%'));
            d.Add("ID", itemID.ToString());
            // ADD records a first location, and VAL checks against the existing ones.
            if (locations.Count == 0) {
              d.Add("OPERATION", "ADD");    // vložit novou položku
            } else {
              d.Add("OPERATION", "VAL");    // Ověřit
            }
            XmlDocument xmlr = pc.getResponseXML(pc.convertToXml("REQUEST", d), true);
            if (xmlr == null) return;
            XmlNodeList xnlr = xmlr.GetElementsByTagName("LOCATION");
            if (xnlr.Count == 0) {
              MessageBox.Show("Chyba ověření umístění!");
              return;
            }
            XmlNode xne = xnlr[0];
            // Placement succeeds only when the LOCATION reply carries a true INSERTOK; the form
            // then resets and returns to item scanning.
            bool OK = conf.getValueBool(xne, "INSERTOK");
            if (!OK) {
              MessageBox.Show("Chyba ověřování umístění!");
              return;
            }
            lbStatus.BackColor = Color.LightGreen;
            lbStatus.Text = "Položka uložena, načtěte další...";
            newItem();
            umistuje = false;
            tbEAN.BackColor = Color.LightGreen;
            tbEAN.SelectAll();
            tbEAN.Focus();

          } else {
            // A mismatched location is still reported to the server as BAD; its reply is ignored,
            // and the form stays in placement mode so the user can scan again.
            Dictionary<string, string> d = new Dictionary<string, string>();
            d.Add("TASK", "LOCATION");
            d.Add("LOCATION", tbEAN.Text.TrimStart('%'));
            d.Add("ID", itemID.ToString());
            d.Add("OPERATION", "BAD");    // chybná pozice
            pc.getResponseXML(pc.convertToXml("REQUEST", d), true);
            lbStatus.Text = "Chybná pozice!";
            lbStatus.BackColor = Color.LightCoral;
            SystemSounds.Exclamation.Play();
            tbEAN.BackColor = Color.LightCoral;
            tbEAN.SelectAll();
            tbEAN.Focus();
          }
        }
      }
    }

    /// <summary>
    /// Fills the display from xn and switches to placement mode, so the next scan must be a
    /// location.
    /// </summary>
    private void getItemDetails(double qty, bool autoinsert) {
      itemID = conf.getValueInt(xn, "ID");
      tbEAN.BackColor = Color.LightGreen;
      tbName.ReadOnly = true;
      tbName.Text = conf.getValue(xn, "NAZEV");
      string sLocations = conf.getValue(xn, "LOCATIONS");
      // Entries are separated by '^' and empty pieces are dropped, so "A1^^B2^" gives A1 and B2.
      string[] locs = sLocations.Split('^');
      lboLocations.Items.Clear();
      locations.Clear();
      foreach (string loc in locs) {
        if (loc != "") {
          lboLocations.Items.Add(loc);
          locations.Add(loc);
        }
      }
      tbEAN.Text = "";
      tbEAN.Focus();
      lbStatus.Text = "Načtěte umístění pro potvrzení";
      lbStatus.BackColor = Color.Yellow;
      umistuje = true;
      lbIDS.Text = conf.getValue(xn, "IDS");
      llEAN.Text = conf.getValue(xn, "EAN");
    }

    /// <summary>
    /// Clears the item display and itemID, leaving umistuje unchanged.
    /// </summary>
    private void itemNotFound() {
      SystemSounds.Exclamation.Play();
      tbEAN.BackColor = Color.LightCoral;
      lbStatus.Text = "Položka nenalezena!";
      lbStatus.BackColor = Color.LightCoral;
      tbName.Text = "";
      itemID = -1;
      llEAN.Text = "";
      lbIDS.Text = "";
      tbEAN.SelectAll();
      tbEAN.Focus();
    }

    private void btnClose_Click(object sender, EventArgs e) {
      this.Close();
    }

    /// <summary>
    /// Called after a successful placement to clear the item fields; locations itself is rebuilt by
    /// the next getItemDetails.
    /// </summary>
    private void newItem() {
      btnBack.Enabled = true;
      tbEAN.BackColor = Color.LightGreen;
      tbEAN.Text = "";
      tbName.Text = "";
      llEAN.Text = "";
      lbIDS.Text = "";
      itemID = -1;
      lboLocations.Items.Clear();
      tbEAN.Focus();
      tbEAN.SelectAll();
    }

    private void btnBack_Click(object sender, EventArgs e) {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    /// <summary>
    /// On NT systems it tries the tablet input panel and falls back to the on-screen keyboard.
    /// Otherwise it uses conf's keyboard and refocuses the last input. All failures are swallowed.
    /// </summary>
    private void btnKeyb_Click(object sender, EventArgs e) {
      if (System.Environment.OSVersion.ToString().Contains("NT")) {
        try {
          Process.Start(@"C:\Program Files\Common Files\Microsoft Shared\ink\TabTip.exe", null);
        }
        catch {
          try {
            Process.Start(@"c:\WINDOWS\system32\osk.exe", null);
          }
          catch { }
        }
      } else {
        conf.showKeyb();
        try {
          ((TextBox)conf.lastFocused).Focus();
        } catch { }
      }
    }

    /// <summary>
    /// Records the focused input so the keyboard button can return focus to it.
    /// </summary>
    private void input_GotFocus(object sender, EventArgs e) {
      conf.lastFocused = sender;
      tbEAN.BackColor = Color.LightGreen;
    }

    private void tbEAN_LostFocus(object sender, EventArgs e) {
      tbEAN.BackColor = Color.White;
    }

    private void label2_Click(object sender, EventArgs e) {
      FrmDialog fd = new FrmDialog(conf, conf.version, conf.server);
      fd.ShowDialog();
      fd.Dispose();
    }

    private void FrmRoznos_Load(object sender, EventArgs e) {
      this.Location = conf.corner;
    }

    /// <summary>
    /// A key whose name equals conf.altEnter is replayed as Enter, so it runs the whole scan logic.
    /// </summary>
    private void tbEAN_KeyDown(object sender, KeyEventArgs e) {
      if (e.KeyCode.ToString() == conf.altEnter) {
        tbEAN_KeyPress(sender, new KeyPressEventArgs('\r'));
      }
    }
    private void llSNcapt_Click(object sender, EventArgs e) {

    }

    /// <summary>
    /// Sends focus back to tbEAN so that scanner input never goes into the list.
    /// </summary>
    private void lboLocations_GotFocus(object sender, EventArgs e) {
      tbEAN.Focus();
    }

    #region components
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the 240x320 borderless, maximized layout and wires the event handlers that the scan
    /// logic depends on.
    /// </summary>
    private void InitializeComponent() {
      this.tbEAN = new System.Windows.Forms.TextBox();
      this.btnBack = new System.Windows.Forms.Button();
      this.btnKeyb = new System.Windows.Forms.Button();
      this.btnFind = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.LinkLabel();
      this.lbCaption = new System.Windows.Forms.Label();
      this.tbName = new System.Windows.Forms.TextBox();
      this.panel3 = new System.Windows.Forms.Panel();
      this.lbIDS = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.llEAN = new System.Windows.Forms.LinkLabel();
      this.lboLocations = new System.Windows.Forms.ListBox();
      this.lbStatus = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // tbEAN
      // 
      this.tbEAN.BackColor = System.Drawing.Color.LightGreen;
      this.tbEAN.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.tbEAN.Location = new System.Drawing.Point(4, 22);
      this.tbEAN.Name = "tbEAN";
      this.tbEAN.Size = new System.Drawing.Size(191, 26);
      this.tbEAN.TabIndex = 1;
      this.tbEAN.GotFocus += new System.EventHandler(this.input_GotFocus);
      this.tbEAN.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbEAN_KeyDown);
      this.tbEAN.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbEAN_KeyPress);
      this.tbEAN.LostFocus += new System.EventHandler(this.tbEAN_LostFocus);
      // 
      // btnBack
      // 
      this.btnBack.BackColor = System.Drawing.Color.LightCoral;
      this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
      this.btnBack.Location = new System.Drawing.Point(3, 261);
      this.btnBack.Name = "btnBack";
      this.btnBack.Size = new System.Drawing.Size(63, 30);
      this.btnBack.TabIndex = 105;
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
      this.btnKeyb.TabIndex = 121;
      this.btnKeyb.Text = "KB";
      this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click);
      // 
      // btnFind
      // 
      this.btnFind.BackColor = System.Drawing.Color.LightGray;
      this.btnFind.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
      this.btnFind.Location = new System.Drawing.Point(201, 22);
      this.btnFind.Name = "btnFind";
      this.btnFind.Size = new System.Drawing.Size(34, 26);
      this.btnFind.TabIndex = 227;
      this.btnFind.Text = "?";
      // 
      // label2
      // 
      this.label2.BackColor = System.Drawing.Color.Black;
      this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.label2.ForeColor = System.Drawing.Color.White;
      this.label2.Location = new System.Drawing.Point(0, 303);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(240, 17);
      this.label2.TabIndex = 344;
      this.label2.Text = "plusMobile - Vzorová firma s.r.o. (c) 2007-2017";
      this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
      this.label2.Click += new System.EventHandler(this.label2_Click);
      // 
      // lbCaption
      // 
      this.lbCaption.BackColor = System.Drawing.Color.Black;
      this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
      this.lbCaption.ForeColor = System.Drawing.Color.White;
      this.lbCaption.Location = new System.Drawing.Point(0, 0);
      this.lbCaption.Name = "lbCaption";
      this.lbCaption.Size = new System.Drawing.Size(210, 20);
      this.lbCaption.Text = "Umisťování zboží";
      this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // tbName
      // 
      this.tbName.BackColor = System.Drawing.Color.LightSteelBlue;
      this.tbName.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.tbName.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
      this.tbName.Location = new System.Drawing.Point(3, 76);
      this.tbName.Multiline = true;
      this.tbName.Name = "tbName";
      this.tbName.ReadOnly = true;
      this.tbName.Size = new System.Drawing.Size(234, 40);
      this.tbName.TabIndex = 287;
      // 
      // panel3
      // 
      this.panel3.BackColor = System.Drawing.Color.Black;
      this.panel3.Location = new System.Drawing.Point(2, 120);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(236, 1);
      // 
      // lbIDS
      // 
      this.lbIDS.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
      this.lbIDS.Location = new System.Drawing.Point(4, 50);
      this.lbIDS.Name = "lbIDS";
      this.lbIDS.Size = new System.Drawing.Size(116, 20);
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.Color.Black;
      this.panel1.Location = new System.Drawing.Point(2, 71);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(236, 1);
      // 
      // llEAN
      // 
      this.llEAN.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
      this.llEAN.Location = new System.Drawing.Point(109, 50);
      this.llEAN.Name = "llEAN";
      this.llEAN.Size = new System.Drawing.Size(126, 20);
      this.llEAN.TabIndex = 308;
      this.llEAN.TabStop = false;
      this.llEAN.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // lboLocations
      // 
      this.lboLocations.BackColor = System.Drawing.Color.LightSteelBlue;
      this.lboLocations.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
      this.lboLocations.Location = new System.Drawing.Point(3, 158);
      this.lboLocations.Name = "lboLocations";
      this.lboLocations.Size = new System.Drawing.Size(234, 97);
      this.lboLocations.TabIndex = 361;
      this.lboLocations.GotFocus += new System.EventHandler(this.lboLocations_GotFocus);
      // 
      // lbStatus
      // 
      this.lbStatus.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
      this.lbStatus.Location = new System.Drawing.Point(3, 124);
      this.lbStatus.Name = "lbStatus";
      this.lbStatus.Size = new System.Drawing.Size(234, 31);
      this.lbStatus.Text = "Načtěte položku...";
      this.lbStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // FrmRoznos
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.LightSteelBlue;
      this.ClientSize = new System.Drawing.Size(240, 320);
      this.ControlBox = false;
      this.Controls.Add(this.lbStatus);
      this.Controls.Add(this.lboLocations);
      this.Controls.Add(this.llEAN);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.lbIDS);
      this.Controls.Add(this.panel3);
      this.Controls.Add(this.tbName);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.lbCaption);
      this.Controls.Add(this.btnFind);
      this.Controls.Add(this.btnKeyb);
      this.Controls.Add(this.btnBack);
      this.Controls.Add(this.tbEAN);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FrmRoznos";
      this.Text = "Položka";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.Load += new System.EventHandler(this.FrmRoznos_Load);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
