/*
 * Starts the peer executable under mono with its own service and log folders, then waits for its
 * READY line to learn the service client id. It then initializes this process's GUI edge client
 * and polls the connection list until that id appears or 30 s pass. Tests talk to the peer with
 * one command line in and one answer line out over redirected stdin and stdout. Dispose sends quit
 * and shuts the edge client down, and the collection definition shares one fixture across the edge
 * client collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CS_PulseEC_Interface;
using Xunit;

namespace EdgeClient.Tests
{
    /// <summary>
    /// This process is a Pulse_GUI edge client (one per process, as in 008); a second process,
    /// EdgeClientPeer.exe, is the Pulse_Service one. Both go through the broker on 127.0.0.1:1883.
    /// </summary>
    public sealed class EdgeClientFixture : IDisposable
    {
        public readonly string ServiceId;
        public readonly List<string> Services;
        private readonly Process m_peer;

        public EdgeClientFixture()
        {
            // A new GUID folder per run keeps the gui, service and log directories apart from
            // other runs.
            string dir = Path.Combine(Path.GetTempPath(), "edgeclient-tests-" + Guid.NewGuid().ToString("N"));
            string exe = Path.Combine(Path.GetDirectoryName(typeof(EdgeClientFixture).Assembly.Location), "EdgeClientPeer.exe");
            m_peer = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" \"" + Path.Combine(dir, "service") + "\" \"" + Path.Combine(dir, "log") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            // Reply skips output lines until one starts with "= ", so other output from the peer
            // is ignored.
            string ready = Reply();
            Assert.StartsWith("READY ", ready);
            // Substring(6) drops the "READY " prefix and leaves the id.
            ServiceId = ready.Substring(6);

            Assert.Equal(EcTypes.ErrorStatus.NO_ERROR, ECSingletons.m_ec_interface.Initialize(EcTypes.ECRole.Pulse_GUI, Path.Combine(dir, "gui"), Path.Combine(dir, "log")));
            List<string> guis, pcdmis;
            var until = DateTime.UtcNow.AddSeconds(30);
            // Polls every 500 ms. If the service is still missing after 30 s, the loop just ends
            // and Services lacks the id, which the exchange tests then assert.
            do
            {
                Thread.Sleep(500);
                ECSingletons.m_ec_interface.UpdateConnectionList(out Services, out guis, out pcdmis);
            } while (!Services.Contains(ServiceId) && DateTime.UtcNow < until);
        }

        /// <summary>The peer's answer to one command.</summary>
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
            // A closed stdout gives this text instead of null, so a peer that ended shows up as an
            // answer mismatch.
            return "peer ended";
        }

        /// <summary>Asks until the answer is the expected one, as samples cross the broker meanwhile.</summary>
        public string AskUntil(string command, string expected)
        {
            string answer = null;
            // Asks at most 25 times, 200 ms apart, about 5 s. It returns the last answer even if
            // it never matched, so callers assert on it.
            for (int i = 0; i < 25 && answer != expected; i++)
            {
                if (i > 0) Thread.Sleep(200);
                answer = Ask(command);
            }
            return answer;
        }

        public void Dispose()
        {
            m_peer.StandardInput.WriteLine("quit");
            // Kills the peer if it has not exited within 10 s of quit, then shuts this process's
            // edge client down.
            if (!m_peer.WaitForExit(10000)) m_peer.Kill();
            ECSingletons.m_ec_interface.Shutdown();
        }
    }

    [CollectionDefinition("edge client")]
    public class EdgeClientCollection : ICollectionFixture<EdgeClientFixture> { }
}
