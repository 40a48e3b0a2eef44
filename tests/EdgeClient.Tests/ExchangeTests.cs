/*
 * Checks that data written by this process's GUI edge client reaches the service edge client in
 * the peer process. Each test writes through the interface here, then asks the peer to read its
 * copy, retrying with AskUntil because samples cross the broker asynchronously. The history test
 * makes the full round trip: params and the start flag go out, the peer pushes samples and sets
 * completed, and this side polls for that flag before reading the data.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CS_PulseEC_Interface;
using PulseECInterface;
using Xunit;
using static CS_PulseEC_Interface.EdgeClientTypeCollection;

namespace EdgeClient.Tests
{
    /// <summary>The jobs, through 003 as 008 uses it, with the service end in the other process.</summary>
    [Collection("edge client")]
    public class ExchangeTests
    {
        private readonly EdgeClientFixture m_f;
        private readonly ECInterface m_ec = ECSingletons.m_ec_interface;

        public ExchangeTests(EdgeClientFixture f) { m_f = f; }

        [Fact]
        public void UpdateConnectionListFindsTheServiceOfTheOtherProcess()
        {
            // Other edge clients on the same broker may be listed too.
            Assert.Contains(m_f.ServiceId, m_f.Services);
            string id;
            // Only the call's result is checked; the id it returns is not compared with ServiceId.
            Assert.True(m_ec.GetClientId(EcTypes.ECRole.Pulse_Service, out id));
        }

        [Fact]
        public void TemperatureSettingsWrittenHereAreReadByTheService()
        {
            var settings = new TempSensorSettings { hi_critical = 42.5f, update_rate = 7 };
            Assert.Equal(EcTypes.ErrorStatus.NO_ERROR, HubStreams.SettingsTempSensor1(m_f.ServiceId).Write(settings));

            // The peer prints the read status, hi_critical and update_rate separated by spaces, so
            // 42.5f and 7 come back as "NO_ERROR 42.5 7".
            Assert.Equal("NO_ERROR 42.5 7", m_f.AskUntil("settings", "NO_ERROR 42.5 7"));
        }

        [Fact]
        public void AlertSubscribersRewrittenReplaceTheServicesList()
        {
            m_ec.write_alerts_subscribers(m_f.ServiceId, new List<AlertsSubscribers> { new AlertsSubscribers { firstName = "Ann" }, new AlertsSubscribers { firstName = "Bob" } });
            // The peer joins first names with commas, so two subscribers read back as "Ann,Bob".
            Assert.Equal("Ann,Bob", m_f.AskUntil("alerts", "Ann,Bob"));

            // CLEAR_FLAG.WRITERS empties the service's copy too, so the old list does not stay.
            m_ec.write_alerts_subscribers(m_f.ServiceId, new List<AlertsSubscribers> { new AlertsSubscribers { firstName = "Cy" } });
            Assert.Equal("Cy", m_f.AskUntil("alerts", "Cy"));
        }

        [Fact]
        public void HistoryRequestIsAnsweredWithTheServicesSamples()
        {
            m_ec.write_history_request_params(m_f.ServiceId, new GetHistoryDataRequestParams
            {
                sensor_type = (int)ECInterface.EnumSensorType.HEX_TEMP_CS, sensor_id = 0, density = 1,
                start_time = "2024/01/01 00:00:00", end_time = "2024/01/02 00:00:00", machine_id = "m1",
            });
            m_ec.write_history_start_request(m_f.ServiceId, true);
            // The answer is not asserted; this only waits until the peer has seen the flag and
            // params. "True 6 m1" is the start flag, sensor_type and machine_id as the peer prints
            // them.
            m_f.AskUntil("history", "True 6 m1");

            bool completed = false;
            // Polls up to 25 times, 200 ms apart, for the completed flag that the peer writes
            // after pushing its samples.
            for (int i = 0; i < 25 && !completed; i++)
            {
                Thread.Sleep(200);
                m_ec.read_history_request_completed(m_f.ServiceId, out completed);
            }
            Assert.True(completed);
            List<StandardSensorData> data;
            Assert.Equal(EcTypes.ErrorStatus.NO_ERROR, m_ec.read_history_sensor_data(m_f.ServiceId, 1, ECInterface.EnumSensorType.HEX_TEMP_CS, out data));
            // The peer pushes the value 20 + i for i = 1 to 3, giving 21, 22 and 23, each stamped
            // with the request's start_time.
            Assert.Equal(new[] { 21f, 22f, 23f }, data.ConvertAll(d => d.value));
            Assert.Equal("2024/01/01 00:00:00", data[0].time_stamp);
        }
    }
}
