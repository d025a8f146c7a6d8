using PrineMex.Domain.Services;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Services
{
    public interface IAssetServiceStateRepository : IRepositoryBase<AssetServiceState>
    {
    }
}
