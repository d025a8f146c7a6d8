using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Utilities;

namespace PrineMex.IBL.Powershell
{
    /// <summary>
    /// PowerShell-based scanning of one asset.
    /// </summary>
    public interface IPowershellManager
    {
        /// <summary>
        /// Main thread for performing the scan given the credentials.
        /// </summary>
        void Process(string assetUnique, List<SystemCredential> credentials, IDateTimeService dateTimeService,
            IDbContext dbContext);
    }
}
