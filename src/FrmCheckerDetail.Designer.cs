namespace WelviVio
{
    partial class FrmCheckerDetail
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnKeyb;
        private System.Windows.Forms.Button btnFinish;
        internal System.Windows.Forms.CheckBox chbCentre;
        internal System.Windows.Forms.ComboBox cbCentre;
        internal System.Windows.Forms.CheckBox chbActivity;
        internal System.Windows.Forms.ComboBox cbActivity;
        internal System.Windows.Forms.CheckBox cbText;
        internal System.Windows.Forms.TextBox tbText;
        private System.Windows.Forms.LinkLabel label2;
        private System.Windows.Forms.Label lbCaption;

        private Configuration conf;
        private phCommSync pc;
        private FrmSlipHeader parent;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBack = new System.Windows.Forms.Button();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.btnFinish = new System.Windows.Forms.Button();
            this.chbCentre = new System.Windows.Forms.CheckBox();
            this.cbCentre = new System.Windows.Forms.ComboBox();
            this.chbActivity = new System.Windows.Forms.CheckBox();
            this.cbActivity = new System.Windows.Forms.ComboBox();
            this.cbText = new System.Windows.Forms.CheckBox();
            this.tbText = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 26;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnKeyb.Location = new System.Drawing.Point(202, 261);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 30);
            this.btnKeyb.TabIndex = 53;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click);
            // 
            // btnFinish
            // 
            this.btnFinish.BackColor = System.Drawing.Color.LightGreen;
            this.btnFinish.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnFinish.Location = new System.Drawing.Point(125, 261);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(71, 30);
            this.btnFinish.TabIndex = 64;
            this.btnFinish.Text = "Uložit";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // chbCentre
            // 
            this.chbCentre.Location = new System.Drawing.Point(3, 32);
            this.chbCentre.Name = "chbCentre";
            this.chbCentre.Size = new System.Drawing.Size(93, 20);
            this.chbCentre.TabIndex = 56;
            this.chbCentre.Text = "středisko";
            this.chbCentre.CheckStateChanged += new System.EventHandler(this.chbCentre_CheckStateChanged);
            // 
            // cbCentre
            // 
            this.cbCentre.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCentre.Enabled = false;
            this.cbCentre.Location = new System.Drawing.Point(102, 29);
            this.cbCentre.Name = "cbCentre";
            this.cbCentre.Size = new System.Drawing.Size(133, 23);
            this.cbCentre.TabIndex = 57;
            this.cbCentre.LostFocus += new System.EventHandler(this.cb_LostFocus);
            this.cbCentre.GotFocus += new System.EventHandler(this.cb_GotFocus);
            // 
            // chbActivity
            // 
            this.chbActivity.Location = new System.Drawing.Point(3, 61);
            this.chbActivity.Name = "chbActivity";
            this.chbActivity.Size = new System.Drawing.Size(93, 20);
            this.chbActivity.TabIndex = 65;
            this.chbActivity.Text = "činnost";
            this.chbActivity.CheckStateChanged += new System.EventHandler(this.chbActivity_CheckStateChanged);
            // 
            // cbActivity
            // 
            this.cbActivity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbActivity.Enabled = false;
            this.cbActivity.Location = new System.Drawing.Point(102, 58);
            this.cbActivity.Name = "cbActivity";
            this.cbActivity.Size = new System.Drawing.Size(133, 23);
            this.cbActivity.TabIndex = 66;
            this.cbActivity.LostFocus += new System.EventHandler(this.cb_LostFocus);
            this.cbActivity.GotFocus += new System.EventHandler(this.cb_GotFocus);
            // 
            // cbText
            // 
            this.cbText.Location = new System.Drawing.Point(3, 90);
            this.cbText.Name = "cbText";
            this.cbText.Size = new System.Drawing.Size(141, 20);
            this.cbText.TabIndex = 86;
            this.cbText.Text = "text záznamu";
            this.cbText.CheckStateChanged += new System.EventHandler(this.cbText_CheckStateChanged);
            // 
            // tbText
            // 
            this.tbText.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbText.Location = new System.Drawing.Point(26, 116);
            this.tbText.MaxLength = 48;
            this.tbText.Multiline = true;
            this.tbText.Name = "tbText";
            this.tbText.Size = new System.Drawing.Size(209, 36);
            this.tbText.TabIndex = 87;
            this.tbText.GotFocus += new System.EventHandler(this.tbText_GotFocus);
            this.tbText.LostFocus += new System.EventHandler(this.tbText_LostFocus);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Black;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(0, 303);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(240, 17);
            this.label2.TabIndex = 84;
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(210, 20);
            this.lbCaption.Text = "Záznam kontroly";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FrmCheckerDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.tbText);
            this.Controls.Add(this.cbText);
            this.Controls.Add(this.cbActivity);
            this.Controls.Add(this.chbActivity);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.cbCentre);
            this.Controls.Add(this.chbCentre);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.btnBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCheckerDetail";
            this.Text = "Záznam kontroly";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmCheckerDetail_Load);
            this.ResumeLayout(false);

        }
    }
}
