// Stand-in for the measuring program's automation object (a host program that is not here).
// Interaction.CreateObject("PCDLRN.Application") creates ApplicationClass in the caller's process; it
// connects to the running stand-in (Program.cs) on 127.0.0.1:<PCDLRN_PORT> and raises each action line
// the stand-in sends as the matching interop event. Its commands go back to the stand-in as lines.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace PCDLRN
{
    [ProgId("PCDLRN.Application")]
    public class ApplicationClass : Application, ApplicationObjectEvents
    {
        /// <summary>Port of the stand-in's local channel: PCDLRN_PORT, else 50505.</summary>
        public static int Port
        {
            get
            {
                int port;
                return int.TryParse(Environment.GetEnvironmentVariable("PCDLRN_PORT"), out port) ? port : 50505;
            }
        }

        private readonly StreamWriter writer;
        private PartProgramClass activePartProgram;
        private MessageBoxClass messageBox;

        public ApplicationClass()
        {
            TcpClient client = new TcpClient();
            client.Connect(IPAddress.Loopback, Port);
            StreamReader reader = new StreamReader(client.GetStream());
            writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
            Handle(reader.ReadLine());   // the part program already open, if any
            new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null) Handle(line);
                }
                catch (IOException) { }
            }) { IsBackground = true, Name = "PCDLRN events" }.Start();
        }

        internal void Send(string line)
        {
            writer.WriteLine(line);
        }

        private void Handle(string line)
        {
            string[] f = (line ?? "").Split('\t');
            PartProgramClass part = activePartProgram;
            switch (f[0])
            {
                case "active":
                    activePartProgram = f.Length > 5 ? new PartProgramClass(this, f) : null;
                    break;
                case "open":
                    activePartProgram = new PartProgramClass(this, f);
                    OnOpenPartProgram?.Invoke(activePartProgram);
                    break;
                case "start":
                    OnStartExecution?.Invoke(part);
                    OnOpenExecutionDialog?.Invoke(new ExecutionWindowClass(this));
                    break;
                case "end":
                    part?.RaiseEndExecution(int.Parse(f[1]));
                    OnEndExecution?.Invoke(part, int.Parse(f[1]));
                    break;
                case "close":
                    activePartProgram = null;
                    OnClosePartProgram?.Invoke(part);
                    break;
                case "msgbox":
                    messageBox = new MessageBoxClass(f[1]);
                    OnPCDMessageBoxOpen?.Invoke(messageBox);
                    break;
                case "msgclose":
                    OnPCDMessageBoxClose?.Invoke(messageBox, int.Parse(f[1]));
                    break;
                case "execerror":
                    part?.RaiseExecuteDialogErrorMsg(f[1]);
                    break;
            }
        }

        public string Name { get { return "PCDLRN"; } }
        public string FullName { get { return typeof(ApplicationClass).Assembly.Location; } }
        public PartProgram ActivePartProgram { get { return activePartProgram; } }
        public ApplicationObjectEvents ApplicationEvents { get { return this; } }

        public event IApplicationEvents_OnOpenPartProgramEventHandler OnOpenPartProgram;
        public event IApplicationEvents_OnClosePartProgramEventHandler OnClosePartProgram;
        public event IApplicationEvents_OnStartExecutionEventHandler OnStartExecution;
        public event IApplicationEvents_OnEndExecutionEventHandler OnEndExecution;
        public event IApplicationEvents_OnOpenExecutionDialogEventHandler OnOpenExecutionDialog;
        public event IApplicationEvents_OnPCDMessageBoxOpenEventHandler OnPCDMessageBoxOpen;
        public event IApplicationEvents_OnPCDMessageBoxCloseEventHandler OnPCDMessageBoxClose;
    }

    public class PartProgramClass : PartProgram
    {
        private readonly ApplicationClass app;

        /// <param name="f">action line fields: verb, name, part name, serial number, probe, full name</param>
        internal PartProgramClass(ApplicationClass app, string[] f)
        {
            this.app = app;
            Name = f[1];
            PartName = f[2];
            SerialNumber = f[3];
            CurrentProbeName = f[4];
            FullName = f[5];
        }

        public string Name { get; private set; }
        public string CurrentProbeName { get; private set; }
        public string FullName { get; private set; }
        public string OutputFileName { get { return ""; } }
        public string PartName { get; private set; }
        public string SerialNumber { get; private set; }

        /// <summary>Shows the message in the stand-in; it does not wait for a button.</summary>
        public int MessageBox(string Message, string Title, ENUM_PCDMSG_TYPES Type)
        {
            app.Send("msgbox\t" + Message);
            return 0;
        }

        internal void RaiseEndExecution(int terminationType) { OnEndExecution?.Invoke(terminationType); }
        internal void RaiseExecuteDialogErrorMsg(string message) { OnExecuteDialogErrorMsg?.Invoke(message); }

        public event IPartProgramEvents_OnEndExecutionEventHandler OnEndExecution;
        public event IPartProgramEvents_OnExecuteDialogErrorMsgEventHandler OnExecuteDialogErrorMsg;
    }

    public class ExecutionWindowClass : ExecutionWindow
    {
        private readonly ApplicationClass app;
        internal ExecutionWindowClass(ApplicationClass app) { this.app = app; }

        public Application Application { get { return app; } }
        /// <summary>Ends the run in the stand-in with termination type 0.</summary>
        public void stop() { app.Send("end\t0"); }
        /// <summary>Ends the run in the stand-in with termination type 1.</summary>
        public void CancelExecution() { app.Send("end\t1"); }
    }

    public class MessageBoxClass : PCDMessageBox
    {
        internal MessageBoxClass(string message) { Message = message; }
        public string Message { get; private set; }
    }
}
