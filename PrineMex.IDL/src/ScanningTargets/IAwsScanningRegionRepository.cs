/*
 * Adds a lookup of one AWS scanning region by its region code to the generic target repository.
 */
using PrineMex.Domain.ScanningTargets;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.ScanningTargets
{
	public interface IAwsScanningRegionRepository : IScanningTargetRepository<AwsScanningRegion>
	{
		AwsScanningRegion GetScanningRegionByRegionCode(string regionCode, IDbContext context);
	}
}
