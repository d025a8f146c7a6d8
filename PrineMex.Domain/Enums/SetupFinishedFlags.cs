namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The flags of tsysconfig.InstallStatus the setup leaves; LicenseManager reads IsOnline from it. IsOnline is the
    /// flag after InstallStatus.Upgrade.
    /// </summary>
    public static class SetupFinishedFlags
    {
        public const InstallStatus IsOnline = (InstallStatus)2;
    }
}
