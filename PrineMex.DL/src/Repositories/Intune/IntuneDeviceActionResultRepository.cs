/*
 * Exposes DeviceActionResult entities through the generic repository base, adding no members of
 * its own and passing the context factory to the base.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Intune;
using PrineMex.IDL;
using PrineMex.IDL.Intune;

namespace PrineMex.DL.Repositories.Intune
{
    public class IntuneDeviceActionResultRepository : RepositoryBase<DeviceActionResult>, IIntuneDeviceActionResultRepository
    {
        public IntuneDeviceActionResultRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }
    }
}
