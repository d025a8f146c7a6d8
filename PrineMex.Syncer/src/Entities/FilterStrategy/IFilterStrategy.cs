// The interface the filter strategies implement.
using SqlKata;

namespace PrineMex.Syncer.Entities.FilterStrategy;

public interface IFilterStrategy
{
    Query ApplyFilter(Query currentQuery, object idFilter = default);
    string CountQuery { get; }
    string Filter { get; }
    bool ShouldApply(FilterConfiguration filterConfiguration);
}
