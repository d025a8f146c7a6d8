using System.Runtime.InteropServices;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    [ComVisible(false)]
    public class IntuneV2ScanningTargetCredential : ScanningTargetCredential<IntuneV2ScanningTarget>, IHasCredId
    {

    }
}
