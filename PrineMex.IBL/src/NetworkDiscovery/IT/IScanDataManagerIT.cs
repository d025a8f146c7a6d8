using Ralvorix.FluentResults;
using PrineMex.Domain;

namespace PrineMex.IBL.NetworkDiscovery.IT;

/// <summary>
/// Processes IT device data from discovery.
/// </summary>
public interface IScanDataManagerIT
{
    /// <summary>
    /// Handles IT data from a device
    /// </summary>
    /// <param name="device">The payload of the device</param>
    Result ProcessData(Discovery.Model.Proto.Hub.Device device);
}
