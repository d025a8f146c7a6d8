/*
 * Reads and deletes Azure inventory held by AzureRepository: resource groups, virtual machines,
 * disks, networks, subnets, network interfaces and security groups. Lookups return repository
 * results as they are, except where child data is added afterwards. Network interfaces get their
 * IP configurations, networks their subnets and security groups their rules. A VM fetched by asset
 * id gets its resource group, subnet and network, and GetResourceGroupsWithSubData builds the full
 * tree for each group. Deletions and cleanups are single repository calls, and the repository
 * given to the constructor is the only state.
 */
using LS.DAL;
using LS.Models.Azure;
using System;
using System.Collections.Generic;
using System.Data;

namespace LS.Controllers.Azure
{
    public class AzureController
    {
        private readonly AzureRepository _azureRepository;

        public AzureController(AzureRepository azureRepository)
        {
            // A null repository throws an ArgumentException carrying the parameter name, so later
            // calls use the field without checks.
            _azureRepository = (azureRepository ?? throw new ArgumentException("azureRepository"));
        }

        /// <summary>
        /// Get a list of AzureVirtualMachines. This list does not contain any child lists.
        /// </summary>
        /// <param name="resourceGroupId"></param>
        /// <returns></returns>
        public List<AzureVirtualMachine> GetAzureVMsByResourceGroup(int resourceGroupId)
        {
            return _azureRepository.GetAzureVMsByResourceGroup(resourceGroupId);
        }

        public List<int> GetAzureVmIdsByResourceGroup(int resourceGroupId)
        {
            return _azureRepository.GetAzureVmIdsByResourceGroup(resourceGroupId);
        }

        public List<Disk> GetDisksByResourceGroup(int resourceGroupId)
        {
            return _azureRepository.GetDisksByResourceGroup(resourceGroupId);
        }

        public List<NetworkInterface> GetNetworkInterfacesByResourceGroup(int resourceGroupId)
        {
            // Each interface costs one more repository call for its IP configurations, so 5
            // interfaces mean 6 calls in all.
            var networkInterfaces = _azureRepository.GetNetworkInterfacesByResourceGroup(resourceGroupId);

            //Get the ipConfigurations for each networkInterface
            networkInterfaces.ForEach(x =>
            {
                x.IpConfigurations = _azureRepository.GetIpConfigurationsByNicId(x.Id);
            });

            return networkInterfaces;
        }

        public List<Network> GetNetworksByResourceGroup(int resourceGroupId)
        {
            var networks = _azureRepository.GetNetworksByResourceGroup(resourceGroupId);

            //Get the subnets for the networks
            networks.ForEach(network =>
            {
                network.Subnets = _azureRepository.GetSubnetsOfVirtualNetwork(network.Id);
            });

            return networks;
        }

        public List<NetworkSecurityGroup> GetNetworkSecurityGroupsByResourceGroup(int resourceGroupId)
        {
            var securityGroups = _azureRepository.GetNetworkSecurityGroupsByResourceGroup(resourceGroupId);

            //Get the securityRules of the securityGroups
            securityGroups.ForEach(securityGroup =>
            {
                securityGroup.SecurityRules = _azureRepository.GetSecurityRulesOfSecurityGroup(securityGroup.Id);
            });

            return securityGroups;
        }

        public ResourceGroup GetResourceGroupByAssetId(int assetid)
        {
            return _azureRepository.GetResourceGroupByAssetId(assetid);
        }

        /// <summary>
        /// Loads a VM by asset id and attaches its resource group, its subnet and the subnet's
        /// network. Its other child lists stay as the repository returned them.
        /// </summary>
        public AzureVirtualMachine GetVmByAssetId(int assetId)
        {
            var vm = _azureRepository.GetVmByAssetId(assetId);

            vm.ResourceGroup = _azureRepository.GetResourceGroupOfVm(vm.Id);
            vm.Subnet = _azureRepository.GetSubnetOfVm(vm.Id);
            // Depends on the subnet set on the line above, because the network is looked up by the
            // subnet's id.
            vm.Subnet.Network = _azureRepository.GetNetworkOfSubnet(vm.Subnet.Id);

            return vm;
        }

        public List<VirtualMachineExtension> GetExtensionsByVmId(int virtualMachineId)
        {
            return _azureRepository.GetExtensionsByVmId(virtualMachineId);
        }

        public List<DataDisk> GetDataDisksByVmId(int virtualMachineId)
        {
            return _azureRepository.GetDataDisksByVmId(virtualMachineId);
        }

        /// <summary>
        /// Same as GetNetworkInterfacesByResourceGroup, but for one VM.
        /// GetResourceGroupsWithSubData uses it so each VM's interfaces carry their IP
        /// configurations.
        /// </summary>
        public List<NetworkInterface> GetNetworkInterfacesByVmId(int virtualMachineId)
        {
            var networkInterfaces = _azureRepository.GetNetworkInterfacesByVmId(virtualMachineId);

            networkInterfaces.ForEach(x =>
            {
                x.IpConfigurations = _azureRepository.GetIpConfigurationsByNicId(x.Id);
            });

            return networkInterfaces;
        }

        public void DeleteAzureVirtualMachineByAzureVirtualMachineId(int azureVirtualMachineId)
        {
            _azureRepository.DeleteVirtualMachine(azureVirtualMachineId);
        }

        public void DeleteAzureVirtualMachineByAssetId(int assetId)
        {
            _azureRepository.DeleteVirtualMachineByAssetId(assetId);
        }

        public void DeleteNetworkInterfaceByAzureVirtualMachineId(int azureVirtualMachineId)
        {
            _azureRepository.DeleteNetworkInterfaceByAzureVirtualMachineId(azureVirtualMachineId);
        }

        public void SetVmIdInNetworkInterfaceToNull(int vmId)
        {
            _azureRepository.SetVmIdInNetworkInterfaceToNull(vmId);
        }

        public void CleanupNetworkInterfacesBeforeResourceGroupDelete(int rgId)
        {
            _azureRepository.CleanupNetworkInterfacesBeforeResourceGroupDelete(rgId);
        }

        /// <summary>
        /// Get the virtual machine id by the assetId
        /// </summary>
        /// <param name="assetId"></param>
        /// <returns></returns>
        public int GetVirtualMachineId(int assetId)
        {
            return _azureRepository.GetVirtualMachineId(assetId);
        }

        /// <summary>
        /// Get the resource group id by assetid
        /// </summary>
        /// <param name="assetId"></param>
        /// <returns></returns>
        public int GetResourceGroupId(int assetId)
        {
            return _azureRepository.GetResourceGroupId(assetId);
        }

        /// <summary>
        /// Delete the resource group for the asset id given
        /// </summary>
        /// <param name="assetId"></param>
        public void DeleteResourceGroup(int assetId)
        {
            _azureRepository.DeleteResourceGroup(assetId);
        }

        public DataRow CheckForAzureMainPageData(int assetId)
        {
            return _azureRepository.CheckForAzureMainPageData(assetId);
        }

        public string GetAzureVmPublicIpAddress(int assetId)
        {
            return _azureRepository.GetAzureVmPublicIpAddress(assetId);
        }

        public List<ResourceGroup> GetResourceGroups()
        {
            return _azureRepository.GetResourceGroups();
        }

        /// <summary>
        /// Builds the whole tree group by group. Example: one group with 2 VMs of one interface
        /// each, one security group and one network costs 15 repository calls. That is 1 for the
        /// groups and 1 for the VMs, then 4 per VM (data disks, extensions, interfaces, IP
        /// configurations), 2 each for the security groups and networks with their children, and 1
        /// for disks.
        /// </summary>
        public List<ResourceGroup> GetResourceGroupsWithSubData()
        {
            var resourceGroups = GetResourceGroups();

            foreach (var resourceGroup in resourceGroups)
            {
                // Read straight from the repository; the loop below fills each VM's data disks,
                // extensions and interfaces.
                resourceGroup.VirtualMachines = _azureRepository.GetAzureVMsByResourceGroup(resourceGroup.Id);

                foreach (var virtualMachine in resourceGroup.VirtualMachines)
                {
                    virtualMachine.DataDisks = _azureRepository.GetDataDisksByVmId(virtualMachine.Id);
                    virtualMachine.Extensions = GetExtensionsByVmId(virtualMachine.Id);
                    virtualMachine.NetworkInterfaces = GetNetworkInterfacesByVmId(virtualMachine.Id);
                    // Taken from the loop's group, so each VM points to the group it was loaded
                    // under.
                    virtualMachine.ResourceGroupId = resourceGroup.Id;
                }

                // Gives the same data GetNetworkSecurityGroupsByResourceGroup returns, built here
                // inline.
                resourceGroup.NetworkSecurityGroups = _azureRepository.GetNetworkSecurityGroupsByResourceGroup(resourceGroup.Id);

                foreach (var nsg in resourceGroup.NetworkSecurityGroups)
                {
                    nsg.SecurityRules = _azureRepository.GetSecurityRulesOfSecurityGroup(nsg.Id);
                }

                resourceGroup.Networks = _azureRepository.GetNetworksByResourceGroup(resourceGroup.Id);

                foreach (var network in resourceGroup.Networks)
                {
                    network.Subnets = _azureRepository.GetSubnetsOfVirtualNetwork(network.Id);
                }

                // Disks are read for the group as a whole, apart from the data disks attached to
                // each VM above.
                resourceGroup.Disks = _azureRepository.GetDisksByResourceGroup(resourceGroup.Id);
            }

            return resourceGroups;
        }
    }
}
