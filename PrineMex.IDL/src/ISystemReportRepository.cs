using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface ISystemReportRepository : IRepositoryBase<SystemReport>
    {
    }
}
