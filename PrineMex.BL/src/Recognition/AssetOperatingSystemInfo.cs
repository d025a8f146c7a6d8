/*
 * Mutable value type linking an asset ID to a RiskInsightOSInformation. The attribute silences the
 * advice to override equality, so default struct equality applies.
 */
using PrineMex.SA.Recognition.Dtos.RiskInsight;
using System.Diagnostics.CodeAnalysis;

namespace PrineMex.BL.Recognition;

[SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes", Justification = "Not required - do not need to do a value type comparison.")]
public struct AssetOperatingSystemInfo {

    #region Properties
    public int AssetID { get; set; }
    public RiskInsightOSInformation RiskInsightOSInformation { get; set; }
    #endregion

}
