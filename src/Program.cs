/*
 * Starts the Windows Forms application: turns on visual styles, sets GDI text rendering as the
 * default, then runs frmPai until it closes.
 */
using System;
using System.Windows.Forms;

namespace EOL_Win
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmPai());

        }
    }

}
