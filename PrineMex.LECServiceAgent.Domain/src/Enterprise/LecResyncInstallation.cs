/*
 * An installation record that also carries three client credential strings.
 */
namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    public class LecResyncInstallation : PrineMex.LECServiceAgent.Domain.Enterprise.LecInstallation
    {
        public LecResyncInstallation() { }

        /// <summary>
        /// Nothing here validates these; each may stay null.
        /// </summary>
        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public string ClientKey { get; set; }
    }
}
