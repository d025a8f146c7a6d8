using PrineMex.Domain.vCenter;
using VMware.Vim;

namespace PrineMex.SA.Vmware
{
    /// <summary>
    /// Maps the vSphere API's virtual machine parts to the service's vCenter domain types.
    /// </summary>
    public static class VMHardwareController
    {
        /// <summary>
        /// A snapshot of the tree, keyed by its managed object id.
        /// </summary>
        public static Snapshot GetSnapshot(VirtualMachineSnapshotTree snapshotTree)
        {
            return new Snapshot
            {
                InternalKey = snapshotTree.Snapshot?.Value,
                Name = snapshotTree.Name,
                CreateTime = snapshotTree.CreateTime
            };
        }
    }
}
