using CS_PCDMIS_Automation;

namespace CS_Tools.Global
{
    /// <summary>Shared instances of this program.</summary>
    public static class GlSingletons
    {
        public static PCDMISAutomationInterface PcdmisInterface = new PCDMISAutomationInterface();
    }
}
