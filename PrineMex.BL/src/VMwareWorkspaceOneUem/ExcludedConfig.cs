using System.Collections.Generic;
using System.Linq;

namespace PrineMex.BL.VMwareWorkspaceOneUem;

/// <summary>
/// The Workspace ONE delta scan's setting (VMwareWorkspaceOneUemManager.ScanTarget): the asset types whose devices
/// seen before have their applications fetched again on a delta scan, from the appSettings key
/// VMwareWorkspaceOneUemDeltaAssetTypes (asset type numbers, comma separated; none when unset).
/// </summary>
public static class ExcludedConfig
{
    /// <summary>The set the delta hands the agent when no earlier scan stored an organization group.</summary>
    public static IReadOnlySet<int> EmptySet { get; } = new HashSet<int>();

    public static IReadOnlyCollection<int> AssetTypeIds { get; } = ConfigurationReader.GetStringSetting("VMwareWorkspaceOneUemDeltaAssetTypes", string.Empty)
        .Split(',', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries)
        .Select(t => int.TryParse(t, out var type) ? (int?)type : null)
        .Where(t => t.HasValue)
        .Select(t => t.Value)
        .ToList();
}
