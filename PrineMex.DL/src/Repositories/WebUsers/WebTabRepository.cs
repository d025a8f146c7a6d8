/*
 * Gives the web tab entity the shared repository-base operations under its interface, with no
 * queries of its own.
 */
using PrineMex.DL.Repositories.Base;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.WebUsers;
using PrineMex.IDL.WebUsers;

namespace PrineMex.DL.Repositories.WebUsers
{
    public class WebTabRepository : RepositoryBase<WebTab>, IWebTabRepository
    {
        public WebTabRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
