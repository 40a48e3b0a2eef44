/*
 * Watches for a running PC-DMIS process, connects to its automation objects once exactly one
 * instance has stayed up for ten seconds, and passes its part-program, execution and message-box
 * events on to consumers through static delegates. A polling loop started by Initialize counts
 * PCDLRN processes every half second and drives a three-state machine. Each time the loop's
 * RUNNING verdict flips, PcdlrnIsRunning either connects through PCDStarted or drops every
 * automation reference through PCDClosedCleanup. The appEvent_ and partEvent_ handlers update
 * shared static state: part program, execution window, run status, part name, serial number and
 * e-stop flag. All of this state is static, so every instance shares one connection and one stop
 * flag.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.ComponentModel;

using CS_Tools;
using PCDLRN;

namespace CS_PCDMIS_Automation
{
    /// <summary>
    /// Holds the zone id passed to every Log.Zone call in this class; it stays -1 until a caller
    /// sets it.
    /// </summary>
    public static class ConfigPcdmis
    {
        private static int _ZoneId = -1;
        public static int ZoneId
        {
            get
            {
                return _ZoneId;
            }
            set
            {
                _ZoneId = value;
            }
        }
    }

    public class PcdmisTypes
    {
        /// <summary>
        /// Coarse state reported through RunStatus. The polling loop sets NOT_RUNNING or IDLE, the
        /// execution handlers set RUNNING or IDLE, and the e-stop setter can force IDLE.
        /// </summary>
        public enum RunStatus
        {
            PCD_STAT_NOT_RUNNING = 0x0,
            PCD_STAT_IDLE = 0x1,
            PCD_STAT_RUNNING = 0x2,
            PCD_STAT_ERROR = 0x3
        };
    }

    public partial class PCDMISAutomationInterface : IDisposable
    {
        #region pcdmis related private members
        /// <summary>
        /// Current part program, or null when none is open; DisplayPCDMessageBox does nothing while
        /// this is null.
        /// </summary>
        private static PCDLRN.PartProgram DmisPart = null;
        /// <summary>
        /// Application automation object; PCDClosedCleanup releases it and sets it to null.
        /// </summary>
        private static PCDLRN.Application DmisApp;
        /// <summary>
        /// Captured when an execution dialog opens so that StopPartProgramExecution and
        /// CancelPartProgramExecution have a target; PCDClosedCleanup clears it.
        /// </summary>
        private static PCDLRN.ExecutionWindow DmisExeWin = null;
        private static PCDLRN.ApplicationObjectEvents appEvents;
        #endregion

        #region members
        /// <summary>
        /// Holds the most recent polling thread started by Initialize.
        /// </summary>
        private static Thread CheckPCDRunning = null;
        /// <summary>
        /// Last value given to PcdlrnIsRunning, so connect or cleanup runs only when that value
        /// changes.
        /// </summary>
        private static bool _PCDLRN_IsRunning = false;
        /// <summary>
        /// Read by the polling loop before each pass; setting it to true ends the loop after its
        /// current pass.
        /// </summary>
        private static bool killThread = false;
        /// <summary>
        /// States of the polling loop: no usable instance, one instance seen but not yet stable,
        /// and stable and connected.
        /// </summary>
        private enum PcdRunningStatus
        {
            CONNECTION_CLOSED,
            WAITING_FOR_RUN,
            RUNNING
        }
        #endregion

        #region delegates
        /// <summary>
        /// TerminationType carries a real value only for PartProgramStopped; the other part-program
        /// notifications pass 0.
        /// </summary>
        public delegate void PartProgramDelegate(string Name, string CurrentProbeName, string FullName, string OutputFileName, string PartName, string SerialNumber, int TerminationType);
        public delegate void ExecutioWindowDelegate(string Name, string FullName);
        public delegate void ControllerErrorDelegate(ControllerErrorMessage error);
        public delegate void PartNameChangedDelegate(string partName);
        public delegate void RunStatusChangedDelegate(PcdmisTypes.RunStatus runStatus);
        public delegate void SerialNumberChangedDelegate(string serialNumber);
        #endregion

        #region events
        /// <summary>
        /// These are public static delegate fields, normally filled by RegisterConsumer; each
        /// handler runs synchronously on whichever thread raises it, which is the polling thread
        /// for run-status and name changes made during connect or cleanup.
        /// </summary>
        public static PartProgramDelegate PartProgramOpened;
        public static PartProgramDelegate PartProgramClosed;
        public static PartProgramDelegate PartProgramStopped;
        public static PartProgramDelegate PartProgramStarted;
        public static ExecutioWindowDelegate OpenExecutionDialog;
        public static ControllerErrorDelegate ControllerError;
        public static PartNameChangedDelegate PartNameChanged;
        public static RunStatusChangedDelegate RunStatusChanged;
        public static SerialNumberChangedDelegate SerialNumberChanged;

        #region PCDMIS Event notification handles

        /// <summary>
        /// Reads every property from the part program at the moment of notification, so consumers
        /// get its current name, probe, output file, part name and serial number.
        /// </summary>
        private static void NotifyPartProgramOpened(PCDLRN.PartProgram PartProg)
        {
            if(PartProgramOpened != null)
            {
                PartProgramOpened((string)(PartProg.Name), 
                              (string)(PartProg.CurrentProbeName),
                              (string)(PartProg.FullName),
                              (string)(PartProg.OutputFileName),
                              (string)(PartProg.PartName),
                              (string)(PartProg.SerialNumber), 0);
            }
        }
        private static void NotifyPartProgramClosed(PCDLRN.PartProgram PartProg)
        {
            if (PartProgramClosed != null)
            {
                PartProgramClosed((string)(PartProg.Name),
                              (string)(PartProg.CurrentProbeName),
                              (string)(PartProg.FullName),
                              (string)(PartProg.OutputFileName),
                              (string)(PartProg.PartName),
                              (string)(PartProg.SerialNumber), 0);
            }
        }
        private static void NotifyPartProgramStopped(PCDLRN.PartProgram PartProg, int TerminationType)
        {
            if (PartProgramStopped != null)
            {
                PartProgramStopped((string)(PartProg.Name),
                              (string)(PartProg.CurrentProbeName),
                              (string)(PartProg.FullName),
                              (string)(PartProg.OutputFileName),
                              (string)(PartProg.PartName),
                              (string)(PartProg.SerialNumber),
                              TerminationType);
            }
        }
        private static void NotifyPartProgramStarted(PCDLRN.PartProgram PartProg)
        {
            if (PartProgramStarted != null)
            {
                PartProgramStarted((string)(PartProg.Name),
                              (string)(PartProg.CurrentProbeName),
                              (string)(PartProg.FullName),
                              (string)(PartProg.OutputFileName),
                              (string)(PartProg.PartName),
                              (string)(PartProg.SerialNumber), 0);
            }
        }
        /// <summary>
        /// Passes the owning application's name and full name, not the execution window itself.
        /// </summary>
        private static void NotifyOpenExecutionDialog(PCDLRN.ExecutionWindow ExecWindow)
        {
            if (OpenExecutionDialog != null)
            {
                OpenExecutionDialog((string)(ExecWindow.Application.Name), 
                                    (string)(ExecWindow.Application.FullName));
            }
        }
        private static void NotifyPCDMISControllerError(ControllerErrorMessage error)
        {
            if(ControllerError != null)
            {
                ControllerError(error);
            }
        }
        private static void NotifyPartNameChanged(string partName)
        {
            if(PartNameChanged != null)
            {
                PartNameChanged(partName);
            }
        }
        private static void NotifyRunStatusChanged(PcdmisTypes.RunStatus runStatus)
        {
            if(RunStatusChanged != null)
            {
                RunStatusChanged(runStatus);
            }
        }
        private static void NotifySerialNumberChanged(string serialNumber)
        {
            if(SerialNumberChanged != null)
            {
                SerialNumberChanged(serialNumber);
            }
        }
        #endregion
        #endregion

        #region update statuses

        /// <summary>
        /// Runs on every poll but acts only on a change. A switch to true sets IDLE and then
        /// connects; a switch to false sets NOT_RUNNING and then cleans up. Listeners therefore
        /// hear the status before the connect or cleanup work starts.
        /// </summary>
        private static void PcdlrnIsRunning(bool running)
        {
            if(running != _PCDLRN_IsRunning)
            {
                if(running)
                {
                    RunStatus = PcdmisTypes.RunStatus.PCD_STAT_IDLE;
                    PCDStarted();
                }
                else 
                {
                    RunStatus = PcdmisTypes.RunStatus.PCD_STAT_NOT_RUNNING;
                    // RunStatus is already NOT_RUNNING here, so the status change inside the
                    // cleanup raises no second notification.
                    PCDClosedCleanup();
                }
            }
            _PCDLRN_IsRunning = running;
        }

        private static PcdmisTypes.RunStatus _RunStatus = PcdmisTypes.RunStatus.PCD_STAT_NOT_RUNNING;
        public static PcdmisTypes.RunStatus RunStatus
        {
            get
            {
                return _RunStatus;
            }
            // Notifies before storing, so a handler that reads RunStatus during the callback still
            // sees the old value; assigning the same value raises nothing.
            private set
            {
                if(_RunStatus != value) NotifyRunStatusChanged(value);
                _RunStatus = value;
            }
        }

        private static string _PartName = "";
        public static string PartName
        {
            get
            {
                return _PartName;
            }
            // Same pattern as RunStatus: notify only on a change, before the new value is stored.
            private set
            {
                if(_PartName != value) NotifyPartNameChanged(value);
                _PartName = value;
            }
        }
        private static string _SerialNumber = "";
        public static string SerialNumber
        {
            get
            {
                return _SerialNumber;
            }
            private set
            {
                if (_SerialNumber != value) NotifySerialNumberChanged(value);
                _SerialNumber = value;
            }
        }

        private static bool _EStopFlag = false;
        public static bool EStopFlag
        {
            get
            {
                return _EStopFlag;
            }
            // Tests the previous flag, not the new value. If the flag was true, any assignment
            // sets RunStatus to IDLE; for example, true then false gives IDLE and false. If the
            // flag was false, assigning true only stores it.
            private set
            {
                if(_EStopFlag == true)
                {
                    RunStatus = PcdmisTypes.RunStatus.PCD_STAT_IDLE;
                }
                _EStopFlag = value;
            }
        }
        #endregion

        #region Initialize and destructor
        public PCDMISAutomationInterface()
        {
           
        }

        /// <summary>
        /// Runs the full cleanup and skips finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;
        /// <summary>
        /// Because the thread flag and connection are static, disposing any instance stops the
        /// shared polling and clears the shared connection for all of them. A second call returns
        /// at once, and with disposing false the call only marks the instance as disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(disposed) return;
            if(disposing)
            {
                Log.Zone(ConfigPcdmis.ZoneId).DevDbg();
                // This only raises the stop flag and does not wait, so the loop may finish one
                // more pass after cleanup has run.
                StopThread();
                PCDClosedCleanup();
            }
            disposed = true;
        }
        /// <summary>
        /// Starts a new polling thread on every call and returns true unconditionally; connection
        /// happens later and asynchronously, once the loop judges PC-DMIS stable.
        /// </summary>
        public bool Initialize()
        {
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg();
            // The stop flag is cleared before the loop starts, so a StopThread made meanwhile holds.
            killThread = false;
            CheckPCDRunning = new Thread(PcdlrnIsRunningThread);
            CheckPCDRunning.Start();
            return true;
        }

        #endregion

        /// <summary>
        /// Shows the box through the current part program, so nothing appears while no part program
        /// is open.
        /// </summary>
        public static void DisplayPCDMessageBox(string msgStr, string title, ENUM_PCDMSG_TYPES type)
        {
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg();
            if (DmisPart != null)
            {
                DmisPart.MessageBox(msgStr, title, type);
            }
        }

        /// <summary>
        /// Does nothing until an execution dialog has been captured, and again after cleanup.
        /// </summary>
        public static void StopPartProgramExecution()
        {
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg();
            if (DmisExeWin != null) DmisExeWin.stop();
        }

        /// <summary>
        /// Same guard as StopPartProgramExecution, but asks the window to cancel rather than stop.
        /// </summary>
        public static void CancelPartProgramExecution()
        {
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg();
            if (DmisExeWin != null) DmisExeWin.CancelExecution();
        }

        #region local methods

        /// <summary>
        /// Copies part name and serial number into the notifying properties before storing the
        /// program. Null blanks both; change events fire only for values that really differ.
        /// </summary>
        private static void UpdateDmisPart(PCDLRN.PartProgram partProg)
        {
            if (partProg == null)
            {
                PartName = "";
                SerialNumber = "";
            }
            else
            {
                PartName = partProg.PartName;
                SerialNumber = partProg.SerialNumber;
            }
            DmisPart = partProg;
        }

        /// <summary>
        /// Resets the status, releases the application object, clears the three references and
        /// blanks name and serial. On the Dispose path, setting NOT_RUNNING here is what notifies
        /// listeners.
        /// </summary>
        private static void PCDClosedCleanup()
        {
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg();
            RunStatus = PcdmisTypes.RunStatus.PCD_STAT_NOT_RUNNING;
            // Marshal.ReleaseComObject rejects objects that are not COM wrappers, so the check
            // comes before the release.
            if (DmisApp != null && System.Runtime.InteropServices.Marshal.IsComObject(DmisApp))
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(DmisApp);
            }
            DmisApp = null;
            DmisPart = null;
            DmisExeWin = null;
            // Runs after the references are cleared and raises PartNameChanged and
            // SerialNumberChanged with empty strings if they held values.
            UpdateDmisPart(null);
        }

        #endregion

        #region Pcmdis communicators
        /// <summary>
        /// Called once when the polling loop first reports RUNNING. It connects to the application
        /// object, pauses, and then checks for an open part program, logging each outcome.
        /// </summary>
        private static bool PCDStarted()
        {
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg();

            bool status = false;
            if (ConnectToPCDAutomationAppObject())
            {
                Log.Zone(ConfigPcdmis.ZoneId).DevDbg("Connected to PCD automation App object SUCCESSFUL");
                // Gives the freshly connected application half a second before the part-program
                // check.
                Thread.Sleep(500);
                if (CheckForActivePartProgram())
                {
                    Log.Zone(ConfigPcdmis.ZoneId).DevDbg("Part Program Loaded");
                }
                else
                {
                    Log.Zone(ConfigPcdmis.ZoneId).DevDbg("No part program loaded");
                }
            }
            else
            {
                Log.Zone(ConfigPcdmis.ZoneId).DevErr("Could not connect to PCD automation object");
            }
            return status;
        }


        /// <summary>
        /// Records the opened program and refreshes name and serial first, so consumers receive
        /// PartNameChanged and SerialNumberChanged before PartProgramOpened. A null program is
        /// logged and nothing is forwarded.
        /// </summary>
        private static void appEvent_OpenPartProgram(PCDLRN.PartProgram PartProg)
        {
            DmisPart = PartProg;
            UpdateDmisPart(DmisPart);
            if (DmisPart == null)
            {
                Log.Zone(ConfigPcdmis.ZoneId).DevErr("DmisPart is null");
                return;
            }
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg("AppEvent Open PartProgram=" + PartProg.Name);

            if (CheckForActivePartProgram())
            {
                Log.Zone(ConfigPcdmis.ZoneId).DevDbg("Connected to PCD PartProg automation object");
            }
            else
            {
                Log.Zone(ConfigPcdmis.ZoneId).DevErr("Failed to Connect to PCD PartProg automation object");
            }
            // Forwarded even when the connection check above fails; that failure is only logged.
            NotifyPartProgramOpened(DmisPart);
            return;
        }

        /// <summary>
        /// A null program is ignored apart from a log line.
        /// </summary>
        private static void appEvent_ClosePartProgram(PCDLRN.PartProgram PartProg)
        {
            if (PartProg == null)
            {
                Log.Zone(ConfigPcdmis.ZoneId).DevErr("PartProg is null");
                return;
            }
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg("Closed PartProgram=" + PartProg.Name);

            DmisPart = null;
            // The closed program is still passed to consumers here; name and serial are blanked
            // only afterwards, so their change events follow PartProgramClosed.
            NotifyPartProgramClosed(PartProg);
            UpdateDmisPart(DmisPart);
        }

        /// <summary>
        /// Sets IDLE before forwarding, so RunStatusChanged reaches consumers ahead of
        /// PartProgramStopped with the termination type.
        /// </summary>
        private static void appEvent_EndExecution(PCDLRN.PartProgram PartProg, int TerminationType)
        {
            if (PartProg == null)
            {
                Log.Zone(ConfigPcdmis.ZoneId).DevErr("PartProg == null");
                return;
            }
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg("AppAppEvent End PartProgram Execution " + PartProg.Name);
            RunStatus = PcdmisTypes.RunStatus.PCD_STAT_IDLE;
            NotifyPartProgramStopped(PartProg, TerminationType);
        }

        /// <summary>
        /// Sets RUNNING and then forwards PartProgramStarted, so the status change arrives first.
        /// </summary>
        private static void appEvent_StartExecution(PCDLRN.PartProgram PartProg)
        {
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg("AppEvent Start Execution " + PartProg.Name);
            RunStatus = PcdmisTypes.RunStatus.PCD_STAT_RUNNING;
            NotifyPartProgramStarted(PartProg);
        }

        /// <summary>
        /// Keeps the execution window so that later stop or cancel calls can reach it, then tells
        /// consumers the application's names.
        /// </summary>
        private static void appEvent_OpenExecutionDialog(PCDLRN.ExecutionWindow ExecWindow)
        {
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg("AppEvent Open Execution Dialog " + ExecWindow.Application.Name);
            DmisExeWin = ExecWindow;
            NotifyOpenExecutionDialog(ExecWindow);
        }

        /// <summary>
        /// Shows a fixed sample controller-error text as a PC-DMIS message box from a
        /// BackgroundWorker thread. It has no effect unless a part program is open.
        /// </summary>
        public static void test_SimulateMachineError()
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.DoWork += (o, args) =>
            {
                string testError = "ERROR CE ,S%1 ,TR_FG013,0x14000040 E-Stop Push Button Pressed";
                DisplayPCDMessageBox(testError, "TEST MESSAGE", PCDLRN.ENUM_PCDMSG_TYPES.MSGTYP_ICONEXCLAMATION);
                return;
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Only message text that ControllerErrorMessage.TryParse accepts goes further; other boxes
        /// are only logged.
        /// </summary>
        private static void appEvent_MessageBoxOpen(PCDLRN.PCDMessageBox PCDMessageBox)
        {
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg("Message Box Open: Message=" + PCDMessageBox.Message);
            ControllerErrorMessage parsedMsg;
            if(ControllerErrorMessage.TryParse(PCDMessageBox.Message, out parsedMsg))
            {
                // The e-stop flag is updated first, which can set RunStatus to IDLE, and only then
                // do consumers receive the error.
                EStopFlag = parsedMsg.EStopFlag;
                NotifyPCDMISControllerError(parsedMsg);
            }
        }

        /// <summary>
        /// Only logs the text of the closed box.
        /// </summary>
        private static void appEvent_MessageBoxClose(PCDLRN.PCDMessageBox PCDMessageBox, int PushedBtnID)
        {
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg("Message Box Close: Message=" + PCDMessageBox.Message);
        }

        #endregion

        #region ExecuteWindow related events

        /// <summary>
        /// Returns the status to IDLE on end of execution, with no part-program notification,
        /// unlike appEvent_EndExecution.
        /// </summary>
        private static void partEvent_EndExecution(int TerminationType)
        {
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg("End of Execution: TerminationType=" + TerminationType);
            RunStatus = PcdmisTypes.RunStatus.PCD_STAT_IDLE;
        }

        /// <summary>
        /// Follows the same parse, e-stop and notify path as appEvent_MessageBoxOpen, but for error
        /// text from the execution dialog.
        /// </summary>
        private static void partEvent_ExecuteDialogErrorMsg(string ErrorMsg)
        {
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg("Execute Dialog Error Message: ErrorMsg=" + ErrorMsg);
            ControllerErrorMessage parsedMsg;
            if (ControllerErrorMessage.TryParse(ErrorMsg, out parsedMsg))
            {
                EStopFlag = parsedMsg.EStopFlag;
                NotifyPCDMISControllerError(parsedMsg);
            }
        }

        #endregion

        #region register/deregistration
        /// <summary>
        /// Adds each of the consumer's nine methods to the matching delegate. Registering the same
        /// consumer twice makes every callback fire twice, and a null consumer is logged and
        /// ignored.
        /// </summary>
        public static void RegisterConsumer(IPcdmisEventConsumer consumer)
        {
            if (consumer == null)
            {
                Log.Global.DevErr("Consumer is null");
                return;
            }
            PartProgramOpened += new PartProgramDelegate(consumer.PartProgramOpened);
            PartProgramClosed += new PartProgramDelegate(consumer.PartProgramClosed);
            PartProgramStopped += new PartProgramDelegate(consumer.PartProgramStopped);
            OpenExecutionDialog += new ExecutioWindowDelegate(consumer.OpenExecutionDialog);
            PartProgramStarted += new PartProgramDelegate(consumer.PartProgramStarted);
            ControllerError += new ControllerErrorDelegate(consumer.ControllerError);
            PartNameChanged += new PartNameChangedDelegate(consumer.PartNameChanged);
            RunStatusChanged += new RunStatusChangedDelegate(consumer.RunStatusChanged);
            SerialNumberChanged += new SerialNumberChangedDelegate(consumer.SerialNumberChanged);
        }

        /// <summary>
        /// Delegate removal matches by target and method, so the new delegate instances here remove
        /// the earlier subscriptions, one occurrence per call.
        /// </summary>
        public static void DeregisterConsumer(IPcdmisEventConsumer consumer)
        {
            if (consumer == null)
            {
                Log.Global.DevErr("Consumer is null");
                return;
            }
            PartProgramOpened -= new PartProgramDelegate(consumer.PartProgramOpened);
            PartProgramClosed -= new PartProgramDelegate(consumer.PartProgramClosed);
            PartProgramStopped -= new PartProgramDelegate(consumer.PartProgramStopped);
            OpenExecutionDialog -= new ExecutioWindowDelegate(consumer.OpenExecutionDialog);
            PartProgramStarted -= new PartProgramDelegate(consumer.PartProgramStarted);
            ControllerError -= new ControllerErrorDelegate(consumer.ControllerError);
            PartNameChanged -= new PartNameChangedDelegate(consumer.PartNameChanged);
            RunStatusChanged -= new RunStatusChangedDelegate(consumer.RunStatusChanged);
            SerialNumberChanged -= new SerialNumberChangedDelegate(consumer.SerialNumberChanged);
        }

        #endregion

        #region thread management
        /// <summary>
        /// The only way the polling loop ends; it does not wait for the thread.
        /// </summary>
        public static void StopThread()
        {
            killThread = true;
        }

        /// <summary>
        /// Logs name, process id and main-window title for each process given.
        /// </summary>
        public static void PrintProcessInfo(Process[] processes)
        {
            foreach (Process p in processes)
            {
                Log.Zone(ConfigPcdmis.ZoneId).DevDbg(
                    Environment.NewLine +
                    "    Process=" + p.ProcessName +
                    Environment.NewLine +
                    "    PID=" + p.Id +
                    Environment.NewLine +
                    "    Title=" + p.MainWindowTitle);
            }
        }

        /// <summary>
        /// Polls about every 500 ms until the stop flag is set. Exactly one PCDLRN process moves
        /// CONNECTION_CLOSED to WAITING_FOR_RUN; after more than ten seconds of exactly one, it
        /// becomes RUNNING. Any other count falls back to CONNECTION_CLOSED.
        /// </summary>
        public static void PcdlrnIsRunningThread()
        {
            Log.Zone(ConfigPcdmis.ZoneId).DevDbg();
            PcdRunningStatus status = PcdRunningStatus.CONNECTION_CLOSED;
            // Ten seconds, the time a single instance must survive before connecting.
            Stopwatch sw = new Stopwatch(); long WAIT_TIME_MS = 10 * 1000;
            while (!killThread)
            {
                // Process names here carry no .exe extension, so this finds every running PCDLRN
                // instance.
                Process[] processes = Process.GetProcessesByName("PCDLRN");
                int amount = processes.Length;
                switch(status)
                {
                    case PcdRunningStatus.CONNECTION_CLOSED:
                    {
                        // Only exactly one instance starts the wait. With two or more the loop
                        // stays closed and logs how many must close, for example 3 found gives
                        // "Waiting for 2".
                        if(amount == 1)
                        {
                            sw.Reset(); sw.Start();
                            status = PcdRunningStatus.WAITING_FOR_RUN;
                            Log.Zone(ConfigPcdmis.ZoneId).DevDbg("1 PC-DMIS instance found... waiting for some time to connect");
                            PrintProcessInfo(processes);
                        }
                        else if(amount > 1)
                        {
                            Log.Zone(ConfigPcdmis.ZoneId).DevDbg("Waiting for " + (amount - 1) + " instances of PC-DMIS to close.");    
                            PrintProcessInfo(processes);
                        }
                        else
                        {
                            Log.Zone(ConfigPcdmis.ZoneId).DevDbg("Not Running");
                        }
                        break;
                    }
                    case PcdRunningStatus.RUNNING:
                    {
                        // Any count other than one, whether zero or a second instance, drops the
                        // connection; only zero is reported as closed on the console.
                        if (amount != 1)
                        {
                            status = PcdRunningStatus.CONNECTION_CLOSED;
                            if (amount == 0)
                            {
                                Log.Zone(ConfigPcdmis.ZoneId).Console("PC-DMIS Closed");
                            }
                        }
                        break;
                    }
                    case PcdRunningStatus.WAITING_FOR_RUN:
                    {
                        if(amount == 1)
                        {
                            // Restarts the stopwatch if it was not running, so a missing start
                            // cannot block the move to RUNNING forever.
                            if(!sw.IsRunning)
                            {
                                Log.Zone(ConfigPcdmis.ZoneId).DevErr("Stopwatch is not running... starting automatically");
                                sw.Reset(); sw.Start();
                            }
                            // At the 500 ms poll rate, the first pass past 10000 ms comes about 21
                            // polls after the instance was first seen, and that pass switches to
                            // RUNNING.
                            if(sw.ElapsedMilliseconds > WAIT_TIME_MS)
                            {
                                status = PcdRunningStatus.RUNNING;
                                Log.Zone(ConfigPcdmis.ZoneId).Console("PC-DMIS stabilized");
                            }
                            else
                            {
                                Log.Zone(ConfigPcdmis.ZoneId).DevDbg("Waiting for PC-DMIS to stabilize");
                            }
                        }
                        else
                        {
                            // A count change during the wait discards the elapsed time, so the
                            // full ten seconds starts again once exactly one instance remains.
                            sw.Stop(); sw.Reset();
                            status = PcdRunningStatus.CONNECTION_CLOSED;
                            Log.Zone(ConfigPcdmis.ZoneId).DevDbg("PC-DMIS instances changed...");
                        }
                        break; 
                    }
                    // Cannot occur with the three states; any unexpected value returns to
                    // CONNECTION_CLOSED.
                    default:
                    {
                        Log.Zone(ConfigPcdmis.ZoneId).DevErr("Unhandled Case=" + status.ToString());
                        status = PcdRunningStatus.CONNECTION_CLOSED;
                        break;
                    }
                }
                // Reports the verdict on every pass; PcdlrnIsRunning ignores repeats, so connect
                // and cleanup run only on the transitions into and out of RUNNING.
                if(status == PcdRunningStatus.RUNNING)
                {
                    PcdlrnIsRunning(true);
                }
                else
                {
                    PcdlrnIsRunning(false);
                }
                // Sets the poll interval and also bounds how quickly a stop request is seen.
                Thread.Sleep(500);
            }
        }
        #endregion
    }
}
