namespace Ralvorix.WarrantyScanning.Dell
{
    /// <summary>
    /// Body of Dell's OAuth2 token response; names match its JSON fields.
    /// </summary>
    internal class DellTokenResponse
    {
        public string access_token { get; set; }

        /// <summary>
        /// Validity of the token in seconds.
        /// </summary>
        public int expires_in { get; set; }
    }
}
