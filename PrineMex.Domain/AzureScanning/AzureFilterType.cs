using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Represents the filter types used within the Azure Scanning service
    /// </summary>
    [ComVisible(false)]
    public enum AzureFilterType
    {
        /// <summary>
        /// None means no filter is applied. The other values filter by subscription or resource
        /// group name.
        /// </summary>
        None = 0,
        Subscription = 1,
        ResourceGroupName = 2,
        /// <summary>
        /// The subscription a cloud-made target scans whole (the cloud link adds it).
        /// </summary>
        SubscriptionInclude = 3
    }
}
