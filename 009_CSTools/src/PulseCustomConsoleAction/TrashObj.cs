/*
 * Config holds a process-wide flag that Program sets from the command line. TrashObj pairs a path
 * with whether it names a file or a directory. ObjExists checks for the path with the check that
 * matches its type, and TryCleanObj deletes the item through CommonTools, treating an item that is
 * already absent as cleaned. Failures are reported on the Global log and returned as false rather
 * than thrown.
 */
using CS_Tools;
using System;
using System.IO;

namespace PulseCustomConsoleAction
{
    public class Config
    {
        private static bool _AutoCreateDirectories;

        public static bool AutoCreateDirectories {
            get { return _AutoCreateDirectories; }
            set { _AutoCreateDirectories = value; }
        }
    }

    public class TrashObj
    {     
        // Enums
        public enum TrashTypeEnum {File, Directory};

        // Fields
        private string _TrashPath = "";
        private TrashTypeEnum _TrashType;

        // Constructor
        public TrashObj(string path, TrashTypeEnum type) {
            // Both properties are set before ValidatePath runs, because it reads TrashPath.
            TrashPath = path;
            TrashType = type;

            ValidatePath();
        }//End Constructor

        // Public API
        #region Properties
        public string TrashPath {
            get { return _TrashPath; }
            private set { _TrashPath = value; }
        }
        public TrashTypeEnum TrashType {
            get { return _TrashType; }
            set { _TrashType = value; }
        }
        #endregion Properties


        /// <summary>
        /// Returns false both when the item is absent and when the check throws, so the caller
        /// cannot tell those cases apart.
        /// </summary>
        public bool ObjExists
        {
            get {
                try
                {
                    switch (TrashType)
                    {
                        case TrashTypeEnum.File:
                            return System.IO.File.Exists(TrashPath);                            
                        case TrashTypeEnum.Directory:
                            return System.IO.Directory.Exists(TrashPath);                            
                        default:
                            Log.Global.DevErr("Unhandled Case: " + TrashType.ToString());
                            return false;
                    }
                }                
                catch (Exception ex)
                {
                    Log.Global.StdDevErr(ex, "Failed because: ");
                    return false;
                }
            }
        }

        public bool TryCleanObj()
        {
            try {

                // Skip if Object does not exist
                if  (!ObjExists) { return true; }

                // Otherwise try to clean it
                Log.Global.Console("Cleaning: " + TrashPath);                 
                // The result of the delete helper becomes the result of this method.
                switch (TrashType)
                {
                    case TrashTypeEnum.File:
                        return CommonTools.TryDeleteFile(TrashPath);
                    case TrashTypeEnum.Directory:
                        return CommonTools.TryDeleteDirectory(TrashPath, true, true);
                    default:
                        Log.Global.DevErr("Unhandled Case: " + TrashType.ToString());
                        return false;
                }
            }
            catch (Exception ex)
            {
                Log.Global.DevErr("Failed because: " + Environment.NewLine + ex.Message);
                return false;
            }
        }

        #region Private
        /// <summary>
        /// Passes the path to CommonTools.IsPathStringValid with the flag false; the constructor
        /// does not act on the value it returns.
        /// </summary>
        private void ValidatePath()
        {
            CommonTools.IsPathStringValid(TrashPath, false);
        }//End
        #endregion Private

    }
}
