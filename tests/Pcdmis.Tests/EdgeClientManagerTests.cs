/*
 * Drives a PcdmisEdgeClientManager through its life and reads back what it writes to this client's
 * streams. An event sent before Initialize is dropped without throwing. Initialize returns false
 * while the config folder sits under a plain file, and true once it is a real folder. After that,
 * each part-program, error, part-name, serial and run-status call is checked through the matching
 * PcdmisStreams reader.
 */
using System.IO;
using CS_PCDMIS_Automation;
using CS_PulseEC_Interface;
using EC_PCDMIS_Interface;
using Xunit;

namespace Pcdmis.Tests
{
    public class EdgeClientManagerTests
    {
        [Fact]
        public void PartProgramEventsBecomeRecordsInThisClientsPcdmisDataStreams()
        {
            // A random name under the temp folder. It is first made a file, so the folder "sub"
            // below it cannot be created.
            string dir = Path.Combine(Path.GetTempPath(), "pulse-pcdmis-" + Path.GetRandomFileName());
            using (PcdmisEdgeClientManager manager = new PcdmisEdgeClientManager())
            {
                // an event before Initialize has no stream to go to: it is dropped, nothing throws
                manager.PartNameChanged("EARLY");
                // no ini can be written under a file: the edge client does not start, nor does the watcher
                File.WriteAllText(dir, "");
                Consts.ConfigAppPcdmis.ConfigDirectory = Consts.ConfigAppPcdmis.LogDirectory = Path.Combine(dir, "sub");
                Assert.False(manager.Initialize());
                File.Delete(dir);
                Directory.CreateDirectory(dir);
                // The same path, now a folder, serves as both the config and the log folder.
                Consts.ConfigAppPcdmis.ConfigDirectory = Consts.ConfigAppPcdmis.LogDirectory = dir;
                Assert.True(manager.Initialize());
                string id = EdgeClientTools.GetThisClientId();

                manager.PartProgramOpened("bracket.PRG", "T1A0B0", "/parts/bracket.PRG", "", "BRACKET-7", "SN0042", 0);
                EdgeClientTypeCollection.PulseEvent pulse;
                Assert.Equal(EcTypes.ErrorStatus.NO_ERROR, PcdmisStreams.PulseEvent(id).Read(out pulse));
                Assert.Equal((int)EcTypes.Event_ID.PartProgramOpened, pulse.EventID);
                // Opened events carry part name, serial, probe and full path in Param0 to Param3.
                Assert.Equal(new[] { "BRACKET-7", "SN0042", "T1A0B0", "/parts/bracket.PRG" }, new[] { pulse.Param0, pulse.Param1, pulse.Param2, pulse.Param3 });

                manager.PartProgramStopped("bracket.PRG", "T1A0B0", "/parts/bracket.PRG", "", "BRACKET-7", "SN0042", 2);
                PcdmisStreams.PulseEvent(id).Read(out pulse);
                Assert.Equal((int)EcTypes.Event_ID.PartProgramStopped, pulse.EventID);

                ControllerErrorMessage error;
                ControllerErrorMessage.TryParse("ERROR CE ,S%1 ,TR_FG013,0x14000040 E-Stop", out error);
                manager.ControllerError(error);
                PcdmisStreams.PulseEvent(id).Read(out pulse);
                Assert.Equal((int)EcTypes.Event_ID.PCDMISControllerError, pulse.EventID);
                // A controller error puts the layer code in Param1 and the specific code in
                // Param2.
                Assert.Equal(new[] { "0x14", "40" }, new[] { pulse.Param1, pulse.Param2 });

                manager.PartNameChanged("BRACKET-7");
                manager.SerialNumberChanged("SN0042");
                manager.RunStatusChanged(PcdmisTypes.RunStatus.PCD_STAT_RUNNING);
                EdgeClientTypeCollection.GenericString text;
                PcdmisStreams.PartName(id).Read(out text);
                Assert.Equal("BRACKET-7", text.Value);
                PcdmisStreams.SerialNumber(id).Read(out text);
                Assert.Equal("SN0042", text.Value);
                EdgeClientTypeCollection.GenericInt32 number;
                PcdmisStreams.RunStatus(id).Read(out number);
                // PCD_STAT_RUNNING is stored as the integer 2.
                Assert.Equal(2, number.Value);
            }
            // Runs after the manager is disposed, so the watcher thread it started ends before
            // another test starts one.
            StandIn.LetWatcherEnd();
        }
    }
}
