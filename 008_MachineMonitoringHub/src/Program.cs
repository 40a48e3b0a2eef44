using System;
using System.Windows.Forms;

namespace MachineMonitoringHub
{
    static class Program
    {
        /// <summary>
        /// Starts the desktop program: the main window connects to the service through the edge
        /// client and ends the program when that fails.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainHub mainHub = new MainHub();
            if (mainHub.Started)
            {
                Application.Run(mainHub);
            }
            // The edge client's threads would keep the process alive.
            Environment.Exit(0);
        }
    }
}
