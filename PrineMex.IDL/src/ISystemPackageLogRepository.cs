using PrineMex.Domain;
using PrineMex.Domain.Deployment;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    public interface ISystemPackageLogRepository : IRepositoryBase<SystemPackageLog>
    {
    }
}
