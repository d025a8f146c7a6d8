using SqlKata;

namespace PrineMex.Syncer.Extensions;

public static class SQLKataExtensions
{
    /// <summary>
    /// Paging returns wrong results if multiple rows have equal values for sorting criteria
    /// </summary>
    public static Query UniqueOrderBy(this Query query, params string[] columns)
    {
        // The clause list is read lazily, so columns added in the loop are seen by later checks
        // and duplicates in columns are skipped.
        IEnumerable<OrderBy> sorted = query.Clauses.Where(t => t.Component == "order").Cast<OrderBy>();

        foreach (var column in columns)
        {
            if (sorted is null || !sorted.Any(t => t.Column == column))
            {
                query.OrderBy(column);
            }
        }

        return query;
    }
}
