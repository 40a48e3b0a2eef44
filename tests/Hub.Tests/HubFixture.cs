using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CS_PulseEC_Interface;
using MachineMonitoringHub;
using Xunit;

namespace MachineMonitoringHub.Tests
{
    /// <summary>
    /// This process is the desktop program's side, started through
    /// DataCollectionWrapperInterface.Initialize as the program starts it; HubPeer.exe, a second
    /// process, is the service with the hub. Both go through the broker on 127.0.0.1:1883.
    /// </summary>
    public sealed class HubFixture : IDisposable
    {
        public readonly bool Started;
        private readonly Process m_peer;

        public HubFixture()
        {
            string dir = Path.Combine(Path.GetTempPath(), "hub-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "gui"));
            Tools.ConfigAppGui.ConfigDirectory = Path.Combine(dir, "gui");
            Tools.ConfigAppGui.LogDirectory = Path.Combine(dir, "log");
            string exe = Path.Combine(Path.GetDirectoryName(typeof(HubFixture).Assembly.Location), "HubPeer.exe");
            m_peer = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" \"" + Path.Combine(dir, "service") + "\" \"" + Path.Combine(dir, "log") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            Assert.StartsWith("READY ", Reply());
            DataCollectionWrapperInterface.setMainWinformHandle(new MainHub());
            Started = DataCollectionWrapperInterface.Initialize();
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
            DataCollectionWrapperInterface.Dispose();
            Thread.Sleep(1000);
            SettingsManager.Settings.Dispose();
            m_peer.StandardInput.WriteLine("quit");
            if (!m_peer.WaitForExit(10000)) m_peer.Kill();
            ECSingletons.m_ec_interface.Shutdown();
        }
    }

    [CollectionDefinition("hub")]
    public class HubCollection : ICollectionFixture<HubFixture> { }
}
