using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// How a scanning server takes automatic updates.
    /// </summary>
    [ComVisible(false)]
    public enum AutoUpdateType
    {
        None,
        Normal,
        Disabled,
        FullInstall,
        Off_Managed_In_AS
    }
}
