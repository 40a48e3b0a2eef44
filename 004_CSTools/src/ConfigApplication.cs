/*
 * Holds the paths of the running application: install folder, configuration, log and working
 * folders, and the executable's name and full path. Each getter fills its field on the first read
 * while it is null, empty or whitespace: the install folder and executable values from the current
 * process's main module file, the other three from the process current directory. Later reads
 * return the stored value. A failure is logged and replaced by the marker "SystemErrorDetected",
 * which then sticks because it isn't blank; the WorkingDirectory setter also moves the process
 * current directory.
 */
using System;
using System.Diagnostics;
using System.IO;




namespace CS_Tools
{
    public class ConfigApplication
    {
        /// <summary>
        /// Blank means not yet determined; a getter resolves a blank field again on its next read,
        /// so assigning null, empty or whitespace through a setter resets that value.
        /// </summary>
        private string _InstallDirectory = "";
        private string _ConfigDirectory = "";
        private string _LogDirectory = "";
        private string _WorkingDirectory = "";
        private string _ExecutableName = "";
        private string _ExecutablePath = "";

        private string ProcessDirectory(string newDir)
        {
            if(CommonTools.IsPathStringValid(newDir))
            {
                return newDir;
            }
            else
            {
                return "NOT INITIALIZED";
            }
        }

        public string InstallDirectory
        {
            get
            {
                try
                {
                    if(String.IsNullOrWhiteSpace(_InstallDirectory))
                    {
                        _InstallDirectory = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
                    }
                    return _InstallDirectory;
                }
                catch(Exception e)
                {
                    Log.Global.DevErr("Failed to determine InstallDirectory because: " + Environment.NewLine + e.Message);
                    // The marker is stored rather than just returned, so a failure isn't retried
                    // on later reads until a setter assigns a blank value.
                    _InstallDirectory = "SystemErrorDetected";
                    return _InstallDirectory;
                }
            }
            set
            {
                _InstallDirectory = value;
            }
        }

        public string ConfigDirectory
        {
            get
            {
                try
                {
                    if (String.IsNullOrWhiteSpace(_ConfigDirectory))
                    {
                        // Taken from the current directory at the moment of first read, so the
                        // result depends on whether that read comes before or after the
                        // WorkingDirectory setter.
                        _ConfigDirectory = Directory.GetCurrentDirectory();
                    }
                    return _ConfigDirectory;
                }
                catch (Exception e)
                {
                    Log.Global.DevErr("Failed to determine ConfigDirectory because: " + Environment.NewLine + e.Message);
                    _ConfigDirectory = "SystemErrorDetected";
                    return _ConfigDirectory;
                }
            }
            set
            {
                _ConfigDirectory = value;
            }
        }

        public string LogDirectory
        {
            get
            {
                try
                {
                    if (String.IsNullOrWhiteSpace(_LogDirectory))
                    {
                        // If WorkingDirectory is set to D:\Data and the switch succeeds before the
                        // first read here, LogDirectory becomes D:\Data; read earlier, it keeps
                        // the previous current directory.
                        _LogDirectory = Directory.GetCurrentDirectory();
                    }
                    return _LogDirectory;
                }
                catch (Exception e)
                {
                    Log.Global.DevErr("Failed to determine LogDirectory because: " + Environment.NewLine + e.Message);
                    _LogDirectory = "SystemErrorDetected";
                    return _LogDirectory;
                }
            }
            set
            {
                _LogDirectory = value;
            }
        }

        public string WorkingDirectory
        {
            get
            {
                try
                {
                    if (String.IsNullOrWhiteSpace(_WorkingDirectory))
                    {
                        _WorkingDirectory = Directory.GetCurrentDirectory();
                    }
                    return _WorkingDirectory;
                }
                catch (Exception e)
                {
                    Log.Global.DevErr("Failed to determine _exampleDirectory because: " + Environment.NewLine + e.Message);
                    _WorkingDirectory = "SystemErrorDetected";
                    return _WorkingDirectory;
                }
            }
            set
            {
                // Stored before switching, so the getter returns the new value even when
                // SetCurrentDirectory fails below and the process stays in the old folder.
                _WorkingDirectory = value;

                var existingWorkingDir = "";
                try
                {
                    existingWorkingDir = Directory.GetCurrentDirectory();
                    Log.Global.DevErr("Current Dir= : " + existingWorkingDir + " Working Directory= " + _WorkingDirectory);

                    // IsPathSame skips the switch when the folders differ only in case or trailing
                    // separators; a relative value can't be normalized, so it is compared as raw
                    // text and then resolved against the current directory by SetCurrentDirectory.
                    if (!CommonTools.IsPathSame(existingWorkingDir, _WorkingDirectory))
                    {
                        Log.Global.DevErr("Setting Working Dir to " + _WorkingDirectory);
                        Directory.SetCurrentDirectory(_WorkingDirectory);
                    }
                }
                catch (Exception e)
                {
                    // A missing folder, a null value or any other error is only logged, not
                    // thrown; after a null assignment the getter reads the current directory
                    // again.
                    Log.Global.Error("Failed to switch working directory because: " + Environment.NewLine + e.Message);
                }
            }
        }

        public string ExecutableName
        {
            get
            {
                try
                {
                    if (String.IsNullOrWhiteSpace(_ExecutableName))
                    {
                        // Only the file name part, while ExecutablePath keeps the full path from
                        // the same source; the two are stored separately, so setting one doesn't
                        // change the other.
                        _ExecutableName = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
                    }
                    return _ExecutableName;
                }
                catch (Exception e)
                {
                    Log.Global.DevErr("Failed to determine _exampleDirectory because: " + Environment.NewLine + e.Message);
                    _ExecutableName = "SystemErrorDetected";
                    return _ExecutableName;
                }
            }
            set
            {
                _ExecutableName = value;
            }
        }

        public string ExecutablePath
        {
            get
            {
                try
                {
                    if (String.IsNullOrWhiteSpace(_ExecutablePath))
                    {
                        _ExecutablePath = Process.GetCurrentProcess().MainModule.FileName;
                    }
                    return _ExecutablePath;
                }
                catch (Exception e)
                {
                    Log.Global.DevErr("Failed to determine _exampleDirectory because: " + Environment.NewLine + e.Message);
                    _ExecutablePath = "SystemErrorDetected";
                    return _ExecutablePath;
                }
            }
            set
            {
                _ExecutablePath = value;
            }
        }
    }
}
