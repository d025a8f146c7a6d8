/*
 * Returns the AdDomainSite rows whose AdDomainId equals the given id, read through a
 * ContextManager that is disposed on return; an id with no rows gives an empty list.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories.ActiveDirectory;

public class AdDomainSiteRepository(IDbContextFactory dbContextFactory) : RepositoryBase<AdDomainSite>(dbContextFactory), IAdDomainSiteRepository
{
    public List<AdDomainSite> GetAdDomainSitesByAdDomain(int adDomainId, IDbContext context)
    {
        using var ContextManager = new ContextManager(DbContextFactory, context);
        return GetDbSet(ContextManager.Context)
            .Where(adDomainSite => adDomainSite.AdDomainId == adDomainId)
            .ToList();
    }
}
