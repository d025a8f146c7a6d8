/*
 * Network interface of a virtual machine scale set, linked by VirtualMachineScaleSetId, with its
 * own IP configuration type.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class VmssNetworkInterface : NetworkInterfaceBase
    {
        /// <summary>
        /// Starts IpConfigurations empty so the list is not null after construction.
        /// </summary>
        public VmssNetworkInterface()
        {
            IpConfigurations = new List<VmssNetworkInterfaceIpConfiguration>();
        }

        #region Properties

        public int VirtualMachineScaleSetId { get; set; }

        public List<VmssNetworkInterfaceIpConfiguration> IpConfigurations { get; set; }

        #endregion Properties
    }
}
