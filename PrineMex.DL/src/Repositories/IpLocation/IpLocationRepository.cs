/*
 * Gives IpLocation entities the generic RepositoryBase operations only. The alias separates the
 * domain type from the namespace of the same name.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.IpLocation;
using IpLocationDomain = PrineMex.Domain.IpLocation.IpLocation;
using IDbContextFactory = Ralvorix.EF.Toolkit.IDbContextFactory;

namespace PrineMex.DL.Repositories.IpLocation
{
    public class IpLocationRepository(IDbContextFactory dbContextFactory)
        : RepositoryBase<IpLocationDomain>(dbContextFactory), IIpLocationRepository
    {
    }
}
