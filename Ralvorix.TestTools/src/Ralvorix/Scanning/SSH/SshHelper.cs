using Rebex.Net;

namespace Ralvorix.Scanning.SSH
{
    /// <summary>Makes the SSH client the scanners connect with.</summary>
    public class SshHelper
    {
        public Ssh CreateNewSsh()
        {
            return new Ssh();
        }
    }
}
