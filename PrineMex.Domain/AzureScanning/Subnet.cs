/*
 * Represents a subnet inside the network given by NetworkId, with its address prefix, the IP
 * configurations attached to it and an optional security group link. NetworkSecurityGroupId is
 * nullable, so a subnet can have no security group.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class Subnet : AzureBaseType
    {
        public Subnet()
        {
            SubnetIpConfigurations = new List<SubnetIpConfiguration>();
        }

        public int NetworkId { get; set; }

        public string AddressPrefix { get; set; }

        public List<SubnetIpConfiguration> SubnetIpConfigurations { get; set; }

        public NetworkSecurityGroup NetworkSecurityGroup { get; set; }

        public int? NetworkSecurityGroupId { get; set; }
    }
}
