using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories
{
    public partial class AssetMacAddressRepository : RepositoryBase<AssetMacAddress>, IAssetMacAddressRepository
    {
        /// <summary>
        /// Sets (found) or clears (not found) the scan type's bit on the rows of these addresses,
        /// in the database at once; returns the number of rows written.
        /// </summary>
        private int MarkLastSeenAndCountWrites(IEnumerable<string> macAddresses, ScannedBy scannedBy, bool wasFound, IDbContext dbContext)
        {
            var macs = macAddresses.ToList();
            using var contextManager = new ContextManager(DbContextFactory, dbContext);
            var rows = GetDbSet(contextManager.Context).Where(m => macs.Contains(m.Mac));
            return wasFound
                ? rows.Where(m => (m.FoundByLastScanTypeBitmask & scannedBy) != scannedBy)
                      .ExecuteUpdate(s => s.SetProperty(m => m.FoundByLastScanTypeBitmask, m => m.FoundByLastScanTypeBitmask | scannedBy))
                : rows.Where(m => (m.FoundByLastScanTypeBitmask & scannedBy) != 0)
                      .ExecuteUpdate(s => s.SetProperty(m => m.FoundByLastScanTypeBitmask, m => m.FoundByLastScanTypeBitmask & ~scannedBy));
        }
    }
}
