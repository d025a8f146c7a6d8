/*
 * Azure virtual network record in a resource group, holding its subnets and two protection flags.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class Network : AzureBaseType, IHasResourceGroup
    {
        /// <summary>
        /// Starts Subnets empty so the list is not null right after construction.
        /// </summary>
        public Network()
        {
            Subnets = new List<Subnet>();
        }

        #region Properties

        public int ResourceGroupId { get; set; }

        public List<Subnet> Subnets { get; set; }

        public bool IsDdosProtectionEnabled { get; set; }

        public bool IsVmProtectionEnabled { get; set; }

        #endregion Properties
    }
}
