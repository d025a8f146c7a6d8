/*
 * Extends the WindowsOs repository base with a lookup by OS code string.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface IWindowsOsRepository : IRepositoryBase<WindowsOs>
    {
        WindowsOs GetByOsCode(string osCode, IDbContext context);
    }
}
