/*
 * Handles one incoming data package that holds OT asset JSON.
 */
using OTDomain = PrineMex.Domain.OT;

namespace PrineMex.IBL.NetworkDiscovery.OT
{
    public interface IScanDataManagerOT
    {
        void HandleOTAssetJson(OTDomain.DataPackage dataPackage);
    }
}
