/*
 * Static helpers for converting loosely typed values and strings to numbers, checking, normalizing
 * and comparing file-system paths, creating, appending to, moving and deleting files and
 * directories, and converting air pressure from PSI. Most helpers catch exceptions, log them
 * through Log.Global and return false, 0 or the input instead of throwing. Several build on each
 * other: AppendToFile calls TouchFile, TryMoveFile calls TryDeleteFile, TryDeleteDirectory calls
 * IsPathStringValid and IsDirectoryEmpty, and IsPathSame calls NormalizePath. The one-argument
 * string parsers share the static DefaultCulture.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;


namespace CS_Tools
{
    public class CommonTools
    {
        public static CultureInfo _DefaultCulture = CultureInfo.InvariantCulture;
        public static CultureInfo DefaultCulture
        {
            get { return _DefaultCulture; }
            set { _DefaultCulture = value; }
        }

        /// <summary>
        /// A null or non-IConvertible object gives 0, but a convertible value that cannot be
        /// converted, such as the string "abc", throws instead of returning 0.
        /// </summary>
        public static double objToDouble(Object o)
        {
            if (o is System.IConvertible)
            {
                return ((System.IConvertible)o).ToDouble(null);
            }

            return 0;
        }

        public static int objToInt32(Object o)
        {
            if (o is System.IConvertible)
            {
                return ((System.IConvertible)o).ToInt32(null);
            }

            return 0;
        }

        /// <summary>
        /// Non-IConvertible objects, null included, give an empty string rather than null.
        /// </summary>
        public static string objToString(Object o)
        {
            if (o is System.IConvertible)
            {
                return ((System.IConvertible)o).ToString(null);
            }

            return "";
        }

        public static double ToDouble(string value)
        {
            // NumberStyles.Any with the invariant culture accepts "1,234.5" as 1234.5; "abc" logs
            // and returns 0, which callers cannot tell apart from a parsed "0".
            return ToDouble(value, NumberStyles.Any, DefaultCulture);
        }

        public static double ToDouble(string value, NumberStyles numberStyle, IFormatProvider formatProvider)
        {
            double result = 0.0;
            try
            {
                // TryParse sets result to 0 on failure, so the logged failure still returns 0; the
                // catch covers exceptions TryParse can throw itself, such as an invalid
                // NumberStyles combination.
                if (!double.TryParse(value, numberStyle, formatProvider, out result))
                {
                    Log.Global.DevErr("Not a double" + value, nameof(ToDouble));
                }

                return result;
            }
            catch (Exception e)
            {
                Log.Global.DevErr("Not a double" + value + Environment.NewLine + e.Message, nameof(ToDouble));
                return result;
            }
        }

        public static int ToInt32(string value)
        {
            // Because NumberStyles.Any allows a decimal point, "12.0" parses as 12, while "12.5"
            // or an out-of-range "3000000000" fails, logs and returns 0.
            return ToInt32(value, NumberStyles.Any, DefaultCulture);
        }

        public static int ToInt32(string value, NumberStyles numberStyle, IFormatProvider formatProvider)
        {
            int result = 0;

            try
            {
                if (!int.TryParse(value, numberStyle, formatProvider, out result))
                {
                    Log.Global.DevErr("Not an Int32" + value, nameof(ToInt32));
                }

                return result;
            }
            catch (Exception e)
            {
                Log.Global.DevErr("Not an Int32" + value + Environment.NewLine + e.Message, nameof(ToInt32));

                return result;
            }
        }

        public static bool IsDirectoryWritable(string dirPath, bool throwIfFails = false)
        {
            string my_file_name = Path.GetRandomFileName();

            try
            {
                // The random name avoids clashing with existing files; a buffer of 1 and
                // DeleteOnClose mean the probe file is removed as soon as the empty using block
                // disposes it.
                using (FileStream fs = File.Create(Path.Combine(dirPath, my_file_name), 1, FileOptions.DeleteOnClose))
                { }

                return true;
            }
            catch (Exception e)
            {
                // The original exception type is replaced by UnauthorizedAccessException, and the
                // random probe file name is stripped from its message.
                if (throwIfFails)
                    throw new UnauthorizedAccessException(e.Message.Replace(my_file_name, ""));
                else
                    return false;
            }
        }

        public static bool HasWriteAccessToFolder(string folderPath)
        {
            try
            {
                // This reads the folder's ACL and then tries a write. Exceptions other than
                // UnauthorizedAccessException propagate to the caller.
                Directory.GetAccessControl(folderPath);

                // Called without throwIfFails, so a failed write probe returns false instead of
                // throwing.
                return IsDirectoryWritable(folderPath);
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        public static bool IsPathStringValid(string path, bool throwIfFails = false)
        {
            try
            {
                // Null or whitespace returns false even when throwIfFails is set.
                if (string.IsNullOrWhiteSpace(path))
                {
                    return false;
                }

                // Only used for its exceptions, for example on invalid path characters; the result
                // is discarded.
                Path.GetFullPath(path);

                return true;
            }
            catch
            {
                if (throwIfFails)
                {
                    // The bare throw keeps the original exception and stack trace.
                    throw;
                }

                return false;
            }
        }

        public static string NormalizePath(string path)
        {
            try
            {
                // Uri needs an absolute path, so a relative one throws and falls through to the
                // catch; "c:\Temp\..\Data\" becomes "C:\DATA" after resolving "..", trimming
                // separators and uppercasing for case-insensitive comparison.
                return Path.GetFullPath(new Uri(path).LocalPath)
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                    .ToUpperInvariant();
            }
            catch (Exception e)
            {
                Log.Global.Error("NormalizePath for " + path + " failed because: " + e.Message);
                // On failure the raw input comes back unchanged, not normalized.
                return path;
            }
        }

        public static bool IsPathSame(string path1, string path2)
        {
            // If only one path fails to normalize, a raw string is compared against a normalized
            // one, which usually yields false.
            return NormalizePath(path1) == NormalizePath(path2);
        }

        public static bool TouchFile(string path)
        {
            try
            {
                // An existing file is left untouched; only a missing file is created.
                if (!File.Exists(path))
                {
                    // An empty directory name means a bare file name relative to the current
                    // directory, so no folder is created.
                    if (!string.IsNullOrEmpty(Path.GetDirectoryName(path)) && !Directory.Exists(Path.GetDirectoryName(path)))
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                    // File.Create returns an open stream; disposing it at once releases the handle
                    // so the file can be written next.
                    File.Create(path).Dispose();
                }

                return true;
            }
            catch (Exception e)
            {
                Log.Global.Error("AppendToFile path=" + path + " failed because: " + Environment.NewLine + e.Message);
                return false;
            }
        }

        public static bool AppendToFile(string path, string message)
        {
            try
            {
                // TouchFile first creates any missing parent directory, which AppendAllText would
                // not do on its own.
                if (!TouchFile(path))
                    return false;

                File.AppendAllText(path, message);
                return true;
            }
            catch (Exception e)
            {
                Log.Global.Error("AppendToFile path=" + path + " failed because: " + Environment.NewLine + e.Message);
                return false;
            }
        }

        // Setting the default param to empty ("") will return the name of the enclosing function
        public static string ReflectionFunctionName([CallerMemberName] string functionName = "")
        {

            return functionName;
        }


        public static bool TryCreateDirectoryExists(string path)
        {
            try
            {
                // An existing directory counts as success, so this returns true whenever the
                // directory is present afterwards.
                if (Directory.Exists(path))
                    return true;

                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception e)
            {
                Log.Global.Error(nameof(TryCreateDirectoryExists) + " failed because: " + Environment.NewLine + e.Message);
                return false;
            }
        }

        public static bool TryDeleteFile(string path)
        {
            try
            {
                // A missing file counts as success; TryMoveFile relies on this when clearing a
                // destination that does not exist.
                if (!File.Exists(path))
                    return true;

                File.Delete(path);
                return true;
            }
            catch (Exception e)
            {
                Log.Global.Error(nameof(TryDeleteFile) + "(" + path + ")" + " failed because: " + Environment.NewLine + e.Message);
                return false;
            }
        }

        public static bool IsDirectoryEmpty(string path)
        {
            try
            {
                // On any error, such as a missing directory, this returns false, so callers treat
                // an unreadable directory as non-empty.
                return !Directory.EnumerateFileSystemEntries(path).Any();
            }
            catch (Exception e)
            {
                Log.Global.Error(nameof(IsDirectoryEmpty) + "(" + path + ")" + " failed because: " + Environment.NewLine + e.Message);
                return false;
            }
        }

        public static bool TryDeleteDirectory(string path, bool recursive = false, bool deleteIfNotEmpty = false)
        {
            try
            {
                if (!IsPathStringValid(path, false))
                {
                    Log.Global.Error(nameof(TryDeleteDirectory) + "(" + path + ")" + " failed because: "
                        + Environment.NewLine + "Path is not valid");
                    return false;
                }

                if (!Directory.Exists(path))
                    return true;

                // With deleteIfNotEmpty false, a non-empty directory returns false without
                // logging.
                if (!deleteIfNotEmpty)
                    if (!IsDirectoryEmpty(path))
                        return false;

                // If deleteIfNotEmpty is true but recursive is false, deleting a non-empty
                // directory throws and the catch returns false.
                Directory.Delete(path, recursive: recursive);
                return true;
            }
            catch (Exception e)
            {
                Log.Global.Error(nameof(TryDeleteDirectory) + "(" + path + ")" + " failed because: " + Environment.NewLine + e.Message);
                return false;
            }
        }

        public static bool TryMoveFile(string sourcePath, string destinationPath, bool overwriteDestination = false)
        {
            try
            {
                if (!File.Exists(sourcePath))
                {
                    Log.Global.Error(nameof(TryMoveFile) + " failed because: " + Environment.NewLine
                        + nameof(sourcePath) + sourcePath + " does not exist ");
                    return false;
                }

                if (!overwriteDestination)
                {
                    if (File.Exists(destinationPath))
                    {
                        Log.Global.Error(nameof(TryMoveFile) + " failed because: " + Environment.NewLine
                            + nameof(destinationPath) + destinationPath + " already exists ");
                        return false;
                    }
                }

                // Deleting the destination first is needed because File.Move throws if the
                // destination exists; a missing destination passes since TryDeleteFile returns
                // true for it.
                if (overwriteDestination)
                {
                    if (!TryDeleteFile(destinationPath))
                    {
                        Log.Global.Error(nameof(TryMoveFile) + " failed because: " + Environment.NewLine
                            + nameof(destinationPath) + destinationPath + " already exists and could not be deleted");
                        return false;
                    }
                }

                File.Move(sourcePath, destinationPath);

                return true;
            }
            catch (Exception e)
            {
                Log.Global.Error(nameof(TryMoveFile) + "(" + sourcePath + ", " + destinationPath + ")"
                    + " failed because: " + Environment.NewLine + e.Message);
                return false;
            }
        }

        // ENUMS
        // AirPressureUnits
        public enum AirPressureUnitsEnum { PSIUnits, BarsUnits, MPascalUnits };

        /// <summary>
        /// Input is always in PSI; for example 100 PSI to BarsUnits gives about 6.89, and to
        /// MPascalUnits about 0.689.
        /// </summary>
        public static double convertToAirPressureUnits(double airPressureValuePSI, AirPressureUnitsEnum convertUnits)
        {
            switch (convertUnits)
            {
                case AirPressureUnitsEnum.BarsUnits:
                    return airPressureValuePSI * 0.068899996578693390;
                case AirPressureUnitsEnum.MPascalUnits:
                    return airPressureValuePSI * 0.0068899998441338540;
                case AirPressureUnitsEnum.PSIUnits:
                    return airPressureValuePSI;
                default:
                    // Reached only for an enum value outside the declared members, for example a
                    // cast integer; it logs and returns the PSI value unchanged.
                    Log.Global.DevErr("Unhnadled case: " + convertUnits.ToString(), nameof(convertToAirPressureUnits));
                    return airPressureValuePSI;
            }
        }
        /// <summary>
        /// Inverse of convertToAirPressureUnits, dividing by the same factors, so 6.89 in BarsUnits
        /// returns about 100 PSI and a round trip yields the starting value up to floating-point
        /// rounding.
        /// </summary>
        public static double convertFromAirPressureUnits(double value, AirPressureUnitsEnum convertUnits)
        {
            switch (convertUnits)
            {
                case AirPressureUnitsEnum.BarsUnits:
                    return value / 0.068899996578693390;
                case AirPressureUnitsEnum.MPascalUnits:
                    return value / 0.0068899998441338540;
                case AirPressureUnitsEnum.PSIUnits:
                    return value;
                default:
                    Log.Global.DevErr("Unhnadled case: " + convertUnits.ToString(), nameof(convertFromAirPressureUnits));
                    return value;
            }
        }
    }
}
