namespace Ralvorix.WarrantyScanning.Interfaces
{
    /// <summary>
    /// Calls to the HP warranty API: token, job submission, polling, result download and parsing
    /// (warranties keyed by serial number).
    /// </summary>
    public interface IHpWarrantyApiClient
    {
        Task<string> Authenticate(string apiKey, string apiSecret, Action<string, Exception> callback);

        Task<string> SendDeviceInfo(string requestsJson, string accessToken, Action<string, Exception> callback);

        Task<bool> DidJobFinish(string accessToken, string requestKey, Action onPoll, Action<string, Exception> callback);

        Task<string> GetWarrantyData(string accessToken, string requestKey, Action<string, Exception> callback);

        Dictionary<string, List<Warranty>> ParseWarrantyData(string json, Action<string, Exception> callback);
    }
}
