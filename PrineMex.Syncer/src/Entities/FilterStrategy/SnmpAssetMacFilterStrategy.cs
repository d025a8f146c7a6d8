/*
 * Fetches MAC addresses for SnmpAssetMac rows whose composed AssetID-IfIndex key is among the keys
 * passed in idFilter. Without such keys, the incoming query passes through unchanged.
 */
using SqlKata;
using System;
using System.Collections.Generic;
using System.Linq;


namespace PrineMex.Syncer.Entities.FilterStrategy;

public class SnmpAssetMacFilterStrategy : IFilterStrategy
{
    public Query ApplyFilter(Query currentQuery, object idFilter = default)
    {
        // A List<string> also passes this check through covariance. When it does, currentQuery is
        // discarded and a fresh query on tblSnmpAssetMac is built, with results ordered by the
        // key. For example, asset 12 with interface 3 gives the key "12-3".
        if (idFilter is IEnumerable<object>)
        {
            return new Query()
                .Select("AssetMacAddress as assetMacAddress")
                .SelectRaw("CONCAT(AssetID,'-',IfIndex) as composeKey")
                    .From("tblSnmpAssetMac")
                    .WhereRaw("CONCAT(AssetID,'-',IfIndex) IN (?)", new object[] { ((IEnumerable<string>)idFilter).ToArray() })
                    .OrderByRaw("CONCAT(AssetID,'-',IfIndex)");
        }
        // A null or non-sequence idFilter leaves the caller's query as it was.
        return currentQuery;
    }

    public string CountQuery => string.Empty;

    public string Filter => string.Empty;

    public bool ShouldApply(FilterConfiguration filterConfiguration) =>
        String.Equals(filterConfiguration.EntityName, "SnmpAssetMac", StringComparison.InvariantCultureIgnoreCase);
}
