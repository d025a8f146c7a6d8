using System.Runtime.InteropServices;

namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// Types for a config item in a scan profile.
    /// </summary>
    [ComVisible(false)]
    public enum ConfigItemType
    {
        /// <summary>
        /// Only General has value zero, so it is also the default for an item that was never set.
        /// </summary>
        General = 0,
        Trigger = 1,
        RegistryKey = 2,
        SerialKey = 3,
        FileInfo = 4,
        Url = 5
    }
}
