namespace PrineMex.Utilities.HttpClient
{
    public class UrlChecker : IUrlChecker
    {
        private readonly IHttpClientFactory _httpClientFactory;

        public UrlChecker(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
        }

        public async Task<bool> IsUrlReachable(LogSection logSection, string url, string caller)
        {
            try
            {
                using var client = _httpClientFactory.CreateClient(logSection);
                using var response = await client.GetAsync(url).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                    Logger.LogSection(logSection, LogLevel.Warning, $"{caller}: {url} answered {(int)response.StatusCode} {response.StatusCode}");
                return response.IsSuccessStatusCode;
            }
            catch (Exception ex)
            {
                Logger.LogSection(logSection, LogLevel.Warning, ex, $"{caller}: {url} is not reachable");
                return false;
            }
        }

        public async Task<bool> IsWebsiteReachableAsync(string baseUrl, string path, TimeSpan timeout)
        {
            try
            {
                using var client = _httpClientFactory.CreateClient().SetTimeOut(timeout);
                using var response = await client.GetAsync(baseUrl.TrimEnd('/') + "/" + path.TrimStart('/')).ConfigureAwait(false);
                return response.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
