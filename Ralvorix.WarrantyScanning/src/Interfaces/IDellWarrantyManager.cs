using Ralvorix.WarrantyScanning.Dell;

namespace Ralvorix.WarrantyScanning.Interfaces
{
    /// <summary>
    /// Dell warranty lookups for a set of assets, with the caller's or the built-in credentials.
    /// </summary>
    public interface IDellWarrantyManager
    {
        WarrantyApiResult GetWarrantyDell(IEnumerable<DellWarrantyDeviceData> assets, string apiKey, string apiSecret, Action<string, Exception> callback);

        WarrantyApiResult GetWarrantyDellWithRalvorixCredentials(IEnumerable<DellWarrantyDeviceData> assets, Action<string, Exception> callback);

        WarrantyApiResult ValidateCredentials(string apiKey, string apiSecret, Action<string, Exception> callback);

        WarrantyApiResult ValidateRalvorixCredentials(Action<string, Exception> callback);
    }
}
