/*
 * Extends the installation data with read-only details such as status, domain name and license.
 */
namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    public class LecReadInstallation : LecInstallation
    {
        public string Status { get; set; }
        public string Fqdn { get; set; }
        public string License { get; set; }
        public string CompanyName { get; set; }
    }
}
