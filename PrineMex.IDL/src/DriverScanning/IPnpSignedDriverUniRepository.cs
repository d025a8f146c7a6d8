/*
 * Joins the shared repository contract with the driver Uni lookups for PnP signed driver Uni
 * records. Adds an unused-record query and a removal by age in days.
 */
using System.Collections.Generic;

using PrineMex.Domain.DriverScanning;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.DriverScanning
{
    public interface IPnpSignedDriverUniRepository : IRepositoryBase<PnpSignedDriverUni>, IDriverUniRepository<PnpSignedDriverUni>
    {
        IEnumerable<PnpSignedDriverUni> GetAllUnusedPnpDriverUnis(EF.Toolkit.IDbContext dbContext);
        /// <summary>
        /// Returns an int, unlike the void day-count removal in the boot Uni repository.
        /// </summary>
        int RemoveAndSaveMultipleOlderThanDays(int numberOfDays, EF.Toolkit.IDbContext dbContext);
    }
}
