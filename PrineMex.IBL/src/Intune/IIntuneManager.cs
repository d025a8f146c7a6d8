/*
 * Declares container scanning: checking a credential, and scanning a container from an email, app
 * id and password, which may return null. It also saves a container through a database context,
 * rescans one asset and interrupts work for a scan server.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Intune;
using PrineMex.IDL.ScanningTargets;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.IBL.Intune
{
    public interface IIntuneManager
    {
        IntuneContainer? ScanIntuneContainer(string email, Guid appId, string password);

        CredentialCheckResult IsValidCredential(SystemCredential credential);

        bool SaveIntuneContainer(IntuneContainer container, IDbContext dbContext);

        bool RescanAsset(int assetId);

        void Interrupt(string scanServer, IIntuneScanningTargetRepository intuneScanningTargetRepository,
            IDbContextFactory dbContextFactory);
    }
}
