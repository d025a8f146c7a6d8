using PrineMex.Utilities.BaseClasses;

namespace Ralvorix.Scanning.Mac.Model
{
    /// <summary>
    /// What the agent's Mac scan read (as LinuxScanResult for Linux); the agent sends it as JSON.
    /// </summary>
    public class MacScanResult : ComputerScanResult
    {
    }

    /// <summary>
    /// An asset scanned as a Mac.
    /// </summary>
    public interface IMac : IAsset
    {
    }
}
