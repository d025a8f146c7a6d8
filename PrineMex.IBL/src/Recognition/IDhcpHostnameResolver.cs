using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL.Recognition
{
    /// <summary>
    /// Resolve hostnames from DHCP data.
    /// </summary>
    public interface IDhcpHostnameResolver
    {
        /// <summary>
        /// Resolve hostname from DHCP data.
        /// </summary>
        /// <param name="macAddress">The MAC address to look for in DHCP data.</param>
        /// <param name="context">The database context to use.</param>
        /// <returns>The hostname if found, null when none is found.</returns>
        string? Resolve(string macAddress, IDbContext context = null);
    }
}
