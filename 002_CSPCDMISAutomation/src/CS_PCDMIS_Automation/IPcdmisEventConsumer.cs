/*
 * Defines the callbacks through which an extension learns of part-program lifecycle changes,
 * execution dialogs, controller errors and changes to part name, serial number and run status.
 */
using PCDLRN;
namespace CS_PCDMIS_Automation
{
    /// <summary>
    /// IPcdmisEventConsumer
    /// Any PCDMIS extension should implement this interface
    /// This allows PcdmisInterfce to call events on the event consumer
    /// </summary>
    public interface IPcdmisEventConsumer
    {
        /// <summary>
        /// The four part-program callbacks share one parameter list. TerminationType is a plain
        /// int, like the termination code carried by the end-of-execution delegates in PCDLRN.
        /// </summary>
        void PartProgramOpened(string Name, string CurrentProbeName, string FullName, string OutputFileName, string PartName, string SerialNumber, int TerminationType);
        void PartProgramClosed(string Name, string CurrentProbeName, string FullName, string OutputFileName, string PartName, string SerialNumber, int TerminationType);
        void PartProgramStopped(string Name, string CurrentProbeName, string FullName, string OutputFileName, string PartName, string SerialNumber, int TerminationType);
        void PartProgramStarted(string Name, string CurrentProbeName, string FullName, string OutputFileName, string PartName, string SerialNumber, int TerminationType);
        void OpenExecutionDialog(string Name, string FullName);
        /// <summary>
        /// The error's codes may still hold the "????" and "??" placeholders when parsing failed.
        /// </summary>
        void ControllerError(ControllerErrorMessage error);
        void PartNameChanged(string partName);
        void RunStatusChanged(PcdmisTypes.RunStatus runStatus);
        void SerialNumberChanged(string serialNumber);
    }
}
