using PrineMex.Domain.AutoUpdater;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AutoUpdater
{
    public interface IAsServerAutoUpdateRepository : IRepositoryBase<AsServerAutoUpdate>
    {
    }
}
