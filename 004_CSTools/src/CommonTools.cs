/*
 * Static helpers for turning loosely typed values into numbers or text, checking and normalizing
 * path strings, creating, moving and deleting files and folders, and converting air pressure
 * values given in PSI. Numeric parsing defaults to the shared DefaultCulture, which starts as the
 * invariant culture. Most file and folder helpers catch exceptions and return false or a fallback
 * value instead of throwing, logging through Log.Global as they go. Several build on each other:
 * AppendToFile calls TouchFile, TryMoveFile calls TryDeleteFile, TryDeleteDirectory calls
 * IsPathStringValid and IsDirectoryEmpty, and IsPathSame calls NormalizePath.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;




namespace CS_Tools
{
    public class CommonTools
    {
        /// <summary>
        /// The units handled by convertToAirPressureUnits and convertFromAirPressureUnits; PSI is
        /// the base unit both methods take in or return, so PSIUnits passes values through
        /// unchanged.
        /// </summary>
        public enum AirPressureUnitsEnum
        {
            PSIUnits,
            BarsUnits,
            MPascalUnits
        }

        public static CultureInfo _DefaultCulture = CultureInfo.InvariantCulture;

        public static CultureInfo DefaultCulture
        {
            get
            {
                return _DefaultCulture;
            }
            set
            {
                _DefaultCulture = value;
            }
        }

        /// <summary>
        /// Null and any object not implementing IConvertible give 0. Convertible values get a null
        /// format provider, so strings are read with the current thread culture rather than
        /// DefaultCulture, and values that can't be converted throw to the caller.
        /// </summary>
        public static double objToDouble(object o)
        {
            IConvertible convObject = o as IConvertible;
            if (convObject != null)
                return convObject.ToDouble(null);
            else
                return 0;
        }

        /// <summary>
        /// Same rules as objToDouble; a double is rounded to the nearest integer with halves going
        /// to even, so 2.5 gives 2, and values outside the Int32 range throw OverflowException.
        /// </summary>
        public static int objToInt32(object o)
        {
            IConvertible convObject = o as IConvertible;
            if (convObject != null)
                return convObject.ToInt32(null);
            else
                return 0;
        }

        /// <summary>
        /// Null or a non-IConvertible object gives an empty string; convertible values are
        /// formatted with the current thread culture.
        /// </summary>
        public static string objToString(object o)
        {
            IConvertible convObject = o as IConvertible;
            if (convObject != null)
                return convObject.ToString(null);
            else
                return "";
        }

        /// <summary>
        /// Parses with NumberStyles.Any and DefaultCulture; under the invariant default, "1,234.5"
        /// gives 1234.5 and "abc" gives 0 after logging.
        /// </summary>
        public static double ToDouble(String value)
        {
            return ToDouble(value, NumberStyles.Any, DefaultCulture);
        }
        
        /// <summary>
        /// TryParse leaves numVal at 0 on failure, so unparsable text, null and empty input all
        /// return 0, which only the log distinguishes from a real zero. The catch handles the
        /// ArgumentException TryParse raises for an invalid numberStyle, such as one including
        /// AllowHexSpecifier.
        /// </summary>
        public static double ToDouble(String value, NumberStyles numberStyle, IFormatProvider formatProvider)
        {
            double numVal = 0;
            try
            {
                if (!double.TryParse(value, numberStyle, formatProvider, out numVal))
                {
                    Log.Global.DevErr("Not a double" + value);
                }
                return numVal;
            }
            catch (Exception e)
            {
                Log.Global.DevErr("Not a double" + value + Environment.NewLine + e.Message);
                return numVal;
            }
        }
        
        /// <summary>
        /// NumberStyles.Any allows a decimal point, so "12.00" parses to 12, but "12.5" fails and
        /// returns 0, as does any value beyond the Int32 range.
        /// </summary>
        public static int ToInt32(String value)
        {
            return ToInt32(value, NumberStyles.Any, DefaultCulture);
        }
        
        public static int ToInt32(String value, NumberStyles numberStyle, IFormatProvider formatProvider)
        {
            int intval = 0;
            try
            {
                if (!int.TryParse(value, numberStyle, formatProvider, out intval))
                {
                    Log.Global.DevErr("Not an Int32" + value);
                }
                return intval;
            }
            catch (Exception e1)
            {
                Log.Global.DevErr("Not an Int32" + value + Environment.NewLine + e1.Message);
                return intval;
            }
        }

        /// <summary>
        /// Test if we can write to a folder
        /// From http://stackoverflow.com/a/40693811/23354
        /// </summary>
        /// <param name="dirPath"></param>
        /// <param name="throwIfFails"></param>
        /// <returns></returns>
        public static bool IsDirectoryWritable(string dirPath, bool throwIfFails = false)
        {
            // File.Create truncates any existing file of the same name, so a random name keeps the
            // probe away from real files.
            string randomName = Path.GetRandomFileName();

            try
            {
                // The file is opened with a one-byte buffer and DeleteOnClose and disposed at
                // once, so a successful probe leaves nothing in the folder. Any failure, including
                // a null dirPath, a missing folder or denied access, lands in the catch.
                using (File.Create(Path.Combine(dirPath, randomName), 1, FileOptions.DeleteOnClose)) {}
                return true;
            }
            catch (Exception e)
            {
                if (throwIfFails)
                {
                    // write the random path out of the exception message so we don't display
                    // rando file names to the user. The user doesn't care about them.
                    var message = e.Message.Replace(randomName, "");
                    
                    // Whatever exception occurred, such as DirectoryNotFoundException, the caller
                    // receives an UnauthorizedAccessException carrying only the cleaned message.
                    throw new UnauthorizedAccessException(message);
                }
                else
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Check if we have write access to a folder
        /// From http://stackoverflow.com/a/1410169/23354
        /// </summary>
        public static bool HasWriteAccessToFolder(string folderPath)
        {
            // Only UnauthorizedAccessException is caught, so other exceptions from
            // GetAccessControl reach the caller. Once permissions can be read, the write probe
            // decides, and it is called without throwIfFails so it answers false instead of
            // throwing.
            try
            {
                // Attempt to get a list of security permissions from the folder. 
                // This will raise an exception if we do not have access to view the permissions. 
                System.IO.Directory.GetAccessControl(folderPath);
                return IsDirectoryWritable(folderPath);
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
        
        /// <summary>
        /// This is wrapper for Path.GetFullPath that tells us if a path string is valid
        /// or not.
        /// 
        /// When you deal with a path, you have to first check if its valid or not
        /// even before you check if it exists. If the path is invalid, GetFullPath
        /// throws an exception telling us as much.
        /// 
        /// More details at:
        /// http://msdn.microsoft.com/en-us/library/system.io.path.getfullpath.aspx
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsPathStringValid(string path, bool throwIfFails = false)
        {
            // Null, empty and whitespace-only paths return false even when throwIfFails is set.
            // Otherwise only whether Path.GetFullPath throws matters; its result is discarded. A
            // relative path passes because it is resolved against the current directory, and
            // nothing checks that the path exists.
            try
            {
                // Well, if it's null or empty, there's no point throwing
                var trimmedPath = path;
                if (String.IsNullOrWhiteSpace(trimmedPath))
                {
                    return false;
                }

                Path.GetFullPath(path);

                return true;
            }
            catch
            {
                if (throwIfFails)
                    throw;
                
                return false;
            }
        } // public static bool IsPathStringValid(string path)
        
        /// <summary>
        /// Method to normalize the path
        /// 
        /// From http://stackoverflow.com/a/24380801/23354
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string NormalizePath(string path)
        {
            // new Uri needs an absolute path or URI, so a relative or null path throws and is
            // returned unchanged after logging. An absolute one loses trailing separators and is
            // upper-cased, so "C:\Temp\" and "c:\temp" both become "C:\TEMP".
            try
            {
                return Path.GetFullPath(new Uri(path).LocalPath)
                           .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                           .ToUpperInvariant();
            }
            catch (Exception ex)
            {
                Log.Global.Error("NormalizePath for " + path + " failed because: " + ex.Message);
                return path;
            }
        }
        
        /// <summary>
        /// From http://stackoverflow.com/a/24380801/23354
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <returns></returns>
        public static bool IsPathSame(string path1, string path2)
        {
            // Ordinal comparison after normalization, so case and trailing separators are ignored;
            // a side that can't be normalized is compared as its raw string.
            return NormalizePath(path1) == NormalizePath(path2);
        }
        
        /// <summary>
        /// An existing file is neither opened nor written; only a missing file is created, after
        /// its parent folder when that is named and absent. The stream from File.Create is disposed
        /// at once so the handle doesn't block later writers such as AppendToFile.
        /// </summary>
        public static bool TouchFile(string path)
        {
            try
            {
                if(!File.Exists(path))
                {
                    // if filepath doesnt exist, make sure the parent folder does
                    var parentFolder = Path.GetDirectoryName(path);
                    // GetDirectoryName gives null for a root and an empty string for a bare file
                    // name; in those cases no folder is created and the file goes where the path
                    // resolves.
                    if(!string.IsNullOrEmpty(parentFolder) && !Directory.Exists(parentFolder))
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                    
                    // make the file
                    File.Create(path).Dispose();
                }
                
                return true;
            }
            catch(Exception ex)
            {
                Log.Global.Error("AppendToFile path=" + path + " failed because: " + Environment.NewLine + ex.Message);
                return false;
            }
        }
        
        /// <summary>
        /// TouchFile runs first because File.AppendAllText creates a missing file but not a missing
        /// folder; a false from it has already been logged. The message is appended exactly as
        /// given, with no newline added.
        /// </summary>
        public static bool AppendToFile(string path, string message)
        {
            try
            {
                if(!TouchFile(path))
                {
                    return false;
                }
                
                File.AppendAllText(path, message);
                return true;
            }
            catch(Exception ex)
            {
                Log.Global.Error("AppendToFile path=" + path + " failed because: " + Environment.NewLine + ex.Message);
                return false;
            }
        }
        
        /// <summary>
        /// From http://stackoverflow.com/a/12500300/23354
        /// </summary>
        /// <param name="functionName"></param>
        /// <returns></returns>
        public static string ReflectionFunctionName([CallerMemberName] string functionName = "")
        {
            // With no argument, the language fills functionName with the calling member's name, so
            // a call from inside TouchFile returns "TouchFile"; an explicit argument is returned
            // as passed.
            return functionName;
        }
        
        /// <summary>
        /// True when the folder already exists or was created, along with any missing parent
        /// folders; a path naming an existing file, or any other failure, is logged and gives
        /// false.
        /// </summary>
        public static bool TryCreateDirectoryExists(string path)
        {
            try
            {
                if(Directory.Exists(path))
                {
                    return true;
                }
                
                Directory.CreateDirectory(path);
                return true;
            }
            catch(Exception ex)
            {
                Log.Global.Error("TryCreateDirectoryExists failed because: " + Environment.NewLine + ex.Message);
                return false;
            }
        }
        
        /// <summary>
        /// True means the file was absent or has now been deleted, which lets TryMoveFile treat a
        /// missing destination as cleared. File.Exists also reports false for null, invalid or
        /// inaccessible paths, and those return true here without a delete attempt.
        /// </summary>
        public static bool TryDeleteFile(string path)
        {
            try
            {
                if(!File.Exists(path))
                {
                    return true; // If file doesnt exist it's already deleted
                }
                
                File.Delete(path);
                return true;
            }
            catch(Exception ex)
            {
                Log.Global.Error("TryDeleteFile(" + path + ") failed because: " + Environment.NewLine + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Any stops at the first entry, so at most one file or subfolder is read. An error such as
        /// a missing folder is logged and reported as not empty, which makes TryDeleteDirectory
        /// refuse to delete.
        /// </summary>
        public static bool IsDirectoryEmpty(string path)
        {
            try
            {
                return !Directory.EnumerateFileSystemEntries(path).Any();
            }
            catch(Exception ex)
            {
                Log.Global.Error("IsDirectoryEmpty(" + path + ") failed because: " + Environment.NewLine + ex.Message);
                return false;
            }
        }
        
        /// <summary>
        ///  Inspired by http://stackoverflow.com/a/3775212/23354
        /// </summary>
        /// <param name="path"></param>
        /// <param name="recursive"></param>
        /// <param name="deleteIfNotEmpty"></param>
        /// <returns></returns>
        public static bool TryDeleteDirectory(string path, bool recursive = false, bool deleteIfNotEmpty = false)
        {
            // Order matters: an invalid path string fails before any file system call, a missing
            // folder counts as already deleted, and a non-empty folder is refused without logging
            // unless deleteIfNotEmpty is set. With deleteIfNotEmpty true but recursive false,
            // Directory.Delete throws on a non-empty folder, so the call logs and returns false;
            // removing contents needs both flags.
            try
            {
                if (!IsPathStringValid(path))
                {
                    Log.Global.Error("TryDeleteDirectory(" + path + ") failed because: " + Environment.NewLine + "Path is not valid");
                    return false;
                }

                if (!Directory.Exists(path))
                {
                    return true;
                }

                if (!deleteIfNotEmpty && !IsDirectoryEmpty(path))
                {
                    return false;
                }

                Directory.Delete(path, recursive);
                return true;
            }
            catch (Exception ex)
            {
                Log.Global.Error("TryDeleteDirectory(" + path + ") failed because: " + Environment.NewLine + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Inspired by http://stackoverflow.com/a/990255/23354
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="destinationPath"></param>
        /// <param name="overwriteDestination"></param>
        /// <returns></returns>        
        public static bool TryMoveFile(string sourcePath, string destinationPath, bool overwriteDestination = false)
        {
            // Checks run in order: the source must exist, an existing destination is refused
            // unless overwriteDestination is set, and with that flag TryDeleteFile clears the
            // destination, succeeding when nothing is there.
            try
            {
                if (!File.Exists(sourcePath))
                {
                    Log.Global.Error("TryMoveFile failed because: " + Environment.NewLine + "sourcePath"+ sourcePath + " does not exist ");
                    return false;
                }
                if(!overwriteDestination && File.Exists(destinationPath))
                {
                    Log.Global.Error("TryMoveFile failed because: " + Environment.NewLine + "destinationPath" + destinationPath + " already exists ");
                    return false;
                }
                if(overwriteDestination && !TryDeleteFile(destinationPath))
                {
                    Log.Global.Error("TryMoveFile failed because: " + Environment.NewLine + "destinationPath" + destinationPath + " already exists and could not be deleted");
                    return false;
                }
                
                // The destination has already been deleted by this point, so if File.Move throws,
                // the earlier destination file is not restored.
                File.Move(sourcePath, destinationPath);
                return true;
            }
            catch (Exception ex)
            {
                Log.Global.Error("TryMoveFile(" + sourcePath + ", " + destinationPath + ") failed because: " + Environment.NewLine + ex.Message);
                return false;
            }
        }
        
        /// <summary>
        /// The input is in PSI and is multiplied by the unit's factor; for 100 PSI, BarsUnits gives
        /// 6.889999657869339 and MPascalUnits gives 0.6889999844133854. A value outside the three
        /// members, such as a cast integer, is logged and returned unchanged.
        /// </summary>
        public static double convertToAirPressureUnits(double airPressureValuePSI, CommonTools.AirPressureUnitsEnum convertUnits)
        {
            switch(convertUnits)
            {
                case CommonTools.AirPressureUnitsEnum.BarsUnits:
                    return airPressureValuePSI * 0.06889999657869339;
                
                case CommonTools.AirPressureUnitsEnum.MPascalUnits:
                    return airPressureValuePSI * 0.006889999844133854;
                
                case CommonTools.AirPressureUnitsEnum.PSIUnits:
                    return airPressureValuePSI;
                
                default:
                    Log.Global.DevErr("Unhnadled case: " + convertUnits);
                    return airPressureValuePSI;
            }
        }
        
        /// <summary>
        /// Inverse of convertToAirPressureUnits: value is in the given unit and is divided by the
        /// same factor to give PSI, so 6.889999657869339 in BarsUnits gives 100, and a round trip
        /// matches the input up to floating-point rounding.
        /// </summary>
        public static double convertFromAirPressureUnits(double value, CommonTools.AirPressureUnitsEnum convertUnits)
        {
            switch(convertUnits)
            {
                case CommonTools.AirPressureUnitsEnum.BarsUnits:
                    return value / 0.06889999657869339;
                
                case CommonTools.AirPressureUnitsEnum.MPascalUnits:
                    return value / 0.006889999844133854;
                
                case CommonTools.AirPressureUnitsEnum.PSIUnits:
                    return value;
                
                default:
                    Log.Global.DevErr("Unhnadled case: " + convertUnits);
                    return value;
            }
        }
    }
}
