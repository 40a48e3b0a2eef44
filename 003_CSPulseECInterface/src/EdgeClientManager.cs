/*
 * Keeps a registry of EdgeClientConnection objects, one per client id, on top of
 * ECSingletons.ECWrapper. InitEdgeClient must run first. It initializes the wrapper from a config
 * file, creates the heartbeat collector and registers a connection for this client's own id.
 * UpdateConnectionList then brings the registry in line with the collector's participants: it adds
 * ids that are newly heard, removes ids no longer heard and sorts the rest by role. AddConnection
 * and RemoveConnection make their changes under a mutex, while the lookup methods walk the list by
 * client id and fall back to one shared placeholder connection when an id is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using System.IO;
using System.Xml.Linq;
using CS_Tools;
using System.Threading;

namespace CS_PulseEC_Interface
{
    public class EdgeClientManager : IDisposable
    {
        /// <summary>
        /// GetConnection returns this instance when no connection has the requested id. Chained
        /// calls such as GetConnection(id).GetGroup(name) then run on this placeholder instead of
        /// hitting a null reference, and every missing id gets this same object.
        /// </summary>
        private EdgeClientConnection dummyEdgeClientConnection = new EdgeClientConnection();

        /// <summary>
        /// Stays null until InitEdgeClient gets past the wrapper state check.
        /// GetParticipantNamesList and UpdateConnectionList test for null and fall back to empty
        /// results.
        /// </summary>
        private EdgeClientHeartbeatCollector m_collector = null;

        /// <summary>
        /// Held by AddConnection and RemoveConnection for the whole of each change.
        /// UpdateConnectionList calls them one at a time, so each add or remove takes and releases
        /// the mutex on its own.
        /// </summary>
        private Mutex ConnectionsMutex = new Mutex();

        /// <summary>
        /// Cleared at the start of InitEdgeClient and by Dispose, and set to true only at the end
        /// of a successful InitEdgeClient.
        /// </summary>
        private bool _IsInitialized = false;

        public bool IsInitialized
        {
            get
            {
                return _IsInitialized;
            }
            set
            {
                _IsInitialized = value;
            }
        }

        /// <summary>
        /// Entries are matched by ClientId throughout, and AddConnection refuses a second entry
        /// with an id that is already present.
        /// </summary>
        private List<EdgeClientConnection> _Connections = new List<EdgeClientConnection>();

        public List<EdgeClientConnection> Connections
        {
            get
            {
                return _Connections;
            }
            set
            {
                _Connections = value;
            }
        }

        #region IDisposable Members

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag turns repeated calls into no-ops. Only the disposing path shuts down
        /// ECSingletons.ECWrapper, which is reached through ECSingletons rather than held by this
        /// instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                Log.Zone(ECConfig.ZoneId).DevDbg("", System.Reflection.MethodBase.GetCurrentMethod().Name);
                ECSingletons.ECWrapper.Dispose();
                IsInitialized = false;
            }
            disposed = true;
        }

        #endregion
                
        /// <summary>
        /// Returns true both for a new id that initialized and for an id already present. Returns
        /// false when Initialize fails or anything throws, and the finally block releases the mutex
        /// as the method exits.
        /// </summary>
        public bool AddConnection(string clientId)
        {
            try
            {
                ConnectionsMutex.WaitOne();

                if (ConnectionExists(clientId))
                {
                    CS_Tools.Log.Zone(ECConfig.ZoneId).Warning("Attempting to create a duplicate EdgeClientConnection: " + clientId);
                    return true;
                }

                Log.Zone(ECConfig.ZoneId).Console("Adding new connection" + Environment.NewLine
                   + "    clientId: " + clientId);

                EdgeClientConnection NewConnection = new EdgeClientConnection();
                NewConnection.ClientId = clientId;
                // The connection is listed before Initialize runs. If initialization fails, it
                // is taken out of Connections again so a later AddConnection for the same id
                // retries.
                Connections.Add(NewConnection);

                if (!NewConnection.Initialize())
                {
                    Connections.Remove(NewConnection);
                    CS_Tools.Log.Zone(ECConfig.ZoneId).Error("Failed to initalize new connection: " + Environment.NewLine
                     + "    clientId: " + clientId);
                    return false;
                }

                CS_Tools.Log.Zone(ECConfig.ZoneId).Console("New connection established to:  " + Environment.NewLine
                    + "    ClientId:    " + NewConnection.ClientId + Environment.NewLine
                    + "    ClientName:  " + NewConnection.ClientName + Environment.NewLine
                    + "    Vendor:      " + NewConnection.Vendor);
                return true;
            }
            catch (Exception e)
            {
                Log.Global.DevErr("AddConnection Failed because: " + e.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return false;
            }
            finally
            {
                ConnectionsMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Returns true whether or not the id was present. Removal goes through List.Remove with a
        /// fresh instance carrying only the ClientId, so which entry is removed, if any, depends on
        /// how EdgeClientConnection defines equality.
        /// </summary>
        public bool RemoveConnection(string clientId)
        {
            try
            {
                ConnectionsMutex.WaitOne();

                if (!ConnectionExists(clientId))
                {
                    CS_Tools.Log.Zone(ECConfig.ZoneId).Warning("Attempting to remove a non existant EdgeClientConnection: " + clientId);
                    return true;
                }

                Log.Zone(ECConfig.ZoneId).Console("Removing droppend connection" + Environment.NewLine
                   + "    clientId: " + clientId);

                EdgeClientConnection NewConnection = new EdgeClientConnection();
                NewConnection.ClientId = clientId;
                Connections.Remove(NewConnection);

                return true;
            }
            catch (Exception e)
            {
                Log.Global.DevErr("RemoveConnection Failed because: " + e.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return false;
            }
            finally
            {
                ConnectionsMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// The steps run in order and stop at the first failure. A missing path, or a failed
        /// existence check, gives ERROR_INVALID_PARAM. An exception from ECWrapper.Init gives
        /// ERROR_EC_EXCEPTION, and a wrapper not in the INITIALIZED state gives
        /// ERROR_EC_NOT_INITIALIZED. IsInitialized is cleared first, so every early return leaves
        /// it false.
        /// </summary>
        public EcTypes.ErrorStatus InitEdgeClient(string initFilePath)
        {
            IsInitialized = false;

            try
            {
                if (!File.Exists(initFilePath))
                {
                    return EcTypes.ErrorStatus.ERROR_INVALID_PARAM;
                }
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).Error("Failed to verify that config file exists because: " + e.Message);
                return EcTypes.ErrorStatus.ERROR_INVALID_PARAM;
            }

            try
            {
                ECSingletons.ECWrapper.Init(initFilePath);
            }
            catch (Exception e)
            {
                Log.Zone(ECConfig.ZoneId).DevErr("Edge Client initialization failed because: " + e.Message, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return EcTypes.ErrorStatus.ERROR_EC_EXCEPTION;
            }

            if (ECSingletons.ECWrapper.GetState() != EdgeClientState.INITIALIZED)
            {
                Log.Zone(ECConfig.ZoneId).Error("Edge Client is not initialized");
                return EcTypes.ErrorStatus.ERROR_EC_NOT_INITIALIZED;
            }

            //Once the connection is initialized we can begin collecting heartbeats from other participants.
            m_collector = new EdgeClientHeartbeatCollector(30);

            //Add a connection for ourselves so we can easily pulse our data in a uniform way
            if (!AddConnection(EdgeClientTools.GetThisClientId()))
            {
                // A failure to register our own connection is only logged. Initialization still
                // sets IsInitialized and reports NO_ERROR.
                Log.Zone(ECConfig.ZoneId).DevErr("Failed to add connection for ourself: ", System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

            IsInitialized = true;
            return EcTypes.ErrorStatus.NO_ERROR;
        }

        /// <summary>
        /// Uses the first connection whose ClientId matches and returns its StartProxies result.
        /// Returns false when no connection matches.
        /// </summary>
        public bool StartProxies(string clientId)
        {
            Log.Zone(ECConfig.ZoneId).DevDbg("clientId: " + clientId, System.Reflection.MethodBase.GetCurrentMethod().Name);

            foreach (EdgeClientConnection Connection in Connections)
            {
                if (clientId == Connection.ClientId)
                {
                    return Connection.StartProxies();
                }
            }

            Log.Zone(ECConfig.ZoneId).DevErr("clientId: " + clientId + " not found", System.Reflection.MethodBase.GetCurrentMethod().Name);
            return false;
        }

        /// <summary>
        /// Same lookup as StartProxies, but hands the match to AddGroup.
        /// </summary>
        public bool CreateGroup(string clientId, string groupName)
        {
            Log.Zone(ECConfig.ZoneId).DevDbg("GroupName: " + groupName, System.Reflection.MethodBase.GetCurrentMethod().Name);

            foreach (EdgeClientConnection Connection in Connections)
            {
                if (clientId == Connection.ClientId)
                {
                    return Connection.AddGroup(groupName);
                }
            }

            Log.Zone(ECConfig.ZoneId).DevErr("clientId: " + clientId + " not found", System.Reflection.MethodBase.GetCurrentMethod().Name);
            return false;
        }

        /// <summary>
        /// Never returns null. A miss is logged and returns dummyEdgeClientConnection.
        /// </summary>
        public EdgeClientConnection GetConnection(string clientId)
        {
            Log.Zone(ECConfig.ZoneId).DevDbg("GroupName: " + clientId, System.Reflection.MethodBase.GetCurrentMethod().Name);

            foreach (EdgeClientConnection Connection in Connections)
            {
                if (clientId == Connection.ClientId)
                {
                    return Connection;
                }
            }

            Log.Zone(ECConfig.ZoneId).DevErr("clientId: " + clientId + " not found", System.Reflection.MethodBase.GetCurrentMethod().Name);
            return dummyEdgeClientConnection;
        }

        public EdgeClientGroup GetGroup(string clientId, string groupName)
        {
            Log.Zone(ECConfig.ZoneId).DevDbg("clientId: " + clientId + Environment.NewLine + "groupName: " + groupName, System.Reflection.MethodBase.GetCurrentMethod().Name);

            // An unknown clientId resolves to the placeholder connection, so the group lookup runs
            // on that object instead of failing here.
            return GetConnection(clientId).GetGroup(groupName);
        }

        public EdgeClientStream GetStream(string clientId, string groupName, string streamName)
        {
            Log.Zone(ECConfig.ZoneId).DevDbg("clientId: " + clientId + Environment.NewLine
                     + "GroupName: " + groupName + Environment.NewLine
                     + "streamName: " + streamName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The same placeholder fallback applies before the group and stream lookups.
            return GetConnection(clientId).GetGroup(groupName).GetStream(streamName);

        }

        /// <summary>
        /// Looks the stream up directly on the connection, without going through a group.
        /// </summary>
        public EdgeClientStream GetStream(string clientId, string streamName)
        {
            Log.Zone(ECConfig.ZoneId).DevDbg("clientId: " + clientId + Environment.NewLine
                     + "streamName: " + streamName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            return GetConnection(clientId).GetStream(streamName);
        }

        /// <summary>
        /// A linear scan using ordinal string equality. A null clientId matches only a connection
        /// whose ClientId is also null.
        /// </summary>
        public bool ConnectionExists(string clientId)
        {
            foreach (EdgeClientConnection Connection in Connections)
            {
                if (Connection.ClientId == clientId)
                {
                    return true;
                }
            }

            return false;
        }
 
        public List<string> GetParticipantNamesList()
        {
            // Before InitEdgeClient has created the collector, the result is an empty list rather
            // than an exception.
            if (m_collector == null)
            {
                Log.Zone(ECConfig.ZoneId).DevErr("m_collector is null!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                return new List<string>();
            }

            return m_collector.GetParticipantNamesList();
        }

        /// <summary>
        /// Gives the id of the first connection with the requested role and returns true. With no
        /// match, clientId is still filled with this client's own id but the result is false, so
        /// callers must check the result before trusting the id.
        /// </summary>
        public bool GetClientId(EcTypes.ECRole role, out string clientId)
        {

            foreach (EdgeClientConnection Connection in Connections)
            {
                if (Connection.Role == role)
                {
                    clientId = Connection.ClientId;
                    return true;
                }
            }
            clientId = EdgeClientTools.GetThisClientId();
            return false;
        }

        //Is Client Not in the list of detected clients
        private bool IsConnectionDropped(string ClientId)
        {
            List<string> detectedClientIds = new List<string>();

            // Fetched from the collector on every call, so UpdateConnectionList reads the
            // participant list once for each connection it checks.
            detectedClientIds = GetParticipantNamesList();

            //if its me we should not drop! I am here therefore we are in the same scope!
            if (EdgeClientTools.GetThisClientId() == ClientId)
                return false;

            // Any other id counts as dropped unless the collector lists it. With a null collector
            // the list is empty, so every id except our own would count as dropped.
            foreach (string DetectedId in detectedClientIds)
            {
                if (ClientId == DetectedId)
                    return false;
            }

            return true;
        }
        public void UpdateConnectionList(out List<string> pulseServices, out List<string> pulseGuis, out List<string> pcdmisInterfaces)
        {
            // All three outputs get fresh lists first, so they come back empty rather than
            // unassigned when the collector is missing.
            pulseServices = new List<string>();
            pulseGuis = new List<string>();
            pcdmisInterfaces = new List<string>();
            if (m_collector == null)
            {
                Log.Zone(ECConfig.ZoneId).DevErr("m_collector is null!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                return;
            }
            // Timed-out participants are pruned first, so both passes below see only clients that
            // are still being heard from.
            m_collector.RemoveTimedOutParticipants();

            //first pass, add new clientids
            foreach (string s in m_collector.GetParticipantNamesList())
            {
                // Example: this client is S, the collector lists A and B, and Connections holds S,
                // A and C. This pass adds B. The second pass keeps S (our own id), A and B, and
                // removes C.
                if (s != EdgeClientTools.GetThisClientId() && !ConnectionExists(s))
                {
                    Log.Zone(ECConfig.ZoneId).DevDbg("New Connection Detected!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    if (!AddConnection(s))
                    {
                        Log.Zone(ECConfig.ZoneId).DevErr("Failed to add connection: " + s, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    }
                }
            }

            // Iterates a ToList snapshot because RemoveConnection changes Connections inside the
            // loop, and changing a List while enumerating it directly throws. A kept connection
            // goes into an output list only when its role matches and ProxiesStarted is true; any
            // other connection appears in none of the lists.
            foreach (EdgeClientConnection connection in Connections.ToList())
            {
                if (IsConnectionDropped(connection.ClientId))
                {
                    RemoveConnection(connection.ClientId);
                }
                else if (connection.Role == EcTypes.ECRole.Pulse_Service && connection.ProxiesStarted)
                {
                    pulseServices.Add(connection.ClientId);
                }
                else if (connection.Role == EcTypes.ECRole.Pulse_GUI && connection.ProxiesStarted)
                {
                    pulseGuis.Add(connection.ClientId);
                }
                else if (connection.Role == EcTypes.ECRole.PCDMIS_Interface && connection.ProxiesStarted)
                {
                    pcdmisInterfaces.Add(connection.ClientId);
                }
            }
        }
    }//public class EdgeClientManager
}//namespace CS_PulseEC_Interface
