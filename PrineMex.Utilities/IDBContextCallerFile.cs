namespace PrineMex.Utilities
{
    /// <summary>
    /// Numbers naming the callers that make a database context, handed to IDbContextFactory.Create and ContextManager
    /// in the place of the caller's line number (the cloud link's jobs); they are counted from 1.
    /// </summary>
    public static class IDBContextCallerFile
    {
        public const int NetworkDiscoveryMigrationProgressJob = 1;
        public const int SetCloudDualModeJob = 2;
    }
}
