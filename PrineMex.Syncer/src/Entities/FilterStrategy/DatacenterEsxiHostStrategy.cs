/*
 * Applies to the DatacenterEsxiAssetRefs entity only and keeps rows without an EsxiClusterID. The
 * idFilter argument is ignored.
 */
using SqlKata;
using System;


namespace PrineMex.Syncer.Entities.FilterStrategy;

public class DatacenterEsxiHostStrategy : IFilterStrategy
{
    public Query ApplyFilter(Query currentQuery, object idFilter = default) =>
        currentQuery.WhereRaw("EsxiClusterID IS NULL");

    public string CountQuery => string.Empty;

    /// <summary>
    /// This is the same condition as ApplyFilter, written as ready-made SQL text.
    /// </summary>
    public string Filter => "WHERE EsxiClusterID IS NULL";

    public bool ShouldApply(FilterConfiguration filterConfiguration) =>
        String.Equals(filterConfiguration.EntityName, "DatacenterEsxiAssetRefs", StringComparison.InvariantCultureIgnoreCase);
}
