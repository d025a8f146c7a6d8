/*
 * Translates a discovered device record into an asset entity and merges a freshly mapped asset
 * into one already stored. MapDeviceToAsset builds a new asset stamped with one database
 * timestamp. UpdateAsset folds that result into an existing asset field by field, passing each
 * field's lock flag to a shared helper, and moves the IP address and timestamps by its own rules.
 * The scan pipeline calls them in that order: map first, then update when a stored match is found.
 */
using Ralvorix.Discovery.Model.Proto.Hub;
using Ralvorix.FeatureToggles;
using Ralvorix.IpTools;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL.NetworkDiscovery;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpAddresses;
using AssetType = PrineMex.Utilities.BaseClasses.AssetTypes;
using Device = Ralvorix.Discovery.Model.Proto.Hub.Device;

namespace PrineMex.BL.NetworkDiscovery;

/// <summary>
/// scanConfig supplies the optional IP-to-location table used while mapping.
/// </summary>
public class DataMapper(IScanConfig scanConfig) : IDataMapper
{
    public Asset MapDeviceToAsset(Device device, DateTime currentDbDateTime)
    {
        var assetType = AssetType.Device;
        var assetName = device.DeviceName;

        const string VmwareVirtualCenterAssetType = "vmware vcenter server";

        // The OS name is lowercased before the comparison, so "VMware vCenter Server" matches and
        // marks the device as a vCenter asset, which also sets the unique-model domain to
        // "vcenter"; a null OS name keeps the plain device type.
        if (device.OsName?.ToLowerInvariant() == VmwareVirtualCenterAssetType)
            assetType = AssetTypes.VmwareVirtualCenter;

        var createAssetUniqueModel = new Asset.CreateAssetUniqueModel()
        {
            AssetType = assetType,
            Domain = assetType == AssetTypes.VmwareVirtualCenter ? "vcenter" : null,
            AssetName = assetName,
            Ip = device.IpAddress,
            Mac = device.Mac,
            SerialNumber = device.Serial
        };

        // The location table is optional; when it is absent the lookup yields null.
        var locationId = scanConfig.TsysIPLocations?.GetLocationIdForIp(device.IpAddress);

        // The name falls back from device name to IP to empty, so an unnamed device with an IP is
        // named by its IP. The asset type repeats the vCenter test above, so it always equals
        // assetType. A location id of null or 0 is stored as -1, while any other id, say 5, is
        // kept.
        var asset = new Asset
        {
            IPAddress = device.IpAddress,
            IPNumeric = PrineMex.Utilities.IpAddresses.IpTools.IPtoIPnumeric(device.IpAddress),
            Mac = device.Mac,
            AssetUnique = Asset.CreateAssetUnique(createAssetUniqueModel),
            AssetName = device.DeviceName ?? device.IpAddress ?? string.Empty,
            Assettype = device.OsName?.ToLowerInvariant() == VmwareVirtualCenterAssetType
                ? AssetTypes.VmwareVirtualCenter
                : AssetTypes.Device,
            AssetCustom =
            [
                new AssetCustom
                {
                    // This single custom record is the one DeduplicationManager reads at index 0
                    // for serial matching.
                    State = 1,
                    Manufacturer = device.MacVendor ?? string.Empty,
                    Model = device.Model ?? string.Empty,
                    Serialnumber = device.Serial ?? string.Empty,
                    SerialNumberScanned = device.Serial ?? string.Empty
                }
            ],
            OScode = device.OsName ?? string.Empty,
            BuildNumber = device.OsBuild ?? string.Empty,
            Version = device.OsVersion ?? string.Empty,
            CreatedBy = AssetCreatedBy.ClassicNetworkDiscovery,
            ScannedBy = ScannedBy.ClassicNetworkDiscovery,
            Firstseen = currentDbDateTime,
            LastChanged = currentDbDateTime,
            Lastseen = currentDbDateTime,
            LocationID = locationId is null or 0
                ? -1
                : locationId.Value,
            AssetTypeLock = false,
            ManualMAC = false
        };

        return asset;
    }

    /// <summary>
    /// Mutates and returns existingAsset; newAsset is only read.
    /// </summary>
    public Asset UpdateAsset(Asset existingAsset, Asset newAsset)
    {
        existingAsset.AssetName = Utils.GetValueToAssign(
            oldValue: existingAsset.AssetName,
            newValue: newAsset.AssetName,
            valueLock: existingAsset.AssetNameLock);

        // When medical protocols are enabled, an asset already typed as a medical device keeps
        // that type whatever the scan reports.
        if (!(FeatureTogglesProvider.IsMedicalProtocolsEnabled &&
              existingAsset.Assettype == AssetTypes.MedicalDevice))
        {
            existingAsset.Assettype = Utils.GetValueToAssign(
                oldValue: existingAsset.Assettype,
                newValue: newAsset.Assettype,
                valueLock: existingAsset.AssetTypeLock);
        }

        // A missing key becomes an empty string and so never selects the AgentFix branch.
        var ipResolutionOrder = System.Configuration.ConfigurationManager.AppSettings["IpResolutionOrder"] ?? string.Empty;

        // New version of IP address resolution if enabled by the user: a known new IP always replaces the existing one
        if (ipResolutionOrder == "AgentFix" && !string.IsNullOrWhiteSpace(newAsset.IPAddress))
        {
            existingAsset.IPAddress = newAsset.IPAddress;
            existingAsset.IPNumeric = newAsset.IPNumeric;
        }
        // If the existing IP is known and public, and new IP is known and private, force switch to the new IP
        else if (existingAsset.IPAddress?.ToIpAddress()?.IsPublic() == true && newAsset.IPAddress?.ToIpAddress()?.IsPrivate() == true)
        {
            // Force switch to the new IP, because the existing IP is a public IP and the discovery node will be always in Local network as a Network Discovery Node
            existingAsset.IPAddress = newAsset.IPAddress;
            existingAsset.IPNumeric = newAsset.IPNumeric;
        }
        // Otherwise take the new IP when it is known and different
        else if (!string.IsNullOrWhiteSpace(newAsset.IPAddress) && existingAsset.IPNumeric != newAsset.IPNumeric)
        {
            // IPAddress and IPNumeric are always replaced together so they stay in step; a blank
            // new IP reaches none of the branches and leaves both unchanged.
            existingAsset.IPAddress = newAsset.IPAddress;
            existingAsset.IPNumeric = newAsset.IPNumeric;
        }

        // The bitwise OR adds the classic-discovery flag and keeps any other scanner flags already
        // set.
        existingAsset.ScannedBy |= ScannedBy.ClassicNetworkDiscovery;

        existingAsset.Mac = Utils.GetValueToAssign(
            oldValue: existingAsset.Mac,
            newValue: newAsset.Mac,
            valueLock: true);

        existingAsset.Description = Utils.GetValueToAssign(
            oldValue: existingAsset.Description,
            newValue: newAsset.Description,
            valueLock: existingAsset.Descriptionlock);

        // Both timestamps only move forward: if the stored Lastseen is later than the new one, the
        // stored value is kept.
        if (newAsset.Lastseen > existingAsset.Lastseen)
            existingAsset.Lastseen = newAsset.Lastseen;

        if (newAsset.LastChanged > existingAsset.LastChanged)
            existingAsset.LastChanged = newAsset.LastChanged;

        // Only the first custom record on each side is merged, and only when both lists are
        // non-empty.
        if (existingAsset.AssetCustom?.Any() == true && newAsset.AssetCustom?.Any() == true)
        {
            var existingAssetCustom = existingAsset.AssetCustom[0];
            var newAssetCustom = newAsset.AssetCustom[0];

            // State is copied without any lock check.
            existingAssetCustom.State = newAssetCustom.State;
            existingAssetCustom.Manufacturer = Utils.GetValueToAssign(
                oldValue: existingAssetCustom.Manufacturer,
                newValue: newAssetCustom.Manufacturer,
                valueLock: existingAssetCustom.ManufacturerLock);
            existingAssetCustom.Model = Utils.GetValueToAssign(
                oldValue: existingAssetCustom.Model,
                newValue: newAssetCustom.Model,
                valueLock: existingAssetCustom.ModelLock);
            existingAssetCustom.Serialnumber = Utils.GetValueToAssign(
                oldValue: existingAssetCustom.Serialnumber,
                newValue: newAssetCustom.Serialnumber,
                valueLock: existingAssetCustom.SerialnumberLock);
            existingAssetCustom.FirmwareVersion = Utils.GetValueToAssign(
                oldValue: existingAssetCustom.FirmwareVersion,
                newValue: newAssetCustom.FirmwareVersion,
                valueLock: false);

            // The scanned serial keeps its old value when the new one is null or empty, so a scan
            // that misses the serial does not erase it.
            existingAssetCustom.SerialNumberScanned =
                string.IsNullOrEmpty(newAssetCustom.Serialnumber)
                ? existingAssetCustom.SerialNumberScanned
                : newAssetCustom.Serialnumber;
            existingAssetCustom.Location = Utils.GetValueToAssign(
                oldValue: existingAssetCustom.Location,
                newValue: newAssetCustom.Location,
                valueLock: existingAssetCustom.LocationLock,
                forceReplaceValue: true);

            existingAssetCustom.Lastchanged = newAssetCustom.Lastchanged;
        }

        return existingAsset;
    }
}
