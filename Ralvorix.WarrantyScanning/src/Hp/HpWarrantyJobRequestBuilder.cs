/*
 * Converts assets into a JSON array of serial/product pairs for an HP job. Serials are trimmed,
 * assets whose serial is null or blank are skipped and counted, and each SKU is cut at its first
 * '#'.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Ralvorix.WarrantyScanning.Hp
{
    /// <summary>
    /// Shapes assets into HP's job request payload.
    /// </summary>
    public static class HpWarrantyJobRequestBuilder
    {
        /// <summary>
        /// Also returns the number of assets skipped because they had no serial number.
        /// </summary>
        public static (int included, int skippedWithoutSerial, string requestsJson) Build(IEnumerable<HpWarrantyDeviceData> assets)
        {
            var requests = new List<HpJobRequest>();
            var skippedWithoutSerial = 0;
            foreach (var asset in assets)
            {
                var serialNumber = asset.Serialnumber?.Trim();
                if (string.IsNullOrEmpty(serialNumber))
                {
                    skippedWithoutSerial++;
                    continue;
                }
                var rawSku = asset.Sku ?? string.Empty;
                // Example: SKU 'ABC123#XYZ' gives product 'ABC123', '#XYZ' gives an empty product,
                // and a SKU without '#' passes through unchanged.
                var product = rawSku.Contains('#') ? rawSku[..rawSku.IndexOf('#')] : rawSku;
                requests.Add(new HpJobRequest
                {
                    serial = serialNumber,
                    product = product
                });
            }
            // The first value counts the requests actually built; when there are none, the JSON is
            // the empty array '[]'.
            return (requests.Count, skippedWithoutSerial, JsonConvert.SerializeObject(requests));
        }
    }
}
