namespace LS.Enums
{
    /// <summary>
    /// The tabs of the user page's data; the Azure AD tab pages take their icons from the last two. The on-premises tabs
    /// (General .. ExtensionAttributes) are 1-6 by the tab pages' data-id, so these take the next free numbers.
    /// </summary>
    public enum OnPremisesAdUserDataType
    {
        [System.ComponentModel.Description("General")]
        General = 1,
        [System.ComponentModel.Description("Address")]
        Address = 2,
        [System.ComponentModel.Description("Phones")]
        Phones = 3,
        [System.ComponentModel.Description("Organization")]
        Organization = 4,
        [System.ComponentModel.Description("Audit")]
        Audit = 5,
        [System.ComponentModel.Description("Extension attributes")]
        ExtensionAttributes = 6,
        AzureAdOrganization = 7,
        AzureAdAudit = 8
    }

    public static class OnPremisesAdUserDataTypeMethods
    {
        /// <summary>The tab's icon under images/ (blank images in Ralvorix.Website/images).</summary>
        public static string GetIcon(OnPremisesAdUserDataType type)
        {
            switch (type)
            {
                case OnPremisesAdUserDataType.AzureAdOrganization: return "user-azuread-organization.png";
                case OnPremisesAdUserDataType.AzureAdAudit: return "user-azuread-audit.png";
                default: return "user-ad-" + type.ToString().ToLowerInvariant() + ".png";
            }
        }
    }
}
