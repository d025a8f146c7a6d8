/*
 * Repository for AzureScanningFilter entities. It adds no members, so all its data access comes
 * from RepositoryBase.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AzureScanning;
using PrineMex.IDL.Azure;

namespace PrineMex.DL.Repositories.Azure
{
    public class AzureScanningFilterRepository : RepositoryBase<AzureScanningFilter>, IAzureScanningFilterRepository
    {
        public AzureScanningFilterRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }
    }
}
