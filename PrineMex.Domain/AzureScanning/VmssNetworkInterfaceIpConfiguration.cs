/*
 * IP configuration tied to a scale-set network interface by VmssNetworkInterfaceId.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class VmssNetworkInterfaceIpConfiguration : IpConfiguration
    {
        public VmssNetworkInterfaceIpConfiguration()
        { }

        /// <summary>
        /// Converting a plain IpConfiguration leaves VmssNetworkInterfaceId at 0. The argument's
        /// static type picks the overload, and only the next one copies the id.
        /// </summary>
        public VmssNetworkInterfaceIpConfiguration(IpConfiguration ipConfiguration) : base(ipConfiguration)
        {
        }

        public VmssNetworkInterfaceIpConfiguration(VmssNetworkInterfaceIpConfiguration ipConfiguration) : base(ipConfiguration)
        {
            VmssNetworkInterfaceId = ipConfiguration.VmssNetworkInterfaceId;
        }

        #region Properties

        public int VmssNetworkInterfaceId { get; set; }

        #endregion Properties
    }
}
