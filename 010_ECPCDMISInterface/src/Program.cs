using System;
using System.Windows.Forms;
using CS_PCDMIS_Automation;
using CS_PulseEC_Interface;
using CS_Tools;
using EC_PCDMIS_Interface.Properties;

namespace EC_PCDMIS_Interface
{
    static class Program
    {
        /// <summary>
        /// Tray program: publishes the measuring program's events until Exit is chosen from the
        /// tray icon's menu, which also shows the log window. --debug turns debug logging on.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            ConfigPcdmis.ZoneId = Log.Zone("PC-DMIS").ID;
            ECConfig.ZoneId = Log.Zone("EdgeClient").ID;
            LogManager.Instance.DebugOnStartup = LogManager.Instance.EnableDebugLogging = Array.IndexOf(args, "--debug") >= 0;
            LogManager.Prime();

            Application.EnableVisualStyles();
            LogView logView = new LogView();
            NotifyIcon trayIcon = new NotifyIcon();
            trayIcon.Icon = Resources.PulseIcon;
            trayIcon.Text = "Pulse PC-DMIS";
            trayIcon.ContextMenu = new ContextMenu(new MenuItem[] {
                new MenuItem("Show Log", logView.menuShow),
                new MenuItem("Exit", (sender, e) => Application.ExitThread()) });
            trayIcon.Visible = true;

            using (PcdmisEdgeClientManager manager = new PcdmisEdgeClientManager())
            {
                manager.Initialize();
                Application.Run();
            }
            trayIcon.Visible = false;
        }
    }
}
