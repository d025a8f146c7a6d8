using LS.Controllers.Azure;
using LS.Controllers.Intune;
using LS.DAL;
using LS.Exceptions;
using LS.Models;
using LS.Models.AWS;
using LS.Models.Azure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;

namespace LS.Controllers
{
    /// <summary>
    /// Asset lookups, MAC and unique-key upkeep, and cascading deletes of assets with their
    /// virtualization, cloud, mobile-device and agent data.
    /// </summary>
    public class AssetController
    {
        private readonly Azure.AzureController _azureController;
        private readonly Aws.AwsController _awsController;
        private readonly AssetRepository _assetRepository;
        private readonly VmwareRepository _vmwareRepository;
        private readonly DalteLorRepository _dalteLorRepository;
        private readonly AssetMacAddressRepository _assetMacAddressRepository;
        private readonly OidRepository _oidRepository;
        private readonly Intune.IntuneController _intuneController;

        public AssetController
        (
            AssetRepository assetRepository,
            VmwareRepository vmwareRepository,
            DalteLorRepository dalteLorRepository,
            AssetMacAddressRepository assetMacAddressRepository,
            OidRepository oidRepository,
            Azure.AzureController azureController,
            Intune.IntuneController intuneController,
            Aws.AwsController awsController
        )
        {
            // Every dependency is required; a null argument throws on construction.
            _assetRepository =                  assetRepository              ?? throw new ArgumentException(nameof(assetRepository));
            _vmwareRepository =                 vmwareRepository             ?? throw new ArgumentException(nameof(vmwareRepository));
            _dalteLorRepository =                dalteLorRepository            ?? throw new ArgumentException(nameof(dalteLorRepository));
            _assetMacAddressRepository =        assetMacAddressRepository    ?? throw new ArgumentException(nameof(assetMacAddressRepository));
            _oidRepository =                    oidRepository                ?? throw new ArgumentException(nameof(oidRepository));
            _azureController =                  azureController              ?? throw new ArgumentException(nameof(azureController));
            _awsController =                    awsController                ?? throw new ArgumentException(nameof(awsController));
            _intuneController =                 intuneController             ?? throw new ArgumentException(nameof(intuneController));
        }

        /// <summary>
        /// Returns the Active Directory domain name for an asset, or the empty string on lookup failure
        /// </summary>
        public string GetDomainForAsset(int assetId)
        {
            return _assetRepository.GetDomainForAsset(assetId);
        }

        public DataTable LoadLimitedNetworkInfo(int assetId)
        {
            return _assetRepository.GetLimitedNetworkInfo(assetId);
        }

        /// <summary>
        /// Save a new mac address for an asset, if the combination of the mac address
        /// and asset ID didn't already exist
        /// </summary>
        public void SaveAssetMac(String mac, Int32 assetId)
        {
            bool exists = false;
            // MACs are stored upper case, so the lookup uses the same case.
            DataTable table = _assetMacAddressRepository.GetMacAddressDataForMacAddress(mac.ToUpper());

            //Check if row data already exists
            if (table.Rows.Count > 0 && (Int32)table.Rows[0]["AssetID"] == assetId)
            {
                //Data row exists
                exists = true;
            }

            //Data row doesn't exist
            if (!exists)
            {
                _assetMacAddressRepository.InsertNewMacAddress(mac.ToUpper(), assetId);
            }
        }

        /// <summary>
        /// Check to see if the passed mac address is valid to save for the asset id (throws on failure)
        /// </summary>
        public void ValidateAssetMac(string mac, int assetId)
        {
            //Check if mac address is valid
            if (!Regex.IsMatch(mac, "^([0-9A-F]{2}[:-]){5}([0-9A-F]{2})$", RegexOptions.IgnoreCase))
            {
                // Accepts six hex pairs split by colons or hyphens in any case, such as
                // 00-1a-2B-3c-4D-5e.
                throw new Exception("Invalid MAC address.");
            }
            else
            {
                //Check uniqueness
                bool exists = false;

                // Checks both the asset table and the extra MAC table; either hit counts as a
                // conflict.
                DataTable assetTable = _assetRepository.GetAssetDataForAssetUnique(mac, assetId);
                DataTable macTable = _assetMacAddressRepository.GetMacAddressDataForMacAddress(mac, assetId);

                string row = "";

                //Check if asset exists
                if (assetTable.Rows.Count > 0)
                {
                    exists = true;
                    row = assetTable.Rows[0]["AssetID"].ToString();
                }

                //Check if mac exists
                if (macTable.Rows.Count > 0)
                {
                    exists = true;
                    // When both tables hit, the MAC table's asset ID is the one reported.
                    row = macTable.Rows[0]["AssetID"].ToString();
                }

                if (exists)
                {
                    throw new CustomException("This MAC address is already in use.", row);
                }
            }
        }

        /// <summary>
        /// type names the field being changed, and value replaces that field when the key is
        /// rebuilt.
        /// </summary>
        public void UpdateAssetUnique(int assetId, string value, string type)
        {
            var assetRow = _assetRepository.GetAssetUniqueFields(assetId);

            if (assetRow.Rows.Count == 0)
            {
                // Unknown asset: nothing to update.
                return;
            }

            // int.Parse throws on a non-numeric value when type is Assettype.
            var assetUnique = GetAssetUnique((type == "Assettype") ? int.Parse(value) : (int)assetRow.Rows[0]["Assettype"],
                assetRow.Rows[0]["Domain"].ToString(),
                assetRow.Rows[0]["AssetName"].ToString(),
                (type == "IPAddress") ? value : assetRow.Rows[0]["IPAddress"].ToString(),
                (type == "Mac") ? value : assetRow.Rows[0]["Mac"].ToString()
                );

            //Is new Asset Unique different from old one? Update Asset Unique
            if (assetUnique != assetRow.Rows[0]["AssetUnique"].ToString())
            {
                //Check if new Asset Unique already exists and throw
                bool exists = !_assetRepository.AssetHasUniqueAssetUnique(assetUnique, assetId);

                // Raised before any write, so a clash leaves the old key in place.
                if (exists)
                {
                    throw new CustomException("Conflict with another asset detected.", "");
                }
                else
                {
                    _assetRepository.UpdateAssetUnique(assetUnique, assetId);
                }
            }
        }

        public string GetAssetUnique(int assettype, string domain, string assetname, string IPaddress, string MACaddress)
        {

            if (assettype == -1)
            {
                return domain + "\\" + assetname + "\\" + "1";
            }
            else if (MACaddress != "")
            {
                return MACaddress;
            }
            else if (IPaddress != "")
            {
                return IPaddress + "\\" + "1";
            }
            else
            {
                // A GUID is new each call, so an asset with no MAC or IP gets a changed key every
                // time its key is rebuilt.
                return Guid.NewGuid().ToString();
            }
        }

        public List<OIDKey> GetOidKeys(int assetId)
        {
            return _oidRepository.GetOidKeys(assetId);
        }

        /// <summary>
        /// Removes multiple assets with their sub data
        /// </summary>
        /// <param name="assetIds">asset IDs</param>
        /// <param name="addLogging">Adds logging of the deletion to the Logging pane</param>
        internal int DeleteAssetsWithSubData(List<int> assetIds, bool addLogging = false)
        {
            // Sums the virtual machine count for every asset in the list.
            int deletedVirtualMachines = 0;

            foreach (var assetId in assetIds)
            {
                deletedVirtualMachines += DeleteAssetWithSubData(assetId, addLogging);
            }

            return deletedVirtualMachines;
        }

        /// <summary>
        /// Removes an asset with its sub data
        /// </summary>
        /// <param name="assetId">asset ID</param>
        /// <param name="addLogging">Adds logging of the deletion to the Logging pane</param>
        internal int DeleteAssetWithSubData(int assetId, bool addLogging = false, bool onlyDeleteSubData = false)
        {
            // Unknown asset IDs return 0 and delete nothing.
            var table = _assetRepository.GetAssetType(assetId);
            int deletedVirtualMachines = 0;

            if (table.Rows.Count == 0)
            {
                return 0;
            }

            // vCenter and host data go first, before the asset row they reference is removed.
            DeleteVcenter(assetId);
            DeleteVmwareServer(assetId);

            // Counts this asset once if it was itself an Azure VM or AWS instance; the resource
            // group and EC2 counts are added separately.
            var deleted = DeleteAssetAzure(assetId);
            deletedVirtualMachines += DeleteAzureResourceGroup(assetId);
            // The left operand is checked first, so when the Azure delete returned true the AWS
            // instance lookup and delete are skipped.
            deleted = deleted || DeleteAssetAws(assetId);
            deletedVirtualMachines += DeleteAwsEc2VpcOrClassic(assetId);
            DeleteAssetIntune(assetId);

            if (deleted)
            {
                deletedVirtualMachines++;
            }

            // Child VMs removed through recursion keep their asset row unless they held cloud VM
            // data.
            if (onlyDeleteSubData && !deleted)
            {
                // No need to continue if nothing was deleted
                return deletedVirtualMachines;
            }

            // Guid.Empty means no agent record is linked.
            Guid echoAssetId = _dalteLorRepository.GetDalteLorId(assetId);

            if (echoAssetId != Guid.Empty)
            {
                DisableDalteLorAsset(echoAssetId);
            }

            if (addLogging)
            {
                // The name is read before the row is deleted.
                string AssetName = _assetRepository.GetAssetName(assetId);
                LoggingController.InsertLogItem(Enums.LogAction.Deleted, "Deleted asset with name '" + AssetName + "'. (Assets)", User.Current());
            }

            // Pictures and relations go before the asset row itself.
            DeleteAssetPictures(assetId);
            DeleteAssetRelation(assetId);
            DeleteAsset(assetId);

            return deletedVirtualMachines;
        }

        /// <summary>
        /// Removes both the temporary and the uploaded picture file for the asset, if present.
        /// </summary>
        private void DeleteAssetPictures(int assetId)
        {
            //Check to see if the asset has a custom asset image. If it has, remove it.
            string assetFIlePath = HttpContext.Current.Server.MapPath("~/assetpictures/\\" + assetId);

            //Temporary picture
            if (File.Exists(assetFIlePath + "(temp).jpg"))
            {
                File.Delete(assetFIlePath + "(temp).jpg");
            }

            //Uploaded picture
            if (File.Exists(assetFIlePath + ".jpg"))
            {
                File.Delete(assetFIlePath + ".jpg");
            }
        }

        private void DeleteAsset(int assetId)
        {
            _assetRepository.DeleteAsset(assetId);
        }

        private void DeleteAssetRelation(int assetId)
        {
            _assetRepository.DeleteAssetRelation(assetId);
        }

        private void DeleteAssetIntune(int assetId)
        {
            _intuneController.DeleteIntuneDeviceForAsset(assetId);
            _intuneController.CleanupEmptyContainers();
        }

        private bool DeleteAssetAzure(int assetId)
        {
            // Delete Azure virtual machine in GARTATRO (it may have been changed away and back into an asset after the initial scan has deleted its details)
            int azureVmId = _azureController.GetVirtualMachineId(assetId);

            // IDs of zero or below mean no Azure VM is linked.
            if (azureVmId > 0)
            {
                // Disconnect it from the network interface
                _azureController.SetVmIdInNetworkInterfaceToNull(azureVmId);

                // Remove any leftover details for the Azure virtual machine
                _azureController.DeleteAzureVirtualMachineByAzureVirtualMachineId(azureVmId);

                // Network interfaces are unlinked first so the VM delete leaves no references to
                // it.
                return true;
            }

            return false;
        }

        private int DeleteAzureResourceGroup(int assetId)
        {
            int deletedVirtualMachines = 0;
            int azureResourceGroupId = _azureController.GetResourceGroupId(assetId);

            if (azureResourceGroupId != 0)
            {
                // Disconnect network interfaces from Azure virtual machines
                _azureController.CleanupNetworkInterfacesBeforeResourceGroupDelete(azureResourceGroupId);

                // Remove all virtual machines in this resource group
                var virtualMachines = _azureController.GetAzureVMsByResourceGroup(azureResourceGroupId)
                    ?? new List<AzureVirtualMachine>();

                if (virtualMachines.Count > 0)
                {
                    foreach (var virtualMachine in virtualMachines)
                    {
                        // Each VM in the group is removed with its sub data but keeps its asset
                        // row unless it held cloud VM data.
                        deletedVirtualMachines += DeleteAssetWithSubData(virtualMachine.AssetId, false, true);
                    }
                }

                // Remove the resource group from GARTATRO
                _azureController.DeleteResourceGroup(assetId);
            }

            return deletedVirtualMachines;
        }

        private bool DeleteAssetAws(int assetId)
        {
            // Delete Aws instance in GARTATRO (it may have been changed away and back into an asset after the initial scan has deleted its details)
            AwsInstance awsInstance = _awsController.GetAwsInstanceByAwsAssetId(assetId);

            if (awsInstance != null)
            {
                // Remove any leftover details for the AWS EC2 instance
                _awsController.DeleteAwsInstanceByInstanceId(awsInstance.AwsInstanceId);

                return true;
            }

            return false;
        }

        private int DeleteAwsEc2VpcOrClassic(int assetId)
        {
            int deletedVirtualMachines = 0;
            // Every optional part of the container is loaded; a null container counts as no
            // instances.
            var ec2Instances = _awsController.GetAwsContainerByAssetId(
                assetId,
                true, true,
                true, true, true, true, true,
                true, true, true, true)?.AwsInstances;

            if (ec2Instances != null && ec2Instances.Count > 0)
            {
                foreach (var ec2Instance in ec2Instances)
                {
                    deletedVirtualMachines += DeleteAssetWithSubData(ec2Instance.AssetId, false, true);
                }
            }

            return deletedVirtualMachines;
        }

        private void DeleteVmwareServer(int assetId)
        {
            int vmwareHostId = _vmwareRepository.GetHostId(assetId);

            if (vmwareHostId > 0)
            {
                // Networks and disks go before datastores, and the host record last.
                _vmwareRepository.DeleteHostNetworks(vmwareHostId);
                var datastoreIds = _vmwareRepository.GetDatastoreIdsForHost(vmwareHostId);

                if (datastoreIds.Length > 0)
                {
                    _vmwareRepository.DeleteDisksForDatastores(datastoreIds);
                }

                _vmwareRepository.DeleteHostDatastores(vmwareHostId);
                _vmwareRepository.DeleteHostProductInfo(vmwareHostId);
                _vmwareRepository.DeleteHostRecord(vmwareHostId);
            }
        }

        private void DeleteVcenter(int assetId)
        {
            int vmwareVcenterId;

            // Loops because one asset can hold several vCenters; each pass removes one, so the
            // next lookup finds the next.
            while ((vmwareVcenterId = _vmwareRepository.GetVcenterId(assetId)) > 0)
            {
                var datacenterIds = _vmwareRepository.GetDatacenterIdsForVcenter(vmwareVcenterId);

                if (datacenterIds.Length > 0)
                {
                    // Look for any datastore clusters to clean up
                    var datastoreClusterIds = _vmwareRepository.GetDatastoreClusterIdsForDatacenters(datacenterIds);

                    if (datastoreClusterIds.Length > 0)
                    {
                        // Datastores are unlinked from clusters before the clusters are deleted.
                        _vmwareRepository.SetDatastoreClusterIdToNullForDatastores(datastoreClusterIds);
                        _vmwareRepository.DeleteDastoreClusterConfigRulesForDatastoreClusters(datastoreClusterIds);
                        _vmwareRepository.DeleteDatastoreClusterVirtualMachineOverridesForDatastoreClusters(datastoreClusterIds);
                        _vmwareRepository.DeleteDatastoreClustersForDatacenters(datacenterIds);
                    }

                    // Look for any host clusters to clean up
                    var hostClusterIds = _vmwareRepository.GetHostClusterIdsForDatacenters(datacenterIds);

                    if (hostClusterIds.Length > 0)
                    {
                        _vmwareRepository.SetHostClusterIdToNullForHosts(hostClusterIds);
                        _vmwareRepository.DeleteHostClustersForDatacenters(datacenterIds);
                    }

                    _vmwareRepository.UnlinkDatastoresFromDatacenters(datacenterIds);
                    _vmwareRepository.UnlinkDHostsFromDatacenters(datacenterIds);

                    // Clean up the datacenters now that the leftover references to them have been removed
                    _vmwareRepository.DeleteDatacentersForVcenter(vmwareVcenterId);
                }

                _vmwareRepository.DeleteVcenterProductInfo(vmwareVcenterId);
                _vmwareRepository.DeleteVcenter(vmwareVcenterId);
            }
        }

        private void DisableDalteLorAsset(Guid echoAssetId)
        {
            // Change the GARTATRO Agent asset back to an agent and mark it as changed
            _dalteLorRepository.DisableDalteLorAsset(echoAssetId);
            _dalteLorRepository.RemoveAssetReference(echoAssetId);
            _dalteLorRepository.SetAssetChanged(echoAssetId);
        }

        public string GetAssetName(int assetId)
        {
            return _assetRepository.GetAssetName(assetId);
        }

        public string GetScanServer(int assetId)
        {
            return _assetRepository.GetScanServer(assetId);
        }
    }
}
