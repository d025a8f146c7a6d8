/*
 * Cleans up software history duplicates, taking the given number of asset ids for each cleanup.
 */
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL.Softwares;

[CLSCompliant(false)]
public interface ISoftwareHistoryManager
{
	int CleanUpSoftwareHistoryDuplicates(IDbContext context, int amountOfAssetIdsToTakeForCleanup);
}
