/*
 * Decides whether a switch interface is an uplink, and marks which devices should be hidden on
 * each interface, using the MAC addresses reported per interface. IsUplink counts the connected
 * MACs that do not match a fixed prefix list and compares that count with a threshold from the
 * server settings. SuppressIndirectlyConnectedDevices resolves the physical MACs of all interfaces
 * to asset ids in one call and loads their asset types in a second call. On any interface where an
 * asset of a listed type appears, it adds every other physical MAC on that interface to
 * SuppressedConnectedDevices. Both methods take their settings from the AsServer passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IBL.Recognition;
using PrineMex.IBL.SNMP;
using PrineMex.IDL;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.SNMP;

public class SnmpInterfaceManager : ISnmpInterfaceManager
{
    /// <summary>
    /// Resolves MAC addresses to asset ids; it is called once per suppression pass, covering every
    /// interface at once.
    /// </summary>
    private readonly ISafePassiveFingerprintResolver _fingerprintResolver;
    private readonly IAssetRepository _assetRepository;
    public SnmpInterfaceManager(
        ISafePassiveFingerprintResolver fingerprintResolver,
        IAssetRepository assetRepository)
    {
        _fingerprintResolver = fingerprintResolver ?? throw new ArgumentNullException(nameof(fingerprintResolver));
        _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
    }

    /// <summary>
    /// Assets of these types trigger suppression of the other devices on their interface, but they
    /// themselves stay visible.
    /// </summary>
    private static readonly HashSet<AssetTypes> UplinkCandidateAssetTypes =
        new HashSet<AssetTypes> {
            AssetTypes.WirelessAccessPoint,
            AssetTypes.Windows,
            AssetTypes.Router };
    
    /// <summary>
    /// Stops at the first device that reaches the threshold. For example, with a threshold of 3 and
    /// MACs A, B, C and D, where B matches a listed prefix: A makes 1, B is skipped, C makes 2 and
    /// D makes 3, so the method returns true at D.
    /// </summary>
    public bool IsUplink(InterfaceInfo interfaceInfo, AsServer asServer)
    {
        if (interfaceInfo.connectedDevices == null)
        {
            return false;
        }

        int seenDevices = 0;
        foreach (string connectedDevice in interfaceInfo.connectedDevices.Where(addr => !IsGatewayRouterMacAddress(addr)))
        {
            seenDevices++;
            // The threshold is read from the server settings again on every iteration.
            if (seenDevices >= NumberOfDevicesToSetInterfaceAsUplink(asServer))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Compares only the first nine characters after normalising, which is the vendor prefix plus
    /// its trailing colon.
    /// </summary>
    private bool IsGatewayRouterMacAddress(string connectedDevice)
    {
        // Null or blank entries never match, so IsUplink still counts them as devices.
        if (string.IsNullOrWhiteSpace(connectedDevice))
        {
            return false;
        }

        // Spaces become colons, so input like "aa bb cc dd ee ff" becomes "AA:BB:CC:" after the
        // next step; dash-separated MACs are not converted and so never match.
        string normalized = connectedDevice.Trim().Replace(' ', ':');
        normalized = normalized.Left(9).ToUpperInvariant();

        //Only retain PC MACs (AA:BB:CC:DD:EE:FF)
        return normalized == "C8:5B:76:" || // Cisco Meraki MR
               normalized == "B8:27:EB:" || // Raspberry MR
               normalized == "AC:17:C8:" || // Apple AirPort
               normalized == "24:5A:4C:" || // Ubiquiti
               normalized == "24:A4:3C:" || // Ubiquiti
               normalized == "28:70:4E:" || // Ubiquity
               normalized == "F0:9F:C2:" || // Ubiquiti
               normalized == "FC:EC:DA:" || // Ubiquiti
               normalized == "EA:F9:4F:"; // Cisco Systems
    }

    private int NumberOfDevicesToSetInterfaceAsUplink(AsServer asServer)
    {
        return asServer.NumberOfDevicesToSetInterfaceAsUplink.Value;
    }
    public void SuppressIndirectlyConnectedDevices(List<InterfaceInfo> interfaces, AsServer asServer, IDbContext context)
    {
        // Does nothing unless the server setting for hiding devices is enabled.
        if (!asServer.HideIndirectlyConnectedDevices)
        {
            return;
        }

        // resolve all the unique mac addresses from the discovered mac addresses
        List<string> discoveredMacs = interfaces.SelectMany(PhysicalConnections).ToList();
        IDictionary<string, int> identifiedMacs = _fingerprintResolver.ResolveUniqueAssetIds(discoveredMacs, context);

        // get assettypes for those unique assets
        if (identifiedMacs.Count == 0)
        {
            Logger.LogSection(LogSection.ScanWip, LogLevel.Trace,
                $"Found {discoveredMacs.Count} discovered mac addresses but no identified assets for them, no processing to do");
            return;
        }
        // Ids are de-duplicated because several MACs can resolve to the same asset.
        IDictionary<int, AssetTypes> assetTypes = _assetRepository.GetAssetTypesByIds(identifiedMacs.Values.Distinct().ToList(), context);
        // Holds asset ids, the keys of assetTypes, not types; ids that are absent from assetTypes
        // are never included.
        HashSet<int> deviceTypesAllowedToBehindSwitch = new HashSet<int>(
            assetTypes.Where(kvp =>
                    UplinkCandidateAssetTypes.Contains(kvp.Value))
                .Select(kvp => kvp.Key));


        foreach (InterfaceInfo interfaceInfo in interfaces)
        {
            // Recomputed for each interface with the same physical filter, so non-physical MACs
            // are never suppressed.
            List<string> discoveredMacsForInterface = PhysicalConnections(interfaceInfo).ToList();
            // Looks up identifiedMacs per MAC; a physical MAC without a resolved id is not a
            // candidate.
            if (discoveredMacsForInterface.Any(macAddress => identifiedMacs.TryGetValue(macAddress, out int id) && deviceTypesAllowedToBehindSwitch.Contains(id)))
            {
                // A device allowed behind switch is seen on this interface, suppress the other devices as connectedDevice
                foreach (string macAddress in discoveredMacsForInterface)
                {
                    // For an interface with MACs X (an asset of a listed type), Y and Z: X is
                    // skipped, while Y and Z are added even if they resolved to no asset.
                    if (identifiedMacs.TryGetValue(macAddress, out int assetId) && deviceTypesAllowedToBehindSwitch.Contains(assetId))
                    {
                        // Attach assets shouldn't be suppressed (f.ex. router/switch recognized as pc)
                        continue;
                    }

                    interfaceInfo.SuppressedConnectedDevices.Add(macAddress);
                }
            }
        }

        // log scan wip
        Logger.LogSection(LogSection.ScanWip, LogLevel.Trace,
            $"Found {discoveredMacs.Count} discovered mac addresses of which " +
            $"{identifiedMacs.Count} identified as assets, " +
            $"{deviceTypesAllowedToBehindSwitch.Count} of those may be suppressed based on device type.");

        // A local function used by both the global and the per-interface collection, so both lists
        // apply the same filter.
        static IEnumerable<string> PhysicalConnections(InterfaceInfo i) => i.connectedDevices?.Where(InterfaceInfo.IsPhysicalMac) ?? Enumerable.Empty<string>();
    }
}
