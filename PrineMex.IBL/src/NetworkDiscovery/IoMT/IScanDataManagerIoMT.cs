/*
 * Handles an incoming data package of IoMT data asynchronously.
 */
using OTDomain = PrineMex.Domain.OT;

namespace PrineMex.IBL.NetworkDiscovery.IoMT
{
    public interface IScanDataManagerIoMT
    {
        Task HandleIoMTData(OTDomain.DataPackage dataPackage);
    }
}
