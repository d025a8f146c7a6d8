using System.ComponentModel;

namespace LS.Enums
{
    // The user page's main tabs (user.aspx) and the sub-tabs of each. The tab pages give On-premises AD 1 and Azure AD
    // 2 (their data-parent-id) and the sub-tabs General 1 .. Audit 5 (data-id); the others take the next free
    // numbers. The tabs' icons are blank images in Ralvorix.Website/images.

    public enum UserDataType
    {
        [Description("Active Directory")]
        OnPremisesAd = 1,
        [Description("Azure AD")]
        AzureAd = 2,
        [Description("Helpdesk")]
        Helpdesk = 3,
        [Description("Local user")]
        HelpdeskLocal = 4,
        [Description("Office 365")]
        Office365 = 5,
        [Description("Exchange")]
        Exchange = 6
    }

    public enum AzureAdUserDataType
    {
        [Description("General")]
        General = 1,
        [Description("Address")]
        Address = 2,
        [Description("Phones")]
        Phones = 3,
        [Description("Organization")]
        Organization = 4,
        [Description("Audit")]
        Audit = 5
    }

    public enum HelpdeskUserDataType
    {
        [Description("Tickets")]
        Tickets = 1
    }

    public enum ExchangeUserDataType
    {
        [Description("General")]
        General = 1
    }

    public enum Office365UserDataType
    {
        [Description("General")]
        General = 1
    }

    public static class UserDataTypeMethods
    {
        public static string GetIcon(UserDataType type) => "user-" + type.ToString().ToLowerInvariant() + ".png";
    }

    public static class AzureAdUserDataTypeMethods
    {
        public static string GetIcon(AzureAdUserDataType type) => "user-azuread-" + type.ToString().ToLowerInvariant() + ".png";
    }

    public static class HelpdeskUserDataTypeMethods
    {
        public static string GetIcon(HelpdeskUserDataType type) => "user-helpdesk-" + type.ToString().ToLowerInvariant() + ".png";
    }

    public static class ExchangeUserDataTypeMethods
    {
        public static string GetIcon(ExchangeUserDataType type) => "user-exchange-" + type.ToString().ToLowerInvariant() + ".png";
    }

    public static class Office365UserDataTypeMethods
    {
        public static string GetIcon(Office365UserDataType type) => "user-office365-" + type.ToString().ToLowerInvariant() + ".png";
    }
}
