using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using Ralvorix.VCenterScanning.Domain;

namespace PrineMex.SA.Mapper;

public class VCenterMapper
{
    public VCenterMapper(){}

    /// <summary>
    /// Scanner VCenter to Service VCenter
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    public global::PrineMex.Domain.vCenter.VCenter VCenterToVCenter(global::Ralvorix.VCenterScanning.Domain.VCenter vCenter)
    {
        global::PrineMex.Domain.vCenter.VCenter target = new global::PrineMex.Domain.vCenter.VCenter();
        target.FullHostName = vCenter.FullHostName;
        if (vCenter.ProductInfo != null)
        {
            target.ProductInfo = MapToVmwareProductInfo(vCenter.ProductInfo);
        }
        else
        {
            target.ProductInfo = null;
        }

        target.Datacenters = MapToListOfDataCenter(vCenter.Datacenters);
        return target;
    }

    /// <summary>
    /// Scanner VmwareProductInfo to Service VmwareProductInfo
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private global::PrineMex.Domain.vCenter.VmwareProductInfo MapToVmwareProductInfo(global::Ralvorix.VCenterScanning.Domain.VmwareProductInfo vmwareProductInfo)
    {
        return new global::PrineMex.Domain.vCenter.VmwareProductInfo()
        {
            Name = vmwareProductInfo.Name,
            ApiType = vmwareProductInfo.ApiType,
            ApiVersion = vmwareProductInfo.ApiVersion,
            Build = vmwareProductInfo.Build,
            FullName = vmwareProductInfo.FullName,
            InstanceUuid = vmwareProductInfo.InstanceUuid,
            LicenseProductName = vmwareProductInfo.LicenseProductName,
            LicenseProductVersion = vmwareProductInfo.LicenseProductVersion,
            LocaleBuild = vmwareProductInfo.LocaleBuild,
            LocaleVersion = vmwareProductInfo.LocaleVersion,
            OsType = vmwareProductInfo.OsType,
            ProductLineId = vmwareProductInfo.ProductLineId,
            Vendor = vmwareProductInfo.Vendor,
            Version = vmwareProductInfo.Version,
        };
    }

    /// <summary>
    /// Scanner DataCenter to Service DataCenter
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    [return: NotNullIfNotNull(nameof(source))]
    private global::PrineMex.Domain.vCenter.DataCenter? MapToDataCenter(global::Ralvorix.VCenterScanning.Domain.DataCenter? source)
    {
        if (source == null)
            return default;

        return new global::PrineMex.Domain.vCenter.DataCenter()
        {
            InternalKey = source.InternalKey,
            Name = source.Name,
            Datastores = MapToListOfDatastore(source.Datastores),
            DatastoreClusters = MapToListOfDatastoreCluster(source.DatastoreClusters),
            Hosts = MapToListOfEsxi(source.Hosts),
            HostClusters = MapToListOfEsxiCluster(source.HostClusters),
        };
    }

    /// <summary>
    /// Scanner IReadOnlyCollection{DataCenter} to Service List{DataCenter}
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.DataCenter> MapToListOfDataCenter(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.DataCenter> source)
    {
        var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.DataCenter>(source.Count);
        foreach (var item in source)
        {
            target.Add(MapToDataCenter(item));
        }

        return target;
    }

    /// <summary>
    /// Scanner Datastore to Service Datastore
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    [return: NotNullIfNotNull(nameof(source))]
    private global::PrineMex.Domain.vCenter.Datastore? MapToDatastore(global::Ralvorix.VCenterScanning.Domain.Datastore? source)
    {
        if (source == null)
            return default;

        return new global::PrineMex.Domain.vCenter.Datastore()
        {
            InternalKey = source.InternalKey,
            DatacenterId = source.DatacenterId,
            DatastoreClusterId = source.DatastoreClusterId,
            Disks = MapToListOfVmwareDisk(source.Disks),
            Uncommitted = source.Uncommitted,
            Accessible = source.Accessible,
            MultipleHostAccess = source.MultipleHostAccess,
            Type = source.Type,
            MaintenanceMode = source.MaintenanceMode,
            MaxPhysicalRdmFileSize = source.MaxPhysicalRdmFileSize,
            MaxVirtualRdmFileSize = source.MaxVirtualRdmFileSize,
            MaxFileSize = source.MaxFileSize,
            MaxVirtualDiskCapacity = source.MaxVirtualDiskCapacity,
            MaxMemoryFileSize = source.MaxMemoryFileSize,
            Timestamp = source.Timestamp,
        };
    }

    /// <summary>
    /// Scanner IReadOnlyCollection{Datastore} to Service List{Datastore}
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.Datastore> MapToListOfDatastore(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.Datastore> source)
    {
        var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.Datastore>(source.Count);
        foreach (var item in source)
        {
            target.Add(MapToDatastore(item));
        }

        return target;
    }

    /// <summary>
    /// Scanner DatastoreCluster to Service DatastoreCluster
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    [return: NotNullIfNotNull(nameof(source))]
    private global::PrineMex.Domain.vCenter.DatastoreCluster? MapToDatastoreCluster(global::Ralvorix.VCenterScanning.Domain.DatastoreCluster? source)
    {
        if (source == null)
            return default;

        var target = new global::PrineMex.Domain.vCenter.DatastoreCluster();
        target.InternalKey = source.InternalKey;
        target.Name = source.Name;
        target.Capacity = source.Capacity;
        target.FreeSpace = source.FreeSpace;
        if (source.DatastoreClusterStorageDrs != null)
        {
            target.DatastoreClusterStorageDrs = MapToDatastoreClusterStorageDrs(source.DatastoreClusterStorageDrs);
        }
        else
        {
            target.DatastoreClusterStorageDrs = null;
        }

        target.Datastores = MapToListOfDatastore(source.Datastores);
        target.DatastoreClusterDrsPodConfigRules = MapToListOfDatastoreClusterDrsPodConfigRule(source.DatastoreClusterDrsPodConfigRules);
        target.DatastoreClusterDrsVmOverrides = MapToListOfDatastoreClusterDrsVmOverride(source.DatastoreClusterDrsVmOverrides);
        return target;
    }

    /// <summary>
    /// Scanner IReadOnlyCollection{DatastoreCluster} to Service List{DatastoreCluster}
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.DatastoreCluster> MapToListOfDatastoreCluster(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.DatastoreCluster> source)
    {
        var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.DatastoreCluster>(source.Count);
        foreach (var item in source)
        {
            target.Add(MapToDatastoreCluster(item));
        }

        return target;
    }

    /// <summary>
    /// Scanner Esxi to Service Esxi
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    [return: NotNullIfNotNull(nameof(source))]
    private global::PrineMex.Domain.vCenter.Esxi? MapToEsxi(global::Ralvorix.VCenterScanning.Domain.Esxi? source)
    {
        if (source == null)
            return default;

        var target = new global::PrineMex.Domain.vCenter.Esxi();
        target.Hostname = source.Hostname;
        target.Version = source.Version;
        target.DatacenterId = source.DatacenterId;
        target.InternalKey = source.InternalKey;
        target.ParentFolder = source.ParentFolder;
        if (source.ProductInfo != null)
        {
            target.ProductInfo = MapToVmwareProductInfo(source.ProductInfo);
        }
        else
        {
            target.ProductInfo = null;
        }

        target.AdminDisabled = source.AdminDisabled;
        target.VirtualMachines = MapToListOfVirtualMachine(source.VirtualMachines);
        target.NetworkDevices = MapToListOfVmwareNetwork(source.NetworkDevices);
        target.Datastores = MapToListOfDatastore(source.Datastores);
        target.DnsAddresses = source.DnsAddresses;
        target.DefaultGateway = source.DefaultGateway;
        target.DomainName = source.DomainName;
        target.Dhcp = source.Dhcp;
        target.ConnectionState = source.ConnectionState;
        target.PowerState = source.PowerState;
        target.BootTime = source.BootTime;
        target.UpTime = source.UpTime;
        target.HostMaxVirtualDiskCapacity = source.HostMaxVirtualDiskCapacity;
        target.IpAddress = source.IpAddress;
        target.Port = source.Port;
        target.SslThumbprint = source.SslThumbprint;
        target.ManagementServerIp = source.ManagementServerIp;
        target.Vendor = source.Vendor;
        target.Model = source.Model;
        target.Uuid = source.Uuid;
        target.MemorySize = source.MemorySize;
        target.CpuModel = source.CpuModel;
        target.CpuMhz = source.CpuMhz;
        target.NumCpuPackages = source.NumCpuPackages;
        target.CpuPackagesDescriptions = source.CpuPackagesDescriptions;
        target.NumCpuCores = source.NumCpuCores;
        target.NumCpuThreads = source.NumCpuThreads;
        target.NumNics = source.NumNics;
        target.NumHbas = source.NumHbas;
        target.BiosVersion = source.BiosVersion;
        target.BiosDate = source.BiosDate;
        target.Serial = source.Serial;
        target.HTActive = source.HTActive;
        target.HTAvailable = source.HTAvailable;
        target.NumCpu = source.NumCpu;
        target.NumCoresPerSocket = source.NumCoresPerSocket;
        return target;
    }

    /// <summary>
    /// Scanner IReadOnlyCollection{Esxi} to Service List{Esxi}
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.Esxi> MapToListOfEsxi(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.Esxi> source)
    {
        var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.Esxi>(source.Count);
        foreach (var item in source)
        {
            target.Add(MapToEsxi(item));
        }

        return target;
    }

    /// <summary>
    /// Scanner EsxiCluster to Service EsxiCluster
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    [return: NotNullIfNotNull(nameof(source))]
    private global::PrineMex.Domain.vCenter.EsxiCluster? MapToEsxiCluster(global::Ralvorix.VCenterScanning.Domain.EsxiCluster? source)
    {
        if (source == null)
            return default;

        return new global::PrineMex.Domain.vCenter.EsxiCluster()
        {
            Name = source.Name,
            InternalKey = source.InternalKey,
            ParentFolder = source.ParentFolder,
            Hosts = MapToListOfEsxi(source.Hosts),
            TotalCpu = (int?)source.TotalCpu,
            TotalMemory = (long?)source.TotalMemory,
            NumCpuCores = (int?)source.NumCpuCores,
            NumCpuThreads = (int?)source.NumCpuThreads,
            EffectiveCpu = (int?)source.EffectiveCpu,
            EffectiveMemory = (long?)source.EffectiveMemory,
            NumHosts = (int?)source.NumHosts,
            NumEffectiveHosts = (int?)source.NumEffectiveHosts,
            OverallStatus = source.OverallStatus,
        };
    }

    /// <summary>
    /// Scanner IReadOnlyCollection{EsxiCluster} to Service List{EsxiCluster}
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.EsxiCluster> MapToListOfEsxiCluster(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.EsxiCluster> source)
    {
        var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.EsxiCluster>(source.Count);
        foreach (var item in source)
        {
            target.Add(MapToEsxiCluster(item));
        }

        return target;
    }

    /// <summary>
    /// Scanner VmwareDisk to Service VmwareDisk
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    [return: NotNullIfNotNull(nameof(source))]
    private global::PrineMex.Domain.vCenter.VmwareDisk? MapToVmwareDisk(global::Ralvorix.VCenterScanning.Domain.VmwareDisk? source)
    {
        if (source == null)
            return default;

        return new global::PrineMex.Domain.vCenter.VmwareDisk()
        {
            Name = source.Name,
            Url = source.Url,
            TotalSpace = (long?)source.TotalSpace,
            FreeSpace = (long?)source.FreeSpace,
        };
    }

    /// <summary>
    /// Scanner IReadOnlyCollection{VmwareDisk} to Service List{VmwareDisk}
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VmwareDisk> MapToListOfVmwareDisk(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.VmwareDisk> source)
    {
        var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VmwareDisk>(source.Count);
        foreach (var item in source)
        {
            target.Add(MapToVmwareDisk(item));
        }

        return target;
    }

    /// <summary>
    /// Scanner DatastoreClusterStorageDrs to Service DatastoreClusterStorageDrs
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private global::PrineMex.Domain.vCenter.DatastoreClusterStorageDrs MapToDatastoreClusterStorageDrs(global::Ralvorix.VCenterScanning.Domain.DatastoreClusterStorageDrs datastoreClusterStorageDrs)
    {
        return new global::PrineMex.Domain.vCenter.DatastoreClusterStorageDrs()
        {
            Enabled = datastoreClusterStorageDrs.Enabled,
            IoLoadBalanceEnabled = datastoreClusterStorageDrs.IoLoadBalanceEnabled,
            DefaultVmBehaviour = datastoreClusterStorageDrs.DefaultVmBehaviour,
            LoadBalanceInterval = datastoreClusterStorageDrs.LoadBalanceInterval,
            DefaultIntraVmAffinity = datastoreClusterStorageDrs.DefaultIntraVmAffinity,
            SpaceUtilizationThreshold = datastoreClusterStorageDrs.SpaceUtilizationThreshold,
            MinSpaceUtilizationDifference = datastoreClusterStorageDrs.MinSpaceUtilizationDifference,
            IoLatencyThreshold = datastoreClusterStorageDrs.IoLatencyThreshold,
            IoLoadImbalanceThreshold = datastoreClusterStorageDrs.IoLoadImbalanceThreshold,
        };
    }

    /// <summary>
    /// Scanner DatastoreClusterDrsPodConfigRule to Service DatastoreClusterDrsPodConfigRule
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    [return: NotNullIfNotNull(nameof(source))]
    private global::PrineMex.Domain.vCenter.DatastoreClusterDrsPodConfigRule? MapToDatastoreClusterDrsPodConfigRule(global::Ralvorix.VCenterScanning.Domain.DatastoreClusterDrsPodConfigRule? source)
    {
        if (source == null)
            return default;

        return new global::PrineMex.Domain.vCenter.DatastoreClusterDrsPodConfigRule()
        {
            Name = source.Name,
            Enabled = source.Enabled,
            Type = source.Type,
        };
    }

    /// <summary>
    /// Scanner IReadOnlyCollection{DatastoreClusterDrsPodConfigRule} to Service List{DatastoreClusterDrsPodConfigRule}
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.DatastoreClusterDrsPodConfigRule> MapToListOfDatastoreClusterDrsPodConfigRule(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.DatastoreClusterDrsPodConfigRule> source)
    {
        var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.DatastoreClusterDrsPodConfigRule>(source.Count);
        foreach (var item in source)
        {
            target.Add(MapToDatastoreClusterDrsPodConfigRule(item));
        }

        return target;
    }

    /// <summary>
    /// Scanner DatastoreClusterDrsVmOverride to Service DatastoreClusterDrsVmOverride
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    [return: NotNullIfNotNull(nameof(source))]
    private global::PrineMex.Domain.vCenter.DatastoreClusterDrsVmOverride? MapToDatastoreClusterDrsVmOverride(global::Ralvorix.VCenterScanning.Domain.DatastoreClusterDrsVmOverride? source)
    {
        if (source == null)
            return default;

        return new global::PrineMex.Domain.vCenter.DatastoreClusterDrsVmOverride()
        {
            Enabled = source.Enabled,
            Behaviour = source.Behaviour,
            IntraVmAffinity = source.IntraVmAffinity,
            IntraVmAntiAffinity = source.IntraVmAntiAffinity,
        };
    }

    /// <summary>
    /// Scanner IReadOnlyCollection{DatastoreClusterDrsVmOverride} to Service List{DatastoreClusterDrsVmOverride}
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.DatastoreClusterDrsVmOverride> MapToListOfDatastoreClusterDrsVmOverride(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.DatastoreClusterDrsVmOverride> source)
    {
        var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.DatastoreClusterDrsVmOverride>(source.Count);
        foreach (var item in source)
        {
            target.Add(MapToDatastoreClusterDrsVmOverride(item));
        }

        return target;
    }

    /// <summary>
    /// Scanner VirtualMachine to Service VirtualMachine
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    [return: NotNullIfNotNull(nameof(source))]
    private global::PrineMex.Domain.vCenter.VirtualMachine? MapToVirtualMachine(global::Ralvorix.VCenterScanning.Domain.VirtualMachine? source)
    {
        if (source == null)
            return default;

        return new global::PrineMex.Domain.vCenter.VirtualMachine()
        {
            InternalKey = source.InternalKey,
            EsxiKey = source.EsxiKey,
            BootTime = source.BootTime,
            NetworkDevices = MapToListOfVmwareGuestNetwork(source.NetworkDevices),
            GuestId = source.GuestId,
            GuestFullName = source.GuestFullName,
            HostName = source.HostName,
            DomainName = source.DomainName,
            Fqdn = source.Fqdn,
            Version = source.Version,
            Ipv4Address = source.Ipv4Address,
            ConfigName = source.ConfigName,
            MemorySizeMb = source.MemorySizeMb,
            NumCpu = source.NumCpu,
            NumEthernetCards = source.NumEthernetCards,
            NumVirtualDisks = source.NumVirtualDisks,
            Uuid = source.Uuid,
            InstanceUuid = source.InstanceUuid,
            UnsharedStorage = source.UnsharedStorage,
            IsRunning = source.IsRunning,
            Snapshots = MapToListOfSnapshot(source.Snapshots),
            ToolsVersion = source.ToolsVersion,
            ToolsStatus = source.ToolsStatus,
            ToolsVersionStatus = source.ToolsVersionStatus,
            ToolsRunningStatus = source.ToolsRunningStatus,
            MacAddress = source.MacAddress,
            AssetMacAddresses = MapToListOfAssetMacAddress(source.AssetMacAddresses),
        };
    }

    /// <summary>
    /// Scanner IReadOnlyCollection{VirtualMachine} to Service List{VirtualMachine}
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VirtualMachine> MapToListOfVirtualMachine(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.VirtualMachine> source)
    {
        var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VirtualMachine>(source.Count);
        foreach (var item in source)
        {
            target.Add(MapToVirtualMachine(item));
        }

        return target;
    }

    /// <summary>
    /// Scanner VmwareNetwork to Service VmwareNetwork
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    [return: NotNullIfNotNull(nameof(source))]
    private global::PrineMex.Domain.vCenter.VmwareNetwork? MapToVmwareNetwork(global::Ralvorix.VCenterScanning.Domain.VmwareNetwork? source)
    {
        if (source == null)
            return default;

        return new global::PrineMex.Domain.vCenter.VmwareNetwork()
        {
            AssetId = source.AssetId,
            Name = source.Name,
            NetworkType = (global::PrineMex.Domain.vCenter.NetworkType)source.NetworkType,
            Ipv6Addresses = source.Ipv6Addresses,
            Speed = source.Speed,
            Mtu = source.Mtu,
            Mac = source.Mac,
            IpAddress = source.IpAddress,
            SubnetMask = source.SubnetMask,
        };
    }

    /// <summary>
    /// Scanner IReadOnlyCollection{VmwareNetwork} to Service List{VmwareNetwork}
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VmwareNetwork> MapToListOfVmwareNetwork(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.VmwareNetwork> source)
    {
        var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VmwareNetwork>(source.Count);
        foreach (var item in source)
        {
            target.Add(MapToVmwareNetwork(item));
        }

        return target;
    }

    /// <summary>
    /// Scanner VmwareGuestNetwork to Service VmwareGuestNetwork
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    [return: NotNullIfNotNull(nameof(source))]
    private global::PrineMex.Domain.vCenter.VmwareGuestNetwork? MapToVmwareGuestNetwork(global::Ralvorix.VCenterScanning.Domain.VmwareGuestNetwork? source)
    {
        if (source == null)
            return default;

        return new global::PrineMex.Domain.vCenter.VmwareGuestNetwork()
        {
            Name = source.Name,
            DnsAddresses = source.DnsAddresses,
            DomainName = source.DomainName,
            Ipv4DhcpEnabled = source.Ipv4DhcpEnabled,
            Ipv6DhcpEnabled = source.Ipv6DhcpEnabled,
            Ipv6Addresses = source.Ipv6Addresses,
            IsConnected = source.IsConnected,
            Mac = source.Mac,
            IpAddress = source.IpAddress,
            SubnetMask = source.SubnetMask,
        };
    }

    /// <summary>
    /// Scanner IReadOnlyCollection{VmwareGuestNetwork} to Service List{VmwareGuestNetwork}
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VmwareGuestNetwork> MapToListOfVmwareGuestNetwork(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.VmwareGuestNetwork> source)
    {
        var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VmwareGuestNetwork>(source.Count);
        foreach (var item in source)
        {
            target.Add(MapToVmwareGuestNetwork(item));
        }

        return target;
    }

    /// <summary>
    /// Scanner Snapshot to Service Snapshot
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    [return: NotNullIfNotNull(nameof(source))]
    private global::PrineMex.Domain.vCenter.Snapshot? MapToSnapshot(global::Ralvorix.VCenterScanning.Domain.Snapshot? source)
    {
        if (source == null)
            return default;

        return new global::PrineMex.Domain.vCenter.Snapshot()
        {
            InternalKey = source.InternalKey,
            Name = source.Name,
            CreateTime = source.CreateTime,
        };
    }

    /// <summary>
    /// Scanner IReadOnlyCollection{Snapshot} to Service List{Snapshot}
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.Snapshot> MapToListOfSnapshot(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.Snapshot> source)
    {
        var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.Snapshot>(source.Count);
        foreach (var item in source)
        {
            target.Add(MapToSnapshot(item));
        }

        return target;
    }

    /// <summary>
    /// Scanner AssetMacAddress to Service AssetMacAddress
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    [return: NotNullIfNotNull(nameof(source))]
    private global::PrineMex.Domain.AssetMacAddress? MapToAssetMacAddress(global::Ralvorix.VCenterScanning.Domain.AssetMacAddress? source)
    {
        if (source == null)
            return default;

        return new global::PrineMex.Domain.AssetMacAddress()
        {
            Mac = source.Mac,
        };
    }

    /// <summary>
    /// Scanner IReadOnlyCollection{AssetMacAddress} to Service List{AssetMacAddress}
    /// </summary>
    [GeneratedCode("Riok.Mapperly", "4.3.1.0")]
    private global::System.Collections.Generic.List<global::PrineMex.Domain.AssetMacAddress> MapToListOfAssetMacAddress(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.AssetMacAddress> source)
    {
        var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.AssetMacAddress>(source.Count);
        foreach (var item in source)
        {
            target.Add(MapToAssetMacAddress(item));
        }

        return target;
    }
}
