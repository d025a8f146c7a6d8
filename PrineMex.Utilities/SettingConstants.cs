namespace PrineMex.Utilities
{
    /// <summary>
    /// Names of appSettings read through <see cref="ConfigurationReader"/> by the data layer's clean-up queries.
    /// </summary>
    public static class SettingConstants
    {
        /// <summary>How many rows one clean-up of unused asset services/shares deletes at most (default 10000).</summary>
        public const string REMOVE_ASSETS_CHUNK_SIZE = "RemoveAssetsChunkSize";
    }
}
