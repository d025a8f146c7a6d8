namespace PrineMex.IDL.Azure
{
    /// <summary>
    /// Ordered by depth: a higher value fetches everything a lower one does.
    /// </summary>
    public enum FetchType
    {
        NoChildren = 0, // just subscriptions
        Assets = 1,     // just first level child objects
        Full = 2        // specifies we should enrich all assets from different tables
    }
}
