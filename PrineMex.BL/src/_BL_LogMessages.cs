namespace PrineMex.BL
{
    /// <summary>
    /// Accessor of the BL's log message resource, which is not in the repo: each message yields a placeholder
    /// built from its name (keeping the message's format argument), which is clearly not the text.
    /// </summary>
    internal static class _BL_LogMessages
    {
        internal static string BL_ActiveSubnetScanningService_NotEligibleForMigration => "[" + nameof(BL_ActiveSubnetScanningService_NotEligibleForMigration) + " {0}]";

        internal static string no_aws_credential => "[" + nameof(no_aws_credential) + "]";

        internal static string no_quota_credential => "[" + nameof(no_quota_credential) + "]";
    }
}
