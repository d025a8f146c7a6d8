using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AirWatch;
using PrineMex.IDL.ScanningTargets;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.IBL.AirWatch
{
    public interface IAirWatchManager
    {
        List<AirWatchOrganizationGroup> ScanTarget(string base64Key, string serverUrl, string apiKey);
        void Interrupt(string thisServer, IAirWatchScanningTargetRepository airWatchScanningTargetRepository, IDbContextFactory dbContextFactory);
        CredentialCheckResult IsValidCredential(SystemCredential credential);
        List<AirWatchOrganizationGroup> SaveAirWatchOrganizationGroups(List<AirWatchOrganizationGroup> organizationGroups, IDbContext context);
    }
}
