/*
 * IP configuration tied to a VM network interface by NetworkInterfaceId.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class NetworkInterfaceIpConfiguration : IpConfiguration
    {
        public NetworkInterfaceIpConfiguration()
        { }

        /// <summary>
        /// Converts a plain IpConfiguration and leaves NetworkInterfaceId at 0. An argument
        /// statically typed as NetworkInterfaceIpConfiguration picks the next overload instead,
        /// which also copies the id.
        /// </summary>
        public NetworkInterfaceIpConfiguration(IpConfiguration ipConfiguration) : base(ipConfiguration)
        {
        }

        public NetworkInterfaceIpConfiguration(NetworkInterfaceIpConfiguration ipConfiguration) : base(ipConfiguration)
        {
            NetworkInterfaceId = ipConfiguration.NetworkInterfaceId;
        }

        #region Properties

        public int NetworkInterfaceId { get; set; }

        #endregion Properties
    }
}
