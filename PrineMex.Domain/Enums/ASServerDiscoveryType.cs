namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// What kind of scanning server a tsysASServers row is: an installed scanning service.
    /// </summary>
    public enum ASServerDiscoveryType
    {
        Server = 0
    }
}
