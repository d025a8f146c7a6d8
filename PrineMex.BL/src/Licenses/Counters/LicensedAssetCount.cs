namespace PrineMex.BL.Licenses.Counters;

/// <summary>The query that counts the licensed assets: the console's count (every asset but those of type 208).</summary>
internal static class LicensedAssetCount
{
    internal const string Count = "SELECT COUNT(AssetID) FROM tblAssets WHERE Assettype <> 208";
}
