/*
 * Finds LDAP configurations by server name and loads their server lists with them.
 */
namespace PrineMex.DL.Repositories.ActiveDirectory;

using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.Domain.ActiveDirectory;

public class LdapConfigurationRepository : RepositoryBase<LdapConfiguration>, ILdapConfigurationRepository
{
    public LdapConfigurationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    public IEnumerable<LdapConfiguration> GetByServerName(string serverName, IDbContext context)
    {
        // The query is deferred, so the given context must stay open until it is enumerated; names
        // compare case-insensitively by lowering both sides, and one matching server is enough.
        return this.GetDbSet(context).AsSingleQuery()
                   .Include(c => c.LdapConfigurationServers)
                   .Where(c => c.LdapConfigurationServers.Any(s => s.ServerName.ToLower() == serverName.ToLower()));
    }
}
