/*
 * Wraps a native DataManager object held by a raw pointer, so managed callers get
 * Enum_DataManager_Wrapper_Error codes instead of native ones. Each connect method first checks
 * m_dataManagerInitialized. It then passes m_cppDataManager to the matching cDataManager call and
 * translates the native result through ConvertUnmanagedErrorToManaged; disconnect skips that
 * check. A set of ConvertToCppEnum overloads, picked by argument type, maps the managed request,
 * flag, density and collection enums onto native ones, and each falls back to a fixed value for
 * unlisted input. Disposal follows the IDisposable pattern: the public Dispose runs the disposing
 * path and then suppresses finalization.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace DataCollectionWrapper
{
    public partial class DataManagerWrapper : IDisposable
    {
        /// <summary>
        /// Raw pointer to the native object that every connect and disconnect call receives. It is
        /// null after construction, and only unsafe members can read it.
        /// </summary>
        unsafe DataManager* m_cppDataManager;
        /// <summary>
        /// Gate for the connect methods: while it is false they return DM_ERROR_GENERAL without
        /// reaching native code. The constructor clears it.
        /// </summary>
        bool m_dataManagerInitialized;

        /// <summary>
        /// Leaves the wrapper uninitialized and creates no native object here, so a connect call
        /// made straight after construction returns DM_ERROR_GENERAL.
        /// </summary>
        public unsafe DataManagerWrapper()
        {
            m_dataManagerInitialized = false;
            m_cppDataManager = null;

            // Debug.WriteLine is conditional on the DEBUG symbol, so this trace is dropped from
            // release builds.
            Debug.WriteLine("DataManagerWrapper Constructor");
        }

        public Enum_DataManager_Wrapper_Error InitClientInterface()
        {            
            return Enum_DataManager_Wrapper_Error.DM_ERROR_NONE;
        }

        public unsafe Enum_DataManager_Wrapper_Error ConnectWrapper()
        {
            Enum_DataManager_Wrapper_Error returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_NONE;
            // The early return means native code is reached only when m_dataManagerInitialized is
            // true. On that path the DM_ERROR_NONE starting value above is always overwritten by
            // the converted result.
            if (!m_dataManagerInitialized) return Enum_DataManager_Wrapper_Error.DM_ERROR_GENERAL;

            // The native result is converted rather than returned, so callers of this wrapper only
            // ever see managed error values.
            DataManager.DataManagerErrorEnum cppReturnError = cDataManager.Connect(m_cppDataManager);
            returnError = ConvertUnmanagedErrorToManaged(cppReturnError);
            return returnError;
        }

        /// <summary>
        /// Overload that passes a COM port number straight through to the native Connect; no range
        /// check is made on it in this method.
        /// </summary>
        public unsafe Enum_DataManager_Wrapper_Error ConnectWrapper(int comPortNumber)
        {
            Enum_DataManager_Wrapper_Error returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_NONE;
            if (!m_dataManagerInitialized) return Enum_DataManager_Wrapper_Error.DM_ERROR_GENERAL;

            DataManager.DataManagerErrorEnum cppReturnError = cDataManager.Connect(m_cppDataManager, comPortNumber);
            returnError = ConvertUnmanagedErrorToManaged(cppReturnError);
            return returnError;
        }

        public unsafe Enum_DataManager_Wrapper_Error ConnectLocalDatabaseWrapper()
        {
            Enum_DataManager_Wrapper_Error returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_NONE;
            // Same gate as the connect overloads: an uninitialized wrapper returns
            // DM_ERROR_GENERAL and the local database connect is never attempted.
            if (!m_dataManagerInitialized) return Enum_DataManager_Wrapper_Error.DM_ERROR_GENERAL;

            DataManager.DataManagerErrorEnum cppReturnError = cDataManager.ConnectLocalDatabase(m_cppDataManager);
            returnError = ConvertUnmanagedErrorToManaged(cppReturnError);
            return returnError;        
        }

        public unsafe Enum_DataManager_Wrapper_Error DisconnectWrapper()
        {
            Enum_DataManager_Wrapper_Error returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_NONE;
            // No m_dataManagerInitialized check precedes this call, so m_cppDataManager goes to
            // cDataManager.Disconnect as it stands, null included if nothing has set it.
            DataManager.DataManagerErrorEnum cppReturnError = cDataManager.Disconnect(m_cppDataManager);
            returnError = ConvertUnmanagedErrorToManaged(cppReturnError);
            return returnError;
        }

        /// <summary>
        /// Maps the managed request-result type to the native member of the same name; one overload
        /// of several, chosen by the argument's enum type.
        /// </summary>
        DataManager.RequestResultTypeEnum ConvertToCppEnum(Enum_DataManager_Wrapper_EC_Request_Result_Type t_request_type)
        {
            DataManager.RequestResultTypeEnum returnType;

            switch (t_request_type)
            {
                case Enum_DataManager_Wrapper_EC_Request_Result_Type.CS_EC_SEND_TEST_NOTIFICATION_RESULT:
                    returnType = DataManager.RequestResultTypeEnum.CS_EC_SEND_TEST_NOTIFICATION_RESULT;
                    break;

                // Any other input converts to CS_EC_HISTORY_READ_STARTED.
                case Enum_DataManager_Wrapper_EC_Request_Result_Type.CS_EC_HISTORY_READ_STARTED:
                default:
                    returnType = DataManager.RequestResultTypeEnum.CS_EC_HISTORY_READ_STARTED;
                    break;

            }

            return returnType;
        }

        /// <summary>
        /// Converts a managed flag type to the native BoolFlagTypeEnum. The two test-notification
        /// members map to native members with upper-case names. Anything unlisted, such as an
        /// integer cast into the managed enum, falls back to HistoryReadStartRequestEventData
        /// rather than failing.
        /// </summary>
        DataManager.BoolFlagTypeEnum ConvertToCppEnum(Enum_DataManager_Wrapper_EC_Flag_Type t_flag_type)
        {
            DataManager.BoolFlagTypeEnum returnType;

            switch (t_flag_type)
            {
                case Enum_DataManager_Wrapper_EC_Flag_Type.HistoryReadStartRequestSensorData:
                    returnType = DataManager.BoolFlagTypeEnum.HistoryReadStartRequestSensorData;
                    break;
                case Enum_DataManager_Wrapper_EC_Flag_Type.HistoryReadStartRequestEventData:
                    returnType = DataManager.BoolFlagTypeEnum.HistoryReadStartRequestEventData;
                    break;
                case Enum_DataManager_Wrapper_EC_Flag_Type.AlertsRequestDataFromService:
                    returnType = DataManager.BoolFlagTypeEnum.AlertsRequestDataFromService;
                    break;
                case Enum_DataManager_Wrapper_EC_Flag_Type.AlertsRequestDataFromGui:
                    returnType = DataManager.BoolFlagTypeEnum.AlertsRequestDataFromGui;
                    break;
                case Enum_DataManager_Wrapper_EC_Flag_Type.AlertsSentFromService:
                    returnType = DataManager.BoolFlagTypeEnum.AlertsSentFromService;
                    break;
                case Enum_DataManager_Wrapper_EC_Flag_Type.AlertsSentFromGui:
                    returnType = DataManager.BoolFlagTypeEnum.AlertsSentFromGui;
                    break;
                case Enum_DataManager_Wrapper_EC_Flag_Type.AlertsSendTestNotification:
                    returnType = DataManager.BoolFlagTypeEnum.ALERTS_SEND_TEST_NOTIFICATION;
                    break;
                case Enum_DataManager_Wrapper_EC_Flag_Type.AlertsSendTestNotificationComplete:
                    returnType = DataManager.BoolFlagTypeEnum.ALERTS_SEND_TEST_NOTIFICATION_COMPLETE;
                    break;

                default:
                    returnType = DataManager.BoolFlagTypeEnum.HistoryReadStartRequestEventData;
                    break;
            }

            return returnType;
        }

        /// <summary>
        /// Converts a managed density to the native DensityEnum member of the same name, with one
        /// case per interval from HEX_ALL_CS through HEX_12_HOURS_CS.
        /// </summary>
        DensityEnum ConvertToCppEnum(Enum_DataManager_Wrapper_Density t_density)
        {
            DensityEnum returnEnum;

            switch (t_density)
            {
                case Enum_DataManager_Wrapper_Density.HEX_ALL_CS:
                    returnEnum = DensityEnum.HEX_ALL_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_1_SECOND_CS:
                    returnEnum = DensityEnum.HEX_1_SECOND_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_2_SECONDS_CS:
                    returnEnum = DensityEnum.HEX_2_SECONDS_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_5_SECONDS_CS:
                    returnEnum = DensityEnum.HEX_5_SECONDS_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_10_SECONDS_CS:
                    returnEnum = DensityEnum.HEX_10_SECONDS_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_15_SECONDS_CS:
                    returnEnum = DensityEnum.HEX_15_SECONDS_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_30_SECONDS_CS:
                    returnEnum = DensityEnum.HEX_30_SECONDS_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_1_MINUTE_CS:
                    returnEnum = DensityEnum.HEX_1_MINUTE_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_2_MINUTES_CS:
                    returnEnum = DensityEnum.HEX_2_MINUTES_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_5_MINUTES_CS:
                    returnEnum = DensityEnum.HEX_5_MINUTES_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_10_MINUTES_CS:
                    returnEnum = DensityEnum.HEX_10_MINUTES_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_15_MINUTES_CS:
                    returnEnum = DensityEnum.HEX_15_MINUTES_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_20_MINUTES_CS:
                    returnEnum = DensityEnum.HEX_20_MINUTES_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_30_MINUTES_CS:
                    returnEnum = DensityEnum.HEX_30_MINUTES_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_1_HOUR_CS:
                    returnEnum = DensityEnum.HEX_1_HOUR_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_2_HOURS_CS:
                    returnEnum = DensityEnum.HEX_2_HOURS_CS;
                    break;                
                case Enum_DataManager_Wrapper_Density.HEX_3_HOURS_CS:
                    returnEnum = DensityEnum.HEX_3_HOURS_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_4_HOURS_CS:
                    returnEnum = DensityEnum.HEX_4_HOURS_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_6_HOURS_CS:
                    returnEnum = DensityEnum.HEX_6_HOURS_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_8_HOURS_CS:
                    returnEnum = DensityEnum.HEX_8_HOURS_CS;
                    break;
                case Enum_DataManager_Wrapper_Density.HEX_12_HOURS_CS:
                    returnEnum = DensityEnum.HEX_12_HOURS_CS;
                    break;

                // Unlisted input, for example an integer cast into the managed enum, becomes
                // HEX_ALL_CS, the same result as an explicit HEX_ALL_CS request.
                default:
                    returnEnum = DensityEnum.HEX_ALL_CS;
                    break;
            }

            return returnEnum;
        }

        /// <summary>
        /// Converts a managed collection type to the native CollectionTypeEnum after shifting its
        /// underlying value down by 4.
        /// </summary>
        CollectionTypeEnum ConvertToCppEnum(Enum_DataManager_Wrapper_Collection_Type t_sensor_type)
        {
            CollectionTypeEnum returnEnum;

            // The switch tests the value minus 4, not the value itself. An input whose underlying
            // integer is 9 is matched against the case whose value is 5. Any input whose shifted
            // value matches none of the six cases yields HEX_DEFAULT_CS. Renumbering the managed
            // enum therefore changes which native member each input reaches.
            switch ((Enum_DataManager_Wrapper_Collection_Type)((int)t_sensor_type - 4))
            {
                case Enum_DataManager_Wrapper_Collection_Type.HEX_NO_SENSOR_CS:
                    returnEnum = CollectionTypeEnum.HEX_NO_SENSOR_CS;
                    break;
                case Enum_DataManager_Wrapper_Collection_Type.HEX_RGB_CS:
                    returnEnum = CollectionTypeEnum.HEX_RGB_CS;
                    break;
                case Enum_DataManager_Wrapper_Collection_Type.HEX_ILLUM_CS:
                    returnEnum = CollectionTypeEnum.HEX_ILLUM_CS;
                    break;
                case Enum_DataManager_Wrapper_Collection_Type.HEX_SLIDER_CS:
                    returnEnum = CollectionTypeEnum.HEX_SLIDER_CS;
                    break;
                case Enum_DataManager_Wrapper_Collection_Type.HEX_ACCEL_CS:
                    returnEnum = CollectionTypeEnum.HEX_ACCEL_CS;
                    break;
                case Enum_DataManager_Wrapper_Collection_Type.HEX_HUMIDITY_CS:
                    returnEnum = CollectionTypeEnum.HEX_HUMIDITY_CS;
                    break;

                default:
                    returnEnum = CollectionTypeEnum.HEX_DEFAULT_CS;
                    break;
            }

            return returnEnum;
        }

        /// <summary>
        /// Translates a native error code into the managed error enum, one member to one member.
        /// The native NullSpecifiedHexType maps to DM_HEX_NULL_TYPE, whose name breaks the
        /// DM_ERROR_ pattern of the rest.
        /// </summary>
        Enum_DataManager_Wrapper_Error ConvertUnmanagedErrorToManaged(DataManager.DataManagerErrorEnum error)
        {
            Enum_DataManager_Wrapper_Error returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_NONE;

            switch (error)
            {
                case DataManager.DataManagerErrorEnum.ErrorNone:
                    returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_NONE;
                    break;
                case DataManager.DataManagerErrorEnum.ErrorInvalidParameter:
                    returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_INVALID_PARAMETER;
                    break;
                case DataManager.DataManagerErrorEnum.ErrorConfigFileNotFound:
                    returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_CONFIG_FILE_NOT_FOUND;
                    break;
                case DataManager.DataManagerErrorEnum.ErrorConfigFileMachineIdNotFound:
                    returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_CONFIG_FILE_MACHINE_ID_NOT_FOUND;
                    break;
                case DataManager.DataManagerErrorEnum.ErrorConfigFileIntTypeNotFound:
                    returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_CONFIG_FILE_INTTYPE_NOT_FOUND;
                    break;
                case DataManager.DataManagerErrorEnum.ErrorDBNotConnected:
                    returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_DB_NOT_CONNECTED;
                    break;
                case DataManager.DataManagerErrorEnum.ErrorHubNotConnected:
                    returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_HUB_NOT_CONNECTED;
                    break;
                case DataManager.DataManagerErrorEnum.ErrorLibraryNotInitialized:
                    returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_LIBRARY_NOT_INITIALIZED;
                    break;
                case DataManager.DataManagerErrorEnum.ErrorInvalidMethodForLibType:
                    returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_INVALID_METHOD_FOR_LIB_TYPE;
                    break;
                case DataManager.DataManagerErrorEnum.NullSpecifiedHexType:
                    returnError = Enum_DataManager_Wrapper_Error.DM_HEX_NULL_TYPE;
                    break;
                case DataManager.DataManagerErrorEnum.EcNotInitialized:
                    returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_EC_NOT_INITIALIZED;
                    break;
                case DataManager.DataManagerErrorEnum.EcExceptionThrown:
                    returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_EC_EXCEPTION_THROWN;
                    break;
                case DataManager.DataManagerErrorEnum.ErrorEventReadNoRecords:
                    returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_EVENT_READ_NO_RECORDS;
                    break;
                // Any native code not listed here is reported as DM_ERROR_NONE, so callers cannot
                // tell it apart from success.
                default:
                    returnError = Enum_DataManager_Wrapper_Error.DM_ERROR_NONE;
                    break;
            }

            return returnError;
        }

        /// <summary>
        /// Shared disposal step: DestroyDataManager runs only when disposing is true, which is the
        /// path the public Dispose takes; a call with false does nothing in this class. Being
        /// virtual, it can be overridden by a derived class. MarshalAs(UnmanagedType.U1) describes
        /// the bool as a one-byte value for interop marshalling.
        /// </summary>
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {

            if (disposing)
            {
                DestroyDataManager();
            }
        }

        /// <summary>
        /// Public disposal entry point: it runs the disposing path first and then tells the runtime
        /// not to call a finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // SuppressFinalize comes after the cleanup call, so if DestroyDataManager throws,
            // finalization is not suppressed for this object.
            System.GC.SuppressFinalize(this);
        }    
    }
}
