/*
 * Exercises the static helpers of CommonTools: converting air pressure between PSI and the other
 * units, and the file and folder helpers that report success as a bool. Each path test starts from
 * a fresh, not yet created folder under the system temp path. Each helper's result feeds the next
 * step, so one failing step changes the tree that later assertions see.
 */
using System.IO;
using CS_Tools;
using Xunit;
using static CS_Tools.CommonTools;

namespace Tools.Tests
{
    public class CommonToolsTests
    {
        /// <summary>
        /// Only builds a unique path under the temp folder and creates nothing, so the tests rely
        /// on the helpers to create missing folders.
        /// </summary>
        static string NewTempDir() { return Path.Combine(Path.GetTempPath(), "pulse-tools-" + Path.GetRandomFileName()); }

        [Fact]
        public void PressureConvertsFromPsiAndBack()
        {
            // The expected values fix the conversion at 0.0689 bar and 0.00689 MPa per PSI: 100
            // PSI gives 6.89 bar, compared to three decimals, and 0.689 MPa, compared to four.
            Assert.Equal(6.89, convertToAirPressureUnits(100, AirPressureUnitsEnum.BarsUnits), 3);
            Assert.Equal(0.689, convertToAirPressureUnits(100, AirPressureUnitsEnum.MPascalUnits), 4);
            Assert.Equal(100, convertToAirPressureUnits(100, AirPressureUnitsEnum.PSIUnits));
            // A round trip through bars or MPa must return 42 to nine decimals, so the
            // from-conversion has to be the exact inverse of the to-conversion.
            Assert.Equal(42, convertFromAirPressureUnits(convertToAirPressureUnits(42, AirPressureUnitsEnum.BarsUnits), AirPressureUnitsEnum.BarsUnits), 9);
            Assert.Equal(42, convertFromAirPressureUnits(convertToAirPressureUnits(42, AirPressureUnitsEnum.MPascalUnits), AirPressureUnitsEnum.MPascalUnits), 9);
            // An undeclared unit passes the value through unchanged, as PSI.
            Assert.Equal(42, convertToAirPressureUnits(42, (AirPressureUnitsEnum)7));
        }

        [Fact]
        public void PathHelpersCreateWriteMoveAndDelete()
        {
            string dir = NewTempDir();
            string file = Path.Combine(dir, "sub", "a.txt"), moved = Path.Combine(dir, "b.txt");
            Assert.True(TryCreateDirectoryExists(dir));
            Assert.True(IsDirectoryWritable(dir));
            // The assertion expects the comparison to resolve the '..' segment, ignore the
            // trailing separator and ignore letter case.
            Assert.True(IsPathSame(dir + "/sub/../", dir.ToUpperInvariant()));
            // The first append has to create the missing 'sub' folder; the second adds to the file
            // rather than replacing it, hence 'onetwo'.
            Assert.True(AppendToFile(file, "one") && AppendToFile(file, "two"));
            Assert.Equal("onetwo", File.ReadAllText(file));
            Assert.True(TryMoveFile(file, moved));
            // Moving the only file out leaves 'sub' present but empty, which the plain deletion
            // below needs.
            Assert.True(IsDirectoryEmpty(Path.Combine(dir, "sub")));
            Assert.True(TryDeleteFile(moved) && !File.Exists(moved));
            Assert.True(TryDeleteDirectory(Path.Combine(dir, "sub")));
            Assert.True(TryDeleteDirectory(dir) && !Directory.Exists(dir));
        }

        [Fact]
        public void TryDeleteDirectoryKeepsANonEmptyFolderUnlessAsked()
        {
            string dir = NewTempDir();
            // TouchFile is expected to create the folder as well, since NewTempDir only returns a
            // path.
            TouchFile(Path.Combine(dir, "keep.txt"));
            Assert.False(TryDeleteDirectory(dir));
            Assert.True(Directory.Exists(dir));
            // With both flags set, the folder is removed together with keep.txt.
            Assert.True(TryDeleteDirectory(dir, true, true));
            Assert.False(Directory.Exists(dir));
            Assert.True(TryDeleteDirectory(dir));   // already absent counts as done
            // A blank path is reported as a failure, unlike a path that merely doesn't exist.
            Assert.False(TryDeleteDirectory("  "));
        }

        [Fact]
        public void TryMoveFileKeepsAnExistingDestinationUnlessOverwriting()
        {
            string dir = NewTempDir(), src = Path.Combine(dir, "src"), dst = Path.Combine(dir, "dst");
            AppendToFile(src, "new");
            AppendToFile(dst, "old");
            // Without the overwrite flag an existing destination wins: the call fails and 'old'
            // stays.
            Assert.False(TryMoveFile(src, dst));
            Assert.Equal("old", File.ReadAllText(dst));
            Assert.True(TryMoveFile(src, dst, true));
            Assert.Equal("new", File.ReadAllText(dst));
            Assert.False(File.Exists(src));
            Assert.False(TryMoveFile(src, dst, true));   // missing source
        }
    }
}
