/*
 * Describes one guest: its keys, its settings and its lists of interfaces, extra infos and block
 * devices. HostId and ApplianceId are nullable ints, so a guest can be stored with neither link
 * set. AssetId is a plain int and goes with the Asset reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
  [ComVisible(false)]
  public class CitrixGuest
  {
    public int GuestId { get; set; }
    /// <summary>
    /// Nullable, so a guest may have no host id; ApplianceId below follows the same rule.
    /// </summary>
    public int? HostId { get; set; }
    public int AssetId { get; set; }
    public int? ApplianceId { get; set; }

    public Asset Asset { get; set; }

    public string Name { get; set; }
    public string Description { get; set; }
    public long? Memory { get; set; }
    public long? CpuCount { get; set; }
    public string State { get; set; }
    public bool? Live { get; set; }
    /// <summary>
    /// Nullable, so a guest that was never stamped holds null rather than DateTime.MinValue.
    /// </summary>
    public DateTime? LastUpdated { get; set; }

    public string HvmBootPolicy { get; set; }
    public double? HvmShadowMultiplier { get; set; }
    public string PciBus { get; set; }
    public string PvArguments { get; set; }
    public string PvBootloader { get; set; }
    public string PvBootloaderArguments { get; set; }
    public string PvKernel { get; set; }
    public string PvLegacyArguments { get; set; }
    public string PvRamdisk { get; set; }
    public string ActionsAfterCrash { get; set; }
    public string ActionsAfterReboot { get; set; }
    public string ActionsAfterShutdown { get; set; }
    public bool? HaAlwaysRun { get; set; }
    public string HaRestartPriority { get; set; }
    public long? HardwarePlatformVersion { get; set; }
    public string LastBootedRecord { get; set; }
    /// <summary>
    /// All six memory figures are nullable longs, so any of them may be missing on its own;
    /// comparing two with &lt; or &gt; yields false when either is null, so a missing value never
    /// looks smaller or larger.
    /// </summary>
    public long? MemoryDynamicMax { get; set; }
    public long? MemoryDynamicMin { get; set; }
    public long? MemoryOverhead { get; set; }
    public long? MemoryStaticMax { get; set; }
    public long? MemoryStaticMin { get; set; }
    public long? MemoryTarget { get; set; }
    public long? Order { get; set; }
    public string PowerState { get; set; }    
    public long? ShutdownDelay { get; set; }
    public long? StartDelay { get; set; }
    public string Tags { get; set; }
    public long? UserVersion { get; set; }
    public long? Version { get; set; }

    public DateTime? InstallTime { get; set; }
    public DateTime? StartTime { get; set; }

    public string HostUuid { get; set; }
    /// <summary>
    /// Raw uuid strings kept beside the VirtualInterfaces list; nothing here keeps the two in step,
    /// so one can be filled while the other is null.
    /// </summary>
    public string[] VirtualInterfaceUuids { get; set; }
    public string GuestUuid { get; set; }    

    public List<CitrixVirtualInterface> VirtualInterfaces { get; set; }
    public List<CitrixGuestExtraInfo> ExtraInfos { get; set; }
    public List<CitrixVirtualBlockDevice> VirtualBlockDevices { get; set; }
    /// <summary>
    /// Plain bool, so it reads false unless set.
    /// </summary>
    public bool IsDalteLorExclusive { get; set; }
    public DateTime? LastChanged { get; set; }
  }
}
