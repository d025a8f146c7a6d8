/*
 * Enriches VmwareServer rows with the asset id and cloud id of the vCenter that owns each host's
 * datacenter.
 */
using SqlKata;
using System;
using System.Linq;


namespace PrineMex.Syncer.Entities.FilterStrategy;

public class EsxiHostStrategy : IFilterStrategy
{
    /// <summary>
    /// The joins chain tblVmwareInfo to its datacenter, then to the vCenter, then to the vCenter's
    /// asset, so the current query must already read from tblVmwareInfo. Left joins keep hosts
    /// whose datacenter, vCenter or asset is missing, and those hosts get null vcenterAssetId and
    /// vcenterCloudId.
    /// </summary>
    public Query ApplyFilter(Query currentQuery, object idFilter = default) =>
        currentQuery.LeftJoin("tblVmwareDatacenters", "tblVmwareDatacenters.DatacenterID", "tblVmwareInfo.DatacenterID")
                .LeftJoin("tblVmwareVcenters", "tblVmwareVcenters.VcenterID", "tblVmwareDatacenters.VcenterID")
                .LeftJoin("tblAssets", "tblVmwareVcenters.AssetId", "tblAssets.AssetId")
                .SelectRaw("tblAssets.AssetId as vcenterAssetId, tblAssets.CloudId as vcenterCloudId");

    public string CountQuery => string.Empty;

    public string Filter => string.Empty;

    public bool ShouldApply(FilterConfiguration filterConfiguration) =>
        String.Equals(filterConfiguration.EntityName, "VmwareServer", StringComparison.InvariantCultureIgnoreCase);
}
