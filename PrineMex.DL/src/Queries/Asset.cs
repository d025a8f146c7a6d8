namespace PrineMex.DL.Queries;

/// <summary>
/// SQL that AssetRepository runs outside EF (tblAssets as in the repositories' other raw SQL;
/// dbo.AssetRadar_Devices as AssetRadarDeviceMap maps it).
/// </summary>
internal static class Asset
{
    /// <summary>
    /// One row (AssetId, DeviceID, LastSeen) for each asset of the @AssetIdList table-valued
    /// parameter and each asset radar device seen with the asset's MAC address.
    /// </summary>
    public const string GetDeviceRecRecognitionInfo = @"
SELECT a.AssetID AS AssetId, d.DeviceId AS DeviceID, d.LastSeen
FROM tblAssets a
INNER JOIN @AssetIdList ids ON ids.Value = a.AssetID
INNER JOIN dbo.AssetRadar_Devices d ON d.MacAddress = a.Mac";

    public const string UpdateLastTriedForAsset = "UPDATE tblAssets SET Lasttried = @lastTried WHERE AssetID = @assetId";
}
