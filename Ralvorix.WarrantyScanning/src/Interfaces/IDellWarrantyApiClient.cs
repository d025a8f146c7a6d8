namespace Ralvorix.WarrantyScanning.Interfaces
{
    /// <summary>
    /// Calls to the Dell warranty API: token grant and entitlement lookup per batch of service tags.
    /// </summary>
    public interface IDellWarrantyApiClient
    {
        int MaxServiceTagsPerRequest { get; }

        Task<(string AccessToken, int ValidityPeriod)> Authenticate(string apiKey, string apiSecret, Action<string, Exception> callback);

        Task<Dictionary<string, List<Warranty>>> GetWarranties(string accessToken, IReadOnlyCollection<string> serviceTags, Action<string, Exception> callback);
    }
}
