/*
 * Reads the SysAntivirus list and removes antivirus data from one asset, both through a database
 * context.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;

namespace PrineMex.IBL.Softwares;

[CLSCompliant(false)]
public interface IAntivirusManager
{
	IList<SysAntivirus> GetAntivirusList(IDbContext dbContext);
	void RemoveAntivirusFromAsset(int assetId, IDbContext dbContext);
}
