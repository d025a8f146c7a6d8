using PrineMex.Domain.AzureScanning;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Azure
{
    public interface IAzureVirtualMachineRepository : IRepositoryBase<AzureVirtualMachine>
    {
    }
}
