/*
 * Reads a trial start date from the registry key given at construction and returns it as a date. A
 * blank stored value makes GenerateTrial produce a new one, which is then parsed the same way.
 * Stored values are decoded with the injected encoder and must read as yyyy-MM-dd. Any exception
 * or parse failure gives null.
 */
using System;
using System.Data;
using System.Globalization;
using System.Runtime.Versioning;
using PrineMex.BL.Registry;
using PrineMex.Logging;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.License.TrialStart;

namespace PrineMex.BL.Licenses.LicenseFactories.TrialStart;

[SupportedOSPlatform("windows")]
public class RegistryTrialStartLookup : ITrialStartLookup
{
    private readonly PasswordEncoder _staticKeyDecoder;
    private readonly string _registryKey;

    public RegistryTrialStartLookup(string registryKey, PasswordEncoder staticKeyDecoder)
    {
        _registryKey = registryKey;
        _staticKeyDecoder = staticKeyDecoder;
    }

    public DateTime? GetTrialStart(IDbConnection connection)
    {
        try
        {
            var registryHash = Registry3264Bit.GetDateFromRegistry(_registryKey, _staticKeyDecoder);
            if (string.IsNullOrWhiteSpace(registryHash))
            {
                // The value GenerateTrial returns goes through the same decoding and parsing as a
                // stored one.
                registryHash = Registry3264Bit.GenerateTrial(_registryKey, _staticKeyDecoder);
            }

            return HashToDateTime(registryHash);
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Registry3264Bit.ReadTrialStart()");
            // default for DateTime? is null, so a failure looks the same as an unknown start.
            return default;
        }
    }

    private DateTime? HashToDateTime(string hash)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(hash))
                return null;
            // The format is exact, so decoded text with a one-digit month such as 3 instead of 03
            // fails and yields null.
            var valid = DateTime.TryParseExact(_staticKeyDecoder.DecodePassword(hash, null), "yyyy-MM-dd",
                CultureInfo.InvariantCulture,
                DateTimeStyles.None, out DateTime converted);
            return valid ? converted : null;
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "Registry3264Bit.HashToDateTime()");
            return null;
        }
    }
}
