/*
 * A small borderless form that shows the current activity or location for editing; pressing Enter
 * closes it, and the edited text stays in the internal tbCin field for code in the same assembly.
 */
using System.Windows.Forms;

namespace WelviVio
{
	/// <summary>
	/// Entry of activity or location.
	/// </summary>
    public partial class FrmCinnost : Form
    {
        #region Contructors

        /// <summary>
		/// Contructor
		/// </summary>
		/// <param name="cinnost">Current activity.</param>
        public FrmCinnost(string cinnost)
		{
			InitializeComponent();
            
            tbCin.Text = cinnost;
            tbCin.Focus();
            // Selecting the prefilled text lets the first keystroke replace it.
            tbCin.SelectAll();

		}
        #endregion Contructors

        #region Event handlers

        private void tbCin_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') {
                this.Close();
            }
        }

        #endregion Event handlers

    }
}
