/*
 * Lists the TypeCollection tags; each member after TYPE_NOT_INITIALIZED names the
 * EdgeClientTypeCollection class whose constructor assigns it.
 */
namespace CS_PulseEC_Interface
{
    public enum TypeCollectionEnum
    {
        /// <summary>
        /// Value 0 and the enum's default; a directly created CommonThresholdSettings keeps it.
        /// </summary>
        TYPE_NOT_INITIALIZED,
        ClientInfo,
        PulseEvent,
        TData,
        HData,
        GData,
        TempSensorSettings,
        HumiditySensorSettings,
        AccelSensorSettings,
        PData,
        LData,
        UData,
        SystemSettings,
        PressureSensorSettings,
        LightSensorSettings,
        AdvancedSettings,
        ZeroSensors,
        RebootHub,
        SensorConfiguration,
        AlertsSubscribers,
        AlertsProviders,
        GenericBoolFlag,
        GenericBool,
        GenericString,
        GenericInt32,
        GenericFloat,
        GenericRequestStatus,
        GetHistoryDataRequestParams,
        GetHistoryDataRequestResults,
        StandardSensorData
    }
}
