/*
 * Gives data access to certificate key usage entities only through RepositoryBase; it adds no
 * queries and needs just a context factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.CertificateScanning;
using PrineMex.IDL.CertificateScanning;

namespace PrineMex.DL.Repositories.CertificateScanning;

public class CertificateKeyUsageRepository : RepositoryBase<CertificateKeyUsage>, ICertificateKeyUsageRepository
{
    public CertificateKeyUsageRepository(IDbContextFactory dbContextFactory)
        : base(dbContextFactory)
    {
    }
}
