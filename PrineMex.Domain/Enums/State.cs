namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// An asset's state as tblAssetCustom.State stores it and tblState names it: Active is 1 (Ralvorix.sql's seed row);
    /// Offline, the state the JSON import gives the placeholder asset of an imported Exchange server, is 2 (seeded in
    /// tblState too).
    /// </summary>
    public enum State
    {
        Active = 1,
        Offline = 2
    }
}
