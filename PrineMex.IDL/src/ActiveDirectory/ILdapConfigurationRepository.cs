/*
 * Extends the LdapConfiguration repository base with a query that returns a sequence of
 * configurations for a given server name.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.ActiveDirectory
{
    public interface ILdapConfigurationRepository : IRepositoryBase<LdapConfiguration>
    {
        IEnumerable<LdapConfiguration> GetByServerName(string serverName, IDbContext context);
    }
}
