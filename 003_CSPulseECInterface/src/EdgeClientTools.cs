/*
 * Static helpers for edge client setup and data handling. GetThisClientId reads this process's
 * client id from the root "BaseClientInfo" stream and caches it. GenerateIniFileIfNotExist writes
 * a per-role ini file with a fresh GUID the first time a role runs. Other helpers format
 * timestamps and treat a single NUL string from the client as empty. IsMqttBrokerRunning checks
 * whether a mosquitto broker runs, first as a Windows service and then as a process.
 */
using CS_Tools;
using Core.TypeSystem;
using static CS_PulseEC_Interface.EcTypes;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;

namespace CS_PulseEC_Interface
{
    public static class EdgeClientTools
    {
        /// <summary>
        /// Returns whatever the GetLatest callback has stored by the time GetLatest returns. While
        /// the cached value is null or empty, every call repeats the repository lookup.
        /// </summary>
        public static string GetThisClientId()
        {
            if(!String.IsNullOrEmpty(_cachedThisClientId))
            {
                return _cachedThisClientId;
            }

            StreamGroup root = ECSingletons.ECWrapper.GetStreamRepo().GetRoot();

            Core.TypeSystem.Stream BaseClientInfo = root.Get("BaseClientInfo");

            // The callback reads the "ClientId" entry from the latest sample and stores it in the
            // cache field. If no sample arrives, the field keeps its previous value.
            BaseClientInfo.GetLatest((Sample s) =>
            {
                _cachedThisClientId = s.GetString(s.EntryId("ClientId"));
            });

            return _cachedThisClientId;
        }

        private static string _cachedThisClientId = null;

        /// <summary>
        /// Sets iniFilePath to the placeholder first, so any failure in the first block returns
        /// false with that placeholder. After the path is built, iniFilePath holds the real path
        /// even if a later step fails. A role value outside the config table throws
        /// IndexOutOfRangeException, which the first catch turns into false. For example, an entry
        /// with IniFile ec_pulse_consumer.ini and configDir C:\cfg gives
        /// C:\cfg\ec_pulse_consumer.ini.
        /// </summary>
        public static bool GenerateIniFileIfNotExist(ECRole role, string configDir, string logDir, out string iniFilePath)
        {
            iniFilePath = "ECIniFileException.ex";

            string clientId = "";
            string _iniFilePath = "";
            string _logFilePath = "";

            try
            {
                // A new GUID is made on every call but is used only if a file gets written. The
                // log file is named after it, as <guid>.txt inside logDir.
                clientId = Guid.NewGuid().ToString();
                _iniFilePath = Path.Combine(configDir, ECConfig.IniConfigList[(int)role].IniFile);
                _logFilePath = Path.Combine(logDir, clientId + ".txt");

                // The log directory is created even when the ini file already exists and the
                // method returns early.
                if (!Directory.Exists(logDir))
                    Directory.CreateDirectory(logDir);
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr("Failed to construct" + e.Message);
                return false;
            }

            iniFilePath = _iniFilePath;

            //if file already exists return
            try
            {
                // An existing file is left as it is, so the client keeps the ClientId written into
                // that file the first time.
                if (File.Exists(_iniFilePath))
                {
                    Log.Zone(ECConfig.ZoneId).Debug(_iniFilePath + " already exists");
                    return true;
                }
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr("Check for file " + _iniFilePath + " failed because: " + e.Message);
                return false;
            }

            //need to create a new Ini file for Edge Client
            string iniFileFullPath = "";
            try
            {
                // Path.GetFullPath throws on a malformed path, and the bare catch turns that into
                // a logged false.
                iniFileFullPath = Path.GetFullPath(_iniFilePath);
            }
            catch
            {
                Log.Zone(ECConfig.ZoneId).DevErr("iniPath [" + _iniFilePath + "] is an invalid file name");
                return false;
            }

            if (String.IsNullOrEmpty(ECConfig.IniConfigList[(int)role].ClientName))
            {
                Log.Zone(ECConfig.ZoneId).DevErr("clientName is null or empty");
                return false;
            }

            string logFileFullPath = "";
            try
            {
                logFileFullPath = Path.GetFullPath(_logFilePath);
            }
            catch
            {
                Log.Zone(ECConfig.ZoneId).DevErr("logFileDir [" + _logFilePath + "] is an invalid path");
                return false;
            }

            try
            {
                string dirName = Path.GetDirectoryName(iniFileFullPath);
                if (!Directory.Exists(dirName))
                {
                    Directory.CreateDirectory(dirName);
                }

                // LogFile is an absolute path, while GlobalConfigFile, BundleDirectory and
                // CodeCacheDirectory are written as bare relative names. File.WriteAllLines then
                // writes to the path as it was built, not to the expanded full path.
                var iniFileContents = new List<String>();
                iniFileContents.Add("[EdgeClient]");
                iniFileContents.Add("ClientName=" + ECConfig.IniConfigList[(int)role].ClientName);
                iniFileContents.Add("ClientId=" + clientId);
                iniFileContents.Add("LogLevel=0");
                iniFileContents.Add("LogFile=" + logFileFullPath);
                iniFileContents.Add("LogType=Console|File");
                iniFileContents.Add("GlobalConfigFile=" + ECConfig.IniConfigList[(int)role].XmlFileName);
                iniFileContents.Add("BundleDirectory=bundles");
                iniFileContents.Add("CodeCacheDirectory=codeCache");

                File.WriteAllLines(_iniFilePath, iniFileContents);
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to generate EC ini file: " + e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses a 24-hour clock, and the invariant culture keeps the slash separators literal
        /// whatever the machine's regional settings.
        /// </summary>
        public static string GetEcTimeStamp(DateTime time)
        {
            return time.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns true for null, empty or whitespace strings and for a string holding exactly one
        /// NUL character. A NUL followed by other characters counts as content.
        /// </summary>
        public static bool EcStringIsNullOrWhiteSpace(this string ecString)
        {
            if (String.IsNullOrWhiteSpace(ecString)) return true;
            if (ecString == "\0") return true;

            return false;
        }

        /// <summary>
        /// Only a string that is exactly one NUL character is mapped to "". Null and all other
        /// strings pass through unchanged.
        /// </summary>
        public static string EcToString(this string ecString)
        {
            if (ecString == "\0") return "";

            return ecString;
        }

        public static bool IsMqttBrokerRunning()
        {
            string processName = "mosquitto";

            try
            {
                var sc = new ServiceController
                {
                    ServiceName = processName
                };

                // Status throws InvalidOperationException when the service is not installed (Mono:
                // NotImplementedException); that case falls through to the process check.
                if (sc.Status == ServiceControllerStatus.Running)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }

            // The name has no extension, as GetProcessesByName expects. A running mosquitto
            // process counts even when the service check failed or reported another status.
            Process[] pname = Process.GetProcessesByName(processName);

            if (pname.Length > 0)
                return true;

            return false;
        }
    }
}
