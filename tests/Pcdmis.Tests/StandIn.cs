using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CS_PCDMIS_Automation;
using Xunit;

namespace Pcdmis.Tests
{
    /// <summary>The measuring-program stand-in (stubs/PCDLRN) run as a process named PCDLRN; Type() types an action.</summary>
    sealed class StandIn : IDisposable
    {
        /// <summary>
        /// The port used when none is given; the constructor also puts this value in the test
        /// process's own PCDLRN_PORT variable.
        /// </summary>
        public const string Port = "50515";
        readonly Process process;
        readonly BlockingCollection<string> output = new BlockingCollection<string>();

        public StandIn(string port = Port)
        {
            Environment.SetEnvironmentVariable("PCDLRN_PORT", Port);
            string dir = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(StandIn).Assembly.Location), "../../../../stubs/PCDLRN/bin/Debug"));
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(dir, "PCDLRN"), "PCDLRN.exe")
            {
                WorkingDirectory = dir, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            };
            // The child's PCDLRN_PORT is the port argument, for example "50516" for a second
            // instance, whatever the process-wide value set above.
            start.EnvironmentVariables["PCDLRN_PORT"] = port;
            process = Process.Start(start);
            // Each non-null stdout line is queued; a null marks the end of output and is dropped.
            process.OutputDataReceived += (s, e) => { if (e.Data != null) output.Add(e.Data); };
            process.BeginOutputReadLine();
            // Blocks until the child's start banner appears, with WaitFor's default of 20 seconds
            // per line.
            WaitFor("PCDLRN stand-in on");
        }

        /// <summary>The process watcher of 002 sees StopThread only on its next pass (500 ms); a watcher started
        /// before it ends would run beside it over the same static state.</summary>
        public static void LetWatcherEnd() { Thread.Sleep(1500); }

        public void Type(string action) { process.StandardInput.WriteLine(action); }

        /// <summary>
        /// Takes and discards lines until one contains text, and lines taken are gone for later
        /// waits. The timeout applies to each wait for a line, so steady unrelated output can
        /// stretch it. A gap longer than seconds throws TimeoutException.
        /// </summary>
        public void WaitFor(string text, int seconds = 20)
        {
            string line;
            while (output.TryTake(out line, seconds * 1000))
                if (line.Contains(text)) return;
            throw new TimeoutException("stand-in never printed " + text);
        }

        public void Dispose()
        {
            // Kills the child only if it is still running, then waits for it to exit.
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>Records every call of the automation interface as one line.</summary>
    sealed class Recorder : IPcdmisEventConsumer
    {
        /// <summary>
        /// Filled from whichever thread the interface calls the consumer on; Expect takes from it
        /// on the test thread.
        /// </summary>
        readonly BlockingCollection<string> calls = new BlockingCollection<string>();

        public void PartProgramOpened(string Name, string CurrentProbeName, string FullName, string OutputFileName, string PartName, string SerialNumber, int TerminationType) { calls.Add("opened " + Name + " " + PartName + " " + SerialNumber); }
        public void PartProgramClosed(string Name, string CurrentProbeName, string FullName, string OutputFileName, string PartName, string SerialNumber, int TerminationType) { calls.Add("closed " + Name + " " + PartName + " " + SerialNumber); }
        public void PartProgramStopped(string Name, string CurrentProbeName, string FullName, string OutputFileName, string PartName, string SerialNumber, int TerminationType) { calls.Add("stopped " + Name + " " + TerminationType); }
        public void PartProgramStarted(string Name, string CurrentProbeName, string FullName, string OutputFileName, string PartName, string SerialNumber, int TerminationType) { calls.Add("started " + Name); }
        public void OpenExecutionDialog(string Name, string FullName) { calls.Add("dialog " + Name); }
        public void ControllerError(ControllerErrorMessage error) { calls.Add("error " + error.SpecificErrorCode + " " + error.EStopFlag); }
        public void PartNameChanged(string partName) { calls.Add("part " + partName); }
        public void RunStatusChanged(PcdmisTypes.RunStatus runStatus) { calls.Add("status " + runStatus); }
        public void SerialNumberChanged(string serialNumber) { calls.Add("serial " + serialNumber); }

        public void ExpectNone(int seconds)
        {
            string next;
            // Passes only if no call arrives within the whole span; for example, ExpectNone(11)
            // blocks for 11 s when nothing comes.
            Assert.False(calls.TryTake(out next, seconds * 1000), "unexpected call " + next);
        }

        /// <summary>Asserts that the next calls are exactly these, in this order.</summary>
        public void Expect(params string[] expected)
        {
            foreach (string call in expected)
            {
                string next;
                // Each expected call gets up to 20 s to arrive. A call with different text fails
                // at once; nothing is skipped.
                Assert.True(calls.TryTake(out next, 20000), "no call, expected " + call);
                Assert.Equal(call, next);
            }
        }
    }
}
