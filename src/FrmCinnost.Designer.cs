namespace WelviVio
{
	partial class FrmCinnost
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
            this.tbCin = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(3, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(194, 20);
            this.label1.Text = "Zadejte činnost/umístění:";
            // 
            // tbCin
            // 
            this.tbCin.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.tbCin.Location = new System.Drawing.Point(3, 33);
            this.tbCin.Name = "tbCin";
            this.tbCin.Size = new System.Drawing.Size(194, 26);
            this.tbCin.TabIndex = 1;
            this.tbCin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbCin_KeyPress);
            // 
            // FrmCinnost
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Wheat;
            this.ClientSize = new System.Drawing.Size(200, 72);
            this.ControlBox = false;
            this.Controls.Add(this.tbCin);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(20, 140);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCinnost";
            this.Text = "FrmCinnost";
            this.ResumeLayout(false);

		}

        #endregion

        private System.Windows.Forms.Label label1;
        internal System.Windows.Forms.TextBox tbCin;

	}
}
