/*
 * Immutable, assembly-internal value pairing one vCenter id with collections of related entity
 * ids, assignable only through object initializers.
 */
using System.Collections.Generic;

namespace PrineMex.DL.Repositories.Vmware;

internal readonly struct DeletedVCenterIds
{
    public int VCenterId { get; init; }
    /// <summary>
    /// In a default or partially initialized instance, unset collections are null, not empty.
    /// </summary>
    public IReadOnlyCollection<int> DatacenterIds { get; init; }
    public IReadOnlyCollection<int> EsxiClusterIds { get; init; }
    public IReadOnlyCollection<int> EsxiIds { get; init; }
    public IReadOnlyCollection<int> VmIds { get; init; }
    public IReadOnlyCollection<int> DatastoreIds { get; init; }
    public IReadOnlyCollection<int> DatastoreClusterIds { get; init; }

    public IReadOnlyCollection<int> ClearedDrsVmOverrideIds { get; init; }
    public IReadOnlyCollection<int> AssetIds { get; init; }
}
