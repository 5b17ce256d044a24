namespace WelviVio
{
    partial class FrmTransferItem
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
            this.label1 = new System.Windows.Forms.Label();
            this.tbEAN = new System.Windows.Forms.TextBox();
            this.lbName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tbNumber = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.lbStock = new System.Windows.Forms.Label();
            this.lbBal = new System.Windows.Forms.Label();
            this.tbNote = new System.Windows.Forms.TextBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnKeyb = new System.Windows.Forms.Button();
            this.cbAuto = new System.Windows.Forms.CheckBox();
            this.cbEnableBack = new System.Windows.Forms.CheckBox();
            this.llCinS = new System.Windows.Forms.LinkLabel();
            this.lbCinCaptS = new System.Windows.Forms.Label();
            this.lbBatch = new System.Windows.Forms.Label();
            this.lbSNcapt = new System.Windows.Forms.Label();
            this.btnFind = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 20);
            this.label1.Text = "EAN:";
            // 
            // tbEAN
            // 
            this.tbEAN.BackColor = System.Drawing.Color.LightGreen;
            this.tbEAN.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.tbEAN.Location = new System.Drawing.Point(37, 3);
            this.tbEAN.Name = "tbEAN";
            this.tbEAN.Size = new System.Drawing.Size(158, 26);
            this.tbEAN.TabIndex = 1;
            this.tbEAN.TextChanged += new System.EventHandler(this.tbEAN_TextChanged);
            this.tbEAN.GotFocus += new System.EventHandler(this.input_GotFocus);
            this.tbEAN.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            this.tbEAN.LostFocus += new System.EventHandler(this.tbEAN_LostFocus);
            // 
            // lbName
            // 
            this.lbName.Location = new System.Drawing.Point(6, 64);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(49, 20);
            this.lbName.Text = "Název:";
            // 
            // tbName
            // 
            this.tbName.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbName.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tbName.Location = new System.Drawing.Point(57, 63);
            this.tbName.Multiline = true;
            this.tbName.Name = "tbName";
            this.tbName.ReadOnly = true;
            this.tbName.Size = new System.Drawing.Size(177, 50);
            this.tbName.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(6, 174);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 20);
            this.label4.Text = "Stav(rez):";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(149, 174);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 20);
            this.label5.Text = "bal:";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 39);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 20);
            this.label6.Text = "Vložit:";
            // 
            // tbNumber
            // 
            this.tbNumber.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbNumber.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.tbNumber.Location = new System.Drawing.Point(48, 33);
            this.tbNumber.Name = "tbNumber";
            this.tbNumber.Size = new System.Drawing.Size(84, 26);
            this.tbNumber.TabIndex = 34;
            this.tbNumber.TextChanged += new System.EventHandler(this.tbNumber_TextChanged);
            this.tbNumber.GotFocus += new System.EventHandler(this.tbNumber_GotFocus);
            this.tbNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbNumber_KeyPress);
            this.tbNumber.LostFocus += new System.EventHandler(this.tbNumber_LostFocus);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(6, 197);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 20);
            this.label9.Text = "Popis:";
            // 
            // lbStock
            // 
            this.lbStock.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbStock.Location = new System.Drawing.Point(72, 172);
            this.lbStock.Name = "lbStock";
            this.lbStock.Size = new System.Drawing.Size(67, 20);
            this.lbStock.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbBal
            // 
            this.lbBal.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbBal.Location = new System.Drawing.Point(172, 172);
            this.lbBal.Name = "lbBal";
            this.lbBal.Size = new System.Drawing.Size(63, 20);
            this.lbBal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbNote
            // 
            this.tbNote.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tbNote.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbNote.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.tbNote.Location = new System.Drawing.Point(48, 195);
            this.tbNote.Name = "tbNote";
            this.tbNote.ReadOnly = true;
            this.tbNote.Size = new System.Drawing.Size(186, 21);
            this.tbNote.TabIndex = 60;
            // 
            // btnNext
            // 
            this.btnNext.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnNext.Location = new System.Drawing.Point(90, 215);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(99, 35);
            this.btnNext.TabIndex = 90;
            this.btnNext.Text = "Další >";
            this.btnNext.Click += new System.EventHandler(this.button1_Click);
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label10.Location = new System.Drawing.Point(41, 252);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(194, 15);
            this.label10.Text = "LorsaTor CE - Northwind Software (c) 2010";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Enabled = false;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btnBack.Location = new System.Drawing.Point(29, 215);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(55, 35);
            this.btnBack.TabIndex = 105;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnKeyb
            // 
            this.btnKeyb.BackColor = System.Drawing.Color.Black;
            this.btnKeyb.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnKeyb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnKeyb.Location = new System.Drawing.Point(195, 215);
            this.btnKeyb.Name = "btnKeyb";
            this.btnKeyb.Size = new System.Drawing.Size(35, 35);
            this.btnKeyb.TabIndex = 121;
            this.btnKeyb.Text = "KB";
            this.btnKeyb.Click += new System.EventHandler(this.btnKeyb_Click);
            // 
            // cbAuto
            // 
            this.cbAuto.Location = new System.Drawing.Point(138, 35);
            this.cbAuto.Name = "cbAuto";
            this.cbAuto.Size = new System.Drawing.Size(28, 20);
            this.cbAuto.TabIndex = 170;
            this.cbAuto.CheckStateChanged += new System.EventHandler(this.cbAuto_CheckStateChanged_1);
            // 
            // cbEnableBack
            // 
            this.cbEnableBack.Location = new System.Drawing.Point(4, 222);
            this.cbEnableBack.Name = "cbEnableBack";
            this.cbEnableBack.Size = new System.Drawing.Size(35, 19);
            this.cbEnableBack.TabIndex = 186;
            this.cbEnableBack.CheckStateChanged += new System.EventHandler(this.cbEnableBack_CheckStateChanged_1);
            // 
            // llCinS
            // 
            this.llCinS.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
            this.llCinS.Location = new System.Drawing.Point(141, 116);
            this.llCinS.Name = "llCinS";
            this.llCinS.Size = new System.Drawing.Size(87, 20);
            this.llCinS.TabIndex = 214;
            this.llCinS.Text = "NEDEF.";
            this.llCinS.Click += new System.EventHandler(this.llCin_Click);
            // 
            // lbCinCaptS
            // 
            this.lbCinCaptS.Location = new System.Drawing.Point(6, 117);
            this.lbCinCaptS.Name = "lbCinCaptS";
            this.lbCinCaptS.Size = new System.Drawing.Size(133, 15);
            this.lbCinCaptS.Text = "Zdroj. čin./umístění:";
            // 
            // lbBatch
            // 
            this.lbBatch.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbBatch.Location = new System.Drawing.Point(33, 148);
            this.lbBatch.Name = "lbBatch";
            this.lbBatch.Size = new System.Drawing.Size(85, 15);
            // 
            // lbSNcapt
            // 
            this.lbSNcapt.Location = new System.Drawing.Point(7, 148);
            this.lbSNcapt.Name = "lbSNcapt";
            this.lbSNcapt.Size = new System.Drawing.Size(33, 15);
            this.lbSNcapt.Text = "SN:";
            // 
            // btnFind
            // 
            this.btnFind.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnFind.Location = new System.Drawing.Point(201, 3);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(34, 26);
            this.btnFind.TabIndex = 227;
            this.btnFind.Text = "?";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // FrmTransferItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.llCinS);
            this.Controls.Add(this.lbCinCaptS);
            this.Controls.Add(this.lbBatch);
            this.Controls.Add(this.lbSNcapt);
            this.Controls.Add(this.lbBal);
            this.Controls.Add(this.cbAuto);
            this.Controls.Add(this.btnKeyb);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lbStock);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tbNumber);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.tbEAN);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbNote);
            this.Controls.Add(this.cbEnableBack);
            this.Name = "FrmTransferItem";
            this.Text = "Položka";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmTransferItem_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbEAN;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbNumber;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lbStock;
        private System.Windows.Forms.Label lbBal;
        private System.Windows.Forms.TextBox tbNote;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnKeyb;
        private System.Windows.Forms.CheckBox cbAuto;
        private System.Windows.Forms.CheckBox cbEnableBack;
        private System.Windows.Forms.LinkLabel llCinS;
        private System.Windows.Forms.Label lbCinCaptS;
        private System.Windows.Forms.Label lbBatch;
        private System.Windows.Forms.Label lbSNcapt;
        private System.Windows.Forms.Button btnFind;
    }
}
