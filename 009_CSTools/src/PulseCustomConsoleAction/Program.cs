/*
 * Runs installer steps from the console. It first points the Global log at an installer log file
 * under the new ProgramData location. It then reads an optional developer flag and tries to
 * migrate older installs, taking the candidate settings in list order and stopping at the first
 * successful migration. Finally it starts the PulseService Windows service if it is stopped. Each
 * stage has its own try/catch, so a failed setup or migration is logged and the service start is
 * still attempted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using CS_Tools;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;
using System.ServiceProcess;

namespace PulseCustomConsoleAction
{
    class Program
    {
        static void Main(string[] args)
        {
            // Global has no consumers registered in this program, so its messages go only to the
            // log file; this is the one line written straight to the console.
            Console.WriteLine("Please see something!!!");

            //  Try to setup log
            try
            {
                InstallSettings newSettings = new InstallSettings();

                string pathLog = Path.Combine(newSettings.ProgramDataFilePath, "Logs", "Installer", "PulseInstaller.log");
                // The arguments are: create the directory if missing, no timestamp in the name,
                // and delete any previous log.
                if (Log.Global.InitLogFile(pathLog, true, false, true) == false)
                {
                    // If InitLogFile failed, file output may still be off, so this message can be
                    // dropped.
                    Log.Global.DevErr("Failed to initialize the log path... but who is listening anyway?");
                }

                Log.Global.Console("Installing your new Pulse software");

                if (args.Count() >= 1)
                {
                    // Only an exact match on the first argument turns on developer mode; any other
                    // arguments are ignored.
                    if (args[0] == "--AutoCreateDirectories")
                    {
                        Config.AutoCreateDirectories = true;
                        Log.Global.Console("AutoCreateDirectories selected... running in developer mode");
                    }
                }

                Log.Global.Console("ProgramDataFilePath:" + Environment.NewLine
                                    + "   - " + newSettings.ProgramDataFilePath);

                //  Try migration
                using (new Container())
                {
                    //  Load old install versions
                    List<InstallSettings> availableOldInstallSettings = new List<InstallSettings>();
                    availableOldInstallSettings.Add(InstallSettings.SettingsV1_3);
                    availableOldInstallSettings.Add(InstallSettings.SettingsV1_0);

                    bool migrationSucess = false;
                    // The first migration that succeeds ends the loop, so later entries are tried
                    // only when earlier ones report no migration.
                    foreach (InstallSettings oldInstall in availableOldInstallSettings)
                    {
                        if (InstallSettings.TryMigrateInstall(oldInstall, newSettings))
                        {
                            Log.Global.Console("Migration finished from:" + Environment.NewLine
                                                + "   - " + oldInstall.ProgramDataFilePath);

                            migrationSucess = true;
                            break;
                        }
                    }

                    if(!migrationSucess)
                    {
                        Log.Global.Console("No legacy install found");
                    }
                }
            }
            catch(Exception ex)
            {
                Log.Global.Error("Failed to migrate old install because:" + Environment.NewLine
                                    + "   - " + ex.Message);
            }

            //  Lets restart me!!!
            try
            {
                Log.Global.Console("Starting PulseService");
                ServiceController serviceControler = new ServiceController();
                serviceControler.ServiceName = "PulseService";

                TimeSpan startLimit;
                // Twenty seconds; if the service has not reached Running by then, WaitForStatus
                // throws and the catch below logs it.
                startLimit = new TimeSpan(0, 0, 20);

                // Any status other than Stopped, including pending or paused states, is reported
                // as already running.
                if (serviceControler.Status == ServiceControllerStatus.Stopped)
                {
                    serviceControler.Start();
                    serviceControler.WaitForStatus(ServiceControllerStatus.Running, startLimit);

                    Log.Global.Console("PulseService running!");
                }
                else
                {
                    Log.Global.Warning("Pulse Service already running...");
                }
            }
            catch(Exception ex)
            {
                Log.Global.Error("Failed to start PulseService because:" + Environment.NewLine
                                    + "   - " + ex.Message); 
            }

            Log.Global.Console("Installation Complete");
        }
    }
}
