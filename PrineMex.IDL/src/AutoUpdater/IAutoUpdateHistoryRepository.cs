using PrineMex.Domain.AutoUpdater;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AutoUpdater
{
    public interface IAutoUpdateHistoryRepository : IRepositoryBase<AutoUpdateHistory>
    {
    }
}
