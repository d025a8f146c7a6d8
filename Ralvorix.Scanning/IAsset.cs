namespace Ralvorix.Scanning
{
    /// <summary>
    /// The asset a scan runs for; the scanners read and fill in its address.
    /// </summary>
    public interface IAsset
    {
        string IpAddress { get; set; }
    }
}
