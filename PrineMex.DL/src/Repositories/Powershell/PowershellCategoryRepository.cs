/*
 * Gives EF Core access to PowershellCategory rows with only the generic operations of
 * RepositoryBase, adding no queries of its own.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Powershell;
using PrineMex.IDL.Powershell;
using Ralvorix.EF.Toolkit;

namespace PrineMex.DL.Repositories.Powershell
{
    public class PowershellCategoryRepository : RepositoryBase<PowershellCategory>
    {
        public PowershellCategoryRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
