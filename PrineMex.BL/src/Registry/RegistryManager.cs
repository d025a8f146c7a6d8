/*
 * Reads and writes install state and TLS settings in the registry. Whether the install is smart
 * decides where the configuration hash and asset state live: under the telemetry key in the 64-bit
 * view, or under SoftwarePaths in the 32-bit view. GetTlsResult checks up to three locations in
 * turn, stopping at the first that reports TLS 1.2. It falls back to an OS version test when none
 * of the checked values exist and logs the whole trace as one info message.
 */
using System;
using System.Security.Principal;
using System.Text;
using System.Runtime.Versioning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using Microsoft.Win32;

namespace PrineMex.BL.Registry;

[SupportedOSPlatform("windows")]
public class RegistryManager : IRegistryManager
{
    /// <summary>
    /// True when the telemetry key holds a non-blank custom group name. In a 32-bit process the
    /// read is always empty, so this is false.
    /// </summary>
    public bool IsSmartInstall()
    {
        return !string.IsNullOrWhiteSpace(Read64BitString(Constants.ConfigurationCustomGroupNameNonMapped));
    }

    public bool IsSmartInstallWithWebsite()
    {
        return !string.IsNullOrWhiteSpace(Read64BitString(Constants.ConfigurationIisSiteIdNonMapped));
    }

    public string? GetRegistryHash()
    {
        if (IsSmartInstall())
        {
            return Registry3264Bit.ReadStringFrom64BitRegistry(RegistryHive.LocalMachine, Constants.SoftwareSimpleTelemetryNonMapped, Constants.LastSentConfigHashNonMapped);
        }
        return Registry3264Bit.ReadStringFrom32BitRegistry(RegistryHive.LocalMachine, Constants.SoftwarePaths, Constants.SaveFilehashStrId);
    }

    public void SetRegistryHash(string? hash)
    {
        if (IsSmartInstall())
        {
            Registry3264Bit.WriteStringTo64BitRegistry(RegistryHive.LocalMachine, Constants.SoftwareSimpleTelemetryNonMapped, Constants.LastSentConfigHashNonMapped, hash);
        }
        else
        {
            Registry3264Bit.WriteStringTo32BitRegistry(RegistryHive.LocalMachine, Constants.SoftwarePaths, Constants.SaveFilehashStrId, hash);
        }
    }

    public string? GetAssetStateFromRegistry()
    {
        if (IsSmartInstall())
        {
            return Registry3264Bit.ReadStringFrom64BitRegistry(RegistryHive.LocalMachine, Constants.SoftwareSimpleTelemetryNonMapped, Constants.LastSentConfigAssetStateNonMapped);
        }
        return Registry3264Bit.ReadStringFrom32BitRegistry(RegistryHive.LocalMachine, Constants.SoftwarePaths, Constants.SaveFilehashStrId);
    }

    public void WriteAssetStateToRegistry(string? assetState)
    {
        if (IsSmartInstall())
        {
            Registry3264Bit.WriteStringTo64BitRegistry(RegistryHive.LocalMachine, Constants.SoftwareSimpleTelemetryNonMapped, Constants.LastSentConfigAssetStateNonMapped, assetState);
        }
        else
        {
            Registry3264Bit.WriteStringTo32BitRegistry(RegistryHive.LocalMachine, Constants.SoftwarePaths, Constants.SaveFilehashStrId, assetState);
        }
    }

    /// <summary>
    /// Ensures the SCHANNEL Protocols key exists, then writes the TLS 1.0 Client values. It returns
    /// true only when both keys were obtained and the write succeeded. Exceptions from opening or
    /// creating the Protocols key are not caught here.
    /// </summary>
    public bool EnableTls()
    {
        var key = OpenRegistryKeyPathCreate(@"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\", Microsoft.Win32.Registry.LocalMachine);
        return key != null && WriteTls("SYSTEM\\CurrentControlSet\\Control\\SecurityProviders\\SCHANNEL\\Protocols\\TLS 1.0\\Client");
    }

    /// <summary>
    /// The checks run in order: the SCHANNEL subkey named by path, then SystemDefaultTlsVersions
    /// under the .NET Framework key in HKLM, then the same under HKCU. Each later check runs only
    /// while hasTls is still false.
    /// </summary>
    public bool GetTlsResult(string path)
    {
        var builder = new StringBuilder();
        // This flag comes from the OS version and is the fallback whenever values are missing or
        // something throws.
        var is64Bit = Check64BitCLR(builder);
        var hasTls = false;
        var found = false;

        try
        {
            var pathKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\" + path);
            if (pathKey != null)
            {
                builder.Append(@$"{@"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\"}{path}: ");
                hasTls = CheckTls(pathKey, is64Bit, builder);
                found = true;
            }
            else
            {
                builder.Append(@$"{@"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\"}{path}: not found");
            }

            if (!hasTls)
            {
                builder.Append(Environment.NewLine);
                var ntKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\.NETFramework");
                if (ntKey != null)
                {
                    builder.Append(@$". NET HKLM: ");
                    hasTls = CheckTls(ntKey, ref found, builder);
                }
                else
                {
                    builder.Append(@$". NET HKLM: not found");
                }
            }
                
            if (!hasTls)
            {
                builder.Append(Environment.NewLine);
                var userKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\.NETFramework");
                if (userKey != null)
                {
                    builder.Append(@$"{@"SOFTWARE\Microsoft\.NETFramework"} for user {GetCurrentUserName()}, ");
                    hasTls = CheckTls(userKey, ref found, builder);
                }
                else
                {
                    builder.Append(@$". NET HKCU: not found");
                }
            }

            // found is set when the SCHANNEL subkey exists or any SystemDefaultTlsVersions value
            // is present, even one that fails to parse.
            if (!found)
            {
                hasTls = is64Bit;
            }
        }
        catch (Exception exception)
        {
            // Any failure, including the SID lookup in GetCurrentUserName, falls back to the
            // OS-version result.
            builder.Append(exception.GetInnermostExceptionMessage(string.Empty));
            hasTls = is64Bit;
        }

        builder.Append($"{Environment.NewLine}Final TLS 1.2 check result: {hasTls}");
        Logger.Info(builder.ToString());
        return hasTls;
    }

    /// <summary>
    /// Returns true when strong crypto is on and Enabled is off; a value counts as on unless its
    /// text is "0". Missing values default from x64Process: with both missing, true yields true and
    /// false yields false.
    /// </summary>
    private bool CheckTls(RegistryKey ntKey, bool x64Process, StringBuilder builder)
    {
        bool strongCrypto;
        bool enabled;
        var enableTls12 = ntKey.GetValue("SchUseStrongCrypto");
        var tlsEnabled = ntKey.GetValue("Enabled");
        if (enableTls12 != null)
        {
            builder.Append($"SchUseStrongCrypto={enableTls12}, ");
            strongCrypto = enableTls12.ToString() != "0";
        }
        else
        {
            builder.Append("SchUseStrongCrypto NOT found, ");
            strongCrypto = x64Process;
        }

        if (tlsEnabled != null)
        {
            builder.Append($"Enabled={tlsEnabled}, ");
            enabled = tlsEnabled.ToString() != "0";
        }
        else
        {
            builder.Append("Enabled NOT found");
            enabled = !x64Process;
        }

        builder.Append($"{Environment.NewLine}");
        return strongCrypto && !enabled;
    }

    /// <summary>
    /// Returns true only if the value parses as a number of at least 2048. For example, 1 gives
    /// false and 4096 gives true; non-numeric text gives false but still sets found.
    /// </summary>
    private bool CheckTls(RegistryKey key, ref bool found, StringBuilder builder)
    {
        bool hasTls12 = false;
        var tls = key.GetValue("SystemDefaultTlsVersions");
        if (tls != null)
        {
            found = true;
            builder.Append("SystemDefaultTlsVersions=");
            if (decimal.TryParse(tls.ToString(), out var tlsVersion))
            {
                builder.Append($"(TLS{tlsVersion})");
                if (tlsVersion >= 2048)
                {
                    hasTls12 = true;
                }
            }
        }
        else
        {
            builder.Append("SystemDefaultTlsVersions NOT found");
        }

        return hasTls12;
    }

    /// <summary>
    /// Tests the OS version: major above 6, or major 6 with minor above 1. So 6.1 gives false,
    /// while 6.2 and 10.0 give true.
    /// </summary>
    private bool Check64BitCLR(StringBuilder builder)
    {
        var versionMajor = Environment.OSVersion.Version.Major;
        var versionMinor = Environment.OSVersion.Version.Minor;
        var is64Bit = versionMajor > 6 || (versionMajor == 6 && versionMinor > 1);
        builder.Append($"OS: {Environment.OSVersion}, {(is64Bit ? Boolean.TrueString : Boolean.FalseString)}{Environment.NewLine}");
        return is64Bit;
    }

    private string GetCurrentUserName()
    {
        var username = WindowsIdentity.GetCurrent().Name;
        var sid = (SecurityIdentifier)new NTAccount(username).Translate(typeof(SecurityIdentifier));
        return $"{username}, {sid}";
    }

    private static string? Read64BitString(string key)
    {
        return Registry3264Bit.ReadStringFrom64BitRegistry(RegistryHive.LocalMachine, Constants.SoftwareSimpleTelemetryNonMapped, key);
    }

    /// <summary>
    /// Writes Enabled=0 and SchUseStrongCrypto=1 as DWORDs, creating the subkey if needed. Failures
    /// are logged and return false.
    /// </summary>
    private bool WriteTls(string subPath)
    {
        bool written = false;
        try
        {
            var sslSub = OpenRegistryKeyPathCreate(subPath, Microsoft.Win32.Registry.LocalMachine);
            if (sslSub != null)
            {
                sslSub.SetValue("Enabled", 0, RegistryValueKind.DWord);
                sslSub.SetValue("SchUseStrongCrypto", 1, RegistryValueKind.DWord);
                written = true;
            }
        }
        catch (Exception e)
        {
            Logger.Info(e, null);
        }
        return written;
    }
    /// <summary>
    /// Opens subPath writable under the given root, creating it when absent.
    /// </summary>
    private RegistryKey? OpenRegistryKeyPathCreate(string subPath, RegistryKey toolCompatibilityRegKey)
    {
        var openRegistryKeyPutSubKey = toolCompatibilityRegKey.OpenSubKey(subPath, true) ?? toolCompatibilityRegKey.CreateSubKey(subPath, true);
        return openRegistryKeyPutSubKey;
    }
}
