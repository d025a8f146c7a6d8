using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    [ComVisible(false)]
    public enum RelayAccessibilty
    {
        /// <summary>
        /// OverrideRequired is a third state, separate from Allowed and Denied.
        /// </summary>
        Denied = 0,
        Allowed = 1,
        OverrideRequired = 2
    }
}
