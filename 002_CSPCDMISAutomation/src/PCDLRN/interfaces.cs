/*
 * Declares as plain interfaces the automation objects that the measuring-program connection casts
 * to and calls: the application, its event source, a part program with its events and message box,
 * the execution window, and a message box's text. ApplicationEvents and the PartProgram events are
 * what PcdInterface.Connect subscribes to.
 */
namespace PCDLRN
{
	/// <summary>
	/// Interop-style declarations of the measuring program's automation objects, with the members
	/// CS_PCDMIS_Automation uses. The events carry the delegates declared in types.cs.
	/// </summary>
	public interface Application
	{
		string Name { get; }
		string FullName { get; }
		/// <summary>
		/// Null when no part program is open; CheckForActivePartProgram returns false in that case.
		/// </summary>
		PartProgram ActivePartProgram { get; }
		ApplicationObjectEvents ApplicationEvents { get; }
	}

	public interface ApplicationObjectEvents
	{
		event IApplicationEvents_OnOpenPartProgramEventHandler OnOpenPartProgram;
		event IApplicationEvents_OnClosePartProgramEventHandler OnClosePartProgram;
		event IApplicationEvents_OnStartExecutionEventHandler OnStartExecution;
		event IApplicationEvents_OnEndExecutionEventHandler OnEndExecution;
		event IApplicationEvents_OnOpenExecutionDialogEventHandler OnOpenExecutionDialog;
		event IApplicationEvents_OnPCDMessageBoxOpenEventHandler OnPCDMessageBoxOpen;
		event IApplicationEvents_OnPCDMessageBoxCloseEventHandler OnPCDMessageBoxClose;
	}

	public interface PartProgram
	{
		string Name { get; }
		string CurrentProbeName { get; }
		string FullName { get; }
		string OutputFileName { get; }
		string PartName { get; }
		string SerialNumber { get; }
		int MessageBox(string Message, string Title, ENUM_PCDMSG_TYPES Type);
		event IPartProgramEvents_OnEndExecutionEventHandler OnEndExecution;
		event IPartProgramEvents_OnExecuteDialogErrorMsgEventHandler OnExecuteDialogErrorMsg;
	}

	public interface ExecutionWindow
	{
		Application Application { get; }
		void stop();
		void CancelExecution();
	}

	public interface PCDMessageBox
	{
		string Message { get; }
	}
}
