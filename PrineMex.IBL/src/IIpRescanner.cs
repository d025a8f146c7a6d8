namespace PrineMex.IBL
{
    /// <summary>
    /// This is a "closed" interface, meaning that the compiler knows about all users of this interface,
    /// which are IpScan.rescanIP and ActiveScanning.RescanIPAddresses
    /// </summary>
    public interface IIpRescanner
    {
        /// <summary>
        /// Starts a new scan of a single IP address.
        /// </summary>
        void RescanIP(string ipAddress);
    }
}
