using System.Text.RegularExpressions;

namespace PrineMex.DL.Infrastructure
{
    /// <summary>
    /// The guard of the AD subtype table names that SqlRepository splices into its SQL: an ad_ table
    /// (plain identifier) other than the object and relation tables every subtype row hangs from.
    /// </summary>
    internal static class AdSubtypeTable
    {
        public static bool IsValid(string tableName) =>
            tableName != null
            && Regex.IsMatch(tableName, "^ad_[A-Za-z0-9_]+$", RegexOptions.CultureInvariant)
            && tableName != "ad_objects" && tableName != "ad_objectrelations";
    }

    internal static class Constants
    {
        /// <summary>LDAP's port, the default of a new AD configuration.</summary>
        public const int DefaultLdapPort = 389;
    }
}
