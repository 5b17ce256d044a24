/*
 * Shows a summary of the current transfer document and lets the user review, finish or leave it.
 * On construction it asks pc for a SUMMARY and shows the item count and unit total. From here the
 * user can open the item list to delete rows, pick a target activity (only when isManipulation is
 * set), and send FINISH. The form reports its outcome through DialogResult: OK when finished or
 * empty, Cancel on back, and Retry when the summary reply is malformed. Every command sends type 2
 * instead of dokladType when isManipulation is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio
{
    public class FrmTransferSummary : Form
    {
        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label lbCaption;
        private Label lbItems;
        private Label lbPieces;
        private Label label5;
        private Label lbSrcStock;
        private Label lbTargetStock;
        private Label lbTargetStore;
        private Label lbSrcStore;
        private Button btnShowItems;
        private Button btnBack;
        private Label label8;
        private CheckBox chPrint;
        private Label lbStatus;
        private Button btnFinish;
        private LinkLabel llCinS;
        private Label lbCinCaptS;
        private Configuration conf;
        private phCommSync pc;
        /// <summary>
        /// Document type sent with SUMMARY, FINISH and DELITEM, except in manipulation mode, where
        /// 2 is sent instead.
        /// </summary>
        private int dokladType;
        /// <summary>
        /// When true, shows the target link and its caption, and every command uses type 2.
        /// </summary>
        private bool isManipulation;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.lbSrcStock = new System.Windows.Forms.Label();
            this.lbTargetStock = new System.Windows.Forms.Label();
            this.lbTargetStore = new System.Windows.Forms.Label();
            this.lbSrcStore = new System.Windows.Forms.Label();
            this.btnShowItems = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.chPrint = new System.Windows.Forms.CheckBox();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btnFinish = new System.Windows.Forms.Button();
            this.llCinS = new System.Windows.Forms.LinkLabel();
            this.lbCinCaptS = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 28);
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
            this.lbCaption.Text = "Převodka - přehled";
            this.lbCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbItems
            // 
            this.lbItems.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbItems.Location = new System.Drawing.Point(65, 27);
            this.lbItems.Name = "lbItems";
            this.lbItems.Size = new System.Drawing.Size(57, 20);
            this.lbItems.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbPieces
            // 
            this.lbPieces.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbPieces.Location = new System.Drawing.Point(166, 27);
            this.lbPieces.Name = "lbPieces";
            this.lbPieces.Size = new System.Drawing.Size(68, 20);
            this.lbPieces.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(128, 28);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 20);
            this.label5.Text = "MJ:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbSrcStock
            // 
            this.lbSrcStock.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbSrcStock.Location = new System.Drawing.Point(108, 52);
            this.lbSrcStock.Name = "lbSrcStock";
            this.lbSrcStock.Size = new System.Drawing.Size(117, 20);
            this.lbSrcStock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbSrcStock.Visible = false;
            // 
            // lbTargetStock
            // 
            this.lbTargetStock.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbTargetStock.Location = new System.Drawing.Point(108, 77);
            this.lbTargetStock.Name = "lbTargetStock";
            this.lbTargetStock.Size = new System.Drawing.Size(117, 20);
            this.lbTargetStock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbTargetStock.Visible = false;
            // 
            // lbTargetStore
            // 
            this.lbTargetStore.Location = new System.Drawing.Point(6, 79);
            this.lbTargetStore.Name = "lbTargetStore";
            this.lbTargetStore.Size = new System.Drawing.Size(85, 20);
            this.lbTargetStore.Text = "Cílový sklad:";
            this.lbTargetStore.Visible = false;
            // 
            // lbSrcStore
            // 
            this.lbSrcStore.Location = new System.Drawing.Point(6, 54);
            this.lbSrcStore.Name = "lbSrcStore";
            this.lbSrcStore.Size = new System.Drawing.Size(103, 20);
            this.lbSrcStore.Text = "Zdrojový sklad:";
            this.lbSrcStore.Visible = false;
            // 
            // btnShowItems
            // 
            this.btnShowItems.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnShowItems.Location = new System.Drawing.Point(3, 100);
            this.btnShowItems.Name = "btnShowItems";
            this.btnShowItems.Size = new System.Drawing.Size(227, 35);
            this.btnShowItems.TabIndex = 24;
            this.btnShowItems.Text = "Zobrazit položky";
            this.btnShowItems.Click += new System.EventHandler(this.btnShowItems_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.Color.LightCoral;
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(3, 215);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(81, 35);
            this.btnBack.TabIndex = 25;
            this.btnBack.Text = "< Zpět";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(41, 252);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(194, 15);
            this.label8.Text = "LorsaTor CE - RalleZa s.r.o. (c) 2010";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chPrint
            // 
            this.chPrint.Location = new System.Drawing.Point(3, 180);
            this.chPrint.Name = "chPrint";
            this.chPrint.Size = new System.Drawing.Size(81, 20);
            this.chPrint.TabIndex = 28;
            this.chPrint.Text = "Tisk";
            this.chPrint.CheckStateChanged += new System.EventHandler(this.chPrint_CheckStateChanged);
            // 
            // lbStatus
            // 
            this.lbStatus.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.lbStatus.Location = new System.Drawing.Point(31, 141);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(199, 20);
            this.lbStatus.Text = "Probíha import dokladu...";
            this.lbStatus.Visible = false;
            // 
            // btnFinish
            // 
            this.btnFinish.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnFinish.Location = new System.Drawing.Point(90, 215);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(140, 35);
            this.btnFinish.TabIndex = 40;
            this.btnFinish.Text = "Dokončit";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // llCinS
            // 
            this.llCinS.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
            this.llCinS.Location = new System.Drawing.Point(143, 161);
            this.llCinS.Name = "llCinS";
            this.llCinS.Size = new System.Drawing.Size(87, 20);
            this.llCinS.TabIndex = 216;
            this.llCinS.Text = "NEDEF.";
            this.llCinS.Click += new System.EventHandler(this.llCinS_Click);
            // 
            // lbCinCaptS
            // 
            this.lbCinCaptS.Location = new System.Drawing.Point(8, 162);
            this.lbCinCaptS.Name = "lbCinCaptS";
            this.lbCinCaptS.Size = new System.Drawing.Size(133, 15);
            this.lbCinCaptS.Text = "Cíl. čin./umístění:";
            // 
            // FrmTransferSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.llCinS);
            this.Controls.Add(this.lbCinCaptS);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.chPrint);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnShowItems);
            this.Controls.Add(this.lbSrcStock);
            this.Controls.Add(this.lbTargetStock);
            this.Controls.Add(this.lbTargetStore);
            this.Controls.Add(this.lbSrcStore);
            this.Controls.Add(this.lbPieces);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lbItems);
            this.Controls.Add(this.lbCaption);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnFinish);
            this.Name = "FrmTransferSummary";
            this.Text = "Přehled";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        #endregion


        /// <summary>
        /// Fields are set before the target prompt and before updateTable, which both rely on them;
        /// in manipulation mode the target dialog opens before this form is shown.
        /// </summary>
        public FrmTransferSummary(Configuration conf, phCommSync pc, int dokladType, bool isManipulation)
        {
            InitializeComponent();

            this.pc = pc;
            this.dokladType = dokladType;
            this.conf = conf;
            this.isManipulation = isManipulation;
            llCinS.Visible = lbCinCaptS.Visible = isManipulation;
            if (isManipulation)
                this.llCinS_Click(llCinS, null);
            chPrint.Checked = conf.defaultPrint;

            updateTable();
        }

        internal void updateTable()
        {
            // The reply is expected as '>>' followed by pipe-separated fields; for example
            // '>>3|12.5' shows 3 items and 12,5 units, and only the first two fields are read.
            string tmp = pc.getResponse("SUMMARY:" + (isManipulation ? 2 : dokladType) + ":");
            if (!tmp.StartsWith(">>"))
            {
                MessageBox.Show("Chyba komunikace");
                this.DialogResult = DialogResult.Retry;
                // When called from the constructor the form isn't visible yet, so closing is
                // deferred to the Load event through closeWithRetry.
                if (this.Visible)
                    this.Close();
                else
                    this.Load += new System.EventHandler(this.closeWithRetry);
                return;
            }

            tmp = tmp.Substring(2);
            string[] splits = tmp.Split('|');

            // The decimal point is shown as a comma.
            lbItems.Text = splits[0].Replace('.', ',');
            lbPieces.Text = splits[1].Replace('.', ',');
        }

        private void closeWithRetry(object sender, EventArgs e)
        {
            // Unsubscribes so this runs only once per deferred close.
            this.Load -= new System.EventHandler(this.closeWithRetry);
            this.DialogResult = DialogResult.Retry;
            this.Close();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void finish(string note, bool isManipulation, string targetActivity)
        {
            // If the item count text is exactly "0", the form closes with OK without sending
            // FINISH.
            if (lbItems.Text == "0")
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
                return;
            }

            lbStatus.Visible = true;
            // Forces the status label to paint before the blocking request.
            this.Refresh();

            string resp;
            
            if (isManipulation)
                resp = pc.getResponse("FINISH:" + 2 + ":" + "/" + 0 + ":" + (chPrint.Checked ? "1" : "0") + "::" + targetActivity + ":Změna umístění");
            else
                resp = pc.getResponse("FINISH:" + dokladType + ":" + (chPrint.Checked ? "1" : "0") + ":" + note);

            // On failure the form stays open, so the user can try again or go back.
            if (!resp.Contains("OK"))
            {
                lbStatus.Text = "Chyba při importu dokladu";
                return;
            }

            if (resp.Contains(":"))
            {
                // Text after the first colon is shown as the document caption; for example
                // 'OK:P123' shows 'Doklad P123'. The form then blocks for conf.wait seconds before
                // closing.
                string caption = resp.Substring(resp.IndexOf(':') + 1);
                lbStatus.Text = "Doklad " + caption;
                lbStatus.Refresh();
                System.Threading.Thread.Sleep(conf.wait * 1000);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
                lbStatus.Text = "Chyba při importu dokladu";
        }

        private void btnShowItems_Click(object sender, EventArgs e)
        {
            FrmList f = new FrmList(this.conf, this.pc, (isManipulation ? 2 : this.dokladType));
            DialogResult dr = f.ShowDialog();

            if (dr == DialogResult.OK)
            {
                // Walks from the last row down, so a remote renumbering after a delete cannot
                // shift lower indices still to be sent; a row is deleted when column 8 is
                // non-empty.
                for (int i = (f.tableContent.GetLength(0) - 1); i >= 0; i--)
                    if (f.tableContent[i, 8] != "")
                        pc.getResponse("DELITEM:" + (isManipulation ? 2 : dokladType) + ":" + i);
                updateTable();
            }
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            if (conf.useNote)
            {
                FrmNote note = new FrmNote(conf, false,pc);
                if (note.ShowDialog() == DialogResult.OK)
                {
                    // The "NEDEF." placeholder is stripped, so an undefined target is sent as
                    // empty.
                    finish(note.tbNote.Text, isManipulation, llCinS.Text.Replace("NEDEF.", ""));
                }
            }
            else
            {
                // Without a note prompt, "*" is sent as the note.
                finish("*", isManipulation, llCinS.Text.Replace("NEDEF.", ""));
            }
        }

        private void chPrint_CheckStateChanged(object sender, EventArgs e)
        {
            
        }

        private void llCin_Click(object sender, EventArgs e)
        {

        }

        private void llCinS_Click(object sender, EventArgs e)
        {
            // The current link text is passed to the dialog as its starting value.
            FrmCinnost f = new FrmCinnost(((LinkLabel)sender).Text);
            f.ShowDialog();
            // Percent signs are removed, and an empty result falls back to the "NEDEF."
            // placeholder.
            llCinS.Text = f.tbCin.Text.Replace("%", "");
            if (llCinS.Text == "")
                llCinS.Text = "NEDEF.";
        }

    }
}
