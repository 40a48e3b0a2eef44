/*
 * Keeps the alert subscriber list and the carrier gateway list in XML files and delivers queued
 * sensor and machine events to subscribers by SMTP email, by an email-to-SMS carrier gateway, or
 * through an SMS provider. Initialize must run first: it creates the queue mutex and starts a
 * background thread, and until then addNewEventToQueue and handleSendAlerts do nothing. Producers
 * add events to a static queue. The thread drains that queue about every 12 seconds, or on its
 * next 2-second tick when sendImmediate is set, calling sendEmail once per event in queue order.
 * sendEmail reads the subscriber and provider lists held by DataCollectionWrapperInterface,
 * selects recipients with isUserRegisteredForThisEvent, and records the outcome in sendResult,
 * while SendCompletedCallback receives only a pass/fail flag.
 */
namespace PulseWindowsService
{
  using CS_PulseEC_Interface;
  using System.Collections.Generic;
  using System.Linq;
  using System.Xml.Serialization;
  using System.IO;
  using System;
  using System.Threading;
  using System.Text.RegularExpressions;
  using System.Globalization;

    /// <summary>
    /// One subscriber record as stored in alerts.xml; XmlSerializer writes each public field as an
    /// element, so renaming a field changes the file format and breaks reading existing files.
    /// </summary>
    [Serializable]
  public class AlertsEntryData
  {
    public string  firstName;
    public string  lastName;
    public string  phoneNumber;
    public string carrier;
    public string email;
    /// <summary>
    /// Category switches that isUserRegisteredForThisEvent checks against each event ID;
    /// crashAlerts covers the ZRam sensor events and vibrationAlerts covers the Base sensor events.
    /// </summary>
    public bool crashAlerts;
    public bool vibrationAlerts;
    public bool tempAlerts;
    public bool humidityAlerts;
    public bool airPressureAlerts;
    public bool luminanceAlerts;
    /// <summary>
    /// When true, the subscriber gets only Critical events in their enabled categories; Warning
    /// events are dropped even if the category is on.
    /// </summary>
    public bool ignoreWarningEvents;
    public bool machineEvents;

    //SMS Text Message Provider Options
    public string  SMSProvider;
    /// <summary>
    /// Passed to sendSMSTextMessage only when SMSProvider is exactly "Nexmo" (the Twilio fields
    /// below likewise for "Twilio"); with any other SMSProvider value, phoneNumber and carrier are
    /// used for the carrier-gateway route instead.
    /// </summary>
    public string  SMSAuthIdNexmo;
    public string  SMSAuthTokenNexmo;
    public string  SMSPhoneNumberNexmo;
    public string  SMSAuthIdTwilio;
    public string  SMSAuthTokenTwilio;
    public string  SMSPhoneNumberTwilio;

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to rebuild records when reading the
    /// file.
    /// </summary>
    public AlertsEntryData(){}
}

/// <summary>
/// One carrier entry from providers.xml, used to turn a subscriber's phone number into an
/// email-to-SMS gateway address.
/// </summary>
[Serializable]
public class AlertsMobileProviders
{
    public string carrier;
    /// <summary>
    /// Gateway domain; after loading it no longer contains '@', because sendEmail inserts the
    /// separator itself.
    /// </summary>
    public string email;
    /// <summary>
    /// Exact character count required of the subscriber's phoneNumber as entered, checked before
    /// CleanPhone strips non-digits.
    /// </summary>
    public int phoneNumberLength;
    public string phoneNumberFormat;
    public AlertsMobileProviders() { }
}

//##############################################################################
//creation of an Serialization Class
//##############################################################################
public static class Serialization_Time
{
    /// <summary>
    /// Writes the whole list as one XML document; the list is passed by ref but never reassigned
    /// here.
    /// </summary>
    public static void SerializeObject(ref List<AlertsEntryData> list, string fileName)
    {
      try
      {
        //Kleiner Exkurs
        //First create a new instance of the serializer and use typeof to tell it
        //what type you want to serialize. That way generics are supported
        //"List<AlertsEntryData>"
            XmlSerializer serializer = new XmlSerializer(typeof(List<AlertsEntryData>));

        //Now when saving the file, the string fileName contains path and file name.
        //Take some time to study the using "using(){}" block.
        //It is very save when working with files because it handles all open streams VS. close.
        //There are other ways though.
        using (FileStream stream = File.OpenWrite(fileName))
        {
          // OpenWrite writes from the start of an existing file without truncating it, which is
          // why xml_save_subscribers deletes the old file before calling this.
          serializer.Serialize(stream, list);
        }
      }
      catch (Exception e)
      {
        // Failures are only logged, so callers cannot tell whether the save happened.
        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Serialization exception: " + e.Message);
      }

    }

    /// <summary>
    /// Replaces the caller's list contents in place, so any reference already handed out sees the
    /// new data.
    /// </summary>
    public static void Deserialize(ref List<AlertsEntryData> list, string fileName)
    {
      try
      {
        //Again the Serializer is being initialized
        XmlSerializer serializer = new XmlSerializer(typeof(List<AlertsEntryData>));

        //Again we use the using statement to handle open streams properly.
        //This time the file is supposed to open
        using (FileStream stream = File.OpenRead(fileName))
        {
          //Since Deserialize returns a simple plain object we have to cast it to what we need,
          //so a "List<AlertsEntryData>"
          List<AlertsEntryData> templist =
              (List<AlertsEntryData>)serializer.Deserialize(stream);

          // Reached only after Deserialize succeeds; if the file is missing or malformed, the
          // exception skips this and the old contents stay.
          list.Clear();
          list.AddRange(templist);
        }
      }
      catch (Exception e)
      {
        Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Serialization exception: " + e.Message);
      }
    }

    /// <summary>
    /// Unlike Deserialize, this assigns a brand-new list to the ref argument, so references handed
    /// out earlier keep the old entries.
    /// </summary>
    public static void DeserializeProviderList(ref List<AlertsMobileProviders> list, string fileName)
    {
        try
        {
      //Again the Serializer is being initialized
      XmlSerializer serializer = new XmlSerializer(typeof(List<AlertsMobileProviders>));
         

            //Again we use the using statement to handle open streams properly.
            //This time the file is supposed to open
            using (FileStream stream = File.OpenRead(fileName))
            {
                // If File.OpenRead throws, the caller's list is untouched. If Deserialize throws
                // after this line, the caller is left holding this new empty list.
                list = new List<AlertsMobileProviders>();
                //Since Deserialize returns a simple plain object we have to cast it to what we need,
                //so a "List<AlertsMobileProviders>"
                //ignore any items with empty entries.  The UI uses empty entries to 
                //to create an input box for "Other" entries.  Don't need them.
                List<AlertsMobileProviders> templist =
                    (List<AlertsMobileProviders>)serializer.Deserialize(stream);

                list.Clear();
                foreach (AlertsMobileProviders provider in templist)
                { 
                    // Entries with an empty carrier or gateway are dropped.
                    if (provider.carrier.Equals(""))
                         continue;
                    if (provider.email.Equals(""))
                        continue;

                    //strip @ from email list.  UI adds it back automatically.
                    if (provider.email.Contains('@'))
                    {
                        provider.email = provider.email.Replace("@","");
                    }
                     
                    list.Add(provider);
                }
            }
        }
        catch (Exception ex)
        {
            // Load failures only reach the log; the caller gets whatever list state the trace at
            // the new-list assignment describes.
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Failed to load providers XML file: {0}", ex.Message);
        }
    }
}

    /// <summary>
    /// File-backed store: the load methods return its own list fields and refresh them on each
    /// call, while the save method writes a caller-supplied list.
    /// </summary>
    class AlertsInterface
    {
        /// <summary>
        /// Both file paths are fixed when the instance is created, from
        /// ECConfig.ProgramDataFilePath at that moment.
        /// </summary>
        string xml_file_path = Path.Combine(ECConfig.ProgramDataFilePath, "alerts.xml");
        string xml_provider_file_path = Path.Combine(ECConfig.ProgramDataFilePath, "providers.xml"); 

        List<AlertsMobileProviders> providers_list = new List<AlertsMobileProviders>();
        /// <summary>
        /// The same instance is returned by every xml_load_subscribers call and refilled in place.
        /// </summary>
        List<AlertsEntryData> subscribers_list = new List<AlertsEntryData>();

        /// <summary>
        /// Returns null when the file does not exist. Otherwise it returns the shared list, which
        /// keeps its previous contents if deserializing fails.
        /// </summary>
        public List<AlertsEntryData> xml_load_subscribers()
        {
            if (!System.IO.File.Exists(xml_file_path))
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Alerts file not found");
                return null;
            }
            else
            {
                Serialization_Time.Deserialize(ref subscribers_list, xml_file_path);
                return subscribers_list;
            }
        }
        /// <summary>
        /// Returns null when the file is missing; otherwise it returns a freshly assigned list with
        /// blank entries removed.
        /// </summary>
        public List<AlertsMobileProviders> xml_load_providers()
        {
            if (!System.IO.File.Exists(xml_provider_file_path))
            {
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Providers file not found");
                return null;
            }
            else
            {
                Serialization_Time.DeserializeProviderList(ref providers_list, xml_provider_file_path);
                return providers_list;
            }
        }

        /// <summary>
        /// The caller's list is written as-is; this does not update subscribers_list.
        /// </summary>
        public void xml_save_subscribers(List<AlertsEntryData> t_alerts_list)
        {
            if (System.IO.File.Exists(xml_file_path))
            {
                try
                {
                    // Removes the old file so a shorter new document does not leave trailing
                    // bytes; a failed delete is ignored and the write still goes ahead.
                    System.IO.File.Delete(xml_file_path);
                }
                catch
                { }
            }
            Serialization_Time.SerializeObject(ref t_alerts_list, xml_file_path);
        }
    }

    /// <summary>
    /// Static alert dispatcher shared by every caller in the process; all state is static, and only
    /// the queue is guarded by the mutex.
    /// </summary>
    public static class AlertsNotification
    {        
        /// <summary>
        /// Set by Initialize; until then events are discarded and the send pass returns at once.
        /// </summary>
        static bool m_initialized = false;
        /// <summary>
        /// Guards m_event_queue between producer threads and the sender thread; WaitOne and
        /// ReleaseMutex have to pair on the same thread.
        /// </summary>
        static Mutex m_alert_queue_mutex;
        static List<eventQueueEntry> m_event_queue = new List<eventQueueEntry>();

        /// <summary>
        /// Values stored in sendAlertResult.error_id; SUCCESS is 0 and the rest number upward in
        /// declaration order.
        /// </summary>
        public enum NotificationResultEnum
        {
            SUCCESS = 0,
            INVALID_SUBSCRIBER_EMAIL_FORMAT,
            INVALID_SUBSCRIBER_PHONE_NUMBER,
            INVALID_SMTP_FORMAT,
            SMTP_SEND_MAIL_EXCEPTION,
            SMS_ERROR_EXCEPTION,
            EMPTY_SUBSCRIBER_LIST,
            ERROR_UNKNOWN_EXCEPTION
        };        

        // Declare Structures
        public struct eventQueueEntry
        {
            public string event_text;
            /// <summary>
            /// Selects which subscribers receive the event; event_text and event_timestamp are only
            /// copied into the message body.
            /// </summary>
            public DataCollectionWrapperInterface.Event_ID event_id;
            public string event_timestamp;
        }

        /// <summary>
        /// Last outcome written by sendEmail or sendSMSTextMessage, with a user-facing message
        /// drawn from Resources.
        /// </summary>
        public struct sendAlertResult
        {
            public string error_message;
            public NotificationResultEnum error_id;
        }

        /// <summary>
        /// Culture name applied to the sender thread so that Resources strings come out in that
        /// language; set by the thread itself.
        /// </summary>
        static string _currentCulture;
        public static string currentCulture
        {
            get { return _currentCulture; }
            set { _currentCulture = value;  }
        }

        /// <summary>
        /// Overwritten by each send attempt, so it reflects only the most recent event processed or
        /// failure hit.
        /// </summary>
        static sendAlertResult _sendResult;
        public static sendAlertResult sendResult
        {   
            get {  return _sendResult; }
            set {  _sendResult = value;  }
        }

        /// <summary>
        /// One-shot flag: it makes the thread send on its next 2-second tick, lets events in while
        /// alerts are disabled, and bypasses the per-subscriber registration and email-format
        /// checks. It is cleared after that send pass.
        /// </summary>
        static bool _sendImmediate;
        public static bool sendImmediate
        {
          get { return _sendImmediate;  }
          set { _sendImmediate = value;  }
        }

        /// <summary>
        /// Turning alerts off also empties any queued events, so they are never sent.
        /// </summary>
        static bool m_alertsEnabled = false;
        public static bool alertsEnabled
        {
            get { return m_alertsEnabled; }
            set { m_alertsEnabled = value;
              //if we are disabling, always get rid of the queue.....
              if (!m_alertsEnabled && m_alert_queue_mutex != null)
              {
                // The null check above lets this setter run before Initialize without touching a
                // missing mutex.
                m_alert_queue_mutex.WaitOne();
                m_event_queue.Clear();
                m_alert_queue_mutex.ReleaseMutex();
              }

            }
        }

        /// <summary>
        /// Invoked on the sender thread after a pass that found events; it gets false if any event
        /// failed in that pass.
        /// </summary>
        public static OnSendCompleteEventHandler SendCompletedCallback;
        public delegate void OnSendCompleteEventHandler(bool send_status);

        static Thread SendEmailThread = null;
        /// <summary>
        /// Calling this again would create a second mutex and a second sender thread. Background
        /// status means the thread does not keep the process alive.
        /// </summary>
        public static void Initialize()
        {
            m_alert_queue_mutex = new Mutex();
            m_initialized = true;
            SendEmailThread = new Thread(doSendEmailThread) { IsBackground = true };
            SendEmailThread.Start();
        }

        /// <summary>
        /// Entries are copied into the queue; nothing is sent here.
        /// </summary>
        public static void addNewEventToQueue(eventQueueEntry t_new_event)
        {
            if (!m_initialized)
                return;

            // Events arriving while alerts are disabled are dropped unless an immediate send is
            // pending.
            if (m_alertsEnabled || sendImmediate)
            {
                
                m_alert_queue_mutex.WaitOne();
                m_event_queue.Add(t_new_event);
                m_alert_queue_mutex.ReleaseMutex();
            }
        }

        //******************************************
        //Check if the email address is in a valid 
        //format. Returns False if the email is not 
        //in a valid format
        //******************************************

        static bool m_invalid_email = false;
        /// <summary>
        /// Regex callback: group 1 is the "@" and group 2 the domain. It converts a Unicode domain
        /// to its ASCII form, or flags the address as invalid when the conversion fails.
        /// </summary>
        private static string DomainMapper(Match match)
        {
            // IdnMapping class with default property values.
            IdnMapping idn = new IdnMapping();
            string domainName = match.Groups[2].Value;
            try
            {
                domainName = idn.GetAscii(domainName);
            }
            catch (ArgumentException)
            {
                m_invalid_email = true;
            }
            // Returns the "@" plus the domain, so the address is rebuilt with only the domain part
            // changed.
            return match.Groups[1].Value + domainName;
        }

        /// <summary>
        /// Two stages: convert the domain with DomainMapper, then match the whole address against
        /// the format pattern. A timeout in either stage counts as invalid.
        /// </summary>
        static bool IsValidEmail(string strIn)
        {
            m_invalid_email = false;

            // Return true if strIn is in valid e-mail format.
            if (String.IsNullOrEmpty(strIn))
                return false;

            // Use IdnMapping class to convert Unicode domain names.
            try
            {
                // The static flag was reset above so that this call's DomainMapper result is the
                // only one checked below.
                strIn = Regex.Replace(strIn, @"(@)(.+)$", DomainMapper, RegexOptions.None, TimeSpan.FromMilliseconds(200));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }

            // The domain could not be converted, so the address fails without running the format
            // pattern.
            if (m_invalid_email)
                return false;
            // Return true if strIn is in valid e-mail format.
            try
            {
                
                // The local part is either quoted, or starts and ends with a letter or digit with
                // no two dots in a row. The domain is either a bracketed dotted-number literal or
                // dotted labels ending in a 2–24 character label.
                return Regex.IsMatch(strIn,
                      @"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                      @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                      RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs on the sender thread: it sends every queued event in order, empties the queue, then
        /// reports through the callback.
        /// </summary>
        static void handleSendAlerts()
        {
            if (!m_initialized)
                return;

            bool queue_has_items = false;
            // The mutex is held for the whole pass, including SMTP sends of up to 15 seconds each,
            // so addNewEventToQueue blocks meanwhile.
            m_alert_queue_mutex.WaitOne();

            bool send_status = true;
            if (m_event_queue.Count > 0)
            {
                queue_has_items = true;

                Tools.HEXAGON_LOG_MESSAGE( Tools.LoggingZones.ZONE_ALERTS_INFO, "Processing events in Alert Queue: count = {0}", m_event_queue.Count);

                foreach (eventQueueEntry event_entry in m_event_queue)
                {
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "Event = ID:{0}  Descr:{1} time:{2}", event_entry.event_id, event_entry.event_text, event_entry.event_timestamp);
                    send_status = sendEmail(event_entry);
                    // The first failing event stops the pass, and the later events are not
                    // attempted.
                    if (!send_status)
                        break;
                }
                // The queue is emptied whether or not every send succeeded, so failed and skipped
                // events are not retried.
                m_event_queue.Clear();
            }
            m_alert_queue_mutex.ReleaseMutex();

            // The callback fires only if this pass had events, and outside the mutex so that it
            // may queue new events without deadlocking.
            if (queue_has_items)
            {
                if ( SendCompletedCallback != null)
                    SendCompletedCallback(send_status);
            }
            
        }

        /// <summary>
        /// Sends the already-built message body through the subscriber's chosen provider. On
        /// failure it stores the provider's last error in sendResult; any other provider value
        /// returns true without sending.
        /// </summary>
        static bool sendSMSTextMessage(AlertsEntryData subscriber, string alertMessage)
        {
            SmsInterfaceHexagon.SmsSend  smsInterface =  new SmsInterfaceHexagon.SmsSend ();

            bool send_status = true;
            sendAlertResult alert_result = new sendAlertResult();

            if (subscriber.SMSProvider == "Nexmo")
            {
                send_status = smsInterface.SendSMSNexmo(subscriber.phoneNumber, subscriber.SMSPhoneNumberNexmo, subscriber.SMSAuthIdNexmo, subscriber.SMSAuthTokenNexmo, alertMessage);
                if (!send_status)
                {
                    SmsInterfaceHexagon.SmsSend.SmsSendStatus res = smsInterface.GetLastError();
                    alert_result.error_message = res.errMsg;
                    alert_result.error_id = NotificationResultEnum.SMS_ERROR_EXCEPTION;
                    sendResult = alert_result;
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "SMS Nexmo Send ERROR: {0}", alert_result.error_message);
                }
            }
            else if (subscriber.SMSProvider == "Twilio")
            {
                send_status = smsInterface.SendSMSTwilio(subscriber.phoneNumber, subscriber.SMSPhoneNumberTwilio, subscriber.SMSAuthIdTwilio, subscriber.SMSAuthTokenTwilio, alertMessage);
                if (!send_status)
                {
                    SmsInterfaceHexagon.SmsSend.SmsSendStatus res = smsInterface.GetLastError();
                    alert_result.error_message = res.errMsg;
                    alert_result.error_id = NotificationResultEnum.SMS_ERROR_EXCEPTION;
                    sendResult = alert_result;
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "SMS Twilio ERROR: {0}", res.errMsg);
                }
            }
            return send_status;
        }

        //-----------------------------------------
        // Check if user is registered for t_event
        //-----------------------------------------
        static bool isUserRegisteredForThisEvent(eventQueueEntry t_event_entry, AlertsEntryData subscriber)
        {
            // Maps an event ID to the subscriber's switches; any ID not listed below leaves this
            // false, so such events reach no one unless sendImmediate is set.
            bool registered = false;
            switch (t_event_entry.event_id)
            {
                // Warning events need the category switch on and ignoreWarningEvents off. Example:
                // a Base warning with vibrationAlerts true and ignoreWarningEvents true gives
                // false.
                case DataCollectionWrapperInterface.Event_ID.SensorBaseWarning:
                    if ((!subscriber.ignoreWarningEvents) && (subscriber.vibrationAlerts))
                        registered = true;
                    break;
                case DataCollectionWrapperInterface.Event_ID.SensorZRamWarning:
                    if ((!subscriber.ignoreWarningEvents) && (subscriber.crashAlerts))
                        registered = true;
                    break;
                // Critical events need only the category switch.
                case DataCollectionWrapperInterface.Event_ID.SensorBaseCritical:
                    if (subscriber.vibrationAlerts) registered = true;
                    break;
                case DataCollectionWrapperInterface.Event_ID.SensorZRamCritical:
                    if (subscriber.crashAlerts) registered = true;
                    break;
                case DataCollectionWrapperInterface.Event_ID.SensorTempSwing1HrCritical:
                case DataCollectionWrapperInterface.Event_ID.SensorTempSwing24HrCritical:
                case DataCollectionWrapperInterface.Event_ID.SensorTempHighCritical:
                case DataCollectionWrapperInterface.Event_ID.SensorTempLowCritical:
                    if (subscriber.tempAlerts) registered = true;
                    break;
                case DataCollectionWrapperInterface.Event_ID.SensorTempHighWarning:
                case DataCollectionWrapperInterface.Event_ID.SensorTempLowWarning:
                    if ((!subscriber.ignoreWarningEvents) && (subscriber.tempAlerts))
                        registered = true;
                    break;
                case DataCollectionWrapperInterface.Event_ID.SensorHumidityCritical:
                    if (subscriber.humidityAlerts) registered = true;
                    break;
                case DataCollectionWrapperInterface.Event_ID.SensorHumidityWarning:
                    if ((!subscriber.ignoreWarningEvents) && (subscriber.humidityAlerts))
                        registered = true;
                    break;
                case DataCollectionWrapperInterface.Event_ID.SensorAirPressureHighCritical:
                case DataCollectionWrapperInterface.Event_ID.SensorAirPressureLowCritical:
                    if (subscriber.airPressureAlerts) registered = true;
                    break;
                case DataCollectionWrapperInterface.Event_ID.SensorAirPressureHighWarning:
                case DataCollectionWrapperInterface.Event_ID.SensorAirPressureLowWarning:
                    if ((!subscriber.ignoreWarningEvents) && (subscriber.airPressureAlerts))
                        registered = true;
                    break;

                case DataCollectionWrapperInterface.Event_ID.SensorLuminanceHighCritical:
                case DataCollectionWrapperInterface.Event_ID.SensorLuminanceLowCritical:
                    if (subscriber.luminanceAlerts) registered = true;
                    break;
                case DataCollectionWrapperInterface.Event_ID.SensorLuminanceHighWarning:
                case DataCollectionWrapperInterface.Event_ID.SensorLuminanceLowWarning:
                    if ((!subscriber.ignoreWarningEvents) && (subscriber.luminanceAlerts))
                        registered = true;
                    break;
                // Controller errors depend only on machineEvents; ignoreWarningEvents has no
                // effect here.
                case DataCollectionWrapperInterface.Event_ID.PCDMISControllerError:
                    if (subscriber.machineEvents) registered = true;
                    break;
            }
            return registered;
        }

        /// <summary>
        /// Removes every non-digit character, e.g. "(555) 123-4567" becomes "5551234567".
        /// </summary>
        public static string CleanPhone(string phone)
        {
            return digitsOnly.Replace(phone, "");
        }

        /// <summary>
        /// Matches any single non-digit character; used only by CleanPhone.
        /// </summary>
        static Regex digitsOnly = new Regex(@"[^\d]");

        /// <summary>
        /// Sender loop: it sets the thread's UI culture once, then polls every 2 seconds forever
        /// and runs a send pass when the countdown expires or an immediate send is requested.
        /// </summary>
        static void doSendEmailThread()
        {

            try
            {
            
              // An unknown or null culture name throws here, and the catch below falls back to
              // "en".
              currentCulture = Tools.CurrentCulture;
              Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(currentCulture);
            }
            catch (Exception e)
            {
              Tools.HEXAGON_LOG_MESSAGE( Tools.LoggingZones.ZONE_ALERTS_INFO, "doSendEmailTHread() Exception getting Culture {0} currentCulture={1}", e.Message, currentCulture );
              currentCulture = "en";
              Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(currentCulture);
            }

            // With post-decrement the test sees 5,4,3,2,1,0, so a timed pass runs on the sixth
            // 2-second tick, about every 12 seconds.
            int sendtimeout = 5;
            for (; ;)
            {
                Thread.Sleep(2000);

                // An immediate request is picked up within 2 seconds and also restarts the
                // countdown.
                if ((sendtimeout-- == 0) ||
                     (sendImmediate))
                {
                  Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "doSendEmailThread 10 seconds expired");
                  
                  try
                  {
                    Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(currentCulture);
                  }
                  catch 
                  {
                    currentCulture = "en";
                    Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(currentCulture);
                  }

                  sendtimeout = 5;
                  // The culture is re-applied just before this pass because currentCulture is a
                  // public property and may have changed since the last pass.
                  handleSendAlerts();
                  // Cleared only after the pass, so a pass started by an immediate request sends
                  // its events with registration and format checks bypassed.
                  sendImmediate = false;
                }
            }
        }

        /// <summary>
        /// Builds and sends one event's message to each matching subscriber. It returns false and
        /// sets sendResult on the first failure; subscribers after the failing one are not
        /// processed.
        /// </summary>
        static bool sendEmail(eventQueueEntry t_event_entry)
        {
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "sendEmail Entry");

            bool alerts_return = true;
            string emailBodyStr = "";
            SmsInterfaceHexagon.SmsSend smsInterface = new SmsInterfaceHexagon.SmsSend();

            sendAlertResult alert_result = new sendAlertResult();
            alert_result.error_id = NotificationResultEnum.SUCCESS;
            alert_result.error_message = Resources.AlertSendSuccessStr;
            
            try
            {
                // An empty subscriber list counts as a failure, so the pass stops and reports
                // EMPTY_SUBSCRIBER_LIST.
                if (DataCollectionWrapperInterface.alertsSubscriberList.Count == 0)
                {
                    Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "sendEmail Empty Subscriber list - retruning error!");
                    alert_result.error_id = NotificationResultEnum.EMPTY_SUBSCRIBER_LIST;
                    alert_result.error_message = Resources.AlertErrorEmptySubscriberList;
                    sendResult = alert_result;
                    return false;
                }

                foreach (AlertsEntryData subscriber in DataCollectionWrapperInterface.alertsSubscriberList)
                {
                    // The body is rebuilt for each subscriber, so the event lines added below
                    // never carry over from one subscriber to the next.
                    emailBodyStr =  string.Format("{0}: {1}\n", Resources.NotificationTypeStr, Tools.MachineTypeStr);
                    emailBodyStr += string.Format("{0}: {1}\n", Resources.NotificationSerialStr, Tools.SerialNumberStr);

                    // The immediate flag sends to every subscriber whatever their switches.
                    if (isUserRegisteredForThisEvent(t_event_entry, subscriber) || (sendImmediate == true))
                    {
                        emailBodyStr += string.Format("{0}\n", t_event_entry.event_timestamp);
                        emailBodyStr += string.Format("{0}\n", t_event_entry.event_text);

                        System.Net.Mail.MailMessage email = new System.Net.Mail.MailMessage();

                        // With an empty sender account, no direct email address is added; the
                        // gateway address below can still be added.
                        if (Tools.NotificationEmailAccount != "")
                        {
                            email.From = new System.Net.Mail.MailAddress(Tools.NotificationEmailAccount, "PULSE");
                            if (subscriber.email != "")
                            {
                                if (IsValidEmail(subscriber.email) || (sendImmediate == true))
                                {
                                    email.To.Add(subscriber.email);                                    
                                }
                                else
                                {
                                    alert_result.error_id = NotificationResultEnum.INVALID_SUBSCRIBER_EMAIL_FORMAT;
                                    alert_result.error_message = Resources.AlertErrorBadSubscriberEmailStr + " " + subscriber.email;
                                    alerts_return = false;
                                    // A badly formed address stops the loop; sendResult is then
                                    // set from alert_result at the end of the method.
                                    break;
                                }                                
                            }
                        }
                        // Provider SMS and the carrier gateway are exclusive routes; a
                        // subscriber's direct email can still be sent alongside either route.
                        if ((subscriber.SMSProvider == "Nexmo") ||
                            (subscriber.SMSProvider == "Twilio"))
                        {
                            if (!sendSMSTextMessage(subscriber, emailBodyStr))
                            {
                                // The provider failure has already stored its message in
                                // sendResult, so this returns at once, before any email to this
                                // subscriber is sent.
                                return false;
                            }
                        }
                        else if (subscriber.phoneNumber != "")
                        {
                            string phonenumber = CleanPhone(subscriber.phoneNumber);
                            phonenumber += "@";

                            List<AlertsMobileProviders> providersList = DataCollectionWrapperInterface.alertsProvidersList;
                            foreach (AlertsMobileProviders selectedProv in providersList)
                            {
                                if (subscriber.carrier != null)
                                {
                                    if (subscriber.carrier.Equals(selectedProv.carrier))
                                    {
                                        // Compares the raw entry: "(555) 123-4567" has 14
                                        // characters, so it fails a carrier that expects 10 even
                                        // though 10 digits remain after cleaning.
                                        if (subscriber.phoneNumber.Length != selectedProv.phoneNumberLength)
                                        {
                                            alert_result.error_id = NotificationResultEnum.INVALID_SUBSCRIBER_PHONE_NUMBER;
                                            alert_result.error_message = Resources.AlertErrorBadSubscriberPhoneStr + selectedProv.phoneNumberLength + ": " + subscriber.phoneNumber;
                                            sendResult = alert_result;                                            
                                            return false;
                                        }

                                        // Only the first carrier whose name matches exactly is
                                        // used; no match means no SMS gateway address for this
                                        // subscriber.
                                        phonenumber += selectedProv.email;
                                        email.To.Add(phonenumber);
                                        break;
                                    }
                                }
                            }
                        }
                        // A subscriber left with no recipients is skipped without error.
                        if(email.To.Count != 0)
                        {
                            int to = email.To.Count;
                            for(int toloop = 0; toloop < to; toloop++)
                                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "Sending to: {0}", email.To[toloop].Address);

                            try
                            {
                                email.Subject = Resources.AlertsErrorReportStr;
                                email.Body = emailBodyStr;
                                email.IsBodyHtml = false;

                                System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient(Tools.NotificationEmailServer);
                                // A non-numeric port throws inside this try, so it is reported as
                                // an SMTP send error.
                                smtp.Port = Convert.ToInt32(Tools.NotificationEmailSmtpPort);
                                smtp.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                                smtp.UseDefaultCredentials = false;
                                smtp.Credentials = new System.Net.NetworkCredential(Tools.NotificationEmailAccount, Tools.NotificationEmailAccountPassword);
                                smtp.EnableSsl = true;
                                // Timeout is in milliseconds, so each send may block the pass,
                                // with the queue mutex held, for up to 15 seconds.
                                smtp.Timeout = 15000;
                                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "Sending Email to {0}", subscriber.firstName);
                                smtp.Send(email);
                                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "Email Send Succesful!");
                            }
                            catch (Exception ee)
                            {
                                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, ee.Message);
                                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "{0}", ee.InnerException);
                                alert_result.error_id = NotificationResultEnum.SMTP_SEND_MAIL_EXCEPTION;
                                alert_result.error_message = Resources.AlertErrorSMTPEmailSendExceptionStr + subscriber.firstName + " " + subscriber.lastName + ": " + ee.Message;
                                alerts_return = false;                                
                                // The first SMTP failure ends the loop, so later subscribers get
                                // nothing for this event.
                                break;
                            }
                        }
                    }
                } // For each email address in the list

            }
            catch (Exception exc)
            {
                // Catches failures outside the per-send try, such as a null subscriber or provider
                // list, and reports them as an unknown error.
                Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ERROR, "Exception in SendEmail() exception msg = {0}", exc.Message);
                alert_result.error_id = NotificationResultEnum.ERROR_UNKNOWN_EXCEPTION;
                alert_result.error_message = exc.Message;
                sendResult = alert_result;
                return false;
            }
            Tools.HEXAGON_LOG_MESSAGE(Tools.LoggingZones.ZONE_ALERTS_INFO, "SendEmail Exit return status msg = {0}", alert_result.error_message);
            // On success this stores the success message from Resources; after a break it stores
            // the error recorded before the loop ended.
            sendResult = alert_result;
            return alerts_return;
        }
    } // NotificationClass

} // Namespace
