/*
 * Lazily creates and hands out one shared instance each of the edge client wrapper,
 * EdgeClientManager and ECInterface, each built on its first property read and reused afterwards.
 * Connection and tool code reach the client's stream repository through ECWrapper, and the
 * Pulse_Service role registers devices through m_ec_interface.
 */
namespace CS_PulseEC_Interface
{
    public static class ECSingletons
    {
        /// <summary>
        /// The first read constructs the client, so any work its constructor does happens at the
        /// first use rather than at startup.
        /// </summary>
        public static Core.EdgeClient ECWrapper
        {
            get
            {
                if (m_EcWrapper == null)
                {
                    m_EcWrapper = new Core.EdgeClient();
                }

                return m_EcWrapper;
            }
        }

        public static EdgeClientManager ECManager
        {
            get
            {
                if (_edgeClientInterface == null)
                {
                    _edgeClientInterface = new EdgeClientManager();
                }

                return _edgeClientInterface;
            }
        }

        public static PulseECInterface.ECInterface m_ec_interface
        {
            get
            {
                if (_m_ec_interfaceCInterface == null)
                {
                    _m_ec_interfaceCInterface = new PulseECInterface.ECInterface();
                }

                return _m_ec_interfaceCInterface;
            }
        }

        /// <summary>
        /// These fields stay null until the matching property is first read, and only the
        /// properties assign them.
        /// </summary>
        private static Core.EdgeClient m_EcWrapper = null;
        private static EdgeClientManager _edgeClientInterface = null;
        private static PulseECInterface.ECInterface _m_ec_interfaceCInterface = null;
    }
}
