namespace PrineMex.Domain.Constants
{
    /// <summary>How an asset's unique key is formed (Asset.CreateAssetUnique's rules).</summary>
    public static class AssetConstants
    {
        public enum AssetUniqueFormat
        {
            /// <summary>An asset known by its IP address: the address followed by "\1".</summary>
            IpAddress
        }

        /// <summary>What follows the value in a key of the given form ("\1" after an IP address, as CreateAssetUnique writes it).</summary>
        public static string GetAssetUniqueFormatSuffix(AssetUniqueFormat format) => format == AssetUniqueFormat.IpAddress ? "\\1" : string.Empty;
    }

    /// <summary>The state (AssetCustom.State) a new asset's custom row starts with.</summary>
    public static class CustomState
    {
        /// <summary>Not set by a user: the state every scan gives a new asset (1).</summary>
        public const int NotCustomized = 1;
    }
}
