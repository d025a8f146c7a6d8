namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// A finished scan of one computer, stamped with the version of the agent that made it.
    /// </summary>
    public interface IComputerScanResult
    {
        string DalteLorVersion { get; set; }
    }
}
