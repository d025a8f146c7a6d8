using System.Runtime.InteropServices;
using PrineMex.Domain.AzureScanning;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    [ComVisible(false)]
    public class AzureScanningTargetCredential : ScanningTargetCredential<AzureScanningTarget>, IHasCredId
    {

    }
}
