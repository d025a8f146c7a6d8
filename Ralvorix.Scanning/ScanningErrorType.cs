using System.Runtime.InteropServices;

namespace Ralvorix.Scanning
{
    [ComVisible(false)]
    public enum ScanningErrorType
    {
        /// <summary>
        /// Value 22 comes after 11 with nothing in between. New entries must not reuse a value
        /// already in use.
        /// </summary>
        ErActivescanning = 1,
        ErIPscanning = 2,
        ErWorkgroupscanning = 3,
        ErMailing = 4,
        ErInfo = 5,
        ErAborted = 6,
        ErCredentials = 7,
        ErLinuxScanning = 8,
        ErAdsiScheduledScanning = 9,
        ErUserScanning = 10,
        ErGeneralError = 11,
        Er0365Scanning = 22,
        ErExchangeScanning = 23,
        // The Intune V2 scan's errors (an Entra ID service client app that could not be scanned).
        IntuneEntraIdServiceClientApp = 24,
        // The AD scan's group policy and additional-field queries (AdMethods).
        GroupPolicyPolicies = 25,
        AdditionalFields = 26,
        // A licence refresh that failed (LicenseCache).
        License = 27,
        // The names the Office 365 clients give these errors.
        UnknownError = ErGeneralError,
        AuthenticationError = ErCredentials,
        AddingMailboxInformationWentWrong = Er0365Scanning,
        // The name the event alert mailing logs its failures under: a mailing error.
        EventAlert = ErMailing,
        // The name the Azure AD scan records its errors under (a tenant that could not be scanned): a general error.
        AddError = ErGeneralError,
    }
}
