/*
 * Holds the service's settings in serializable containers and loads per-machine-type default
 * thresholds from JSON files. RegistryContainer keeps general settings in private fields behind
 * pass-through properties, plus eight public SensorContainer fields that its constructor creates.
 * SensorContainer keeps limits and three extra parameters as strings. MachineDefaults works on a
 * Defaults folder under the configuration directory: GetMachineTypes lists the .json file names
 * without their extension, and GetMachineDefaults deserializes the file whose name equals a
 * machine type and checks it with Validatedata. A missing file clears Tools.MachineTypeStr, a
 * SerializationException is logged and swallowed, and any other failure is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;
using CS_Tools;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.IO;

namespace PulseWindowsService
{
    /// <summary>
    /// Settings data in the registry, in a format for WCF/DataContract serialization
    /// </summary>
    [DataContract]
    internal class RegistryContainer
    {
        #region Private Containers
        /// <summary>
        /// No DataMember here gives an explicit Name, so each serialized member is named after the
        /// field itself, for example "_allowDifferentCOMPort". Renaming a field changes the stored
        /// format, and data written under the old name will no longer map to it.
        /// </summary>
        [DataMember]
        private object _allowDifferentCOMPort;

        [DataMember]
        private object _btComm;

        /// <summary>
        /// DataBaseFullDataPeriod and DataBaseLimitedDataPeriod are held as object rather than a
        /// numeric type, and this class applies no unit or range to them.
        /// </summary>
        [DataMember]
        private object _dataBaseFullDataPeriod;

        [DataMember]
        private object _dataBaseLimitedDataPeriod;

        [DataMember]
        private object _dataCollectionLibraryLoggingLevel;

        [DataMember]
        private object _dataCollectionLibraryLoggingEnabled;

        [DataMember]
        private string _firmwareVersion;

        [DataMember]
        private string _versionNumber;

        /// <summary>
        /// Detection level and timeout are kept as strings, and nothing here converts them or
        /// checks their range.
        /// </summary>
        [DataMember]
        private string _idleOrRunningDetectLevel;

        [DataMember]
        private string _idleOrRunningDetectTimeout;

        [DataMember]
        private string _location;

        [DataMember]
        private string _machineType;

        /// <summary>
        /// CurrentCulture is stored exactly as given. This class does not build a CultureInfo from
        /// it or check that the name is valid.
        /// </summary>
        [DataMember]
        private string _currentCulture;

        [DataMember]
        private object _serviceLoggingEnabled;

        [DataMember]
        private object _mainAppLoggingEnabled;

        [DataMember]
        private object _mainAppLoggingZones;

        [DataMember]
        private string _notificationEmailAccount;

        [DataMember]
        private string _notificationEmailAccountPassword;

        [DataMember]
        private string _notificationEmailServer;

        [DataMember]
        private string _notificationEmailSmtpPort;

        [DataMember]
        private object _notifyEnabled;

        [DataMember]
        private object _pcdAutomationEnabled;

        [DataMember]
        private string _serialNumber;

        [DataMember]
        private string _settingsPassword;

        [DataMember]
        private object _miniViewAutoPopupEnable;

        [DataMember]
        private object _autoLogout;

        [DataMember]
        private object _zramInstalled;

        [DataMember]
        private object _airPressureInstalled;

        [DataMember]
        private object _luminanceInstalled;

        [DataMember]
        private object _proximityInstalled;

       
        #endregion

        #region Properties

        /// <summary>
        /// The properties are not DataMembers themselves. They only read and write the backing
        /// field, and the field is what the serializer sees. Because the type is object, the value
        /// comes back exactly as it was stored, and callers must cast it to the type the writer
        /// used.
        /// </summary>
        public object AllowDifferentCOMPort
        {
            get
            {
                return _allowDifferentCOMPort;
            }
            set
            {
                _allowDifferentCOMPort = value;
            }
        }

        public object BtComm
        {
            get
            {
                return _btComm; 
            }
            set
            {
                _btComm = value;
            }
        }

        /// <summary>
        /// This public field is serialized directly under the name AccelBase. The constructor gives
        /// it an empty SensorContainer.
        /// </summary>
        [DataMember]
        public SensorContainer AccelBase;

        [DataMember]
        public SensorContainer AccelRam;

        public object DataBaseFullDataPeriod
        {
            get
            {
                return _dataBaseFullDataPeriod;
            }
            set
            {
                _dataBaseFullDataPeriod = value;
            }
        }

        public object DataBaseLimitedDataPeriod
        {
            get
            {
                return _dataBaseLimitedDataPeriod;
            }
            set
            {
                _dataBaseLimitedDataPeriod = value;
            }
        }

        /// <summary>
        /// The logging level is object-typed like the enable flags, so this class enforces no set
        /// of allowed levels.
        /// </summary>
        public object DataCollectionLibraryLoggingLevel
        {
            get
            {
                return _dataCollectionLibraryLoggingLevel;
            }
            set
            {
                _dataCollectionLibraryLoggingLevel = value;
            }
        }

        public object DataCollectionLibraryLoggingEnabled
        {
            get
            {
                return _dataCollectionLibraryLoggingEnabled;
            }
            set
            {
                _dataCollectionLibraryLoggingEnabled = value;
            }
        }

        [DataMember]
        public SensorContainer Humidity;
        
        /// <summary>
        /// String settings like this one are returned as stored. Nothing in this class parses or
        /// checks them, so null or empty values pass straight through.
        /// </summary>
        public string FirmwareVersion
        {
            get
            {
                return _firmwareVersion; 
            }
            set
            {
                _firmwareVersion = value;
            }
        }
   
        public string VersionNumber
        {
            get
            {
                return _versionNumber; 
            }
            set
            {
                _versionNumber = value;
            }
        }

        public string IdleOrRunningDetectLevel
        {
            get
            {
                return _idleOrRunningDetectLevel; 
            }
            set
            {
                _idleOrRunningDetectLevel = value ;
            }
        }

        public string IdleOrRunningDetectTimeout
        {
            get
            {
                return _idleOrRunningDetectTimeout; 
            }
            set
            {
                _idleOrRunningDetectTimeout = value;
            }
        }

        public string Location
        {
            get
            { 
                return _location;
            }
            set
            {
                _location = value;
            }
        }

        public string MachineType
        {
            get
            {
                return _machineType;
            }
            set
            {
                _machineType = value;
            }
        }
        public string CurrentCulture
        {
            get
            {
                return _currentCulture;
            }
            set
            {
                _currentCulture = value;
            }
        }

        public object ServiceLoggingEnabled
        {
            get 
            {
                return _serviceLoggingEnabled; 
            }
            set
            {
                _serviceLoggingEnabled = value;
            }
        }

        public object MainAppLoggingEnabled
        {
            get
            {
                return _mainAppLoggingEnabled; 
            }
            set
            {
                _mainAppLoggingEnabled = value;
            }
        }

        /// <summary>
        /// MainAppLoggingZones is object-typed, so whatever number or collection is assigned is
        /// returned unchanged.
        /// </summary>
        public object MainAppLoggingZones
        {
            get 
            { 
                return _mainAppLoggingZones; 
            }
            set 
            { 
                _mainAppLoggingZones = value; 
            }
        }

        public string NotificationEmailAccount
        {
            get
            {
                return _notificationEmailAccount; 
            }
            set
            {
                _notificationEmailAccount = value;
            }
        }
 
        public string NotificationEmailAccountPassword
        {
            get
            {
                return _notificationEmailAccountPassword;
            }
            set
            {
                _notificationEmailAccountPassword = value;
            }
        }

        public string NotificationEmailServer
        {
            get
            {
                return _notificationEmailServer;
            }
            set
            {
                _notificationEmailServer = value;
            }
        }

        public string NotificationEmailSmtpPort
        {
            get
            {
                return _notificationEmailSmtpPort;
            }
            set
            {
                _notificationEmailSmtpPort = value;
            }
        }

        public object NotifyEnabled
        {
            get 
            { 
                return _notifyEnabled; 
            }
            set
            {
                _notifyEnabled = value;
            }
        }

        public object PCDAutomationEnabled
        {
            get
            {
                return _pcdAutomationEnabled;
            }
            set
            {
                _pcdAutomationEnabled = value;
            }
        }

        /// <summary>
        /// Proximity holds sensor limits, while ProximityInstalled further down is a separate
        /// object-typed setting. The two are stored independently.
        /// </summary>
        [DataMember]
        public SensorContainer Proximity;

        public string SerialNumber
        {
            get
            {
                return _serialNumber; 
            }
            set
            {
                _serialNumber = value;
            }
        }

        public string SettingsPassword
        {
            get
            {
                return _settingsPassword;
            }
            set
            {
                _settingsPassword = value;
            }
        }


        [DataMember]
        public SensorContainer Slider;
        
        [DataMember]
        public SensorContainer Temperature;

        public object MiniViewAutoPopupEnable
        {
            get
            {
                return _miniViewAutoPopupEnable;
            }

            set
            {
                _miniViewAutoPopupEnable = value;
            }
        }

        public object AutoLogout
        {
            get
            {
                return _autoLogout;
            }

            set
            {
                _autoLogout = value;
            }
        }
        /// <summary>
        /// The four ...Installed flags are object-typed and separate from the sensor containers.
        /// Setting one does not create, clear or change the matching SensorContainer.
        /// </summary>
        public object ZramInstalled
        {
            get
            {
                return _zramInstalled;
            }

            set
            {
                _zramInstalled = value;
            }
        }

        public object AirPressureInstalled
        {
            get
            {
                return _airPressureInstalled;
            }

            set
            {
                _airPressureInstalled = value;
            }
        }

        public object LuminanceInstalled
        {
            get
            {
                return _luminanceInstalled;
            }

            set
            {
                _luminanceInstalled = value;
            }
        }
        public object ProximityInstalled
        {
            get
            {
                return _proximityInstalled;
            }

            set
            {
                _proximityInstalled = value;
            }
        }
        [DataMember]
        public SensorContainer AirPressure;
        [DataMember]
        public SensorContainer Luminance;

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Creates all eight sensor containers so callers can set limits without null checks. A
        /// DataContract serializer does not run this constructor when it deserializes, so after a
        /// read each sensor field holds only what the data held, and one absent from the data stays
        /// null.
        /// </summary>
        public RegistryContainer()
        {
            AccelBase = new SensorContainer();
            AccelRam = new SensorContainer();
            Humidity = new SensorContainer();
            Proximity = new SensorContainer();
            Slider = new SensorContainer();
            Temperature = new SensorContainer();
            AirPressure = new SensorContainer();
            Luminance = new SensorContainer();
        }

        #endregion Constructor

    }

    /// <summary>
    /// Settings data in the registry, in a format for WCF/DataContract serialization
    /// </summary>
    [DataContract]
    internal class SensorContainer
    {
        /// <summary>
        /// Limits are stored as strings, not numbers. This class does no parsing, no check that low
        /// is below high, and no range check.
        /// </summary>
        [DataMember]
        private string _criticalHigh;

        [DataMember]
        private string _criticalLow;
        
        [DataMember]
        private string _warningHigh;
        
        [DataMember]
        private string _warningLow;

        /// <summary>
        /// Param0 to Param2 are free-form extra values, serialized under their field names just
        /// like the limits.
        /// </summary>
        [DataMember]
        private string _param0;

        [DataMember]
        private string _param1;

        [DataMember]
        private string _param2;

        public string CriticalHigh
        {
            get
            {
                return _criticalHigh; 
            }
            set
            {
                _criticalHigh = value;
            }
        }

        public string CriticalLow
        {
            get
            {
                return _criticalLow; 
            }
            set
            {
                _criticalLow = value;
            }
        }

        public string WarningHigh
        {
            get
            {
                return _warningHigh;
            }
            set
            {
                _warningHigh = value;
            }
        }

        public string WarningLow
        {
            get
            {
                return _warningLow; 
            }
            set
            {
                _warningLow = value;
            }
        }

        public string Param0
        {
            get
            {
                return _param0;
            }
            set
            {
                _param0 = value;
            }
        }

        public string Param1
        {
            get
            {
                return _param1;
            }
            set
            {
                _param1 = value;
            }
        }

        public string Param2
        {
            get
            {
                return _param2;
            }
            set
            {
                _param2 = value;
            }
        }
    }

    /// <summary>
    /// Reads and writes to machine type defaults json files.
    /// </summary>
    class MachineDefaults
    {
        /// <summary>
        /// Computed once, at type initialization, by joining the configuration directory with
        /// "Defaults". A later change to ConfigDirectory does not move this path.
        /// </summary>
        static string _defaultsDirectoryPath = Path.Combine(Tools.ConfigAppService.ConfigDirectory, "Defaults");

        /// <summary>
        /// Get the path to the machine defaults directory.
        /// </summary>
        /// <returns>Path to the directory holding the defaults json files for the machine types</returns>
        public static string GetMachineDefaultsPath()
        {
            // Returns the cached path without checking that the directory exists.
            return _defaultsDirectoryPath;
        }

        /// <summary>
        /// Gets a list of machine types found in JSON files in the machine defaults directory.
        /// </summary>
        /// <returns>List of machine types</returns>
        public static List<string> GetMachineTypes()
        {
            // The list is built from file names, not file contents, so a .json file that fails to
            // parse still appears as a machine type.
            List<string> defaultfileList = new List<string>();
            // look in the default files directory for file names.

            DirectoryInfo configDirectory = new DirectoryInfo(_defaultsDirectoryPath);

            // GetFiles throws DirectoryNotFoundException if the Defaults folder is absent, and
            // nothing here catches it. Names come in the order GetFiles returns them, which this
            // code does not sort.
            foreach (System.IO.FileInfo f in configDirectory.GetFiles("*.json"))
            {
                string filename = f.Name;
                // Drops only the last extension, so "Press.A.json" becomes "Press.A". Every name
                // matched by the pattern ends in ".json", so LastIndexOf finds a dot.
                filename = filename.Substring(0, filename.LastIndexOf('.'));
                defaultfileList.Add(filename);
            }
            return defaultfileList;
        }

        /// <summary>
        /// Field initializers set each value to 0, but a DataContract deserializer skips
        /// initializers and constructors. Any member missing from the JSON is still 0 because that
        /// is the default for double, and Validatedata then rejects it.
        /// </summary>
        [DataContract]
        public class DefaultValues
        {
            [DataMember]
            public double TempCriticalHigh = 0;

            [DataMember]
            public double TempCriticalLow = 0;

            [DataMember]
            public double TempWarningHigh = 0;

            [DataMember]
            public double TempWarningLow = 0;

            /// <summary>
            /// Swing and report-frequency values sit beside the limits and are validated the same
            /// way, so each must also be non-zero.
            /// </summary>
            [DataMember]
            public double TempSwing1hr = 0;

            [DataMember]
            public double TempSwing24hr = 0;

            [DataMember]
            public double TempReportFreq = 0;

            [DataMember]
            public double HumidityCriticalHigh = 0;

            [DataMember]
            public double HumidityCriticalLow = 0;

            [DataMember]
            public double HumidityWarningHigh = 0;

            [DataMember]
            public double HumidityWarningLow = 0;

            [DataMember]
            public double HumidityReportFreq = 0;

            [DataMember]
            public double AccelBaseCriticalHigh = 0;

            [DataMember]
            public double AccelBaseCriticalLow = 0;

            [DataMember]
            public double AccelBaseWarningHigh = 0;

            [DataMember]
            public double AccelBaseWarningLow = 0;

            [DataMember]
            public double AccelZRamCriticalHigh = 0;

            [DataMember]
            public double AccelZRamCriticalLow = 0;

            [DataMember]
            public double AccelZRamWarningHigh = 0;

            [DataMember]
            public double AccelZRamWarningLow = 0;

            [DataMember]
            public double AccelZRamSettleTime = 0;

            [DataMember]
            public double AccelZRamReportFreq = 0;

            [DataMember]
            public double AccelZRamFilter = 0;

            /// <summary>
            /// Proximity has only a range and a timeout here, with no critical or warning limits,
            /// unlike the Proximity SensorContainer in RegistryContainer.
            /// </summary>
            [DataMember]
            public double ProximityRange = 0;

            [DataMember]
            public double ProximityTimeout = 0;

            /// <summary>
            /// Zero marks a missing value, so a threshold written as exactly 0 in the file is
            /// rejected the same as one left out.
            /// </summary>
            private const double emptyValue = 0.0;
            /// <summary>
            /// Checks the fields in declaration order and throws a plain Exception at the first one
            /// equal to 0. The message therefore names just that field with a leading space, for
            /// example " TempSwing1hr" when TempSwing1hr is 0 and every earlier field is set.
            /// Negative values and NaN pass, since only equality with 0 is tested.
            /// </summary>
            public void Validatedata()
            {
                string exceptionstring = "";

                if (TempCriticalHigh == emptyValue)
                {
                    exceptionstring = exceptionstring + " TempCriticalHigh";
                    throw new Exception(exceptionstring);
                }

                if (TempCriticalLow == emptyValue)
                {
                    exceptionstring = exceptionstring + " TempCriticalLow";
                    throw new Exception(exceptionstring);
                }

                if (TempWarningHigh == emptyValue)
                {
                    exceptionstring = exceptionstring + " TempWarningHigh";
                    throw new Exception(exceptionstring);
                }

                if (TempWarningLow == emptyValue)
                {
                    exceptionstring = exceptionstring + " TempWarningLow";
                    throw new Exception(exceptionstring);
                }

                if (TempSwing1hr == emptyValue)
                {
                    exceptionstring = exceptionstring + " TempSwing1hr";
                    throw new Exception(exceptionstring);
                }

                if (TempSwing24hr == emptyValue)
                {
                    exceptionstring = exceptionstring + " TempSwing24hr";
                    throw new Exception(exceptionstring);
                }

                if (TempReportFreq == emptyValue)
                {
                    exceptionstring = exceptionstring + " TempReportFreq";
                    throw new Exception(exceptionstring);
                }

                if (HumidityCriticalHigh == emptyValue)
                {
                    exceptionstring = exceptionstring + " HumidityCriticalHigh";
                    throw new Exception(exceptionstring);
                }

                if (HumidityCriticalLow == emptyValue)
                {
                    exceptionstring = exceptionstring + " HumidityCriticalLow";
                    throw new Exception(exceptionstring);
                }

                if (HumidityWarningHigh == emptyValue)
                {
                    exceptionstring = exceptionstring + " HumidityWarningHigh";
                    throw new Exception(exceptionstring);
                }

                if (HumidityWarningLow == emptyValue)
                {
                    exceptionstring = exceptionstring + " HumidityWarningLow";
                    throw new Exception(exceptionstring);
                }

                if (HumidityReportFreq == emptyValue)
                {
                    exceptionstring = exceptionstring + " HumidityReportFreq";
                    throw new Exception(exceptionstring);
                }

                
                // The acceleration and proximity checks follow the same pattern. Their order
                // decides which name is reported when several fields are 0.
                if (AccelBaseCriticalHigh == emptyValue)
                {
                    exceptionstring = exceptionstring + " AccelBaseCriticalHigh";
                    throw new Exception(exceptionstring);
                }

                if (AccelBaseCriticalLow == emptyValue)
                {
                    exceptionstring = exceptionstring + " AccelBaseCriticalLow";
                    throw new Exception(exceptionstring);
                }

                if (AccelBaseWarningHigh == emptyValue)
                {
                    exceptionstring = exceptionstring + " AccelBaseWarningHigh";
                    throw new Exception(exceptionstring);
                }

                if (AccelBaseWarningLow == emptyValue)
                {
                    exceptionstring = exceptionstring + " AccelBaseWarningLow";
                    throw new Exception(exceptionstring);
                }

                if (AccelZRamCriticalHigh == emptyValue)
                {
                    exceptionstring = exceptionstring + " AccelZRamCriticalHigh";
                    throw new Exception(exceptionstring);
                }

                if (AccelZRamCriticalLow == emptyValue)
                {
                    exceptionstring = exceptionstring + " AccelZRamCriticalLow";
                    throw new Exception(exceptionstring);
                }

                if (AccelZRamWarningHigh == emptyValue)
                {
                    exceptionstring = exceptionstring + " AccelZRamWarningHigh";
                    throw new Exception(exceptionstring);
                }

                if (AccelZRamWarningLow == emptyValue)
                {
                    exceptionstring = exceptionstring + " AccelZRamWarningLow";
                    throw new Exception(exceptionstring);
                }

                if (AccelZRamSettleTime == emptyValue)
                {
                    exceptionstring = exceptionstring + " AccelZRamSettleTime";
                    throw new Exception(exceptionstring);
                }

                if (AccelZRamReportFreq == emptyValue)
                {
                    exceptionstring = exceptionstring + " AccelZRamReportFreq";
                    throw new Exception(exceptionstring);
                }

                if (AccelZRamFilter == emptyValue)
                {
                    exceptionstring = exceptionstring + " AccelZRamFilter";
                    throw new Exception(exceptionstring);
                }

                if (ProximityRange == emptyValue)
                {
                    exceptionstring = exceptionstring + " ProximityRange";
                    throw new Exception(exceptionstring);
                }

                // This is the last check, so passing it means all 25 fields are non-zero.
                if (ProximityTimeout == emptyValue)
                {
                    exceptionstring = exceptionstring + " ProximityTimeout";
                    throw new Exception(exceptionstring);
                }
            }
           
        }

        /// <summary>
        /// A shared static serializer, replaced with a new instance at the start of every
        /// GetMachineDefaults call and then used within that call.
        /// </summary>
        private static DataContractJsonSerializer m_serializer;

        /// <summary>
        /// Reads the machines type defaults jason file
        /// for the given machine  type and returns the values in a DefaultValues object.
        /// </summary>
        /// <param name="t_machineType">the machine type for the host instrument. The should match The machine type selected by the user</param>
        /// <returns>Default Values as a object</returns>
        public static DefaultValues GetMachineDefaults(string t_machineType)
        {
            m_serializer = new DataContractJsonSerializer(typeof(DefaultValues)); 
            // This instance is returned unchanged when no file matches or when the file cannot be
            // parsed, so every threshold is 0 in those cases.
            DefaultValues deserialized = new DefaultValues();

            // The listing happens outside the try block, so a missing Defaults folder throws to
            // the caller without being logged here.
            DirectoryInfo configDirectory = new DirectoryInfo(_defaultsDirectoryPath);
            FileInfo myJsonFile = null;
            foreach (System.IO.FileInfo f in configDirectory.GetFiles("*.json"))
            {
                string filename = f.Name;
                filename = filename.Substring(0, filename.LastIndexOf('.'));
                // string.Equals is an ordinal, case-sensitive comparison against the name without
                // its extension, so machine type "Press" matches Press.json but not press.json.
                // The first match in listing order wins. A null t_machineType throws
                // NullReferenceException here once any .json file exists. With no files, the loop
                // is skipped and the not-found branch runs.
                if (t_machineType.Equals(filename))
                {
                    myJsonFile = f;
                    break;
                }
            }
               
          
            if (myJsonFile != null)
            {
                // The matched file's name is joined to the directory with a backslash. Its string
                // form is the full path under Mono, and only the name under .NET Framework.
                string path = _defaultsDirectoryPath + @"\" + myJsonFile.Name;

                try
                {
                    // A file deleted or locked after the listing makes OpenRead throw an
                    // IOException, which falls to the general catch and is rethrown.
                    using (FileStream fs1 = File.OpenRead(path))
                    {
                        using (MemoryStream stream1 = new MemoryStream())
                        {
                            fs1.CopyTo(stream1);
                            // The copy leaves the memory stream at its end, so Position is reset
                            // to 0. Without the reset, ReadObject would find no data to read.
                            stream1.Position = 0;
                            deserialized = (DefaultValues)m_serializer.ReadObject(stream1);
                            // When this throws, the error is logged and passed on, so the caller
                            // never gets the loaded values with the zero field still in place.
                            deserialized.Validatedata();
                        }
                    }
                }
                catch (SerializationException ex)
                {
                    // This catch must stay before the general one, because C# rejects a catch for
                    // a derived type placed after its base. The error is logged but not rethrown,
                    // so the call returns normally.
                    CS_Tools.Log.Global.Error("Error reading machine default data in file " + path + " because: " + Environment.NewLine + ex.Message);
                }
                catch (Exception ex)
                {
                    // Covers everything else, including I/O errors and the Exception thrown by
                    // Validatedata. The bare throw keeps the original stack trace.
                    CS_Tools.Log.Global.Error("Error reading machine default data in file " + path + " because: " + Environment.NewLine + ex.Message);
                    throw;
                }
            }
            else
            {
                string temp = "Machine Defaults file " + t_machineType + ".json not found, please select machine type in system settings menu.";

                // When no file exists for the type, the shared machine type string is reset to
                // empty and the method goes on to return the all-zero instance.
                Tools.MachineTypeStr = "";
            }
            // A caller can tell loaded values from the fallback only by the zeros. A returned
            // object with TempCriticalHigh equal to 0 came from the absent-file or
            // SerializationException path, because a loaded file with any zero field throws
            // instead.
            return deserialized;
        }
    }
}
