/*
 * Checks an Azure restore plan against the live Azure account and prints which configured targets
 * it finds. PrintRestorePlan is the entry point: it prints the restore kind and calls
 * ValidateRestoreTarget. That method resolves the connection and calls VerifyAccount, which builds
 * the client lazily and matches the tenant and subscription. It then looks up VM size, network and
 * subnet for snapshot restores, and storage accounts for both kinds. The client, settings, tenant
 * and subscription lists, VM sizes and virtual networks are kept in fields and reused by later
 * calls on the same instance. Most lookup failures are logged and reported as missing targets, and
 * the printout carries on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using TorbeRo.AzureClient.AzureVM.JsonSyntax;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.DiskImage.AzureVM.UIItems;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Client.Options;

internal class AzureRestoreHandler{
    /// <summary>
    /// Created on the first VerifyAccount call and kept after that, even if later calls pass a
    /// different connection; stays null when the settings could not be read.
    /// </summary>
    private AzureClient2 _azureClient;
    /// <summary>
    /// Set as a side effect of CreateAzureOperations; the tenant and subscription filters compare
    /// against it.
    /// </summary>
    private AzureVMSettings _options;
    /// <summary>
    /// Fetched once and then reused; stays null if the enumeration threw, so the next VerifyAccount
    /// call tries again.
    /// </summary>
    private List<AzureVMListSubscriptionItem> _subscriptions;
    private List<AzureVMListTenantItem> _tenants;

    /// <summary>
    /// Keyed by location. Only non-null query results are stored, so a location whose query
    /// returned null is queried again on the next call.
    /// </summary>
    private readonly Dictionary<string, List<AzureVMSize>> _vmSizesByRegion = new Dictionary<string, List<AzureVMSize>>();
    /// <summary>
    /// Keyed by resource group, with the same rule: a null query result is not stored.
    /// </summary>
    private readonly Dictionary<string, List<AzureVMVirtualNetwork>> _azureVirtualNetworksByResourceGroup = new Dictionary<string, List<AzureVMVirtualNetwork>>();

    public void PrintRestorePlan(RestoreDiskImagePlan plan){
        var restoreToAzureArgs = plan.RestoreToAzure;
        switch (restoreToAzureArgs.AzureRestoreType){
            case RestoreToAzureArgs.AzureRestoreTypeEnum.Snapshot:
                Console.WriteLine(StringTable.LoadString699(), restoreToAzureArgs.InstanceName);
                break;

            case RestoreToAzureArgs.AzureRestoreTypeEnum.Blob:
                Console.WriteLine(StringTable.LoadString700(), restoreToAzureArgs.InstanceName);
                break;

            // Restore kinds other than Snapshot and Blob throw here, before any Azure call is
            // made.
            default: throw new ArgumentOutOfRangeException();
        }
        ValidateRestoreTarget(restoreToAzureArgs);

        var additionalStorageArgs = plan.RestoreToAzure;
        if (additionalStorageArgs != null){
            Console.WriteLine();
            if (restoreToAzureArgs.AzureRestoreType == RestoreToAzureArgs.AzureRestoreTypeEnum.Blob)
                Console.WriteLine(StringTable.LoadString702());
            else
                Console.WriteLine(StringTable.LoadString701(), additionalStorageArgs.InstanceName);
            ValidateRestoreTarget(additionalStorageArgs);
        }
    }

    private AzureClient2 CreateAzureOperations(BaseConnection connection){
        // The casts need the cloud instance to be an AzureCloudInstance that also implements
        // AzureVMSettingsProvider; otherwise an InvalidCastException propagates.
        var cloudInstance = (AzureCloudInstance)connection.CreateCloudInstance();
        _options = (AzureVMSettings)((AzureVMSettingsProvider)cloudInstance).GetSettings();

        // Returning null here makes VerifyAccount report the credentials as invalid.
        if (_options == null){
            Console.WriteLine(StringTable.LoadString703());
            return null;
        }
        return new AzureClient2(cloudInstance);
    }

    public void ValidateRestoreTarget(RestoreToAzureArgs restoreToAzureArgs){
        // Null when no account has this ID; SingleOrDefault throws when more than one account
        // does.
        var connection = EngineSettings.Instance.Accounts.SingleOrDefault(c => c.ID == restoreToAzureArgs.AzureVMConnectionID);
        var validAzureCred = VerifyAccount(connection);

        Console.WriteLine(StringTable.LoadString704(), restoreToAzureArgs.Location);
        Console.WriteLine(StringTable.LoadString705(), restoreToAzureArgs.ResourceGroupName);

        // Without a matched subscription nothing is looked up. The configured names are echoed as
        // they stand: Snapshot prints VM size, network and subnet, then jumps to the storage line
        // it shares with Blob.
        if (!validAzureCred){
            switch (restoreToAzureArgs.AzureRestoreType){
                case RestoreToAzureArgs.AzureRestoreTypeEnum.Snapshot:
                    Console.WriteLine(StringTable.LoadString706(), restoreToAzureArgs.VMSize);
                    Console.WriteLine(StringTable.LoadString707(), restoreToAzureArgs.NetworkName);
                    Console.WriteLine(StringTable.LoadString708(), restoreToAzureArgs.SubnetName);
                    goto case RestoreToAzureArgs.AzureRestoreTypeEnum.Blob;
                default: throw new ArgumentOutOfRangeException();

                case RestoreToAzureArgs.AzureRestoreTypeEnum.Blob:
                    Console.WriteLine(StringTable.LoadString709(), restoreToAzureArgs.StorageName);
                    break;
            }
            return;
        }


        switch (restoreToAzureArgs.AzureRestoreType){
            case RestoreToAzureArgs.AzureRestoreTypeEnum.Snapshot:
                ValidateVMSize(restoreToAzureArgs);
                ValidateNetwork(restoreToAzureArgs);
                // Snapshot restores check VM size and network first, then jump to the storage
                // checks they share with Blob restores.
                goto case RestoreToAzureArgs.AzureRestoreTypeEnum.Blob;
            default: throw new ArgumentOutOfRangeException();
            case RestoreToAzureArgs.AzureRestoreTypeEnum.Blob:
                AzureVMStorage runningVMStorage = null;
                AzureVMStorage bootDiagnosticStorage = null;
                IEnumerable<AzureVMStorage> storages = null;
                try{
                    // Storages are not cached and are queried on every call. A duplicate name
                    // makes SingleOrDefault throw; the catch then leaves any lookup that had not
                    // finished at null, so that storage prints as not found.
                    storages = _azureClient.GetStorages(restoreToAzureArgs.ResourceGroupName, null).value;
                    if (storages != null){
                        storages = storages.ToList();
                        runningVMStorage = storages.SingleOrDefault(r => r.Name == restoreToAzureArgs.StorageName);
                        bootDiagnosticStorage = storages.SingleOrDefault(r => r.Name == restoreToAzureArgs.BootDiagnosticStorageName);
                    }
                } catch (Exception ex){
                    AppLog.LogError(ex);
                    Console.WriteLine(ex.Message);
                }

                if (runningVMStorage == null)
                    Console.WriteLine(StringTable.LoadString710(), restoreToAzureArgs.StorageName);
                 else
                    Console.WriteLine(StringTable.LoadString711(), new AzureVMStorageWrapper(runningVMStorage));
                    

                Console.WriteLine(StringTable.LoadString712(), restoreToAzureArgs.BucketName);
                // Blob restores stop after the bucket line; only Snapshot restores report the boot
                // diagnostics storage.
                if (restoreToAzureArgs.AzureRestoreType != RestoreToAzureArgs.AzureRestoreTypeEnum.Snapshot){
                    return;
                }
                if (bootDiagnosticStorage == null)
                    Console.WriteLine(StringTable.LoadString713(), restoreToAzureArgs.BootDiagnosticStorageName);
                else
                    Console.WriteLine(StringTable.LoadString714(), new AzureVMStorageWrapper(bootDiagnosticStorage));
                break;
        }
    }

    private void ValidateNetwork(RestoreToAzureArgs restoreToAzureArgs){
        AzureVMVirtualNetwork virtualNetwork = null;
        IEnumerable<AzureVMVirtualNetwork> virtualNetworks = null;
        try{
            // On a cache miss the resource group is queried once, and later calls reuse the stored
            // list.
            if (!_azureVirtualNetworksByResourceGroup.ContainsKey(restoreToAzureArgs.ResourceGroupName)){
                virtualNetworks = _azureClient.GetVirtualNetworks(restoreToAzureArgs.ResourceGroupName, null).value;
                if (virtualNetworks != null){
                    _azureVirtualNetworksByResourceGroup.Add(restoreToAzureArgs.ResourceGroupName, virtualNetworks.ToList());
                }
            } else{
                virtualNetworks = _azureVirtualNetworksByResourceGroup[restoreToAzureArgs.ResourceGroupName];
            }

            if (virtualNetworks != null){
                virtualNetwork = virtualNetworks.SingleOrDefault(r => r.Name == restoreToAzureArgs.NetworkName);
            }
        } catch (Exception ex){
            AppLog.LogError(ex);
            Console.WriteLine(ex.Message);
        }
        // Null when the network is missing, the query returned null, or an exception was caught.
        // In each case the network and subnet names are echoed unchecked.
        if (virtualNetwork == null){
            Console.WriteLine(StringTable.LoadString715());
            Console.WriteLine(StringTable.LoadString716(), restoreToAzureArgs.NetworkName);
            Console.WriteLine(StringTable.LoadString717(), restoreToAzureArgs.SubnetName);
            return;
        }
        Console.WriteLine(StringTable.LoadString718(),new AzureVMVirtualNetworkWrapper(virtualNetwork));
        // This lookup is outside the try. An exception here, such as one from duplicate subnet
        // names, reaches the caller.
        var subnet = virtualNetwork.Properties.Subnets.SingleOrDefault(s => s.Name == restoreToAzureArgs.SubnetName);
        if (subnet == null){
            Console.WriteLine(StringTable.LoadString719(), restoreToAzureArgs.SubnetName);
            return;
        }
        Console.WriteLine(StringTable.LoadString717(), new AzureVMSubnetWrapper(subnet));
    }

    private void ValidateVMSize(RestoreToAzureArgs restoreToAzureArgs){
        AzureVMSize vmSize = null;
        try{
            IEnumerable<AzureVMSize> vmSizes;
            // Same caching as ValidateNetwork, keyed by location instead of resource group.
            if (!_vmSizesByRegion.ContainsKey(restoreToAzureArgs.Location)){
                vmSizes = _azureClient.GetVMSizes(restoreToAzureArgs.Location, null).value;
                if (vmSizes != null){
                    _vmSizesByRegion.Add(restoreToAzureArgs.Location, vmSizes.ToList());
                }
            } else{
                vmSizes = _vmSizesByRegion[restoreToAzureArgs.Location];
            }

            if (vmSizes != null){
                vmSize = vmSizes.SingleOrDefault(s => s.Name == restoreToAzureArgs.VMSize);
            }
        } catch (Exception ex){
            AppLog.LogError(ex);
            Console.WriteLine(ex.Message);
        }
        // Null covers a size that is absent, a null query result, or a caught exception.
        if (vmSize == null){
            Console.WriteLine(StringTable.LoadString720());
            Console.WriteLine(StringTable.LoadString721(), restoreToAzureArgs.VMSize);
            return;
        }
        Console.WriteLine(StringTable.LoadString722(), new VMSizeWrapper(vmSize));
    }

    public bool VerifyAccount(BaseConnection connection){
        // Built only once; later calls reuse this client whatever connection they pass.
        if (_azureClient == null){
            _azureClient = CreateAzureOperations(connection);
        }
        Console.WriteLine(StringTable.LoadString723(), connection.DisplayName);
        Console.WriteLine(StringTable.LoadString724(), connection.DisplayName);
        Console.WriteLine(StringTable.LoadString725(), connection.DisplayName);
        // Checked after the display-name lines, so those lines print even when the settings are
        // missing.
        if (_azureClient == null){
            return false;
        }
        bool validAzureCredentials = false;
        try{
            if (_tenants == null){
                _tenants = _azureClient.EnumerateTenants(null).value.ToList();
            }
            var tenant = _tenants.SingleOrDefault(FilterByTenantId);
            if (tenant != null){
                // Uses Write with no newline, so the subscription result continues on the same
                // line.
                Console.Write(StringTable.LoadString726(), tenant.TenantId);
            } else{
                Console.WriteLine();
                Console.WriteLine(StringTable.LoadString727());
                Console.WriteLine(StringTable.LoadString728(), _options.TenantId, _options.SubscriptionId);
            }

            if (_subscriptions == null){
                _subscriptions = _azureClient.EnumerateSubscriptions(null).value.ToList();
            }
            // Only a subscription match makes the result true; a tenant mismatch is printed but
            // does not change the result.
            var subscription = _subscriptions.SingleOrDefault(FilterBySubscriptionId);

            if (subscription != null){
                Console.WriteLine(StringTable.LoadString729(), subscription.DisplayName, subscription.State);
                validAzureCredentials = true;
            } else{
                Console.WriteLine();
                Console.WriteLine(StringTable.LoadString730(), _options.SubscriptionId);
            }
        } catch (Exception){
            Console.WriteLine(StringTable.LoadString731(), _options.TenantId, _options.SubscriptionId);
        }
        return validAzureCredentials;
    }

    /// <summary>
    /// Used as the SingleOrDefault predicate, so it needs _options to have been set by
    /// CreateAzureOperations.
    /// </summary>
    private bool FilterBySubscriptionId(AzureVMListSubscriptionItem r){
        return r.SubscriptionId == _options.SubscriptionId;
    }

    private bool FilterByTenantId(AzureVMListTenantItem r){
        return r.TenantId == _options.TenantId;
    }
}
