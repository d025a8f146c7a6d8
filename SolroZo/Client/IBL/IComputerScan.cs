namespace Ralvorix.Echo.Client.IBL
{
    /// <summary>
    /// The basic facts of one computer's scan (WindowsScan); the inventory result keeps it as BasicScan.
    /// </summary>
    public interface IComputerScan
    {
    }
}
