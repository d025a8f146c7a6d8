namespace PrineMex.IDL.Helper
{
    /// <summary>
    /// Settings of the targets that move along when the installation migrates to the cloud. The display name
    /// the Office 365 job logs is a placeholder.
    /// </summary>
    public static class MigrateTargetSettings
    {
        public static string AlsoMigrateDisplayName => "[lost: " + nameof(AlsoMigrateDisplayName) + "]";
    }
}
