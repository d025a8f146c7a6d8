using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargetCredentials
{
    public interface IDomainCredentialRepository : IRepositoryBase<DomainCredential>
    {
    }
}
