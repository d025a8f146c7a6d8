/*
 * Orders LogonInfo rows by logontime descending, so the newest logons come first. It adds no where
 * clause, join or count query.
 */
using SqlKata;
using System;


namespace PrineMex.Syncer.Entities.FilterStrategy;

public class LogonInfoFilterStrategy : IFilterStrategy
{
    public Query ApplyFilter(Query currentQuery, object idFilter = default) =>
        currentQuery.OrderByDesc("logontime");

    public string CountQuery => string.Empty;

    public string Filter => string.Empty;

    public bool ShouldApply(FilterConfiguration filterConfiguration) =>
        String.Equals(filterConfiguration.EntityName, "LogonInfo", StringComparison.InvariantCultureIgnoreCase);
}
