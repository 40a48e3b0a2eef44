using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using CS_PulseEC_Interface;
using MachineMonitoringHub;
using Xunit;

namespace MachineMonitoringHub.Tests
{
    /// <summary>
    /// This process is the desktop program, its MainHub started on a window thread of its own as
    /// Program starts it, once HubPeer.exe, a second process, is running as the service with the
    /// hub and has written its settings. Both go through a mosquitto of their own on 127.0.0.1, so
    /// no other edge client on the machine's broker is taken for the service.
    /// </summary>
    public sealed class HubFixture : IDisposable
    {
        public readonly bool Started;
        public MainHub Hub;
        /// <summary>The settings samples the service got from elsewhere in the first seconds after the start.</summary>
        public readonly string WritesAtStart;
        private readonly Process m_peer;
        private readonly Process m_broker;

        public HubFixture()
        {
            string dir = Path.Combine(Path.GetTempPath(), "hub-tests-" + Guid.NewGuid().ToString("N"));
            Tools.ConfigAppGui.ConfigDirectory = Path.Combine(dir, "gui");
            Tools.ConfigAppGui.LogDirectory = Path.Combine(dir, "log");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            m_broker = Process.Start(new ProcessStartInfo("mosquitto", "-p " + port) { UseShellExecute = false, RedirectStandardError = true });
            foreach (var end in new[] { Tuple.Create(EcTypes.ECRole.Pulse_GUI, "gui"), Tuple.Create(EcTypes.ECRole.Pulse_Service, "service") })
            {
                string ini;
                Assert.True(EdgeClientTools.GenerateIniFileIfNotExist(end.Item1, Path.Combine(dir, end.Item2), Path.Combine(dir, "log"), out ini));
                File.AppendAllText(ini, "BrokerPort=" + port + Environment.NewLine);
            }
            string exe = Path.Combine(Path.GetDirectoryName(typeof(HubFixture).Assembly.Location), "HubPeer.exe");
            m_peer = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" \"" + Path.Combine(dir, "service") + "\" \"" + Path.Combine(dir, "log") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            Assert.StartsWith("READY ", Reply());
            var created = new ManualResetEvent(false);
            var window = new Thread(() =>
            {
                Hub = new MainHub();
                created.Set();
                if (Hub.Started) Application.Run(Hub);
            });
            window.SetApartmentState(ApartmentState.STA);
            window.IsBackground = true;
            window.Start();
            Started = created.WaitOne(60000) && Hub.Started;
            // A settings manager flushes what the pages changed 3 s after the last change.
            Thread.Sleep(5000);
            WritesAtStart = Ask("writes");
        }

        /// <summary>What the window's views show, read on the window's thread.</summary>
        public T OnWindow<T>(Func<T> read)
        {
            return (T)Hub.Invoke(read);
        }

        public string Ask(string command)
        {
            m_peer.StandardInput.WriteLine(command);
            return Reply();
        }

        private string Reply()
        {
            string line;
            while ((line = m_peer.StandardOutput.ReadLine()) != null)
            {
                if (line.StartsWith("= ")) return line.Substring(2);
            }
            return "peer ended";
        }

        /// <summary>Polls until the condition holds or 10 s pass.</summary>
        public static bool Eventually(Func<bool> condition)
        {
            for (int i = 0; i < 100; i++)
            {
                if (condition()) return true;
                Thread.Sleep(100);
            }
            return false;
        }

        public void Dispose()
        {
            if (Started) Hub.Invoke((Action)Hub.Close);
            DataCollectionWrapperInterface.Dispose();
            Thread.Sleep(1000);
            SettingsManager.Settings.Dispose();
            m_peer.StandardInput.WriteLine("quit");
            if (!m_peer.WaitForExit(10000)) m_peer.Kill();
            ECSingletons.m_ec_interface.Shutdown();
            m_broker.Kill();
        }
    }

    [CollectionDefinition("hub")]
    public class HubCollection : ICollectionFixture<HubFixture> { }
}
