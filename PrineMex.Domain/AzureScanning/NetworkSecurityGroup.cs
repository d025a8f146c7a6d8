/*
 * Network security group in a resource group, holding its rules in SecurityRules.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class NetworkSecurityGroup : AzureBaseType, IHasResourceGroup
    {
        /// <summary>
        /// Starts SecurityRules empty so the list is not null after construction.
        /// </summary>
        public NetworkSecurityGroup()
        {
            SecurityRules = new List<SecurityRule>();
        }

        #region Properties

        public int ResourceGroupId { get; set; }

        public List<SecurityRule> SecurityRules { get; set; }

        #endregion Properties
    }
}
