using PrineMex.Utilities.BaseClasses;

namespace PrineMex.ISA.Recognition
{
    /// <summary>
    /// Turns a textual asset type into the AssetTypes enum used by recognition matching.
    /// </summary>
    public interface IAssetTypeMapper
    {
        AssetTypes MapStringToAssetType(string assetTypeAsString);
    }
}
