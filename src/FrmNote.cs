/*
 * Shows and saves the extra settings of one document: a foreign currency with its exchange rate, a
 * custom number series, document and item discounts, the date, and a bank account. After
 * construction, fillTable reads the current values from an XmlNode. When a feature is switched on,
 * or the node already holds a value, it also fetches the choice lists from the server through pc.
 * The CheckStateChanged handlers keep each combo or text box enabled only while its check box is
 * ticked. The ratios map, filled from the currency reply, gives the rate that
 * cboForeign_TextChanged shows. btnFinish_Click_1 sends every value back in one UPDATE request and
 * closes the form with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;

namespace WelviVio
{
    public class FrmNote : Form
    {
        private Configuration conf;
        /// <summary>
        /// Every server request on this form, both the list fetches and the final UPDATE, goes
        /// through this object as XML built by convertToXml.
        /// </summary>
        private phCommSync pc;
        /// <summary>
        /// Numeric document type, compared with comma lists through conf.isIN to decide which
        /// options are offered and whether the date shows a time.
        /// </summary>
        private int dokladType;
        /// <summary>
        /// Filled only by loadCiziMeny, which clears it before each reload, and read by
        /// cboForeign_TextChanged to put the server rate into llKurz.
        /// </summary>
        private Dictionary<string, double> ratios; // měna, kurz
        private IContainer components;
        private Button btnBack;
        private Button btnKeyb;
        internal CheckBox cbForeign;
        internal ComboBox cboForeign;
        private LinkLabel label2;
        private Label lbCaption;
        private Button btnFinish;
        internal ComboBox cboCrada;
        internal CheckBox cbCrada;
        internal CheckBox cbSlevaDoklad;
        private TextBox tbSlevaDoklad;
        private TextBox tbSlevaPolozky;
        internal CheckBox cbSlevaPolozky;
        internal CheckBox cbSlevaPolZlevnene;
        private DateTimePicker dtpDatum;
        private ComboBox cbBanka;
        private Label lbDatum;
        private CheckBox cbVlastniUcet;
        private Label lbCM;
        /// <summary>
        /// Holds the rate that is sent as RATIO; tbKurz sits at the same position and covers it
        /// while the rate is being edited.
        /// </summary>
        private LinkLabel llKurz;
        private Label lbDomaci;
        private TextBox tbKurz;

        /// <summary>
        /// The xn argument is not read here; the values reach the controls only when fillTable is
        /// called.
        /// </summary>
        public FrmNote(Configuration conf, phCommSync pc, XmlNode xn, int dokladType)
        {
            InitializeComponent();
            conf.StopAnimation(this);
            ratios = new Dictionary<string, double>();
            this.conf = conf;
            this.pc = pc;
            this.dokladType = dokladType;
                // For the types listed as "5,16" the picker also shows the time, so the ticks
                // saved on finish carry hours, minutes and seconds.
                if (conf.isIN(dokladType, "5,16"))
                {
                    this.dtpDatum.CustomFormat = "d.M.yyyy HH:mm:ss";
                }
                else
                {
                    this.dtpDatum.CustomFormat = "d.M.yyyy";
                }
            // Runs after InitializeComponent because the controls must exist before their fonts
            // can be resized.
            conf.resizeFonts(this);
        }

        /// <summary>
        /// The loaders run before each Enabled rule, so the Items.Count tests see the lists
        /// returned by the server.
        /// </summary>
        internal void fillTable(XmlNode xn, int subType)
        {
            // The currency list is fetched when the feature is on or the document already has a
            // currency, so a saved currency can still be shown with the feature off.
            if (conf.CiziMena || conf.getValue(xn, "FOREIGN") != "")
            {
                this.loadCiziMeny(xn);
            }

            cbForeign.Enabled = (conf.CiziMena && !conf.isIN(dokladType, "4,5,9,11,14,16") && (cboForeign.Items.Count > 0 || conf.getValue(xn, "FOREIGN") != ""));

            // A bank account can be chosen only for types 7 and 0 with subType 1.
            if ((conf.selectUcet && conf.isIN(this.dokladType, "7,0") && subType == 1))
            {
                // loadUcty changes cbVlastniUcet.CheckState, and its handler enables cbBanka only
                // when the check box is itself enabled, so it is enabled first and then narrowed
                // to whether any account was loaded.
                cbVlastniUcet.Enabled = true;
                this.loadUcty(xn);
                cbVlastniUcet.Enabled = (cbBanka.Items.Count > 0);
            }
            else
            {
                cbVlastniUcet.Enabled = false;
            }
            // These are recomputed because the handlers may have run while the check boxes were
            // still disabled, or a loader may have returned early on a null reply.
            cbBanka.Enabled = (cbVlastniUcet.Checked && cbVlastniUcet.Enabled);
            cboForeign.Enabled = (cbForeign.Checked && cbForeign.Enabled);

            if ((conf.CiselnaRada || conf.getValue(xn, "CRADA") != "" || conf.getValue(xn, "CRADAFADES") != ""))
            {
                this.loadCiselneRady(xn, subType);
            }
            // The chained assignment enables both controls, and the next line disables the combo
            // again unless the box is ticked.
            cbCrada.Enabled = cboCrada.Enabled = (conf.CiselnaRada && !conf.isIN(this.dokladType, "9") && cboCrada.Items.Count > 0);
            cboCrada.Enabled = (cbCrada.Checked && cbCrada.Enabled);

            cbSlevaDoklad.Enabled = cbSlevaPolozky.Enabled = tbSlevaDoklad.Enabled = tbSlevaPolozky.Enabled = (conf.SlevyVydej && !conf.isIN(this.dokladType, "4,5,7,8,9,11,14,16"));

            // Unlike the other discount controls, this depends only on the item-discount box and
            // ignores conf.SlevyVydej and the type list.
            cbSlevaPolZlevnene.Enabled = (cbSlevaPolozky.Checked);
            tbSlevaDoklad.Enabled = (cbSlevaDoklad.Checked && cbSlevaDoklad.Enabled);
            tbSlevaPolozky.Enabled = (cbSlevaPolozky.Checked && cbSlevaPolozky.Enabled);

            tbSlevaDoklad.Text = conf.getValueDoubleFormat(xn, "SLEVADOKLAD", false, 2);
            tbSlevaPolozky.Text = conf.getValueDoubleFormat(xn, "SLEVAPOLOZKY", false, 2);

            // Setting CheckState raises the CheckStateChanged handlers, which redo the enabling of
            // the text boxes set just above. They fire only when the value actually changes.
            cbSlevaDoklad.CheckState = (conf.getValueDouble(xn, "SLEVADOKLAD") == 0.0 ? CheckState.Unchecked : CheckState.Checked);
            cbSlevaPolozky.CheckState = (conf.getValueDouble(xn, "SLEVAPOLOZKY") == 0.0 ? CheckState.Unchecked : CheckState.Checked);
            cbSlevaPolZlevnene.Checked = (conf.getValueBool(xn, "SLEVAZLEVNENE"));

            // This repeats the selection done in loadCiziMeny, so it still happens when that
            // loader was skipped or got no reply. A currency missing from the list is added so the
            // saved value can be shown.
            if (conf.getValue(xn, "FOREIGN") != "")
            {
                cbForeign.CheckState = CheckState.Checked;
                if (!cboForeign.Items.Contains(conf.getValue(xn, "FOREIGN")))
                {
                    cboForeign.Items.Add(conf.getValue(xn, "FOREIGN"));
                }
                cboForeign.SelectedItem = conf.getValue(xn, "FOREIGN");

                // Selecting the item above fires cboForeign_TextChanged, which loads the server
                // rate. This line then replaces it with the rate saved in the document, so the
                // saved rate wins.
                this.llKurz.Text = conf.getValue(xn, "RATIO");
            }
            else
            {
                cbForeign.CheckState = CheckState.Unchecked;
            }


            // A saved CRADA is ticked only if the server list contains it, while CRADAFADES below
            // is added to the list when it is missing.
            if (conf.getValue(xn, "CRADA") != "")
            {
                if (cboCrada.Items.Contains(conf.getValue(xn, "CRADA")))
                {
                    cbCrada.CheckState = CheckState.Checked;
                    cboCrada.SelectedItem = conf.getValue(xn, "CRADA");
                }
                else
                {
                    cbCrada.CheckState = CheckState.Unchecked;
                }

            }
            else if (conf.getValue(xn, "CRADAFADES") != "" && subType == 1)
            {
                cbCrada.CheckState = CheckState.Checked;
                if (!cboCrada.Items.Contains(conf.getValue(xn, "CRADAFADES")))
                {
                    cboCrada.Items.Add(conf.getValue(xn, "CRADAFADES"));
                }
                cboCrada.SelectedItem = conf.getValue(xn, "CRADAFADES");

            }
            else
            {
                cbCrada.CheckState = CheckState.Unchecked;
            }

            // The label and the picker are enabled together, and only when conf.canChangeDate
            // allows it.
            lbDatum.Enabled = dtpDatum.Enabled = conf.canChangeDate;
            // DATE is stored as ticks, matching the save in btnFinish_Click_1. A missing value
            // gives 0 ticks and leaves the picker's default date.
            long dateTicks = conf.getValueLong(xn, "DATE");
            // The picker's Value setter rejects dates below MinDate, so small tick counts,
            // including 0, are skipped rather than assigned.
            if (dateTicks >= dtpDatum.MinDate.Ticks)
            {
                dtpDatum.Value = new DateTime(dateTicks);
            }

        }

        /// <summary>
        /// Sends TASK=FOREIGN. Each CURRENCY element in the reply gives a code for the combo and a
        /// RATIO for the ratios map. A null reply leaves both as they were.
        /// </summary>
        private void loadCiziMeny(XmlNode xn)
        {
            Dictionary<string, string> clientPairs = new Dictionary<string, string>();
            clientPairs.Add("TASK", "FOREIGN");
            XmlDocument doc = pc.getResponseXML(pc.convertToXml("REQUEST", clientPairs), true);
            if (doc == null)
            {
                return;
            }
            XmlNodeList nl = doc.GetElementsByTagName("CURRENCY");
            if (nl.Count > 0)
            {
                cbForeign.Enabled = true;
            }
            else
            {
                cbForeign.Enabled = false;
            }
            this.cboForeign.Items.Clear();
            this.ratios.Clear();
            foreach (XmlNode n in nl)
            {
                cboForeign.Items.Add(conf.getValue(n, "CURRENCY"));
                // Dictionary.Add throws ArgumentException if the reply repeats a currency code.
                this.ratios.Add(conf.getValue(n, "CURRENCY"), conf.getValueDouble(n, "RATIO"));
            }
            if (conf.getValue(xn, "FOREIGN") != "")
            {
                cbForeign.CheckState = CheckState.Checked;
                if (!cboForeign.Items.Contains(conf.getValue(xn, "FOREIGN")))
                {
                    // A saved currency that the server did not list is added without a rate, so
                    // selecting it keeps whatever rate is shown.
                    cboForeign.Items.Add(conf.getValue(xn, "FOREIGN"));
                }
                cboForeign.SelectedItem = conf.getValue(xn, "FOREIGN");
            }
            else
            {
                cbForeign.CheckState = CheckState.Unchecked;
                if (cboForeign.Items.Count > 0)
                {
                    // The first currency is preselected even while unchecked, so ticking the box
                    // later has a currency ready. The selection event also fills in its rate.
                    cboForeign.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Sends TASK=CRADY with the document type and subType, and lists the IDS of each CRADA
        /// element in the reply. A saved series that is not in the list leaves the box unticked.
        /// </summary>
        private void loadCiselneRady(XmlNode xn, int subType)
        {
            Dictionary<string, string> clientPairs = new Dictionary<string, string>();
            clientPairs.Add("TASK", "CRADY");
            clientPairs.Add("TYPDOKLADU", dokladType.ToString());
            clientPairs.Add("TYPDANOVEHO", subType.ToString());
            XmlDocument doc = pc.getResponseXML(pc.convertToXml("REQUEST", clientPairs), true);
            if (doc == null)
            {
                return;
            }
            XmlNodeList nl = doc.GetElementsByTagName("CRADA");
            if (nl.Count > 0)
            {
                cbCrada.Enabled = true;
            }
            else
            {
                cbCrada.Enabled = false;
            }
            this.cboCrada.Items.Clear();
            foreach (XmlNode n in nl)
            {
                cboCrada.Items.Add(conf.getValue(n, "IDS"));
            }
            if (conf.getValue(xn, "CRADA") != "")
            {
                if (cboCrada.Items.Contains(conf.getValue(xn, "CRADA")))
                {
                    cboCrada.SelectedItem = conf.getValue(xn, "CRADA");
                    cbCrada.CheckState = CheckState.Checked;
                }
                else
                {
                    cbCrada.CheckState = CheckState.Unchecked;
                }
            }
            else if (conf.getValue(xn, "CRADAFADES") != "" && subType == 1)
            {
                if (cboCrada.Items.Contains(conf.getValue(xn, "CRADAFADES")))
                {
                    cbCrada.CheckState = CheckState.Checked;
                    cboCrada.SelectedItem = conf.getValue(xn, "CRADAFADES");
                }
                else
                {
                    cbCrada.CheckState = CheckState.Unchecked;
                }
            }
            else
            {
                cbCrada.CheckState = CheckState.Unchecked;
            }

            // Leaves a selected series whenever the list is not empty, so btnFinish_Click_1 has an
            // item to send if the box is ticked later.
            if (cboCrada.SelectedIndex < 0 && cboCrada.Items.Count > 0)
            {
                cboCrada.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Sends TASK=UCTY and lists the IDS of each UCET element. A saved account missing from the
        /// reply is added so it stays selected.
        /// </summary>
        private void loadUcty(XmlNode xn)
        {
            Dictionary<string, string> clientPairs = new Dictionary<string, string>();
            clientPairs.Add("TASK", "UCTY");
            XmlDocument doc = pc.getResponseXML(pc.convertToXml("REQUEST", clientPairs), true);
            if (doc == null)
            {
                return;
            }
            XmlNodeList nl = doc.GetElementsByTagName("UCET");
            if (nl.Count > 0)
            {
                cbBanka.Enabled = true;
            }
            else
            {
                cbBanka.Enabled = false;
            }
            this.cbBanka.Items.Clear();
            foreach (XmlNode n in nl)
            {
                cbBanka.Items.Add(conf.getValue(n, "IDS"));
            }
            if (conf.getValue(xn, "UCET") != "")
            {
                cbVlastniUcet.CheckState = CheckState.Checked;
                if (!cbBanka.Items.Contains(conf.getValue(xn, "UCET")))
                {
                    cbBanka.Items.Add(conf.getValue(xn, "UCET"));
                }
                cbBanka.SelectedItem = conf.getValue(xn, "UCET");
            }
            else
            {
                cbVlastniUcet.CheckState = CheckState.Unchecked;
                if (cbBanka.Items.Count > 0)
                {
                    cbBanka.SelectedIndex = 0;
                }
            }

        }

        /// <summary>
        /// The rate label, link, text box and currency caption follow the currency combo. The
        /// document discount is offered only while no foreign currency is active.
        /// </summary>
        private void cbForeign_CheckStateChanged(object sender, EventArgs e)
        {
            cboForeign.Enabled = (cbForeign.Checked && cbForeign.Enabled);
            this.lbCM.Enabled = this.llKurz.Enabled = this.tbKurz.Enabled = this.lbDomaci.Enabled = (cbForeign.Checked && cbForeign.Enabled);
            cbSlevaDoklad.Enabled = tbSlevaDoklad.Enabled = !cboForeign.Enabled;
            // Any change of the box while it is enabled clears the document discount, whether the
            // box was ticked or unticked.
            if (cbForeign.Enabled)
            {
                cbSlevaDoklad.CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Unticked options send neutral values: an empty currency, series or account, a rate of
        /// "1", and discounts of "0".
        /// </summary>
        private void btnFinish_Click_1(object sender, EventArgs e)
        {
            Dictionary<string, string> clientPairs = new Dictionary<string, string>();
            clientPairs.Add("TASK", "UPDATE");
            clientPairs.Add("FOREIGN", (this.cbForeign.Checked ? this.cboForeign.SelectedItem.ToString() : ""));
            // The rate comes from llKurz, not tbKurz, so a typed rate counts only after Enter
            // copies it across.
            clientPairs.Add("RATIO", (this.cbForeign.Checked ? this.llKurz.Text : "1"));
            clientPairs.Add("CRADA", (this.cbCrada.Checked ? this.cboCrada.SelectedItem.ToString() : ""));
            clientPairs.Add("SLEVADOKLAD", (this.cbSlevaDoklad.Checked ? this.tbSlevaDoklad.Text : "0"));
            clientPairs.Add("SLEVAPOLOZKY", (this.cbSlevaPolozky.Checked ? this.tbSlevaPolozky.Text : "0"));
            // bool.ToString sends "True" or "False".
            clientPairs.Add("SLEVAZLEVNENE", (this.cbSlevaPolZlevnene.Checked.ToString()));
            clientPairs.Add("DATE", (this.dtpDatum.Value.Ticks.ToString()));
            clientPairs.Add("UCET", (this.cbVlastniUcet.Checked ? this.cbBanka.SelectedItem.ToString() : ""));
            // The reply is not inspected; the form closes with OK once the request returns.
            pc.getResponseXML(pc.convertToXml("REQUEST", clientPairs), true);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// On NT-based systems this tries the touch keyboard, then the on-screen keyboard, and
        /// ignores both failures. The return keeps conf.showKeyb from also running there.
        /// </summary>
        private void btnKeyb_Click(object sender, EventArgs e)
        {
            if (System.Environment.OSVersion.ToString().Contains("NT"))
            {
                try
                {
                    System.Diagnostics.Process.Start("C:\\Program Files\\Common Files\\Microsoft Shared\\ink\\TabTip.exe", null);
                }
                catch { try { System.Diagnostics.Process.Start("c:\\WINDOWS\\system32\\osk.exe", null); }catch { } }
                return;
            }
            conf.showKeyb();
        }

        /// <summary>
        /// Ticking the box moves focus to the text box with its text selected, so typing replaces
        /// the value. This also happens when fillTable sets the state.
        /// </summary>
        private void cbSlevaDoklad_CheckStateChanged(object sender, EventArgs e)
        {
            if (cbSlevaDoklad.Checked)
            {
                this.tbSlevaDoklad.Enabled = true;
                tbSlevaDoklad.SelectAll();
                this.tbSlevaDoklad.Focus();
            }
            else
            {
                this.tbSlevaDoklad.Enabled = false;
            }
        }

        private void cbSlevaPolozky_CheckStateChanged(object sender, EventArgs e)
        {
            if (cbSlevaPolozky.Checked)
            {
                this.cbSlevaPolZlevnene.Enabled = true;
                this.tbSlevaPolozky.Enabled = true;
                tbSlevaPolozky.SelectAll();
                this.tbSlevaPolozky.Focus();
            }
            else
            {
                this.cbSlevaPolZlevnene.Enabled = false;
                this.tbSlevaPolozky.Enabled = false;
            }
        }

        private void cbCrada_CheckStateChanged(object sender, EventArgs e)
        {
            this.cboCrada.Enabled = (this.cbCrada.Checked && this.cbCrada.Enabled);
        }

        private void cbVlastniUcet_CheckStateChanged(object sender, EventArgs e)
        {
            this.cbBanka.Enabled = (this.cbVlastniUcet.Checked && this.cbVlastniUcet.Enabled);
        }

        /// <summary>
        /// ShowDialog does not dispose the form when it closes, so it is disposed here.
        /// </summary>
        private void label2_Click(object sender, EventArgs e)
        {
            FrmDialog fd = new FrmDialog(conf, conf.version, conf.server);
            fd.ShowDialog();
            fd.Dispose();
        }




        /// <summary>
        /// The text box opens over the link with the current rate selected for retyping. It can
        /// take input only while the cbForeign handler has enabled it.
        /// </summary>
        private void llKurz_Click(object sender, EventArgs e)
        {
            this.tbKurz.Text = this.llKurz.Text;
            this.tbKurz.Visible = true;
            this.tbKurz.SelectAll();
            this.tbKurz.Focus();
        }

        private void tbKurz_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter commits the edit; until then llKurz, and so the saved RATIO, keep the old
            // value.
            if (e.KeyChar == '\r')
            {
                this.llKurz.Text = this.tbKurz.Text;
                this.tbKurz.Visible = false;
            }
        }

        /// <summary>
        /// InitializeComponent wires this to both TextChanged and SelectedIndexChanged, so one
        /// selection can run it more than once with the same result.
        /// </summary>
        private void cboForeign_TextChanged(object sender, EventArgs e)
        {
            // The server rate for the chosen currency replaces any rate typed earlier. If the
            // selected text is not a key in ratios, the shown rate is kept. For
            // example, EUR gives the caption "1 EUR =".
            double ratio;
            if (ratios.TryGetValue(cboForeign.SelectedItem.ToString(), out ratio))
            {
                this.tbKurz.Text = this.llKurz.Text = ratio.ToString();
            }
            this.lbCM.Text = "1 "+cboForeign.SelectedItem.ToString()+" =";
        }

        /// <summary>
        /// The colour is the only effect; the value is not stored. double.Parse uses the current
        /// culture. "-1" fails the range test, "abc" throws FormatException, and both turn coral,
        /// while "0" stays green.
        /// </summary>
        private void tbKurz_TextChanged(object sender, EventArgs e)
        {
            try
            {
                double kurz = double.Parse(this.tbKurz.Text);
                if (kurz < 0 || double.IsNaN(kurz))
                {
                    throw new Exception();
                }
                this.tbKurz.BackColor = Color.LightGreen;
            }
            catch
            {
                this.tbKurz.BackColor = Color.LightCoral;
            }
        }

        /// <summary>
        /// Focus resets the colour to green whatever the text holds, until the next text change
        /// checks it again.
        /// </summary>
        private void tbKurz_GotFocus(object sender, EventArgs e)
        {
            this.tbKurz.BackColor = Color.LightGreen;
        }

        private void FrmNote_Load(object sender, EventArgs e)
        {
            
            this.Location = conf.corner;
        }

        /// <summary>
        /// The key's name is compared with conf.altEnter, and a match is handled exactly as Enter
        /// by passing character 13 to tbKurz_KeyPress.
        /// </summary>
        private void tbKurz_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == this.conf.altEnter)
                this.tbKurz_KeyPress(sender, new KeyPressEventArgs((char)13));
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.btnBack = new System.Windows.Forms.Button();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.cbForeign = new System.Windows.Forms.CheckBox();
            this.cboForeign = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.btnFinish = new System.Windows.Forms.Button();
            this.cboCrada = new System.Windows.Forms.ComboBox();
            this.cbCrada = new System.Windows.Forms.CheckBox();
            this.cbSlevaDoklad = new System.Windows.Forms.CheckBox();
            this.tbSlevaDoklad = new System.Windows.Forms.TextBox();
            this.tbSlevaPolozky = new System.Windows.Forms.TextBox();
            this.cbSlevaPolozky = new System.Windows.Forms.CheckBox();
            this.cbSlevaPolZlevnene = new System.Windows.Forms.CheckBox();
            this.dtpDatum = new System.Windows.Forms.DateTimePicker();
            this.cbBanka = new System.Windows.Forms.ComboBox();
            this.lbDatum = new System.Windows.Forms.Label();
            this.cbVlastniUcet = new System.Windows.Forms.CheckBox();
            this.lbCM = new System.Windows.Forms.Label();
            this.llKurz = new System.Windows.Forms.LinkLabel();
            this.lbDomaci = new System.Windows.Forms.Label();
            this.tbKurz = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 26;
            this.btnBack.Text = "< Zpět";
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnKeyb.Location = new System.Drawing.Point(202, 261);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 30);
            this.btnKeyb.TabIndex = 53;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click);
            // 
            // cbForeign
            // 
            this.cbForeign.Location = new System.Drawing.Point(3, 32);
            this.cbForeign.Name = "cbForeign";
            this.cbForeign.Size = new System.Drawing.Size(145, 20);
            this.cbForeign.TabIndex = 56;
            this.cbForeign.Text = "doklad v cizí měně";
            this.cbForeign.CheckStateChanged += new System.EventHandler(this.cbForeign_CheckStateChanged);
            // 
            // cboForeign
            // 
            this.cboForeign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboForeign.Enabled = false;
            this.cboForeign.Location = new System.Drawing.Point(149, 29);
            this.cboForeign.Name = "cboForeign";
            this.cboForeign.Size = new System.Drawing.Size(86, 23);
            this.cboForeign.TabIndex = 57;
            this.cboForeign.TextChanged += new System.EventHandler(this.cboForeign_TextChanged);
            this.cboForeign.SelectedIndexChanged += new System.EventHandler(this.cboForeign_TextChanged);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(0, 303);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(240, 17);
            this.label2.TabIndex = 84;
            this.label2.Text = "plusMobile - RalleZa s.r.o. (c) 2007-2017";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.lbCaption.Text = "Další možnosti";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnFinish
            // 
            this.btnFinish.BackColor = System.Drawing.Color.LightGreen;
            this.btnFinish.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnFinish.Location = new System.Drawing.Point(125, 261);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(71, 30);
            this.btnFinish.TabIndex = 64;
            this.btnFinish.Text = "Uložit";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click_1);
            // 
            // cboCrada
            // 
            this.cboCrada.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCrada.Enabled = false;
            this.cboCrada.Location = new System.Drawing.Point(149, 78);
            this.cboCrada.Name = "cboCrada";
            this.cboCrada.Size = new System.Drawing.Size(86, 23);
            this.cboCrada.TabIndex = 66;
            // 
            // cbCrada
            // 
            this.cbCrada.Location = new System.Drawing.Point(3, 81);
            this.cbCrada.Name = "cbCrada";
            this.cbCrada.Size = new System.Drawing.Size(145, 20);
            this.cbCrada.TabIndex = 65;
            this.cbCrada.Text = "vlastní číselná řada";
            this.cbCrada.CheckStateChanged += new System.EventHandler(this.cbCrada_CheckStateChanged);
            // 
            // cbSlevaDoklad
            // 
            this.cbSlevaDoklad.Location = new System.Drawing.Point(3, 110);
            this.cbSlevaDoklad.Name = "cbSlevaDoklad";
            this.cbSlevaDoklad.Size = new System.Drawing.Size(156, 20);
            this.cbSlevaDoklad.TabIndex = 67;
            this.cbSlevaDoklad.Text = "sleva na doklad (%)";
            this.cbSlevaDoklad.CheckStateChanged += new System.EventHandler(this.cbSlevaDoklad_CheckStateChanged);
            // 
            // tbSlevaDoklad
            // 
            this.tbSlevaDoklad.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbSlevaDoklad.Location = new System.Drawing.Point(165, 107);
            this.tbSlevaDoklad.Name = "tbSlevaDoklad";
            this.tbSlevaDoklad.Size = new System.Drawing.Size(70, 23);
            this.tbSlevaDoklad.TabIndex = 69;
            // 
            // tbSlevaPolozky
            // 
            this.tbSlevaPolozky.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbSlevaPolozky.Location = new System.Drawing.Point(165, 136);
            this.tbSlevaPolozky.Name = "tbSlevaPolozky";
            this.tbSlevaPolozky.Size = new System.Drawing.Size(70, 23);
            this.tbSlevaPolozky.TabIndex = 71;
            // 
            // cbSlevaPolozky
            // 
            this.cbSlevaPolozky.Location = new System.Drawing.Point(3, 139);
            this.cbSlevaPolozky.Name = "cbSlevaPolozky";
            this.cbSlevaPolozky.Size = new System.Drawing.Size(156, 20);
            this.cbSlevaPolozky.TabIndex = 70;
            this.cbSlevaPolozky.Text = "sleva na položky (%)";
            this.cbSlevaPolozky.CheckStateChanged += new System.EventHandler(this.cbSlevaPolozky_CheckStateChanged);
            // 
            // cbSlevaPolZlevnene
            // 
            this.cbSlevaPolZlevnene.Enabled = false;
            this.cbSlevaPolZlevnene.Location = new System.Drawing.Point(28, 165);
            this.cbSlevaPolZlevnene.Name = "cbSlevaPolZlevnene";
            this.cbSlevaPolZlevnene.Size = new System.Drawing.Size(207, 20);
            this.cbSlevaPolZlevnene.TabIndex = 72;
            this.cbSlevaPolZlevnene.Text = "zahrnout i již zlevněné";
            // 
            // dtpDatum
            // 
            this.dtpDatum.CustomFormat = "d.M.yyyy";
            this.dtpDatum.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDatum.Location = new System.Drawing.Point(64, 191);
            this.dtpDatum.Name = "dtpDatum";
            this.dtpDatum.Size = new System.Drawing.Size(169, 24);
            this.dtpDatum.TabIndex = 76;
            // 
            // cbBanka
            // 
            this.cbBanka.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBanka.Location = new System.Drawing.Point(122, 223);
            this.cbBanka.Name = "cbBanka";
            this.cbBanka.Size = new System.Drawing.Size(113, 23);
            this.cbBanka.TabIndex = 77;
            // 
            // lbDatum
            // 
            this.lbDatum.Location = new System.Drawing.Point(3, 195);
            this.lbDatum.Name = "lbDatum";
            this.lbDatum.Size = new System.Drawing.Size(54, 20);
            this.lbDatum.Text = "Datum:";
            this.lbDatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbVlastniUcet
            // 
            this.cbVlastniUcet.Location = new System.Drawing.Point(3, 224);
            this.cbVlastniUcet.Name = "cbVlastniUcet";
            this.cbVlastniUcet.Size = new System.Drawing.Size(113, 20);
            this.cbVlastniUcet.TabIndex = 82;
            this.cbVlastniUcet.Text = "bankovní účet";
            this.cbVlastniUcet.CheckStateChanged += new System.EventHandler(this.cbVlastniUcet_CheckStateChanged);
            // 
            // lbCM
            // 
            this.lbCM.Enabled = false;
            this.lbCM.Location = new System.Drawing.Point(64, 55);
            this.lbCM.Name = "lbCM";
            this.lbCM.Size = new System.Drawing.Size(64, 20);
            this.lbCM.Text = "1 EUR =";
            this.lbCM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // llKurz
            // 
            this.llKurz.Enabled = false;
            this.llKurz.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Underline);
            this.llKurz.Location = new System.Drawing.Point(134, 53);
            this.llKurz.Name = "llKurz";
            this.llKurz.Size = new System.Drawing.Size(58, 20);
            this.llKurz.TabIndex = 89;
            this.llKurz.Text = "25,365";
            this.llKurz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llKurz.Click += new System.EventHandler(this.llKurz_Click);
            // 
            // lbDomaci
            // 
            this.lbDomaci.Enabled = false;
            this.lbDomaci.Location = new System.Drawing.Point(198, 55);
            this.lbDomaci.Name = "lbDomaci";
            this.lbDomaci.Size = new System.Drawing.Size(35, 20);
            this.lbDomaci.Text = "CZK";
            // 
            // tbKurz
            // 
            this.tbKurz.Enabled = false;
            this.tbKurz.Location = new System.Drawing.Point(134, 53);
            this.tbKurz.Name = "tbKurz";
            this.tbKurz.Size = new System.Drawing.Size(62, 23);
            this.tbKurz.TabIndex = 93;
            this.tbKurz.Visible = false;
            this.tbKurz.TextChanged += new System.EventHandler(this.tbKurz_TextChanged);
            this.tbKurz.GotFocus += new System.EventHandler(this.tbKurz_GotFocus);
            this.tbKurz.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbKurz_KeyDown);
            this.tbKurz.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbKurz_KeyPress);
            // 
            // FrmNote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.tbKurz);
            this.Controls.Add(this.lbDomaci);
            this.Controls.Add(this.llKurz);
            this.Controls.Add(this.lbCM);
            this.Controls.Add(this.cbVlastniUcet);
            this.Controls.Add(this.lbDatum);
            this.Controls.Add(this.cbBanka);
            this.Controls.Add(this.dtpDatum);
            this.Controls.Add(this.cbSlevaPolZlevnene);
            this.Controls.Add(this.tbSlevaPolozky);
            this.Controls.Add(this.cbSlevaPolozky);
            this.Controls.Add(this.tbSlevaDoklad);
            this.Controls.Add(this.cbSlevaDoklad);
            this.Controls.Add(this.cboCrada);
            this.Controls.Add(this.cbCrada);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.cboForeign);
            this.Controls.Add(this.cbForeign);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.btnBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmNote";
            this.Text = "Poznámka";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmNote_Load);
            this.ResumeLayout(false);
        }
    }
}
