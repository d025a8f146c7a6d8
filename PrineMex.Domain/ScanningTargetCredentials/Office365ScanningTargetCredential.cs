using System.Runtime.InteropServices;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.ScanningTargetCredentials
{
    [ComVisible(false)]
    public class Office365ScanningTargetCredential : ScanningTargetCredential<Office365ScanningTarget>, IHasCredId
    {

    }
}
