/*
 * Exposes the native data manager through managed methods. Most of them copy their strings into a
 * marshal_context, call one cDataManager function on m_cppDataManager, copy native outputs back
 * into ref parameters or managed lists, and map the native error through
 * ConvertUnmanagedErrorToManaged. The constructor creates the manager and DestroyDataManager frees
 * it. The set-path calls and InitializeLibraryWrapper configure it in between. Strings the native
 * side returns are owned here and freed in MarshalNativeString. The EC methods read and write the
 * edge client's settings, flags, alerts and measuring-program streams, copying struct fields one
 * by one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using msclr.interop;

namespace DataCollectionWrapper
{
    public partial class DataManagerWrapper
    {
        /// <summary>
        /// Creates the native manager for the given library type (0 is the service).
        /// </summary>
        public unsafe DataManagerWrapper(int t_library_type)
        {
            // Cleared before the native manager exists; only InitializeLibraryWrapper sets it.
            m_dataManagerInitialized = false;
            m_cppDataManager = cDataManager.New(t_library_type);

            // Debug.WriteLine is compiled in only when DEBUG is defined, so release builds log
            // nothing here.
            Debug.WriteLine("DataManagerWrapper Constructor type " + t_library_type);
        }

        unsafe void DestroyDataManager()
        {
            // The null check makes a second call harmless. The pointer is cleared after both
            // native steps, so it cannot be freed twice.
            if (m_cppDataManager != null)
            {
                // The native teardown runs before the memory is released, because the reverse
                // order would call Destroy on freed memory.
                cDataManager.Destroy(m_cppDataManager);
                NativeHeap.Delete(m_cppDataManager);
                m_cppDataManager = null;
            }
            // Cleared even when there was no manager, so the library must be initialized again
            // after this.
            m_dataManagerInitialized = false;
        }

        /// <summary>
        /// Native copy of a string that lives until the context is disposed.
        /// </summary>
        static unsafe char* MarshalString(marshal_context context, string t_string)
        {
            char* native_string;
            // The marshaler is given the local's address and fills it. The context's clean-up list
            // owns the copy, so the pointer is usable only inside the using block that made the
            // context, as every caller here keeps it.
            context._clean_up_list.AddLast(new StringMarshaler(&native_string, t_string));
            return native_string;
        }

        /// <summary>
        /// Takes over a string the native manager returned, and frees it.
        /// </summary>
        static unsafe string MarshalNativeString(char* t_string)
        {
            // A null pointer becomes an empty string. The pointer then goes to NativeHeap.Delete,
            // so each native string must pass through here exactly once and not be used
            // afterwards.
            string returnString = t_string == null ? "" : new string(t_string);
            NativeHeap.Delete(t_string);
            return returnString;
        }

        public unsafe Enum_DataManager_Wrapper_Error SetConfigFilePathWrapper(string t_path)
        {
            // The using statement disposes the context only after the return value is computed, so
            // the marshaled path stays valid for the whole native call.
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.SetConfigFilePath(m_cppDataManager, MarshalString(context, t_path)));
        }

        /// <summary>
        /// The logging level is passed to the native side as given; no range check is made here.
        /// </summary>
        public unsafe Enum_DataManager_Wrapper_Error SetLogFilePathWrapper(string t_path, int t_logging_level)
        {
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.SetLogFilePath(m_cppDataManager, MarshalString(context, t_path), t_logging_level));
        }

        public unsafe Enum_DataManager_Wrapper_Error SetMachineIDWrapper(string t_machine_id)
        {
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.SetMachineID(m_cppDataManager, MarshalString(context, t_machine_id)));
        }

        /// <summary>
        /// Reads the config, opens the edge client from the ini and keeps the database path. Only a
        /// clean result sets the initialized flag the connect calls check.
        /// </summary>
        public unsafe Enum_DataManager_Wrapper_Error InitializeLibraryWrapper(string t_ini_path, string t_db_path)
        {
            Enum_DataManager_Wrapper_Error returnError;
            // Both paths are marshaled in one context and stay valid until the native Initialize
            // returns.
            using (marshal_context context = new marshal_context())
                returnError = ConvertUnmanagedErrorToManaged(cDataManager.Initialize(m_cppDataManager, MarshalString(context, t_ini_path), MarshalString(context, t_db_path)));

            // Any error, even on a repeated call, leaves the flag false. A failed re-initialize
            // therefore turns a library that was working back to uninitialized on the managed
            // side.
            m_dataManagerInitialized = (returnError == Enum_DataManager_Wrapper_Error.DM_ERROR_NONE);
            return returnError;
        }

        public unsafe string GetLastErrorMessageWrapper()
        {
            // The returned string belongs to this method, and MarshalNativeString frees it after
            // copying.
            return MarshalNativeString(cDataManager.GetLastErrorMessage(m_cppDataManager));
        }

        public unsafe string GetFirmwareVersionWrapper()
        {
            // Same ownership rule as the error message: the native copy is freed once it has been
            // converted.
            return MarshalNativeString(cDataManager.GetFirmwareVersion(m_cppDataManager));
        }

        public unsafe Enum_DataManager_Wrapper_Error SendFirmwareCommandWrapper(string t_command)
        {
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.SendFirmwareCommand(m_cppDataManager, MarshalString(context, t_command)));
        }

        public unsafe Enum_DataManager_Wrapper_Error GetCurrentWrapper(string t_machine_id, uint t_sensor_id, Enum_DataManager_Wrapper_Collection_Type t_sensor_type,
                                                                      ref double t_value, ref string t_time_stamp, ref int t_status)
        {
            // Outputs start at zero and null, so if the native call leaves them untouched the
            // caller gets 0, an empty time stamp and 0.
            double native_value = 0;
            char* native_time_stamp = null;
            int native_status = 0;
            DataManager.DataManagerErrorEnum cppReturnError;

            // The machine id's native copy lives only within this statement; the output pointers
            // point at the locals above.
            using (marshal_context context = new marshal_context())
                cppReturnError = cDataManager.GetCurrent(m_cppDataManager, MarshalString(context, t_machine_id), t_sensor_id, ConvertToCppEnum(t_sensor_type),
                                                         &native_value, &native_time_stamp, &native_status);

            // Outputs are written whether or not the native call failed, so check the returned
            // error before trusting them.
            t_value = native_value;
            t_time_stamp = MarshalNativeString(native_time_stamp);
            t_status = native_status;
            return ConvertUnmanagedErrorToManaged(cppReturnError);
        }

        public unsafe Enum_DataManager_Wrapper_Error SaveEventWrapper(int t_event_id, string t_description, string t_time_stamp,
                                                                     string t_param0, string t_param1, string t_param2, string t_param3)
        {
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.SaveEvent(m_cppDataManager, t_event_id, MarshalString(context, t_description), MarshalString(context, t_time_stamp),
                                                                             MarshalString(context, t_param0), MarshalString(context, t_param1), MarshalString(context, t_param2), MarshalString(context, t_param3)));
        }

        /// <summary>
        /// The whole event log of the machine; the native manager publishes it to the history streams.
        /// </summary>
        public Enum_DataManager_Wrapper_Error GetEventHistoryLogWrapper(string t_machine_id)
        {
            return GetEventHistoryLogWrapper(t_machine_id, null, null);
        }

        public unsafe Enum_DataManager_Wrapper_Error GetEventHistoryLogWrapper(string t_machine_id, string t_start_time, string t_end_time)
        {
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.GetEventHistoryLog(m_cppDataManager, MarshalString(context, t_machine_id), MarshalString(context, t_start_time), MarshalString(context, t_end_time)));
        }

        /// <summary>
        /// Copies the samples read into the caller's rows (one value, or x, y, z and vector for an
        /// accelerometer), at most as many as the arrays hold; t_count tells how many.
        /// </summary>
        public unsafe Enum_DataManager_Wrapper_Error GetHistoryWrapper(string t_machine_id, uint t_sensor_id, Enum_DataManager_Wrapper_Collection_Type t_sensor_type,
                                                                      string t_start_time, string t_end_time, ref double[][] t_data, ref string[] t_time_stamps,
                                                                      ref uint t_count, Enum_DataManager_Wrapper_Density t_density)
        {
            // The native call fills this list, and the loop below copies only as much as the
            // caller's arrays hold.
            List<DataManager.HistorySample> samples = new List<DataManager.HistorySample>();
            DataManager.DataManagerErrorEnum cppReturnError;

            using (marshal_context context = new marshal_context())
                cppReturnError = cDataManager.GetHistory(m_cppDataManager, MarshalString(context, t_machine_id), t_sensor_id, ConvertToCppEnum(t_sensor_type),
                                                         MarshalString(context, t_start_time), MarshalString(context, t_end_time), ConvertToCppEnum(t_density), samples);

            // Example: 500 samples read into 100-row arrays copies 100 rows and sets t_count to
            // 100. The other 400 are dropped, and rows past the count keep their old contents.
            int count = Math.Min(samples.Count, Math.Min(t_data.Length, t_time_stamps.Length));
            for (int i = 0; i < count; i++)
            {
                // Each row takes the smaller of the sample's value count and the row length, so a
                // four-value accelerometer sample in a one-slot row keeps only x. t_data and each
                // of its first count rows must be allocated, or this throws.
                Array.Copy(samples[i].values, t_data[i], Math.Min(samples[i].values.Length, t_data[i].Length));
                t_time_stamps[i] = samples[i].timestamp;
            }
            // Set even on error, to the number of rows actually copied.
            t_count = (uint)count;
            return ConvertUnmanagedErrorToManaged(cppReturnError);
        }

        public unsafe Enum_DataManager_Wrapper_Error TableThinningWrapper(uint t_sensor_id, Enum_DataManager_Wrapper_Collection_Type t_sensor_type, string t_date)
        {
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.TableThinning(m_cppDataManager, t_sensor_id, ConvertToCppEnum(t_sensor_type), MarshalString(context, t_date)));
        }

        public unsafe Enum_DataManager_Wrapper_Error TableEmptyingWrapper(uint t_sensor_id, Enum_DataManager_Wrapper_Collection_Type t_sensor_type, string t_date)
        {
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.TableEmptying(m_cppDataManager, t_sensor_id, ConvertToCppEnum(t_sensor_type), MarshalString(context, t_date)));
        }

        #region Edge client

        public unsafe Enum_DataManager_Wrapper_Error ECGetClientIDWrapper(ref string t_client_id)
        {
            // Always reports success; a null native id arrives as an empty string.
            t_client_id = MarshalNativeString(cDataManager.ECGetClientID(m_cppDataManager));
            return Enum_DataManager_Wrapper_Error.DM_ERROR_NONE;
        }

        /// <summary>
        /// Fills the desktop programs on the bus, and the ids of the MQTT client and of the
        /// measuring-program interface ("" when none).
        /// </summary>
        public unsafe Enum_DataManager_Wrapper_Error ECUpdateConnectionList(ref List<string> t_monitor_clients, ref string t_mqtt_client_id, ref string t_pcdmis_client_id)
        {
            List<string> monitors = new List<string>();
            char* native_mqtt_id = null;
            char* native_pcdmis_id = null;

            // The native side fills monitors directly and sets the two id pointers, which start
            // null.
            DataManager.DataManagerErrorEnum cppReturnError = cDataManager.ECUpdateConnectionList(m_cppDataManager, monitors, &native_mqtt_id, &native_pcdmis_id);

            // A new list is handed out on each call, so the caller's earlier list is replaced
            // rather than appended to.
            t_monitor_clients = monitors;
            // Both native ids are freed here after copying, so this must be their only conversion.
            t_mqtt_client_id = MarshalNativeString(native_mqtt_id);
            t_pcdmis_client_id = MarshalNativeString(native_pcdmis_id);
            return ConvertUnmanagedErrorToManaged(cppReturnError);
        }

        /// <summary>
        /// True once after the settings streams were written since the last call.
        /// </summary>
        public unsafe bool ECDidSettingsChangeWrapper()
        {
            return cDataManager.ECDidSettingsChange(m_cppDataManager);
        }

        /// <summary>
        /// True once after a history or event-log request was raised since the last call.
        /// </summary>
        public unsafe bool ECDidHistoryRequestChangeWrapper()
        {
            return cDataManager.ECDidHistoryRequestChange(m_cppDataManager);
        }

        public unsafe Enum_DataManager_Wrapper_Error ECReadFlag(string t_client_id, Enum_DataManager_Wrapper_EC_Flag_Type t_flag_type, ref bool t_value)
        {
            // Stays false if the native call does not write it; it is copied to t_value even on
            // error.
            bool native_value = false;
            DataManager.DataManagerErrorEnum cppReturnError;
            using (marshal_context context = new marshal_context())
                cppReturnError = cDataManager.ECReadFlag(m_cppDataManager, MarshalString(context, t_client_id), ConvertToCppEnum(t_flag_type), &native_value);
            t_value = native_value;
            return ConvertUnmanagedErrorToManaged(cppReturnError);
        }

        public unsafe Enum_DataManager_Wrapper_Error ECWriteFlag(string t_client_id, Enum_DataManager_Wrapper_EC_Flag_Type t_flag_type, bool t_value)
        {
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.ECWriteFlag(m_cppDataManager, MarshalString(context, t_client_id), ConvertToCppEnum(t_flag_type), t_value));
        }

        public unsafe Enum_DataManager_Wrapper_Error ECWriteRequestResult(string t_client_id, Enum_DataManager_Wrapper_EC_Request_Result_Type t_request_type, GenericRequestResult t_result)
        {
            // Copies the request result field by field into the native struct; a field added to
            // GenericRequestResult must be added here too.
            DataManager.GenericRequestResult native_result = new DataManager.GenericRequestResult { status = t_result.status, error_id = t_result.error_id, error_message = t_result.error_message };
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.ECWriteRequestResult(m_cppDataManager, MarshalString(context, t_client_id), ConvertToCppEnum(t_request_type), native_result));
        }

        public unsafe Enum_DataManager_Wrapper_Error ECWriteAdvancedSettings(string t_client_id, AdvancedSettings t_settings)
        {
            // Field-by-field copy: a new settings field must be added both here and in
            // ECReadAdvancedSettings, or it is never written or read.
            DataManager.AdvancedSettings native_settings = new DataManager.AdvancedSettings
            {
                enable_miniview_popup = t_settings.enable_miniview_popup, enable_pcdmis_automation = t_settings.enable_pcdmis_automation,
                firmware_version = t_settings.firmware_version, notification_email_address = t_settings.notification_email_address,
                notification_email_password = t_settings.notification_email_password, notification_smtp_server = t_settings.notification_smtp_server,
                notification_smtp_server_port = t_settings.notification_smtp_server_port, enable_splash_screen = t_settings.enable_splash_screen,
                enable_debug_logging = t_settings.enable_debug_logging, log_file_directory = t_settings.log_file_directory,
                application_log_zones = t_settings.application_log_zones, language = t_settings.language, password = t_settings.password,
                notifications_enabled = t_settings.notifications_enabled
            };
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.ECWriteAdvancedSettings(m_cppDataManager, MarshalString(context, t_client_id), native_settings));
        }

        public unsafe Enum_DataManager_Wrapper_Error ECReadAdvancedSettings(string t_client_id, ref AdvancedSettings t_settings)
        {
            // n starts default-built, so any field the native read leaves alone reaches t_settings
            // as its default.
            DataManager.AdvancedSettings n = new DataManager.AdvancedSettings();
            DataManager.DataManagerErrorEnum cppReturnError;
            using (marshal_context context = new marshal_context())
                cppReturnError = cDataManager.ECReadAdvancedSettings(m_cppDataManager, MarshalString(context, t_client_id), n);

            // Fields are overwritten from n even when the native read fails, so check the returned
            // error first.
            t_settings.enable_miniview_popup = n.enable_miniview_popup; t_settings.enable_pcdmis_automation = n.enable_pcdmis_automation;
            t_settings.firmware_version = n.firmware_version; t_settings.notification_email_address = n.notification_email_address;
            t_settings.notification_email_password = n.notification_email_password; t_settings.notification_smtp_server = n.notification_smtp_server;
            t_settings.notification_smtp_server_port = n.notification_smtp_server_port; t_settings.enable_splash_screen = n.enable_splash_screen;
            t_settings.enable_debug_logging = n.enable_debug_logging; t_settings.log_file_directory = n.log_file_directory;
            t_settings.application_log_zones = n.application_log_zones; t_settings.language = n.language; t_settings.password = n.password;
            t_settings.notifications_enabled = n.notifications_enabled;
            return ConvertUnmanagedErrorToManaged(cppReturnError);
        }

        public unsafe Enum_DataManager_Wrapper_Error ECWriteSystemSettings(string t_client_id, SystemSettings t_settings)
        {
            // Same field list as ECReadSystemSettings; both must change together when
            // SystemSettings gains a field.
            DataManager.SystemSettings native_settings = new DataManager.SystemSettings
            {
                clear_timeout_accel_1_seconds = t_settings.clear_timeout_accel_1_seconds, range_finder_range_cm = t_settings.range_finder_range_cm,
                range_finder_timeout_seconds = t_settings.range_finder_timeout_seconds, serial_port_number = t_settings.serial_port_number,
                database_mgmt_compress_days = t_settings.database_mgmt_compress_days, database_mgmt_delete_days = t_settings.database_mgmt_delete_days,
                machineSerialNum = t_settings.machineSerialNum, machineType = t_settings.machineType, machineLocation = t_settings.machineLocation,
                air_pressure_sensor_installed = t_settings.air_pressure_sensor_installed, luminance_sensor_installed = t_settings.luminance_sensor_installed,
                crash_sensor_installed = t_settings.crash_sensor_installed, proximity_sensor_installed = t_settings.proximity_sensor_installed
            };
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.ECWriteSystemSettings(m_cppDataManager, MarshalString(context, t_client_id), native_settings));
        }

        public unsafe Enum_DataManager_Wrapper_Error ECReadSystemSettings(string t_client_id, ref SystemSettings t_settings)
        {
            // As with the advanced settings, n starts default-built and is copied back whatever
            // the native result.
            DataManager.SystemSettings n = new DataManager.SystemSettings();
            DataManager.DataManagerErrorEnum cppReturnError;
            using (marshal_context context = new marshal_context())
                cppReturnError = cDataManager.ECReadSystemSettings(m_cppDataManager, MarshalString(context, t_client_id), n);

            t_settings.clear_timeout_accel_1_seconds = n.clear_timeout_accel_1_seconds; t_settings.range_finder_range_cm = n.range_finder_range_cm;
            t_settings.range_finder_timeout_seconds = n.range_finder_timeout_seconds; t_settings.serial_port_number = n.serial_port_number;
            t_settings.database_mgmt_compress_days = n.database_mgmt_compress_days; t_settings.database_mgmt_delete_days = n.database_mgmt_delete_days;
            t_settings.machineSerialNum = n.machineSerialNum; t_settings.machineType = n.machineType; t_settings.machineLocation = n.machineLocation;
            t_settings.air_pressure_sensor_installed = n.air_pressure_sensor_installed; t_settings.luminance_sensor_installed = n.luminance_sensor_installed;
            t_settings.crash_sensor_installed = n.crash_sensor_installed; t_settings.proximity_sensor_installed = n.proximity_sensor_installed;
            return ConvertUnmanagedErrorToManaged(cppReturnError);
        }

        public unsafe Enum_DataManager_Wrapper_Error ECWriteZeroSensorSettings(string t_client_id, bool t_value)
        {
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.ECWriteZeroSensorSettings(m_cppDataManager, MarshalString(context, t_client_id), t_value));
        }

        public unsafe Enum_DataManager_Wrapper_Error ECReadZeroSensorSettings(string t_client_id, ref bool t_value)
        {
            // False unless the native read sets it, and assigned even on error.
            bool native_value = false;
            DataManager.DataManagerErrorEnum cppReturnError;
            using (marshal_context context = new marshal_context())
                cppReturnError = cDataManager.ECReadZeroSensorSettings(m_cppDataManager, MarshalString(context, t_client_id), &native_value);
            t_value = native_value;
            return ConvertUnmanagedErrorToManaged(cppReturnError);
        }

        public unsafe Enum_DataManager_Wrapper_Error ECWriteRebootHubSettings(string t_client_id, bool t_value)
        {
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.ECWriteRebootHubSettings(m_cppDataManager, MarshalString(context, t_client_id), t_value));
        }

        public unsafe Enum_DataManager_Wrapper_Error ECReadRebootHubSettings(string t_client_id, ref bool t_value)
        {
            // False unless the native read sets it, and assigned even on error.
            bool native_value = false;
            DataManager.DataManagerErrorEnum cppReturnError;
            using (marshal_context context = new marshal_context())
                cppReturnError = cDataManager.ECReadRebootHubSettings(m_cppDataManager, MarshalString(context, t_client_id), &native_value);
            t_value = native_value;
            return ConvertUnmanagedErrorToManaged(cppReturnError);
        }

        /// <summary>
        /// Adds one subscriber to the alerts stream.
        /// </summary>
        public unsafe Enum_DataManager_Wrapper_Error ECWriteAlertsSubscribers(string t_client_id, AlertsEntryData t_entry)
        {
            // Each subscriber field, the SMS provider credentials included, is copied into the
            // native entry. ECReadAlertsSubscribers maps the same list back and must stay in step
            // with it.
            DataManager.AlertsEntryData native_entry = new DataManager.AlertsEntryData
            {
                firstName = t_entry.firstName, lastName = t_entry.lastName, phoneNumber = t_entry.phoneNumber, carrier = t_entry.carrier, email = t_entry.email,
                crashAlerts = t_entry.crashAlerts, vibrationAlerts = t_entry.vibrationAlerts, tempAlerts = t_entry.tempAlerts, humidityAlerts = t_entry.humidityAlerts,
                airPressureAlerts = t_entry.airPressureAlerts, luminanceAlerts = t_entry.luminanceAlerts, ignoreWarningEvents = t_entry.ignoreWarningEvents,
                machineEvents = t_entry.machineEvents, SMSProvider = t_entry.SMSProvider, SMSAuthIdNexmo = t_entry.SMSAuthIdNexmo, SMSAuthTokenNexmo = t_entry.SMSAuthTokenNexmo,
                SMSPhoneNumberNexmo = t_entry.SMSPhoneNumberNexmo, SMSAuthIdTwilio = t_entry.SMSAuthIdTwilio, SMSAuthTokenTwilio = t_entry.SMSAuthTokenTwilio,
                SMSPhoneNumberTwilio = t_entry.SMSPhoneNumberTwilio
            };
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.ECWriteAlertsSubscribers(m_cppDataManager, MarshalString(context, t_client_id), native_entry));
        }

        public unsafe List<AlertsEntryData> ECReadAlertsSubscribers(string t_client_id)
        {
            List<DataManager.AlertsEntryData> native_entries = new List<DataManager.AlertsEntryData>();
            // Returns entries instead of an error code; an empty list is what a caller sees when
            // nothing was read.
            using (marshal_context context = new marshal_context())
                cDataManager.ECReadAlertsSubscribers(m_cppDataManager, MarshalString(context, t_client_id), native_entries);

            List<AlertsEntryData> entries = new List<AlertsEntryData>();
            foreach (DataManager.AlertsEntryData n in native_entries)
            {
                // One managed entry for each native entry, in the native order.
                entries.Add(new AlertsEntryData
                {
                    firstName = n.firstName, lastName = n.lastName, phoneNumber = n.phoneNumber, carrier = n.carrier, email = n.email,
                    crashAlerts = n.crashAlerts, vibrationAlerts = n.vibrationAlerts, tempAlerts = n.tempAlerts, humidityAlerts = n.humidityAlerts,
                    airPressureAlerts = n.airPressureAlerts, luminanceAlerts = n.luminanceAlerts, ignoreWarningEvents = n.ignoreWarningEvents,
                    machineEvents = n.machineEvents, SMSProvider = n.SMSProvider, SMSAuthIdNexmo = n.SMSAuthIdNexmo, SMSAuthTokenNexmo = n.SMSAuthTokenNexmo,
                    SMSPhoneNumberNexmo = n.SMSPhoneNumberNexmo, SMSAuthIdTwilio = n.SMSAuthIdTwilio, SMSAuthTokenTwilio = n.SMSAuthTokenTwilio,
                    SMSPhoneNumberTwilio = n.SMSPhoneNumberTwilio
                });
            }
            return entries;
        }

        public unsafe Enum_DataManager_Wrapper_Error ECWriteAlertsProviders(string t_client_id, ProviderData t_provider)
        {
            // Only these four provider fields are sent.
            DataManager.ProviderData native_provider = new DataManager.ProviderData
            {
                carrier = t_provider.carrier, email = t_provider.email, phoneNumberLength = t_provider.phoneNumberLength, phoneNumberFormat = t_provider.phoneNumberFormat
            };
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.ECWriteAlertsProviders(m_cppDataManager, MarshalString(context, t_client_id), native_provider));
        }

        public unsafe Enum_DataManager_Wrapper_Error ECWriteTemperatureSettingsWrapper(string t_client_id, int t_time_window, float t_critical_high, float t_warning_high,
                                                                                      float t_critical_low, float t_warning_low, float t_swing_1hr, float t_swing_24hr, int t_update_rate)
        {
            // Unlike the sensor form, temperature carries the 1-hour and 24-hour swing limits and
            // no sensor type.
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.ECWriteTemperatureSettings(m_cppDataManager, MarshalString(context, t_client_id), t_time_window,
                                                                                              t_critical_high, t_warning_high, t_critical_low, t_warning_low, t_swing_1hr, t_swing_24hr, t_update_rate));
        }

        /// <summary>
        /// The time window picks the sensor of a type: 1 the first, 2 the second accelerometer.
        /// </summary>
        public unsafe Enum_DataManager_Wrapper_Error ECWriteSensorSettingsWrapper(string t_client_id, int t_time_window, Enum_DataManager_Wrapper_Collection_Type t_sensor_type,
                                                                                 float t_critical_high, float t_warning_high, float t_critical_low, float t_warning_low, int t_update_rate)
        {
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.ECWriteSensorSettings(m_cppDataManager, MarshalString(context, t_client_id), t_time_window, ConvertToCppEnum(t_sensor_type),
                                                                                         t_critical_high, t_warning_high, t_critical_low, t_warning_low, t_update_rate));
        }

        public unsafe Enum_DataManager_Wrapper_Error ECReadSensorSettingsWrapper(string t_client_id, int t_time_window, Enum_DataManager_Wrapper_Collection_Type t_sensor_type,
                                                                                ref float t_critical_high, ref float t_warning_high, ref float t_critical_low, ref float t_warning_low, ref int t_update_rate)
        {
            // Outputs start at zero, so a value the native read leaves untouched reads 0; all five
            // are copied back even on error.
            float critical_high = 0, warning_high = 0, critical_low = 0, warning_low = 0;
            int update_rate = 0;
            DataManager.DataManagerErrorEnum cppReturnError;
            using (marshal_context context = new marshal_context())
                cppReturnError = cDataManager.ECReadSensorSettings(m_cppDataManager, MarshalString(context, t_client_id), t_time_window, ConvertToCppEnum(t_sensor_type),
                                                                   &critical_high, &warning_high, &critical_low, &warning_low, &update_rate);

            t_critical_high = critical_high; t_warning_high = warning_high; t_critical_low = critical_low; t_warning_low = warning_low; t_update_rate = update_rate;
            return ConvertUnmanagedErrorToManaged(cppReturnError);
        }

        public unsafe Enum_DataManager_Wrapper_Error ECReadSettingsTemperatureWrapper(string t_client_id, int t_time_window, ref float t_critical_high, ref float t_warning_high,
                                                                                     ref float t_critical_low, ref float t_warning_low, ref float t_swing_1hr, ref float t_swing_24hr, ref int t_update_rate)
        {
            // Same pattern as ECReadSensorSettingsWrapper, with the two swing values added.
            float critical_high = 0, warning_high = 0, critical_low = 0, warning_low = 0, swing_1hr = 0, swing_24hr = 0;
            int update_rate = 0;
            DataManager.DataManagerErrorEnum cppReturnError;
            using (marshal_context context = new marshal_context())
                cppReturnError = cDataManager.ECReadSettingsTemperature(m_cppDataManager, MarshalString(context, t_client_id), t_time_window,
                                                                        &critical_high, &warning_high, &critical_low, &warning_low, &swing_1hr, &swing_24hr, &update_rate);

            t_critical_high = critical_high; t_warning_high = warning_high; t_critical_low = critical_low; t_warning_low = warning_low;
            t_swing_1hr = swing_1hr; t_swing_24hr = swing_24hr; t_update_rate = update_rate;
            return ConvertUnmanagedErrorToManaged(cppReturnError);
        }

        public unsafe Enum_DataManager_Wrapper_Error ECReadHistoryRequestParams(string t_client_id, ref HistoryRequestParams t_params)
        {
            DataManager.HistoryRequestParams n = new DataManager.HistoryRequestParams();
            DataManager.DataManagerErrorEnum cppReturnError;
            using (marshal_context context = new marshal_context())
                cppReturnError = cDataManager.ECReadHistoryRequestParams(m_cppDataManager, MarshalString(context, t_client_id), n);

            // Copied back even on error; a field added to HistoryRequestParams must be added here.
            t_params.sensor_id = n.sensor_id; t_params.sensor_type = n.sensor_type; t_params.start_time = n.start_time;
            t_params.end_time = n.end_time; t_params.density = n.density; t_params.machine_id = n.machine_id;
            return ConvertUnmanagedErrorToManaged(cppReturnError);
        }

        /// <summary>
        /// Empties a stream given by its full name, "client.GROUP.stream".
        /// </summary>
        public unsafe Enum_DataManager_Wrapper_Error ECClearStream(string t_client_id, string t_stream_name)
        {
            // Both names are marshaled in the same context, so both stay valid for the native
            // call.
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.ECClearStream(m_cppDataManager, MarshalString(context, t_client_id), MarshalString(context, t_stream_name)));
        }

        /// <summary>
        /// The events the measuring-program interface published since the last read.
        /// </summary>
        public unsafe Enum_DataManager_Wrapper_Error ECReadPcdmisPulseEvents(string t_pcdmis_client_id, ref List<PulseEvent> t_events)
        {
            List<DataManager.PulseEvent> native_events = new List<DataManager.PulseEvent>();
            DataManager.DataManagerErrorEnum cppReturnError;
            using (marshal_context context = new marshal_context())
                cppReturnError = cDataManager.ECReadPcdmisPulseEvents(m_cppDataManager, MarshalString(context, t_pcdmis_client_id), native_events);

            // A fresh list on each call replaces the caller's list rather than appending to it.
            t_events = new List<PulseEvent>();
            foreach (DataManager.PulseEvent n in native_events)
            {
                // Event id, time stamp, description and all four parameters are copied, keeping
                // the native order.
                t_events.Add(new PulseEvent { event_id = n.event_id, timestamp = n.timestamp, event_description = n.event_description,
                                              param0 = n.param0, param1 = n.param1, param2 = n.param2, param3 = n.param3 });
            }
            return ConvertUnmanagedErrorToManaged(cppReturnError);
        }

        public unsafe Enum_DataManager_Wrapper_Error ECReadPcdmisPartName(string t_pcdmis_client_id, ref List<GenericString> t_values)
        {
            List<DataManager.GenericString> native_values = new List<DataManager.GenericString>();
            DataManager.DataManagerErrorEnum cppReturnError;
            using (marshal_context context = new marshal_context())
                cppReturnError = cDataManager.ECReadPcdmisPartName(m_cppDataManager, MarshalString(context, t_pcdmis_client_id), native_values);
            // Part name and serial number share ConvertToManaged, while the int-valued run status
            // is converted inline below.
            t_values = ConvertToManaged(native_values);
            return ConvertUnmanagedErrorToManaged(cppReturnError);
        }

        public unsafe Enum_DataManager_Wrapper_Error ECReadPcdmisSerialNumber(string t_pcdmis_client_id, ref List<GenericString> t_values)
        {
            List<DataManager.GenericString> native_values = new List<DataManager.GenericString>();
            DataManager.DataManagerErrorEnum cppReturnError;
            using (marshal_context context = new marshal_context())
                cppReturnError = cDataManager.ECReadPcdmisSerialNumber(m_cppDataManager, MarshalString(context, t_pcdmis_client_id), native_values);
            t_values = ConvertToManaged(native_values);
            return ConvertUnmanagedErrorToManaged(cppReturnError);
        }

        public unsafe Enum_DataManager_Wrapper_Error ECReadPcdmisRunStatus(string t_pcdmis_client_id, ref List<GenericInt32> t_values)
        {
            List<DataManager.GenericInt32> native_values = new List<DataManager.GenericInt32>();
            DataManager.DataManagerErrorEnum cppReturnError;
            using (marshal_context context = new marshal_context())
                cppReturnError = cDataManager.ECReadPcdmisRunStatus(m_cppDataManager, MarshalString(context, t_pcdmis_client_id), native_values);

            t_values = new List<GenericInt32>();
            foreach (DataManager.GenericInt32 n in native_values)
                t_values.Add(new GenericInt32 { timestamp = n.timestamp, value = n.value });
            return ConvertUnmanagedErrorToManaged(cppReturnError);
        }

        /// <summary>
        /// Keeps the order and copies the timestamp and value of each entry; an empty native list
        /// gives an empty list.
        /// </summary>
        static List<GenericString> ConvertToManaged(List<DataManager.GenericString> t_values)
        {
            List<GenericString> values = new List<GenericString>();
            foreach (DataManager.GenericString n in t_values)
                values.Add(new GenericString { timestamp = n.timestamp, value = n.value });
            return values;
        }

        public unsafe Enum_DataManager_Wrapper_Error ECWritePcdmisPartName(string t_client_id, GenericString t_value)
        {
            // The value is wrapped in a native GenericString inline. The same shape serves the
            // serial number, and with GenericInt32, the run status.
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.ECWritePcdmisPartName(m_cppDataManager, MarshalString(context, t_client_id),
                                                                                         new DataManager.GenericString { timestamp = t_value.timestamp, value = t_value.value }));
        }

        public unsafe Enum_DataManager_Wrapper_Error ECWritePcdmisSerialNumber(string t_client_id, GenericString t_value)
        {
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.ECWritePcdmisSerialNumber(m_cppDataManager, MarshalString(context, t_client_id),
                                                                                             new DataManager.GenericString { timestamp = t_value.timestamp, value = t_value.value }));
        }

        public unsafe Enum_DataManager_Wrapper_Error ECWritePcdmisRunStatus(string t_client_id, GenericInt32 t_value)
        {
            using (marshal_context context = new marshal_context())
                return ConvertUnmanagedErrorToManaged(cDataManager.ECWritePcdmisRunStatus(m_cppDataManager, MarshalString(context, t_client_id),
                                                                                          new DataManager.GenericInt32 { timestamp = t_value.timestamp, value = t_value.value }));
        }

        #endregion
    }
}
