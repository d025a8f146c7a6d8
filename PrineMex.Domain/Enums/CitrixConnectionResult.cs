/*
 * Results of a Citrix connection attempt; each member carries a DescriptionAttribute text, and
 * None, the default 0, is described as Undefined rather than None.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace PrineMex.Domain.Enums
{
    [ComVisible(false)]
    public enum CitrixConnectionResult
    {
        [Description("Undefined")]
        None = 0,
        [Description("Success")]
        Success = 1,
        [Description("Host is a slave")]
        IsSlave = 2,
        [Description("Connection failure")]
        Failure = 3,
        [Description("Invalid credentials")]
        InvalidCredentials = 4,
    }
}
