/*
 * Keeps a last-heard time for each client id. Every write to the heartbeat stream refreshes the
 * sender's entry, and RemoveTimedOutParticipants drops stale entries. The callback runs on the
 * library's thread and the other methods on the caller's, so every dictionary access is under its
 * lock.
 */
using CS_Tools;
using Core.TypeSystem;
using System;
using System.Collections.Generic;

namespace CS_PulseEC_Interface
{
    /// <summary>
    /// Collects the client ids heard on the heartbeat stream HeartBeatSrv.client_info, each with the
    /// time it was last heard, so participants silent for longer than the timeout can be dropped.
    /// </summary>
    public class EdgeClientHeartbeatCollector
    {
        private readonly TimeSpan m_timeout;
        private readonly Dictionary<string, DateTime> m_lastHeard = new Dictionary<string, DateTime>();
        private StreamSubscription m_heartbeatSub;

        public EdgeClientHeartbeatCollector(int timeoutSeconds)
        {
            m_timeout = TimeSpan.FromSeconds(timeoutSeconds);
            // Write rather than ValueChanged, so identical heartbeats still count as pushes and
            // keep refreshing the time.
            m_heartbeatSub = new StreamSubscription(SubscriptionRules.HasStreamChangeType(StreamChangeType.Write), HeartbeatReceived);
            try
            {
                // A failed subscription is only logged; the collector then stays empty and reports
                // no participants.
                HeartbeatStreams.HeartBeatClientInfo.Subscribe(m_heartbeatSub);
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr("Failed to subscribe to heartbeats because: " + e.Message);
            }
        }

        private void HeartbeatReceived(SubscriptionArgs args)
        {
            string clientId = args.sample.GetString(args.sample.EntryId("ClientId"));
            lock (m_lastHeard)
            {
                m_lastHeard[clientId] = DateTime.UtcNow;
            }
        }

        public List<string> GetParticipantNamesList()
        {
            lock (m_lastHeard)
            {
                return new List<string>(m_lastHeard.Keys);
            }
        }

        public void RemoveTimedOutParticipants()
        {
            lock (m_lastHeard)
            {
                // Keys are copied first because removing from a Dictionary while enumerating it
                // throws. With a 10 s timeout, an id last heard 12 s ago is removed, while one
                // heard exactly 10 s ago stays, because the test is strict.
                foreach (string clientId in new List<string>(m_lastHeard.Keys))
                {
                    if (DateTime.UtcNow - m_lastHeard[clientId] > m_timeout)
                    {
                        m_lastHeard.Remove(clientId);
                    }
                }
            }
        }
    }
}
