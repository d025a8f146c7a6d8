using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureAd
{
    /// <summary>
    /// Kind of directory object an AzureAdObject row stands for.
    /// </summary>
    [ComVisible(false)]
    public enum AzureAdObjectType
    {
        Device,
        Group,
        User
    }
}
