namespace PrineMex.Domain
{
    /// <summary>
    /// Texts of the migration to the cloud. The feature's display name the Office 365 V2 job logs is a placeholder.
    /// </summary>
    public static class MigrationToCloudStringConstants
    {
        public static string FeatureToggleDisplayName => "[lost: " + nameof(FeatureToggleDisplayName) + "]";
    }
}
