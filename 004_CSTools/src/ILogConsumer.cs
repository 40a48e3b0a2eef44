/*
 * A contract for types that expose a settable Log handler and accept log text through one method
 * per message kind, plus a parameterless clear call.
 */
namespace CS_Tools
{
    public interface ILogConsumer
    {
        Log LogHandler { get; set; }

        void LogOnWarningMessage(string message);

        void LogOnSuccessMessage(string message);

        void LogOnLastConsoleMessage(string message);

        void LogOnErrorMessage(string message);

        void LogOnDebugMessage(string message);

        void LogOnConsoleMessage(string message);

        void LogOnClearMessages();

        void LogOnAppendConsoleMessage(string message);
    }
}
