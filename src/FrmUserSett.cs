/*
 * Shows a full-screen settings form that edits five user flags held in the shared Configuration
 * object. The constructor copies each flag into its check box and shows the update button only
 * when canUpdate is true. Save writes all five back, persists them through saveConf, returns OK
 * and closes, while Back closes without touching conf. The update button hands the phCommSync
 * instance, kept from the constructor, to conf.performUpdate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio
{
    /// <summary>
    /// The user's own settings, which the system settings (FrmSettings) don't cover. With
    /// canUpdate the user may also ask for the program's update.
    /// </summary>
    public class FrmUserSett : Form
    {
        private Configuration conf;
        private phCommSync pc;
        private System.ComponentModel.IContainer components = null;
        private Label lbCaption;
        private CheckBox cbNoDialog;
        private CheckBox cbLastPrint;
        private CheckBox cbLastAutoWeight;
        private CheckBox cbLastSearchSkladem;
        private CheckBox cbResFonts;
        private Button btnUpdate;
        private Button btnBack;
        private Button btnSave;

        public FrmUserSett(Configuration conf, phCommSync pc, bool canUpdate)
        {
            InitializeComponent();
            conf.StopAnimation(this);
            this.conf = conf;
            this.pc = pc;
            btnUpdate.Visible = canUpdate;
            cbNoDialog.Checked = conf.noDialog;
            cbLastPrint.Checked = conf.lastPrint;
            cbLastAutoWeight.Checked = conf.lastAutoWeight;
            cbLastSearchSkladem.Checked = conf.lastSearchSkladem;
            cbResFonts.Checked = conf.resFonts;
            // This runs after InitializeComponent, so every control created there is already on
            // the form when the form is passed in.
            conf.resizeFonts(this);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The flags reach conf only here, so leaving through Back keeps the earlier values.
            conf.noDialog = cbNoDialog.Checked;
            conf.lastPrint = cbLastPrint.Checked;
            conf.lastAutoWeight = cbLastAutoWeight.Checked;
            conf.lastSearchSkladem = cbLastSearchSkladem.Checked;
            conf.resFonts = cbResFonts.Checked;
            // This runs after all five fields are assigned, so the saved state holds every new
            // value.
            conf.saveConf();
            // With this set, a caller using ShowDialog can tell a save apart from Back, which
            // closes without setting a result.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            conf.performUpdate(pc, true, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each box starts at x 5 and spans 230 pixels, and InitializeComponent spaces them 26
        /// pixels apart, from y 28 to y 132.
        /// </summary>
        private CheckBox check(string text, int y)
        {
            CheckBox cb = new CheckBox();
            cb.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            cb.Location = new Point(5, y);
            cb.Size = new Size(230, 24);
            cb.Text = text;
            this.Controls.Add(cb);
            return cb;
        }

        /// <summary>
        /// The handler is wired here, and the button is added to Controls before it is returned to
        /// InitializeComponent.
        /// </summary>
        private Button button(string text, Color color, Rectangle bounds, EventHandler click)
        {
            Button b = new Button();
            b.BackColor = color;
            b.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            b.Bounds = bounds;
            b.Text = text;
            b.Click += click;
            this.Controls.Add(b);
            return b;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lbCaption = new Label();
            this.lbCaption.BackColor = Color.Black;
            this.lbCaption.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.lbCaption.ForeColor = Color.White;
            this.lbCaption.Location = new Point(0, 0);
            this.lbCaption.Size = new Size(240, 20);
            this.lbCaption.Text = "Uživatelské nastavení";
            this.Controls.Add(this.lbCaption);
            this.cbNoDialog = check("Bez potvrzovacích dialogů", 28);
            this.cbLastPrint = check("Tisknout dle posledního dokladu", 54);
            this.cbLastAutoWeight = check("Automatické vážení balíků", 80);
            this.cbLastSearchSkladem = check("Hledat jen zboží skladem", 106);
            this.cbResFonts = check("Přizpůsobit písmo displeji", 132);
            this.btnUpdate = button("Aktualizace programu", Color.LightGray, new Rectangle(5, 170, 229, 30), new EventHandler(this.btnUpdate_Click));
            this.btnBack = button("< Zpět", Color.LightCoral, new Rectangle(3, 261, 63, 30), new EventHandler(this.btnBack_Click));
            this.btnSave = button("Uložit", Color.LightGreen, new Rectangle(150, 261, 87, 30), new EventHandler(this.btnSave_Click));
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(240, 320);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmUserSett";
            this.Text = "FrmUserSett";
            this.ResumeLayout(false);
        }
    }
}
