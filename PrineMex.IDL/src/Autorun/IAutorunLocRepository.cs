using PrineMex.Domain.Autorun;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Autorun
{
    public interface IAutorunLocRepository : IRepositoryBase<AutorunLoc>
    {
    }
}
