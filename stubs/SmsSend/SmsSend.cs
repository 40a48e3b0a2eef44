// Stand-in for the SMS gateway client the service's alerts call (AlertsInterface.cs). The gateway
// services (Nexmo, Twilio) can't be reached here, so nothing is delivered: each message is appended
// to an outbox file (PULSE_SMS_OUTBOX, else pulse_sms_outbox.txt in the temp folder) and reported sent.
using System;
using System.IO;

namespace SmsInterfaceHexagon
{
    public class SmsSend
    {
        public class SmsSendStatus
        {
            public string errMsg = "";
        }

        private SmsSendStatus _lastError = new SmsSendStatus();

        public static string OutboxPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PULSE_SMS_OUTBOX");
                return string.IsNullOrWhiteSpace(path) ? Path.Combine(Path.GetTempPath(), "pulse_sms_outbox.txt") : path;
            }
        }

        public bool SendSMSNexmo(string toPhone, string fromPhone, string authId, string authToken, string msg)
        {
            return Record("Nexmo", toPhone, fromPhone, msg);
        }

        public bool SendSMSTwilio(string toPhone, string fromPhone, string authId, string authToken, string msg)
        {
            return Record("Twilio", toPhone, fromPhone, msg);
        }

        public SmsSendStatus GetLastError()
        {
            return _lastError;
        }

        private bool Record(string gateway, string toPhone, string fromPhone, string msg)
        {
            try
            {
                File.AppendAllText(OutboxPath, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} from={2} to={3}{4}{5}{4}.{4}",
                    DateTime.Now, gateway, fromPhone, toPhone, Environment.NewLine, msg));
                return true;
            }
            catch (Exception ex)
            {
                _lastError = new SmsSendStatus { errMsg = ex.Message };
                return false;
            }
        }
    }
}
