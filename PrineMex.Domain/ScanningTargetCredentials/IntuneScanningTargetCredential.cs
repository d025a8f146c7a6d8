using System.Runtime.InteropServices;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    [ComVisible(false)]
    public class IntuneScanningTargetCredential : ScanningTargetCredential<IntuneScanningTarget>, IHasCredId
    {

    }
}
