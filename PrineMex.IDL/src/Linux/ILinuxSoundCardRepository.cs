/*
 * Extends the Linux base repository for sound cards with a lookup that returns a list per asset
 * id.
 */
namespace PrineMex.IDL.Linux;

#region

using Domain.Linux;
using EF.Toolkit;
using PrineMex.IDL.Base;
using System.Collections.Generic;

#endregion

public interface ILinuxSoundCardRepository : ILinuxBaseRepository<LinuxSoundCard>
{
	IList<LinuxSoundCard> GetByAssetId(int assetId, IDbContext context);
}
