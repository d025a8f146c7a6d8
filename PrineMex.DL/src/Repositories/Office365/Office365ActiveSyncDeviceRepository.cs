/*
 * Repository for Office365ActiveSyncDevice records that adds no members; all its operations are
 * inherited from RepositoryBase, which is built from the injected context factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Office365;
using PrineMex.IDL.Office365;

namespace PrineMex.DL.Repositories.Office365;

public class Office365ActiveSyncDeviceRepository : RepositoryBase<Office365ActiveSyncDevice>, IOffice365ActiveSyncDeviceRepository
{
    public Office365ActiveSyncDeviceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }
}
