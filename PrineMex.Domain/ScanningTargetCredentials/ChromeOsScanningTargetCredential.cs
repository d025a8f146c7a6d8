using System.Runtime.InteropServices;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    [ComVisible(false)]
    public class ChromeOsScanningTargetCredential : ScanningTargetCredential<ChromeOsScanningTarget>, IHasCredId
    {

    }
}
