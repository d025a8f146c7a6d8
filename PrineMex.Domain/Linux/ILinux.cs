using PrineMex.Domain.Scanning;

namespace PrineMex.Domain.Linux
{
    /// <summary>
    /// An asset scanned over SSH as a Linux/Unix machine.
    /// </summary>
    public interface ILinux : IScanningAsset
    {
    }
}
