/*
 * Links each SccmSite row to its SCCM server's asset id and cloud id.
 */
using SqlKata;
using System;
using System.Linq;


namespace PrineMex.Syncer.Entities.FilterStrategy;

public class SccmSiteFilterStrategy : IFilterStrategy
{
    /// <summary>
    /// The inner join drops sites with no matching server row. The left join keeps servers that
    /// have no asset, giving a null assetCloudId. coalesce with null simply yields
    /// tblSccmServer.AssetId.
    /// </summary>
    public Query ApplyFilter(Query currentQuery, object idFilter = default) =>
        currentQuery.Join("tblSccmServer", "tblSccmServer.SccmServerId", "tblSccmSite.SccmServerId", type: "inner join")
                .LeftJoin("tblAssets", "tblAssets.AssetID", "tblSccmServer.AssetID")
                .SelectRaw("coalesce(tblSccmServer.AssetId, null) as assetId, CloudId as assetCloudId");

    public string CountQuery => string.Empty;

    public string Filter => string.Empty;

    public bool ShouldApply(FilterConfiguration filterConfiguration) => 
        String.Equals(filterConfiguration.EntityName, "SccmSite", StringComparison.InvariantCultureIgnoreCase);
}
