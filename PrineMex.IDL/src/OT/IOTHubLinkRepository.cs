/*
 * Adds to the generic hub link repository a single lookup by hub Guid.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.OT;
using PrineMex.IDL.Base;
using System;

namespace PrineMex.IDL.OT;

public interface IOTHubLinkRepository : IRepositoryBase<HubLink>
{
	HubLink GetHubLinkByHubId(Guid id, IDbContext context);
}
