/*
 * Shows a borderless, topmost dialog with a parcel number and its net weight, and lets the user
 * confirm or change the gross weight, either typed in or read from a scale through pc. The
 * constructor fills the labels and puts the gross weight in the text box. TextChanged checks each
 * edit and turns the OK button on or off. Enter, or the key set in conf.altEnter, runs the OK path
 * unless the text is invalid. OK parses the text into weight and sets DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace WelviVio
	{
	public class FrmBalik : System.Windows.Forms.Form
		{
		private WelviVio.Configuration conf;
		phCommSync pc;
		/// <summary>
		/// Starts as the gross weight passed in. It is overwritten only on OK, so after Storno it
		/// still holds that original value.
		/// </summary>
		internal double weight;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lbCaption;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnBalikAkceStorno;
		private System.Windows.Forms.Button btnVaha;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label lbBalikAkceCislo;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lbVahaNetto;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbVaha;
		private System.Windows.Forms.Label lbNacitam;

		
		public FrmBalik(WelviVio.Configuration conf, phCommSync pc, string cislo, double weightNetto, double weightBrutto)
			{
			InitializeComponent();
			this.pc = pc;

			conf.StopAnimation(this);
			conf.resizeFonts(this);
			this.conf = conf;
			// The scale button is shown only when conf.vahaBaliky is zero or more.
			btnVaha.Visible = conf.vahaBaliky>=0;
			lbBalikAkceCislo.Text = cislo;
			weight = weightBrutto;
			lbVahaNetto.Text = weightNetto.ToString();
			tbVaha.Text = weightBrutto.ToString();
			tbVaha.SelectAll();
			tbVaha.Focus();
			Refresh();
			}

		private void FrmBalik_Load(object sender, System.EventArgs e)
			{
			// Scales the offsets 10 and 60 by conf.ratio and shifts them by conf.corner. For
			// example, a ratio of 2×2 with the corner at (0,0) gives (20,120).
			Location = new Point((int)(10 * conf.ratio.Width) + conf.corner.X, (int)(60 * conf.ratio.Height) + conf.corner.Y);
			
			}


		private void btnBalikAkceStorno_Click(object sender, System.EventArgs e)
			{
			this.DialogResult = DialogResult.Cancel;
			Close();
			}


		private void btnBalikAkceOK_Click(object sender, System.EventArgs e)
			{
			weight = Double.Parse(tbVaha.Text);
			this.DialogResult = DialogResult.OK;
			Close();
			}

		private void tbVaha_KeyPress(object sender, KeyPressEventArgs e)
			{
			if (e.KeyChar == (char)13)
				{
				e.Handled = true;
				// tbVaha_TextChanged paints invalid text LightCoral, so Enter is swallowed here
				// without closing the dialog.
				if (tbVaha.BackColor == Color.LightCoral) return;
				btnBalikAkceOK_Click(null, null);
				}
			}

		private void tbVaha_TextChanged(object sender, EventArgs e)
			{
			try
				{
				// Empty or non-numeric text makes Parse throw. Parsed NaN is also forced into the
				// red, disabled state.
				if (double.IsNaN(Double.Parse(tbVaha.Text))) throw new FormatException();
				tbVaha.BackColor = Color.LightGreen;
				btnOK.Enabled = true;
				}
			catch
				{
				tbVaha.BackColor = Color.LightCoral;
				btnOK.Enabled = false;
				}
			}

		private void btnVaha_Click(object sender, EventArgs e)
			{
			btnVaha.Visible = false;
			lbNacitam.Text = "načítám z váhy ...";
			lbNacitam.Visible = true;
			lbNacitam.ForeColor = Color.Black;
			// Paints the label before the blocking scale read.
			Refresh();

			weight weight = pc.getWeight(conf.vahaBaliky, -1);

			// A netto below -999 counts as a scale error. Sleep blocks the UI thread, which keeps
			// the message on screen for 1.5 seconds.
			if (weight.netto < -999)
				{
				lbNacitam.Text = "Chyba vážení!";
				lbNacitam.ForeColor = Color.Red;
				Refresh();
				System.Threading.Thread.Sleep(1500);
				}
			else
				{
				// Setting the text runs validation again through TextChanged.
				tbVaha.Text = weight.netto.ToString();
				}
			lbNacitam.Visible = false;
			btnVaha.Visible = true;
			}

		private void tbVaha_KeyDown(object sender, KeyEventArgs e)
			{
			// Compares the key's enum name with conf.altEnter, so that key behaves like Enter,
			// including the invalid-text check.
			if (e.KeyCode.ToString() == conf.altEnter)
				{
				tbVaha_KeyPress(sender, new KeyPressEventArgs((char)13));
				}
			}

		protected override void Dispose( bool disposing )
			{
			if( disposing )	{ if (components != null) 	components.Dispose(); }
			base.Dispose( disposing );
			}

		private void InitializeComponent()
			{
			this.lbCaption = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnBalikAkceStorno = new System.Windows.Forms.Button();
			this.btnVaha = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.lbBalikAkceCislo = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lbVahaNetto = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tbVaha = new System.Windows.Forms.TextBox();
			this.lbNacitam = new System.Windows.Forms.Label();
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
			this.lbCaption.Text = "Balík";
			this.lbCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Black;
			this.panel1.Location = new System.Drawing.Point(2, 138);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(216, 1);
			// 
			// btnBalikAkceStorno
			// 
			this.btnBalikAkceStorno.BackColor = System.Drawing.Color.LightCoral;
			this.btnBalikAkceStorno.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnBalikAkceStorno.Location = new System.Drawing.Point(2, 144);
			this.btnBalikAkceStorno.Name = "btnBalikAkceStorno";
			this.btnBalikAkceStorno.Size = new System.Drawing.Size(68, 30);
			this.btnBalikAkceStorno.TabIndex = 35;
			this.btnBalikAkceStorno.Text = "Storno";
			this.btnBalikAkceStorno.Click += new System.EventHandler(this.btnBalikAkceStorno_Click);
			// 
			// btnVaha
			// 
			this.btnVaha.BackColor = System.Drawing.Color.MediumBlue;
			this.btnVaha.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnVaha.ForeColor = System.Drawing.Color.White;
			this.btnVaha.Location = new System.Drawing.Point(81, 103);
			this.btnVaha.Name = "btnVaha";
			this.btnVaha.Size = new System.Drawing.Size(136, 30);
			this.btnVaha.TabIndex = 32;
			this.btnVaha.Text = "Zvážit balík";
			this.btnVaha.Visible = false;
			this.btnVaha.Click += new System.EventHandler(this.btnVaha_Click);
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.LightGreen;
			this.btnOK.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.btnOK.Location = new System.Drawing.Point(81, 144);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(136, 30);
			this.btnOK.TabIndex = 33;
			this.btnOK.Text = "Uzavřít balík";
			this.btnOK.Click += new System.EventHandler(this.btnBalikAkceOK_Click);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(3, 53);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(113, 17);
			this.label9.Text = "Váha netto (kg):";
			// 
			// lbBalikAkceCislo
			// 
			this.lbBalikAkceCislo.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lbBalikAkceCislo.Location = new System.Drawing.Point(40, 26);
			this.lbBalikAkceCislo.Name = "lbBalikAkceCislo";
			this.lbBalikAkceCislo.Size = new System.Drawing.Size(177, 17);
			this.lbBalikAkceCislo.Text = "123456789123456";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(2, 28);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 17);
			this.label5.Text = "Číslo:";
			// 
			// lbVahaNetto
			// 
			this.lbVahaNetto.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lbVahaNetto.Location = new System.Drawing.Point(117, 52);
			this.lbVahaNetto.Name = "lbVahaNetto";
			this.lbVahaNetto.Size = new System.Drawing.Size(100, 20);
			this.lbVahaNetto.Text = "999,99";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 81);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(113, 17);
			this.label2.Text = "Váha brutto (kg):";
			// 
			// tbVaha
			// 
			this.tbVaha.BackColor = System.Drawing.Color.LightGreen;
			this.tbVaha.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.tbVaha.Location = new System.Drawing.Point(117, 75);
			this.tbVaha.Name = "tbVaha";
			this.tbVaha.Size = new System.Drawing.Size(100, 24);
			this.tbVaha.TabIndex = 259;
			this.tbVaha.TextChanged += new System.EventHandler(this.tbVaha_TextChanged);
			this.tbVaha.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbVaha_KeyDown);
			this.tbVaha.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbVaha_KeyPress);
			// 
			// lbNacitam
			// 
			this.lbNacitam.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.lbNacitam.Location = new System.Drawing.Point(86, 108);
			this.lbNacitam.Name = "lbNacitam";
			this.lbNacitam.Size = new System.Drawing.Size(126, 20);
			this.lbNacitam.Text = "načítám z váhy ...";
			this.lbNacitam.Visible = false;
			// 
			// FrmBalik
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Yellow;
			this.ClientSize = new System.Drawing.Size(220, 185);
			this.ControlBox = false;
			this.Controls.Add(this.lbNacitam);
			this.Controls.Add(this.tbVaha);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lbVahaNetto);
			this.Controls.Add(this.btnBalikAkceStorno);
			this.Controls.Add(this.btnVaha);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.lbBalikAkceCislo);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lbCaption);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Location = new System.Drawing.Point(10, 97);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmBalik";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FrmBalik_Load);
			this.ResumeLayout(false);

			}
		}


	}
