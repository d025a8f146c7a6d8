using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.Domain.VMwareWorkspaceOneUem.Dto;
using PrineMex.IDL.VMwareWorkspaceOneUem;
using Device = PrineMex.Domain.AirWatch.Dto.Device;

namespace PrineMex.BL.VMwareWorkspaceOneUem;

/// <summary>
/// Decision logic for carrying cached App-Ids forward between delta syncs.
///
/// Devices whose LastSeen hasn't changed compared to the cached snapshot keep their
/// cached App-Ids instead of being flagged for a re-fetch.
///
/// <see cref="Normalize"/> truncates sub-second precision before comparison, so the same
/// instant compares as equal across runs.
/// </summary>
public static class AirWatchDeltaPolicy
{
    /// <summary>
    /// Device ids whose applications must be fetched this run.
    ///
    /// A device with no snapshot entry always needs its applications fetched, since there
    /// is no baseline to compare against.
    ///
    /// A device with a snapshot entry whose LastSeen still matches the just-fetched
    /// value and whose cached App-Id list is non-empty is safe to carry. A missing LastSeen
    /// on either side always leads to a re-fetch.
    /// </summary>
    public static IReadOnlySet<int> SelectDevicesNeedingApplications(
        IReadOnlyCollection<Device> devices,
        IReadOnlyDictionary<string, DeviceAppSnapshot> snapshot)
    {
        return devices
            .Where(d => NeedsApplicationRefetch(d, snapshot))
            .Select(d => d.Id.Value)
            .ToHashSet();
    }

    /// <summary>
    /// Restores cached App-Ids onto every device that is not in the set of devices needing
    /// their applications fetched and that has a snapshot entry.
    /// </summary>
    public static void CarryForwardApplications(
        IEnumerable<VMwareWorkspaceOneUemDevice> devices,
        IReadOnlySet<int> needingApplications,
        IReadOnlyDictionary<string, DeviceAppSnapshot> snapshot)
    {
        foreach (var d in devices)
        {
            if (needingApplications.Contains(d.DeviceId))
            {
                continue;
            }

            // Snapshot is keyed by Uuid while the skip set holds device ids. A device that is
            // skipped but has no snapshot entry keeps whatever applications it already has.
            if (snapshot.TryGetValue(d.Uuid, out var cached))
            {
                d.SetDeviceApplications(cached.Applications);
            }
        }
    }

    private static bool NeedsApplicationRefetch(
        Device device,
        IReadOnlyDictionary<string, DeviceAppSnapshot> snapshot)
    {
        if (!snapshot.TryGetValue(device.Uuid, out var cached))
        {
            return true;
        }

        // A default LastSeen on the fetched device counts as missing, just like a null cached
        // value.
        if (cached.LastSeen is not { } cachedLastSeen || device.LastSeen == default)
        {
            return true;
        }

        if (Normalize(cachedLastSeen) != Normalize(device.LastSeen.Value))
        {
            return true;
        }

        // An empty cached list is re-fetched rather than carried, so a device never keeps an empty
        // App-Id list.
        return cached.Applications.Count == 0;
    }

    /// <summary>
    /// Drops the sub-second ticks. Example: 12:00:05.7 becomes 12:00:05. Kind is kept, and values
    /// in different kinds are not converted before they are compared.
    /// </summary>
    private static DateTime Normalize(DateTime value) => value.AddTicks(-(value.Ticks % TimeSpan.TicksPerSecond));
}
