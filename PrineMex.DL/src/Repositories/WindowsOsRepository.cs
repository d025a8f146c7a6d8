/*
 * Looks up a WindowsOs row by exact OsCode through the base FirstOrDefault helper, using the
 * caller's context.
 */
namespace PrineMex.DL.Repositories;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;

public class WindowsOsRepository : RepositoryBase<WindowsOs>, IWindowsOsRepository
{
    public WindowsOsRepository(IDbContextFactory dbContextFactory)
        : base(dbContextFactory)
    {
    }

    public WindowsOs GetByOsCode(string osCode, IDbContext context)
    {
        return this.FirstOrDefault(x => x.OsCode == osCode, context);
    }
}
