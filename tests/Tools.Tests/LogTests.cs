using System.IO;
using CS_Tools;
using Xunit;

namespace Tools.Tests
{
    public class LogTests
    {
        [Fact]
        public void ZoneWritesItsMessagesToItsLogFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pulse-log-" + Path.GetRandomFileName());
            Log zone = Log.Zone("TestZone");
            zone.InitLogFile(Path.Combine(dir, "zone.log"), true, false, true);
            zone.Console("hello from the zone");
            Assert.Contains("hello from the zone", File.ReadAllText(zone.LogPath));
        }
    }
}
