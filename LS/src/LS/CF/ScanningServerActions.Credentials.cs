using LS.Controllers;
using LS.DAL;

namespace LS.CF
{
    public static partial class ScanningServerActions
    {
        /// <summary>A new credential controller on each access, like the other controller properties of this class.</summary>
        static CredentialController CredentialController => new CredentialController(new CredentialRepository());
    }
}
