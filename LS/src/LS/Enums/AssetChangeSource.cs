namespace LS.Enums.AssetChangeLog
{
    /// <summary>
    /// Who changed an asset (dbo.AssetChangeLog.ChangedBy). The scanning service writes its recognition (CDR) scans as 0,
    /// the only source its enum names; the asset scan-time page shows the last such change as the last CDR scan.
    /// </summary>
    public enum AssetChangeSource
    {
        Scan = 0
    }
}
