using System.Runtime.InteropServices;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.AzureAd
{
    [ComVisible(false)]
    public class AzureAdScanningTargetCredential : ScanningTargetCredential<AzureAdScanningTarget>, IHasCredId
    {

    }
}
