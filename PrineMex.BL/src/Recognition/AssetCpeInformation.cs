/*
 * Mutable value type pairing an asset ID with a CPE string and its CpeType. The attribute silences
 * the advice to override equality, so default struct equality applies.
 */
using System.Diagnostics.CodeAnalysis;
using PrineMex.Domain.Recognition;

namespace PrineMex.BL.Recognition;

[SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes", Justification = "Not required - do not need to do a value type comparison.")]
public struct AssetCpeInformation {

    #region Properties
    public int AssetId { get; set; }
    public string CPE { get; set; }
    public CpeType CPEType { get; set; }
    #endregion

}
