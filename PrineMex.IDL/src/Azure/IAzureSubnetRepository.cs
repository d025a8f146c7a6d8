using PrineMex.Domain.AzureScanning;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Azure
{
    public interface IAzureSubnetRepository : IRepositoryBase<Subnet>
    {
    }
}
