namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// The message of the exception thrown when this server has no row in tsysASServers: a localization key.
    /// </summary>
    internal static class BackendConstants
    {
        public const string LOCALIZE_BLL_TSYSASSERVERS_NOT_FOUND = nameof(LOCALIZE_BLL_TSYSASSERVERS_NOT_FOUND);
    }

    /// <summary>
    /// The name of the product's main database, as the LEC message handlers name it.
    /// </summary>
    internal static class DatabaseValues
    {
        public const string MainEntryName = "Ralvorix";
    }
}
