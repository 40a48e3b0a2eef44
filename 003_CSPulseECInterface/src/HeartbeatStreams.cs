/*
 * Looks up the heartbeat service's client_info stream by name in the wrapper's stream repository
 * on every read.
 */
namespace CS_PulseEC_Interface
{
    class HeartbeatStreams
    {
        public static Core.TypeSystem.Stream HeartBeatClientInfo
        {
            get
            {
                return ECSingletons.ECWrapper.GetStreamRepo().GetStream("HeartBeatSrv.client_info");
            }
        }
    }
}
