/*
 * Reads and writes typed values under a fixed base path in the local-machine registry hive, and
 * every public method adds that base path in front of its subKey argument. Each call opens its own
 * key handle and closes it before returning, so no handle is shared between calls. Readers turn a
 * missing key or a failed read into a default value (null, 0 or a fixed date) and do not throw.
 * Writers create the key when it is absent and discard exceptions from setting the value. Dates
 * round-trip through one invariant text pattern, and GUIDs through their string form.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Ralvorix.Echo.Client.Tools;
using Microsoft.Win32;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    public static class RegHelper
    {
        /// <summary>
        /// Every path is built as BaseKey + '\\' + subKey, so subKey is relative and may itself
        /// contain backslashes to reach deeper levels.
        /// </summary>
        private const string BaseKey = @"SOFTWARE\Ralvorix\Echo";
        private static readonly RegistryKey RegistryHive = Registry.LocalMachine;

        public static Dictionary<string, Dictionary<string, object>> ReadAllItems(string subKey)
        {
            var hive = RegistryHive;
            var key = hive.OpenSubKey(BaseKey + '\\' + subKey);
            if (key == null) return null;
            try
            {
                var subKeyNames = key.GetSubKeyNames();

                var result = new Dictionary<string, Dictionary<string, object>>();
                // Child keys take precedence: when any exist, only their values are collected and
                // the key's own values are skipped. Example: subKey "Scan" with children "A" and
                // "B" yields {"A": {...}, "B": {...}}, while "Scan" with no children yields
                // {"Scan": {values of Scan}}.
                if (subKeyNames.Length > 0)
                    foreach (var subsubkeys in subKeyNames)
                    {
                        var reg = hive.OpenSubKey(BaseKey + '\\' + subKey + '\\' + subsubkeys);
                        ReadEntireFolder(result, reg, subsubkeys);

                        reg.Close();
                        reg.Dispose();
                    }
                else
                    ReadEntireFolder(result, key, subKey);
                return result;

            }
            catch
            {
                // Any failure while enumerating or reading discards the partial result and reports
                // null, the same as a missing key.
                return null;
            }
            finally
            {
                key.Close();
                key.Dispose();
            }
        }



        /// <summary>
        /// Adds one entry to dic that maps keyname to a name-to-value map of the key's values; Add
        /// throws on a repeated keyname, and ReadAllItems turns that into null.
        /// </summary>
        private static void ReadEntireFolder(Dictionary<string, Dictionary<string, object>> dic, RegistryKey key, string keyname)
        {
            var names = key.GetValueNames();
            var entirefolder = new Dictionary<string, object>();

            foreach (var name in names)
            {
                // GetValue returns each value already typed by its registry kind, such as string,
                // int or string[], so the map holds mixed object types.
                entirefolder.Add(name, key.GetValue(name));
            }

            dic.Add(keyname, entirefolder);
        }

        public static string ReadString(string subKey, string valueName)
        {
            var key = RegistryHive.OpenSubKey(BaseKey + '\\' + subKey);
            if (key == null) return null;
            try
            {
                // A missing value passes through the cast as null; a value of another kind, such
                // as a DWORD, makes the cast throw, and that also returns null.
                return (string)key.GetValue(valueName);
            }
            catch
            {
                return null;
            }
            finally
            {
                key.Close();
                key.Dispose();
            }
        }

        public static string[] ReadMultiString(string subKey, string valueName)
        {
            var key = RegistryHive.OpenSubKey(BaseKey + '\\' + subKey);
            if (key == null) return null;
            try
            {
                // The cast succeeds only for multi-string values; a missing value gives null, and
                // any other kind throws and gives null.
                return (string[])key.GetValue(valueName);
            }
            catch
            {
                return null;
            }
            finally
            {
                key.Close();
                key.Dispose();
            }
        }

        public static Guid? ReadGuid(string subKey, string valueName)
        {
            var key = RegistryHive.OpenSubKey(BaseKey + '\\' + subKey);
            if (key == null) return null;
            try
            {
                var guid = key.GetValue(valueName);
                // WriteGuid stores the GUID as text, so the value is parsed back from its string
                // form. Malformed text throws and is logged before null is returned, and this is
                // the only reader that logs failures.
                return guid == null ? null : new Guid(guid.ToString());
            }
            catch (Exception e)
            {
                Log.Error(e);
                return null;
            }
            finally
            {
                key.Close();
                key.Dispose();
            }
        }

        public static int ReadDword(string subKey, string valueName)
        {
            var key = RegistryHive.OpenSubKey(BaseKey + '\\' + subKey);
            if (key == null) return 0;
            try
            {
                // Convert.ToInt32 maps a missing (null) value to 0 and parses numeric text, so
                // "42" stored as a string still reads as 42; text that is not a number throws and
                // falls back to 0.
                return (Convert.ToInt32(key.GetValue(valueName)));
            }
            catch
            {
                return 0;
            }
            finally
            {
                key.Close();
                key.Dispose();
            }
        }

        public static DateTime ReadDate(string subKey, string valueName)
        {
            var key = RegistryHive.OpenSubKey(BaseKey + '\\' + subKey);
            // A missing key returns the same fixed fallback date as a failed parse, so callers
            // cannot tell the two cases apart.
            if (key == null) return DateTime.ParseExact("1970-01-01 12:00:00", "yyyy-MM-dd hh:mm:ss", CultureInfo.InvariantCulture);
            try
            {
                // The "HH" pattern is 24-hour, so each hour of the day stores distinctly; a missing
                // value throws on ToString and falls to the fallback below.
                return DateTime.ParseExact(key.GetValue(valueName).ToString(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            catch
            {
                return DateTime.ParseExact("1970-01-01 12:00:00", "yyyy-MM-dd hh:mm:ss", CultureInfo.InvariantCulture);
            }
            finally
            {
                key.Close();
                key.Dispose();
            }
        }

        public static void WriteDate(string subKey, string valueName, DateTime dateTime)
        {
            var hive = RegistryHive;
            // Opens the key for writing, or creates it along with any missing parent levels when
            // it does not exist; the null check below covers a null handle.
            var key = hive.OpenSubKey(BaseKey + '\\' + subKey, true) ?? hive.CreateSubKey(BaseKey + '\\' + subKey);
            try
            {
                if (key != null)
                    key.SetValue(valueName, dateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
            catch { }
            finally
            {
                key?.Close();
                key?.Dispose();
            }
        }

        public static void WriteDword(string subKey, string valueName, int number)
        {
            var hive = RegistryHive;
            var key = hive.OpenSubKey(BaseKey + '\\' + subKey, true) ?? hive.CreateSubKey(BaseKey + '\\' + subKey);
            try
            {
                // An int is stored as a registry DWORD, which ReadDword reads back.
                if (key != null)
                    key.SetValue(valueName, number);
            }
            catch { }
            finally
            {
                key?.Close();
                key?.Dispose();
            }
        }

        public static void WriteGuid(string subKey, string valueName, Guid guid)
        {
            var hive = RegistryHive;
            var key = hive.OpenSubKey(BaseKey + '\\' + subKey, true) ?? hive.CreateSubKey(BaseKey + '\\' + subKey);
            try
            {
                // SetValue stores a Guid, which is not a native registry kind, as its string text,
                // and ReadGuid parses that text back.
                if (key != null)
                    key.SetValue(valueName, guid);
            }
            catch { }
            finally
            {
                key?.Close();
                key?.Dispose();
            }
        }

        public static void WriteString(string subKey, string valueName, string str)
        {
            var hive = RegistryHive;
            var key = hive.OpenSubKey(BaseKey + '\\' + subKey, true) ?? hive.CreateSubKey(BaseKey + '\\' + subKey);

            try
            {
                if (key != null)
                    key.SetValue(valueName, str);
            }
            catch { }
            finally
            {
                key?.Close();
                key?.Dispose();
            }
        }

        public static void WriteMultiString(string subKey, string valueName, string[] multiStr)
        {
            var hive = RegistryHive;
            var key = hive.OpenSubKey(BaseKey + '\\' + subKey, true) ?? hive.CreateSubKey(BaseKey + '\\' + subKey);

            try
            {
                // A string[] is stored as a multi-string value, the only kind ReadMultiString's
                // cast accepts.
                if (key != null)
                    key.SetValue(valueName, multiStr);
            }
            catch
            {
            }
            finally
            {
                key?.Close();
                key?.Dispose();
            }
        }

        /// <summary>
        /// Ensures the key exists, creating any missing levels; the handle is disposed at once
        /// because only the side effect matters.
        /// </summary>
        public static void CreateKey(string subKey)
        {
            var hive = RegistryHive;
            var key = hive.OpenSubKey(BaseKey + '\\' + subKey, true) ?? hive.CreateSubKey(BaseKey + '\\' + subKey);
            key?.Dispose();
        }

        /// <summary>
        /// Removes the value named keyToDelete from the key; passing false makes an absent value a
        /// no-op and not an error.
        /// </summary>
        public static void DeleteKey(string subKey, string keyToDelete)
        {
            using (var key = RegistryHive.OpenSubKey(BaseKey + '\\' + subKey, true))
            {
                if (key == null) return;

                key.DeleteValue(keyToDelete, false);
            }
        }

        /// <summary>
        /// Clears every value stored directly in the key and leaves the key and its child keys in
        /// place; a missing key is a no-op.
        /// </summary>
        public static void DeleteAllSubKeys(string regKey)
        {
            using (var key = (RegistryHive.OpenSubKey(BaseKey + '\\' + regKey, true)))
            {
                if (key == null) return;
                var subKeyNames = key.GetValueNames();
                foreach (string val in subKeyNames)
                {
                    key?.DeleteValue(val, false);
                }
            }
        }

        /// <summary>
        /// Deletes each child key together with all of its descendants and leaves the key itself
        /// and its own values; false makes an already removed child a no-op.
        /// </summary>
        public static void DeleteAllSubKeyTrees(string regKey)
        {
            using (var key = (RegistryHive.OpenSubKey(BaseKey + '\\' + regKey, true)))
            {
                if (key == null) return;
                var subKeyNames = key.GetSubKeyNames();
                foreach (string val in subKeyNames)
                {
                    key?.DeleteSubKeyTree(val, false);
                }
            }
        }

    }
}
