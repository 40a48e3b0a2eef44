/*
 * Checks the rules that the hub program's screens rest on: how the hub's sensor status bits decode
 * to one error, how SystemHealth combines connection, errors and run status, how a DataCollection
 * moves added rows into its table and raises status changes, how the user's pressure unit is
 * stored and applied, and how the system page loads the serial. Status decoding calls the private
 * static getErrorCodeFromSensorStatus by reflection. The collection and health tests build their
 * own objects. The other tests use the shared hub fixture and the program's settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CS_PCDMIS_Automation;
using CS_Tools;
using DataCollectionWrapper;
using Xunit;

namespace MachineMonitoringHub.Tests
{
    /// <summary>The rules the screens rest on.</summary>
    [Collection("hub")]
    public class RuleTests
    {
        private readonly HubFixture m_f;

        public RuleTests(HubFixture f) { m_f = f; }

        /// <summary>
        /// Invokes the private decoder by name; the argument order status, type, id must match its
        /// parameters or Invoke throws.
        /// </summary>
        private static ErrorEnum Decode(int status, Enum_DataManager_Wrapper_Collection_Type type, uint id)
        {
            MethodInfo decode = typeof(DataCollectionWrapperInterface).GetMethod("getErrorCodeFromSensorStatus", BindingFlags.NonPublic | BindingFlags.Static);
            return (ErrorEnum)decode.Invoke(null, new object[] { status, type, id });
        }

        [Fact]
        public void HubStatusBitsDecodeWithDisconnectedOverCriticalOverWarning()
        {
            // On the accelerometer type, id 0 must decode to the zram error and id 1 to the base;
            // status 1|2|8 must give disconnected, ahead of critical and warning.
            Assert.Equal(ErrorEnum.ZRAM_CRITICAL, Decode(3, Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS, 0));
            Assert.Equal(ErrorEnum.BASE_DISCONNECTED, Decode(1 | 2 | 8, Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS, 1));
            Assert.Equal(ErrorEnum.HUMIDITY_WARNING, Decode(1, Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS, 0));
        }

        [Fact]
        public void ThresholdBitsCountOnlyBesideAStatusBitAndLowCriticalWinsFirst()
        {
            // 64 alone must give NO_ERROR, since a threshold bit counts only beside status bit 1
            // or 2; with 128, 64 and 16 all set beside 2, TEMP_LOW_CRITICAL must be chosen.
            Assert.Equal(ErrorEnum.NO_ERROR, Decode(64, Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS, 0));
            Assert.Equal(ErrorEnum.TEMP_LOW_CRITICAL, Decode(2 | 128 | 64 | 16, Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS, 0));
            // 512 beside the critical bit must give the 24-hour temperature swing error.
            Assert.Equal(ErrorEnum.TEMP_SWING_24_HR_CRITICAL, Decode(2 | 512, Enum_DataManager_Wrapper_Collection_Type.HEX_TEMP_CS, 0));
            Assert.Equal(ErrorEnum.AIRPRESSURE_LOW_WARNING, Decode(1 | 32, Enum_DataManager_Wrapper_Collection_Type.HEX_AIRPRESSURE_CS, 0));
            // 8 with 64 on luminance must give disconnected, ahead of the threshold bit.
            Assert.Equal(ErrorEnum.LUMINANCE_DISCONNECTED, Decode(8 | 64, Enum_DataManager_Wrapper_Collection_Type.HEX_LUMINANCE_CS, 0));
        }

        [Fact]
        public void HealthCombinesConnectionWorstErrorAndRunStatus()
        {
            // A new SystemHealth must report HealthUnknown until it is told it is connected, even
            // after a critical error.
            var health = new SystemHealth();
            health.ApplyError(ErrorEnum.TEMP_HIGH_CRITICAL);
            Assert.Equal(SystemHealth.HealthStatus.HealthUnknown, health.Status);

            health.ApplyConnected(true);
            // ResetStatus clears the earlier critical, and a humidity disconnect must then leave
            // the status IdleHealthy.
            health.ResetStatus();
            health.ApplyError(ErrorEnum.HUMIDITY_DISCONNECTED);
            Assert.Equal(SystemHealth.HealthStatus.IdleHealthy, health.Status);

            // A running measuring program moves the status from the Idle to the Running set.
            health.PcdmisRunStatus = PcdmisTypes.RunStatus.PCD_STAT_RUNNING;
            health.ApplyError(ErrorEnum.BASE_WARNING);
            Assert.Equal(SystemHealth.HealthStatus.RunningWarning, health.Status);
            // The result must be RunningCritical although the last error applied is only a
            // warning, so the hub system status value must take part in the result.
            health.ApplyHubSystemStatus(1 << 6);
            health.ApplyError(ErrorEnum.ZRAM_WARNING);
            Assert.Equal(SystemHealth.HealthStatus.RunningCritical, health.Status);
        }

        private static DataCollection NewCollection(DataCollection.SensorType type)
        {
            // Column setup is bracketed by BeginInit and EndInit; Time and Data1 are doubles, as
            // in the program's own collections.
            var collection = new DataCollection(type, type.ToString(), 1);
            collection.BeginInit();
            collection.ColumnsAdd("Time", typeof(double));
            collection.ColumnsAdd("Data1", typeof(double));
            collection.EndInit();
            return collection;
        }

        [Fact]
        public void RowsReachTheTableOnRefreshOnceEachAndStatusChangeIsRaisedOnce()
        {
            var collection = NewCollection(DataCollection.SensorType.HUMIDITY);
            var changes = new List<ErrorEnum>();
            collection.StatusChanged += (sensor, error, time) => changes.Add(error);

            // Three adds, two of them at time 1.0: after refreshing, the table must hold 2 rows,
            // so the repeated time yields one row.
            collection.Add(1.0, 40.0);
            collection.Add(1.0, 41.0);
            collection.Add(2.0, 42.0);
            // Added rows are not visible before RefreshData, so Current is still null.
            Assert.Null(collection.Current);
            collection.SensorStatusError = ErrorEnum.HUMIDITY_CRITICAL;
            collection.RefreshData();
            // The second refresh must add no rows and raise no second status change.
            collection.RefreshData();

            Assert.Equal(2, collection.BindingSourceRefLock().Rows.Count);
            collection.BindingSourceRefRelease();
            Assert.Equal(42.0, (double)collection.Current["Data1"]);
            Assert.Equal(DataCollection.StatusEnum.Critical, collection.Status);
            // StatusChanged must fire once, although RefreshData ran twice with the same error.
            Assert.Equal(new List<ErrorEnum> { ErrorEnum.HUMIDITY_CRITICAL }, changes);

            // A temperature error set on the humidity collection must leave its status Idle.
            collection.SensorStatusError = ErrorEnum.TEMP_HIGH_CRITICAL;
            collection.RefreshData();
            Assert.Equal(DataCollection.StatusEnum.Idle, collection.Status);
        }

        [Fact]
        public void PressureIsShownInTheUnitKeptInTheUsersSettingsFile()
        {
            var user = SettingsManager.Settings.User;
            user.Initialize();
            user.AirPressureUnits = CommonTools.AirPressureUnitsEnum.BarsUnits;
            // Dirty clears once the unit has been written to the user settings file.
            Assert.True(HubFixture.Eventually(() => !user.Dirty));

            // A second manager must read Bars back from the file; its value is checked after
            // Dispose.
            var reread = new PulseUserSettingsManager();
            reread.Initialize();
            reread.Dispose();
            Assert.Equal(CommonTools.AirPressureUnitsEnum.BarsUnits, reread.AirPressureUnits);

            // With Bars selected, 100 must show as 6.89 at two decimals, which is 100 psi in bar.
            DataManager.updateAirPressure(100, "2024-01-02 03:04:05.678");
            var pressure = DataManager.getDataCollection(DataCollection.SensorType.AIRPRESSURE);
            pressure.RefreshData();
            // Time is stored as an OLE Automation date, with the milliseconds kept.
            Assert.Equal(DateTime.Parse("2024-01-02 03:04:05.678").ToOADate(), (double)pressure.Current["Time"]);
            Assert.Equal(6.89, (double)pressure.Current["Data1"], 2);

            // After the file is overwritten with text that is not JSON, RefreshCache must fail and
            // keep the bad file as user_settings.json.corrupt.
            File.WriteAllText(Path.Combine(Tools.ConfigAppGui.ConfigDirectory, "user_settings.json"), "not json");
            Assert.False(user.RefreshCache());
            Assert.True(File.Exists(Path.Combine(Tools.ConfigAppGui.ConfigDirectory, "user_settings.json.corrupt")));
            // A later change must still be saved, which also puts the unit back to PSI.
            user.AirPressureUnits = CommonTools.AirPressureUnitsEnum.PSIUnits;
            Assert.True(HubFixture.Eventually(() => !user.Dirty));
        }

        [Fact]
        public void TheSystemPageLoadsTheSerialWithoutMarkingItChanged()
        {
            Assert.True(m_f.Started);
            // OnWindow runs the check on the window's thread and returns its result; serialChanged
            // is private and is read by reflection.
            Assert.False(m_f.OnWindow(() =>
            {
                var page = m_f.Hub.Controls.OfType<SettingsMenuControl>().Single().SystemSettings;
                Assert.Equal("m1", page.Controls.Find("serial_textBox", true).Single().Text);
                return (bool)typeof(HiddenSettingsPanel).GetField("serialChanged", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
            }), "leaving the untouched serial box would ask to close the program");
        }
    }
}
