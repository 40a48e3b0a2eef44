/*
 * Tracks one edge client, known by ClientId, along with the groups and direct streams created for
 * it. Initialize attaches a retained "ClientInfo" stream and reads the client's info from it,
 * writing the info back when the client is this process's own. It then derives Role by matching
 * ClientName against ECConfig.IniConfigList and runs role-specific stream creation and proxy
 * startup. ClientName and Vendor depend on the info Initialize reads. The lookup methods return
 * placeholder objects instead of null when nothing matches.
 */
using CS_Tools;
using Core;
using Core.TypeSystem;
using static CS_PulseEC_Interface.EcTypes;
using System;
using System.Collections.Generic;
using System.Threading;

namespace CS_PulseEC_Interface
{
    public class EdgeClientConnection
    {
        /// <summary>
        /// Remains null until Initialize reads it, so reading ClientName or Vendor before a
        /// successful Initialize throws NullReferenceException.
        /// </summary>
        private EdgeClientTypeCollection.ClientInfo clientInfo = null;

        /// <summary>
        /// This one shared instance is returned by GetGroup for every unknown name, so callers can
        /// chain calls without a null check. Changes made to it show up in every later failed
        /// lookup.
        /// </summary>
        private EdgeClientGroup dummyEdgeClientGroup = new EdgeClientGroup();
        /// <summary>
        /// GetStream returns this shared instance when no direct stream matches.
        /// </summary>
        private EdgeClientStream _emptyStream = new EdgeClientStream();

        private ECRole _Role = ECRole.UnknownClient;
        public ECRole Role
        {
            get { return _Role; }
            set { _Role = value; }
        }

        public string ClientName
        {
            get
            {
                return clientInfo.ClientName;
            }
        }

        public string Vendor
        {
            get
            {
                return clientInfo.Vendor;
            }
        }

        /// <summary>
        /// Set ClientId before calling AddGroup or AddStream, because both copy the current value
        /// into the new object.
        /// </summary>
        private string _ClientId = "ID_NOT_SET";
        public string ClientId
        {
            get
            {
                return _ClientId;
            }
            set
            {
                // Only groups that are already in EcGroups get the new id. Streams added through
                // AddStream keep the ClientId they were created with.
                _ClientId = value;

                foreach (var group in EcGroups)
                {
                    group.ClientId = ClientId;
                }
            }
        }

        private List<EdgeClientStream> _Streams = new List<EdgeClientStream>();
        /// <summary>
        /// Holds only the streams added through AddStream, not the streams that belong to groups.
        /// </summary>
        private List<EdgeClientStream> Streams
        {
            get { return _Streams; }
        }

        private List<EdgeClientGroup> _EcGroups = new List<EdgeClientGroup>();
        public List<EdgeClientGroup> EcGroups
        {
            get { return _EcGroups; }
            set { _EcGroups = value; }
        }

        /// <summary>
        /// Returns true only when every group and every direct stream reports a started proxy. With
        /// no groups and no streams it returns true.
        /// </summary>
        public bool ProxiesStarted
        {
            get
            {
                foreach (var group in EcGroups)
                {
                    if (!group.ProxiesStarted)
                    {
                        return false;
                    }
                }

                foreach (var stream in Streams)
                {
                    if (!stream.ProxyStarted)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public EdgeClientConnection()
        {

        }

        /// <summary>
        /// Runs the setup in a fixed order: root group, ClientInfo stream, proxy, read and optional
        /// write-back, role lookup, then role-specific setup. It returns false at the first failed
        /// step, and steps that already succeeded are not undone.
        /// </summary>
        public bool Initialize()
        {
            //add this client id's root group
            if (ClientId != EdgeClientTools.GetThisClientId())
            {
                try
                {
                    ECSingletons.ECWrapper.GetStreamRepo().GetRoot().AddGroup(ClientId);
                }
                catch (Exception e)
                {
                    Log.Zone(ECConfig.ZoneId).DevErr("Failed to create new group " + ClientId + " because : " + e.Message);
                    return false;
                }
            }

            // The stream is attached with an empty group name and retained set to true.
            var ClientInfoStream = new EdgeClientStream();
            ClientInfoStream.StreamName = "ClientInfo";
            ClientInfoStream.TypeCollection = TypeCollectionEnum.ClientInfo;
            ClientInfoStream.ClientId = ClientId;
            ClientInfoStream.GroupName = "";
            ClientInfoStream.Retained = true;

            if (!ClientInfoStream.AddECStreams())
            {
                return false;
            }

            // These two fixed 500 ms pauses add about a second to each Initialize. This method
            // does no other waiting for the stream or the proxy to become ready.
            Thread.Sleep(500);

            if (!ClientInfoStream.CreateECProxy())
            {
                return false;
            }

            Thread.Sleep(500);

            ErrorStatus status = ClientInfoStream.Read(out clientInfo);

            if (status != ErrorStatus.NO_ERROR)
            {
                Log.Zone(ECConfig.ZoneId).DevErr("Failed to read client info because: " + status.ToString());
                return false;
            }

            // For this process's own client, the info just read is written straight back to the
            // same retained stream.
            if (ClientId == EdgeClientTools.GetThisClientId())
            {
                status = ClientInfoStream.Write(clientInfo);

                if (status != ErrorStatus.NO_ERROR)
                {
                    Log.Zone(ECConfig.ZoneId).DevErr("Failed to read client info because: " + status.ToString());
                    return false;
                }

                Log.Zone(ECConfig.ZoneId).DevDbg("Wrote Self Client Info for " + ClientName);
            }

            //Set the ECRole from the Client Name
            foreach (IniConfig config in ECConfig.IniConfigList)
            {
                if (ClientName == config.ClientName)
                {
                    Role = config.Role;
                    break;
                }
            }

            Log.Zone(ECConfig.ZoneId).Console("Role: " + Role.ToString());

            //Create specific EdgeClient Streams and Proxies based on role
            switch (Role)
            {
                case ECRole.Pulse_GUI:
                    if (!HubStreams.CreateStreams(ClientId))
                    {
                        Log.Zone(ECConfig.ZoneId).DevErr("Failed to CreateStreams for ClientId: " + ClientId);
                        Log.Zone(ECConfig.ZoneId).Error("Pulse HUB: Failed to CreateStreams for ClientId: " + ClientId);
                        return false;
                    }

                    Log.Zone(ECConfig.ZoneId).DevDbg("Pulse HUB: Starting Proxies");
                    // StartProxies starts proxies on EcGroups only. Streams added through
                    // AddStream are not started by this call.
                    if (!StartProxies())
                    {
                        Log.Zone(ECConfig.ZoneId).DevErr("Failed to StartProxies for ClientId: " + ClientId);
                        Log.Zone(ECConfig.ZoneId).Error("Pulse HUB: Failed to StartProxies for ClientId: " + ClientId);
                        return false;
                    }

                    break;

                case ECRole.PCDMIS_Interface:
                    Log.Zone(ECConfig.ZoneId).Console("Pulse PC-DMIS: Connection Detected");
                    Log.Zone(ECConfig.ZoneId).DevDbg("Creating Streams for: " + Role.ToString());
                    if (!PcdmisStreams.CreateStreams(ClientId))
                    {
                        Log.Zone(ECConfig.ZoneId).DevErr("Failed to CreateStreams for ClientId: " + ClientId);
                        Log.Zone(ECConfig.ZoneId).Error("Pulse PC-DMIS: Failed to CreateStreams for ClientId: " + ClientId);
                        return false;
                    }

                    Log.Zone(ECConfig.ZoneId).DevDbg("Pulse PC-DMIS: Starting Proxies");
                    if (!StartProxies())
                    {
                        Log.Zone(ECConfig.ZoneId).DevErr("Failed to StartProxies for ClientId: " + ClientId);
                        Log.Zone(ECConfig.ZoneId).Error("Pulse PC-DMIS: Failed to StartProxies for ClientId: " + ClientId);
                        return false;
                    }

                    Log.Zone(ECConfig.ZoneId).DevDbg("Pulse PC-DMIS: Ready");

                    break;

                case ECRole.Pulse_Service:
                    Log.Zone(ECConfig.ZoneId).Console(Properties.Resources.LogStatusServiceDetectStr);
                    Log.UserConsole.Console(Properties.Resources.LogStatusServiceDetectStr);
                    if (!ECSingletons.m_ec_interface.add_new_pulse_device(ClientId, true))
                    {
                        Log.Zone(ECConfig.ZoneId).Error("Pulse Service: Failed to StartProxies for ClientId: " + ClientId);
                        Log.Zone(ECConfig.ZoneId).DevErr("Failed to StartProxies for ClientId: " + ClientId);
                        return false;
                    }

                    Log.Zone(ECConfig.ZoneId).DevDbg("Pulse Service: Starting Proxies");
                    if (!StartProxies())
                    {
                        Log.Zone(ECConfig.ZoneId).DevErr("Failed to StartProxies for ClientId: " + ClientId);
                        Log.Zone(ECConfig.ZoneId).Error("Pulse Service: Failed to StartProxies for ClientId: " + ClientId);
                        return false;
                    }

                    Log.Zone(ECConfig.ZoneId).Console(Properties.Resources.LogStatusServiceReadyStr);
                    Log.UserConsole.Console(Properties.Resources.LogStatusServiceReadyStr);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Starts group proxies in list order and stops at the first failure. Groups started before
        /// that failure stay started.
        /// </summary>
        public bool StartProxies()
        {
            Log.Zone(ECConfig.ZoneId).DevDbg("Starting Proxies" + Environment.NewLine +
                "Role: " + Role.ToString() + Environment.NewLine +
                "ClientId: " + ClientId);

            foreach (var group in EcGroups)
            {
                if (!group.StartProxies())
                {
                    Log.Zone(ECConfig.ZoneId).DevErr("Failed to start proxy: " + Environment.NewLine +
                        "GroupName: " + group.GroupName);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Linear scan with an exact, case-sensitive string comparison.
        /// </summary>
        public bool GroupExists(string groupName)
        {
            foreach (var group in EcGroups)
            {
                if (group.GroupName == groupName)
                    return true;
            }

            return false;
        }

        public bool StreamExists(string streamName)
        {
            foreach (var stream in Streams)
            {
                if (stream.StreamName == streamName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A duplicate name is logged as a warning and reported as success. The existing stream
        /// keeps its own settings and the new arguments are ignored. The new stream is only stored
        /// in the list; unlike the ClientInfo stream in Initialize, no AddECStreams or
        /// CreateECProxy call is made here.
        /// </summary>
        public bool AddStream(string streamName, TypeCollectionEnum typeCollection, int qos = 0, bool retained = false, bool isWriteOnly = false)
        {
            if (StreamExists(streamName))
            {
                Log.Zone(ECConfig.ZoneId).Warning("Attempting to create a duplicate EdgeClientStream: " + streamName);
                return true;
            }

            Log.Zone(ECConfig.ZoneId).DevDbg("Adding new stream" + Environment.NewLine +
                "    ClientId: " + ClientId + Environment.NewLine +
                "    streamName: " + streamName + Environment.NewLine +
                "    typeCollection: " + typeCollection + Environment.NewLine +
                "    qos: " + qos + Environment.NewLine +
                "    retained: " + retained + Environment.NewLine +
                "    isWriteOnly: " + isWriteOnly + Environment.NewLine);

            var newStream = new EdgeClientStream();
            newStream.StreamName = streamName;
            newStream.TypeCollection = typeCollection;
            newStream.ClientId = ClientId;
            // An empty group name attaches the stream directly to the client rather than to a
            // group.
            newStream.GroupName = "";
            newStream.Qos = qos;
            newStream.Retained = retained;
            newStream.IsWriteOnly = isWriteOnly;

            Streams.Add(newStream);

            Log.Zone(ECConfig.ZoneId).DevDbg("EdgeClientConnection Added: " + newStream.FullStreamName);

            return true;
        }

        /// <summary>
        /// Duplicate names are logged as a warning and return true without adding anything. A new
        /// group takes the ClientId current at this call.
        /// </summary>
        public bool AddGroup(string groupName)
        {
            if (GroupExists(groupName))
            {
                Log.Zone(ECConfig.ZoneId).Warning("Attempting to create a duplicate EdgeClientGroup: " + groupName);
                return true;
            }

            Log.Zone(ECConfig.ZoneId).DevDbg("GroupName: " + groupName);

            var newEcGroup = new EdgeClientGroup();
            newEcGroup.ClientId = ClientId;
            newEcGroup.GroupName = groupName;

            EcGroups.Add(newEcGroup);

            return true;
        }

        /// <summary>
        /// On a miss, an error is logged and the shared placeholder group is returned, so the
        /// caller cannot tell a miss from a real group by the return value.
        /// </summary>
        public EdgeClientGroup GetGroup(string groupName)
        {
            Log.Zone(ECConfig.ZoneId).DevDbg("GroupName: " + groupName);
            foreach (var group in EcGroups)
            {
                if (group.GroupName == groupName)
                {
                    return group;
                }
            }

            Log.Zone(ECConfig.ZoneId).DevErr("Group not found: " + Environment.NewLine +
                            "GroupName: " + groupName + Environment.NewLine +
                            "returning dummy group...");

            return dummyEdgeClientGroup;
        }

        /// <summary>
        /// On a miss, the shared empty stream is returned with only the debug log, so no error is
        /// reported.
        /// </summary>
        public EdgeClientStream GetStream(string streamName)
        {
            Log.Zone(ECConfig.ZoneId).DevDbg("streamName: " + streamName);
            foreach (var stream in Streams)
            {
                if (stream.StreamName == streamName)
                {
                    return stream;
                }
            }

            return _emptyStream;
        }

        /// <summary>
        /// An unknown group name sends the lookup through the placeholder group, so the result then
        /// comes from that group's GetStream.
        /// </summary>
        public EdgeClientStream GetStream(string groupName, string streamName)
        {
            Log.Zone(ECConfig.ZoneId).DevDbg("GroupName: " + groupName + Environment.NewLine +
                "streamName: " + streamName);

            return GetGroup(groupName).GetStream(streamName);
        }
    }
}
