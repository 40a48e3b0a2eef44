using System;
using System.Collections.Generic;
using System.IO;
using CS_Tools;

namespace EC_PCDMIS_Interface
{
	/// <summary>
	/// Process-wide singleton that names the three loggers, applies the debug switches and points
	/// all of them at one shared log file.
	/// </summary>
	public sealed class LogManager: IDisposable
	{
#region Local Data


		/// <summary>
		/// volatile so the unlocked first check in Instance sees a fully built object.
		/// </summary>
		private static volatile LogManager _Instance;
		private static object _syncRoot = new Object();
		private static bool _Primed = false;

		private bool _DebugOnStartup;
		private bool _EnableDebugLogging;
		private int _ApplicationLogZones;

		private bool disposed;

		private List<Log> _LocalLogList = new List<Log>();

#endregion



#region Declarations

		public bool DebugOnStartup
		{
			get { return _DebugOnStartup; }
			set { _DebugOnStartup = value; }
		}
		
		public bool EnableDebugLogging
		{
			get { return _EnableDebugLogging; }
			set { _EnableDebugLogging = value; }
		}

		public string PrimaryLogFilePath
		{ get
			{
				// Use this one log file to save paths
				try
				{
					return Path.Combine(EC_PCDMIS_Interface.Consts.ConfigAppPcdmis.LogDirectory,
						"PulsePC-DMIS.log");
				}
				catch (Exception ex)
				{
					Log.Global.Error("Failed to construct " + CommonTools.ReflectionFunctionName() + " because: " + Environment.NewLine + ex.Message);
					// Callers always get a usable path, even if the configured directory cannot be
					// combined.
					return @"C:\ProgramData\ExampleVendor\PULSE\Logs\PC-DMIS\PulsePC-DMIS.log";
				}
			}
		}

		public int ApplicationLogZones
		{
			get { return _ApplicationLogZones; }
			set { _ApplicationLogZones = value; }
		}

		public static LogManager Instance
		{get
			{
				// The outer check skips the lock once the instance exists. The inner check stops
				// two threads that both passed it from each creating one.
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
#endregion


#region Constructor/Destructor

		private LogManager()
		{
		}

		~LogManager()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			// Take this object off the finalization queue and prevent finalization code from executing a second time
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Check if Dispose has already been called
			if (disposed)
				return;

			// If this is a call by the user
			if (disposing)
			{
				Log.Global.DevDbg();
			}

			disposed = true;
		}

#endregion



#region Methods


		public static void Prime()
		{
			Instance.PrimeObj();
		}

		public void PrimeObj()
		{
			// Priming runs once, so a second Prime does not add the loggers to the list again.
			if (_Primed)
				return;

			// The loggers must be in _LocalLogList before the two calls below, since those calls
			// only reach listed loggers.
			PrimeLog(Log.Global,                                     "Global");
			PrimeLog(Log.Zone(CS_PCDMIS_Automation.ConfigPcdmis.ZoneId),      "PC-DMIS");
			PrimeLog(Log.Zone(CS_PulseEC_Interface.ECConfig.ZoneId), "EdgeClient");

			// Now set the log paths
			this.OnLoggingFileChanged();
			// Runs after the file setup even if that setup returned early. EnableDebugLogging here
			// overrides the DebugOnStartup value set in PrimeLog.
			this.OnLoggingChanged();

			Log.Global.Console("Logging Ready");

			// Set even when the log folder check failed, so the folder and file setup is not
			// retried.
			_Primed = true;
		}

		private void PrimeLog(Log logger, string name)
		{
			if (_Primed)
				return;

			// Add it to the list of log windows
			_LocalLogList.Add(logger);
			logger.Name = name;

			// NOTE: Assume single log file per process.  So, should always be the same
			//    user setting based on how we startup
			logger.EnableDebugging = this.DebugOnStartup;
		}

		private void OnLoggingChanged()
		{
			// Global is also in _LocalLogList after priming. This line still reaches it before
			// priming.
			Log.Global.EnableDebugging = this.EnableDebugLogging;

			foreach (Log log in _LocalLogList)
			{
				log.EnableDebugging = this.EnableDebugLogging;
			}
		}
		/// <summary>
		/// Update all the logging parameters based on the settings
		/// </summary>
		private void OnLoggingFileChanged()
		{
			try
			{
				string logDirectory = Path.GetDirectoryName(PrimaryLogFilePath);
				string dirCheckError;


				// Verify that the directory exists
				if (!Directory.Exists(logDirectory))
				{
					// Try to create
					try
					{
						Directory.CreateDirectory(logDirectory);
					}
					catch (Exception ex)
					{
						dirCheckError = "Failed to create directory: " + logDirectory + Environment.NewLine
								+ "because: " + ex.Message;
						System.Windows.Forms.MessageBox.Show(dirCheckError, "Alert",
								System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						// Every failed check returns before InitLogFile, so no logger gets a file.
						// The user only sees the warning.
						return;
					}
				}

				if (!CommonTools.IsDirectoryWritable(logDirectory, false))
				{
					dirCheckError = "Warning: Logging directory " + logDirectory + " is not writable and no log will be written" + Environment.NewLine
						+ "Please change the \"Debug Path\" to a writable directory";
					System.Windows.Forms.MessageBox.Show(dirCheckError, "Alert",
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return;
				}
			}
			catch (Exception ex)
			{
				// Unexpected errors are only logged, and the loggers are left without a file.
				Log.Global.DevErr(ex.Message);
				return;
			}

			// Now set the logging path for the global logger.  Everything else will
			//  just link to this
			Log.Global.InitLogFile(this.PrimaryLogFilePath, true, false, true);

			// Now set the logging objects.
			foreach (Log log in _LocalLogList)
			{
				log.InitLogFile(this.PrimaryLogFilePath, true, false, true);
			}
		}

		private void SettingsUpdated()
		{
			// Now force a changed on all the objects
			this.OnLoggingChanged();
		}
#endregion
	}
}
