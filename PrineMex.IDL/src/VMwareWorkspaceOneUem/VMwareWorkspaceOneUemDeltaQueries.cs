using System.Collections.Generic;
using PrineMex.Domain.VMwareWorkspaceOneUem;

namespace PrineMex.IDL.VMwareWorkspaceOneUem
{
    // The stored data the Workspace ONE scan's delta (075 VMwareWorkspaceOneUemManager.ScanTarget) reads: the groups of
    // the last scan, their devices and the applications those devices had.

    /// <summary>A stored device by its API id and its uuid.</summary>
    public sealed record DeviceUuid(int DeviceId, string Uuid);

    /// <summary>The stored devices of one organization group.</summary>
    public sealed record OrganizationGroupDeviceUuids(string OrganizationGroupUuid, List<DeviceUuid> ConsolidatedDeviceUuids);

    public partial interface IVMwareWorkspaceOneUemOrganizationGroupRepository
    {
        /// <summary>The organization groups the last scan stored (in a context of its own).</summary>
        List<VMwareWorkspaceOneUemOrganizationGroup> GetCurrentOrganizationGroups();
    }

    public partial interface IVMwareWorkspaceOneUemDeviceRepository
    {
        /// <summary>The stored devices of the given organization groups, keyed by the group's uuid.</summary>
        Dictionary<string, OrganizationGroupDeviceUuids> GetDeviceUuidsByOrgGroupUuids(List<string> organizationGroupUuids);

        /// <summary>The stored applications and last-seen time of the given groups' devices, keyed by device uuid.</summary>
        IReadOnlyDictionary<string, DeviceAppSnapshot> GetAppSnapshotByDeviceUuids(IEnumerable<OrganizationGroupDeviceUuids> organizationGroups);

        /// <summary>The ids of the assets stored for the given device uuids whose asset type is one of the given types.</summary>
        IReadOnlySet<int> GetAssetIdsWithAssetTypes(List<string> deviceUuids, IEnumerable<int> assetTypes);
    }
}
