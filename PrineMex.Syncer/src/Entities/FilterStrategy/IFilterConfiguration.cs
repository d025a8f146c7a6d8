/*
 * Exposes a settable entity name and asset-recognition flag for filter selection.
 */
namespace PrineMex.Syncer.Entities.FilterStrategy;

public interface IFilterConfiguration
{
    string EntityName { get; set; }
    bool EnableAssetRecognition { get; set; }
}
