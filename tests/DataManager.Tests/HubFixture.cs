/*
 * Sets up a data manager for a test in a fresh temp folder. It writes a config file, a readings
 * file and an edge client ini, initializes the wrapper with that ini and a Hub.db path, connects
 * with 3 and opens the local database. Each step is asserted to return DM_ERROR_NONE, so a failure
 * throws and stops the constructor. Tests then poll current readings through WaitForReading, and
 * Dispose releases the wrapper before deleting the folder.
 */
using System;
using System.IO;
using System.Threading;
using DataCollectionWrapper;
using Xunit;

namespace DataManager.Tests
{
    /// <summary>
    /// A data manager as the service sets it up, in its own temp folder: config, hub readings file,
    /// edge client ini and Hub.db, initialized and connected to the hub stand-in on COM3.
    /// </summary>
    sealed class HubFixture : IDisposable
    {
        public const string MachineId = "TEST-MACHINE";
        /// <summary>
        /// A random file name gives each fixture its own folder; the constructor creates it and
        /// Dispose removes it.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "pulse-dm-" + Path.GetRandomFileName());
        public readonly DataManagerWrapper Wrapper = new DataManagerWrapper(0);

        public string ClientId
        {
            // The id is read through a ref string on every access, so nothing is cached between
            // calls.
            get { string id = ""; Wrapper.ECGetClientIDWrapper(ref id); return id; }
        }

        public string DbPath { get { return Path.Combine(Dir, "Hub.db"); } }

        public HubFixture(string readings)
        {
            Directory.CreateDirectory(Dir);
            File.WriteAllText(Path.Combine(Dir, "datamanager.cfg"), "MachineId=CONFIG-ID\nIntType=0\n");
            File.WriteAllText(Path.Combine(Dir, "hub_readings.txt"), readings);
            Wrapper.SetConfigFilePathWrapper(Path.Combine(Dir, "datamanager.cfg"));
            Wrapper.SetMachineIDWrapper(MachineId);
            // The config path and machine id are set before initialization. Connect and the local
            // database run only after it succeeds.
            Assert.Equal(Enum_DataManager_Wrapper_Error.DM_ERROR_NONE, Wrapper.InitializeLibraryWrapper(EdgeClientIni.Write(Dir), DbPath));
            Assert.Equal(Enum_DataManager_Wrapper_Error.DM_ERROR_NONE, Wrapper.ConnectWrapper(3));
            Assert.Equal(Enum_DataManager_Wrapper_Error.DM_ERROR_NONE, Wrapper.ConnectLocalDatabaseWrapper());
        }

        /// <summary>Waits for a reading of the sensor stamped after the given time; returns its status.</summary>
        public int WaitForReading(Enum_DataManager_Wrapper_Collection_Type type, uint id, DateTime after, out double value)
        {
            string ts = "";
            int status = 0;
            value = 0;
            // Makes up to 100 polls 100 ms apart, about 10 s in all. A reading counts only when
            // the call succeeds and its timestamp parses as later than after, so an older value
            // left from before the test is skipped.
            for (int i = 0; i < 100; i++)
            {
                if (Wrapper.GetCurrentWrapper(MachineId, id, type, ref value, ref ts, ref status) == Enum_DataManager_Wrapper_Error.DM_ERROR_NONE
                    && DateTime.Parse(ts) > after)
                    return status;
                Thread.Sleep(100);
            }
            throw new TimeoutException("no reading of " + type);
        }

        public void Dispose()
        {
            Wrapper.Dispose();
            // An IOException while deleting is swallowed, so a folder still in use does not fail
            // teardown.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    static class EdgeClientIni
    {
        public static string Write(string dir)
        {
            string path = Path.Combine(dir, "ec_pulse_publisher.ini");
            // Each call writes a new GUID as ClientId and overwrites any earlier ini in the
            // folder.
            File.WriteAllText(path, "[EdgeClient]\nClientName=EC_PULSE_PUBLISHER\nClientId=" + Guid.NewGuid() + "\n");
            return path;
        }
    }
}
