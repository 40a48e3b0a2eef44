/*
 * Checks Log's file output and the switches that control it. A log writes to a file only after
 * InitLogFile has set LogPath. The tests vary InitLogFile's flags, DiskWritesAllowed and
 * EnableDebugging, then read the file back to see what reached it. Named zones are looked up
 * through Log.Zone by name or ID, with -1 mapping to Log.Global.
 */
using System.IO;
using System.Threading;
using CS_Tools;
using Xunit;

namespace Tools.Tests
{
    public class LogTests
    {
        /// <summary>
        /// Returns a path only; where a test needs the folder, InitLogFile is expected to create
        /// it.
        /// </summary>
        static string NewTempDir() { return Path.Combine(Path.GetTempPath(), "pulse-log-" + Path.GetRandomFileName()); }

        [Fact]
        public void ZoneWritesItsMessagesToItsLogFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pulse-log-" + Path.GetRandomFileName());
            Log zone = Log.Zone("TestZone");
            // The tests show that the first flag lets InitLogFile create the missing folder and
            // the last one deletes an existing log.
            zone.InitLogFile(Path.Combine(dir, "zone.log"), true, false, true);
            zone.Console("hello from the zone");
            Assert.Contains("hello from the zone", File.ReadAllText(zone.LogPath));
        }

        [Fact]
        public void ZonesAreSharedByNameAndIdMinusOneIsGlobal()
        {
            Assert.Same(Log.Zone("SharedZone"), Log.Zone("SharedZone"));
            // A zone's ID resolves to the same instance as its name.
            Assert.Same(Log.Zone("SharedZone"), Log.Zone(Log.Zone("SharedZone").ID));
            Assert.Same(Log.Global, Log.Zone(-1));
            Assert.NotSame(Log.Zone("SharedZone"), Log.Zone("OtherZone"));
        }

        [Fact]
        public void NothingIsWrittenWithDiskWritesOffOrAnUnusableFolder()
        {
            string dir = NewTempDir();
            Log log = new Log("NoDisk") { DiskWritesAllowed = false };
            // With disk writes off, InitLogFile fails before creating any folder.
            Assert.False(log.InitLogFile(Path.Combine(dir, "a.log")));
            Assert.False(Directory.Exists(dir));
            // With folder creation turned off, the missing folder makes InitLogFile fail.
            Assert.False(new Log("NoDir").InitLogFile(Path.Combine(dir, "b.log"), false));

            Log late = new Log("Late");
            // By default InitLogFile creates the folder, which the two calls above left absent.
            Assert.True(late.InitLogFile(Path.Combine(dir, "c.log")));
            late.DiskWritesAllowed = false;
            // Turning disk writes off after setup suppresses later messages too.
            late.Error("not written");
            Assert.DoesNotContain("not written", File.ReadAllText(late.LogPath));
        }

        [Fact]
        public void AWriteThatFailsLeavesTheLogFileToOtherThreads()
        {
            Log log = new Log("Failing");
            log.InitLogFile(Path.Combine(NewTempDir(), "failing.log"));
            File.Delete(log.LogPath);
            Directory.CreateDirectory(log.LogPath);     // the file's path is taken by a folder, so the append throws
            // The exception from the failing append reaches the caller of Console.
            Assert.ThrowsAny<System.Exception>(() => log.Console("not written"));
            Directory.Delete(log.LogPath);
            // A write from another thread must still get through, so the failed write has to
            // release whatever serialises file access; the background flag and the five-second
            // Join keep a blocked thread from hanging the run.
            var other = new Thread(() => log.Console("written")) { IsBackground = true };
            other.Start();
            Assert.True(other.Join(5000));
            Assert.Contains("written", File.ReadAllText(log.LogPath));
        }

        [Fact]
        public void InitLogFileDeletesTheOldLogOnlyWhenAsked()
        {
            string path = Path.Combine(NewTempDir(), "old.log");
            Log log = new Log("Old");
            log.InitLogFile(path);
            log.Warning("first run");
            // Re-initialising with the delete flag false keeps the previous run's lines.
            log.InitLogFile(path, true, false, false);
            Assert.Contains("first run", File.ReadAllText(path));
            log.InitLogFile(path, true, false, true);
            Assert.DoesNotContain("first run", File.ReadAllText(path));
        }

        [Fact]
        public void DebugMessagesNeedEnableDebugging()
        {
            Log log = new Log("Dbg");
            log.InitLogFile(Path.Combine(NewTempDir(), "dbg.log"));
            string seen = "";
            log.OnDebugMessage += m => seen += m;
            // Both messages are dropped while EnableDebugging is off, from the file and from
            // OnDebugMessage alike.
            log.Debug("hidden");
            log.DevDbg("hidden too");
            log.EnableDebugging = true;
            log.Debug("shown");
            Assert.DoesNotContain("hidden", File.ReadAllText(log.LogPath) + seen);
            // The file line carries the [DBG] prefix, while the event receives the bare message.
            Assert.Contains("[DBG]shown", File.ReadAllText(log.LogPath));
            Assert.Equal("shown", seen);
        }
    }
}
