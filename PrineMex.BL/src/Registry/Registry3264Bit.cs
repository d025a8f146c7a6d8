/*
 * Reads and writes registry strings, choosing the registry view from the process bitness and from
 * whether RegistryManager reports a smart install. GetDateFromRegistry and GenerateTrial work as a
 * pair on SOFTWARE\Ralvorix: when a read finds no value, GenerateTrial opens or creates the key
 * and stores an encoded timestamp. The other helpers target an explicit 32-bit or 64-bit view and
 * never create keys. They return an empty string or do nothing when a key or value is missing,
 * logging or swallowing exceptions.
 */
using PrineMex.Logging;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Encryption;
using System;
using System.Management;
using System.Runtime.Versioning;
using Microsoft.Win32;

namespace PrineMex.BL.Registry;

[SupportedOSPlatform("windows")]
public static class Registry3264Bit
{
    /// <summary>
    /// Reads a stored value from SOFTWARE\Ralvorix and, when it is missing or blank, writes a fresh
    /// one through GenerateTrial and returns that.
    /// </summary>
    public static string GetDateFromRegistry(string subKeyName, PasswordEncoder staticKeyDecoder)
    {
        var date = string.Empty;
        RegistryKey? key = null;
        try
        {
            // The view order is: the 64-bit view for a smart install, the 32-bit view for any
            // other 64-bit process, and the default root for a 32-bit process. IsSmartInstall
            // reads through ReadStringFrom64BitRegistry, which returns empty in a 32-bit process,
            // so the first branch runs only in a 64-bit process.
            if (Is64BitSmartProcess())
            {
                key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(@"SOFTWARE\Ralvorix");
                date = key?.GetValue(subKeyName) as string;
            }
            else if (Is64BitWindowsOSProcess())
            {
                key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Ralvorix");
                date = key?.GetValue(subKeyName) as string;
            }
            else
            {
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Ralvorix");
                // Here a missing value makes ToString throw. The catch logs it and leaves date
                // empty.
                date = key?.GetValue(subKeyName).ToString();
            }
        }
        catch (Exception exception)
        {
            Logger.DBG(exception, "Error in GetDateFromRegistry, subKeyName: " + key + ", Exception: ");
        }

        // The returned value is the stored string as is, not decoded.
        key?.Close();
        key?.Dispose();
        // A missing, blank or unreadable value triggers a write. On a machine without the value,
        // this call therefore creates it.
        if (string.IsNullOrWhiteSpace(date))
        {
            date = GenerateTrial(subKeyName, staticKeyDecoder);
        }
        
        return date;
    }

    /// <summary>
    /// Stores a formatted timestamp under subKeyName, encoded by staticKeyDecoder, and returns the
    /// stored string. The timestamp is trialStart when given, otherwise the database time. It uses
    /// the same view order as GetDateFromRegistry and opens the key writable before falling back to
    /// creating it.
    /// </summary>
    public static string GenerateTrial(string subKeyName, PasswordEncoder staticKeyDecoder, DateTime? trialStart = null)
    {
        var date = string.Empty;
        RegistryKey key;
        if (Is64BitSmartProcess())
        {
            key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(@"SOFTWARE\Ralvorix", true) 
                  ?? RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).CreateSubKey(@"SOFTWARE\Ralvorix");
        }
        else if (Is64BitWindowsOSProcess())
        {
            key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Ralvorix", true) 
                  ?? RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(@"SOFTWARE\Ralvorix");
        }
        else
        {
            key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Ralvorix", true) 
                  ?? Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Ralvorix");
        }

        if (key == null)
        {
            return date;
        }

        // The fixed-width format keeps milliseconds and a 24-hour clock, giving a 23-character
        // string before encoding.
        date = trialStart.HasValue ? trialStart.Value.ToString("yyyy-MM-dd HH:mm:ss.fff") : DateTimeServiceHelper.GetDatabaseDateTime().ToString("yyyy-MM-dd HH:mm:ss.fff");
        try
        {
            date = staticKeyDecoder.EncodePassword(date);
        }
        catch (Exception e)
        {
            // If encoding fails, the plain formatted timestamp is written and returned.
            Logger.DBG(e, "Failed to encode date in registry. Value: " + date);
        }

        key.SetValue(subKeyName, date, RegistryValueKind.String);
        key.Close();
        key.Dispose();

        return date;
    }
        
    /// <summary>
    /// Unlike GenerateTrial, this never creates the key, so nothing is written if SOFTWARE\Ralvorix
    /// is absent.
    /// </summary>
    public static void SetDateToRegistry(string registryKey, string date)
    {
        RegistryKey? key = null;
        try
        {
            if (Is64BitSmartProcess())
            {
                key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(@"SOFTWARE\Ralvorix", true);
            }
            else if (Is64BitWindowsOSProcess())
            {
                key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Ralvorix", true);
            }
            else
            {
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Ralvorix", true);
            }
        }
        catch (Exception e)
        {
            Logger.DBG(e, "Open key error");
        }

        // Only opening is guarded; an exception from SetValue reaches the caller.
        if (key != null)
        {
            key.SetValue(registryKey, date, RegistryValueKind.String);
            key.Close();
            key.Dispose();
        }
    }

    /// <summary>
    /// A 64-bit process asks for Registry32 explicitly, while a 32-bit process uses the default
    /// view, which for it is already the 32-bit one. Every exception is swallowed without logging.
    /// </summary>
    public static void WriteStringTo32BitRegistry(RegistryHive hive, string subKeyName, string valueName, string value)
    {
        RegistryKey? key = null;
        try
        {
            key = Is64BitWindowsOSProcess()
                ? RegistryKey.OpenBaseKey(hive, RegistryView.Registry32).OpenSubKey(subKeyName, true)
                : RegistryKey.OpenBaseKey(hive, RegistryView.Default).OpenSubKey(subKeyName, true);
            key?.SetValue(valueName, value);
        }
        catch (Exception)
        {
        }

        key?.Close();
        key?.Dispose();
    }
    /// <summary>
    /// Returns the value's text, or an empty string when the key or value is missing or any
    /// exception occurs.
    /// </summary>
    public static string ReadStringFrom32BitRegistry(RegistryHive hive, string subKeyName, string valueName)
    {
        RegistryKey? key = null;
        var readvalue = string.Empty;
        try
        {
            key = Is64BitWindowsOSProcess()
                ? RegistryKey.OpenBaseKey(hive, RegistryView.Registry32).OpenSubKey(subKeyName)
                : RegistryKey.OpenBaseKey(hive, RegistryView.Default).OpenSubKey(subKeyName);
            if (key?.GetValue(valueName) != null)
            {
                readvalue = key.GetValue(valueName).ToString();
            }
        }
        catch
        {
        }


        if (key != null)
        {
            key.Close();
            key.Dispose();
        }
        return readvalue;
    }

    /// <summary>
    /// Does nothing in a 32-bit process. Errors are logged, not thrown.
    /// </summary>
    public static void WriteStringTo64BitRegistry(RegistryHive hive, string subKeyName, string valueName, string value)
    {
        if (!Is64BitWindowsOSProcess())
        {
            return;
        }

        try
        {
            using var key = RegistryKey.OpenBaseKey(hive, RegistryView.Registry64).OpenSubKey(subKeyName, true);
            key?.SetValue(valueName, value);
        }
        catch (Exception exception)
        {
            Logger.DBG(exception, "Error in GetDateFromRegistry, subKeyName: " + subKeyName + ", Exception: ");
        }
    }

    /// <summary>
    /// Returns an empty string in a 32-bit process, for a missing key or value, and after a logged
    /// exception.
    /// </summary>
    public static string ReadStringFrom64BitRegistry(RegistryHive hive, string subKeyName, string valueName)
    {
        if (!Is64BitWindowsOSProcess())
        {
            return string.Empty;
        }
        
        var readvalue = string.Empty;
        try
        {
            using var key = RegistryKey.OpenBaseKey(hive, RegistryView.Registry64).OpenSubKey(subKeyName);
            if (key?.GetValue(valueName) != null)
            {
                readvalue = key.GetValue(valueName).ToString();
            }
        }
        catch (Exception exception)
        {
            Logger.DBG(exception, "Error in ReadStringFrom64BitRegistry, subKeyName: " + subKeyName + ", Exception: ");
        }

        return readvalue;
    }
        
    /// <summary>
    /// An 8-byte pointer means the current process is 64-bit.
    /// </summary>
    private static bool Is64BitWindowsOSProcess()
    {
        return IntPtr.Size == 8;
    }
        
    /// <summary>
    /// Creates a RegistryManager and reads the registry on every call; nothing is cached.
    /// </summary>
    private static bool Is64BitSmartProcess()
    {
        return new RegistryManager().IsSmartInstall();
    }
}
