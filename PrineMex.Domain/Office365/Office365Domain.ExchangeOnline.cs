namespace PrineMex.Domain.Office365
{
    public partial class Office365Domain
    {
        /// <summary>
        /// The domain's mail is served by Exchange Online (Graph lists "Email" among its supported services).
        /// </summary>
        public bool ExchangeOnlineConnection => SupportedServices?.Contains("Email") == true;

        /// <summary>
        /// An app-only (certificate) Exchange Online session names the tenant by its initial (*.onmicrosoft.com) domain.
        /// </summary>
        public bool HasV2ExchangePermissions => IsInitial == true;
    }
}
