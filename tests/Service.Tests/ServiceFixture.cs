/*
 * Gives the service tests one running service and the means to watch it. The constructor sets the
 * service's static config, notification and SMS-outbox settings, saves and replaces the alert
 * files, and calls the protected OnStart by reflection. It then reads the client id and connects
 * an MQTT client that keeps every message under that id. Tests read the SQLite Hub.db, the
 * recorded topics and the SMTP sink's messages, mostly through the polling WaitFor. Dispose stops
 * the service, restores the alert files and deletes the temp folder; ServiceCollection shares this
 * one instance across the "Service" collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using EdgeClientNative.Mqtt;
using Mono.Data.Sqlite;
using PulseWindowsService;
using Xunit;

namespace Service.Tests
{
    /// <summary>
    /// Starts the service as mono-service does (PulseService.OnStart) with its config folder in a temp
    /// folder, the hub stand-in on COM1, a local SMTP server and an MQTT watcher of its streams;
    /// OnStop at the end. alerts.xml and providers.xml live in the program data folder and are
    /// restored afterwards.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// A new folder for each fixture; it holds Hub.db, hub_readings.txt and the SMS outbox, and
        /// Dispose deletes it.
        /// </summary>
        public readonly string ConfigDir = Path.Combine(Path.GetTempPath(), "pulse-service-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The program data path with backslashes turned into forward slashes. Unlike ConfigDir it
        /// is not a temp folder, so its two files are saved here and restored by Dispose.
        /// </summary>
        public readonly string AlertsDir = CS_PulseEC_Interface.ECConfig.ProgramDataFilePath.Replace('\\', '/');
        /// <summary>
        /// The certificate file sits next to the test assembly; the sink starts listening as the
        /// fixture is built.
        /// </summary>
        public readonly SmtpSink Smtp = new SmtpSink(Path.Combine(Path.GetDirectoryName(typeof(ServiceFixture).Assembly.Location), "smtp.pfx"));
        public readonly List<string> Topics = new List<string>();
        public string ClientId;
        readonly PulseService _service;
        readonly MqttClient _mqtt;
        readonly Dictionary<string, byte[]> _savedAlertFiles = new Dictionary<string, byte[]>();

        public ServiceFixture()
        {
            // All static service settings are set before OnStart is invoked; notifications point
            // at the local sink's port.
            Tools.ConfigAppService.ConfigDirectory = ConfigDir;
            Tools.ConfigAppService.LogDirectory = Path.Combine(ConfigDir, "Logs");
            Tools.NotificationEnabled = true;
            Tools.NotificationEmailAccount = "pulse@localhost";
            Tools.NotificationEmailServer = "localhost";
            Tools.NotificationEmailSmtpPort = Smtp.Port;
            // The PULSE_SMS_OUTBOX variable names a file inside ConfigDir, which is removed with
            // the folder by Dispose.
            Environment.SetEnvironmentVariable("PULSE_SMS_OUTBOX", Path.Combine(ConfigDir, "sms_outbox.txt"));
            // Process-wide callback: a server certificate passes only if its hash matches the
            // sink's certificate.
            ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => c.GetCertHashString() == Smtp.Certificate.GetCertHashString();

            Directory.CreateDirectory(AlertsDir);
            // Existing alert files are kept as bytes. A file that was absent has no entry, so
            // Dispose deletes it instead of restoring it.
            foreach (string name in new[] { "alerts.xml", "providers.xml" })
            {
                string path = Path.Combine(AlertsDir, name);
                if (File.Exists(path)) _savedAlertFiles[name] = File.ReadAllBytes(path);
            }
            // Writes one recipient with all alert types on before the service starts.
            WriteAlertsXml("ada@example.com", "Twilio");

            _service = new PulseService(new string[0]);
            // OnStart is protected on ServiceBase, so it is reached through reflection, as OnStop
            // is in Dispose.
            Invoke(_service, "OnStart", new object[] { new string[0] });
            // The id comes from a private static field of DataCollectionWrapperInterface, read
            // after OnStart.
            ClientId = Field<string>("m_edgeclient_id");

            _mqtt = new MqttClient("127.0.0.1", 1883, "service-tests-" + Guid.NewGuid().ToString("N"));
            // Only messages whose topic starts with ClientId are kept, as "topic payload" lines;
            // the lock is shared with TopicSeen.
            _mqtt.MessageReceived += (topic, payload) => { if (topic.StartsWith(ClientId)) lock (Topics) Topics.Add(topic + " " + Encoding.UTF8.GetString(payload)); };
            try
            {
                _mqtt.Connect();
                _mqtt.Subscribe("#");
            }
            catch (Exception)
            {
                // A throwing constructor hands xUnit no fixture to dispose, so the service is
                // stopped and the files are restored here before rethrowing.
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Replaces alerts.xml with one recipient whose email and SMS provider are given; tests can
        /// call it again to change them.
        /// </summary>
        public void WriteAlertsXml(string email, string smsProvider)
        {
            File.WriteAllText(Path.Combine(AlertsDir, "alerts.xml"),
                "<?xml version=\"1.0\"?><ArrayOfAlertsEntryData xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
                "<AlertsEntryData><firstName>Ada</firstName><lastName>Operator</lastName><phoneNumber>5551234567</phoneNumber><carrier /><email>" + email + "</email>" +
                "<crashAlerts>true</crashAlerts><vibrationAlerts>true</vibrationAlerts><tempAlerts>true</tempAlerts><humidityAlerts>true</humidityAlerts>" +
                "<airPressureAlerts>true</airPressureAlerts><luminanceAlerts>true</luminanceAlerts><ignoreWarningEvents>false</ignoreWarningEvents><machineEvents>true</machineEvents>" +
                "<SMSProvider>" + smsProvider + "</SMSProvider><SMSAuthIdTwilio>AC1</SMSAuthIdTwilio><SMSAuthTokenTwilio>t</SMSAuthTokenTwilio><SMSPhoneNumberTwilio>5550001111</SMSPhoneNumberTwilio>" +
                "</AlertsEntryData></ArrayOfAlertsEntryData>");
        }

        /// <summary>Sets one line ("humidity = 65.0") of the hub stand-in's readings file.</summary>
        public void SetReading(string name, string value)
        {
            string path = Path.Combine(ConfigDir, "hub_readings.txt");
            // Only lines starting with name plus a space change; for example,
            // SetReading("humidity", "70.0") turns "humidity = 65.0" into "humidity = 70.0". A
            // name with no line adds nothing.
            string[] lines = File.ReadAllLines(path).Select(l => l.StartsWith(name + " ") ? name + " = " + value : l).ToArray();
            File.WriteAllLines(path, lines);
        }

        public List<object[]> Query(string sql, params object[] args)
        {
            var rows = new List<object[]>();
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(ConfigDir, "Hub.db")))
            {
                connection.Open();
                using (var command = new SqliteCommand(sql, connection))
                {
                    for (int i = 0; i < args.Length; i++) command.Parameters.AddWithValue("@p" + i, args[i]);
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            object[] row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                    }
                }
            }
            return rows;
        }

        public bool TopicSeen(string stream, string text)
        {
            // Matches "ClientId.stream " at the start, so stream must be the full name after the
            // id; text may be anywhere in the topic or payload.
            lock (Topics) return Topics.Any(t => t.StartsWith(ClientId + "." + stream + " ") && t.Contains(text));
        }

        /// <summary>
        /// Polls every 250 ms until condition is true or the seconds pass. An exception from
        /// condition counts as false, so a table or file not yet made just means keep waiting.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int seconds = 45)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                try { if (condition()) return true; } catch (Exception) { }
                Thread.Sleep(250);
            }
            return false;
        }

        /// <summary>
        /// Reads a private static field of DataCollectionWrapperInterface by name; with a wrong
        /// name GetField returns null and the call throws.
        /// </summary>
        public static T Field<T>(string name)
        {
            return (T)typeof(DataCollectionWrapperInterface).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// Invokes a private static method of the same class with the given arguments and returns
        /// its result.
        /// </summary>
        public static object Call(string method, params object[] args)
        {
            return typeof(DataCollectionWrapperInterface).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        /// <summary>
        /// The private static CollectionLibraryInterface field, read anew on each get.
        /// </summary>
        public static DataCollectionWrapper.DataManagerWrapper Library
        {
            get { return Field<DataCollectionWrapper.DataManagerWrapper>("CollectionLibraryInterface"); }
        }

        /// <summary>
        /// Looks the method up on ServiceBase, where OnStart and OnStop are declared, and calls it
        /// on the service.
        /// </summary>
        static void Invoke(object target, string method, object[] args)
        {
            typeof(System.ServiceProcess.ServiceBase).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        public void Dispose()
        {
            // The service is stopped first, before its MQTT watcher and mail sink go away.
            Invoke(_service, "OnStop", null);
            _mqtt.Dispose();
            Smtp.Dispose();
            // Puts back the saved bytes, or deletes a file that did not exist before the fixture.
            foreach (string name in new[] { "alerts.xml", "providers.xml" })
            {
                string path = Path.Combine(AlertsDir, name);
                if (_savedAlertFiles.ContainsKey(name)) File.WriteAllBytes(path, _savedAlertFiles[name]);
                else if (File.Exists(path)) File.Delete(path);
            }
            // A failure to remove the folder is ignored.
            try { Directory.Delete(ConfigDir, true); } catch (Exception) { }
        }
    }

    /// <summary>
    /// Tests marked with the "Service" collection share one fixture, built once and disposed after
    /// the last of them.
    /// </summary>
    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }

    /// <summary>
    /// A local SMTP server with STARTTLS (the service always asks for TLS): keeps each message's
    /// text.
    /// </summary>
    public class SmtpSink : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS choose a free port; Port reads it back after Start.
        /// </summary>
        readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly X509Certificate2 Certificate;
        public readonly List<string> Messages = new List<string>();
        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        public SmtpSink(string pfxPath)
        {
            // Loads the certificate together with its key from the pfx file.
            Certificate = new X509Certificate2(pfxPath, "pulse");
            _listener.Start();
            // A background thread, so it does not keep the test process alive.
            new Thread(Run) { IsBackground = true }.Start();
        }

        void Run()
        {
            while (true)
            {
                TcpClient client;
                // Stop in Dispose makes Accept throw, which ends the loop.
                try { client = _listener.AcceptTcpClient(); } catch (Exception) { return; }
                // Serves one client at a time; any error drops that connection and the loop waits
                // for the next one.
                try { Serve(client.GetStream()); } catch (Exception) { } finally { client.Close(); }
            }
        }

        void Serve(Stream stream)
        {
            var reader = new StreamReader(stream);
            var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
            writer.WriteLine("220 localhost");
            // Non-null while inside DATA: every line up to a lone "." is message text.
            StringBuilder data = null;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (data != null)
                {
                    if (line != ".") { data.AppendLine(line); continue; }
                    lock (Messages) Messages.Add(data.ToString());
                    data = null;
                    writer.WriteLine("250 OK");
                    continue;
                }
                string command = line.Split(' ')[0].ToUpperInvariant();
                if (command == "EHLO")
                {
                    writer.WriteLine("250-localhost");
                    // Before TLS the reply offers STARTTLS; after it, AUTH PLAIN.
                    writer.WriteLine(stream is SslStream ? "250 AUTH PLAIN" : "250 STARTTLS");
                }
                else if (command == "STARTTLS")
                {
                    writer.WriteLine("220 ready");
                    var ssl = new SslStream(stream);
                    // No client certificate is asked for; TLS 1.0 to 1.2 are allowed.
                    ssl.AuthenticateAsServer(Certificate, false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false);
                    // From here on, lines are read and written through the TLS stream.
                    stream = ssl;
                    reader = new StreamReader(stream);
                    writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
                }
                else if (command == "AUTH") writer.WriteLine("235 OK");
                else if (command == "DATA") { writer.WriteLine("354 go on"); data = new StringBuilder(); }
                else if (command == "QUIT") { writer.WriteLine("221 bye"); return; }
                else writer.WriteLine("250 OK");
            }
        }

        public bool Received(string text)
        {
            // True once any stored message contains text anywhere, headers included.
            lock (Messages) return Messages.Any(m => m.Contains(text));
        }

        public void Dispose()
        {
            // Stopping the listener ends Run's accept loop.
            _listener.Stop();
        }
    }
}
