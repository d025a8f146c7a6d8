namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The role of a tsysASServers row: a scanning server, or the one that fetches the updates for the others
    /// (tsysASServers.IsAutoUpdateFetcher, as the console finds the fetcher).
    /// </summary>
    public enum ASServerType
    {
        Scanner = 0,
        AutoUpdater = 1
    }
}
