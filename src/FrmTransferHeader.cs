/*
 * Builds the header of a transfer document from three server lookups: source and target stores,
 * cost centres, and the default store pair. After the stores are chosen, it sends a creation
 * request and opens FrmTransferItem for the lines. The constructor fills the combo boxes through
 * updateTables, and every selection change re-checks whether Next may be enabled. The relocation
 * button switches the form into a mode that hides the store pickers and sends a different creation
 * request.
 */
using System;
using System.Windows.Forms;
using System.Linq;

namespace WelviVio
{
    public partial class FrmTransferHeader : Form
    {
        Configuration conf;
        phCommSync pc;
        /// <summary>
        /// Sent unchanged as the first field of the TRANCREATE request.
        /// </summary>
        int dokladType;


        public FrmTransferHeader(Configuration conf, phCommSync pc,string caption,int dokladType)
        {
            InitializeComponent();
            this.pc = pc;
            this.Text = caption;
            this.conf = conf;
            this.dokladType = dokladType;
            // The relocation toggle is offered only when the configuration enables activities.
            btnUmisteni.Visible = conf.useActivity;
            // Runs from the constructor, so a communication error sets DialogResult to Abort
            // before the form is shown.
            updateTables();
        }

        string centre = ""; 

        private void updateTables()
        {
            string response;
            response = pc.getResponse("STOCKS:4:");
            if (!response.StartsWith(">>"))
            {
                MessageBox.Show("Chyba komunikace");
                DialogResult = DialogResult.Abort;
                return;
            }

            response = response.Substring(2);
            string[] split;
            string[] operationArr;

            // Trailing separators are trimmed so Split yields no empty final entry.
            response = response.TrimEnd(';');

            split = response.Split(';');

            foreach (string s in split)
            {
                // Entries are "id^name" and become "(id) name", for example "5^Main" gives "(5)
                // Main". Entries without '^' are skipped.
                if (!s.Contains('^'))
                    continue;
                operationArr = s.Split('^');
                cbSrcStore.Items.Add("(" + operationArr[0] + ") " + operationArr[1]);
                // Only ids above zero are offered as targets, so "0^X" appears only as a source. A
                // non-numeric id makes int.Parse throw.
                if(int.Parse(operationArr[0])>0)
                    cbTargetStore.Items.Add("(" + operationArr[0] + ") " + operationArr[1]);
            }

            response = pc.getResponse("CENTRES:0:");
            if (!response.StartsWith(">>"))
            {
                MessageBox.Show("Chyba komunikace");
                DialogResult = DialogResult.Abort;
                return;
            }

            response = response.Substring(2);
            response = response.TrimEnd(';');

            split = response.Split(';');
            // The "-" entry has no ")", so choosing it or choosing nothing sends an empty centre.
            cbSrcCentre.Items.Add("-");
            cbTargetCentre.Items.Add("-");
            foreach (string s in split)
            {
                if (s.Contains('^'))
                {
                    operationArr = s.Split('^');
                    cbSrcCentre.Items.Add("(" + operationArr[0] + ") " + operationArr[1]);
                    cbTargetCentre.Items.Add("(" + operationArr[0] + ") " + operationArr[1]);
                }
            }


            response = pc.getResponse("TRANSDEF:0:");
            if (!response.StartsWith(">>"))
            {
                MessageBox.Show("Chyba komunikace");
                DialogResult = DialogResult.Abort;
                return;
            }
            response = response.Substring(2);
            // Expects at least two fields, the default source id and the default target id.
            split = response.Split(';');
            trySelect(split[0], cbSrcStore);
            trySelect(split[1], cbTargetStore);
            checkContinue();
        }

        private void checkContinue()
        {
            try
            {
                // A null selection throws and is swallowed, which leaves btnNext in its current
                // state. The designer starts it disabled.
                if (cbSrcStore.SelectedItem.ToString().Contains(")")
                    && cbTargetStore.SelectedItem.ToString().Contains(")"))
                    btnNext.Enabled = true;
                else
                    btnNext.Enabled = false;

            }
            catch
            { }
        }

        private void trySelect(string id, ComboBox cbStore)
        {
            foreach (object o in cbStore.Items)
            {
                // Matching on the whole "(id)" prefix keeps id 1 from matching "(12) ...".
                if (o.ToString().StartsWith("(" + id + ")"))
                {
                    cbStore.SelectedItem = o;
                    return;
                }
            }
            // Without a match, the first item is chosen. Either assignment raises
            // SelectedIndexChanged, which calls checkContinue.
            if (cbStore.Items.Count > 0)
                cbStore.SelectedIndex = 0;
        }


        private void button3_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (lbUmisteni.Visible)
            {
                // In relocation mode the store pickers are bypassed and a type-2 CREATE request is
                // sent with -1 in its fourth field.
                string response = pc.getResponse("CREATE:" + 2 + ":" + centre + ":" + -1 + ":Změna umístění::");
                if (response != "OK")
                {
                    MessageBox.Show(response);
                    return;
                }
                FrmTransferItem fti= new FrmTransferItem(conf, pc, true);
                // The header closes only when the item form returns OK. Otherwise the user stays
                // here.
                if (fti.ShowDialog() == DialogResult.OK)
                    Close();

                return;
            }


            // Takes the text between "(" and the first ")": for "(12) Main", IndexOf gives 3, so
            // Substring(1, 2) returns "12".
            string src = cbSrcStore.SelectedItem.ToString().Substring(1, cbSrcStore.SelectedItem.ToString().IndexOf(')') - 1);
            string target = cbTargetStore.SelectedItem.ToString().Substring(1, cbTargetStore.SelectedItem.ToString().IndexOf(')') - 1);
            string srcCentre = "";
            string targetCentre = "";

            try
            {
                if (cbSrcCentre.SelectedItem.ToString().Contains(")"))
                    srcCentre = cbSrcCentre.SelectedItem.ToString().Substring(1, cbSrcCentre.SelectedItem.ToString().IndexOf(')') - 1);
            }
            catch { }

            try
            {
                if (cbTargetCentre.SelectedItem.ToString().Contains(")"))
                    targetCentre = cbTargetCentre.SelectedItem.ToString().Substring(1, cbTargetCentre.SelectedItem.ToString().IndexOf(')') - 1);
            }
            catch { }

            string response2 = pc.getResponse("TRANCREATE:" + dokladType + ":" + src + ":" + target + 
                ":" + srcCentre + ":" + targetCentre+":");

            // Any reply other than exactly "OK" is shown to the user as the error text.
            if (response2 != "OK")
            {
                MessageBox.Show(response2);
                return;
            }

            FrmTransferItem fti2 = new FrmTransferItem(conf, pc, false);
            if (fti2.ShowDialog() == DialogResult.OK)
                Close();
        }

        private void tbPairBy_GotFocus(object sender, EventArgs e)
        {
            conf.lastFocused = sender;
        }

        private void cbSrcStore_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkContinue();
        }

        private void btnUmisteni_Click(object sender, EventArgs e)
        {
            // Visibility of the target label decides the direction, so repeated clicks alternate
            // between the two modes. lbUmisteni occupies the rows where the store pickers were.
            bool b = !lbTargetStore.Visible;
            lbSourceStore0.Visible = cbSrcStore.Visible = lbTargetStore.Visible = cbTargetStore.Visible = b;
            lbUmisteni.Visible = !lbUmisteni.Visible;
        }

        private void FrmTransferHeader_Load(object sender, EventArgs e)
        {

        }


    }
}
