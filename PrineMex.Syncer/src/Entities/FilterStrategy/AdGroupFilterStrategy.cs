/*
 * Narrows a SqlKata query over AD groups to groups containing a given child object, via the
 * membership table. Callers check ShouldApply against a configuration, then call ApplyFilter.
 */
using SqlKata;

namespace PrineMex.Syncer.Entities.FilterStrategy
{
    public class AdGroupFilterStrategy : IFilterStrategy
    {
        /// <summary>
        /// The where and order components replace existing ones of the same kind instead of
        /// stacking, so earlier filters or sorts are dropped.
        /// </summary>
        public Query ApplyFilter(Query currentQuery, object? idFilter = null) => currentQuery
            .Join("tblAdMembership", "tblAdMembership.ParentAdObjectID", "tblADGroups.AdObjectId")
            .AddOrReplaceComponent("where", new BasicCondition
            {
                Engine = "sql",
                Component = "where",
                Column = "tblAdMembership.ChildAdObjectID",
                Operator = "=",
                Value = idFilter
            })
            .AddOrReplaceComponent("order", new OrderBy
            {
                Engine = "sql",
                Component = "order",
                Column = "tblADGroups.AdGroupId",
                Ascending = true
            });

        public string CountQuery => string.Empty;

        public string Filter => string.Empty;

        /// <summary>
        /// Matches the entity name ignoring case, e.g. "adgroup", and only when IsChildren is set.
        /// </summary>
        public bool ShouldApply(FilterConfiguration filterConfiguration) => string.Equals(filterConfiguration.EntityName, "AdGroup", StringComparison.InvariantCultureIgnoreCase)
                                                                         && filterConfiguration.IsChildren;
    }
}
