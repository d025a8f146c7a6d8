using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargetCredentials
{
    public interface IOffice365V2ScanningTargetCredentialRepository : IRepositoryBase<Office365V2ScanningTargetCredential>
    {
    }
}
