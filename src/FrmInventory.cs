/*
 * Runs one inventory-count screen. A code typed or scanned into tbEAN is looked up with an ASKINV
 * request through pc, and the reply fills the item fields. A quantity from tbAdd is then
 * multiplied by the package size and written back with a CHINV request. Enter in tbEAN starts the
 * lookup and Enter in tbAdd sends the count; with cbAuto checked, the count is sent right after
 * the lookup. realID and lbBal carry the found item from lookup to update, and both are emptied
 * once an item is sent or is not found.
 */
namespace WelviVio {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// Summary description for FrmInventory
    /// </summary>
    public class FrmInventory : System.Windows.Forms.Form {
        
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.TextBox tbEAN;
        
        private System.Windows.Forms.Label lbEAN;
        
        private System.Windows.Forms.Label label1;
        
        private System.Windows.Forms.Label label3;
        
        private System.Windows.Forms.Label lbEvid;
        
        private System.Windows.Forms.Label lbReal;
        
        private System.Windows.Forms.Label label6;
        
        private System.Windows.Forms.TextBox tbAdd;
        
        private System.Windows.Forms.Button btnClear;
        
        private System.Windows.Forms.Button btnBack;
        
        private System.Windows.Forms.Label label8;
        
        private System.Windows.Forms.TextBox tbName;
        
        private System.Windows.Forms.Label lbName;
        
        private System.Windows.Forms.Button btnKeyb;
        
        private System.Windows.Forms.Label lbCaption;
        
        private System.Windows.Forms.CheckBox cbAuto;
        
        private System.Windows.Forms.Label label2;
        
        private System.Windows.Forms.Label lbBal;
        
        private System.Windows.Forms.Label label4;
        
        private System.Windows.Forms.Label lbDescription;

        /// <summary>
        /// Shared settings object; besides options it stores lastFocused, which btnKeyb_Click uses
        /// to give focus back after showing the keyboard.
        /// </summary>
        private Configuration conf;  // PHconfig
        /// <summary>
        /// Sends request strings and returns reply strings; every lookup and update in this form
        /// goes through it.
        /// </summary>
        private phCommSync pc;   // komunikace

        /// <summary>
        /// Row identifier taken from field 5 of the lookup reply and sent with each CHINV request;
        /// empty when no item is loaded.
        /// </summary>
        private string realID = "";  // cislo radku

        protected override void Dispose(bool disposing) {
            if ((disposing && (components != null))) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Besides layout, wires the key, focus and text handlers that drive the lookup and update
        /// flow; btnClear starts disabled so nothing can be zeroed before a lookup succeeds.
        /// </summary>
        private void InitializeComponent() {
            this.tbEAN = new System.Windows.Forms.TextBox();
            this.lbEAN = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbEvid = new System.Windows.Forms.Label();
            this.lbReal = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tbAdd = new System.Windows.Forms.TextBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lbName = new System.Windows.Forms.Label();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.lbCaption = new System.Windows.Forms.Label();
            this.cbAuto = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lbBal = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lbDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbEAN
            // 
            this.tbEAN.BackColor = System.Drawing.Color.LightGreen;
            this.tbEAN.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.tbEAN.Location = new System.Drawing.Point(42, 28);
            this.tbEAN.Name = "tbEAN";
            this.tbEAN.Size = new System.Drawing.Size(188, 29);
            this.tbEAN.TabIndex = 2;
            this.tbEAN.TextChanged += new System.EventHandler(this.tbEAN_TextChanged);
            this.tbEAN.GotFocus += new System.EventHandler(this.tbEAN_GotFocus);
            this.tbEAN.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbEAN_KeyPress);
            // 
            // lbEAN
            // 
            this.lbEAN.Location = new System.Drawing.Point(3, 37);
            this.lbEAN.Name = "lbEAN";
            this.lbEAN.Size = new System.Drawing.Size(38, 20);
            this.lbEAN.Text = "EAN:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 152);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 20);
            this.label1.Text = "Evid. stav:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 177);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 20);
            this.label3.Text = "Skut. stav:";
            // 
            // lbEvid
            // 
            this.lbEvid.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbEvid.Location = new System.Drawing.Point(73, 152);
            this.lbEvid.Name = "lbEvid";
            this.lbEvid.Size = new System.Drawing.Size(71, 20);
            this.lbEvid.Text = "0";
            this.lbEvid.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbReal
            // 
            this.lbReal.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbReal.Location = new System.Drawing.Point(73, 174);
            this.lbReal.Name = "lbReal";
            this.lbReal.Size = new System.Drawing.Size(71, 20);
            this.lbReal.Text = "0";
            this.lbReal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 66);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(55, 20);
            this.label6.Text = "Vložit:";
            // 
            // tbAdd
            // 
            this.tbAdd.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.tbAdd.Location = new System.Drawing.Point(64, 60);
            this.tbAdd.Name = "tbAdd";
            this.tbAdd.Size = new System.Drawing.Size(65, 29);
            this.tbAdd.TabIndex = 15;
            this.tbAdd.TextChanged += new System.EventHandler(this.tbAdd_TextChanged);
            this.tbAdd.GotFocus += new System.EventHandler(this.tbAdd_GotFocus);
            this.tbAdd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbAdd_KeyPress);
            // 
            // btnClear
            // 
            this.btnClear.Enabled = false;
            this.btnClear.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnClear.Location = new System.Drawing.Point(90, 215);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(99, 35);
            this.btnClear.TabIndex = 16;
            this.btnClear.Text = "Nulovat";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 215);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(81, 35);
            this.btnBack.TabIndex = 17;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click_1);
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(41, 252);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(194, 15);
            this.label8.Text = "LorsaTor CE - RalleZa s.r.o. (c) 2009";
            // 
            // tbName
            // 
            this.tbName.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbName.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.tbName.Location = new System.Drawing.Point(54, 94);
            this.tbName.Multiline = true;
            this.tbName.Name = "tbName";
            this.tbName.ReadOnly = true;
            this.tbName.Size = new System.Drawing.Size(181, 51);
            this.tbName.TabIndex = 21;
            // 
            // lbName
            // 
            this.lbName.Location = new System.Drawing.Point(3, 95);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(49, 20);
            this.lbName.Text = "Název:";
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnKeyb.Location = new System.Drawing.Point(195, 215);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 35);
            this.btnKeyb.TabIndex = 54;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click);
            // 
            // lbCaption
            // 
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lbCaption.Location = new System.Drawing.Point(3, 5);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(227, 20);
            this.lbCaption.Text = "Inventura";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cbAuto
            // 
            this.cbAuto.Location = new System.Drawing.Point(133, 66);
            this.cbAuto.Name = "cbAuto";
            this.cbAuto.Size = new System.Drawing.Size(26, 20);
            this.cbAuto.TabIndex = 63;
            this.cbAuto.CheckStateChanged += new System.EventHandler(this.cbAuto_CheckStateChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(150, 152);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 20);
            this.label2.Text = "bal:";
            // 
            // lbBal
            // 
            this.lbBal.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbBal.Location = new System.Drawing.Point(180, 151);
            this.lbBal.Name = "lbBal";
            this.lbBal.Size = new System.Drawing.Size(55, 20);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 197);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 18);
            this.label4.Text = "Popis:";
            // 
            // lbDescription
            // 
            this.lbDescription.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbDescription.Location = new System.Drawing.Point(41, 194);
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new System.Drawing.Size(183, 20);
            // 
            // FrmInventory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.lbDescription);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbBal);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbAuto);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.tbAdd);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lbReal);
            this.Controls.Add(this.lbEvid);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbEAN);
            this.Controls.Add(this.tbEAN);
            this.Name = "FrmInventory";
            this.Text = "Inventura";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmInventory_Load);
            this.ResumeLayout(false);
        }
        
        public FrmInventory(Configuration conf, phCommSync pc) {
            // Required for Windows Form Designer support
            this.InitializeComponent();
            
            // Add any constructor code after InitializeComponent call
            this.conf = conf;
            this.pc = pc;

            // The CheckStateChanged handler is already wired at this point, so a stored true fires
            // it, which saves the same value back and focuses tbEAN.
            cbAuto.Checked = conf.autoMark;
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13) // enter check
            {
                getItemDetails();
            }
        }

        /// <summary>
        /// Builds the lookup code and a starting quantity, asks the server, and on success fills
        /// the fields and opens tbAdd for entry.
        /// </summary>
        private void getItemDetails()
        {
            string ean = "";
            string real_value = "";

            // A 13-character code beginning with "2" is read as a weight code: the first six
            // characters name the item and later digits carry the quantity, with conf.wEdecimal of
            // them after the comma.
            if (((tbEAN.Text.StartsWith("2")) || (tbEAN.Text.StartsWith("2"))) && (tbEAN.Text.Length == 13)) // test na vahu, EAN 13
            {
                ean = tbEAN.Text.Substring(0, 6) + "0000000";
                // Weight code example with conf.wEdecimal = 3: "2123450012349" takes "01" and
                // "234", giving "01,234" and then "1,234". The digit at index 6 and the check
                // digit are skipped; "00,000" ends up as "0".
                real_value = ((tbEAN.Text.Substring(7, 5 - conf.wEdecimal)) + "," + tbEAN.Text.Substring(12 - conf.wEdecimal, conf.wEdecimal)).TrimStart('0').TrimEnd('0');
                // For example, quantity digits "00,500" trim to ",5" and become "0,5".
                if (real_value.StartsWith(","))
                {
                    real_value = "0" + real_value;
                }
                // For example, "12,000" trims to "12," and becomes "12".
                if (real_value.EndsWith(","))
                {
                    real_value = real_value.TrimEnd(',');
                }
            }
            else
            {
                // Any other code is looked up as typed, with a quantity of one.
                ean = tbEAN.Text;
                real_value = "1";
            }

            // A valid reply begins with ">>"; anything else is reported as a communication error
            // and the form is left unchanged.
            string odp = pc.getResponse("ASKINV:0:" + ean);
            if (!odp.StartsWith(">>"))
            {
                MessageBox.Show("Chyba komunikace");
                return;
            }

            // ">>" with nothing after it means the code is unknown.
            if (odp == ">>")
            {
                itemNotFound();
                return;
            }
            else
            {
                odp = odp.Substring(2);
            }
            string[] odpovedsplit;
            // Fields are separated by '|'; indices 2 to 5, 7 and 8 are read, so a found reply
            // needs at least nine fields.
            odpovedsplit = odp.Split('|');
                  
            tbEAN.BackColor = Color.WhiteSmoke;
            tbName.Text = odpovedsplit[2];
            lbEvid.Text = conf.FormatNumber(odpovedsplit[3]);
            lbReal.Text = conf.FormatNumber(odpovedsplit[4]);
            realID = odpovedsplit[5];
            lbBal.Text = odpovedsplit[7];
            lbDescription.Text = odpovedsplit[8];

            tbAdd.ReadOnly = false;
            btnClear.Enabled = true;
            tbAdd.Text = real_value;
            tbAdd.SelectAll();
            tbAdd.Focus();
            // In auto mode the count is sent at once without waiting for Enter in tbAdd.
            if (cbAuto.Checked)
            {
                tbAdd.Text = tbAdd.Text.Replace('.', ',');
                updateThisItem();
            }
        }

        /// <summary>
        /// Clears realID and every item field; the empty lbBal makes a later Enter in tbAdd do
        /// nothing.
        /// </summary>
        private void itemNotFound()
        {
            System.Media.SystemSounds.Exclamation.Play();
            tbEAN.BackColor = Color.LightCoral; // red - item not found
            realID = "";
            tbName.Text = "";
            lbEvid.Text = "";
            lbReal.Text = "";
            lbBal.Text = "";
            lbDescription.Text = "";
            tbAdd.ReadOnly = true;
            btnClear.Enabled = false;
            tbEAN.SelectAll();
            tbEAN.Focus();
        }

        private void tbAdd_GotFocus(object sender, EventArgs e)
        {
            tbAdd.BackColor = Color.LightGreen;
            conf.lastFocused = sender;
        }

        private void tbAdd_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13) // enter check
            {
                // LightCoral means tbAdd_TextChanged could not parse the text; an empty lbBal
                // means no item is loaded.
                if (tbAdd.BackColor != Color.LightCoral && lbBal.Text != "")
                {
                    updateThisItem();
                }
            }
        }

        /// <summary>
        /// Sends realID with the entered count times the package size in lbBal, so "2" times "6"
        /// sends 12. Any comma in the product's text becomes a dot before sending. Afterwards the
        /// form is reset for the next scan.
        /// </summary>
        internal void updateThisItem()
        {
            pc.getResponse("CHINV:0:" + realID + ":" + (double.Parse(tbAdd.Text.Replace('.', ',')) * double.Parse(lbBal.Text.Replace('.', ','))).ToString().Replace(',', '.'));
            tbAdd.ReadOnly = true;
            tbAdd.Text = "1";
            tbEAN.Text = "";
            tbName.Text = "";
            lbEvid.Text = "";
            lbReal.Text = "";
            lbBal.Text = "";
            lbDescription.Text = "";
            btnClear.Enabled = false;
            tbEAN.Focus();
        }

        /// <summary>
        /// The colour acts as a validity flag that tbAdd_KeyPress reads; dots are turned into
        /// commas before parsing, so both separators are accepted.
        /// </summary>
        private void tbAdd_TextChanged(object sender, EventArgs e)
        {
            //check chars
            try
            {
                double.Parse(tbAdd.Text.Replace('.', ','));
                tbAdd.BackColor = Color.LightGreen;
            }
            catch
            {
                tbAdd.BackColor = Color.LightCoral;
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Sends a count of "000" for the loaded row and shows zero as the real stock; the
            // other fields keep their values.
            pc.getResponse("CHINV:0:" + realID + ":000");
            lbReal.Text = "0";
            tbAdd.SelectAll();
            tbAdd.Focus();
        }

        private void tbEAN_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13) // enter check
            {
                getItemDetails();
            }
        }

        /// <summary>
        /// Focusing the code box starts a new scan: its text is emptied and quantity entry stays
        /// locked until the next lookup succeeds.
        /// </summary>
        private void tbEAN_GotFocus(object sender, EventArgs e)
        {
            tbAdd.ReadOnly = true;
            tbAdd.BackColor = Color.WhiteSmoke;
            tbEAN.Text = "";
            tbEAN.BackColor = System.Drawing.Color.LightGreen;
            conf.lastFocused = sender;
        }

        private void btnBack_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The cast sits inside a try, so a null or non-TextBox lastFocused is skipped without an
        /// error.
        /// </summary>
        private void btnKeyb_Click(object sender, EventArgs e)
        {
            conf.showKeyb();
            try
            {
                ((TextBox)conf.lastFocused).Focus();
            }
            catch //potential crash by FocusBack
            {}
        }

        private void tbEAN_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Stores the choice in conf and saves it at once, so the constructor restores it next
        /// time.
        /// </summary>
        private void cbAuto_CheckStateChanged(object sender, EventArgs e)
        {
            tbEAN.Focus();
            conf.autoMark = cbAuto.Checked;
            conf.saveConf();
        }

        private void FrmInventory_Load(object sender, EventArgs e)
        {

        }
    }
}
