using PrineMex.Domain.AzureScanning;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Azure
{
    public interface IAzureScanningFilterRepository : IRepositoryBase<AzureScanningFilter>
    {
    }
}
