/*
 * Shows a server-computed summary of the open document and lets the user delete items or submit
 * it. The constructor sets captions and calls updateTable, which queries the server and fills the
 * labels. The items button opens FrmList, deletes the marked rows on the server, zeroes the
 * matching rows in the item form's table and reloads the summary. Finish optionally asks for a
 * note and sends the import request. The caller learns the outcome from DialogResult: Abort on a
 * communication error, Cancel on back, and OK after an import or when the document has no items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace WelviVio
{
	/// <summary>
	/// Document import and print.
	/// </summary>
	public partial class FrmOrdActSummary : Form
	{
        private Configuration conf;
		private phCommSync pc;
        private int dokladType;
		/// <summary>
		/// Sent as the third field of the FINISH request.
		/// </summary>
		private string pT = "";
		/// <summary>
		/// Index 0 is shown when the server's state field is "0", and index 1 for any other value.
		/// </summary>
		private string[] orderStates = {"kompletní", "neúplná"};
		private FrmOrderItem item;
        private FrmCheckerFinish frmCheckerFinish;


		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="conf">Configuration.</param>
		/// <param name="pc">Communication with server.</param>
		/// <param name="dokladType">Document type.</param>
		/// <param name="item">Item entry form.</param>
        public FrmOrdActSummary(Configuration conf, phCommSync pc, int dokladType, FrmOrderItem item)
		{
			InitializeComponent();

			this.pc = pc;
			this.item = item; 
			this.dokladType = dokladType;
            this.conf = conf;

            // Show prices if allowed.
			lbPrice.Visible = lbPriceVAT.Visible = lbPriceVATcapt.Visible = lbPriceCapt.Visible = !conf.hidePrice;

            // Display text
            this.Text = conf.names[Math.Abs(dokladType)];
            // Names are indexed by the absolute type, so types 2 and -2 share a caption.
            lbCaption.Text = conf.names[Math.Abs(dokladType)] + " - shrnutí";
			chPrint.Checked = conf.defaultPrint;
            btnFinish.Visible = true;

            // Update items.
			updateTable();
		}

		#endregion Constructors

		#region Data flow

		/// <summary>
		/// Update table content.
		/// </summary>
		internal void updateTable()
		{
			// A good reply is ">>" followed by at least six pipe-separated fields: state, price
			// without VAT, price with VAT, item count, units and a format value. For example,
			// ">>0|100|121|3|5.5|" gives a complete state, 3 items and "5,5" units, and the sixth
			// field is empty.
			string response = pc.getResponse("ORDSUMMARY:" + dokladType + ":");
			if (!response.StartsWith(">>"))
			{
				MessageBox.Show("Chyba komunikace");
				DialogResult = DialogResult.Abort;
				this.Close();
				return;
			}

			response = response.Substring(2);
			string[] row = response.Split('|');
		
			// Check state.
            if (row[0] == "0") {
				lbCheck.Text = orderStates[0];
				lbCheck.ForeColor = Color.Green;
			}
			else {
				lbCheck.Text = orderStates[1];
				lbCheck.ForeColor = Color.Red;
			}

			// Update prices.
			if (row[5] == "")
			{
				lbPrice.Text = conf.FormatPrice((row[1]), true);
				lbPriceVAT.Text = conf.FormatPrice((row[2]), true);
			}
			else
			{
				// A non-empty sixth field is passed on to FormatPrice in place of the boolean
				// flag.
				lbPrice.Text = conf.FormatPrice((row[1]), row[5]);
				lbPriceVAT.Text = conf.FormatPrice((row[2]), row[5]);
			}
			// Dots become commas, so "5.5" is shown as "5,5".
			lbItems.Text = row[3].Replace('.',',');
			lbPieces.Text = row[4].Replace('.',',');

		}



        #endregion Data flow


        #region Event handlers

        private void btnBack_Click(object sender, EventArgs e)
		{
            // Go back.
            DialogResult = DialogResult.Cancel;
			this.Close();
		}

        /// <summary>
        /// Import document.
        /// </summary>
        /// <param name="note">Document note.</param>
        private void finish(string note)
        {
            // Close the form when the document has no items.
            string reply = "";
            // This tests the label text, so it relies on updateTable having run, and only the
            // exact text "0" matches.
            if (lbItems.Text == "0")
            {
                DialogResult = DialogResult.OK;
                this.Close();
                return;
            }

            // Import documnet.
			lbStatus.Visible = true;
			// The status must be painted before the blocking server call. The request is
			// "FINISH:type:pT:print flag:0:::note". For example, type 3 with printing on and note
			// "*" sends "FINISH:3::1:0:::*".
			this.Refresh();

            // Send import request to server.
            reply = pc.getResponse("FINISH:" + dokladType + ":" + pT + ":" + (chPrint.Checked ? "1" : "0") + ":0:::" + note);
			
			// Check errors.
			if (!reply.Contains("OK")) 
            {
                lbStatus.Text = "Chyba při importu dokladu";
				return;
			}

            // Display a document number.
			if (reply.Contains(":"))
            {
				// The text after the first colon is shown, so "OK:123" displays "Doklad 123".
				string labelData = reply.Substring(reply.IndexOf(':') + 1);
                lbStatus.Text = "Doklad " + labelData;
				lbStatus.Refresh();
				// Sleep blocks the UI thread for conf.wait seconds. The Refresh above is what
				// makes the number visible during that time.
				Thread.Sleep(conf.wait * 1000);
				DialogResult = DialogResult.OK;
				this.Close();
			}
			else
            {
                lbStatus.Text = "Chyba při importu dokladu";
            }
		}


		private void btnShowItems_Click(object sender, EventArgs e)
		{
			FrmList frm = new FrmList(conf, pc, dokladType);
			if (frm.ShowDialog() == DialogResult.OK)
			{
				// Rows with a non-empty column 8 are deleted on the server by their columns 0, 3
				// and 5.
				for (int i = frm.tableContent.GetLength(0) - 1; i >= 0; i--)
				{
					if (frm.tableContent[i, 8] != "") 
					{
						pc.getResponse("DELITEM:" + dokladType + ":" + frm.tableContent[i, 0] + ":" + frm.tableContent[i, 3] + ":" + frm.tableContent[i, 5]);

						for (int j = 0; j < item.tableContent.GetLength(0); j++)
						{
							// The first item row that matches column 0 and the numeric values of
							// columns 3 and 5 gets column 2 set to "0". A trailing "%" is removed
							// from the list's column 5 before parsing.
							if ((item.tableContent[j,0] == frm.tableContent[i,0]) && 
								(double.Parse(item.tableContent[j, 3])  == double.Parse(frm.tableContent[i, 3])) && 
								(double.Parse(item.tableContent[j, 5]) == double.Parse(frm.tableContent[i, 5].TrimEnd(new char []{'%'}))))
							{
								// Set to 0 when deleted.
								item.tableContent[j,2] = "0";
								break;
							}
						}
					}
				}
				updateTable();

			}
		}

        /// <summary>
        /// Submit a document.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            // Enter a note if needed.
			if (conf.useNote)
            {
				FrmNote frmNote = new FrmNote(conf, false, pc);
				// If the note dialog is not confirmed, nothing is submitted.
				if (frmNote.ShowDialog() == DialogResult.OK)
				{
					Refresh();
					finish(frmNote.tbNote.Text);
				}
			}
			else
            {
				// "*" is sent as the note when notes are disabled.
				finish("*");
			}
        }

        #endregion Event handlers

	}
}
