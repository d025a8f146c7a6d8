using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using InterfaceInfo = PrineMex.Utilities.BaseClasses.InterfaceInfo;

namespace PrineMex.IBL.SNMP;

/// <summary>
/// Uplink detection and suppression on SNMP interfaces.
/// </summary>
public interface ISnmpInterfaceManager
{
    /// <summary>
    /// The scanning server is passed, so the result can depend on that server's own interfaces.
    /// </summary>
    bool IsUplink(InterfaceInfo interfaceInfo, AsServer asServer);

    /// <summary>
    /// Suppress devices that are indirectly connected to the network, using multiple MACs per interface.
    /// <para>Connected SNMP devices are found even when the firewall doesn't allow SNMP. We can still perform
    /// passive recognition / passive recovery using the fingerprint data in this scenario.</para>
    /// </summary>
    /// <param name="interfaces">An enumerable containing InterfaceInfo objects</param>
    /// <param name="asServer">The AsServer instance that performed the scanning, to retrieve scanninginterfaces for</param>
    /// <param name="context">The database context</param>
    void SuppressIndirectlyConnectedDevices(List<InterfaceInfo> interfaces, AsServer asServer, IDbContext context);
}
