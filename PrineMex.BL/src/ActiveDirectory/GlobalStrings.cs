namespace PrineMex.BL.ActiveDirectory
{
    /// <summary>The texts AdMethods logs and reports: each is a placeholder.</summary>
    internal static class GlobalStrings
    {
        public const string Scanning_Query_NoContexts = "[lost: GlobalStrings.Scanning_Query_NoContexts]";
        public const string Scanning_Query_NoContextsFound = "[lost: GlobalStrings.Scanning_Query_NoContextsFound]";
        public const string Scanning_Query_QueryReturnedNoResults = "[lost: GlobalStrings.Scanning_Query_QueryReturnedNoResults]";
        public const string ActiveDirectory = "[lost: GlobalStrings.ActiveDirectory]";
        public const string GroupPolicy = "[lost: GlobalStrings.GroupPolicy]";
        public const string AdditionalFields = "[lost: GlobalStrings.AdditionalFields]";
        public const string FailedToRegisterTheże = "[lost: GlobalStrings.FailedToRegisterThe]";
    }
}
