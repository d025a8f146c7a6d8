/*
 * Marks an Azure security rule as Default (0) or Custom (1).
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public enum SecurityRuleType
    {
        Default = 0,
        Custom = 1
    }
}
