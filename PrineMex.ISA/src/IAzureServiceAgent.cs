/*
 * Contract for scanning Azure resource groups with a tenant id, app id and secret, and for
 * checking credentials. Scans come at three depths: the default subscription, a named
 * subscription, or named resource groups within one. Each scan takes the database time and returns
 * a list of resource groups.
 */
using PrineMex.Domain;
using PrineMex.Domain.AzureScanning;
using PrineMex.Utilities.HttpClient;
using System;
using System.Collections.Generic;
namespace PrineMex.ISA
{
    public interface IAzureServiceAgent
    {
        List<ResourceGroup> ScanDefaultSubscription(
            string tenantId,
            string appId,
            string secret,
            DateTime databaseTime,
            List<string> resourceGroupNames = null);

        List<ResourceGroup> ScanSubscription(
            string tenantId,
            string appId,
            string secret,
            DateTime databaseTime,
            string subscriptionId,
            List<string> resourceGroupNames = null);

        /// <summary>
        /// Unlike the two subscription scans, the resource group names here have no default and
        /// must be supplied.
        /// </summary>
        List<ResourceGroup> ScanResourceGroup(string tenantId,
            string appId,
            string secret,
            DateTime databaseTime,
            string subscriptionId,
            List<string> resourceGroupNames);

        bool IsValidCredentialForResourceGroup(SystemCredential credential, string resourceGroupName);

        CredentialCheckResult IsValidCredential(SystemCredential credential, string subscription = null);
    }
}
