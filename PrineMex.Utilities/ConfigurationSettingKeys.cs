namespace PrineMex.Utilities
{
    /// <summary>
    /// Names of appSettings the service reads through <see cref="ConfigurationReader"/>.
    /// </summary>
    public static class ConfigurationSettingKeys
    {
        /// <summary>How many software ids one request to the recognition service's catalog carries at most.</summary>
        public const string RecognitionApiMaxRequestSize = "RecognitionApiMaxRequestSize";
    }
}
