namespace PrineMex.BL
{
    /// <summary>
    /// Log texts the jobs share. Their wording is not in the repo: each yields a placeholder built from its name,
    /// which is clearly not the text.
    /// </summary>
    internal static class ExceptionConstants
    {
        internal const string MigrateToNetworkDiscoverySettingActive = "[" + nameof(MigrateToNetworkDiscoverySettingActive) + "]";
    }
}
