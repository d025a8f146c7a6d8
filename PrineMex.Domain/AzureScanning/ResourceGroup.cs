/*
 * Represents a resource group that holds the virtual machines, network interfaces, security
 * groups, networks and disks found in it, each in a list the constructor creates empty. It
 * inherits tag handling and identity from AzureBaseType, belongs to an Asset through AssetId and
 * Asset, and records its SubscriptionId as text.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class ResourceGroup : AzureBaseType
    {
        public ResourceGroup()
        {
            VirtualMachines = new List<AzureVirtualMachine>();
            NetworkInterfaces = new List<NetworkInterface>();
            NetworkSecurityGroups = new List<NetworkSecurityGroup>();
            Networks = new List<Network>();
            Disks = new List<Disk>();
        }

        public int AssetId { get; set; }

        public Asset Asset { get; set; }

        public List<AzureVirtualMachine> VirtualMachines { get; set; }

        public List<NetworkInterface> NetworkInterfaces { get; set; }

        public string SubscriptionId { get; set; }

        public List<NetworkSecurityGroup> NetworkSecurityGroups { get; set; }

        public List<Network> Networks { get; set; }

        public List<Disk> Disks { get; set; }
        public DateTime? LastChanged { get; set; }
    }
}
