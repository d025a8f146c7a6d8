using System.Collections.Generic;
using System.Linq;
using System.Data;
using LS.Models.Azure;

namespace LS.DAL
{
    /// <summary>
    /// Each method here runs its SQL through DB and maps rows to model objects with Utils by column
    /// name, so renaming a column or an alias changes which properties get filled.
    /// </summary>
    public class AzureRepository
    {
        /// <summary>
        /// Get al the Azure Networks related to a specific Resource Group
        /// </summary>
        /// <param name="resourceGroupId"></param>
        /// <returns></returns>
        public List<Network> GetNetworksByResourceGroup(int resourceGroupId)
        {
            return Utils.DataTableToList<Network>(DB.ExecuteDataset(
                "SELECT * FROM tblAzureNetwork WHERE AzureResourceGroupId = @AzureResourceGroupId",
                DB.NewDBParameter("@AzureResourceGroupId", resourceGroupId)
                ));
        }

        /// <summary>
        /// Get al the Azure Network Security Groups related to a specific Resource Group
        /// </summary>
        /// <param name="resourceGroupId"></param>
        /// <returns></returns>
        public List<NetworkSecurityGroup> GetNetworkSecurityGroupsByResourceGroup(int resourceGroupId)
        {
            return Utils.DataTableToList<NetworkSecurityGroup>(DB.ExecuteDataset(
                "SELECT * FROM tblAzureNetworkSecurityGroup WHERE AzureResourceGroupId = @AzureResourceGroupId",
                DB.NewDBParameter("@AzureResourceGroupId", resourceGroupId)
                ));
        }

        /// <summary>
        /// Get al the Azure Network Interfaces related to a specific Resource Group
        /// </summary>
        /// <param name="resourceGroupId"></param>
        /// <returns></returns>
        public List<NetworkInterface> GetNetworkInterfacesByResourceGroup(int resourceGroupId)
        {
            // Inner joins drop any interface with no security group, no virtual machine or no
            // primary IP configuration. The filter is on the interface's own resource group, and
            // the extra alias keeps the interface name apart from the joined Name columns.
            return Utils.DataTableToList<NetworkInterface>(DB.ExecuteDataset(@"SELECT *, tblAzureNetworkInterface.Name As InterfaceName
                                        FROM tblAzureNetworkInterface
                                        JOIN tblAzureNetworkSecurityGroup ON tblAzureNetworkSecurityGroup.Id = tblAzureNetworkInterface.AzureNetworkSecurityGroupId
                                        JOIN tblAzureVirtualMachine ON tblAzureVirtualMachine.Id = tblAzureNetworkInterface.AzureVirtualMachineId
                                        JOIN tblAzureIpConfiguration ON tblAzureIpConfiguration.AzureNetworkInterfaceId = tblAzureNetworkInterface.Id
                                        WHERE tblAzureNetworkInterface.AzureResourceGroupId = @AzureResourceGroupId AND tblAzureIpConfiguration.IsPrimary = 1",
                DB.NewDBParameter("@AzureResourceGroupId", resourceGroupId)
                ));
        }

        /// <summary>
        /// Get all the Azure Disks related to a specific Resource Group
        /// </summary>
        /// <param name="resourceGroupId"></param>
        /// <returns></returns>
        public List<Disk> GetDisksByResourceGroup(int resourceGroupId)
        {
            return Utils.DataTableToList<Disk>(DB.ExecuteDataset(
                "SELECT * FROM tblAzureDisk WHERE AzureResourceGroupId = @AzureResourceGroupId",
                DB.NewDBParameter("@AzureResourceGroupId", resourceGroupId)
                ));
        }

        /// <summary>
        /// Get all the Azure Virtual Machines related to the Resource Group
        /// </summary>
        /// <param name="resourceGroupId"></param>
        /// <returns></returns>
        public List<AzureVirtualMachine> GetAzureVMsByResourceGroup(int resourceGroupId)
        {
            return Utils.DataTableToList<AzureVirtualMachine>(DB.ExecuteDataset(
                "SELECT * FROM tblAzureVirtualMachine WHERE AzureResourceGroupId = @AzureResourceGroupId",
                DB.NewDBParameter("@AzureResourceGroupId", resourceGroupId)
                ));
        }

        /// <summary>
        /// Get all the asset IDs for the Azure Virtual machines
        /// </summary>
        /// <param name="resourceGroupId"> Resource group Id</param>
        /// <returns> List of asset IDs</returns>
        public List<int> GetAzureVmIdsByResourceGroup(int resourceGroupId)
        {
            // Runs the full virtual machine query and keeps only AssetId, so the list has one
            // entry per machine row, in row order.
            return GetAzureVMsByResourceGroup(resourceGroupId).Select(x => x.AssetId).ToList();
        }

        /// <summary>
        /// get the complete resource group based on the asset id
        /// </summary>
        /// <param name="assetid"></param>
        /// <returns></returns>
        public ResourceGroup GetResourceGroupByAssetId(int assetid)
        {
            // Maps only the first row. If more than one resource group shares the asset id, the
            // others are ignored.
            var result = DB.ExecuteDataset("SELECT * FROM tblAzureResourceGroup WHERE assetid=@assetid",
                DB.NewDBParameter("@assetid", assetid));

            // This only catches a null table. An empty table goes on to FirstOrDefault, which
            // hands a null row to DataRowToObject.
            if (result == null)
                return null;

            return Utils.DataRowToObject<ResourceGroup>(result.AsEnumerable().FirstOrDefault());
        }

        /// <summary>
        /// Get virtual machine by the Asset ID
        /// </summary>
        /// <param name="assetId"> Asset id related to this virtual machine</param>
        /// <returns></returns>
        public AzureVirtualMachine GetVmByAssetId(int assetId)
        {
            // SELECT * across both tables returns the resource group's columns too, and any column
            // name the two tables share appears twice in the row that gets mapped.
            var result = DB.ExecuteDataset(@"SELECT *
            FROM tblAzureVirtualMachine
            JOIN tblAzureResourceGroup ON tblAzureVirtualMachine.AzureResourceGroupId = tblAzureResourceGroup.Id
            WHERE tblAzureVirtualMachine.AssetID = @AssetID",
                DB.NewDBParameter("@AssetID", assetId));

            if (result == null)
                return null;

            return Utils.DataRowToObject<AzureVirtualMachine>(result.AsEnumerable().FirstOrDefault());
        }

        /// <summary>
        /// Get all the Azure Extensions of a virtual machine by the VM id
        /// </summary>
        /// <param name="vmId"> Virtual Machine ID</param>
        /// <returns></returns>
        public List<VirtualMachineExtension> GetExtensionsByVmId(int vmId)
        {
            return Utils.DataTableToList<VirtualMachineExtension>(DB.ExecuteDataset(@"SELECT *
            FROM tblAzureVirtualMachineExtension
            WHERE AzureVirtualMachineId = @AzureVirtualMachineId",
            DB.NewDBParameter("@AzureVirtualMachineId", vmId)
            ));
        }

        /// <summary>
        /// Get all the data disks attached to a Virtual Machine
        /// </summary>
        /// <param name="vmId"> Virtual Machine ID</param>
        /// <returns></returns>
        public List<DataDisk> GetDataDisksByVmId(int vmId)
        {
            // Two queries are needed: one for the link rows and one for the disk rows behind them,
            // joined in memory below.
            var dataDisks = Utils.DataTableToList<DataDisk>(DB.ExecuteDataset(@"SELECT *
                                        FROM tblAzureVirtualMachineDataDisk
                                        WHERE tblAzureVirtualMachineDataDisk.AzureVirtualMachineId = @AzureVirtualMachineId",
                DB.NewDBParameter("@AzureVirtualMachineId", vmId)
                ));

            var diskData =
                DB.ExecuteDataset(@"SELECT tblAzureDisk.* 
                                                    FROM tblAzureDisk 
                                                    JOIN tblAzureVirtualMachineDataDisk ON tblAzureVirtualMachineDataDisk.AzureDiskId = tblAzureDisk.Id 
                                                    WHERE tblAzureVirtualMachineDataDisk.AzureVirtualMachineId=@AzureVirtualMachineId",
                    DB.NewDBParameter("@AzureVirtualMachineId", vmId));

            // Links each data disk to its disk row by AzureDiskId. SingleOrDefault throws if two
            // fetched disk rows share an Id, and gives a null row when none matches.
            dataDisks.ForEach(delegate (DataDisk dataDisk)
            {
                // The cast to int assumes Id is a non-null integer column. Any other type throws
                // InvalidCastException.
                dataDisk.Disk = Utils.DataRowToObject<Disk>(diskData.AsEnumerable()
                    .SingleOrDefault(row => (int)row["Id"] == dataDisk.AzureDiskId));
            });

            return dataDisks;
        }

        /// <summary>
        /// Get all the IP configurations related to a NIC
        /// </summary>
        /// <param name="nicId"> The NIC ID</param>
        /// <returns></returns>
        public List<NetworkInterfaceIpConfiguration> GetIpConfigurationsByNicId(int nicId)
        {
            return Utils.DataTableToList<NetworkInterfaceIpConfiguration>(DB.ExecuteDataset(@"SELECT *
                                    FROM tblAzureIpConfiguration
                                    WHERE AzureNetworkInterfaceId = @AzureNetworkInterfaceId",
                DB.NewDBParameter("@AzureNetworkInterfaceId", nicId)
                ));
        }

        /// <summary>
        /// Get all the Azure Network Interfaces related to a Virtual machine
        /// </summary>
        /// <param name="vmId"> id of Virtual machine</param>
        /// <returns></returns>
        public List<NetworkInterface> GetNetworkInterfacesByVmId(int vmId)
        {
            return Utils.DataTableToList<NetworkInterface>(DB.ExecuteDataset(@"SELECT *
                                        FROM tblAzureNetworkInterface 
                                        WHERE AzureVirtualMachineId = @AzureVirtualMachineId",
                DB.NewDBParameter("@AzureVirtualMachineId", vmId)));
        }

        /// <summary>
        /// Get the resource group of a specific virtual machine by the ID of the virtual machine
        /// </summary>
        /// <param name="vmId"> The ID of the virtual machine</param>
        /// <returns></returns>
        public ResourceGroup GetResourceGroupOfVm(int vmId)
        {
            // Looks the machine up by its table Id, not by asset id. The row also carries the
            // machine's columns because of SELECT *.
            var result = DB.ExecuteDataset(@"SELECT *
            FROM tblAzureResourceGroup 
            JOIN tblAzureVirtualMachine ON tblAzureVirtualMachine.AzureResourceGroupId = tblAzureResourceGroup.Id
            WHERE tblAzureVirtualMachine.Id = @Id", DB.NewDBParameter("@Id", vmId)
        );

            if (result == null)
                return null;

            return Utils.DataRowToObject<ResourceGroup>(result.AsEnumerable().FirstOrDefault());
        }

        /// <summary>
        /// get subnet of the virtual machine by Virtual machine id
        /// </summary>
        /// <param name="id"> Virtual machine id</param>
        /// <returns></returns>
        public Subnet GetSubnetOfVm(int id)
        {
            // The subnet is reached through the primary IP configuration of the machine's
            // interfaces. The subnet link table joins on AzureId rather than the numeric Id. A
            // machine with several interfaces can give several rows, and only the first is used.
            var result = DB.ExecuteDataset(@"SELECT * 
            FROM tblAzureSubnet
            JOIN tblAzureSubnetIpConfiguration on tblAzureSubnetIpConfiguration.AzureSubnetId = tblAzureSubnet.Id
            JOIN tblAzureIpConfiguration on tblAzureIpConfiguration.AzureId = tblAzureSubnetIpConfiguration.AzureId
            JOIN tblAzureNetworkInterface on tblAzureNetworkInterface.Id = tblAzureIpConfiguration.AzureNetworkInterfaceId
            JOIN tblAzureVirtualMachine on tblAzureVirtualMachine.Id = tblAzureNetworkInterface.AzureVirtualMachineId
            WHERE tblAzureIpConfiguration.IsPrimary = 1 AND tblAzureVirtualMachine.Id = @Id",
                DB.NewDBParameter("@Id", id));

            if (result == null)
                return null;

            return Utils.DataRowToObject<Subnet>(result.AsEnumerable().FirstOrDefault());
        }

        /// <summary>
        /// get all the subnets of under a network by network id
        /// </summary>
        /// <param name="networkId"> The ID of network</param>
        /// <returns></returns>
        public List<Subnet> GetSubnetsOfVirtualNetwork(int networkId)
        {
            return Utils.DataTableToList<Subnet>(DB.ExecuteDataset(@"SELECT *
                                        FROM tblAzureSubnet 
                                        WHERE AzureNetworkId = @AzureNetworkId",
                DB.NewDBParameter("@AzureNetworkId", networkId)));
        }

        /// <summary>
        /// Get the security rules of a network security group by security group id
        /// </summary>
        /// <param name="securityGroupId"> The ID of Security group</param>
        /// <returns></returns>
        public List<SecurityRule> GetSecurityRulesOfSecurityGroup(int securityGroupId)
        {
            return Utils.DataTableToList<SecurityRule>(DB.ExecuteDataset(@"SELECT *
                                        FROM tblAzureSecurityRule 
                                        WHERE AzureNetworkSecurityGroupId = @AzureNetworkSecurityGroupId",
                DB.NewDBParameter("@AzureNetworkSecurityGroupId", securityGroupId)));
        }

        /// <summary>
        /// get network of a Subnet
        /// </summary>
        /// <param name="subnetId"> the Subnet id</param>
        /// <returns></returns>
        public Network GetNetworkOfSubnet(int subnetId)
        {
            // Through SELECT *, the subnet's columns come back next to the network's in the same
            // row.
            var result = DB.ExecuteDataset(@"SELECT * FROM tblAzureNetwork
                  JOIN tblAzureSubnet ON tblAzureSubnet.AzureNetworkId = tblAzureNetwork.Id
                  WHERE tblAzureSubnet.Id = @Id", DB.NewDBParameter("@Id", subnetId));

            if (result == null)
                return null;

            return Utils.DataRowToObject<Network>(result.AsEnumerable().FirstOrDefault());
        }

        /// <summary>
        /// delete a virtual machine by virtual machine id.
        /// </summary>
        /// <param name="virtualMachineId">Virtual Machine ID</param>
        public void DeleteVirtualMachine(int virtualMachineId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblAzureVirtualMachine WHERE Id = @Id",
                DB.NewDBParameter("@Id", virtualMachineId));
        }

        /// <summary>
        /// delete a virtual machine by asset id.
        /// </summary>
        /// <param name="assetId">Asset id of the Virtual Machine</param>
        public void DeleteVirtualMachineByAssetId(int assetId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblAzureVirtualMachine WHERE AssetId = @AssetId",
                DB.NewDBParameter("@AssetId", assetId));
        }

        /// <summary>
        /// Delete network interface of a virtual machine by the virtual machine id
        /// </summary>
        /// <param name="azureVirtualMachineId"> Virtual machine</param>
        public void DeleteNetworkInterfaceByAzureVirtualMachineId(int azureVirtualMachineId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblAzureNetworkInterface WHERE AzureVirtualMachineId = @AzureVirtualMachineId",
                DB.NewDBParameter("@AzureVirtualMachineId", azureVirtualMachineId));
        }

        /// <summary>
        /// Set the virtual machine ID to NULL meant for Network interface table
        /// </summary>
        /// <param name="vmId"> ID of virtual machine</param>
        public void SetVmIdInNetworkInterfaceToNull(int vmId)
        {
            // Detaches the interfaces from the machine instead of deleting them, so the interface
            // rows stay in place.
            DB.ExecuteNonQuery("UPDATE tblAzureNetworkInterface SET AzureVirtualMachineId = NULL WHERE AzureVirtualMachineId = @AzureVirtualMachineId",
            DB.NewDBParameter("@AzureVirtualMachineId", vmId));
        }

        /// <summary>
        /// Reset Virtual Machine Id and Network Security group ID of network interfaces 
        /// </summary>
        /// <param name="rgId"></param>
        public void CleanupNetworkInterfacesBeforeResourceGroupDelete(int rgId)
        {
            // Clears both references for every interface in the resource group. Any foreign keys
            // from these columns then no longer block deleting the machines and security groups.
            DB.ExecuteNonQuery("UPDATE tblAzureNetworkInterface SET AzureVirtualMachineId = NULL, AzureNetworkSecurityGroupId = NULL WHERE AzureResourceGroupId = @AzureResourceGroupId",
                DB.NewDBParameter("@AzureResourceGroupId", rgId));
        }

        /// <summary>
        /// Get virtual machine id by asset id
        /// </summary>
        /// <param name="assetId">The asset id of a virtual machine</param>
        /// <returns></returns>
        public int GetVirtualMachineId(int assetId)
        {
            // When no machine has the asset id, the scalar is null, and FixDbNull turns it into
            // the int default (0), which callers must treat as not found.
            return Utils.FixDbNull<int>(DB.ExecuteScalar(@"SELECT Id FROM tblAzureVirtualMachine WHERE AssetId = @AssetId",
                DB.NewDBParameter("@AssetId", assetId)));
        }

        /// <summary>
        /// Get the ID of Azure resource group based on the asset id
        /// </summary>
        /// <param name="assetId">Asset ID</param>
        /// <returns></returns>
        public int GetResourceGroupId(int assetId)
        {
            // Gives 0 when no resource group has this asset id, by the same FixDbNull default as
            // above.
            return Utils.FixDbNull<int>(DB.ExecuteScalar(@"SELECT Id FROM tblAzureResourceGroup WHERE AssetId = @AssetId",
                DB.NewDBParameter("@AssetId", assetId)));
        }

        /// <summary>
        /// Delete the resource group related to the Asset ID 
        /// </summary>
        /// <param name="assetId"> Asset Id of the resource group</param>
        public void DeleteResourceGroup(int assetId)
        {
            DB.ExecuteNonQuery(@"DELETE FROM tblAzureResourceGroup WHERE AssetId = @AssetId",
                DB.NewDBParameter("@AssetId", assetId));
        }

        /// <summary>
        /// Check if an Asset has data in any of the Azure Virtual machine tables.
        /// </summary>
        /// <param name="assetId"> Asset ID</param>
        /// <returns></returns>
        public DataRow CheckForAzureMainPageData(int assetId)
        {
            // Three LEFT JOINs multiply rows, so each COUNT is a product. For example, 2
            // interfaces, 3 disks and 1 extension give 6 for every count. Nonzero therefore only
            // means "has some". A missing asset still returns one row with all counts at 0.
            var result =
                DB.ExecuteDataset(@"SELECT COUNT(tblAzureNetworkInterface.Id) AS NetworkCount, COUNT(tblAzureVirtualMachineDataDisk.Id) AS DiskCount, 
                                        COUNT(tblAzureVirtualMachineExtension.Id) AS ExtensionCount FROM tblAzureVirtualMachine
                                        LEFT OUTER JOIN tblAzureNetworkInterface ON tblAzureVirtualMachine.Id = tblAzureNetworkInterface.AzureVirtualMachineId
                                        LEFT OUTER JOIN tblAzureVirtualMachineDataDisk ON tblAzureVirtualMachine.Id = tblAzureVirtualMachineDataDisk.AzureVirtualMachineId
                                        LEFT OUTER JOIN tblAzureVirtualMachineExtension ON tblAzureVirtualMachine.Id = tblAzureVirtualMachineExtension.AzureVirtualMachineId
                                        WHERE tblAzureVirtualMachine.AssetId = @AssetId",
                    DB.NewDBParameter("@AssetId", assetId));

            if (result == null)
                return null;
            return result.AsEnumerable().FirstOrDefault();
        }

        /// <summary>
        /// Get the public IP address of a virtual machine by the asset ID
        /// </summary>
        /// <param name="assetId"> Asset ID</param>
        /// <returns></returns>
        public string GetAzureVmPublicIpAddress(int assetId)
        {
            // The IsPrimary filter in the WHERE clause turns the LEFT JOINs into inner ones, so a
            // machine with no primary configuration gives null. A database null comes back as
            // DBNull and becomes an empty string through ToString.
            return DB.ExecuteScalar(@"SELECT tblAzureIpConfiguration.PublicIpAddress FROM tblAzurevirtualmachine
                                    LEFT OUTER JOIN tblAzureNetworkInterface ON tblAzureVirtualMachine.Id = tblAzureNetworkInterface.AzureVirtualMachineId
                                    LEFT OUTER JOIN tblAzureIpConfiguration ON tblAzureNetworkInterface.Id = tblAzureIpConfiguration.AzureNetworkInterfaceId
                                    WHERE tblAzureIpConfiguration.IsPrimary = 1 AND tblAzurevirtualmachine.AssetId = @AssetId",
                DB.NewDBParameter("@AssetId", assetId))?.ToString();
        }

        /// <summary>
        /// Get all resource groups in GARTATRO scan result.
        /// </summary>
        public List<ResourceGroup> GetResourceGroups()
        {
            // Unfiltered: returns every resource group row in the table.
            return Utils.DataTableToList<ResourceGroup>(DB.ExecuteDataset("SELECT * FROM tblAzureResourceGroup"));
        }
    }
}
