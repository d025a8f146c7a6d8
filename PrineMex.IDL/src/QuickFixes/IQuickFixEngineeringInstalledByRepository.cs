using PrineMex.Domain.QuickFixes;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.QuickFixes
{
    public interface IQuickFixEngineeringInstalledByRepository : IRepositoryBase<QuickFixEngineeringInstalledBy>
    {
    }
}
