namespace PrineMex.Domain.PhoneHome
{
    /// <summary>
    /// What the phone-home job reports to the update service for one installed or failed update (the request body of
    /// AutoUpdatePhoneHomeJob's phone-home call).
    /// </summary>
    public class AutoUpdatePhoneHome
    {
        public enum AutoUpdateComponentType
        {
            Service = 0
        }

        public enum AutoUpdateAction
        {
            InstallUpdate = 0,
            InstallUpdateFailed = 1
        }

        public enum AutoUpdateActionResult
        {
            Successful = 0,
            Failed = 1
        }

        public string ComponentDomainName { get; set; }
        public string ComponentName { get; set; }
        public AutoUpdateComponentType ComponentType { get; set; }
        public AutoUpdateAction Action { get; set; }
        public AutoUpdateActionResult ActionResult { get; set; }
        public string OrderReference { get; set; }
        public string Email { get; set; }
        public int LicenseType { get; set; }
        public Guid InstallId { get; set; }
        public string SourceVersion { get; set; }
        public string DestinationVersion { get; set; }
        public string OsBuildNumber { get; set; }
        public DateTime LastChanged { get; set; }
        public string FeedbackMessage { get; set; }
        public string AutoUpdateLicenseToken { get; set; }
        public int ConfigurationEnvironment { get; set; }
    }
}
