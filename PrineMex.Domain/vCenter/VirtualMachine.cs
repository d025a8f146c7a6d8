/*
 * A virtual machine found through vCenter, with its host, networking, tools status codes and
 * snapshots. GetMacAddress and GetIpAddress first try the VM's own field and then fall back to its
 * network devices. GetUniqueIdentifier builds on GetMacAddress to pick a value that identifies the
 * VM. The constructor sets all three lists, and the AssetType backing field defaults to Unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Strings;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public partial class VirtualMachine : IEntity
    {
        /// <summary>
        /// Backing field for AssetType, so the property can never return null.
        /// </summary>
        private AssetTypes _assetType = AssetTypes.Unknown;

        public VirtualMachine()
        {
            NetworkDevices = new List<VmwareGuestNetwork>();
            Snapshots = new List<Snapshot>();
            AssetMacAddresses = new List<AssetMacAddress>();
        }

        public int Id { get; set; }
        public int AssetId { get; set; }
        public int? HostId { get; set; }
        public Esxi Host { get; set; }
        public string InternalKey { get; set; }
        public string EsxiKey { get; set; }
        public DateTime? BootTime { get; set; }
        public List<VmwareGuestNetwork> NetworkDevices { get; set; }
        public string GuestId { get; set; }
        public string GuestFullName { get; set; }
        public string HostName { get; set; }
        public string DomainName { get; set; }
        public string Fqdn { get; set; }
        public string Version { get; set; }
        public string Ipv4Address { get; set; }
        public string ConfigName { get; set; }
        public decimal? MemorySizeMb { get; set; }
        public int? NumCpu { get; set; }
        public int? NumEthernetCards { get; set; }
        public int? NumVirtualDisks { get; set; }
        public string Uuid { get; set; }
        public string InstanceUuid { get; set; }
        public long? UnsharedStorage { get; set; }
        public string IsRunning { get; set; }
        public List<Snapshot> Snapshots { get; set; }
        public string ToolsVersion { get; set; }
        public byte ToolsStatus { get; set; }
        public byte ToolsVersionStatus { get; set; }
        public byte ToolsRunningStatus { get; set; }
        public int? DatastoreClusterDrsVmOverrideId { get; set; }
        public Asset Asset { get; set; }
        public string MacAddress { get; set; }
        public List<AssetMacAddress> AssetMacAddresses { get; set; }
        public bool IsExcluded { get; set; }

        /// <summary>
        /// Returns MacAddress upper-cased when it is not blank. Otherwise it returns the first
        /// non-blank Mac from NetworkDevices, without changing its case, or null if there is none.
        /// </summary>
        public string GetMacAddress
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(MacAddress))
                {
                    return MacAddress.ToUpperInvariant();
                }

                return NetworkDevices?.Select(x => x.Mac).FirstOrDefault(x => !string.IsNullOrWhiteSpace(x));
            }
        }

        /// <summary>
        /// Returns Ipv4Address when it is not blank. Otherwise it returns the first non-blank
        /// IpAddress from NetworkDevices, or null.
        /// </summary>
        public string GetIpAddress
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Ipv4Address))
                {
                    return Ipv4Address;
                }

                return NetworkDevices?.Select(x => x.IpAddress).FirstOrDefault(x => !string.IsNullOrWhiteSpace(x));
            }
        }

        /// <summary>
        /// Assigning null stores the enum's zero value, so reads always have a value.
        /// </summary>
        public AssetTypes? AssetType
        {
            get => _assetType;
            set => _assetType = value ?? 0;
        }

        /// <summary>
        /// Passes GetMacAddress, Uuid, ConfigName and a new random Guid, in that order, to
        /// MyStrings.Coalesce. A new Guid is created on every call. So when that last argument is
        /// the one returned, two calls on the same VM give different identifiers.
        /// </summary>
        public string GetUniqueIdentifier()
        {
            string uniqueIdentifier = MyStrings.Coalesce(GetMacAddress, Uuid, ConfigName, Guid.NewGuid().ToString());

            return uniqueIdentifier;
        }
        public bool IsDalteLorExclusive { get; set; }
        public byte? ToolsRunningStatusAsByte { get; set; }
        public byte? ToolsStatusAsByte { get; set; }
        public byte? ToolsVersionStatusAsByte { get; set; }
    }
}
