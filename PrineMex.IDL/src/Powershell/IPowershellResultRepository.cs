/*
 * Adds to the generic PowerShell result repository a list read by asset id, declared with a fully
 * qualified List type.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Powershell;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Powershell;

public interface IPowershellResultRepository : IRepositoryBase<PowershellResult>
{
	System.Collections.Generic.List<PowershellResult> GetPowershellResultsByAssetId(int assetid,
		IDbContext context);
}
