namespace PrineMex.SA.Recognition;

public static class RecognitionApiSettings
{
    /// <summary>
    /// Runs once, before any member is first read, so RefreshSettings always runs before any
    /// address is read.
    /// </summary>
    static RecognitionApiSettings()
    {
        RefreshSettings();
    }

    /// <summary>
    /// The service's addresses are the appSettings of the same names (the vendor's defaults are
    /// not in the repo; an unset address makes each call fail and be logged).
    /// RiskInsightNvdApiUrl is a format whose {0} takes the comma-separated CVE ids.
    /// </summary>
    private static void RefreshSettings()
    {
        RecognitionApiUrl = System.Configuration.ConfigurationManager.AppSettings[nameof(RecognitionApiUrl)];
        CatalogApiUrl = System.Configuration.ConfigurationManager.AppSettings[nameof(CatalogApiUrl)];
        SoftwareNormalizationApiUrl = System.Configuration.ConfigurationManager.AppSettings[nameof(SoftwareNormalizationApiUrl)];
        RiskInsightApiUrl = System.Configuration.ConfigurationManager.AppSettings[nameof(RiskInsightApiUrl)];
        RiskInsightNvdApiUrl = System.Configuration.ConfigurationManager.AppSettings[nameof(RiskInsightNvdApiUrl)] ?? string.Empty;
    }

    public static string RecognitionApiUrl { get; private set; }

    public static string CatalogApiUrl { get; private set; }

    public static string SoftwareNormalizationApiUrl { get; private set; }

    public static string RiskInsightApiUrl { get; private set; }

    public static string RiskInsightNvdApiUrl { get; private set; }
}
