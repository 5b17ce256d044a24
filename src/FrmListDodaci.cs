/*
 * Shows a modal list of delivery addresses for one address ID and lets the user pick one. The
 * constructor builds a fixed window of five rows, each a pair of link labels, then calls load.
 * load asks the server for the address records, indexes them by ID in dodaci and sets up the
 * vertical slider. fillTableFromIndex then writes up to five records, taken from the shared node
 * list xnl, into the rows; moving the slider scrolls that window. Clicking a filled row sets
 * selectedID and loadedDodaci and closes the form with OK, while the back button closes it with
 * Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace WelviVio
{
    public class FrmListDodaci : System.Windows.Forms.Form
    {
        /// <summary>
        /// Parallel arrays of five labels: row i shows the company and name in llsFirma[i] and the
        /// address in llsAdresa[i], and both carry the same record ID in Tag.
        /// </summary>
        LinkLabel[] llsFirma;
        LinkLabel[] llsAdresa;
        Configuration conf;
        phCommSync pc;
        internal int adID;
        /// <summary>
        /// Server records from the last load; fillTableFromIndex reads these by position.
        /// </summary>
        XmlNodeList xnl;
        private System.ComponentModel.IContainer components;
        private System.Data.DataSet dsSummItems;
        private System.Data.DataTable dtItems;
        private System.Data.DataColumn dcNumber;
        private System.Data.DataColumn dcText;
        private TrackBar slider;
        XmlNode xn;
        internal int selectedID = -1;
        internal XmlNode loadedDodaci;
        /// <summary>
        /// Record ID to node map used by the click handler; a duplicate ID in the response makes
        /// Dictionary.Add throw inside load.
        /// </summary>
        private Dictionary<int, XmlNode> dodaci;
        private Button btnBack;
        private LinkLabel label1;
        private Label lbCaption;
        private Label lbCislo;
        private Label lbName;
        private Label lbIC;
        private Label lbUlice;
        private Label lbObec;
        internal bool byLocation;
        public FrmListDodaci(Configuration conf, phCommSync pc, int adID, string IC, string Cislo, string Firma, string Ulice, string Obec)
        {
            InitializeComponent();
            conf.StopAnimation(this);
            this.conf = conf;
            this.pc = pc;
            this.lbIC.Text = IC;
            this.lbCislo.Text = Cislo;
            this.lbName.Text = Firma;
            this.lbUlice.Text = Ulice;
            this.lbObec.Text = Obec;
            
            this.conf.resizeFonts(this);
            this.adID = adID;
            llsFirma = new LinkLabel[5];
            llsAdresa = new LinkLabel[5];
            bool blue = false;
            // Row i sits at y = 100 + 30i (name) and 115 + 30i (address), so each 15-pixel pair
            // fills a 30-pixel band, e.g. row 2 spans 160 to 190; backgrounds alternate per row.
            for (int i = 0; i < 5; i++)
            {
                llsFirma[i] = new LinkLabel();
                llsFirma[i].Bounds = new Rectangle(2, 100 + i * 30, 209, 15);
                llsFirma[i].BackColor = blue ? Color.WhiteSmoke : Color.Gainsboro;
                llsFirma[i].Font = new Font(FontFamily.GenericSansSerif, 9 * conf.fontRatio, FontStyle.Regular);
                llsFirma[i].TextAlign = ContentAlignment.TopLeft;
                llsFirma[i].Click += new EventHandler(FrmListDodaci_Click);

                llsAdresa[i] = new LinkLabel();
                llsAdresa[i].Bounds = new Rectangle(2, 115 + i * 30, 209, 15);
                llsAdresa[i].BackColor = blue ? Color.WhiteSmoke : Color.Gainsboro;
                llsAdresa[i].ForeColor = Color.Black;
                llsAdresa[i].Font = new Font(FontFamily.GenericSansSerif, 9 * conf.fontRatio, FontStyle.Regular);
                llsAdresa[i].TextAlign = ContentAlignment.TopLeft;
                llsAdresa[i].Click += new EventHandler(FrmListDodaci_Click);
                
                // Scaling comes after the bounds are set, so the layout above is given in base
                // units.
                llsFirma[i].Scale(conf.ratio);
                llsAdresa[i].Scale(conf.ratio);
                Controls.Add(llsFirma[i]);
                Controls.Add(llsAdresa[i]);

                blue = !blue;
            }
            load();
        }

        void FrmListDodaci_Click(object sender, EventArgs e)
        {
            // Rows never filled have no Tag, so clicks on them are ignored.
            if (((LinkLabel)sender).Tag == null)
                return;
            selectedID = (int)((LinkLabel)sender).Tag;
            this.loadedDodaci = dodaci[selectedID];
            DialogResult = DialogResult.OK;
            Close();
        }

        internal void load()
        {
            Dictionary<string, string> tags = new Dictionary<string, string>();
            tags.Add("TASK", "ASKDODACI");
            tags.Add("ADID", adID.ToString());
            XmlDocument xa = pc.getResponseXML(pc.convertToXml("REQUEST", tags), true);
            // With no response the slider is disabled, the rows stay empty and dodaci stays null.
            if (xa == null) { slider.Enabled = false; return; }

            xnl = xa.GetElementsByTagName("DODACI");
            dodaci = new Dictionary<int, XmlNode>();
            for (int i = 0; i < xnl.Count; i++)
                dodaci.Add(conf.getValueInt(xnl[i], "ID"), xnl[i]);

            // Five or fewer records fit the fixed rows, so scrolling is only enabled when there
            // are more.
            if (xnl.Count <= 5)
                slider.Enabled = false;
            else
            {
                slider.Enabled = true;
                slider.Maximum = xnl.Count - 5;
                // Because the slider is vertical, its top end is Maximum, and that position maps
                // to the first record.
                slider.Value = slider.Maximum;
            }
        
            fillTableFromIndex(0);            
        }

        internal void fillTableFromIndex(int from)
        {
            int index = 0;
            int i,j;
            // Stops after five rows through the break below; index counts how many rows were
            // actually filled.
            for (i = from; i < xnl.Count; i++)
            {
                xn = xnl[i];
                index++;
                llsFirma[i - from].Text = conf.getValue(xn, "FIRMA").Trim() + ", " + conf.getValue(xn, "JMENO").Trim();
                // Strips separators left at the ends by empty fields, e.g. "ACME, " becomes
                // "ACME"; an empty field in the middle of the address keeps its ", , ".
                llsFirma[i - from].Text = llsFirma[i - from].Text.Trim().Trim(new char[] { ',' }).Trim();
                llsFirma[i - from].Tag = conf.getValueInt(xn, "ID");

                llsAdresa[i - from].Text = conf.getValue(xn, "ULICE").Trim() + ", " + conf.getValue(xn, "OBEC").Trim() + ", " + conf.getValue(xn, "PSC").Trim();
                llsAdresa[i - from].Text = llsAdresa[i - from].Text.Trim().Trim(new char[] { ',' }).Trim();
                llsAdresa[i - from].Tag = conf.getValueInt(xn, "ID");
                if (i - from == 4) break;
            }
            // Clears only the text of rows beyond the last record.
            for (j = index; j < 5; j++)
            {
                llsFirma[j].Text = "";
                llsAdresa[j].Text = "";
            }
        }

        private void slider_ValueChanged(object sender, EventArgs e)
        {
            // Inverts the slider so that moving down scrolls forward. For example, with 8 records
            // Maximum is 3, so Value 3 shows records 0 to 4 and Value 0 shows records 3 to 7.
            fillTableFromIndex(slider.Maximum - slider.Value);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void label1_Click(object sender, EventArgs e)
        {
            // Opens a modal dialog with the configured version and server, then disposes it.
            FrmDialog dlg = new FrmDialog(conf, conf.version, conf.server);
            dlg.ShowDialog();
            dlg.Dispose();
        }        

        private void FrmListDodaci_Load(object sender, EventArgs e)
        {
            this.Location = conf.corner;
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
	
	
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dsSummItems = new System.Data.DataSet();
            this.dtItems = new System.Data.DataTable();
            this.dcNumber = new System.Data.DataColumn();
            this.dcText = new System.Data.DataColumn();
            this.slider = new System.Windows.Forms.TrackBar();
            this.btnBack = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.lbCislo = new System.Windows.Forms.Label();
            this.lbName = new System.Windows.Forms.Label();
            this.lbIC = new System.Windows.Forms.Label();
            this.lbUlice = new System.Windows.Forms.Label();
            this.lbObec = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dsSummItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtItems)).BeginInit();
            this.SuspendLayout();
            // 
            // dsSummItems
            // 
            this.dsSummItems.DataSetName = "SlipItemsSummary";
            this.dsSummItems.Namespace = "";
            this.dsSummItems.Prefix = "";
            this.dsSummItems.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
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
            // slider
            // 
            this.slider.BackColor = Color.LightSteelBlue;
            this.slider.LargeChange = 3;
            this.slider.Location = new System.Drawing.Point(211, 102);
            this.slider.Maximum = 50;
            this.slider.Name = "slider";
            this.slider.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.slider.Size = new System.Drawing.Size(26, 150);
            this.slider.TabIndex = 2;
            this.slider.TickStyle = System.Windows.Forms.TickStyle.None;
            this.slider.Value = 50;
            this.slider.ValueChanged += new System.EventHandler(this.slider_ValueChanged);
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
            this.label1.TabIndex = 3;
            this.label1.Text = "plusMobile - RalleZa s.r.o. (c) 2007-2017";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Click += new EventHandler(label1_Click);
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(210, 20);
            this.lbCaption.Text = "Výběr dodací adresy";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCislo
            // 
            this.lbCislo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbCislo.Location = new System.Drawing.Point(113, 23);
            this.lbCislo.Name = "lbCislo";
            this.lbCislo.Size = new System.Drawing.Size(124, 16);
            this.lbCislo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbName
            // 
            this.lbName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbName.Location = new System.Drawing.Point(3, 41);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(234, 15);
            // 
            // lbIC
            // 
            this.lbIC.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbIC.Location = new System.Drawing.Point(3, 23);
            this.lbIC.Name = "lbIC";
            this.lbIC.Size = new System.Drawing.Size(100, 16);
            // 
            // lbUlice
            // 
            this.lbUlice.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbUlice.Location = new System.Drawing.Point(3, 59);
            this.lbUlice.Name = "lbUlice";
            this.lbUlice.Size = new System.Drawing.Size(234, 15);
            // 
            // lbObec
            // 
            this.lbObec.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbObec.Location = new System.Drawing.Point(3, 77);
            this.lbObec.Name = "lbObec";
            this.lbObec.Size = new System.Drawing.Size(234, 15);
            // 
            // FrmListDodaci
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.lbObec);
            this.Controls.Add(this.lbUlice);
            this.Controls.Add(this.lbIC);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.lbCislo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.slider);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmListDodaci";
            this.Text = "Položky";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmListDodaci_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dsSummItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtItems)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
       

    }
}
