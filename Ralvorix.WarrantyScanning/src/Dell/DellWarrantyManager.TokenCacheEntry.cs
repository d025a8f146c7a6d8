namespace Ralvorix.WarrantyScanning.Dell
{
    public partial class DellWarrantyManager
    {
        private sealed partial class TokenCacheEntry
        {
            public string AccessToken => _accessToken;

            public DateTime AccessTokenExpiry => _accessTokenExpiry;
        }
    }
}
