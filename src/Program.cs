/*
 * Runs FrmMain as the Windows Forms main window and shows any exception that escapes it in a
 * message box.
 */
using System;
using System.Windows.Forms;

namespace WelviVio
{
    static class Program
    {
        [MTAThread]
        static void Main(string[] args)
        {
            try
            {
                Application.Run(new FrmMain());
            }
            catch (Exception ex)
            {
                // Only the exception's message text is shown; then Main returns and the program
                // ends.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
