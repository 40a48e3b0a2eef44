/*
 * Keeps the user's Pulse settings in an in-memory object and persists that object as a JSON file
 * in the configuration directory. BaseSettingsManager creates a default settings instance and
 * gives property setters CheckPropertyChanged. That method takes CacheMutex, stores a value only
 * if it differs, marks the cache dirty and reports the change so the setter can raise
 * PropertyChanged. PulseUserSettingsManager overrides the inherited handler's refresh and flush
 * hooks: refresh deserializes the file into a fresh object and swaps it in, and flush serializes
 * the current object back to the file.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;

namespace MachineMonitoringHub
{
    /// <summary>
    /// Serialized by DataContractJsonSerializer; only members marked DataMember are written to or
    /// read from the file.
    /// </summary>
    [DataContract]
    public class PulseUserSettings
    {
        /// <summary>
        /// Starts at the enum's default value, so a fresh instance and a run with no settings file
        /// both leave it at that default.
        /// </summary>
        [DataMember]
        public CS_Tools.CommonTools.AirPressureUnitsEnum AirPressureUnits = default(CS_Tools.CommonTools.AirPressureUnitsEnum);
    }

    public abstract class BaseSettingsManager<SettingsType> : CS_Tools.DataCacheHandler, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Null only if the constructor failed to create the instance; PreSet then refuses every
        /// write.
        /// </summary>
        protected SettingsType _SettingsCache;

        /// <summary>
        /// Returns true only when the value differed and was stored. For example, setting
        /// AirPressureUnits to its current value returns false and no PropertyChanged event
        /// follows. This overload and the ones below repeat the same steps for string, int, float,
        /// bool and the air-pressure enum.
        /// </summary>
        protected bool CheckPropertyChanged(ref string attribute, string newValue)
        {
            bool rv_changed = false;
            // A false PreSet means the mutex was not taken, so returning here correctly skips the
            // release below.
            if (!PreSet()) return rv_changed;
            if (!attribute.Equals(newValue))
            {
                rv_changed = true;
                attribute = newValue;
                MarkDirty();
            }
            // Pairs with the WaitOne in PreSet and is reached only after PreSet returned true.
            CacheMutex.ReleaseMutex();
            return rv_changed;
        }

        protected bool CheckPropertyChanged(ref int attribute, int newValue)
        {
            bool rv_changed = false;
            if (!PreSet()) return rv_changed;
            if (!attribute.Equals(newValue))
            {
                rv_changed = true;
                attribute = newValue;
                MarkDirty();
            }
            CacheMutex.ReleaseMutex();
            return rv_changed;
        }

        protected bool CheckPropertyChanged(ref float attribute, float newValue)
        {
            bool rv_changed = false;
            if (!PreSet()) return rv_changed;
            if (!attribute.Equals(newValue))
            {
                rv_changed = true;
                attribute = newValue;
                MarkDirty();
            }
            CacheMutex.ReleaseMutex();
            return rv_changed;
        }

        protected bool CheckPropertyChanged(ref bool attribute, bool newValue)
        {
            bool rv_changed = false;
            if (!PreSet()) return rv_changed;
            if (!attribute.Equals(newValue))
            {
                rv_changed = true;
                attribute = newValue;
                MarkDirty();
            }
            CacheMutex.ReleaseMutex();
            return rv_changed;
        }
        
        protected bool CheckPropertyChanged(ref CS_Tools.CommonTools.AirPressureUnitsEnum attribute, CS_Tools.CommonTools.AirPressureUnitsEnum newValue)
        {
            bool rv_changed = false;
            if (!PreSet()) return rv_changed;
            if (!attribute.Equals(newValue))
            {
                rv_changed = true;
                attribute = newValue;
                MarkDirty();
            }
            CacheMutex.ReleaseMutex();
            return rv_changed;
        }

        /// <summary>
        /// Guards every write. Returns false without locking when the handler is read-only or the
        /// cache is missing. Otherwise it blocks on CacheMutex and returns true with the mutex
        /// held, leaving the caller to release it.
        /// </summary>
        bool PreSet()
        {
            if (ReadOnly)
            {
                return false;
            }
            else if (_SettingsCache == null)
            {
                CS_Tools.Log.Global.DevErr("_SettingsCache is null");
                return false;
            }

            CacheMutex.WaitOne();
            return true ;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Copied to a local so that a handler removed between the null check and the call
            // cannot cause a null invocation.
            var ev = PropertyChanged;
            if (ev != null)
            {
                ev(this, e);
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so a setter can call this with no
        /// argument.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public BaseSettingsManager()
        {
            try
            {
                // Needs a public parameterless constructor on SettingsType; if creation throws,
                // the error is logged and _SettingsCache stays null.
                _SettingsCache = (SettingsType)Activator.CreateInstance(typeof(SettingsType));
            }
            catch (Exception ex)
            {
                CS_Tools.Log.Global.DevErr("Failed setting _SettingsCache because: " + ex.Message);
            }
        }

    }

    public class PulseUserSettingsManager : BaseSettingsManager<PulseUserSettings>
    {
        private string _jsonRegistryPath;

        #region User Settings
        public CS_Tools.CommonTools.AirPressureUnitsEnum AirPressureUnits
        {
            get { return _SettingsCache.AirPressureUnits; }
            set { if (CheckPropertyChanged(ref _SettingsCache.AirPressureUnits, value)) OnPropertyChanged(); }
        }
        #endregion

        /// <summary>
        /// Built once per manager and reused by both refresh and flush.
        /// </summary>
        private DataContractJsonSerializer m_serializer = new DataContractJsonSerializer(typeof(PulseUserSettings));
        
        public PulseUserSettingsManager()
        {
            AutoRefreshTime = 0;
            FlushWaitTimeout = 500;
            // The settings file is user_settings.json inside the configured directory.
            _jsonRegistryPath = System.IO.Path.Combine(Tools.ConfigAppGui.ConfigDirectory, "user_settings.json");
        }
        
        protected override bool doRefreshCache()
        {
            // A missing file is not an error: the current cache, which holds defaults on first
            // run, stays as it is and the refresh reports success.
            if (!System.IO.File.Exists(_jsonRegistryPath))
            {
                return true;
            }

            var newSettingsCache = new PulseUserSettings(); //Start off with an instance of the default Pulse User Settings
            //Load the JSON registery
            try
            {
                using (var fileStream = System.IO.File.OpenRead(_jsonRegistryPath))
                {
                    // The whole file is copied into memory and rewound to position 0 before
                    // parsing, so the reader starts at the first byte.
                    var iss = new MemoryStream();
                    fileStream.CopyTo(iss);
                    iss.Position = 0;
                    newSettingsCache = (PulseUserSettings)m_serializer.ReadObject(iss);

                }
            }
            catch (Exception ex)
            {
                CS_Tools.Log.Global.DevErr("Failed to load " + _jsonRegistryPath + " because: " + ex.Message);
                // A file that cannot be read or parsed is moved aside under the same name with
                // .corrupt appended; the cache is left unchanged and false is returned.
                var backupFilename = _jsonRegistryPath + ".corrupt";
                CS_Tools.Log.Global.Console("Backing up old JSON registry to " + backupFilename);
                CS_Tools.CommonTools.TryMoveFile(_jsonRegistryPath, backupFilename, false);
                return false;
            }

            var changed = false;

            // Only AirPressureUnits is compared, so any further settings field is swapped in
            // without raising an event unless it is added to this check.
            if (_SettingsCache.AirPressureUnits != newSettingsCache.AirPressureUnits)
            {
                changed = true;
            }

            _SettingsCache = newSettingsCache;

            if (changed)
            {
                // The event carries the settings type's full name, not a property name, so a
                // listener filtering on "AirPressureUnits" will not match it.
                OnPropertyChanged(newSettingsCache.GetType().ToString());
            }
            return true;
        }

        protected override bool doFlushCache()
        {
            try
            {
                // File.Create creates or truncates the file before serialization runs; the object
                // is written to memory first and then copied into the file in one pass.
                using (var fileStream = System.IO.File.Create(_jsonRegistryPath))
                {
                    var iss = new MemoryStream();
                    m_serializer.WriteObject(iss, _SettingsCache);
                    iss.Position = 0;
                    iss.CopyTo(fileStream);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any I/O or serialization error is logged and reported as false rather than
                // thrown.
                CS_Tools.Log.Global.DevErr("SaveJsonRegistry failed because: " + Environment.NewLine + ex.Message);
                return false;
            }
        }

    }

}
