/*
 * Repository for Subnet entities. It adds no members and relies on RepositoryBase for all its data
 * access.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AzureScanning;
using PrineMex.IDL.Azure;

namespace PrineMex.DL.Repositories.Azure
{
    public class AzureSubnetRepository : RepositoryBase<Subnet>, IAzureSubnetRepository
    {
        public AzureSubnetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }
    }
}
