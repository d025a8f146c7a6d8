namespace PrineMex.Domain.Scanning
{
    /// <summary>
    /// Makes the ScanningAsset a scan or deployment starts from, with its MAC address collection ready.
    /// </summary>
    public interface IAssetFactory
    {
        ScanningAsset Create();
    }
}
