/*
 * Describes a scale set with its settings, disks, extensions, instances and network interfaces,
 * and derives address data from those interfaces. Zones and ZonesInternal mirror each other the
 * way Tags does in the base class: each setter rewrites the other through MappingHelpers using the
 * comma ListSeparator. The address helpers look only at the interface flagged primary, except
 * GetMacAddresses, which gathers from every interface.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class VirtualMachineScaleSet : AzureBaseType, IHasResourceGroup
    {
        private IList<string> _zones;
        private string _zonesInternal;

        public VirtualMachineScaleSet()
        {
            DataDisks = new List<VmssDataDisk>();
            Extensions = new List<VmssExtension>();
            Instances = new List<VmssInstance>();
            NetworkInterfaces = new List<VmssNetworkInterface>();

            // DiskImage and all four lists are created here, so a new object needs no null checks
            // before they are used.
            DiskImage = new DiskImage();
        }

        public int ResourceGroupId { get; set; }

        public int AssetId { get; set; }

        public Asset Asset { get; set; }

        public string OsType { get; set; }

        public string UpgradeModel { get; set; }

        public string BootDiagnosticsStorageUri { get; set; }

        public DiskImage DiskImage { get; set; }

        public int Capacity { get; set; }

        public string ComputerNamePrefix { get; set; }

        public bool IsManagedDiskEnabled { get; set; }

        public bool OverProvisionEnabled { get; set; }

        public bool IsAcceleratedNetworkingEnabled { get; set; }

        public bool IsBootDiagnosticsEnabled { get; set; }

        public bool IsIpForwardingEnabled { get; set; }

        public bool IsManagedServiceIdentityEnabled { get; set; }

        public bool IsSinglePlacementGroupEnabled { get; set; }

        public List<VmssDataDisk> DataDisks { get; set; }

        public List<VmssExtension> Extensions { get; set; }

        public List<VmssInstance> Instances { get; set; }

        public List<VmssNetworkInterface> NetworkInterfaces { get; set; }

        public IList<string> Zones
        {
            get { return _zones; }
            set
            {
                // Zones and ZonesInternal both start null because the constructor sets neither.
                // Edits made in place to the list are not copied into ZonesInternal until Zones is
                // assigned again.
                _zones = value;
                _zonesInternal = MappingHelpers.GetStringFromList(_zones, ListSeparator);
            }
        }

        public string ZonesInternal
        {
            get { return _zonesInternal; }
            set
            {
                // Setting the stored text rebuilds the list, so loading the column restores Zones.
                _zonesInternal = value;
                _zones = MappingHelpers.GetListFromString(_zonesInternal, ListSeparator);
            }
        }

        public string Sku { get; set; }

        public string GetIpAddress()
        {
            // Takes the first interface flagged primary, then its first IP configuration flagged
            // primary, and returns that configuration's public address. The result is null if the
            // list is null, no interface or configuration is primary, or that configuration has no
            // public address.
            var networkInterface =
                NetworkInterfaces?.FirstOrDefault(x => x.IsPrimaryNetworkInterface);
            var ipAddress = networkInterface?.IpConfigurations?.FirstOrDefault(x => x.IsPrimary)?.PublicIpAddress;

            return ipAddress;
        }

        public string GetMacAddress()
        {
            // Returns null when NetworkInterfaces is null or no interface is flagged primary.
            var networkInterface = NetworkInterfaces?.FirstOrDefault(x => x.IsPrimaryNetworkInterface);
            return networkInterface?.MacAddress;
        }

        /// <summary>
        /// Keeps interface order and drops null, empty and whitespace addresses. NetworkInterfaces
        /// must not be null here, because Select throws ArgumentNullException on a null source.
        /// </summary>
        public List<string> GetMacAddresses() =>
            NetworkInterfaces.Select(x => x.MacAddress).Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
    }
}
