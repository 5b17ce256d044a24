/*
 * Main menu and start-up of the terminal. The constructor loads the saved Configuration and
 * derives the screen scale. After the first paint, start picks a server, builds the shared
 * phCommSync and tries goOnline. Depending on the settings and the user's answers, it falls back
 * to goOffline or the password-protected settings. showState rebuilds the whole menu after every
 * job, because the loaded settings decide which entries appear. Its onlineOnly list holds the
 * buttons that are disabled while offline or before pc exists. The current mode is stored in
 * conf.lastOffline and saved, so the next start can begin in the same mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace WelviVio
{
    /// <summary>
    /// Main menu. Loads the saved settings, chooses the server, goes online or offline and opens
    /// every job of this version.
    /// </summary>
    public class FrmMain : Form
    {
        private Configuration conf;
        private phCommSync pc;
        private System.ComponentModel.IContainer components = null;
        private Panel pnlTop;
        private Label lbCaption;
        private Label lbUser;
        private Label lbSklad;
        private Panel pnlMenu;
        private LinkLabel llAbout;
        /// <summary>
        /// Refilled on every showState; it holds each entry built with needsServer, whether visible
        /// or not.
        /// </summary>
        private List<Button> onlineOnly = new List<Button>();
        /// <summary>
        /// The y position for the next visible menu button. It starts at 3 and grows by 27 per
        /// visible entry.
        /// </summary>
        private int menuY;

        public FrmMain()
        {
            conf = loadSavedConf();
            conf.parent = this;
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            // The screens are designed for 240x320; a larger screen scales them.
            conf.ratio = new SizeF(screen.Width / 240f, screen.Height / 320f);
            conf.corner = Point.Empty;
            conf.isSpecResolution = false;
            conf.alterScale = false;
            // Any platform other than Windows CE counts as running on a PC.
            conf.runOnPC = Environment.OSVersion.Platform != PlatformID.WinCE;
            conf.fontRatio = conf.ratio.Height;

            InitializeComponent();
            conf.StopAnimation(this);
            conf.AddBattery(pnlTop);
            conf.resizeFonts(this);
        }

        /// <summary>
        /// Reads what Configuration.saveConf wrote: phm_conf.xml in the working folder, else the
        /// .conf file beside the exe; the defaults where neither can be read.
        /// </summary>
        internal static Configuration loadSavedConf()
        {
            string exeConf = Assembly.GetExecutingAssembly().GetName().CodeBase.Replace(".exe", ".conf").Replace(".EXE", ".conf").Replace("file://", "").Replace("/", "\\");
            XmlSerializer ser = new XmlSerializer(typeof(Configuration));
            // The working-folder file wins. Any failure to open or deserialize a candidate,
            // including a missing file, moves on to the next one.
            foreach (string path in new string[] { "phm_conf.xml", exeConf })
            {
                try
                {
                    using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        return (Configuration)ser.Deserialize(fs);
                    }
                }
                catch
                {
                }
            }
            return new Configuration();
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            Location = conf.corner;
            showState();
            // The menu shows first; the start-up's dialogs come over it.
            BeginInvoke(new MethodInvoker(start));
        }

        /// <summary>
        /// Chooses the server, then goes online, or offline where the server can't be reached and
        /// offline work is allowed.
        /// </summary>
        private void start()
        {
            // Server 1 unless a second or third server is configured and chosen. A No in the first
            // dialog keeps server 1. Otherwise the choice is 2 if the second server is enabled,
            // else 3. When both 2 and 3 are enabled, a second dialog picks between them, with No
            // keeping 2.
            int server = 1;
            if (conf.useSecondServer || conf.useThirdServer)
            {
                FrmDialog fd = new FrmDialog(conf, "Volba serveru", "Vyberte server, ke kterému se má terminál připojit.", 5);
                DialogResult dr = fd.ShowDialog();
                fd.Dispose();
                server = dr == DialogResult.No ? 1 : (conf.useSecondServer ? 2 : 3);
                if (server == 2 && conf.useThirdServer)
                {
                    fd = new FrmDialog(conf, "Alternativní server", "Hlavní: " + conf.serverName2 + ", alternativní: " + conf.serverName3, 5);
                    server = fd.ShowDialog() == DialogResult.No ? 2 : 3;
                    fd.Dispose();
                }
            }
            // A new connection object for the chosen server. A restart after saved settings
            // replaces it.
            pc = new phCommSync(conf, server);

            // Online is tried only when online work is enabled and the last run did not end
            // offline with offline work allowed. Otherwise the code goes straight to the offline
            // branch.
            if (conf.enableOnline && !(conf.lastOffline && conf.enableOffline) && goOnline())
            {
                showState();
                return;
            }
            // Reaching this point with the same condition true means goOnline failed.
            if (conf.enableOnline && !(conf.lastOffline && conf.enableOffline))
            {
                FrmDialog fd = new FrmDialog(conf, "Není připojení k serveru", "Server " + conf.server + " neodpovídá." + (conf.enableOffline ? " Pracovat offline?" : " Zkontrolujte nastavení."), conf.enableOffline ? 11 : 12);
                DialogResult dr = fd.ShowDialog();
                fd.Dispose();
                // If offline work is not allowed, or the user refuses it, the settings open.
                // Cancelled settings leave the menu in its current state with no connection mode
                // chosen.
                if (!conf.enableOffline || dr != DialogResult.Yes)
                {
                    // Saved settings start again with their address.
                    if (openSettings())
                        start();
                    else
                        showState();
                    return;
                }
            }
            // Also reached when online work is disabled or the last run ended offline. Without
            // offline permission, nothing connects and only the menu is refreshed.
            if (conf.enableOffline)
            {
                goOffline();
            }
            showState();
        }

        private bool goOnline()
        {
            pc.offline = false;
            // The update check and then the configuration download must both succeed. lastOffline
            // is left unchanged on failure, so the caller decides the mode.
            if (!conf.performUpdate(pc, false, false))
            {
                return false;
            }
            if (!conf.loadConf(pc, false))
            {
                return false;
            }
            conf.lastOffline = false;
            // Login is forced only when the settings require it and nobody is signed in yet.
            if (conf.kontrolaPrihlaseni && conf.selectedUser == "")
            {
                login();
            }
            return true;
        }

        private void goOffline()
        {
            // Set before the local data are opened. If opening throws, the dialog explains it and
            // the terminal stays marked offline.
            pc.offline = true;
            try
            {
                new DataStore(conf, pc, null);
                conf.loadConf(pc, true);
            }
            catch (Exception ex)
            {
                FrmDialog fd = new FrmDialog(conf, "Offline data", "Místní databáze nejsou k dispozici, proveďte synchronizaci. " + ex.Message, 12);
                fd.ShowDialog();
                fd.Dispose();
            }
        }

        /// <summary>
        /// Switches between online and offline work; the next start begins in the same mode.
        /// </summary>
        private void switchMode()
        {
            // From online it goes offline. From offline it tries to reconnect.
            if (!pc.offline)
            {
                goOffline();
            }
            else if (!goOnline())
            {
                FrmDialog fd = new FrmDialog(conf, "Není připojení k serveru", "Server " + conf.server + " neodpovídá.", 12);
                fd.ShowDialog();
                fd.Dispose();
                // goOnline cleared the offline flag before failing, so it is restored here.
                pc.offline = true;
            }
            // Saved immediately, so the next start resumes in this mode.
            conf.lastOffline = pc.offline;
            conf.saveConf();
            showState();
        }

        private void showState()
        {
            // pc is null until start has run, so the state reads as online until then.
            lbUser.Text = (pc != null && pc.offline ? "OFFLINE  " : "") + (conf.selectedUser == "" ? "nepřihlášen" : conf.selectedUser);
            lbSklad.Text = conf.selectedSklad;
            // The settings just loaded decide which jobs the menu offers.
            pnlMenu.Controls.Clear();
            onlineOnly.Clear();
            menuY = 3;
            addMenu();
            foreach (Button b in onlineOnly)
            {
                // Buttons that need the server stay disabled before start and whenever the
                // terminal works offline.
                b.Enabled = pc != null && !pc.offline;
            }
        }

        private void login()
        {
            FrmLogin frm = new FrmLogin(conf, pc);
            // The configuration is reloaded only after a successful login, because user-specific
            // settings may differ.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                conf.loadConf(pc, false);
            }
            frm.Dispose();
            showState();
        }

        private bool openSettings()
        {
            if (!askPassword())
            {
                return false;
            }
            FrmSettings frm = new FrmSettings(conf, pc);
            bool saved = frm.ShowDialog() == DialogResult.OK;
            frm.Dispose();
            return saved;
        }

        /// <summary>
        /// The system settings open only with conf.password.
        /// </summary>
        private bool askPassword()
        {
            // The password dialog is built in code. Enter presses OK through AcceptButton and
            // Escape presses Storno through CancelButton.
            Form frm = new Form();
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.ClientSize = new Size(240, 90);
            frm.StartPosition = FormStartPosition.CenterScreen;
            Label lb = new Label();
            lb.Text = "Heslo k nastavení:";
            lb.Bounds = new Rectangle(5, 5, 230, 20);
            TextBox tb = new TextBox();
            tb.PasswordChar = '*';
            tb.Bounds = new Rectangle(5, 28, 230, 24);
            Button ok = new Button();
            ok.Text = "OK";
            ok.Bounds = new Rectangle(5, 58, 110, 27);
            ok.DialogResult = DialogResult.OK;
            Button storno = new Button();
            storno.Text = "Storno";
            storno.Bounds = new Rectangle(125, 58, 110, 27);
            storno.DialogResult = DialogResult.Cancel;
            frm.Controls.AddRange(new Control[] { lb, tb, ok, storno });
            frm.AcceptButton = ok;
            frm.CancelButton = storno;
            // Both an OK and an exact text match are required. Cancelling, or a wrong password,
            // returns false.
            bool result = frm.ShowDialog() == DialogResult.OK && tb.Text == conf.password;
            frm.Dispose();
            return result;
        }

        private void show(Form frm)
        {
            frm.ShowDialog();
            frm.Dispose();
            // Refreshed after every job, because the job may have changed the user, the warehouse
            // or the settings.
            showState();
        }

        private void slip(int type)
        {
            FrmSlipHeader frm = new FrmSlipHeader(conf, pc, type);
            DialogResult dr = frm.ShowDialog();
            frm.Dispose();
            // The document check and the multi-document check switch to each other with Retry.
            while (type == 9 && dr == DialogResult.Retry)
            {
                FrmKontrola fk = new FrmKontrola(conf, pc);
                dr = fk.ShowDialog();
                fk.Dispose();
                if (dr != DialogResult.Retry)
                {
                    break;
                }
                frm = new FrmSlipHeader(conf, pc, type);
                dr = frm.ShowDialog();
                frm.Dispose();
            }
            showState();
        }

        private Button addItem(string text, bool visible, bool needsServer, EventHandler click)
        {
            // Hidden entries are still created and can join onlineOnly, but they do not take a
            // place in the panel. menuY advances only for visible ones, so no gap is left.
            Button b = new Button();
            b.BackColor = Color.LightGray;
            // The menu is built after the form was scaled, so each entry scales itself.
            b.Font = new Font("Tahoma", 10F * conf.fontRatio, FontStyle.Bold);
            // For example, the first three visible entries sit at y 3, 30 and 57 before scaling by
            // conf.ratio.
            b.Bounds = new Rectangle(5, menuY, 212, 24);
            b.Scale(conf.ratio);
            b.Text = text;
            b.Click += click;
            b.Visible = visible;
            if (visible)
            {
                menuY += 27;
                pnlMenu.Controls.Add(b);
            }
            if (needsServer)
            {
                onlineOnly.Add(b);
            }
            return b;
        }

        private void addMenu()
        {
            // Order of creation is the order on screen. Entries whose visibility flag is false are
            // skipped, and the rest close up.
            addItem(conf.names[0], true, false, delegate { slip(0); });
            addItem(conf.names[1], true, false, delegate { slip(1); });
            addItem(conf.names[2], true, false, delegate { slip(2); });
            addItem(conf.names[4], true, false, delegate { slip(4); });
            addItem(conf.names[5], true, false, delegate { slip(5); });
            addItem(conf.names[11], true, true, delegate { slip(11); });
            addItem(conf.names[9], true, true, delegate { slip(9); });
            addItem(conf.names[10], true, true, delegate { show(new FrmInvHeader(conf, pc)); });
            addItem(conf.names[14], true, false, delegate { slip(14); });
            addItem(conf.names[18], true, false, delegate { slip(18); });
            addItem(conf.names[20], true, true, delegate { slip(20); });
            addItem("Objednávky", true, true, delegate { show(new FrmOrders(conf, pc)); });
            addItem("Balení", conf.useBaliky, true, delegate { show(new FrmBals(conf, pc)); });
            addItem("Roznos", conf.roznos, true, delegate { show(new FrmRoznos(conf, pc, false)); });
            addItem("Roznos virtuální", conf.roznos && conf.useVirt, true, delegate { show(new FrmRoznos(conf, pc, true)); });
            addItem(conf.names[-1], true, false, delegate { show(new FrmPriceChecker(conf, pc, -1, "", 0, "", false, -1, -1)); });
            addItem("Tisk a souhrny", conf.enableOffline, false, delegate { show(new FrmListOffline(conf, pc)); });
            addItem("Synchronizace", conf.enableOffline, false, delegate { show(new FrmOffline(conf, pc)); });
            // The label reflects the current mode. The entry appears only with offline work
            // enabled and after start has created pc.
            addItem(pc != null && pc.offline ? "Pracovat online" : "Pracovat offline", conf.enableOffline && pc != null, false, delegate { switchMode(); });
            // Clears the user before opening the login, so a cancelled login leaves nobody signed
            // in.
            addItem(conf.fastLogout ? "Odhlásit" : "Přihlášení", true, true, delegate { conf.selectedUser = ""; login(); });
            addItem("Uživatelské nastavení", true, false, delegate { show(new FrmUserSett(conf, pc, conf.canUserUpdate)); });
            addItem("Systémové nastavení", true, false, delegate { openSettings(); showState(); });
            // Stores the current mode and saves all settings before closing, so the next start can
            // resume offline.
            addItem("Konec", true, false, delegate { conf.lastOffline = pc != null && pc.offline; conf.saveConf(); Close(); });
        }

        private void llAbout_Click(object sender, EventArgs e)
        {
            FrmDialog frm = new FrmDialog(conf, conf.version, conf.server);
            frm.ShowDialog();
            frm.Dispose();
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
            this.pnlTop = new Panel();
            this.lbCaption = new Label();
            this.lbUser = new Label();
            this.lbSklad = new Label();
            this.pnlMenu = new Panel();
            this.llAbout = new LinkLabel();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = Color.Black;
            this.pnlTop.Location = new Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(240, 56);
            this.pnlTop.Controls.Add(this.lbCaption);
            this.pnlTop.Controls.Add(this.lbUser);
            this.pnlTop.Controls.Add(this.lbSklad);
            // 
            // lbCaption
            // 
            this.lbCaption.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.lbCaption.ForeColor = Color.White;
            this.lbCaption.Location = new Point(3, 1);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new Size(200, 20);
            this.lbCaption.Text = "WelviVio";
            // 
            // lbUser
            // 
            this.lbUser.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.lbUser.ForeColor = Color.White;
            this.lbUser.Location = new Point(3, 21);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new Size(234, 16);
            // 
            // lbSklad
            // 
            this.lbSklad.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.lbSklad.ForeColor = Color.White;
            this.lbSklad.Location = new Point(3, 37);
            this.lbSklad.Name = "lbSklad";
            this.lbSklad.Size = new Size(234, 16);
            // 
            // pnlMenu
            // 
            this.pnlMenu.AutoScroll = true;
            this.pnlMenu.Location = new Point(0, 58);
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.Size = new Size(240, 245);
            // 
            // llAbout
            // 
            this.llAbout.BackColor = Color.Black;
            this.llAbout.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            this.llAbout.ForeColor = Color.White;
            this.llAbout.LinkColor = Color.White;
            this.llAbout.Location = new Point(0, 303);
            this.llAbout.Name = "llAbout";
            this.llAbout.Size = new Size(240, 17);
            this.llAbout.Text = "O aplikaci";
            this.llAbout.TextAlign = ContentAlignment.TopRight;
            this.llAbout.Click += new EventHandler(this.llAbout_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlMenu);
            this.Controls.Add(this.llAbout);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmMain";
            this.Text = "WelviVio";
            this.Load += new EventHandler(this.FrmMain_Load);
            this.ResumeLayout(false);
        }
    }
}
