/*
 * Forwards PC-DMIS automation events to Edge Client streams. The constructor registers the
 * instance as an event consumer, and Initialize then brings up the Edge Client side first and
 * PC-DMIS second. Initialize fills ClientId, which every handler uses to look up its stream. Each
 * handler builds a timestamped record from the callback arguments and writes it to a per-client
 * stream; a write error is logged and goes no further. Dispose shuts down PC-DMIS and then the
 * Edge Client manager, once.
 */
using System;
using CS_Tools;
using CS_Tools.Global;
using CS_PCDMIS_Automation;

using EC_PCDMIS_Interface.Properties;
using CS_PulseEC_Interface;
using static CS_PulseEC_Interface.ECSingletons;
using System.Timers;

namespace EC_PCDMIS_Interface
{
    /// <summary>
    /// One instance owns both interfaces: it starts them through Initialize and releases them
    /// through Dispose.
    /// </summary>
    public class PcdmisEdgeClientManager : IPcdmisEventConsumer, IDisposable
    {
        #region Fields

        /// <summary>
        /// Lets Dispose(bool) run its teardown at most once, however many times Dispose is called.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Stays empty until InitializeECInterface succeeds far enough to set it. Every stream
        /// lookup in the event handlers passes this value, so an event handled before then looks up
        /// streams under the empty id.
        /// </summary>
        private string ClientId = "";
        #endregion


        public PcdmisEdgeClientManager()
        {
            Log.Global.DevDbg();
            // Registration happens here rather than in Initialize. PC-DMIS callbacks can therefore
            // reach this object before any streams exist or ClientId is set.
            CS_PCDMIS_Automation.PCDMISAutomationInterface.RegisterConsumer(this);
        }
  
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false, nothing is released and only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                Log.Global.DevDbg();
                // The PC-DMIS side is released before the Edge Client manager, which is the
                // reverse of the order Initialize uses.
                DisposePcdmisInterface();
                DisposeECInterface();
            }

            // The flag is set on both paths, so a Dispose(true) that follows a Dispose(false) does
            // no teardown.
            disposed = true;
        }

        #endregion

        /// <summary>
        /// This method is public and does not set the disposed flag. If it is called directly, a
        /// later Dispose calls ECManager.Dispose a second time.
        /// </summary>
        public void DisposeECInterface()
        {
            Log.Global.DevDbg();
            ECManager.Dispose();
        }
        public void DisposePcdmisInterface()
        {
            Log.Global.DevDbg();
            GlSingletons.PcdmisInterface.Dispose();
        }

        #region Initialize

        /// <summary>
        /// This will initialize both the PC-DMIS interface as well as the Edge Client
        /// interface and do all initial set up.
        /// </summary>
        /// <returns>
        /// True if the initialization executed successfully, false otherwise
        /// </returns>
        public bool Initialize()
        {
            Log.Global.DevDbg();

            // The Edge Client side must start first because the handlers write to its streams. If
            // it fails, PC-DMIS is never initialized. If PC-DMIS fails after the Edge Client
            // started, the Edge Client is left running and nothing here rolls it back.
            if (!InitializeECInterface())
                return false;

            if (!InitializePcdmisInterface())
                return false;

            return true;
        }
        /// <summary>
        /// This will initialize the PC-DMIS interface
        /// </summary>
        /// <returns>
        /// True if the initialization executed successfully, false otherwise
        /// </returns>
        private bool InitializePcdmisInterface()
        {
            Log.Global.DevDbg();

            // The result of the singleton's own Initialize decides the outcome; a false result is
            // logged and passed up.
            if (!GlSingletons.PcdmisInterface.Initialize())
            {
                Log.Global.DevErr("Failed to initialize the PC-DMIS interface");
                return false;
            }
            return true;
        }

        private bool InitializeECInterface()
        {
            Log.Global.DevDbg();

            String outputMessage = "";
            
            // A failure here is only logged and startup continues. The same outputMessage
            // variable, holding whatever this call wrote, is then passed into InitEdgeClient.
            if( !EdgeClientTools.GenerateIniFileIfNotExist( EcTypes.ECRole.PCDMIS_Interface,
                                                            Consts.ConfigAppPcdmis.ConfigDirectory,
                                                            Consts.ConfigAppPcdmis.LogDirectory,
                                                            out outputMessage
                                                                    )
                            )
                Log.Global.DevErr("Failed to generate ini file: " + outputMessage);


            // Initialize the Edge Client Interface
            EcTypes.ErrorStatus status = ECManager.InitEdgeClient(outputMessage);
            // Any status other than NO_ERROR stops startup before ClientId is read, so ClientId
            // keeps its empty value.
            if (status != EcTypes.ErrorStatus.NO_ERROR)
            {
                Log.Global.DevErr("Failed to intialize Edge Client Interface because: " + status);
                return false;
            }

            // Get the ClientID of this instance
            ClientId = EdgeClientTools.GetThisClientId();
           
            // Create all the Incoming and Outgoing Streams that this application requires
            if (!PcdmisStreams.CreateStreams(ClientId))
            {
                // The streams are created under ClientId before any proxy starts. On failure the
                // Edge Client stays initialized but has no streams.
                Log.Global.Error("Failed to create Edge Client Streams!");
                return false;
            }

            // Create all the Proxies that pertain to this instance
            if (!ECManager.StartProxies(ClientId))
            {
                // A proxy failure returns false after the streams for this ClientId have already
                // been created.
                Log.Global.Error("Failed to start Edge Client Proxy!");
                return false;
            }

            Log.Global.Console("InitializeECInterface Completed!");
            return true;
        }

        #endregion


        #region IPcdmisEventConsumer
        #region Events
            /// <summary>
            /// Every handler here follows one pattern: stamp a record with local DateTime.Now, fill
            /// it, write it, and log a non-NO_ERROR status. Here Param0 to Param3 carry PartName,
            /// SerialNumber, CurrentProbeName and FullName. Name goes only to the debug log, and
            /// OutputFileName and TerminationType are not sent.
            /// </summary>
            public void PartProgramOpened(string Name, string CurrentProbeName, string FullName, string OutputFileName, string PartName, string SerialNumber, Int32 TerminationType)
            {
                Log.Global.DevDbg("Name: " + Name);

                EdgeClientTypeCollection.PulseEvent tempData = new EdgeClientTypeCollection.PulseEvent();
                tempData.Timestamp = EdgeClientTools.GetEcTimeStamp(DateTime.Now);
                tempData.EventID = (int)EcTypes.Event_ID.PartProgramOpened;
                tempData.EventDescription = "PC-DMIS Part Program Opened";
                tempData.Param0 = PartName;
                tempData.Param1 = SerialNumber;
                tempData.Param2 = CurrentProbeName;
                tempData.Param3 = FullName;
                // A failed write is logged but not thrown, so the PC-DMIS callback always returns
                // normally.
                EcTypes.ErrorStatus status = PcdmisStreams.PulseEvent(ClientId).Write(tempData);

                if (status != EcTypes.ErrorStatus.NO_ERROR)
                {
                    Log.Global.Error("Edge Client Send Error: " + status.ToString());
                }
            }

            /// <summary>
            /// The layout matches PartProgramOpened and differs only in EventID and description.
            /// The four program handlers should keep the same Param slots so that readers can
            /// decode them in one way.
            /// </summary>
            public void PartProgramClosed(string Name, string CurrentProbeName, string FullName, string OutputFileName, string PartName, string SerialNumber, int TerminationType)
            {
                Log.Global.DevDbg("Name: " + Name);

                EdgeClientTypeCollection.PulseEvent tempData = new EdgeClientTypeCollection.PulseEvent();
                tempData.Timestamp = EdgeClientTools.GetEcTimeStamp(DateTime.Now);
                tempData.EventID = (int)EcTypes.Event_ID.PartProgramClosed;
                tempData.EventDescription = "PC-DMIS Part Program Closed";
                tempData.Param0 = PartName;
                tempData.Param1 = SerialNumber;
                tempData.Param2 = CurrentProbeName;
                tempData.Param3 = FullName;
                EcTypes.ErrorStatus status = PcdmisStreams.PulseEvent(ClientId).Write(tempData);

                if (status != EcTypes.ErrorStatus.NO_ERROR)
                {
                    Log.Global.Error("Edge Client Send Error: " + status.ToString());
                }
            }

            /// <summary>
            /// Same Param layout as the other part program events, tagged PartProgramStopped.
            /// </summary>
            public void PartProgramStopped(string Name, string CurrentProbeName, string FullName, string OutputFileName, string PartName, string SerialNumber, int TerminationType)
            {
                Log.Global.DevDbg("Name: " + Name);

                EdgeClientTypeCollection.PulseEvent tempData = new EdgeClientTypeCollection.PulseEvent();
                tempData.Timestamp = EdgeClientTools.GetEcTimeStamp(DateTime.Now);
                tempData.EventID = (int)EcTypes.Event_ID.PartProgramStopped;
                tempData.EventDescription = "PC-DMIS Part Program Stopped";
                tempData.Param0 = PartName;
                tempData.Param1 = SerialNumber;
                tempData.Param2 = CurrentProbeName;
                tempData.Param3 = FullName;
                EcTypes.ErrorStatus status = PcdmisStreams.PulseEvent(ClientId).Write(tempData);

                if (status != EcTypes.ErrorStatus.NO_ERROR)
                {
                    Log.Global.Error("Edge Client Send Error: " + status.ToString());
                }
            }

            /// <summary>
            /// Same Param layout as the other part program events, tagged PartProgramStarted.
            /// </summary>
            public void PartProgramStarted(string Name, string CurrentProbeName, string FullName, string OutputFileName, string PartName, string SerialNumber, int TerminationType)
            {
                Log.Global.DevDbg("Name: " + Name);

                EdgeClientTypeCollection.PulseEvent tempData = new EdgeClientTypeCollection.PulseEvent();
                tempData.Timestamp = EdgeClientTools.GetEcTimeStamp(DateTime.Now);
                tempData.EventID = (int)EcTypes.Event_ID.PartProgramStarted;
                tempData.EventDescription = "PC-DMIS Part Program Started";
                tempData.Param0 = PartName;
                tempData.Param1 = SerialNumber;
                tempData.Param2 = CurrentProbeName;
                tempData.Param3 = FullName;
                EcTypes.ErrorStatus status = PcdmisStreams.PulseEvent(ClientId).Write(tempData);

                if (status != EcTypes.ErrorStatus.NO_ERROR)
                {
                    Log.Global.Error("Edge Client Send Error: " + status.ToString());
                }
            }

            /// <summary>
            /// The interface requires this member, but the handler sends nothing to the Edge
            /// Client.
            /// </summary>
            public void OpenExecutionDialog(string Name, string FullName)
            {
            }

            /// <summary>
            /// Uses the same PulseEvent stream as the program events, but fills the Param slots
            /// differently: the message and its two codes, with Param3 set to an empty string.
            /// Readers must tell the two layouts apart by EventID.
            /// </summary>
            public void ControllerError(ControllerErrorMessage error)
            {
                Log.Global.DevDbg("FullMessage: " + error.FullMessage);

                EdgeClientTypeCollection.PulseEvent tempData = new EdgeClientTypeCollection.PulseEvent();
                tempData.Timestamp = EdgeClientTools.GetEcTimeStamp(DateTime.Now);
                tempData.EventID = (int)EcTypes.Event_ID.PCDMISControllerError;
                tempData.EventDescription = "Controller Error Detected";
                tempData.Param0 = error.FullMessage;
                tempData.Param1 = error.ErrorLayerCode;
                tempData.Param2 = error.SpecificErrorCode;
                tempData.Param3 = "";
                EcTypes.ErrorStatus status = PcdmisStreams.PulseEvent(ClientId).Write(tempData);

                if (status != EcTypes.ErrorStatus.NO_ERROR)
                {
                    Log.Global.Error("Edge Client Send Error: " + status.ToString());
                }
            }


            /// <summary>
            /// Part name changes go to a dedicated string stream, not to a PulseEvent.
            /// </summary>
            public void PartNameChanged(string partName)
            {
                EdgeClientTypeCollection.GenericString tempData = new EdgeClientTypeCollection.GenericString();
                tempData.Timestamp = EdgeClientTools.GetEcTimeStamp(DateTime.Now);
                tempData.Value = partName;
                EcTypes.ErrorStatus status = PcdmisStreams.PartName(ClientId).Write(tempData);

                if (status != EcTypes.ErrorStatus.NO_ERROR)
                {
                    Log.Global.Error("Edge Client Send Error: " + status.ToString());
                }
            }

            public void RunStatusChanged(PcdmisTypes.RunStatus runStatus)
            {
                EdgeClientTypeCollection.GenericInt32 tempData = new EdgeClientTypeCollection.GenericInt32();
                tempData.Timestamp = EdgeClientTools.GetEcTimeStamp(DateTime.Now);
                // The enum is cast to int, so the stream carries the enum's numeric value.
                // Renumbering RunStatus changes what readers receive.
                tempData.Value = (int)runStatus;
                EcTypes.ErrorStatus status = PcdmisStreams.RunStatus(ClientId).Write(tempData);

                if (status != EcTypes.ErrorStatus.NO_ERROR)
                {
                    Log.Global.Error("Edge Client Send Error: " + status.ToString());
                }
            }

            /// <summary>
            /// Mirrors PartNameChanged, writing to the SerialNumber stream for this ClientId.
            /// </summary>
            public void SerialNumberChanged(string serialNumber)
            {
                EdgeClientTypeCollection.GenericString tempData = new EdgeClientTypeCollection.GenericString();
                tempData.Timestamp = EdgeClientTools.GetEcTimeStamp(DateTime.Now);
                tempData.Value = serialNumber;
                EcTypes.ErrorStatus status = PcdmisStreams.SerialNumber(ClientId).Write(tempData);

                if (status != EcTypes.ErrorStatus.NO_ERROR)
                {
                    Log.Global.Error("Edge Client Send Error: " + status.ToString());
                }
            }


        #endregion



        #endregion

    }
}
