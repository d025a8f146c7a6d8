using System.Runtime.InteropServices;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    [ComVisible(false)]
    public class Office365V2ScanningTargetCredential : ScanningTargetCredential<Office365V2ScanningTarget>, IHasCredId
    {

    }
}
