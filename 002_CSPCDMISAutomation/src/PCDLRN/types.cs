/*
 * Declares, for local use, the delegate signatures and message-box type values of the measuring
 * program's COM events. Application-level handlers receive the affected PartProgram,
 * ExecutionWindow or PCDMessageBox as an interface. Part-program-level handlers get only a
 * termination code or an error text.
 */
using System.Runtime.InteropServices;

namespace PCDLRN
{
	/// <summary>
	/// Local declarations of the measuring program's interop types (type library
	/// 561FD8CB-81B3-4589-97B6-7C4669FCB4FD). They carry no TypeIdentifier: the compiler hides such
	/// types from other assemblies, and the automation object (stubs/PCDLRN) implements them there.
	/// </summary>
	[ComVisible(false)]
	public delegate void IApplicationEvents_OnOpenExecutionDialogEventHandler([MarshalAs(UnmanagedType.Interface)] ExecutionWindow ExecutionWindow);

	/// <summary>
	/// ComVisible(false) on each type keeps it out of what this assembly exposes to COM.
	/// </summary>
	[ComVisible(false)]
	public delegate void IApplicationEvents_OnOpenPartProgramEventHandler([MarshalAs(UnmanagedType.Interface)] PartProgram PartProg);

	[ComVisible(false)]
	public delegate void IApplicationEvents_OnClosePartProgramEventHandler([MarshalAs(UnmanagedType.Interface)] PartProgram PartProg);

	[ComVisible(false)]
	public delegate void IApplicationEvents_OnEndExecutionEventHandler([MarshalAs(UnmanagedType.Interface)] PartProgram PartProg, [In] int TerminationType);

	[ComVisible(false)]
	public delegate void IApplicationEvents_OnStartExecutionEventHandler([MarshalAs(UnmanagedType.Interface)] PartProgram PartProg);

	[ComVisible(false)]
	public delegate void IApplicationEvents_OnPCDMessageBoxCloseEventHandler([MarshalAs(UnmanagedType.Interface)] PCDMessageBox PCDMessageBox, [In] int PushedBtnID);

	[ComVisible(false)]
	public delegate void IApplicationEvents_OnPCDMessageBoxOpenEventHandler([MarshalAs(UnmanagedType.Interface)] PCDMessageBox PCDMessageBox);

	[ComVisible(false)]
	public delegate void IPartProgramEvents_OnEndExecutionEventHandler([In] int TerminationType);

	/// <summary>
	/// The error text arrives as a BSTR and is marshalled to a .NET string.
	/// </summary>
	[ComVisible(false)]
	public delegate void IPartProgramEvents_OnExecuteDialogErrorMsgEventHandler([MarshalAs(UnmanagedType.BStr)] [In] string ErrorMsg);

	[ComVisible(false)]
	public enum ENUM_PCDMSG_TYPES
	{
		/// <summary>
		/// Values 0 to 5 pick the buttons, 16 to 64 the icon and 256 or 512 the default button, as
		/// in Win32 MessageBox flags, so they combine by OR: MSGTYP_YESNO | MSGTYP_ICONQUESTION
		/// gives 4 + 32 = 36.
		/// </summary>
		MSGTYP_OK = 0,
		MSGTYP_OKCANCEL = 1,
		MSGTYP_ABORTRETRYIGNORE = 2,
		MSGTYP_YESNOCANCEL = 3,
		MSGTYP_YESNO = 4,
		MSGTYP_RETRY_CANCEL = 5,
		MSGTYP_ICONHAND = 16,
		MSGTYP_ICONQUESTION = 32,
		MSGTYP_ICONEXCLAMATION = 48,
		MSGTYP_ICONASTERISK = 64,
		MSGTYP_DEFBUTTON2 = 256,
		MSGTYP_DEFBUTTON3 = 512
	}
}
