/*
 * Checks the rules that the service's jobs rest on, through its private members: how sensor status
 * bits decode to one error, which events queueEvent adds for errors, which events a subscriber is
 * sent, refusal of machine defaults with a threshold missing, settings sent to the firmware under
 * a comma-decimal culture, and cleanup of providers.xml. Private methods and fields are reached by
 * name through ServiceFixture.Call and ServiceFixture.Field. The constructor takes the fixture but
 * keeps nothing from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using PulseWindowsService;
using Xunit;
using CollType = DataCollectionWrapper.Enum_DataManager_Wrapper_Collection_Type;
using ErrorEnum = PulseWindowsService.DataCollectionWrapperInterface.ErrorEnum;
using Event_ID = PulseWindowsService.DataCollectionWrapperInterface.Event_ID;

namespace Service.Tests
{
    /// <summary>
    /// The rules the jobs rest on: status bits, event transitions, alert filtering, providers.xml.
    /// </summary>
    [Collection("Service")]
    public class ServiceRuleTests
    {
        public ServiceRuleTests(ServiceFixture fixture)
        {
        }

        /// <summary>
        /// id defaults to 0; only the accelerometer cases below pass 1.
        /// </summary>
        static ErrorEnum Decode(int status, CollType type, uint id = 0)
        {
            return (ErrorEnum)ServiceFixture.Call("getErrorCodeFromSensorStatus", status, type, id);
        }

        [Fact]
        public void StatusBitsDecodeToOneErrorRankedBySeverity()
        {
            // 16 alone must give NO_ERROR; 1 with 0x40 and 0x10 must give TEMP_HIGH_CRITICAL.
            Assert.Equal(ErrorEnum.NO_ERROR, Decode(16, CollType.HEX_TEMP_CS));
            Assert.Equal(ErrorEnum.TEMP_HIGH_CRITICAL, Decode(1 | 0x40 | 0x10, CollType.HEX_TEMP_CS));
            // 8 must give disconnected even with 0x80 set.
            Assert.Equal(ErrorEnum.TEMP_DISCONNECTED, Decode(8 | 0x80, CollType.HEX_TEMP_CS));
            Assert.Equal(ErrorEnum.ZRAM_CRITICAL, Decode(3, CollType.HEX_ACCEL_CS, 0));
            // 9 is 8|1; on id 1 of the accelerometer type it must give BASE_DISCONNECTED.
            Assert.Equal(ErrorEnum.BASE_DISCONNECTED, Decode(9, CollType.HEX_ACCEL_CS, 1));
            Assert.Equal(ErrorEnum.HUMIDITY_HIGH_WARNING, Decode(1 | 16, CollType.HEX_HUMIDITY_CS));
            // 3 with no threshold bit must give HUMIDITY_LOW_CRITICAL.
            Assert.Equal(ErrorEnum.HUMIDITY_LOW_CRITICAL, Decode(3, CollType.HEX_HUMIDITY_CS));
            Assert.Equal(ErrorEnum.AIRPRESSURE_HIGH_CRITICAL, Decode(2 | 64, CollType.HEX_AIRPRESSURE_CS));
            // On the system-status type, 1 with 96 must give the I2C lockup error.
            Assert.Equal(ErrorEnum.I2C_LOCKUP_ERROR, Decode(1 | 96, CollType.HEX_SYSTEM_STATUS_CS));
        }

        /// <summary>
        /// Holds the command queue (its mutex is re-entrant for this thread) so the read thread
        /// does not take the events, and returns what queueEvent added.
        /// </summary>
        static List<Event_ID> Queued(params ErrorEnum[] errors)
        {
            Mutex mutex = ServiceFixture.Field<Mutex>("commandQueueMutex");
            IList queue = ServiceFixture.Field<IList>("m_CommandQueue");
            // Held for the whole call, so the read thread cannot take the events between adding
            // and reading them.
            mutex.WaitOne();
            try
            {
                // Emptied first, so the list holds only what this call added.
                queue.Clear();
                // Each error is queued with sensor id 1.
                foreach (ErrorEnum error in errors) ServiceFixture.Call("queueEvent", error, 1u);
                // The queue's element type is generic, so its eventId field is taken from the
                // first generic argument.
                FieldInfo id = queue.GetType().GetGenericArguments()[0].GetField("eventId");
                List<Event_ID> ids = queue.Cast<object>().Select(item => (Event_ID)id.GetValue(item)).ToList();
                // Emptied again, so the read thread finds nothing to send once the mutex is
                // released.
                queue.Clear();
                return ids;
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        [Fact]
        public void QueueEventMapsErrorsToEventsAndSkipsSensorsNotInstalled()
        {
            // Four errors give three events, because NO_ERROR queues nothing.
            Assert.Equal(new[] { Event_ID.SensorTempHighWarning, Event_ID.SensorHumidityCritical, Event_ID.BaseDisconnected },
                Queued(ErrorEnum.NO_ERROR, ErrorEnum.TEMP_HIGH_WARNING, ErrorEnum.HUMIDITY_LOW_CRITICAL, ErrorEnum.BASE_DISCONNECTED).ToArray());

            bool installed = Tools.ZramInstalled;
            Tools.ZramInstalled = false;
            try
            {
                // With zram marked not installed, its error must queue nothing; the flag is
                // restored in finally.
                Assert.Empty(Queued(ErrorEnum.ZRAM_DISCONNECTED));
            }
            finally
            {
                Tools.ZramInstalled = installed;
            }
        }

        static bool Registered(Event_ID id, AlertsEntryData subscriber)
        {
            // Only event_id is set on the entry, as the check is expected to use no other field.
            var entry = new AlertsNotification.eventQueueEntry { event_id = id };
            return (bool)typeof(AlertsNotification).GetMethod("isUserRegisteredForThisEvent", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { entry, subscriber });
        }

        [Fact]
        public void SubscribersGetOnlyTheirAlertTypesAndCriticalsWhenIgnoringWarnings()
        {
            // With temperature alerts and ignored warnings, only temperature criticals pass;
            // humidity and machine events do not.
            var subscriber = new AlertsEntryData { tempAlerts = true, ignoreWarningEvents = true };
            Assert.True(Registered(Event_ID.SensorTempHighCritical, subscriber));
            Assert.False(Registered(Event_ID.SensorTempHighWarning, subscriber));
            Assert.False(Registered(Event_ID.SensorHumidityCritical, subscriber));
            Assert.False(Registered(Event_ID.PCDMISControllerError, subscriber));
            subscriber.machineEvents = true;
            // Machine events pass once machineEvents is set.
            Assert.True(Registered(Event_ID.PCDMISControllerError, subscriber));
        }

        [Fact]
        public void MachineDefaultsWithAThresholdMissingAreRefusedNotReturned()
        {
            string dir = MachineDefaults.GetMachineDefaultsPath();
            // The shipped defaults file, copied next to the test assembly under Defaults.
            string shipped = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(ServiceRuleTests).Assembly.Location), "Defaults", "Bridge CMM.json"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Whole.json"), shipped);
            // A copy of the same file with the TempSwing1hr entry removed.
            File.WriteAllText(Path.Combine(dir, "Missing Threshold.json"), shipped.Replace("\"TempSwing1hr\": 2,", ""));

            Assert.Equal(25, MachineDefaults.GetMachineDefaults("Whole").TempCriticalHigh);
            // Assert.Throws needs exactly Exception, not a type derived from it.
            Assert.Throws<Exception>(() => MachineDefaults.GetMachineDefaults("Missing Threshold"));
        }

        [Fact]
        public void FirmwareSettingsKeepTheirDecimalPointsUnderACommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma; the culture is restored in finally.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                ServiceFixture.Call("updateSensorSettings", false);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // The air pressure thresholds (15.4, 13.8, 15.1, 14.2) are fractional.
            string sent = File.ReadAllLines(Tools.ServiceLogFilePath).Last(line => line.Contains("updateSensorSettings: P0,"));
            // Six parts are the P0 tag and five values; a value written as 15,4 would split in two
            // and raise the count.
            Assert.Equal(6, sent.Substring(sent.IndexOf("P0,")).Split(',').Length);
        }

        [Fact]
        public void ProvidersXmlDropsEmptyEntriesAndStripsTheAt()
        {
            // A temporary file with one provider entry that has a carrier and one entry whose
            // carrier is empty.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<?xml version=\"1.0\"?><ArrayOfAlertsMobileProviders>" +
                "<AlertsMobileProviders><carrier>Carrier A</carrier><email>@sms.example.net</email><phoneNumberLength>10</phoneNumberLength></AlertsMobileProviders>" +
                "<AlertsMobileProviders><carrier></carrier><email>@other.example.net</email><phoneNumberLength>10</phoneNumberLength></AlertsMobileProviders>" +
                "</ArrayOfAlertsMobileProviders>");
            var list = new List<AlertsMobileProviders>();

            Serialization_Time.DeserializeProviderList(ref list, path);

            // The entry with the empty carrier must be dropped, and the remaining email must lose
            // its leading @.
            Assert.Equal("sms.example.net", Assert.Single(list).email);
        }
    }
}
