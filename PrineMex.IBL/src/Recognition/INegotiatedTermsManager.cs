/*
 * Checks the negotiated terms and sets them when they are not yet set. It can also disable device
 * recognition for all scan servers.
 */
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL.Recognition
{
    public interface INegotiatedTermsManager
    {
        bool HasNegotiatedTerms(IDbContext dbContext);
        void UpdateNegotiatedTermsIfNotSet(IDbContext dbContext);
        void DisableDeviceRecognitionForAllScanServers(IDbContext dbContext);
    }
}
