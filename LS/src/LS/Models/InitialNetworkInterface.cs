namespace LS.Models
{
    /// <summary>
    /// A network interface of the scanning server (a row of tsysInitialNetworkInterfaces), offered
    /// with its IP range on the first-run IP ranges page.
    /// </summary>
    public class InitialNetworkInterface
    {
        public string InterfaceId { get; set; }
        public string Name { get; set; }
        public string IpStart { get; set; }
        public string IpEnd { get; set; }
    }
}
