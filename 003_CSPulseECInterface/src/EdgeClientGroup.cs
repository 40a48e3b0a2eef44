using CS_Tools;
using System;
using System.Collections.Generic;

namespace CS_PulseEC_Interface
{
    /// <summary>
    /// One named group of a client's streams, "ClientId.GroupName". AddStream creates the stream in
    /// the edge client under that group; StartProxies binds each stream to the broker.
    /// </summary>
    public class EdgeClientGroup
    {
        private EdgeClientStream _emptyStream = new EdgeClientStream();

        private List<EdgeClientStream> _Streams = new List<EdgeClientStream>();

        private string _ClientId = "ID_NOT_SET";
        public string ClientId
        {
            get { return _ClientId; }
            set { _ClientId = value; }
        }

        private string _GroupName = "";
        public string GroupName
        {
            get { return _GroupName; }
            set { _GroupName = value; }
        }

        /// <summary>
        /// True only when every stream's proxy has started; with no streams it is true.
        /// </summary>
        public bool ProxiesStarted
        {
            get
            {
                foreach (var stream in _Streams)
                {
                    if (!stream.ProxyStarted)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public bool StreamExists(string streamName)
        {
            foreach (var stream in _Streams)
            {
                if (stream.StreamName == streamName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A duplicate name logs a warning and returns true, as EdgeClientConnection.AddStream does.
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
                "    GroupName: " + GroupName + Environment.NewLine +
                "    streamName: " + streamName + Environment.NewLine +
                "    typeCollection: " + typeCollection);

            try
            {
                // AddECStreams finds the group under the client's root group, so it is made first.
                ECSingletons.ECWrapper.GetStreamRepo().GetRoot().GetGroup(ClientId).AddGroup(GroupName);
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr("Failed to create group " + ClientId + "." + GroupName + " because: " + e.Message);
                return false;
            }

            var newStream = new EdgeClientStream();
            newStream.StreamName = streamName;
            newStream.TypeCollection = typeCollection;
            newStream.ClientId = ClientId;
            newStream.GroupName = GroupName;
            newStream.Qos = qos;
            newStream.Retained = retained;
            newStream.IsWriteOnly = isWriteOnly;

            if (!newStream.AddECStreams())
            {
                return false;
            }

            _Streams.Add(newStream);
            return true;
        }

        /// <summary>
        /// Creates the proxy of every stream not yet started; stops at the first that fails.
        /// </summary>
        public bool StartProxies()
        {
            foreach (var stream in _Streams)
            {
                if (stream.ProxyStarted)
                    continue;

                try
                {
                    stream.CreateECProxy();
                }
                catch (Exception e)
                {
                    Log.Zone(ECConfig.ZoneId).DevErr("Failed to start proxy " + stream.FullStreamName + " because: " + e.Message);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// An unknown name returns one shared empty stream object, never null.
        /// </summary>
        public EdgeClientStream GetStream(string streamName)
        {
            foreach (var stream in _Streams)
            {
                if (stream.StreamName == streamName)
                {
                    return stream;
                }
            }

            Log.Zone(ECConfig.ZoneId).DevErr("Stream not found: " + ClientId + "." + GroupName + "." + streamName);
            return _emptyStream;
        }
    }
}
