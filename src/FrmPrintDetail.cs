/*
 * Shows one document's print detail and prints or deletes it. The constructor stores the
 * configuration, the communication object and the print item, then calls load, which asks for the
 * document detail and switches between three modes: no printing, offline options or online report
 * and printer lists. btnPrint sends a print request built from the visible mode's controls,
 * reloads the detail and shows a status message for a configured number of seconds. btnDel deletes
 * the document and its items from the local database and may roll back the number series. The
 * fields xnl and xn are shared by load and are overwritten on every call.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace WelviVio {
    public class FrmPrintDetail : Form {
        private System.ComponentModel.IContainer components = null;
        private System.Data.DataSet dsSummItems;
        private System.Data.DataTable dtItems;
        private System.Data.DataColumn dcNumber;
        private System.Data.DataColumn dcText;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.LinkLabel label1;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Label lbTypDokladu;
        private System.Windows.Forms.Label lbCisloDokladu;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlOnline;
        private System.Windows.Forms.ComboBox cbPrinters;
        private System.Windows.Forms.Label lbPrinter;
        private System.Windows.Forms.ComboBox cbReports;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Label lbFirma;
        private System.Windows.Forms.Label lbDatum;
        private System.Windows.Forms.Panel pnlOffline;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.RadioButton rbBrief;
        private System.Windows.Forms.RadioButton rbFull;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbHlaska;
        private System.Windows.Forms.CheckBox cbNoPrices;
        private System.Windows.Forms.Button btnDoklPol;

        /// <summary>
        /// konfigurace
        /// </summary>
        private Configuration conf;
        /// <summary>
        /// objekt pro tisk - typ dokladu/cislo/id
        /// </summary>
        private WelviVio.printItem info;

        /// <summary>
        /// Sends all requests, tells whether the app is offline and gives access to the local
        /// document database through oiDoklady.
        /// </summary>
        private phCommSync pc;
        /// <summary>
        /// Reused by load for each response in turn (PRINT, then REPORT, then PRINTER nodes), so it
        /// only holds the last list read.
        /// </summary>
        private XmlNodeList xnl;
        /// <summary>
        /// First PRINT node of the last detail response; load reads the document header values and
        /// DEFREPORTID from it.
        /// </summary>
        private XmlNode xn;
        /// <summary>
        /// zda bylo již vytisknuto
        /// </summary>
        internal bool printed;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pnlOnline and pnlOffline share the same location and size and both start hidden; load
        /// makes at most one of them visible.
        /// </summary>
        private void InitializeComponent() {
            this.dsSummItems = new System.Data.DataSet();
            this.dtItems = new System.Data.DataTable();
            this.dcNumber = new System.Data.DataColumn();
            this.dcText = new System.Data.DataColumn();
            this.btnBack = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.lbTypDokladu = new System.Windows.Forms.Label();
            this.lbCisloDokladu = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlOnline = new System.Windows.Forms.Panel();
            this.cbPrinters = new System.Windows.Forms.ComboBox();
            this.lbPrinter = new System.Windows.Forms.Label();
            this.cbReports = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnPrint = new System.Windows.Forms.Button();
            this.lbFirma = new System.Windows.Forms.Label();
            this.lbDatum = new System.Windows.Forms.Label();
            this.pnlOffline = new System.Windows.Forms.Panel();
            this.cbNoPrices = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.rbBrief = new System.Windows.Forms.RadioButton();
            this.rbFull = new System.Windows.Forms.RadioButton();
            this.btnDel = new System.Windows.Forms.Button();
            this.lbHlaska = new System.Windows.Forms.Label();
            this.btnDoklPol = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dsSummItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtItems)).BeginInit();
            this.pnlOnline.SuspendLayout();
            this.pnlOffline.SuspendLayout();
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
            this.lbCaption.Text = "Tisk dokladu";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbTypDokladu
            // 
            this.lbTypDokladu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbTypDokladu.Location = new System.Drawing.Point(3, 25);
            this.lbTypDokladu.Name = "lbTypDokladu";
            this.lbTypDokladu.Size = new System.Drawing.Size(70, 15);
            this.lbTypDokladu.Text = "Vydana obj.";
            // 
            // lbCisloDokladu
            // 
            this.lbCisloDokladu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbCisloDokladu.Location = new System.Drawing.Point(80, 25);
            this.lbCisloDokladu.Name = "lbCisloDokladu";
            this.lbCisloDokladu.Size = new System.Drawing.Size(85, 15);
            this.lbCisloDokladu.Text = "14SVX00001";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(3, 69);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(234, 1);
            // 
            // pnlOnline
            // 
            this.pnlOnline.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlOnline.Controls.Add(this.cbPrinters);
            this.pnlOnline.Controls.Add(this.lbPrinter);
            this.pnlOnline.Controls.Add(this.cbReports);
            this.pnlOnline.Controls.Add(this.label2);
            this.pnlOnline.Location = new System.Drawing.Point(3, 76);
            this.pnlOnline.Name = "pnlOnline";
            this.pnlOnline.Size = new System.Drawing.Size(234, 110);
            this.pnlOnline.Visible = false;
            // 
            // cbPrinters
            // 
            this.cbPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrinters.Location = new System.Drawing.Point(2, 68);
            this.cbPrinters.Name = "cbPrinters";
            this.cbPrinters.Size = new System.Drawing.Size(229, 23);
            this.cbPrinters.TabIndex = 3;
            // 
            // lbPrinter
            // 
            this.lbPrinter.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbPrinter.Location = new System.Drawing.Point(3, 51);
            this.lbPrinter.Name = "lbPrinter";
            this.lbPrinter.Size = new System.Drawing.Size(60, 15);
            this.lbPrinter.Text = "Tiskárna:";
            // 
            // cbReports
            // 
            this.cbReports.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReports.Location = new System.Drawing.Point(2, 20);
            this.cbReports.Name = "cbReports";
            this.cbReports.Size = new System.Drawing.Size(229, 23);
            this.cbReports.TabIndex = 1;
            this.cbReports.SelectedIndexChanged += new System.EventHandler(this.cbReports_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(132, 15);
            this.label2.Text = "Tisková sestava:";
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
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // lbFirma
            // 
            this.lbFirma.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbFirma.Location = new System.Drawing.Point(3, 48);
            this.lbFirma.Name = "lbFirma";
            this.lbFirma.Size = new System.Drawing.Size(234, 15);
            this.lbFirma.Text = "lbFirma";
            // 
            // lbDatum
            // 
            this.lbDatum.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lbDatum.Location = new System.Drawing.Point(167, 25);
            this.lbDatum.Name = "lbDatum";
            this.lbDatum.Size = new System.Drawing.Size(70, 15);
            this.lbDatum.Text = "31.12.2099";
            // 
            // pnlOffline
            // 
            this.pnlOffline.BackColor = System.Drawing.Color.LightSteelBlue;
            this.pnlOffline.Controls.Add(this.cbNoPrices);
            this.pnlOffline.Controls.Add(this.label4);
            this.pnlOffline.Controls.Add(this.rbBrief);
            this.pnlOffline.Controls.Add(this.rbFull);
            this.pnlOffline.Location = new System.Drawing.Point(3, 76);
            this.pnlOffline.Name = "pnlOffline";
            this.pnlOffline.Size = new System.Drawing.Size(234, 110);
            this.pnlOffline.Visible = false;
            // 
            // cbNoPrices
            // 
            this.cbNoPrices.Location = new System.Drawing.Point(101, 87);
            this.cbNoPrices.Name = "cbNoPrices";
            this.cbNoPrices.Size = new System.Drawing.Size(130, 20);
            this.cbNoPrices.TabIndex = 5;
            this.cbNoPrices.Text = "netisknout ceny";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(3, 3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(191, 20);
            this.label4.Text = "Typ dokladu k tisku:";
            // 
            // rbBrief
            // 
            this.rbBrief.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.rbBrief.Location = new System.Drawing.Point(3, 49);
            this.rbBrief.Name = "rbBrief";
            this.rbBrief.Size = new System.Drawing.Size(217, 20);
            this.rbBrief.TabIndex = 4;
            this.rbBrief.TabStop = false;
            this.rbBrief.Text = "zkrácený (interní) doklad";
            // 
            // rbFull
            // 
            this.rbFull.Checked = true;
            this.rbFull.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.rbFull.Location = new System.Drawing.Point(3, 23);
            this.rbFull.Name = "rbFull";
            this.rbFull.Size = new System.Drawing.Size(217, 20);
            this.rbFull.TabIndex = 3;
            this.rbFull.Text = "plnohodnotný doklad";
            // 
            // btnDel
            // 
            this.btnDel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnDel.Location = new System.Drawing.Point(72, 261);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(54, 30);
            this.btnDel.TabIndex = 2;
            this.btnDel.Text = "DEL";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // lbHlaska
            // 
            this.lbHlaska.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbHlaska.Location = new System.Drawing.Point(5, 239);
            this.lbHlaska.Name = "lbHlaska";
            this.lbHlaska.Size = new System.Drawing.Size(230, 19);
            this.lbHlaska.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnDoklPol
            // 
            this.btnDoklPol.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnDoklPol.Location = new System.Drawing.Point(3, 192);
            this.btnDoklPol.Name = "btnDoklPol";
            this.btnDoklPol.Size = new System.Drawing.Size(234, 30);
            this.btnDoklPol.TabIndex = 2;
            this.btnDoklPol.Text = "Položky dokladu";
            this.btnDoklPol.Click += new System.EventHandler(this.btnDoklPol_Click);
            // 
            // FrmPrintDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.lbHlaska);
            this.Controls.Add(this.lbDatum);
            this.Controls.Add(this.btnDoklPol);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.lbFirma);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lbCisloDokladu);
            this.Controls.Add(this.lbTypDokladu);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.pnlOffline);
            this.Controls.Add(this.pnlOnline);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPrintDetail";
            this.Text = "Položky";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmPrintDetail_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dsSummItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtItems)).EndInit();
            this.pnlOnline.ResumeLayout(false);
            this.pnlOffline.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// InitializeComponent must run first because load writes to the controls. load runs here,
        /// so every request finishes before the form is shown.
        /// </summary>
        public FrmPrintDetail(Configuration conf, phCommSync pc, printItem info) {
            InitializeComponent();
            conf.StopAnimation(this);
            this.conf = conf;
            this.pc = pc;
            this.info = info;
            conf.resizeFonts(this);
            load();
        }

        /// <summary>
        /// nahrání detailu dokladu
        /// </summary>
        internal void load() {
            // Keys become child elements of a REQUEST element through convertToXml; the same
            // pattern is used for every request in this form.
            Dictionary<string, string> ht = new Dictionary<string, string>();
            ht.Add("TASK", "PRINT");
            ht.Add("ACTION", "LIST");
            ht.Add("CISLO", info.cislo);
            ht.Add("ID", info.id.ToString());
            ht.Add("DOKLADTYPE", info.dokladType.ToString());
            ht.Add("DOKLADSUBTYPE", info.dokladSubType.ToString());

            XmlDocument xmlDoc = pc.getResponseXML(pc.convertToXml("REQUEST", ht), true);
            // On a failed request the designer placeholder texts stay and both panels stay hidden.
            if (xmlDoc == null) {
                return;
            }

            xnl = xmlDoc.GetElementsByTagName("PRINT");
            xn = xnl[0];
            this.lbTypDokladu.Text = conf.getHeader(info.dokladType, info.dokladSubType, false).mobilniNazev;
            this.lbCisloDokladu.Text = conf.getValue(xn, "CISLO");
            this.lbFirma.Text = conf.getValue(xn, "FIRMA");
            this.lbDatum.Text = conf.getValue(xn, "DATUM");
            // Used just below to block Delete of an already printed document offline.
            printed = conf.getValueBool(xn, "PRINTED");

            // No printing is set up when offline with typMobilni of -1, or online with printerType
            // of 0. Only Delete follows the configuration, both print panels stay hidden and
            // nothing can be printed.
            if (pc.offline && conf.typMobilni == -1 || (!pc.offline && conf.printerType == 0)) {
                //bez tisku (offline s typMobilni = -1 / online s printerType = 0)
                this.btnDel.Enabled = !(conf.offNoDel);
                this.btnPrint.Enabled = false;
                this.pnlOffline.Visible = this.pnlOnline.Visible = false;
                return;

            } else if (pc.offline) {
                //offline
                this.btnDel.Enabled = !printed && !(conf.offNoDel);

                //zobrazeni offline panelu
                this.pnlOffline.Visible = true;
                // The no-prices option appears for document types 0, 2, 3 and 6, and for type 5
                // only when prevodOceneni is set.
                this.cbNoPrices.Visible = conf.isIN(info.dokladType, "0,2,3,6") || (info.dokladType == 5 && conf.prevodOceneni);
                // The brief option is offered only when typMobilni is 1 and the type is not 18.
                // Otherwise rbFull is forced on, so a hidden rbBrief can never send BRIEF as true.
                if (conf.isIN(info.dokladType, "18") || conf.typMobilni != 1) {
                    this.rbBrief.Visible = false;
                    this.rbFull.Checked = true;
                }else{
                    this.rbBrief.Visible = true;
                }

            } else {
                //online - nelze mazat během online!
                this.btnDel.Enabled = false;
                //volani REPORTS
                int defreportid = conf.getValueInt(xn, "DEFREPORTID");
                // The report list depends only on the document type and subtype, not on the
                // document number or id.
                ht = new Dictionary<string, string>();
                ht.Add("TASK", "PRINT");
                ht.Add("ACTION", "REPORTS");
                ht.Add("DOKLADTYPE", info.dokladType.ToString());
                ht.Add("DOKLADSUBTYPE", info.dokladSubType.ToString());

                xmlDoc = pc.getResponseXML(pc.convertToXml("REQUEST", ht), true);
                // If this fails the online panel stays hidden and cbReports has no selection, so
                // btnPrint returns without sending anything.
                if (xmlDoc == null) {
                    return;
                }

                xnl = xmlDoc.GetElementsByTagName("REPORT");
                cbReports.Items.Clear();
                foreach(XmlNode nNode in xnl) {
                    // Each REPORT node becomes a reportPrinter carrying its id, name and the
                    // printer assigned to it (original and user name).
                    cbReports.Items.Add(new reportPrinter(conf.getValueInt(nNode, "REPORTID"), conf.getValue(nNode, "REPORTNAME"), new myPrinter(conf.getValue(nNode, "REPORTPRINTERORIG"), conf.getValue(nNode, "REPORTPRINTERUSER"))));
                }
                // Preselects the report whose id equals DEFREPORTID; when none matches, nothing is
                // selected. On the first load cbPrinters is still empty at this point, so the
                // printer match done by the change handler finds nothing.
                foreach (reportPrinter pPrinter in cbReports.Items) {
                    if (pPrinter.reportID == defreportid) {
                        cbReports.SelectedItem = pPrinter;
                        break;
                    }
                }

                //volani PRINTERS
                ht = new Dictionary<string, string>();
                ht.Add("TASK", "PRINT");
                ht.Add("ACTION", "PRINTERS");

                xmlDoc = pc.getResponseXML(pc.convertToXml("REQUEST", ht), true);
                if (xmlDoc == null) {
                    return;
                }

                xnl = xmlDoc.GetElementsByTagName("PRINTER");
                cbPrinters.Items.Clear();
                foreach (XmlNode nNode in xnl) {
                    cbPrinters.Items.Add(new myPrinter(conf.getValue(nNode, "ORIGNAME"), conf.getValue(nNode, "USERNAME")));
                }
                // Repeats the printer match now that cbPrinters is filled.
                cbReports_SelectedIndexChanged(null, null);
                //zobrazeni online panelu
                this.pnlOnline.Visible = true;
            }
        }

        private void btnBack_Click(object sender, EventArgs e) {
            // Cancel tells the caller that nothing was deleted.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Opens a dialog with the application version and server, and disposes it once it is
        /// closed.
        /// </summary>
        private void label1_Click(object sender, EventArgs e) {
            FrmDialog fDIalog = new FrmDialog(conf, conf.version, conf.server);
            fDIalog.ShowDialog();
            fDIalog.Dispose();
        }

        private void cbReports_SelectedIndexChanged(object sender, EventArgs e) {
            if (cbReports.SelectedItem == null) {
                return;
            }
            // Reports with an id below 10000 need an explicit printer. For example, report 42
            // shows the printer list and preselects the printer whose origName matches the
            // report's printer, while report 10001 hides the list and no PRINTER key is sent. If
            // no printer matches, the current selection is kept.
            if (((reportPrinter)cbReports.SelectedItem).reportID < 10000) {
                //je to zaloha nebo prodejka
                foreach (myPrinter pPrinter in cbPrinters.Items) {
                    if (((reportPrinter)cbReports.SelectedItem).printer.origName == pPrinter.origName) {
                        //ze sestavy je tiskarna definovana
                        cbPrinters.SelectedItem = pPrinter;
                        break;
                    }
                }
                this.cbPrinters.Visible = true;
                this.lbPrinter.Visible = true;
            } else {
                this.cbPrinters.Visible = false;
                this.lbPrinter.Visible = false;
            }

        }

        private void btnDel_Click(object sender, EventArgs e) {
            // FrmDialog is opened with mode 1, and only a Yes answer deletes anything.
            DialogResult dr = new FrmDialog(conf, "Odstranit doklad?", "Opravdu chcete odstranit doklad?", 1).ShowDialog();
            if (dr == DialogResult.Yes) {
                //info o dokladu pro vraceni zpet do číselné řady
                string[,] sDoklad = pc.oiDoklady.execSQL("SELECT CISLO,IDScRADA FROM D WHERE id=" + info.id);

                //smazani z local DB
                pc.oiDoklady.updSQL("DELETE FROM D WHERE id=" + info.id);
                pc.oiDoklady.updSQL("DELETE FROM Dpol WHERE refag=" + info.id);

                //vraceni do ciselne rady v pripade, ze smazane cislo je posledni pouzite
                try {
                    // Quotes are doubled so the series id can sit inside a SQL string literal.
                    string sRadaId = sDoklad[0, 1].Replace("'", "''");
                    string[,] sScRada = pc.oiDoklady.execSQL("SELECT CISLO FROM scrady WHERE ids='" + sRadaId + "'");
                    // The running number is CISLO without its series prefix. For example, document
                    // 14SVX00001 in series 14SVX gives 00001.
                    string cislo = sDoklad[0, 0].Substring(sDoklad[0, 1].Length); //aktualne v local DB pouzite (k vymazani) cislo

                    // The series counter minus one, padded with zeros to the document number's
                    // width. If the counter is 2, this gives 1 and then 00001. When that equals
                    // the deleted number, the counter is set to it, so the number is issued again.
                    // In any other case the counter is left alone.
                    string novecislo = (int.Parse(sScRada[0, 0]) - 1).ToString();
                    while (novecislo.Length < cislo.Length) {
                        novecislo = "0" + novecislo;
                    }

                    if (novecislo == cislo) {
                        pc.oiDoklady.updSQL("UPDATE scrady set cislo='" + novecislo + "' WHERE IDS='" + sRadaId + "'");
                    }
                } catch {
                    //jakakoliv chyba
                }
            }

            // Abort is returned whether or not the user confirmed the delete.
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }

        private void btnPrint_Click(object sender, EventArgs e) {
            lbHlaska.ForeColor = Color.Black;
            lbHlaska.Text = "Probíhá tisk dokladu";
            // Refresh paints the message before the blocking request starts.
            this.Refresh();

            Dictionary<string, string> ht = new Dictionary<string, string>();
            ht.Add("TASK", "PRINT");
            ht.Add("ACTION", "PRINT");
            if (pc.offline) {
                //offline - doplni se zkraceny doklad a tisk cen
                ht.Add("BRIEF", rbBrief.Checked.ToString());
                ht.Add("NOPRICES", cbNoPrices.Checked.ToString());
            } else {
                //online - musi se st sestava a tiskarna
                if (cbReports.SelectedItem == null || (((reportPrinter)cbReports.SelectedItem).reportID < 10000 && cbPrinters.SelectedItem == null)) {
                    lbHlaska.Text = "";
                    return;
                }
                ht.Add("REPORTID", ((reportPrinter)cbReports.SelectedItem).reportID.ToString());

                if (((reportPrinter)cbReports.SelectedItem).reportID < 10000) //je to zaloha nebo prodejka
                    ht.Add("PRINTER", ((myPrinter)cbPrinters.SelectedItem).origName);
            }
            ht.Add("CISLO", info.cislo);
            ht.Add("ID", info.id.ToString());
            ht.Add("DOKLADTYPE", info.dokladType.ToString());
            ht.Add("DOKLADSUBTYPE", info.dokladSubType.ToString());

            XmlDocument xmlDoc = pc.getResponseXML(pc.convertToXml("REQUEST", ht), true);
            // Reloads right after the request, even when it failed. Online this repeats the
            // REPORTS and PRINTERS requests, rebuilds both lists and resets the selection to the
            // default report.
            load(); //prenahrani detailu ´(zde pro zmeneny doklad PRINTED!)
            if (xmlDoc == null) {
                lbHlaska.ForeColor = Color.Red;
                lbHlaska.Text = "Chyba komunikace!";
                this.Refresh();
                // Blocks the UI thread for numberInterval seconds (3 gives 3000 ms), then clears
                // the message. All outcomes below use the same pattern.
                System.Threading.Thread.Sleep(conf.numberInterval * 1000);
                lbHlaska.Text = "";
                this.Refresh();
                return;
            }

            XmlNodeList xnlPrint = xmlDoc.GetElementsByTagName("RESPONSE");
            // A reply without a RESPONSE element counts as a print error. Otherwise STATE decides
            // between success and failure.
            if(xnlPrint.Count==0){
                lbHlaska.ForeColor = Color.Red;
                lbHlaska.Text = "Chyba při tisku";
                this.Refresh();
                System.Threading.Thread.Sleep(conf.numberInterval * 1000);
                lbHlaska.Text = "";
                this.Refresh();
                return;
            }
            string resp = conf.getValue(xnlPrint[0], "STATE");

            if (resp == "OK") {
                if (pc.offline) {
                    // Offline a successful print reloads a second time, so the PRINTED flag and
                    // the Delete button reflect the new state.
                    load(); //prenahrani detailu (pro zmeneny doklad PRINTED) - jen OFFLINE
                }
                lbHlaska.ForeColor = Color.Green;
                lbHlaska.Text = "Doklad byl vytištěn";
                this.Refresh();
                System.Threading.Thread.Sleep(conf.numberInterval * 1000);
                lbHlaska.Text = "";
                this.Refresh();

            } else {
                lbHlaska.ForeColor = Color.Red;
                lbHlaska.Text = "Chyba tisku";
                this.Refresh();
                System.Threading.Thread.Sleep(conf.numberInterval * 1000);
                lbHlaska.Text = "";
                this.Refresh();
            }

            
        }

        private void FrmPrintDetail_Load(object sender, EventArgs e) {
            // Positions the form at the corner point held by the configuration.
            this.Location = conf.corner;
        }

        private void btnDoklPol_Click(object sender, EventArgs e) {
            // Shows the items of the same document in a modal list and disposes it after it
            // closes.
            FrmList fList = new FrmList(conf, pc, info.dokladType, info.dokladSubType, info.id);
            fList.ShowDialog();
            fList.Dispose();
        }
    }
}
