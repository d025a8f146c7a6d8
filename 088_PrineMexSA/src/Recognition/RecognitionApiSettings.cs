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

    private static void RefreshSettings()
    {
    }

    public static string RecognitionApiUrl { get; private set; }

    public static string CatalogApiUrl { get; private set; }

    public static string SoftwareNormalizationApiUrl { get; private set; }

    public static string RiskInsightApiUrl { get; private set; }

    public static string RiskInsightNvdApiUrl { get; private set; }
}
