using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Linq;


using CS_Tools;

using CS_Common_Controls;
using CS_PulseEC_Interface;
using CS_PCDMIS_Automation;

using ZedGraph;

namespace MachineMonitoringHub
{
    public sealed class LogManager : IDisposable
    {
#region Statics
        /// <summary>
        /// volatile keeps the unlocked null check from seeing a half-built instance.
        /// </summary>
        private static volatile LogManager _Instance;

        private static object _syncRoot = new Object();
        
#endregion Statics



        // A list of all of the loggers so we can turn them on and off as needed
        private List<Log> _LocalLogList = new List<Log>();

        private static bool _Primed = false;

        /// <summary>   Only check for property change, if value is different from the attribute, set it. / </summary>
        /// <param name="attribute">[in,out] Attribute to evaluate and change/ </param>
        /// <param name="newValue"> The new value./ </param>
        /// <returns>   True if the property changed, otherwise false.  true to raise the property changed the event,
        ///             false to not./ </returns>
        private Boolean CheckPropertyChanged(ref String attribute, String newValue)
        {
            Boolean rtnVal = false;
            // The attribute is assigned and true is returned only when the values differ. The
            // string overload needs a non-null attribute, or Equals throws.
            if (!attribute.Equals(newValue))
            {
                rtnVal = true;
                attribute = newValue;
            }
            return rtnVal;
        }

        private Boolean CheckPropertyChanged(ref Int32 attribute, Int32 newValue)
        {
            Boolean rtnVal = false;
            if (!attribute.Equals(newValue))
            {
                rtnVal = true;
                attribute = newValue;
            }
            return rtnVal;
        }

        private Boolean CheckPropertyChanged(ref float attribute, float newValue)
        {
            Boolean rtnVal = false;
            // float.Equals treats NaN as equal to NaN, so setting NaN over NaN reports no change.
            if (!attribute.Equals(newValue))
            {
                rtnVal = true;
                attribute = newValue;
            }
            return rtnVal;
        }

        private Boolean CheckPropertyChanged(ref Boolean attribute, Boolean newValue)
        {
            Boolean rtnVal = false;
            if (!attribute.Equals(newValue))
            {
                rtnVal = true;
                attribute = newValue;
            }
            return rtnVal;
        }

        public Boolean DebugOnStartup
        {
            get { return _DebugOnStartup; }
            set { _DebugOnStartup = value; }
        }
        private Boolean _DebugOnStartup = false;

        public Boolean EnableDebugLogging
        {
            get { return _EnableDebugLogging; }
            set { _EnableDebugLogging = value; }
        }
        private Boolean _EnableDebugLogging = false;

        public String MainAppLogFilePath
        {
            get
            {
                String logFileStr = String.Empty;
                try
                {
                    // If building the path from the configuration throws, the error is logged and
                    // a fixed fallback path is returned instead, so callers always get a path.
                    logFileStr = System.IO.Path.Combine(Tools.ConfigAppGui.LogDirectory, "PulseGui.log" );
                }
                catch (Exception ex)
                {
                    Log.Global.Error("Failed to construct " + CommonTools.ReflectionFunctionName("MainAppLogFilePath") + " because: " + Environment.NewLine + ex.Message);
                    logFileStr = "C:\\ProgramData\\Vendor\\PULSE\\Logs\\Gui\\PulseGui.log";
                }
                return logFileStr;
            }
        }


        public Int32 ApplicationLogZones
        {
            get { return _ApplicationLogZones; }
            set { _ApplicationLogZones = value; }
        }
        private Int32 _ApplicationLogZones = 0;

        public static LogManager Instance
        {
            get
            {
                // Double-checked locking ensures only one instance is created across threads, and
                // the lock is taken only while it is still null.
                if (_Instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_Instance == null)
                        {
                            _Instance = new LogManager();
                        }
                    }
                }
                return _Instance;
            }
        }


		// EnumStart --enum PulseZones
        public enum PulseZones
        {
            /// <summary>
            /// Each value must be a distinct single bit, because OnLoggingChanged tests it against
            /// a bitmask.
            /// </summary>
            ZONE_ERROR = 0x1,
            ZONE_WARNING = 0x2,
            ZONE_GENERAL_INFO = 0x4,
            ZONE_DATA_COLLECTION_WRAPPER = 8,
            ZONE_GRAPHING = 0x10,
            ZONE_STATUS_INFO = 0x20,
            ZONE_HISTORY = 0x40,
            ZONE_DATAMANAGER_INFO = 0x80,
            ZONE_DASHBOARDVIEW_INFO = 0x100,
            ZONE_DATA_COLLECTION_INFO = 0x200,
            ZONE_PCD_INTERFACE_INFO = 0x400,
            ZONE_ALERTS_INFO = 0x800,
        }
        // EnumEnd
        
        public void Prime()
        {
            // The _Primed flag is static, so Prime does its work only once per process and later
            // calls do nothing.
            if ( _Primed ) { return; }
            // These calls must run before _Primed is set, since PrimeLog returns at once after
            // priming. Log.Global is primed first and so is also in _LocalLogList.
            PrimeLog(Log.Global, "Global");
            PrimeLog(Log.Zone((Int32)PulseZones.ZONE_ERROR), "ZONE_ERROR");
            PrimeLog(Log.Zone((Int32)PulseZones.ZONE_WARNING), "ZONE_WARNING");
            PrimeLog(Log.Zone((Int32)PulseZones.ZONE_GENERAL_INFO), "ZONE_GENERAL_INFO");
            PrimeLog(Log.Zone((Int32)PulseZones.ZONE_DATA_COLLECTION_WRAPPER), "ZONE_DATA_COLLECTION_WRAPPER");
            PrimeLog(Log.Zone((Int32)PulseZones.ZONE_GRAPHING), "ZONE_GRAPHING");
            PrimeLog(Log.Zone((Int32)PulseZones.ZONE_STATUS_INFO), "ZONE_STATUS_INFO");
            PrimeLog(Log.Zone((Int32)PulseZones.ZONE_HISTORY), "ZONE_HISTORY");
            PrimeLog(Log.Zone((Int32)PulseZones.ZONE_DATAMANAGER_INFO), "ZONE_DATAMANAGER_INFO");
            PrimeLog(Log.Zone((Int32)PulseZones.ZONE_DASHBOARDVIEW_INFO), "ZONE_DASHBOARDVIEW_INFO");
            PrimeLog(Log.Zone((Int32)PulseZones.ZONE_DATA_COLLECTION_INFO), "ZONE_DATA_COLLECTION_INFO");
            PrimeLog(Log.Zone((Int32)PulseZones.ZONE_PCD_INTERFACE_INFO), "ZONE_PCD_INTERFACE_INFO");
            PrimeLog(Log.Zone((Int32)PulseZones.ZONE_ALERTS_INFO), "ZONE_ALERTS_INFO");

            // ECConfig is given the wrapper zone's bit, so its output follows that zone's debug
            // switch.
            ECConfig.ZoneId = (Int32)PulseZones.ZONE_DATA_COLLECTION_WRAPPER;

            // Any change on the Advanced settings re-reads both logging settings, whichever
            // property changed.
            SettingsManager.Settings.Advanced.PropertyChanged += Advanced_PropertyChanged;
            // The folder is checked and the files are opened before zone debugging is applied. On
            // a settings change only OnLoggingChanged runs again, so the log file path is taken
            // just once, here.
            OnLoggingFileChanged();
            OnLoggingChanged();
            Log.Global.Console("Logging Ready");
            _Primed = true;
        }

        private LogManager() 
        {
        }

        ~LogManager()
        {
            Dispose(false);
        }


        // Track whether Dispose has been called.
        private bool disposed = false;

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    // Nothing is released here; disposing only writes a debug line, and only once.
                    Log.Global.DevDbg("");
                }
                // Note disposing has been done.
                disposed = true;
            }
        }



        private void Advanced_PropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SettingsUpdated();
        }

        private void PrimeLog(Log logger, String name)
        {
            if ( _Primed ) { return; }
            _LocalLogList.Add(logger);
            logger.Name = name;
            // This startup value is overwritten when Prime later calls OnLoggingChanged.
            logger.EnableDebugging = DebugOnStartup;
        }


        private void OnLoggingChanged()
        {
            Log.Global.EnableDebugging = EnableDebugLogging;

            // Every enum value is walked, so a new zone is switched here without other changes. It
            // still needs its own PrimeLog line to get a name.
            foreach (PulseZones value in Enum.GetValues(typeof(PulseZones)))
            {
                // A zone turns on only when the master switch is on and its bit is set in the
                // settings mask. For example, a mask of 0x6 enables ZONE_WARNING and
                // ZONE_GENERAL_INFO, and every other zone is turned off. The mask is read from
                // SettingsManager, not from this.ApplicationLogZones.
                if (EnableDebugLogging && ((Int32)value & SettingsManager.Settings.Advanced.ApplicationLogZones) != 0 )
                {
                    Log.Zone((Int32)value).EnableDebugging = true;
                }
                else
                {
                    Log.Zone((Int32)value).EnableDebugging = false;
                }
            }
        }

        private void OnLoggingFileChanged()
        {
            try
            {
                String logDirPath = Path.GetDirectoryName(MainAppLogFilePath);
                if (Directory.Exists(logDirPath) == false)
                {
                    try
                    {
                        Directory.CreateDirectory(logDirPath);
                    }
                    catch (Exception ex)
                    {
                        String messageStr = "Failed to create directory: " + logDirPath + Environment.NewLine + "because: " + ex.Message;
                        MessageBox.Show(messageStr, "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // If the folder cannot be created or is not writable, the method returns before
                // InitLogFile, and no logger gets a file.
                if (CommonTools.IsDirectoryWritable(logDirPath, false) == false)
                {
                    // If we cant' write to the file, don't open it;
                    String messageStr = "Warning: Logging directory " + logDirPath + " is not writable and no log will be written" + Environment.NewLine +
                        "Please change the " + Properties.Resources.AdvancedLogFileDirectoryStr + " to a writable directory";
                    MessageBox.Show(messageStr, "Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }
            }
            catch (Exception ex)
            {
                Log.Global.DevErr(ex.Message);
                return;
            }


            // initialize all log files
            Log.Global.InitLogFile(this.MainAppLogFilePath, true, false, true);
            foreach (Log log in _LocalLogList)
            {
                log.InitLogFile(this.MainAppLogFilePath, true, false, true);
            }
        }

        private void SettingsUpdated()
        {
            this.EnableDebugLogging = SettingsManager.Settings.Advanced.EnableDebugLogging;
            this.ApplicationLogZones = SettingsManager.Settings.Advanced.ApplicationLogZones;

            OnLoggingChanged();
        }
    }
}
