/*
 * Chrome OS filter kinds; None is 0, so an unset value reads as None.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    [ComVisible(false)]
    public enum ChromeOsFilterType
    {
        None = 0,
        Ou = 1,
        Device = 2
    }
}
