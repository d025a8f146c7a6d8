namespace PrineMex.SA.Configuration
{
    /// <summary>
    /// The settings the service agents read: the Echo relay's configuration service endpoint is the appSettings
    /// value LsRelaySvcConfiguration; its default, the vendor's relay, is a placeholder.
    /// </summary>
    public static class Constants
    {
        public static class ZaldeLiaConfigItems
        {
            public const string LsRelaySvcConfiguration = "LsRelaySvcConfiguration";

            public const string LsRelaySvcConfigurationDefault = "[LsRelaySvcConfigurationDefault]";
        }
    }
}
