/*
 * Exposes the shared RepositoryBase data access for WebsiteAdGroup entities under
 * IWebsiteAdGroupRepository and adds no members of its own.
 */
namespace PrineMex.DL.Repositories.ActiveDirectory;

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.Domain.ActiveDirectory;

public class WebsiteAdGroupRepository : RepositoryBase<WebsiteAdGroup>, IWebsiteAdGroupRepository
{
    public WebsiteAdGroupRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }
}
