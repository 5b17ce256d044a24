/*
 * Lists the in-stock serial or batch numbers of one item in a window of six rows, scrolled by a
 * vertical slider. The constructor sends a SERIAL request with LIST and keeps the SERIAL nodes of
 * the answer in xnl. FrmListSerials_Load then builds the row controls, sizes the slider to the
 * number of nodes and draws the first page through fillTableFromIndex. Moving the slider redraws
 * from a new index. Tapping a filled row stores its number in serial and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace WelviVio
{
    /// <summary>
    /// Lists the serial or batch numbers of one item that are in stock, with their stock and
    /// expiry. A tapped number is handed back through serial with DialogResult.OK.
    /// </summary>
    public class FrmListSerials : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TrackBar slider;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.LinkLabel label1;
        private System.Windows.Forms.Label lbCaption;
        private Label lbEAN;
        private Label lbName;
        private Label lbIDS;
        /// <summary>
        /// The three row arrays are indexed by visible row, 0 to lines-1. The constructor allocates
        /// them, but their controls only exist after FrmListSerials_Load, so fillTableFromIndex
        /// must not run before Load.
        /// </summary>
        private LinkLabel[] llsSerial;
        private Label[] lbsNumber;
        private Label[] lbsExpiry;
        private Configuration conf;
        private phCommSync pc;
        internal int itemID;
        internal string serial = "";
        /// <summary>
        /// Stays null when the request got no answer; both fillTableFromIndex and Load test for
        /// that and then show empty rows.
        /// </summary>
        private XmlNodeList xnl;
        /// <summary>
        /// Number of visible rows. lineHeight is the vertical step between rows in unscaled pixels.
        /// </summary>
        private int lines = 6;
        private int lineHeight = 28;

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The slider's Value of 50 is set before ValueChanged is attached, so the designer's
        /// setting draws nothing.
        /// </summary>
        private void InitializeComponent()
        {
            this.slider = new System.Windows.Forms.TrackBar();
            this.btnBack = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.lbEAN = new System.Windows.Forms.Label();
            this.lbName = new System.Windows.Forms.Label();
            this.lbIDS = new System.Windows.Forms.Label();
            this.SuspendLayout();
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
            this.lbCaption.Text = "Výrobní čísla";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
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
            // FrmListSerials
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.lbIDS);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.lbEAN);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.slider);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmListSerials";
            this.Text = "Výrobní čísla";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmListSerials_Load);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// typVC 2 lists batches, otherwise serial numbers. skzinvid is passed on as SKZINVID
        /// (-1 outside a stock-take), as FrmSerial does.
        /// </summary>
        public FrmListSerials(Configuration conf, phCommSync pc, int id, string ids, string ean, string name, int typVC, int skzinvid)
        {
            InitializeComponent();

            conf.StopAnimation(this);

            this.conf = conf;
            this.pc = pc;
            this.itemID = id;
            this.lbIDS.Text = ids;
            this.lbEAN.Text = ean;
            this.lbName.Text = name;
            if (typVC == 2)
                this.lbCaption.Text = this.Text = "Šarže";

            llsSerial = new LinkLabel[lines];
            lbsNumber = new Label[lines];
            lbsExpiry = new Label[lines];

            // ALL=False asks only for numbers with stock above zero (FrmSerial's default ">0").
            Dictionary<string, string> values = new Dictionary<string, string>();
            values.Add("TASK", "SERIAL");
            values.Add("LIST", "1");
            values.Add("ALL", false.ToString());
            values.Add("SKZID", id.ToString());
            values.Add("SKZINVID", skzinvid.ToString());

            // A null answer leaves xnl null; the form still opens, with blank rows and a disabled
            // slider.
            XmlDocument xmlSerials = pc.getResponseXML(pc.convertToXml("REQUEST", values), true);
            if (xmlSerials != null)
                xnl = xmlSerials.GetElementsByTagName("SERIAL");

            conf.resizeFonts(this);
        }

        private void llSerial_Click(object sender, EventArgs e)
        {
            // Blank rows have a null Tag, so tapping an empty slot does nothing.
            if (((LinkLabel)sender).Tag == null)
                return;
            this.serial = ((LinkLabel)sender).Tag.ToString();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Fills the visible rows starting at number index from and blanks the slots left over.
        /// </summary>
        internal void fillTableFromIndex(int from)
        {
            int i = 0;
            // The loop stops at whichever comes first: the end of the nodes or the last visible
            // row. For example, 8 nodes and from 4 fill rows 0 to 3 with nodes 4 to 7, and the
            // second loop blanks rows 4 and 5.
            for (int j = from; xnl != null && j < xnl.Count && i < lines; j++, i++)
            {
                XmlNode xn = xnl[j];
                llsSerial[i].Text = conf.getValue(xn, "SERIAL");
                llsSerial[i].Tag = conf.getValue(xn, "SERIAL");
                lbsNumber[i].Text = conf.getValueDoubleFormat(xn, "STAVVC", false, 2);
                // EXPIRY holds DateTime ticks; -1 or a missing attribute means no expiry.
                long expiry = conf.getValueLong(xn, "EXPIRY");
                lbsExpiry[i].Text = expiry == -1 ? "" : "exp. " + new DateTime(expiry).ToString("d.M.yyyy");
            }
            // Clearing Tag as well as Text is what makes llSerial_Click ignore these rows.
            for (; i < lines; i++)
            {
                llsSerial[i].Text = "";
                llsSerial[i].Tag = null;
                lbsNumber[i].Text = "";
                lbsExpiry[i].Text = "";
            }
        }

        private void slider_ValueChanged(object sender, EventArgs e)
        {
            // The top position is Maximum, so the distance from the top is the first row shown.
            fillTableFromIndex(slider.Maximum - slider.Value);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void label1_Click(object sender, EventArgs e)
        {
            FrmDialog frmDialog = new FrmDialog(conf, conf.version, conf.server);
            frmDialog.ShowDialog();
            frmDialog.Dispose();
        }

        private void FrmListSerials_Load(object sender, EventArgs e)
        {
            this.Location = conf.corner;

            // Toggled after each row, so the rows alternate between the two background colours.
            bool bld = false;
            // Each row starts at 68 + i * lineHeight: stock and expiry on the first 13 pixels,
            // the number's link below them, all left of x 211 where the slider begins.
            for (int i = 0; i < lines; i++)
            {
                Color back = bld ? Color.WhiteSmoke : Color.Gainsboro;

                lbsNumber[i] = new Label();
                lbsNumber[i].Bounds = new System.Drawing.Rectangle(1, 68 + i * lineHeight, 80, 13);
                lbsNumber[i].Font = new Font(FontFamily.GenericSansSerif, 9 * conf.fontRatio, FontStyle.Bold);
                lbsNumber[i].BackColor = back;
                lbsNumber[i].TextAlign = ContentAlignment.TopLeft;
                lbsNumber[i].Scale(conf.ratio);

                lbsExpiry[i] = new Label();
                lbsExpiry[i].Bounds = new System.Drawing.Rectangle(81, 68 + i * lineHeight, 130, 13);
                lbsExpiry[i].Font = new Font(FontFamily.GenericSansSerif, 9 * conf.fontRatio, FontStyle.Regular);
                lbsExpiry[i].BackColor = back;
                lbsExpiry[i].TextAlign = ContentAlignment.TopRight;
                lbsExpiry[i].Scale(conf.ratio);

                llsSerial[i] = new LinkLabel();
                llsSerial[i].Bounds = new System.Drawing.Rectangle(1, 68 + i * lineHeight + 13, 210, 16);
                llsSerial[i].Font = new Font(FontFamily.GenericSansSerif, 10 * conf.fontRatio, FontStyle.Bold);
                llsSerial[i].BackColor = back;
                llsSerial[i].Click += new System.EventHandler(this.llSerial_Click);
                llsSerial[i].Scale(conf.ratio);

                this.Controls.Add(lbsNumber[i]);
                this.Controls.Add(lbsExpiry[i]);
                this.Controls.Add(llsSerial[i]);
                bld = !bld;
            }
            // With 6 or fewer numbers everything fits, so the slider stays disabled at the
            // designer's range. With 10 numbers, Maximum becomes 4 and Value 4, which shows nodes
            // 0 to 5. Value 0 shows nodes 4 to 9.
            int count = xnl == null ? 0 : xnl.Count;
            if (count <= lines)
            {
                this.slider.Enabled = false;
            }
            else
            {
                // Lowering Maximum below the current Value can move Value and raise
                // slider_ValueChanged. That is safe only because the row controls were created
                // above.
                slider.Maximum = count - lines;
                slider.Value = slider.Maximum;
            }
            // Called directly because setting Value to the value it already has raises no
            // ValueChanged, and rows must be drawn in every case.
            fillTableFromIndex(0);
        }
    }
}
