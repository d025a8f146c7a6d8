/*
 * Converts dynamic collections of Azure entities into gRPC list messages by running each element
 * through the matching single-entity converter in AssetMapper and adding the results to the list's
 * Items. Every method follows the same cast, project and add shape.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
        private static AzureNetworkSecurityGroupList DynamicToAzureNetworkSecurityGroupList(dynamic entities)
        {
            var result = new AzureNetworkSecurityGroupList();
            // The dynamic argument must be castable to IEnumerable<object>, or the cast throws at
            // runtime. An empty sequence yields an empty list, and Add enumerates the lazy Select.
            result.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToAzureNetworkSecurityGroup(e)));
        
            return result;
        }

        private static AzureSecurityRuleList DynamicToAzureSecurityRuleList(dynamic entities)
        {
            var result = new AzureSecurityRuleList();
            result.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToAzureSecurityRule(e)));
        
            return result;
        }

        private static AzureVirtualMachineExtensionList DynamicToAzureVirtualMachineExtensionList(dynamic entities)
        {
            var result = new AzureVirtualMachineExtensionList();
            result.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToAzureVirtualMachineExtension(e)));
        
            return result;
        }

        private static AzureVirtualMachineDataDiskList DynamicToAzureVirtualMachineDataDiskList(dynamic entities,
            string installKey)
        {
            var result = new AzureVirtualMachineDataDiskList();
            // The same installKey is handed unchanged to every disk conversion.
            result.Items.Add(((IEnumerable<object>)entities).Select((object e) =>
                DynamicToAzureVirtualMachineDataDisk(e, installKey)));

            return result;
        }
}
