using Ralvorix.WarrantyScanning.Hp;

namespace Ralvorix.WarrantyScanning.Interfaces
{
    /// <summary>
    /// HP warranty lookups for a set of assets.
    /// </summary>
    public interface IHpWarrantyManager
    {
        WarrantyApiResult GetWarrantyHp(IEnumerable<HpWarrantyDeviceData> assets, string apiKey, string apiSecret, Action<string, Exception> callback);

        WarrantyApiResult ValidateCredentials(string apiKey, string apiSecret, Action<string, Exception> callback);
    }
}
