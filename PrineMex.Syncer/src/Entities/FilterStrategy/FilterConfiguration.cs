/*
 * Holds the entity name and flags that the filter strategies test; both flags default to false.
 */
namespace PrineMex.Syncer.Entities.FilterStrategy;

public class FilterConfiguration : IFilterConfiguration
{
    public string EntityName { get; set; }

    public bool EnableAssetRecognition { get; set; } = false;
    public bool IsChildren { get; set; } = false;
}
