/*
 * Declares a standalone repository, not built on the generic base, that returns PowerShell
 * definitions for an asset type id.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Powershell;

namespace PrineMex.IDL.Powershell;

public interface IPowershellDefinitionRepository
{
	List<PowershellDefinition> GetPowershellDefinitions(int assetTypeId, IDbContext context);
}
