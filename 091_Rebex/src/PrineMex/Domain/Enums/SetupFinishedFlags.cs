namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The flags of tsysconfig.InstallStatus the setup leaves (lost: LicenseManager reads IsOnline from it). No file
    /// tells IsOnline's number: the next free flag after InstallStatus.Upgrade.
    /// </summary>
    public static class SetupFinishedFlags
    {
        public const InstallStatus IsOnline = (InstallStatus)2;
    }
}
