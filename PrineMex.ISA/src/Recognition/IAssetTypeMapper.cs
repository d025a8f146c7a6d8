using PrineMex.Utilities.BaseClasses;

namespace PrineMex.ISA.Recognition
{
    /// <summary>
    /// Maps the type name the recognition service answers to an asset type.
    /// </summary>
    public interface IAssetTypeMapper
    {
        AssetTypes MapStringToAssetType(string assetTypeAsString);
    }
}
