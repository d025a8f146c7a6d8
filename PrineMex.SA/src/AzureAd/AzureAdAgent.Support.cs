using System.Configuration;
using PrineMex.Domain.AzureAd;

namespace PrineMex.SA.AzureAd;

public partial class AzureAdAgent
{
    private sealed partial class AzureAdObjectsDictionary
    {
        /// <summary>
        /// The scanned object with this Azure ID; null when the scan holds none (e.g. a disabled user left out).
        /// </summary>
        public AzureAdObject GetAzureAdObject(Guid azureId) =>
            _azureAdObjects.TryGetValue(azureId, out var azureAdObject) ? azureAdObject : null;

        /// <summary>
        /// The Azure ID of the device, group or user the object stands for.
        /// </summary>
        private static Guid GetAzureId(AzureAdObject azureAdObject) =>
            azureAdObject.AzureAdDevice?.AzureId ?? azureAdObject.AzureAdGroup?.AzureId ?? azureAdObject.AzureAdUser?.AzureId ?? Guid.Empty;
    }
}

/// <summary>
/// The Azure AD agent's appSettings.
/// </summary>
internal static class ConfiguredSettings
{
    /// <summary>"true" leaves the group memberships out of the scan (they cost a request per group).</summary>
    public static bool DisableAzureAdGroupMemberships =>
        bool.TryParse(ConfigurationManager.AppSettings["DisableAzureAdGroupMemberships"], out var disable) && disable;
}

/// <summary>
/// The Azure AD agent's log texts: each yields a placeholder named after it.
/// </summary>
internal static class Messages
{
    public const string Scanner_RetrieveAzureAdDevicesFromAzureAd = "[Messages.Scanner_RetrieveAzureAdDevicesFromAzureAd]";
    public const string Scanner_AzureAdDevicesRetrieved = "[Messages.Scanner_AzureAdDevicesRetrieved] {0}";
    public const string Scanner_RetrieveAzureAdGroupsFromAzureAd = "[Messages.Scanner_RetrieveAzureAdGroupsFromAzureAd]";
    public const string Scanner_RetrieveAzureAdGroupMembershipsFromAzureAd = "[Messages.Scanner_RetrieveAzureAdGroupMembershipsFromAzureAd]";
    public const string Scanner_RetrieveUsersFromAzureAd = "[Messages.Scanner_RetrieveUsersFromAzureAd]";
    public const string Scanner_RetrieveGroupsFromAzureAd = "[Messages.Scanner_RetrieveGroupsFromAzureAd]";
    public const string Scanner_RetrieveDevicesFromAzureAd = "[Messages.Scanner_RetrieveDevicesFromAzureAd]";
    public const string Scanner_ProcessAzureAdGroupMembershipsFailed = "[Messages.Scanner_ProcessAzureAdGroupMembershipsFailed] ";
    public const string AzureAdMapToAzureAdDeviceFailed = "[Messages.AzureAdMapToAzureAdDeviceFailed] ";
    public const string AzureAdMapToAzureAdGroupFailed = "[Messages.AzureAdMapToAzureAdGroupFailed] ";
    public const string AzureAdMapToAzureAdOrganizationFailed = "[Messages.AzureAdMapToAzureAdOrganizationFailed] ";
    public const string AzureAdMapToAzureAdUserFailed = "[Messages.AzureAdMapToAzureAdUserFailed] ";
}
