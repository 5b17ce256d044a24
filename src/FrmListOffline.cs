/*
 * Shows a list of documents fetched from the server with a PRINT/LIST request, five rows at a
 * time, and lets the user open one for printing, clear its EET flag or open summaries. The
 * constructor allocates the row arrays, and the Load handler creates and places the row controls
 * and then calls load. load fetches the list into xnl and sizes the slider, and fillTableFromIndex
 * copies a window of five entries into the rows. Slider moves, a print detail closing with Retry
 * and EET clicks all return through load or fillTableFromIndex. Each row's link labels carry a
 * printItem in Tag, which the click handlers read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace WelviVio
{
	public class FrmListOffline : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
        private System.Data.DataSet dsSummItems;
        private System.Data.DataTable dtItems;
        private System.Data.DataColumn dcNumber;
        private System.Data.DataColumn dcText;
        private System.Windows.Forms.TrackBar slider;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.LinkLabel label1;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Button btnSouhrny;
        /// <summary>
        /// Parallel per-row control arrays: index k in each array belongs to visible row k (0 to
        /// 4), and all of them are filled only in FrmListOffline_Load.
        /// </summary>
        System.Windows.Forms.Label[] lbsFirma;
        System.Windows.Forms.Label[] lbsDate;
        System.Windows.Forms.Label[] lbsPrice;
        System.Windows.Forms.Label[] lbsPriceVAT;
        System.Windows.Forms.Label[] lbsPriceCurr;
        System.Windows.Forms.LinkLabel[] llsDoklad;
        System.Windows.Forms.LinkLabel[] llsNumber;
        System.Windows.Forms.LinkLabel[] lbsNoEET;
        private Configuration conf;
        /// <summary>
        /// Start index of the window last shown, kept so lbsNoEET_Click can reload and stay on the
        /// same page.
        /// </summary>
        int lastfrom;
        phCommSync pc;
        /// <summary>
        /// The PRINT elements of the last successful response; stays null until a load succeeds,
        /// which slider_ValueChanged checks for.
        /// </summary>
        System.Xml.XmlNodeList xnl;
        System.Xml.XmlNode xn;
        internal bool byLocation;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

    #region

    /// <summary>
    /// Builds only the fixed controls; the slider starts at 0 to 50 with value 50 until load
    /// resizes it to the real list length.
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
        this.btnSouhrny = new System.Windows.Forms.Button();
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
        // slider
        // 
        this.slider.BackColor = System.Drawing.Color.LightSteelBlue;
        this.slider.LargeChange = 3;
        this.slider.Location = new System.Drawing.Point(211, 30);
        this.slider.Maximum = 50;
        this.slider.Name = "slider";
        this.slider.Orientation = System.Windows.Forms.Orientation.Vertical;
        this.slider.Size = new System.Drawing.Size(26, 210);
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
        this.label1.TabIndex = 254;
        this.label1.Text = "plusMobile - Example Soft s.r.o. (c) 2007-2017";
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
        this.lbCaption.Text = "Tisk dokladu";
        this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // btnSouhrny
        // 
        this.btnSouhrny.BackColor = System.Drawing.Color.Yellow;
        this.btnSouhrny.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.btnSouhrny.Location = new System.Drawing.Point(132, 261);
        this.btnSouhrny.Name = "btnSouhrny";
        this.btnSouhrny.Size = new System.Drawing.Size(105, 30);
        this.btnSouhrny.TabIndex = 264;
        this.btnSouhrny.Text = "Souhrny";
        this.btnSouhrny.Click += new System.EventHandler(this.btnSouhrny_Click);
        // 
        // FrmListOffline
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.LightSteelBlue;
        this.ClientSize = new System.Drawing.Size(240, 320);
        this.ControlBox = false;
        this.Controls.Add(this.btnSouhrny);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.lbCaption);
        this.Controls.Add(this.btnBack);
        this.Controls.Add(this.slider);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FrmListOffline";
        this.Text = "Položky";
        this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        this.Load += new System.EventHandler(this.FrmListOffline_Load);
        ((System.ComponentModel.ISupportInitialize)(this.dsSummItems)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dtItems)).EndInit();
        this.ResumeLayout(false);

    }
    #endregion

		public FrmListOffline(Configuration conf, phCommSync pc)
		{
			InitializeComponent();
			// The row controls are not created yet when conf.resizeFonts runs, so the Load handler
			// sizes their fonts from conf.fontRatio directly.
			conf.StopAnimation(this);
            this.conf = conf;
            this.pc = pc;

            this.llsNumber = new System.Windows.Forms.LinkLabel[5];
            this.llsDoklad = new System.Windows.Forms.LinkLabel[5];
            this.lbsFirma = new System.Windows.Forms.Label[5];
            this.lbsDate = new System.Windows.Forms.Label[5];
            this.lbsNoEET = new System.Windows.Forms.LinkLabel[5];
            this.lbsPrice = new System.Windows.Forms.Label[5];
            this.lbsPriceVAT = new System.Windows.Forms.Label[5];
            this.lbsPriceCurr = new System.Windows.Forms.Label[5];

            // The summaries button appears only when pc reports offline mode.
            btnSouhrny.Visible = pc.offline;
            conf.resizeFonts(this);
		}

        void llsDoklad_Click(object sender, EventArgs e) {
            // Empty rows have a null Tag (see fillTableFromIndex), so clicks on them do nothing.
            if (((LinkLabel)sender).Tag == null) return;
            FrmDialog frm;
            // Document type 14 is refused while online with an information dialog; offline it goes
            // on to the print detail like any other type.
            if (!pc.offline && ((printItem)((LinkLabel)sender).Tag).dokladType == 14)
            {
                frm = new FrmDialog(conf, "Nelze tisknout", "Inventurní seznamy nelze tisknout.", 2);
                frm.ShowDialog();frm.Dispose();
                return;
            }
            FrmPrintDetail frm1 = new FrmPrintDetail(conf, pc, (printItem)(((LinkLabel)sender).Tag));
            DialogResult diag = frm1.ShowDialog();
            // Retry from the detail form reloads the whole list and shows it from the first entry.
            if (diag == DialogResult.Retry)
            {
                load(0);
            }

        }

        /// <summary>
        /// Fetches the list again and shows it from index pos; any earlier rows and xnl are left as
        /// they are if the response is null.
        /// </summary>
        internal void load(int pos)
        {
            System.Collections.Generic.Dictionary<string, string> data = new System.Collections.Generic.Dictionary<string, string>();
            data.Add("TASK", "PRINT");
            data.Add("ACTION", "LIST");
            System.Xml.XmlDocument xdoc = pc.getResponseXML(pc.convertToXml("REQUEST", data), true);
            if (xdoc == null) return;

            xnl = xdoc.GetElementsByTagName("PRINT");
            // The slider is only needed when there are more entries than the five visible rows.
            if (xnl.Count <= 5)
            {
                slider.Enabled = false;
            }
            else
            {
                slider.Enabled = true;
                // Vertical trackbar: its top is Maximum, mapped to index 0. Example: 12 entries
                // give Maximum 7, so Value 7 shows entries 0 to 4 and Value 0 shows 7 to 11.
                slider.Maximum = xnl.Count - 5;
                // Setting Value can raise ValueChanged, which fills from index 0; the explicit
                // call below then sets the rows that stay on screen.
                slider.Value = slider.Maximum;
            }

            fillTableFromIndex(pos);
        }

        /// <summary>
        /// Copies at most five entries starting at from into rows 0 to 4, then blanks the rows left
        /// over. Example: 7 entries from index 5 fill rows 0 and 1 with entries 5 and 6 and clear
        /// rows 2 to 4.
        /// </summary>
        internal void fillTableFromIndex(int from)
        {
            this.lastfrom = from;
            // Number of rows filled, so the second loop knows where blank rows begin.
            int count = 0;
            for (int i = from; i < xnl.Count; i++)
            {
                xn = xnl[i];
                count++;
                // The same printItem goes to both the number and document-type links, so clicking
                // either opens the same document.
                printItem pi = new printItem(conf.getValueInt(xn, "DOKLADTYPE"), conf.getValueInt(xn, "DOKLADSUBTYPE"), conf.getValue(xn, "CISLO"), conf.getValueInt(xn, "ID"));
                llsNumber[i - from].Text = conf.getValue(xn, "CISLO");
                llsNumber[i - from].Tag = pi;
                lbsFirma[i - from].Text = conf.getValue(xn, "FIRMA");
                llsDoklad[i - from].Text = conf.getHeader(conf.getValueInt(xn, "DOKLADTYPE"), conf.getValueInt(xn, "DOKLADSUBTYPE"), false).mobilniNazev;
                llsDoklad[i - from].Tag = pi;

                lbsDate[i - from].Text = conf.getValue(xn, "DATUM");
                // Prices are blanked when conf.isIN places the type among 4, 5 and 14, but type 5
                // still shows them while conf.prevodOceneni is set.
                if(!conf.isIN(pi.dokladType, "4,5,14") || (pi.dokladType == 5 && conf.prevodOceneni)){
                    lbsPrice[i - from].Text = conf.getValue(xn, "PRICE");
                    lbsPriceCurr[i - from].Text = conf.getValue(xn, "FOREIGN");
                    lbsPriceVAT[i - from].Text = conf.getValue(xn, "PRICEVAT");
                }else{
                    lbsPrice[i - from].Text = "";
                    lbsPriceCurr[i - from].Text = "";
                    lbsPriceVAT[i - from].Text = "";
                }
                // The Tag is set only on flagged documents, because lbsNoEET_Click ignores labels
                // whose Tag is null.
                if (conf.getValueBool(xn, "NOEET"))
                {
                    lbsNoEET[i - from].Tag = pi;
                    lbsNoEET[i - from].Text = "EET!";
                }
                else
                {
                    lbsNoEET[i - from].Text = "";
                    lbsNoEET[i - from].Tag = null;
                }
                // Stops after the fifth row so no index past the 5-slot arrays is touched.
                if (i - from == 4) break;
            }

            // Clearing Tag here is what makes both click handlers ignore the unused rows.
            for (int i = count; i < 5; i++)
            {
                llsDoklad[i].Text = "";
                llsNumber[i].Text = "";
                lbsDate[i].Text = "";
                lbsFirma[i].Text = "";
                lbsPrice[i].Text = "";
                lbsPriceCurr[i].Text = "";
                lbsPriceVAT[i].Text = "";
                lbsNoEET[i].Text = "";
                lbsNoEET[i].Tag = null;
                llsNumber[i].Enabled = false;
                llsNumber[i].Tag = null;
                llsDoklad[i].Tag = null;
            }

        }

        private void slider_ValueChanged(object sender, EventArgs e) {
            if (xnl == null) return;
            // Converts the slider position to a start index, top of the slider being the first
            // entry.
            fillTableFromIndex(slider.Maximum - slider.Value);
        }

        private void btnBack_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void label1_Click(object sender, EventArgs e) {
            FrmDialog frm = new FrmDialog(conf, conf.version, conf.server);
            frm.ShowDialog();frm.Dispose();
        }

        private void FrmListOffline_Load(object sender, EventArgs e) {
            // Places the form at the corner position held by conf.
            this.Location = conf.corner;

            bool zebra = false;
            // Each row is 45 px tall starting at y 30, with three lines at offsets 0, 15 and 30:
            // type, number and date; company; then prices and the EET link. Row 2 therefore uses y
            // 120, 135 and 150 before scaling.
            for (int i = 0; i < 5; i++)
            {
                llsDoklad[i] = new System.Windows.Forms.LinkLabel();
                this.llsDoklad[i].Bounds = new System.Drawing.Rectangle(2, 30 + i * 45, 60, 15);
                this.llsDoklad[i].Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9f * conf.fontRatio, System.Drawing.FontStyle.Regular);
                // zebra flips after each row, so rows alternate between the two background
                // colours.
                this.llsDoklad[i].BackColor = zebra ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Gainsboro;
                this.llsDoklad[i].TextAlign = ContentAlignment.TopLeft;
                this.llsDoklad[i].Click += new System.EventHandler(this.llsDoklad_Click);
                // Bounds are given at base size and then scaled by conf.ratio, so the coordinates
                // above stay in base units.
                llsDoklad[i].Scale(conf.ratio);

                llsNumber[i] = new System.Windows.Forms.LinkLabel();
                this.llsNumber[i].Bounds = new System.Drawing.Rectangle(62, 30 + i * 45, 80, 15);
                this.llsNumber[i].BackColor = zebra ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Gainsboro;
                this.llsNumber[i].Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9f * conf.fontRatio, System.Drawing.FontStyle.Regular);
                this.llsNumber[i].TextAlign = ContentAlignment.TopLeft;
                // The number link shares the type link's handler; both read the same printItem
                // from Tag.
                this.llsNumber[i].Click += new System.EventHandler(this.llsDoklad_Click);
                llsNumber[i].Scale(conf.ratio);

                lbsDate[i] = new System.Windows.Forms.Label();
                this.lbsDate[i].Bounds = new System.Drawing.Rectangle(142, 30 + i * 45, 69, 15);
                this.lbsDate[i].BackColor = zebra ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Gainsboro;
                this.lbsDate[i].Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9f * conf.fontRatio, System.Drawing.FontStyle.Regular);
                this.lbsDate[i].TextAlign = ContentAlignment.TopRight;
                lbsDate[i].Scale(conf.ratio);

                lbsFirma[i] = new System.Windows.Forms.Label();
                this.lbsFirma[i].Bounds = new System.Drawing.Rectangle(2, 45 + i * 45, 209, 15);
                this.lbsFirma[i].BackColor = zebra ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Gainsboro;
                this.lbsFirma[i].Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9f * conf.fontRatio, System.Drawing.FontStyle.Regular);
                this.lbsFirma[i].TextAlign = ContentAlignment.TopLeft;
                lbsFirma[i].Scale(conf.ratio);

                lbsPrice[i] = new System.Windows.Forms.Label();
                this.lbsPrice[i].Bounds = new System.Drawing.Rectangle(2, 60 + i * 45, 70, 15);
                this.lbsPrice[i].BackColor = zebra ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Gainsboro;
                this.lbsPrice[i].Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9f * conf.fontRatio, System.Drawing.FontStyle.Regular);
                this.lbsPrice[i].TextAlign = ContentAlignment.TopRight;
                lbsPrice[i].Scale(conf.ratio);

                lbsPriceVAT[i] = new System.Windows.Forms.Label();
                this.lbsPriceVAT[i].Bounds = new System.Drawing.Rectangle(72, 60 + i * 45, 70, 15);
                this.lbsPriceVAT[i].BackColor = zebra ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Gainsboro;
                this.lbsPriceVAT[i].Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9f * conf.fontRatio, System.Drawing.FontStyle.Regular);
                this.lbsPriceVAT[i].TextAlign = ContentAlignment.TopRight;
                lbsPriceVAT[i].Scale(conf.ratio);

                lbsPriceCurr[i] = new System.Windows.Forms.Label();
                this.lbsPriceCurr[i].Bounds = new System.Drawing.Rectangle(142, 60 + i * 45, 40, 15);
                this.lbsPriceCurr[i].Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9f * conf.fontRatio, System.Drawing.FontStyle.Regular);
                this.lbsPriceCurr[i].BackColor = zebra ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Gainsboro;
                this.lbsPriceCurr[i].TextAlign = ContentAlignment.TopCenter;
                lbsPriceCurr[i].Scale(conf.ratio);

                lbsNoEET[i] = new System.Windows.Forms.LinkLabel();
                this.lbsNoEET[i].Click += new System.EventHandler(this.lbsNoEET_Click);
                this.lbsNoEET[i].Bounds = new System.Drawing.Rectangle(182, 60 + i * 45, 29, 15);
                this.lbsNoEET[i].Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9f * conf.fontRatio, System.Drawing.FontStyle.Regular);
                this.lbsNoEET[i].BackColor = zebra ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Gainsboro;
                this.lbsNoEET[i].ForeColor = System.Drawing.Color.Red;
                this.lbsNoEET[i].TextAlign = ContentAlignment.TopCenter;
                lbsNoEET[i].Scale(conf.ratio);

                this.Controls.Add(llsNumber[i]);
                this.Controls.Add(lbsFirma[i]);
                this.Controls.Add(llsDoklad[i]);
                this.Controls.Add(lbsDate[i]);
                this.Controls.Add(lbsPrice[i]);
                this.Controls.Add(lbsPriceVAT[i]);
                this.Controls.Add(lbsPriceCurr[i]);
                this.Controls.Add(lbsNoEET[i]);
                
                
                zebra = !zebra;
            }

            // Only now are the rows in place, so the first fetch has to wait until this point.
            load(0);
        }

        private void lbsNoEET_Click(object sender, EventArgs e) {
            if (((LinkLabel)sender).Tag == null) return;
            // Passes the document id with true to pc.solveEET, then reloads at lastfrom so the
            // refreshed flag is shown without jumping back to the top.
            pc.solveEET(((printItem)(((LinkLabel)sender).Tag)).id, true);
            load(lastfrom);
        }

        private void btnPrint_Click(object sender, EventArgs e) {
            
        }

        private void btnSouhrny_Click(object sender, EventArgs e) {
            // The summaries form is shown modally and disposed once it closes.
            FrmSouhrn frm = new FrmSouhrn(conf, pc);
            frm.ShowDialog();frm.Dispose();
        }
	}
}
