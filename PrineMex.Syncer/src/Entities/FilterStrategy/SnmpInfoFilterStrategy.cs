/*
 * Adds a composeKey column to SnmpInfo rows built from AssetID, a hyphen and IfIndex. For example,
 * asset 12 with interface 3 gives "12-3", the same format SnmpAssetMacFilterStrategy filters on.
 */
using SqlKata;
using System;

namespace PrineMex.Syncer.Entities.FilterStrategy;

public class SnmpInfoFilterStrategy : IFilterStrategy
{
    public Query ApplyFilter(Query currentQuery, object idFilter = default) =>
        currentQuery.SelectRaw("CONCAT(AssetID,'-',IfIndex) as composeKey");

    public string CountQuery => string.Empty;

    public string Filter => string.Empty;

    public bool ShouldApply(FilterConfiguration filterConfiguration) =>
        String.Equals(filterConfiguration.EntityName, "SnmpInfo", StringComparison.InvariantCultureIgnoreCase);
}
