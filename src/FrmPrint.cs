/*
 * Shows the print jobs queued on the server behind pc, and prints or deletes the selected one. The
 * constructor loads the list through getQueue. Printing asks the server for the job's size with
 * PRINTLENGTH, fetches the text with PRINT, and sends it to a serial printer through printData.
 * Deleting sends DELPRINT and then reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;

namespace WelviVio
{
    public partial class FrmPrint : Form
    {
        private Configuration conf;
        private phCommSync pc;

        public FrmPrint(Configuration conf, phCommSync pc)
        {
            InitializeComponent();
            this.pc = pc;
            this.conf = conf;
            getQueue();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// All buttons stay disabled while loading. Refresh comes back on both the error path and
        /// the success path, but print and delete come back only when at least one job is listed.
        /// </summary>
        private void getQueue()
        {
            this.lbDocuments.Items.Clear();
            this.btnPrint.Enabled = false;
            this.btnRefresh.Enabled = false;
            this.btnDel.Enabled = false;
            string response = pc.getResponse("TOPRINT:" + 0 + ":");
            if (!response.StartsWith(">>"))
            {
                MessageBox.Show("Chyba při načítání seznamu dokladů");
                this.btnRefresh.Enabled = true;
                return;
            }
            response = response.Substring(2);
            // The reply ">>A;B;" becomes "A;B;" and then ["A","B"]. TrimEnd removes the trailing
            // separator, and the empty check below also skips blank entries.
            string[] docs = response.TrimEnd(';').Split(';');
            foreach (string doc in docs)
            {
                if (doc != "")
                {
                    this.lbDocuments.Items.Add(doc);
                }
            }
            if (this.lbDocuments.Items.Count > 0)
            {
                this.btnPrint.Enabled = true;
                this.btnDel.Enabled = true;
                // The last job in the list is preselected, so print and delete have a SelectedItem
                // to work with.
                this.lbDocuments.SelectedIndex = this.lbDocuments.Items.Count - 1;
            }
            this.btnRefresh.Enabled = true;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            getQueue();
        }

        /// <summary>
        /// Splits data into chunks of at most 200 characters, with a 350 ms pause after each. For
        /// example, 450 characters are sent as 200, 200 and 50. Code page 852 is single-byte, so
        /// line.Length matches the byte count. Errors are reported here and not rethrown.
        /// </summary>
        internal void printData(string data)
        {
            SerialPort comm = new SerialPort("COM" + conf.com, 19200, Parity.None, 8, StopBits.One);
            try
            {
                Thread.Sleep(50);
                comm.Open();
                List<string> lines = new List<string>();
                Thread.Sleep(1000);
                while (data.Length > 200)
                {
                    lines.Add(data.Substring(0, 200));
                    data = data.Substring(200);
                }
                lines.Add(data);
                foreach (string line in lines)
                {
                    comm.Write(System.Text.Encoding.GetEncoding(852).GetBytes(line), 0, line.Length);
                    Thread.Sleep(350);
                }
                comm.WriteLine("");
                comm.Close();
            }
            catch (Exception)
            {
                try
                {
                    comm.Close();
                }
                catch
                {
                }
                MessageBox.Show("Chyba tiskárny, Zkontrolujte prosím tiskárnu.");
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                printData(" ");
                string response = pc.getResponse("PRINTLENGTH:" + 0 + ":" + this.lbDocuments.SelectedItem.ToString());
                // The first two characters are dropped without checking for ">>". A reply that is
                // not a number, or having no selection, ends in the catch below.
                int queuesize = int.Parse(response.Substring(2));
                string received = pc.getResponsePrint("PRINT:" + 0 + ":" + this.lbDocuments.SelectedItem.ToString(),queuesize);
                if (!received.StartsWith(">>"))
                {
                    MessageBox.Show("Chyba při přenosu dat k tisku");
                    return;
                }
                // printData handles its own failures, so a printer error shows the printer message
                // rather than the one below.
                printData(received.Substring(2));
            }
            catch (Exception)
            {
                MessageBox.Show("Chyba při tisku");
            }
        }

        private void btnBack_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                // A null SelectedItem throws here and is reported by the catch.
                string response = pc.getResponse("DELPRINT:" + 0 + ":" + this.lbDocuments.SelectedItem.ToString());
                if (!response.StartsWith(">>"))
                {
                    MessageBox.Show("Chyba při výmazu dokladu");
                    return;
                }
                getQueue();
            }
            catch
            {
                MessageBox.Show("Chyba při výmazu dokladu.");
            }
        }
    }
}
