/*
 * Hosts the service. The constructor picks the event-log source and log from the arguments,
 * registers the source if it is missing, and starts a 10-second timer and a foreground thread that
 * idles until stopped. OnStart clears the service log file, starts USB hub watching and
 * initializes the data collection interface, then reports start-pending and running to the service
 * control manager. OnStop disposes the data collection interface and clears the shared flag so the
 * idle thread exits. The event log lives in a static field, so WriteMessage and every handler
 * write to the log set up by the most recently constructed instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using CS_Tools;

namespace PulseWindowsService
{
    public class PulseService : ServiceBase
    {
        /// <summary>
        /// Read by ServiceLoop about once per second. OnStop sets it to false, which lets that loop
        /// end.
        /// </summary>
        private static bool _serviceRunning = true;
        public static System.Diagnostics.EventLog eventLog1;

        #region Service Software implementation
        #region PInvokes

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool SetServiceStatus(IntPtr handle, ref ServiceStatus serviceStatus);

        [System.Diagnostics.Conditional("DEBUG_SERVICE")]
        private static void DebugMode()
        {
            System.Diagnostics.Debugger.Break();
        }

        #endregion
        #endregion

        private System.ComponentModel.IContainer components = null;

        public PulseService(string[] args)
        {
            InitializeComponent();
            string strServiceName = "PulseService";
            string strLogName = "Pulse Service Log";

            // The first argument overrides the event source name and the second overrides the log
            // name. For example, args {"PulseA"} gives source "PulseA" writing to "Pulse Service
            // Log". ServiceName stays the value set in InitializeComponent either way.
            if (args.Count() > 0)
            {
                strServiceName = args[0];
            }

            if (args.Count() > 1)
            {
                strLogName = args[1];
            }

            eventLog1 = new System.Diagnostics.EventLog();
            // The source is only registered when absent, so a later run with a different log name
            // leaves the existing registration in place.
            if (!System.Diagnostics.EventLog.SourceExists(strServiceName))
            {
                System.Diagnostics.EventLog.CreateEventSource(strServiceName, strLogName);
            }

            eventLog1.Source = strServiceName;
            eventLog1.Log = strLogName;

            // Fires every 10,000 ms (10 s) into OnTimer, starting at construction rather than at
            // OnStart.
            System.Timers.Timer timer = new System.Timers.Timer();
            timer.Interval = 10000;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimer);
            timer.Start();

            // This thread is not marked as background, so it keeps the process alive until OnStop
            // clears _serviceRunning. It then exits within about one second.
            System.Threading.Thread serviceThread = new System.Threading.Thread(ServiceLoop);
            serviceThread.Start();
        }

        private static void ServiceLoop()
        {
            while (_serviceRunning)
            {
                System.Threading.Thread.Sleep(1000);
            }
        }

        public void OnTimer(object sender, System.Timers.ElapsedEventArgs args)
        {
        }

        /// <summary>
        /// Writes through the static log, so this only works after a PulseService has been constructed.
        /// </summary>
        public static void WriteMessage(string t_message)
        {
            eventLog1.WriteEntry(t_message);
        }

        protected override void OnStart(string[] args)
        {
            eventLog1.WriteEntry("Pulse Service: Starting");
            // A failure to delete the file is caught, so a locked log file does not stop startup.
            if (File.Exists(Tools.ServiceLogFilePath))
            {
                try
                {
                    File.Delete(Tools.ServiceLogFilePath);
                }
                catch (Exception exception)
                {
                    string result = string.Format("Error deleting debug log file. {0}", exception.Message);
                }
            }

            USBInsertRemoveDetection.Initialize();

            // An initialization failure is appended to exception.txt in the configured log
            // directory instead of being thrown, so the service still goes on to report Running.
            try
            {
                DataCollectionWrapperInterface.Initialize();
            }
            catch (Exception err)
            {
                var logFile = Path.Combine(Tools.ConfigAppService.LogDirectory, "exception.txt");
                CS_Tools.CommonTools.AppendToFile(logFile, "Failed to initialize the DataCollectionWrapperInterface because: " + Environment.NewLine + err.Message);
            }

            // Update the service state to Start Pending.
            ServiceStatus serviceStatus = new ServiceStatus();
            // Both status updates reuse one struct whose other fields stay zero. The 100,000 ms
            // wait hint tells the control manager how long start-pending may last, and Running is
            // reported right after.
            serviceStatus.dwCurrentState = ServiceState.SERVICE_START_PENDING;
            serviceStatus.dwWaitHint = 100000;
            SetServiceStatus(this.ServiceHandle, ref serviceStatus);

            // Update the service state to Running.
            serviceStatus.dwCurrentState = ServiceState.SERVICE_RUNNING;
            SetServiceStatus(this.ServiceHandle, ref serviceStatus);
        }

        protected override void OnStop()
        {
            eventLog1.WriteEntry("Pulse Service: Stopping");
            // embed try - catch to avoid service crash
            try
            {
                DataCollectionWrapperInterface.Dispose();
            }
            catch (Exception ex)
            {
                // Only the first failure is recorded here: when exception.txt already exists the
                // message is dropped, whereas OnStart appends to the same file.
                var logFile = Path.Combine(Tools.ConfigAppService.LogDirectory, "exception.txt");
                if (!File.Exists(logFile))
                {
                    using (StreamWriter sw = File.CreateText(logFile))
                    {
                        sw.WriteLine("Still broken: {0}\n", ex.Message);
                    }
                }
            }
            // Set after the dispose attempt, so the idle thread is released whether or not Dispose
            // threw.
            _serviceRunning = false;
        }

        protected override void OnContinue()
        {
            eventLog1.WriteEntry("Pulse: In OnContinue.");
        }

        protected override void OnPause()
        {
            eventLog1.WriteEntry("Pulse: In OnPause.");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// These values are the Win32 current-state codes for SERVICE_STATUS, which
        /// SetServiceStatus reads from dwCurrentState.
        /// </summary>
        public enum ServiceState
        {
            SERVICE_STOPPED = 0x00000001,
            SERVICE_START_PENDING = 0x00000002,
            SERVICE_STOP_PENDING = 0x00000003,
            SERVICE_RUNNING = 0x00000004,
            SERVICE_CONTINUE_PENDING = 0x00000005,
            SERVICE_PAUSE_PENDING = 0x00000006,
            SERVICE_PAUSED = 0x00000007,
        }

        /// <summary>
        /// Field order and 32-bit sizes mirror the native SERVICE_STATUS layout, because the struct
        /// is passed by reference to advapi32.
        /// </summary>
        public struct ServiceStatus
        {
            public int dwServiceType;
            public ServiceState dwCurrentState;
            public int dwControlsAccepted;
            public int dwWin32ExitCode;
            public int dwServiceSpecificExitCode;
            public int dwCheckPoint;
            public int dwWaitHint;
        };

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.ServiceName = "PULSE Service";
        }
        #endregion
    }
}
