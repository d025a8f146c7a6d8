/*
 * Kinds of extra Citrix guest information, numbered 1 to 6; no member is zero.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    [ComVisible(false)]
    public enum CitrixGuestExtraInfoType
    {
        BiosString = 1,
        HvmBootParameter = 2,
        LastBootCpuFlag = 3,
        OtherConfiguration = 4,
        Platform = 5,
        XenstoreData = 6
    }
}
