using PrineMex.IBL;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex
{
    /// <summary>
    /// IP scanner component
    /// </summary>
    public class IpRescanner : IIpRescanner
    {
        /// <summary>
        /// Instantiates a new instance of the class.
        /// </summary>
        public IpRescanner()
        {

        }

        /// <summary>
        /// Triggers an ip scan from snmp
        /// </summary>
        /// <param name="ipAddress"></param>
        public void RescanIP(string ipAddress)
        {
            // The source label is recorded with the scan and passed through unchanged.
            var assetRadarSource = "Asset Radar";

            // The literal 22, 5 and false arguments are passed as they stand; their meaning is set
            // by ScanDispatcher.ScanHardware. Immediate scan with cache overwrite means this
            // request replaces any cached scan config for the address.
            ScanDispatcher.ScanHardware(
                ipAddress,                    // ipAddress
                ScanMethod.Snmp,              // scanMethod
                assetRadarSource,             // source
                true,                         // immediateScan
                false,                        // keepInCache
                true,                         // Should we overwrite the cached scanconfig with this one?
                false,                        // serviceBusOnComplete
                22,                           // sourceType
                true,                         // verify
                true,                         // declaredByAdapterToggle
                5,
                false
                );
        }
    }
}
