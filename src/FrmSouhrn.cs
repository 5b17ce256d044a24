/*
 * Shows a summary of documents fetched from the server through pc, and can ask the server to print
 * that summary. load sends an OFFSUMMARY request built from the period and group fields and stores
 * the returned ITEM nodes in xnl. showList reads xnl and renders a window of at most six rows into
 * pnlList, building each row with getPanel. The radio buttons rewrite period and group and call
 * load again. The vertical trackbar changes which six rows are shown.
 */
namespace WelviVio {
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Xml;
    using Microsoft.WindowsCE.Forms;
    using System.Data;
    using System.Collections.Generic;

    /// <summary>
    /// Formulář pro zobrazení a tisk souhrnu dokladů
    /// </summary>
    public class FrmSouhrn : System.Windows.Forms.Form {
        private System.ComponentModel.IContainer components;
        private System.Data.DataSet dsSummItems;
        private System.Data.DataTable dtItems;
        private System.Data.DataColumn dcNumber;
        private System.Data.DataColumn dcText;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.LinkLabel label1;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.RadioButton rbDnes;
        private System.Windows.Forms.RadioButton rbVcera;
        private System.Windows.Forms.RadioButton rbNeodeslane;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbForma;
        private System.Windows.Forms.RadioButton rbDoklad;
        private System.Windows.Forms.TrackBar trbList;
        private System.Windows.Forms.Panel pnlList;
        private System.Windows.Forms.Label lbDate;
        private System.Windows.Forms.Label label2;

        private Configuration conf;
        private printItem info;
        private phCommSync pc;
        private XmlNodeList xnl;
        /// <summary>
        /// Period code sent to the server, set from the radio buttons: 0 for today, 1 for
        /// yesterday, 2 for unsent. It must be set before load runs.
        /// </summary>
        internal int period=0;
        /// <summary>
        /// Grouping code sent to the server: 0 groups by form (rbForma), 1 groups by document
        /// (rbDoklad).
        /// </summary>
        internal int group=0;
        internal bool printed=false;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conf">odkaz na Configuration</param>
        public FrmSouhrn(Configuration conf, phCommSync pc) {
           
            // The controls must exist before load runs, because load writes to lbDate and trbList.
            InitializeComponent();
            conf.StopAnimation(this);
            this.conf = conf;
            this.pc = pc;
            // The designer hides btnPrint, and this line decides its final visibility from
            // conf.typMobilni.
            this.btnPrint.Visible = !conf.isIN(conf.typMobilni, "4,2");

            conf.resizeFonts(this);
            load();
        }

        internal void load() {
            Dictionary<string, string> values = new Dictionary<string, string>();
            values.Add("TASK", "OFFSUMMARY");
            values.Add("PERIOD", period.ToString());
            values.Add("GROUP", group.ToString());
            values.Add("PRINT", "0");
            // If the server returns no document, the method returns early, so the previous list
            // and date label stay on screen.
            XmlDocument doc = pc.getResponseXML(pc.convertToXml("REQUEST", values), true);
            if (doc == null)
                return;
            xnl = doc.GetElementsByTagName("ITEM");
            if (period == 0) {
                this.lbDate.Text = DateTime.Now.ToString("dd.MM.yyyy");
            } else if (period == 1) {
                this.lbDate.Text = DateTime.Now.AddDays(-1).ToString("dd.MM.yyyy");
            } else if (period == 2) {
                // For unsent documents, the date range comes from the first ITEM's MINDATE and
                // MAXDATE. When the two are equal, only one date is shown.
                if (xnl.Count > 0) {
                    string datumOD = conf.getValue(xnl[0], "MINDATE");
                    string datumDO = conf.getValue(xnl[0], "MAXDATE");
                    if (datumOD == datumDO)
                        this.lbDate.Text = datumOD;
                    else
                        this.lbDate.Text = datumOD + " - " + datumDO;
                } else
                    this.lbDate.Text = "žádné doklady";
            }

            // Each row is 28 px high and the list panel is 168 px, so six rows fit. The trackbar
            // scrolls only over rows beyond six: with 10 items, Maximum is 4.
            if (xnl.Count > 6) {
                this.trbList.Enabled = true;
                this.trbList.Maximum = xnl.Count - 6;
                // Value is set to Maximum so the list starts at the top, since showList uses
                // Maximum - Value. Setting Value can raise ValueChanged, which redraws the list
                // before the explicit call below.
                this.trbList.Value = this.trbList.Maximum;
            } else
                this.trbList.Enabled = false;
            showList(0);
        }

        internal Panel getPanel(XmlNode xn, int id) {
            // Rows alternate between two background colours based on the parity of their position
            // on screen.
            Color clr = (id % 2 == 0 ? Color.WhiteSmoke : Color.Gainsboro);
            Panel p = new Panel();
            int typDokladu = conf.getValueInt(xn, "TYPDOKLADU");
            // The row is laid out in unscaled pixels. The caller applies conf.ratio afterwards
            // with Scale.
            p.Bounds = new Rectangle(0, 28 * id, 213, 28);
            p.BackColor = clr;
            Label nazev = new Label();
            nazev.Font = new Font("Tahoma", 9f * conf.fontRatio, FontStyle.Bold);
            nazev.Bounds = new Rectangle(2, 0, 160, 14);
            nazev.Text = conf.getValue(xn, "POPIS");
            Label mena = new Label();
            mena.Font = new Font("Tahoma", 9f * conf.fontRatio, FontStyle.Regular);
            mena.Bounds = new Rectangle(162, 0, 49, 14);
            mena.TextAlign = ContentAlignment.TopRight;
            mena.Text = conf.getValue(xn, "CURR");
            Label plan = new Label();
            plan.Font = new Font("Tahoma", 9f * conf.fontRatio, FontStyle.Regular);
            plan.Bounds = new Rectangle(2, 14, 30, 14);
            plan.TextAlign = ContentAlignment.TopRight;
            plan.Text = conf.getValue(xn, "COUNT");
            Label mnozstvi = new Label();
            mnozstvi.Font = new Font("Tahoma", 9f * conf.fontRatio, FontStyle.Regular);
            mnozstvi.Bounds = new Rectangle(32, 14, 90, 13);
            mnozstvi.TextAlign = ContentAlignment.TopRight;
            mnozstvi.Text = conf.getValueDoubleFormat(xn, "TOTAL", true, 2);
            Label sleva = new Label();
            sleva.Font = new Font("Tahoma", 9f * conf.fontRatio, FontStyle.Regular);
            sleva.Bounds = new Rectangle(122, 14, 89, 13);
            sleva.TextAlign = ContentAlignment.TopRight;
            sleva.Text = conf.getValueDoubleFormat(xn, "TOTALVAT", true, 2);

            p.Controls.Add(nazev);
            p.Controls.Add(plan);
            // The currency and amount labels are left out for type 4 documents. Per the inline
            // comment, type 5 documents are shown without them too, unless conf.prevodOceneni is
            // set.
            if (conf.prevodOceneni || !conf.isIN(typDokladu, "5")) { // typ 5 - příjemka není oceňovaná
                if (typDokladu != 4) { // typ 4 - prevodka tady nepatri
                    p.Controls.Add(mena);
                    p.Controls.Add(mnozstvi);
                    p.Controls.Add(sleva);
                }
            }

            return p;

        }

        // pohyb v seznamu dokladu
        private void showList(int startPosition) {
            if (xnl == null)
                return;
            pnlList.SuspendLayout();
            pnlList.Controls.Clear();
            int idx = 0;
            foreach (XmlNode xn in xnl) {

                // Nodes before startPosition are skipped. Rows are then placed by their position
                // relative to startPosition, so the first visible row always sits at y = 0.
                if (idx < startPosition) {
                    idx++;
                    continue;
                }

                Panel p = getPanel(xn, idx - startPosition);
                p.Scale(conf.ratio);
                pnlList.Controls.Add(p);

                idx++;
                // Stops after six rows. For example, with startPosition 4 and 10 items, rows 4 to
                // 9 are shown.
                if (idx - startPosition >= 6) break;
            }
            pnlList.ResumeLayout();
        }

        private void trbList_ValueChanged(object sender, EventArgs e) {
            // A vertical trackbar has its maximum value at the top, so the value is inverted. With
            // Maximum 4 and Value 4, the list starts at row 0. With Value 0, it starts at row 4.
            showList(trbList.Maximum - trbList.Value);
        }

        private void btnBack_Click(object sender, System.EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void label1_Click(object sender, System.EventArgs e) {
            // Opens FrmDialog modally and disposes of it once it closes.
            FrmDialog frm = new FrmDialog(conf, conf.version, conf.server);
            frm.ShowDialog();
            frm.Dispose();
        }

        private void FrmSouhrn_Load(object sender, System.EventArgs e) {
            this.Location=conf.corner;
        }

        private void rb_CheckedChanged(object sender, EventArgs e) {
            // Every radio button in both groups uses this handler. It reads the whole current
            // selection rather than the sender, then reloads.
            if (rbDnes.Checked)
                period = 0;
            else if (rbVcera.Checked)
                period = 1;
            else if (rbNeodeslane.Checked)
                period = 2;

            if (rbForma.Checked)
                group = 0;
            else if (rbDoklad.Checked)
                group = 1;
            load();
        }

        private void btnPrint_Click(object sender, EventArgs e) {
            Dictionary<string, string> values = new Dictionary<string, string>();
            // Sends the same request as load with PRINT set to 1, so the server prints the
            // currently selected period and grouping. The response is ignored.
            values.Add("TASK", "OFFSUMMARY");
            values.Add("PERIOD", period.ToString());
            values.Add("GROUP", group.ToString());
            values.Add("PRINT", "1");
            pc.getResponseXML(pc.convertToXml("REQUEST", values), true);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Checked values are set before the CheckedChanged handlers are attached, so building
        /// the form does not call rb_CheckedChanged.
        /// </summary>
        private void InitializeComponent() {
            this.dsSummItems = new System.Data.DataSet();
            this.dtItems = new System.Data.DataTable();
            this.dcNumber = new System.Data.DataColumn();
            this.dcText = new System.Data.DataColumn();
            this.btnBack = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.btnPrint = new System.Windows.Forms.Button();
            this.rbDnes = new System.Windows.Forms.RadioButton();
            this.rbVcera = new System.Windows.Forms.RadioButton();
            this.rbNeodeslane = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbForma = new System.Windows.Forms.RadioButton();
            this.rbDoklad = new System.Windows.Forms.RadioButton();
            this.trbList = new System.Windows.Forms.TrackBar();
            this.pnlList = new System.Windows.Forms.Panel();
            this.lbDate = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dsSummItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtItems)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dsSummItems
            // 
            this.dsSummItems.DataSetName = "SlipItemsSummary";
            this.dsSummItems.Namespace = "";
            this.dsSummItems.Prefix = "";
            this.dsSummItems.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // dtItems
            // 
            this.dtItems.Columns.AddRange(new System.Data.DataColumn[] {
                this.dcNumber,
                this.dcText});
            this.dtItems.DisplayExpression = "";
            this.dtItems.Prefix = "";
            this.dtItems.TableName = "dtItems";
            // 
            // dcNumber
            // 
            this.dcNumber.Caption = "Množství";
            this.dcNumber.ColumnMapping = System.Data.MappingType.Element;
            this.dcNumber.ColumnName = "dcNumber";
            this.dcNumber.DataType = typeof(string);
            this.dcNumber.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
            this.dcNumber.Expression = "";
            this.dcNumber.Prefix = "";
            // 
            // dcText
            // 
            this.dcText.Caption = "Název";
            this.dcText.ColumnMapping = System.Data.MappingType.Element;
            this.dcText.ColumnName = "dcText";
            this.dcText.DataType = typeof(string);
            this.dcText.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
            this.dcText.Expression = "";
            this.dcText.Prefix = "";
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 4;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 303);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 17);
            this.label1.TabIndex = 254;
            this.label1.Text = "plusMobile - RalleZa s.r.o. (c) 2007-2017";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(210, 20);
            this.lbCaption.Text = "Souhrn dokladů";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnPrint
            // 
            this.btnPrint.BackColor = System.Drawing.Color.Yellow;
            this.btnPrint.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnPrint.Location = new System.Drawing.Point(132, 261);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(105, 30);
            this.btnPrint.TabIndex = 263;
            this.btnPrint.Text = "Vytiskout";
            this.btnPrint.Visible = false;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // rbDnes
            // 
            this.rbDnes.BackColor = System.Drawing.Color.LightSteelBlue;
            this.rbDnes.Checked = true;
            this.rbDnes.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.rbDnes.Location = new System.Drawing.Point(4, 0);
            this.rbDnes.Name = "rbDnes";
            this.rbDnes.Size = new System.Drawing.Size(63, 20);
            this.rbDnes.TabIndex = 268;
            this.rbDnes.Text = "dnes";
            this.rbDnes.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbVcera
            // 
            this.rbVcera.BackColor = System.Drawing.Color.LightSteelBlue;
            this.rbVcera.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.rbVcera.Location = new System.Drawing.Point(67, 0);
            this.rbVcera.Name = "rbVcera";
            this.rbVcera.Size = new System.Drawing.Size(65, 20);
            this.rbVcera.TabIndex = 269;
            this.rbVcera.TabStop = false;
            this.rbVcera.Text = "včera";
            this.rbVcera.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbNeodeslane
            // 
            this.rbNeodeslane.BackColor = System.Drawing.Color.LightSteelBlue;
            this.rbNeodeslane.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.rbNeodeslane.Location = new System.Drawing.Point(135, 0);
            this.rbNeodeslane.Name = "rbNeodeslane";
            this.rbNeodeslane.Size = new System.Drawing.Size(105, 20);
            this.rbNeodeslane.TabIndex = 270;
            this.rbNeodeslane.TabStop = false;
            this.rbNeodeslane.Text = "neodeslané";
            this.rbNeodeslane.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panel1.Controls.Add(this.rbVcera);
            this.panel1.Controls.Add(this.rbNeodeslane);
            this.panel1.Controls.Add(this.rbDnes);
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 20);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panel2.Controls.Add(this.rbForma);
            this.panel2.Controls.Add(this.rbDoklad);
            this.panel2.Location = new System.Drawing.Point(0, 51);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 20);
            // 
            // rbForma
            // 
            this.rbForma.BackColor = System.Drawing.Color.LightSteelBlue;
            this.rbForma.Checked = true;
            this.rbForma.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.rbForma.Location = new System.Drawing.Point(4, 0);
            this.rbForma.Name = "rbForma";
            this.rbForma.Size = new System.Drawing.Size(97, 20);
            this.rbForma.TabIndex = 269;
            this.rbForma.Text = "dle formy";
            this.rbForma.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbDoklad
            // 
            this.rbDoklad.BackColor = System.Drawing.Color.LightSteelBlue;
            this.rbDoklad.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.rbDoklad.Location = new System.Drawing.Point(121, 0);
            this.rbDoklad.Name = "rbDoklad";
            this.rbDoklad.Size = new System.Drawing.Size(115, 20);
            this.rbDoklad.TabIndex = 268;
            this.rbDoklad.TabStop = false;
            this.rbDoklad.Text = "dle dokladu";
            this.rbDoklad.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // trbList
            // 
            this.trbList.Location = new System.Drawing.Point(215, 92);
            this.trbList.Name = "trbList";
            this.trbList.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trbList.Size = new System.Drawing.Size(25, 168);
            this.trbList.TabIndex = 273;
            this.trbList.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trbList.ValueChanged += new System.EventHandler(this.trbList_ValueChanged);
            // 
            // pnlList
            // 
            this.pnlList.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlList.Location = new System.Drawing.Point(2, 92);
            this.pnlList.Name = "pnlList";
            this.pnlList.Size = new System.Drawing.Size(213, 168);
            // 
            // lbDate
            // 
            this.lbDate.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbDate.Location = new System.Drawing.Point(56, 74);
            this.lbDate.Name = "lbDate";
            this.lbDate.Size = new System.Drawing.Size(180, 18);
            this.lbDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(4, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 18);
            this.label2.Text = "Období:";
            // 
            // FrmSouhrn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.lbDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pnlList);
            this.Controls.Add(this.trbList);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSouhrn";
            this.Text = "Položky";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmSouhrn_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dsSummItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtItems)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
