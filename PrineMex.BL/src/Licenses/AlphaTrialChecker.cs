/*
 * Gates the server on an alpha trial window kept in the registry as an encoded yyyyMMdd date.
 * IsValidAlphaDate passes at once while isAlpha is false. Otherwise it reads the stored start date
 * and requires today's database date to fall on or after it and before a fixed end date. On
 * success it writes today back under the same key. Writing and reading both go through the same
 * PasswordEncoder, so the stored value only round-trips with that encoder.
 */
using System.Globalization;
using PrineMex.Logging;

namespace PrineMex.BL.Licenses;

[SupportedOSPlatform("windows")]
public class AlphaTrialChecker : IAlphaTrialChecker
{
    /// <summary>
    /// Only this initializer sets it, and while it is false IsValidAlphaDate returns true without
    /// touching the registry.
    /// </summary>
    private readonly bool isAlpha = false;
    private readonly Utilities.Encryption.PasswordEncoder staticKeyDecoder;
    private readonly IDateTimeService dateTimeService;

    public AlphaTrialChecker(Utilities.Encryption.PasswordEncoder staticKeyDecoder, IDateTimeService dateTimeService)
    {
        this.staticKeyDecoder = staticKeyDecoder ?? throw new ArgumentNullException(nameof(staticKeyDecoder));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
    }

    public bool IsValidAlphaDate()
    {
        if (!isAlpha)
        {
            return true;
        }

        var start = GetAlphaStartDateFromRegistry("SOFTWARE\\Ralvorix");
        if (!start.HasValue)
        {
            // We encountered a typical alpha, so we'll refuse to start because no date can be found (anymore)
            return false;
        }
        else
        {
            bool result = false;
            // Uses the database clock rather than the local one, and only the Date parts are
            // compared, so time of day does not matter.
            DateTime now = dateTimeService.GetDatabaseDateTime();
            DateTime endOfTrial = new DateTime(2022, 3, 31);
            // The start day counts as valid and the end day does not: a start equal to today
            // passes, while today equal to endOfTrial fails.
            if (start.Value.Date <= now.Date && now.Date < endOfTrial.Date)
            {
                result = true;
                // Each successful check overwrites the stored start with today, under the same key
                // read above.
                RegisterFirstUsageDate(now);
            }

            return result;
        }
    }

    private void RegisterFirstUsageDate(DateTime first)
    {
        var value = first.ToString("yyyyMMdd");
        try
        {
            // If encoding throws, the plain yyyyMMdd text is logged and then stored unencoded.
            value = staticKeyDecoder.EncodePassword(value);
        }
        catch (Exception e)
        {
            Logger.DBG(e, "Locale ENV fout bij RegisterFirtsUsageDate : " + value);
        }

        Registry.Registry3264Bit.SetDateToRegistry("SOFTWARE\\Ralvorix", value);
    }

    public DateTime? GetAlphaStartDateFromRegistry(string registryKey)
    {
        // A missing or blank value gives null, which IsValidAlphaDate treats as a refusal.
        var encStartDate = Registry.Registry3264Bit.GetDateFromRegistry(registryKey, staticKeyDecoder);
        if (string.IsNullOrWhiteSpace(encStartDate))
        {
            return null;
        }

        return GetStartDateFromEncDateValue(encStartDate);
    }

    private DateTime? GetStartDateFromEncDateValue(string decodedStartDate)
    {
        var dateValue = staticKeyDecoder.DecodePassword(decodedStartDate, null);
        // Requires exactly eight digits in yyyyMMdd under the invariant culture; any other decoded
        // text returns null.
        if (DateTime.TryParseExact(dateValue, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None,
                out var first))
        {
            return first;
        }

        return null;
    }
}
