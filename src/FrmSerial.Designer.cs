#pragma warning disable 1591

namespace WelviVio
{
    partial class FrmSerial
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbMJ = new System.Windows.Forms.TextBox();
            this.btnNoSerial = new System.Windows.Forms.Button();
            this.tb = new System.Windows.Forms.TrackBar();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnInsert = new System.Windows.Forms.Button();
            this.lb1 = new System.Windows.Forms.Label();
            this.lbRemain = new System.Windows.Forms.Label();
            this.lbInserted = new System.Windows.Forms.Label();
            this.tbSN = new System.Windows.Forms.ComboBox();
            this.cbAll = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.LinkLabel();
            this.lbCaption = new System.Windows.Forms.Label();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.lbExpiraceCapt = new System.Windows.Forms.Label();
            this.dtpExpirace = new System.Windows.Forms.DateTimePicker();
            this.btnNoExp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbMJ
            // 
            this.tbMJ.Font = new System.Drawing.Font("Tahoma", (float)(10), System.Drawing.FontStyle.Bold);
            this.tbMJ.Location = new System.Drawing.Point(57, 23);
            this.tbMJ.Multiline = true;
            this.tbMJ.Name = "tbMJ";
            this.tbMJ.Size = new System.Drawing.Size(51, 23);
            this.tbMJ.TabIndex = 3;
            this.tbMJ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbMJ.TextChanged += new System.EventHandler(this.tbMJ_TextChanged);
            this.tbMJ.GotFocus += new System.EventHandler(this.tb_GotFocus);
            this.tbMJ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbMJ_KeyPress);
            this.tbMJ.LostFocus += new System.EventHandler(this.tb_LostFocus);
            // 
            // btnNoSerial
            // 
            this.btnNoSerial.BackColor = System.Drawing.Color.LightGray;
            this.btnNoSerial.Enabled = false;
            this.btnNoSerial.Location = new System.Drawing.Point(202, 23);
            this.btnNoSerial.Name = "btnNoSerial";
            this.btnNoSerial.Size = new System.Drawing.Size(35, 23);
            this.btnNoSerial.TabIndex = 5;
            this.btnNoSerial.Text = "BEZ";
            this.btnNoSerial.Click += new System.EventHandler(this.btnNoSerial_Click);
            // 
            // tb
            // 
            this.tb.Location = new System.Drawing.Point(215, 112);
            this.tb.Name = "tb";
            this.tb.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tb.Size = new System.Drawing.Size(20, 128);
            this.tb.TabIndex = 6;
            this.tb.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tb.Value = 10;
            this.tb.ValueChanged += new System.EventHandler(this.tb_ValueChanged);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", (float)(10), System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 261);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 30);
            this.btnBack.TabIndex = 7;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnInsert
            // 
            this.btnInsert.BackColor = System.Drawing.Color.LightGreen;
            this.btnInsert.Font = new System.Drawing.Font("Tahoma", (float)(10), System.Drawing.FontStyle.Bold);
            this.btnInsert.Location = new System.Drawing.Point(125, 261);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(71, 30);
            this.btnInsert.TabIndex = 8;
            this.btnInsert.Text = "Vložit";
            this.btnInsert.Click += new System.EventHandler(this.button3_Click);
            // 
            // lb1
            // 
            this.lb1.Location = new System.Drawing.Point(3, 242);
            this.lb1.Name = "lb1";
            this.lb1.Size = new System.Drawing.Size(105, 18);
            this.lb1.Text = "Vloženo/celkem:";
            // 
            // lbRemain
            // 
            this.lbRemain.Font = new System.Drawing.Font("Tahoma", (float)(10), System.Drawing.FontStyle.Bold);
            this.lbRemain.Location = new System.Drawing.Point(114, 26);
            this.lbRemain.Name = "lbRemain";
            this.lbRemain.Size = new System.Drawing.Size(66, 20);
            this.lbRemain.Text = "/9999";
            // 
            // lbInserted
            // 
            this.lbInserted.Font = new System.Drawing.Font("Tahoma", (float)(10), System.Drawing.FontStyle.Bold);
            this.lbInserted.Location = new System.Drawing.Point(110, 242);
            this.lbInserted.Name = "lbInserted";
            this.lbInserted.Size = new System.Drawing.Size(87, 18);
            this.lbInserted.Text = "9999";
            // 
            // tbSN
            // 
            this.tbSN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.tbSN.Location = new System.Drawing.Point(57, 52);
            this.tbSN.Name = "tbSN";
            this.tbSN.Size = new System.Drawing.Size(180, 23);
            this.tbSN.TabIndex = 10;
            this.tbSN.LostFocus += new System.EventHandler(this.cb_LostFocus);
            this.tbSN.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSN_KeyPress);
            this.tbSN.GotFocus += new System.EventHandler(this.cb_GotFocus);
            // 
            // cbAll
            // 
            this.cbAll.Checked = true;
            this.cbAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAll.Font = new System.Drawing.Font("Arial", (float)(9), System.Drawing.FontStyle.Regular);
            this.cbAll.Location = new System.Drawing.Point(183, 240);
            this.cbAll.Name = "cbAll";
            this.cbAll.Size = new System.Drawing.Size(50, 20);
            this.cbAll.TabIndex = 11;
            this.cbAll.Text = ">0";
            this.cbAll.Visible = false;
            this.cbAll.CheckStateChanged += new System.EventHandler(this.cbAll_CheckStateChanged);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Tahoma", (float)(8), System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 303);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 17);
            this.label1.TabIndex = 145;
            this.label1.Text = "plusMobile - RalleZa s.r.o. (c) 2007-2017";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", (float)(11), System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(210, 20);
            this.lbCaption.Text = "Zadej výrobní čísla";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", (float)(10), System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnKeyb.Location = new System.Drawing.Point(202, 261);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 30);
            this.btnKeyb.TabIndex = 122;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click_1);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(6, 26);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 20);
            this.label6.Text = "Vložit:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Black;
            this.panel3.Location = new System.Drawing.Point(2, 110);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(236, 1);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 20);
            this.label2.Text = "Ev.č.:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbExpiraceCapt
            // 
            this.lbExpiraceCapt.Location = new System.Drawing.Point(6, 84);
            this.lbExpiraceCapt.Name = "lbExpiraceCapt";
            this.lbExpiraceCapt.Size = new System.Drawing.Size(45, 20);
            this.lbExpiraceCapt.Text = "Exp:";
            this.lbExpiraceCapt.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dtpExpirace
            // 
            this.dtpExpirace.CustomFormat = "dd.MM.yyyy";
            this.dtpExpirace.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpExpirace.Location = new System.Drawing.Point(57, 81);
            this.dtpExpirace.Name = "dtpExpirace";
            this.dtpExpirace.Size = new System.Drawing.Size(112, 24);
            this.dtpExpirace.TabIndex = 130;
            this.dtpExpirace.GotFocus += new System.EventHandler(this.dtpExpirace_GotFocus);
            this.dtpExpirace.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dtpExpirace_KeyPress);
            this.dtpExpirace.LostFocus += new System.EventHandler(this.dtpExpirace_LostFocus);
            this.dtpExpirace.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtpExpirace_KeyDown);
            // 
            // btnNoExp
            // 
            this.btnNoExp.BackColor = System.Drawing.Color.LightGray;
            this.btnNoExp.Enabled = false;
            this.btnNoExp.Location = new System.Drawing.Point(175, 81);
            this.btnNoExp.Name = "btnNoExp";
            this.btnNoExp.Size = new System.Drawing.Size(62, 23);
            this.btnNoExp.TabIndex = 140;
            this.btnNoExp.Text = "BEZ EXP";
            this.btnNoExp.Click += new System.EventHandler(this.btnNoExp_Click);
            // 
            // FrmSerial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btnNoExp);
            this.Controls.Add(this.dtpExpirace);
            this.Controls.Add(this.lbExpiraceCapt);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.cbAll);
            this.Controls.Add(this.tbSN);
            this.Controls.Add(this.lbInserted);
            this.Controls.Add(this.lbRemain);
            this.Controls.Add(this.lb1);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.tb);
            this.Controls.Add(this.btnNoSerial);
            this.Controls.Add(this.tbMJ);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(10, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSerial";
            this.Text = "FrmSerial";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmSerial_Load);
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.TextBox tbMJ;
        private System.Windows.Forms.Button btnNoSerial;
        private System.Windows.Forms.TrackBar tb;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.Label lb1;
        private System.Windows.Forms.Label lbRemain;
        private System.Windows.Forms.Label lbInserted;
        private System.Windows.Forms.ComboBox tbSN;
        private System.Windows.Forms.CheckBox cbAll;
        private System.Windows.Forms.LinkLabel label1;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Button btnKeyb;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbExpiraceCapt;
        private System.Windows.Forms.DateTimePicker dtpExpirace;
        private System.Windows.Forms.Button btnNoExp;
    }
}
#pragma warning restore 1591
