/*
 * IP configuration tied to a subnet by SubnetId.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class SubnetIpConfiguration : IpConfiguration
    {
        public SubnetIpConfiguration()
        { }

        /// <summary>
        /// Converts a plain IpConfiguration and leaves SubnetId at 0; the SubnetIpConfiguration
        /// overload below also copies SubnetId.
        /// </summary>
        public SubnetIpConfiguration(IpConfiguration ipConfiguration) : base(ipConfiguration)
        { }

        public SubnetIpConfiguration(SubnetIpConfiguration ipConfiguration) : base(ipConfiguration)
        {
            SubnetId = ipConfiguration.SubnetId;
        }

        #region Properties

        public int SubnetId { get; set; }

        #endregion Properties
    }
}
