namespace WelviVio
{
    partial class FrmCheckerSummary
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Label lbItems;
        private System.Windows.Forms.Label lbPieces;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnShowItems;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox chPrint;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbCheck;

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
            this.lbCaption = new System.Windows.Forms.Label();
            this.lbItems = new System.Windows.Forms.Label();
            this.lbPieces = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnShowItems = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.chPrint = new System.Windows.Forms.CheckBox();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnFinish = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lbCheck = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 20);
            this.label1.Text = "Položek:";
            // 
            // lbCaption
            // 
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lbCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lbCaption.Location = new System.Drawing.Point(0, 3);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(234, 20);
            this.lbCaption.Text = "Prodejka - přehled";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbItems
            // 
            this.lbItems.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbItems.Location = new System.Drawing.Point(65, 29);
            this.lbItems.Name = "lbItems";
            this.lbItems.Size = new System.Drawing.Size(57, 20);
            this.lbItems.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbPieces
            // 
            this.lbPieces.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbPieces.Location = new System.Drawing.Point(166, 29);
            this.lbPieces.Name = "lbPieces";
            this.lbPieces.Size = new System.Drawing.Size(68, 20);
            this.lbPieces.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(128, 30);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 20);
            this.label5.Text = "MJ:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnShowItems
            // 
            this.btnShowItems.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnShowItems.Location = new System.Drawing.Point(3, 128);
            this.btnShowItems.Name = "btnShowItems";
            this.btnShowItems.Size = new System.Drawing.Size(232, 35);
            this.btnShowItems.TabIndex = 24;
            this.btnShowItems.Text = "Zobrazit položky";
            this.btnShowItems.Click += new System.EventHandler(this.btnShowItems_Click);
            // 
            // btnBack
            // 
            
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 215);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(81, 35);
            this.btnBack.TabIndex = 25;
            this.btnBack.Text = "< Zpět";
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(41, 253);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(194, 15);
            this.label8.Text = "LorsaTor CE - Northwind s.r.o. (c) 2011";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // chPrint
            // 
            this.chPrint.Location = new System.Drawing.Point(3, 188);
            this.chPrint.Name = "chPrint";
            this.chPrint.Size = new System.Drawing.Size(112, 20);
            this.chPrint.TabIndex = 28;
            this.chPrint.Text = "Tisk dokladu";
            this.chPrint.Visible = false;
            // 
            // lbStatus
            // 
            this.lbStatus.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.lbStatus.Location = new System.Drawing.Point(31, 165);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(203, 20);
            this.lbStatus.Text = "Probíha import dokladu...";
            this.lbStatus.Visible = false;
            // 
            // btnFinish
            // 
            
            this.btnFinish.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnFinish.Location = new System.Drawing.Point(90, 215);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(145, 35);
            this.btnFinish.TabIndex = 40;
            this.btnFinish.Text = "Další >";
            this.btnFinish.Visible = false;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 105);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 20);
            this.label3.Text = "Kontrola:";
            // 
            // lbCheck
            // 
            this.lbCheck.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbCheck.Location = new System.Drawing.Point(68, 102);
            this.lbCheck.Name = "lbCheck";
            this.lbCheck.Size = new System.Drawing.Size(166, 20);
            // 
            // FrmCheckerSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.lbCheck);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.chPrint);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnShowItems);
            this.Controls.Add(this.lbPieces);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lbItems);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnFinish);
            this.Name = "FrmCheckerSummary";
            this.Text = "Přehled";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmCheckerSummary_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
