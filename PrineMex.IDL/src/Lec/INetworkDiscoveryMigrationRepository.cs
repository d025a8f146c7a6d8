using PrineMex.Domain.Lec;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Lec
{
    public interface INetworkDiscoveryMigrationRepository : IRepositoryBase<NetworkDiscoveryMigration>
    {
    }
}
