/*
 * Reads and writes string values in the 32-bit view of a registry hive. A 64-bit process opens the
 * Registry32 view explicitly, while a 32-bit process's default view already is that view, so both
 * reach the same keys. Both methods swallow every exception and close the subkey they opened.
 */
using System;
using Microsoft.Win32;

namespace LS.Controllers
{
    public class RegistryController
    {
        /// <summary>
        /// Pointer size is 8 bytes only in a 64-bit process, so this reports the bitness of the
        /// process, not of the operating system.
        /// </summary>
        public static bool Is64Bit()
        {
            return IntPtr.Size == 8;
        }

        /// <summary>
        /// Writes only to a subkey that already exists, opened for writing. A missing subkey or any
        /// failure leaves the registry unchanged and reports no error.
        /// </summary>
        public static void Write32BitStringToRegistry(RegistryHive hive, string subkeyname, string valuename, string value)
        {
            Microsoft.Win32.RegistryKey regkey = null;

            try
            {
                if (Is64Bit())
                {
                    regkey = RegistryKey.OpenBaseKey(hive, RegistryView.Registry32).OpenSubKey(subkeyname, true);
                }
                else
                {
                    regkey = RegistryKey.OpenBaseKey(hive, RegistryView.Default).OpenSubKey(subkeyname, true);
                }

                if (regkey != null)
                {
                    regkey.SetValue(valuename, value);
                }
            }
            catch (Exception)
            {
            }
            if (regkey != null)
            {
                regkey.Close();
                regkey.Dispose();
            }
        }

        /// <summary>
        /// Returns the value's ToString() text. Returns an empty string when the subkey or value is
        /// missing or when an exception occurs.
        /// </summary>
        public static String Read32BitStringFromRegistry(RegistryHive hive, String subkeyname, String valuename)
        {
            RegistryKey regkey = null;
            String retVal = "";

            try
            {
                if (Is64Bit())
                {
                    regkey = RegistryKey.OpenBaseKey(hive, RegistryView.Registry32).OpenSubKey(subkeyname);
                }
                else
                {
                    regkey = RegistryKey.OpenBaseKey(hive, RegistryView.Default).OpenSubKey(subkeyname);
                }

                if (regkey != null && regkey.GetValue(valuename) != null)
                {
                    retVal = regkey.GetValue(valuename).ToString();
                }
            }
            catch
            {
            }
            if (regkey != null)
            {
                regkey.Close();
                regkey.Dispose();
            }
            return retVal;
        }
    }
}
