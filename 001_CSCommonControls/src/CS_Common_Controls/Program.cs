using System;
using System.Windows.Forms;

namespace CS_Common_Controls
{
    static class Program
    {
        /// <summary>
        ///    The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before the first window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
