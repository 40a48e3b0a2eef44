// Stand-in for Rebex.Net.Sftp (commercial, not served): only the members the firmware upload
// calls (Connect, Login, PutFile, Disconnect, IsConnected), doing the SFTP work through SSH.NET.
using System.IO;
using Renci.SshNet;

namespace Rebex.Net
{
    public class Sftp
    {
        private string _host;
        private SftpClient _client;

        public bool IsConnected
        {
            get { return _client != null && _client.IsConnected; }
        }

        /// <summary>Remembers the server; SSH.NET opens the connection together with the login.</summary>
        public void Connect(string serverName)
        {
            _host = serverName;
        }

        public void Login(string userName, string password)
        {
            _client = new SftpClient(_host, userName, password);
            _client.Connect();
        }

        /// <summary>Uploads a local file and returns the number of bytes sent.</summary>
        public long PutFile(string localPath, string remotePath)
        {
            using (var stream = File.OpenRead(localPath))
            {
                _client.UploadFile(stream, remotePath, true);
                return stream.Length;
            }
        }

        public void Disconnect()
        {
            if (_client == null) return;
            _client.Disconnect();
            _client.Dispose();
            _client = null;
        }
    }
}
