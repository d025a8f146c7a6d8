/*
 * Exposes the shared RepositoryBase data access for LdapConfigurationServer entities under
 * ILdapConfigurationServerRepository and adds no queries of its own.
 */
namespace PrineMex.DL.Repositories.ActiveDirectory;

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.Domain.ActiveDirectory;

public class LdapConfigurationServerRepository : RepositoryBase<LdapConfigurationServer>, ILdapConfigurationServerRepository
{
    public LdapConfigurationServerRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }
}
