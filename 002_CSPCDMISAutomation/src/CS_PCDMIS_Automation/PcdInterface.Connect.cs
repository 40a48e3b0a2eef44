/*
 * Starts the measuring program through COM automation and wires its events to this class's static
 * handlers. ConnectToPCDAutomationAppObject fills DmisApp and appEvents on success and leaves both
 * null on failure. CheckForActivePartProgram reads DmisApp, so it can only find a part program
 * after a successful connect. It then hooks that program's events and hands it to UpdateDmisPart.
 */
using System;
using CS_Tools;
using PCDLRN;

namespace CS_PCDMIS_Automation
{
    public partial class PCDMISAutomationInterface
    {
        /// <summary>
        /// Creates the measuring program's automation object by its ProgId and subscribes the
        /// appEvent_* handlers to its application events.
        /// </summary>
        private static bool ConnectToPCDAutomationAppObject()
        {
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg();
            try
            {
                // CreateObject resolves the ProgId through COM at run time and throws if the
                // program cannot be created, which sends control to the catch below.
                DmisApp = (PCDLRN.Application)Microsoft.VisualBasic.Interaction.CreateObject("PCDLRN.Application");
                appEvents = DmisApp.ApplicationEvents;
                appEvents.OnOpenPartProgram += new IApplicationEvents_OnOpenPartProgramEventHandler(appEvent_OpenPartProgram);
                appEvents.OnClosePartProgram += new IApplicationEvents_OnClosePartProgramEventHandler(appEvent_ClosePartProgram);
                appEvents.OnStartExecution += new IApplicationEvents_OnStartExecutionEventHandler(appEvent_StartExecution);
                appEvents.OnEndExecution += new IApplicationEvents_OnEndExecutionEventHandler(appEvent_EndExecution);
                appEvents.OnOpenExecutionDialog += new IApplicationEvents_OnOpenExecutionDialogEventHandler(appEvent_OpenExecutionDialog);
                appEvents.OnPCDMessageBoxOpen += new IApplicationEvents_OnPCDMessageBoxOpenEventHandler(appEvent_MessageBoxOpen);
                appEvents.OnPCDMessageBoxClose += new IApplicationEvents_OnPCDMessageBoxCloseEventHandler(appEvent_MessageBoxClose);
                return true;
            }
            catch (Exception e)
            {
                Log.Zone(ConfigPcdmis.ZoneId).DevErr(e.Message);
                // Both fields are cleared so that CheckForActivePartProgram sees a null DmisApp
                // and returns false, rather than working with a half-made connection.
                DmisApp = null;
                appEvents = null;
                return false;
            }
        }

        /// <summary>
        /// Takes the application's active part program, if any, as DmisPart and subscribes the
        /// partEvent_* handlers to it (once per part program).
        /// </summary>
        private static bool CheckForActivePartProgram()
        {
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg();
            PCDLRN.PartProgram partProg = (DmisApp == null) ? null : DmisApp.ActivePartProgram;
            if (partProg == null)
            {
                return false;
            }
            // Each handler is removed before it is added, so a second run for the same part
            // program still leaves exactly one subscription; removing a handler that is not
            // attached does nothing.
            partProg.OnEndExecution -= new IPartProgramEvents_OnEndExecutionEventHandler(partEvent_EndExecution);
            partProg.OnEndExecution += new IPartProgramEvents_OnEndExecutionEventHandler(partEvent_EndExecution);
            partProg.OnExecuteDialogErrorMsg -= new IPartProgramEvents_OnExecuteDialogErrorMsgEventHandler(partEvent_ExecuteDialogErrorMsg);
            partProg.OnExecuteDialogErrorMsg += new IPartProgramEvents_OnExecuteDialogErrorMsgEventHandler(partEvent_ExecuteDialogErrorMsg);
            UpdateDmisPart(partProg);
            return true;
        }
    }
}
