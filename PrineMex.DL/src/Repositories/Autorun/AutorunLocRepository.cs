/*
 * Repository for AutorunLoc entities that passes the context factory to the base class and adds
 * nothing else.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Autorun;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.Autorun;

namespace PrineMex.DL.Repositories.Autorun
{
    public class AutorunLocRepository : RepositoryBase<AutorunLoc>, IAutorunLocRepository
    {
        public AutorunLocRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }
    }
}
