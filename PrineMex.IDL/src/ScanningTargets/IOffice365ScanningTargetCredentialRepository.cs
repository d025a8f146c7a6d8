using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IOffice365ScanningTargetCredentialRepository : IRepositoryBase<Office365ScanningTargetCredential>
    {
    }
}
