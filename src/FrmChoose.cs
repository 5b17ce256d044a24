/*
 * Runs a server search for one agenda and lets the user pick one result. The agenda comes from the
 * task string AD, OBJ, PPD, SKZ or INV. The constructor fills the key combo for that task and
 * works out how many result panels fit on a page. It can also start a search at once from a
 * preselected key. btnSearch_Click sends the request through pc, keeps the RESULT nodes in xnl and
 * sets format. showList and getPanel later read xnl and format, so paging works only after a
 * search has produced results. Clicking a row's link stores its id in the public fields and closes
 * the form with OK. Back closes it with Cancel. The chosen key index and the stock-only checkbox
 * are written back to conf.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace WelviVio
{
    public partial class FrmChoose : Form
    {
        /// <summary>
        /// Result panels shown per page. The list area is 170 px high and fits 12 text rows of 14
        /// px. The default of 6 fits AD-style panels of 28 px (6 × 28 = 168); the constructor
        /// recomputes it for SKZ, INV, PPD and OBJ.
        /// </summary>
        private int lines = 6;
        Configuration conf;
        phCommSync pc;
        /// <summary>
        /// RESULT nodes from the last search that returned a document; showList pages through this
        /// list.
        /// </summary>
        XmlNodeList xnl;

        /// <summary>
        /// Stays "-1" unless a row is clicked whose Tag holds "ADID|DODID" while format is DOD.
        /// </summary>
        public string idDodaci = "-1";
        /// <summary>
        /// Row layout key used by getPanel and llLine1_Click. For task AD it is the chosen key (AD,
        /// ZAK or DOD); for every other task it is the task name itself.
        /// </summary>
        public string format;
        public string id;
        /// <summary>
        /// Holds the search text when the search key was EVC, otherwise null; set on every search.
        /// </summary>
        public string serial;

        private string task;
        private int typDokladu;
        private int invID;
        /// <summary>
        /// Number of 14 px text rows in one result panel for SKZ, INV and OBJ; getPanel sizes those
        /// panels from it.
        /// </summary>
        private int linesInPanel;
        /// <summary>
        /// When true the request carries EXACT=1. It is set only from a preselected key that does
        /// not end in '*', and any edit of the search text clears it.
        /// </summary>
        private bool exact;

        /// <summary>
        /// Data for the serial/batch link in an SKZ row, stored in that link's Tag and unpacked by
        /// lbLine3b_Click to open the serial list.
        /// </summary>
        internal struct infoForEvC
        {
            internal string name;
            internal string ids;
            internal string ean;
            internal int typVC;
            internal int id;
        }

        /// <summary>
        /// selectedPairByItem, when not null, names a key to preselect (prefix match, optional
        /// trailing '*'), and the search for textToFind runs at once. typDokladu 8 switches OBJ
        /// rows to their alternate settings.
        /// </summary>
        internal FrmChoose(Configuration conf, phCommSync pc, string task, string selectedPairByItem, string textToFind, int typDokladu, int invID)
        {
            InitializeComponent();

            conf.StopAnimation(this);
            this.task = task;
            this.typDokladu = typDokladu;
            this.invID = invID;
            this.conf = conf;
            // Shown beside the list when a search returns at least conf.maxSearchedItems results.
            lbLimit.Text = "zobrazeno prvních " + conf.maxSearchedItems + " položek";
            List<pairByItem> pairByItems = new List<pairByItem>();

            if (task == "AD")
            {
                pairByItems.Add(new pairByItem("AD", "Adresář"));
                pairByItems.Add(new pairByItem("ZAK", "Zakázky"));
                pairByItems.Add(new pairByItem("DOD", "Dodací adresy"));
            }
            if (task == "OBJ")
            {
                pairByItems.Add(new pairByItem("AD", "Adresář"));
                pairByItems.Add(new pairByItem("POL", "Položky"));
            }

            if (task == "PPD")
                pairByItems.Add(new pairByItem("FA", "Pohledávky"));

            if (task == "SKZ" || task == "INV")
            {
                pairByItems.Add(new pairByItem("IDS", "Kód"));
                pairByItems.Add(new pairByItem("EAN", "Čárový kód"));
                pairByItems.Add(new pairByItem("PLU", "PLU"));
                pairByItems.Add(new pairByItem("NAZEV", "Název"));
                pairByItems.Add(new pairByItem("OBJNAZEV", "Obj. název"));
                pairByItems.Add(new pairByItem("EVC", "Evidenční číslo"));

                // The location key is offered only when location search is enabled and a location
                // type is configured.
                if (conf.searchByLocation && conf.typUmisteni > 0)
                    pairByItems.Add(new pairByItem("LOCATION", "Umístění"));
            }

            if (task == "SKZ")
            {
                cbJenSkladem.Visible = true;
                cbJenSkladem.Checked = conf.lastSearchSkladem;

                // Base of two rows (name, code/EAN) plus one per option. Example: two-row name and
                // detailed search give 4 rows, so lines = 12 / 4 = 3. All three options give 5
                // rows and lines = 2, since the division truncates.
                linesInPanel = 2;
                if (conf.searchNazev2radky) 
                    linesInPanel++;
                if (conf.detailedSearch)
                    linesInPanel++;
                if (conf.textSearch)
                    linesInPanel++;

                lines = 12 / linesInPanel;
            }
            else
                cbJenSkladem.Visible = false;

            if (task == "INV")
            {
                // Base of three rows: stock figures, name, code/EAN. A two-row name makes 4,
                // giving 3 panels per page.
                linesInPanel = 3;
                if (conf.searchNazev2radky) 
                    linesInPanel++;

                lines = 12 / linesInPanel;
            }
            // PPD panels are a fixed 42 px (three rows), so four of them fill 168 px.
            if (task == "PPD")
                lines = 4;
            if (task == "OBJ")
            {
                // Document type 8 reads the alternate date and text settings; getPanel applies the
                // same test, so panel height matches the rows it adds. Example: type 8 with dates
                // on and text type 0 gives 3 rows, so 4 panels per page.
                linesInPanel = 2;
                if (typDokladu != 8 && conf.searchObjShowDates)
                    linesInPanel++;
                if (typDokladu == 8 && conf.searchObjVydShowDates)
                    linesInPanel++;
                if (typDokladu != 8 && conf.searchObjPodrTyp > 0)
                    linesInPanel++;
                if (typDokladu == 8 && conf.searchObjVydPodrTyp > 0)
                    linesInPanel++;

                lines = 12 / linesInPanel;
            }

            this.pc = pc;

            pnlSearch.Visible = true;

            cbPairBy.Items.Clear();
            foreach (pairByItem pbi in pairByItems)
                cbPairBy.Items.Add(pbi);

            
            // Restores the last key used for this agenda. An out-of-range saved index throws and
            // is ignored, leaving the combo unchanged. A valid index fires
            // cbPairBy_SelectedIndexChanged, which writes the same value back to conf.
            try
            {
                if (task == "SKZ" || task == "INV")
                    cbPairBy.SelectedIndex = conf.searchKeyIndexSKz;
                else if (task == "AD")
                    cbPairBy.SelectedIndex = conf.searchKeyIndexAD;
                else if (task == "OBJ")
                    cbPairBy.SelectedIndex = conf.searchKeyIndexOBJ;
                else
                    cbPairBy.SelectedIndex = 0;
            }
            catch
            {
            }
            // Font scaling runs after the combo is filled and before any result panels exist;
            // panels get their own fonts from conf.fontRatio.
            conf.resizeFonts(this);
            // Without a preselected key the form only waits for input; no search is sent.
            if (selectedPairByItem == null)
            {
                exact = false;
                    try
                    {
                        if (task == "SKZ" || task == "INV")
                            cbPairBy.SelectedIndex = conf.searchKeyIndexSKz;
                        else if (task == "AD")
                            cbPairBy.SelectedIndex = conf.searchKeyIndexAD;
                    }
                    catch
                    {
                    }
                tbSearch.Focus();
                return;
            }
            // Selecting the preselected item below fires SelectedIndexChanged, which would
            // overwrite the remembered AD and SKZ keys. They are saved here and put back
            // afterwards.
            int searchKeyIndexAD = conf.searchKeyIndexAD;
            int searchKeyIndexSKz = conf.searchKeyIndexSKz;
            // Prefix match, so "EAN*" selects the barcode key. If several keys match, the last one
            // in the list wins.
            foreach (pairByItem pbi in pairByItems)
                if (selectedPairByItem.StartsWith(pbi.pairBy))
                    cbPairBy.SelectedItem = pbi;

            // Setting the text fires TextChanged, which clears exact. That is why exact is
            // computed after this line and not before.
            tbSearch.Text = textToFind;

            // Example: "EVC" searches exactly, while "EVC*" does not.
            exact = !(selectedPairByItem.EndsWith("*"));
            conf.searchKeyIndexAD = searchKeyIndexAD;
            conf.searchKeyIndexSKz = searchKeyIndexSKz;
            // Searches immediately with the preselected key; passing null arguments is fine
            // because the handler does not use them.
            btnSearch_Click(null, null);
            if (selectedPairByItem == "EVC")
                serial = textToFind;
        }

        private void DoSearch(string selectedPairByItem, string textToFind)
        {

        }

        /// <summary>
        /// Builds the SEARCH request from the task, key, text and flags, sends it, then either
        /// marks the box red for no results or shows the first page.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (task == "AD")
                format = ((pairByItem)cbPairBy.SelectedItem).pairBy;
            if (task == "SKZ")
                format = "SKZ";
            if (task == "INV")
                format = "INV";
            if (task == "OBJ")
                format = "OBJ";
            if (task == "PPD")
                format = "PPD";
            Dictionary<string, string> pars = new Dictionary<string, string>();
            pars.Add("TASK", "SEARCH");
            pars.Add("TYPDOKLADU", typDokladu.ToString());
            pars.Add("AGENDA", task);
            // bool.ToString sends "True" or "False".
            pars.Add("JENSKLADEM", cbJenSkladem.Checked.ToString());
            pars.Add("INVID", invID.ToString());
            if (exact)
                pars.Add("EXACT", "1");

            pars.Add("KEY", ((pairByItem)cbPairBy.SelectedItem).pairBy);
            pars.Add("LOOKUP", tbSearch.Text);
            pars.Add("FULL", "1");
            // A null reply leaves the previous list on screen and only hides the limit note.
            XmlDocument xmlRequest = pc.getResponseXML(pc.convertToXml("REQUEST", pars), true);

            if (((pairByItem)cbPairBy.SelectedItem).pairBy == "EVC")
                serial = tbSearch.Text;
            else
                serial = null;

            if (xmlRequest == null)
            {
                lbLimit.Visible = false;
                return;
            }
            xnl = xmlRequest.GetElementsByTagName("RESULT");
            // Reaching the configured maximum means the server may have cut the list, so the note
            // is shown.
            lbLimit.Visible = (xnl.Count >= conf.maxSearchedItems);

            // No results: the old rows are removed and the red box with the text selected invites
            // a new entry.
            if (xnl.Count == 0)
            {
                pnlList.Controls.Clear();
                tbList.Visible = false;
                tbSearch.BackColor = Color.LightCoral;
                tbSearch.SelectAll();
                tbSearch.Focus();
                return;
            }
            tbSearch.BackColor = Color.LightGreen;
            // The first row shown is Maximum − Value, so Value = Maximum shows the top of the
            // list. Example: 20 results and 6 per page give Maximum 14. Value 14 shows rows 0–5
            // and Value 0 shows rows 14–19. The explicit showList call covers the case where Value
            // did not change and ValueChanged did not fire.
            if (xnl.Count > lines)
            {
                tbList.Visible = true;
                tbList.Maximum = xnl.Count - lines;
                tbList.Value = tbList.Maximum;
                this.showList(tbList.Maximum - tbList.Value);
            }
            else
            {
                tbList.Visible = false;
                this.showList(0);
            }
        }

        /// <summary>
        /// Builds one result panel for node xn. id is its slot on the current page, so its top edge
        /// is id × panel height. Even slots are white and odd slots gray. A format matching no
        /// branch returns an empty panel.
        /// </summary>
        internal Panel getPanel(XmlNode xn, int id, string format)
        {
            Color backcolor;
            if (id % 2 == 0)
                backcolor = Color.White;
            else
                backcolor = Color.Gainsboro;
            Panel pNew = new Panel();

            if (format == "PPD")
            {
                // Three 14 px rows: number and date, then company, then currency, total and the
                // red LIKV amount.
                pNew.Bounds = new Rectangle(0, 42 * id, 213, 42);
                pNew.BackColor = backcolor;


                LinkLabel ll = new LinkLabel();
                ll.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Bold);
                ll.Bounds = new Rectangle(2, 0, 90, 14);
                ll.Text = conf.getValue(xn, "CISLO");
                // Both links carry the same id; llLine1_Click returns it as the selection.
                ll.Tag = conf.getValueInt(xn, "FAID");
                ll.Click += new EventHandler(this.llLine1_Click);

                Label l1 = new Label();
                l1.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Bold);
                l1.Bounds = new Rectangle(92, 0, 117, 14);
                l1.Text = conf.getValue(xn, "DATUM");

                LinkLabel ll2 = new LinkLabel();
                ll2.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Bold);
                ll2.Bounds = new Rectangle(2, 14, 209, 14);
                ll2.Text = conf.getValue(xn, "FIRMA");
                ll2.Tag = conf.getValueInt(xn, "FAID");
                ll2.Click += new EventHandler(this.llLine1_Click);

                Label l2 = new Label();
                l2.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Bold);
                l2.Bounds = new Rectangle(2, 28, 50, 14);
                l2.Text = conf.getValue(xn, "FOREIGN");

                Label l3 = new Label();
                l3.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Bold);
                l3.TextAlign = ContentAlignment.TopRight;
                l3.Bounds = new Rectangle(52, 28, 79, 14);
                l3.Text = conf.getValueDoubleFormat(xn, "CELKEM", true, 2);

                Label l4 = new Label();
                l4.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Bold);
                l4.TextAlign = ContentAlignment.TopRight;
                l4.ForeColor = Color.Red;
                l4.Bounds = new Rectangle(131, 28, 80, 14);
                l4.Text = conf.getValueDoubleFormat(xn, "LIKV", true, 2);

                pNew.Controls.Add(ll);
                pNew.Controls.Add(l1);
                pNew.Controls.Add(ll2);
                pNew.Controls.Add(l2);
                pNew.Controls.Add(l3);
                pNew.Controls.Add(l4);
            }

            if (format == "OBJ")
            {
                int row = 0;

                // Row 0 holds the number and date and row 1 the company. Optional rows start at y
                // = 28, and row moves the dates below the TEXT row when both are present.
                pNew.Bounds = new Rectangle(0, linesInPanel * 14 * id, 213, linesInPanel * 14);
                pNew.BackColor = backcolor;


                LinkLabel ll = new LinkLabel();
                ll.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Bold);
                ll.Bounds = new Rectangle(2, 0, 90, 14);
                ll.Text = conf.getValue(xn, "CISLO");
                ll.Tag = conf.getValueInt(xn, "OBJID");
                ll.Click += new EventHandler(this.llLine1_Click);

                Label l1 = new Label();
                l1.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Bold);
                l1.Bounds = new Rectangle(92, 0, 117, 14);
                l1.Text = conf.getValue(xn, "DATUM");

                LinkLabel ll2 = new LinkLabel();
                ll2.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Bold);
                ll2.Bounds = new Rectangle(2, 14, 209, 14);
                // Trimming drops the separator when one part is empty. Example: FIRMA "" and JMENO
                // "Novak" give ", Novak", which becomes "Novak".
                ll2.Text = (conf.getValue(xn, "FIRMA") + ", " + conf.getValue(xn, "JMENO")).Trim(new Char[] { ' ', ',' });
                ll2.Tag = conf.getValueInt(xn, "OBJID");
                ll2.Click += new EventHandler(this.llLine1_Click);

                int podrtyp = conf.searchObjPodrTyp;
                bool datumy = conf.searchObjShowDates;
                if (typDokladu == 8)
                {
                    podrtyp = conf.searchObjVydPodrTyp;
                    datumy = conf.searchObjVydShowDates;
                }
                if (podrtyp > 0)
                {
                    Label l2 = new Label();
                    l2.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Bold);
                    l2.Bounds = new Rectangle(2, 28 + row * 14, 209, 14);
                    l2.Text = conf.getValue(xn, "TEXT");
                    pNew.Controls.Add(l2);
                    row += 1;
                }
                if (datumy)
                {
                    Label l3 = new Label();
                    l3.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Bold);
                    l3.Bounds = new Rectangle(2, 28 + row * 14, 113, 14);
                    if (typDokladu == 8) l3.Text = "Dodání " + conf.getValue(xn, "DATOD");
                    else l3.Text = "Vyř. od " + conf.getValue(xn, "DATOD");
                    pNew.Controls.Add(l3);

                    Label l4 = new Label();
                    l4.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Bold);
                    l4.Bounds = new Rectangle(115, 28 + row * 14, 94, 14);
                    // Type 8 shows only the single DATOD date; other types show a from–to range.
                    if (typDokladu != 8) l4.Text = "do " + conf.getValue(xn, "DATDO");
                    else l4.Text = "";
                    pNew.Controls.Add(l4);
                }

                pNew.Controls.Add(ll);
                pNew.Controls.Add(l1);
                pNew.Controls.Add(ll2);

            }
            if (format == "AD")
            {
                pNew.Bounds = new Rectangle(0, 28 * id, 213, 28);
                pNew.BackColor = backcolor;
                LinkLabel ll = new LinkLabel();
                ll.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Bold);
                ll.Bounds = new Rectangle(2, 0, 209, 14);
                ll.Text = conf.getValue(xn, "FIRMA");
                ll.Tag = conf.getValueInt(xn, "ADID");
                ll.Click += new EventHandler(this.llLine1_Click);

                Label l1 = new Label();
                l1.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                l1.Bounds = new Rectangle(2, 14, 209, 14);
                l1.Text = conf.getValue(xn, "ADRESA");

                pNew.Controls.Add(ll);
                pNew.Controls.Add(l1);
            }
            if (format == "DOD")
            {
                pNew.Bounds = new Rectangle(0, 28 * id, 213, 28);
                pNew.BackColor = backcolor;

                LinkLabel ll = new LinkLabel();
                ll.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Bold);
                ll.Bounds = new Rectangle(2, 0, 209, 14);
                ll.Text = conf.getValue(xn, "FIRMA");
                // Tag packs both ids as "ADID|DODID"; llLine1_Click splits it into id and
                // idDodaci.
                ll.Tag = conf.getValueInt(xn, "ADID") + "|" + conf.getValueInt(xn, "DODID");
                ll.Click += new EventHandler(this.llLine1_Click);

                Label l1 = new Label();
                l1.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                l1.Bounds = new Rectangle(2, 14, 209, 14);
                l1.Text = conf.getValue(xn, "ADRESA");

                pNew.Controls.Add(ll);
                pNew.Controls.Add(l1);

            }
            if (format == "ZAK")
            {
                pNew.Bounds = new Rectangle(0, 28 * id, 213, 28);
                pNew.BackColor = backcolor;
                LinkLabel l1 = new LinkLabel();
                l1.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                l1.Bounds = new Rectangle(2, 0, 80, 14);
                l1.BackColor = backcolor;
                l1.Text = conf.getValue(xn, "CISLO");
                l1.Tag = conf.getValueInt(xn, "ZAKID");
                l1.Click += new EventHandler(this.llLine1_Click);

                Label l2 = new Label();
                l2.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                l2.Bounds = new Rectangle(85, 0, 124, 14);
                l2.Text = conf.getValue(xn, "FIRMA");

                Label l3 = new Label();
                l3.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                l3.Bounds = new Rectangle(2, 14, 209, 14);
                l3.Text = (conf.getValue(xn, "TEXT"));

                pNew.Controls.Add(l1);
                pNew.Controls.Add(l2);
                pNew.Controls.Add(l3);
            }
            // yPass tracks the next free y. Rows in order: optional detail row (quantity,
            // serial/batch link, store), name, code and EAN, optional STEXT. A non-empty HIGHLIGHT
            // paints the 5 px stripe l99 at the left edge.
            if (format == "SKZ")
            {
                int yPass = 0;

                Label l99 = new Label();

                pNew.Bounds = new Rectangle(0, linesInPanel * 14 * id, 213, linesInPanel * 14);
                l99.Bounds = new Rectangle(0, 0, 5, linesInPanel * 14);
                pNew.BackColor = backcolor;
                

                string s = conf.getValue(xn, "HIGHLIGHT");
                if (s != "") 
                {
                    l99.BackColor = conf.getColor(s);
                    pNew.Controls.Add(l99);
                }

                if (conf.detailedSearch)
                {
                    Label l00 = new Label();
                    l00.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                    l00.Bounds = new Rectangle(5, 0, 57, 14);
                    l00.TextAlign = ContentAlignment.TopLeft;
                    l00.Text = conf.getValueDoubleFormat(xn, "QTY", false, 3) + "x";

                    LinkLabel l01 = new LinkLabel();
                    l01.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                    l01.Bounds = new Rectangle(62, 0, 40, 14);
                    l01.TextAlign = ContentAlignment.TopCenter;
                    int typeOfVC = conf.getValueInt(xn, "TYPVC");

                    infoForEvC ife;
                    // The Tag is set for any positive TYPVC, but only types 1 and 2 get link text;
                    // with no Tag the click handler does nothing.
                    if (typeOfVC > 0)
                    {
                        ife = new infoForEvC();
                        ife.id = conf.getValueInt(xn, "SKZID");
                        ife.ids = conf.getValue(xn, "IDS");
                        ife.name = conf.getValue(xn, "NAZEV");
                        ife.ean = conf.getValue(xn, "EAN");
                        ife.typVC = typeOfVC;

                        l01.Tag = ife;
                    }

                    if (typeOfVC == 1)
                        l01.Text = "Výr.č.";
                    else if (typeOfVC == 2)
                        l01.Text = "Šarže";
                    else
                        l01.Text = "";
                    l01.Click += new EventHandler(this.lbLine3b_Click);

                    Label l02 = new Label();
                    l02.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                    l02.Bounds = new Rectangle(102, 0, 107, 14);
                    l02.TextAlign = ContentAlignment.TopRight;
                    l02.Text = conf.getValue(xn, "SKLAD");

                    pNew.Controls.Add(l02);
                    pNew.Controls.Add(l00);
                    pNew.Controls.Add(l01);

                    yPass += 14;
                }

                LinkLabel l0 = new LinkLabel();
                l0.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                // Without the detail row the name is narrower, so the store column fits at x = 172
                // on the same row.
                l0.Bounds = new Rectangle(5, yPass, conf.detailedSearch ? 206 : 167 , conf.searchNazev2radky ? 28 : 14);
                // Package rows encode the size and unit in the Tag. Example: SKZID 15, size 6,
                // unit BOX gives "15x6:BOX". llLine1_Click returns that string unchanged as id.
                if (conf.getValue(xn, "PACKAGESIZE") == "" || conf.getValue(xn, "PACKAGESIZE") == "1")
                {
                    l0.Text = conf.getValue(xn, "NAZEV");
                    l0.Tag = conf.getValueInt(xn, "SKZID");
                }
                else
                {
                    l0.Text = "(" + conf.getValue(xn, "PACKAGEMJ") + ")" + conf.getValue(xn, "PACKAGESIZE") + "x " + conf.getValue(xn, "NAZEV");
                    l0.Tag = conf.getValueInt(xn, "SKZID") + "x" + conf.getValue(xn, "PACKAGESIZE") + ":" + conf.getValue(xn, "PACKAGEMJ");
                }

                l0.Click += new EventHandler(this.llLine1_Click);
                pNew.Controls.Add(l0);

                if (!conf.detailedSearch)
                {
                    Label l02 = new Label();
                    l02.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                    l02.Bounds = new Rectangle(172, yPass, 39, 14);
                    l02.Text = conf.getValue(xn, "SKLAD");
                    pNew.Controls.Add(l02);
                }

                // Advances past the name, which is one or two rows tall.
                if (conf.searchNazev2radky)
                    yPass += 28;
                else
                    yPass += 14;

                Label l1 = new Label();
                l1.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                l1.Bounds = new Rectangle(5, yPass, 81, 14);
                l1.Text = conf.getValue(xn, "IDS");

                Label l2 = new Label();
                l2.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                l2.Bounds = new Rectangle(91, yPass, 121, 14);
                l2.Text = conf.getValue(xn, "EAN");

                pNew.Controls.Add(l1);
                pNew.Controls.Add(l2);

                yPass += 14;

                if (conf.textSearch)
                {
                    Label l3 = new Label();
                    l3.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                    l3.Bounds = new Rectangle(5, yPass, 208, 14);
                    l3.TextAlign = ContentAlignment.TopLeft;
                    l3.Text = conf.getValue(xn, "STEXT");

                    pNew.Controls.Add(l3);
                }
            }
            // The first row shows STAVZSK and, unless skrytEvidStav is set, STAVZ. Then the name
            // and the code/EAN row follow. Here HIGHLIGHT colors the code label rather than a
            // stripe.
            if (format == "INV")
            {
                int yPass = 0;

                pNew.Bounds = new Rectangle(0, linesInPanel * 14 * id, 213, linesInPanel * 14);
                pNew.BackColor = backcolor;

                Label lx0 = new Label();
                lx0.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                lx0.Bounds = new Rectangle(2, 0, 33, 14);
                lx0.TextAlign = ContentAlignment.TopLeft;
                lx0.Text = "Skut.:";
                pNew.Controls.Add(lx0);

                Label l01 = new Label();
                l01.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                l01.Bounds = new Rectangle(35, 0, 71, 14);
                l01.TextAlign = ContentAlignment.TopRight;
                l01.Text = conf.getValueDoubleFormat(xn, "STAVZSK", true, 2);
                pNew.Controls.Add(l01);


                if (!conf.skrytEvidStav)
                {
                    Label lx1 = new Label();
                    lx1.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                    lx1.Bounds = new Rectangle(106, 0, 33, 14);
                    lx1.TextAlign = ContentAlignment.TopLeft;
                    lx1.Text = "Evid.:";
                    pNew.Controls.Add(lx1);

                    Label l02 = new Label();
                    l02.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                    l02.Bounds = new Rectangle(139, 0, 72, 14);
                    l02.TextAlign = ContentAlignment.TopRight;
                    l02.Text = conf.getValueDoubleFormat(xn, "STAVZ", true, 2);
                    pNew.Controls.Add(l02);

                }

                yPass += 14;

                LinkLabel l0 = new LinkLabel();
                l0.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                l0.Bounds = new Rectangle(2, yPass, 209, conf.searchNazev2radky ? 28 : 14);
                if (conf.getValue(xn, "PACKAGESIZE") == "" || conf.getValue(xn, "PACKAGESIZE") == "1")
                {
                    l0.Text = conf.getValue(xn, "NAZEV");
                    l0.Tag = conf.getValueInt(xn, "SKZID");
                }
                else
                {
                    l0.Text = "(" + conf.getValue(xn, "PACKAGEMJ") + ")" + conf.getValue(xn, "PACKAGESIZE") + "x " + conf.getValue(xn, "NAZEV");
                    l0.Tag = conf.getValueInt(xn, "SKZID") + "x" + conf.getValue(xn, "PACKAGESIZE") + ":" + conf.getValue(xn, "PACKAGEMJ");
                }

                l0.Click += new EventHandler(this.llLine1_Click);
                pNew.Controls.Add(l0);


                if (conf.searchNazev2radky)
                    yPass += 28;
                else
                    yPass += 14;

                Label l1 = new Label();
                l1.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                l1.Bounds = new Rectangle(2, yPass, 84, 14);
                l1.Text = conf.getValue(xn, "IDS");

                string s = conf.getValue(xn, "HIGHLIGHT");
                if (s != "")
                    l1.BackColor = conf.getColor(s);
                

                Label l2 = new Label();
                l2.Font = new Font("Tahoma", 9 * conf.fontRatio, FontStyle.Regular);
                l2.Bounds = new Rectangle(91, yPass, 121, 14);
                l2.Text = conf.getValue(xn, "EAN");

                pNew.Controls.Add(l1);
                pNew.Controls.Add(l2);
            }
            return pNew;

        }

        /// <summary>
        /// Opens the serial/batch list modally for the item in the link's Tag and disposes the
        /// dialog after it closes.
        /// </summary>
        private void lbLine3b_Click(object sender, EventArgs e)
        {
            if (((LinkLabel)sender).Tag == null) return;
            infoForEvC ife = (infoForEvC)(((System.Windows.Forms.LinkLabel)(sender)).Tag);

            FrmListSerials fls = new FrmListSerials(conf, pc, ife.id,  ife.ids, ife.ean, ife.name, ife.typVC, -1);
            fls.ShowDialog();
            fls.Dispose();
        }

        /// <summary>
        /// Returns the clicked row's Tag as id; an int Tag becomes its decimal text. Setting
        /// DialogResult closes the modal form.
        /// </summary>
        private void llLine1_Click(object sender, EventArgs e)
        {
            if (format == "DOD" && ((System.Windows.Forms.LinkLabel)(sender)).Tag.ToString().Contains("|"))
            {
                this.id = ((System.Windows.Forms.LinkLabel)(sender)).Tag.ToString().Split('|')[0];
                this.idDodaci = ((System.Windows.Forms.LinkLabel)(sender)).Tag.ToString().Split('|')[1];
            }
            else
                this.id = ((System.Windows.Forms.LinkLabel)(sender)).Tag.ToString();

            this.DialogResult = DialogResult.OK;
        }

        private void showList(int startPosition)
        {
            pnlList.SuspendLayout();
            pnlList.Controls.Clear();

            int lineNo = 0;
            foreach (XmlNode xn in xnl)
            {
                if (lineNo < startPosition)
                {
                    lineNo++;
                    continue;
                }
                Panel pNew = this.getPanel(xn, lineNo - startPosition, format);
                pNew.Scale(conf.ratio);
                pnlList.Controls.Add(pNew);
                lineNo++;
                if (lineNo - startPosition >= this.lines)
                    break;
            }
            pnlList.ResumeLayout();
            tbSearch.SelectAll();
            tbSearch.Focus();
        }

        /// <summary>
        /// Cancel leaves id unset for the caller.
        /// </summary>
        private void btnBack_Click_1(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }


        /// <summary>
        /// On NT-based systems it tries the tablet input panel, then the on-screen keyboard, and
        /// ignores any failure. Otherwise conf shows its own keyboard and focus returns to the last
        /// focused text box.
        /// </summary>
        private void btnKeyb_Click_1(object sender, EventArgs e)
        {
            if (System.Environment.OSVersion.ToString().Contains("NT"))
            {
                try
                {
                    System.Diagnostics.Process.Start(@"C:\Program Files\Common Files\Microsoft Shared\ink\TabTip.exe", null);
                }
                catch
                {
                    try
                    {
                        System.Diagnostics.Process.Start(@"c:\WINDOWS\system32\osk.exe", null);
                    }
                    catch
                    {
                    }

                }
            }
            else
            {
                conf.showKeyb();
                try
                {
                    ((TextBox)conf.lastFocused).Focus();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Remembered so the keyboard button can give focus back to this box.
        /// </summary>
        private void tbSearch_GotFocus(object sender, EventArgs e)
        {
            conf.lastFocused = sender;
        }

        /// <summary>
        /// Enter in the box runs the search.
        /// </summary>
        private void tbSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                btnSearch_Click(null, null);
        }

        /// <summary>
        /// Remembers the key per agenda; AD, ZAK and DOD all share one AD index, and PPD stores
        /// none.
        /// </summary>
        private void cbPairBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (task == "SKZ" || task == "INV")
                conf.searchKeyIndexSKz = cbPairBy.SelectedIndex;
            if (task == "AD")
                conf.searchKeyIndexAD = cbPairBy.SelectedIndex;
            if (task == "OBJ")
                conf.searchKeyIndexOBJ = cbPairBy.SelectedIndex;
            tbSearch.SelectAll();
            tbSearch.Focus();
        }

        /// <summary>
        /// Redraws the page whenever the TrackBar moves, including changes made by arrow keys or by
        /// btnSearch_Click.
        /// </summary>
        private void tbList_ValueChanged(object sender, EventArgs e)
        {
            this.showList(tbList.Maximum - tbList.Value);
            tbSearch.SelectAll();
            tbSearch.Focus();
        }

        /// <summary>
        /// Any edit turns a preselected exact search into a normal one.
        /// </summary>
        private void tbSearch_TextChanged(object sender, EventArgs e)
        {
            exact = false;
        }

        /// <summary>
        /// The footer link opens an info dialog with the version and server from conf.
        /// </summary>
        private void label4_Click(object sender, EventArgs e)
        {
            FrmDialog dialog = new FrmDialog(conf, conf.version, conf.server);
            dialog.ShowDialog();
            dialog.Dispose();
        }

        /// <summary>
        /// conf.altEnter is compared with the key's name text, so the configured key acts like
        /// Enter.
        /// </summary>
        private void tbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == conf.altEnter)
            {
                tbSearch_KeyPress(sender, new KeyPressEventArgs('\r'));
                return;
            }

            // Arrow paging applies only while the TrackBar is shown, that is, when there are more
            // results than one page.
            if (!tbList.Enabled) return;
            if (!tbList.Visible) return;

            try
            {
                // Each press of the down or up arrow moves lines - 1 rows, so one row of the
                // previous page stays in view. The move is clamped to the
                // TrackBar range. For example, with 6 rows per page one press moves 5 rows.
                if (e.KeyCode == Keys.Down)
                    if (tbList.Value > tbList.Minimum)
                        if (tbList.Value - (lines - 1) >= tbList.Minimum)
                            tbList.Value -= (lines - 1);
                        else
                            tbList.Value = tbList.Minimum;
                // Up raises Value, which lowers Maximum − Value, so earlier rows come back into
                // view.
                if (e.KeyCode == Keys.Up)
                    if (tbList.Value < tbList.Maximum) {
                        if (tbList.Value + (lines - 1) <= tbList.Maximum)
                            tbList.Value += (lines - 1);
                        else
                            tbList.Value = tbList.Maximum;
                    }
            }
            catch
            {
            }

            // Reached for any key while the list is pageable, not only the arrows.
            e.Handled = true;
        }

        /// <summary>
        /// Places the form at the position kept in conf.
        /// </summary>
        private void FrmChoose_Load(object sender, EventArgs e)
        {
            Location = conf.corner;
        }

        /// <summary>
        /// Saves at once, so the choice survives the next start. The constructor's restore also
        /// lands here whenever it changes the box from unchecked.
        /// </summary>
        private void cbJenSkladem_CheckStateChanged(object sender, EventArgs e)
        {
            conf.lastSearchSkladem = cbJenSkladem.Checked;
            conf.saveConf();
        }


    }
}
