/*
 * Shows a scrollable list from a server query: either the items stored at one location (itemID is
 * -1) or the locations of one item. The constructor sends a LIST request through pc and keeps the
 * returned ITEM nodes. It also settles how many rows fit on screen. The Load handler then builds
 * that many rows of labels and link labels, sets up the slider, and calls fillTableFromIndex to
 * copy a window of nodes into them. Clicking a row stores the choice in itemID, serial or location
 * and ends the dialog with OK, so the caller reads those fields after ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio
{
    public class FrmListLocation : System.Windows.Forms.Form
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
        private System.Windows.Forms.Button btnByItem;
        private Label lbEAN;
        private Label lbName;
        private Label lbIDS;
        /// <summary>
        /// The row arrays lbsIds, lbsEAN, lbsNumber, lbsSerial and llsName all have length lines.
        /// Index k is the k-th visible row, not the k-th item.
        /// </summary>
        private Label[] lbsIds;
        private Label[] lbsEAN;
        private Label[] lbsNumber;
        internal string serial = "";
        private Label[] lbsSerial;
        private Configuration conf;
        private phCommSync pc;
        /// <summary>
        /// -1 means the form lists the items in a location. After a row in that mode is clicked, it
        /// holds the chosen item's ID.
        /// </summary>
        internal int itemID;
        internal string location = "";
        /// <summary>
        /// Stays null when the server returns no document; FrmListLocation_Load checks for that
        /// before touching any rows.
        /// </summary>
        private System.Xml.XmlNodeList xnl;
        private System.Xml.XmlNode xn;
        /// <summary>
        /// The constructor may lower this to 4 before the row arrays are allocated, so the arrays
        /// always match the final count.
        /// </summary>
        private int lines = 6;
        /// <summary>
        /// Row i starts at y = 68 + i * lineHeight in unscaled coordinates.
        /// </summary>
        private int lineHeight = 28;
        private int laststartpos;
        internal bool byLocation;
        private LinkLabel[] llsName;
        /// <summary>
        /// When set, the request uses the LOCATION2 task, the quantity column is shown, and serial
        /// numbers are never displayed.
        /// </summary>
        private bool virt;
        
        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            this.btnByItem = new System.Windows.Forms.Button();
            this.lbEAN = new System.Windows.Forms.Label();
            this.lbName = new System.Windows.Forms.Label();
            this.lbIDS = new System.Windows.Forms.Label();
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
            this.slider.Location = new System.Drawing.Point(211, 68);
            this.slider.Maximum = 50;
            this.slider.Name = "slider";
            this.slider.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.slider.Size = new System.Drawing.Size(26, 190);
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
            this.label1.TabIndex = 248;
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
            this.lbCaption.Text = "Seznam dle umístění";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnByItem
            // 
            this.btnByItem.BackColor = System.Drawing.Color.LightGreen;
            this.btnByItem.Enabled = false;
            this.btnByItem.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnByItem.Location = new System.Drawing.Point(125, 261);
            this.btnByItem.Name = "btnByItem";
            this.btnByItem.Size = new System.Drawing.Size(71, 30);
            this.btnByItem.TabIndex = 247;
            this.btnByItem.Text = "Provést";
            this.btnByItem.Visible = false;
            // 
            // lbEAN
            // 
            this.lbEAN.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbEAN.Location = new System.Drawing.Point(113, 23);
            this.lbEAN.Name = "lbEAN";
            this.lbEAN.Size = new System.Drawing.Size(124, 16);
            this.lbEAN.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbName
            // 
            this.lbName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbName.Location = new System.Drawing.Point(3, 39);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(234, 28);
            this.lbName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbIDS
            // 
            this.lbIDS.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbIDS.Location = new System.Drawing.Point(3, 23);
            this.lbIDS.Name = "lbIDS";
            this.lbIDS.Size = new System.Drawing.Size(100, 16);
            // 
            // FrmListLocation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.lbIDS);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.lbEAN);
            this.Controls.Add(this.btnByItem);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.slider);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmListLocation";
            this.Text = "Položky";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmListLocation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dsSummItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtItems)).EndInit();
            this.ResumeLayout(false);

            }

        #endregion
        #region Overrides
        public FrmListLocation(Configuration conf, phCommSync pc, int itemID, string location, string IDS, string EAN, string name, bool virt, string serial)
        {
            InitializeComponent();

            // conf is needed here before this.conf is assigned further down, so the parameter is
            // used directly.
            conf.StopAnimation(this);

            this.lbEAN.Text = EAN;
            this.lbIDS.Text = IDS;
            this.virt = virt;
            this.lbName.Text = name;
            if (itemID == -1)
            {
                this.lbCaption.Text = "Položky v umístění";
            }
            else
            {
                this.lbCaption.Text = "Umístění položky";
            }
            
            this.conf = conf;
            this.pc = pc;

            this.itemID = itemID;
            this.serial = serial;
            // The request always carries TASK, OPERATION and EVCISLO (possibly empty), plus either
            // ID or LOCATION depending on the mode.
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (virt)
            {
                values.Add("TASK", "LOCATION2");
            }
            else
            {
                values.Add("TASK", "LOCATION");
            }
            values.Add("OPERATION", "LIST");
            if (itemID != -1)
            {
                values.Add("ID", itemID.ToString());
            }
            else
            {
                values.Add("LOCATION", location);
            }
            values.Add("EVCISLO", serial);

            System.Xml.XmlDocument xmlProd = pc.getResponseXML(pc.convertToXml("REQUEST", values), true);
            // An early return leaves xnl and the row arrays null; Load then cancels the form
            // before it uses them.
            if (xmlProd == null)
            {
                return;
            }
            xnl = xmlProd.GetElementsByTagName("ITEM");

            // Taller rows make room for the serial label, which starts 29 below the row top and is
            // 13 high, so 29 + 13 = 42.
            if (conf.umisteniEVC && !virt)
            {
                lines = 4;
                lineHeight = 42;
            }
            llsName = new LinkLabel[lines];
            lbsNumber = new Label[lines];
            lbsIds = new Label[lines];
            lbsEAN = new Label[lines];
            lbsSerial = new Label[lines];
            
            conf.resizeFonts(this);
        }
        #endregion
        /// <summary>
        /// Rows beyond the data have a null Tag, so clicks on them are ignored.
        /// </summary>
        private void llsName_Click(object sender, EventArgs e)
        {
            if (((LinkLabel)sender).Tag == null)
            {
                return;
            }
            // In by-location mode the Tag is either the integer ID or "ID/EVCISLO". For example,
            // "17/A5" gives itemID 17 and serial "A5".
            if (this.itemID == -1)
            {
                if (((LinkLabel)sender).Tag.ToString().Contains("/"))
                {
                    string[] temp = ((LinkLabel)sender).Tag.ToString().Split('/');
                    itemID = int.Parse(temp[0]);
                    this.serial = temp[1];
                    
                }
                else
                {
                    itemID = int.Parse(((LinkLabel)sender).Tag.ToString());
                    
                }
                this.location = "";
            }
            else
            {
                // In by-item mode the clicked text is the location name, and itemID is reset to -1
                // so the caller switches modes.
                this.location = ((LinkLabel)sender).Text;
                this.itemID = -1;
                
            }
            // On a modal form, setting DialogResult closes it.
            DialogResult = DialogResult.OK;
            
        }
        /// <summary>
        /// Fills rows 0..lines-1 with nodes from, from+1, and so on, counting the filled rows in i,
        /// then blanks the rest. With 6 lines and 2 items, rows 2 to 5 are cleared and their Tag
        /// becomes null.
        /// </summary>
        internal void fillTableFromIndex(int from)
        {
            int i = 0;
            
            for (int j = from; j < xnl.Count; j++)
            {
                xn = xnl[j];
                i++;
                // Rows flagged HIGH get yellow or khaki; the others get whitesmoke or gainsboro.
                // Both alternate by row parity, matching the colours set up in Load.
                llsName[j - from].BackColor = conf.getValueBool(xn, "HIGH") ? ((j - from) % 2 == 1 ? Color.Yellow : Color.Khaki) : ((j - from) % 2 == 1 ? Color.WhiteSmoke : Color.Gainsboro);
                llsName[j - from].Text = conf.getValue(xn, "NAZEV");
                if (conf.umisteniEVC && !virt && conf.getValue(xn, "EVCISLO") != "")
                {
                    llsName[j - from].Tag = conf.getValueInt(xn, "ID") + "/" + conf.getValue(xn,"EVCISLO");
                }
                else
                {
                    llsName[j - from].Tag = conf.getValueInt(xn, "ID");
                }
                // lbsNumber entries exist only under this same condition in Load, so the check
                // prevents using a null label.
                if (conf.typUmisteni == 2 || virt)
                {
                    lbsNumber[j - from].Text = conf.getValueDoubleFormat(xn, "STAV", false, 2);
                }
                lbsIds[j - from].Text = conf.getValue(xn, "IDS");
                lbsEAN[j - from].Text = conf.getValue(xn, "EAN");

                if (conf.umisteniEVC && !virt)
                {
                    if (conf.getValue(xn,"EVCISLO") != "")
                    {
                        lbsSerial[j - from].Text = "#" + conf.getValue(xn, "EVCISLO");
                    }
                    else
                    {
                        lbsSerial[j - from].Text = "";
                    }
                }
                // Stops once the last visible row is filled. For example, from 3 with 6 lines
                // fills nodes 3 to 8.
                if (j - from == lines - 1)
                {
                    break;
                }
            }
            for (int j = i; j < lines; j++)
            {
                llsName[j].BackColor = j % 2 == 1 ? Color.WhiteSmoke : Color.Gainsboro;
                llsName[j].Text = "";
                llsName[j].Tag = null;
                lbsIds[j].Text = "";
                lbsEAN[j].Text = "";
                if (conf.umisteniEVC && !virt)
                {
                    lbsSerial[j].Text = "";
                }
                
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The slider is vertical, so its top is Maximum. Reversing the value makes the top show
        /// index 0. With 10 items and 6 lines Maximum is 4, so value 1 shows nodes 3 to 8.
        /// </summary>
        private void slider_ValueChanged(object sender, EventArgs e)
        {
            fillTableFromIndex(slider.Maximum - slider.Value);
        }

        private void btnNext_Click_1(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Cancel tells the caller no choice was made, and itemID and location keep their values.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #region FrmList
        /// <summary>
        /// Opens FrmDialog modally with the configured version and server, and disposes it after it
        /// closes.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            FrmDialog frmDialog = new FrmDialog(conf, conf.version, conf.server);
            frmDialog.ShowDialog();
            frmDialog.Dispose();

        }
        private void FrmListLocation_Load(object sender, EventArgs e)
        {
            // conf was assigned in the constructor before any early return, so it is usable even
            // when the request failed.
            this.Location = conf.corner;
            // With no server response there are no rows to show.
            if (xnl == null)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }
            

            // Toggled at the end of each row, so row 0 is gainsboro and odd rows are whitesmoke,
            // the same parity fillTableFromIndex uses.
            bool bld = false;

            for (int i = 0; i < lines; i++)
            {
                // With the quantity column, the top line is split into 1-42, 42-122 and 122-211;
                // without it, into 1-101 and 101-211. Both layouts end at x 211, where the slider
                // begins.
                if (conf.typUmisteni == 2 || virt)
                {
                    lbsNumber[i] = new Label();
                    lbsNumber[i].Font = new Font(FontFamily.GenericSansSerif, 11 * conf.fontRatio, FontStyle.Bold);
                    lbsNumber[i].Bounds = new System.Drawing.Rectangle(1, 68 + i * lineHeight, 41, 13);
                    lbsNumber[i].BackColor = bld ? Color.WhiteSmoke : Color.Gainsboro;
                    lbsNumber[i].TextAlign = ContentAlignment.TopLeft;
                    // Bounds are given in base coordinates and then scaled by conf.ratio, so every
                    // label must be scaled after its bounds are set.
                    lbsNumber[i].Scale(conf.ratio);

                    lbsIds[i] = new Label();
                    lbsIds[i].Bounds = new System.Drawing.Rectangle(42, 68 + i * lineHeight, 80, 13);
                    lbsIds[i].Font = new Font(FontFamily.GenericSansSerif, 9 * conf.fontRatio, FontStyle.Regular);
                    lbsIds[i].BackColor = bld ? Color.WhiteSmoke : Color.Gainsboro;
                    lbsIds[i].TextAlign = ContentAlignment.TopLeft;
                    lbsIds[i].Scale(conf.ratio);

                    lbsEAN[i] = new Label();
                    lbsEAN[i].Bounds = new System.Drawing.Rectangle(122, 68 + i * lineHeight, 89, 13);
                    lbsEAN[i].Font = new Font(FontFamily.GenericSansSerif, 9 * conf.fontRatio, FontStyle.Regular);
                    lbsEAN[i].BackColor = bld ? Color.WhiteSmoke : Color.Gainsboro;
                    lbsEAN[i].TextAlign = ContentAlignment.TopLeft;
                    lbsEAN[i].Scale(conf.ratio);

                    this.Controls.Add(lbsNumber[i]);
                    this.Controls.Add(lbsEAN[i]);
                    this.Controls.Add(lbsIds[i]);
                }
                else
                {
                    lbsIds[i] = new Label();
                    lbsIds[i].Bounds = new System.Drawing.Rectangle(1, 68 + i * lineHeight, 100, 13);
                    lbsIds[i].Font = new Font(FontFamily.GenericSansSerif, 9 * conf.fontRatio, FontStyle.Regular);
                    lbsIds[i].BackColor = bld ? Color.WhiteSmoke : Color.Gainsboro;
                    lbsIds[i].TextAlign = ContentAlignment.TopLeft;
                    lbsIds[i].Scale(conf.ratio);

                    lbsEAN[i] = new Label();
                    lbsEAN[i].Bounds = new System.Drawing.Rectangle(101, 68 + i * lineHeight, 110, 13);
                    lbsEAN[i].Font = new Font(FontFamily.GenericSansSerif, 9 * conf.fontRatio, FontStyle.Regular);
                    lbsEAN[i].BackColor = bld ? Color.WhiteSmoke : Color.Gainsboro;
                    lbsEAN[i].TextAlign = ContentAlignment.TopLeft;
                    lbsEAN[i].Scale(conf.ratio);

                    this.Controls.Add(lbsEAN[i]);
                    this.Controls.Add(lbsIds[i]);

                }

                llsName[i] = new LinkLabel();
                // The name sits under the 13-pixel top line and is 16 high, ending 29 below the
                // row top, where the serial label starts.
                llsName[i].Bounds = new System.Drawing.Rectangle(1, 68 + i * lineHeight + 13, 210, 16);
                llsName[i].BackColor = bld ? Color.WhiteSmoke : Color.Gainsboro;
                llsName[i].Font = new Font(FontFamily.GenericSansSerif, 10 * conf.fontRatio, FontStyle.Bold);
                llsName[i].Click += new System.EventHandler(this.llsName_Click);
                llsName[i].Scale(conf.ratio);
                this.Controls.Add(llsName[i]);
                if (conf.umisteniEVC && !virt)
                {
                    lbsSerial[i] = new Label();
                    lbsSerial[i].Bounds = new System.Drawing.Rectangle(1, 68 + i * lineHeight + 29, 210, 13);
                    lbsSerial[i].Font = new Font(FontFamily.GenericSansSerif, 9 * conf.fontRatio, FontStyle.Regular);
                    lbsSerial[i].BackColor = bld ? Color.WhiteSmoke : Color.Gainsboro;
                    lbsSerial[i].TextAlign = ContentAlignment.TopLeft;
                    lbsSerial[i].Scale(conf.ratio);
                    this.Controls.Add(lbsSerial[i]);
                }


                bld = !bld;
            }
            // If everything fits, the slider is disabled. Otherwise Maximum is set to the number
            // of extra items and Value to Maximum, so the thumb starts at the top.
            if (xnl.Count <= lines)
            {
                this.slider.Enabled = false;
            }
            else
            {
                slider.Maximum = xnl.Count - lines;
                slider.Value = slider.Maximum;
            }
            // Fills from index 0 explicitly, whether or not the slider changes raised
            // ValueChanged.
            fillTableFromIndex(0);
        }
        #endregion
    }
}
