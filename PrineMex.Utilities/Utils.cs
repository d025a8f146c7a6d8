using System.Data;
using System.Text.RegularExpressions;

namespace PrineMex.Utilities
{
    /// <summary>
    /// Helpers for database values and merging scanned values into stored ones.
    /// </summary>
    public static partial class Utils
    {
        /// <summary>The text Windows gives a copy whose target already exists (ERROR_ALREADY_EXISTS), cut from the deployment's file-copy messages.</summary>
        public const string TargetDirectoryAlreadyExistsMsg = "Cannot create a file when that file already exists.";

        /// <summary>
        /// The Windows release of a "major.minor" version; only its first three characters count ("10." for 10.0).
        /// </summary>
        public static WindowsVersion GetWindowsVersion(string versionString)
        {
            if (string.IsNullOrWhiteSpace(versionString) || versionString.Length < 3)
                return WindowsVersion.Unknown;
            return versionString.Substring(0, 3) switch
            {
                "4.0" => WindowsVersion.WinNT,
                "5.0" => WindowsVersion.Win2000,
                "5.1" => WindowsVersion.WinXP,
                "5.2" => WindowsVersion.Win2003,
                "6.0" => WindowsVersion.WinVista,
                "6.1" => WindowsVersion.Win7,
                "6.2" => WindowsVersion.Win8,
                "6.3" => WindowsVersion.Win8_1,
                "10." => WindowsVersion.Win10,
                "11." => WindowsVersion.OtherFuture,
                _ => WindowsVersion.Other
            };
        }

        /// <summary>
        /// default(T) for null, DBNull or a value that is not a T.
        /// </summary>
        public static T FixDbNull<T>(this object o)
        {
            if (o == null || o is DBNull)
                return default(T);

            try
            {
                return (T)o;
            }
            catch (InvalidCastException)
            {
                return default(T);
            }
        }

        public static int FixDbNullInt(this object o)
        {
            return o == null || o is DBNull ? 0 : Convert.ToInt32(o);
        }

        public static int FixDbNullInt(this object o, int defaultValue)
        {
            return o == null || o is DBNull ? defaultValue : Convert.ToInt32(o);
        }

        public static int? FixDbNullNullableInt(this object o)
        {
            return o == null || o is DBNull ? null : Convert.ToInt32(o);
        }

        public static DateTime FixDbNullDateTime(this object o)
        {
            return o == null || o is DBNull ? default(DateTime) : Convert.ToDateTime(o);
        }

        public static DateTime? FixDbNullNullableDateTime(this object o)
        {
            return o == null || o is DBNull ? null : Convert.ToDateTime(o);
        }

        /// <summary>
        /// The column's value, or null when the row has no such column.
        /// </summary>
        public static object TryGetValue(DataRow row, string columnName)
        {
            return row.Table.Columns.Contains(columnName) ? row[columnName] : null;
        }

        /// <summary>
        /// Splits a sequence into lists of at most size items.
        /// </summary>
        public static IEnumerable<List<T>> Chunk<T>(IEnumerable<T> source, int size)
        {
            var chunk = new List<T>(size);
            foreach (var item in source)
            {
                chunk.Add(item);
                if (chunk.Count == size)
                {
                    yield return chunk;
                    chunk = new List<T>(size);
                }
            }

            if (chunk.Count > 0)
                yield return chunk;
        }

        /// <summary>
        /// Runs the action unless the lock is set.
        /// </summary>
        public static void DoIfNoValueOrFalse(bool? isLocked, Action action)
        {
            if (isLocked != true)
                action();
        }

        /// <summary>
        /// The value to store: the current one while the field is locked, or when the new value is
        /// null (or an empty string) and that is not allowed; else the new one.
        /// </summary>
        public static T GetValueToAssign<T>(T currentValue, T newValue, bool? isLocked, bool allowNewNull = false, bool allowNewEmpty = false)
        {
            if (isLocked == true)
                return currentValue;
            if (newValue == null && !allowNewNull)
                return currentValue;
            if (newValue is string s && s.Length == 0 && !allowNewEmpty)
                return currentValue;
            return newValue;
        }

        /// <summary>
        /// UTC time of a Unix timestamp in milliseconds.
        /// </summary>
        public static DateTime DateTimeFromMillisecondsTimestamp(long milliseconds)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).UtcDateTime;
        }

        public static bool IsRegexPatternValid(string pattern)
        {
            if (string.IsNullOrEmpty(pattern))
                return false;

            try
            {
                _ = new Regex(pattern);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
