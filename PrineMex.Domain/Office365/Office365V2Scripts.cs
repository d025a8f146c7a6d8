namespace PrineMex.Domain.Office365
{
    /// <summary>
    /// The PowerShell scripts of the Office 365 fallback scan over Exchange Online with an app registration's certificate
    /// (module ExchangeOnlineManagement). The connection scripts read the variables the client sets: the certificate
    /// thumbprint in $applicationIdAssigned, the app (client) id in $organizationIdAssigned, the tenant's domain in
    /// $tenantIdAssigned and the environment in $exchangeEnvironmentNameAssigned. The checks and queries are the
    /// Office 365 scan's (Office365Scripts).
    /// </summary>
    public static class Office365V2Scripts
    {
        public static string PowershellCheck => Office365Scripts.PowershellCheck;

        public static string RebootCheckFunction => Office365Scripts.RebootCheckFunction;

        public static string RebootCheckCall => Office365Scripts.RebootCheckCall;

        public static string Prerequisites =>
            "$nuget = Get-PackageProvider -Name NuGet -ListAvailable -ErrorAction SilentlyContinue\n" +
            "if (-not $nuget) { Install-PackageProvider -Name NuGet -MinimumVersion 2.8.5.201 -Force }\n" +
            "if (-not (Get-Module -ListAvailable -Name ExchangeOnlineManagement)) { Install-Module -Name ExchangeOnlineManagement -AllowClobber -Confirm:$False -Force }";

        public static string Connection =>
            "Connect-ExchangeOnline -CertificateThumbprint $applicationIdAssigned -AppId $organizationIdAssigned -Organization $tenantIdAssigned -ShowBanner:$false";

        public static string ConnectionIncludingEnvironmentName => Connection + " -ExchangeEnvironmentName $exchangeEnvironmentNameAssigned";

        public static string Disconnect => "Disconnect-ExchangeOnline -Confirm:$false";

        public static string Mailboxes => Office365Scripts.Mailboxes;

        public static string GetMobileDevicesUnlimitedWithStatistics => Office365Scripts.MobileDevices;

        public static string GetMobileDevicesUnlimited => Office365Scripts.GetMobileDevicesUnlimited;

        public static string GetMobileDevicesLimitedWithStatistics => Office365Scripts.GetMobileDevicesLimitedWithStatistics;

        public static string GetMobileDevicesLimited => Office365Scripts.GetMobileDevicesLimited;
    }
}
