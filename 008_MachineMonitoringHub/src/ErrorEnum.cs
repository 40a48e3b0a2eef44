namespace MachineMonitoringHub
{
    /// <summary>
    /// One error code per sensor condition, grouped in ranges: warnings, criticals, then lost
    /// sensors (the service's list, with the humidity codes the desktop program reports).
    /// </summary>
    public enum ErrorEnum
    {
        NO_ERROR = 0,
        ZRAM_WARNING,
        BASE_WARNING,
        TEMP_LOW_WARNING,
        TEMP_HIGH_WARNING,
        HUMIDITY_LOW_WARNING,
        HUMIDITY_HIGH_WARNING,
        HUMIDITY_WARNING,
        AIRPRESSURE_HIGH_WARNING,
        AIRPRESSURE_LOW_WARNING,
        LUMINANCE_HIGH_WARNING,
        LUMINANCE_LOW_WARNING,
        GENERIC_WARNING,
        TEMP_SWING_1_HR_CRITICAL,
        ZRAM_CRITICAL,
        BASE_CRITICAL,
        TEMP_LOW_CRITICAL,
        TEMP_HIGH_CRITICAL,
        TEMP_SWING_24_HR_CRITICAL,
        HUMIDITY_LOW_CRITICAL,
        HUMIDITY_HIGH_CRITICAL,
        HUMIDITY_CRITICAL,
        AIRPRESSURE_HIGH_CRITICAL,
        AIRPRESSURE_LOW_CRITICAL,
        LUMINANCE_HIGH_CRITICAL,
        LUMINANCE_LOW_CRITICAL,
        CONTROLLER_ERROR,
        GENERIC_CRITICAL,
        ZRAM_DISCONNECTED,
        BASE_DISCONNECTED,
        TEMP_DISCONNECTED,
        HUMIDITY_DISCONNECTED,
        AIRPRESSURE_DISCONNECTED,
        LUMINANCE_DISCONNECTED,
        GENERIC_DISCONNECTED,
        I2C_ERROR,
        I2C_LOCKUP_ERROR,
        LAST_ERROR_ENUM
    }
}
