/*
 * Declares a standalone repository that reads last-scan rows for one asset and offers a Replace
 * taking an asset id, a definition id and a milliseconds double.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Powershell;

namespace PrineMex.IDL.Powershell;

public interface IPowershellResultLastscanRepository
{
	IList<PowershellResultLastscan> GetLastScansByAssetId(int assetId, IDbContext context);
	void Replace(int assetId, int powershellDefinitionId, double milliseconds, IDbContext context);
}
