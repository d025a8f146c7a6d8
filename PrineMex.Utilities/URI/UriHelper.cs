namespace PrineMex.Utilities.URI
{
    public static class UriHelper
    {
        /// <summary>
        /// Gives a URL without a scheme one (http:// when useHttp, else https://), so that it parses as
        /// an absolute Uri; a URL with a scheme, and a blank one, come back as they are.
        /// </summary>
        public static string SetValidProtocolToUrl(string url, bool useHttp)
        {
            if (string.IsNullOrWhiteSpace(url) || url.Contains("://"))
                return url;
            return (useHttp ? "http://" : "https://") + url.Trim();
        }
    }
}
