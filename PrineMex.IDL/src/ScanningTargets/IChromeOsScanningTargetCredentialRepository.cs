using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IChromeOsScanningTargetCredentialRepository : IRepositoryBase<ChromeOsScanningTargetCredential>
    {
    }
}
