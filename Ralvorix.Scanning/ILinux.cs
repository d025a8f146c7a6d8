namespace Ralvorix.Scanning
{
    /// <summary>
    /// An asset scanned as a Linux/Unix machine through a shell.
    /// </summary>
    public interface ILinux : IAsset
    {
        /// <summary>
        /// The MAC address already known for the asset; when empty the scan looks one up.
        /// </summary>
        string Mac { get; }

        /// <summary>
        /// Solaris is read with smbios instead of dmidecode.
        /// </summary>
        bool isSolaris { get; }
    }
}
