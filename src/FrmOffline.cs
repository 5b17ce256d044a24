/*
 * Offline synchronization screen: it shows when data were last fully synced and how many documents
 * wait to be sent, and lets the user upload queued documents or run a full data sync. Both actions
 * save pc.offline, clear it so the shared connection object talks to the server, and put the saved
 * value back afterwards. Uploading walks unsent rows of table D, runs solveEET on each, builds a
 * REQUEST dictionary from the document and its item lines, and marks the row Sent=1 on success. A
 * full sync can upload first, hands the work to DataStore, then reconciles number series and
 * purges sent documents.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace WelviVio
{
    public class FrmOffline : Form
    {
        /// <summary>
        /// Shared configuration; also supplies fonts, the form position and the parsing and
        /// serialization helpers used here.
        /// </summary>
        private Configuration conf;
        /// <summary>
        /// Connection object holding both local databases (oiDoklady, oiStatic) and the offline
        /// flag this form toggles.
        /// </summary>
        private phCommSync pc;        
        /// <summary>
        /// Created in the constructor with this form passed in; set to null when the form is left
        /// while online.
        /// </summary>
        private DataStore ds;
        private System.ComponentModel.IContainer components;

        private Button btnBack;
        private LinkLabel label1;
        private Label label9;

        private Button btnCommSendSlips;
        /// <summary>
        /// These progress controls are internal, so other code in the assembly can reach them
        /// directly.
        /// </summary>
        internal Label lbCommPosition;
        internal Label lbCommOperation;
        internal ProgressBar pbCommOperation;
        private Label lbCommQueue;
        private Label label33;
        private Button btnCommUpdateAll;
        private Label lbCommLastFull;
        private Label label26;

        internal Label lbPokus;

        /// <summary>
        /// Windows CE call that resets the idle timer so the device does not suspend during long
        /// work; only keepAlive invokes it.
        /// </summary>
        [DllImport("coredll", EntryPoint = "SystemIdleTimerReset")]
        private static extern void SystemIdleTimerReset();
        //------------------------------------------------------------------
        // GUI                                
        //------------------------------------------------------------------
        public FrmOffline(Configuration conf, phCommSync pc)
        {
            InitializeComponent();
            // Runs after InitializeComponent because it is given the fully built form.
            conf.StopAnimation(this);    //Ukonci pripadnou animaci                      

            this.pc = pc;
            this.conf = conf;
            ds = new DataStore(conf, pc, this);

            // Queries both databases, so pc connections must already be usable when the form is
            // constructed.
            updateLast();

            conf.resizeFonts(this);

        }
        //------------------------------------------------------------------
        // GUI                                
        //------------------------------------------------------------------
        internal void keepAlive()
        {
            // Desktop NT systems have no coredll, so on them the method returns at once, without
            // even pumping messages.
            if (Environment.OSVersion.ToString().Contains("NT"))
                return;

            Application.DoEvents();
            SystemIdleTimerReset();
        }

        //------------------------------------------------------------------
        // GUI         
        //------------------------------------------------------------------
        internal void setSyncState(int numAgend, int actualAgend, String message)
        {
            // Position is capped at the total: numAgend 5 with actualAgend 7 shows "5/5", with 3
            // shows "3/5". Refresh repaints immediately because the caller blocks the UI thread.
            lbCommPosition.Text = (((numAgend>=actualAgend)?actualAgend:numAgend)) + "/"+(numAgend);
            lbCommOperation.Text = message;
            
            lbCommPosition.Refresh();
            lbCommOperation.Refresh();
        }

        //------------------------------------------------------------------
        // GUI         
        //------------------------------------------------------------------
        internal void setSyncState(int numTotal, int actualTotal, int numAgend, int actualAgend, String message)
        {
            // Maximum is set before Value because ProgressBar throws when Value exceeds Maximum,
            // so actualTotal must stay within numTotal.
            pbCommOperation.Maximum = numTotal;
            pbCommOperation.Value = actualTotal;
            lbCommPosition.Text = (((numAgend>=actualAgend)?actualAgend:numAgend) ) + "/" + (numAgend);
            lbCommOperation.Text = message;
            lbCommPosition.Refresh();
            lbCommOperation.Refresh();

            
        }

        /// <summary>
        /// Sets only the bar maximum; incSyncState then adds one per step and must not pass this
        /// maximum.
        /// </summary>
        internal void setSyncState(int numTotal)
        {
            pbCommOperation.Maximum = numTotal;
            lbCommOperation.Refresh();
        }

        internal void incSyncState()
        {
            pbCommOperation.Value += 1;
            lbCommOperation.Refresh();
        }

        //------------------------------------------------------------------
        // GUI         
        //------------------------------------------------------------------
        private void btnCommUpdateAll_Click(object sender, EventArgs e)
        {
            // Uploads queued documents first only when the configuration asks for it and the send
            // button is enabled, i.e. updateLast found unsent rows.
            if (conf.syncSend && btnCommSendSlips.Enabled)
            {
                //Odeslani pred synchronizaci
                this.btnCommSendSlips_Click(null, null);
            }

            setSyncState(1, 0, 1,0 ,"Načítám nastavení ze serveru...");
            // The sync talks to the server, so offline answering is off while it runs.
            Boolean offl = pc.offline;
            pc.offline = false;
            bool synced = ds.performFullSync();
            pc.offline = offl;
            if (synced)
            {
                setSyncState(0, 0, "Generuji indexy...");
                try
                {
                    // Reconnects the static database after the sync; any error here is swallowed
                    // so processing continues.
                    pc.oiStatic.disconnect();
                    pc.oiStatic.connect();                    
                }
                catch { }

                setSyncState(0, 0, "Zpracovávám aktuální data...");
                //Smazat nepotrebne predane doklady
                List<String> syncedDDID = new List<String>();
                List<Int32> sCRdb = new List<Int32>();
                List<Int32> sCRce = new List<Int32>();
                String[,] res;
                Int32 i;                

                // Series ids used by documents still waiting to be sent; their series rows in the
                // documents database must not be overwritten.
                res = pc.oiDoklady.execSQL("SELECT DISTINCT idsCrada from d where sent=0");
                for (i = 0; i < res.GetLength(0); i++)
                {
                    syncedDDID.Add(res[i, 0]);
                }

                // Every series id in the documents database; ids still in this list after the loop
                // below exist only there and are deleted.
                res = pc.oiDoklady.execSQL("SELECT id from scrady"); //IDs iterator na serveru                            
                for (i = 0; i < res.GetLength(0); i++)
                {
                     sCRdb.Add(Int32.Parse( res[i, 0]));
                }

                // For each static row whose ids value no unsent document uses, the
                // documents-database row is replaced by the static copy. E.g. static ids 1 and 2,
                // documents ids 1, 2, 3, and only row 2 in use: row 1 is replaced, row 2 kept, row
                // 3 deleted.
                res = pc.oiStatic.execSQL("SELECT id,ids from scrady"); //IDs iterator lokalne                            
                for (i = 0; i < res.GetLength(0); i++)
                {
                    Int32 rid=Int32.Parse( res[i, 0]);
                    
                    if (!syncedDDID.Contains(res[i, 1]))
                    {
                        pc.oiDoklady.updSQL("DELETE FROM sCrady where id=" + rid );
                        pc.rawInsert(pc.oiDoklady, "sCrady", pc.oiStatic.execSQL("select * from scrady where id=" + rid), false);
                    }
                    {
                        // This block is unconditional, so every id present in the static database
                        // is kept off the deletion list.
                        if (sCRdb.Contains(rid))
                            sCRdb.Remove(rid);
                    }
                }

                foreach (Int32 dsID in sCRdb) //Smazat vse, co je uz na serveru
                {
                    pc.oiDoklady.updSQL("DELETE FROM sCrady where id=" + dsID);
                }

                // Sent documents are purged first, then item lines whose refag no longer matches a
                // remaining document id.
                pc.oiDoklady.updSQL("DELETE from D where sent=1");
                pc.oiDoklady.updSQL("DELETE from Dpol where refag not in (select id from d)");
                

                // Resets progress and rereads the last-sync time and queue count.
                pbCommOperation.Value = 0;
                lbCommPosition.Text = "";
                updateLast();
            }
            else
            {
                // Failure path: shows the dialog, clears progress and returns without the
                // reconciliation above.
                FrmDialog fd = new FrmDialog(conf, "Chyba", "Synchronizace se nezdařila, zkontrolujte prosím funkčnost připojení k serveru a jeho správné nastavení.", 12);
                fd.ShowDialog(); fd.Dispose();                
                setSyncState(0, 0, 0,0, "");                
                return;
            }

            setSyncState(0, 0, 0,0,"");
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // When online, both connections are closed and DataStore released before closing; in
            // offline mode the connections stay open.
            if (!pc.offline)
            {
                pc.oiDoklady.disconnect();
                pc.oiStatic.disconnect();                
                ds = null;
                GC.Collect();
            }
            
            
            // Setting DialogResult closes the form when it is shown modally.
            DialogResult = DialogResult.OK;            
        }

        private void updateLast()
        {
            // Formats lastFull from the configuration table as date and time text; no row means no
            // full sync has been recorded.
            String[,] res = pc.oiStatic.execSQL("select convert (nvarchar(32),lastFull,104)+ ' '+convert (nvarchar(32),lastFull,108) from skonfig");
            if (res.GetLength(0) > 0)
            {
                lbCommLastFull.Text = res[0, 0];
            }
            else
            {
                lbCommLastFull.Text = "nebylo synchronizováno";
            }
            res = pc.oiDoklady.execSQL("select count(id) from D where sent=0");
            // The count query yields one row; the send button is enabled only when the count is
            // not "0", which also gates the pre-sync upload.
            lbCommQueue.Text = res[0, 0];
            btnCommSendSlips.Enabled = (res[0, 0] != "0");


            setSyncState(0, 0, 0, 0, "");
        }

        internal void setPokus(Int32 p)
        {
            // Shows attempt p as e.g. "2. pokus"; zero or negative clears it. Refresh and DoEvents
            // let it paint while a blocking retry loop runs.
            if (p > 0)
                lbPokus.Text = p + ". pokus";
            else
                lbPokus.Text = "";

            this.Refresh();
            Application.DoEvents();

        }
        //------------------------------------------------------------------
        //    
        //------------------------------------------------------------------
        bool sendSlip(String id)
        {
            // Reads one document by id; the indexes below follow this SELECT's column order, so
            // moving a column shifts them. An id with no row makes doc[0, ...] throw.
            String[,] doc = pc.oiDoklady.execSQL("SELECT ID, TypDokladu, TypDanoveho, cislo, idsCrada, datum, datDo, refAD, refADdod, refZAK, text, relForUh, RefStr, RefCin, poznamka, poznamkaInt, targetStock, srcStock, ciziMena, ratio, usetext, RefUcet, CisloObj, Rounding, DokladID, PriceVAT, printed, BKP, FIK, PKP from D where id= " + id);
            Dictionary<String, String> spec = new Dictionary<String, String>();
            // TASK marks the request as an upload; each later key carries one document field.
            spec.Add("TASK", "UPLOAD");

            spec.Add("XMLID", doc[0, 0]); //ID            
            spec.Add("TYPDOKLADU", doc[0, 1]); //TypDokladu
            spec.Add("DDTYPE", doc[0, 2]); //TypDanoveho
            // The placeholder number "neuvedeno" is sent as an empty string.
            if (doc[0, 3] == "neuvedeno") doc[0, 3] = "";
            spec.Add("CISLO", doc[0, 3]); //cislo
            spec.Add("IDSRADA", doc[0, 4]); //idsCrada                        
            spec.Add("DATUM", doc[0, 5]); //datum
            spec.Add("DATDO", doc[0, 6]); //datDo
            spec.Add("ADID", doc[0, 7]); //refAD
            spec.Add("ADDODACIID", doc[0, 8]); //refADdod            
            spec.Add("ZAKID", doc[0, 9]); //refZAK
            spec.Add("TEXT", doc[0, 10]); //text
            spec.Add("PAYMETHOD", doc[0, 11]); //relForUh
            spec.Add("CENTRE", doc[0, 12]); //RefStr
            spec.Add("ACTIVITY", doc[0, 13]); //RefCin
            spec.Add("POZNAMKA", doc[0, 14]); //poznamka
            
            // When the printed flag parses true, a note is appended to the internal remark.
            Boolean printd=conf.parseBool(doc[0, 26]);
            spec.Add("POZNAMKAINT", doc[0, 15]+(printd?" (Vytištěno)":"")); //poznamkaInt
            spec.Add("TARGETSTORE", doc[0, 16]); //targetStock
            spec.Add("SRCSTORE", doc[0, 17]); //srcStock
            
            spec.Add("FOREIGN", doc[0, 18]); //ciziMena
            spec.Add("RATIO", doc[0, 19]); //ratio
            spec.Add("USETEXT", doc[0, 20]); //usetext
            spec.Add("UCET", doc[0, 21]); //RefUcet
            spec.Add("NUMORDER", doc[0, 22]); //CisloObj
            spec.Add("ROUNDING", doc[0, 23]); //Rounding
            spec.Add("DOKLADID", doc[0, 24]); //DokladID

            spec.Add("PRICEVAT", doc[0, 25]); //PriceVAT
            spec.Add("BKP", doc[0,27]); //BKP
            spec.Add("FIK", doc[0,28]); //FIK
            spec.Add("PKP", doc[0,29]); //PKP
            


            // Item lines of the document; each row is normalized in place before serialization.
            String[,] pol = pc.oiDoklady.execSQL("SELECT RefSKz, Mnozstvi, PriceMJ, Discount, Sdph, RelSzDPH, Vcislo, Expirace, SText, BalniID, Pozn from Dpol where refag=" + id);
            for (int i = 0; i < pol.GetLength(0); i++)
            {                
                // A line linked to a stock record (RefSKz neither empty nor "-1") drops its free
                // text.
                if (pol[i, 0] != "" && pol[i, 0] != "-1") //Pokud je vyplnen referencni index skladove zasoby -> SText je 0
                {
                    pol[i, 8] = "";
                }

                // Expiry becomes yyyy-MM-dd unless it contains ".99". E.g. "5. 3. 2024 0:00:00"
                // has over two space-separated parts, so ". " becomes "." giving "5.3.2024
                // 0:00:00"; ".20" becomes "." giving "5.3.24 0:00:00", which ParseExact reads as
                // 2024-03-05. Text not matching the format makes ParseExact throw.
                if (pol[i, 7] != "" && !pol[i, 7].Contains(".99"))
                {
                    if (pol[i,7].Split(' ').Length>2) //"." returns medium date time with ". "
                        pol[i, 7] = pol[i, 7].Replace(". ", ".");
                    if (pol[i, 7].Contains(".20"))
                        pol[i, 7] = pol[i, 7].Replace(".20", ".");
                    if (pol[i, 7].Contains(".9999"))
                        pol[i, 7] = pol[i, 7].Replace(".99", ".");
                    DateTime parsed = DateTime.ParseExact(pol[i, 7], "d.M.yy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    pol[i, 7] = parsed.ToString("yyyy-MM-dd");                    
                }
                // Expiry is cleared when the line has no Vcislo value.
                if (pol[i, 6] == "") pol[i, 7] = "";
                // Sdph becomes "0" for "false" or "0" in any case, and "1" for anything else.
                if (pol[i, 4].ToLower() == "false" || pol[i,4].ToLower() == "0" )
                    pol[i, 4] = "0";
                else
                    pol[i, 4] = "1";
            }
            spec.Add("ITEMS", conf.Arr2Seq2D_CE_safe(pol));
            // Items are serialized into one ITEMS value, and the whole dictionary is wrapped in a
            // REQUEST element and sent through pc.
            XmlDocument retval = pc.getResponseXMLlong(pc.convertToXml("REQUEST", spec),true);

            // A missing response or an "ERR" number returns false and leaves Sent=0, so the
            // document stays queued for the next run.
            if (retval == null)
                return false;

            String s=pc.getNumber(retval);
            if (s == "ERR")
                return false;

            pc.oiDoklady.updSQL("UPDATE D SET Sent=1 WHERE id=" + id);



            return true;
        }
        private void btnCommSendSlips_Click(object sender, EventArgs e)
        {
            // The offline flag is cleared for the upload and restored at the end.
            Boolean offl=pc.offline;
            pc.offline=false;
            setSyncState(1, 0, 1,0,"Načítám nastavení ze serveru...");
            // loadConf also serves as the connectivity check; on failure progress is cleared and
            // the offline flag restored before returning.
            if (!conf.loadConf(pc, false))
            {
                FrmDialog fd = new FrmDialog(conf, "Není připojení k serveru", "Nelze provést synchronizaci, protože není k dispozici připojení k serveru", 12);
                fd.ShowDialog(); fd.Dispose();
                setSyncState(0, 0, 0,0, "");
                pc.offline = offl;
                return;
            }

            // Unsent documents in Cislo order; their count is the position total.
            String[,] res = pc.oiDoklady.execSQL("SELECT ID, Cislo FROM D where sent=0 ORDER BY Cislo");
            int num = res.GetLength(0);
            int errCount = 0;
            setSyncState(1, 0, num, 0, "Odesílám doklady ...");
            for (int i = 0; i < num; i++)
            {
                
                // solveEET runs before the upload; if it fails, the document counts as an error
                // and is not uploaded in this pass.
                if (!pc.solveEET(conf.parseInt(res[i, 0]), true)) { errCount++; continue; }
                
                if (res[i, 1] != "neuvedeno")
                    setSyncState(num, i, num, i, "Odesílám doklad, č. " + res[i, 1]);
                else
                    setSyncState(num, i, num, i, "Odesílám " + (i + 1) + ". doklad");

                // Failures do not stop the loop; remaining documents are still tried, and errors
                // are reported once afterwards.
                if (!sendSlip(res[i, 0]))
                    errCount++;
            }

            if (errCount == 0)
            {
                
                setSyncState(0, 0,0,0, "Doklady odeslány...");                
                
            }
            else
            {
                FrmDialog fd = new FrmDialog(conf, "Chyba při odesílání", "Některé doklady se nepodařilo odeslat, zkontrolujte číselné řady, práva uživatelů apod.", 12);
                fd.ShowDialog(); fd.Dispose();

                
                
            }
            // Restores the offline flag, then refreshes the queue count and the send button state.
            pc.offline = offl;
            updateLast();
        }

        private void FrmOffline_Load(object sender, EventArgs e)
        {
            // Places the form at the position kept in the configuration.
            this.Location = conf.corner;           
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout for a 240 by 320 borderless, maximized screen; the handlers above are
        /// wired up here.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBack = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.label9 = new System.Windows.Forms.Label();
            this.btnCommSendSlips = new System.Windows.Forms.Button();
            this.lbCommPosition = new System.Windows.Forms.Label();
            this.lbCommOperation = new System.Windows.Forms.Label();
            this.pbCommOperation = new System.Windows.Forms.ProgressBar();
            this.lbCommQueue = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.btnCommUpdateAll = new System.Windows.Forms.Button();
            this.lbCommLastFull = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.lbPokus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 14;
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
            this.label1.TabIndex = 0;
            this.label1.Text = "plusMobile - RalleZa s.r.o. (c) 2007-2017";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Black;
            this.label9.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(0, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(210, 20);
            this.label9.Text = "Offline - synchronizace";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnCommSendSlips
            // 
            this.btnCommSendSlips.BackColor = System.Drawing.Color.LightGreen;
            this.btnCommSendSlips.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnCommSendSlips.Location = new System.Drawing.Point(3, 156);
            this.btnCommSendSlips.Name = "btnCommSendSlips";
            this.btnCommSendSlips.Size = new System.Drawing.Size(232, 25);
            this.btnCommSendSlips.TabIndex = 40;
            this.btnCommSendSlips.Text = "Odeslat doklady";
            this.btnCommSendSlips.Click += new System.EventHandler(this.btnCommSendSlips_Click);
            // 
            // lbCommPosition
            // 
            this.lbCommPosition.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbCommPosition.Location = new System.Drawing.Point(110, 236);
            this.lbCommPosition.Name = "lbCommPosition";
            this.lbCommPosition.Size = new System.Drawing.Size(126, 15);
            this.lbCommPosition.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbCommOperation
            // 
            this.lbCommOperation.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbCommOperation.Location = new System.Drawing.Point(65, 196);
            this.lbCommOperation.Name = "lbCommOperation";
            this.lbCommOperation.Size = new System.Drawing.Size(171, 15);
            this.lbCommOperation.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pbCommOperation
            // 
            this.pbCommOperation.Location = new System.Drawing.Point(3, 213);
            this.pbCommOperation.Name = "pbCommOperation";
            this.pbCommOperation.Size = new System.Drawing.Size(234, 20);
            // 
            // lbCommQueue
            // 
            this.lbCommQueue.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbCommQueue.Location = new System.Drawing.Point(145, 132);
            this.lbCommQueue.Name = "lbCommQueue";
            this.lbCommQueue.Size = new System.Drawing.Size(90, 18);
            this.lbCommQueue.Text = "-";
            this.lbCommQueue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label33
            // 
            this.label33.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label33.Location = new System.Drawing.Point(3, 133);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(172, 20);
            this.label33.Text = "Počet dokladů k odeslání:";
            // 
            // btnCommUpdateAll
            // 
            this.btnCommUpdateAll.BackColor = System.Drawing.Color.LightCoral;
            this.btnCommUpdateAll.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnCommUpdateAll.Location = new System.Drawing.Point(3, 78);
            this.btnCommUpdateAll.Name = "btnCommUpdateAll";
            this.btnCommUpdateAll.Size = new System.Drawing.Size(232, 25);
            this.btnCommUpdateAll.TabIndex = 9;
            this.btnCommUpdateAll.Text = "Kompletní synchronizace dat";
            this.btnCommUpdateAll.Click += new System.EventHandler(this.btnCommUpdateAll_Click);
            // 
            // lbCommLastFull
            // 
            this.lbCommLastFull.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbCommLastFull.Location = new System.Drawing.Point(2, 51);
            this.lbCommLastFull.Name = "lbCommLastFull";
            this.lbCommLastFull.Size = new System.Drawing.Size(172, 15);
            this.lbCommLastFull.Text = "-";
            // 
            // label26
            // 
            this.label26.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.label26.Location = new System.Drawing.Point(3, 28);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(233, 15);
            this.label26.Text = "Poslední aktualizace dat:";
            // 
            // lbPokus
            // 
            this.lbPokus.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbPokus.Location = new System.Drawing.Point(4, 236);
            this.lbPokus.Name = "lbPokus";
            this.lbPokus.Size = new System.Drawing.Size(100, 15);
            this.lbPokus.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FrmOffline
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.lbPokus);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.lbCommPosition);
            this.Controls.Add(this.btnCommSendSlips);
            this.Controls.Add(this.lbCommOperation);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pbCommOperation);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lbCommQueue);
            this.Controls.Add(this.btnCommUpdateAll);
            this.Controls.Add(this.lbCommLastFull);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmOffline";
            this.Text = "Tiskové úlohy";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmOffline_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
