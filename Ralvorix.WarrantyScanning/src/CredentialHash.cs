using System.Security.Cryptography;
using System.Text;

namespace Ralvorix.WarrantyScanning
{
    /// <summary>
    /// Identifies a credential set (api key + secret) without keeping the secret itself, e.g. as a
    /// token cache key.
    /// </summary>
    internal static class CredentialHash
    {
        public static string Compute(string apiKey, string apiSecret)
        {
            // The separator keeps ("ab", "c") and ("a", "bc") apart.
            byte[] data = Encoding.UTF8.GetBytes((apiKey ?? string.Empty) + "\n" + (apiSecret ?? string.Empty));
            return Convert.ToHexString(SHA256.HashData(data));
        }
    }
}
