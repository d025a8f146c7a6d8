/*
 * Adds a list lookup of SCCM sites for one SCCM server id, with an optional context.
 */
using System.Collections.Generic;
using PrineMex.Domain.Sccm;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.Sccm
{
    public interface ISccmSiteRepository : IRepositoryBase<SccmSite>
    {
        List<SccmSite> GetSitesByServer(int sccmServerId, IDbContext context = null);
    }
}
