/*
 * Describes where an installed product keeps its data under the machine-wide application data
 * folder, and moves one install's files into another. Each instance builds its folder from a
 * company name and a product name, lazily caches the file paths inside it, and holds a list of
 * leftovers to delete. Two shared instances, each built once on first use, describe preset layouts
 * that differ from the defaults in their names and in extra log files to remove. TryMigrateInstall
 * takes a source and a destination instance. It grants read access on the destination folder,
 * moves each known file with TryMigrateFile, deletes the source's leftovers, and removes the old
 * folders if they are empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

using CS_Tools;
using System.Threading;
using System.ServiceProcess;

namespace PulseCustomConsoleAction
{
    public class InstallSettings
    {
        //  Private Globl Fields
        private string _CompanyName = "";
        private string _ProductName = "";

        /// <summary>
        /// Each cached path is filled on the first read of its property, using the company and
        /// product names current at that moment. Changing those names after a path has been read
        /// leaves the cached path pointing at the old folder.
        /// </summary>
        private string _DatabasePath = "";
        private string _AlertsXmlPath = "";
        private string _PulseJsonSettingsPath = "";
        private string _IniService = "";

        /// <summary>
        /// Built on first read of TrashList. The preset instances append to it, so it is the same
        /// list object for the life of the instance.
        /// </summary>
        private List<TrashObj> _TrashList;

        //  Private Static Fields
        private static volatile InstallSettings _SettingsV1_3;
        /// <summary>
        /// Volatile together with the per-field lock objects gives double-checked locking. A thread
        /// that skips the lock never sees a half-built instance.
        /// </summary>
        private static volatile InstallSettings _SettingsV1_0;

        private static object _syncRootSettingsV1_3 = new object();
        private static object _syncRootSettingsV1_0 = new object();

        //  Public Properties
        public bool InstallExists
        {
            get
            {
                try
                {
                    // The database file alone decides whether an install is present. A path that
                    // cannot be resolved is logged and reported as no install.
                    return File.Exists(DatabasePath);
                }
                catch (Exception ex)
                {
                    Log.Global.DevErr("Failed to determine if install exists because: "
                        + Environment.NewLine + ex.Message);

                    return false;
                }
            }
        }

        public string ProgramDataFilePath
        {
            get
            {
                try
                {
                    // Not cached, so it always reflects the current names. For example, on Windows
                    // with the default names it gives C:\ProgramData\<company>\<product>.
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CompanyName, ProductName);
                }
                catch(Exception ex)
                {
                    Log.Global.DevErr("Failed to set initial database path because:" + Environment.NewLine
                                        + "   - " + ex.Message);

                    throw ex;
                }
            }
        }

        public string CompanyName
        {
            get
            {
                try
                {
                    // An empty or whitespace value, including one assigned through the setter, is
                    // replaced by the default on the next read.
                    if (string.IsNullOrWhiteSpace(_CompanyName))
                    {
                        _CompanyName = "Fabrikam";
                    }
                }
                catch (Exception ex)
                {
                    Log.Global.DevErr("Failed to set property " + CommonTools.ReflectionFunctionName("CompanyName")
                        + " because: " + Environment.NewLine + ex.Message);
                }

                return _CompanyName;
            }
            set { _CompanyName = value; }
        }

        public string ProductName
        {
            get
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(_ProductName))
                    {
                        _ProductName = "PULSE";
                    }
                }
                catch (Exception ex)
                {
                    Log.Global.DevErr("Failed to set property " + CommonTools.ReflectionFunctionName("ProductName")
                        + " because: " + Environment.NewLine + ex.Message);
                }

                return _ProductName;
            }
            set { _ProductName = value; }
        }

        public string DatabasePath
        {
            get
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(_DatabasePath))
                    {
                        // For example, with default names this becomes
                        // C:\ProgramData\<company>\<product>\Hub.db, and it stays fixed after the
                        // first read.
                        _DatabasePath = Path.Combine(ProgramDataFilePath, "Hub.db");
                    }
                }
                catch(Exception ex)
                {
                    Log.Global.DevErr("Failed to set initial database path because: " + Environment.NewLine + ex.Message);
                }

                return _DatabasePath;
            }
            set { _DatabasePath = value; }
        }

        public string AlertsXmlPath
        {
            get
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(_AlertsXmlPath))
                    {
                        _AlertsXmlPath = Path.Combine(ProgramDataFilePath, "alerts.xml");
                    }
                }
                catch(Exception ex)
                {
                    Log.Global.DevErr("Failed to set property " + CommonTools.ReflectionFunctionName("AlertsXmlPath")
                        + " because: " + Environment.NewLine + ex.Message);
                }

                return _AlertsXmlPath;
            }
            set { _AlertsXmlPath = value; }
        }

        public string PulseJsonSettingsPath
        {
            get
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(_PulseJsonSettingsPath))
                    {
                        _PulseJsonSettingsPath = Path.Combine(ProgramDataFilePath, "pulse_settings.json");
                    }
                }
                catch (Exception ex)
                {
                    Log.Global.DevErr("Failed to set property " + CommonTools.ReflectionFunctionName("PulseJsonSettingsPath")
                        + " because: " + Environment.NewLine + ex.Message);
                }

                return _PulseJsonSettingsPath;
            }
            set { _PulseJsonSettingsPath = value; }
        }

        public string IniService
        {
            get
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(_IniService))
                    {
                        // The publisher's .ini file lives in the same product folder as the
                        // database.
                        _IniService = Path.Combine(ProgramDataFilePath, "ec_pulse_publisher.ini");
                    }
                }
                catch (Exception ex)
                {
                    Log.Global.DevErr("Failed to set property " + CommonTools.ReflectionFunctionName("IniService")
                        + " because: " + Environment.NewLine + ex.Message);
                }

                return _IniService;
            }
            set { _IniService = value; }
        }

        public List<TrashObj> TrashList
        {
            get
            {
                try
                {
                    // The list starts with the product folder's Logs directory. A failure while
                    // building it is logged, and the list may then be null or have no entries.
                    if(_TrashList == null)
                    {
                        _TrashList = new List<TrashObj>();

                        _TrashList.Add(new TrashObj(Path.Combine(ProgramDataFilePath, "Logs"), TrashObj.TrashTypeEnum.Directory));
                    }
                }
                catch(Exception ex)
                {
                    Log.Global.DevErr("Failed to set property " + CommonTools.ReflectionFunctionName("TrashList")
                        + " because: " + Environment.NewLine + ex.Message);
                }

                return _TrashList;
            }
        }

        //  Public Static Properties
        public static InstallSettings SettingsV1_3
        {
            get
            {
                if (_SettingsV1_3 == null)
                {
                    lock (_syncRootSettingsV1_3)
                    {
                        if (_SettingsV1_3 == null)
                        {
                            // The product name must be set before TrashList is touched. Otherwise
                            // the Logs entry and the file entries would be built from the default
                            // product folder.
                            _SettingsV1_3 = new InstallSettings();

                            // The company name is left at its default, so this layout shares its
                            // parent folder with the default layout.
                            _SettingsV1_3.ProductName = "MMS PULSE";

                            _SettingsV1_3.TrashList.Add(new TrashObj(Path.Combine(_SettingsV1_3.ProgramDataFilePath, "MainAppLog.txt"), TrashObj.TrashTypeEnum.File));
                            _SettingsV1_3.TrashList.Add(new TrashObj(Path.Combine(_SettingsV1_3.ProgramDataFilePath, "ServiceLog.txt"), TrashObj.TrashTypeEnum.File));
                            _SettingsV1_3.TrashList.Add(new TrashObj(Path.Combine(_SettingsV1_3.ProgramDataFilePath, "ec_pulse_publisher.xml"), TrashObj.TrashTypeEnum.File));
                        }
                    }
                }

                return _SettingsV1_3;
            }
        }

        public static InstallSettings SettingsV1_0
        {
            get
            {
                if (_SettingsV1_0 == null)
                {
                    lock (_syncRootSettingsV1_0)
                    {
                        if (_SettingsV1_0 == null)
                        {
                            _SettingsV1_0 = new InstallSettings();

                            // Both names are assigned before any path property or TrashList is
                            // read, so every cached path points into the preset folder.
                            _SettingsV1_0.CompanyName = "Northwind Instruments";
                            _SettingsV1_0.ProductName = "MMS PULSE";

                            // These three files are cleaned up along with the Logs directory when
                            // this instance is a migration source.
                            _SettingsV1_0.TrashList.Add(new TrashObj(Path.Combine(_SettingsV1_0.ProgramDataFilePath, "MainAppLog.txt"), TrashObj.TrashTypeEnum.File));
                            _SettingsV1_0.TrashList.Add(new TrashObj(Path.Combine(_SettingsV1_0.ProgramDataFilePath, "ServiceLog.txt"), TrashObj.TrashTypeEnum.File));
                            _SettingsV1_0.TrashList.Add(new TrashObj(Path.Combine(_SettingsV1_0.ProgramDataFilePath, "ec_pulse_publisher.xml"), TrashObj.TrashTypeEnum.File));
                        }
                    }
                }

                return _SettingsV1_0;
            }
        }

        public void Prime()
        {
        }

        public static bool TryMigrateFile(string sourcePath, string destinationPath)
        {
            // copied is tracked apart from success so that the finally block deletes the source
            // only after a copy really happened.
            bool success = false;
            bool copied = false;

            try
            {
                // A missing source counts as success, so a layout that never had this file does
                // not report a failure.
                if(!File.Exists(sourcePath))
                {
                    Log.Global.Console("Source not found:" + Environment.NewLine
                                                + "   - Nothing to do...");

                    success = true;     //  YES return TRUE "No File to Migrate"
                    return success;
                }

                // An existing destination is never overwritten. Because copied stays false, the
                // source file is also left in place.
                if(File.Exists(destinationPath))
                {
                    Log.Global.Console("Destination path already exists:" + Environment.NewLine
                                        + "   - " + destinationPath + Environment.NewLine
                                        + "   - skipping...");

                    success = true;     //  YES return TRUE "No File to Migrate"
                    return success;
                }

                // The destination folder is created if needed. If that fails, the method returns
                // false and nothing is copied or deleted.
                if(CommonTools.TryCreateDirectoryExists(Path.GetDirectoryName(destinationPath)) == false)
                {
                    Log.Global.Error("Migration Failed:  Failed to create directory:" + Environment.NewLine
                                        + "   - " + destinationPath);

                    return success;
                }

                // Copy without overwrite throws if the destination appeared since the check above.
                // The exception is caught below and the source is kept.
                File.Copy(sourcePath, destinationPath);
                copied = true;

                Log.Global.Console("Migrated: " + sourcePath + Environment.NewLine
                                        + "      to: " + destinationPath);
                success = true;
            }
            catch(Exception ex)
            {
                Log.Global.DevErr("TryMigrateFile Failed because:" + Environment.NewLine
                                    + "   - " + ex.Message);
            }
            finally
            {
                // The source is deleted only after a copy and only if the destination file is now
                // present, so the whole step acts as a move. A failed copy never loses the
                // original.
                if(copied && File.Exists(destinationPath))
                {
                    Log.Global.Console("Deleting old install:" + Environment.NewLine
                                        + "   - " + sourcePath);

                    CommonTools.TryDeleteFile(sourcePath);
                }
            }

            return success;
        }

        public static bool TryMigrateInstall(InstallSettings source, InstallSettings destination)
        {
            // Without the source database file, nothing is moved or deleted and the caller gets
            // false.
            if (source.InstallExists == false)
            {
                return false;
            }

            Log.Global.Console("Found old install at:" + Environment.NewLine
                                + "   - " + source.ProgramDataFilePath);

            //  Try to set security directories...
            try
            {
                // When the flag is off, the destination folder must already exist. If it does not,
                // reading its access control fails, the general catch below returns false, and no
                // files are moved.
                if (Config.AutoCreateDirectories == true)
                {
                    CommonTools.TryCreateDirectoryExists(destination.ProgramDataFilePath);
                }

                Log.Global.Console("Setting security settings for:" + Environment.NewLine
                                + "   - " + destination.ProgramDataFilePath);

                // The world SID covers every user. The rule lets them read and execute the folder
                // and, through the inheritance flags, its subfolders and files. It is added to the
                // existing rules rather than replacing them.
                SecurityIdentifier securityIdentifier = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

                DirectorySecurity ds = Directory.GetAccessControl(destination.ProgramDataFilePath);
                ds.AddAccessRule(new FileSystemAccessRule(securityIdentifier,
                                                          FileSystemRights.ReadAndExecute,
                                                          InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                          PropagationFlags.None,
                                                          AccessControlType.Allow));
                Directory.SetAccessControl(destination.ProgramDataFilePath, ds);
            }
            catch(PlatformNotSupportedException ex)     //  No Windows ACLs (Mono): migrate without them
            {
                Log.Global.Warning("Directory access control not set: " + ex.Message);
            }
            catch(Exception ex)
            {
                Log.Global.Error("Failed to set directory access control because:" + Environment.NewLine
                                + "   - " + ex.Message);

                // A failure in the access step stops the migration before any file is touched.
                return false;
            }

            //  Try to migrate files...
            try
            {
                Log.Global.Console("Migrating files to new install at:" + Environment.NewLine
                                    + "   - " + destination.ProgramDataFilePath);

                // Each call catches and logs its own errors, and its result is not checked. A
                // skipped or missing file therefore does not stop the next file from being moved.
                TryMigrateFile(source.AlertsXmlPath, destination.AlertsXmlPath);
                TryMigrateFile(source.DatabasePath, destination.DatabasePath);
                TryMigrateFile(source.IniService, destination.IniService);
                TryMigrateFile(source.PulseJsonSettingsPath, destination.PulseJsonSettingsPath);
            }
            catch(Exception ex)
            {
                Log.Global.Error("Failed to migrate exting files to new install because:" + Environment.NewLine
                                + "   - " + ex.Message);

                return false;
            }

            //  Try to delete stuff
            try
            {
                // Failures here are only logged and do not change the result. An exception thrown
                // by one entry skips the remaining entries.
                foreach (TrashObj trash in source.TrashList)
                {
                    trash.TryCleanObj();
                }
            }
            catch(Exception ex)
            {
                Log.Global.StdDevErr(ex, "Failed because: ");
            }

            //  Try to clean up directories
            try
            {
                Log.Global.Console("Cleaning Up old directories:" + Environment.NewLine
                                    + "   - " + source.ProgramDataFilePath);

                // Directory.Delete without the recursive flag only removes an empty folder.
                // Anything left behind, such as a file skipped because its destination already
                // existed, keeps the old folder in place.
                if (CommonTools.IsDirectoryEmpty(source.ProgramDataFilePath))
                {
                    Log.Global.Console("Cleaning up empty directory:" + Environment.NewLine
                                        + "   - " + source.ProgramDataFilePath);

                    Directory.Delete(source.ProgramDataFilePath);

                    // The company folder is rebuilt from the source's company name. For example,
                    // when the preset layout that keeps the default company is migrated into the
                    // default instance, the company folder still holds the destination product
                    // folder, so this check finds it not empty and skips it.
                    string parentDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), source.CompanyName);
                    if (CommonTools.IsDirectoryEmpty(parentDirectory))
                    {
                        Log.Global.Console("Cleaning up empty directory:" + Environment.NewLine
                                            + "   - " + parentDirectory);

                        Directory.Delete(parentDirectory);
                    }
                    else
                    {
                        Log.Global.Console("Cleaning up skipped... directory not empty:" + Environment.NewLine
                                            + "   - " + parentDirectory);
                    }
                }
                else
                {
                    Log.Global.Console("Cleaning up skipped... directory not empty:" + Environment.NewLine
                                            + "   - " + source.ProgramDataFilePath);
                }
            }
            catch(Exception ex)
            {
                Log.Global.Error("Failed to clean up old directories because:" + Environment.NewLine
                                    + "   - " + ex.Message);

                // false is returned here even though the files have already been moved, because
                // only the folder cleanup failed.
                return false;
            }

            // true means the source database existed and the access step did not fail. Files
            // skipped or not found by TryMigrateFile still lead here.
            return true;
        }
    }
}
