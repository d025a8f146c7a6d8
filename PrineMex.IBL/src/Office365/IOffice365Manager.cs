using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Office365;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.IBL.Office365
{
    /// <summary>
    /// Office365 scanning, saving and target upkeep.
    /// </summary>
    public interface IOffice365Manager
    {
        /// <summary>
        /// Main scanning process for Office365 domain.
        /// </summary>
        /// <param name="credentials">The credentials that are required to query Office365 data.</param>
        Office365ScanResult ScanOffice365(List<SystemCredential> credentials);

        /// <summary>
        /// Save result.
        /// </summary>
        /// <param name="scanResult">The result of the scanning process.</param>
        /// <param name="targetId">The ID of the scanning target that this is being performed for.</param>
        /// <param name="dbContext">The database context.</param>
        void Save(Office365ScanResult scanResult, int targetId, IDbContext dbContext);
        
        /// <summary>
        /// Update ScanningTarget to include errors
        /// </summary>
        /// <param name="errors">The errors to save on the scanning target.</param>
        /// <param name="targetId">The id of the Scanning Target</param>
        void UpdateScanningTarget(List<string> errors, int targetId);

        /// <summary>
        /// Stops running scans for the scan server.
        /// </summary>
        void Interrupt(string scanServer, IDbContextFactory dbContextFactory);

        /// <summary>
        /// Checks the targets against the basic-auth sunset date and returns whether it has passed.
        /// </summary>
        bool ProcessCheckMsBasicAuthSunsetDateExpired(IList<Office365ScanningTarget> targets);
    }
}
