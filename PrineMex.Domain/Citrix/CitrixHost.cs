/*
 * Describes one host: its asset, its pool link and child lists such as storages, interfaces,
 * guests, patches, CPUs and crash dumps. Each storage role appears twice, as a nullable int id and
 * as a string reference, so either form may be the one filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
  [ComVisible(false)]
  public class CitrixHost
  {
    public int HostId { get; set; }
    /// <summary>
    /// Nullable, so a host may have no pool; AssetId beside it is required.
    /// </summary>
    public int? PoolId { get; set; }
    public int AssetId { get; set; }
    public Asset Asset { get; set; }
    public string Hostname { get; set; }

    // Common fields
    public string Name { get; set; }
    public string Description { get; set; }

    // Xen Server fields
    public bool IsMaster { get; set; }    
    public string Address { get; set; }
    /// <summary>
    /// Pairs with CrashDumpStorageRef below; the LocalCache and SuspendImage storages use the same
    /// id and ref pairing.
    /// </summary>
    public int? CrashDumpStorageId { get; set; }    
    public string Edition { get; set; }    
    public bool? Enabled { get; set; }
    public string ExternalAuthenticationServiceName { get; set; }
    public string ExternalAuthenticationType { get; set; }
    public int? LocalCacheStorageId { get; set; }
    public long? MemoryOverhead { get; set; }
    public string PowerOnMode { get; set; }
    public string SchedulerPolicy { get; set; }
    public bool? SslLegacy { get; set; }
    public int? SuspendImageStorageId { get; set; }
    public string Tags { get; set; }

    // Computed fields
    public string Display { get; set; }
    public DateTime? LastUpdated { get; set; }
    public bool? Live { get; set; }
    /// <summary>
    /// Both nullable, so any free-against-total figure has to handle either value being null.
    /// </summary>
    public long? MemoryFree { get; set; }
    public long? MemoryTotal { get; set; }

    // XenApi fields
    public string HostUuid { get; set; }
    public string CrashDumpStorageRef { get; set; }
    public string LocalCacheStorageRef { get; set; }
    public string SuspendImageStorageRef { get; set; }

    public List<CitrixStorage> Storages { get; set; }
    public List<CitrixPhysicalInterface> PhysicalInterfaces { get; set; }
    public List<CitrixGuest> Guests { get; set; }
    public List<CitrixPci> Pcis { get; set; }
    public List<CitrixHostExtraInfo> ExtraInfos { get; set; }
    public List<CitrixHostPatch> Patches { get; set; }
    public List<CitrixHostPhysicalCpu> PhysicalCpus { get; set; }
    public List<CitrixHostCrashDump> CrashDumps { get; set; }
    public bool IsDalteLorExclusive { get; set; }
  }
}
