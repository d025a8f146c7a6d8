/*
 * Carries timeout and retry settings for recognition calls, plus a user agent fixed once at
 * construction.
 */
namespace PrineMex.SA.Recognition;

public class RecognitionApiCommunicatorOptions(string serviceVersion)
{
    /// <summary>
    /// A blank or whitespace version gives "servicesa"; version "2.1" gives "servicesa/2.1".
    /// </summary>
    private readonly string _userAgent = string.IsNullOrWhiteSpace(serviceVersion) ? "servicesa" : $"servicesa/{serviceVersion}";

    public int TimeoutInSec { get; set; } = 30;

    public int InitialRetryDelayInSec { get; set; } = 300;

    public int MaxRetries { get; set; } = 20;

    public int MaxIntervalInSec { get; set; } = 3600;

    public string UserAgent => _userAgent;
}
