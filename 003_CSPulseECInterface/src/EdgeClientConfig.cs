/*
 * Holds the static edge client configuration. A table maps each role to its client name, ini file
 * name and global XML file, and properties give the shared and per-user data folders and the
 * logging zone id. EdgeClientTools.GenerateIniFileIfNotExist picks a table entry by the role's
 * numeric value. EdgeClientConnection.Initialize goes the other way, finding the first entry whose
 * ClientName matches a connected client and taking its Role. Every Log.Zone call in these files
 * passes ZoneId.
 */
using CS_Tools;
using static CS_PulseEC_Interface.EcTypes;
using System;
using System.IO;

namespace CS_PulseEC_Interface
{
    public static class ECConfig
    {
        /// <summary>
        /// Entry order matters because GenerateIniFileIfNotExist indexes this array with (int)role,
        /// so each entry's position is what a role value selects. Reordering entries changes which
        /// ini file and client name a role gets. Client names should stay distinct because
        /// Initialize stops at the first matching ClientName. The test and PC-DMIS entries reuse
        /// the publisher XML, and the Azure entry reuses the consumer XML.
        /// </summary>
        public static IniConfig[] IniConfigList =
        {
            // Unused EC Client for testing
            new IniConfig()
            {
                ClientName = "EC_PULSE_TEST_CLIENT",
                IniFile = "ec_pulse_test_client.ini",
                Role = ECRole.UnknownClient,
                XmlFileName = "ec_pulse_publisher.xml",
            },

            // Exp EC for Pulse Service
            new IniConfig()
            {
                ClientName = "EC_PULSE_PUBLISHER",
                IniFile = "ec_pulse_publisher.ini",
                Role = ECRole.Pulse_Service,
                XmlFileName = "ec_pulse_publisher.xml",
            },

            // Consumer EC for Pulse GUI
            new IniConfig()
            {
                ClientName = "EC_PULSE_CONSUMER",
                IniFile = "ec_pulse_consumer.ini",
                Role = ECRole.Pulse_GUI,
                XmlFileName = "ec_pulse_consumer.xml",
            },

            // Publisher EC for PC-DMIS Interface
            new IniConfig()
            {
                ClientName = "EC_PCDMIS_PUBLISHER",
                IniFile = "ec_pcdmis_publisher.ini",
                Role = ECRole.PCDMIS_Interface,
                XmlFileName = "ec_pulse_publisher.xml",
            },

            // consumer EC for Azure publisher
            new IniConfig()
            {
                ClientName = "EC_AZURE_CONSUMER",
                IniFile = "ec_azure_consumer.ini",
                Role = ECRole.Azure_Interface,
                XmlFileName = "ec_pulse_consumer.xml",
            },
        };

        private static string _programDataFilePath = "";
        public static string ProgramDataFilePath
        {
            get
            {
                try
                {
                    // The path is rebuilt on every get by plain concatenation, so the result ends
                    // with a backslash. If the lookup throws, the error is logged and the getter
                    // returns whatever the last successful get stored, which is "" if none has
                    // succeeded.
                    _programDataFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Fabrikam\PULSE\";
                }
                catch(Exception e)
                {
                    Log.Global.DevErr("Failed to get path because: " + Environment.NewLine + e.Message);
                }

                return _programDataFilePath;
            }
        }

        private static string _userDataFilePath = "";
        public static string UserDataFilePath
        {
            get
            {
                try
                {
                    // Unlike ProgramDataFilePath, this path is joined with Path.Combine and has no
                    // trailing separator. A failed lookup returns the previously stored value,
                    // which starts as "".
                    _userDataFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), @"AppData\Local\Fabrikam\PULSE");
                }
                catch(Exception e)
                {
                    Log.Global.DevErr("Failed to get path because: " + Environment.NewLine + e.Message);
                }

                return _userDataFilePath;
            }
        }

        /// <summary>
        /// Stays -1 until some caller sets it, so logging before that goes to zone -1.
        /// </summary>
        private static int _ZoneId = -1;
        public static int ZoneId
        {
            get { return _ZoneId; }
            set { _ZoneId = value; }
        }
    }

    /// <summary>
    /// Plain data holder for one table row. The defaults are empty strings and UnknownClient, so an
    /// entry missing a field yields "" rather than null.
    /// </summary>
    public class IniConfig
    {
        private string _XmlFileName = "";
        public string XmlFileName
        {
            get { return _XmlFileName; }
            set { _XmlFileName = value; }
        }

        private string _IniPath = "";
        public string IniFile
        {
            get { return _IniPath; }
            set { _IniPath = value; }
        }

        private string _ClientName = "";
        public string ClientName
        {
            get { return _ClientName; }
            set { _ClientName = value; }
        }

        private ECRole _Role = ECRole.UnknownClient;
        public ECRole Role
        {
            get { return _Role; }
            set { _Role = value; }
        }
    }
}
