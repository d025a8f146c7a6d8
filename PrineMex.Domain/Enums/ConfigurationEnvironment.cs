namespace PrineMex.Domain.Enums
{
    public enum ConfigurationEnvironment
    {
        Staging = 0,
        Live = 1,
        Production = 2,
        Normal = 3,
        Prod = 4,
        Testing = 5,
        Release = 6,
        Debug = 7,
        StagingAndStagingIntegrationtests = 8,
        ProductionEu = 9,
        ProductionEu2 = 10,
        ProductionAu = 11,
        ProductionUs = 12,
        ProductionUs2 = 13
    }
}
