using CS_Tools;

namespace EC_PCDMIS_Interface
{
    public static class Consts
    {
        /// <summary>Config (edge-client ini) and log folders of this program; both default to the current directory.</summary>
        public static ConfigApplication ConfigAppPcdmis = new ConfigApplication();
    }
}
