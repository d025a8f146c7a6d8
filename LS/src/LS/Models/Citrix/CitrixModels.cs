/*
 * Plain data models for a Citrix inventory: hosts, guests, appliances, networks, physical
 * interfaces and block devices, linked by integer ids such as PoolId, HostId, GuestId and
 * InterfaceId. The Citrix*Interface classes whose names join two types each carry their own id
 * plus two foreign ids, one row per pairing, such as a guest with a virtual interface or a network
 * with a physical interface. Hosts, networks and physical interfaces also expose the related
 * objects as lists. All constructors are empty, so every list property starts null until a caller
 * assigns it.
 */
using System.Collections.Generic;
using System;

namespace LS.Models.Citrix
{
    /// <summary>
    /// Appliance within a pool; Guests is a plain integer here, not a list of guest objects.
    /// </summary>
    public class CitrixAppliance
    {
        public CitrixAppliance()
        {
        }

        public int ApplianceId { get; set; }

        public int PoolId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int Guests { get; set; }
    }

    /// <summary>
    /// A guest tied to an optional host and appliance (both nullable ids) and to an asset through
    /// AssetId.
    /// </summary>
    public class CitrixGuest
    {
        public CitrixGuest()
        {
        }

        public int GuestId { get; set; }

        public int? HostId { get; set; }

        public int AssetId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public long Memory { get; set; }

        public long CpuCount { get; set; }

        public string State { get; set; }

        public bool Live { get; set; }

        public DateTime? LastUpdated { get; set; }

        public string Icon { get; set; }

        public int? ApplianceId { get; set; }

        /// <summary>
        /// Starts null, since the constructor does not create it.
        /// </summary>
        public List<CitrixVirtualInterface> VirtualInterfaces { get; set; }
    }

    /// <summary>
    /// Describes one kind of extra guest information; IsDictionary tells whether values of this
    /// kind are held as key-value data.
    /// </summary>
    public class CitrixGuestExtraInfoType
    {
        public CitrixGuestExtraInfoType()
        {
        }

        public int InfoTypeId { get; set; }

        public string Name { get; set; }

        public bool IsDictionary { get; set; }

        public string ExtraInfoTypeIcon16 { get; set; }
    }



    /// <summary>
    /// Pairs one guest with one virtual interface; GuestInterfaceId is the id of the pairing
    /// itself.
    /// </summary>
    public class CitrixGuestVirtualInterface
    {
        public CitrixGuestVirtualInterface()
        {
        }

        public int GuestInterfaceId { get; set; }

        public int InterfaceId { get; set; }

        public int GuestId { get; set; }
    }

    /// <summary>
    /// A host, optionally in a pool; the three storage ids are nullable links to storage records.
    /// </summary>
    public class CitrixHost
    {
        public CitrixHost()
        {

        }

        public int HostId { get; set; }

        public int? PoolId { get; set; }

        public int AssetId { get; set; }

        public string Hostname { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsMaster { get; set; }

        public string Address { get; set; }

        public int? CrashDumpStorageId { get; set; }

        public string Edition { get; set; }

        public bool Enabled { get; set; }

        public string ExternalAuthenticationServiceName { get; set; }

        public string ExternalAuthenticationType { get; set; }

        public int? LocalCacheStorageId { get; set; }

        public long? MemoryOverhead { get; set; }

        public string PowerOnMode { get; set; }

        public string SchedulerPolicy { get; set; }

        public bool SslLegacy { get; set; }

        public int? SuspendImageStorageId { get; set; }

        public string Tags { get; set; }

        /// <summary>
        /// Storages, PhysicalInterfaces and Guests start null because the constructor leaves them
        /// unset.
        /// </summary>
        public List<CitrixStorage> Storages { get; set; }

        public List<CitrixPhysicalInterface> PhysicalInterfaces { get; set; }

        public List<CitrixGuest> Guests { get; set; }
    }

    /// <summary>
    /// Host counterpart of CitrixGuestExtraInfoType, with the same fields.
    /// </summary>
    public class CitrixHostExtraInfoType
    {
        public CitrixHostExtraInfoType()
        {
        }

        public int InfoTypeId { get; set; }

        public string Name { get; set; }

        public bool IsDictionary { get; set; }

        public string ExtraInfoTypeIcon16 { get; set; }
    }

    /// <summary>
    /// Pairs one host with one physical interface, so an interface can appear under several hosts.
    /// </summary>
    public class CitrixHostPhysicalInterface
    {
        public CitrixHostPhysicalInterface()
        {
        }

        public int HostPhysicalInterfaceId { get; set; }

        public int HostId { get; set; }

        public int InterfaceId { get; set; }
    }

    /// <summary>
    /// A network in a pool, reachable from both physical and virtual interfaces through the two
    /// link classes below.
    /// </summary>
    public class CitrixNetwork
    {
        public CitrixNetwork()
        {
        }

        public int NetworkId { get; set; }

        public int PoolId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Bridge { get; set; }

        public long Mtu { get; set; }

        public string Tags { get; set; }

        public List<CitrixPhysicalInterface> PhysicalInterfaces { get; set; }

        public List<CitrixVirtualInterface> VirtualInterfaces { get; set; }
    }

    /// <summary>
    /// Pairs one network with one physical interface.
    /// </summary>
    public class CitrixNetworkPhysicalInterface
    {
        public CitrixNetworkPhysicalInterface()
        {

        }

        public int NetworkPhysicalInterfaceId { get; set; }

        public int NetworkId { get; set; }

        public int InterfaceId { get; set; }
    }

    /// <summary>
    /// Pairs one network with one virtual interface.
    /// </summary>
    public class CitrixNetworkVirtualInterface
    {
        public CitrixNetworkVirtualInterface()
        {
        }

        public int NetworkVirtualInterfaceId { get; set; }

        public int NetworkId { get; set; }

        public int InterfaceId { get; set; }
    }

    /// <summary>
    /// Block device backing a storage record, linked by StorageId.
    /// </summary>
    public class CitrixPhysicalBlockDevice
    {
        public CitrixPhysicalBlockDevice()
        {

        }

        public int DeviceId { get; set; }

        public int StorageId { get; set; }

        public bool CurrentlyAttached { get; set; }

        public string Location { get; set; }

        public string Username { get; set; }

        public string Type { get; set; }

        public string Version { get; set; }
    }

    /// <summary>
    /// Physical network interface in a pool; Hosts and Networks hold the other side of the host and
    /// network link rows and start null.
    /// </summary>
    public class CitrixPhysicalInterface
    {
        public CitrixPhysicalInterface()
        {
        }

        public int InterfaceId { get; set; }

        public int PoolId { get; set; }

        public string DeviceName { get; set; }

        public string Mac { get; set; }

        public long Mtu { get; set; }

        public string Dns { get; set; }

        public string Ip { get; set; }

        public string Netmask { get; set; }

        public string Gateway { get; set; }

        public string Vendor { get; set; }

        public long Speed { get; set; }

        public DateTime? LastUpdated { get; set; }

        public bool CurrentlyAttached { get; set; }

        public bool DisallowUnplug { get; set; }

        public List<CitrixHost> Hosts { get; set; }

        public List<CitrixNetwork> Networks { get; set; }
    }
}
