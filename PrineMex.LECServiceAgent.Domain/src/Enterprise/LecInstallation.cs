/*
 * Describes an installation by site, install key and display text, alongside the request outcome.
 */
using PrineMex.LECServiceAgent.Domain.Enums;
namespace PrineMex.LECServiceAgent.Domain.Enterprise
{
    public class LecInstallation : ILecRequest
    {
        public string SiteId { get; set; }
        public string InstallKey { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public bool RequestResult { get; set; }
        /// <summary>
        /// Starts as an empty list, so code that reads it finds no errors rather than null.
        /// </summary>
        public System.Collections.Generic.List<string> ErrorMessages { get; set; } = new System.Collections.Generic.List<string>();
        public ErrorCode ErrorCode { get; set; }
    }
}
