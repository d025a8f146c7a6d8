namespace PrineMex.Domain.Apl
{
    /// <summary>
    /// Tables whose mappings take their table name from the member name.
    /// </summary>
    public enum Table
    {
        CloudSiteInstallation,
        NetworkDiscoveryMigrationHistory
    }
}
