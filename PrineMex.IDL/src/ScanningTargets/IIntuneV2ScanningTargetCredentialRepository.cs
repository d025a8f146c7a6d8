using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IIntuneV2ScanningTargetCredentialRepository : IRepositoryBase<IntuneV2ScanningTargetCredential>
    {
    }
}
