namespace WelviVio
{
    partial class FrmPrintDialog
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
            this.lbCaption = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnNe = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnSendPrint = new System.Windows.Forms.Button();
            this.btnSendPrintInternal = new System.Windows.Forms.Button();
            this.lbTrening = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbCaption
            // 
            this.lbCaption.BackColor = System.Drawing.Color.Black;
            this.lbCaption.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbCaption.ForeColor = System.Drawing.Color.White;
            this.lbCaption.Location = new System.Drawing.Point(0, 0);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(220, 20);
            this.lbCaption.Text = "Odeslání a tisk dokladu";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(2, 123);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(216, 1);
            // 
            // btnNe
            // 
            this.btnNe.BackColor = System.Drawing.Color.LightCoral;
            this.btnNe.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnNe.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnNe.ForeColor = System.Drawing.Color.Black;
            this.btnNe.Location = new System.Drawing.Point(3, 132);
            this.btnNe.Name = "btnNe";
            this.btnNe.Size = new System.Drawing.Size(72, 27);
            this.btnNe.TabIndex = 3;
            this.btnNe.Text = "Zpět";
            // 
            // btnSend
            // 
            this.btnSend.BackColor = System.Drawing.Color.LightGreen;
            this.btnSend.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnSend.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnSend.ForeColor = System.Drawing.Color.Black;
            this.btnSend.Location = new System.Drawing.Point(3, 23);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(212, 27);
            this.btnSend.TabIndex = 2;
            this.btnSend.Text = "Pouze odeslat";
            // 
            // btnSendPrint
            // 
            this.btnSendPrint.BackColor = System.Drawing.Color.LightGreen;
            this.btnSendPrint.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.btnSendPrint.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnSendPrint.ForeColor = System.Drawing.Color.Black;
            this.btnSendPrint.Location = new System.Drawing.Point(3, 56);
            this.btnSendPrint.Name = "btnSendPrint";
            this.btnSendPrint.Size = new System.Drawing.Size(212, 27);
            this.btnSendPrint.TabIndex = 29;
            this.btnSendPrint.Text = "Odeslat a tisknout";
            // 
            // btnSendPrintInternal
            // 
            this.btnSendPrintInternal.BackColor = System.Drawing.Color.LightGreen;
            this.btnSendPrintInternal.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnSendPrintInternal.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnSendPrintInternal.ForeColor = System.Drawing.Color.Black;
            this.btnSendPrintInternal.Location = new System.Drawing.Point(3, 89);
            this.btnSendPrintInternal.Name = "btnSendPrintInternal";
            this.btnSendPrintInternal.Size = new System.Drawing.Size(212, 27);
            this.btnSendPrintInternal.TabIndex = 30;
            this.btnSendPrintInternal.Text = "Odeslat a interní tisk";
            // 
            // lbTrening
            // 
            this.lbTrening.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbTrening.ForeColor = System.Drawing.Color.Red;
            this.lbTrening.Location = new System.Drawing.Point(123, 139);
            this.lbTrening.Name = "lbTrening";
            this.lbTrening.Size = new System.Drawing.Size(83, 20);
            this.lbTrening.Text = "Tréning!";
            this.lbTrening.Visible = false;
            // 
            // FrmPrintDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Yellow;
            this.ClientSize = new System.Drawing.Size(220, 165);
            this.ControlBox = false;
            this.Controls.Add(this.lbTrening);
            this.Controls.Add(this.btnSendPrintInternal);
            this.Controls.Add(this.btnSendPrint);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnNe);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.lbCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(10, 77);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPrintDialog";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmPrintDialog_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnNe;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Label lbCaption;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSendPrint;
        private System.Windows.Forms.Button btnSendPrintInternal;
        private System.Windows.Forms.Label lbTrening;
    }
}
