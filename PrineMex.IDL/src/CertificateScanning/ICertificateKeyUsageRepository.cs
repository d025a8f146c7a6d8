using PrineMex.Domain.CertificateScanning;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.CertificateScanning
{
    public interface ICertificateKeyUsageRepository : IRepositoryBase<CertificateKeyUsage>
    {
    }
}
