/*
 * Searches partners through pc in two steps. It first asks for a match count with
 * LOOKUPPARTNERCOUNT and fetches rows with LOOKUPPARTNER only when the count is nonzero, within
 * the max-items box and below 800. Reply rows are split on ';' and fields on '^' into
 * tableContent. They are shown six at a time in label rows built by showResultTable, and the
 * vertical slider picks the first row shown. Clicking a name returns its ID with DialogResult.Yes,
 * and clicking an EAN opens FrmSetEAN for that row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio
{
    public class FrmPartnerSearch : Form
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox tbSearch;
        private Label label2;
        private Label label1;
        private LinkLabel llbKey;
        private Label label3;
        private TextBox tbMaxItems;
        private Button btnSearch;
        private Button btnBack;
        private TrackBar slider;
        private Button btnKeyb;

        private Configuration conf;
        private phCommSync pc;
        
        
        /// <summary>
        /// The index of the chosen key, not its text, is sent in each request.
        /// </summary>
        private string[] keys = { "Firma", "Osoba", "Zakázka" };
        private Label[] lbsIDS;
        private LinkLabel[] llsName;
        private LinkLabel[] llsDelete;
        private LinkLabel[] lbsEAN;

        /// <summary>
        /// There is one row per reply entry and six columns: 0 is the ID, 1 goes to lbsIDS, 2 is
        /// the name, 3 is the EAN, and 5 equal to "1" strikes the name through.
        /// </summary>
        internal string[,] tableContent;
        private int selectedKey;
        /// <summary>
        /// This is the key the current table was fetched with, which may differ from selectedKey if
        /// the user cycled the key afterwards.
        /// </summary>
        private int resultKey;
        internal int selectedID;

        /// <summary>
        /// This is set to 4 when the chosen row came from a search by key index 2, otherwise 3.
        /// </summary>
        internal int pairID = 3;

        private int action;

        public FrmPartnerSearch(Configuration conf, phCommSync pc, int action)
        {
            InitializeComponent();
            this.conf = conf;
            this.pc = pc;

            this.action = action;

            // showResultTable runs after InitializeComponent so the six row controls exist before
            // any fill.
            llbKey.Text = keys[selectedKey];

            showResultTable();
        }

        private void slider_ValueChanged(object sender, EventArgs e)
        {
            // The slider's Value decreases as rows advance. With 10 rows, Maximum is 4, so Value 4
            // shows rows 0–5 and Value 0 shows rows 4–9.
            fillTableFromIndex(slider.Maximum - slider.Value);
        }

        private void llbKey_Click(object sender, EventArgs e)
        {
            // The key wraps from the last entry back to index 0.
            if (selectedKey < keys.Length - 1)
            {
                selectedKey++;
            }
            else
            {
                selectedKey = 0;
            }

            llbKey.Text = keys[selectedKey];

        }

        private void btnSearch_Click(object sender, EventArgs e)
        {

            // A coral box holds a count of 800 or more shown by a previous search, so it is reset
            // to 200 before parsing.
            if (tbMaxItems.BackColor == Color.LightCoral)
            {
                tbMaxItems.Text = "200";
                tbMaxItems.BackColor = Color.White;
            }

            int maxItems;
            try
            {
                // Only a parsable value is saved to conf. Otherwise 100 is used and conf is left
                // unchanged.
                maxItems = int.Parse(tbMaxItems.Text);
                conf.maxSearchedItems = maxItems;
                conf.saveConf();
            }
            catch
            {
                maxItems = 100;
            }
            string request = pc.getResponse("LOOKUPPARTNERCOUNT:" + action + ":" + this.selectedKey + ":" + this.tbSearch.Text);
            if (!request.StartsWith(">>"))
            {
                return;
            }
            request = request.Substring(2);
            // The count is the text between ">>" and the first '^'.
            request = request.Substring(0, request.IndexOf('^'));

            if (double.Parse(request) == 0)
            {
                this.tbSearch.BackColor = Color.LightCoral;
                tbSearch.Focus();
                return;
            }

            // Rows are fetched only when the count fits the chosen maximum and is under 800.
            if (maxItems >= double.Parse(request) && double.Parse(request)<800)
            {
                tbSearch.BackColor = Color.LightGreen;
                request = pc.getResponse("LOOKUPPARTNER:" + action + ":" + this.selectedKey + ":" + this.tbSearch.Text);
                request = request.Substring(2);

                string[] lines = request.Split(';');
                // The last split element is dropped, so "1^…;2^…;" gives three elements and two
                // rows.
                this.tableContent = new string[lines.Length-1, 6];
                this.resultKey = this.selectedKey;

                for (int i = 0; i < lines.Length-1; i++)
                {
                    string[] par = lines[i].Split('^');
                    for (int j = 0; j < par.Length; j++)
                    {
                        tableContent[i, j] = par[j];
                    }
                }

                // Six rows fit without scrolling. For 7 or more rows, Maximum becomes rows minus
                // 6.
                if (lines.Length - 1 < 7)
                {
                    slider.Enabled = false;
                }
                else
                {
                    slider.Maximum = lines.Length - 7;
                    slider.Enabled = true;
                }
                fillTableFromIndex(0);
            }
            else
            {
                if (double.Parse(request) >= 800)
                {
                    // Counts of 800 or more are shown in coral and the search text is selected for
                    // narrowing.
                    tbMaxItems.Text = request;
                    tbMaxItems.BackColor = Color.LightCoral;
                    tbSearch.SelectAll();
                    tbSearch.Focus();
                }
                else
                {
                    // A smaller count is placed in the max box, so pressing search again accepts
                    // it because maxItems then equals the count.
                    tbMaxItems.Text = request;
                    tbMaxItems.BackColor = Color.Yellow;
                    tbMaxItems.Focus();
                }
            }
        }

        private void showResultTable()
        {
            // Each of the six rows is 28 px high: the name sits at 65+28i, and the ID and EAN sit
            // 14 px lower.
            this.llsName = new LinkLabel[6];
            this.lbsEAN = new LinkLabel[6];
            this.lbsIDS = new Label[6];
            this.llsDelete = new LinkLabel[6];
            this.llsDelete = new LinkLabel[6];
            bool back = false;
            for (int i = 0; i < 6; i++)
            {
                this.llsName[i] = new LinkLabel();
                this.llsName[i].Enabled = true;
                this.llsName[i].Bounds = new Rectangle(3, 65 + (i * 28), 209, 14);
                this.llsName[i].Click += new EventHandler(llsName_Click);
                this.llsName[i].BackColor = back ? Color.WhiteSmoke : Color.Gainsboro;
                // A null Tag marks an empty row, and llsName_Click ignores it.
                this.llsName[i].Tag = null;

                this.lbsIDS[i] = new Label();
                this.lbsIDS[i].Bounds = new Rectangle(3, 79+i*28, 89, 14);
                this.lbsIDS[i].BackColor = back ? Color.WhiteSmoke : Color.Gainsboro;
                lbsIDS[i].TextAlign = ContentAlignment.TopLeft;

                this.lbsEAN[i] = new LinkLabel();
                this.lbsEAN[i].Enabled = false;
                this.lbsEAN[i].Bounds = new Rectangle(92, 79 + i * 28, 120, 14);
                this.lbsEAN[i].BackColor = back ? Color.WhiteSmoke : Color.Gainsboro;
                lbsEAN[i].TextAlign = ContentAlignment.TopLeft;
                this.lbsEAN[i].Font = new Font(this.lbsEAN[i].Font.Name, 10, FontStyle.Regular);
                this.lbsEAN[i].Click += new EventHandler(lbsEAN_Click);
                


                this.Controls.Add(this.lbsEAN[i]);
                this.Controls.Add(this.llsName[i]);
                this.Controls.Add(this.lbsIDS[i]);

                back = !back;
            }
        }

        /// <summary>
        /// The Tag holds the partner ID parsed from column 0 by fillTableFromIndex.
        /// </summary>
        void llsName_Click(object sender, EventArgs e)
        {
            if (((LinkLabel)sender).Tag != null)
            {
                this.selectedID = (int)((LinkLabel)sender).Tag;
                if (resultKey == 2) pairID = 4; else pairID = 3;
                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
        }

        /// <summary>
        /// Fills up to six rows starting at 'from'. The name's Tag holds the partner ID and the
        /// EAN's Tag holds the index of the table row, and a filled row's EAN opens its editor.
        /// Unused rows are blanked, their name Tags nulled and their EANs disabled.
        /// </summary>
        internal void fillTableFromIndex(int from)
        {
            int filled = 0;
            if (tableContent == null) return;
            for(int i = from; i< tableContent.GetLength(0); i++)
            {
                filled++;

                this.llsName[i-from].Text = tableContent[i, 2];
                // Column 0 must be an integer, or int.Parse throws.
                this.llsName[i - from].Tag = int.Parse(tableContent[i, 0]);
                this.lbsEAN[i - from].Text = tableContent[i, 3];
                this.lbsEAN[i - from].Tag = i;
                this.lbsEAN[i - from].Enabled = true;
                if (this.lbsEAN[i - from].Text == "") this.lbsEAN[i - from].Text = "-";
                if (this.llsName[i - from].Text == "") this.llsName[i - from].Text = "VYBRAT";
                this.lbsIDS[i - from].Text = tableContent[i, 1];

                if (tableContent[i, 5] == "1")
                {
                    this.llsName[i - from].Font = new Font(this.llsName[i - from].Font.Name, 10, FontStyle.Underline | FontStyle.Strikeout);
                }else
                {
                    this.llsName[i - from].Font = new Font(this.llsName[i - from].Font.Name, 10, FontStyle.Underline);
                }

                // The loop stops after the sixth visible row even if more table rows follow.
                if (i-from == 5) break;
            }

            // Rows past the last filled one are blanked so leftovers from an earlier page or
            // search disappear.
            for (int i = filled; i < 6; i++)
            {
                this.llsName[i].Text = "";
                this.llsName[i].Tag = null;
                this.lbsEAN[i].Text = "";
                this.lbsEAN[i].Enabled = false;
                this.lbsIDS[i].Text = "";
            }
        }

        void lbsEAN_Click(object sender, EventArgs e)
        {
            LinkLabel llSender = (LinkLabel)sender;

            // The Tag is the tableContent row index set in fillTableFromIndex, not the visible row
            // position.
            int i = (int)(llSender).Tag;
            FrmSetEAN fse = new FrmSetEAN(conf, pc, tableContent[i, 0], tableContent[i, 1], llSender.Text, tableContent[i, 2], llSender, tableContent, i);
            fse.Location = new Point(5, 80);
            fse.ShowDialog();
        }

        private void btnBack_Click_1(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// This does the same as the login form's keyboard button, using the box recorded by
        /// tbSearch_GotFocus.
        /// </summary>
        private void btnKeyb_Click_1(object sender, EventArgs e) {
            conf.showKeyb();
            try {
                ((TextBox)(conf.lastFocused)).Focus();
            } catch { }
        }

        private void tbSearch_GotFocus(object sender, EventArgs e) {
            conf.lastFocused = sender;
        }

        private void tbSearch_KeyPress(object sender, KeyPressEventArgs e) {
            // Enter runs the same search as the button. The null arguments are fine because
            // btnSearch_Click never reads them.
            if (e.KeyChar == '\r')
                btnSearch_Click(null, null);
        }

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
            this.tbSearch = new TextBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.llbKey = new LinkLabel();
            this.label3 = new Label();
            this.tbMaxItems = new TextBox();
            this.btnSearch = new Button();
            this.btnBack = new Button();
            this.slider = new TrackBar();
            this.btnKeyb = new Button();
            this.SuspendLayout();

            this.tbSearch.BackColor = Color.LightGreen;
            this.tbSearch.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.tbSearch.Location = new Point(52, 3);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new Size(140, 26);
            this.tbSearch.TabIndex = 6;
            this.tbSearch.GotFocus += new EventHandler(this.tbSearch_GotFocus);
            this.tbSearch.KeyPress += new KeyPressEventHandler(this.tbSearch_KeyPress);

            this.label2.Location = new Point(3, 9);
            this.label2.Name = "label2";
            this.label2.Size = new Size(52, 20);
            this.label2.Text = "Hledat:";

            this.label1.Location = new Point(3, 38);
            this.label1.Name = "label1";
            this.label1.Size = new Size(35, 20);
            this.label1.Text = "Dle:";

            this.llbKey.Font = new Font("Tahoma", 11F, FontStyle.Underline);
            this.llbKey.Location = new Point(30, 36);
            this.llbKey.Name = "llbKey";
            this.llbKey.Size = new Size(61, 20);
            this.llbKey.TabIndex = 10;
            this.llbKey.Text = "Firma";
            this.llbKey.Click += new EventHandler(this.llbKey_Click);

            this.label3.Location = new Point(97, 38);
            this.label3.Name = "label3";
            this.label3.Size = new Size(95, 20);
            this.label3.Text = "Max. výsledků:";
            this.label3.TextAlign = ContentAlignment.TopRight;

            this.tbMaxItems.Location = new Point(198, 35);
            this.tbMaxItems.Name = "tbMaxItems";
            this.tbMaxItems.Size = new Size(36, 23);
            this.tbMaxItems.TabIndex = 13;

            this.btnSearch.Location = new Point(193, 3);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(41, 26);
            this.btnSearch.TabIndex = 14;
            this.btnSearch.Text = ">>";
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);

            this.btnBack.BackColor = Color.LightCoral;
            this.btnBack.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnBack.Location = new Point(3, 242);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(104, 30);
            this.btnBack.TabIndex = 19;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new EventHandler(this.btnBack_Click_1);

            this.slider.BackColor = Color.LightSteelBlue;
            this.slider.Location = new Point(208, 64);
            this.slider.Maximum = 50;
            this.slider.Name = "slider";
            this.slider.Orientation = Orientation.Vertical;
            this.slider.Size = new Size(26, 173);
            this.slider.TabIndex = 18;
            this.slider.TickStyle = TickStyle.None;
            this.slider.Value = 50;
            this.slider.ValueChanged += new EventHandler(this.slider_ValueChanged);

            this.btnKeyb.BackColor = Color.Black;
            this.btnKeyb.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.btnKeyb.ForeColor = Color.FromArgb(224, 224, 224);
            this.btnKeyb.Location = new Point(199, 243);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new Size(35, 29);
            this.btnKeyb.TabIndex = 37;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new EventHandler(this.btnKeyb_Click_1);

            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.LightSteelBlue;
            this.ClientSize = new Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.slider);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.tbMaxItems);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.llbKey);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.label2);
            this.MaximizeBox = false;
            this.Name = "FrmPartnerSearch";
            this.Text = "Hledání";
            this.WindowState = FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

    }
}
