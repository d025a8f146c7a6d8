using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    [ComVisible(false)]
    public enum HostType
    {
        /// <summary>
        /// Unknown is 0, so a default or uninitialised HostType reads as Unknown.
        /// </summary>
        Unknown = 0,
        Physical = 1,
        VmWare = 2,
        Azure = 3,
        Aws = 4,
        Intune = 5
    }
}
