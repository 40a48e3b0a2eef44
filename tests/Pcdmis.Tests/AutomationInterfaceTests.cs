using System.Reflection;
using System.Threading;
using CS_PCDMIS_Automation;
using Xunit;

namespace Pcdmis.Tests
{
    public class AutomationInterfaceTests
    {
        [Fact]
        public void ActionsTypedIntoTheMeasuringProgramReachARegisteredConsumer()
        {
            Recorder recorder = new Recorder();
            PCDMISAutomationInterface.RegisterConsumer(recorder);
            PCDMISAutomationInterface pcd = new PCDMISAutomationInterface();
            try
            {
                using (StandIn standIn = new StandIn())
                {
                    standIn.Type("open bracket.PRG BRACKET-7 SN0042 T1A0B0");   // opened before the bridge attaches
                    using (new StandIn("50516"))
                    {
                        pcd.Initialize();
                        // two measuring programs running: the watcher waits for one to close
                        recorder.ExpectNone(11);
                    }
                    // one instance seen for 10 s: IDLE, then attached with the open part program's values
                    recorder.Expect("status PCD_STAT_IDLE", "part BRACKET-7", "serial SN0042");
                    standIn.WaitFor("automation client connected");

                    standIn.Type("start");
                    recorder.Expect("status PCD_STAT_RUNNING", "started bracket.PRG", "dialog PCDLRN");
                    standIn.Type("end 2");
                    recorder.Expect("status PCD_STAT_IDLE", "stopped bracket.PRG 2");
                    standIn.Type("msgbox ERROR CE ,S%1 ,TR_FG013,0x14000040 E-Stop");
                    recorder.Expect("error 40 True");
                    standIn.Type("close");
                    recorder.Expect("closed bracket.PRG BRACKET-7 SN0042", "part ", "serial ");

                    standIn.Type("open shaft.PRG SHAFT SN7");
                    recorder.Expect("part SHAFT", "serial SN7", "opened shaft.PRG SHAFT SN7");
                    // an execution-dialog error reaches consumers through the part program's own event
                    standIn.Type("start");
                    recorder.Expect("status PCD_STAT_RUNNING", "started shaft.PRG", "dialog PCDLRN");
                    standIn.Type("execerror ERROR CE ,S%1 ,TR_FG013,0x14000041 Limit");
                    // the e-stop seen before was still set: any next error forces IDLE
                    recorder.Expect("status PCD_STAT_IDLE", "error 41 False");
                }
                // the measuring program is gone: not running, part values cleared
                recorder.Expect("status PCD_STAT_NOT_RUNNING", "part ", "serial ");
            }
            finally
            {
                pcd.Dispose();
                PCDMISAutomationInterface.DeregisterConsumer(recorder);
                StandIn.LetWatcherEnd();
            }
        }

        [Fact]
        public void DisposeRightAfterInitializeEndsTheWatcher()
        {
            PCDMISAutomationInterface pcd = new PCDMISAutomationInterface();
            pcd.Initialize();
            pcd.Dispose();
            Thread watcher = (Thread)typeof(PCDMISAutomationInterface).GetField("CheckPCDRunning", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.True(watcher.Join(3000), "the watcher lost the stop and kept polling");
        }
    }
}
