/*
 * Fetches a document's line items from a server through pc and shows them as a scrolling list of
 * fixed row panels, where the user can mark rows and then remove them all with one request. The
 * constructor decides whether prices are shown and how many rows fit, builds the row controls with
 * createList, and then loads either the "LISTSLIP" or the "LIST" view through setObj or setPol,
 * both of which call getList. getList keeps the returned ITEM nodes in xnl and sizes the trackbar.
 * showList maps a start offset onto the rows through fillPanel, and the trackbar drives it with an
 * inverted value. Clicking an item name toggles its IDRADEK in toDel, and btnNext_Click_1 sends
 * those IDs after the user confirms.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

namespace WelviVio
{
    public class FrmList : Form
    {
        #region member variables

        private System.ComponentModel.IContainer components;
        private System.Data.DataTable dtItems;
        private System.Data.DataColumn dcNumber;
        private System.Data.DataColumn dcText;
        private Button btnNext;
        private Button btnBack;
        private LinkLabel label1;
        private Label lbCaption;
        private TrackBar tbList;
        private Panel pnlList;
        private Button btnObj;
        private Button btnPol;

        /// <summary>
        /// Shared configuration that supplies font and scale ratios, flags such as stextList and
        /// hidePrice, and the helpers that read values from item XML nodes.
        /// </summary>
        private Configuration conf;
        /// <summary>
        /// Builds REQUEST XML and returns the server reply; getList treats a null reply as nothing
        /// to show.
        /// </summary>
        private phCommSync pc;
        private int dokladType;
        private int dokladSubType;
        /// <summary>
        /// Set once in the constructor, before createList. It decides which labels createList
        /// builds and which ones fillPanel touches, so changing it later would make fillPanel index
        /// labels that were never created.
        /// </summary>
        public bool prices;
        /// <summary>
        /// Number of row panels. The constructor recomputes it before createList, so 5 is only the
        /// initial value.
        /// </summary>
        private int lines = 5;
        private int dokladID = -1;

        internal bool err = false;
        /// <summary>
        /// ITEM nodes from the last successful reply. It stays null until the first reply arrives,
        /// and while it is null showList hides every row.
        /// </summary>
        XmlNodeList xnl;
        /// <summary>
        /// IDRADEK values the user has marked for removal. Only the constructor creates it, so
        /// marks survive a switch between the two views.
        /// </summary>
        List<int> toDel;
        /// <summary>
        /// Set to true as soon as the user confirms removal, before the server result is known.
        /// </summary>
        internal bool hasDeleted = false;
        /// <summary>
        /// Start offset of the most recent showList call, kept so that a click can redraw the same
        /// window of items.
        /// </summary>
        int lastFrom;

        /// <summary>
        /// Each of these arrays is indexed by visible row position (0 to lines-1), not by item
        /// index. The four price arrays get elements only when prices is true, and lbStext only
        /// when stextList is set; otherwise their elements stay null.
        /// </summary>
        private Label[] lbListKod;
        private Label[] lbListQty;
        private Label[] lbListUnitPrice;
        private Label[] lbListPrice;
        private Label[] lbListPriceVAT;
        private Label[] lbListQtyFinal;
        private Label[] lbListDiscount;
        private Label[] lbListSerial;
        private Label[] lbStext;
        private LinkLabel[] llListNazev;

        #endregion

        #region dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
               //try to solve the ugly "out of memory" MessageBox upon exit
               GC.Collect();
               GC.WaitForPendingFinalizers();
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays out a 240×320 client area. tbList stays hidden until getList finds more items than
        /// rows, and btnNext stays disabled until at least one item is marked.
        /// </summary>
        private void InitializeComponent()
        {
          this.dtItems = new System.Data.DataTable();
          this.dcNumber = new System.Data.DataColumn();
          this.dcText = new System.Data.DataColumn();
          this.btnNext = new System.Windows.Forms.Button();
          this.btnBack = new System.Windows.Forms.Button();
          this.label1 = new System.Windows.Forms.LinkLabel();
          this.lbCaption = new System.Windows.Forms.Label();
          this.tbList = new System.Windows.Forms.TrackBar();
          this.pnlList = new System.Windows.Forms.Panel();
          this.btnObj = new System.Windows.Forms.Button();
          this.btnPol = new System.Windows.Forms.Button();
          ((System.ComponentModel.ISupportInitialize)(this.dtItems)).BeginInit();
          this.SuspendLayout();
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
          // btnNext
          // 
          this.btnNext.BackColor = System.Drawing.Color.LightGray;
          this.btnNext.Enabled = false;
          this.btnNext.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
          this.btnNext.Location = new System.Drawing.Point(125, 261);
          this.btnNext.Name = "btnNext";
          this.btnNext.Size = new System.Drawing.Size(91, 30);
          this.btnNext.TabIndex = 3;
          this.btnNext.Text = "Odstranit";
          this.btnNext.Click += new System.EventHandler(this.btnNext_Click_1);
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
          this.label1.TabIndex = 48;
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
          this.lbCaption.Text = "Položky dokladu";
          this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
          // 
          // tbList
          // 
          this.tbList.LargeChange = 4;
          this.tbList.Location = new System.Drawing.Point(215, 47);
          this.tbList.Name = "tbList";
          this.tbList.Orientation = System.Windows.Forms.Orientation.Vertical;
          this.tbList.Size = new System.Drawing.Size(25, 210);
          this.tbList.TabIndex = 41;
          this.tbList.TickStyle = System.Windows.Forms.TickStyle.None;
          this.tbList.Visible = false;
          this.tbList.ValueChanged += new System.EventHandler(this.tbList_ValueChanged);
          // 
          // pnlList
          // 
          this.pnlList.BackColor = System.Drawing.Color.LightSteelBlue;
          this.pnlList.Location = new System.Drawing.Point(1, 47);
          this.pnlList.Name = "pnlList";
          this.pnlList.Size = new System.Drawing.Size(213, 210);
          // 
          // btnObj
          // 
          this.btnObj.BackColor = System.Drawing.Color.LightGray;
          this.btnObj.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
          this.btnObj.Location = new System.Drawing.Point(0, 20);
          this.btnObj.Name = "btnObj";
          this.btnObj.Size = new System.Drawing.Size(120, 25);
          this.btnObj.TabIndex = 45;
          this.btnObj.Text = "Podle dokladu";
          this.btnObj.Click += new System.EventHandler(this.btnObj_Click);
          // 
          // btnPol
          // 
          this.btnPol.BackColor = System.Drawing.Color.LightGray;
          this.btnPol.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
          this.btnPol.Location = new System.Drawing.Point(120, 20);
          this.btnPol.Name = "btnPol";
          this.btnPol.Size = new System.Drawing.Size(120, 25);
          this.btnPol.TabIndex = 46;
          this.btnPol.Text = "Položky";
          this.btnPol.Click += new System.EventHandler(this.btnPol_Click);
          // 
          // FrmList
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
          this.BackColor = System.Drawing.Color.LightSteelBlue;
          this.ClientSize = new System.Drawing.Size(240, 320);
          this.ControlBox = false;
          this.Controls.Add(this.btnObj);
          this.Controls.Add(this.btnPol);
          this.Controls.Add(this.tbList);
          this.Controls.Add(this.pnlList);
          this.Controls.Add(this.label1);
          this.Controls.Add(this.lbCaption);
          this.Controls.Add(this.btnBack);
          this.Controls.Add(this.btnNext);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.Name = "FrmList";
          this.Text = "Položky";
          this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
          this.Load += new System.EventHandler(this.FrmList_Load);
          ((System.ComponentModel.ISupportInitialize)(this.dtItems)).EndInit();
          this.ResumeLayout(false);

        }
        #endregion

        #region init

        public FrmList(Configuration conf, phCommSync pc, int dokladType, int dokladSubType, int dokladID) 
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            conf.StopAnimation(this);
            this.conf = conf;
            this.pc = pc;
            this.dokladType = dokladType;
            this.dokladSubType = dokladSubType;
            this.dokladID = dokladID;
            // For example, type 4 never shows prices. Type 5 shows them only when prevodOceneni is
            // set and dokladID is -1, and hidePrice is off. Type 5 with dokladID 12 shows no
            // prices.
            prices = !conf.isIN(dokladType, "4,14,15") && !conf.hidePrice && (!conf.isIN(dokladType, "5,16") || (conf.isIN(dokladType, "5,16") && conf.prevodOceneni && dokladID == -1));
            // The row count follows the row height used in createList: with prices and stext, 3
            // rows of 56; prices only, 5 of 42; stext only, 5 of 42; neither, 7 of 28. That gives
            // 168 to 210 units, which fits the 210-high pnlList.
            lines = prices ? (conf.stextList ? 3 : 5) : (conf.stextList ? 5 : 7);
            conf.resizeFonts(this);
            // Must run after lines is set and before setObj or setPol, because the first getList
            // already calls fillPanel, which indexes these arrays.
            createList(prices);

            // Has to exist before the first list load, because fillPanel checks every row against
            // toDel.
            toDel = new List<int>();

            // Types 7, 8, 9 and 16 open in the LISTSLIP view and can switch between views. Every
            // other type opens in LIST with btnObj disabled.
            if (conf.isIN(dokladType, "7,8,9,16"))
            {
                setObj();
            }
            else
            {
                setPol();
                btnObj.Enabled = false;
            }

        }


        #endregion

        #region functions

        /// <summary>
        /// Sends the view key together with the document type, subtype and ID, and stores the
        /// returned ITEM nodes.
        /// </summary>
        private void getList(string key)
        {

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("TASK", key);
            dic.Add("TYPDOKLADU", dokladType.ToString());
            dic.Add("TYPPRODEJE", dokladSubType.ToString());
            dic.Add("DOKLADID", dokladID.ToString());
            XmlDocument xmlRec = pc.getResponseXML(pc.convertToXml("REQUEST", dic), true);

            // On a null reply the previous xnl and the rows on screen are left as they were.
            if (xmlRec == null) return;

            xnl = xmlRec.GetElementsByTagName("ITEM");

            // With 12 items and 5 rows, Maximum becomes 7. Value is then set to Maximum, which
            // tbList_ValueChanged turns into start 0, the top of the list. If Value was already 7,
            // no change event fires, so showList(0) is called directly.
            if (xnl.Count > lines)
            {
                tbList.Visible = true;
                tbList.Maximum = xnl.Count - lines;
                int tb = tbList.Value;
                tbList.Value = tbList.Maximum;
                if (tbList.Value == tb) showList(0);
            }
            else
            {
                // Hidden before showList, so tbList_ValueChanged ignores the trackbar while
                // everything fits on one page.
                tbList.Visible = false;
                showList(0);
            }
        }

        /// <summary>
        /// Builds one panel per row, stacked at height*i with alternating backgrounds. Each panel
        /// is scaled by conf.ratio after its labels are placed, so the coordinates here are in
        /// unscaled units.
        /// </summary>
        internal void createList(bool prices)
        {
            lbListKod = new Label[lines];
            lbListQty = new Label[lines];
            lbListUnitPrice = new Label[lines];
            lbListPrice = new Label[lines];
            lbListPriceVAT = new Label[lines];
            lbListQtyFinal = new Label[lines];
            lbListDiscount = new Label[lines];
            lbListSerial = new Label[lines];
            llListNazev = new LinkLabel[lines];
            lbStext = new Label[lines];

            // Every label line is 14 high: name and code, then quantities and serial, then prices,
            // then stext.
            int height = prices ? (conf.stextList ? 56 : 42) : (conf.stextList ? 42 : 28);

            for (int i = 0; i < lines; i++)
            {
                Color back = (i % 2) == 0 ? Color.White : Color.Gainsboro;

                Panel p = new Panel();
                p.BackColor = back;
                p.Bounds = new System.Drawing.Rectangle(0, height * i, 213, height);

                lbListKod[i] = new Label();
                lbListKod[i].Font = new System.Drawing.Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                lbListKod[i].Bounds = new System.Drawing.Rectangle(128, 0, 65, 14);
                p.Controls.Add(lbListKod[i]);

                llListNazev[i] = new LinkLabel();
                llListNazev[i].Font = new System.Drawing.Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                llListNazev[i].Bounds = new System.Drawing.Rectangle(0, 0, 128, 14);
                llListNazev[i].Click+=new EventHandler(llListNazev_Click);
                p.Controls.Add(llListNazev[i]);

                lbListQty[i] = new Label();
                lbListQty[i].Font = new System.Drawing.Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                lbListQty[i].Bounds = new System.Drawing.Rectangle(0, 14, 65, 14);
                lbListQty[i].TextAlign = System.Drawing.ContentAlignment.TopRight;
                p.Controls.Add(lbListQty[i]);

                lbListQtyFinal[i] = new Label();
                lbListQtyFinal[i].Font = new System.Drawing.Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                lbListQtyFinal[i].Bounds = new System.Drawing.Rectangle(65, 14, 65, 14);
                lbListQtyFinal[i].TextAlign = System.Drawing.ContentAlignment.TopLeft;
                p.Controls.Add(lbListQtyFinal[i]);

                lbListSerial[i] = new Label();
                lbListSerial[i].Font = new System.Drawing.Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                lbListSerial[i].Bounds = new System.Drawing.Rectangle(130, 14, 85, 14);
                lbListSerial[i].TextAlign = System.Drawing.ContentAlignment.TopRight;
                p.Controls.Add(lbListSerial[i]);

                if (prices)
                {
                    lbListUnitPrice[i] = new Label();
                    lbListUnitPrice[i].Font = new System.Drawing.Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                    lbListUnitPrice[i].Bounds = new System.Drawing.Rectangle(0, 28, 70, 14);
                    lbListUnitPrice[i].TextAlign = System.Drawing.ContentAlignment.TopRight;
                    p.Controls.Add(lbListUnitPrice[i]);

                    lbListPrice[i] = new Label();
                    lbListPrice[i].Font = new System.Drawing.Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                    lbListPrice[i].Bounds = new System.Drawing.Rectangle(125, 28, 70, 14);
                    lbListPrice[i].TextAlign = System.Drawing.ContentAlignment.TopRight;
                    p.Controls.Add(lbListPrice[i]);

                    lbListPriceVAT[i] = new Label();
                    lbListPriceVAT[i].Font = new System.Drawing.Font("Tahoma", 8 * conf.fontRatio, FontStyle.Regular);
                    lbListPriceVAT[i].Bounds = new System.Drawing.Rectangle(195, 28, 20, 14);
                    lbListPriceVAT[i].TextAlign = System.Drawing.ContentAlignment.TopLeft;
                    p.Controls.Add(lbListPriceVAT[i]);

                    lbListDiscount[i] = new Label();
                    lbListDiscount[i].Font = new System.Drawing.Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                    lbListDiscount[i].Bounds = new System.Drawing.Rectangle(75, 28, 50, 14);
                    lbListDiscount[i].TextAlign = System.Drawing.ContentAlignment.TopRight;
                    p.Controls.Add(lbListDiscount[i]);

                    if (conf.stextList)
                    {
                        lbStext[i] = new Label();
                        lbStext[i].Font = new System.Drawing.Font("Tahoma", 8 * conf.fontRatio, FontStyle.Regular);
                        lbStext[i].Bounds = new System.Drawing.Rectangle(0, 42, 205, 14);
                        lbStext[i].TextAlign = System.Drawing.ContentAlignment.TopLeft;
                        p.Controls.Add(lbStext[i]);
                    }
                }
                else
                {
                    // Without prices, the stext line moves up to y 28, directly under the quantity
                    // line.
                    if (conf.stextList)
                    {
                        lbStext[i] = new Label();
                        lbStext[i].Font = new System.Drawing.Font("Tahoma", 8 * conf.fontRatio, FontStyle.Regular);
                        lbStext[i].Bounds = new System.Drawing.Rectangle(0, 28, 205, 14);
                        lbStext[i].TextAlign = System.Drawing.ContentAlignment.TopLeft;
                        p.Controls.Add(lbStext[i]);
                    }
                }
                p.Scale(conf.ratio);
                pnlList.Controls.Add(p);
            }
        }

        /// <summary>
        /// Tag holds the row's IDRADEK as set by fillPanel; -1 means the row has no removable ID. A
        /// first click adds the ID and a second click removes it again.
        /// </summary>
        void llListNazev_Click(object sender, EventArgs e)
        {
            int id = (int)((LinkLabel)sender).Tag;
            if (id == -1) return;
            if (toDel.Contains(id))
                toDel.Remove(id);
            else
                toDel.Add(id);
            // The removal button is usable only while at least one item is marked.
            btnNext.Enabled = (toDel.Count > 0)?true:false;
            // Redraws the current window so that the clicked name switches between struck-out and
            // regular text.
            showList(lastFrom);
        }


        /// <summary>
        /// id is the visible row position. A null node hides every label in the row; otherwise the
        /// labels are shown and filled from the node.
        /// </summary>
        internal void fillPanel(XmlNode xn, int id, bool prices)
        {
            if (xn == null)
            {
                llListNazev[id].Visible = false;
                lbListKod[id].Visible = false;
                lbListQty[id].Visible = false;
                lbListQtyFinal[id].Visible = false;
                lbListSerial[id].Visible = false;
                if (prices)
                {
                    lbListUnitPrice[id].Visible = false;
                    lbListPrice[id].Visible = false;
                    lbListPriceVAT[id].Visible = false;
                    lbListDiscount[id].Visible = false;
                }
                if (conf.stextList)
                {
                    lbStext[id].Visible = false;
                }
            }
            else
            {
                llListNazev[id].Visible = true;
                lbListKod[id].Visible = true;
                lbListQty[id].Visible = true;
                lbListQtyFinal[id].Visible = true;
                lbListSerial[id].Visible = true;
                if (prices)
                {
                    lbListUnitPrice[id].Visible = true;
                    lbListPrice[id].Visible = true;
                    lbListPriceVAT[id].Visible = true;
                    lbListDiscount[id].Visible = true;
                }
                if (conf.stextList)
                {
                    lbStext[id].Visible = true;
                }

                // Uses the same parity rule as createList, so a quantity label with no highlight
                // blends into its panel.
                Color back = (id % 2) == 0 ? Color.White : Color.Gainsboro;

                lbListKod[id].Text = conf.getValue(xn, "IDS");

                llListNazev[id].Tag = conf.getValueInt(xn, "IDRADEK");
                // Marked items are shown struck out. A new Font is created on every redraw.
                if (toDel.Contains(conf.getValueInt(xn, "IDRADEK")))
                    llListNazev[id].Font = new System.Drawing.Font("Tahoma", 9 * conf.fontRatio, FontStyle.Strikeout);
                else
                    llListNazev[id].Font = new System.Drawing.Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                
                llListNazev[id].Text = conf.getValue(xn, "NAZEV");
                if (conf.stextList)
                {
                    lbStext[id].Text = conf.getValue(xn, "STEXT");
                }
                lbListQty[id].Text = conf.getValueDoubleFormat(xn, "QTY", false, 3) + "×";
                // For types 7, 8, 9 and 16 the quantity cell is colored: Khaki when RADID is -1,
                // LightGreen when QTY is at least QTYMIN, and the row color otherwise. For
                // example, QTY 3 with QTYMIN 5 keeps the row color.
                if (conf.isIN(dokladType, "7,8,9,16"))
                {
                    if (conf.getValueDouble(xn, "RADID") == -1)
                    {
                        lbListQty[id].BackColor = Color.Khaki;
                    }
                    else if (conf.getValueDouble(xn, "QTY") >= conf.getValueDouble(xn, "QTYMIN"))
                    {
                        lbListQty[id].BackColor = Color.LightGreen;                        
                    }
                    else
                    {
                        lbListQty[id].BackColor = back;
                    }
                }
                else
                {
                    lbListQty[id].BackColor = back;
                }
                if (prices)
                {
                    lbListUnitPrice[id].Text = conf.getValueDoubleFormat(xn, "PRICE", true, 2);
                    lbListPrice[id].Text = conf.getValueDoubleFormat(xn, "PRICEFINAL", true, 2);
                    lbListPriceVAT[id].Text = (conf.getValueBool(xn, "PRICEINCLVAT")) ? "vč." : "bez";

                    // A zero discount leaves the cell empty; a discount of 10 shows as "10%".
                    if (conf.getValueDouble(xn, "DISCOUNT") != 0)
                    {
                        lbListDiscount[id].Text = conf.getValueDoubleFormat(xn, "DISCOUNT", false, 0) + "%";
                    }
                    else
                    {
                        lbListDiscount[id].Text = "";
                    }
                }
                // A nonzero QTYFINAL is appended after a slash, for example "/2.5" next to "4×";
                // zero leaves the cell empty.
                if (conf.getValueDouble(xn, "QTYFINAL") != 0)
                {
                    lbListQtyFinal[id].Text = "/" + conf.getValueDoubleFormat(xn, "QTYFINAL", false, 2);
                }
                else
                {
                    lbListQtyFinal[id].Text = "";
                }
                // The final quantity shares the quantity cell's color, so both read as one cell.
                lbListQtyFinal[id].BackColor = lbListQty[id].BackColor;
                if (conf.getValue(xn, "SERIAL") != "")
                {
                    lbListSerial[id].Text = "#" + conf.getValue(xn, "SERIAL");
                }
                else
                {
                    lbListSerial[id].Text = "";
                }
            }
        }

        /// <summary>
        /// Skips the first startPosition nodes, fills up to lines rows, and hides the rows left
        /// over. For example, with 7 items, 5 rows and start 4, rows 0 to 2 show items 4 to 6,
        /// count ends at 7, and rows 3 and 4 are hidden.
        /// </summary>
        private void showList(int startPosition)
        {
            lastFrom = startPosition;

            int count = 0;
            int plc = 0;
            if (xnl != null)
            {
                foreach (XmlNode xn in xnl)
                {
                    if (count >= startPosition)
                    {
                        fillPanel(xn, count - startPosition, prices);
                        count++;

                        if (count - startPosition >= lines)
                            break;
                    }
                    else
                    {
                        count++;
                    }
                }
            }
            for(plc = count - startPosition; plc < lines; plc ++)
                fillPanel(null, plc, prices);

            // Focus goes back to the trackbar, so scrolling keeps working after a click on a name.
            tbList.Focus();
        }

        #endregion

        #region events

        /// <summary>
        /// Does nothing when no item is marked. Otherwise it asks for confirmation and then sends
        /// one REMOVE request carrying every marked ID.
        /// </summary>
        private void btnNext_Click_1(object sender, EventArgs e)
        {
            if (toDel.Count > 0)
            {
                FrmDialog fd = new FrmDialog(conf, 
                    "Odstranit položky", 
                    "Vybrané položky (" + toDel.Count + ") budou odstraněny z dokladu. Pokračovat?",
                    1
                    );
                if (fd.ShowDialog() == DialogResult.Yes)
                {
                    fd.Dispose();
                    // Sorting puts the IDs in ascending order in the comma-separated list.
                    toDel.Sort();
                    // Set before the request is sent, so it records the user's confirmation rather
                    // than the server's success.
                    hasDeleted = true;



                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic.Add("TASK", "REMOVE");
                    dic.Add("IDRADKY", listToDel(toDel));
                    XmlDocument xmlRec = pc.getResponseXML(pc.convertToXml("REQUEST", dic), true);

                    // The form closes with OK only when the reply passes getState. Otherwise it
                    // stays open with the marks unchanged.
                    if (pc.getState(xmlRec))
                        DialogResult = DialogResult.OK;

                }
                else
                    fd.Dispose();
            }
        }

        /// <summary>
        /// Joins the IDs with commas and trims the trailing one: [3, 7, 12] gives "3,7,12", and an
        /// empty list gives "".
        /// </summary>
        private string listToDel(List<int> idS)
        {
            string result = "";
            foreach (int id in idS)
                result += id + ",";

            return result.TrimEnd(',');
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The vertical trackbar puts Maximum at the top, so the start offset is Maximum minus
        /// Value. With Maximum 7, Value 7 shows from item 0, and Value 0 shows from item 7, which
        /// are the last 5 of 12.
        /// </summary>
        private void tbList_ValueChanged(object sender, EventArgs e)
        {
            if (!tbList.Visible) return;
            showList(tbList.Maximum - tbList.Value);
        }

        private void btnPol_Click(object sender, EventArgs e)
        {
            setPol();
        }

        private void btnObj_Click(object sender, EventArgs e)
        {
            setObj();
        }

        /// <summary>
        /// Bold marks the active view. Switching views reloads the list but leaves toDel as it is.
        /// </summary>
        private void setPol()
        {
            btnPol.Font  = new System.Drawing.Font("Tahoma", 9*conf.fontRatio, FontStyle.Bold);
            btnObj.Font  = new System.Drawing.Font("Tahoma", 9*conf.fontRatio, FontStyle.Regular);
            getList("LIST");
        }
        private void setObj()
        {
            btnPol.Font  = new System.Drawing.Font("Tahoma", 9*conf.fontRatio, FontStyle.Regular);
            btnObj.Font  = new System.Drawing.Font("Tahoma", 9*conf.fontRatio, FontStyle.Bold);
            getList("LISTSLIP");
        }

        /// <summary>
        /// Opens a dialog built from conf.version and conf.server.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            new FrmDialog(conf, conf.version, conf.server).ShowDialog();
        }

        /// <summary>
        /// Places the form at conf.corner and redraws from the first item.
        /// </summary>
        private void FrmList_Load(object sender, EventArgs e)
        {
            this.Location = conf.corner;
            showList(0);
        }
        #endregion


    }
}
