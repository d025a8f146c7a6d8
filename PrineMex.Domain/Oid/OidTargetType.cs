/*
 * Kinds of Oid target, from Asset (1) to Report (6); zero has no member.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Oid
{
    [ComVisible(false)]
    public enum OidTargetType
    {
        Asset = 1,
        AssetType = 2,
        AssetGroup = 3,
        DynamicAssetGroup = 4,
        IPRange = 5,
        Report = 6,
    }
}
