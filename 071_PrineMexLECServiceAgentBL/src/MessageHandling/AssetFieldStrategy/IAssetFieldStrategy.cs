using Ralvorix.EF.Toolkit;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.AssetFieldStrategy
{
    /// <summary>
    /// A field of a mass-edited asset that is not copied as it is (lost: written from its implementations, the asset
    /// type and state strategies, and AssetMassEditMessageHandler): ShouldApply says whether the strategy takes the
    /// field, GetValue turns the sent value into the value stored.
    /// </summary>
    public interface IAssetFieldStrategy
    {
        bool ShouldApply(string fieldName);

        object GetValue(dynamic value, IDbContext context);
    }
}
