/*
 * Network interface of a virtual machine; it adds a resource group, an optional VM id and its own
 * IP configurations to the members of NetworkInterfaceBase.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public partial class NetworkInterface : NetworkInterfaceBase
    {
        public NetworkInterface()
        {
            IpConfigurations = new List<NetworkInterfaceIpConfiguration>();
        }

        #region Properties

        public int ResourceGroupId { get; set; }

        /// <summary>
        /// Nullable, so a null value means no VM id is set.
        /// </summary>
        public int? AzureVirtualMachineId { get; set; }

        public List<NetworkInterfaceIpConfiguration> IpConfigurations { get; set; }

        #endregion Properties
    }
}
