using PrineMex.IDL.Base;

namespace PrineMex.IDL.IpLocation
{
    public interface IIpLocationRepository : IRepositoryBase<Domain.IpLocation.IpLocation>
    {
    }
}
