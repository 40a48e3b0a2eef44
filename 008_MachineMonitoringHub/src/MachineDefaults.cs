/*
 * Loads per-machine-type threshold settings from JSON files kept in a defaults folder under the
 * program data path. GetMachineTypes offers each file name, minus its extension, as a machine
 * type. GetMachineDefaults finds the file whose stripped name equals a given type, reads it with
 * DataContractJsonSerializer into DefaultValues and runs Validatedata before returning it. Both
 * methods locate the folder through MachineDefaultsPath, so they always agree on it, fallback
 * included. Read and validation errors are shown to the user and then rethrown, so callers still
 * have to handle them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;

using CS_PulseEC_Interface;

namespace MachineMonitoringHub
{
    /// <summary>
    /// Holds only static members; its one piece of shared state is the serializer field, which
    /// every GetMachineDefaults call replaces.
    /// </summary>
    public class MachineDefaults
    {
        #region Data Contract

        /// <summary>
        /// Mirrors the content of one machine-type JSON file, matched by member name. A member
        /// missing from the JSON is left at its default: 0 for doubles, false for bools.
        /// </summary>
        [System.Runtime.Serialization.DataContract]
        public class DefaultValues
        {
            /// <summary>
            /// Marks a missing number: Validatedata rejects any double that equals exactly 0, so a
            /// file that sets a threshold to 0 fails the same way as one that leaves it out.
            /// </summary>
            private const double emptyValue = 0;

            [System.Runtime.Serialization.DataMember]
            public double TempCriticalHigh;
            [System.Runtime.Serialization.DataMember]
            public double TempCriticalLow;
            [System.Runtime.Serialization.DataMember]
            public double TempWarningHigh;
            [System.Runtime.Serialization.DataMember]
            public double TempWarningLow;
            [System.Runtime.Serialization.DataMember]
            public double TempSwing1hr;
            [System.Runtime.Serialization.DataMember]
            public double TempSwing24hr;
            [System.Runtime.Serialization.DataMember]
            public double TempReportFreq;
            [System.Runtime.Serialization.DataMember]
            public double HumidityCriticalHigh;
            [System.Runtime.Serialization.DataMember]
            public double HumidityCriticalLow;
            [System.Runtime.Serialization.DataMember]
            public double HumidityWarningHigh;
            [System.Runtime.Serialization.DataMember]
            public double HumidityWarningLow;
            [System.Runtime.Serialization.DataMember]
            public double HumidityReportFreq;
            [System.Runtime.Serialization.DataMember]
            public double AirPressureCriticalHigh;
            [System.Runtime.Serialization.DataMember]
            public double AirPressureCriticalLow;
            [System.Runtime.Serialization.DataMember]
            public double AirPressureWarningHigh;
            [System.Runtime.Serialization.DataMember]
            public double AirPressureWarningLow;
            [System.Runtime.Serialization.DataMember]
            public double AirPressureReportFreq;
            [System.Runtime.Serialization.DataMember]
            public bool AirPressureInstalled;
            [System.Runtime.Serialization.DataMember]
            public double LuminanceCriticalHigh;
            [System.Runtime.Serialization.DataMember]
            public double LuminanceCriticalLow;
            [System.Runtime.Serialization.DataMember]
            public double LuminanceWarningHigh;
            [System.Runtime.Serialization.DataMember]
            public double LuminanceWarningLow;
            [System.Runtime.Serialization.DataMember]
            public double LuminanceReportFreq;
            [System.Runtime.Serialization.DataMember]
            public bool LuminanceInstalled;
            [System.Runtime.Serialization.DataMember]
            public double AccelBaseCriticalHigh;
            [System.Runtime.Serialization.DataMember]
            public double AccelBaseCriticalLow;
            [System.Runtime.Serialization.DataMember]
            public double AccelBaseWarningHigh;
            [System.Runtime.Serialization.DataMember]
            public double AccelBaseWarningLow;
            [System.Runtime.Serialization.DataMember]
            public double AccelZRamCriticalHigh;
            [System.Runtime.Serialization.DataMember]
            public double AccelZRamCriticalLow;
            [System.Runtime.Serialization.DataMember]
            public double AccelZRamWarningHigh;
            [System.Runtime.Serialization.DataMember]
            public double AccelZRamWarningLow;
            [System.Runtime.Serialization.DataMember]
            public double AccelZRamSettleTime;
            [System.Runtime.Serialization.DataMember]
            public double AccelZRamReportFreq;
            [System.Runtime.Serialization.DataMember]
            public double AccelZRamFilter;
            [System.Runtime.Serialization.DataMember]
            public bool ZramInstalled;

            [System.Runtime.Serialization.DataMember]
            public double ProximityRange;
            [System.Runtime.Serialization.DataMember]
            public double ProximityTimeout;
            [System.Runtime.Serialization.DataMember]
            public bool ProximityInstalled;

            /// <summary>
            /// Checks the double members in declaration order and throws on the first one equal to
            /// emptyValue, so each call reports at most one name. For example, a file with
            /// TempCriticalHigh set but no TempCriticalLow fails with the resource text followed by
            /// " TempCriticalLow". Only equality to zero is tested here; negative values and the
            /// order of low and high limits are not checked.
            /// </summary>
            public void Validatedata()
            {
                string strMessage = Properties.Resources.ErrorJSONMachineDefaultsEntryStr;
                if (TempCriticalHigh == emptyValue)
                {
                    strMessage += " TempCriticalHigh";
                    throw new Exception(strMessage);
                }
                if (TempCriticalLow == emptyValue)
                {
                    strMessage += " TempCriticalLow";
                    throw new Exception(strMessage);
                }
                if (TempWarningHigh == emptyValue)
                {
                    strMessage += " TempWarningHigh";
                    throw new Exception(strMessage);
                }
                if (TempWarningLow == emptyValue)
                {
                    strMessage += " TempWarningLow";
                    throw new Exception(strMessage);
                }
                if (TempSwing1hr == emptyValue)
                {
                    strMessage += " TempSwing1hr";
                    throw new Exception(strMessage);
                }
                if (TempSwing24hr == emptyValue)
                {
                    strMessage += " TempSwing24hr";
                    throw new Exception(strMessage);
                }
                if (TempReportFreq == emptyValue)
                {
                    strMessage += " TempReportFreq";
                    throw new Exception(strMessage);
                }
                if (HumidityCriticalHigh == emptyValue)
                {
                    strMessage += " HumidityCriticalHigh";
                    throw new Exception(strMessage);
                }
                if (HumidityCriticalLow == emptyValue)
                {
                    strMessage += " HumidityCriticalLow";
                    throw new Exception(strMessage);
                }
                if (HumidityWarningHigh == emptyValue)
                {
                    strMessage += " HumidityWarningHigh";
                    throw new Exception(strMessage);
                }
                if (HumidityWarningLow == emptyValue)
                {
                    strMessage += " HumidityWarningLow";
                    throw new Exception(strMessage);
                }
                if (HumidityReportFreq == emptyValue)
                {
                    strMessage += " HumidityReportFreq";
                    throw new Exception(strMessage);
                }
                if (AirPressureCriticalHigh == emptyValue)
                {
                    strMessage += " AirPressureCriticalHigh";
                    throw new Exception(strMessage);
                }
                if (AirPressureCriticalLow == emptyValue)
                {
                    strMessage += " AirPressureCriticalLow";
                    throw new Exception(strMessage);
                }
                if (AirPressureWarningHigh == emptyValue)
                {
                    strMessage += " AirPressureWarningHigh";
                    throw new Exception(strMessage);
                }
                if (AirPressureWarningLow == emptyValue)
                {
                    strMessage += " AirPressureWarningLow";
                    throw new Exception(strMessage);
                }
                if (AirPressureReportFreq == emptyValue)
                {
                    strMessage += " AirPressureReportFreq";
                    throw new Exception(strMessage);
                }
                if (LuminanceCriticalHigh == emptyValue)
                {
                    strMessage += " LuminanceCriticalHigh";
                    throw new Exception(strMessage);
                }
                if (LuminanceCriticalLow == emptyValue)
                {
                    strMessage += " LuminanceCriticalLow";
                    throw new Exception(strMessage);
                }
                if (LuminanceWarningHigh == emptyValue)
                {
                    strMessage += " LuminanceWarningHigh";
                    throw new Exception(strMessage);
                }
                if (LuminanceWarningLow == emptyValue)
                {
                    strMessage += " LuminanceWarningLow";
                    throw new Exception(strMessage);
                }
                if (LuminanceReportFreq == emptyValue)
                {
                    strMessage += " LuminanceReportFreq";
                    throw new Exception(strMessage);
                }
                // The acceleration limits are required like the others, and the ZRam settle time,
                // report frequency and filter values below must be non-zero as well.
                if (AccelBaseCriticalHigh == emptyValue)
                {
                    strMessage += " AccelBaseCriticalHigh";
                    throw new Exception(strMessage);
                }
                if (AccelBaseCriticalLow == emptyValue)
                {
                    strMessage += " AccelBaseCriticalLow";
                    throw new Exception(strMessage);
                }
                if (AccelBaseWarningHigh == emptyValue)
                {
                    strMessage += " AccelBaseWarningHigh";
                    throw new Exception(strMessage);
                }
                if (AccelBaseWarningLow == emptyValue)
                {
                    strMessage += " AccelBaseWarningLow";
                    throw new Exception(strMessage);
                }
                if (AccelZRamCriticalHigh == emptyValue)
                {
                    strMessage += " AccelZRamCriticalHigh";
                    throw new Exception(strMessage);
                }
                if (AccelZRamCriticalLow == emptyValue)
                {
                    strMessage += " AccelZRamCriticalLow";
                    throw new Exception(strMessage);
                }
                if (AccelZRamWarningHigh == emptyValue)
                {
                    strMessage += " AccelZRamWarningHigh";
                    throw new Exception(strMessage);
                }
                if (AccelZRamWarningLow == emptyValue)
                {
                    strMessage += " AccelZRamWarningLow";
                    throw new Exception(strMessage);
                }
                if (AccelZRamSettleTime == emptyValue)
                {
                    strMessage += " AccelZRamSettleTime";
                    throw new Exception(strMessage);
                }
                if (AccelZRamReportFreq == emptyValue)
                {
                    strMessage += " AccelZRamReportFreq";
                    throw new Exception(strMessage);
                }
                if (AccelZRamFilter == emptyValue)
                {
                    strMessage += " AccelZRamFilter";
                    throw new Exception(strMessage);
                }
                // Proximity values are required even when ProximityInstalled is false. The same
                // holds for the air pressure, luminance and ZRam groups and their flags.
                if (ProximityRange == emptyValue)
                {
                    strMessage += " ProximityRange";
                    throw new Exception(strMessage);
                }
                if (ProximityTimeout == emptyValue)
                {
                    strMessage += " ProximityTimeout";
                    throw new Exception(strMessage);
                }
            }
        };

        #endregion

        /// <summary>
        /// Static and shared; it is only assigned and used inside GetMachineDefaults, which creates
        /// a new serializer on each call.
        /// </summary>
        private static System.Runtime.Serialization.Json.DataContractJsonSerializer m_serializer;

        /// <summary>
        /// Folder that holds one JSON file per machine type, named after that type.
        /// </summary>
        public static string MachineDefaultsPath
        {
            get
            {
                // If reading ECConfig.ProgramDataFilePath or combining it throws, the error is
                // logged and the getter returns Tools.ConfigAppGui.ConfigDirectory instead.
                // Callers still get a path, but the fallback has no Defaults subfolder appended.
                try
                {
                    return System.IO.Path.Combine(ECConfig.ProgramDataFilePath, "Defaults");
                }
                catch(Exception ex)
                {
                    CS_Tools.Log.Global.DevErr("MachineDefaultsPaths failed because: " + Environment.NewLine + ex.Message, nameof(MachineDefaultsPath));
                }
                return Tools.ConfigAppGui.ConfigDirectory;
            }
        }

        /// <summary>
        /// Returns the name of every *.json file in the defaults folder, in the order GetFiles
        /// yields them. An empty folder gives an empty list, and a missing folder makes GetFiles
        /// throw DirectoryNotFoundException to the caller.
        /// </summary>
        public static List<string> GetMachineTypes()
        {
            var machineTypes = new List<string>();
            DirectoryInfo jsonMachineDefaultsDir = new DirectoryInfo(MachineDefaultsPath);

            foreach (var file in jsonMachineDefaultsDir.GetFiles("*.json"))
            {
                string machineTypeName = file.Name;
                // Cuts at the last dot only, so "Press.v2.json" becomes "Press.v2".
                // GetMachineDefaults strips names the same way, so every listed name can be passed
                // back to it.
                machineTypeName = machineTypeName.Substring(0, machineTypeName.LastIndexOf('.'));
                machineTypes.Add(machineTypeName);
            }
            return machineTypes;
        }

        /// <summary>
        /// Returns the validated defaults for one machine type. A read, parse or validation error
        /// is shown in a message box and then thrown again. A missing file shows a warning, clears the
        /// saved machine type and then throws FileNotFoundException.
        /// </summary>
        public static DefaultValues GetMachineDefaults(string t_machineType)
        {
            // Builds a fresh serializer for DefaultValues and stores it in the static field before
            // it is used below.
            m_serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(DefaultValues));
            DefaultValues values = new DefaultValues();
            // The folder is enumerated outside the try block, so a missing folder reaches the
            // caller without a message box.
            DirectoryInfo jsonMachineDefaultsDir = new DirectoryInfo(MachineDefaultsPath);
            FileInfo ConfigFile = null;

            // Find the right file name
            foreach (var file in jsonMachineDefaultsDir.GetFiles("*.json"))
            {
                string machineTypeName = file.Name;
                machineTypeName = machineTypeName.Substring(0, machineTypeName.LastIndexOf('.'));
                // The comparison is ordinal and case-sensitive, so "mill" does not find
                // "Mill.json", and the first match in GetFiles order wins. A null t_machineType
                // throws NullReferenceException here as soon as the folder holds one JSON file.
                if (t_machineType.Equals(machineTypeName))
                {
                    ConfigFile = file;
                    break;
                }
            }

            // Load the machine defaults
            if (ConfigFile != null)
            {
                try
                {
                    var settingsFile = Path.Combine(MachineDefaultsPath, ConfigFile.ToString());

                    // The using block closes the file even when parsing or validation throws.
                    using (var fs = System.IO.File.OpenRead(settingsFile))
                    {
                        MemoryStream ms = new MemoryStream();
                        fs.CopyTo(ms);
                        // After CopyTo the memory stream sits at its end, so Position is reset to
                        // 0; without this, ReadObject would start reading at the end of the
                        // stream.
                        ms.Position = 0;
                        // values is assigned before validation runs. If Validatedata throws, the
                        // error is passed on and the caller receives no object.
                        values = (DefaultValues)m_serializer.ReadObject(ms);
                        values.Validatedata();
                    }
                }
                catch (System.Runtime.Serialization.SerializationException)
                {
                    // ReadObject throws SerializationException for malformed JSON or values of the
                    // wrong type. The message names the defaults folder, not the file, and the
                    // bare throw passes the original exception and its stack trace on to the
                    // caller.
                    string strMessage = "Error reading machine default data in file " + MachineDefaultsPath;
                    MessageBox.Show(strMessage, Properties.Resources.HeadePulseStr);
                    throw;
                }
                catch (Exception ex)
                {
                    // Every other failure ends up here, including the exception from Validatedata
                    // and file access errors. Its own message is shown and the same exception is
                    // rethrown.
                    MessageBox.Show(ex.Message, Properties.Resources.HeadePulseStr);
                    throw;
                }
            }
            else
            {
                // No file name matched, which also covers a folder with no JSON files; the user is
                // pointed to the system settings.
                String strMessage = "Machine Defaults file " + t_machineType + ".json not found, please select machine type in system settings menu.";
                MessageBox.Show(strMessage, "PULSE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                SettingsManager.Settings.System.MachineType = "";
                // The exception carries no message or file name of its own.
                throw new FileNotFoundException();
            }
            // Reached only after the file was read and validated; every failure path above throws.
            return values;
        }
    };
}
