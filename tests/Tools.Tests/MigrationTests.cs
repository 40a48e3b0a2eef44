/*
 * Tests moving a legacy install's data files to the current install's locations and clearing what
 * the old install left behind. InstallSettings builds its paths from CompanyName, so pointing
 * CompanyName at a temp folder keeps every path inside it. TryMigrateInstall moves the known data
 * files and cleans up the legacy folders, but leaves a folder that still holds files it doesn't
 * know. TrashObj removes a single file or folder.
 */
using System.IO;
using PulseCustomConsoleAction;
using Xunit;

namespace Tools.Tests
{
    public class MigrationTests
    {
        /// <summary>
        /// Unlike the helpers in the other test classes, this one creates the folder.
        /// </summary>
        static string NewTempDir() { string d = Path.Combine(Path.GetTempPath(), "pulse-install-" + Path.GetRandomFileName()); Directory.CreateDirectory(d); return d; }

        [Fact]
        public void LegacyInstallIsMigratedAndCleanedUp()
        {
            // An absolute CompanyName puts ProgramDataFilePath under the temporary folder.
            string root = NewTempDir();
            var legacy = new InstallSettings { CompanyName = Path.Combine(root, "Old Company"), ProductName = "MMS PULSE" };
            // MainAppLog.txt is listed for removal, as a file.
            legacy.TrashList.Add(new TrashObj(Path.Combine(legacy.ProgramDataFilePath, "MainAppLog.txt"), TrashObj.TrashTypeEnum.File));
            var current = new InstallSettings { CompanyName = Path.Combine(root, "New Company") };
            // The Logs folder must exist before old.log is written into it below.
            Directory.CreateDirectory(Path.Combine(legacy.ProgramDataFilePath, "Logs"));
            foreach (string f in new[] { "Hub.db", "alerts.xml", "ec_pulse_publisher.ini", "pulse_settings.json", "MainAppLog.txt", "Logs/old.log" })
                File.WriteAllText(Path.Combine(legacy.ProgramDataFilePath, f), "legacy " + f);
            // A static setting shared by every test; when it is on, the migration can create the
            // new install's folders.
            Config.AutoCreateDirectories = true;

            Assert.True(InstallSettings.TryMigrateInstall(legacy, current));

            // Each data file must arrive with its legacy content at the path the current settings
            // give.
            Assert.Equal("legacy Hub.db", File.ReadAllText(current.DatabasePath));
            Assert.Equal("legacy alerts.xml", File.ReadAllText(current.AlertsXmlPath));
            Assert.Equal("legacy ec_pulse_publisher.ini", File.ReadAllText(current.IniService));
            Assert.Equal("legacy pulse_settings.json", File.ReadAllText(current.PulseJsonSettingsPath));
            // The whole legacy company folder is removed, including Logs/old.log and the listed
            // log file.
            Assert.False(Directory.Exists(legacy.CompanyName));
            // With the legacy files gone, a second run reports false.
            Assert.False(InstallSettings.TryMigrateInstall(legacy, current));   // nothing left to migrate
        }

        [Fact]
        public void TryMigrateFileKeepsAnExistingDestinationAndTheSource()
        {
            string dir = NewTempDir(), src = Path.Combine(dir, "old.db"), dst = Path.Combine(dir, "new", "new.db");
            // A missing source counts as success and creates nothing at the destination.
            Assert.True(InstallSettings.TryMigrateFile(src, dst));   // no source: nothing to do
            Assert.False(File.Exists(dst));
            File.WriteAllText(src, "old");
            Directory.CreateDirectory(Path.GetDirectoryName(dst));
            File.WriteAllText(dst, "new");
            // An existing destination is kept over the source, and the source is left in place.
            Assert.True(InstallSettings.TryMigrateFile(src, dst));
            Assert.Equal("new", File.ReadAllText(dst));
            Assert.True(File.Exists(src));
        }

        [Fact]
        public void CleanupSkipsNonEmptyFoldersAndPathsOfTheOtherKind()
        {
            string dir = NewTempDir();
            File.WriteAllText(Path.Combine(dir, "Logs"), "a file, not the Logs folder");
            // A Directory entry whose path is a file succeeds without touching the file.
            Assert.True(new TrashObj(Path.Combine(dir, "Logs"), TrashObj.TrashTypeEnum.Directory).TryCleanObj());
            Assert.True(File.Exists(Path.Combine(dir, "Logs")));

            var legacy = new InstallSettings { CompanyName = dir, ProductName = "MMS PULSE" };
            Directory.CreateDirectory(legacy.ProgramDataFilePath);
            File.WriteAllText(legacy.DatabasePath, "db");
            File.WriteAllText(Path.Combine(legacy.ProgramDataFilePath, "user notes.txt"), "kept");
            Config.AutoCreateDirectories = true;
            // Migration still succeeds when the legacy folder holds a file it doesn't know; that
            // file stays, so the folder can't be removed, while the database is moved out.
            Assert.True(InstallSettings.TryMigrateInstall(legacy, new InstallSettings { CompanyName = Path.Combine(dir, "New") }));
            Assert.True(File.Exists(Path.Combine(legacy.ProgramDataFilePath, "user notes.txt")));
            Assert.False(File.Exists(legacy.DatabasePath));
        }
    }
}
