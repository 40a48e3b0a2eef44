/*
 * Declares what a log consumer must provide: a settable Log handler, one callback per message kind
 * taking the message text, and a callback for clearing messages.
 */
using System.Runtime.CompilerServices;

namespace CS_Tools
{
    #region Log Consumer Interface
    public interface ILogConsumer
    {
        Log LogHandler { get; set; }

        void LogOnWarningMessage(string message);
        void LogOnSuccessMessage(string message);

        void LogOnLastConsoleMessage(string message);
        void LogOnErrorMessage(string message);
        void LogOnDebugMessage(string message);
        void LogOnConsoleMessage(string message);
        /// <summary>
        /// The only callback that takes no message text.
        /// </summary>
        void LogOnClearMessages();
        void LogOnAppendConsoleMessage(string message);
    }
    #endregion
}
