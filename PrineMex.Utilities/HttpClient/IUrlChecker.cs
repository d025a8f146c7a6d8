namespace PrineMex.Utilities.HttpClient
{
    public interface IUrlChecker
    {
        /// <summary>
        /// Whether a GET of the URL gets a success status; failures are logged to the section with
        /// the caller's name.
        /// </summary>
        Task<bool> IsUrlReachable(LogSection logSection, string url, string caller);

        /// <summary>
        /// Whether a GET of baseUrl/path gets a success status within the timeout.
        /// </summary>
        Task<bool> IsWebsiteReachableAsync(string baseUrl, string path, TimeSpan timeout);
    }
}
