using Ralvorix.EF.Toolkit;

namespace PrineMex.LECServiceAgent.BL.MessageHandling.AssetFieldStrategy
{
    /// <summary>
    /// A field of a mass-edited asset that is not copied as it is (the asset type and state strategies, which
    /// AssetMassEditMessageHandler applies): ShouldApply says whether the strategy takes the field, GetValue turns the
    /// sent value into the value stored.
    /// </summary>
    public interface IAssetFieldStrategy
    {
        bool ShouldApply(string fieldName);

        object GetValue(dynamic value, IDbContext context);
    }
}
