namespace CS_PulseEC_Interface
{
    //
    // Script and Program event types
    //
    public enum ECPartProgramEventType
    {
        Opened,
        Closed,
        Stopped,
        Started
    }
    public enum ECExecutionEventType
    {
        Opened,
        Closed,
        Stopped,
        Started
    }

    public static class EcTypes
    {
        //
        // Error Status
        //
        public enum ErrorStatus
        {
            NO_ERROR,
            ERROR_INVALID_PARAM,
            ERROR_EC_EXCEPTION,
            ERROR_PULSE_DEVICE_DOES_NOT_EXIST,
            ERROR_EC_NOT_INITIALIZED,
            ERROR_EC_STREAM_NOT_FOUND,
            ERROR_SENSOR_DISCONNECTED,
            ERROR_INVALID_TYPE_COLLECTION,
            ERROR_NO_DATA,
            ERROR_UNKNOWN
        }
        //
        // Edge Client Role
        //
        public enum ECRole
        {
            UnknownClient,
            Pulse_Service,
            Pulse_GUI,
            PCDMIS_Interface,
            Azure_Interface,
            NUMBER_OF_ROLES
        }
        /// <summary>
        /// Values are set explicitly and should not change, because the code refers to groups of
        /// events by their numeric ranges.
        /// </summary>
        public enum Event_ID
        {
            NoEvent = 0,
            SettingsChangedZRam = 1,
            SettingsChangedBase = 2,
            SettingsChangedTemp = 3,
            SettingsChangedHumidity = 4,

            //part program events
            PartProgramOpened = 5,
            PartProgramClosed = 6,
            PartProgramStarted = 7,
            PartProgramStopped = 8,

            //status range events
            LastStatusEvent = 9,

            //warning range events
            SensorZRamWarning = 10,
            SensorBaseWarning = 11,
            SensorTempHighWarning = 12,
            SensorTempLowWarning = 13,
            SensorHumidityWarning = 14,
            /// <summary>
            /// Boundary marker for the warning range. Code that groups events by comparing them
            /// with these markers needs any new event placed inside the right range.
            /// </summary>
            LastWarningEvent = 15,

            //error range events
            I2CError = 16,
            PCDMISControllerError = 17,

            //critical range events
            SensorHumidityCritical = 18,
            SensorTempSwing1HrCritical = 19,
            SensorTempSwing24HrCritical = 20,
            SensorTempHighCritical = 21,
            SensorTempLowCritical = 22,
            SensorBaseCritical = 23,
            SensorZRamCritical = 24,
            /// <summary>
            /// Closes the critical range, which runs from 18 to 24.
            /// </summary>
            LastCriticalEvent = 25,

            //disconnected range events
            HubDisconnected = 26,
            ZRamDisconnected = 27,
            BaseDisconnected = 28,
            TempDisconnected = 29,
            HumidityDisconnected = 30,
            /// <summary>
            /// Closes the disconnected range, which runs from 26 to 30.
            /// </summary>
            LastDisconnectedEvent = 31,

            //connected range events
            HubConnected = 32,

            //these settings come after the hub connected event because older releases were missing the later settings and enums
            //this keeps the order consistent for older releases.
            SettingsChangedAirPressure = 33,
            SensorAirPressureHighWarning = 34,
            SensorAirPressureHighCritical = 35,
            SensorAirPressureLowWarning = 36,
            SensorAirPressureLowCritical = 37,
            AirPressureDisconnected = 38,

            SettingsChangedLuminance = 39,
            SensorLuminanceHighWarning = 40,
            SensorLuminanceHighCritical = 41,
            SensorLuminanceLowWarning = 42,
            SensorLuminanceLowCritical = 43,
            LuminanceDisconnected = 44,

            //Misc
            SettingsChangedMachineType = 45,
            SettingsChangedMachineSerial = 46,
            I2CLockupError = 47,

            //reserve extra space in the normal case where
            //events are stored without this being something shifted by an offset.
            LastEventID = 512
        }
    }
}
