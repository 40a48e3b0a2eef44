/*
 * Managed copies of the data manager's enums, passed to and returned from DataManagerWrapper.
 * Members without an explicit value take the previous value plus one. Their ints therefore depend
 * on order, and inserting a member renumbers every member after it.
 */
namespace DataCollectionWrapper
{
    public enum Enum_DataManager_Wrapper_Error
    {
        /// <summary>
        /// The only value treated as success; InitializeLibraryWrapper sets its initialized flag
        /// only on this value.
        /// </summary>
        DM_ERROR_NONE = 0,
        DM_ERROR_GENERAL,
        DM_ERROR_INVALID_PARAMETER,
        DM_ERROR_CONFIG_FILE_NOT_FOUND,
        DM_ERROR_CONFIG_FILE_MACHINE_ID_NOT_FOUND,
        DM_ERROR_CONFIG_FILE_INTTYPE_NOT_FOUND,
        DM_ERROR_DB_NOT_CONNECTED,
        DM_ERROR_HUB_NOT_CONNECTED,
        DM_ERROR_LIBRARY_NOT_INITIALIZED,
        DM_ERROR_INVALID_METHOD_FOR_LIB_TYPE,
        DM_HEX_NULL_TYPE,
        DM_ERROR_EC_NOT_INITIALIZED,
        DM_ERROR_EC_EXCEPTION_THROWN,
        DM_ERROR_EVENT_READ_NO_RECORDS
    }

    /// <summary>
    /// Numbered as CS_PulseEC_Interface.ECInterface.EnumSensorType: the desktop program sends these
    /// values as ints.
    /// </summary>
    public enum Enum_DataManager_Wrapper_Collection_Type
    {
        /// <summary>
        /// Counting on from 0 here, HEX_ACCEL_CS is 4, HEX_TEMP_CS is 6 and HEX_NULL_TYPE_CS is 10.
        /// </summary>
        HEX_NO_SENSOR_CS = 0,
        HEX_RGB_CS,
        HEX_ILLUM_CS,
        HEX_SLIDER_CS,
        HEX_ACCEL_CS,
        HEX_HUMIDITY_CS,
        HEX_TEMP_CS,
        HEX_AIRPRESSURE_CS,
        HEX_LUMINANCE_CS,
        HEX_SYSTEM_STATUS_CS,
        HEX_NULL_TYPE_CS
    }

    public enum Enum_DataManager_Wrapper_Density
    {
        /// <summary>
        /// Passed to GetHistoryWrapper; counting on from 0, HEX_1_HOUR_CS is 14 and HEX_12_HOURS_CS
        /// is 20.
        /// </summary>
        HEX_ALL_CS = 0,
        HEX_1_SECOND_CS,
        HEX_2_SECONDS_CS,
        HEX_5_SECONDS_CS,
        HEX_10_SECONDS_CS,
        HEX_15_SECONDS_CS,
        HEX_30_SECONDS_CS,
        HEX_1_MINUTE_CS,
        HEX_2_MINUTES_CS,
        HEX_5_MINUTES_CS,
        HEX_10_MINUTES_CS,
        HEX_15_MINUTES_CS,
        HEX_20_MINUTES_CS,
        HEX_30_MINUTES_CS,
        HEX_1_HOUR_CS,
        HEX_2_HOURS_CS,
        HEX_3_HOURS_CS,
        HEX_4_HOURS_CS,
        HEX_6_HOURS_CS,
        HEX_8_HOURS_CS,
        HEX_12_HOURS_CS
    }

    public enum Enum_DataManager_Wrapper_EC_Flag_Type
    {
        /// <summary>
        /// Selects the flag that ECReadFlag and ECWriteFlag read or write.
        /// </summary>
        HistoryReadStartRequestSensorData = 0,
        HistoryReadStartRequestEventData,
        AlertsRequestDataFromService,
        AlertsRequestDataFromGui,
        AlertsSentFromService,
        AlertsSentFromGui,
        AlertsSendTestNotification,
        AlertsSendTestNotificationComplete
    }

    public enum Enum_DataManager_Wrapper_EC_Request_Result_Type
    {
        /// <summary>
        /// Selects the result that ECWriteRequestResult writes.
        /// </summary>
        CS_EC_HISTORY_READ_STARTED = 0,
        CS_EC_SEND_TEST_NOTIFICATION_RESULT
    }
}
