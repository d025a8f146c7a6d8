/*
 * Declares an int-keyed cached row holding current keys and optional previous keys.
 */
using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.DatabaseCache
{
    public interface ICloudEncryptionCachedRow : ICachedData<int>
    {
        string CurrentKeys { get; }
        string? PreviousKeys { get; }
    }
}
