namespace LS.Enums
{
    /// <summary>
    /// The tabs of the user page's data; the Azure AD tab pages take their icons from the last two. The on-premises tabs
    /// (General .. ExtensionAttributes) are 1-6 by the tab pages' data-id, so these take the next free numbers.
    /// </summary>
    public enum OnPremisesAdUserDataType
    {
        AzureAdOrganization = 7,
        AzureAdAudit = 8
    }

    public static class OnPremisesAdUserDataTypeMethods
    {
        /// <summary>The tab's icon under images/; the icons are lost and are blank placeholder files (104_ASP/images).</summary>
        public static string GetIcon(OnPremisesAdUserDataType type)
        {
            return type == OnPremisesAdUserDataType.AzureAdOrganization ? "user-azuread-organization.png" : "user-azuread-audit.png";
        }
    }
}
